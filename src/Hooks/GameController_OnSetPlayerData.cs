/*
 * When Keep Arena is on, copies the local profile's chosen arena skin into the player data of
 * others on the local team, in games that are online and not spectated. In every other case the
 * data is left untouched, and the method always returns false.
 */
namespace MinionMastersPlusPlus.Hooks
{
    public static class GameController_OnSetPlayerData
    {
        [HookAttribute.Hook("GameController.OnSetPlayerData")]
        public static bool OnSetPlayerData(GameController instGameController, ref int playerId, ref CSLogic.PlayerData data)
        {
            if (!Settings.IsLoaded())
            {
                return false;
            }

            // Offline play, spectating and a playerId of -2 all leave the data unchanged.
            if (instGameController.IsOfflineMode || instGameController.IsSpectating || playerId == -2)
            {
                return false;
            }

            if (Settings.playKeepArena)
            {
                int localPlayerId = GameController.MyPlayerID;
                // The team comes from the parity of the player ID, so ID 3 maps to team 1 and ID 4
                // to team 0.
                int localTeam = localPlayerId % 2;

                if (localPlayerId == -1 || playerId == localPlayerId || localTeam != data.Team) // you
                {
                    return false;
                }

                // Both dictionaries must hold the key, so a player or profile with no arena choice
                // is left as is.
                if (data.SelectedSkins.ContainsKey("BaseArena") && PlayerProfile.Profile.SelectedSkins.ContainsKey("BaseArena"))
                {
                    data.SelectedSkins["BaseArena"] = PlayerProfile.Profile.SelectedSkins["BaseArena"];
                }
            }
            return false;
        }
    }
}
