/*
 * Performs the shared steps of removing an enabler: it removes its components, deletes the
 * user-mode setting values the enabler registered, and disables it. The enabler's own section
 * under the enabler manager key lists, as subkey names, the value names to delete from five
 * user-mode settings paths. Subclasses add their own cleanup and then call this method. A
 * protected helper reads optional uninstall parameters from the same section.
 */
using System;
using System.IO;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using System.Xml;

namespace Velneto.PM.EnablerManagement
{
    public class BasicUninstaller : IUninstaller
    {
        private const string deviceValueConfig = "DeviceManagerValues\\RBM Name";

        private const string UsermodeHiddenPath = "UserModeRuntime\\Settings\\Hidden";
        private const string UsermodeOnePath = "UserModeRuntime\\Settings\\one";
        private const string UsermodeTwoPath = "UserModeRuntime\\Settings\\two";
        private const string UsermodeSelfAssistPath = "UserModeRuntime\\Settings\\self-assist";
        private const string UsermodeModelessPath = "UserModeRuntime\\Settings\\Modeless";
        private LoggingHelper _log;
        public BasicUninstaller()
        {
            _log = new LoggingHelper("BasicUninstaller");
        }
		
		/// <summary>
		/// Returns true if the enabler was uninstalled, false otherwise.
		/// </summary>
        public virtual bool Uninstall(string enablerName, ref XmlDocument errorFile)
        {
            // Stays true unless an exception is thrown; then the remaining steps in the try block
            // are skipped and false is returned.
            bool retVal = true;
            try
            {
                // Runs first, so if it throws, neither the user-mode cleanup nor the disable step
                // runs.
                EnablerManager.Remove_RBM_Components(enablerName);


                string uninstallpath = Path.Combine(EnablerConstants.enablerManagerCS, EnablerConstants.enablerSectionName);

                uninstallpath = Path.Combine(uninstallpath, enablerName);
                // For enablerName "X" this is "<enablerManagerCS>\<enablerSectionName>\X\Usermode
                // Settings"; if the key is absent, no user-mode values are touched.
                string uninistallUsermode = Path.Combine(uninstallpath, "Usermode Settings");
                if (Cfg.KeyExists(uninistallUsermode))
                {
                    // Each subkey name is treated as a value name and removed from every user-mode
                    // path where it exists; each existence check keeps a delete from running on a
                    // value that is absent.
                    string[] sNames = Cfg.GetSubKeyNames(uninistallUsermode);
                    foreach (string s in sNames)
                    {                        
                        if (Cfg.ValueExists(UsermodeHiddenPath, s))
                        {
                            Cfg.DeleteValue(UsermodeHiddenPath, s);
                        }

                        if (Cfg.ValueExists(UsermodeOnePath, s))
                        {
                            Cfg.DeleteValue(UsermodeOnePath, s);
                        }

                        if (Cfg.ValueExists(UsermodeTwoPath, s))
                        {
                            Cfg.DeleteValue(UsermodeTwoPath, s);
                        }

                        if (Cfg.ValueExists(UsermodeSelfAssistPath, s))
                        {
                            Cfg.DeleteValue(UsermodeSelfAssistPath, s);
                        }

                        if (Cfg.ValueExists(UsermodeModelessPath, s))
                        {
                            Cfg.DeleteValue(UsermodeModelessPath, s);
                        }
                    }

                }

                //Disable the enabler.
                string[] names = new string[1];
                names[0] = enablerName;
                // Gets a one-element array because disableEnabler takes a list of enabler names.
                EnablerManager.disableEnabler(names, false);
            }
            catch (Exception)
            {
                
                // The exception itself is not logged, only the enabler name.
                _log.LogErr("Could not uninstall enabler: " + enablerName);
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Reads a named value from
        /// "&lt;enablerManagerCS&gt;\&lt;enablerSectionName&gt;\&lt;enablerName&gt;\Uninstaller";
        /// it returns "" when the value is missing, so callers cannot tell a missing value from an
        /// empty one.
        /// </summary>
        protected string GetAnyParametersForUninstalling(string enablerName, string val)
        {
            string section = System.IO.Path.Combine(EnablerConstants.enablerManagerCS, EnablerConstants.enablerSectionName);

            section = System.IO.Path.Combine(section, enablerName);
            section = System.IO.Path.Combine(section, "Uninstaller");
            return Cfg.GetString(section, val, "");
        }
    }
}
