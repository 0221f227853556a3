/*
 * When the playFixMasterAudio setting is on, plays one dialogue clip itself in place of the hooked
 * call. It checks the controller's cooldown and audio preconditions, picks a random clip, sets
 * volume and stereo pan, and plays it. With the setting off or Settings not yet loaded, it returns
 * false and does nothing.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace MinionMastersPlusPlus.Hooks {
    public static class MusicController_PlayDialogueClip {

        [HookAttribute.HookAttribute( "MusicController.PlayDialogueClip", false )]
        public static bool PlayDialogueClip( MusicController instMusicController, ref DialogueContainer instance, ref AudioPath[] clips, ref float volume, ref bool ignoreCooldown ) {
            if ( !Settings.IsLoaded() || !Settings.playFixMasterAudio ) {
                return false;
            }

            // The cooldown flag is private, so it is read by reflection.
            bool dialogueOnCooldown = ((bool) typeof( MusicController ).GetField( "_dialogueIsOnCooldown", BindingFlags.Instance | BindingFlags.NonPublic ).GetValue( instMusicController ));
            // When any of these conditions holds, nothing is played, yet true is still returned,
            // as on the playing path.
            if ( (dialogueOnCooldown && !ignoreCooldown) || instMusicController.DialogueAudioSource == null || clips == null || CsarVoController.instance.CsarVoSoundsource.isPlaying || DialogueContainer.instancePlayer == null ) {
                return true;
            }

            // Range with int bounds excludes the upper bound, so index runs from 0 to Length-1.
            int index = UnityEngine.Random.Range( 0, clips.Length );
            AudioClip clip = (AudioClip) clips[index];
            instMusicController.DialogueAudioSource.Stop();
            instMusicController.DialogueAudioSource.clip = clip;
            instMusicController.DialogueAudioSource.volume = instance.CharacterVolume * volume * instMusicController.DialogueVolumeController;
            if ( LoadingManager.IsInGameScene ) {
                // In a game scene, lines from a container other than the player's or the ally's
                // pan right (0.5), and theirs pan left (-0.5). Elsewhere, dialogue stays centred.
                instMusicController.DialogueAudioSource.panStereo = ((instance != DialogueContainer.instancePlayer) && instance != DialogueContainer.instanceAllied) ? 0.5f : -0.5f;
            } else {
                instMusicController.DialogueAudioSource.panStereo = 0f;
            }
            instMusicController.DialogueAudioSource.Play();

            return true;
        }
    }
}
