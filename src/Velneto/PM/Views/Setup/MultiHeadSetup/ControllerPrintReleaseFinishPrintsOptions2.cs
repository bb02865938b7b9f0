/*
 * Serves as the controller behind the finish-prints options setup form, built on the kiosk
 * controller base with the given navigator. EnteringForm does nothing here, and HandleAction
 * defers to the base class, which receives "previous" through the ActionNavigateValue override.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
    public class ControllerPrintReleaseFinishPrintsOptions : KioskFormController, FormPrintReleaseFinishPrintsOptions.IController
    {
        private LoggingHelper _logger;

        public ControllerPrintReleaseFinishPrintsOptions(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("ControllerPrintReleaseFinishPrintsOptions");
        }

        #region IController Members

        /// <summary>
        /// The form's KioskViewActivated calls this through its IController each time the view is
        /// shown; it is virtual so a subclass can load settings there.
        /// </summary>
        public virtual void EnteringForm()
        {
        }

        #endregion

        public override void HandleAction()
        {
            base.HandleAction();
        }

        /// <summary>
        /// Because the base class reads this override, the action button leads back with "previous"
        /// instead of forward.
        /// </summary>
        protected override string ActionNavigateValue
        {
            get
            {
                return "previous";
            }
        }
    }
}
