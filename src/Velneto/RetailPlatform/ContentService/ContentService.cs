/*
 * Exposes a WCF content service whose operations mostly follow one pattern. Each logs entry and a
 * START performance event, runs InitializeContentService once, and validates the submitter and,
 * where one is given, the content id. It then hands off to the Content, ContentGroupings and
 * search-starter helper types, logs a STOP event and returns the response. Configuration loaded at
 * initialization lives in static fields and lazily built static caches that every request shares,
 * so initialization must run before glyph URLs, greeting-card lists or sort defaults are read.
 * Search-option operations convert a SearchOptions object into Filter lists and call back through
 * Self. Design assignment and submitter mapping query DLXEntities directly.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ContentService;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.PerformanceLogging;
using Velneto.RetailPlatform.BusinessObjects;
using System.Data;
using System;
using System.Threading;
using System.Text;
using System.Linq;

namespace Velneto.RetailPlatform.ContentService
{
    /// <summary>
    /// InstanceContextMode.Single makes WCF route every call to one ContentService object, so
    /// instance members such as mSelfForTDD and mDefaultRefinementGroups persist across all
    /// requests, just as the static fields do.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ContentService : IContentService
    {
        /// <summary>
        /// Used by AppendSuffixToGlyphFilename to decide whether the last '.' in a URL belongs to
        /// the file name or to a directory segment; both slash styles are listed because glyph URLs
        /// may be web URLs or file URLs built with backslashes.
        /// </summary>
        static char[] GlyphURLPathSeparators = new char[] { '/', '\\' };
        /// <summary>
        /// Filled by InitializeContentService from the subkey names under
        /// ContentService\SupportedGlyphLanguages; stays null until that method runs.
        /// </summary>
        internal static string[] SupportedGlyphLanguages =            null;         // supported glyph languages, from Config
        /// <summary>
        /// Parallel to SupportedGlyphLanguages: entry i holds the glyphPath value of the subkey
        /// named by entry i, and both arrays are created with the same length.
        /// </summary>
        internal static string[] SupportedGlyphLanguageValues =       null;        // glyph path per supported language, from Config
        /// <summary>
        /// Built by splitting the SupportedClasses value on commas, with no trimming and no removal
        /// of empty entries.
        /// </summary>
        internal static string[] SupportedGlyphLanguagesClasses =     null;
        /// <summary>
        /// Defaults to true until initialization reads the configured value; when false, category
        /// search starters whose filters match no content are removed from the response.
        /// </summary>
        internal static bool ReturnResultIncludeEmptySearchStarter = true;
        /// <summary>
        /// Display values of the greeting-card types, read from the Type subkey of
        /// GreetingCardCategoriesAndThemesCfgKey during initialization.
        /// </summary>
        internal static List<string> ExistingGreetingCardTypes = null;
        /// <summary>
        /// Each pair holds a category display value and the list of theme values configured for
        /// that category, in the order the config returns them.
        /// </summary>
        internal static List<KeyValuePair<string, List<string>>> ExistingGreetingCardCategoriesAndThemes = null;
        /// <summary>
        /// Display values of the greeting-card details, read from the Detail subkey during
        /// initialization.
        /// </summary>
        internal static List<string> ExistingGreetingCardDetails = null;    
        /// <summary>
        /// Backing fields for the Log and PerformanceLog properties, created on first read.
        /// </summary>
        private static LoggingHelper mLog = null;
        private static IPerformanceLogger mPerformanceLog = null;
        /// <summary>
        /// Key passed to FindVersionEntry when comparing a client's last-update token with the
        /// stored search-starter version.
        /// </summary>
        private static String ContentSearchStartersVersionKey = "ContentSearchStartersVersion";
        private static System.Threading.Mutex mSvcLock = new System.Threading.Mutex();
        /// <summary>
        /// Because this is internal, code in the same assembly can assign an IAppConfig before
        /// AppConfig is first read, and the property then returns that object instead of creating
        /// an AppConfig.
        /// </summary>
        internal static IAppConfig mAppConfig = null;


        /// <summary>
        /// Root configuration key; initialization reads its Category, Theme\&lt;category&gt;, Type
        /// and Detail subkeys to build the greeting-card lists.
        /// </summary>
        internal static string GreetingCardCategoriesAndThemesCfgKey { get { return "GreetingCardGroupings"; } }

        #region Initialization
        /// <summary>
        /// Created on first access with the "ContentService" name and reused afterwards; there is
        /// no lock around the null check.
        /// </summary>
        private static Velneto.RetailPlatform.Logging.LoggingHelper Log // Singleton
        {
            get
            {
                if (mLog == null)
                {
                    mLog = new LoggingHelper("ContentService");
                }
                return mLog;
            }
        }

        /// <summary>
        /// Same lazy pattern as Log, producing the logger used for every START and STOP event.
        /// </summary>
        internal static IPerformanceLogger PerformanceLog // Singleton
        {
            get
            {
                if (mPerformanceLog == null)
                {
                    mPerformanceLog = new PerformanceLogger("ContentService");
                }
                return mPerformanceLog;
            }
        }

        // Contains products that do need glyph suffix (for glyphs for search starters that match products in this set)
        static HashSet<string> mSearchStarterSpecialGlyphProducts;
        /// <summary>
        /// Built once from the value names (not the values) under the config key, compared ordinal
        /// ignore-case, so a product id "ABC" matches a configured name "abc". A product in this
        /// set switches glyph suffixing on for a whole category search-starter request.
        /// </summary>
        internal static HashSet<string> SearchStarterSpecialGlyphProducts
        {
            get
            {
                if (mSearchStarterSpecialGlyphProducts == null)
                {
                    mSearchStarterSpecialGlyphProducts = new HashSet<string>(
                        Cfg.GetValueNames(@"ContentService\SearchStarterSpecialGlyphProducts"),
                        StringComparer.OrdinalIgnoreCase);
                }
                return mSearchStarterSpecialGlyphProducts;
            }
        }

        // Holds the glyph suffix for search starters for "special" products.
       static string mSearchStarterSpecialGlyphSuffix;
        /// <summary>
        /// Read from config on first access; if config yields null the field stays null, so the
        /// next access queries config again.
        /// </summary>
        internal static string SearchStarterSpecialGlyphSuffix
        {
            get
            {
                if (mSearchStarterSpecialGlyphSuffix == null)
                {
                    mSearchStarterSpecialGlyphSuffix = Cfg.GetString("ContentService", "SearchStarterSpecialGlyphSuffix");
                }
                return mSearchStarterSpecialGlyphSuffix;
            }
        }

        /// <summary>
        /// InitializeContentService sets this to true as its first step, before any configuration
        /// is read; each entry point that checks it calls that method only while it is false.
        /// </summary>
        public static bool Initialized { get; set; }   // get/set

        static Dictionary<string, string> msProductIdentifierToFormatMap = null;
        /// <summary>
        /// Lazily built map from product identifier to format, compared with invariant culture
        /// ignoring case. Value names under the config key become keys; a key whose value is null
        /// or empty is left out. When there are no value names the cached map is empty rather than
        /// null, so the config is read only once. CreateSearchOptions uses it to restrict GROUP4
        /// refinements.
        /// </summary>
        static Dictionary<string, string> ProductIdentifierToFormatMap
        {
            get
            {
                if (msProductIdentifierToFormatMap == null)
                {
                    var dic = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
                    var keys = Cfg.GetValueNames(@"ContentService\ProductIdentifierToFormatMap");
                    if (keys != null && keys.Length > 0)
                    {
                        foreach (var key in keys)
                        {
                            string value = Cfg.GetString(@"ContentService\ProductIdentifierToFormatMap", key);
                            if (!string.IsNullOrEmpty(value))
                            {
                                dic[key] = value;
                            }
                        }
                    }
                    msProductIdentifierToFormatMap = dic;
                }

                return msProductIdentifierToFormatMap;
            }
        }

        static Dictionary<Language, Dictionary<GroupingType, string>> msGroupingTypeToXlationMap = null;
        /// <summary>
        /// Per-language cache of grouping-type display names, filled on demand by
        /// GetGroupingTypeXlation; an inner dictionary is added the first time a language is seen.
        /// </summary>
        static Dictionary<Language, Dictionary<GroupingType, string>> GroupingTypeToXlationMap
        {
            get
            {
                if (msGroupingTypeToXlationMap == null)
                {
                    msGroupingTypeToXlationMap = new Dictionary<Language, Dictionary<GroupingType, string>>();
                }
                return msGroupingTypeToXlationMap;
            }
        }

        static Dictionary<Language, string> msGroupingValueNullToXLationMap = null;
        /// <summary>
        /// Per-language cache of the display text for a grouping value whose id is null or empty,
        /// filled by GetGroupingValueNullXLation.
        /// </summary>
        static Dictionary<Language, string> GroupingValueNullToXLationMap
        {
            get
            {
                if (msGroupingValueNullToXLationMap == null)
                {
                    msGroupingValueNullToXLationMap = new Dictionary<Language, string>();
                }
                return msGroupingValueNullToXLationMap;
            }
        }

        /// <summary>
        /// Reads the value stored on ContentGroupings, which InitializeContentService sets from the
        /// base URL plus the group glyph directory.
        /// </summary>
        public static string BaseGroupGlyphURL
        {
            get { return ContentGroupings.BaseGlyphURL; }
        }

        /// <summary>
        /// Reads Content.BaseGlyphURL, which initialization sets to the bare base URL without any
        /// directory part.
        /// </summary>
        public static string BaseContentGlyphURL
        {
            get { return Content.BaseGlyphURL; }
        }

        /// <summary>
        /// Set to the same base URL as Content.BaseGlyphURL at the end of initialization.
        /// </summary>
        public static string BaseContentURL { get; set; }

        public static string BaseContentGlyphDirectory { get; set; }

        /// <summary>
        /// Qualified through PathAccessor.Qualify at initialization; its prefix decides whether the
        /// service builds http(s) URLs or file URLs.
        /// </summary>
        public static string BaseContentDirectory { get; set; }

        /// <summary>
        /// Stored on ContentGroupings and set during initialization from the qualified
        /// BaseGroupGlyphDirectory setting.
        /// </summary>
        public static string BaseGroupGlyphDirectory
        {
            get { return ContentGroupings.BaseGlyphDirectory; }
        }

        /// <summary>
        /// Substituted for SortType.DEFAULT in GetContentEx2; it is the configured integer cast
        /// straight to SortType, so any integer is accepted even if no member has that value.
        /// </summary>
        public static SortType DefaultSortCriteria { get; set; }

        /// <summary>
        /// Lazily creates an AppConfig unless mAppConfig was already assigned; every AppConfig.Get
        /// call in this class goes through it.
        /// </summary>
        internal static IAppConfig AppConfig // Singleton
        {
            get
            {
                if (mAppConfig == null)
                {
                    mAppConfig = new AppConfig();
                }
                return mAppConfig;
            }
        }

        // mockable (for testing)
        // We use this so we can stub it out in the unit tests, while using it normally in the app.
        // We use Self rather than 'this' for all self-calls.
        internal IContentService mSelfForTDD = null;
        /// <summary>
        /// Returns the substitute when one has been assigned and this object otherwise;
        /// GetContentForSearchOptions, GetContentForDesignWithSearchOptions, CreateSearchOptions
        /// and UpdateSearchOptions make their nested GetContent, GetGroups and GetGroups2 calls
        /// through it.
        /// </summary>
        internal IContentService Self
        {
            get
            {
                if (mSelfForTDD != null)
                {
                    return mSelfForTDD;
                }
                else
                {
                    return this;
                }
            }
            set
            {
                mSelfForTDD = value;
            }
        }

        /// <summary>
        /// Loads all configuration-derived static state in one pass: sort default, empty-starter
        /// flag, glyph language tables, base directories, greeting-card lists and finally the glyph
        /// and content base URLs. The URL step has to come after BaseContentDirectory and
        /// ContentGroupings.BaseGlyphDirectory are set, because it concatenates them. Every value
        /// is overwritten, so running it again rebuilds the lists from current configuration.
        /// </summary>
        void InitializeContentService()
        {
            Initialized = true;

            // Convert.ToInt32 turns a missing (null) setting into 0 and throws FormatException for
            // non-numeric text, so a missing DefaultSortCriteria gives the SortType whose value is
            // 0.
            string value = AppConfig.Get("DefaultSortCriteria");
            DefaultSortCriteria = (SortType)Convert.ToInt32(value);
            // Third argument is the fallback, so an absent setting keeps empty search starters in
            // results.
            ReturnResultIncludeEmptySearchStarter = Cfg.GetBool("ContentService", "ReturnResultIncludeEmptySearchStarter", true);
            // parse the list of languages  
            SupportedGlyphLanguagesClasses = Cfg.GetString(@"ContentService\SupportedGlyphLanguages", "SupportedClasses").Split(new char[] { ',' });
            // Each subkey name is one supported glyph language; its glyphPath value is read in the
            // loop below.
            SupportedGlyphLanguages = Cfg.GetSubKeyNames(@"ContentService\SupportedGlyphLanguages");
            // Sized to match SupportedGlyphLanguages so index i in both arrays refers to the same
            // language.
            SupportedGlyphLanguageValues = new string[SupportedGlyphLanguages.Length];

            int i;
            // For a subkey "en_US" this reads the glyphPath value from
            // ContentService\SupportedGlyphLanguages\en_US into slot i.
            for (i = 0; i < SupportedGlyphLanguages.Length; i++)
                SupportedGlyphLanguageValues[i] = Cfg.GetString(@"ContentService\SupportedGlyphLanguages\" + SupportedGlyphLanguages[i], "glyphPath");

            // The group glyph directory is stored on ContentGroupings rather than in a field of
            // this class, and it is later appended to the base URL.
            ContentGroupings.BaseGlyphDirectory = PathAccessor.Qualify(AppConfig.Get("BaseGroupGlyphDirectory"), false);
            BaseContentDirectory = PathAccessor.Qualify(AppConfig.Get("BaseContentDirectory"), false);

            // set up greetings card lists
            var cardSearchCategoryKeyNames = Cfg.GetValueNames(GreetingCardCategoriesAndThemesCfgKey + @"\Category");
            
            
            
            // Rebuilt from scratch on every initialization, so categories removed from config
            // disappear from the list.
            ExistingGreetingCardCategoriesAndThemes = new List<KeyValuePair<string, List<string>>>();
            
            // The category's value name links it to its themes: a Category value "c1" = "Birthday"
            // with Theme\c1 holding "t1" = "Funny" and "t2" = "Classic" produces the pair
            // ("Birthday", ["Funny", "Classic"]).
            foreach (var greetingCardCategoryCfgKey in cardSearchCategoryKeyNames)
            {
                var categoryName = Cfg.GetString(GreetingCardCategoriesAndThemesCfgKey + @"\Category", greetingCardCategoryCfgKey);
                var themeKeys = Cfg.GetValueNames(GreetingCardCategoriesAndThemesCfgKey + @"\Theme\" + greetingCardCategoryCfgKey);
                var themeVals = new List<string>();
                foreach (var tk in themeKeys)
                {
                    themeVals.Add(Cfg.GetString(GreetingCardCategoriesAndThemesCfgKey + @"\Theme\" + greetingCardCategoryCfgKey, tk));
                }
                ExistingGreetingCardCategoriesAndThemes.Add(new KeyValuePair<string, List<string>>(categoryName, themeVals));
            }
            {
                // Types and details are flat lists: each value under the Type or Detail subkey is
                // added once, in config order, with no de-duplication.
                var cardTypeNames       = Cfg.GetValueNames(GreetingCardCategoriesAndThemesCfgKey + @"\Type");            
                ExistingGreetingCardTypes = new List<string>();
                foreach (var x in cardTypeNames)
                {
                    ExistingGreetingCardTypes.Add(Cfg.GetString(GreetingCardCategoriesAndThemesCfgKey + @"\Type", x));            
                }

            
                var cardDetailNames     = Cfg.GetValueNames(GreetingCardCategoriesAndThemesCfgKey + @"\Detail");
                ExistingGreetingCardDetails = new List<string>();
                foreach (var x in cardDetailNames)
                {
                    ExistingGreetingCardDetails.Add(Cfg.GetString(GreetingCardCategoriesAndThemesCfgKey + @"\Detail", x));            
                }
            }    
            // construct the glyph and content URLs
            string baseURL = null;
            string baseDir = null;
            string tmp = BaseContentDirectory.ToLower();
            if (tmp.StartsWith("http://") || tmp.StartsWith("https://"))
            {
                baseURL = BaseContentDirectory;
                baseDir = "/"; // URL - uses forward slashes
            }
            else
            {
                baseURL = "file:///" + BaseContentDirectory.TrimStart('/');
                baseDir = @"\"; // LAN filesystem - uses backslashes
            }
            // Only the group glyph URL includes a directory; content glyph URLs and BaseContentURL
            // get the bare base.
            ContentGroupings.BaseGlyphURL = baseURL + baseDir + ContentGroupings.BaseGlyphDirectory;
            Content.BaseGlyphURL = baseURL;
            BaseContentURL = baseURL;
        }
        #endregion

        #region IContentService.GetGroups
        /// <summary>
        /// Return the GroupInfo array for the filtered groups (only one group for
        /// each unique group value in returned Content that matches the filters)
        /// </summary>
        /// <param name="submitterId">Used to identify valid clients.  This value can be looked at to guide different query results based on the submitter.</param>
        /// <param name="language">Language of the groups and ContentInfo titles.  If a translation is not available for a grouping or a Content title, then use the en_US translation.</param>
        /// <param name="filters">Only return groups in the content that matches all of these filters.  Can be null or empty for no filters</param>
        /// <param name="groupsToGet">The Groupings for which to get values</param>
        /// <returns>A wrapper around a GroupInfo array populated with matching unique groupings and a count of the number of content items selected.</returns>
        public GetGroupsResponse GetGroups(string submitterId, Language language, Filter[] filters, GroupingType[] groupsToGet)
        {
            // Delegates with metricTranslations false, so group names use the normal localized
            // text.
            return GetGroups2(submitterId, language, filters, groupsToGet, false);
        }
        /// <summary>
        /// Initialization and submitter validation run before the query; QueryContentGroupings
        /// wraps any non-fault exception into an INTERNAL_ERROR fault, so callers only see
        /// FaultExceptions from the query step.
        /// </summary>
        public GetGroupsResponse GetGroups2(string submitterId, Language language, Filter[] filters, GroupingType[] groupsToGet, bool metricTranslations)
        {
            Log.LogInfo("Entering GetGroups2({0}, {1}, {2}, {3}, {4})", QuotedStringOrNull(submitterId), language, Summarize(filters), Summarize(groupsToGet), metricTranslations);
            PerformanceLog.LogEvent(PerformanceEvent.START, QuotedStringOrNull(submitterId), string.Format("GetGroups~Language={0}, Filters=<{1}>, GroupsToGet<{2}>", language, Summarize(filters), Summarize(groupsToGet)));

            // Lazily initializes on the first request; later requests skip this because
            // Initialized is already true.
            if (!Initialized) InitializeContentService();

            // Throws a ContentServiceFault unless IgnoreSubmitter lets the id through or the id
            // maps to a known retail site.
            ValidateSubmitterId(submitterId);

            var response = QueryContentGroupings(submitterId, language, filters, groupsToGet, metricTranslations);
            PerformanceLog.LogEvent(PerformanceEvent.STOP, QuotedStringOrNull(submitterId), string.Format("GetGroups~Language={0}, Filters=<{1}>, GroupsToGet<{2}>", language, Summarize(filters), Summarize(groupsToGet)));
            return response;
        }
        #endregion

        #region IContentService.GetContent
        /// <summary>
        /// Returns ContentInfo Array for specified range of Filtered content
        /// </summary>
        /// <param name="submitterId">Used to identify valid clients.  This value can be looked at to guide different query results based on the submitter.</param>
        /// <param name="language">Language used to interpret LocalizedName field of CategorytypeAttribute.  If a translation is not available, then use the en_US translation.</param>
        /// <param name="filters">Only return groups in the content that matches all of these filters.  Can be null or empty for no filters</param>
        /// <param name="startingOffset">Index into the complete set of matching ContentInfos of the first element to be returned</param>
        /// <param name="numberToReturn">Number of items to return from the complete set of matching ContentInfos.  
        ///  Use 0 for just the count (i.e. the desired locations are not filled in)</param>
        /// <returns>A wrapper around a ContentInfo array populated with description of matching content.</returns>
        public GetContentResponse GetContent(string submitterId, Language language, Filter[] filters, int startingOffset, int numberToReturn)
        {
            // Uses the configured default sort and omits designs, content collections and
            // supported languages, the same omissions GetContentEx2 applies by default.
            return GetContentEx2(submitterId, language, filters, startingOffset, numberToReturn, SortType.DEFAULT, Omit.DESIGNS | Omit.CONTENT_COLLECTIONS | Omit.SUPPORTED_LANGUAGES);
        }

        public GetContentResponse GetContentEx(string submitterId, Language language, Filter[] filters, int startingOffset, int numberToReturn, SortType sortType=SortType.DEFAULT)
        {
            // Same omissions as GetContent but lets the caller choose the sort order.
            return GetContentEx2(submitterId, language, filters, startingOffset, numberToReturn, sortType, Omit.DESIGNS | Omit.CONTENT_COLLECTIONS | Omit.SUPPORTED_LANGUAGES);
        }

        /// <summary>
        /// Any SortType.DEFAULT from the caller is replaced by DefaultSortCriteria before querying,
        /// so the query layer never receives DEFAULT.
        /// </summary>
        public GetContentResponse GetContentEx2(string submitterId, Language language, Filter[] filters, int startingOffset, int numberToReturn, SortType sortType=SortType.DEFAULT, Omit omissions=(Omit.DESIGNS | Omit.CONTENT_COLLECTIONS | Omit.SUPPORTED_LANGUAGES))
        {
            Log.LogInfo("Entering GetContent({0}, {1}, {2}, {3}, {4})", QuotedStringOrNull(submitterId), language, Summarize(filters), startingOffset, numberToReturn);
            PerformanceLog.LogEvent(PerformanceEvent.START, QuotedStringOrNull(submitterId), string.Format("GetContent~Language={0}, Filters=<{1}>, StartingOffset={2}, NumberToReturn={3}", language, Summarize(filters), startingOffset, numberToReturn));

            if (!Initialized) InitializeContentService();

            ValidateSubmitterId(submitterId);

            SortType type = sortType;
            if (sortType == SortType.DEFAULT)
            {
                type = DefaultSortCriteria;
            }

            // The response carries the page of ContentInfos, the total available count and the
            // starting offset echoed back.
            GetContentResponse response = QueryContentInfos(submitterId, language, filters, type, startingOffset, numberToReturn, omissions);
            PerformanceLog.LogEvent(PerformanceEvent.STOP, QuotedStringOrNull(submitterId), string.Format("GetContent~Language={0}, Filters=<{1}>, StartingOffset={2}, NumberToReturn={3}", language, Summarize(filters), startingOffset, numberToReturn));
            return response;
        }

        /// <summary>
        /// Converts the search options into a language and filters, then runs an ordinary
        /// GetContent through Self. FaultExceptions pass through unchanged; anything else, such as
        /// an unparsable language name, becomes an INTERNAL_ERROR fault whose message includes the
        /// exception's and inner exception's messages.
        /// </summary>
        public GetContentResponse GetContentForSearchOptions(string submitterId, SearchOptions searchOptions, int startingOffset, int numberToReturn)
        {
            string methSig = string.Format("Entering GetContentForSearchOptions({0}, {1}, {2}, {3})",
                QuotedStringOrNull(submitterId), searchOptions, startingOffset, numberToReturn);
            // methSig already starts with "Entering", so the entry line reads "Entering Entering
            // …"; the finally block logs "Leaving" with the same text.
            Log.LogInfo("Entering {0}", methSig);
            try
            {
                Language lang;
                Filter[] filters = GetFiltersArrayFromSearchOptions(searchOptions, out lang);
                return Self.GetContent(submitterId, lang, filters, startingOffset, numberToReturn);
            }
            catch (FaultException fe)
            {
                throw fe;
            }
            catch (Exception ex)
            {
                throw new FaultException<ContentServiceFault>(
                    new ContentServiceFault { ErrCode = ContentServiceError.INTERNAL_ERROR, Message = "Unknown Exception caught while getting content for a search option " + ex.Message + (ex.InnerException !=null ? " " + ex.InnerException.Message : "") });
            }
            finally
            {
                Log.LogInfo("Leaving {0}", methSig);
            }
        }

        /// <summary>
        /// Narrows a search-options query to content tied to one design. designId is checked before
        /// designType, each with its own error code. The type name is parsed case-insensitively, so
        /// "creativedesign" is accepted. The design filter is added after the option filters, and
        /// the combined array goes through Self.GetContent.
        /// </summary>
        public GetContentResponse GetContentForDesignWithSearchOptions(string submitterId, SearchOptions searchOptions, string designType, string designId, int startingOffset, int numberToReturn)
        {
            string methSig = string.Format("Entering GetContentForDesignWithSearchOptions({0}, {1}, {2}, {3}, {4}, {5})",
                QuotedStringOrNull(submitterId), searchOptions, QuotedStringOrNull(designType), QuotedStringOrNull(designId), startingOffset, numberToReturn);
            Log.LogInfo("Entering {0}", methSig);
            try
            {
                if(string.IsNullOrEmpty(designId))
                {
                    throw new FaultException<ContentServiceFault>(
                        new ContentServiceFault { ErrCode = ContentServiceError.INVALID_CONTENTID, Message = string.Format("Invalid content id for design - it was null or empty")});
                }
                if(string.IsNullOrEmpty(designType))
                {
                    throw new FaultException<ContentServiceFault>(
                        new ContentServiceFault { ErrCode = ContentServiceError.INVALID_DESIGN_TYPE, Message = string.Format("Invalid designType - it was null or empty")});
                }
                DesignUsageType designUsageType;
                if (!Enum.TryParse<DesignUsageType>(designType, true, out designUsageType))
                {
                    throw new FaultException<ContentServiceFault>(
                        new ContentServiceFault { ErrCode = ContentServiceError.INVALID_DESIGN_TYPE, Message = string.Format("Invalid designType \"{0}\"", designType)});
                }
                Language lang;

                // bDelDesignUsage: true is passed through to Filter.CreateFilterList along with
                // the search starter and language.
                List<Filter> filters = GetFiltersListFromSearchOptions(searchOptions, out lang, bDelDesignUsage: true);

                // The cast keeps the enum's numeric value, so each DesignUsageType member has to
                // share its number with the GroupingType that filters on that design type.
                filters.Add(new Filter() { Grouping = (GroupingType)designUsageType, Id = designId });

                return Self.GetContent(submitterId, lang, filters.ToArray(), startingOffset, numberToReturn);
            }
            catch (FaultException fe)
            {
                throw fe;
            }
            catch (Exception ex)
            {
                throw new FaultException<ContentServiceFault>(
                    new ContentServiceFault { ErrCode = ContentServiceError.INTERNAL_ERROR, Message = "Unknown Exception caught while getting content for design for a search option " + ex.Message + (ex.InnerException != null ? " " + ex.InnerException.Message : "") });
            }
            finally
            {
                Log.LogInfo("Leaving {0}", methSig);
            }
        }


        #endregion

        #region IContentService.GetContentInfo
        /// <summary>
        /// Returns a ContentInfo instance describing the content meta data for an item in the content management system.
        /// </summary>
        /// <param name="submitterId">Used to identify valid clients.  This value can be looked at to guide different query results based on the submitter.</param>
        /// <param name="language">Language used to interpret LocalizedName field of CategorytypeAttribute.  If a translation is not available, then use the en_US translation."</param>
        /// <param name="contentId">Unique Content Id of requested item.  This Id can be found in the ContentInfo returned from ContentService.GetContent.</param>
        /// <returns>A ContentInfo instance if the contentId is valid, otherwise NULL</returns>
        public ContentInfo GetContentInfo(string submitterId, Language language, string contentId)
        {
            // Returns whatever Content.Find yields; the doc comment describes null for an unknown
            // id, and no fault is raised here in that case.
            Log.LogInfo("Entering GetContentInfo({0}, {1}, {2})", QuotedStringOrNull(submitterId), language, QuotedStringOrNull(contentId));
            PerformanceLog.LogEvent(PerformanceEvent.START, QuotedStringOrNull(submitterId), string.Format("GetContentInfo~Language={0}, contentId={1}", language, QuotedStringOrNull(contentId)));

            if (!Initialized) InitializeContentService();

            ValidateSubmitterId(submitterId);
            // Both validations run before the lookup, so a null or empty contentId produces a
            // fault rather than a lookup.
            ValidateContentId(contentId);

            // The false flag asks for the full ContentInfo; GetContentClassifications passes true
            // for the classifications-only form.
            ContentInfo contentInfo = Content.Find(submitterId, contentId, language, false);
            PerformanceLog.LogEvent(PerformanceEvent.STOP, QuotedStringOrNull(submitterId), string.Format("GetContentInfo~Language={0}, contentId={1}", language, QuotedStringOrNull(contentId)));
            return  contentInfo;
        }

        #endregion

        #region IContentService.UpdateContentInfoTranslation
        /// <summary>
        /// Validates submitter and content id, then lets Content.UpdateTranslation change the text
        /// for translationLanguage; language is passed along for the returned ContentInfo.
        /// </summary>
        public ContentInfo UpdateContentInfoTranslation(string submitterId, Language language, string contentId, Language translationLanguage, string updatedTranslation)
        {
            Log.LogInfo("Entering UpdateContentInfoTranslation({0}, {1}, {2}, {3}, {4})", QuotedStringOrNull(submitterId), language, contentId, translationLanguage, updatedTranslation);
            PerformanceLog.LogEvent(PerformanceEvent.START, QuotedStringOrNull(submitterId), string.Format("UpdateContentInfoTranslation~Language={0}, contentId={1} translationLanguage={2}, newTranslation={3}", language, contentId, translationLanguage, updatedTranslation));

            if (!Initialized) InitializeContentService();

            ValidateSubmitterId(submitterId);
            ValidateContentId(contentId);
            ContentInfo contentInfo = Content.UpdateTranslation(submitterId, contentId, language, translationLanguage, updatedTranslation);

            PerformanceLog.LogEvent(PerformanceEvent.STOP, QuotedStringOrNull(submitterId), string.Format("UpdateContentInfoTranslation~Language={0}, contentId={1} translationLanguage={2}, newTranslation={3}", language, contentId, translationLanguage, updatedTranslation));
            return contentInfo;
        }

        #endregion

        #region IContentService.UpdateContentInfoPopularity
        /// <summary>
        /// Same validate-then-delegate pattern, storing updatedPopularity through
        /// Content.UpdatePopularity and returning the updated ContentInfo.
        /// </summary>
        public ContentInfo UpdateContentInfoPopularity(string submitterId, Language language, string contentId, int updatedPopularity)
        {
            Log.LogInfo("Entering UpdateContentInfoPopularity({0}, {1}, {2}, {3})", QuotedStringOrNull(submitterId), language, QuotedStringOrNull(contentId), updatedPopularity);
            PerformanceLog.LogEvent(PerformanceEvent.START, QuotedStringOrNull(submitterId), string.Format("UpdateContentInfoPopularity~Language={0}, contentId={1}, updatedPopularity={2}", language, QuotedStringOrNull(contentId), updatedPopularity));

            if (!Initialized) InitializeContentService();

            ValidateSubmitterId(submitterId);
            ValidateContentId(contentId);
            ContentInfo contentInfo = Content.UpdatePopularity(submitterId, contentId, language, updatedPopularity);

            PerformanceLog.LogEvent(PerformanceEvent.STOP, QuotedStringOrNull(submitterId), string.Format("UpdateContentInfoPopularity~Language={0}, contentId={1}, updatedPopularity={2}", language, QuotedStringOrNull(contentId), updatedPopularity));
            return contentInfo;
        }
        #endregion

        #region IContentService.AddContentInfoClassification
        /// <summary>
        /// newClassification is dereferenced to build the log text, so it has to be non-null before
        /// any validation runs.
        /// </summary>
        public ContentInfo AddContentInfoClassification(string submitterId, Language language, string contentId, Classification newClassification)
        {
            Log.LogInfo("Entering AddContentInfoClassification({0}, {1}, {2}, {3})", QuotedStringOrNull(submitterId), language, QuotedStringOrNull(contentId), string.Format("{0} = {1}",newClassification.GroupingType, newClassification.Id));
            PerformanceLog.LogEvent(PerformanceEvent.START, QuotedStringOrNull(submitterId), string.Format("AddContentInfoClassification~Language={0}, contentId={1}, newClassification={2}", language, QuotedStringOrNull(contentId), string.Format("{0} = {1}",newClassification.GroupingType, newClassification.Id)));

            if (!Initialized) InitializeContentService();

            ValidateSubmitterId(submitterId);
            ValidateContentId(contentId);
            ContentInfo contentInfo = Content.AddClassification(submitterId, contentId, language, newClassification);

            PerformanceLog.LogEvent(PerformanceEvent.STOP, QuotedStringOrNull(submitterId), string.Format("AddContentInfoClassification~Language={0}, contentId={1}", language, QuotedStringOrNull(contentId), string.Format("{0} = {1}", newClassification.GroupingType, newClassification.Id)));
            return contentInfo;
        }

        /// <summary>
        /// Linked classifications arrive as an array; Summarize prints null and empty arrays both
        /// as "null" in the log.
        /// </summary>
        public ContentInfo AddContentInfoLinkedClassification(string submitterId, Language language, string contentId, Classification[] newClassification)
        {
            Log.LogInfo("Entering AddContentInfoLinkedClassification({0}, {1}, {2}, {3})", QuotedStringOrNull(submitterId), language, QuotedStringOrNull(contentId), Summarize(newClassification));
            PerformanceLog.LogEvent(PerformanceEvent.START, QuotedStringOrNull(submitterId), string.Format("AddContentInfoLinkedClassification~Language={0}, contentId={1}, classification={2}", language, QuotedStringOrNull(contentId), Summarize(newClassification)));

            if (!Initialized) InitializeContentService();

            ValidateSubmitterId(submitterId);
            ValidateContentId(contentId);
            ContentInfo contentInfo = Content.AddLinkedClassification(submitterId, contentId, language, newClassification);

            PerformanceLog.LogEvent(PerformanceEvent.STOP, QuotedStringOrNull(submitterId), string.Format("AddContentInfoLinkedClassification~Language={0}, contentId={1}, classification={2}", language, QuotedStringOrNull(contentId), Summarize(newClassification)));
            return contentInfo;
        }
        #endregion

        #region IContentService.RemoveContentInfoClassification
        /// <summary>
        /// Mirrors AddContentInfoClassification, with removeClassification read in the log text and
        /// so required to be non-null.
        /// </summary>
        public ContentInfo RemoveContentInfoClassification(string submitterId, Language language, string contentId, Classification removeClassification)
        {
            Log.LogInfo("Entering RemoveContentInfoClassification({0}, {1}, {2}, {3})", QuotedStringOrNull(submitterId), language, QuotedStringOrNull(contentId), string.Format("{0} = {1}", removeClassification.GroupingType, removeClassification.Id));
            PerformanceLog.LogEvent(PerformanceEvent.START, QuotedStringOrNull(submitterId), string.Format("RemoveContentInfoClassification~Language={0}, contentId={1}, removeClassification={2}", language, QuotedStringOrNull(contentId), string.Format("{0} = {1}", removeClassification.GroupingType, removeClassification.Id)));

            if (!Initialized) InitializeContentService();

            ValidateSubmitterId(submitterId);
            ValidateContentId(contentId);
            ContentInfo contentInfo = Content.RemoveClassification(submitterId, contentId, language, removeClassification);

            PerformanceLog.LogEvent(PerformanceEvent.STOP, QuotedStringOrNull(submitterId), string.Format("RemoveContentInfoClassification~Language={0}, contentId={1}, removeClassification={2}", language, QuotedStringOrNull(contentId), string.Format("{0} = {1}", removeClassification.GroupingType, removeClassification.Id)));
            return contentInfo;
        }

        /// <summary>
        /// Mirrors AddContentInfoLinkedClassification, removing the whole array of classifications
        /// through Content.RemoveLinkedClassification.
        /// </summary>
        public ContentInfo RemoveContentInfoLinkedClassification(string submitterId, Language language, string contentId, Classification[] removeClassification)
        {
            Log.LogInfo("Entering RemoveContentInfoLinkedClassification({0}, {1}, {2}, {3})", QuotedStringOrNull(submitterId), language, QuotedStringOrNull(contentId), Summarize(removeClassification));
            PerformanceLog.LogEvent(PerformanceEvent.START, QuotedStringOrNull(submitterId), string.Format("RemoveContentInfoLinkedClassification~Language={0}, contentId={1}, classification={2}", language, QuotedStringOrNull(contentId), Summarize(removeClassification)));

            if (!Initialized) InitializeContentService();

            ValidateSubmitterId(submitterId);
            ValidateContentId(contentId);
            ContentInfo contentInfo = Content.RemoveLinkedClassification(submitterId, contentId, language, removeClassification);

            PerformanceLog.LogEvent(PerformanceEvent.STOP, QuotedStringOrNull(submitterId), string.Format("RemoveContentInfoLinkedClassification~Language={0}, contentId={1}, classification={2}", language, QuotedStringOrNull(contentId), Summarize(removeClassification)));
            return contentInfo;
        }
        #endregion

        #region IContentService.RefreshContentInfoUpdatedDate
        /// <summary>
        /// Validates and then asks Content.RefreshUpdatedDate to refresh the item's updated date,
        /// returning the resulting ContentInfo.
        /// </summary>
        public ContentInfo RefreshContentInfoUpdatedDate(string submitterId, Language language, string contentId)
        {
            Log.LogInfo("Entering RefreshContentInfoUpdatedDate({0}, {1}, {2})", QuotedStringOrNull(submitterId), language, QuotedStringOrNull(contentId));
            PerformanceLog.LogEvent(PerformanceEvent.START, QuotedStringOrNull(submitterId), string.Format("UpdateContentInfoPopularity~Language={0}, contentId={1}", language, QuotedStringOrNull(contentId)));

            if (!Initialized) InitializeContentService();

            ValidateSubmitterId(submitterId);
            ValidateContentId(contentId);
            ContentInfo contentInfo = Content.RefreshUpdatedDate(submitterId, contentId, language);

            PerformanceLog.LogEvent(PerformanceEvent.STOP, QuotedStringOrNull(submitterId), string.Format("RefreshContentInfoUpdatedDate~Language={0}, contentId={1}", language, QuotedStringOrNull(contentId)));
            return contentInfo;
        }
        #endregion

        #region IContentService.GetContentLocalPath
        /// <summary>
        /// Returns the local directory containing the unzipped content and all its required dependencies.
        /// </summary>
        /// <param name="submitterId">Used to identify valid clients.  This value can be looked at to guide different query results based on the submitter.</param>
        /// <param name="language">Language used to interpret LocalizedName field of CategorytypeAttribute.  If a translation is not available, then use the en_US translation."</param>
        /// <param name="contentId">Unique Content Id of requested item.  This Id can be found in the ContentInfo returned from ContentService.GetContent.</param>
        /// <returns>A directory path to the root directory of the extracted contents of requested item if the contentId is valid, otherwise NULL</returns>
        public string GetContentLocalPath(string submitterId, Language language, string contentId)
        {
            // Resolves the directory holding the extracted content through Content.GetContentPath
            // after the usual validation.
            Log.LogInfo("Entering GetContentLocalPath({0}, {1}, {2})", QuotedStringOrNull(submitterId), language, QuotedStringOrNull(contentId));
            PerformanceLog.LogEvent(PerformanceEvent.START, QuotedStringOrNull(submitterId), string.Format("GetContentLocalPath~Language={0}, contentId={1}", language, QuotedStringOrNull(contentId)));

            if (!Initialized) InitializeContentService();

            ValidateSubmitterId(submitterId);
            ValidateContentId(contentId);
            string localPath = Content.GetContentPath(submitterId, contentId, language);

            PerformanceLog.LogEvent(PerformanceEvent.STOP, QuotedStringOrNull(submitterId), string.Format("GetContentLocalPath~Language={0}, contentId={1}", language, QuotedStringOrNull(contentId)));
            return localPath;
        }
        #endregion

        #region IContentService.GetContentGroupings
        /// <summary>
        /// Same lookup as GetContentInfo except that the true flag asks Content.Find for the
        /// classifications-only form.
        /// </summary>
        public ContentInfo GetContentClassifications(string submitterId, Language language, string contentId)
        {
            Log.LogInfo("Entering GetContentGroupings({0}, {1}, {2})", QuotedStringOrNull(submitterId), language, QuotedStringOrNull(contentId));
            PerformanceLog.LogEvent(PerformanceEvent.START, QuotedStringOrNull(submitterId), string.Format("GetContentGroupings~Language={0}, contentId={1}", language, QuotedStringOrNull(contentId)));

            if (!Initialized) InitializeContentService();

            ValidateSubmitterId(submitterId);
            ValidateContentId(contentId);
            ContentInfo contentInfo;
            bool classificationsOnlyFlag = true;  // this method only needs the group info, not the bigger holdout fluff
            contentInfo = Content.Find(submitterId, contentId, language, classificationsOnlyFlag);
            PerformanceLog.LogEvent(PerformanceEvent.STOP, QuotedStringOrNull(submitterId), string.Format("GetContentGroupings~Language={0}, contentId={1}", language, QuotedStringOrNull(contentId)));

            return contentInfo;
        }
        #endregion

        #region IContentService.GetAssets
        /// <summary>
        /// Unlike most item operations this one does not run ValidateContentId; an unknown or
        /// unusable id is instead reported by QueryAssets.
        /// </summary>
        public GetAssetsResponse GetAssets(string submitterId, Language language, string contentId, Resolution res)
        {  
            Log.LogInfo("Entering GetAssets({0}, {1}, {2}, {3})", QuotedStringOrNull(submitterId), language, QuotedStringOrNull(contentId), res);

            PerformanceLog.LogEvent(PerformanceEvent.START, QuotedStringOrNull(submitterId), string.Format("Entering GetAssets~Language={0}, contentId={1}, res={2}", language, QuotedStringOrNull(contentId), res));

            if (!Initialized)  InitializeContentService();

            ValidateSubmitterId(submitterId);
            GetAssetsResponse response = QueryAssets(submitterId, language, contentId, res);
            PerformanceLog.LogEvent(PerformanceEvent.STOP, QuotedStringOrNull(submitterId), string.Format("Entering GetAssets~Language={0}, contentId={1}, res={2}", language, QuotedStringOrNull(contentId), res));
            return  response;
        }
        #endregion
        
        #region IContentService.GetContentSearchStarters

        public GetContentSearchStartersResponse GetContentSearchStarters(string submitterId, Language language)
        {            
            // Passes no country and no products, and restricts starters to the three card usages
            // given in additionalFilters.
            return  GetContentSearchStarters_impl(submitterId, language,
                null,
                additionalFilters:      "USAGE.FoldedCard,USAGE.FlatDuplexCard,USAGE.FlatCard",
                productIdentifiers:     null
            );
        } 
        public GetContentSearchStartersResponse GetContentSearchStarters2(string submitterId, Language language, string country, string[] productIdentifiers)
        {
            // Uses the creative-design usage and the caller's country and products, so product
            // filters and special glyph suffixing can apply.
            return GetContentSearchStarters_impl(submitterId, language, country, "USAGE.CreativeDesign", productIdentifiers);
        }

        /// <summary>
        /// Flattens the categorized starters into one list. With no categories the result is an
        /// empty array; with exactly one, that category's array is returned as-is; with several,
        /// starters are merged keeping the first occurrence of each Id. Example: categories holding
        /// ids [1,2] and [2,3] give [1,2,3].
        /// </summary>
        private GetContentSearchStartersResponse GetContentSearchStarters_impl(string submitterId, Language language, string country = null,
            string additionalFilters = null, string[] productIdentifiers = null)
        {
            string methSigParams = string.Format("{0}, {1}, {2}, {3}, {4}", QuotedStringOrNull(submitterId), language, QuotedStringOrNull(country),
                QuotedStringOrNull(additionalFilters), Summarize(productIdentifiers));
            Log.LogInfo("Entering GetContentSearchStarters_impl({0})", methSigParams);
            PerformanceLog.LogEvent(PerformanceEvent.START, QuotedStringOrNull(submitterId), string.Format("GetContentSearchStarters_impl~{0}", methSigParams));

            var categories = GetContentCategorySearchStarters_impl(submitterId, language, country, additionalFilters, productIdentifiers);

            var response = new GetContentSearchStartersResponse();
            // A null or empty category array becomes an empty array rather than null.
            if (categories.ContentCategorySearchStarterInfos == null ||
                categories.ContentCategorySearchStarterInfos.Length == 0)
            {
                response.ContentSearchStarterInfos = new ContentSearchStarterInfo[0];
            }
            else if (categories.ContentCategorySearchStarterInfos.Length == 1)
            {
                response.ContentSearchStarterInfos = categories.ContentCategorySearchStarterInfos[0].ContentSearchStarterInfos;
            }
            else
            {
                // The HashSet drops later starters whose Id was already seen, so order follows the
                // first appearance across categories.
                var ids = new HashSet<int>();
                var itemList = new List<ContentSearchStarterInfo>();
                foreach (var category in categories.ContentCategorySearchStarterInfos)
                {
                    foreach (var item in category.ContentSearchStarterInfos)
                    {
                        if (!ids.Contains(item.Id))
                        {
                            ids.Add(item.Id);
                            itemList.Add(item);
                        }
                    }
                }
                response.ContentSearchStarterInfos = itemList.ToArray();
            }

            PerformanceLog.LogEvent(PerformanceEvent.STOP, QuotedStringOrNull(submitterId), string.Format("GetContentSearchStarters_impl~{0}", methSigParams));
            return response;
        }

        /// <summary>
        /// Log helper for string arrays: null gives "null", an empty array gives two quote
        /// characters, and {"a", null, "b"} gives "a,null,b" wrapped in quotes.
        /// </summary>
        static string Summarize(string[] arr)
        {
            if (arr == null) return "null";
            if (arr.Length == 0) return "\"\"";
            var sb = new StringBuilder();
            sb.Append("\"");
            sb.Append(arr[0] ?? "null");
            for (int i = 1; i < arr.Length; ++i)
            {
                sb.Append(",");
                sb.Append(arr[i] ?? "null");
            }
            sb.Append("\"");
            return sb.ToString();
        }
        #endregion

        #region IContentService.GetContentCategorySearchStarters

        /// <summary>
        /// Applies the configured special suffix, which SearchStarterSpecialGlyphSuffix reads from
        /// config on first use.
        /// </summary>
        public static string AppendSpecialSuffixToGlyphFilename(string glyphURL)
        {
            return AppendSuffixToGlyphFilename(glyphURL, SearchStarterSpecialGlyphSuffix);
        }

        static string AppendSuffixToGlyphFilename(string glyphURL, string suffixToAppendToGlyphFilename)
        {
            if (string.IsNullOrEmpty(glyphURL))
            {
                return glyphURL;
            }
            // Expect to have a filename at the end of the URL, something like "name.jpg".
            // So we insert the suffix before the filename extension having split the extension from the rest of the filename.
            var indexOfDot = glyphURL.LastIndexOf('.');
            // A dot before the last separator belongs to a directory name, so it is ignored and
            // the suffix goes at the end.
            if (indexOfDot < 0 || glyphURL.LastIndexOfAny(GlyphURLPathSeparators) > indexOfDot)
            {
                return glyphURL + suffixToAppendToGlyphFilename; // just append to the end if can't find filename suffix
            }
            else
            {
                // Substring(indexOfDot) keeps the dot with the extension, so "star.png" becomes
                // "star" + suffix + ".png".
                return glyphURL.Substring(0, indexOfDot) + suffixToAppendToGlyphFilename + glyphURL.Substring(indexOfDot);
            }
        }

        /// <summary>
        /// Public entry for category starters; always uses the creative-design usage filter.
        /// </summary>
        public GetContentCategorySearchStartersResponse GetContentCategorySearchStarters(string submitterId, Language language, string country, string[] productIdentifiers)
        {
            return GetContentCategorySearchStarters_impl(submitterId, language, country, "USAGE.CreativeDesign", productIdentifiers);
        }

        /// <summary>
        /// Builds category search starters in four steps: remap and validate the submitter, fold
        /// product identifiers into the extra filter string while noting whether any product needs
        /// the special glyph suffix, fetch starters, then rewrite each starter's filter string and
        /// glyph URL in place. When ReturnResultIncludeEmptySearchStarter is false, starters whose
        /// filters match no content are dropped last.
        /// </summary>
        private GetContentCategorySearchStartersResponse GetContentCategorySearchStarters_impl(string submitterId, Language language, string country = null, 
            string additionalFilters = null, string[] productIdentifiers = null)
        {
            string methSigParams = string.Format("{0}, {1}, {2}, {3}, {4}", QuotedStringOrNull(submitterId), language, QuotedStringOrNull(country),
                QuotedStringOrNull(additionalFilters), Summarize(productIdentifiers));
            Log.LogInfo("Entering GetContentSearchStarterCategories_impl({0})", methSigParams);
            PerformanceLog.LogEvent(PerformanceEvent.START, QuotedStringOrNull(submitterId), string.Format("GetContentSearchStarterCategories_impl~{0}", methSigParams));

            if (!Initialized) InitializeContentService();

            // CHANGES TO SUPPORT GROS 5.0
            submitterId = DetermineSubmitterId(submitterId, country) ?? submitterId;
            // By this point submitterId has been passed through the two-argument
            // DetermineSubmitterId as if it were an app id together with country; when no mapping
            // row exists, the caller's id is kept.
            ValidateSubmitterId(submitterId);

            // HACK ALERT: If asked for specific products, need to append
            // their product identifiers to all search starter queries.
            // Remove this when we've moved search starters from client (in XSD XHTML)
            // to server (in database).
            // After we do that, the Service will know about the products
            // and will be the right place to implement the product identifiers
            // setting hack in GetContentCategorySearchStarters.
            // For now, the schema doesn't support any better place to add in the product identifiers.
            // NOTE: THIS IS WHERE SETTING OF SPECIAL GLYPH SUFFIXING HAS TO HAPPEN

            string specialSuffixToUseOnGlyphs = null; 
            // Example: additionalFilters "USAGE.CreativeDesign" with products ["P1","P2"] becomes
            // "USAGE.CreativeDesign,PRODUCT.P1,PRODUCT.P2"; with no additionalFilters it becomes
            // "PRODUCT.P1,PRODUCT.P2".
            if (productIdentifiers != null && productIdentifiers.Length > 0)
            {
                StringBuilder additionalFiltersBuffer;

                if (string.IsNullOrEmpty(additionalFilters))
                {
                    additionalFiltersBuffer = new StringBuilder(@"PRODUCT.");
                    additionalFiltersBuffer.Append(productIdentifiers[0]);
                }
                else
                {
                    additionalFiltersBuffer = new StringBuilder(additionalFilters);
                    additionalFiltersBuffer.Append(@",PRODUCT.");
                    additionalFiltersBuffer.Append(productIdentifiers[0]);
                }

                // See if a product wanting the special mark on its search starter glyphs is here
                if (specialSuffixToUseOnGlyphs == null && SearchStarterSpecialGlyphProducts.Contains(productIdentifiers[0]))
                {
                    // Yes, set the flag to make all of the glyph urls use the special surfix for this user category search query.
                    specialSuffixToUseOnGlyphs = SearchStarterSpecialGlyphSuffix;
                }

                // The first product found in SearchStarterSpecialGlyphProducts sets the suffix;
                // later matches leave it unchanged since the null check stops them.
                for (int i = 1; i < productIdentifiers.Length; i++)
                {
                    additionalFiltersBuffer.Append(@",PRODUCT.");
                    additionalFiltersBuffer.Append(productIdentifiers[i]);

                    // See if a product wanting the special mark on its search starter glyphs is here
                    if (specialSuffixToUseOnGlyphs == null && SearchStarterSpecialGlyphProducts.Contains(productIdentifiers[i]))
                    {
                        // Yes, set the flag to make all of the glyph urls use the special surfix for this user category search query.
                        specialSuffixToUseOnGlyphs = SearchStarterSpecialGlyphSuffix;
                    }
                }

                // additionalFilters now carries the product filters and is appended to every
                // starter below.
                additionalFilters = additionalFiltersBuffer.ToString();
            }
            // END OF HACK 

            var categories = QueryContentCategorySearchStarters(submitterId, language, country);

            // CHANGES TO SUPPORT GROS 5.0
            // HACK ALERT: REMOVE THIS CHANGE IF WE MOVE SEARCH STARTERS 
            // FROM CLIENT (XSD XHTML BASED) TO SERVER (DATABASE)
            if (!string.IsNullOrEmpty(additionalFilters))
            {
                // Each starter's filter string gets a comma and the extra filters, e.g.
                // "THEME.Floral" becomes "THEME.Floral,USAGE.CreativeDesign,PRODUCT.P1"; a null
                // filter string yields a leading comma.
                foreach (var catSearchStarterInfo in categories.ContentCategorySearchStarterInfos)
                {
                    // Side effect: Modifies passed-in Search Starter objects.
                    // This should NOT happen in a service - it should just return the new Search Starter Info objects.
                    foreach( var x in catSearchStarterInfo.ContentSearchStarterInfos)
                    {
                        x.SearchFilterString = string.Format("{0},{1}", x.SearchFilterString, additionalFilters);
                    }
                }
            }
            // END OF HACK TO SUPPORT GROS 5.0

            // 'baked in' search starters can have "special marker" printed on their glyphs for special products
            if (!string.IsNullOrEmpty(specialSuffixToUseOnGlyphs))
            {
                // Every starter in every category gets the same suffix, inserted into its glyph
                // file name by AppendSuffixToGlyphFilename.
                foreach (var category in categories.ContentCategorySearchStarterInfos)
                {
                    foreach (var searchStarter in category.ContentSearchStarterInfos)
                    {
                        searchStarter.GlyphURL = AppendSuffixToGlyphFilename(searchStarter.GlyphURL, specialSuffixToUseOnGlyphs);
                    }
                }
            }

            // Each category keeps only starters for which Content.ContentExist reports matching
            // content; this runs one check per starter, and a category can end up with an empty
            // array while staying in the result.
            if (!ReturnResultIncludeEmptySearchStarter)
            {
                foreach (var category in categories.ContentCategorySearchStarterInfos)
                {
                    var cls = new List<ContentSearchStarterInfo>();
                    foreach (var ss in category.ContentSearchStarterInfos)
                    {
                        if (Content.ContentExist(submitterId, language, ss.SearchFilters))
                        {
                            cls.Add(ss);
                        }
                    }
                    category.ContentSearchStarterInfos = cls.ToArray();
                }
            }

            PerformanceLog.LogEvent(PerformanceEvent.STOP, QuotedStringOrNull(submitterId), string.Format("GetContentSearchStarterCategories_impl~{0}", methSigParams));
            return categories;
        }

        /// <summary>
        /// Resolves a submitter from the device, store, retailer and app identifiers, validates it,
        /// then compares lastUpdateToken with the stored search-starter version. A match returns a
        /// package flagged NotModified that echoes the token; otherwise the full package for the
        /// submitter and country is built.
        /// </summary>
        public GetCategorizedSearchStartersPkgResponse GetCategorizedSearchStartersPkg2(string deviceId, string storeId,
            string retailerId, string appId, string countryCode, string lastUpdateToken)
        {
            Log.LogInfo("Entering GetCategorizedSearchStartersPkg2({0},{1},{2})", QuotedStringOrNull(deviceId),
                QuotedStringOrNull(storeId), QuotedStringOrNull(retailerId), QuotedStringOrNull(appId), 
                QuotedStringOrNull(countryCode), QuotedStringOrNull(lastUpdateToken));
            PerformanceLog.LogEvent(PerformanceEvent.START, QuotedStringOrNull(deviceId), "GetCategorizedSearchStartersPkg");

            GetCategorizedSearchStartersPkgResponse response = null;

            if (!Initialized) InitializeContentService();

            // May yield null when no mapping row exists; ValidateSubmitterId then decides whether
            // a null id is acceptable.
            var submitterId = DetermineSubmitterId(deviceId, storeId, retailerId, appId, countryCode);
            ValidateSubmitterId(submitterId);

            if (MatchSearchStarterVersionToken(lastUpdateToken))
            {
                // No update necessary, send a response back with a NotModified flag set.
                response = new GetCategorizedSearchStartersPkgResponse();
                // Only NotModified and VersionToken are set on this package, so clients must check
                // the flag before reading its contents.
                response.Package = new CategorizedContentSearchStartersPkg();
                response.Package.NotModified = true;
                response.Package.VersionToken = lastUpdateToken;
            }
            else
            {
                // The country passed here is the countryCode used in the app-and-country mapping.
                response = QueryCategorizedSearchStartersPkg(submitterId, countryCode);
            }

            PerformanceLog.LogEvent(PerformanceEvent.STOP, QuotedStringOrNull(submitterId), "GetCategorizedSearchStartersPkg2");
            return response;
        }

        /// <summary>
        /// Returns true only when a version row exists for ContentSearchStartersVersionKey and its
        /// version1 equals the token exactly. A missing row, a different value or any exception
        /// during the lookup all give false, which makes the caller send the full package.
        /// </summary>
        private bool MatchSearchStarterVersionToken(string lastUpdateToken)
        {
            var matchFlag = false;

            using (var dlxEntities = new DLXEntities())
            {
                try
                {
                    // A null lastUpdateToken can match only if the stored version1 is also null.
                    BusinessObjects.Version V = dlxEntities.FindVersionEntry(ContentService.ContentSearchStartersVersionKey);
                    if (V != null)
                    {
                        if (V.version1 == lastUpdateToken)
                        {
                            matchFlag = true;
                        }
                    }
                }
                catch
                {
                }
            }
            return (matchFlag);
        }        

        /// <summary>
        /// Picks the first identifier that exists as a SubmitterId in the cross-reference table, in
        /// this order: device, store, retailer, appId_countryCode, then appId. Example: with no
        /// device, store or retailer row, appId "kiosk" and countryCode "US" check "kiosk_US" and
        /// then "kiosk". Each match returns the row's SubmitterId, which equals the searched
        /// string. Null is returned when nothing matches or a query throws; the exception message
        /// is logged.
        /// </summary>
        private string DetermineSubmitterId(string deviceId, string storeId, string retailerId, string appId, string countryCode)
        {
            string submitterId = null;

            using (DLXEntities dlx = new DLXEntities())
            {
                // First check availability of content for the specific device within store or retailer...
                ContentCategorySubmitterIdXRef xref;

                try
                {
                    xref = dlx.ContentCategorySubmitterIdXRefs.Where(x => x.SubmitterId == deviceId).FirstOrDefault();
                    if (xref != null) 
                    {
                        submitterId = xref.SubmitterId; 
                    }
                    else
                    {
                        xref = dlx.ContentCategorySubmitterIdXRefs.Where(x => x.SubmitterId == storeId).FirstOrDefault();

                        if (xref != null)
                        {
                            submitterId = xref.SubmitterId; 
                        }
                    }

                    // Reached with xref null only when neither the device nor the store lookup
                    // matched.
                    if( xref == null)
                    {
                        xref = dlx.ContentCategorySubmitterIdXRefs.Where(x => x.SubmitterId == retailerId).FirstOrDefault();

                        if (xref != null)
                        {
                            submitterId = xref.SubmitterId;
                        }
                        else
                        {
                            // The combined key is app id, underscore, country code; a null
                            // countryCode gives "kiosk_" for app "kiosk".
                            var AppID_CountryCode = appId + "_" + countryCode;


                            xref = dlx.ContentCategorySubmitterIdXRefs.Where(x => x.SubmitterId == AppID_CountryCode).FirstOrDefault(); //search based on appId+country-code
                            if (xref != null)
                            {
                                submitterId = xref.SubmitterId;
                            }
                            else
                            {
                                xref = dlx.ContentCategorySubmitterIdXRefs.Where(x => x.SubmitterId == appId).FirstOrDefault(); //search based on appId only
                                if (xref != null)
                                {
                                    submitterId = xref.SubmitterId;
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.LogErr("Exception caught while mapping client info to submitter id. msg ={0}", e.Message);
                }
                return submitterId;
            }
        }

        /// <summary>
        /// Shorter chain used by the category search-starter path: appId_countryCode first, then
        /// appId alone, returning null when neither exists or a query throws.
        /// </summary>
        private string DetermineSubmitterId(string appId, string countryCode)
        {
            string submitterId = null;

            using (DLXEntities dlx = new DLXEntities())
            {
                ContentCategorySubmitterIdXRef xref; 

                try
                {
                    
                    {
                        var AppID_CountryCode = appId + "_" + countryCode;
                        
                        xref = dlx.ContentCategorySubmitterIdXRefs.Where(x => x.SubmitterId == AppID_CountryCode).FirstOrDefault(); //search based on appId+country-code
                        if (xref != null)
                        {
                            submitterId = xref.SubmitterId;
                        }
                        else
                        {
                            xref = dlx.ContentCategorySubmitterIdXRefs.Where(x => x.SubmitterId == appId).FirstOrDefault(); //search based on appId only
                            if (xref != null)
                            {
                                submitterId = xref.SubmitterId;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.LogErr("Exception caught while mapping client info to submitter id. msg ={0}", e.Message);
                }
                return submitterId;
            }
        }

        /// <summary>
        /// Unlike the version-token variant, this always builds the full package for the given
        /// submitter and country.
        /// </summary>
        public GetCategorizedSearchStartersPkgResponse GetCategorizedSearchStartersPkg(string submitterId,
            string country, string ifModifiedSince)
        {
            Log.LogInfo("Entering GetCategorizedSearchStartersPkg({0},{1},{2})", QuotedStringOrNull(submitterId), 
                QuotedStringOrNull(country), QuotedStringOrNull(ifModifiedSince));
            PerformanceLog.LogEvent(PerformanceEvent.START, QuotedStringOrNull(submitterId), "GetCategorizedSearchStartersPkg");

            if (!Initialized) InitializeContentService();

            ValidateSubmitterId(submitterId);
            GetCategorizedSearchStartersPkgResponse response = QueryCategorizedSearchStartersPkg(submitterId, country);

            PerformanceLog.LogEvent(PerformanceEvent.STOP, QuotedStringOrNull(submitterId), "GetCategorizedSearchStartersPkg");
            return response;
        }

        /// <summary>
        /// Validates the submitter, then stores the package through
        /// CategorizedContentSearchStartersPkg.PutPackage and reports its result in success.
        /// </summary>
        public PutCategorizedSearchStartersPkgResponse PutCategorizedSearchStartersPkg(CategorizedContentSearchStartersPkg package,
            string submitterId, string country)
        {
            Log.LogInfo("Entering PutCategorizedSearchStartersPkg({0})", QuotedStringOrNull(submitterId));
            PerformanceLog.LogEvent(PerformanceEvent.START, QuotedStringOrNull(submitterId), "PutCategorizedSearchStartersPkg");

            if (!Initialized) InitializeContentService();

            ValidateSubmitterId(submitterId);
            PutCategorizedSearchStartersPkgResponse response = PutCategorizedSearchStartersPkg_impl(package, submitterId, country);

            PerformanceLog.LogEvent(PerformanceEvent.STOP, QuotedStringOrNull(submitterId), "PutCategorizedSearchStartersPkg");
            return response;
        }
        #endregion

        #region IContentService.AssignContentToDesigns
        /// <summary>
        /// Links or unlinks content items to a design. Ids prefixed with '^' are removed and others
        /// are added. A ContentDesign uses the content's direct ContentInfoDesign link; other
        /// design types use DesignToContentXRef rows keyed by design identifier and type. For
        /// creative designs the design's vendor, groupings, languages, titles and products are then
        /// rebuilt from the content still linked. A null or empty list does nothing at all, not
        /// even design validation. The START and STOP performance events use the literal submitter
        /// "null".
        /// </summary>
        public void AssignContentToDesign(string designId, System.Collections.Generic.List<string> contentIds)
        {
            var tempWhyIsThisTheDesignId = designId;
            Log.LogInfo("Entering AssignContentToDesign(\"{0}\",{1})", QuotedStringOrNull(tempWhyIsThisTheDesignId), (contentIds == null ? "null" : string.Format("Ids[{0}]",contentIds.Count)));
			PerformanceLog.LogEvent(PerformanceEvent.START, "null", string.Format("AssignContentToDesign~DesignId={0}, ContentIds={1}", QuotedStringOrNull(tempWhyIsThisTheDesignId), (contentIds == null ? "null" : string.Format("Ids[{0}]", contentIds.Count))));

            try
            {
                if (contentIds != null && contentIds.Count > 0) 
                {
                    // Validation happens only when there are ids to process.
                    ValidateContentId(designId);
                    using (DLXEntities dlx = new DLXEntities())
                    {
                        // The design has to exist and carry a Usage string that parses to
                        // DesignUsageType, otherwise an INVALID_CONTENTID fault is thrown.
                        var design = dlx.FindContentInfo(designId, false);
                        if (design == null)
                        {
                            Log.LogErr("Did not find a ContentInfo with id = \"{0}\"", designId);
                            throw new FaultException<ContentServiceFault>(
                                new ContentServiceFault { ErrCode = ContentServiceError.INVALID_CONTENTID, Message = "designId passed to AssignContentToDesigns does not identify a piece of content" });
                        }
                        if (string.IsNullOrEmpty(design.Usage))
                        {
                            Log.LogErr("ContentInfo with id = \"{0}\" found has a null or empty Usage field instead of one that indicates that it is a design.", designId);
                            throw new FaultException<ContentServiceFault>(
                                new ContentServiceFault { ErrCode = ContentServiceError.INVALID_CONTENTID, Message = "designId passed to AssignContentToDesigns does not identify a design" });
                        }
                        DesignUsageType designUsageType;
                        // This parse is case-sensitive, unlike the one in
                        // GetContentForDesignWithSearchOptions; Enum.TryParse also accepts numeric
                        // strings such as "2".
                        if (!Enum.TryParse<DesignUsageType>(design.Usage, out designUsageType))
                        {
                            Log.LogErr("ContentInfo with id = \"{0}\" has a Usage = \"{1}\" which is not suitable for a design. It must be a string that can be parsed into the enum Velneto.RetailPlatform.ContentService.DesignUsageType", designId, design.Usage);
                            throw new FaultException<ContentServiceFault>(
                                new ContentServiceFault { ErrCode = ContentServiceError.INVALID_CONTENTID, Message = "designId passed to AssignContentToDesigns does not identify a design because it has a Usage value not suitable for a design" });
                        }

                        // Sets collapse duplicates. Example: ["a","^b","","^","a"] gives additions
                        // {a} and deletions {b}; the empty string and the bare "^" are skipped.
                        var additions = new HashSet<string>();
                        var deletions = new HashSet<string>();
                        foreach (var contentId in contentIds)
                        {
                            if (!string.IsNullOrEmpty(contentId) && contentId != "^")
                            {
                                if (contentId[0] == '^')
                                {
                                    deletions.Add(contentId.Substring(1));
                                }
                                else
                                {
                                    additions.Add(contentId);
                                }
                            }
                        }
                        // Deferred query: it runs only when enumerated, after the type-specific
                        // filter below has been added.
                        IQueryable<BusinessObjects.ContentInfo> matches = dlx.ContentInfos.Where(ci => additions.Contains(ci.Identifier));

                        if (designUsageType != DesignUsageType.ContentDesign)
                        {
                            // For xref-based designs, content already linked for this design and
                            // type is excluded so no duplicate xref rows are created.
                            List<int> contentIdsAlreadyInTheDesign = dlx.DesignToContentXRefs.Where(xref => xref.DesignIdentifier == designId && xref.DesignType == ((int)designUsageType)).Select(xref => xref.ContentInfo.Id).ToList();
                            matches = matches.Where(ci => !contentIdsAlreadyInTheDesign.Contains(ci.Id));

                        }
                        foreach (var item in matches)
                        {
                            // For a ContentDesign, adding points the content's design link at this
                            // design and so replaces any design it was linked to before.
                            if (designUsageType == DesignUsageType.ContentDesign)
                            {
                                item.ContentInfoDesign = design;
                            }
                            else
                            {
                                dlx.AddToDesignToContentXRefs(new DesignToContentXRef { DesignIdentifier = design.Identifier, DesignType = (int)designUsageType, ContentInfo = item });
                            }
                        }

                        // The Include loads each item's xrefs with the item so the matching row
                        // can be found in memory below.
                        var contentToDelete = dlx.ContentInfos.Include("DesignToContentXRefs").Where(ci => deletions.Contains(ci.Identifier));
                        foreach (var item in contentToDelete)
                        {
                            if (designUsageType == DesignUsageType.ContentDesign)
                            {
                                item.ContentInfoDesign = null;
                            }
                            else
                            {
                                // Only the xref for this design identifier and design type is
                                // deleted; links to other designs stay.
                                var xref = item.DesignToContentXRefs.Where(x => x.DesignIdentifier == designId && x.DesignType == (int)designUsageType).FirstOrDefault();
                                if (xref != null)
                                {
                                    dlx.DeleteObject(xref);
                                }
                            }
                        }

                        // Additions and removals are committed together before the creative-design
                        // step, which re-reads the xref table and so needs them saved.
                        dlx.SaveChanges();

                        // for creative designs, the design's groupings, vendor, languages, titles and products are taken from the linked content.
                        if (designUsageType == DesignUsageType.CreativeDesign)
                        {
                            // Re-queried after the save so the list reflects the design's content
                            // after this call's changes.
                            IQueryable<DesignToContentXRef> currentDesignXrefs = dlx.DesignToContentXRefs.Where(xref => xref.DesignIdentifier == designId && xref.DesignType == (int)designUsageType);
                            List<BusinessObjects.ContentInfo> matchedContents = currentDesignXrefs.Select(xref => xref.ContentInfo).ToList();
                            // When no content remains linked, the design's vendor, groupings,
                            // languages, titles and products are left untouched.
                            if (matchedContents.Count > 0)
                            {
                                var contentIdsInTheDesign = matchedContents.Select(x => x.Id).ToList();

                                // Set the vendor on the design if we can
                                if (design.VendorReference.IsLoaded == false) { design.VendorReference.Load(); }
                                // The vendor is filled only when the design has none, taken from
                                // the first linked content that has one in list order, and saved
                                // immediately.
                                if (design.Vendor == null)
                                {
                                    foreach (var mc in matchedContents)
                                    {
                                        if (mc.VendorReference.IsLoaded == false) { mc.VendorReference.Load(); }
                                        if (mc.Vendor != null)
                                        {
                                            design.Vendor = mc.Vendor;
                                            dlx.SaveChanges();
                                            break;
                                        }
                                    }
                                }

                                // Passes the ids of all linked content so the design's groupings
                                // and glyph URLs are derived from exactly that set.
                                design.UpdateContentGroupings(dlx, contentIdsInTheDesign);  // update the content groupings, glyph urls, etc., all based on the content in the design

                                dlx.SaveChanges();


                                // The content language relationship is important since it needs for the gesture Category search starter search etc. 
                                var existingContentInfoLanguage = dlx.ContentInfoLanguages.Where(cil => contentIdsInTheDesign.Contains(cil.ContentInfo.Id));
                                // Distinct language codes across linked content become the
                                // design's languages. Example: content A with en_US and fr_FR plus
                                // content B with en_US gives the design en_US and fr_FR.
                                var supportedLanguage = from cil in existingContentInfoLanguage select new { LanguageCode = cil.LanguageCode };
                                // The design's existing language rows are deleted before the new
                                // ones are added, so languages no longer present in any content
                                // disappear.
                                foreach (var item in dlx.ContentInfoLanguages.Where(x => x.ContentInfo.Id == design.Id))
                                {
                                    dlx.ContentInfoLanguages.DeleteObject(item);
                                }
                                foreach (var cil in supportedLanguage.Distinct())
                                {
                                    design.ContentInfoLanguages.Add(new ContentInfoLanguage
                                        {
                                            LanguageCode = cil.LanguageCode
                                        });
                                }
                                dlx.SaveChanges();






                                // now we need to update all of the composite titles as well
                                var containedContentIdentifiers = dlx.ContentInfos.Where(ci => contentIdsInTheDesign.Contains(ci.Id)).Select(ci => ci.Identifier);
                                // Translations of the linked content's identifiers are grouped by
                                // language code, and the design receives one translation per
                                // language holding the first text returned for that group.
                                var translations = from xlation in dlx.Translations
                                                   where containedContentIdentifiers.Contains(xlation.LookupKey)
                                                   group xlation.Text by xlation.LanguageCode into grp
                                                   select new { Language = grp.Key, Translations = grp };
                                // Existing translations keyed by the design identifier are deleted
                                // first, so languages with no content translation lose their
                                // design title.
                                foreach (var item in dlx.Translations.Where(x => x.LookupKey == design.Identifier))
                                {
                                    dlx.Translations.DeleteObject(item);
                                }
                                foreach (var t in translations)
                                {

                                    dlx.Translations.AddObject(new Translation
                                    {
                                        LookupKey = design.Identifier,
                                        LanguageCode = t.Language,
                                        Text = t.Translations.FirstOrDefault()
                                    });
                                }
                                dlx.SaveChanges();


                                // Product cross-references are rebuilt from the same list of
                                // linked content and saved last.
                                design.UpdateProductXRefs(dlx, matchedContents);
                                dlx.SaveChanges();
                            }
                        }
                    }
                }
                   
            }
            catch (FaultException fe)
            {
                // Faults raised above, such as a missing design or an unparsable Usage, reach the
                // client unchanged; other exceptions become INTERNAL_ERROR faults.
                throw fe;
            }
            catch (Exception e)
            {
                throw  new FaultException<ContentServiceFault>(
                    new ContentServiceFault { ErrCode = ContentServiceError.INTERNAL_ERROR, Message = "Unknown Exception caught while  querying for Content. " + e.Message + (e.InnerException != null ? " " + e.InnerException.Message : "") });
            }
            finally
            {
                // Runs in finally, so the STOP event is logged on both success and failure.
                PerformanceLog.LogEvent(PerformanceEvent.STOP, "null", string.Format("AssignContentToDesign~DesignId={0}, ContentIds={1}", QuotedStringOrNull(tempWhyIsThisTheDesignId), (contentIds == null ? "null" : string.Format("Ids[{0}]", contentIds.Count))));
            }
        }

        #endregion IContentService.AssignContentToDesigns

        #region IContentService.CreateSearchOptions

        /// <summary>
        /// Builds a SearchOptions object from a search-starter string and a list of refinement
        /// group types, falling back to DefaultRefinementGroups when none are given. Group types
        /// already fixed by the starter's filters are dropped. The rest are queried through
        /// GetGroups2, and each group type with at least one refinement is added. Counts are filled
        /// only for types that Filter.IsANDedGroupingType accepts and are null otherwise. All
        /// refinements start unselected.
        /// </summary>
        public SearchOptions CreateSearchOptions(string submitterId, Language language, bool metricTranslations, string searchStarter, string returnedRefinementGroups)
        {
            string methSig = string.Format("CreateSearchOptions() with submitterId=\"{0}\", language=\"{1}\", searchStarter=\"{2}\", returnedRefinementGroups={3}.", QuotedStringOrNull(submitterId), language.ToString(), QuotedStringOrNull(searchStarter), QuotedStringOrNull(returnedRefinementGroups));
            Log.LogInfo("Entering {0}", methSig);
            try
            {
                var filters = Filter.CreateFilterList(searchStarter, language);
                var origGroups = Filter.CreateGroupTypeList(returnedRefinementGroups, DefaultRefinementGroups);
                var grpTypes = RemoveGroupTypesSeenInFilter(origGroups, filters);

                // When every requested type is already covered by the starter, no group query is
                // made and the options come back with empty refinement groups.
                if (grpTypes == null || grpTypes.Length == 0)
                {
                    return new SearchOptions
                    {
                        Language = language.ToString(),
                        SearchStarter = searchStarter,
                        RefinementGroups = new RefinementGroups()
                    };
                }

                // metricTranslations passes through so group names can use metric-localized text.
                var response = Self.GetGroups2(submitterId, language, filters.ToArray(), grpTypes, metricTranslations);
                var searchOptions = new SearchOptions
                {
                    Language = language.ToString(),
                    SearchStarter = searchStarter,
                    RefinementGroups = new RefinementGroups()
                };
                if (response != null && response.Groups != null)
                {
                    List<string> formats = null;
                    // Formats are collected only when GROUP4 is requested: every PRODUCT filter
                    // whose id maps to a format adds that format. Example: filter PRODUCT "P1"
                    // mapped to "A4" keeps only GROUP4 refinements with Id "A4".
                    if (grpTypes.Contains(GroupingType.GROUP4))
                    {
                        foreach (var filter in filters)
                        {
                            string format;
                            if (filter.Grouping == GroupingType.PRODUCT && ProductIdentifierToFormatMap.TryGetValue(filter.Id, out format))
                            {
                                if (formats == null)
                                {
                                    formats = new List<string>();
                                }
                                formats.Add(format);
                            }
                        }
                    }

                    foreach (var groupType in grpTypes)
                    {
                        var refinementGroup = new RefinementGroup
                        {
                            Type = groupType.ToString(),
                            Name = GetGroupingTypeXlation(groupType, language),
                            Refinements = new Refinements()
                        };

                        var groupTypeList = response.Groups.Where(x => x.Grouping == groupType);
                        if (groupTypeList != null)
                        {
                            foreach (var item in groupTypeList)
                            {
                                // Non-GROUP4 types, and GROUP4 when no product format was found,
                                // keep every returned value.
                                if (groupType != GroupingType.GROUP4 || formats == null || formats.Count == 0 || formats.Contains(item.Id))
                                {
                                    var refinements = refinementGroup.Refinements;
                                    // The name falls back in steps: an empty id uses the
                                    // null-value translation; otherwise the metric name is used
                                    // when requested and present, else LocalizedName.
                                    var refinement = new Refinement
                                    {
                                        Count = Filter.IsANDedGroupingType(groupType) ? item.ContentCount : (int?)null,
                                        Id = item.Id,
                                        IsSelected = false,
                                        Name = string.IsNullOrEmpty(item.Id)
                                            ? GetGroupingValueNullXLation(language)
                                            : metricTranslations && !string.IsNullOrEmpty(item.MetricLocalizedName) ? item.MetricLocalizedName : item.LocalizedName
                                    };
                                    refinements.Add(refinement);
                                }
                            }
                        }
                        // Do not add an empty refinement group
                        if (refinementGroup.Refinements.Count > 0)
                        {
                            searchOptions.RefinementGroups.Add(refinementGroup);
                        }
                    }
                }
                return searchOptions;
            }
            catch (FaultException fe)
            {
                throw fe;
            }
            catch (Exception ex)
            {
                throw new FaultException<ContentServiceFault>(
                    new ContentServiceFault { ErrCode = ContentServiceError.INTERNAL_ERROR, Message = "Unknown Exception caught while creating a search option " + ex.Message + (ex.InnerException != null ? " " + ex.InnerException.Message : "") });
            }
            finally
            {
                Log.LogInfo("Leaving {0}", methSig);
            }
        }

        /// <summary>
        /// Refreshes refinement counts on the caller's object in place and returns that same
        /// object. Only groups whose type Filter.IsANDedGroupingType accepts are recounted, using a
        /// GetGroups call over the currently selected filters. A refinement with no matching group,
        /// or any refinement when the response carries no groups, gets a count of 0.
        /// </summary>
        public SearchOptions UpdateSearchOptions(string submitterId, SearchOptions searchOptions)
        {
            string methSig = string.Format("UpdateSearchOptions() with submitterId=\"{0}\", searchOptions={1}", QuotedStringOrNull(submitterId), searchOptions);
            Log.LogInfo("Entering {0}", methSig);
            try
            {
                Language lang;
                Filter[] filters = GetFiltersArrayFromSearchOptions(searchOptions, out lang);
                // Each Type string is converted twice, once for the test and once for the result,
                // giving the grouping types whose counts are refreshed.
                var groupTypes = searchOptions.RefinementGroups.Where(x => Filter.IsANDedGroupingType(Filter.ConvertGroupingType(x.Type))).Select(x => Filter.ConvertGroupingType(x.Type)).ToArray();

                var revisedSearchOptions = searchOptions;
                var response = Self.GetGroups(submitterId, lang, filters, groupTypes);

                foreach (var groupType in groupTypes)
                {
                    // Find compares Type with the grouping type's ToString form, so each group's
                    // Type string must be written exactly as that enum name.
                    var refinementGroup = searchOptions.RefinementGroups.Find(x => x.Type == groupType.ToString());
                    foreach (var refinement in refinementGroup.Refinements)
                    {
                        if (response != null && response.Groups != null)
                        {
                            // Matches on both grouping type and value id, e.g. THEME "Floral"
                            // takes the ContentCount of the THEME group whose Id is "Floral".
                            var match = response.Groups.Where(x => x.Grouping == groupType && x.Id == refinement.Id).FirstOrDefault();
                            refinement.Count = match == null ? 0 : match.ContentCount;
                        }
                        else
                        {
                            refinement.Count = 0;
                        }
                    }
                }
                return revisedSearchOptions;
            }
            catch (FaultException fe)
            {
                throw fe;
            }
            catch (Exception ex)
            {
                throw new FaultException<ContentServiceFault>(
                    new ContentServiceFault { ErrCode = ContentServiceError.INTERNAL_ERROR, Message = "Unknown Exception caught while updating a search option " + ex.Message + (ex.InnerException != null ? " " + ex.InnerException.Message : "") });
            }
            finally
            {
                Log.LogInfo("Leaving {0}", methSig);
            }
        }
        #endregion IContentService.CreateSearchOptions

        #region IContentService.GetEmptyDesigns
        /// <summary>
        /// Validates the submitter, then pages through designs that Content.FindEmptyDesigns
        /// returns for the given design type.
        /// </summary>
        public GetContentResponse GetEmptyDesigns(string submitterId, string designType, Language language, int startingOffset, int numberToReturn)
        {
            Log.LogInfo("Entering GetEmptyDesigns({0}, {1}, {2}, {3}, {4})", QuotedStringOrNull(submitterId), designType, language, startingOffset, numberToReturn);
            PerformanceLog.LogEvent(PerformanceEvent.START, QuotedStringOrNull(submitterId), string.Format("GetEmptyDesigns~DesignType={0} Language={1}, StartingOffset={2}, NumberToReturn={3}", designType, language, startingOffset, numberToReturn));

            if (!Initialized) InitializeContentService();

            ValidateSubmitterId(submitterId);

            GetContentResponse response = QueryEmptyDesigns(submitterId, designType, language, startingOffset, numberToReturn);

            PerformanceLog.LogEvent(PerformanceEvent.STOP, QuotedStringOrNull(submitterId), string.Format("GetEmptyDesigns~DesignType={0} Language={1}, StartingOffset={2}, NumberToReturn={3}", designType, language, startingOffset, numberToReturn));
            return response;
        }
        #endregion IContentService.GetEmptyDesigns

        #region Query Methods - Wrappers around operations that only require framework data

        /// <summary>
        /// Wraps ContentGroupings.Find into a response with the groups and the content count
        /// reported through its out parameter; non-fault exceptions become INTERNAL_ERROR faults
        /// that carry the original messages.
        /// </summary>
        GetGroupsResponse QueryContentGroupings(string submitterId, Language language, Filter[] filters,
                    GroupingType[] groupsToGet, bool metricTranslations)
        {
            GetGroupsResponse response = new GetGroupsResponse();

            try
            {
	            int count=0;
	            response.Groups = ContentGroupings.Find(submitterId, language, filters, groupsToGet, out count, metricTranslations);
                response.ContentCount = count;

            }
            catch (FaultException fe)
            {
                throw fe;
            }
            catch (Exception e)
            {
                throw new FaultException<ContentServiceFault>(
                    new ContentServiceFault { ErrCode = ContentServiceError.INTERNAL_ERROR, Message = "Unknown Exception caught while  querying for matching Groups. " + e.Message + (e.InnerException != null ? " " + e.InnerException.Message : "") });
            }
            return response;
        }

        /// <summary>
        /// Runs the paged content query and records the total available count; StartingIndex simply
        /// echoes the requested offset.
        /// </summary>
        GetContentResponse QueryContentInfos(string submitterId, Language language, Filter[] filters,
                    SortType sortBy, int startingOffset, int numberToReturn, Omit omissions)
        {
			var response = new GetContentResponse();
           
            try
            {
	            int count=0;
	            
	            response.Content = Content.Find(submitterId, language, filters,
                        startingOffset, numberToReturn, 
                        sortBy, omissions, out count);
                response.AvailableContentCount = count;
                response.StartingIndex = startingOffset;     
            }
            catch (FaultException fe)
            {
                throw fe;
            }
            catch (Exception e)
            {
                throw new FaultException<ContentServiceFault>(
                    new ContentServiceFault { ErrCode = ContentServiceError.INTERNAL_ERROR, Message = "Unknown Exception caught while  querying for Content. " + e.Message + (e.InnerException != null ? " " + e.InnerException.Message : "") });
            }
            return response;
        }

        /// <summary>
        /// Same wrapping as QueryContentInfos but over Content.FindEmptyDesigns with a design type.
        /// </summary>
        GetContentResponse QueryEmptyDesigns(string submitterId, string designType, Language language, int startingOffset, int numberToReturn)
        {
            GetContentResponse response = new GetContentResponse();

            try
            {
	            int count = 0;

	            response.Content = Content.FindEmptyDesigns(submitterId, designType, language,
                    startingOffset, numberToReturn, out count);
                response.AvailableContentCount = count;
                response.StartingIndex = startingOffset;     
            }
            catch (FaultException fe)
            {
                throw fe;
            }
            catch (Exception e)
            {
                throw new FaultException<ContentServiceFault>(
                    new ContentServiceFault { ErrCode = ContentServiceError.INTERNAL_ERROR, Message = "Unknown Exception caught while  querying for empty designs. " + e.Message + (e.InnerException != null ? " " + e.InnerException.Message : "") });
            }
            return response;
        }

        /// <summary>
        /// Loads the asset groups for one content item at the requested resolution.
        /// Content.makeGlyphURL is called for its actualLanguage out value, which is passed to Load
        /// with the qualified storage root. An unknown id raises INVALID_CONTENTID, which the
        /// FaultException catch passes through unchanged.
        /// </summary>
        GetAssetsResponse QueryAssets(string submitterId, Language language, string contentId, Resolution res)
        {
            GetAssetsResponse response = new GetAssetsResponse();

            try
            {
                BusinessObjects.ContentInfo contentInfo = Content.GetContentInfo(submitterId, contentId);
                if (contentInfo != null)
                {
                    var localRoot = PathAccessor.Qualify(contentInfo.StorageLocation);
                    Language? actualLanguage;
                    Content.makeGlyphURL(contentInfo, language, out actualLanguage);
                    var collection = new List<AssetGroup>();
                    collection.Load(contentId, contentInfo.Class, localRoot, res, actualLanguage);
                    response.Assets = collection.ToArray();
                }
                else
                {
                    throw new FaultException<ContentServiceFault>(
                        new ContentServiceFault { ErrCode = ContentServiceError.INVALID_CONTENTID, Message = "The specified Content Identifier \"" + contentId + "\" was not found." });
                }
            }
            catch (FaultException fe)
            {
                throw fe;
            }

            catch (Exception e)
            {
                throw new FaultException<ContentServiceFault>(
                    new ContentServiceFault { ErrCode = ContentServiceError.INTERNAL_ERROR, Message = "Unknown Exception caught while  retrieving Assets. " + e.Message + (e.InnerException != null ? " " + e.InnerException.Message : "") });
            }
            return response;
        }

        /// <summary>
        /// Exceptions from ContentCategorySearchStarterInfo.Find propagate unchanged; the catch
        /// only rethrows.
        /// </summary>
        GetContentCategorySearchStartersResponse QueryContentCategorySearchStarters(string submitterId, Language language, string country = null)
        {
            var response = new GetContentCategorySearchStartersResponse();
            try
            {
                response.ContentCategorySearchStarterInfos = ContentCategorySearchStarterInfo.Find(submitterId, language, country);
            }
            catch (Exception)
            {
                throw;
            }
            return response;
        }

        /// <summary>
        /// The package is fetched with an empty string as the third argument to GetPackage;
        /// exceptions propagate unchanged.
        /// </summary>
        GetCategorizedSearchStartersPkgResponse QueryCategorizedSearchStartersPkg(string submitterId, string country)
        {
            GetCategorizedSearchStartersPkgResponse response = new GetCategorizedSearchStartersPkgResponse();

            try
            {
                response.Package = CategorizedContentSearchStartersPkg.GetPackage(submitterId, country, "");
            }
            catch (Exception)
            {
                throw;
            }
            return response;
        }

        /// <summary>
        /// Returns PutPackage's boolean result in success; exceptions propagate unchanged.
        /// </summary>
        PutCategorizedSearchStartersPkgResponse PutCategorizedSearchStartersPkg_impl(CategorizedContentSearchStartersPkg package,
            string submitterId, string country)
        {
            PutCategorizedSearchStartersPkgResponse response = new PutCategorizedSearchStartersPkgResponse();

            try
            {
                response.success = CategorizedContentSearchStartersPkg.PutPackage(package, submitterId, country);
            }
            catch (Exception)
            {
                throw;
            }
            return response;
        }
        #endregion

        #region Validation Methods
        /// <summary>
        /// Passes silently when IgnoreSubmitter allows the id. Otherwise the id is mapped to an
        /// internal submitter id, a null mapping raises NULL_SUBMITTERID, and an id with no
        /// RetailSites row of that Identifier raises INVALID_SUBMITTERID.
        /// </summary>
        void ValidateSubmitterId(string submitterId)
        {
            if (IgnoreSubmitter(submitterId)) return;
            using (var dlxEntities = new DLXEntities())
            {
                // we need to map the client to an internal submitter id before checking if it is a valid submitter id
                submitterId = dlxEntities.MapToInternalSubmitter(submitterId);

            if (submitterId == null)
            {
                throw new FaultException<ContentServiceFault>(
                    new ContentServiceFault { ErrCode = ContentServiceError.NULL_SUBMITTERID, Message = "Client supplied a null submitter id." });
            }

                var queryResult = (from i in dlxEntities.RetailSites
                                   where i.Identifier == submitterId
                               select i).Distinct();

            if (queryResult.Count() <= 0)
            {
                throw new FaultException<ContentServiceFault>(
                    new ContentServiceFault { ErrCode = ContentServiceError.INVALID_SUBMITTERID, Message = "Client supplied an invalid submitter id." });
                }
            }
        }

        /// <summary>
        /// Null and empty ids get different error codes; whitespace-only ids pass.
        /// </summary>
        void ValidateContentId(string contentId)
        {
            if (contentId == null)
            {
                throw new FaultException<ContentServiceFault>(
                    new ContentServiceFault { ErrCode = ContentServiceError.NULL_CONTENTID, Message = "null contentId" });
            }
            if (0 == contentId.Length)
            {
                throw new FaultException<ContentServiceFault>(
                    new ContentServiceFault { ErrCode = ContentServiceError.INVALID_CONTENTID, Message = "zero-length contentId" });
            }
        }

        /// <summary>
        /// Decides whether submitter validation is skipped. A missing or empty IgnoreSubmitter
        /// setting counts as true, as does "true". With "false", the id is ignored if an xref row
        /// without a retail site has the same SubmitterId. Next, when IgnoreUnknownSubmitter is
        /// true and no xref row at all carries the id, it is ignored too. Otherwise validation
        /// runs. Values other than true/false text make Convert.ToBoolean throw FormatException.
        /// </summary>
        internal static bool IgnoreSubmitter(string submitterId)
        {
            bool ignoreVal = true;
            string val = AppConfig.Get("IgnoreSubmitter");
            if (!string.IsNullOrEmpty(val))
            {
                ignoreVal = Convert.ToBoolean(val);
            }
            if (ignoreVal)
            {
                return true;
            }
            using (var dlx = new DLXEntities())
            {
                var xrefs = from x in dlx.RetailSiteSubmitterIdXRefs select x;

                // Handle xrefs that aren't associated with a retail site
                xrefs = from x in xrefs 
                        where x.RetailSite == null
                        select x;
                foreach (var x in xrefs)
                {
                    if (x != null)
                    {
                        // string.Compare here is case-sensitive, so "Kiosk" does not match an xref
                        // row holding "kiosk".
                        if (string.Compare(x.SubmitterId, submitterId) == 0)
                        {
                            ignoreVal = true;
                            break;
                        }
                    }
                }
                if (ignoreVal)
                {
                    return true;
                }

                // Reached only when no site-less xref matched; an empty or missing setting skips
                // this step and validation proceeds.
                val = AppConfig.Get("IgnoreUnknownSubmitter");
                if (!String.IsNullOrEmpty(val))
                {
                    Boolean rc = Convert.ToBoolean(val);
                    if (rc)
                    {
                        Boolean ignoreUnknown = true;
                        // ignore unknown submitters
                        xrefs = from x in dlx.RetailSiteSubmitterIdXRefs select x;
                        var matches = from x in xrefs
                                      where x.SubmitterId == submitterId
                                      select x;
                        if (matches != null && matches.Count() > 0)
                        {
                            ignoreUnknown = false;
                        }
                        if (ignoreUnknown)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        #endregion

        #region Helper methods

        /// <summary>
        /// Example: null gives null without quotes and "abc" gives "abc" in quotes, so a logged
        /// null can be told apart from the text "null".
        /// </summary>
        internal static string QuotedStringOrNull(string s)
        {
            if (s == null) return "null";
            return "\"" + s + "\"";
        }

        /// <summary>
        /// Example: a PRODUCT filter with Id "P1" followed by a null element gives [PRODUCT="P1",
        /// null]. A null array gives "null", an empty one "no filters", and any exception while
        /// formatting gives "[...]".
        /// </summary>
        internal static string Summarize(Filter[] filters)
        {
            try
            {
                if (filters == null)
                {
                    return "null";
                }
                if (filters.Length == 0)
                {
                    return "no filters";
                }
                StringBuilder sb = new StringBuilder();
                sb.Append("[");
                for (int i = 0; i < filters.Length; i++)
                {
                    Filter filter = filters[i];
                    if (filter == null)
                    {
                        sb.Append("null");
                    }
                    else
                    {
                        sb.Append(filter.Grouping);
                        sb.Append("=");
                        sb.Append(QuotedStringOrNull(filter.Id));
                    }
                    if (i < filters.Length - 1)
                    {
                        sb.Append(", ");
                    }
                }
                sb.Append("]");
                return sb.ToString();
            }
            catch
            {
                return "[...]";
            }
        }
        /// <summary>
        /// Example: [THEME, PRODUCT] gives "[THEME, PRODUCT]"; null gives "null" and an empty array
        /// "no grouping types".
        /// </summary>
        internal static string Summarize(GroupingType[] groupingTypes)
        {
            try
            {
                if (groupingTypes == null)
                {
                    return "null";
                }
                if (groupingTypes.Length == 0)
                {
                    return "no grouping types";
                }
                StringBuilder sb = new StringBuilder();
                sb.Append("[");
                for (int i = 0; i < groupingTypes.Length; i++)
                {
                    sb.Append(groupingTypes[i]);
                    if (i < groupingTypes.Length - 1)
                    {
                        sb.Append(", ");
                    }
                }
                sb.Append("]");
                return sb.ToString();
            }
            catch
            {
                return "[...]";
            }
        }
        /// <summary>
        /// Null and empty arrays both print "null". Example: one entry with GroupingType "THEME"
        /// and an empty Id prints "[THEME - no value]".
        /// </summary>
        internal static string Summarize(Classification[] classifications)
        {
            if (classifications == null || (classifications.Length == 0))
            {
                return "null";
            }
            else
            {
                var sb = new StringBuilder();
                sb.Append("[");
                for (int i = 0; i < classifications.Length; i++)
                {
                    var cls = classifications[i];
                    if (i > 0)
                    {
                        sb.Append(",");
                    }
                    if (!string.IsNullOrEmpty(cls.GroupingType))
                    {
                        sb.Append(cls.GroupingType);
                    }
                    else
                    {
                        sb.Append("Unknown type");
                    }
                    sb.Append(" - ");
                    if (!string.IsNullOrEmpty(cls.Id))
                    {
                        sb.Append(cls.Id);
                    }
                    else
                    {
                        sb.Append("no value");
                    }

                }
                sb.Append("]");
                return sb.ToString();
            }
        }


        /// <summary>
        /// en_US maps to itself. Any other language looks up a config entry named after the
        /// language; a missing entry gives en_US, and otherwise the entry is parsed as a Language
        /// name, which throws ArgumentException if no member has that name.
        /// </summary>
        internal static Language AlternateLanguage(Language language)
        {
            if (language == Language.en_US) return Language.en_US;
            var lang = ContentService.AppConfig.Get(language.ToString());
            if (String.IsNullOrEmpty(lang)) return Language.en_US;
            return (Language)Enum.Parse(typeof(Language), lang);
        }

        /// <summary>
        /// Returns the cached display name for a grouping type in a language, or looks up the key
        /// "GroupingType.&lt;name&gt;" through DLXEntities. An empty result or a failed lookup
        /// falls back to the enum name, for example "THEME". The fallback is cached too, so a
        /// failed lookup is not repeated for that language and type.
        /// </summary>
        private static string GetGroupingTypeXlation(GroupingType groupingType, Language language)
        {
            string gXlation = null;
            Dictionary<GroupingType, string> dic;
            GroupingTypeToXlationMap.TryGetValue(language, out dic);
            if (dic == null)
            {
                // A first visit to a language creates its inner dictionary so the finally block
                // can store into it.
                GroupingTypeToXlationMap[language] = new Dictionary<GroupingType, string>();
            }
            else
            {
                dic.TryGetValue(groupingType, out gXlation);
            }
            if (gXlation == null)
            {
                try
                {
                    using (DLXEntities dlx = new DLXEntities())
                    {
                        gXlation = dlx.Translate("GroupingType." + groupingType.ToString(), language);
                    }
                }
                catch (Exception)
                {
                    Log.LogErr("Exception caught while looking up xlation for grouping type = \"{0}\" and language = \"{1}\"", groupingType.ToString(), language.ToString());
                }
                finally
                {
                    if (string.IsNullOrEmpty(gXlation))
                    {
                        gXlation = groupingType.ToString();
                    }
                    GroupingTypeToXlationMap[language][groupingType] = gXlation;
                }
            }
            return gXlation;
        }

        /// <summary>
        /// Same cache-then-lookup scheme as GetGroupingTypeXlation for the single key
        /// "GroupValue.Null"; when no translation is found, the key text itself is cached and
        /// returned.
        /// </summary>
        private string GetGroupingValueNullXLation(Language language)
        {
            string gXlation = null;
            GroupingValueNullToXLationMap.TryGetValue(language, out gXlation);
            if (gXlation == null)
            {
                try
                {
                    using (DLXEntities dlx = new DLXEntities())
                    {
                        gXlation = dlx.Translate("GroupValue.Null", language);
                    }
                }
                catch (Exception)
                {
                    Log.LogErr("Exception caught while looking up xlation for \"GroupValue.Null\" and language = \"{0}\"", language.ToString());
                }
                finally
                {
                    if (string.IsNullOrEmpty(gXlation))
                    {
                        gXlation = "GroupValue.Null";
                    }
                    GroupingValueNullToXLationMap[language] = gXlation;
                }
            }
            return gXlation;
        }

        /// <summary>
        /// Removes requested group types that already appear among the filters, copying into a new
        /// list only once the first removal is found. Example: [A,B,C] with a B filter reaches B at
        /// index 1, copies [A], then adds C to give [A,C]. When nothing is removed, the original
        /// array is returned as-is.
        /// </summary>
        private GroupingType [] RemoveGroupTypesSeenInFilter(GroupingType[] origGroupingTypes, List<Filter> searchStarterFilters)
        {
            List<GroupingType> newTypes = null;
            for (int i = 0; i < origGroupingTypes.Length; i++)
            {
                if (searchStarterFilters.Any(x => x.Grouping == origGroupingTypes[i]))
                {
                    if (newTypes == null)
                    {
                        newTypes = new List<GroupingType>();
                        for (int j = 0; j < i; j++)
                        {
                            newTypes.Add(origGroupingTypes[j]);
                        }
                    }
                }
                else if(newTypes != null)
                {
                    newTypes.Add(origGroupingTypes[i]);
                }
            }
            if (newTypes != null)
            {
                return newTypes.ToArray();
            }
            return origGroupingTypes;
        }

        /// <summary>
        /// An instance field, but the single service instance means it is computed once. An empty
        /// setting gives an empty array, and CreateSearchOptions then returns no refinement groups
        /// unless the caller names some.
        /// </summary>
        GroupingType[] mDefaultRefinementGroups;
        private GroupingType[] DefaultRefinementGroups
        {
            get
            {
                if (mDefaultRefinementGroups == null)
                {
                    string str = Cfg.GetString("ContentService", "DefaultRefinementGroups");
                    mDefaultRefinementGroups = string.IsNullOrEmpty(str) ? new GroupingType[0] : Filter.CreateGroupTypeList(str, null);
                }
                return mDefaultRefinementGroups;
            }
        }

        /// <summary>
        /// Array form of GetFiltersListFromSearchOptions, with design-usage deletion left at its
        /// default of false.
        /// </summary>
        private Filter[] GetFiltersArrayFromSearchOptions(SearchOptions searchOptions, out Language lang)
        {
            return GetFiltersListFromSearchOptions(searchOptions, out lang).ToArray();
        }

        /// <summary>
        /// Parses the options' language by exact enum name, which throws ArgumentException for an
        /// unknown name, then builds filters from the search starter. Each selected refinement
        /// becomes a filter of its group's type. A group whose refinements are all selected is
        /// skipped entirely unless Filter.IsANDedGroupingType accepts its type. Example: two of
        /// three values of a non-AND group selected gives two filters, but all three gives none.
        /// </summary>
        private List<Filter> GetFiltersListFromSearchOptions(SearchOptions searchOptions, out Language lang, Boolean bDelDesignUsage = false)
        {
            lang = (Language)Enum.Parse(typeof(Language), searchOptions.Language);
            var filters = Filter.CreateFilterList(searchOptions.SearchStarter, lang, null, bDelDesignUsage);

            foreach (var refinementGroup in searchOptions.RefinementGroups)
            {
                GroupingType? groupingType = null;
                // All returns true for an empty refinement list, so empty groups also have their
                // type parsed here.
                if(refinementGroup.Refinements.All(x => x.IsSelected)) 
                {
                    groupingType = Filter.ParseGroupingType(refinementGroup.Type);
                    if (!Filter.IsANDedGroupingType(groupingType.Value))
                    {
                        continue;
                    }
                }
                foreach (var refinement in refinementGroup.Refinements)
                {
                    if (refinement.IsSelected)
                    {
                        // The type is parsed at most once per group and reused for every selected
                        // refinement in it.
                        if (!groupingType.HasValue)
                        {
                            groupingType = Filter.ParseGroupingType(refinementGroup.Type);
                        }
                        filters.Add(new Filter
                        {
                            Grouping = groupingType.Value,
                            Id = refinement.Id
                        });
                    }
                }
            }
            return filters;
        }
        #endregion



    }
}
