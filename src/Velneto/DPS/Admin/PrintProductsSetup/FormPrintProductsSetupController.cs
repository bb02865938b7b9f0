/*
 * Backs the print products setup form and handles its Save and Cancel buttons. Both buttons return
 * to the previous screen through HandlePrevious, and Save first calls SaveData with saveMHG set to
 * false.
 */
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;

namespace Velneto.DPS.Admin.PrintProductsSetup
{
    public class FormPrintProductsSetupController : SetupKioskFormController, FormPrintProductsSetup.IController
    {
		private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
        public FormPrintProductsSetupController(Navigator navigator)
            : base(navigator)
        {
          _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormPrintProductsSetupController");
        }

        public virtual void EnteringForm()
        {
        }

        public virtual ViewChange ShouldShowForm()
        {
            // Requests no view change when the form is about to be shown.
            return ViewChange.NoViewChange;
        }

		public void SaveBtnClicked()
		{
			SaveData(false);

			HandlePrevious();
		}

		public void CancelBtnClicked()
		{
			HandlePrevious();
		}

		private void SaveData(bool saveMHG)
		{
		}
    }
}
