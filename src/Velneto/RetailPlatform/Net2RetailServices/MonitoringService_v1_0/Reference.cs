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

namespace Velneto.RetailPlatform.Net2RetailServices.MonitoringService_v1_0
{
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Xml.Serialization;

    // The messages of the Net2Retail monitoring service (MonitoringService_v1_0) and its client, as the
    // WebServiceRequest_* classes use them.

    internal static class Ns
    {
        public const string Monitoring = "http://namespace.fulfillment.example/repository/v1_0/MonitoringService";
        public const string DeviceStatus = "http://namespace.fulfillment.example/common/v1_0/DeviceStatus";
        public const string ModuleStatus = "http://namespace.fulfillment.example/common/v1_0/ModuleStatus";
        public const string Capabilities = "http://namespace.fulfillment.example/common/v1_0/Capabilities";
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Monitoring)]
    public partial class FaultMessage : ExceptionHelper.INet2RetailFaultMessage
    {
        public string ErrorCode { get; set; }
        public string DetailCode { get; set; }
        public string Description { get; set; }
    }

    // notifyDeviceStatus

    [XmlType(AnonymousType = true, Namespace = Ns.DeviceStatus)]
    public partial class deviceStatusDeviceStatusDetail
    {
        public string key;
        public string value;
        public string description;
    }

    [XmlType(Namespace = Ns.DeviceStatus)]
    public partial class deviceStatus
    {
        public string status;
        [XmlElement("deviceStatusDetail")]
        public deviceStatusDeviceStatusDetail[] deviceStatusDetails;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Monitoring)]
    public partial class notifyDeviceStatusRequest
    {
        public string submitterId;
        public string country;
        public deviceStatus deviceStatus;
    }

    [MessageContract(IsWrapped = false)]
    public partial class notifyDeviceStatusRequest1
    {
        [MessageBodyMember(Namespace = Ns.Monitoring, Order = 0)]
        [XmlElement(Namespace = Ns.Monitoring)]
        public notifyDeviceStatusRequest notifyDeviceStatusRequest;
    }

    [MessageContract(WrapperName = "notifyDeviceStatusResponse", WrapperNamespace = Ns.Monitoring, IsWrapped = true)]
    public partial class notifyDeviceStatusResponse
    {
    }

    // notifyModuleStatus

    [XmlType(AnonymousType = true, Namespace = Ns.ModuleStatus)]
    public partial class moduleStatusModuleStatusDetail
    {
        public string key;
        public string value;
        public string description;
    }

    [XmlType(Namespace = Ns.ModuleStatus)]
    public partial class moduleStatus
    {
        public moduleStatusModule module;
        public moduleStatusStatus status;
        [XmlElement("moduleStatusDetail")]
        public moduleStatusModuleStatusDetail[] moduleStatusDetails;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Monitoring)]
    public partial class notifyModuleStatusRequest
    {
        public string submitterId;
        public string country;
        public moduleStatus moduleStatus;
    }

    [MessageContract(IsWrapped = false)]
    public partial class notifyModuleStatusRequest1
    {
        [MessageBodyMember(Namespace = Ns.Monitoring, Order = 0)]
        [XmlElement(Namespace = Ns.Monitoring)]
        public notifyModuleStatusRequest notifyModuleStatusRequest;
    }

    [MessageContract(WrapperName = "notifyModuleStatusResponse", WrapperNamespace = Ns.Monitoring, IsWrapped = true)]
    public partial class notifyModuleStatusResponse
    {
    }

    // notifyCapabilities

    [XmlType(AnonymousType = true, Namespace = Ns.Capabilities)]
    public partial class capabilitiesProduct
    {
        public string deviceCode;
        public string externalCode;
        public capabilitiesProductStatus status;
        [XmlIgnore]
        public bool statusSpecified;
    }

    [XmlType(Namespace = Ns.Capabilities)]
    public partial class capabilities
    {
        public capabilitiesModule module;
        [XmlArrayItem("product", IsNullable = false)]
        public capabilitiesProduct[] productList;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Monitoring)]
    public partial class notifyCapabilitiesRequest
    {
        public string submitterId;
        public string country;
        public capabilities capabilities;
    }

    [MessageContract(IsWrapped = false)]
    public partial class notifyCapabilitiesRequest1
    {
        [MessageBodyMember(Namespace = Ns.Monitoring, Order = 0)]
        [XmlElement(Namespace = Ns.Monitoring)]
        public notifyCapabilitiesRequest notifyCapabilitiesRequest;
    }

    [MessageContract(WrapperName = "notifyCapabilitiesResponse", WrapperNamespace = Ns.Monitoring, IsWrapped = true)]
    public partial class notifyCapabilitiesResponse
    {
    }

    // submitDiagnosticFile

    [XmlType(AnonymousType = true, Namespace = Ns.Monitoring)]
    public partial class submitDiagnosticFileRequestDiagnosticFile
    {
        public string fileName;
        public string fileType;
        public string fileDescription;
        public string checksum;
        public string checksumType;
        [XmlElement(DataType = "base64Binary")]
        public byte[] file;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Monitoring)]
    public partial class submitDiagnosticFileRequest
    {
        public string submitterId;
        public string country;
        public submitDiagnosticFileRequestDiagnosticFile diagnosticFile;
    }

    [MessageContract(IsWrapped = false)]
    public partial class submitDiagnosticFileRequest1
    {
        [MessageBodyMember(Namespace = Ns.Monitoring, Order = 0)]
        [XmlElement(Namespace = Ns.Monitoring)]
        public submitDiagnosticFileRequest submitDiagnosticFileRequest;
    }

    [MessageContract(WrapperName = "submitDiagnosticFileResponse", WrapperNamespace = Ns.Monitoring, IsWrapped = true)]
    public partial class submitDiagnosticFileResponse
    {
    }

    /// <summary>
    /// WCF client of the monitoring service.
    /// </summary>
    public partial class MonitoringService_v1_0Client : ClientBase<MonitoringService_v1_0>, MonitoringService_v1_0
    {
        public MonitoringService_v1_0Client(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public notifyDeviceStatusResponse notifyDeviceStatus(notifyDeviceStatusRequest1 request) { return Channel.notifyDeviceStatus(request); }
        public notifyModuleStatusResponse notifyModuleStatus(notifyModuleStatusRequest1 request) { return Channel.notifyModuleStatus(request); }
        public notifyCapabilitiesResponse notifyCapabilities(notifyCapabilitiesRequest1 request) { return Channel.notifyCapabilities(request); }
        public submitDiagnosticFileResponse submitDiagnosticFile(submitDiagnosticFileRequest1 request) { return Channel.submitDiagnosticFile(request); }
    }
}
