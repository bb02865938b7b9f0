namespace Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0 {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS", ConfigurationName="OrderServiceFS_v1_0.OrderServiceFS_v1_0")]
    public interface OrderServiceFS_v1_0 {
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/getPendingOrders", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/getPendingOrders", Name="internalFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/getPendingOrders", Name="invalidRetailerStoreIdFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/getPendingOrders", Name="invalidRetailerIdFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.getPendingOrdersResponse getPendingOrders(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.getPendingOrdersRequest1 request);
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/getAssetList", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/getAssetList", Name="invalidNetIdFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/getAssetList", Name="internalFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/getAssetList", Name="invalidRetailerStoreIdFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/getAssetList", Name="invalidOrderIdFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/getAssetList", Name="invalidRetailerIdFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/getAssetList", Name="invalidRedoCountFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.getAssetListResponse getAssetList(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.getAssetListRequest1 request);
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/getAsset", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/getAsset", Name="internalFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/getAsset", Name="invalidRetailerStoreIdFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/getAsset", Name="invalidOrderIdFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/getAsset", Name="invalidRetailerIdFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/getAsset", Name="invalidRedoCountFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/getAsset", Name="invalidAssetIdFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.getAssetResponse1 getAsset(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.getAssetRequest1 request);
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/commitOrder", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/commitOrder", Name="internalFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/commitOrder", Name="invalidTypeFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/commitOrder", Name="invalidRetailerStoreIdFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/commitOrder", Name="invalidOrderIdFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/commitOrder", Name="invalidRetailerIdFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/commitOrder", Name="notAvailableFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/commitOrder", Name="invalidRedoCountFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.commitOrderResponse1 commitOrder(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.commitOrderRequest1 request);
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/requestTestorder", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/requestTestorder", Name="internalFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/requestTestorder", Name="invalidProductFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/requestTestorder", Name="invalidRetailerStoreIdFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/requestTestorder", Name="invalidRetailerIdFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.requestTestorderResponse1 requestTestorder(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.requestTestorderRequest1 request);
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/resubmitOrder", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/resubmitOrder", Name="invalidNetIdFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/resubmitOrder", Name="internalFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/resubmitOrder", Name="invalidRetailerStoreIdFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/resubmitOrder", Name="invalidRetailerIdFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/resubmitOrder", Name="invalidOrderIdFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.resubmitOrderResponse resubmitOrder(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.resubmitOrderRequest1 request);
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/cancelOrder", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/cancelOrder", Name="invalidNetIdFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/cancelOrder", Name="internalFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/cancelOrder", Name="invalidRetailerStoreIdFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/cancelOrder", Name="invalidRetailerIdFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/cancelOrder", Name="invalidOrderIdFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.cancelOrderResponse cancelOrder(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.cancelOrderRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/checkServiceStatus", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.FaultMessage), Action="http://namespace.fulfillment.example/net/v1_0/OrderServiceFS/checkServiceStatus", Name="internalFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.checkServiceStatusResponse1 checkServiceStatus(Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0.checkServiceStatusRequest request);
    }
}

namespace Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0
{
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Xml.Serialization;

    // The messages of the Net2Retail order service for fulfillment sites (OrderServiceFS_v1_0) and its client, as the
    // WebServiceRequest_* classes use them.

    internal static class Ns
    {
        public const string OrderServiceFS = "http://namespace.fulfillment.example/net/v1_0/OrderServiceFS";
    }

    [XmlType(AnonymousType = true, Namespace = Ns.OrderServiceFS)]
    public partial class FaultMessage : ExceptionHelper.INet2RetailFaultMessage
    {
        public string ErrorCode { get; set; }
        public string DetailCode { get; set; }
        public string Description { get; set; }
    }

    // getPendingOrders

    [XmlType(AnonymousType = true, Namespace = Ns.OrderServiceFS)]
    public partial class getPendingOrdersRequest
    {
        public string retailerId;
        public string retailerStoreId;
    }

    [MessageContract(IsWrapped = false)]
    public partial class getPendingOrdersRequest1
    {
        [MessageBodyMember(Namespace = Ns.OrderServiceFS, Order = 0)]
        [XmlElement(Namespace = Ns.OrderServiceFS)]
        public getPendingOrdersRequest getPendingOrdersRequest;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.OrderServiceFS)]
    public partial class getPendingOrdersResponseOrder
    {
        public string orderId;
        public string netId;
        public int redoCount;
        [XmlIgnore]
        public bool redoCountSpecified;
        public int priority;
        public string type;
        public int size;
        [XmlIgnore]
        public bool sizeSpecified;
    }

    [MessageContract(IsWrapped = false)]
    public partial class getPendingOrdersResponse
    {
        [MessageBodyMember(Name = "getPendingOrdersResponse", Namespace = Ns.OrderServiceFS, Order = 0)]
        [XmlArray("getPendingOrdersResponse", Namespace = Ns.OrderServiceFS)]
        [XmlArrayItem("order", IsNullable = false)]
        public getPendingOrdersResponseOrder[] getPendingOrdersResponse1;
    }

    // getAssetList

    [XmlType(AnonymousType = true, Namespace = Ns.OrderServiceFS)]
    public partial class getAssetListRequest
    {
        public string retailerId;
        public string retailerStoreId;
        public string orderId;
        public int redoCount;
        [XmlIgnore]
        public bool redoCountSpecified;
        public string netId;
    }

    [MessageContract(IsWrapped = false)]
    public partial class getAssetListRequest1
    {
        [MessageBodyMember(Namespace = Ns.OrderServiceFS, Order = 0)]
        [XmlElement(Namespace = Ns.OrderServiceFS)]
        public getAssetListRequest getAssetListRequest;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.OrderServiceFS)]
    public partial class getAssetListResponseAsset
    {
        public string assetId;
        public string type;
        public string url;
        public string checksum;
        public string checksumType;
    }

    [MessageContract(IsWrapped = false)]
    public partial class getAssetListResponse
    {
        [MessageBodyMember(Name = "getAssetListResponse", Namespace = Ns.OrderServiceFS, Order = 0)]
        [XmlArray("getAssetListResponse", Namespace = Ns.OrderServiceFS)]
        [XmlArrayItem("asset", IsNullable = false)]
        public getAssetListResponseAsset[] getAssetListResponse1;
    }

    // getAsset

    [XmlType(AnonymousType = true, Namespace = Ns.OrderServiceFS)]
    public partial class getAssetRequest
    {
        public string retailerId;
        public string retailerStoreId;
        public string orderId;
        public int redoCount;
        [XmlIgnore]
        public bool redoCountSpecified;
        public string assetId;
    }

    [MessageContract(IsWrapped = false)]
    public partial class getAssetRequest1
    {
        [MessageBodyMember(Namespace = Ns.OrderServiceFS, Order = 0)]
        [XmlElement(Namespace = Ns.OrderServiceFS)]
        public getAssetRequest getAssetRequest;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.OrderServiceFS)]
    public partial class getAssetResponse
    {
        public string mimeType;
        [XmlElement(DataType = "base64Binary")]
        public byte[] assetData;
    }

    [MessageContract(IsWrapped = false)]
    public partial class getAssetResponse1
    {
        [MessageBodyMember(Namespace = Ns.OrderServiceFS, Order = 0)]
        [XmlElement(Namespace = Ns.OrderServiceFS)]
        public getAssetResponse getAssetResponse;
    }

    // commitOrder

    [XmlType(AnonymousType = true, Namespace = Ns.OrderServiceFS)]
    public partial class commitOrderRequest
    {
        public string retailerId;
        public string retailerStoreId;
        public string orderId;
        public int redoCount;
        [XmlIgnore]
        public bool redoCountSpecified;
        public string commitType;
        public string token;
    }

    [MessageContract(IsWrapped = false)]
    public partial class commitOrderRequest1
    {
        [MessageBodyMember(Namespace = Ns.OrderServiceFS, Order = 0)]
        [XmlElement(Namespace = Ns.OrderServiceFS)]
        public commitOrderRequest commitOrderRequest;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.OrderServiceFS)]
    public partial class commitOrderResponse
    {
        public string token;
    }

    [MessageContract(IsWrapped = false)]
    public partial class commitOrderResponse1
    {
        [MessageBodyMember(Namespace = Ns.OrderServiceFS, Order = 0)]
        [XmlElement(Namespace = Ns.OrderServiceFS)]
        public commitOrderResponse commitOrderResponse;
    }

    // requestTestorder

    [XmlType(AnonymousType = true, Namespace = Ns.OrderServiceFS)]
    public partial class requestTestorderRequestProduct
    {
        public string code;
        public string quantity;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.OrderServiceFS)]
    public partial class requestTestorderRequest
    {
        public string retailerId;
        public string retailerStoreId;
        [XmlElement("product")]
        public requestTestorderRequestProduct[] product;
    }

    [MessageContract(IsWrapped = false)]
    public partial class requestTestorderRequest1
    {
        [MessageBodyMember(Namespace = Ns.OrderServiceFS, Order = 0)]
        [XmlElement(Namespace = Ns.OrderServiceFS)]
        public requestTestorderRequest requestTestorderRequest;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.OrderServiceFS)]
    public partial class requestTestorderResponse
    {
        public string orderId;
        public int redoCount;
        [XmlIgnore]
        public bool redoCountSpecified;
    }

    [MessageContract(IsWrapped = false)]
    public partial class requestTestorderResponse1
    {
        [MessageBodyMember(Namespace = Ns.OrderServiceFS, Order = 0)]
        [XmlElement(Namespace = Ns.OrderServiceFS)]
        public requestTestorderResponse requestTestorderResponse;
    }

    // resubmitOrder / cancelOrder (no request in the tree sends them)

    [MessageContract(WrapperName = "resubmitOrderRequest", WrapperNamespace = Ns.OrderServiceFS, IsWrapped = true)]
    public partial class resubmitOrderRequest1
    {
    }

    [MessageContract(WrapperName = "resubmitOrderResponse", WrapperNamespace = Ns.OrderServiceFS, IsWrapped = true)]
    public partial class resubmitOrderResponse
    {
    }

    [MessageContract(WrapperName = "cancelOrderRequest", WrapperNamespace = Ns.OrderServiceFS, IsWrapped = true)]
    public partial class cancelOrderRequest1
    {
    }

    [MessageContract(WrapperName = "cancelOrderResponse", WrapperNamespace = Ns.OrderServiceFS, IsWrapped = true)]
    public partial class cancelOrderResponse
    {
    }

    // checkServiceStatus

    [MessageContract(WrapperName = "checkServiceStatusRequest", WrapperNamespace = Ns.OrderServiceFS, IsWrapped = true)]
    public partial class checkServiceStatusRequest
    {
    }

    [XmlType(AnonymousType = true, Namespace = Ns.OrderServiceFS)]
    public partial class checkServiceStatusResponse
    {
        public string status;
    }

    [MessageContract(IsWrapped = false)]
    public partial class checkServiceStatusResponse1
    {
        [MessageBodyMember(Namespace = Ns.OrderServiceFS, Order = 0)]
        [XmlElement(Namespace = Ns.OrderServiceFS)]
        public checkServiceStatusResponse checkServiceStatusResponse;
    }

    /// <summary>
    /// WCF client of the order service of a fulfillment net.
    /// </summary>
    public partial class OrderServiceFS_v1_0Client : ClientBase<OrderServiceFS_v1_0>, OrderServiceFS_v1_0
    {
        public OrderServiceFS_v1_0Client(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public getPendingOrdersResponse getPendingOrders(getPendingOrdersRequest1 request) { return Channel.getPendingOrders(request); }
        public getAssetListResponse getAssetList(getAssetListRequest1 request) { return Channel.getAssetList(request); }
        public getAssetResponse1 getAsset(getAssetRequest1 request) { return Channel.getAsset(request); }
        public commitOrderResponse1 commitOrder(commitOrderRequest1 request) { return Channel.commitOrder(request); }
        public requestTestorderResponse1 requestTestorder(requestTestorderRequest1 request) { return Channel.requestTestorder(request); }
        public resubmitOrderResponse resubmitOrder(resubmitOrderRequest1 request) { return Channel.resubmitOrder(request); }
        public cancelOrderResponse cancelOrder(cancelOrderRequest1 request) { return Channel.cancelOrder(request); }
        public checkServiceStatusResponse1 checkServiceStatus(checkServiceStatusRequest request) { return Channel.checkServiceStatus(request); }
    }
}
