/*
 * Serves as the controller for the AirPrint instructions form: it adds the form's nested
 * IController contract to KioskFormController and passes the navigator straight to the base
 * constructor, keeping no state of its own.
 */
using Velneto.RetailPlatform.Device;
using Microsoft.ApplicationBlocks.UIProcess;
using FormAirPrintInstructions = Velneto.PM.Views.Instructions.FormAirPrintInstructions;
using Velneto.PM.Views.Instructions;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Instructions
{
    /// <summary>
    /// Controller for FormAirPrintInstructions.
    /// </summary>
    public class FormAirPrintInstructionsController : KioskFormController, FormAirPrintInstructions.IController
    {
        public FormAirPrintInstructionsController(Navigator navigator) : base(navigator)
        {
        }

        #region IController interface
        /// <summary>
        /// The interface requires this method, but its body is empty, so entering the form triggers
        /// no work in this controller.
        /// </summary>
        public void EnteringForm()
        {
            
        }
        #endregion
    }
}
