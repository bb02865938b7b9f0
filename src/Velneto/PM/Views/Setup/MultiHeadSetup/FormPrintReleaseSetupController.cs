/*
 * Connects the print-release setup form to the shared multi-head settings and to navigation.
 * ReadConfigInfo fills the form's variables from the settings. SaveConfigInfo writes the edited
 * values back and then exports the "PrintRelease" settings group to the exported-settings folder.
 * The touch and launch handlers each navigate to a fixed key. The counter, completion-text and
 * receipt queries pass straight through to the settings helper or MultiHeadSupport.
 */
#region Using directives
using System.Windows.Forms;

using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.DestinationSupport;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.SaveLoadSettings;

#endregion

namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
    public class FormPrintReleaseSetupController : SetupKioskFormController, 
        FormPrintReleaseSetup.IController
    {
        private LoggingHelper _logger;
        /// <summary>
        /// Holds the shared MultiHeadSettingHelper instance, so reads and writes here use the same
        /// settings object as the other setup controllers.
        /// </summary>
        private MultiHeadSettingHelper _settings;
        /// <summary>
        /// Backs ChangesMade. Within this class it is only cleared, by EnteringForm.
        /// </summary>
        private bool _dirty;


        public FormPrintReleaseSetupController(Navigator navigator) : base(navigator)
        {
            _logger = new LoggingHelper("FormPrintReleaseSetupController");
            _settings = MultiHeadSettingHelper.Instance;
        }

        //
        // interface IFormController
        //

        public virtual void EnteringForm()
        {
            // Clears the flag each time the form is entered, so no edits carry over from an
            // earlier visit.
            this.ChangesMade = false;
        }


        public virtual bool ChangesMade
        {
            get { return _dirty; }
            set { _dirty = value; }
        }
        /// <summary>
        /// Overwrites all six ref arguments with the current settings values. Whatever the caller
        /// held before is discarded.
        /// </summary>
        public void ReadConfigInfo(ref bool bTraySensorsinUse,
                                      ref bool bStatusDisplayinUse,
                                      ref bool bBarCodeScannerinUse,
                                      ref bool bApexBarCodeScannerinUse,
                                      ref string strPrintClaimTicket,
                                      ref string strPrinterLoccation)
        {
            bTraySensorsinUse = _settings.TraySensorsInUse;
            bStatusDisplayinUse = _settings.StatusDisplayInUse;
            bBarCodeScannerinUse = _settings.BarCodeScannerInUse;
            bApexBarCodeScannerinUse = _settings.ApexBarCodeScannerInUse;

            strPrintClaimTicket = _settings.PrintClaimTicket;
            strPrinterLoccation = _settings.PrinterLocation;

        }
        /// <summary>
        /// Assigns all six values and the completion text tag to the settings before the export
        /// begins.
        /// </summary>
        public void SaveConfigInfo(bool bTraySensorsinUse,
                                     bool bStatusDisplayinUse,
            bool bBarCodeScannerinUse, bool bApexBarCodeScannerinUse,
                                     string strPrintClaimTicket,
                                     string strPrinterLoccation, 
                                     string completionTextTag)
        {
            _settings.TraySensorsInUse = bTraySensorsinUse;
            _settings.StatusDisplayInUse = bStatusDisplayinUse;
            _settings.BarCodeScannerInUse = bBarCodeScannerinUse;
            _settings.ApexBarCodeScannerInUse = bApexBarCodeScannerinUse;
            _settings.PrintClaimTicket = strPrintClaimTicket;
            _settings.PrinterLocation = strPrinterLoccation;
            _settings.setCompletionTextTagValue(completionTextTag);
            
            // Export the PrintRelease settings
            string folder = PathAccessor.Qualify("{exported-settings}");

            // Exports only the "PrintRelease" group, using the export mode and the path built from
            // the "{exported-settings}" token.
            string[] groups = { "PrintRelease" };
            SaveLoadSettingsMgr mgr = SaveLoadSettingsMgr.Instance;
            var result = mgr.SaveSettings(folder,
                                           groups,
                                           SaveLoadSettingsMgr.ModeExport,
                                           false);
        }

        /// <summary>
        /// Delegates to MultiHeadSupport.Sup rather than to the settings helper.
        /// </summary>
        public bool IsReceiptPrintTurnOn()
        {
            return MultiHeadSupport.Sup.IsReceiptPrintTurnOn();
        }

        public void ThankYouTouched()
        {
            // Each touch handler only navigates with its own key: "thankyou", "startorder" or
            // "endorder".
            this.Navigate("thankyou");
        }

        public void StartOrderTouched()
        {
            this.Navigate("startorder");
        }

        public void EndOrderTouched()
        {
            this.Navigate("endorder");
        }

        public int GetCompletionTextCounts()
        {
            // The completion-text queries below pass straight through to the settings helper.
            // GetCompletionText takes an index and returns that text, and
            // GetOrgCompletionTextIndex supplies one such index.
            return _settings.GetCompletionTextCounts();
        }

        public int GetOrgCompletionTextIndex()
        {
            return _settings.GetOrgCompletionTextIndex();
        }

        public string GetCompletionText(int iCompletionTextIndex)
        {
            return _settings.GetCompletionText(iCompletionTextIndex);
        }

        public void LaunchDeviceBehaviorHold()
        {
            // The device-behavior launchers navigate to "hold", "count" or "gate".
            this.Navigate("hold");
        }

        public void LaunchDeviceBehaviorCount()
        {
            this.Navigate("count");
        }

        public void LaunchDeviceBehaviorGate()
        {
            this.Navigate("gate");
        }

        public override void HandleAction()
        {
            // The action handler calls base.HandlePrevious, so the action button leaves the form
            // the same way as the previous button.
            base.HandlePrevious();
        }

        public override void HandlePrevious()
        {
            base.HandlePrevious();
        }

        public override bool HandleStartOver()
        {
            return base.HandleStartOver();
        }
        #region HandleTimeout override
        //
        // base class override
        //
        public override void HandleTimeout()
        {
            // Keeps the base timeout behavior unchanged.
            base.HandleTimeout ();
        }
        #endregion HandleTimeout override
    }
} // namespace
