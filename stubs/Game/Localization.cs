// Stand-in for the game's localisation: only what the mod uses, with the game's own plain
// behaviour. Not the mod.
using System.Collections.Generic;

namespace BetaDwarf.Localization
{
    public class LocalizationMediator
    {
        private static readonly HookResult<LocalizationMediator, string> getActiveLanguageNameTranslationIdHook = Injected.Find<HookResult<LocalizationMediator, string>>("LocalizationMediator.GetActiveLanguageNameTranslationId");

        public string ActiveLanguage = "English";

        public string GetActiveLanguageNameTranslationId()
        {
            string result;
            if (getActiveLanguageNameTranslationIdHook != null && getActiveLanguageNameTranslationIdHook(this, out result))
            {
                return result;
            }
            return "LANGUAGE_NAME_" + ActiveLanguage.ToUpperInvariant();
        }
    }

    public class LocalizedText
    {
        public LocalizedText(string text)
        {
            this.text = text;
        }

        private readonly string text;

        public string GetText()
        {
            return text;
        }
    }

    public static class LocalizationProxy
    {
        /// <summary>The translations, by key, that the host fills.</summary>
        public static Dictionary<string, string> Table = new Dictionary<string, string>();

        public static LocalizedText GetLocalizedText(string key)
        {
            string text;
            return new LocalizedText(Table.TryGetValue(key, out text) ? text : key);
        }
    }
}
