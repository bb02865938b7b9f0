namespace Velneto.RetailPlatform.LocalContentManager.SOAContentRef {



[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(ConfigurationName="SOAContentRef.IRESTContentService")]
public interface IRESTContentService {
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/DeleteContentCategorySubmitter", ReplyAction="http://tempuri.org/IRESTContentService/DeleteContentCategorySubmitterResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/DeleteContentCategorySubmitterContentServiceRespo" +
        "nseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.LocalContentManager.SOAContentRef.ContentCategorySubmitterResult DeleteContentCategorySubmitter(Velneto.RetailPlatform.LocalContentManager.SOAContentRef.ContentCategorySubmitterRecord record);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetContentCategoriesSearchStartersXRef", ReplyAction="http://tempuri.org/IRESTContentService/GetContentCategoriesSearchStartersXRefResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetContentCategoriesSearchStartersXRefConten" +
        "tServiceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.LocalContentManager.SOAContentRef.CategorySSXRefResults GetContentCategoriesSearchStartersXRef(string contentCategoryName, string lang, string country, int jtStartIndex, int jtPageSize, string jtSorting);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/CreateContentCategorySearchStartersXRef", ReplyAction="http://tempuri.org/IRESTContentService/CreateContentCategorySearchStartersXRefResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/CreateContentCategorySearchStartersXRefC" +
        "ontentServiceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.LocalContentManager.SOAContentRef.CategorySSXRefResult CreateContentCategorySearchStartersXRef(Velneto.RetailPlatform.LocalContentManager.SOAContentRef.CategorySSXRefRecord record);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/UpdateContentCategorySearchStartersXRef", ReplyAction="http://tempuri.org/IRESTContentService/UpdateContentCategorySearchStartersXRefResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/UpdateContentCategorySearchStartersXRefC" +
        "ontentServiceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.LocalContentManager.SOAContentRef.CategorySSXRefResult UpdateContentCategorySearchStartersXRef(Velneto.RetailPlatform.LocalContentManager.SOAContentRef.CategorySSXRefRecord record);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/DeleteContentCategorySearchStarterXRef", ReplyAction="http://tempuri.org/IRESTContentService/DeleteContentCategorySearchStarterXRefResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/DeleteContentCategorySearchStarterXRefC" +
        "ontentServiceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.LocalContentManager.SOAContentRef.CategorySSXRefResult DeleteContentCategorySearchStarterXRef(Velneto.RetailPlatform.LocalContentManager.SOAContentRef.CategorySSXRefRecord record);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetSubmitterList", ReplyAction="http://tempuri.org/IRESTContentService/GetSubmitterListResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetSubmitterListContentServiceResponse" +
        "Fault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.LocalContentManager.SOAContentRef.OptionResults GetSubmitterList();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetCategoryList", ReplyAction="http://tempuri.org/IRESTContentService/GetCategoryListResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetCategoryListContentServiceRespo" +
        "nseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.LocalContentManager.SOAContentRef.OptionResults GetCategoryList();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetSearchStarterList", ReplyAction="http://tempuri.org/IRESTContentService/GetSearchStarterListResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetSearchStarterListContentService" +
        "ResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.LocalContentManager.SOAContentRef.OptionResults GetSearchStarterList();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetEmptyDesigns", ReplyAction="http://tempuri.org/IRESTContentService/GetEmptyDesignsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetEmptyDesignsContentServiceRespon" +
        "seFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse GetEmptyDesigns(string designType, string language, int startingOffset, int maxNumberToGet);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/MapSubmitterToContentCollection", ReplyAction="http://tempuri.org/IRESTContentService/MapSubmitterToContentCollectionResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/MapSubmitterToContentCollectionCont" +
        "entServiceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse MapSubmitterToContentCollection(string submitterId, string password, string contentCollectionId);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/UnMapSubmitterFromContentCollection", ReplyAction="http://tempuri.org/IRESTContentService/UnMapSubmitterFromContentCollectionResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/UnMapSubmitterFromContentCollec" +
        "tionContentServiceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse UnMapSubmitterFromContentCollection(string submitterId, string password, bool delOrphanedContentCollection);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetContentSearchStarters", ReplyAction="http://tempuri.org/IRESTContentService/GetContentSearchStartersResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetContentSearchStartersContentS" +
        "erviceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse GetContentSearchStarters(string submitterId, string language);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetContentSearchStarters2", ReplyAction="http://tempuri.org/IRESTContentService/GetContentSearchStarters2Response")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetContentSearchStarters2Conten" +
        "tServiceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse GetContentSearchStarters2(string submitterId, string language, string countryCode, string productDescIds);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetContentSearchStartersByCategory", ReplyAction="http://tempuri.org/IRESTContentService/GetContentSearchStartersByCategoryResponse" +
        "")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetContentSearchStartersByCategoryC" +
        "ontentServiceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse GetContentSearchStartersByCategory(string language, string countryCode, string productDescIds);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetRawContentSearchStarters", ReplyAction="http://tempuri.org/IRESTContentService/GetRawContentSearchStartersResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetRawContentSearchStartersCo" +
        "ntentServiceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse GetRawContentSearchStarters();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetCurrentlyDefinedSubmitterIds", ReplyAction="http://tempuri.org/IRESTContentService/GetCurrentlyDefinedSubmitterIdsRespo" +
        "nse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetCurrentlyDefinedSubmitterIds" +
        "ContentServiceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse GetCurrentlyDefinedSubmitterIds();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetLanguages", ReplyAction="http://tempuri.org/IRESTContentService/GetLanguagesResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetLanguagesContentServiceRe" +
        "sponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse GetLanguages();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/CreateContentSearchStarter", ReplyAction="http://tempuri.org/IRESTContentService/CreateContentSearchStarterResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/CreateContentSearchStarterCo" +
        "ntentServiceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse CreateContentSearchStarter(string password, string name, string filters, string glyphUrl, string language, string ShortDescUrl, string LongDescUrl, string countries, string rollOnDayOfYear, string rollOffDayOfYear);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/SetContentSearchStarterActivationState", ReplyAction="http://tempuri.org/IRESTContentService/SetContentSearchStarterActivatio" +
        "nStateResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/SetContentSearchStarterActiv" +
        "ationStateContentServiceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse SetContentSearchStarterActivationState(string password, string contentsearchstarterId, bool activate);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/DeleteContentSearchStarter", ReplyAction="http://tempuri.org/IRESTContentService/DeleteContentSearchStarterResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/DeleteContentSearchStarterCo" +
        "ntentServiceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse DeleteContentSearchStarter(string password, string contentsearchstarterId);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/UpdateContentSearchStarter", ReplyAction="http://tempuri.org/IRESTContentService/UpdateContentSearchStarterResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/UpdateContentSearchStarterCon" +
        "tentServiceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse UpdateContentSearchStarter(string password, Velneto.RetailPlatform.ContentService.ServiceRef.ContentSearchStarter starter);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GenerateContentSearchStartersSQLScript", ReplyAction="http://tempuri.org/IRESTContentService/GenerateContentSearchStartersSQLScr" +
        "iptResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GenerateContentSearchStartersSQ" +
        "LScriptContentServiceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse GenerateContentSearchStartersSQLScript(string password, string email, string submittersScript);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/CreateSearchOptions", ReplyAction="http://tempuri.org/IRESTContentService/CreateSearchOptionsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/CreateSearchOptionsContentSer" +
        "viceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse CreateSearchOptions(string language, string searchStarter, string refinementGroupsToReturn);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/UpdateSearchOptions", ReplyAction="http://tempuri.org/IRESTContentService/UpdateSearchOptionsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/UpdateSearchOptionsContentSer" +
        "viceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse UpdateSearchOptions(Velneto.RetailPlatform.ContentService.ServiceRef.SearchOptions searchOptions);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetContentForSearchOptions", ReplyAction="http://tempuri.org/IRESTContentService/GetContentForSearchOptionsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetContentForSearchOptionsC" +
        "ontentServiceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse GetContentForSearchOptions(Velneto.RetailPlatform.ContentService.ServiceRef.SearchOptions searchOptions, int startingOffset, int maxNumberToGet);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetCategorizedContentSearchStartersPkg", ReplyAction="http://tempuri.org/IRESTContentService/GetCategorizedContentSearchSta" +
        "rtersPkgResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetCategorizedContentS" +
        "earchStartersPkgContentServiceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse GetCategorizedContentSearchStartersPkg(string submitterId, string countryCode, string ifModifiedSince);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetCategorizedContentSearchStartersPkg2", ReplyAction="http://tempuri.org/IRESTContentService/GetCategorizedContentSearchSta" +
        "rtersPkg2Response")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetCategorizedContentS" +
        "earchStartersPkg2ContentServiceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse GetCategorizedContentSearchStartersPkg2(string deviceId, string storeId, string retailerId, string applicationId, string countryCode, string lastUpdateToken);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetCategories", ReplyAction="http://tempuri.org/IRESTContentService/GetCategoriesResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetCategoriesContentServi" +
        "ceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.LocalContentManager.SOAContentRef.ContentCategoryResults GetCategories(string lang, int jtStartIndex, int jtPageSize, string jtSorting);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/CreateContentCategory", ReplyAction="http://tempuri.org/IRESTContentService/CreateContentCategoryResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/CreateContentCategoryContentServ" +
        "iceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.LocalContentManager.SOAContentRef.ContentCategoryResult CreateContentCategory(Velneto.RetailPlatform.LocalContentManager.SOAContentRef.ContentCategoryRecord record);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/UpdateContentCategory", ReplyAction="http://tempuri.org/IRESTContentService/UpdateContentCategoryResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/UpdateContentCategoryContentSer" +
        "viceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.LocalContentManager.SOAContentRef.ContentCategoryResult UpdateContentCategory(Velneto.RetailPlatform.LocalContentManager.SOAContentRef.ContentCategoryRecord record);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/DeleteContentCategory", ReplyAction="http://tempuri.org/IRESTContentService/DeleteContentCategoryResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/DeleteContentCategoryContentSer" +
        "viceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.LocalContentManager.SOAContentRef.ContentCategoryResult DeleteContentCategory(Velneto.RetailPlatform.LocalContentManager.SOAContentRef.ContentCategoryRecord record);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetCategoriesForSubmitter", ReplyAction="http://tempuri.org/IRESTContentService/GetCategoriesForSubmitterResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetCategoriesForSubmitterCon" +
        "tentServiceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.LocalContentManager.SOAContentRef.ContentCategorySubmitterResults GetCategoriesForSubmitter(string submitterId, string lang, int jtStartIndex, int jtPageSize, string jtSorting);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/CreateContentCategorySubmitter", ReplyAction="http://tempuri.org/IRESTContentService/CreateContentCategorySubmitterResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/CreateContentCategorySubmi" +
        "tterContentServiceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.LocalContentManager.SOAContentRef.ContentCategorySubmitterResult CreateContentCategorySubmitter(Velneto.RetailPlatform.LocalContentManager.SOAContentRef.ContentCategorySubmitterRecord record);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/UpdateContentCategorySubmitter", ReplyAction="http://tempuri.org/IRESTContentService/UpdateContentCategorySubmitterResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/UpdateContentCategorySubmi" +
        "tterContentServiceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.LocalContentManager.SOAContentRef.ContentCategorySubmitterResult UpdateContentCategorySubmitter(Velneto.RetailPlatform.LocalContentManager.SOAContentRef.ContentCategorySubmitterRecord record);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetContent", ReplyAction="http://tempuri.org/IRESTContentService/GetContentResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetContentContentServiceRespon" +
        "seFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse GetContent(string submitterId, string language, string filters, int startingOffset, int maxNumberToGet);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetContentInfo", ReplyAction="http://tempuri.org/IRESTContentService/GetContentInfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetContentInfoContentService" +
        "ResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse GetContentInfo(string contentId, string language);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetContentClassifications", ReplyAction="http://tempuri.org/IRESTContentService/GetContentClassificationsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetContentClassificationsCont" +
        "entServiceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse GetContentClassifications(string contentId, string language);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetContentAndGroups", ReplyAction="http://tempuri.org/IRESTContentService/GetContentAndGroupsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetContentAndGroupsContent" +
        "ServiceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse GetContentAndGroups(string submitterId, string language, string filters, string groupsToGet, int startingOffset, int maxNumberToGet);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetGroups", ReplyAction="http://tempuri.org/IRESTContentService/GetGroupsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetGroupsContentServiceRes" +
        "ponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse GetGroups(string submitterId, string language, string filters, string groupsToGet);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetCalendar", ReplyAction="http://tempuri.org/IRESTContentService/GetCalendarResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetCalendarContentServi" +
        "ceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse GetCalendar(string calendarId, string language);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetCalendars", ReplyAction="http://tempuri.org/IRESTContentService/GetCalendarsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetCalendarsContentServ" +
        "iceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse GetCalendars(string productDescId, string submitterId, string language, string filters, int startingOffset, int maxNumberToGet);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetCard", ReplyAction="http://tempuri.org/IRESTContentService/GetCardResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetCardContentServiceR" +
        "esponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse GetCard(string cardId, string language);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetCards", ReplyAction="http://tempuri.org/IRESTContentService/GetCardsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetCardsContentServic" +
        "eResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse GetCards(string productDescId, string submitterId, string language, string filters, int startingOffset, int maxNumberToGet);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetTheme", ReplyAction="http://tempuri.org/IRESTContentService/GetThemeResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetThemeContentServ" +
        "iceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse GetTheme(string themeId, string language);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetThemes", ReplyAction="http://tempuri.org/IRESTContentService/GetThemesResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetThemesContentSer" +
        "viceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse GetThemes(string productDescId, string submitterId, string language, string filters, int startingOffset, int maxNumberToGet);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetDesigns", ReplyAction="http://tempuri.org/IRESTContentService/GetDesignsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetDesignsContentServic" +
        "eResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse GetDesigns(string designType, string productDescIds, string submitterId, string language, string filters, int startingOffset, int maxNumberToGet);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetGeneralContentDesigns", ReplyAction="http://tempuri.org/IRESTContentService/GetGeneralContentDesignsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetGeneralContentDesign" +
        "sContentServiceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse GetGeneralContentDesigns(string productDescIds, string submitterId, string language, string filters, int startingOffset, int maxNumberToGet);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetContentForDesigns", ReplyAction="http://tempuri.org/IRESTContentService/GetContentForDesignsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetContentForDesignsCon" +
        "tentServiceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse GetContentForDesigns(string designType, string designIds, string productDescIds, string submitterId, string language, string filters, int startingOffset, int maxNumberToGet);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetSpecificContentDesigns", ReplyAction="http://tempuri.org/IRESTContentService/GetSpecificContentDesignsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetSpecificContentDesig" +
        "nsContentServiceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse GetSpecificContentDesigns(string generalContentDsnIds, string productDescIds, string submitterId, string language, string filters, int startingOffset, int maxNumberToGet);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetContentForDesignWithSearchOptions", ReplyAction="http://tempuri.org/IRESTContentService/GetContentForDesignWithSearchOptionsRespo" +
        "nse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetContentForDesignWith" +
        "SearchOptionsContentServiceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse GetContentForDesignWithSearchOptions(Velneto.RetailPlatform.ContentService.ServiceRef.SearchOptions searchOptions, string designType, string designId, int startingOffset, int maxNumberToGet);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetFilterValues", ReplyAction="http://tempuri.org/IRESTContentService/GetFilterValuesResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetFilterValuesContentS" +
        "erviceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse GetFilterValues(string language, string filterids);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetContentSummaries", ReplyAction="http://tempuri.org/IRESTContentService/GetContentSummariesResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetContentSummariesC" +
        "ontentServiceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse GetContentSummaries(string language, string filters, int startingOffset, int maxNumberToGet, string omit);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/CreateDesign", ReplyAction="http://tempuri.org/IRESTContentService/CreateDesignResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/CreateDesignContentS" +
        "erviceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse CreateDesign(Velneto.RetailPlatform.ContentService.ServiceRef.NewDesign request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/AssignContentToDesign", ReplyAction="http://tempuri.org/IRESTContentService/AssignContentToDesignResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/AssignContentToDesignCo" +
        "ntentServiceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse AssignContentToDesign(string designId, string password, Velneto.RetailPlatform.ContentService.ServiceRef.Ids contentIds);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/ProposeDesigns", ReplyAction="http://tempuri.org/IRESTContentService/ProposeDesignsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/ProposeDesignsContentSer" +
        "viceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse ProposeDesigns(string designType, string language, string filters);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/CreateDesign2", ReplyAction="http://tempuri.org/IRESTContentService/CreateDesign2Response")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/CreateDesign2ContentSe" +
        "rviceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse CreateDesign2(string password, string designType, Velneto.RetailPlatform.ContentService.ServiceRef.Ids contentIds);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/GetContentCollections", ReplyAction="http://tempuri.org/IRESTContentService/GetContentCollectionsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/GetContentCollections" +
        "ContentServiceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse GetContentCollections(string language);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/CreateContentCollection", ReplyAction="http://tempuri.org/IRESTContentService/CreateContentCollectionResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/CreateContentCollectionCo" +
        "ntentServiceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse CreateContentCollection(string contentCollectionId, string password);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRESTContentService/AssignContentToContentCollection", ReplyAction="http://tempuri.org/IRESTContentService/AssignContentToContentCollectionRespons" +
        "e")]
    [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse), Action="http://tempuri.org/IRESTContentService/AssignContentToContentCollec" +
        "tionContentServiceResponseFault", Name="ContentServiceResponse", Namespace="RESTContentService")]
    Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse AssignContentToContentCollection(string contentCollectionId, string password, Velneto.RetailPlatform.ContentService.ServiceRef.Ids contentIds);
}
}
