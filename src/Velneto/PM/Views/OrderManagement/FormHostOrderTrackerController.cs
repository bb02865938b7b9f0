/*
 * Supplies the web-browser controller for the order tracker. It reads the tracker address, store
 * identity values and credentials from configuration and retailer settings, and builds the
 * browser's starting address from them. CreateSettings takes the base settings and, when the
 * SendStoreInfo flag is on, replaces their address with the configured URL plus a query string
 * built from the RetailerID, CountryCode, KNumber and StoreID properties. Each property reads its
 * source again on every access, with no caching. All but SendStoreInfo catch exceptions, log them
 * and return an empty string.
 */
using System;
using System.Windows.Forms;
using Velneto.PM.AppObjects;
using static Velneto.PM.AppObjects.RetailerSettings;
using Velneto.PM.GUIComponents;
using Velneto.PM.WebBrowser;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Net2RetailServices;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.OrderManagement;
using System.Collections.Specialized;
using System.Web;
using Velneto.RetailPlatform.Chromium;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.OrderManagement
{
	/// <summary>
	/// Controller for the order-tracker browser view; apart from its logger it holds no state and
	/// reads everything from configuration on demand.
	/// </summary>
	public class FormHostOrderTrackerController : WebBrowserController
    {
        /// <summary>
        /// Configuration key names; the three path constants already end in a backslash, while
        /// orderTrackerConfig gets one appended where it is used.
        /// </summary>
        private const string orderTrackerConfig = "OrderTrackerPrivate";
        private const string valueURL = "domain";
        private const string valueSendStoreInfo = "SendStoreInfo";
        private const string valueMode = "mode";
        private const string pathKNumberCfg = @"RetailerSettingsValues\Kiosk\";
        private const string pathRetailInfoCfg = @"RetailerSettingsValues\RetailerInfo\";
        private const string pathNet2RetailCfg = @"Net2RetailDynamic\Identity\";
        private const string valueRetailerID = "RetailerID";
        private const string valueStoreID = "StoreID";
        

        LoggingHelper _log = new LoggingHelper("FormHostOrderTracker");

        #region Constructor

        public FormHostOrderTrackerController(Navigator navigator)
            : base(navigator)
        { }
        #endregion Constructor

        #region Local Methods

        public string URL
        {
            get
            {
                try
                {
                    // Two-step lookup: the mode value picks a subkey, so a mode of Test makes the
                    // next line read domain from OrderTrackerPrivate\Test\.
                    string mode = Cfg.GetString(orderTrackerConfig + "\\", valueMode) + "\\";
                    return Cfg.GetString(orderTrackerConfig + "\\" + mode, valueURL);
                }
                catch (Exception ex)
                {
                    _log.LogErr("Exception occurred while getting the configured URL for the Order Tracker. {0}", ex.ToString());
                }
                // Reached only after an exception, so callers get an empty address rather than an
                // error.
                return "";
            }
        }

        public string KNumber
        {
            get
            {
                try
                {
                    RetailerSettingsDefinition def = new RetailerSettingsDefinition("Knumber", pathKNumberCfg);
                    string kNumber = def.CurrentValue;

                    // Remove the "K" prefix and any dashes (if any) so that we're left with just
                    // the numbers.
                    kNumber = kNumber.Replace("K", "");
                    kNumber = kNumber.Replace("-", "");

                    // Replace strips every K and dash, not only a leading one, so K12-345 becomes
                    // 12345; a value made only of those characters ends up empty and is logged as
                    // invalid.
                    if (kNumber.Length > 0)
                    {
                        return kNumber;
                    }
                    else
                    {
                        _log.LogErr("Invalid K-Number {0}.", kNumber);
                    }
                }
                catch (Exception ex)
                {
                    _log.LogErr("Exception occurred while getting the the store's K-Number. {0}", ex.ToString());
                }
                return "";
            }
        }

        public string CountryCode
        {
            get
            {
                try
                {
                    // The country code is read from the retailer settings under RetailerInfo,
                    // unlike RetailerID and StoreID, which come from the Net2RetailDynamic
                    // identity section of the configuration.
                    RetailerSettingsDefinition def = new RetailerSettingsDefinition("CountryCode", pathRetailInfoCfg);
                    return def.CurrentValue;
                }
                catch (Exception ex)
                {
                    _log.LogErr("Exception occurred while getting the country code. {0}", ex.ToString());
                }
                return "";
            }
        }

        public string RetailerID
        {
            get
            {
                string value = "";
                try
                {
                    value = Cfg.GetString(pathNet2RetailCfg, valueRetailerID);
                }
                catch (Exception ex)
                {
                    _log.LogErr("Exception occurred while getting the retailer ID. {0}", ex.ToString());
                    value = "";
                }
                return value;
            }
        }

        public string StoreID
        {
            get
            {
                string value = "";
                try
                {
                    value = Cfg.GetString(pathNet2RetailCfg, valueStoreID);
                }
                catch (Exception ex)
                {
                    _log.LogErr("Exception occurred while getting the store id. {0}", ex.ToString());
                    value = "";
                }
                return value;
            }
        }

        public bool SendStoreInfo
        {
            get
            {
                // Read without a try block, so a configuration failure here is not logged and
                // propagates to CreateSettings.
                return Cfg.GetBool(orderTrackerConfig + "\\", valueSendStoreInfo); 
            }
        }

        protected override BrowserPanelSettings CreateSettings(IWebControl webControl)
        {
            BrowserPanelSettings browserSettings = base.CreateSettings(webControl);

            UriBuilder builder = new UriBuilder(URL);
            // ParseQueryString on an empty string gives an empty collection whose ToString joins
            // its entries URL-encoded as key=value pairs with ampersands, e.g.
            // retailer=R1&country=GB&device_id=12345&retailer_store_id=S7.
            NameValueCollection querystring = HttpUtility.ParseQueryString(string.Empty);

            // When the flag is off, the base settings' address is kept and none of the store
            // values are read.
            if (SendStoreInfo)
            {
                querystring.Add("retailer", RetailerID);
                querystring.Add("country", CountryCode);
                querystring.Add("device_id", KNumber);
                querystring.Add("retailer_store_id", StoreID);

                // Setting Query replaces any query already present in the configured URL; empty
                // values are still sent as empty parameters.
                builder.Query = querystring.ToString();
                browserSettings.Address = builder.ToString();
            }

            return browserSettings;
        }

        public override string AuthenticationPassword
        {
            get
            {
                try
                {
                    // A new PasswordEncryptor supplies the credential on each read; on failure the
                    // error is logged and an empty password is returned.
                    PasswordEncryptor encryptor = new PasswordEncryptor();
                    return encryptor.OTPassword;
                }
                catch (Exception ex)
                {
                    _log.LogErr("Exception occurred while getting the configured Order Tracker password. {0}", ex.ToString());
                }
                return "";
            }
            // The setter ignores assignments, so the value always comes from the getter.
            protected set
            { /* Do Nothing */ }
        }

        public override string AuthenticationUsername
        {
            get
            {
                try
                {
                    // Same pattern as the password: a fresh PasswordEncryptor per read, and an
                    // empty username on failure.
                    PasswordEncryptor encryptor = new PasswordEncryptor();
                    return encryptor.OTUsername;
                }
                catch (Exception ex)
                {
                    _log.LogErr("Exception occurred while getting the configured Order Tracker username. {0}", ex.ToString());
                }
                return "";
            }
            protected set
            { /* Do Nothing */ }
        }
        #endregion Local Methods
    }
}
