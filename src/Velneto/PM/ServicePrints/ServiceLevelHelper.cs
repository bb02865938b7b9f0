using System;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.ServicePrints
{
    /// <summary>
    /// Answers which service print (and so which delivery) a task, a session or a product stands for: the task's
    /// State and its session's "session-state" name it by ServicePrintID under "service-print"; the task's service
    /// level is its "service-type".
    /// </summary>
    public class ServiceLevelHelper
    {
        private static LoggingHelper _log = new LoggingHelper("ServiceLevelHelper");

        /// <summary>The settings base of the product setup that prices service levels.</summary>
        public static string ProductSetupConfigBase { get; set; }

        private static ServicePrint FindEnabled(Predicate<ServicePrint> match)
        {
            ServicePrintCollection servicePrints = new ServicePrintCollection();
            servicePrints.Initialize();
            foreach (ServicePrint sp in servicePrints.Values)
            {
                if (sp.IsEnabled && !string.IsNullOrEmpty(sp.ProductId) && match(sp))
                    return sp;
            }
            return null;
        }

        private static ServicePrint FromValue(object value)
        {
            if (value == null)
                return null;
            ServicePrintID id;
            if (!Enum.TryParse(value.ToString(), true, out id) || id == ServicePrintID.NONE)
                return null;
            return (ServicePrint)new ServicePrintCollection()[id];
        }

        /// <summary>True when an enabled service print prints this product (sku).</summary>
        public static bool ProductIsServicePrint(string sku)
        {
            return ServicePrintFromSku(sku) != null;
        }

        /// <summary>True when an enabled service print prints this product at this destination with this delivery.</summary>
        public static bool ProductIsServicePrint(string productId, string destination, Delivery level)
        {
            return GetServicePrint(productId, destination, level) != null;
        }

        /// <summary>True when the task's service print (its State's "service-print") prints this product with this delivery.</summary>
        public static bool ProductIsServicePrint(string productId, string mediaType, Delivery level, State state)
        {
            ServicePrint sp = ServicePrintFromState(state);
            return sp != null && sp.MyDelivery == level && string.Equals(sp.ProductId, productId, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The pricing modifier of the task's service print; empty when the task has none.</summary>
        public static string PricingModifierForServicePrint(State state)
        {
            ServicePrint sp = ServicePrintFromState(state);
            return sp == null || sp.PricingModifier == null ? string.Empty : sp.PricingModifier;
        }

        /// <summary>
        /// The pricing modifier of a service level (ServiceLevel-...) for a product printed at this destination on this
        /// media type, from the product setup's settings (ProductSetupConfigBase\ServiceLevelModifiers: a value per
        /// service level, under a key per destination or media type, or for all); empty when none is set.
        /// </summary>
        public static string PricingModifierForProduct(State state, string destination, string mediaType, Delivery serviceLevel)
        {
            string key = (string.IsNullOrEmpty(ProductSetupConfigBase) ? "ProductSetup" : ProductSetupConfigBase) + @"\ServiceLevelModifiers";
            string level = ((int)serviceLevel).ToString();
            foreach (string scope in new[] { destination, mediaType })
            {
                if (!string.IsNullOrEmpty(scope))
                {
                    string modifier = Cfg.GetString(key + @"\" + scope, level, null);
                    if (!string.IsNullOrEmpty(modifier))
                        return modifier;
                }
            }
            return Cfg.GetString(key, level, string.Empty) ?? string.Empty;
        }

        /// <summary>The enabled service print of this product (sku), or null.</summary>
        public static ServicePrint ServicePrintFromSku(string sku)
        {
            if (string.IsNullOrEmpty(sku))
                return null;
            return FindEnabled(sp => string.Equals(sp.ProductId, sku, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The enabled service print of this product, destination and delivery, or null. A destination that is no
        /// ServicePrintDestination name (a printer destination) leaves the destination out of the match.
        /// </summary>
        public static ServicePrint GetServicePrint(string productId, string destination, Delivery level)
        {
            if (string.IsNullOrEmpty(productId))
                return null;
            ServicePrintDestination wanted = ServicePrintDestination.Kiosk;
            bool anyDestination = string.IsNullOrEmpty(destination) || !Enum.TryParse(destination.Trim(), true, out wanted);
            return FindEnabled(sp => string.Equals(sp.ProductId, productId, StringComparison.OrdinalIgnoreCase)
                && sp.MyDelivery == level
                && (anyDestination || sp.MyServicePrintDestination == wanted));
        }

        /// <summary>The service print with this id.</summary>
        public static ServicePrint GetServicePrint(ServicePrintID id)
        {
            return FromValue(id);
        }

        /// <summary>The service print the task's State names ("service-print"), or null.</summary>
        public static ServicePrint ServicePrintFromState(State state)
        {
            if (state == null || !state.Contains("service-print"))
                return null;
            return FromValue(state["service-print"]);
        }

        /// <summary>The service print the task's session names (its "session-state" "service-print"), or null.</summary>
        public static ServicePrint ServicePrintFromSession(State state)
        {
            try
            {
                ISession session = SessionManager.Instance.GetTaskSession(state.TaskId);
                Hashtable sessionState = session == null ? null : session.GetBusinessObject("session-state") as Hashtable;
                if (sessionState == null)
                    return null;
                return FromValue(sessionState["service-print"]);
            }
            catch (Exception e)
            {
                _log.LogErr("ServicePrintFromSession: {0}", e.ToString());
                return null;
            }
        }

        /// <summary>The delivery of the task's service print; -1 when the task has none.</summary>
        public static Delivery ServicePrintDelivery(State state)
        {
            ServicePrint sp = ServicePrintFromState(state);
            return sp == null ? (Delivery)(-1) : sp.MyDelivery;
        }

        /// <summary>The task's service level (its "service-type"); -1 when it has none.</summary>
        public static Delivery TaskServiceLevel(State state)
        {
            int level;
            if (state != null && state.Contains("service-type") && state["service-type"] != null
                && int.TryParse(state["service-type"].ToString(), out level))
            {
                return (Delivery)level;
            }
            return (Delivery)(-1);
        }
    }
}
