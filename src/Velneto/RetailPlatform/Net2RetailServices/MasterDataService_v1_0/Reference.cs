namespace Velneto.RetailPlatform.Net2RetailServices.MasterDataService_v1_0 {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://namespace.fulfillment.example/repository/v1_0/MasterDataService", ConfigurationName="MasterDataService_v1_0.MasterDataService_v1_0")]
    public interface MasterDataService_v1_0 {
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://namespace.fulfillment.example/repository/v1_0/MasterDataService/getProductCatalog" +
            "", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.MasterDataService_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/repository/v1_0/MasterDataService/getProductCatalog" +
            "", Name="invalidNetIdFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.MasterDataService_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/repository/v1_0/MasterDataService/getProductCatalog" +
            "", Name="internalFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.MasterDataService_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/repository/v1_0/MasterDataService/getProductCatalog" +
            "", Name="invalidRetailerIdFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Velneto.RetailPlatform.Net2RetailServices.MasterDataService_v1_0.getProductCatalogResponse getProductCatalog(Velneto.RetailPlatform.Net2RetailServices.MasterDataService_v1_0.getProductCatalogRequest1 request);
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://namespace.fulfillment.example/common/v1_9/ProductCatalog")]
    public enum productCatalogModule {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("N2R-FS")]
        N2RFS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("N2R-FL")]
        N2RFL,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://namespace.fulfillment.example/common/v1_9/ProductCatalog")]
    public enum productCatalogDomain {
        
        /// <remarks/>
        MASTER,
        
        /// <remarks/>
        NET,
        
        /// <remarks/>
        NETxRETAILER,
        
        /// <remarks/>
        RETAILER,
    }
}

namespace Velneto.RetailPlatform.Net2RetailServices.MasterDataService_v1_0
{
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Xml.Serialization;

    // The messages of the Net2Retail master data service (MasterDataService_v1_0) and its client, as
    // WebServiceRequest_GetProductCatalog uses them.

    internal static class Ns
    {
        public const string MasterData = "http://namespace.fulfillment.example/repository/v1_0/MasterDataService";
        public const string ProductCatalog = "http://namespace.fulfillment.example/common/v1_9/ProductCatalog";
    }

    [XmlType(AnonymousType = true, Namespace = Ns.MasterData)]
    public partial class FaultMessage : ExceptionHelper.INet2RetailFaultMessage
    {
        public string ErrorCode { get; set; }
        public string DetailCode { get; set; }
        public string Description { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = Ns.MasterData)]
    public partial class getProductCatalogRequest
    {
        public string netId;
        public string retailerId;
    }

    [MessageContract(IsWrapped = false)]
    public partial class getProductCatalogRequest1
    {
        [MessageBodyMember(Namespace = Ns.MasterData, Order = 0)]
        [XmlElement(Namespace = Ns.MasterData)]
        public getProductCatalogRequest getProductCatalogRequest;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.ProductCatalog)]
    public partial class productCatalogCatalogProductVariantAttribute
    {
        public string key;
        public string value;
        public bool overrideByOrder;
        [XmlIgnore]
        public bool overrideByOrderSpecified;
        public bool printInstr;
        [XmlIgnore]
        public bool printInstrSpecified;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.ProductCatalog)]
    public partial class productCatalogCatalogProductVariant
    {
        public string externalCode;
        public bool enableOnNew;
        [XmlIgnore]
        public bool enableOnNewSpecified;
        public bool printInstr;
        [XmlElement("attribute")]
        public productCatalogCatalogProductVariantAttribute[] attribute;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.ProductCatalog)]
    public partial class productCatalogCatalogProduct
    {
        public string deviceCode;
        [XmlElement("variant")]
        public productCatalogCatalogProductVariant[] variant;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.ProductCatalog)]
    public partial class productCatalogCatalog
    {
        public int versionId;
        public string externalCatalogNumber;
        public string externalDescription;
        [XmlElement("product")]
        public productCatalogCatalogProduct[] product;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.ProductCatalog)]
    public partial class productCatalogAttibuteKey
    {
        public string key;
        public string lang;
        public string desc;
    }

    [XmlType(Namespace = Ns.ProductCatalog)]
    public partial class productCatalog
    {
        public productCatalogModule module;
        public productCatalogDomain domain;
        public string lang;
        public productCatalogCatalog catalog;
        [XmlArrayItem("attributeKey", IsNullable = false)]
        public productCatalogAttibuteKey[] localization;
    }

    [MessageContract(IsWrapped = false)]
    public partial class getProductCatalogResponse
    {
        [MessageBodyMember(Name = "getProductCatalogResponse", Namespace = Ns.MasterData, Order = 0)]
        [XmlArray("getProductCatalogResponse", Namespace = Ns.MasterData)]
        [XmlArrayItem("productCatalog", Namespace = Ns.ProductCatalog, IsNullable = false)]
        public productCatalog[] getProductCatalogResponse1;
    }

    /// <summary>
    /// WCF client of the master data service.
    /// </summary>
    public partial class MasterDataService_v1_0Client : ClientBase<MasterDataService_v1_0>, MasterDataService_v1_0
    {
        public MasterDataService_v1_0Client(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public getProductCatalogResponse getProductCatalog(getProductCatalogRequest1 request) { return Channel.getProductCatalog(request); }
    }
}
