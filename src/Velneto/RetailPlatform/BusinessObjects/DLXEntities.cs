using System;
using System.Linq;

namespace Velneto.RetailPlatform.BusinessObjects
{
    /// <summary>
    /// The DLX object context's look-ups that the content service, the local content manager and the search starter
    /// tools share: submitters, translations, content, versions and the categorized search starters.
    /// </summary>
    public partial class DLXEntities
    {
        static DLXEntities()
        {
            EntityFrameworkSQLite.Prepare();
        }

        /// <summary>
        /// The retail site (content collection) that an outside submitter id stands for; the id itself when none is mapped.
        /// </summary>
        public string MapToInternalSubmitter(string submitterId)
        {
            string internalId = RetailSiteSubmitterIdXRefs
                .Where(x => x.SubmitterId == submitterId)
                .Select(x => x.RetailSite.Identifier)
                .FirstOrDefault();
            return internalId ?? submitterId;
        }

        /// <summary>
        /// The text of the lookup key in the language (the language's value is the Translation's LanguageCode); null when there is none.
        /// </summary>
        public string Translate(string lookupKey, Enum language)
        {
            int languageCode = Convert.ToInt32(language);
            return Translations
                .Where(t => t.LookupKey == lookupKey && t.LanguageCode == languageCode)
                .Select(t => t.Text)
                .FirstOrDefault();
        }

        /// <summary>
        /// The text of the lookup key in the language, and in metricTranslation the text of its metric form (the key
        /// with ".Metric", as the kiosk's media texts name them; null when there is none).
        /// </summary>
        public string Translate(string lookupKey, Enum language, ref string metricTranslation)
        {
            metricTranslation = Translate(lookupKey + ".Metric", language);
            return Translate(lookupKey, language);
        }

        public ContentInfo FindContentInfo(string identifier, bool loadContentGroupings)
        {
            System.Data.Objects.ObjectQuery<ContentInfo> query = loadContentGroupings ? ContentInfos.Include("ContentGroupings") : ContentInfos;
            return query.FirstOrDefault(ci => ci.Identifier == identifier);
        }

        /// <summary>
        /// The content of that identifier that the submitter's retail site carries; null when the submitter has no such content.
        /// </summary>
        public ContentInfo FindContentInfo(string identifier, string submitterId, bool loadContentGroupings)
        {
            string retailSite = MapToInternalSubmitter(submitterId);
            System.Data.Objects.ObjectQuery<ContentInfo> query = loadContentGroupings ? ContentInfos.Include("ContentGroupings") : ContentInfos;
            return query.FirstOrDefault(ci => ci.Identifier == identifier
                && ci.ContentInfoRetailSiteXRefs.Any(xref => xref.RetailSite.Identifier == retailSite));
        }

        /// <summary>
        /// The Version row of the key (e.g. the search starters' version token); null when there is none.
        /// </summary>
        public Version FindVersionEntry(string key)
        {
            return Versions.FirstOrDefault(v => v.Name == key);
        }

        /// <summary>
        /// The category-to-search-starter links of the categories the submitter has, with their search starters offered
        /// in the country (every country when null).
        /// </summary>
        public ContentCategorySearchStarterXRef[] GetContentCategorySearchStarterXRefs(string submitterId, string country)
        {
            var query = ContentCategorySearchStarterXRefs.Include("ContentCategory").Include("ContentSearchStarter")
                .Where(x => x.ContentCategory.ContentCategorySubmitterIdXRefs.Any(s => s.SubmitterId == submitterId));
            if (country != null)
            {
                query = query.Where(x => x.ContentSearchStarter.ContentSearchStarterCountries.Any(c => c.CountryCode == country));
            }
            return query.ToArray();
        }

        /// <summary>
        /// The enabled search starters of the submitter's enabled categories (in the country, every country when null),
        /// in the categories' order, then the starters' order within a category. The language is the one the caller
        /// shows them in; every starter has its texts in each language.
        /// </summary>
        public ContentCategorySearchStarterXRef[] FindContentCategorySearchStarter(string submitterId, Enum language, string country)
        {
            var query = ContentCategorySearchStarterXRefs.Include("ContentCategory").Include("ContentSearchStarter")
                .Where(x => x.IsEnabled && x.ContentSearchStarter.IsEnabled
                    && x.ContentCategory.ContentCategorySubmitterIdXRefs.Any(s => s.SubmitterId == submitterId && s.IsEnabled != false));
            if (country != null)
            {
                query = query.Where(x => x.ContentSearchStarter.ContentSearchStarterCountries.Any(c => c.CountryCode == country));
            }
            return query
                .OrderBy(x => x.ContentCategory.ContentCategorySubmitterIdXRefs
                    .Where(s => s.SubmitterId == submitterId).Select(s => s.SortOrder).FirstOrDefault())
                .ThenBy(x => x.SortOrder)
                .ToArray();
        }
    }
}
