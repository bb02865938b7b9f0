using System;
using System.Collections.Generic;

namespace Velneto.RetailPlatform.Net2RetailServices
{
    /// <summary>
    /// An order waiting on a fulfillment net for this device (OrderServiceFS.getPendingOrders).
    /// </summary>
    public class PendingOrder
    {
        public string NetId { get; set; }
        public string NetOrderId { get; set; }
        public int Priority { get; set; }
        public int Size { get; set; }
        public OrderType Type { get; set; }
    }

    /// <summary>
    /// The kind of an asset of an order (OrderServiceFS.getAssetList); a type the device does not know is UNKNOWN.
    /// </summary>
    public enum AssetType
    {
        UNKNOWN,
        ORDER_MANIFEST
    }

    /// <summary>
    /// Collects what was wrong with a product catalog the master data service handed out, for the log.
    /// </summary>
    internal interface IRecordGetProductCatalogIssues
    {
        string NetIdPassedToCall { get; }
        string RetailerId { get; }
        List<string> Issues { get; }
        string LastIssue { get; }
        int NumberOfIssues { get; }
        void RecordIssue(string format, params object[] args);
    }
}
