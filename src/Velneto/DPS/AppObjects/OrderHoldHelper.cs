/*
 * Reads and writes the order-hold settings stored under one config section: whether satellite and
 * gifting orders are held, and an auto-release delay. Every getter re-reads all three values from
 * config before returning, so changes made elsewhere are seen, while setters write straight to
 * config and rely on that next read.
 */
using System;
using System.Linq;

namespace Velneto.DPS.AppObjects
{
    public class OrderHoldHelper
    {
        /// <summary>
        /// Config section shared by all three keys.
        /// </summary>
        private const string cPathConfig = "DPSHoldOrders";
        private const string cKeyHoldSatelliteOrders = "HoldSatelliteOrders";
        private const string cKeyHoldGiftingOrders = "HoldGiftingOrders";
        private const string cKeyDelayBeforeAutoRelease = "DelayBeforeAutoRelease";

        private bool _bHoldSatelliteOrders;
        private bool _bHoldGiftingOrders;
        private int _nDelayBeforeAutoRelease;

        private Velneto.RetailPlatform.Logging.LoggingHelper _log = new Velneto.RetailPlatform.Logging.LoggingHelper("OrderHoldHelper");

        public OrderHoldHelper()
        {
            ReadConfigSettings();
        }

        public bool HoldSatelliteOrders
        {
            get
            {
                ReadConfigSettings();
                return _bHoldSatelliteOrders;
            }
            set
            {
                // Only config is written here; the cached field is refreshed by the next get.
                Velneto.RetailPlatform.Config.Cfg.SetBool(cPathConfig, cKeyHoldSatelliteOrders, value);
            }
        }

        public bool HoldGiftingOrders
        {
            get
            {
                ReadConfigSettings();
                return _bHoldGiftingOrders;
            }
            set
            {
                Velneto.RetailPlatform.Config.Cfg.SetBool(cPathConfig, cKeyHoldGiftingOrders, value);
            }
        }

        public bool NeedsReleaseButton
        {
            get
            {
                ReadConfigSettings();
                // True when either hold is on, e.g. satellite false and gifting true gives true.
                return _bHoldSatelliteOrders || _bHoldGiftingOrders;
            }
        }

        public int DelayBeforeAutoRelease
        {
            get
            {
                ReadConfigSettings();
                return _nDelayBeforeAutoRelease;
            }
        }

        private void ReadConfigSettings()
        {
            try
            {
                // read settings from config file.
                _bHoldSatelliteOrders = Velneto.RetailPlatform.Config.Cfg.GetBool(cPathConfig, cKeyHoldSatelliteOrders, false);
                _bHoldGiftingOrders = Velneto.RetailPlatform.Config.Cfg.GetBool(cPathConfig, cKeyHoldGiftingOrders, false);
                // Falls back to 3000 when the key is absent.
                _nDelayBeforeAutoRelease = Velneto.RetailPlatform.Config.Cfg.GetInt(cPathConfig, cKeyDelayBeforeAutoRelease, 3000);
            }
            catch (Exception e)
            {
                // Fields read before the failing call keep their new values and later ones keep
                // their old values, which on the first call from the constructor are false, false
                // and 0 rather than 3000.
                _log.LogErr("Exception occurred while accessing the configuration settings. {0}", e.ToString());
            }
        }
    }
}
