using Velneto.PM.Views.Preview;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Upsells
{
    /// <summary>
    /// The kiosk's upsell manager: an upsell the customer took (its product added to the order) is logged and told
    /// to the active upsell helper, which keeps what the customer did with each upsell.
    /// </summary>
    public class UpsellManager
    {
        private static readonly object _lock = new object();
        private static UpsellManager _instance;
        private readonly LoggingHelper _logger = new LoggingHelper("UpsellManager");

        public static UpsellManager Instance
        {
            get
            {
                lock (_lock)
                {
                    if (_instance == null)
                    {
                        _instance = new UpsellManager();
                    }
                    return _instance;
                }
            }
        }

        /// <summary>
        /// The customer took the upsell: its product (instance and product id) was added to the order.
        /// </summary>
        public void UpsellAccepted(string upsellName, int productInstanceID, string productID)
        {
            _logger.LogInfo("Upsell {0} accepted: product {1} ({2})", upsellName, productID, productInstanceID);
            ActiveUpsellHelper.Instance.upsellAccepted(upsellName);
        }
    }
}
