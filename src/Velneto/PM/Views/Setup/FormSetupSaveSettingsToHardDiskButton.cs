/*
 * Saves settings to disk when this setup button is pressed. It shows a wait dialog and asks
 * SaveLoadSettingsMgr to save every group it lists as available, writing to the path
 * PathAccessor.Qualify builds from the location template. It then closes the wait dialog and shows
 * an OK or error message. Control passes to the base workflow only after the user has dismissed
 * that message.
 */
using System.Text;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Config;
using Velneto.PM.SaveLoadSettings;
using Velneto.RetailPlatform.Media;
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Setup
{
    /// <summary>
    /// Summary description for FormSetupSaveSettingsToHardDiskButtonController.
    /// </summary>
    public class FormSetupSaveSettingsToHardDiskButtonController : GenericWorkflowButtonController
    {
        private LoggingHelper _logger;

        // This is the location where the settings should be saved as safe
        private string SAFE_SETTINGS_LOCATION = @"{SettingsSafeLocation}";

        public FormSetupSaveSettingsToHardDiskButtonController(Navigator navigator) 
            : base(navigator) 
        {
            // Create logger
            _logger = new LoggingHelper("FormSetupSaveSettingsToHardDiskButtonController");
        }

        public override void LaunchUIP() 
        {
            // Show Please Wait Interface...
            PleaseWaitDialogXL dlg = new PleaseWaitDialogXL();
            dlg.Visible = true;
            dlg.BringToFront();
            dlg.SetLabelText("FormSetupSaveSettingsToHardDiskButton.SaveProgress");
            // Update forces the dialog to paint now, because SaveSettings runs on this same thread
            // and blocks it until the save returns.
            dlg.Update();

            // Save Text To Say...
            StringBuilder textToSay = new StringBuilder();

            // Both calls go to the shared manager instance. The save covers every group it reports
            // as available, with no user choice.
            System.Xml.XmlDocument result = SaveLoadSettingsMgr.Instance.SaveSettings(
                PathAccessor.Qualify(this.SAFE_SETTINGS_LOCATION),
                SaveLoadSettingsMgr.Instance.GetAvailableSettingsGroupsToSave());

            // The returned document is read as a list of problems. A null result or a root with no
            // child nodes picks the OK text, and any child node under the root picks the error
            // text.
            if (result == null || result.DocumentElement.ChildNodes.Count == 0)
            {
                // Save Operation was Successful...
                textToSay.Append(MediaSupport.Instance.GetTextString("FormSetupSaveSettingsToHardDiskButtonController.SaveOK"));
            }
            else
            {
                // Save Operation was Not Successful...
                textToSay.Append(MediaSupport.Instance.GetTextString("FormSetupSaveSettingsToHardDiskButtonController.SaveError"));
            }

            // Hide Please Wait Interface...
            dlg.Visible = false;
            // The wait dialog is disposed before the message box opens, so the two are never on
            // screen together.
            dlg.Dispose();
            dlg = null;

            // Show Success or Fail MessageBox...
            KioskMessageBoxXL MsgBox = new KioskMessageBoxXL();
            MsgBox.LabelDatabaseKeys = "Common.OK";
            MsgBox.ButtonDatabaseKeys = "Dialog.Button.OK";
            MsgBox.BackgroundDatabaseKey = "Dialog.Background.Info";
            MsgBox.MessageText = textToSay.ToString();
            MsgBox.ShowDialog();
            MsgBox.Dispose();
            MsgBox = null;

            // ShowDialog is modal, so the base launch only runs once the user has closed the
            // result message.
            base.LaunchUIP();
        }
    }
}
