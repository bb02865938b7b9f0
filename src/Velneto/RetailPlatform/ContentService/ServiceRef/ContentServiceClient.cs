/*
 * Calls the content service over WCF from its settings address, with helpers that turn a filter
 * string into Filter objects. The parameterless constructor reads the address from the settings,
 * BindingFor builds a binding for it, and ClientBase creates the channel from both. Every service
 * operation hands its arguments unchanged to Channel through Call, which clears the thread's
 * synchronization context for the call and puts it back afterwards. CreateFilterList runs
 * ConvertFilters first and then decides on the language filter.
 */
namespace Velneto.RetailPlatform.ContentService.ServiceRef
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Threading;
    using Velneto.RetailPlatform.Config;

    /// <summary>
    /// WCF client of the content service. Its address comes from the settings
    /// (ContentServiceClient\ContentServiceAddress, an http URL); a binding over https is secured by transport.
    /// </summary>
    public partial class ContentServiceClient : ClientBase<IContentService>, IContentServiceClient
    {
        /// <summary>
        /// Settings section read by the parameterless constructor; BindingFor's error message also
        /// names it.
        /// </summary>
        public const string CFG_KEY = "ContentServiceClient";
        public const string CFG_NAME_ADDRESS = "ContentServiceAddress";

        /// <summary>
        /// The address is read from the settings on each construction, so a missing or empty value
        /// fails in BindingFor with InvalidOperationException before the base client is built.
        /// </summary>
        public ContentServiceClient()
            : this(Cfg.GetString(CFG_KEY, CFG_NAME_ADDRESS))
        {
        }

        /// <summary>
        /// The binding is chosen from the address's scheme, so an https address and an http address
        /// of the same host get different security.
        /// </summary>
        public ContentServiceClient(string remoteAddress)
            : this(BindingFor(remoteAddress), new EndpointAddress(remoteAddress))
        {
        }

        public ContentServiceClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// Rejects an empty address here, because an empty EndpointAddress would only fail later
        /// and less clearly.
        /// </summary>
        private static Binding BindingFor(string address)
        {
            if (string.IsNullOrEmpty(address))
                throw new InvalidOperationException("No content service address in the settings (" + CFG_KEY + "\\" + CFG_NAME_ADDRESS + ")");
            BasicHttpBinding binding = new BasicHttpBinding(address.StartsWith("https:", StringComparison.OrdinalIgnoreCase) ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None);
            // WCF's default limit on a received message is 64 KB. Raising the message size and
            // reader quotas to int.MaxValue lets large content lists and search starter packages
            // through.
            binding.MaxReceivedMessageSize = int.MaxValue;
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            return binding;
        }

        #region filters

        /// <summary>
        /// Adds the filters of a filter string ("type:value,type.value...", type a GroupingType name) to the list.
        /// </summary>
        public void ConvertFilters(string filters, List<Filter> filterList, ILanguageHelper languageHelper = null)
        {
            // A null or empty string adds nothing and leaves the caller's list as it was.
            if (string.IsNullOrEmpty(filters))
                return;
            // Filters are split on commas only, so a filter value can never contain a comma; blank
            // parts such as the one in "a:b,,c:d" are skipped.
            foreach (string part in filters.Split(','))
            {
                string filter = part.Trim();
                if (filter.Length == 0)
                    continue;
                // The type ends at whichever of ':' or '.' comes first. "GROUP1:a.b" gives GROUP1
                // and "a.b", while "VENDOR.x:y" gives VENDOR and "x:y". A result of -1 (no
                // separator) or 0 (nothing before it) is the INVALID_FILTER fault.
                int colon = filter.IndexOfAny(new[] { ':', '.' });
                if (colon <= 0)
                    throw new FaultException<ContentServiceFault>(new ContentServiceFault { ErrCode = ContentServiceError.INVALID_FILTER, Message = "Filter without a type: " + filter });
                GroupingType grouping;
                // The match ignores case and accepts the enum's alias spellings: "category:x"
                // gives GROUP1, because Category equals GROUP1. A numeric type such as "12" parses
                // as well.
                if (!Enum.TryParse(filter.Substring(0, colon).Trim(), true, out grouping))
                    throw new FaultException<ContentServiceFault>(new ContentServiceFault { ErrCode = ContentServiceError.INVALID_GROUP, Message = "Unknown filter type: " + filter });
                // The Id is the trimmed text after the separator and may be empty, as in
                // "VENDOR:". If a later part throws, the filters added before it stay in the
                // caller's list.
                filterList.Add(new Filter { Grouping = grouping, Id = filter.Substring(colon + 1).Trim() });
            }
        }

        /// <summary>
        /// The filters of a filter string, and the language filter (its Id the number of the language) unless
        /// the language is unknown or all of them, or the string says LANGUAGE.EXPLICIT (its own language filters, if any, stand).
        /// </summary>
        public List<Filter> CreateFilterList(string filters, Language language, ILanguageHelper languageHelper = null)
        {
            // The list is built here, so a fault from ConvertFilters leaves the caller with
            // nothing half-filled.
            List<Filter> list = new List<Filter>();
            ConvertFilters(filters, list, languageHelper);
            // RemoveAll is evaluated first and always runs. It drops each LANGUAGE filter whose Id
            // is exactly "EXPLICIT"; the Id comparison is case-sensitive. If one was removed, no
            // language filter is added. For example, "GROUP1:x,language:EXPLICIT" gives only
            // GROUP1 x. Otherwise the language's numeric value is added, unless the language is
            // unknown or ALL, or the string already had its own LANGUAGE filter.
            if (list.RemoveAll(f => f.Grouping == GroupingType.LANGUAGE && f.Id == "EXPLICIT") == 0 && language != Language.unknown && language != Language.ALL && !list.Exists(f => f.Grouping == GroupingType.LANGUAGE))
                list.Add(new Filter { Grouping = GroupingType.LANGUAGE, Id = ((int)language).ToString() });
            return list;
        }

        #endregion

        // Mono's HTTP client goes on with a call on the caller's synchronization context: a call made on the kiosk's UI
        // thread, which waits for the answer, now and then waited until its timeout. The calls run without one.
        private T Call<T>(Func<T> call)
        {
            // The context belongs to the current thread. It is saved here so that the same thread
            // gets it back in the finally block.
            SynchronizationContext context = SynchronizationContext.Current;
            // With no context, the HTTP client's continuation runs on a pool thread. It is not
            // posted to a UI thread that is blocked waiting for this very call.
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                // Any exception from the call, including the service's FaultException, passes
                // through to the caller unchanged, after the context has been put back.
                return call();
            }
            finally
            {
                // Runs on success and on failure alike; without it the UI thread would lose its
                // synchronization context after the first call.
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }

        #region IContentService

        public ContentInfo RemoveContentInfoLinkedClassification(string submitterId, Language language, string contentId, Classification[] removeClassification)
        {
            // Each operation below follows this pattern: its arguments go to Channel as they are,
            // and its result comes back as the service sent it.
            return Call(() => Channel.RemoveContentInfoLinkedClassification(submitterId, language, contentId, removeClassification));
        }

        public ContentInfo RefreshContentInfoUpdatedDate(string submitterId, Language language, string contentId)
        {
            return Call(() => Channel.RefreshContentInfoUpdatedDate(submitterId, language, contentId));
        }

        public GetContentResponse GetEmptyDesigns(string submitterId, string designType, Language language, int startingOffset, int numberToReturn)
        {
            return Call(() => Channel.GetEmptyDesigns(submitterId, designType, language, startingOffset, numberToReturn));
        }

        public GetGroupsResponse GetGroups(string submitterId, Language language, Filter[] filters, GroupingType[] groupsToGet)
        {
            return Call(() => Channel.GetGroups(submitterId, language, filters, groupsToGet));
        }

        public GetGroupsResponse GetGroups2(string submitterId, Language language, Filter[] filters, GroupingType[] groupsToGet, bool metricTranslations)
        {
            return Call(() => Channel.GetGroups2(submitterId, language, filters, groupsToGet, metricTranslations));
        }

        public GetContentResponse GetContent(string submitterId, Language language, Filter[] filters, int startingOffset, int numberToReturn)
        {
            return Call(() => Channel.GetContent(submitterId, language, filters, startingOffset, numberToReturn));
        }

        public GetContentResponse GetContentEx(string submitterId, Language language, Filter[] filters, int startingOffset, int numberToReturn, SortType sortType)
        {
            return Call(() => Channel.GetContentEx(submitterId, language, filters, startingOffset, numberToReturn, sortType));
        }

        public GetContentResponse GetContentEx2(string submitterId, Language language, Filter[] filters, int startingOffset, int numberToReturn, SortType sortType, Omit omissions)
        {
            return Call(() => Channel.GetContentEx2(submitterId, language, filters, startingOffset, numberToReturn, sortType, omissions));
        }

        /// <summary>
        /// The SearchOptions come from CreateSearchOptions or UpdateSearchOptions, with the user's
        /// selected refinements set.
        /// </summary>
        public GetContentResponse GetContentForSearchOptions(string submitterId, SearchOptions searchOptions, int startingOffset, int numberToReturn)
        {
            return Call(() => Channel.GetContentForSearchOptions(submitterId, searchOptions, startingOffset, numberToReturn));
        }

        public GetContentResponse GetContentForDesignWithSearchOptions(string submitterId, SearchOptions searchOptions, string designType, string designId, int startingOffset, int numberToReturn)
        {
            return Call(() => Channel.GetContentForDesignWithSearchOptions(submitterId, searchOptions, designType, designId, startingOffset, numberToReturn));
        }

        public ContentInfo GetContentInfo(string submitterId, Language language, string contentId)
        {
            return Call(() => Channel.GetContentInfo(submitterId, language, contentId));
        }

        public string GetContentLocalPath(string submitterId, Language language, string contentId)
        {
            return Call(() => Channel.GetContentLocalPath(submitterId, language, contentId));
        }

        public ContentInfo GetContentClassifications(string submitterId, Language language, string contentId)
        {
            return Call(() => Channel.GetContentClassifications(submitterId, language, contentId));
        }

        public GetAssetsResponse GetAssets(string submitterId, Language language, string contentId, Resolution res)
        {
            return Call(() => Channel.GetAssets(submitterId, language, contentId, res));
        }

        public GetContentSearchStartersResponse GetContentSearchStarters(string submitterId, Language language)
        {
            return Call(() => Channel.GetContentSearchStarters(submitterId, language));
        }

        public GetContentSearchStartersResponse GetContentSearchStarters2(string submitterId, Language language, string country, string[] productIdentifiers)
        {
            return Call(() => Channel.GetContentSearchStarters2(submitterId, language, country, productIdentifiers));
        }

        public GetContentCategorySearchStartersResponse GetContentCategorySearchStarters(string submitterId, Language language, string country, string[] productIdentifiers)
        {
            return Call(() => Channel.GetContentCategorySearchStarters(submitterId, language, country, productIdentifiers));
        }

        public GetCategorizedSearchStartersPkgResponse GetCategorizedSearchStartersPkg(string submitterId, string country, string ifModifiedSince)
        {
            // ifModifiedSince is sent as the caller's string, with no parsing or formatting here.
            return Call(() => Channel.GetCategorizedSearchStartersPkg(submitterId, country, ifModifiedSince));
        }

        public GetCategorizedSearchStartersPkgResponse GetCategorizedSearchStartersPkg2(string deviceId, string storeId, string retailerId, string appId, string country, string ifModifiedSince)
        {
            return Call(() => Channel.GetCategorizedSearchStartersPkg2(deviceId, storeId, retailerId, appId, country, ifModifiedSince));
        }

        public PutCategorizedSearchStartersPkgResponse PutCategorizedSearchStartersPkg(CategorizedContentSearchStartersPkg package, string submitterId, string country)
        {
            return Call(() => Channel.PutCategorizedSearchStartersPkg(package, submitterId, country));
        }

        public void AssignContentToDesign(string designId, string[] contentIdentifiers)
        {
            // The service call has no result. The lambda returns true only to fit Call<T>, and the
            // value is thrown away.
            Call(() => { Channel.AssignContentToDesign(designId, contentIdentifiers); return true; });
        }

        /// <summary>
        /// returnedRefinementGroups and searchStarter are passed as given, so their format is
        /// checked only by the service.
        /// </summary>
        public SearchOptions CreateSearchOptions(string submitterId, Language language, bool metricTranslations, string searchStarter, string returnedRefinementGroups)
        {
            return Call(() => Channel.CreateSearchOptions(submitterId, language, metricTranslations, searchStarter, returnedRefinementGroups));
        }

        public SearchOptions UpdateSearchOptions(string submitterId, SearchOptions searchOptions)
        {
            // The returned SearchOptions is the service's answer; the client sends the caller's
            // object and does not change it here.
            return Call(() => Channel.UpdateSearchOptions(submitterId, searchOptions));
        }

        public ContentInfo UpdateContentInfoPopularity(string submitterId, Language language, string contentId, int updatedPopularity)
        {
            return Call(() => Channel.UpdateContentInfoPopularity(submitterId, language, contentId, updatedPopularity));
        }

        public ContentInfo UpdateContentInfoTranslation(string submitterId, Language language, string contentId, Language translationLanguage, string updatedTranslation)
        {
            return Call(() => Channel.UpdateContentInfoTranslation(submitterId, language, contentId, translationLanguage, updatedTranslation));
        }

        public ContentInfo AddContentInfoClassification(string submitterId, Language language, string contentId, Classification newClassification)
        {
            return Call(() => Channel.AddContentInfoClassification(submitterId, language, contentId, newClassification));
        }

        public ContentInfo AddContentInfoLinkedClassification(string submitterId, Language language, string contentId, Classification[] newClassification)
        {
            return Call(() => Channel.AddContentInfoLinkedClassification(submitterId, language, contentId, newClassification));
        }

        public ContentInfo RemoveContentInfoClassification(string submitterId, Language language, string contentId, Classification removeClassification)
        {
            // The service returns the ContentInfo as it stands after the classification is
            // removed.
            return Call(() => Channel.RemoveContentInfoClassification(submitterId, language, contentId, removeClassification));
        }

        #endregion
    }
}
