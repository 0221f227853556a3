/*
 * Once the profile is logged in and ready, switches GuildManager.GuildBattleToggled off if the
 * current guild has a pass state. After that first ready update it never acts again while the
 * process runs.
 */
namespace MinionMastersPlusPlus.Hooks {
    public static class ProfileNetworkHandler_Update {

        private static bool disabledOnce = false;

        [HookAttribute.HookAttribute( "ProfileNetworkHandler.Update", true )]
        public static bool Update( ProfileNetworkHandler instProfileNetworkHandler ) {
            if ( !disabledOnce ) {
                if ( ProfileNetworkHandler.LoggedInAndReady ) {
                    if ( GuildManager.CurrentGuild.GuildPassState != null ) {
                        GuildManager.GuildBattleToggled = false;
                    }
                    // Set even when no pass state was found, so the check happens only on the
                    // first ready update.
                    disabledOnce = true;
                }
            }

            return false;
        }
    }
}
