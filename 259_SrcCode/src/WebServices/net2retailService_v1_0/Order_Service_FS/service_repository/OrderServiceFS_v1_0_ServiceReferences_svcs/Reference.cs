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
