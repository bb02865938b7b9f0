/*
 * Subclasses of CfgImportExport that run the base import or export and then do follow-up work for
 * one area. That work covers refreshing photobook database items, reconciling auto startup and
 * shutdown values with the BIOS and the scheduler, and re-applying hold recipes per destination.
 * It also covers carrying the CMS relock day count through the exported file and restoring system
 * volume. Some subclasses edit the file before the base import, which writes the configuration,
 * and act on the result after it returns.
 */
using System;
using System.Text;
using Velneto.RetailPlatform.Logging;
using System.Xml;
using System.IO;
using Velneto.RetailPlatform.Config;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.MultiheadHelper;

using Velneto.PM.Views.Setup;
using Velneto.PM.EnablerManagement;
using Velneto.PM.CMSSupport;
using Velneto.RetailPlatform.Media;


namespace Velneto.PM.SaveLoadSettings
{
    public class BasicCfgImportExport : CfgImportExport
    {
        /// <summary>
        /// Separate logger for this class; the inherited _log keeps the base "CfgImportExport" name
        /// here.
        /// </summary>
        private LoggingHelper _logger;
        public BasicCfgImportExport()
        {
            _logger = new LoggingHelper("BasicCfgImportExport");

        }

        /// <summary>
        /// An exception from the base import propagates before the photobook refresh. A refresh
        /// failure is only logged, so the base result is still returned.
        /// </summary>
        public override XmlDocument ImportConfig(string filename, SettingType setting)
        {
            XmlDocument errorFile = null;
            // call base to import the CfgImportExport file
            errorFile = base.ImportConfig(filename, setting);

            // Update all of our content so that it matches the resolution of the current printertype
            // ONLY LOCAL CONTENT wil be updated
            try
            {
                PhotoBookHelper.Instance.UpdateAllPhotobookDatabaseItems();
            }
            catch
            {
                _logger.LogErr("Problem updating photobook database items");
            }
            return errorFile;
        }
    }

    public class AutoShutdownStartupCfgImportExport : CfgImportExport
    {
        public AutoShutdownStartupCfgImportExport()
        {
             _log = new LoggingHelper("AutoShutdownStartupCfgImportExport");
        }



        /// <summary>
        /// If an AddValue named AutoStartupEnabled appears anywhere in the file, it is removed and
        /// the edited document is saved to a temp file. The base import then reads that temp file
        /// instead, so the caller's file is left as it was. The scheduler job is refreshed after
        /// the import whatever its outcome.
        /// </summary>
        public override XmlDocument ImportConfig(string filename, SettingType setting)
        {
            bool turnOffAutoShutdown = false;
            bool onlyBIOS = false;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(filename);
            if (doc == null)
            {
                _log.LogErr("Could not Import settings.  No document passed in.");
            }
            else 
            {
                try 
                {
                    XmlNode autoStartupDataElement = doc.DocumentElement.SelectSingleNode("//AddValue[@Name='AutoStartupEnabled']");
                    if (autoStartupDataElement != null)
                    {
                        // Boolean.Parse accepts "true" or "false" in any case and throws on other
                        // text. The catch below then leaves filename unchanged, so the original
                        // file, still containing AutoStartupEnabled, is imported.
                        bool autoStartupEnabled = Boolean.Parse(autoStartupDataElement.InnerText);
                        // there is no such config value in PM 2.0, make sure exported settings disable this flag
                        autoStartupDataElement.ParentNode.RemoveChild(autoStartupDataElement);

                        // The BIOS save is flagged only when startup is disabled and
                        // AutoShutdownEnabled is true.
                        if (!autoStartupEnabled)
                        {
                            autoStartupDataElement = doc.DocumentElement.SelectSingleNode("//AddValue[@Name='AutoShutdownEnabled']");
                            if (autoStartupDataElement != null)
                            {
                                bool autoShutDownEnabled = Boolean.Parse(autoStartupDataElement.InnerText);
                                if (autoShutDownEnabled)
                                {
                                    turnOffAutoShutdown = true;
                                }
                            }
                        }

                        // onlyBIOS records that filename now points at a temp file that must be
                        // deleted afterwards.
                        onlyBIOS = true;
                        filename = GetTempFilename();
                        doc.Save(filename);
                    }
                 }
                catch (Exception exc)
                {
                    _log.LogErr("ImportConfig: {0}", exc.ToString());

                }
            }            
           
            // The import uses the temp file when one was written, otherwise the caller's file.
            XmlDocument errorDoc = base.ImportConfig(filename, setting);
            if (errorDoc == null)
            {
                // The temp file is deleted only when the base import returned null. Otherwise it
                // stays in the temp directory.
                if (onlyBIOS)
                {
                    File.Delete(filename);
                }
                // only update BIOS Software
                // turn off AutoShutdown and keep AutoStartup settings in place                
                if (turnOffAutoShutdown)
                {
                    // Reached only after a null error document and when the file disabled startup
                    // but enabled shutdown.
                    AutoShutdownStartupSettings.SaveToBIOSIfCapable();
                }
            }
               

            // Reset Auto Startup/ shutdown job in case settings have changed
            AutoShutdownStartupHelper.updateJobInScheduler();
            
            return errorDoc;
        }
        public string GetTempFilename()
        {
            // GetTempPath ends with a directory separator, so plain concatenation with a GUID
            // gives a unique file name.
            return Path.GetTempPath() + Guid.NewGuid().ToString() + ".xml";
        }
    }

    // PrintHoldImportExportSettings provides a specialized CfgImportExport.ImportConfig.
    public class PrintHoldImportExportSettings : CfgImportExport
    {
        /// <summary>
        /// Config key whose DeviceList value is read as a comma-separated list of device names.
        /// </summary>
        protected string destinationControlConfigset = "DestinationControl\\Holding";
        protected string holdPrintsConfigSet = "RpOrderHoldWorkerCfg\\HoldPrints";
        protected string holdCDorDVDConfigSet = "RpOrderHoldWorkerCfg\\HoldCDorDVD";

        public PrintHoldImportExportSettings()
        {
            _log = new LoggingHelper("PrintHoldImportExportSettings");
        }
        
        /// <summary>
        /// Recipes are touched only when the base import returned null. Every device first gets its
        /// DontHold recipe, then local devices that should hold orders get their Hold recipe.
        /// Example: "Kiosk1,Lab" with only Kiosk1 local and holding runs DontHoldKiosk1,
        /// DontHoldLab, HoldKiosk1.
        /// </summary>
        public override XmlDocument ImportConfig(string filename, SettingType setting)
        {
            XmlDocument errorFile = base.ImportConfig(filename, setting);
            if (errorFile == null)
            {
                // Based on settings, place or remove orders.
                string deviceList = Cfg.GetString(destinationControlConfigset, "DeviceList");

				// first pass.  extract the DONTHOLD recipes for all devices
				string[] devNames = deviceList.Split(',');
				// The DontHold pass runs for every name before any Hold recipe is applied.
				foreach(string name in devNames)
					CommonGateHelperClass.HandleAdditionalRequirements("DontHold" + name);

				// second pass. look for HOLD destinations and update the recipe
                foreach (string deviceName in devNames)
                {
                    // Both tests must pass: the destination is local and ShouldHoldOrder returns
                    // true.
                    if (CommonGateHelperClass.IsLocalDestination(deviceName) && (IsEnabled(deviceName)))
                    {
                        string holdOrderPath = string.Format("Hold{0}", deviceName);
                        _log.LogInfo("Updating the " + holdOrderPath + " recipes");

                        CommonGateHelperClass.HandleAdditionalRequirements(holdOrderPath);
                    }
                }
            }
            return errorFile;
        }

        private bool IsEnabled(string dest)
        {
            return CommonGateHelperClass.ShouldHoldOrder(dest);
        }
    }

    public class CMSCfgImportExport : CfgImportExport
    {
        public CMSCfgImportExport()
        {
            _log = new LoggingHelper("CMSCfgImportExport");
        }

        /// <summary>
        /// DaysRemainingUntilRelock is removed from the root because the configuration set does not
        /// accept it. Its text is read after the base import and used to schedule the relock job.
        /// An absent node leaves the day count at 0.
        /// </summary>
        public override XmlDocument ImportConfig(string filename, SettingType setting)
        {
            int daysRemaining = 0;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(filename);

            // remove fields from the xml being imported.  config sets dont allow this field
            XmlNode daysUntilRelockNode = doc.DocumentElement.SelectSingleNode(("DaysRemainingUntilRelock"));
            if (daysUntilRelockNode != null)
            {
                doc.DocumentElement.RemoveChild(daysUntilRelockNode);
                // The file is rewritten in place, so the caller's file no longer holds the node
                // after this import.
                doc.Save(filename);
            }

            // call base to import the CfgImportExport file
            XmlDocument errorDoc = base.ImportConfig(filename, setting);

            // after import, fix up the job scheduler

            try
            {
                if (daysUntilRelockNode != null)
                {
                    // A non-numeric value throws here, inside the same try, so
                    // CreateCMSLockJobIfNeeded is skipped and only the error is logged.
                    daysRemaining = Int32.Parse(daysUntilRelockNode.InnerText);
                    _log.LogInfo("Will be restoring to job scheduled task if needed with {0} days remaining until relock", daysRemaining); 
                }

                // create it if needed
                CreateCMSLockJobIfNeeded(daysRemaining);
            }
            catch (Exception e)
            {
                _log.LogErr("Exception trying to add a CMS relock to job scheduler: " + e.ToString());
            }
            return errorDoc;
        }

        /// <summary>
        /// Acts only when CMS is enabled and unlocked: a positive count schedules relock in that
        /// many days, and zero schedules it in 1 day. A negative count matches neither branch and
        /// schedules nothing. Example: 5 calls UpdateScheduledLockJob(5).
        /// </summary>
        private void CreateCMSLockJobIfNeeded(int daysRemaining)
        {
            if (EnablerManager.IsDeviceEnabled("CMS") && !CMSLockAgentHelper.IsLocked)
            {
                CMSLockAgentHelper helper = new CMSLockAgentHelper();

                if (!CMSLockAgentHelper.IsLocked && daysRemaining > 0)
                {
                    helper.UpdateScheduledLockJob(daysRemaining);
                }
                else if (!CMSLockAgentHelper.IsLocked && daysRemaining == 0)
                {
                    _log.LogErr("CMS is enabled and system is unlocked but days remaining until relock is 0!  Setting to relock in 1 day as precaution. ");
                    helper.UpdateScheduledLockJob(1);
                }
            }
            else
            {
                _log.LogInfo("Not adding CMS relock job scheduled task.  enabled=" + EnablerManager.IsDeviceEnabled("CMS") + " : Locked=" + CMSLockAgentHelper.IsLocked);
            }
        }

        /// <summary>
        /// After the base export writes the file, it is reopened as Name + ".xml", not
        /// destFilename, and the day count is appended and saved. If no file was written, Load
        /// throws and the error is only logged. The base result is returned unchanged.
        /// </summary>
        public override XmlDocument ExportConfig(string dir, SettingType settingToBeSaved)
        {
            // call base to export the CfgImportExport file
            XmlDocument doc = base.ExportConfig(dir, settingToBeSaved);

            // add new nodes to it, and save it, so
            try
            {
                // create a new document with correct serialization
                XmlDocument newDoc = new XmlDocument();
                newDoc.XmlResolver = null;
                string filePath = Path.Combine(PathAccessor.Qualify(dir), settingToBeSaved.Name + ".xml");
                newDoc.Load(filePath);

                // get our data to serialize - in this case, days until relock
                int daysRemaining = 0;
                try
                {
                    // If the day count cannot be read, 0 is exported; a later import turns that
                    // into a 1-day relock when CMS is enabled and unlocked.
                    daysRemaining = CMSLockAgentHelper.GetDaysUntilRelock();
                    _log.LogInfo("ExportConfig: saving node for DaysRemainingUntilRelock {0}", daysRemaining); 
                }
                catch (Exception)
                {
                    daysRemaining = 0;
                    _log.LogErr("ExportingConfig: exception retrieving DaysRemainingUntilRelock.  Using days=0"); 
                }

                // write it out to configsetexport file

                XmlNode daysUntilRelockNode = CreateNode(newDoc, "DaysRemainingUntilRelock", "DaysRemainingUntilRelock", daysRemaining.ToString());
                // The node sits directly under the root, which is where the import override looks
                // for it.
                newDoc.DocumentElement.AppendChild(daysUntilRelockNode);
                newDoc.Save(filePath);
            }
            catch (Exception e)
            {
                _log.LogErr("ExportConfig {0}", e.ToString()); 
            }
            return doc;
        }

    }

    public class AudioCfgImportExport : CfgImportExport
    {
        public AudioCfgImportExport()
        {
            _log = new LoggingHelper("AudioCfgImportExport");
        }

        // restores system volume after the import
        public override XmlDocument ImportConfig(string filename, SettingType setting)
        {
            // Volume is restored whatever error document the base import returns, but not if the
            // base import throws.
            XmlDocument xmlDoc = base.ImportConfig(filename, setting);

            _log.LogInfo("Restoring system volume.");
            AudioHelper.RestoreSystemVolume();
            return xmlDoc;
        }
    }


}
