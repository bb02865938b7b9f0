/*
 * Builds WCF clients that reach the order tracker service on a named machine over net.tcp port
 * 63005, and closes them again, ignoring any error raised while closing.
 */
using System;
using System.ServiceModel;
using Velneto.RetailPlatform.RemoteN2ROrderTracker.OrderTrackerContract;

namespace Velneto.RetailPlatform.RemoteN2ROrderTracker
{
    public class OrderTrackerClientFactory: IOrderTrackerClientFactory
    {
        public OrderTrackerClientFactory()
        {
        }

        public IOrderTrackerUpdate NewOrderTrackerClient(string sN2RMachineName)
        {
            string url = string.Format("net.tcp://{0}:63005/OrderTracker/OrderTracker", sN2RMachineName);
            string endpointConfigName = "NetTcpBinding_IOrderTrackerUpdate";
            // Binding settings come from the named endpoint configuration, and only the address is
            // set here.
            return new OrderTrackerUpdateClient(endpointConfigName, new EndpointAddress(url));
        }

        public void Close(IOrderTrackerUpdate orderTrackerClient)
        {
            if (orderTrackerClient == null)
            {
                return;
            }

            try
            {
                // Objects of other IOrderTrackerUpdate types are left unclosed.
                var client = orderTrackerClient as OrderTrackerUpdateClient;
                if (client != null)
                {
                    client.Close();
                }
            }
            catch (Exception)
            {
            }
        }

    }
}
