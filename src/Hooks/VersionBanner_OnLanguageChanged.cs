/*
 * On each language change, shows Settings.bannerText in the version banner, first filling it with
 * 'MMPP' and the game version if it is empty. MatchLobbyUI_Init sets banner text through
 * Settings.SetBannerText.
 */
namespace MinionMastersPlusPlus.Hooks {
    public static class VersionBanner_OnLanguageChanged {

        [HookAttribute.HookAttribute( "VersionBanner.OnLanguageChanged", false )]
        public static bool OnLanguageChanged( VersionBanner instVersionBanner ) {
            if ( Settings.bannerText.IsNullOrEmpty() ) {
                Settings.bannerText = string.Format( "MMPP [{0}]", PlayerProfile.GetVersionString() );
            }

            instVersionBanner.VersionText.text = Settings.bannerText;

            return true;
        }
    }
}
