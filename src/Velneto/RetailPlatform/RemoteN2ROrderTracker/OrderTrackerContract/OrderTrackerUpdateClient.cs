using System;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;

namespace Velneto.RetailPlatform.RemoteN2ROrderTracker.OrderTrackerContract
{
    /// <summary>
    /// The client of the Net2Retail machine's order tracker (IOrderTrackerUpdate), as the service reference generates it:
    /// the binding is that of the named client endpoint of the program's configuration, the address is given.
    /// </summary>
    public class OrderTrackerUpdateClient : ClientBase<IOrderTrackerUpdate>, IOrderTrackerUpdate
    {
        public OrderTrackerUpdateClient(string endpointConfigurationName, EndpointAddress remoteAddress)
            : base(BindingOf(endpointConfigurationName), remoteAddress)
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

        // The binding of the named client endpoint, read here: Mono's ClientBase finds a named endpoint only where the
        // contract's configuration name is a type name, which this reference's "OrderTrackerContract.IOrderTrackerUpdate" is not.
        private static Binding BindingOf(string endpointConfigurationName)
        {
            ClientSection client = (ClientSection)ConfigurationManager.GetSection("system.serviceModel/client");
            foreach (ChannelEndpointElement endpoint in client.Endpoints)
            {
                if (endpoint.Name == endpointConfigurationName)
                {
                    BindingCollectionElement bindings = ((BindingsSection)ConfigurationManager.GetSection("system.serviceModel/bindings"))[endpoint.Binding];
                    Binding binding = (Binding)Activator.CreateInstance(bindings.BindingType);
                    foreach (IBindingConfigurationElement configured in bindings.ConfiguredBindings)
                    {
                        if (configured.Name == endpoint.BindingConfiguration)
                            configured.ApplyConfiguration(binding);
                    }
                    return binding;
                }
            }
            throw new InvalidOperationException("No client endpoint named " + endpointConfigurationName + " in the configuration");
        }
    }
}
