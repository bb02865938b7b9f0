using System;
using System.Threading;
using Velneto.RetailPlatform.Instrumentation;
using Velneto.RetailPlatform.SoftwareManifest;

namespace Velneto.RetailPlatform.Net2RetailServices
{
    /// <summary>
    /// Gets the retailer's product catalog from the master data service (the GET_PRODUCT_CATALOG command, and after
    /// a registration) and keeps the catalog version the device has in the software manifest.
    /// </summary>
    public interface IProductCatalogDownloader
    {
        ResultCode DownloadCatalog(string commandDetails, out string notifyDetails, out bool setNotificationStatusBasedOnResult);

        void ForceCatalogUpdate(bool inBackground);

        void RemoveSoftwareManifestCatalogVersionEntry();
    }

    /// <summary>
    /// The Net2Retail product catalog download: asks the master data service for the catalog of the device's
    /// retailer (WebServiceRequest_GetProductCatalog) and records its number and version in the software manifest
    /// (entry "Net2RetailProductCatalog", category NET2RETAIL_CATALOG); a device that leaves Net2Retail loses the entry.
    /// </summary>
    public class ProductCatalogDownloader : IProductCatalogDownloader
    {
        public const string CatalogManifestEntryTitle = "Net2RetailProductCatalog";

        private static readonly ITraceLoggingHelper Log = new Logger("Net2RetailServices.ProductCatalogDownloader");

        /// <summary>
        /// Downloads the catalog. notifyDetails tells what was got (or the first issue met); the command's result is
        /// a warning rather than a success (setNotificationStatusBasedOnResult false) when the catalog had issues.
        /// </summary>
        public ResultCode DownloadCatalog(string commandDetails, out string notifyDetails, out bool setNotificationStatusBasedOnResult)
        {
            setNotificationStatusBasedOnResult = true;
            WebServiceRequest_GetProductCatalog request = new WebServiceRequest_GetProductCatalog(IdentityHelper.ConfiguredRetailerID);
            WebServiceRequestQueueManager.Instance.AddAndWait(request);
            ResultCode result = request.Result;
            if (result != ResultCode.SUCCESS)
            {
                notifyDetails = request.NumberOfIssues > 0 ? request.LastIssue : result.ToString();
                Log.LogErr("Product catalog download failed ({0}): {1}", result, notifyDetails);
                return result;
            }

            UpdateSoftwareManifestCatalogVersionEntry(request.CatalogNumber, request.CatalogVersion);
            notifyDetails = string.Format("Catalog {0} version {1}", request.CatalogNumber, request.CatalogVersion);
            if (request.NumberOfIssues > 0)
            {
                setNotificationStatusBasedOnResult = false;
                notifyDetails += ": " + request.LastIssue;
            }
            Log.LogInfo("Product catalog downloaded: {0}", notifyDetails);
            return result;
        }

        /// <summary>Downloads the catalog now (on a worker thread when inBackground).</summary>
        public void ForceCatalogUpdate(bool inBackground)
        {
            if (inBackground)
                ThreadPool.QueueUserWorkItem(dummy => Download());
            else
                Download();
        }

        public void RemoveSoftwareManifestCatalogVersionEntry()
        {
            ISoftwareManifestSupport manifest = new SoftwareManifestManager();
            if (manifest.Enabled)
                manifest.RemoveEntry(CatalogManifestEntryTitle);
        }

        private void Download()
        {
            try
            {
                string details;
                bool statusFromResult;
                DownloadCatalog(null, out details, out statusFromResult);
            }
            catch (Exception ex)
            {
                Log.LogException(ex, "Exception in ProductCatalogDownloader.ForceCatalogUpdate", new object[] { });
            }
        }

        private static void UpdateSoftwareManifestCatalogVersionEntry(string catalogNumber, int catalogVersion)
        {
            ISoftwareManifestSupport manifest = new SoftwareManifestManager();
            if (!manifest.Enabled)
                return;
            IManifestEntry entry = manifest.GetEntry(ManifestType.Current, CatalogManifestEntryTitle) ?? new ManifestEntry(new SoftwareID(CatalogManifestEntryTitle));
            entry.ISoftwareID.Version = (decimal)catalogVersion;
            entry.ISoftwareID.VersionStr = catalogNumber;
            entry.Category = Category.NET2RETAIL_CATALOG;
            entry.InstallMechanism = InstallMechanism.INTERNET;
            entry.RetainOnUpgrade = true;
            manifest.UpdateEntry(entry);
        }
    }
}
