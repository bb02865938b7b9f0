// Stand-in for the lab manager client (Velneto.RetailPlatform.LabMgr.LabMgrClient, the kiosk's and DPS's link to the maker's
// lab-manager service): there is no lab manager here, so Init and Ping fail and nothing is sent; the order-entry calls,
// made only over a client that started, refuse.
using System;
using LABMANAGERSERVICELib;

namespace Velneto.RetailPlatform.LabMgr
{
    /// <summary>The lab manager's order queue: the orders waiting and in work, with their estimated times (XML).</summary>
    public interface ILmOrderStatus
    {
        bool QueryOrderQueueInformation(string filter, out string xmlOrderQueueInformation);
    }

    public class LabMgrClient : ILmClient, ILmDiagnostics, ILmOrderEntry, ILmOrderStatus
    {
        /// <summary>The order queue: none, there is no lab manager.</summary>
        public bool QueryOrderQueueInformation(string filter, out string xmlOrderQueueInformation)
        {
            xmlOrderQueueInformation = null;
            return false;
        }

        /// <summary>Connects to the lab manager service: false, there is none.</summary>
        public bool Init()
        {
            return false;
        }

        public bool Ping()
        {
            return false;
        }

        public bool PromiseTimeEnabled { get; set; }

        public bool CancelOrder(string orderNumber)
        {
            return false;
        }

        /// <summary>Confirms an order the lab manager took: false, there is no lab manager.</summary>
        public bool ConfirmOrder(string outstr, RpLmSegmentation p1)
        {
            return false;
        }

        /// <summary>The next pickup time the lab manager can promise: none, there is no lab manager.</summary>
        public bool NextAvailablePickupTime(ref object nextPickupTime)
        {
            return false;
        }

        public RpLmResult OrderRequestWithCart(long pickupID, object sc, ref string p2, ref int orderPriority, ref PickupTimeData[] pickupTimeData)
        {
            throw new InvalidOperationException("no lab manager service");
        }

        public void SetNumberOfSegments(string outstr, int p1)
        {
            throw new InvalidOperationException("no lab manager service");
        }
    }

    /// <summary>A pickup time the lab manager promises for an order (OrderRequestWithCart's answer).</summary>
    public class PickupTimeData
    {
        public DateTime PickupTime { get; set; }
    }
}
