namespace Velneto.RetailPlatform.ContentAccessor.WritableDesignsService
{
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WritableDesignsService.IWritableDesignsService", SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IWritableDesignsService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWritableDesignsService/RenderWritableDesign", ReplyAction="http://tempuri.org/IWritableDesignsService/RenderWritableDesignResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentAccessor.WritableDesignsService.WritableDesignsServiceFault), Action="http://tempuri.org/IWritableDesignsService/RenderWritableDesignWritableDesignsServiceFaul" +
            "tFault", Name="WritableDesignsServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.WritableDesignsService")]
        Velneto.RetailPlatform.ContentAccessor.WritableDesignsService.RenderWritableDesignResponse RenderWritableDesign(string submitterId, string contentID, int AssetGroup, Velneto.RetailPlatform.ContentAccessor.WritableDesignsService.Language language, string[] captions, float dpi);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWritableDesignsService/RenderWritableDesign2", ReplyAction="http://tempuri.org/IWritableDesignsService/RenderWritableDesign2Response")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.ContentAccessor.WritableDesignsService.WritableDesignsServiceFault), Action="http://tempuri.org/IWritableDesignsService/RenderWritableDesign2WritableDesignsSe" +
            "rviceFaultFault", Name="WritableDesignsServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.WritableDesignsService")]
        Velneto.RetailPlatform.ContentAccessor.WritableDesignsService.RenderWritableDesignResponse RenderWritableDesign2(string dtmFilePath, string[] captions, float dpi);
    }
    
    /// <remarks/>
    public interface IWritableDesignsServiceClient : Velneto.RetailPlatform.ContentAccessor.WritableDesignsService.IWritableDesignsService {
        
        void Close();
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="WritableDesignsServiceError", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.WritableDesignsService" +
        "")]
    public enum WritableDesignsServiceError : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INTERNAL_ERROR = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OFFLINE = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_SUBMITTERID = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_CONTENTID = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NULL_SUBMITTERID = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NULL_CONTENTID = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EMPTY_CAPTIONS_ARRAY = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NULL_CAPTIONS = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NO_LONGER_AVAILABLE = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INVALID_LANGUAGE = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UNSUPPORTED_LANGUAGE = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UNSUPPORTED_RESOLUTION = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ASSET_NOT_FOUND = 12,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Language", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.WritableDesignsService" +
        "")]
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
    }
}
