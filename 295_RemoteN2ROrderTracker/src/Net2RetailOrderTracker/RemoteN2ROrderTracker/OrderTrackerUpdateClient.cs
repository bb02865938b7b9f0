using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Velneto.RetailPlatform.RemoteN2ROrderTracker.OrderTrackerContract
{
    /// <summary>
    /// The client of the Net2Retail machine's order tracker (IOrderTrackerUpdate), as the service reference generates it:
    /// the binding comes from the named endpoint of the program's configuration, the address is given.
    /// </summary>
    public class OrderTrackerUpdateClient : ClientBase<IOrderTrackerUpdate>, IOrderTrackerUpdate
    {
        public OrderTrackerUpdateClient(string endpointConfigurationName, EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public OrderTrackerUpdateClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public void QueueFlowNotification(FlowNotificationEvent evnt, int nOrderId)
        {
            Channel.QueueFlowNotification(evnt, nOrderId);
        }
    }
}
