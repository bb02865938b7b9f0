using System;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ProductSupport;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Base of the product settings objects (lab, thermal, hub, BTC, poster): checks that a configured
    /// product (a default or favorite size) still exists for the media type, else answers the default.
    /// "none" and empty values are kept as they are.
    /// </summary>
    public class BaseProductSettings
    {
        private static LoggingHelper _log = new LoggingHelper("BaseProductSettings");

        public BaseProductSettings()
        {
        }

        /// <summary>The product if it has a destination of that media type, else the default.</summary>
        protected string validate(string product, string mediaType, string defaultProduct)
        {
            return Validate(product, mediaType, defaultProduct, false);
        }

        /// <summary>The product if it has a destination of that media type (with enabledOnly: an enabled one), else the default.</summary>
        protected string validate(string product, string mediaType, string defaultProduct, bool enabledOnly)
        {
            return Validate(product, mediaType, defaultProduct, enabledOnly);
        }

        /// <summary>The product if it is enabled on a destination of that media type, else the default.</summary>
        protected string validateLocalEnabled(string product, string mediaType, string defaultProduct)
        {
            return Validate(product, mediaType, defaultProduct, true);
        }

        private string Validate(string product, string mediaType, string defaultProduct, bool enabledOnly)
        {
            if (product == null)
                return defaultProduct;
            if (product.Length == 0 || product.ToLower() == "none")
                return product;
            try
            {
                string[] destinations;
                bool ok = enabledOnly
                    ? ProductSupportMgr.Mgr.GetProductDestinationsAvailable(product, mediaType, out destinations)
                    : ProductSupportMgr.Mgr.GetProductDestinations(product, mediaType, out destinations);
                if (ok && (destinations == null || destinations.Length == 0))
                {
                    _log.LogInfo("Product {0} has no {1} destination: {2} instead", product, mediaType, defaultProduct);
                    return defaultProduct;
                }
            }
            catch (Exception e)
            {
                _log.LogWarn("Cannot check product {0} for {1}: {2}", product, mediaType, e.Message);
            }
            return product;
        }
    }
}
