// The game's part: builds the game's state, starts the mod where the game does and plays the
// events read from standard input, a line each, printing what the game would show. Not the mod.
using BetaDwarf.Network.Messaging;
using CSLogic;
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    private const string Commands = "commands: frame | key KEY | click TEXT | slide LABEL VALUE | search TEXT | select N | decks | match BOTS | endgame"
        + " | language | player ID TEAM | dialogue player|allied|enemy | play N | guild | chat Channel|PrivateMessage TEXT | discord | rank N | login | shop";

    /// <summary>
    /// Order matters: World.Build must fill every World field and static before the start-up call
    /// and the first frame use them. The DeckUpdated handler is attached before InitState, so a
    /// deck update raised from there on is printed with the deck list. Input ends at the end of the
    /// stream, when ReadLine returns null.
    /// </summary>
    public static void Main()
    {
        World.Build();
        // Each deck update prints a line and then the whole deck list through Decks.
        CardManager.DeckUpdated += () =>
        {
            Console.WriteLine("Deck view updated");
            Decks();
        };
        new RootStateMachine().InitState();
        Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // The line is split once into the command and the rest, and the rest is split again
            // into words. For example, "slide Title Threshold 5" gives the command "slide", the
            // rest "Title Threshold 5" and the args Title, Threshold, 5. An empty line gives the
            // command "" and falls to the default case.
            string[] words = line.Trim().Split(' ', 2);
            string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
            string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Bad input is answered with the command list. This covers a number that does not
            // parse, a missing argument (args[0] of an empty array), an unknown enum name from
            // Enum.Parse, and ArgumentOutOfRangeException, which is an ArgumentException. Other
            // exceptions leave Main and end the program.
            try
            {
                Play(words[0], rest, args);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine(Commands);
            }
        }
    }

    private static void Play(string command, string rest, string[] args)
    {
        switch (command)
        {
            case "frame":
                Frame();
                break;
            case "key":
                // The name is matched ignoring case, so "key home" gives KeyCode.Home.
                KeyCode key = Enum.Parse<KeyCode>(rest, true);
                Host.KeysDown.Add(key);
                Host.KeysHeld.Add(key);
                Frame();
                break;
            case "click":
                Host.Click = rest;
                Frame();
                break;
            case "slide":
                // The value is the last word and the label is everything before the last space, so
                // a label may contain spaces. A single word leaves LastIndexOf at -1, and
                // Substring then throws an ArgumentOutOfRangeException.
                Host.SlideValue = float.Parse(args[^1]);
                Host.SlideLabel = rest.Substring(0, rest.LastIndexOf(' '));
                Frame();
                break;
            case "search":
                // Unless a hook supplies the list, RelevantCardsForMode keeps the cards whose
                // title or description contains the lower-cased text, and keeps all cards for an
                // empty text. For example, "trap" lists 207 Spike Trap and 208 Net Trap.
                World.DeckBuilder.SearchField.text = rest;
                foreach (int index in World.DeckBuilder.RelevantCardsForMode)
                {
                    Card card = CardManager.cards[index];
                    Console.WriteLine($"{index} {card.TitleTranslated} ({card.FactionTranslated} {card.Type}, cost {card.Cost}, {card.Rarity})");
                }
                break;
            case "select":
                // The index is not range-checked; a number outside the profile's slots marks no
                // slot with the star in Decks.
                CardManager.SelectedDeckIndex = int.Parse(args[0]);
                Decks();
                break;
            case "decks":
                Decks();
                break;
            case "match":
                // The match is marked ranked and gets a new message, so bots from an earlier match
                // command are dropped.
                MatchLobbyUI.NextMatchmadeType = MatchmakingType.Ranked;
                MatchmakingSearchGUI.LastMatchFoundMessage = new MatchFoundMessage();
                // args[0] is parsed on every pass, and a count of zero or less adds no bots. Bot i
                // gets PlayerId i+1, teams alternating 1, 0, 1, BotRank i*7 mod 41 and difficulty
                // 1 + i/10. So the third bot (i = 2) is Bot3, on team 1, with rank 14 and
                // difficulty 1.2.
                for (int i = 0; i < int.Parse(args[0]); i++)
                {
                    MatchmakingSearchGUI.LastMatchFoundMessage.Bots.Add(new BotMember { PlayerId = i + 1, Name = "Bot" + (i + 1), TeamIndex = (i + 1) % 2, BotRank = i * 7 % 41, DifficultyMultiplier = 1f + i / 10f });
                }
                World.Lobby.Init();
                Console.WriteLine("Banner: " + World.Banner.VersionText.text);
                break;
            case "endgame":
                World.Game.OnDestroy();
                Console.WriteLine("Banner: " + World.Banner.VersionText.text);
                break;
            case "language":
                // Any language other than English switches to English, so the command toggles
                // between English and German.
                World.Localization.ActiveLanguage = World.Localization.ActiveLanguage == "English" ? "German" : "English";
                World.Banner.OnLanguageChanged();
                Console.WriteLine("Banner: " + World.Banner.VersionText.text);
                // Without a hook, the id is LANGUAGE_NAME_ followed by the upper-cased language,
                // for example LANGUAGE_NAME_GERMAN.
                Console.WriteLine("Language name id: " + World.Localization.GetActiveLanguageNameTranslationId());
                break;
            case "player":
                int id = int.Parse(args[0]);
                PlayerData data = new PlayerData { Team = int.Parse(args[1]) };
                // Each player's arena skin is 10 + id, so "player 2 1" stores 12 on team 1. It is
                // printed beside the profile's own skin, which World.Build sets to 3.
                data.SelectedSkins["BaseArena"] = 10 + id;
                // The data goes through both game methods in turn, so a hook on either one can
                // change or keep it; Players[id] is read only afterwards.
                World.Game.LoadPlayerData(data, id);
                World.Game.OnSetPlayerData(id, data);
                Console.WriteLine($"Player {id} arena skin: {World.Game.Players[id].SelectedSkins["BaseArena"]} (yours: {PlayerProfile.Profile.SelectedSkins["BaseArena"]})");
                break;
            case "dialogue":
                // Any word other than the three throws ArgumentException and prints the command
                // list. The allied container keeps the default CharacterVolume of 1.
                DialogueContainer speaker = rest == "player" ? DialogueContainer.instancePlayer : rest == "allied" ? DialogueContainer.instanceAllied
                    : rest == "enemy" ? World.Enemy : throw new ArgumentException(rest);
                // Without a hook, the printed volume is the container's CharacterVolume times 1
                // times DialogueVolumeController, which gives 0.8 for the player. The clip is
                // picked at random from World.Clips.
                World.Music.PlayDialogueClip(speaker, World.Clips, 1f, false);
                AudioSource source = World.Music.DialogueAudioSource;
                Console.WriteLine($"Playing {source.clip.name}, volume {source.volume}, pan {source.panStereo}");
                break;
            case "play":
                // The index counts into World.Hand.MyCards: 0 Fire Imp, 1 Spike Trap, 2 Net Trap,
                // 3 Arrow Volley. An index out of range throws ArgumentOutOfRangeException from
                // the list and prints the command list.
                World.CardPlay.activeCard = int.Parse(args[0]);
                World.CardPlay.OnClick();
                Console.WriteLine($"Played {World.Hand.MyCards[World.CardPlay.activeCard].TitleTranslated} as {World.CardPlay.PlayedAs}");
                break;
            case "guild":
                foreach (var member in World.GuildMembers.Items)
                {
                    Console.WriteLine($"{member.PlatformUserInfo.Name} ({member.Status})");
                }
                // The guild's file is looked up by name in the current directory, here "Night
                // Owls.csv", and is printed only if it exists.
                string csv = GuildManager.CurrentGuild.GuildInfo.Name + ".csv";
                if (File.Exists(csv))
                {
                    Console.WriteLine($"{csv}:{Environment.NewLine}{File.ReadAllText(csv).TrimEnd()}");
                }
                break;
            case "chat":
                // The first word is the message type, matched ignoring case, and the message is
                // what follows it. For example, "chat PrivateMessage hi there" sends "hi there".
                World.Chat.ProcessChatLogEntry(new ChatVisuals.chatlogEntry { messageType = Enum.Parse<IRCChat.MessageTypes>(args[0], true), message = rest.Substring(args[0].Length).Trim() });
                Console.WriteLine("Chat log:" + string.Concat(World.Chat.ChatLog.Select(entry => Environment.NewLine + "  " + entry)));
                break;
            case "discord":
                World.Discord.UpdateActivity();
                Discord.Activity activity = World.Discord.LastSent;
                Console.WriteLine($"Discord: {activity.Details} - {activity.State} ({activity.Party.Size.CurrentSize} of {activity.Party.Size.MaxSize}), {activity.Assets.LargeText}");
                Console.WriteLine($"Presence: {PlatformHandler.PlatformInstance.Friends.RichPresence} ({PlatformHandler.PlatformInstance.Friends.Priority})");
                break;
            case "rank":
                // The level is passed with instant set to false; without a hook, only LevelNumber
                // changes, to the number given.
                World.Ranking.RankChanged(int.Parse(args[0]), false);
                Console.WriteLine($"Rank: {World.Ranking.RankingTypeName.text} | {World.Ranking.LeagueName.text} | {World.Ranking.LevelNumber.text}");
                break;
            case "login":
                // World.Build starts the flag as false, and only this command sets it to true
                // before calling Update.
                ProfileNetworkHandler.LoggedInAndReady = true;
                World.Network.Update();
                Console.WriteLine("Guild battle toggle: " + (GuildManager.GuildBattleToggled ? "on" : "off"));
                break;
            case "shop":
                // Updates counts every call, including those that a hook ends early, because it is
                // raised before the hook is asked.
                World.Shop.Update();
                Console.WriteLine($"Shop offers updated ({World.Shop.Updates})");
                break;
            default:
                Console.WriteLine(Commands);
                break;
        }
    }

    /// <summary>
    /// Host.Screen is written as it is, with no line break added; when it is empty, the placeholder
    /// is printed with one.
    /// </summary>
    private static void Frame()
    {
        Host.Frame();
        Console.Write(Host.Screen.Length > 0 ? Host.Screen : "(menu hidden)" + Environment.NewLine);
    }

    /// <summary>
    /// Lists every profile slot and marks the selected one with "*". For example, slot 0 prints
    /// "*slot 0: Aggro | master Ironhand | 0,2,5", and a null slot prints "(empty)".
    /// </summary>
    private static void Decks()
    {
        for (int i = 0; i < PlayerProfile.Profile._decks.Length; i++)
        {
            Deck deck = PlayerProfile.Profile._decks[i];
            // The null-conditional covers both a null deck and a deck without a linked hero, and
            // gives "none" in either case.
            string hero = deck?.LinkedHeroIndex == null ? "none" : HeroManager.Heroes[deck.LinkedHeroIndex.Value];
            Console.WriteLine($"{(i == CardManager.SelectedDeckIndex ? "*" : " ")}slot {i}: " + (deck == null ? "(empty)" : $"{deck.Name} | master {hero} | {string.Join(",", deck.CardIDs)}"));
        }
    }
}
