using System.Text;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Xml;
using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using Velneto.PM.SaveLoadSettings;
using Velneto.PM.Views.SelectionViews;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.Setup
{
    /// <summary>
    /// Note:
    /// 
    /// This button background process writes all the settings to the following location:
    /// 
    /// {SettingsSafeLocation}
    /// </summary>
    public class FormSetupSaveSettingsToHardDiskButtonController : GenericWorkflowButtonController
    {
        #region Private Members
        private LoggingHelper _logger;

        //a variable based upon the configuration key to point to the location where the safe
        //settings are stored.
        private string SAFE_SETTINGS_LOCATION = "{SettingsSafeLocation}";
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public FormSetupSaveSettingsToHardDiskButtonController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormSetupSaveSettingsToHardDiskButtonController");
        }

        /// <summary>
        /// Invoked when the button is pressed
        /// </summary>
        public override void LaunchUIP()
        {

            PleaseWaitDialog pleaseWait = new PleaseWaitDialog();
            pleaseWait.Visible = true;
            pleaseWait.BringToFront();
            pleaseWait.SetLabelText("FormSetupSaveSettingsToHardDiskButton.SaveProgress");
            pleaseWait.Update();
            

            StringBuilder message = new StringBuilder();
            //attempt to save the settings
            XmlDocument errors = SaveLoadSettingsMgr.Instance.SaveSettings(PathAccessor.Qualify(SAFE_SETTINGS_LOCATION), SaveLoadSettingsMgr.Instance.GetAvailableSettingsGroupsToSave());
            if (errors == null || errors.DocumentElement.ChildNodes.Count == 0)
            {
                message.Append(MediaSupport.Instance.GetTextString("FormSetupSaveSettingsToHardDiskButtonController.SaveOK"));
            }
            else
            {
                message.Append(MediaSupport.Instance.GetTextString("FormSetupSaveSettingsToHardDiskButtonController.SaveError"));
            }

            pleaseWait.Visible = false;
            pleaseWait.Dispose();
            pleaseWait = null;

            KioskMessageWindowXL dialog = new KioskMessageWindowXL();
            dialog.LabelDatabaseKeys = "Common.OK";
            dialog.ButtonDatabaseKeys = "Dialog.Button.OK";
            dialog.BackgroundDatabaseKey = "Dialog.Background.Info";

            dialog.MessageText = message.ToString();
            dialog.ShowDialog();


            //stop other processing and return the focus back to the main menu.
            base.LaunchUIP(); 
        }
    }
}
