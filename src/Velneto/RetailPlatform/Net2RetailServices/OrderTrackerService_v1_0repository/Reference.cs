namespace Velneto.RetailPlatform.Net2RetailServices.OrderTrackerService_v1_0repository {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://namespace.fulfillment.example/repository/v1_0/OrderTrackerService", ConfigurationName="OrderTrackerService_v1_0repository.OrderTrackingService_v1_0")]
    public interface OrderTrackingService_v1_0 {
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://namespace.fulfillment.example/repository/v1_0/OrderTrackerService/submitOrderStatus" +
            "", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderTrackerService_v1_0repository.FaultMessage), Action="http://namespace.fulfillment.example/repository/v1_0/OrderTrackerService/submitOrderStatus" +
            "", Name="invalidNetIdFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderTrackerService_v1_0repository.FaultMessage), Action="http://namespace.fulfillment.example/repository/v1_0/OrderTrackerService/submitOrderStatus" +
            "", Name="invalidStatusFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderTrackerService_v1_0repository.FaultMessage), Action="http://namespace.fulfillment.example/repository/v1_0/OrderTrackerService/submitOrderStatus" +
            "", Name="internalFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderTrackerService_v1_0repository.FaultMessage), Action="http://namespace.fulfillment.example/repository/v1_0/OrderTrackerService/submitOrderStatus" +
            "", Name="invalidCountryFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderTrackerService_v1_0repository.FaultMessage), Action="http://namespace.fulfillment.example/repository/v1_0/OrderTrackerService/submitOrderStatus" +
            "", Name="invalidOrderIdFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderTrackerService_v1_0repository.FaultMessage), Action="http://namespace.fulfillment.example/repository/v1_0/OrderTrackerService/submitOrderStatus" +
            "", Name="invalidSubmitterIdFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Velneto.RetailPlatform.Net2RetailServices.OrderTrackerService_v1_0repository.submitOrderStatusResponse submitOrderStatus(Velneto.RetailPlatform.Net2RetailServices.OrderTrackerService_v1_0repository.submitOrderStatusRequest1 request);
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://namespace.fulfillment.example/repository/v1_0/OrderTrackerService")]
    public enum submitOrderStatusRequestSeverity {
        
        /// <remarks/>
        INFO,
        
        /// <remarks/>
        WARNING,
        
        /// <remarks/>
        ERROR,
        
        /// <remarks/>
        FATAL,
    }
}
namespace Velneto.RetailPlatform.Net2RetailServices.OrderTrackerService_v1_0net {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://namespace.fulfillment.example/net/v1_0/OrderTrackerService", ConfigurationName="OrderTrackerService_v1_0net.OrderTrackingService_v1_0")]
    public interface OrderTrackingService_v1_0 {
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://namespace.fulfillment.example/net/v1_0/OrderTrackerService/submitOrderStatus" +
            "", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderTrackerService_v1_0net.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderTrackerService/submitOrderStatus" +
            "", Name="invalidNetIdFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderTrackerService_v1_0net.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderTrackerService/submitOrderStatus" +
            "", Name="invalidStatusFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderTrackerService_v1_0net.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderTrackerService/submitOrderStatus" +
            "", Name="internalFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderTrackerService_v1_0net.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderTrackerService/submitOrderStatus" +
            "", Name="invalidCountryFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderTrackerService_v1_0net.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderTrackerService/submitOrderStatus" +
            "", Name="invalidOrderIdFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderTrackerService_v1_0net.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderTrackerService/submitOrderStatus" +
            "", Name="invalidSubmitterIdFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Velneto.RetailPlatform.Net2RetailServices.OrderTrackerService_v1_0net.submitOrderStatusResponse submitOrderStatus(Velneto.RetailPlatform.Net2RetailServices.OrderTrackerService_v1_0net.submitOrderStatusRequest1 request);
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://namespace.fulfillment.example/net/v1_0/OrderTrackerService")]
    public enum submitOrderStatusRequestSeverity {
        
        /// <remarks/>
        INFO,
        
        /// <remarks/>
        WARNING,
        
        /// <remarks/>
        ERROR,
        
        /// <remarks/>
        FATAL,
    }
}

namespace Velneto.RetailPlatform.Net2RetailServices.OrderTrackerService_v1_0repository
{
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Xml.Serialization;

    // The messages of the Net2Retail order tracking service (the repository) and its client, as
    // WebServiceRequest_SubmitOrderStatus uses them.

    internal static class Ns
    {
        public const string OrderTracker = "http://namespace.fulfillment.example/repository/v1_0/OrderTrackerService";
    }

    [XmlType(AnonymousType = true, Namespace = Ns.OrderTracker)]
    public partial class FaultMessage : ExceptionHelper.INet2RetailFaultMessage
    {
        public string ErrorCode { get; set; }
        public string DetailCode { get; set; }
        public string Description { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = Ns.OrderTracker)]
    public partial class submitOrderStatusRequestAdditionalData
    {
        public string key;
        public string value;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.OrderTracker)]
    public partial class submitOrderStatusRequestAttachment
    {
        public string name;
        public string type;
        [XmlElement(DataType = "base64Binary")]
        public byte[] metadata;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.OrderTracker)]
    public partial class submitOrderStatusRequestStatusOrderLineData
    {
        public string key;
        public string Value;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.OrderTracker)]
    public partial class submitOrderStatusRequestStatusOrderLine
    {
        public string id;
        public string qty;
        public string productCode;
        [XmlElement("data")]
        public submitOrderStatusRequestStatusOrderLineData[] data;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.OrderTracker)]
    public partial class submitOrderStatusRequestStatus
    {
        public string status;
        [XmlElement("orderLine")]
        public submitOrderStatusRequestStatusOrderLine[] orderLine;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.OrderTracker)]
    public partial class submitOrderStatusRequest
    {
        public string submitterId;
        public string country;
        public string retailerId;
        public string retailerStoreId;
        public string netId;
        public string orderId;
        public int redoCount;
        [XmlIgnore]
        public bool redoCountSpecified;
        public string status;
        public submitOrderStatusRequestSeverity severity;
        public string detailCode;
        public string description;
        [XmlElement("orderLineStatus")]
        public submitOrderStatusRequestStatus[] orderLineStatus;
        [XmlElement("additionalData")]
        public submitOrderStatusRequestAdditionalData[] additionalData;
        [XmlElement("attachment")]
        public submitOrderStatusRequestAttachment[] attachment;
    }

    [MessageContract(IsWrapped = false)]
    public partial class submitOrderStatusRequest1
    {
        [MessageBodyMember(Namespace = Ns.OrderTracker, Order = 0)]
        [XmlElement(Namespace = Ns.OrderTracker)]
        public submitOrderStatusRequest submitOrderStatusRequest;
    }

    [MessageContract(WrapperName = "submitOrderStatusResponse", WrapperNamespace = Ns.OrderTracker, IsWrapped = true)]
    public partial class submitOrderStatusResponse
    {
    }

    /// <summary>
    /// WCF client of the order tracking service (the repository).
    /// </summary>
    public partial class OrderTrackingService_v1_0Client : ClientBase<OrderTrackingService_v1_0>, OrderTrackingService_v1_0
    {
        public OrderTrackingService_v1_0Client(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public submitOrderStatusResponse submitOrderStatus(submitOrderStatusRequest1 request) { return Channel.submitOrderStatus(request); }
    }
}

namespace Velneto.RetailPlatform.Net2RetailServices.OrderTrackerService_v1_0net
{
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Xml.Serialization;

    // The messages of the Net2Retail order tracking service (a fulfillment net) and its client, as
    // WebServiceRequest_SubmitOrderStatus uses them.

    internal static class Ns
    {
        public const string OrderTracker = "http://namespace.fulfillment.example/net/v1_0/OrderTrackerService";
    }

    [XmlType(AnonymousType = true, Namespace = Ns.OrderTracker)]
    public partial class FaultMessage : ExceptionHelper.INet2RetailFaultMessage
    {
        public string ErrorCode { get; set; }
        public string DetailCode { get; set; }
        public string Description { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = Ns.OrderTracker)]
    public partial class submitOrderStatusRequestAdditionalData
    {
        public string key;
        public string value;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.OrderTracker)]
    public partial class submitOrderStatusRequestAttachment
    {
        public string name;
        public string type;
        [XmlElement(DataType = "base64Binary")]
        public byte[] metadata;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.OrderTracker)]
    public partial class submitOrderStatusRequestStatusOrderLineData
    {
        public string key;
        public string Value;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.OrderTracker)]
    public partial class submitOrderStatusRequestStatusOrderLine
    {
        public string id;
        public string qty;
        public string productCode;
        [XmlElement("data")]
        public submitOrderStatusRequestStatusOrderLineData[] data;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.OrderTracker)]
    public partial class submitOrderStatusRequestStatus
    {
        public string status;
        [XmlElement("orderLine")]
        public submitOrderStatusRequestStatusOrderLine[] orderLine;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.OrderTracker)]
    public partial class submitOrderStatusRequest
    {
        public string submitterId;
        public string country;
        public string retailerId;
        public string retailerStoreId;
        public string netId;
        public string orderId;
        public int redoCount;
        [XmlIgnore]
        public bool redoCountSpecified;
        public string status;
        public submitOrderStatusRequestSeverity severity;
        public string detailCode;
        public string description;
        [XmlElement("orderLineStatus")]
        public submitOrderStatusRequestStatus[] orderLineStatus;
        [XmlElement("additionalData")]
        public submitOrderStatusRequestAdditionalData[] additionalData;
        [XmlElement("attachment")]
        public submitOrderStatusRequestAttachment[] attachment;
    }

    [MessageContract(IsWrapped = false)]
    public partial class submitOrderStatusRequest1
    {
        [MessageBodyMember(Namespace = Ns.OrderTracker, Order = 0)]
        [XmlElement(Namespace = Ns.OrderTracker)]
        public submitOrderStatusRequest submitOrderStatusRequest;
    }

    [MessageContract(WrapperName = "submitOrderStatusResponse", WrapperNamespace = Ns.OrderTracker, IsWrapped = true)]
    public partial class submitOrderStatusResponse
    {
    }

    /// <summary>
    /// WCF client of the order tracking service (a fulfillment net).
    /// </summary>
    public partial class OrderTrackingService_v1_0Client : ClientBase<OrderTrackingService_v1_0>, OrderTrackingService_v1_0
    {
        public OrderTrackingService_v1_0Client(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public submitOrderStatusResponse submitOrderStatus(submitOrderStatusRequest1 request) { return Channel.submitOrderStatus(request); }
    }
}
