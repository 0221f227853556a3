// Stand-in for the game's dialogue audio: only what the mod uses, with the game's own plain
// behaviour. Not the mod.
using UnityEngine;

public class AudioPath
{
    public AudioPath(string name)
    {
        clip = new AudioClip { name = name };
    }

    private readonly AudioClip clip;

    public static explicit operator AudioClip(AudioPath path)
    {
        return path.clip;
    }
}

public class DialogueContainer
{
    public static DialogueContainer instancePlayer, instanceAllied;
    public float CharacterVolume = 1f;
}

public class CsarVoController
{
    public static CsarVoController instance = new CsarVoController();
    public AudioSource CsarVoSoundsource = new AudioSource();
}

public class MusicController
{
    private static readonly Hook<MusicController, DialogueContainer, AudioPath[], float, bool> playDialogueClipHook = Injected.Find<Hook<MusicController, DialogueContainer, AudioPath[], float, bool>>("MusicController.PlayDialogueClip");

    private bool _dialogueIsOnCooldown = false;
    public AudioSource DialogueAudioSource = new AudioSource();
    public float DialogueVolumeController = 1f;

    /// <summary>Plays one of the clips at random, centred.</summary>
    public void PlayDialogueClip(DialogueContainer instance, AudioPath[] clips, float volume, bool ignoreCooldown)
    {
        if (playDialogueClipHook != null && playDialogueClipHook(this, ref instance, ref clips, ref volume, ref ignoreCooldown))
        {
            return;
        }
        if (_dialogueIsOnCooldown && !ignoreCooldown)
        {
            return;
        }
        DialogueAudioSource.Stop();
        DialogueAudioSource.clip = (AudioClip)clips[Random.Range(0, clips.Length)];
        DialogueAudioSource.volume = instance.CharacterVolume * volume * DialogueVolumeController;
        DialogueAudioSource.panStereo = 0f;
        DialogueAudioSource.Play();
    }
}
