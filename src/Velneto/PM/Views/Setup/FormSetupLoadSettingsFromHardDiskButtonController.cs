using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Xml;
using System.Xml.Schema;
using EPXCONFIGLib;
using Velneto.PM.CommonForms;
using Velneto.PM.SaveLoadSettings;
using Velneto.PM.Views.SelectionViews;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.PM.SettingsManifestManager;
using Velneto.PM.AppObjects;
using Velneto.PM.EnablerManagement;
using Velneto.PM.CMSSupport;

namespace Velneto.PM.Views.Setup
{
    internal class FormSetupLoadSettingsFromHardDiskButtonController : GenericWorkflowButtonController
    {
        #region Private Members
        private LoggingHelper _logger;

        //a variable based upon the configuration key to point to the location where the safe
        //settings are stored.
        private string SAFE_SETTINGS_LOCATION = "{SettingsSafeLocation}";
        #endregion

        public FormSetupLoadSettingsFromHardDiskButtonController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormSetupLoadSettingsFromHardDiskButtonController");
        }

        /// <summary>
        /// Whether allows to show the UIP or not.
        /// </summary>
        /// <returns></returns>
        public override bool CanLaunchUIP()
        {
            if (EnablerManager.IsDeviceEnabled("CMS"))
            {
                if (CMSLockAgentHelper.IsLocked)
                {
                    return false;
                }
            }
            //we know we have a setting to load if there is at least one settings group available in
            //the {SettingsSafeLocation} directory.
            String safeLocation = PathAccessor.Qualify(SAFE_SETTINGS_LOCATION);
            string[] availableGroups = SaveLoadSettingsMgr.Instance.GetAvailableSettingsGroupsToLoad(safeLocation);
            return (availableGroups != null && availableGroups.Length > 0);
        }

        /// <summary>
        /// Invoked when the button is pressed
        /// </summary>
        public override void LaunchUIP()
        {
            //show our message to the user that his settings are being loaded.
            PleaseWaitDialog pleaseWait = new PleaseWaitDialog();
            pleaseWait.Visible = true;
            pleaseWait.BringToFront();
            pleaseWait.SetLabelText("FormGenericSaveLoadSetupInfo.LoadProgress");
            pleaseWait.Update();

            //get our settings down on the local hard drive.
            String safeLocation = PathAccessor.Qualify(SAFE_SETTINGS_LOCATION);
            string[] availableGroups = SaveLoadSettingsMgr.Instance.GetAvailableSettingsGroupsToLoad(safeLocation);

            //first erase out our temp directory
            SaveLoadSettingsMgr.Instance.EmptyOutTempLocation();

            //then, copy our groups from the safe location to the temp location
            foreach (string group in availableGroups)
            {
                SaveLoadSettingsMgr.Instance.CopyToTempLocation(safeLocation, group);
            }

            //and finally, load our settings from the temp location.
            XmlDocument errors = SaveLoadSettingsMgr.Instance.LoadSettings(SaveLoadSettingsMgr.Instance.TemporaryLocation, availableGroups, false);
            if (errors != null)
            {
                _logger.LogErr("FormSetupLoadSettingsFromHardDiskButtonController:  Error occurred while loading the settings from the hard disk.  Some settings may not be loaded.  Look at the error.txt file in the safe location for additional hints");
                WriteToFile(Path.Combine(safeLocation, "errors.txt"), errors);
            }

            // Mark in settings manifest that settings were loaded
            SettingsManifestMgr settingsManifest = new SettingsManifestMgr();
            settingsManifest.SettingsWereLoaded();

            //close our dialog that we are loading settings
            pleaseWait.Visible = false;
            pleaseWait.Dispose();
            pleaseWait = null;


            //and finally show a message to the user whether his settings were loaded OK
            KioskMessageWindowXL okWindow = new KioskMessageWindowXL();
            okWindow.LabelDatabaseKeys = "Common.OK";
            okWindow.ButtonDatabaseKeys = "Dialog.Button.OK";
            okWindow.BackgroundDatabaseKey = (errors != null) ? "Dialog.Background.Alert" : "Dialog.Background.Info";

            StringBuilder message = new StringBuilder();
            message.Append(MediaSupport.Instance.GetTextString((errors != null) ? "FormGenericSaveLoadSetupInfo.LoadErrorPart1" : "FormSetupLoadSettingsFromHardDiskButtonController.LoadOK"));

            okWindow.MessageText = message.ToString();
            okWindow.ShowDialog();

            // Close all connections just in case settings were loaded into the database - this needs to be done before
            // Shutting down the components, because we make our own config manager in this step and we could cause
            // some lockup on restart.
            EpxConfigClass ec = new EpxConfigClass();
            ((IEpxConfigGoByeBye)ec).CloseAllDatabaseConnectionsImmediately();
            ec = null;

            // Restart Kiosk
            SystemManagementUtils.ShutDown(ShutDownOption.kExiTAndReboot);

            //stop other processing and return the focus back to the main menu.
            base.LaunchUIP(); 
        }

        private void WriteToFile(string safeLocation, XmlDocument errors)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.CloseOutput = true;
            settings.Indent = true;
            settings.ConformanceLevel = ConformanceLevel.Document;
            settings.Encoding = Encoding.Unicode;
            settings.IndentChars = "\t";
            settings.NewLineHandling = NewLineHandling.Entitize;

            ConfigUtil.SaveToFile(errors, safeLocation, settings, (sev, msg) => _logger.LogEvent(sev, EventCategory.ControlFlow, msg));
        }
    }
}
