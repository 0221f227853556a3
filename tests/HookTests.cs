using BetaDwarf.Network.Messaging;
using BetaDwarf.Network.Messaging.GuildValues;
using CSLogic;
using MinionMastersPlusPlus;
using System;
using System.IO;
using System.Linq;
using Xunit;

public class HookTests : GameTest
{
    /// <summary>
    /// Gives the joining player the arena skin 10 + playerId, runs both join steps and returns the
    /// skin the player ends with. An untouched player 1 therefore reads 11, and a replaced arena
    /// reads the 3 the tests expect.
    /// </summary>
    private static int ArenaAfterJoining(int playerId, int team)
    {
        PlayerData data = new PlayerData { Team = team };
        data.SelectedSkins["BaseArena"] = 10 + playerId;
        World.Game.LoadPlayerData(data, playerId);
        World.Game.OnSetPlayerData(playerId, data);
        return World.Game.Players[playerId].SelectedSkins["BaseArena"];
    }

    [Fact]
    public void KeepArenaGivesTheOpponentYourArena()
    {
        Start("[Play]\nKeepArena = True\n");

        Assert.Equal(3, ArenaAfterJoining(1, 1));
    }

    [Fact]
    public void KeepArenaChangesTeammatesButNotYouOrOtherEnemiesOrWhenOff()
    {
        // By these expectations, teammate 2 on team 0 gets arena 3. Enemy 3, player 0 and, once
        // spectating, player 4 each keep 10 + id.
        Start("[Play]\nKeepArena = True\n");
        Assert.Equal(3, ArenaAfterJoining(2, 0));
        Assert.Equal(13, ArenaAfterJoining(3, 1));
        Assert.Equal(10, ArenaAfterJoining(0, 0));
        World.Game.IsSpectating = true;
        Assert.Equal(14, ArenaAfterJoining(4, 0));

        // Start reruns with the option off, so player 1 keeps 11.
        Start("[Play]\nKeepArena = False\n");
        Assert.Equal(11, ArenaAfterJoining(1, 1));
    }

    [Fact]
    public void FixMasterAudioPansYouAndAlliesLeftAndEnemiesRight()
    {
        // Pan is -0.5 for the player's and an ally's dialogue and 0.5 for an enemy's. It applies
        // only while LoadingManager.IsInGameScene holds; outside the game scene the pan reads 0.
        Start("[Play]\nFixMasterAudio = True\n");
        World.Music.PlayDialogueClip(DialogueContainer.instancePlayer, World.Clips, 0.5f, false);
        Assert.Equal(-0.5f, World.Music.DialogueAudioSource.panStereo);
        Assert.Equal(0.4f, World.Music.DialogueAudioSource.volume);
        World.Music.PlayDialogueClip(DialogueContainer.instanceAllied, World.Clips, 1f, false);
        Assert.Equal(-0.5f, World.Music.DialogueAudioSource.panStereo);
        World.Music.PlayDialogueClip(World.Enemy, World.Clips, 1f, false);
        Assert.Equal(0.5f, World.Music.DialogueAudioSource.panStereo);
        Assert.True(World.Music.DialogueAudioSource.isPlaying);

        LoadingManager.IsInGameScene = false;
        World.Music.PlayDialogueClip(World.Enemy, World.Clips, 1f, false);
        Assert.Equal(0f, World.Music.DialogueAudioSource.panStereo);
    }

    [Fact]
    public void TrapCardsArePlayedAsSpellsFromOnClickWhenSet()
    {
        // Card 1 is a Unit that OnClick plays as a Spell, while its own Type stays Unit. Card 0 is
        // played as a Unit, and with the option off so is card 2.
        Start("[Play]\nFixDionaTraps = True\n");
        World.CardPlay.activeCard = 1;
        World.CardPlay.OnClick();
        Assert.Equal(CardType.Spell, World.CardPlay.PlayedAs);
        Assert.Equal(CardType.Unit, World.CardPlay.GetCurrentCard().Type);
        World.CardPlay.activeCard = 0;
        World.CardPlay.OnClick();
        Assert.Equal(CardType.Unit, World.CardPlay.PlayedAs);

        Start("[Play]\nFixDionaTraps = False\n");
        World.CardPlay.activeCard = 2;
        World.CardPlay.OnClick();
        Assert.Equal(CardType.Unit, World.CardPlay.PlayedAs);
    }

    private static string Members()
    {
        return string.Join(",", World.GuildMembers.Items.Select(member => member.PlatformUserInfo.Name));
    }

    [Fact]
    public void GuildListShowsTheFirstApplicantOnTop()
    {
        // With no ini, only Eve leads the list; Finn, who appears with ShowAllApplicants, is left
        // out.
        Start();

        Assert.Equal("Eve,Ana,Cy,Bo,b,Dee", Members());
    }

    [Fact]
    public void GuildListShowsAllApplicantsOnlyAboveInactive()
    {
        Start("[Guild]\nShowAllApplicants = True\n");
        Assert.Equal("Finn,Eve,Ana,Cy,Bo,b,Dee", Members());

        // Seen by an Inactive member, the list drops all applicants.
        GuildManager.MyGuildMemberStatus = GuildMemberStatus.Inactive;
        Assert.Equal("Ana,Cy,Bo,b,Dee", Members());
    }

    [Fact]
    public void GuildContributionsAreWrittenOnceWithLastLoginBuckets()
    {
        Start("[Guild]\nSaveGuildInfo = True\n");
        // Enumerating Items runs the getter's hook, which writes Night Owls.csv.
        World.GuildMembers.Items.ToList();

        // Inclusive glory is the exclusive total plus the cycle glory: for Ana, 60 + 30 = 90.
        Assert.Equal(new[] {
            "Name,Level,Membership,Last On,Cycle Glory,Total Glory (Exclusive),Total Glory (Inclusive),Season Glory",
            "Ana,21,Leader,Less than a day ago,30,60,90,300",
            "Cy,14,Officer,Less than a month ago,20,40,60,200",
            "Bob,28,Member,Less than a week ago,40,80,120,400",
            "Dee,21,Inactive,More than a month ago,30,60,90,300" }, File.ReadAllLines("Night Owls.csv"));
        // The option switches itself off after one write, so the next enumeration does not
        // recreate the deleted file.
        Assert.False(Settings.guildSaveGuildInfo);
        File.Delete("Night Owls.csv");
        World.GuildMembers.Items.ToList();
        Assert.False(File.Exists("Night Owls.csv"));
    }

    [Fact]
    public void BlockPMsDropsPrivateMessagesOnly()
    {
        Start("[Misc]\nBlockPMs = True\n");
        World.Chat.ProcessChatLogEntry(new ChatVisuals.chatlogEntry { messageType = IRCChat.MessageTypes.PrivateMessage, message = "psst" });
        World.Chat.ProcessChatLogEntry(new ChatVisuals.chatlogEntry { messageType = IRCChat.MessageTypes.Channel, message = "hi" });

        Assert.Equal(new[] { "Channel: hi" }, World.Chat.ChatLog);
    }

    /// <summary>
    /// Sets the matchmaking type and a found-match message holding one bot per given rank, then
    /// runs the lobby's Init.
    /// </summary>
    private static void MatchFound(MatchmakingType type, params int[] ranks)
    {
        MatchLobbyUI.NextMatchmadeType = type;
        MatchmakingSearchGUI.LastMatchFoundMessage = new MatchFoundMessage();
        MatchmakingSearchGUI.LastMatchFoundMessage.Bots.AddRange(ranks.Select(rank => new BotMember { BotRank = rank }));
        World.Lobby.Init();
    }

    [Fact]
    public void BotsAreShownOnTheBannerUntilTheGameEnds()
    {
        Start();
        MatchFound(MatchmakingType.Ranked, 7);
        Assert.Equal("1 Bot Detected", World.Banner.VersionText.text);
        Assert.Contains("Rank: Diamond 2 [7]", Log.ToString());

        // OnDestroy restores the banner's version text, and a Custom match then leaves it
        // unchanged.
        World.Game.OnDestroy();
        Assert.Equal("MMPP [1.0]", World.Banner.VersionText.text);
        MatchFound(MatchmakingType.Custom, 7);
        Assert.Equal("MMPP [1.0]", World.Banner.VersionText.text);
    }

    [Fact]
    public void BotRanksAreNamedByTierAndDivision()
    {
        Start();
        // The expected names fit tiers of five counted from rank 1. Rank r gives tier (r - 1) / 5
        // and division (r - 1) % 5 + 1, so 6 is Diamond 1 and 40 is Wood 5. Rank 0 is GrandMaster
        // 0, and anything above 40 or below 0 is Unknown.
        MatchFound(MatchmakingType.Casual, 0, 1, 5, 6, 36, 40, 41, -1);

        string log = Log.ToString();
        foreach (string rank in new[] { "GrandMaster 0 [0]", "Master 1 [1]", "Master 5 [5]", "Diamond 1 [6]", "Wood 1 [36]", "Wood 5 [40]", "Unknown [41]", "Unknown [-1]" })
        {
            Assert.Contains("Rank: " + rank + "\n", log);
        }
        Assert.Equal("8 Bots Detected", World.Banner.VersionText.text);
    }

    [Fact]
    public void RichPresenceShowsBattleRoyale()
    {
        Start();
        // With no ini, the presence shows a party size anywhere from 1 to 97 out of 100, and the
        // platform's rich presence is set as well.
        World.Discord.UpdateActivity();

        Discord.Activity sent = World.Discord.LastSent;
        Assert.Equal("Battle Royale", sent.Details);
        Assert.Equal("Players Left", sent.State);
        Assert.InRange(sent.Party.Size.CurrentSize, 1, 97);
        Assert.Equal(100, sent.Party.Size.MaxSize);
        Assert.Equal("richpressencelogo", sent.Assets.LargeImage);
        Assert.False(string.IsNullOrEmpty(PlatformHandler.PlatformInstance.Friends.RichPresence));
    }

    [Fact]
    public void RankLabelsReadMasterAndChef()
    {
        Start();
        World.Ranking.RankChanged(12, false);

        Assert.Equal("Master", World.Ranking.RankingTypeName.text);
        Assert.Equal("Chef", World.Ranking.LeagueName.text);
        Assert.Equal("12", World.Ranking.LevelNumber.text);
    }

    [Fact]
    public void GuildBattleIsTurnedOffOnceAfterLogin()
    {
        // Before login, Update leaves GuildBattleToggled on. The first Update after login turns it
        // off, and a later Update leaves a new true alone.
        Start();
        World.Network.Update();
        Assert.True(GuildManager.GuildBattleToggled);

        ProfileNetworkHandler.LoggedInAndReady = true;
        World.Network.Update();
        Assert.False(GuildManager.GuildBattleToggled);
        GuildManager.GuildBattleToggled = true;
        World.Network.Update();
        Assert.True(GuildManager.GuildBattleToggled);
    }

    [Fact]
    public void LanguageNameIdIsBlankWhileChangeTextIsSet()
    {
        Start();
        Assert.Equal("LANGUAGE_NAME_ENGLISH", World.Localization.GetActiveLanguageNameTranslationId());

        Settings.changeText = true;
        Assert.Equal(string.Empty, World.Localization.GetActiveLanguageNameTranslationId());
    }

    [Fact]
    public void ShopOffersUpdateRunsThroughTheHook()
    {
        Start();
        // Updates counts runs of the game's own Update, so 1 shows the hook let the original body
        // run once.
        World.Shop.Update();

        Assert.Equal(1, World.Shop.Updates);
    }
}
