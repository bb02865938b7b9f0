namespace Velneto.RetailPlatform.Net2RetailServices.MonitoringService_v1_0 {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://namespace.fulfillment.example/repository/v1_0/MonitoringService", ConfigurationName="MonitoringService_v1_0.MonitoringService_v1_0")]
    public interface MonitoringService_v1_0 {
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://namespace.fulfillment.example/repository/v_1_0/MonitoringService/notifyDeviceStatus" +
            "", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.MonitoringService_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/repository/v_1_0/MonitoringService/notifyDeviceStatus" +
            "", Name="internalFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.MonitoringService_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/repository/v_1_0/MonitoringService/notifyDeviceStatus" +
            "", Name="invalidCountryFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.MonitoringService_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/repository/v_1_0/MonitoringService/notifyDeviceStatus" +
            "", Name="invalidDeviceStatusFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.MonitoringService_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/repository/v_1_0/MonitoringService/notifyDeviceStatus" +
            "", Name="invalidSubmitterIdFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Velneto.RetailPlatform.Net2RetailServices.MonitoringService_v1_0.notifyDeviceStatusResponse notifyDeviceStatus(Velneto.RetailPlatform.Net2RetailServices.MonitoringService_v1_0.notifyDeviceStatusRequest1 request);
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://namespace.fulfillment.example/repository/v_1_0/MonitoringService/notifyModuleStatus" +
            "", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.MonitoringService_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/repository/v_1_0/MonitoringService/notifyModuleStatus" +
            "", Name="internalFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.MonitoringService_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/repository/v_1_0/MonitoringService/notifyModuleStatus" +
            "", Name="invalidCountryFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.MonitoringService_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/repository/v_1_0/MonitoringService/notifyModuleStatus" +
            "", Name="invalidModuleFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.MonitoringService_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/repository/v_1_0/MonitoringService/notifyModuleStatus" +
            "", Name="invalidSubmitterIdFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Velneto.RetailPlatform.Net2RetailServices.MonitoringService_v1_0.notifyModuleStatusResponse notifyModuleStatus(Velneto.RetailPlatform.Net2RetailServices.MonitoringService_v1_0.notifyModuleStatusRequest1 request);
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://namespace.fulfillment.example/repository/v_1_0/MonitoringService/notifyCapabilities" +
            "", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.MonitoringService_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/repository/v_1_0/MonitoringService/notifyCapabilities" +
            "", Name="internalFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.MonitoringService_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/repository/v_1_0/MonitoringService/notifyCapabilities" +
            "", Name="invalidCapabilitiesFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.MonitoringService_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/repository/v_1_0/MonitoringService/notifyCapabilities" +
            "", Name="invalidCountryFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.MonitoringService_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/repository/v_1_0/MonitoringService/notifyCapabilities" +
            "", Name="invalidModuleFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.MonitoringService_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/repository/v_1_0/MonitoringService/notifyCapabilities" +
            "", Name="invalidSubmitterIdFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Velneto.RetailPlatform.Net2RetailServices.MonitoringService_v1_0.notifyCapabilitiesResponse notifyCapabilities(Velneto.RetailPlatform.Net2RetailServices.MonitoringService_v1_0.notifyCapabilitiesRequest1 request);
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://namespace.fulfillment.example/repository/v_1_0/MonitoringService/submitDiagnosticFile" +
            "", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.MonitoringService_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/repository/v_1_0/MonitoringService/submitDiagnosticFile" +
            "", Name="internalFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.MonitoringService_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/repository/v_1_0/MonitoringService/submitDiagnosticFile" +
            "", Name="invalidCountryFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.MonitoringService_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/repository/v_1_0/MonitoringService/submitDiagnosticFile" +
            "", Name="invalidSubmitterIdFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Velneto.RetailPlatform.Net2RetailServices.MonitoringService_v1_0.submitDiagnosticFileResponse submitDiagnosticFile(Velneto.RetailPlatform.Net2RetailServices.MonitoringService_v1_0.submitDiagnosticFileRequest1 request);
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://namespace.fulfillment.example/common/v1_0/Capabilities")]
    public enum capabilitiesModule {
        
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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://namespace.fulfillment.example/common/v1_0/ModuleStatus")]
    public enum moduleStatusModule {
        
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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://namespace.fulfillment.example/common/v1_0/ModuleStatus")]
    public enum moduleStatusStatus {
        
        /// <remarks/>
        ENABLED,
        
        /// <remarks/>
        DISABLED,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://namespace.fulfillment.example/common/v1_0/Capabilities")]
    public enum capabilitiesProductStatus {
        
        /// <remarks/>
        ACTIVE,
        
        /// <remarks/>
        OUTOFSTOCK,
        
        /// <remarks/>
        PRINTERDOWN,
        
        /// <remarks/>
        FINISHINGDOWN,
        
        /// <remarks/>
        MISSINGSTAFF,
        
        /// <remarks/>
        A_DISABLED,
        
        /// <remarks/>
        M_DISABLED,
    }
}
