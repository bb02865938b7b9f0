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
