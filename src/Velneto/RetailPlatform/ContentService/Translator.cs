using System.Collections.Generic;
using System.Linq;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.ContentService
{
    /// <summary>
    /// The texts of the DLX Translations table.
    /// </summary>
    public class Translator
    {
        private static readonly Translator mInstance = new Translator();

        public static Translator Instance
        {
            get { return mInstance; }
        }

        /// <summary>
        /// The translations of the lookup keys in every language: language code -> lookup key -> text.
        /// </summary>
        public Dictionary<int, Dictionary<string, string>> GetAllLanguageTranslations(DLXEntities dlx, string[] lookupKeys)
        {
            var translations = new Dictionary<int, Dictionary<string, string>>();
            foreach (Translation translation in dlx.Translations.Where(t => lookupKeys.Contains(t.LookupKey)))
            {
                Dictionary<string, string> texts;
                if (!translations.TryGetValue(translation.LanguageCode, out texts))
                {
                    texts = new Dictionary<string, string>();
                    translations[translation.LanguageCode] = texts;
                }
                texts[translation.LookupKey] = translation.Text;
            }
            return translations;
        }
    }
}
