/*
 * Controller for the network protocol setup form; it passes the navigator to its kiosk setup base
 * and adds only a logger, an empty entry hook and a pass-through action handler.
 */
namespace Velneto.PM.Views.Network
{
    using Velneto.PM.AppObjects;
    using Velneto.PM.EnablerManagement;
    using Velneto.PM.GUIComponents;
    using Velneto.PM.Views.SelectionViews;
    using Velneto.RetailPlatform.Logging;
    using Microsoft.ApplicationBlocks.UIProcess;
    using System.Windows.Forms;


    public class FormSetupNetworkProtocolController : SetupKioskFormController, FormSetupNetworkProtocol.IController
    {
        private LoggingHelper _logger;

        public FormSetupNetworkProtocolController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormSetupNetworkProtocolController");
        }

        /// <summary>
        /// Does nothing here; being virtual, subclasses can override it to run work on entry.
        /// </summary>
        public virtual void EnteringForm()
        {
        }

        /// <summary>
        /// Only delegates, so actions behave as in the base setup controller.
        /// </summary>
        public override void HandleAction()
        {
            base.HandleAction();
        }
    }
}
