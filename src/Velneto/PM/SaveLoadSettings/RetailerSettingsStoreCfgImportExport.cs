using System.Text;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using System.Xml;

namespace Velneto.PM.SaveLoadSettings
{
    public class RetailerSettingsStoreCfgImportExport : CfgImportExport
    {
        // the name of the config set
        private const string DEVICE_CLIENT_INFO = "DeviceClientInfo";
        // the name of the keys under the config set that contains the daemon exposed data
        private const string RETAILER_SETTINGS_STORE = "RetailerSettingsValues\\RetailerInfo";

        // These values are preasigned values to be reused when certain config XML attributes are modified.
        private const string COUNTRY_CODE = "CountryCode";  // country code value name
        private const string COUNTRY_CODE_MAP = "CountryCodeMap"; // key that maps 3 letter country codes
        private const string DEFAULT_ALL_COUNTRY = "ALL"; // used when no country code is mapped

        public RetailerSettingsStoreCfgImportExport()
        {
             _log = new LoggingHelper("RetailerSettingsStoreCfgImportExport");
        }

    
        public override XmlDocument ImportConfig(string filename, SettingType setting)
        {
            // first do a default imports, import values from wxf file to config set
            XmlDocument errorFile = base.ImportConfig(filename, setting);

            string countryCode = Cfg.GetString(RETAILER_SETTINGS_STORE, COUNTRY_CODE, DEFAULT_ALL_COUNTRY);
            Cfg.SetString(DEVICE_CLIENT_INFO, COUNTRY_CODE, ReformatCountryCode(countryCode));

            return errorFile;
        }
         

        /// <summary>
        /// Looks up the three char country code in the country code map, ALL if it is not mapped
        /// </summary>
        private string ReformatCountryCode(string cc3)
        {
            if (Cfg.ValueExists(COUNTRY_CODE_MAP, cc3))
                return Cfg.GetString(COUNTRY_CODE_MAP, cc3);

            return DEFAULT_ALL_COUNTRY;
        }
    }
}
