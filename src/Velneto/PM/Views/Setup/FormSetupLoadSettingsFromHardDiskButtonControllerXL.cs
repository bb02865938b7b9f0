using System;
using System.Xml;
using Velneto.PM.Views.SelectionViews;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Config;
using Velneto.PM.SaveLoadSettings;
using Velneto.PM.SettingsManifestManager;
using EpxGlobals;
using EPXCONFIGLib;
using System.IO;
using System.Text;
using Velneto.PM.CommonForms;

using Velneto.RetailPlatform.Logging;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Media;
using Velneto.PM.CMSSupport;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.Views.Setup
{
	/// <summary>
	/// Button controller that loads saved settings from the hard disk safe location.
	/// </summary>
	internal class FormSetupLoadSettingsFromHardDiskButtonController : GenericWorkflowButtonController
	{
		LoggingHelper _logger;		

		// the safe location for saved settings
		private string SAFE_SETTINGS_LOCATION = "{SettingsSafeLocation}";

		#region Constructors

		public FormSetupLoadSettingsFromHardDiskButtonController(Navigator navigator) : base(navigator)
		{			
			_logger = new LoggingHelper("FormSetupLoadSettingsFromHardDiskButtonController");
		}

		#endregion

		#region Public Methods

		/// Used to determine whether the button can be visible/highlited/enabled.
		/// If for some reason the UIP cannot be launched when the button is pressed,
		/// this function must return false.
		public override bool CanLaunchUIP()
		{
			// we can't load settings when CMS/ECMS is locked
			if (EnablerManager.IsDeviceEnabled("CMS") && (CMSLockAgentHelper.IsLocked == true))
			{
				return false;
			}

			// safe route to save Kiosk specific settings
			string safeLocation = PathAccessor.Qualify(SAFE_SETTINGS_LOCATION);
			string[] projects = SaveLoadSettingsMgr.Instance.GetAvailableSettingsGroupsToLoad(safeLocation);

			return (projects != null) && (projects.Length > 0);
		}

        public override void LaunchUIP()
		{
			// Display the status form
			PleaseWaitDialogXL pw = new PleaseWaitDialogXL();
			pw.Visible = true;
            pw.BringToFront();
			pw.SetLabelText("FormGenericSaveLoadSetupInfo.LoadProgress");
			pw.Update();

			// safe route to save Kiosk specific settings
			string safeLocation = PathAccessor.Qualify(SAFE_SETTINGS_LOCATION);
			string[] projects = SaveLoadSettingsMgr.Instance.GetAvailableSettingsGroupsToLoad(safeLocation);

			// delete the temp directory
			SaveLoadSettingsMgr.Instance.EmptyOutTempLocation();

			// copy the settings to the temp directory
			foreach(String project in projects)
			{
				SaveLoadSettingsMgr.Instance.CopyToTempLocation(safeLocation, project);
			}

			// load the settings from the temporary location
			XmlDocument document = SaveLoadSettingsMgr.Instance.LoadSettings(SaveLoadSettingsMgr.Instance.TemporaryLocation, projects, false);

			if(document != null)			
			{
				// an error occured during the loading process
				_logger.LogErr("FormSetupLoadSettingsFromHardDiskButtonController:  Error occurred while loading the settings from the hard disk.  Some settings may not be loaded.  Look at the errors.txt file in the safe location for additional hints");

				// write out the error to a document
				WriteToFile(Path.Combine(safeLocation, "errors.txt"), document);
			}			

			// settings were loaded, now save if we need to make settings loaded
			SettingsManifestMgr settingsMgr = new SettingsManifestMgr();
			settingsMgr.SettingsWereLoaded();

			// close the status form
			pw.Visible = false;
			pw.Dispose();
			pw = null;

			// inform the operator to restart the station
			KioskMessageBoxXL box = new KioskMessageBoxXL();

			box.LabelDatabaseKeys = "Common.OK";
			box.ButtonDatabaseKeys = "Dialog.Button.OK";
			box.BackgroundDatabaseKey = (document != null) ? "Dialog.Background.Alert" : "Dialog.Background.Info";

			StringBuilder messageText = new StringBuilder();

			messageText.Append(MediaSupport.Instance.GetTextString((document != null) ? "FormGenericSaveLoadSetupInfo.LoadErrorPart1" : "FormSetupLoadSettingsFromHardDiskButtonController.LoadOK"));

			box.MessageText = messageText.ToString();

			// show the status form
			box.ShowDialog();
			box.Dispose();
			box = null;

			// Restart.
			IEpxConfig config = new EpxConfigClass();
			((IEpxConfigGoByeBye)config).CloseAllDatabaseConnectionsImmediately();
			config = null;

			SystemManagementUtils.ShutDown(ShutDownOption.Restart);
			base.LaunchUIP ();
		}

		#endregion

		#region Private Helper Methods

	    private void WriteToFile(string safeLocation, XmlDocument errors)
		{
			XmlWriterSettings settings = new XmlWriterSettings();

			settings.CloseOutput = true;
			settings.Indent = true;
			settings.ConformanceLevel = ConformanceLevel.Document;
			settings.Encoding = Encoding.Unicode;
			settings.IndentChars = "\t";
			settings.NewLineHandling = NewLineHandling.Entitize;

			ConfigUtil.SaveToFile(errors, safeLocation, settings, delegate(EventSeverity sev, string msg) { _logger.LogEvent(sev, EventCategory.ControlFlow, msg); });
		}

		#endregion
	}
}
