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
