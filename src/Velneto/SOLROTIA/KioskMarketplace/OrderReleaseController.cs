/*
 * Builds the HTTPS address of the order release web page and supplies the browser's login
 * credentials, both from configuration, and navigates onward when the screen closes. A mode
 * setting, defaulting to production, picks the configuration branch that supplies the host, path,
 * query parameter names and credentials. The device id and the two-letter country code read from
 * retailer settings feed a SolrerioDevice, whose values fill most query parameters. The view reads
 * InitUrl to start the browser and calls the credentials handler whenever the browser asks to
 * authenticate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.Web;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Solrerio;

namespace Velneto.SOLROTIA.KioskMarketplace
{
    public class OrderReleaseController : BaseController, 
        IOrderReleaseController
    {
        public OrderReleaseController(Navigator navigator)
            : base(navigator)
        {
        }

        protected override string LoggingSource
        {
            get { return "OrderReleaseController"; }
        }

        /// <summary>
        /// Returns only the digits of the configured Knumber, so "K-0042" becomes "0042". A missing
        /// setting is logged and returned as null, and a blank one is logged and returned
        /// unchanged.
        /// </summary>
        protected string SolrerioDeviceId
        {
            get
            {
                string kNumber = null;
                if (Cfg.ValueExists(@"RetailerSettingsValues\Kiosk", "Knumber"))
                    kNumber = Cfg.GetString(@"RetailerSettingsValues\Kiosk", "Knumber");

                if(!String.IsNullOrWhiteSpace(kNumber))
                {
                    kNumber = new string(kNumber.Where(c => char.IsNumber(c)).ToArray());
                }
                else
                {
                    Log.LogErr("get_SolrerioDeviceId - no knumber has been configured for this device in retailer settings. It is not possible to get the order release web page from SOLRERIO without a configured knumber.");
                }

                return kNumber;                
            }
        }

        /// <summary>
        /// A two-character setting is used as is. A value of any other length is looked up by its
        /// full value under CountryCodeMap. A missing setting is logged and replaced by US.
        /// </summary>
        protected string TwoLetterCountryCode
        {
            get
            {
                string countryCode = null;
                if (Cfg.ValueExists(@"RetailerSettingsValues\RetailerInfo", "CountryCode"))
                    countryCode = Cfg.GetString(@"RetailerSettingsValues\RetailerInfo", "CountryCode");

                if (countryCode != null)
                {
                    if (countryCode.Length != 2)
                        countryCode = Cfg.GetString(@"CountryCodeMap", countryCode);
                }
                else
                {
                    Log.LogErr("get_TwoLetterCountryCode - no country code has been configured for this device in retailer settings. It is not possible to get the order release web page from SOLRERIO without a configured country code, substituting 'US'.");
                    countryCode = "US";
                }

                return countryCode;
            }
        }

        /// <summary>
        /// Pulls account information from the configuration and issues the credentials to the browser.
        /// There are two sets of credentials in the configuration (stage and production).  Configuration can
        /// specify which credentials to use.
        /// </summary>
        /// <param name="args">Arguments; takes an output argument.</param>
        public void AuthenticationCredentialsRequestedHandler(WebControlAuthenticationEventArgs args)
        {
            // Mode selects the credential branch, so mode "stage" reads name and password from
            // SolrerioSecure\order-release\stage. Without a mode setting, the production branch is
            // used.
            string mode = Cfg.GetString("SolrerioOrderRelease", "mode", "production");

            string securePath = String.Format(@"SolrerioSecure\order-release\{0}", mode);
            args.IsAuthenticationAllowed = true;
            args.UserName = Cfg.GetString(securePath, "name");
            args.Password = Cfg.GetString(securePath, "password");
        }

        /// <summary>
        /// URL ready to send to the browser's BeginShow method.
        /// </summary>
        public string InitUrl
        {
            get 
            { 
                // Reading both settings here means a missing Knumber or country code is logged
                // each time the URL is built.
                SolrerioDevice solrerioDevice = new SolrerioDevice(this.SolrerioDeviceId, this.TwoLetterCountryCode);

                string mode = Cfg.GetString("SolrerioOrderRelease", "mode", "production");
                // Mode defaults to production, the same default the credentials handler uses.
                string baseConfigPath = "SolrerioOrderRelease" + @"\" + mode;

                UriBuilder uriBuilder = new UriBuilder();
                uriBuilder.Scheme = "https";
                uriBuilder.Host = Cfg.GetString(baseConfigPath, "domain");
                uriBuilder.Path = Cfg.GetString(baseConfigPath, "path");
                
                string paramNamesPath = baseConfigPath + @"\parameter_names";
                // Each value name under parameter_names becomes one query parameter.
                var parameters = Cfg.GetValueNames(paramNamesPath);

                // obtain parameter values
                string value = null;
                var paramValues = new Dictionary<string, string>();
                foreach(string name in parameters)
                {
                    value = null;
                    switch(name)
                    {
                        case "device_id":
                            value = solrerioDevice.DeviceID;                    
                            break;

                        case "language":
                            // get language, e.g. 'en-US'
                            string cultureCode = Cfg.GetString(@"Localization\Language", "Current Language", "English - US");
                            // The language display name selects a Languages entry, and its
                            // CultureCode is then cut at the first hyphen; a code without a hyphen
                            // is kept whole.
                            cultureCode = Cfg.GetString(String.Format(@"Languages\{0}", cultureCode), "CultureCode");
                            // we only need the two alpha chars
                            value = cultureCode.Split('-')[0];
                            break;

                        default:
                            // For any other name, the configured value stored under that name in
                            // parameter_names names the SolrerioDevice property whose string
                            // becomes the parameter value.
                            value = solrerioDevice.GetStringProperty(Cfg.GetString(paramNamesPath, name));
                            break;
                    }

                    paramValues[name] = value;
                }
                                
                // some (in this case all) of the paramer names from the configuration
                // also double as querystring parameter names
                string queryParams = String.Join<string>("&",
                    paramValues.Select<KeyValuePair<string, string>, string>((pair, index) => pair.Key + "=" + (pair.Value != null ? pair.Value : String.Empty)).ToArray<string>());
                // Pairs are joined as name=value with &, and a null value gives an empty value,
                // e.g. device_id=0042&language=en.
                uriBuilder.Query = queryParams;

                // Setting Query and then calling ToString yields the full address, with the query
                // placed after a question mark.
                return uriBuilder.ToString();
            }
        }

        public void Close()
        {
            // Navigates along the continue transition, leaving the order release screen.
            Navigate("continue");
        }
    }
}
