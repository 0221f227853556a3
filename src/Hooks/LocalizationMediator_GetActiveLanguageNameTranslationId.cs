/*
 * Hooks the active language name lookup. The result is always an empty string, and the return
 * value mirrors the changeText setting.
 */
namespace MinionMastersPlusPlus.Hooks
{
    public static class LocalizationMediator_GetActiveLanguageNameTranslationId
    {
        [HookAttribute.Hook("LocalizationMediator.GetActiveLanguageNameTranslationId")]
        public static bool GetActiveLanguageNameTranslationId(BetaDwarf.Localization.LocalizationMediator instLocalizationMediator, out string result)
        {
            result = string.Empty;
            return Settings.changeText;
        }
    }
}
