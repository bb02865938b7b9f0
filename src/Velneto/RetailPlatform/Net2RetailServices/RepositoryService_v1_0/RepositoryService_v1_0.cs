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

namespace Velneto.RetailPlatform.Net2RetailServices.RepositoryService_v1_0
{
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Xml.Serialization;

    // The messages of the Net2Retail repository service (RepositoryService_v1_0) and its client, as the
    // WebServiceRequest_* classes use them.

    internal static class Ns
    {
        public const string Repository = "http://namespace.repository.example/repository/v1_0/RepositoryService";
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Repository)]
    public partial class FaultMessage : ExceptionHelper.INet2RetailFaultMessage
    {
        public string ErrorCode { get; set; }
        public string DetailCode { get; set; }
        public string Description { get; set; }
    }

    [XmlType(Namespace = Ns.Repository)]
    public partial class credentialsType
    {
        public string username;
        public string securityKey;
    }

    [XmlType(Namespace = Ns.Repository)]
    public partial class LocaleLocale2
    {
        public string Language;
        public string Country;
    }

    [XmlType(Namespace = Ns.Repository)]
    public partial class LocaleLocale3
    {
        public string Language;
        public string Country;
    }

    [XmlType(Namespace = Ns.Repository)]
    public partial class LocaleType
    {
        [XmlElement("Locale2", typeof(LocaleLocale2))]
        [XmlElement("Locale3", typeof(LocaleLocale3))]
        public object Item;
    }

    [XmlType(Namespace = Ns.Repository)]
    public partial class AddressTypeAddress
    {
        public string Salutation;
        public string Title;
        public string FirstName;
        public string Initial;
        public string LastName;
        public string Company;
        public string Address1;
        public string Address2;
        public string Address3;
        public string City;
        public string Area;
        public string State;
        public string ZipCode;
        public string Phone;
        public string Email;
        public LocaleType Locale;
    }

    [XmlType(Namespace = Ns.Repository)]
    public partial class AddressType
    {
        public AddressTypeAddress Address;
    }

    // register

    [XmlType(AnonymousType = true, Namespace = Ns.Repository)]
    public partial class registerRequest
    {
        public string submitterId;
        public string country;
        public string deviceType;
        public bool reRegister;
    }

    [MessageContract(IsWrapped = false)]
    public partial class registerRequest1
    {
        [MessageBodyMember(Namespace = Ns.Repository, Order = 0)]
        [XmlElement(Namespace = Ns.Repository)]
        public registerRequest registerRequest;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Repository)]
    public partial class registerResponse
    {
        public string retailerId;
        public string retailerStoreId;
        public string confirmationToken;
        public AddressType storeAddress;
        public credentialsType credentials;
    }

    [MessageContract(IsWrapped = false)]
    public partial class registerResponse1
    {
        [MessageBodyMember(Namespace = Ns.Repository, Order = 0)]
        [XmlElement(Namespace = Ns.Repository)]
        public registerResponse registerResponse;
    }

    // unregister

    [XmlType(AnonymousType = true, Namespace = Ns.Repository)]
    public partial class unregisterRequest
    {
        public string submitterId;
        public string country;
        public string reasonCode;
        public string reasonDetails;
    }

    [MessageContract(IsWrapped = false)]
    public partial class unregisterRequest1
    {
        [MessageBodyMember(Namespace = Ns.Repository, Order = 0)]
        [XmlElement(Namespace = Ns.Repository)]
        public unregisterRequest unregisterRequest;
    }

    [MessageContract(WrapperName = "unregisterResponse", WrapperNamespace = Ns.Repository, IsWrapped = true)]
    public partial class unregisterResponse
    {
    }

    // confirmRegistration

    [XmlType(AnonymousType = true, Namespace = Ns.Repository)]
    public partial class confirmRegistrationRequest
    {
        public string submitterId;
        public string country;
        public string confirmationToken;
    }

    [MessageContract(IsWrapped = false)]
    public partial class confirmRegistrationRequest1
    {
        [MessageBodyMember(Namespace = Ns.Repository, Order = 0)]
        [XmlElement(Namespace = Ns.Repository)]
        public confirmRegistrationRequest confirmRegistrationRequest;
    }

    [MessageContract(WrapperName = "confirmRegistrationResponse", WrapperNamespace = Ns.Repository, IsWrapped = true)]
    public partial class confirmRegistrationResponse
    {
    }

    // getNetConfiguration

    [XmlType(AnonymousType = true, Namespace = Ns.Repository)]
    public partial class getNetConfigurationRequest
    {
        public string submitterId;
        public string country;
    }

    [MessageContract(IsWrapped = false)]
    public partial class getNetConfigurationRequest1
    {
        [MessageBodyMember(Namespace = Ns.Repository, Order = 0)]
        [XmlElement(Namespace = Ns.Repository)]
        public getNetConfigurationRequest getNetConfigurationRequest;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Repository)]
    public partial class getNetConfigurationResponseNetConfigurationEndpoint
    {
        public string serviceNamespace;
        public string serviceEndpointUrl;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Repository)]
    public partial class getNetConfigurationResponseNetConfiguration
    {
        public string netId;
        [XmlElement("module")]
        public string[] module;
        public string type;
        public credentialsType credentials;
        [XmlElement("endpoint")]
        public getNetConfigurationResponseNetConfigurationEndpoint[] endpoint;
    }

    [MessageContract(IsWrapped = false)]
    public partial class getNetConfigurationResponse
    {
        [MessageBodyMember(Name = "getNetConfigurationResponse", Namespace = Ns.Repository, Order = 0)]
        [XmlArray("getNetConfigurationResponse", Namespace = Ns.Repository)]
        [XmlArrayItem("netConfiguration", IsNullable = false)]
        public getNetConfigurationResponseNetConfiguration[] getNetConfigurationResponse1;
    }

    // getConfiguration

    [XmlType(AnonymousType = true, Namespace = Ns.Repository)]
    public partial class getConfigurationRequest
    {
        public string submitterId;
        public string country;
    }

    [MessageContract(IsWrapped = false)]
    public partial class getConfigurationRequest1
    {
        [MessageBodyMember(Namespace = Ns.Repository, Order = 0)]
        [XmlElement(Namespace = Ns.Repository)]
        public getConfigurationRequest getConfigurationRequest;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Repository)]
    public partial class getConfigurationResponseParameter
    {
        public string key;
        public string value;
    }

    [MessageContract(IsWrapped = false)]
    public partial class getConfigurationResponse
    {
        [MessageBodyMember(Name = "getConfigurationResponse", Namespace = Ns.Repository, Order = 0)]
        [XmlArray("getConfigurationResponse", Namespace = Ns.Repository)]
        [XmlArrayItem("parameter", IsNullable = false)]
        public getConfigurationResponseParameter[] getConfigurationResponse1;
    }

    // getStoreInfo

    [XmlType(AnonymousType = true, Namespace = Ns.Repository)]
    public partial class getStoreInfoRequest
    {
        public string submitterId;
        public string country;
    }

    [MessageContract(IsWrapped = false)]
    public partial class getStoreInfoRequest1
    {
        [MessageBodyMember(Namespace = Ns.Repository, Order = 0)]
        [XmlElement(Namespace = Ns.Repository)]
        public getStoreInfoRequest getStoreInfoRequest;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Repository)]
    public partial class getStoreInfoResponse
    {
        public string retailerId;
        public string retailerStoreId;
        public AddressType storeAddress;
    }

    [MessageContract(IsWrapped = false)]
    public partial class getStoreInfoResponse1
    {
        [MessageBodyMember(Namespace = Ns.Repository, Order = 0)]
        [XmlElement(Namespace = Ns.Repository)]
        public getStoreInfoResponse getStoreInfoResponse;
    }

    // getCommands

    [XmlType(AnonymousType = true, Namespace = Ns.Repository)]
    public partial class getCommandsRequest
    {
        public string submitterId;
        public string country;
    }

    [MessageContract(IsWrapped = false)]
    public partial class getCommandsRequest1
    {
        [MessageBodyMember(Namespace = Ns.Repository, Order = 0)]
        [XmlElement(Namespace = Ns.Repository)]
        public getCommandsRequest getCommandsRequest;
    }

    [XmlType(Namespace = Ns.Repository)]
    public partial class commandType
    {
        public string commandId;
        public string command;
        public string commandDetails;
        public string schedule;
        public bool notifyResult;
        [XmlIgnore]
        public bool notifyResultSpecified;
    }

    [MessageContract(IsWrapped = false)]
    public partial class getCommandsResponse
    {
        [MessageBodyMember(Name = "getCommandsResponse", Namespace = Ns.Repository, Order = 0)]
        [XmlArray("getCommandsResponse", Namespace = Ns.Repository)]
        [XmlArrayItem("command", IsNullable = false)]
        public commandType[] getCommandsResponse1;
    }

    // notifyCommandResult

    [XmlType(AnonymousType = true, Namespace = Ns.Repository)]
    public partial class notifyCommandResultRequest
    {
        public string submitterId;
        public string country;
        public string commandId;
        public string statusCode;
        public string statusDetails;
        public DateTime timestamp;
        public int duration;
        [XmlIgnore]
        public bool durationSpecified;
    }

    [MessageContract(IsWrapped = false)]
    public partial class notifyCommandResultRequest1
    {
        [MessageBodyMember(Namespace = Ns.Repository, Order = 0)]
        [XmlElement(Namespace = Ns.Repository)]
        public notifyCommandResultRequest notifyCommandResultRequest;
    }

    [MessageContract(WrapperName = "notifyCommandResultResponse", WrapperNamespace = Ns.Repository, IsWrapped = true)]
    public partial class notifyCommandResultResponse
    {
    }

    // registerModule / unregisterModule

    [XmlType(AnonymousType = true, Namespace = Ns.Repository)]
    public partial class registerModuleRequest
    {
        public string submitterId;
        public string country;
        public registerModuleRequestModule module;
    }

    [MessageContract(IsWrapped = false)]
    public partial class registerModuleRequest1
    {
        [MessageBodyMember(Namespace = Ns.Repository, Order = 0)]
        [XmlElement(Namespace = Ns.Repository)]
        public registerModuleRequest registerModuleRequest;
    }

    [MessageContract(WrapperName = "registerModuleResponse", WrapperNamespace = Ns.Repository, IsWrapped = true)]
    public partial class registerModuleResponse
    {
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Repository)]
    public partial class unregisterModuleRequest
    {
        public string submitterId;
        public string country;
        public unregisterModuleRequestModule module;
        public string reasonCode;
        public string reasonDetails;
    }

    [MessageContract(IsWrapped = false)]
    public partial class unregisterModuleRequest1
    {
        [MessageBodyMember(Namespace = Ns.Repository, Order = 0)]
        [XmlElement(Namespace = Ns.Repository)]
        public unregisterModuleRequest unregisterModuleRequest;
    }

    [MessageContract(WrapperName = "unregisterModuleResponse", WrapperNamespace = Ns.Repository, IsWrapped = true)]
    public partial class unregisterModuleResponse
    {
    }

    // checkServiceStatus

    [MessageContract(WrapperName = "checkServiceStatusRequest", WrapperNamespace = Ns.Repository, IsWrapped = true)]
    public partial class checkServiceStatusRequest
    {
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Repository)]
    public partial class checkServiceStatusResponse
    {
        public string status;
    }

    [MessageContract(IsWrapped = false)]
    public partial class checkServiceStatusResponse1
    {
        [MessageBodyMember(Namespace = Ns.Repository, Order = 0)]
        [XmlElement(Namespace = Ns.Repository)]
        public checkServiceStatusResponse checkServiceStatusResponse;
    }

    /// <summary>
    /// WCF client of the repository service.
    /// </summary>
    public partial class RepositoryService_v1_0Client : ClientBase<RepositoryService_v1_0>, RepositoryService_v1_0
    {
        public RepositoryService_v1_0Client(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public registerResponse1 register(registerRequest1 request) { return Channel.register(request); }
        public unregisterResponse unregister(unregisterRequest1 request) { return Channel.unregister(request); }
        public confirmRegistrationResponse confirmRegistration(confirmRegistrationRequest1 request) { return Channel.confirmRegistration(request); }
        public getNetConfigurationResponse getNetConfiguration(getNetConfigurationRequest1 request) { return Channel.getNetConfiguration(request); }
        public getConfigurationResponse getConfiguration(getConfigurationRequest1 request) { return Channel.getConfiguration(request); }
        public getStoreInfoResponse1 getStoreInfo(getStoreInfoRequest1 request) { return Channel.getStoreInfo(request); }
        public getCommandsResponse getCommands(getCommandsRequest1 request) { return Channel.getCommands(request); }
        public notifyCommandResultResponse notifyCommandResult(notifyCommandResultRequest1 request) { return Channel.notifyCommandResult(request); }
        public registerModuleResponse registerModule(registerModuleRequest1 request) { return Channel.registerModule(request); }
        public unregisterModuleResponse unregisterModule(unregisterModuleRequest1 request) { return Channel.unregisterModule(request); }
        public checkServiceStatusResponse1 checkServiceStatus(checkServiceStatusRequest request) { return Channel.checkServiceStatus(request); }
    }
}
