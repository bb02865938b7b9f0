/*
 * Dialog controller for batch scanner help: built with a Navigator passed to its base class, it
 * turns the dialog's Continue request into a navigation step.
 */
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.CommonForms;

namespace Velneto.PM.Views.Instructions
{
    /// <summary>
    /// Controller for the BatchScannerHelp Dialog
    /// </summary>
    public class BatchScannerHelpDialogController : FormDialogController, BatchScannerHelpDialog.IController
    {
        private LoggingHelper _logger = null;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="navigator"></param>
        public BatchScannerHelpDialogController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("BatchScannerHelpDialogController");
        }

        /// <summary>
        /// Hands the "continue" navigation name to the inherited Navigate, which picks the next
        /// view.
        /// </summary>
        public void Continue()
        {
            Navigate("continue");
        }
    }
}
