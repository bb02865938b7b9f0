/*
 * Serves as the controller behind the thank-you options setup form, mirroring the finish-prints
 * controller. It passes the navigator to its base, keeps a logger, has an empty EnteringForm hook,
 * and lets HandleAction run in the base class with "previous" as its navigate value.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
    public class ControllerPrintReleaseThankYouOptions : KioskFormController, FormPrintReleaseThankYouOptions.IController
    {
        private LoggingHelper _logger;

        public ControllerPrintReleaseThankYouOptions(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("ControllerPrintReleaseThankYouOptions");
        }

        #region IController Members

        /// <summary>
        /// Virtual and empty, so showing the view changes no state unless a subclass overrides it.
        /// </summary>
        public virtual void EnteringForm()
        {
        }

        #endregion

        public override void HandleAction()
        {
            base.HandleAction();
        }

        protected override string ActionNavigateValue
        {
            get
            {
                return "previous";
            }
        }
    }
}
