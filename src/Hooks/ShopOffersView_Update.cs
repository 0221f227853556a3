/*
 * Calls Settings.IsLoaded on every shop offers view update, throws the result away, and returns
 * false.
 */
namespace MinionMastersPlusPlus.Hooks {    
    public static class ShopOffersView_Update {        
        [HookAttribute.HookAttribute( "ShopOffersView.Update", true )]
        public static bool Update( ShopOffersView instShopOffersView ) {
            Settings.IsLoaded();
            
            return false;
        }
    }
}
