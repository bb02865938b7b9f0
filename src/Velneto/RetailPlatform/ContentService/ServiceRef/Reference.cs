namespace Velneto.RetailPlatform.ContentService.ServiceRef {
    using System.Runtime.Serialization;
    using System;
    using Velneto.RetailPlatform.CommonDefs;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Omit", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
    [System.Flags()]
    public enum Omit : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NOTHING = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VENDOR = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DESIGNER = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PRODUCTS = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DESIGNS = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_COLLECTIONS = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SUPPORTED_LANGUAGES = 32,
    }
    
    /// <summary>
    /// Language of the Type. This is utf-8 lowercase-uppasercase Language which this field has been translated into.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="Language", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum Language : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        unknown = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ar_AR = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        cs_CZ = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        da_DK = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        de_DE = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        el_GR = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        en_GB = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        en_US = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        es_ES = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        fi_FI = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        fr_FR = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        it_IT = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        hu_HU = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ko_KR = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ms_MY = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        nb_NO = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        nl_NL = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        pl_PL = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        pt_BR = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        pt_PT = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ru_RU = 20,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        sv_SE = 21,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        th_TH = 22,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        tr_TR = 23,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        zh_CHS = 24,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        zh_CHT = 25,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        en_CA = 26,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        fr_CA = 27,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ALL = 999,
    }
    
    /// <summary>
    /// The content of the image to be returned.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Resolution", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
    public enum Resolution : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PRINT = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SCREEN = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        THUMBNAIL = 2,
        
        // the later content service's spellings (222 photo book/calendar background helpers): the full asset, the
        // screen-size asset, the thumbnail, the small asset a missing screen-size one falls back to
        Original = PRINT,
        LowXGA = SCREEN,
        Thumbnail = THUMBNAIL,
        NGlu = THUMBNAIL,
    }
    
    /// <summary>
    /// Sort Types
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SortType", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
    public enum SortType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DEFAULT = -1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_DATE_DESC = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_DATE_ASC = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SUBMITTER_SPECIFIC_DESC = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SUBMITTER_SPECIFIC_ASC = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NO_SORT = 4,
    }
    
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceRef.IContentService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IContentService {
        [System.ServiceModel.FaultContractAttribute(typeof(ContentServiceFault), Action="http://tempuri.org/IContentService/RemoveContentInfoLinkedClassificationContentService" +
            "FaultFault", Name="ContentServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContentService/RemoveContentInfoLinkedClassification", ReplyAction="http://tempuri.org/IContentService/RemoveContentInfoLinkedClassificationResponse")]
        ContentInfo RemoveContentInfoLinkedClassification(string submitterId, Language language, string contentId, Classification[] removeClassification);
        
        [System.ServiceModel.FaultContractAttribute(typeof(ContentServiceFault), Action="http://tempuri.org/IContentService/RefreshContentInfoUpdatedDateContentServiceFaul" +
            "tFault", Name="ContentServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContentService/RefreshContentInfoUpdatedDate", ReplyAction="http://tempuri.org/IContentService/RefreshContentInfoUpdatedDateResponse")]
        ContentInfo RefreshContentInfoUpdatedDate(string submitterId, Language language, string contentId);
        
        [System.ServiceModel.FaultContractAttribute(typeof(ContentServiceFault), Action="http://tempuri.org/IContentService/GetEmptyDesignsContentServiceFaultFault", Name="ContentServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContentService/GetEmptyDesigns", ReplyAction="http://tempuri.org/IContentService/GetEmptyDesignsResponse")]
        GetContentResponse GetEmptyDesigns(string submitterId, string designType, Language language, int startingOffset, int numberToReturn);
        
        [System.ServiceModel.FaultContractAttribute(typeof(ContentServiceFault), Action="http://tempuri.org/IContentService/GetGroupsContentServiceFaultFault", Name="ContentServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContentService/GetGroups", ReplyAction="http://tempuri.org/IContentService/GetGroupsResponse")]
        GetGroupsResponse GetGroups(string submitterId, Language language, Filter[] filters, GroupingType[] groupsToGet);
        
        [System.ServiceModel.FaultContractAttribute(typeof(ContentServiceFault), Action="http://tempuri.org/IContentService/GetGroups2ContentServiceFaultFault", Name="ContentServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContentService/GetGroups2", ReplyAction="http://tempuri.org/IContentService/GetGroups2Response")]
        GetGroupsResponse GetGroups2(string submitterId, Language language, Filter[] filters, GroupingType[] groupsToGet, bool metricTranslations);
        
        [System.ServiceModel.FaultContractAttribute(typeof(ContentServiceFault), Action="http://tempuri.org/IContentService/GetContentContentServiceFaultFault", Name="ContentServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContentService/GetContent", ReplyAction="http://tempuri.org/IContentService/GetContentResponse")]
        GetContentResponse GetContent(string submitterId, Language language, Filter[] filters, int startingOffset, int numberToReturn);
        
        [System.ServiceModel.FaultContractAttribute(typeof(ContentServiceFault), Action="http://tempuri.org/IContentService/GetContentExContentServiceFaultFault", Name="ContentServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContentService/GetContentEx", ReplyAction="http://tempuri.org/IContentService/GetContentExResponse")]
        GetContentResponse GetContentEx(string submitterId, Language language, Filter[] filters, int startingOffset, int numberToReturn, SortType sortType);
        
        [System.ServiceModel.FaultContractAttribute(typeof(ContentServiceFault), Action="http://tempuri.org/IContentService/GetContentEx2ContentServiceFaultFault", Name="ContentServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContentService/GetContentEx2", ReplyAction="http://tempuri.org/IContentService/GetContentEx2Response")]
        GetContentResponse GetContentEx2(string submitterId, Language language, Filter[] filters, int startingOffset, int numberToReturn, SortType sortType, Omit omissions);
        
        [System.ServiceModel.FaultContractAttribute(typeof(ContentServiceFault), Action="http://tempuri.org/IContentService/GetContentForSearchOptionsContentServiceFau" +
            "ltFault", Name="ContentServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContentService/GetContentForSearchOptions", ReplyAction="http://tempuri.org/IContentService/GetContentForSearchOptionsResponse")]
        GetContentResponse GetContentForSearchOptions(string submitterId, SearchOptions searchOptions, int startingOffset, int numberToReturn);
        
        [System.ServiceModel.FaultContractAttribute(typeof(ContentServiceFault), Action="http://tempuri.org/IContentService/GetContentForDesignWithSearchOptionsCon" +
            "tentServiceFaultFault", Name="ContentServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContentService/GetContentForDesignWithSearchOptions", ReplyAction="http://tempuri.org/IContentService/GetContentForDesignWithSearchOptionsResponse")]
        GetContentResponse GetContentForDesignWithSearchOptions(string submitterId, SearchOptions searchOptions, string designType, string designId, int startingOffset, int numberToReturn);
        
        [System.ServiceModel.FaultContractAttribute(typeof(ContentServiceFault), Action="http://tempuri.org/IContentService/GetContentInfoContentServiceFaultFault", Name="ContentServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContentService/GetContentInfo", ReplyAction="http://tempuri.org/IContentService/GetContentInfoResponse")]
        ContentInfo GetContentInfo(string submitterId, Language language, string contentId);
        
        [System.ServiceModel.FaultContractAttribute(typeof(ContentServiceFault), Action="http://tempuri.org/IContentService/GetContentLocalPathContentServiceFaultFault", Name="ContentServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContentService/GetContentLocalPath", ReplyAction="http://tempuri.org/IContentService/GetContentLocalPathResponse")]
        string GetContentLocalPath(string submitterId, Language language, string contentId);
        
        [System.ServiceModel.FaultContractAttribute(typeof(ContentServiceFault), Action="http://tempuri.org/IContentService/GetContentClassificationsContentServiceFau" +
            "ltFault", Name="ContentServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContentService/GetContentClassifications", ReplyAction="http://tempuri.org/IContentService/GetContentClassificationsResponse")]
        ContentInfo GetContentClassifications(string submitterId, Language language, string contentId);
        
        [System.ServiceModel.FaultContractAttribute(typeof(ContentServiceFault), Action="http://tempuri.org/IContentService/GetAssetsContentServiceFaultFault", Name="ContentServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContentService/GetAssets", ReplyAction="http://tempuri.org/IContentService/GetAssetsResponse")]
        GetAssetsResponse GetAssets(string submitterId, Language language, string contentId, Resolution res);
        
        [System.ServiceModel.FaultContractAttribute(typeof(ContentServiceFault), Action="http://tempuri.org/IContentService/GetContentSearchStartersContentServiceF" +
            "aultFault", Name="ContentServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContentService/GetContentSearchStarters", ReplyAction="http://tempuri.org/IContentService/GetContentSearchStartersResponse")]
        GetContentSearchStartersResponse GetContentSearchStarters(string submitterId, Language language);
        
        [System.ServiceModel.FaultContractAttribute(typeof(ContentServiceFault), Action="http://tempuri.org/IContentService/GetContentSearchStarters2ContentSer" +
            "viceFaultFault", Name="ContentServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContentService/GetContentSearchStarters2", ReplyAction="http://tempuri.org/IContentService/GetContentSearchStarters2Response")]
        GetContentSearchStartersResponse GetContentSearchStarters2(string submitterId, Language language, string country, string[] productIdentifiers);
        
        [System.ServiceModel.FaultContractAttribute(typeof(ContentServiceFault), Action="http://tempuri.org/IContentService/GetContentCategorySearchStartersContent" +
            "ServiceFaultFault", Name="ContentServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContentService/GetContentCategorySearchStarters", ReplyAction="http://tempuri.org/IContentService/GetContentCategorySearchStartersResponse")]
        GetContentCategorySearchStartersResponse GetContentCategorySearchStarters(string submitterId, Language language, string country, string[] productIdentifiers);
        
        [System.ServiceModel.FaultContractAttribute(typeof(ContentServiceFault), Action="http://tempuri.org/IContentService/GetCategorizedSearchStartersPkgContentSer" +
            "viceFaultFault", Name="ContentServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContentService/GetCategorizedSearchStartersPkg", ReplyAction="http://tempuri.org/IContentService/GetCategorizedSearchStartersPkgResponse")]
        GetCategorizedSearchStartersPkgResponse GetCategorizedSearchStartersPkg(string submitterId, string country, string ifModifiedSince);
        
        [System.ServiceModel.FaultContractAttribute(typeof(ContentServiceFault), Action="http://tempuri.org/IContentService/GetCategorizedSearchStartersPkg2Content" +
            "ServiceFaultFault", Name="ContentServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContentService/GetCategorizedSearchStartersPkg2", ReplyAction="http://tempuri.org/IContentService/GetCategorizedSearchStartersPkg2Response")]
        GetCategorizedSearchStartersPkgResponse GetCategorizedSearchStartersPkg2(string deviceId, string storeId, string retailerId, string appId, string country, string ifModifiedSince);
        
        [System.ServiceModel.FaultContractAttribute(typeof(ContentServiceFault), Action="http://tempuri.org/IContentService/PutCategorizedSearchStartersPkgContentS" +
            "erviceFaultFault", Name="ContentServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContentService/PutCategorizedSearchStartersPkg", ReplyAction="http://tempuri.org/IContentService/PutCategorizedSearchStartersPkgResponse")]
        PutCategorizedSearchStartersPkgResponse PutCategorizedSearchStartersPkg(CategorizedContentSearchStartersPkg package, string submitterId, string country);
        
        [System.ServiceModel.FaultContractAttribute(typeof(ContentServiceFault), Action="http://tempuri.org/IContentService/AssignContentToDesignContentServiceF" +
            "aultFault", Name="ContentServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContentService/AssignContentToDesign", ReplyAction="http://tempuri.org/IContentService/AssignContentToDesignResponse")]
        void AssignContentToDesign(string designId, string[] contentIdentifiers);
        
        [System.ServiceModel.FaultContractAttribute(typeof(ContentServiceFault), Action="http://tempuri.org/IContentService/CreateSearchOptionsContentServiceFa" +
            "ultFault", Name="ContentServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContentService/CreateSearchOptions", ReplyAction="http://tempuri.org/IContentService/CreateSearchOptionsResponse")]
        SearchOptions CreateSearchOptions(string submitterId, Language language, bool metricTranslations, string searchStarter, string returnedRefinementGroups);
        
        [System.ServiceModel.FaultContractAttribute(typeof(ContentServiceFault), Action="http://tempuri.org/IContentService/UpdateSearchOptionsContentServiceFa" +
            "ultFault", Name="ContentServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContentService/UpdateSearchOptions", ReplyAction="http://tempuri.org/IContentService/UpdateSearchOptionsResponse")]
        SearchOptions UpdateSearchOptions(string submitterId, SearchOptions searchOptions);
        
        [System.ServiceModel.FaultContractAttribute(typeof(ContentServiceFault), Action="http://tempuri.org/IContentService/UpdateContentInfoPopularityContent" +
            "ServiceFaultFault", Name="ContentServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContentService/UpdateContentInfoPopularity", ReplyAction="http://tempuri.org/IContentService/UpdateContentInfoPopularityResponse")]
        ContentInfo UpdateContentInfoPopularity(string submitterId, Language language, string contentId, int updatedPopularity);
        
        [System.ServiceModel.FaultContractAttribute(typeof(ContentServiceFault), Action="http://tempuri.org/IContentService/UpdateContentInfoTranslationContent" +
            "ServiceFaultFault", Name="ContentServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContentService/UpdateContentInfoTranslation", ReplyAction="http://tempuri.org/IContentService/UpdateContentInfoTranslationResponse")]
        ContentInfo UpdateContentInfoTranslation(string submitterId, Language language, string contentId, Language translationLanguage, string updatedTranslation);
        
        [System.ServiceModel.FaultContractAttribute(typeof(ContentServiceFault), Action="http://tempuri.org/IContentService/AddContentInfoClassificationContentS" +
            "erviceFaultFault", Name="ContentServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContentService/AddContentInfoClassification", ReplyAction="http://tempuri.org/IContentService/AddContentInfoClassificationResponse")]
        ContentInfo AddContentInfoClassification(string submitterId, Language language, string contentId, Classification newClassification);
        
        [System.ServiceModel.FaultContractAttribute(typeof(ContentServiceFault), Action="http://tempuri.org/IContentService/AddContentInfoLinkedClassificationCont" +
            "entServiceFaultFault", Name="ContentServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContentService/AddContentInfoLinkedClassification", ReplyAction="http://tempuri.org/IContentService/AddContentInfoLinkedClassificationResponse")]
        ContentInfo AddContentInfoLinkedClassification(string submitterId, Language language, string contentId, Classification[] newClassification);
        
        [System.ServiceModel.FaultContractAttribute(typeof(ContentServiceFault), Action="http://tempuri.org/IContentService/RemoveContentInfoClassificationCon" +
            "tentServiceFaultFault", Name="ContentServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IContentService/RemoveContentInfoClassification", ReplyAction="http://tempuri.org/IContentService/RemoveContentInfoClassificationResponse")]
        ContentInfo RemoveContentInfoClassification(string submitterId, Language language, string contentId, Classification removeClassification);
    }
    
    public interface IContentServiceClient : Velneto.RetailPlatform.ContentService.ServiceRef.IContentService {
        
        void Close();
        
        System.Collections.Generic.List<Velneto.RetailPlatform.ContentService.ServiceRef.Filter> CreateFilterList(string filters, Language language, ILanguageHelper languageHelper = null);
        
        void ConvertFilters(string filters, System.Collections.Generic.List<Velneto.RetailPlatform.ContentService.ServiceRef.Filter> filterList, ILanguageHelper languageHelper = null);
    }
}
