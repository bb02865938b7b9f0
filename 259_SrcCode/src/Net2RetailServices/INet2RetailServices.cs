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
}
