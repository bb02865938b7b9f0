/*
 * Reverses a payment enabler's setup in configuration. It removes the "ThirdParty" enabler list
 * entry and registry key, marks the enabler's recorded devices as disabled, and turns off
 * transaction handling and the Debit payment mode. It then hands off to the base uninstall for
 * component, user-mode and enable-flag cleanup, and returns whatever that base call returns.
 */
using System.IO;
using System.Xml;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.EnablerManagement
{
    public class ACRPaymentUninstaller : BasicUninstaller, IUninstaller
    {
        private const string deviceEnabledConfig = "DeviceManagerValues\\Device Enabled";
        private const string payConfig = "PrivPayProcessing\\GeneralSettings";
        private const string payTypeConfig = "PrivPayProcessing\\GeneralSettings\\InstalledPaymentModes";

        private LoggingHelper _log;

        public ACRPaymentUninstaller()
        {
            _log = new LoggingHelper("ACRPaymentUninstaller");
        }

		/// <summary>
		/// Returns true if the enabler was uninstalled, false otherwise.
		/// </summary>
        public override bool Uninstall(string enablerName, ref XmlDocument errorFile)
        {
            // The list entry and registry key removed here are always those for "ThirdParty",
            // whatever enablerName is passed; a failed list delete is only logged and the
            // uninstall goes on.
            string enabler = "ThirdParty";
            if (Cfg.ValueExists(EnablerConstants.enablerListCS, enabler))
            {
                if (!Cfg.DeleteValue(EnablerConstants.enablerListCS, enabler))
                {
                    _log.LogErr("Could not remove thirdpartyName from the enabler List");
                }
            }

            string regName = EnablerManager.GetRegistryNameByEnabler(enabler);
            // A null or empty registry name skips key deletion, so no key is built from an empty
            // name.
            if (!string.IsNullOrEmpty(regName))
            {
                string key = Path.Combine(EnablerConstants.enablerRegistryCS, regName);
                if (Cfg.KeyExists(key))
                {
                    Cfg.DeleteKey(key);
                }
            }

            string section = Path.Combine(EnablerConstants.enablerManagerCS, EnablerConstants.enablerSectionName);

            // Gives "<enablerManagerCS>\<enablerSectionName>\<enablerName>", the same section the
            // base class reads.
            section = Path.Combine(section, enablerName);
            // now get the devices and set them to false so they are not visible in the user interface.
            if (Cfg.ValueExists(section, "Devices"))
            {
                // The whole Devices string is used as one value name under Device Enabled; an
                // empty string writes nothing.
                string devices = Cfg.GetString(section, "Devices", "");
                if (devices != "")
                {
                    Cfg.SetString(deviceEnabledConfig, devices, "False");
                }
            }

            Cfg.SetString(payConfig, "EnableTransactionHandling", "False");
            Cfg.SetString(payTypeConfig, "Debit", "False");

            // Runs last, after the payment settings are switched off; the result comes only from
            // the base uninstall.
            return base.Uninstall(enablerName, ref errorFile);
        }
    }
}
