/*
 * Handles poster-printer settings during settings import and export. Export does nothing, while
 * import checks device enablers and, when an Epson poster driver enabler is on, reapplies the
 * current paper cut mode through PrinterConfigurationHelper.
 */
using System;
using System.Xml;
using Velneto.PM.SaveLoadSettings;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.Admin.PrintProductsSetup
{
    class PosterPrinterSettingHelper : ISettingsHelper
    {
        /// <summary>
        /// Export adds no XML and returns null whatever the arguments.
        /// </summary>
        public XmlDocument HelpDuringExport(string path, GroupType setting, bool hasSettingsBeenLoadedYet)
        {
            return null;
        }

        public XmlDocument HelpDuringImport(string path, GroupType setting, bool hasSettingsBeenLoadedYet)
        {
            // Either of the two driver enablers counts as a driver being installed.
            bool epsonDriverInstalled = EnablerManager.IsDeviceEnabled("Epson7880Poster-DriverInstalled") || EnablerManager.IsDeviceEnabled("Epson7800Poster-DriverInstalled");
            // This flag is only logged and does not gate the configuration below.
            bool posterPrinterInstalled = EnablerManager.IsDeviceEnabled("AnyPosterPrinter");
            LoggingHelper logger = new LoggingHelper("PosterPrinterSettingHelper");
            logger.LogInfo("Epson 7880 or 7800 driver installed: {0}", epsonDriverInstalled);
            logger.LogInfo("AnyPosterPrinter: {0}", posterPrinterInstalled);
               
            // Without a driver enabler, import skips printer configuration entirely.
            if (!epsonDriverInstalled)
            {
                return null;
            }   
            try
            {
                // Passes the helper's current PaperCutMode back to SwitchPosterPaperCutMode.
                Velneto.DPS.AppObjects.PrinterConfigurationHelper.SwitchPosterPaperCutMode(Velneto.DPS.AppObjects.PrinterConfigurationHelper.PaperCutMode);
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so import continues normally.
                logger.LogErr("Exception while configuring poster printer: " + ex.ToString());
            }

            // Import returns null on every path.
            return null;
        }
    }
}
