namespace Velneto.RetailPlatform.RemoteN2ROrderTracker.OrderTrackerContract {


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FlowNotification.Event", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.Net2Retail" +
        "Services")]
    public enum FlowNotificationEvent : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ORDER_STARTED = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PACKAGING_STARTED = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PACKAGING_COMPLETE = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ORDER_CANCELLING = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ORDER_COMPLETE = 4,
    }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        [System.ServiceModel.ServiceContractAttribute(ConfigurationName="OrderTrackerContract.IOrderTrackerUpdate")]
        public interface IOrderTrackerUpdate {
        
            [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOrderTrackerUpdate/QueueFlowNotification", ReplyAction="http://tempuri.org/IOrderTrackerUpdate/QueueFlowNotificationResponse")]
            void QueueFlowNotification(Velneto.RetailPlatform.RemoteN2ROrderTracker.OrderTrackerContract.FlowNotificationEvent evnt, int nOrderId);
    }
}
