using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.ServiceModel;

using Velneto.RetailPlatform.ContentService.ServiceRef;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.CommonDefs;
using System.Runtime.InteropServices;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.ContentServiceClient
{
    [ComVisible(true)]
    public class ContentServiceClient : IContentServiceClient
    {
        #region methods

        public ContentServiceClient()
        {
            LoadConfig();
        }

        #region IContentServiceClient members

        #region properties
        //------------------------------------------------------
        /// <summary>
        /// The 3-character ISO that identifies who submitted the 
        /// content on the server. The combination of ContentSubmitter, 
        /// Language and ContentIdentifier uniquely identifies each 
        /// content item.
        /// </summary>
        public string ContentSubmitter
        {
            get;
            set;
        }

        /// <summary>
        /// The language of the content requested. For example,
        /// Language.DE requests the content in German. The server 
        /// recognizes cross-language content. For example, it 
        /// identifies content for 'de-DE' as also matching content
        /// for 'de'.
        /// </summary>
        public Language Language
        {
            get;
            set;
        }

        /// <summary>
        /// The 2-letter ISO code for the country requested.
        /// </summary>
        public string Country { get; set; }
        #endregion

        #region Methods
        //------------------------------------------------------

        /// <summary>
        /// GetContent derives searchFilters from the specified list of filters using the global Language property. An Invalid Operation Exception is thrown if 'ContentSubmitter' not assigned.
        /// </summary>
        /// <param name="searchFilterString">a string of filters. Each filter is of the form 'type:value' where type is any of the types specified by the .../Filters node in web.config of the PAD or SA web site and value is a specific member of the type.</param>
        /// <param name="startingOffset">0-based index for first content node in returned result</param>
        /// <param name="numberToReturn">number of content nodes to return (up to 200)</param>
        /// <returns>GetContentResponse holding ContentNodes – see GetContentResponse, ContentNodes and ContentRefinements</returns>
        public GetContentResponse GetContent(string searchFilterString, int startingOffset, int numberToReturn)
        {
            try
            {
                // Use a filter search string to get the search filters
                return GetContent(MySvcRefContentServiceClient.CreateFilterList(searchFilterString, this.Language), startingOffset, numberToReturn);
            }
            finally
            {
                Close();
            }
        }

        /// <summary>
        /// GetContent returns a list of hierarchically structured data based on the search filters and language passed to ContentService. An Invalid Operation Exception is thrown if 'ContentSubmitter' not assigned.
        /// </summary>
        /// <see cref="Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceClient.CreateFilterList"/>
        /// <param name="searchFilters">the complete list of Filters, created by the client and in the form 'type:value' where type is one of the FilterType enum and value is a specific member of the type.</param>
        /// <param name="startingOffset">0-based index for first content node in returned result</param>
        /// <param name="numberToReturn">number of content nodes to return (up to 200)</param>
        /// <returns>GetContentResponse holding ContentNodes – see GetContentResponse, ContentNodes and ContentRefinements</returns>
        public GetContentResponse GetContent(List<Filter> searchFilters, int startingOffset, int numberToReturn)
        {
            if (ContentSubmitter == null)
                throw new InvalidOperationException();

            return GetContent(ContentSubmitter, Language, searchFilters.ToArray(), startingOffset, numberToReturn);
        }

        /// <summary>
        /// GetContentForDesignWithSearchOptions returns a list of hierarchically structured data based on the search filters and language passed to ContentService. Empty pages are added to this List where missing designs are determined based on the designType argument.
        /// It is assumed that the count of DesignPages and number of Contents retrieved based on the cardDesginIdentifiers are both equal. An Invalid Operation Exception is thrown if 'ContentSubmitter' not assigned.
        /// </summary>
        /// <see cref="Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceClient.GetContentForDesignWithSearchOptions"/>
        /// <param name="searchOptions">the complete list of information needed to build search filters types includes: Filters, language, faceBounding request and ConfigBasedFilters.</param>
        /// <param name="designType">Indicates type of content the request represents.</param>
        /// <param name="designId">The designID of the design whose content is being requested</param>
        /// <param name="startingOffset">0-based index for first content node in returned result</param>
        /// <param name="numberToReturn">number of content nodes to return (up to 200).</param>
        /// <returns>GetContentResponse holding ContentNodes – see GetContentResponse, ContentNodes and ContentRefinements</returns>
        public Velneto.RetailPlatform.ContentService.ServiceRef.GetContentResponse GetContentForDesignWithSearchOptions(SearchOptions searchOptions,
                    string designType, string designId, int startingOffset, int numberToReturn)
        {
            // IContentService (in the Service Ref dll) has a method with the same prototype.
            // We explicitely call the IContentService impl and pass it the content submitter.
            IContentService service = MySvcRefContentServiceClient;
            return service.GetContentForDesignWithSearchOptions(ContentSubmitter, searchOptions, designType, designId,
                        startingOffset, numberToReturn);
        }

        /// <summary>
        /// GetContentForCreativeDesign returns an OrderedSet of content whose size relates to the size of the set of identifiers passed to it. The identifiers passed are based on a request from a client to bring a specific piece of content defined by designId and pageId to be used accross in a specific pricing/catalog common code. An Invalid Operation Exception is thrown if 'ContentSubmitter' not assigned.
        /// </summary>
        /// <see cref="Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceClient.GetContentForCreativeDesign"/>
        /// <param name="searchFilterString">the string of Filters, created by the client and in the form 'type:value' where type is one of the FilterType enum and value is a specific member of the type.</param>
        /// <param name="creativeDesignIdentifiers">variable set of content indentifiers.</param>
        /// <returns></returns>
        public GetContentResponse GetContentForCreativeDesign(string searchFilterString, params string[] creativeDesignIdentifiers)
        {
            try
            {
                List<Filter> searchFilters = MySvcRefContentServiceClient.CreateFilterList(searchFilterString, this.Language);
                
                bool hasFoldedFlatCard = searchFilters.Count(f => f.Grouping == GroupingType.CONTENT_DESIGN) > 0;

                if (hasFoldedFlatCard)
                    searchFilters.RemoveAll(f => f.Grouping != GroupingType.CONTENT_DESIGN && f.Grouping != GroupingType.LAYOUT_DESIGN);
                else
                {
                    searchFilters.RemoveAll(f => f.Grouping == GroupingType.USAGE && f.Id == "CreativeDesign");
                    searchFilters.Add(new Filter { Grouping = GroupingType.USAGE, Id = "FoldedCard"});
                    searchFilters.Add(new Filter { Grouping = GroupingType.USAGE, Id = "FlatCard" });
                    searchFilters.Add(new Filter { Grouping = GroupingType.USAGE, Id = "FlatDuplexCard"});
                }

                foreach (string creativeDesign in creativeDesignIdentifiers)
                {
                    searchFilters.Add(new Filter { Grouping = GroupingType.CREATIVE_DESIGN, Id = creativeDesign });
                }

                return GetContent(searchFilters, 0, 50);
            }
            finally
            {
                Close();
            }
        }

        /// <summary>
        /// GetGroups derives searchFilters from the specified list of filters using the global Language property.  An Invalid Operation Exception is thrown if 'ContentSubmitter' not assigned.
        /// </summary>
        /// <param name="searchFilterString">String representing the array of filter to retrieve the groups for.</param>
        /// <param name="groupsToGet">an array of grouping types to retrieve</param>
        /// <remarks>
        /// 'FilterType' tags are defined in the Service Reference dll: CommonRequest.cs.  Each is defined as follows:
        /// All = all
        /// Product = product
        /// ProductSize = productsize
        /// ProductBorder = productborder
        /// CardContent = cardcontent
        /// Usage = usage
        /// Pages = pages
        /// PaperOption = paperoption
        /// KeyWord = keyword
        /// Category = category
        /// SubCategory = subcategory
        /// Addressable = addressable
        /// Assigned = assigned
        /// Recommended = recommended
        /// Popular="popular";
        /// PersonalizationType = personalizationtype
        /// </remarks> 
        public GetGroupsResponse GetGroups(string searchFilterString, GroupingType[] groupsToGet)
        {
            if (ContentSubmitter == null)
                throw new InvalidOperationException();

            try
            {
              return GetGroups(ContentSubmitter, Language,
                    MySvcRefContentServiceClient.CreateFilterList(searchFilterString, this.Language).ToArray(),
                    groupsToGet);
            }
            finally
            {
                Close();
            }
        }

        /// <summary>
        /// GetGroups derives searchFilters from the specified list of filters using the global Language property.  An Invalid Operation Exception is thrown if 'ContentSubmitter' not assigned.
        /// </summary>
        /// <param name="searchFilterString">String representing the array of filter to retrieve the groups for.</param>
        /// <param name="groupsToGet">an array of grouping types to retrieve</param>
        /// <param name="metricTranslations">A bool to indicated whether metricTranslations should be used.</param>
        /// <remarks>
        /// 'FilterType' tags are defined in the Service Reference dll: CommonRequest.cs.  Each is defined as follows:
        /// All = all
        /// Product = product
        /// ProductSize = productsize
        /// ProductBorder = productborder
        /// CardContent = cardcontent
        /// Usage = usage
        /// Pages = pages
        /// PaperOption = paperoption
        /// KeyWord = keyword
        /// Category = category
        /// SubCategory = subcategory
        /// Addressable = addressable
        /// Assigned = assigned
        /// Recommended = recommended
        /// Popular="popular";
        /// PersonalizationType = personalizationtype
        /// </remarks> 
        public GetGroupsResponse GetGroups2(string searchFilterString, GroupingType[] groupsToGet, bool metricTranslations)
        {
            if (ContentSubmitter == null)
                throw new InvalidOperationException();

            try
            {
                return GetGroups2(ContentSubmitter, Language,
                      MySvcRefContentServiceClient.CreateFilterList(searchFilterString, this.Language).ToArray(),
                      groupsToGet, metricTranslations);
            }
            finally
            {
                Close();
            }
        }

        /// <summary>
        /// GetContentInfo returns a ContentInfo object derived from the IContentInfo interface based on the ContentInfo.Usage.
        /// Usage determines which class to request from Reflection.  Clients create and configure "ContentObjectType" 
        /// classes made of a "ContentInfo" and one or more "ContentAssetInfo"'s.  When a request comes in to GetContentInfo the
        /// ContentInfo.Usage provides the Fully Qualifed Domain Name to the class we request back via Reflection and type case
        /// it as an IContentInfo. The specified class will then be populated with only the assets indicated in the Client's Config File 
        /// about each piece of Content being requested.  
        /// If no match to Usage found in the ContentServiceClient config then ContentInfo 
        /// will be returned.
        /// If the optional parameter "usage" is not specified the value in the ContentInfo returned from ContentService is used to construct an 
        /// IContentInfo object.
        /// </summary>
        /// <see cref="Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceClient"/>
        /// <param name="submitterId">Identifies the 'user' executing the call. This is a 3 character ISO code. This value is used by the server to determine which content is retrieved.</param>
        /// <param name="language">Language of the content being retrieved.</param>
        /// <param name="contentId">Identifies the specific content of interest (the application determines the form of the string – it can be a stringized numeric ID or a stringized guid).</param>
        /// <param name="usage">Identifies callers intension for this content and is a FDQN.  For example: Velneto.RetailPlatform.ContentServiceClient.CardContent .</param>
        /// <returns>IContentInfo object instantiated and populated to be conditionally type cast to CardContent or ThemeContent container per ContentInfo.Usage</returns>
        public IContentInfo GetContentInfo(string submitterId, Velneto.RetailPlatform.ContentService.ServiceRef.Language language, string contentId, string usage)
        {
            Velneto.RetailPlatform.ContentService.ServiceRef.ContentInfo contentInfo = GetContentInfo_Internal(submitterId, language, contentId);

            if (contentInfo == null)
            {
                string msg = string.Format("ContentService returned null ContentInfo for contentId: {0}", contentId);
                throw BuildException(msg,ContentServiceError.INTERNAL_ERROR);
            }

            if (string.IsNullOrEmpty(contentInfo.Usage))
            {
                string msg = string.Format("ContentService returned null or empty ContentInfo.Usage for contentId: {0}", contentId);
                throw BuildException(msg, ContentServiceError.INTERNAL_ERROR);
            }

            string configuredUsageKey = contentInfo.Usage;

            // if client passed Usage use it to specify Content configuration
            if (!string.IsNullOrEmpty(usage))
            {
                configuredUsageKey = usage;

                if (!contentInfo.Usage.Contains(usage))
                {
                    string msg = string.Format("Specified usage: {0} does not match ContentInfo.Usage: {1} specified via contentId: {2}", usage, contentInfo.Usage, contentId);
                    throw BuildException(msg, ContentServiceError.INTERNAL_ERROR);
                }
            }

            var assetsToInclude = mContentInfoObjectConfigs.Find(configuredUsageKey);

            // if usage is not configured create and return type of ContentInfo
            if (assetsToInclude == null)
            {
                Log.LogInfo("Usage: {0} was not configured...returning ContentInfo directly from ContentService", configuredUsageKey);
                return new ContentInfo(ConvertLanguageEnumToAppLangString(language), contentInfo);
            }

            // create an instance of the correct ContentInfo Object 
            var instanceType = Type.GetType(assetsToInclude.ContentInfoObject);
            if (instanceType == null)
            {
                string msg = string.Format("Configured ContentInfoObject type: {0} is not valid for contentId: {1}", assetsToInclude.ContentInfoObject, contentId);
                throw BuildException(msg, ContentServiceError.INTERNAL_ERROR);
            }

            var contentInfoObject = Activator.CreateInstance(instanceType, ConvertLanguageEnumToAppLangString(language), contentInfo) as IContentInfo;

            if (contentInfoObject == null)
            {
                string msg = string.Format("Configured ContentInfoObject type: {0} could not be created", assetsToInclude.ContentInfoObject);
                throw BuildException(msg, ContentServiceError.INTERNAL_ERROR);
            }

            contentInfoObject.Usage = configuredUsageKey;

            GetAssetsResponse assetsResponse = GetAssets_Internal(submitterId, language, contentId, Resolution.SCREEN);

            if (assetsResponse == null)
            {
                string msg = string.Format("ContentService returned null GetAssetsResponse for contentId: {0}", contentId);
                throw BuildException(msg, ContentServiceError.INTERNAL_ERROR);
            }

            if (assetsResponse.Assets == null)
            {
                string msg = string.Format("ContentService returned null AssetGroup[] Assets for contentId: {0}", contentId);
                throw BuildException(msg, ContentServiceError.INTERNAL_ERROR);
            }

            foreach (AssetGroup group in assetsResponse.Assets)
            {
                if (group == null || group.AssetInfos == null)
                    continue;

                if(contentInfoObject is CardContent)
                    GetCardContent(assetsToInclude, contentInfoObject, group.AssetInfos);
                else if (contentInfoObject is ITheme)
                    GetTheme(language, assetsToInclude, contentInfoObject, group.AssetInfos);
                else if (contentInfoObject is CalendarTheme)
                    GetCalendarTheme(language, assetsToInclude, contentInfoObject, group.AssetInfos);
            }
            
            return contentInfoObject;
        }        
        /// <summary>
        /// CreateSearchOptions initializes a searchOption object to be used later by GetContentForSearchOptions Method. 
        /// </summary>
        /// <see cref="Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceClient.CreateSearchOptions"/>
        /// <param name="metricTranslations">A bool value which the user sets indicating that they would like the metric translations returned in the value filters.</param>
        /// <param name="searchStarter">The predefined list of filters to begin the search. Can be null.</param>
        /// <param name="returnedRefinementGroups">A comma-delimited list of where the string is the name of the grouping type, groups filters by that type. Can be null.</param>
        /// <returns></returns>
        public SearchOptions CreateSearchOptions(bool metricTranslations, string searchStarter, string returnedRefinementGroups)
        {
            return CreateSearchOptions(ContentSubmitter, Language, metricTranslations, searchStarter, returnedRefinementGroups);
        }

        /// <summary>
        /// Use this method to base a new SearchOptions object off an existing SearchOptions object, while maintaining the vaild metric translations and 
        /// valid search filter portions which were created using the original SearchOption object.
        /// </summary>
        /// <see cref="Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceClient.UpdateSearchOptions"/>
        /// <param name="searchOptions">Another  SearchOption object which has been modifed appropriately to the new desired state.
        /// This newly modified SearchOption here will be maintained but valid search filter portions which were created using the original SearchOption object.</param>
        /// <returns></returns>
        public SearchOptions UpdateSearchOptions(SearchOptions searchOptions)
        {
            return UpdateSearchOptions(ContentSubmitter, searchOptions);
        }

        /// <summary>
        /// May only call this function once CreateSearchOptions has been called first. 
        /// </summary>
        /// <see cref="Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceClient.GetContentForSearchOptions"/>
        /// <param name="searchOptions">searchOptions is a SearchOption object which was created using the same instance of the client which we are calling this method on.</param>
        /// <param name="startingOffset">This is the record that the user would like returned to them, or the position in the list where they would like to begin browsing from.</param>
        /// <param name="numberToReturn">How many records to return starting from the startingOffset.</param>
        /// <returns></returns>
        public GetContentResponse GetContentForSearchOptions(SearchOptions searchOptions, int startingOffset, int numberToReturn)
        {
            return GetContentForSearchOptions(ContentSubmitter, searchOptions, startingOffset, numberToReturn);
        }
        #endregion // methods

        /// <summary>
        /// Closes IContentService 
        /// </summary>
        public void Close()
        {
            if (mMySvcRefContentServiceClient != null)
            {
                try
                {
                    mMySvcRefContentServiceClient.Close();
                }
                catch { }
                finally
                {
                    mMySvcRefContentServiceClient = null;
                }
            }
            else if (mMySvcRefContentServiceClientForTDD != null)
            {
                try
                {
                    mMySvcRefContentServiceClientForTDD.Close();
                }
                catch { }
                finally
                {
                    mMySvcRefContentServiceClientForTDD = null;
                }
            }
        }
        #endregion // IContentServiceClient members

        #region IContentServiceClient passthrough members

        public void ConvertFilters(string filters, List<Filter> filterList, ILanguageHelper languageHelper = null)
        {
            try
            {
                MySvcRefContentServiceClient.ConvertFilters(filters, filterList, languageHelper);
            }
            finally
            {
                Close();
            }
        }

        public List<Filter> CreateFilterList(string filters, Language language, ILanguageHelper languageHelper = null)
        {
            try
            {
                return MySvcRefContentServiceClient.CreateFilterList(filters, language, languageHelper);
            }
            finally
            {
                Close();
            }
        }

        public GetGroupsResponse GetGroups(string submitterId, Language language, Filter[] filters, GroupingType[] groupsToGet)
        {
            try
            {
                return ((IContentService)MySvcRefContentServiceClient).GetGroups(submitterId, language, filters, groupsToGet);
            }
            finally
            {
                Close();
            }
        }

        public GetGroupsResponse GetGroups2(string submitterId, Language language, Filter[] filters, GroupingType[] groupsToGet, bool metricTranslations)
        {
            try
            {
                return ((IContentService)MySvcRefContentServiceClient).GetGroups2(submitterId, language, filters, groupsToGet, metricTranslations);
            }
            finally
            {
                Close();
            }
        }


        public GetContentResponse GetContent(string submitterId, Language language, Filter[] filters, int startingOffset, int numberToReturn)
        {
            try
            {
                return ((IContentService)MySvcRefContentServiceClient).GetContent(submitterId, language, filters, startingOffset, numberToReturn);
            }
            finally
            {
                Close();
            }
        }

        public GetContentResponse GetContentEx(string submitterId, Language language, Filter[] filters, int startingOffset, int numberToReturn, SortType sortType = SortType.DEFAULT)
        {
            try
            {
                return ((IContentService)MySvcRefContentServiceClient).GetContentEx(submitterId, language, filters, startingOffset, numberToReturn, sortType);
            }
            finally
            {
                Close();
            }
        }

        public GetContentResponse GetContentEx2(string submitterId, Language language, Filter[] filters, int startingOffset, int numberToReturn, SortType sortType = SortType.DEFAULT, Omit omissions = Omit.NOTHING)
        {
            try
            {
                return ((IContentService)MySvcRefContentServiceClient).GetContentEx2(submitterId, language, filters, startingOffset, numberToReturn, sortType, omissions);
            }
            finally
            {
                Close();
            }
        }

        public Velneto.RetailPlatform.ContentService.ServiceRef.ContentInfo GetContentInfo(string submitterId, Language language, string contentId)
        {
            try
            {
                return ((IContentService)MySvcRefContentServiceClient).GetContentInfo(submitterId, language, contentId);
            }
            finally
            {
                Close();
            }
        }

        public Velneto.RetailPlatform.ContentService.ServiceRef.ContentInfo UpdateContentInfoPopularity(string submitterId, Language language, string contentInfo, int updatedPopularity)
        {
            try
            {
                return ((IContentService)MySvcRefContentServiceClient).UpdateContentInfoPopularity(submitterId, language, contentInfo, updatedPopularity);
            }
            finally
            {
                Close();
            }
        }

        public Velneto.RetailPlatform.ContentService.ServiceRef.ContentInfo UpdateContentInfoTranslation(string submitterid, Language language, string contentInfo, Language translationLanguage, string updatedTranslation)
        {
            try
            {
                return ((IContentService)MySvcRefContentServiceClient).UpdateContentInfoTranslation(submitterid, language, contentInfo, translationLanguage, updatedTranslation);
            }
            finally
            {
                Close();
            }
        }

        public Velneto.RetailPlatform.ContentService.ServiceRef.ContentInfo AddContentInfoClassification(string submitteId, Language language, string contentInfo, Classification newClassification)
        {
            try
            {
                return ((IContentService)MySvcRefContentServiceClient).AddContentInfoClassification(submitteId, language, contentInfo, newClassification);
            }
            finally
            {
                Close();
            }
        }

        public Velneto.RetailPlatform.ContentService.ServiceRef.ContentInfo AddContentInfoLinkedClassification(string submitteId, Language language, string contentInfo, Classification[] newClassification)
        {
            try
            {
                return ((IContentService)MySvcRefContentServiceClient).AddContentInfoLinkedClassification(submitteId, language, contentInfo, newClassification);
            }
            finally
            {
                Close();
            }
        }

        public Velneto.RetailPlatform.ContentService.ServiceRef.ContentInfo RemoveContentInfoClassification(string submitterId, Language language, string contentInfo, Classification removeClassification)
        {
            try
            {
                return ((IContentService)MySvcRefContentServiceClient).RemoveContentInfoClassification(submitterId, language, contentInfo, removeClassification);
            }
            finally
            {
                Close();
            }
        }

        public Velneto.RetailPlatform.ContentService.ServiceRef.ContentInfo RemoveContentInfoLinkedClassification(string submitterId, Language language, string contentInfo, Classification[] removeClassification)
        {
            try
            {
                return ((IContentService)MySvcRefContentServiceClient).RemoveContentInfoLinkedClassification(submitterId, language, contentInfo, removeClassification);
            }
            finally
            {
                Close();
            }
        }

        public Velneto.RetailPlatform.ContentService.ServiceRef.ContentInfo RefreshContentInfoUpdatedDate(string submitterId, Language language, string contentInfo)
        {
            try
            {
                return ((IContentService)MySvcRefContentServiceClient).RefreshContentInfoUpdatedDate(submitterId, language, contentInfo);
            }
            finally
            {
                Close();
            }
        }

        public string GetContentLocalPath(string submitterId, Language language, string contentId)
        {
            try
            {
                return ((IContentService)MySvcRefContentServiceClient).GetContentLocalPath(submitterId, language, contentId);
            }
            finally
            {
                Close();
            }
        }

        public Velneto.RetailPlatform.ContentService.ServiceRef.ContentInfo GetContentClassifications(string submitterId, Language language, string contentId)
        {
            try
            {
                return ((IContentService)MySvcRefContentServiceClient).GetContentClassifications(submitterId, language, contentId);
            }
            finally
            {
                Close();
            }
        }

        public GetAssetsResponse GetAssets(string submitterId, Language language, string contentId, Resolution res)
        {
            try
            {
                return ((IContentService)MySvcRefContentServiceClient).GetAssets(submitterId, language, contentId, res);
            }
            finally
            {
                Close();
            }
        }

        public GetContentSearchStartersResponse GetContentSearchStarters(string submitterId, Language language)
        {
            try
            {
                return ((IContentService)MySvcRefContentServiceClient).GetContentSearchStarters(submitterId, language);
            }
            finally
            {
                Close();
            }
        }

        public GetContentSearchStartersResponse GetContentSearchStarters2(string submitterId, Language language, string country, string[] productIdentifiers)
        {
            try
            {
                return ((IContentService)MySvcRefContentServiceClient).GetContentSearchStarters2(submitterId, language, country, productIdentifiers);
            }
            finally
            {
                Close();
            }
        }

        public GetContentCategorySearchStartersResponse GetContentCategorySearchStarters(string submitterId, Language language, string country, string[] productIdentifiers)
        {
            try
            {
                return ((IContentService)MySvcRefContentServiceClient).GetContentCategorySearchStarters(submitterId, language, country, productIdentifiers);
            }
            finally
            {
                Close();
            }
        }

        public GetCategorizedSearchStartersPkgResponse GetCategorizedSearchStartersPkg(string submitterId, string country, string ifModifiedSince)
        {
            try
            {
                return ((IContentService)MySvcRefContentServiceClient).GetCategorizedSearchStartersPkg(submitterId, country, ifModifiedSince);
            }
            finally
            {
                Close();
            }
        }

        public GetCategorizedSearchStartersPkgResponse GetCategorizedSearchStartersPkg2(string deviceId, string storeId, string retailerId, string appId, string country, string versionToken)
        {
            try
            {
                return ((IContentService)MySvcRefContentServiceClient).GetCategorizedSearchStartersPkg2(deviceId, storeId, retailerId, appId, country, versionToken);
            }
            finally
            {
                Close();
            }
        }


        public PutCategorizedSearchStartersPkgResponse PutCategorizedSearchStartersPkg(CategorizedContentSearchStartersPkg package, string submitterId, string country)
        {
            try
            {
                return ((IContentService)MySvcRefContentServiceClient).PutCategorizedSearchStartersPkg(package, submitterId, country);
            }
            finally
            {
                Close();
            }
        }

        public void AssignContentToDesign(string designId, string[] contentIdentifiers)
        {
            try
            {
                ((IContentService)MySvcRefContentServiceClient).AssignContentToDesign(designId, contentIdentifiers);
            }
            finally
            {
                Close();
            }
        }

        #region ISearchOptionsExtentions 
        public SearchOptions CreateSearchOptions(string submitterId, Language language, bool metricTranslations, string searchStarter, string returnedRefinementGroups)
        {
            try
            {
                return ((IContentService)MySvcRefContentServiceClient).CreateSearchOptions(submitterId, language, metricTranslations, searchStarter, returnedRefinementGroups);
            }
            finally
            {
                Close();
            }
        }

        public SearchOptions UpdateSearchOptions(string submitterId, SearchOptions searchOptions)
        {
            try
            {
                return ((IContentService)MySvcRefContentServiceClient).UpdateSearchOptions(submitterId, searchOptions);
            }
            finally
            {
                Close();
            }
        }

        public GetContentResponse GetContentForSearchOptions(string submitterId, SearchOptions searchOptions, int startingOffset, int numberToReturn)
        {
            try
            {
                return ((IContentService)MySvcRefContentServiceClient).GetContentForSearchOptions(submitterId, searchOptions, startingOffset, numberToReturn);
            }
            finally
            {
                Close();
            }
        }

        public GetContentResponse GetContentForDesignWithSearchOptions(string submitterId, SearchOptions searchOptions,
                    string designType, string designId, int startingOffset, int numberToReturn)
        {
            try
            {
                return ((IContentService)MySvcRefContentServiceClient).GetContentForDesignWithSearchOptions(submitterId, 
                    searchOptions, designType, designId, startingOffset, numberToReturn);
            }
            finally
            {
                Close();
            }
        }
        #endregion // ISearchOptionsExtentions

        public GetContentResponse GetEmptyDesigns(string submitterId, string designType, Language language, int startingOffset, int numberToReturn)
        {
            try
            {
                return ((IContentService)MySvcRefContentServiceClient).GetEmptyDesigns(submitterId, designType, language, startingOffset, numberToReturn);
            }
            finally
            {
                Close();
            }
        }


        #endregion // IContentServiceClient passthrough members 

        #endregion // methods

        #region internal members
        /// <summary>
        /// For internal use only - allows injection of service ref for unit tests
        /// </summary>
        internal Velneto.RetailPlatform.ContentService.ServiceRef.IContentServiceClient mMySvcRefContentServiceClientForTDD = null;
        internal Velneto.RetailPlatform.ContentService.ServiceRef.IContentServiceClient mMySvcRefContentServiceClient = null;

        #region properties
        /// <summary>
        /// Returns and initializes the service ref if mMySvcRefContentServiceClientForTDD is not injected.
        /// Returns the mMySvcRefContentServiceClientForTDD if is has been injected.
        /// </summary>
        internal Velneto.RetailPlatform.ContentService.ServiceRef.IContentServiceClient MySvcRefContentServiceClient
        {
            get
            {
                if (mMySvcRefContentServiceClientForTDD == null)
                {
                    if (mMySvcRefContentServiceClient == null)
                        return (mMySvcRefContentServiceClient = new Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceClient());
                    else
                        return mMySvcRefContentServiceClient;
                }

                return mMySvcRefContentServiceClientForTDD;
            }
            set
            {
                mMySvcRefContentServiceClientForTDD = value;
            }
        }
        #endregion // properties
        #endregion // internal members

        #region private members

        #region GetCardContent methods

        private void GetCardContent(ContentInfoObjectConfig contentConfig, IContentInfo contentInfoObject, ContentService.ServiceRef.AssetInfo[] assetInfos)
        {
            List<ContentService.ServiceRef.AssetInfo> tmpList = new List<ContentService.ServiceRef.AssetInfo>();

            foreach (string desc in contentConfig.AssetDescriptions)
            {
                foreach (ContentService.ServiceRef.AssetInfo assetInfo in assetInfos)
                {
                    if (string.IsNullOrEmpty(assetInfo.Description))
                        continue;

                    string carriageReturn = "__";

                    if (desc.Contains(carriageReturn) &&
                        assetInfo.Description.Contains(carriageReturn) &&
                        assetInfo.Description.IndexOf(carriageReturn) != desc.IndexOf(carriageReturn))
                        continue;
                    
                    if (assetInfo.Description.Contains(desc))
                        tmpList.Add(assetInfo);
                }
            }

            if (tmpList.Count > 0)
                ((ICardContent)contentInfoObject).Faces.Add(new CardFace(tmpList));
        }
        #endregion GetCardContent methods

        #region GetTheme methods

        private void GetTheme(Language language, ContentInfoObjectConfig contentConfig, IContentInfo contentInfoObject, ContentService.ServiceRef.AssetInfo[] assetInfos)
        {
            string metaData = null;
            List<ContentService.ServiceRef.AssetInfo> assets = new List<ContentService.ServiceRef.AssetInfo>();

            foreach (ContentService.ServiceRef.AssetInfo assetInfo in assetInfos)
            {
                if (assetInfo == null || string.IsNullOrEmpty(assetInfo.Description))
                    continue;

                if (assetInfo.Description.EndsWith("_BACKGROUND__METADATA"))
                    metaData = assetInfo.URL;
                else if (assetInfo.Description.EndsWith("__BACKGROUND"))
                {
                    string bgSpecifiedDesc = assetInfo.Description.Replace("__BACKGROUND", "");
                    
                    if(contentConfig.AssetDescriptions.Contains(bgSpecifiedDesc))
                        assets.Add(assetInfo);
                }
            }

            foreach (ContentService.ServiceRef.AssetInfo assetInfo in assets)
            {
                Background tmpBg = new Background(ConvertLanguageEnumToAppLangString(language),
                                                Path.GetFileNameWithoutExtension(assetInfo.LocalFilename),
                                                assetInfo.Description,
                                                assetInfo.LocalFilename,
                                                metaData);
                
                ((ITheme)contentInfoObject).Backgrounds.Add(tmpBg);
            }
        }
        #endregion GetTheme methods

        #region GetCalendarTheme methods
        private void GetCalendarTheme(Language language, ContentInfoObjectConfig contentConfig, IContentInfo contentInfoObject, ContentService.ServiceRef.AssetInfo[] assetInfos)
        {
            CalendarTheme theme = (CalendarTheme)contentInfoObject;
            ContentService.ServiceRef.AssetInfo coverBg = null,
                      coverThumb = null,
                      topBg = null,
                      top = null,
                      bottomBg = null,
                      bottom = null,
                      backBg = null,
                      back = null;

            foreach (ContentService.ServiceRef.AssetInfo assetInfo in assetInfos)
            {
                switch (assetInfo.Description)
                {
                    case "CALENDAR_BACKGROUND_METADATA":
                        theme.MetaDataPath = assetInfo.URL;
                        break;

                    case "CALENDAR_TOP_BACKGROUND":   topBg    = assetInfo; break;
                    case "CALENDAR_TOP":              top      = assetInfo; break;

                    case "CALENDAR_GRID_BACKGROUND":  bottomBg = assetInfo; break;
                    case "CALENDAR_GRID":             bottom   = assetInfo; break;

                    case "CALENDAR_COVER_BACKGROUND": coverBg  = assetInfo; break;
                    case "CALENDAR_COVER":            coverThumb  = assetInfo; break;

                    case "CALENDAR_BACK_BACKGROUND":  backBg   = assetInfo; break;
                    case "CALENDAR_BACK":             back     = assetInfo; break;

                    default:  break;
                }
            }

            string appLang = ConvertLanguageEnumToAppLangString(language);

            string bgFileName = null;
            string bgName = null;
            string bgPath = null;

            if (coverThumb != null)
            {
                GetBgInfo(coverBg, theme, 0, out bgFileName, out bgName, out bgPath);

                theme.FrontCover = new CalendarPageTheme(appLang, bgFileName, bgName, coverThumb.URL, bgPath, theme.MetaDataPath);
            }

            if (top != null || bottom != null)
            {
                ICalendarPageTheme topPageTheme = null,
                                   bottomPageTheme = null;
                CalendarMonthTheme monthTheme = new CalendarMonthTheme();

                if (top != null)
                {
                    GetBgInfo(topBg, theme, null, out bgFileName, out bgName, out bgPath);

                    topPageTheme = new CalendarPageTheme(appLang, bgFileName, bgName, top.URL, bgPath, theme.MetaDataPath);
                }

                if (bottom != null)
                {
                    GetBgInfo(bottomBg, theme, null, out bgFileName, out bgName, out bgPath);

                    bottomPageTheme = new CalendarPageTheme(appLang, bgFileName, bgName, bottom.URL, bgPath, theme.MetaDataPath);
                }

                theme.Months.Add(new CalendarMonthTheme(topPageTheme, bottomPageTheme));
            }

            //add to back cover
            if (back != null)
            {
                GetBgInfo(backBg, theme, null, out bgFileName, out bgName, out bgPath);

                theme.BackCover = new CalendarPageTheme(appLang, bgFileName, bgName, back.URL, bgPath, theme.MetaDataPath);
            }
        }

        /// <summary>
        /// Extract background info
        /// </summary>
        /// <param name="bgAssetInfo"></param>
        /// <param name="bgId"></param>
        /// <param name="bgName"></param>
        private void GetBgInfo(ContentService.ServiceRef.AssetInfo bgAssetInfo, CalendarTheme theme, int? bgIndex, out string bgId, out string bgName, out string bgPath)
        {
            bgId = null;
            bgName = null;
            bgPath = null;

            if (bgAssetInfo != null)
            {
                bgId = Path.GetFileNameWithoutExtension(bgAssetInfo.LocalFilename);
                bgName = string.Format("{0}.{1}", theme.Id, bgIndex ?? theme.NextBackgroundIndex);
                bgPath = bgAssetInfo.URL;
            }
        }
        #endregion GetCalendarTheme methods

        #region LoadConfig methods
        /// <summary>
        /// Load ContentServiceClient's ContentObject configurations
        /// </summary>
        private void LoadConfig()
        {
            mContentInfoObjectConfigs.Clear();

            string objectsKey = "ContentServiceClient\\ContentInfoObjects";

            string[] contentInfoObjects = Cfg.GetSubKeyNames(objectsKey);

            foreach (string contentInfoObject in contentInfoObjects)
            {
                string objectKey = objectsKey + @"\" + contentInfoObject;

                ContentInfoObjectConfig cio = new ContentInfoObjectConfig(contentInfoObject);
                
                cio.ContentInfoObject = Cfg.GetString(objectKey, "ContentInfoObject");

                //we expect AssetDescriptions to be the key with a list of strings to match on
                string assetIncludeKey = objectKey + @"\AssetsToInclude";

                string[] values = Cfg.GetValueNames(assetIncludeKey);

                foreach (string val in values)
                {
                    cio.AssetDescriptions.Add(val);
                }

                mContentInfoObjectConfigs.Add(cio);
            }
        }
        #endregion

        /// <summary>
        /// used by internal methods for logging internal events of this class
        /// </summary>
        private Velneto.RetailPlatform.Logging.LoggingHelper Log
        {
            get
            {
                if (mEventLog == null)
                {
                    mEventLog = new Velneto.RetailPlatform.Logging.LoggingHelper("ContentServiceClient");
                }
                return mEventLog;
            }
        }
        private Velneto.RetailPlatform.Logging.LoggingHelper mEventLog = null;

        /// <summary>
        /// Used by GetContentInfo to get the ContentInfo of the requested content.
        /// Returns the stored ContentInfo if one is set, otherwise requests it from
        /// the ContentService. The stored ContentInfo is cleared afterwards.
        /// </summary>
        /// <param name="submitterId"></param>
        /// <param name="language"></param>
        /// <param name="contentId"></param>
        /// <returns></returns>
        private Velneto.RetailPlatform.ContentService.ServiceRef.ContentInfo GetContentInfo_Internal(string submitterId, Language language, string contentId)
        {
            Velneto.RetailPlatform.ContentService.ServiceRef.ContentInfo contentInfo = mContentInfo;

            if(contentInfo == null)
            {
                // allow the unit tests to mock the results of GetContentInfo
                contentInfo = GetContentInfo(submitterId, language, contentId);  

            }
            mContentInfo = null;
            return contentInfo;
        }

        private Velneto.RetailPlatform.ContentService.ServiceRef.ContentInfo mContentInfo = null;

        /// <summary>
        /// Variable to store off a preset AssetsResponse used by GetAssets_Internal.
        /// </summary>
        private GetAssetsResponse mAssetsResponse = null;

        /// <summary>
        /// used by GetContentInfo to get the assets of the requested content.
        /// Returns the stored AssetsResponse if one is set, otherwise requests
        /// the assets from the ContentService. The stored response is cleared afterwards.
        /// </summary>
        /// <param name="submitterId"></param>
        /// <param name="language"></param>
        /// <param name="contentId"></param>
        /// <param name="res"></param>
        /// <returns></returns>
        private GetAssetsResponse GetAssets_Internal(string submitterId, Language language, string contentId, Resolution res)
        {
            GetAssetsResponse response = mAssetsResponse;

            if(response == null)
            {
                response = GetAssets(submitterId, language, contentId, res);
            }
            mAssetsResponse = null;
            return response;
        }
        /// <summary>
        /// BuildException logs an error with 'msg', builds and returns a ContentServicefault exception with msg and errcode.
        /// </summary>
        /// <param name="msg">the exception message</param>
        /// <param name="err">the specific error code</param>
        /// <returns>a FaultException of type ContentServicefault</returns>
        private FaultException<ContentServiceFault> BuildException(string msg, ContentServiceError err)
        {
            Log.LogErr(msg);
            return new FaultException<ContentServiceFault>(new ContentServiceFault() { ErrCode = err, Message = msg });
        }


        private string ConvertLanguageEnumToAppLangString(Language language)
        {
            if (!Cfg.ValueExists("ContentServiceClient\\ContentServiceToApplicationLanguages", language.ToString()))
            {
                return null;
            }

            string appLanguage = Cfg.GetString("ContentServiceClient\\ContentServiceToApplicationLanguages", language.ToString());

            return appLanguage;
        }

        #region properties
        /// <summary>
        /// The recently configured set of default content info configs
        /// </summary>
        private ContentInfoObjectConfigCollection mContentInfoObjectConfigs = new ContentInfoObjectConfigCollection();

        #endregion //properties

        #endregion // private members
    }
}
