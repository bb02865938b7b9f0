/*
 * Drives a two-button dialog: the retry button navigates along "retry", and any other button asks
 * a background worker to delete the current order and then navigates along "cancel". The order id
 * comes from the UIP State, read from "objBoOrder" first and then from "objDigitalCaptureOrderBO".
 * The controller passes itself to CoWorkerQueueHelper as the coworker, but it supplies no message
 * args and ignores replies.
 */
using System;
using System.Linq;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.ManageOrders;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.RPMonitorWorker;
using Velneto.DPS.AppObjects;

namespace Velneto.DPS.EnterOrder
{
    public class FormImagesNotFoundController : FormDPSBaseController, Velneto.DPS.CommonForms.FormDialog.IController, CoWorkerQueueHelper.ICoWorker
    {
        /// <summary>
        /// Button indexes as received by ThinkAndNavigate.
        /// </summary>
        private const int _BUTTON_RETRY = 0;
        private const int _BUTTON_CANCEL = 1;

        private const string _NAV_RETRY = "retry";
        private const string _NAV_CANCEL = "cancel";

        public FormImagesNotFoundController(Navigator navigator)
            : base(navigator)
        {
        }

        /// <summary>
        /// Sends the DeleteOrder message only when an order id was found in State; otherwise
        /// nothing is sent.
        /// </summary>
        private void DeleteOrder()
        {
            int orderId = -1;
            if (StateOrderID(out orderId))
            {
                CoWorkerQueueHelper ch = new CoWorkerQueueHelper(this);
                ch.SendMessageToWorker(orderId, RPMonitorWorker.CoWorkerMessage.DeleteOrder);
            }
        }

        /// <summary>
        /// Returns true only when the key exists and its value is non-null, so a stored null counts
        /// as missing.
        /// </summary>
        protected bool GetObjectFromState(string stateName, out object obj)
        {
            bool result = false;
            obj = null;
            if (State.Contains(stateName))
            {
                obj = State[stateName];
                if (obj != null)
                    result = true;
            }
            return result;
        }

        /// <summary>
        /// If "objBoOrder" is absent or null, the digital capture order is tried; if both fail, the
        /// result is false and orderId stays -1.
        /// </summary>
        private bool StateOrderID(out int orderId)
        {
            orderId = -1;
            object obj;
            // Try objDigitalCaptureOrderBO if objBoOrder does not exist
            bool result = GetObjectFromState("objBoOrder", out obj);
            if (!result)
                result = GetObjectFromState("objDigitalCaptureOrderBO", out obj);

            if (obj != null)
            {
                // The stored object must implement IBusinessObj, or this cast throws.
                orderId = (int)((IBusinessObj)obj).Id;
            }

            return result;
        }

        #region Velneto.DPS.CommonForms.FormDialog.IController Members

        public ViewChange InitializeKioskFormView()
        {
            return ViewChange.SHOW;
        }

        public void ThinkAndNavigate(Microsoft.ApplicationBlocks.UIProcess.ViewSettings settings, int buttonpressed)
        {
            switch (buttonpressed)
            {
                case _BUTTON_RETRY:
                    Navigate(_NAV_RETRY);
                    break;

                case _BUTTON_CANCEL:
                    DeleteOrder();
                    Navigate(_NAV_CANCEL);
                    break;

                // Any index other than 0 or 1 is handled like cancel, so the order is deleted.
                default:
                    DeleteOrder();
                    Navigate(_NAV_CANCEL);
                    break;
            }
        }

        #endregion

        #region CoWorkerQueueHelper.ICoWorker Members

        public string[] GetMessageArgs()
        {
            return null;
        }

        public void NewMessage(MessagingHelper msgHelper, MessageReceivedEventArgs args)
        {
        }

        #endregion
    }
}
