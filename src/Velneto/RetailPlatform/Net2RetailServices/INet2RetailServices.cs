using System;
using System.Linq;

namespace Velneto.RetailPlatform.Net2RetailServices
{
    /// <summary>
    /// The monitoring service of Net2Retail as the fulfillment modules (N2R_FS, N2R_FL) call it: device and module
    /// status and the device's product capabilities (MonitoringService sends them through the request queue).
    /// </summary>
    public interface IMonitoringService
    {
        ResultCode NotifyDeviceStatus(DeviceStatus status, StatusDetail[] details);

        ResultCode NotifyDeviceStatus(DeviceStatus status, StatusDetail[] details, bool forceNotify);

        DeviceStatus LastDeviceStatus { get; }

        ResultCode NotifyModuleStatus(ModuleType module, ModuleStatus status, StatusDetail[] details);

        ModuleType ParseModuleType(string moduleType);

        ResultCode NotifyCapabilities(ModuleType module, ProductDetail[] products);
    }

    /// <summary>
    /// Uploads the device's product catalog to the monitoring service whenever its products change
    /// (ProductCatalogUploader).
    /// </summary>
    public interface IProductCatalogUploader
    {
        void ClearHistory();

        bool IsBackgroundProcessingStarted { get; }

        void Stop();

        void Start();

        void Upload();

        void WaitForFirstUpload(int timeoutMilliseconds);
    }

    /// <summary>
    /// The order service of a fulfillment service (OrderServiceFS): pending orders, their assets, commits and test orders.
    /// </summary>
    public interface IOrderServiceFS
    {
        ResultCode CheckServiceStatus(string netId);

        ResultCode CommitOrder(string orderId, CommitType commitType, string netId, ref string token);

        ResultCode GetAsset(string orderId, string assetId, string netId, out string mimeType, out byte[] assetData);

        ResultCode GetAsset(string orderId, Asset asset, string netId, string filename, out string mimeType);

        ResultCode GetAssetList(string orderId, string netId, out Asset[] assetList);

        ResultCode GetPendingOrders(string netId, Action<string, ResultCode, PendingOrder[]> callback);

        ResultCode RequestTestOrder(TestOrderItem[] testOrderItems, string netId, out string orderId);
    }

    /// <summary>
    /// The repository service of Net2Retail as the device uses it (Repository): the service's state, the net
    /// configuration, the device's configuration, its modules and the results of the commands it ran.
    /// </summary>
    public interface IRepository
    {
        ResultCode CheckServiceStatus();

        string ContactURL { get; }

        ResultCode GetNetConfig();

        ResultCode RegisterModule(ModuleType module);

        ResultCode UnregisterModule(ModuleType module, UnregisterReasonCode reasonCode, string reasonDetails);

        ResultCode GetConfiguration();

        ResultCode NotifyCommandResult(string commandId, CommandStatus status, string details, CommandTimes times);
    }

    /// <summary>
    /// The device's registration with Net2Retail (DeviceRegistry): register, confirm, cancel, unregister.
    /// </summary>
    public interface IDeviceRegistry
    {
        DeviceRegistry_RegisterResponse Register(string submitterID, string countryCode, string deviceType);

        DeviceRegistry_RegisterResponse Reregister();

        ResultCode ConfirmRegistration(string confirmationToken);

        ResultCode CancelRegistrationRequest();

        ResultCode Unregister(UnregisterReasonCode reasonCode, string reasonDetails);

        void DeviceHasBeenUnregistered();
    }

    /// <summary>
    /// The device's heartbeat to the repository (Heartbeat): a worker that beats at the configured interval while
    /// Net2Retail runs, or a single Pulse.
    /// </summary>
    public interface IHeartbeat
    {
        bool IsAlive { get; }

        bool Runnable { get; }

        bool Automatic { get; set; }

        void Start();

        void Beat();

        void Stop();

        ResultCode Pulse();
    }

    /// <summary>
    /// Whether Net2Retail runs on this device: whoever runs it (the store server) pauses, resumes or stops it, and
    /// the workers that follow it (Heartbeat.Automatic) start and stop with these events.
    /// </summary>
    public class Net2RetailStatus
    {
        private static readonly Net2RetailStatus mInstance = new Net2RetailStatus();

        public static Net2RetailStatus Instance
        {
            get { return mInstance; }
        }

        public event StatusEventHandler Resume;

        public event StatusEventHandler Pause;

        public event StatusEventHandler Stop;
    }
}
