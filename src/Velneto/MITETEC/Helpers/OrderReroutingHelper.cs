using System;
using System.Collections.Generic;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.PM.MIKEObjects;


namespace Velneto.MITETEC.Helpers
{
    /// <summary>
    /// Why an order's prints are rerouted at checkout.
    /// </summary>
    public enum OrderReroutingMethod
    {
        None,
        PrintThreshold,
        PayAtCounter,
        NoSplitOrders
    }

    /// <summary>
    /// How far the reroute of a local destination's prints to its reroute destination has come: the customer's
    /// details are still captured (only what passes the print threshold goes), a reroute was requested, or everything
    /// of the destination is rerouted.
    /// </summary>
    public enum PendingOrderReroutingStatus
    {
        DetailsBeingCaptured,
        RerouteRequestInProgress,
        RerouteAll
    }

    /// <summary>
    /// Reroutes the local prints of an order to another destination at checkout (pay at the counter, a print
    /// threshold of the local destination passed, or an order that may not be split between the kiosk and behind
    /// the counter). Its settings are under OrderRerouting: Enabled, AllowSplitOrders, NotifyCustomerOnPrintThresholdReroute,
    /// ChangePriceOn{PayAtCounter,PrintThreshold,NoSplitOrders}Reroute and {...}RerouteServiceLevel (-1 keeps the
    /// product's service level); each local destination that reroutes is a key under OrderRerouting\Destinations
    /// with RerouteTo (the destination its prints go to), PrintThreshold (prints of the order at which it reroutes;
    /// 0 none) and PendingStatus (a PendingOrderReroutingStatus).
    /// </summary>
    public class OrderReroutingHelper
    {
        private const string Key = "OrderRerouting";
        private const string DestinationsKey = @"OrderRerouting\Destinations";

        private static readonly LoggingHelper _logger = new LoggingHelper("OrderReroutingHelper");
        private static readonly OrderReroutingHelper _instance = new OrderReroutingHelper();

        public static OrderReroutingHelper Instance
        {
            get { return _instance; }
        }

        public bool IsReroutingEnabled
        {
            get { return Cfg.GetBool(Key, "Enabled", false); }
        }

        public bool AllowSplitOrders
        {
            get { return Cfg.GetBool(Key, "AllowSplitOrders", true); }
        }

        public bool NotifyCustomerOnPrintThresholdReroute
        {
            get { return Cfg.GetBool(Key, "NotifyCustomerOnPrintThresholdReroute", true); }
        }

        public bool ChangePriceOnPayAtCounterReroute
        {
            get { return Cfg.GetBool(Key, "ChangePriceOnPayAtCounterReroute", false); }
        }

        public bool ChangePriceOnPrintThresholdReroute
        {
            get { return Cfg.GetBool(Key, "ChangePriceOnPrintThresholdReroute", false); }
        }

        public bool ChangePriceOnNoSplitOrdersReroute
        {
            get { return Cfg.GetBool(Key, "ChangePriceOnNoSplitOrdersReroute", false); }
        }

        public int PayAtCounterRerouteServiceLevel
        {
            get { return Cfg.GetInt(Key, "PayAtCounterRerouteServiceLevel", -1); }
        }

        public int PrintThresholdRerouteServiceLevel
        {
            get { return Cfg.GetInt(Key, "PrintThresholdRerouteServiceLevel", -1); }
        }

        public int NoSplitOrdersRerouteServiceLevel
        {
            get { return Cfg.GetInt(Key, "NoSplitOrdersRerouteServiceLevel", -1); }
        }

        /// <summary>The destination the prints of a local destination are rerouted to; null when it does not reroute.</summary>
        private static string RerouteDestination(string destination)
        {
            if (string.IsNullOrEmpty(destination) || !Cfg.KeyExists(DestinationsKey + "\\" + destination))
                return null;
            string to = Cfg.GetString(DestinationsKey + "\\" + destination, "RerouteTo", null);
            return string.IsNullOrEmpty(to) || string.Equals(to, destination, StringComparison.OrdinalIgnoreCase) ? null : to;
        }

        private static bool IsArchiveMedia(IProductInstance product)
        {
            return product is ICDProductInstance || product is IDVDProductInstance || product is IUSBProductInstance;
        }

        /// <summary>The ordered prints (no disc or USB products) of the order at local destinations that reroute.</summary>
        private static List<IProductInstance> LocalPrints(IProductInstance[] products)
        {
            List<IProductInstance> prints = new List<IProductInstance>();
            if (products != null)
            {
                foreach (IProductInstance product in products)
                {
                    if (product != null && product.Quantity > 0 && !IsArchiveMedia(product) &&
                        RerouteDestination(product.ProductDestination) != null)
                    {
                        prints.Add(product);
                    }
                }
            }
            return prints;
        }

        /// <summary>The number of prints (copies of each item) the order sends to each local destination that reroutes.</summary>
        private static Dictionary<string, int> PrintsByDestination(IProductInstance[] products)
        {
            Dictionary<string, int> prints = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            foreach (IProductInstance product in LocalPrints(products))
            {
                int count;
                prints.TryGetValue(product.ProductDestination, out count);
                prints[product.ProductDestination] = count + product.Quantity * Math.Max(1, product.NumberOfItemsInProduct);
            }
            return prints;
        }

        private static bool HitsPrintThreshold(string destination, int prints)
        {
            int threshold = Cfg.GetInt(DestinationsKey + "\\" + destination, "PrintThreshold", 0);
            return threshold > 0 && prints >= threshold;
        }

        private static PendingOrderReroutingStatus PendingStatus(string destination)
        {
            PendingOrderReroutingStatus status;
            string value = Cfg.GetString(DestinationsKey + "\\" + destination, "PendingStatus", null);
            return Enum.TryParse(value, true, out status) ? status : PendingOrderReroutingStatus.DetailsBeingCaptured;
        }

        public bool OrderHasLocalPrintsForRerouteDestinations(IProductInstance[] products)
        {
            return LocalPrints(products).Count > 0;
        }

        /// <summary>
        /// The pending status of the order's local destinations that reroute: a reroute requested for one of them
        /// goes first, then one rerouting everything.
        /// </summary>
        public PendingOrderReroutingStatus GetPendingRerouteStatusForRerouteDestinations(IProductInstance[] products)
        {
            PendingOrderReroutingStatus result = PendingOrderReroutingStatus.DetailsBeingCaptured;
            foreach (string destination in PrintsByDestination(products).Keys)
            {
                PendingOrderReroutingStatus status = PendingStatus(destination);
                if (status == PendingOrderReroutingStatus.RerouteRequestInProgress)
                    return status;
                if (status == PendingOrderReroutingStatus.RerouteAll)
                    result = status;
            }
            return result;
        }

        public bool OrderHasReroutableDestinationHittingPrintThreshold(IProductInstance[] products)
        {
            foreach (KeyValuePair<string, int> prints in PrintsByDestination(products))
            {
                if (HitsPrintThreshold(prints.Key, prints.Value))
                    return true;
            }
            return false;
        }

        /// <summary>True when the order has a product printed behind the counter.</summary>
        public bool OrderHasBTCProducts(IProductInstance[] products)
        {
            if (products == null)
                return false;
            foreach (IProductInstance product in products)
            {
                if (product == null || product.Quantity <= 0 || string.IsNullOrEmpty(product.ProductDestination))
                    continue;
                try
                {
                    string btc = DestinationMgr.Mgr.GetPropertyForDestination(product.ProductDestination, eDestinationProperty.BehindTheCounter.ToString());
                    if (string.Equals(btc, "true", StringComparison.OrdinalIgnoreCase))
                        return true;
                }
                catch (Exception ex)
                {
                    _logger.LogWarn("OrderHasBTCProducts - destination '{0}': {1}", product.ProductDestination, ex.Message);
                }
            }
            return false;
        }

        /// <summary>The order's disc and USB products at local destinations that reroute.</summary>
        public List<IProductInstance> GetReroutableArchiveMediaProducts(IProductInstance[] products)
        {
            List<IProductInstance> archiveMedia = new List<IProductInstance>();
            if (products != null)
            {
                foreach (IProductInstance product in products)
                {
                    if (product != null && product.Quantity > 0 && IsArchiveMedia(product) &&
                        RerouteDestination(product.ProductDestination) != null)
                    {
                        archiveMedia.Add(product);
                    }
                }
            }
            return archiveMedia;
        }

        /// <summary>
        /// Reroutes the order's local prints: those of a destination whose reroute is forced (or the order may not be
        /// split), requested or rerouting everything; while the customer's details are captured only those of a
        /// destination whose print threshold the order passes. Returns the number of products rerouted.
        /// </summary>
        public int ReroutePrints(IProductInstance[] products, Action<IProductInstance> adjustPricing, int serviceLevel, bool forceReroute)
        {
            int rerouted = 0;
            Dictionary<string, int> printsByDestination = PrintsByDestination(products);
            foreach (IProductInstance product in LocalPrints(products))
            {
                string destination = product.ProductDestination;
                bool reroute = forceReroute || !AllowSplitOrders ||
                    PendingStatus(destination) != PendingOrderReroutingStatus.DetailsBeingCaptured ||
                    HitsPrintThreshold(destination, printsByDestination[destination]);
                if (reroute && Reroute(product, adjustPricing, serviceLevel))
                    rerouted++;
            }
            return rerouted;
        }

        /// <summary>Reroutes disc and USB products; returns the number rerouted.</summary>
        public int RerouteArchiveMedia(List<IProductInstance> products, Action<IProductInstance> adjustPricing, int serviceLevel)
        {
            int rerouted = 0;
            if (products != null)
            {
                foreach (IProductInstance product in products)
                {
                    if (Reroute(product, adjustPricing, serviceLevel))
                        rerouted++;
                }
            }
            return rerouted;
        }

        private static bool Reroute(IProductInstance product, Action<IProductInstance> adjustPricing, int serviceLevel)
        {
            string to = RerouteDestination(product.ProductDestination);
            if (to == null)
                return false;
            _logger.LogInfo("Rerouting product '{0}' from '{1}' to '{2}'", product.ProductID, product.ProductDestination, to);
            product.ProductDestination = to;
            if (serviceLevel >= 0)
                product.SetAttribute("serviceLevel", serviceLevel);
            if (adjustPricing != null)
                adjustPricing(product);
            return true;
        }
    }
}
