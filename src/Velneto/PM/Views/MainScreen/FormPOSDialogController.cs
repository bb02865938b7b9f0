using System;
using System.Linq;
using Microsoft.ApplicationBlocks.UIProcess;

using System.Collections;

using Velneto.PM.Common;
using Velneto.PM.Common.Session;

using Velneto.PM.AppObjects;

using Velneto.RetailPlatform.Payment;
using Velneto.RetailPlatform.Config;

using Velneto.PM.OrderManagementSupport;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.CriticalPathSolutions;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.MainScreen
{
    /// <summary>
    /// Controller class for the POSDialog form. This form is only shown when the ZALSALIO loading page
    /// has displayed and PricePro is enabled, and either the POS or the CPS isn't ready to respond to requests.
    /// </summary>
    public class FormPOSDialogController : KioskFormController,
        FormPOSDialog.IController
    {
        #region Public interface

        /// <summary>
        /// Constructor
        /// </summary>
        public FormPOSDialogController(Navigator navigator) : base(navigator)
        {
            ssn = SessionManager.Instance.GetTaskSession(this.State.TaskId);
            sessionState = (Hashtable)ssn.GetBusinessObject("session-state");

            posState = RetailerPOSCommands.PosState.POS_IS_ONLINE;
            retailerPOS = null;
            if (!Velneto.RetailPlatform.Config.Cfg.GetBool("PrivPayProcessing\\GeneralSettings\\", "UseLocalPricing", true))
            {
                retailerPOS = RetailerPOSCommands.GetSingleton();
            }

        }

        /// <summary>
        /// Initialize in case there is an error from the previous device.
        /// </summary>
        /// <returns>Indicates whether to flow next or display the view</returns>
        public ViewChange InitializeKioskFormView()
        {
            bool showForm = ShowForm();

            // Keep track of whether or not we showed the dialog. Clear it in OnTransactionCompleteView.
            object state = sessionState["POSDialogShown"];
            if (state == null)
            {
                sessionState["POSDialogShown"] = showForm;
            }

            if (showForm == true)
            {
                return ViewChange.KioskFormView;
            }
            else
            {
                FlowToWhere("continue");
                return ViewChange.CommandProcessed;
            }
        }

        public string GetMessageKey()
        {
            switch (posState)
            {
                case RetailerPOSCommands.PosState.POS_IS_OFFLINE:
                    return "FormPOSDialog.MessagePOSError";
                case RetailerPOSCommands.PosState.POS_IS_OFFLINE_UPC:
                    return "FormPOSDialog.MessageUPCError";
                case RetailerPOSCommands.PosState.POS_IS_ONLINE:
                    return "FormPOSDialog.MessageCPSError";
            }
            return "FormPOSDialog.MessageCPSError";
        }

        public void FlowToWhere(string dest)
        {
            this.Navigate(dest);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Determines whether this form should be shown.
        /// </summary>
        /// <returns></returns>
        private bool ShowForm()
        {
            bool showIt = true;
            TransactionSettings ts = TransactionSettings.Instance;

            posState = RetailerPOSCommands.PosState.POS_IS_ONLINE;

            // We only show this form one time.
            bool keyExists = sessionState.ContainsKey("POSDialogShown");
            if (keyExists)
            {
                showIt = !(Boolean)sessionState["POSDialogShown"];
            }
            else
            {
                showIt = true;
                sessionState["UsingPOS"] = false;   // Default.
            }

            // Ask the POS what state it's in before deciding to show the form.

            if (retailerPOS != null)
            {
                posState = retailerPOS.GetLastErrorState();
            }

            if (showIt == true)
            {
                if ((PricingHelper.PricingEnabled == true) &&
                    (retailerPOS != null) &&
                    (posState != RetailerPOSCommands.PosState.POS_IS_ONLINE))
                {
                    showIt = true;
                }
                else
                {
                    showIt = false;
                }
            }

            return showIt;
        }
        #endregion

        #region Private data members

        /// <summary>
        /// Session object.
        /// </summary>
        private ISession ssn;

        /// <summary>
        /// Session state.
        /// </summary>
        private Hashtable sessionState;

        /// <summary>
        /// RetailerPOS that provides POS state info.
        /// </summary>
        private RetailerPOSCommands retailerPOS;
        RetailerPOSCommands.PosState posState;

        /// <summary>
        /// For hiding the "continue" dialog while showing this dialog.
        /// </summary>
        private IMediaSupport _mm = MediaSupport.Instance;

        #endregion
    }
}
