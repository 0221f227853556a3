/*
 * When the game controller is destroyed, clears the banner text through Settings, then returns
 * false.
 */
namespace MinionMastersPlusPlus.Hooks
{
    public static class GameController_OnDestroy
    {
        [HookAttribute.Hook("GameController.OnDestroy")]
        public static bool OnDestroy(GameController instGameController)
        {
            Settings.SetBannerText(string.Empty);
            return false;
        }
    }
}
