/*
 * Controller for that form. Entering the form does nothing. SaveTo asks the operator to confirm
 * with a two-button dialog. On confirmation it passes the filename and the chosen button on
 * through shared State and navigates to "saveTo".
 */
using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.ProductSupport;

namespace Velneto.PM.Views.Setup
{
    public class FormSetupViewActivityLogController : SetupKioskFormController, FormSetupViewActivityLog.IController
    {
        private LoggingHelper _logger;

		public FormSetupViewActivityLogController(Navigator navigator) : base(navigator) 
        {
            _logger = new LoggingHelper("FormSetupViewActivityLogController");
        }

        public virtual void EnteringForm()
        {
        }

        public void SaveTo(string filename)
        {
            KioskMessageWindowXL dlg = new KioskMessageWindowXL();
            dlg.BackgroundDatabaseKey = "Dialog.Background.Question";
            dlg.MessageDatabaseKey = "FormSetupViewActivityLog.CopyToMedia";
            dlg.LabelDatabaseKeys = "Common.Cancel,FormInputSelect.CDLabel";
            dlg.ButtonDatabaseKeys = "Common.SmallRedCancel,FormOutputProgress.SmallYellowCD";
            dlg.ShowDialog();
            // Only button index 1 continues. Cancel or any other result leaves State untouched and
            // stays on this form.
            if (dlg.ButtonPressed == 1)
            {
                State["SaveFolder"] = filename;
                // The pressed value, 1, is read back as an int destination by
                // FormWriteFolderToCDController.EnteringForm. There it matches neither the disk
                // (0) nor the USB (2) constant.
                State["WriteFolderTo"] = dlg.ButtonPressed;
                Navigate("saveTo");
            }
        }
    }
}
