using System;
using System.Text;
using System.IO;
using Velneto.RetailPlatform;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
    public class UninstallEnablersHelper
    {

        #region Static Members
        /// <summary>
        /// Logger
        /// </summary>
        private static LoggingHelper Logger = null;

        private static string EnablerManagerCS = "EnablerManager";
        private static string EnablerSection = Path.Combine(EnablerManagerCS, "Enablers");
        private static string PlatforVerStr = "PlatformVer";
        private static string ListOfUninstallEnablersStr = "ListOfUninstallCandidates";
        private static string EnablerRegistryCS = "EnablerRegistry";
        private static string UninstallStatusStr = "UninstallStatus";
        private static string EnabledStr = "Enabled";
        private static string ErrorFilePathStr = "UninstallFileLocation";
        #endregion

        public UninstallEnablersHelper()
        {
            Logger = new LoggingHelper("UninstallEnablersHelper");
        }

        public static string[] GetListOfEnablersToUninstall()
        {
            string strList = Cfg.GetString(EnablerManagerCS, ListOfUninstallEnablersStr, "");
            if ((strList == null) || (strList == ""))
            {
                return null;
            }

            return strList.Split(',');
        }

        /// <summary>
        /// Gets and sets the installstatus of system
        /// </summary>
        public static bool CurrentSystemUninstallStatus
        {
            get
            {
                if (Cfg.ValueExists(EnablerRegistryCS, UninstallStatusStr))
                    return Cfg.GetBool(EnablerRegistryCS, UninstallStatusStr);

                //if there are no entries in the registry, we would definitly assume something went wrong. we set the value to false
                // to indicate that the system is not in uninstall state. In this case there should be some error flags already set.
                //This situation happens when the registry is never refreshed, for some reason!.
                Cfg.SetBool(EnablerRegistryCS, UninstallStatusStr, false);
                return false;
            }
            set
            {
                Cfg.SetBool(EnablerRegistryCS, UninstallStatusStr, value);
            }
        }

        /// <summary>
        ///  Set the enabler info in the registry
        /// </summary>
        /// <param name="enablerLoc">Enabler file location</param>
        /// <param name="val">value to be set. true / false</param>
        public static void SetUninstallFlag(string enablerLoc, bool val)
        {
            string keyPath = Path.Combine(EnablerRegistryCS, enablerLoc);
            if (Cfg.KeyExists(keyPath))
            {
                Cfg.SetInt(keyPath, EnabledStr, val ? 0 : 1); // write inverse value tpo it to reflect in registry as installed or not
            }
        }

        public static string ErrorLogFile
        {
            get
            {
                return Cfg.GetString(EnablerManagerCS, ErrorFilePathStr, "");
            }
        }

        /// <summary>
        /// Gets the platform version text 
        /// </summary>
        public static string GetPlaformVerText(string enablerName)
        {
            string keyPath = Path.Combine(EnablerSection, enablerName);
            return Cfg.GetString(keyPath, PlatforVerStr, "");
        }
    }
}
