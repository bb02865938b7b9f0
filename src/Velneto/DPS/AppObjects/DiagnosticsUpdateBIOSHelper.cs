/*
 * Decides whether a BIOS restore applies to this machine and looks up its configured exe path. The
 * BIOS version text and the computer model are read through WMI and matched against configuration
 * under the RestoreBIOS key. A BIOS-type subkey applies when its model value occurs in the machine
 * model, and its currentBios subkeys are then matched by name against the BIOS text. CanLoadBios
 * reports whether any pair matches, and GetBiosPath returns the exe value under the matched
 * subkey. Each call queries WMI and configuration afresh, with no shared state.
 */
using System;
using System.Management;
using System.Text;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;

namespace Velneto.DPS.AppObjects
{
    public class DiagUpdateBIOSHelper
    {
        private static readonly LoggingHelper _logger = new LoggingHelper("DiagUpdateBIOSHelper");

        /// <summary>
        /// Root config key: each subkey is one BIOS type holding model and systemName values plus a
        /// currentBios subkey.
        /// </summary>
        const string DiagBiosKey = "SetupDiagnosticsPrivate\\RestoreBIOS\\";
        const string ConfigExe = "exe";
        const string ConfigSystemName = "systemName";
        const string ModelName = "model";
        const string BiosPath = "BIOSRegistry";
        const string BiosKey = "SystemBiosVersion";
        const string CurrentBios = "currentBios";

        public DiagUpdateBIOSHelper()
        {
        }

        /// <summary>
        /// Joins every BIOSVersion entry of each Win32_BIOS instance as lines of the form
        /// "BIOSVersion: value", so callers test config names as substrings of the whole text; with
        /// no instances the text is empty.
        /// </summary>
        private static string getBios()
        {
            ManagementObjectSearcher searcher =
                new ManagementObjectSearcher("SELECT * FROM Win32_BIOS");

            ManagementObjectCollection moc = searcher.Get();
            StringBuilder sb = new StringBuilder();
            foreach (ManagementObject mo in moc)
            {
                string[] biosVersions = (string[])mo["BIOSVersion"];
                foreach (string val in biosVersions)
                {
                    sb.AppendLine(string.Format("BIOSVersion: {0}", val));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns the Model of the last Win32_ComputerSystem instance, or an empty string if there
        /// is none.
        /// </summary>
        private static string getModel()
        {
            string model = "";
            ManagementObjectSearcher searcher =
                new ManagementObjectSearcher("SELECT * FROM Win32_ComputerSystem");

            ManagementObjectCollection moc = searcher.Get();
            foreach (ManagementObject mo in moc)
            {
                model = (string)mo["Model"];
            }

            return model;
        }

        public static bool CanLoadBios()
        {
            bool canLoad = false;
            // On these systems the method returns false without querying WMI or configuration.
            if (Sysver.IsMonty || Sysver.IsSlim)
            {
                return canLoad;
            }

            string bios = getBios();
            string model = getModel();

            // loop thru the bios list
            var biosList = Cfg.GetSubKeyNames(DiagBiosKey);
            foreach (var biosType in biosList)
            {
                string biosLocation = DiagBiosKey + biosType;
                string systemName = Cfg.GetString(biosLocation, ConfigSystemName);
                string testForModel = Cfg.GetString(biosLocation, ModelName);
                // Substring test, so an empty configured model matches any machine.
                if (model.Contains(testForModel))
                {
                    string currentBiosLoc = biosLocation + "\\" + CurrentBios;
                    var currentBiosList = Cfg.GetSubKeyNames(currentBiosLoc);
                    foreach (var bios2 in currentBiosList)
                    {
                        // Subkey names match as substrings, e.g. key "A05" matches "BIOSVersion:
                        // XA05B"; the scan continues after a hit.
                        if (bios.Contains(bios2))
                        {
                            canLoad = true;
                        }
                    }
                }
            }

            _logger.LogInfo("CanLoadBIOS - bios: {0}, Model: {1}, canLoad: {2}", bios, model, canLoad);
            return canLoad;
        }

        public static string GetBiosPath()
        {
            string biosPath = "";

            // loop thru the bios list
            var biosList = Cfg.GetSubKeyNames(DiagBiosKey);
            string bios = getBios();
            string model = getModel();
            foreach (var biosType in biosList)
            {
                string biosLocation = DiagBiosKey + biosType;
                string systemName = Cfg.GetString(biosLocation, ConfigSystemName);
                string testForModel = Cfg.GetString(biosLocation, ModelName);
                if (model.Contains(testForModel))
                {
                    string currentBiosLoc = biosLocation + "\\" + CurrentBios;
                    var currentBiosList = Cfg.GetSubKeyNames(currentBiosLoc);
                    foreach (var bios2 in currentBiosList)
                    {
                        if (bios.Contains(bios2))
                        {
                            // Each match overwrites biosPath, so the last match in enumeration
                            // order wins; with no match the result stays empty.
                            string biosBiosLoc = currentBiosLoc + "\\" + bios2;
                            biosPath = Cfg.GetString(biosBiosLoc, ConfigExe);
                        }
                    }
                }
            }
            _logger.LogInfo("GetBIOSPath - bios: {0}, Model: {1}, biosPath: {2}", bios, model, biosPath);

            return biosPath;
        }
    }
}
