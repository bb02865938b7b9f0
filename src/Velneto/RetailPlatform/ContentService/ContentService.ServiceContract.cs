using System;
using System.Collections.Generic;

using System.ServiceModel;
using System.ServiceModel.Description;


using System.Xml.Serialization;
using System.Data.SqlClient;

using System.Runtime.Serialization;

using Velneto.RetailPlatform.Config;




using Velneto.RetailPlatform.Logging;

using Velneto.RetailPlatform.PerformanceLogging;

using System.Data.Objects;
using System.Data.EntityClient;

using Velneto.RetailPlatform.BusinessObjects;


namespace Velneto.RetailPlatform.ContentService
{
    #region interface

    [ServiceContract]
    [ServiceKnownType(typeof(Language))]
    [ServiceKnownType(typeof(GroupingType))]
    [ServiceKnownType(typeof(Resolution))]
    [ServiceKnownType(typeof(ContentServiceError))]
    [ServiceKnownType(typeof(ContentServiceFault))]
    public interface IContentService
    {
        /// <summary>get all classifications for content for content that is not of the "excluding" collections (not supported languages or design info - regardless appending, the tagging data will not be translated)
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ContentServiceFault))]
        GetGroupsResponse GetGroups(string submitterId, Language language, Filter[] filters, GroupingType[] groupsToGet);

        /// <summary>get all classifications for content for content that is not of the "excluding" collections (not supported languages or design info - and the tagging data will be translated.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ContentServiceFault))]
        GetGroupsResponse GetGroups2(string submitterId, Language language, Filter[] filters,
                                     GroupingType[] groupsToGet, bool metricTranslations);

        /// <summary>Gets content based on a filtering criterea.  Note a submitterId filter must be provided since access rights are automatically applied.  'ContentInfo' content only.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ContentServiceFault))]
        GetContentResponse GetContent(string submitterId, Language language, Filter[] filters, int startingOffset, int numberToReturn);

        /// <summary>Gets content based on a filtering criterea.  Note a submitterId filter must be provided since access rights are automatically applied.  Also allows changing of the sort order.  'ContentInfo' content only.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ContentServiceFault))]
        GetContentResponse GetContentEx(string submitterId, Language language, Filter[] filters, int startingOffset, int numberToReturn, SortType sortType);

        /// <summary>Gets content based on a filtering criterea.  Note a submitterId filter must be provided since access rights are automatically applied.  Also allows changing of the sort order.  Has an exclusion factor to allow unwanted info to be not returned.  'ContentInfo' content only.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ContentServiceFault))]
        GetContentResponse GetContentEx2(string submitterId, Language language, Filter[] filters, int startingOffset,
                                        int numberToReturn, SortType sortType, Omit omissions);

        /// <summary>Gets content based on search options.  Note that the SearchOptions uses a submitterId filter so it must be provided since access rights are automatically applied.  This method ignores the sortingOrder and returnedRefinementOptions as it relies on the SearchOptions for this information.
        /// </summary>
        /// <param name="submitterId"></param>
        /// <param name="searchOptions"></param>
        /// <param name="startingOffset"></param>
        /// <param name="numberToReturn"></param>
        /// <returns></returns>
        [FaultContract(typeof(ContentServiceFault))]
        [OperationContract]
        GetContentResponse GetContentForSearchOptions(string submitterId, SearchOptions searchOptions, int startingOffset, int numberToReturn);

		/// <summary>Gets content based on search options.  Note that the SearchOptions uses a submitterId filter so it must be provided since access rights are automatically applied.  This method ignores the sortingOrder and returnedRefinementOptions as it relies on the SearchOptions for this information. It also overrides the containsDesignId if not blank so that only the designId provided will be used in the search
        /// </summary>
        /// <param name="submitterId"></param>
        /// <param name="searchOptions"></param>
        /// <param name="startingOffset"></param>
        /// <param name="numberToReturn"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(ContentServiceFault))]
		GetContentResponse GetContentForDesignWithSearchOptions(string submitterId, SearchOptions searchOptions, String designType, String designId, int startingOffset, int numberToReturn);

        /// <summary>get all content based on content id including all metadata and translatable stuff 
        /// </summary>
        /// <remarks>note that tagging info is not automatically translated
        /// </remarks>
        [FaultContract(typeof(ContentServiceFault))]
        [OperationContract]
        ContentInfo GetContentInfo(string submitterId, Language language, string contentId);

        /// <summary>get the local (accessible via intranet) path to the given asset (note that this is not generally a good idea - it's best to access content via http, but to support searching for content cache when we are unable to delete cache without synching with the app owners (i.e. can't delete manually) - so the appowner will first call this api to make sure the cached content is updated)
        /// </summary>
        /// <remarks>
        /// this HAS to exist in the same database as the contentservice app, because that is where the updated dates for the cached assets are kept
        /// </remarks>
        [OperationContract]
        [FaultContract(typeof(ContentServiceFault))]
        string GetContentLocalPath(string submitterId, Language language, string contentId);

        /// <summary>get the ContentInfo Object for the given content, but filtered to contain simply the classification data</summary>
        [OperationContract]
        [FaultContract(typeof(ContentServiceFault))]
        ContentInfo GetContentClassifications(string submitterId, Language language, string contentId);

        /// <summary>used to get a list of assets for the given piece of content based on the submitterId (so that brand/locale access info can be verified), the preferred language among other things
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ContentServiceFault))]
        GetAssetsResponse GetAssets(string submitterId, Language language, string contentId, Resolution res);

        /// <summary>used to get a list of asset refinement starters (not including specifiers)
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ContentServiceFault))]
        GetContentSearchStartersResponse GetContentSearchStarters(string submitterId, Language language);

        /// <summary>used to get a list of asset refinement starters (not including specifiers), but minimized to only compatible information for the given country and list of product ids
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ContentServiceFault))]
        GetContentSearchStartersResponse GetContentSearchStarters2(string submitterId, Language language, string country, string[] productIdentifiers);

		/// <summary>used to get a list of asset refinement starters (not including specifiers), but minimized to only compatible information for the given country and categorized and then serialized and send back as a zip file
		/// </summary>
        [OperationContract]
        [FaultContract(typeof(ContentServiceFault))]
        GetCategorizedSearchStartersPkgResponse GetCategorizedSearchStartersPkg(string submitterId, string country, string ifModifiedSince);

        /// <summary>used to get a list of asset refinement starters (not including specifiers), but minimized to only compatible information for the given country and categorized and then serialized and send back as a zip file
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ContentServiceFault))]
        GetCategorizedSearchStartersPkgResponse GetCategorizedSearchStartersPkg2(string deviceId, string storeId, string retailerId, string appId, string country, string ifModifiedSince);

        /// <summary>Used to put a categorized content search starters package to the content service. This is just a blob. No industry standard format (yet)
        /// </summary>
        /// <param name="package"></param>
        /// <param name="submitterId"></param>
        /// <param name="country"></param>
        [OperationContract]
        [FaultContract(typeof(ContentServiceFault))]
        PutCategorizedSearchStartersPkgResponse PutCategorizedSearchStartersPkg(CategorizedContentSearchStartersPkg package, string submitterId, string country);

        /// <summary>used to add/update the specified design (designId) containment list of content
        /// </summary>
		/// <param name="designId">the design that will contain the content</param>
		/// <param name="contentIdentifiers">a list of asset identifiers that the design will contain</param>
        [OperationContract]
        [FaultContract(typeof(ContentServiceFault))]
        void AssignContentToDesign(string designId, List<string> contentIdentifiers);

        /// <summary>CreateSearchOptions is used to create an object that contains information about how the given submitter wants to return a refined search of content.
        /// </summary>
        /// <param name="submitterId"></param>
        /// <param name="language"></param>
        /// <param name="metricTranslations"></param>
        /// <param name="searchStarter"></param>
        /// <param name="returnedRefinementGroups">delimited by ;</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(ContentServiceFault))]
        SearchOptions CreateSearchOptions(string submitterId, Language language, bool metricTranslations, string searchStarter, string returnedRefinementGroups);

        /// <summary>used to update a searchOptions object (all information, irrespective of change or not will simply be updated).  Note that upon completion of the call (success or not), the searchOptionsId should always be destroyed.
        /// </summary>
        /// <param name="submitterId"></param>
        /// <param name="searchOptions"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(ContentServiceFault))]
        SearchOptions UpdateSearchOptions(string submitterId, SearchOptions searchOptions);

        /// <summary>used to update the popularity of the given piece of content w/in the web app - reset to 0 to clear
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ContentServiceFault))]
        ContentInfo UpdateContentInfoPopularity(string submitterId, Language language, string contentId, int updatedPopularity);

        /// <summary>used to update the translation of the given piece of content, for the given language
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ContentServiceFault))]
        ContentInfo UpdateContentInfoTranslation(string submitterId, Language language, string contentId, Language translationLanguage, string updatedTranslation);

        /// <summary>used to add a new classification for the given content (by submitter id), but this classification has no "linked" classification - i.e. associated classification - it is just itself - see also AddContentInfoLinkedClassification
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ContentServiceFault))]
        ContentInfo AddContentInfoClassification(string submitterId, Language language, string contentId, Classification newClassification);

        /// <summary>Used to add a classification and all of its associated classifications (as a package deal - so make sure you know what you are doing.  This call uses atomic transaction support in case of failure.
        /// </summary>
        /// <param name="submitterId"></param>
        /// <param name="language"></param>
        /// <param name="contentId"></param>
        /// <param name="newClassification"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(ContentServiceFault))]
        ContentInfo AddContentInfoLinkedClassification(string submitterId, Language language, string contentId, Classification[] newClassification);

        /// <summary>used to remove a classification for the given piece of content (by submitter id) and does not alter any "linked" classifications
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ContentServiceFault))]
        ContentInfo RemoveContentInfoClassification(string submitterId, Language language, string contentId, Classification removeClassification);

        /// <summary>used to remove a classification and all of its "linked" classifications for the given piece of content (by submitter id) 
        ///</summary>
        [OperationContract]
        [FaultContract(typeof(ContentServiceFault))]
        ContentInfo RemoveContentInfoLinkedClassification(string submitterId, Language language, string contentId, Classification[] removeClassification);

        /// <summary>used update the update date for the given piece of content "marking" that the content has been changed or iteratead upon
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ContentServiceFault))]
        ContentInfo RefreshContentInfoUpdatedDate(string submitterId, Language language, string contentId);


        /// <summary>used to get a list of designs available to the submitter including design tracking information (like empty space)
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ContentServiceFault))]
		GetContentResponse GetEmptyDesigns(string submitterId, string designType, Language language, int startingOffset, int numberToReturn);

        /// <summary>used to get a list of categorized asset refinement starters, minimized to only compatible information for the given country and list of product ids
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ContentServiceFault))]
        GetContentCategorySearchStartersResponse GetContentCategorySearchStarters(string submitterId, Language language, string country, string[] productIdentifiers);

    }

    #endregion

    #region data contracts

    [DataContract]
    public enum Language
    {
        [EnumMember]
        unknown = 0,
        [EnumMember]
        ar_AR = 1,
        [EnumMember]
        cs_CZ = 2,
        [EnumMember]
        da_DK = 3,
        [EnumMember]
        de_DE = 4,
        [EnumMember]
        el_GR = 5,
        [EnumMember]
        en_GB = 6,
        [EnumMember]
        en_US = 7,
        [EnumMember]
        es_ES = 8,
        [EnumMember]
        fi_FI = 9,
        [EnumMember]
        fr_FR = 10,
        [EnumMember]
        it_IT = 11,
        [EnumMember]
        hu_HU = 12,
        [EnumMember]
        ko_KR = 13,
        [EnumMember]
        ms_MY = 14,
        [EnumMember]
        nb_NO = 15,
        [EnumMember]
        nl_NL = 16,
        [EnumMember]
        pl_PL = 17,
        [EnumMember]
        pt_BR = 18,
        [EnumMember]
        pt_PT = 19,
        [EnumMember]
        ru_RU = 20,
        [EnumMember]
        sv_SE = 21,
        [EnumMember]
        th_TH = 22,
        [EnumMember]
        tr_TR = 23,
        [EnumMember]
        zh_CHS = 24,
        [EnumMember]
        zh_CHT = 25,
        [EnumMember]
        en_CA  = 26,
        [EnumMember]
        fr_CA  = 27,
        [EnumMember]
        ALL = 999,
        }

    /// <remarks>
    /// flags based mechanism to allow for comninations of ommissions
    /// </remarks>
    [DataContract]
    [Flags]
    public enum Omit
    {
        [EnumMember]
        NOTHING = 0,
        [EnumMember]
        VENDOR = 1,
        [EnumMember]
        DESIGNER = 2,
        [EnumMember]
        PRODUCTS = 4,
        [EnumMember]
        DESIGNS = 8,
        [EnumMember]
        CONTENT_COLLECTIONS = 16,
        [EnumMember]
        SUPPORTED_LANGUAGES = 32,
    }

    [DataContract]
    public enum Resolution
    {
        [EnumMember]
        PRINT = 0,
        [EnumMember]
        SCREEN = 1,
        [EnumMember]
        THUMBNAIL = 2,
    }

    [DataContract]
    public enum SortType
    {
        /// <remarks>for use by web clients - it either means sortDate then DESC or sortDate then (for emptyspace) the priority - where priority is reflects a language and country factor</remarks>
        [EnumMember]
        DEFAULT = -1,
        [EnumMember]
        CONTENT_DATE_DESC = 0,
        [EnumMember]
        CONTENT_DATE_ASC = 1,
        [EnumMember]
        SUBMITTER_SPECIFIC_DESC = 2,
        [EnumMember]
        SUBMITTER_SPECIFIC_ASC = 3,
        [EnumMember]
        NO_SORT = 4
    }

    internal enum SortTypeWhenGrouping
    {
        ROLLOFF = 0,
        VALUE = 1,
        LOCVALUE = 2,
    }

    #endregion

}
