namespace Velneto.RetailPlatform.Net2RetailServices.RepositoryService_v1_0 {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://namespace.repository.example/repository/v1_0/RepositoryService")]
    public enum registerModuleRequestModule {
        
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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://namespace.repository.example/repository/v1_0/RepositoryService")]
    public enum unregisterModuleRequestModule {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("N2R-FS")]
        N2RFS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("N2R-FL")]
        N2RFL,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://namespace.repository.example/repository/v1_0/RepositoryService", ConfigurationName="RepositoryService_v1_0.RepositoryService_v1_0")]
    public interface RepositoryService_v1_0 {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://namespace.repository.example/repository/v1_0/RepositoryService/register", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/register", Name="alreadyRegisteredFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/register", Name="internalFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/register", Name="invalidCountryFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/register", Name="invalidDeviceTypeFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/register", Name="deviceNotRegisteredFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/register", Name="invalidSubmitterFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/register", Name="storeClosedFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/register", Name="deviceDisabledFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Net2RetailServices.RepositoryService_v1_0.registerResponse1 register(Net2RetailServices.RepositoryService_v1_0.registerRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://namespace.repository.example/repository/v1_0/RepositoryService/unregister", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/unregister" +
            "", Name="internalFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/unregister" +
            "", Name="invalidCountryFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/unregister" +
            "", Name="invalidSubmitterFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/unregister" +
            "", Name="notRegisteredFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Net2RetailServices.RepositoryService_v1_0.unregisterResponse unregister(Net2RetailServices.RepositoryService_v1_0.unregisterRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://namespace.repository.example/repository/v1_0/RepositoryService/confirmRegistration", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/confirmRegistration" +
            "", Name="internalFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/confirmRegistration" +
            "", Name="invalidCountryFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/confirmRegistration" +
            "", Name="invalidConfirmationTokenFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/confirmRegistration" +
            "", Name="invalidSubmitterFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Net2RetailServices.RepositoryService_v1_0.confirmRegistrationResponse confirmRegistration(Net2RetailServices.RepositoryService_v1_0.confirmRegistrationRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://namespace.repository.example/repository/v1_0/RepositoryService/getNetConfiguration", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/getNetConfiguration" +
            "", Name="internalFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/getNetConfiguration" +
            "", Name="invalidCountryFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/getNetConfiguration" +
            "", Name="deviceNotRegisteredFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/getNetConfiguration" +
            "", Name="invalidSubmitterFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Net2RetailServices.RepositoryService_v1_0.getNetConfigurationResponse getNetConfiguration(Net2RetailServices.RepositoryService_v1_0.getNetConfigurationRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://namespace.repository.example/repository/v1_0/RepositoryService/getConfiguration", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/getConfiguration" +
            "", Name="internalFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/getConfiguration" +
            "", Name="invalidCountryFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/getConfiguration" +
            "", Name="invalidSubmitterFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Net2RetailServices.RepositoryService_v1_0.getConfigurationResponse getConfiguration(Net2RetailServices.RepositoryService_v1_0.getConfigurationRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://namespace.repository.example/repository/v1_0/RepositoryService/getStoreInfo", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/getStoreInfo" +
            "", Name="internalFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/getStoreInfo" +
            "", Name="invalidCountryFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/getStoreInfo" +
            "", Name="invalidSubmitterFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Net2RetailServices.RepositoryService_v1_0.getStoreInfoResponse1 getStoreInfo(Net2RetailServices.RepositoryService_v1_0.getStoreInfoRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://namespace.repository.example/repository/v1_0/RepositoryService/getCommands", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/getCommands" +
            "", Name="internalFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/getCommands" +
            "", Name="invalidCountryFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/getCommands" +
            "", Name="invalidSubmitterFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Net2RetailServices.RepositoryService_v1_0.getCommandsResponse getCommands(Net2RetailServices.RepositoryService_v1_0.getCommandsRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://namespace.repository.example/repository/v1_0/RepositoryService/notifyCommandResult", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/notifyCommandResult" +
            "", Name="internalFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/notifyCommandResult" +
            "", Name="invalidCommandFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Net2RetailServices.RepositoryService_v1_0.notifyCommandResultResponse notifyCommandResult(Net2RetailServices.RepositoryService_v1_0.notifyCommandResultRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://namespace.repository.example/repository/v1_0/RepositoryService/registerModule", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/registerModule" +
            "", Name="internalFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/registerModule" +
            "", Name="invalidCountryFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/registerModule" +
            "", Name="invalidModuleFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/registerModule" +
            "", Name="invalidSubmitterFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Net2RetailServices.RepositoryService_v1_0.registerModuleResponse registerModule(Net2RetailServices.RepositoryService_v1_0.registerModuleRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://namespace.repository.example/repository/v1_0/RepositoryService/unregisterModule", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/unregisterModule" +
            "", Name="internalFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/unregisterModule" +
            "", Name="invalidCountryFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/unregisterModule" +
            "", Name="invalidModuleFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/unregisterModule" +
            "", Name="invalidSubmitterFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Net2RetailServices.RepositoryService_v1_0.unregisterModuleResponse unregisterModule(Net2RetailServices.RepositoryService_v1_0.unregisterModuleRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://namespace.repository.example/repository/v1_0/RepositoryService/checkServiceStatus", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Net2RetailServices.RepositoryService_v1_0.FaultMessage), Action="http://namespace.repository.example/repository/v1_0/RepositoryService/checkServiceStatus" +
            "", Name="internalFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Net2RetailServices.RepositoryService_v1_0.checkServiceStatusResponse1 checkServiceStatus(Net2RetailServices.RepositoryService_v1_0.checkServiceStatusRequest request);
    }
}
