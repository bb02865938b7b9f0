using System;
using System.Collections.Generic;
using System.Text;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using System.Xml;

namespace Velneto.PM.SaveLoadSettings
{
    public class RetailerSettingsDevCfgImportExport : CfgImportExport
    {
        // the name of the config set
        private const string DEVICE_CLIENT_INFO = "DeviceClientInfo";
        // the name of the keys under the config set that contains the daemon exposed data
        private const string RETAILER_SETTINGS_KIOSK = "RetailerSettingsValues\\Kiosk";

        private const string DEVICE_ID = "DeviceId";            // DeviceClientInfo key for the ESP device is the KIOSK_ID, it's generated from the Knumber
        private const string K_NUMBER = "Knumber";                // Knumber Key used for generating DEVICE_ID

        public RetailerSettingsDevCfgImportExport()
        {
             _log = new LoggingHelper("RetailerSettingsDevCfgImportExport");
        }
    
        public override XmlDocument ImportConfig(string filename, SettingType setting)
        {
            // first do a default imports, import values from wxf file to config set
            XmlDocument errorFile = base.ImportConfig(filename, setting);

            string knumber = Cfg.GetString(RETAILER_SETTINGS_KIOSK, K_NUMBER, "ALL");
            Cfg.SetString(DEVICE_CLIENT_INFO, DEVICE_ID, ReformatKnumber(knumber));

            return errorFile;
        }


        // Alphanumeric reformatting
        // If not a Number, Delete! Digits are never touched.
        private string ReformatKnumber(string kNumber)
        {
            string tempKNumber = string.Copy(kNumber);

            for (int charCounter = 0; charCounter < tempKNumber.Length; charCounter++)
            {
                if (!Char.IsDigit(tempKNumber[charCounter]))
                {
                    tempKNumber = tempKNumber.Remove(charCounter, 1);
                    charCounter--;
                }
            }
            return tempKNumber;
        } 
    }
}
