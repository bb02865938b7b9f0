using Velneto.RetailPlatform.RemoteN2ROrderTracker.OrderTrackerContract;

namespace Velneto.RetailPlatform.RemoteN2ROrderTracker
{
    // Decouple the .net client created by "Service Reference" so that my code is more readable (do not have to use byRef arg)
    public interface IOrderTrackerClientFactory
    {
        IOrderTrackerUpdate NewOrderTrackerClient(string sN2RMachineName);

        void Close(IOrderTrackerUpdate orderTrackerClient);
    }
}
