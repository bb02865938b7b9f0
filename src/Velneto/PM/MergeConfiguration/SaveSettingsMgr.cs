/*
 * Saves settings in upgrade mode through SaveLoadSettingsMgr. The first SaveSettings overload
 * first writes enabler registry values for devices that EnablerManager reports as enabled, then
 * saves every available settings group. The second overload skips the registry step and saves only
 * the groups the caller names. Instance lazily builds one shared manager, but the public
 * constructor still allows separate instances.
 */
using System.Xml;
using System.IO;

using Velneto.PM.SaveLoadSettings;
using Velneto.PM.EnablerManagement;
using Velneto.PM.AppObjects;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.MergeConfiguration
{
    public class SaveSettingsMgr
    {
        private static SaveSettingsMgr _mgr;

        public SaveSettingsMgr()
        {
        }

        /// <summary>
        /// Created on first read and reused after that.
        /// </summary>
        public static SaveSettingsMgr Instance
        {
            get
            {
                if (_mgr == null)
                {
                    _mgr = new SaveSettingsMgr();
                }

                return _mgr;
            }
        }

        public XmlDocument SaveSettings(string filepath)
        {
            string[] devicesToEnable = new string[] { 
                                              "Sat68XXLP",
                                              "Sat8XXXLP",
                                              "SatLocalCD" };

            foreach (string sat in devicesToEnable)
            {
                // Devices reported as disabled are left untouched. For each enabled one, Enabled
                // is set to 1 and EnablerArgs is overwritten with that device's own enabler name.
                if (EnablerManager.IsDeviceEnabled(sat))
                {
                    string registryName = EnablerManager.GetRegistryNameByEnabler(sat);
                    // The key path is enablerRegistryCS joined with the registry name that
                    // EnablerManager maps from the enabler.
                    string registryPath = Path.Combine(
                                                EnablerConstants.enablerRegistryCS,
                                                registryName);

                    Cfg.SetInt(registryPath, "Enabled", 1);
                    Cfg.SetString(registryPath, "EnablerArgs", sat);
                }
            }

            // MWML is checked first, so if both MWML and MWMF are enabled, only MWML gets a
            // default.
            if (EnablerManager.IsDeviceEnabled("MWML"))
            {
                string registryName = EnablerManager.GetRegistryNameByEnabler("MWML");
                string registryPath = Path.Combine(
                                            EnablerConstants.enablerRegistryCS,
                                            registryName);

                // EnablerArgs is written only when absent, so an existing value is kept: the
                // default is "1" for MWML and "2" for MWMF.
                if (!Cfg.ValueExists(registryPath, "EnablerArgs"))
                {
                    Cfg.SetString(registryPath, "EnablerArgs", "1");
                }
            }
            else if (EnablerManager.IsDeviceEnabled("MWMF"))
            {
                string registryName = EnablerManager.GetRegistryNameByEnabler("MWMF");
                string registryPath = Path.Combine(
                                            EnablerConstants.enablerRegistryCS,
                                            registryName);

                if (!Cfg.ValueExists(registryPath, "EnablerArgs"))
                {
                    Cfg.SetString(registryPath, "EnablerArgs", "2");
                }
            }

            // Runs only after the registry writes above and saves every group that
            // SaveLoadSettingsMgr reports as available.
            return SaveLoadSettingsMgr.Instance.SaveSettings(filepath,
                                                             SaveLoadSettingsMgr.Instance.GetAvailableSettingsGroupsToSave(),
                                                             SaveLoadSettingsMgr.ModeUpgrade);
        }

        public XmlDocument SaveSettings(string filepath, string[] settings)
        {
            // Makes no registry changes and passes an extra false argument.
            return SaveLoadSettingsMgr.Instance.SaveSettings(filepath, settings, SaveLoadSettingsMgr.ModeUpgrade, false);
        }
    }
}
