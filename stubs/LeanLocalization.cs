// Stand-in for the Lean Localization Unity package: the phrases of the scene, by name and language.
using System.Collections.Generic;
using System.Globalization;

namespace Lean.Localization
{
    public class LeanLocalization
    {
        // Phrase name -> two-letter language code -> translation.
        public static readonly Dictionary<string, Dictionary<string, string>> phrases = new Dictionary<string, Dictionary<string, string>>();

        // The phrase in the current language; null where it has none.
        public static string GetTranslationText(string name) =>
            phrases.TryGetValue(name, out Dictionary<string, string> translations) &&
            translations.TryGetValue(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName, out string text) ? text : null;
    }
}
