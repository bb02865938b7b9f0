/*
 * Handles the print-release settings group during import. It first saves a copy of the
 * PrintRelease group to the exported-settings area, then copies two flags from
 * PrintReleaseSettings into the RpOrderHoldWorker and TraySensor sections. Errors are collected in
 * an XML document that is created on first use and returned, so null means success. Export does
 * nothing.
 */
using System;
using System.Xml;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.SaveLoadSettings
{
    public class PrintReleaseHelper : ISettingsHelper
    {
        #region Private Fields
        private LoggingHelper _logger;
        #endregion      // Private Fields

        #region Constructors
        public PrintReleaseHelper()
        {
        }
        #endregion      // Constructors

        #region ISettingsHelper implementation
        public XmlDocument HelpDuringImport(string path, GroupType setting, bool hasSettingsBeenLoadedYet)
        {
            XmlDocument warning = null;
            try
            {
                // The inner try keeps a failed export copy from ending the import: it is only
                // logged, never added to the returned document, and the flag copying still runs.
                try
                {
                    // Save a copy of the imported settings in the exported settings area
                    SaveLoadSettingsMgr saveLoadSettingsMgr = SaveLoadSettingsMgr.Instance;
                    saveLoadSettingsMgr.SaveSettings(PathAccessor.Qualify("{exported-settings}"), new string[] { "PrintRelease" }, SaveLoadSettingsMgr.ModeExport, false);
                }
                // catch whatever happens and make sure import keeps going.
                catch (Exception e) { Logger.LogErr("HelpDuringImport: SaveSettings to exported-settings failed, continuing: {0}", e.ToString()); }

                // A missing BarCodeScannerInUse key reads as false. A false return from SetBool
                // records an error, but the TraySensor setting is still attempted.
                if (!Cfg.SetBool("RpOrderHoldWorker", "HoldJobs", Cfg.GetBool("PrintReleaseSettings", "BarCodeScannerInUse", false)))
                {
                    WriteErrorInFile("Error", "Failed to set HoldJobs", ref warning);
                }
                if (!Cfg.SetBool("TraySensor", "UseSensors", Cfg.GetBool("PrintReleaseSettings", "TraySensorsInUse", false)))
                {
                    WriteErrorInFile("Error", "Failed to set UseSensors", ref warning);
                }
            }
            catch (Exception ex)
            {
                // An exception from either Cfg call skips any remaining step, and its message goes
                // into the same document as the SetBool failures.
                WriteErrorInFile("Error", "Exception in HelpDuringImport: " + ex.Message, ref warning);
            }
            return warning;
        }

        public XmlDocument HelpDuringExport(string path, GroupType setting, bool hasSettingsBeenLoadedYet)
        {
            // Null is the success value, so export always reports no errors.
            return null;
        }
        #endregion      // ISettingsHelper implementation

        #region Private Methods
        /// <summary>
        /// The document is passed by ref so the first error creates it with a PrintReleaseHelper
        /// root and later errors append. For example, if both SetBool calls fail, the root gets two
        /// Error children.
        /// </summary>
        private void WriteErrorInFile(string severity, string msg, ref XmlDocument errorDoc)
        {
            if (errorDoc == null)
            {
                errorDoc = new XmlDocument();
                XmlNode errorNode = errorDoc.CreateElement("PrintReleaseHelper");
                errorDoc.AppendChild(errorNode);
            }

            XmlNode node = errorDoc.CreateElement(severity);
            node.InnerText = msg;
            errorDoc.DocumentElement.AppendChild(node);
        }
        #endregion      // Private Methods

        #region Properties
        protected LoggingHelper Logger
        {
            get
            {
                // The constructor leaves _logger null, so the logger is created on first use.
                if (_logger == null)
                {
                    _logger = new LoggingHelper("PrintReleaseHelper");
                }
                return _logger;
            }
        }
        #endregion      // Properties
    }
}
