/*
 * When playKeepArena is set, copies the local profile's BaseArena skin into the data loaded for
 * another player, and every path returns false.
 */
using HookAttribute;

namespace MinionMastersPlusPlus.Hooks
{
public static class GameController_LoadPlayerData
{

    [HookAttribute.HookAttribute("GameController.LoadPlayerData", false)]
    public static bool LoadPlayerData(GameController instGameController, ref CSLogic.PlayerData playerData, ref int playerID)
    {
        if (!MinionMastersPlusPlus.Settings.IsLoaded()) { return false; }

        if (MinionMastersPlusPlus.Settings.playKeepArena)
        {
            // Only player IDs 0 and 1 that differ from the local ID are changed; with MyPlayerID
            // 0, ID 1 passes while 0, -1 and 2 return early.
            if (playerID == GameController.MyPlayerID || playerID < 0 || playerID >= 2) { return false; }
                // Both dictionaries must hold BaseArena, so a missing key on either side leaves
                // playerData unchanged.
                if (playerData.SelectedSkins.ContainsKey("BaseArena") && PlayerProfile.Profile.SelectedSkins.ContainsKey("BaseArena"))
                {
                    playerData.SelectedSkins["BaseArena"] = PlayerProfile.Profile.SelectedSkins["BaseArena"];
                }
        }
        return false;
    }

    private static System.Collections.Generic.List<int> spookyCards = new System.Collections.Generic.List<int>() { 87, 117, 180, 221 };
}
}
