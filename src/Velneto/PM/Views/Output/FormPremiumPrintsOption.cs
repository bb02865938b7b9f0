/*
 * Kiosk form for choosing premium or basic prints; its controller decides whether the form is
 * shown, supplies label and button texts for each option by a premium flag, and records the option
 * chosen.
 */
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;


namespace Velneto.PM.Views.Output
{
    public class FormPremiumPrintsOption : Microsoft.ApplicationBlocks.UIProcess.KioskFormBase
    {
        #region Properties

        private IController MyController
        {
            // Null when the assigned controller does not implement IController.
            get { return Controller as IController; }
        }

        #endregion Properties

        public FormPremiumPrintsOption()
        {
        }


        #region Service-Controller Interface

        public interface IController
        {
            void EnteringForm();

            ViewChange ShouldShowForm();

            string LabelDatabaseText(bool prem);

            string ButtonDatabaseKey(bool prem);

            void PrintOptionSelected(bool prem);

            string ScreenLabelDatabaseText();
        }

        #endregion
    }
}
