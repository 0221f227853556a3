/*
 * Hook on chat log entries that returns true only for private messages, and only when settings are
 * loaded and the block-PM option is on. Every other case returns false.
 */
namespace MinionMastersPlusPlus.Hooks
{
    public static class ChatVisuals_ProcessChatLogEntry
    {
        [HookAttribute.Hook("ChatVisuals.ProcessChatLogEntry")]
        public static bool ProcessChatLogEntry(ChatVisuals instChatVisuals, ref ChatVisuals.chatlogEntry entry)
        {
            if (!Settings.IsLoaded())
            {
                return false;
            }

            if (!Settings.miscBlockPMs)
            {
                return false;
            }

            if (entry.messageType != IRCChat.MessageTypes.PrivateMessage)
            {
                return false;
            }

            return true;
        }
    }
}
