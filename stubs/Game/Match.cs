// Stand-in for the game's match, lobby, banner, ranking, start-up and shop classes: only what the
// mod uses, with the game's own plain behaviour. Not the mod.
using BetaDwarf.Network.Messaging;
using CSLogic;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum MatchmakingType { Custom, Casual, Ranked }

namespace CSLogic
{
    public class PlayerData
    {
        public int Team;
        public Dictionary<string, int> SelectedSkins = new Dictionary<string, int>();
    }
}

namespace BetaDwarf.Network.Messaging
{
    public class BotMember
    {
        public int PlayerId, TeamIndex, BotRank;
        public string Name;
        public float DifficultyMultiplier;
    }

    public class MatchFoundMessage
    {
        public List<BotMember> Bots = new List<BotMember>();
    }
}

public class GameController
{
    private static readonly Hook<GameController, PlayerData, int> loadPlayerDataHook = Injected.Find<Hook<GameController, PlayerData, int>>("GameController.LoadPlayerData");
    private static readonly Hook<GameController, int, PlayerData> onSetPlayerDataHook = Injected.Find<Hook<GameController, int, PlayerData>>("GameController.OnSetPlayerData");
    private static readonly Hook<GameController> onDestroyHook = Injected.Find<Hook<GameController>>("GameController.OnDestroy");

    public static int MyPlayerID;
    public bool IsOfflineMode, IsSpectating;

    /// <summary>The data of each player, by player id.</summary>
    public Dictionary<int, PlayerData> Players = new Dictionary<int, PlayerData>();

    public static bool IsMatchmadeGame(MatchmakingType type)
    {
        return type != MatchmakingType.Custom;
    }

    public void LoadPlayerData(PlayerData playerData, int playerID)
    {
        if (loadPlayerDataHook != null && loadPlayerDataHook(this, ref playerData, ref playerID))
        {
            return;
        }
        Players[playerID] = playerData;
    }

    public void OnSetPlayerData(int playerId, PlayerData data)
    {
        if (onSetPlayerDataHook != null && onSetPlayerDataHook(this, ref playerId, ref data))
        {
            return;
        }
        Players[playerId] = data;
    }

    public void OnDestroy()
    {
        if (onDestroyHook != null && onDestroyHook(this))
        {
            return;
        }
        Players.Clear();
    }
}

public static class MatchmakingSearchGUI
{
    public static MatchFoundMessage LastMatchFoundMessage;
}

public class MatchLobbyUI
{
    private static readonly Hook<MatchLobbyUI> initHook = Injected.Find<Hook<MatchLobbyUI>>("MatchLobbyUI.Init");

    public static MatchmakingType NextMatchmadeType;

    public void Init()
    {
        if (initHook != null && initHook(this))
        {
            return;
        }
    }
}

public static class LoadingManager
{
    public static bool IsInGameScene;
}

public class VersionBanner : MonoBehaviour
{
    private static readonly Hook<VersionBanner> onLanguageChangedHook = Injected.Find<Hook<VersionBanner>>("VersionBanner.OnLanguageChanged");

    public Text VersionText = new Text();

    private void Start()
    {
        VersionText.text = "v" + PlayerProfile.GetVersionString();
    }

    public void OnLanguageChanged()
    {
        if (onLanguageChangedHook != null && onLanguageChangedHook(this))
        {
            return;
        }
        Start();
    }
}

public class RankingGUI
{
    private static readonly Hook<RankingGUI, int, bool> rankChangedHook = Injected.Find<Hook<RankingGUI, int, bool>>("RankingGUI.RankChanged");

    public Text RankingTypeName = new Text();
    public Text LeagueName = new Text();
    public Text LevelNumber = new Text();

    public void RankChanged(int newLevel, bool instant)
    {
        if (rankChangedHook != null && rankChangedHook(this, ref newLevel, ref instant))
        {
            return;
        }
        LevelNumber.text = newLevel.ToString();
    }
}

public class RootStateMachine
{
    private static readonly Hook<RootStateMachine> initStateHook = Injected.Find<Hook<RootStateMachine>>("RootStateMachine.InitState");

    public void InitState()
    {
        if (initStateHook != null && initStateHook(this))
        {
            return;
        }
    }
}

public class ShopOffersView
{
    private static readonly Hook<ShopOffersView> updateHook = Injected.Find<Hook<ShopOffersView>>("ShopOffersView.Update");

    /// <summary>How often the offers were updated.</summary>
    public int Updates;

    public void Update()
    {
        Updates++;
        if (updateHook != null && updateHook(this))
        {
            return;
        }
    }
}
