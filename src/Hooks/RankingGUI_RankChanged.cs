/*
 * Overwrites the ranking panel's type and league labels with fixed text whenever the rank changes,
 * skipping labels that are null. The new level and instant arguments are not used.
 */
namespace MinionMastersPlusPlus.Hooks {
    public static class RankingGUI_RankChanged {

        [HookAttribute.HookAttribute( "RankingGUI.RankChanged", false )]
        public static bool RankChanged( RankingGUI instRankingGUI, ref int newLevel, ref bool instant ) {
            if ( instRankingGUI.RankingTypeName != null ) {
                instRankingGUI.RankingTypeName.text = "Master";
            }

            if ( instRankingGUI.LeagueName != null ) {
                instRankingGUI.LeagueName.text = "Chef";
            }

            return false;
        }
    }
}
