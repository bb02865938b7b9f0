using System;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.Setup.MultiHeadSetup;

namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
    /// <summary>
    /// Controller for the print release starting prints options form.
    /// </summary>
    public class ControllerPrintReleaseStartingPrintsOptions : KioskFormController, FormPrintReleaseStartingPrintsOptions.IController
    {
        Velneto.RetailPlatform.Logging.LoggingHelper _logger;

        #region Constructors and Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="navigator"></param>
        public ControllerPrintReleaseStartingPrintsOptions(Navigator navigator)
            : base(navigator)
        {

            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("ControllerPrintReleaseStartingPrintsOptions");
        }

        #endregion

        #region IController Members

        /// <summary>
        /// Called when associated form is entered.
        /// </summary>
        public virtual void EnteringForm()
        {
        }

        public override void HandleAction()
        {
            base.HandleAction();
        }

        /// <summary>
        /// Text of Navigator Action value indicating
        /// previous item in workflow
        /// </summary>
        protected override string ActionNavigateValue
        {
            get { return "previous"; }
        }

        #endregion

    }

    public enum MsgDlgYesNo : uint
    {
        ID_ALL = 0,
        ID_YES = 1,
        ID_NO = 2,
        ID_OK = 3,
        // the spellings of the XL setup screens (211_KioskClientSourceXL)
        YesNo = ID_ALL, MMB_YESNO = ID_ALL, Yes = ID_YES, MsgDlgYes = ID_YES, No = ID_NO, NO = ID_NO, OK = ID_OK, MMB_OK = ID_OK
    };
}
