/*
 * Drives a file-copy error dialog. Retry only navigates to "retry", while cancel or any other
 * button first asks the monitor worker to cancel the order and then navigates to "cancel". The
 * order id is read from state, preferring the "objBoOrder" entry and moving it under
 * "objDigitalCaptureOrderBO" before falling back to that second key. The co-worker interface
 * members do nothing.
 */
#region

using Velneto.DPS.AppObjects;
using Velneto.DPS.CommonForms.FormDialog;
using Velneto.DPS.ManageOrders;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.RPMonitorWorker;
using Microsoft.ApplicationBlocks.UIProcess;

#endregion

namespace Velneto.DPS.EnterOrder;

public class FormFileCopyErrorController : FormDPSBaseController, IController, CoWorkerQueueHelper.ICoWorker
{
    private const int _BUTTON_RETRY = 0;
    private const int _BUTTON_CANCEL = 1;

    private const string _NAV_RETRY = "retry";
    private const string _NAV_CANCEL = "cancel";

    public FormFileCopyErrorController(Navigator navigator) : base(navigator) { }

    #region IController Interface Implementation

    private void DeleteOrder()
    {
        // Send a message to our worker to delete the order
        int orderId = -1;
        // When neither state key holds a non-null object, StateOrderID returns false and no cancel
        // message is sent to the worker.
        if (StateOrderID(out orderId))
        {
            var queueHelper = new CoWorkerQueueHelper(this);
            queueHelper.SendMessageToWorker(orderId, RPMonitorWorker.CoWorkerMessage.CancelOrder);
        }
    }

    protected bool GetObjectFromState(string stateName, out object obj)
    {
        bool found = false;

        obj = null;
        // Returns true only when the key exists and its value is non-null, so a key stored with a
        // null value counts as not found.
        if (State.Contains(stateName))
        {
            obj = State[stateName];
            if (obj != null)
            {
                found = true;
            }
        }

        return found;
    }

    private bool StateOrderID(out int orderId)
    {
        orderId = -1;
        object o;
        bool success = GetObjectFromState("objBoOrder", out o);
        if (!success)
        {
            // Try to get something from the other one
            success = GetObjectFromState("objDigitalCaptureOrderBO", out o);
        }
        else
        {
            // Moving the object means a later call finds nothing under "objBoOrder" and still
            // reads the same object from "objDigitalCaptureOrderBO".
            if (!State.Contains("objDigitalCaptureOrderBO"))
            {
                State.Add("objDigitalCaptureOrderBO", o);
            }
            else
            {
                State["objDigitalCaptureOrderBO"] = o;
            }

            State.Remove("objBoOrder");
        }

        if (o != null)
        {
            // Requires the stored object to implement IBusinessObj, because its Id is cast to int
            // here.
            orderId = (int)(o as IBusinessObj).Id;
        }

        return success;
    }

    public ViewChange InitializeKioskFormView()
    {
        return ViewChange.NonSignificant;
    }

    public void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
    {
        switch (buttonpressed)
        {
            case _BUTTON_RETRY:
            {
                Navigate(_NAV_RETRY); //insert 'retry' into the stack
                break;
            }

            case _BUTTON_CANCEL:
            {
                DeleteOrder();
                Navigate(_NAV_CANCEL); //insert 'cancel' into the stack
                break;
            }

            // Any button index other than 0 or 1 is treated the same as cancel.
            default:
            {
                DeleteOrder();
                Navigate(_NAV_CANCEL); //insert 'cancel' into the stack
                break;
            }
        }
    }

    #endregion

    #region ICoWorker Members

    public string[] GetMessageArgs()
    {
        return null;
    }

    public void NewMessage(MessagingHelper msgHelper, MessageReceivedEventArgs args) { }

    #endregion
}
