// The game's part: the state that the game holds when it starts the mod, built in the stand-in
// classes. Not the mod.
using BetaDwarf.Localization;
using BetaDwarf.Network.Messaging.GuildValues;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Build sets every field, and it must run before Program reads any of them; until then they are
/// null.
/// </summary>
public static class World
{
    public static DeckbuildingAvailableCardsView DeckBuilder;
    public static CardsInHandUI Hand;
    public static CardPlayController CardPlay;
    public static GameController Game;
    public static MatchLobbyUI Lobby;
    public static VersionBanner Banner;
    public static LocalizationMediator Localization;
    public static MusicController Music;
    public static DialogueContainer Enemy;
    public static AudioPath[] Clips;
    public static GuildMembersView GuildMembers;
    public static ChatVisuals Chat;
    public static DiscordHandler Discord;
    public static RankingGUI Ranking;
    public static ProfileNetworkHandler Network;
    public static ShopOffersView Shop;

    public static void Build()
    {
        // This is emptied before anything here is created, including the banner's GameObject
        // further down.
        Host.Behaviours.Clear();
        // The array has 209 slots so that indexes 207 and 208 fit. Only twelve are filled and the
        // rest stay null, which the DeckbuildingAvailableCardsView constructor skips, so that view
        // has to be built after the Add calls.
        CardManager.cards = new Card[209];
        Add(0, "Fire Imp", "Three imps that burst", "Scorched", CardType.Unit, 2, CardRarity.Common, 1, 1, 3, 3, "TAG_SWARM");
        Add(1, "Stone Golem", "A slow, sturdy tank", "Stonekin", CardType.Unit, 6, CardRarity.Rare, 2, 2, 1, 1, "TAG_TANK");
        Add(2, "Arrow Volley", "Deals damage in an area", "Rangers", CardType.Spell, 3, CardRarity.Common, 0, 1, 0, 0, "TAG_AREA");
        Add(3, "Frost Wisp", "A flying unit that slows", "Frostborn", CardType.Unit, 3, CardRarity.Epic, 3, 3, 1, 2, "TAG_FLYING");
        Add(4, "Healing Shrine", "Heals nearby units", "Stonekin", CardType.Building, 4, CardRarity.Rare, 1, 2, 0, 1, "TAG_SUPPORT");
        // With no tags given, params leaves additionalTags as an empty array, not null.
        Add(5, "Lightning Bolt", "Deals damage to one target", "Stormborn", CardType.Spell, 1, CardRarity.Legendary, 3, 4, 0, 1);
        Add(6, "Goblin Crew", "Five goblins with clubs", "Scorched", CardType.Unit, 5, CardRarity.Common, 0, 1, 5, 0, "TAG_SWARM");
        Add(7, "Sky Dragon", "A flying dragon that breathes fire", "Stormborn", CardType.Unit, 8, CardRarity.Legendary, 2, 4, 1, 1, "TAG_FLYING");
        Add(8, "War Drum", "Speeds up nearby units", "Rangers", CardType.Building, 2, CardRarity.Rare, 1, 2, 0, 0, "TAG_SUPPORT");
        Add(9, "Poison Cloud", "Poisons units in an area", "Frostborn", CardType.Spell, 4, CardRarity.Epic, 0, 3, 0, 1, "TAG_AREA");
        Add(207, "Spike Trap", "A hidden trap that strikes", "Rangers", CardType.Unit, 2, CardRarity.Rare, 1, 2, 1, 1, "TAG_TRAP");
        Add(208, "Net Trap", "A hidden trap that holds", "Rangers", CardType.Unit, 3, CardRarity.Epic, 1, 3, 1, 0, "TAG_TRAP");
        CardManager.cards[3].ExcludeFromRandom = true;
        CardManager.cards[5].IsGuildCard = true;
        CardManager.cards[7].IsGuildCard = true;
        // Each tag key used on the cards gets a display name; LocalizationProxy gives back the key
        // itself for a key that is not in the table.
        LocalizationProxy.Table = new Dictionary<string, string> { { "TAG_SWARM", "Swarm" }, { "TAG_TANK", "Tank" }, { "TAG_AREA", "Area Damage" },
            { "TAG_FLYING", "Flying" }, { "TAG_SUPPORT", "Support" }, { "TAG_TRAP", "Trap" } };
        // Season 1 holds cards 0–5 and season 2 holds the other six, so every card added above is
        // in exactly one season.
        DeckBuilder = new DeckbuildingAvailableCardsView(new Dictionary<int, DeckbuildingAvailableCardsView.SeasonSearchTag> {
            { 1, new DeckbuildingAvailableCardsView.SeasonSearchTag { SearchTags = new[] { "Season1" }, CardIDs = new List<int> { 0, 1, 2, 3, 4, 5 } } },
            { 2, new DeckbuildingAvailableCardsView.SeasonSearchTag { SearchTags = new[] { "Season2" }, CardIDs = new List<int> { 6, 7, 8, 9, 207, 208 } } } });

        // Decks refer to this array through LinkedHeroIndex: Aggro uses 0, Ironhand, and Control
        // uses 2, Ashen Queen.
        HeroManager.Heroes = new[] { "Ironhand", "Stormcaller", "Ashen Queen" };
        PlayerProfile.Profile = new PlayerProfile();
        // There are five slots. Three are filled, the third with an empty name and no hero, and
        // slots 3 and 4 stay null, which Program.Decks prints as "(empty)".
        PlayerProfile.Profile._decks = new Deck[5];
        PlayerProfile.Profile._decks[0] = new Deck { Name = "Aggro", LinkedHeroIndex = 0, CardIDs = new List<int> { 0, 2, 5 } };
        PlayerProfile.Profile._decks[1] = new Deck { Name = "Control", LinkedHeroIndex = 2, CardIDs = new List<int> { 1, 3, 4, 9 } };
        PlayerProfile.Profile._decks[2] = new Deck { Name = string.Empty, CardIDs = new List<int>() };
        // This is the player's own arena skin, which the player command prints beside each loaded
        // player's 10 + id.
        PlayerProfile.Profile.SelectedSkins["BaseArena"] = 3;
        CardManager.SelectedDeckIndex = 0;

        GuildManager.CurrentGuild = new Guild { GuildPassState = new object() };
        GuildManager.CurrentGuild.GuildInfo.Name = "Night Owls";
        GuildManager.MyGuildMemberStatus = GuildMemberStatus.Officer;
        GuildManager.GuildBattleToggled = true;
        // Four members and two applicants are given as separate lists, with last logins from 0.1
        // to 60 days back.
        GuildMembers = new GuildMembersView(
            new List<GuildMember> { Member("Ana", GuildMemberStatus.Leader, 0.1), Member("Bo,b", GuildMemberStatus.Member, 3),
                Member("Cy", GuildMemberStatus.Officer, 10), Member("Dee", GuildMemberStatus.Inactive, 60) },
            new List<GuildMember> { Member("Eve", GuildMemberStatus.Applicant, 0.5), Member("Finn", GuildMemberStatus.Applicant, 1.5) });
        ProfileNetworkHandler.LoggedInAndReady = false;

        Hand = new CardsInHandUI();
        // The order of the hand sets the numbers that the play command takes: 0 Fire Imp, 1 Spike
        // Trap, 2 Net Trap, 3 Arrow Volley.
        Hand.MyCards.AddRange(new[] { CardManager.cards[0], CardManager.cards[207], CardManager.cards[208], CardManager.cards[2] });
        // The controller reads cards from this same hand object, so cards added to Hand later can
        // also be played.
        CardPlay = new CardPlayController(Hand);
        GameController.MyPlayerID = 0;
        Game = new GameController();
        Lobby = new MatchLobbyUI();
        // The type starts as Custom, so GameController.IsMatchmadeGame is false until the match
        // command sets Ranked, and no match message exists yet.
        MatchLobbyUI.NextMatchmadeType = MatchmakingType.Custom;
        MatchmakingSearchGUI.LastMatchFoundMessage = null;
        Banner = new GameObject("Version Banner").AddComponent<VersionBanner>();
        Localization = new LocalizationMediator();
        LoadingManager.IsInGameScene = true;
        Music = new MusicController();
        // Player and enemy voices differ in volume, at 0.8 and 0.5, while the allied voice keeps
        // the default of 1.
        DialogueContainer.instancePlayer = new DialogueContainer { CharacterVolume = 0.8f };
        DialogueContainer.instanceAllied = new DialogueContainer();
        Enemy = new DialogueContainer { CharacterVolume = 0.5f };
        Clips = new[] { new AudioPath("voice_greeting"), new AudioPath("voice_taunt") };
        Chat = new ChatVisuals();
        Discord = new DiscordHandler();
        Ranking = new RankingGUI();
        Network = new ProfileNetworkHandler();
        Shop = new ShopOffersView();
    }

    /// <summary>
    /// Index is set to the slot the card is stored in. The deck builder lists cards by Index and
    /// Program looks them up in cards by that number, so the two must agree.
    /// </summary>
    private static void Add(int index, string title, string description, string faction, CardType type, int cost, CardRarity rarity, int tier, int star, int minions, int owned, params string[] tags)
    {
        CardManager.cards[index] = new Card { Index = index, TitleTranslated = title, DescriptionTranslated = description, FactionTranslated = faction, Type = type,
            Cost = cost, Rarity = rarity, FrameTier = tier, StarPower = star, SummonAmount = minions, OwnedAmount = owned, additionalTags = tags };
    }

    private static GuildMember Member(string name, GuildMemberStatus status, double daysAway)
    {
        // The numbers scale with the length of the name: "Ana" gives level 21, cache 30, glory 60
        // and season glory 300. The last login is daysAway before the current UTC time, so 0.5
        // means twelve hours ago.
        GuildMember member = new GuildMember { Status = status, ProfileLevel = name.Length * 7, CurrentGuildCacheContribution = name.Length * 10,
            GuildPassTotalGloryContribution = name.Length * 20, GuildPassTotalGloryContributionAllSeason = name.Length * 100, LastLoginDate = DateTime.UtcNow.AddDays(-daysAway) };
        member.PlatformUserInfo.Name = name;
        return member;
    }
}
