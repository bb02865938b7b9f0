namespace LoadNet2RetailCatalog.MasterDataService_v1_0 {
    using System.Xml;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://namespace.solrerio.velneto.com/repository/v1_0/MasterDataService", ConfigurationName="MasterDataService_v1_0.MasterDataService_v1_0")]
    public interface MasterDataService_v1_0 {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://namespace.solrerio.velneto.com/repository/v1_0/MasterDataService/getProductCatalog", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultMessage), Action="http://namespace.solrerio.velneto.com/repository/v1_0/MasterDataService/getProductCatalog", Name="invalidNetIdFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultMessage), Action="http://namespace.solrerio.velneto.com/repository/v1_0/MasterDataService/getProductCatalog", Name="invalidRetailerIdFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(FaultMessage), Action="http://namespace.solrerio.velneto.com/repository/v1_0/MasterDataService/getProductCatalog", Name="internalFault")]
        getProductCatalogResponse getProductCatalog(getProductCatalogRequest1 request);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://namespace.solrerio.velneto.com/common/v1_9/ProductCatalog")]
    public enum productCatalogDomain {
        
        [System.Xml.Serialization.XmlEnumAttribute("N2R-MASTER")]
        N2RMASTER,
        
        [System.Xml.Serialization.XmlEnumAttribute("N2R-NET")]
        N2RNET,
        
        [System.Xml.Serialization.XmlEnumAttribute("N2R-VENDOR")]
        N2RVENDOR,
        
        [System.Xml.Serialization.XmlEnumAttribute("N2R-RETAILCONFIG")]
        N2RRETAILCONFIG,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://namespace.solrerio.velneto.com/common/v1_9/ProductCatalog")]
    public enum productCatalogModule {
        
        [System.Xml.Serialization.XmlEnumAttribute("N2R-FS")]
        N2RFS,
        
        [System.Xml.Serialization.XmlEnumAttribute("N2R-FL")]
        N2RFL,
    }
}
