/*
 * Makes sure Settings is set up when the root state machine initialises its state, calling
 * Initialize only if Settings has not loaded yet.
 */
namespace MinionMastersPlusPlus.Hooks {
    public static class RootStateMachine_InitState {

        [HookAttribute.HookAttribute( "RootStateMachine.InitState", false )]
        public static bool InitState( RootStateMachine instRootStateMachine ) {
            if ( !Settings.IsLoaded() ) {
                Settings.Initialize();
            }

            return false;
        }
    }
}
