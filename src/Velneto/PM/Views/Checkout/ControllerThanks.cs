/*
 * Drives the checkout thank-you screen after an order is placed. EnteringForm loads the order id,
 * sheet counts and claim-ticket state from the task session, and subscribes to the session's
 * OrderProgressHelper. HookedUp then either posts an immediate completion to the form or starts
 * listening to OmOrderMonitor and runs a one-time background status check. OrderProgressHelper and
 * monitor callbacks are forwarded to the form as its own events, and Unhook drops every
 * subscription before any completion is raised. The rest supplies the screen's texts and audio
 * clips from these counts, and the static _instance lets static callers reach the form that is
 * showing.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.LabOrderIDGen;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.OrderManagementSupport;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Checkout
{
    /// <summary>
    /// Created with a Navigator. EnteringForm must run before HookedUp or the text methods, because
    /// they read the counts and the session objects it stores.
    /// </summary>
    public class ControllerThanks : Microsoft.ApplicationBlocks.UIProcess.KioskFormController, FormThanks.IController
    {
        private LoggingHelper _logger;
        private int _orderId;
        /// <summary>
        /// Set in EnteringForm. Unhook only removes the OmOrderMonitor handler while this is
        /// non-null, then clears it, so a second Unhook skips that step.
        /// </summary>
        private EPXORDERSTATUSLib.IEpxOrderStatusCollection _orderStatus;
        private bool _startedPrinting = false;
        private ProductTally tally;
		/// <summary>
		/// Static, so only the most recently entered controller is reachable from
		/// GetCurrentOrderId, SuspendForm and ReactivateForm.
		/// </summary>
		private static ControllerThanks _instance = null;

        /// <summary>
        /// Sheet counts per product type, filled in EnteringForm from ProductTally with
        /// COUNT_SHEETS. They decide the texts and audio clips shown and whether HookedUp waits for
        /// printing.
        /// </summary>
        private int numLabProducts;
        private int numThermalProducts;
        private int numBtcProducts;
        private int numLocalLaserProducts;
        private int numLocalPosterProducts;
        private string customerId;
        private bool _pcmOrder;
        private bool _claimTicketPrinted;
        /// <summary>
        /// Set by HookedUp and cleared by LeavingForm. The static suspend and reactivate helpers do
        /// nothing while it is null.
        /// </summary>
        private System.Windows.Forms.Form _form;
        private Velneto.PM.Views.Checkout.FormThanks.DatalessEventHandler _fosDelegate;
        private IAsyncResult _fosResult;
        private OrderProgressHelper _oph;

        private const string ConfigSetPrintRelease = "PrintReleaseSettings";
        private const string CS_PrintTowerPresent = "PrintTowerPresent";
        
		public ControllerThanks(Navigator navigator)
			: base(navigator)
		{
            _logger = new LoggingHelper("ControllerThanks");
		}

		public virtual void EnteringForm()
		{
			_instance = this;		// used by static functions SuspendForm and ReactivateForm

			ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
			Hashtable sessionState = (Hashtable) session.GetBusinessObject("session-state");
            // A missing or non-int CURRENTORDERID makes this cast throw, so the session must
            // already hold the placed order's id.
            _orderId = (int)sessionState["CURRENTORDERID"];
            _pcmOrder = false;
            // Only the key's presence matters; its value is not read. It switches
            // GetInputReminderText to the lab order id format.
            if (sessionState.Contains("PCMORDERID"))
            {
                _pcmOrder = true;
            }

            _orderStatus = OmOrderMonitor.Instance.OrderStatusControl;

            IShoppingCart cart = (IShoppingCart) session.GetBusinessObject("shopping-cart");

            // Kept in a field because GetCompletionText queries it again later for single
            // PrintPhoto counts.
            tally = new ProductTally();
            tally.TallyOrder(_orderId);

            ProductTally.ProductType thermaltype = ProductTally.ProductType.XPSPrintSheet;

            numLabProducts = tally.GetCount(ProductTally.ProductType.LabProduct, ProductTally.CountType.COUNT_SHEETS);
            numThermalProducts = tally.GetCount(thermaltype, ProductTally.CountType.COUNT_SHEETS);
            numBtcProducts = tally.GetCount(ProductTally.ProductType.BTC, ProductTally.CountType.COUNT_SHEETS);
            numLocalLaserProducts = tally.GetCount(ProductTally.ProductType.LocalLaser, ProductTally.CountType.COUNT_SHEETS);
            numLocalPosterProducts = tally.GetCount(ProductTally.ProductType.LocalPoster, ProductTally.CountType.COUNT_SHEETS);

            _logger.LogInfo("ProductType={0} numLab={1} numThermal={2} numBTC={3} numLocalLaser={4} numLocalPoster={5}",
                    new object[] { thermaltype.ToString(), numLabProducts, numThermalProducts, numBtcProducts, numLocalLaserProducts, numLocalPosterProducts });

            customerId = (string) cart.GetCustomerAttribute("customerId");

            try
            {
                int orderId = (int)sessionState["CURRENTORDERID"];
                // The && short-circuits, so PrintClaimBarcode is only called when ClaimPrinted is
                // true. If the key is missing, casting null to bool throws, and the field keeps
                // its existing value.
                _claimTicketPrinted = ((bool)State["ClaimPrinted"]) && PrintReleaseHelper.PrintClaimBarcode(orderId);
            } catch (Exception e)
            {
                _logger.LogDebug("ClaimPrinted not found in State (usually NOT an error), exception {0}", e.Message);
            }

            _oph = (OrderProgressHelper) session.GetBusinessObject("order-progress-helper");
            // These four subscriptions stay in place until Unhook, which removes them with equal
            // delegates. C# treats two delegates with the same target and method as equal, so
            // removal matches.
            _oph.OrderStartingToPrint += new OrderProgressHelper.OrderStartingToPrintEventHandler(_oph_OrderStartingToPrint);
            _oph.PrintsRequestedChanged += new OrderProgressHelper.UpdateNumberEventHandler(_oph_PrintsRequestedChanged);
            _oph.PrintsCompletedChanged += new OrderProgressHelper.UpdateNumberEventHandler(_oph_PrintsCompletedChanged);
            _oph.OrderComplete += new OrderProgressHelper.OrderCompleteEventHandler(_oph_OrderComplete);
        }

        public virtual void LeavingForm()
        {
            _form = null;
			// Clearing this turns GetCurrentOrderId into a 0 result and the static suspend and
			// reactivate calls into no-ops.
			_instance = null;		// used by static functions SuspendForm and ReactivateForm
        }

        protected virtual bool PrintTowerPresent
        {
            get
            {
                // Reads PrintTowerPresent from the PrintReleaseSettings set, and falls back to
                // false when it is not configured.
                return (Velneto.RetailPlatform.Config.Cfg.GetBool(ConfigSetPrintRelease, CS_PrintTowerPresent, false));
            }
        }

        /// <summary>
        /// Returns false when there is nothing to wait for. Returns true when the form should
        /// expect progress and completion events.
        /// </summary>
        public virtual bool HookedUp(System.Windows.Forms.Form form)
        {
            bool result = true;

            _form = form;
            // With a print tower, or with no XPSPrintSheet sheets counted, the screen does not
            // wait for local printing.
            if (PrintTowerPresent || !ContainsThermalProducts())
            {
                if (PrintTowerPresent)
                {
                    _logger.LogInfo("HookedUp: PrintTowerPresent, no need to wait, calling RaiseOrderComplete");
                }
                else
                {
                    _logger.LogInfo("HookedUp: no countable prints for me to fulfill, no need to wait, calling RaiseOrderComplete");
                }
                
                result = false;		// form not hooked up, don't need to listen to status updates
                FormThanks.OrderCompleteEventHandler temp = new FormThanks.OrderCompleteEventHandler(RaiseOrderComplete);
                // BeginInvoke posts the call to the form's UI thread, so OrderComplete fires after
                // HookedUp has returned and the form has subscribed. It always passes Completed in
                // this path.
                _form.BeginInvoke(temp, new object[] { (int)OrderStatus.Completed });
            }
            else
            {
                // The subscription is made before the one-time lookup, so a status change that
                // arrives while the lookup runs still comes through this event.
                OmOrderMonitor.Instance.OrderStatusUpdated += new OmOrderMonitor.OrderStatusUpdatedEvent(OmOrderMonitor_OrderStatusUpdated);
                _oph.StartTrackingOrder(_orderId);
                _fosDelegate = new FormThanks.DatalessEventHandler(FindOrderStatus);
                // FindOrderStatus runs on a thread-pool thread. The delegate is passed as the
                // async state so FindOrderStatus_Done can call EndInvoke on it.
                _fosResult = _fosDelegate.BeginInvoke(new AsyncCallback(FindOrderStatus_Done), _fosDelegate);
            }

            return result;
        }

        // The order is placed: leaving the thanks screen completes the customer's session (EndTask; its Previous and action
        // too, uip.xml checkoutThanksEnd); the base's start over and time-out abandon it (EndStartOver, EndTimeout: SessionCancelled),
        // which cancels the order and deletes its pictures.
        public override bool HandleStartOver() { EndTask(TaskEndOptions.EndTask); return true; }

        /// <summary>
        /// Like start over, a time-out on this screen ends the task normally instead of cancelling
        /// it.
        /// </summary>
        public override void HandleTimeout() { EndTask(TaskEndOptions.EndTask); }

        /// <summary>
        /// Called before every RaiseOrderComplete in this class. Any exception is logged at debug
        /// level and swallowed, so completion is still raised.
        /// </summary>
        public virtual void Unhook()
        {
            try
            {
                if (_orderStatus != null)
                {
                    OmOrderMonitor.Instance.OrderStatusUpdated -= new OmOrderMonitor.OrderStatusUpdatedEvent(OmOrderMonitor_OrderStatusUpdated);
                }
                _orderStatus = null;
                if (_oph != null)
                {
                    _oph.StopTrackingOrder();
                    _oph.OrderStartingToPrint -= new OrderProgressHelper.OrderStartingToPrintEventHandler(_oph_OrderStartingToPrint);
                    _oph.PrintsRequestedChanged -= new OrderProgressHelper.UpdateNumberEventHandler(_oph_PrintsRequestedChanged);
                    _oph.PrintsCompletedChanged -= new OrderProgressHelper.UpdateNumberEventHandler(_oph_PrintsCompletedChanged);
                    _oph.OrderComplete -= new OrderProgressHelper.OrderCompleteEventHandler(_oph_OrderComplete);
                    _oph = null;
                }
            }
            catch (Exception e)
            {
                _logger.LogDebug("Unhook exception {0}", e.Message);
            }
        }

        public virtual string GetOutputReminderText()
        {
            // Returns the resource tag itself, not the looked-up text, unlike the other text
            // getters.
            string output = "FormThanks.OutputReminder";
            return output;
        }

        public virtual string GetInputReminderText()
        {
            string inputText = MediaSupport.Instance.GetTextString("FormThanks.Reminder");

            // BTC, local laser and local poster sheets take precedence and show an order id.
            // Otherwise lab sheets show the customer id. With neither, the generic reminder text
            // stays.
            if (numBtcProducts + numLocalLaserProducts + numLocalPosterProducts > 0)
            {
                string orderId = "";
                // Zero-pads to ten digits; for example, order 42 becomes "0000000042" before it is
                // abbreviated.
                string orderIdString = String.Format("{0:0000000000}", _orderId);
                if (orderIdString != null)
                {
                    if (_pcmOrder)
                    {
                        // PCM orders show the id from the "DLS" lab order id generator instead of
                        // the abbreviated padded number.
                        LabOrderIDFactory factory = new LabOrderIDFactory();
                        ILabOrderIDGenerator labOrderGen = factory.GetLabOrderIDGen("DLS");
                        orderId = labOrderGen.GetLabOrderID(_orderId);
                    }
                    else
                    {
                        orderId = PrintReleaseHelper.AbbreviateOrderId(orderIdString);
                    }
                }

                inputText = MediaSupport.Instance.GetTextStringSubst("FormThanks.OrderIdShort", new string[] { orderId });  // Order ID: 1234 5671
            }
            else if (numLabProducts > 0)
            {
                inputText = MediaSupport.Instance.GetTextStringSubst("FormThanks.OrderIdShort", new string[] { customerId });
            }
            return inputText;
        }

        public virtual string GetProgressText()
        {
            string output = GetLabThankYouText();
            if (output == null)
            {
                output = MediaSupport.Instance.GetTextString("FormThanks.PleaseWait");
            }
            return output;
        }

        /// <summary>
        /// Returns null when thank-you text is disabled or when there are no lab or BTC sheets.
        /// GetProgressText relies on that null to fall back to the please-wait text.
        /// </summary>
        public virtual string GetLabThankYouText()
        {
            string output = null;

            if (LabSettings.Instance.EnableThankYouText)
            {
                if (numLabProducts > 0 || numBtcProducts > 0)
                {
                    output = LabSettings.Instance.ThankYouTextLine1 + "\n" +
                            LabSettings.Instance.ThankYouTextLine2 + "\n" +
                            LabSettings.Instance.ThankYouTextLine3 + "\n" +
                            LabSettings.Instance.ThankYouTextLine4 + "\n" +
                            LabSettings.Instance.ThankYouTextLine5;
                }
            }
            return output;
        }

        public virtual string GetCompletionText()
        {
            string tag = "FormThanks.Completion";
            // Any single PrintPhoto item switches the completion text to the tag configured in
            // MultiHeadSettingHelper.
            int numberOfLeftOurpriPhoto = tally.GetCount(ProductTally.ProductType.PrintPhoto, ProductTally.CountType.COUNT_SINGLES);
            if (numberOfLeftOurpriPhoto > 0)
            {
                tag = MultiHeadSettingHelper.Instance.getCompletionTextTagValue();
            }
            return MediaSupport.Instance.GetTextString(tag);
        }

        public virtual string[] GetAudioPlaylist()
        {
            string tag;

            // The array holds one main clip, plus one extra clip at index 0 when the extra printer
            // clip applies.
            int totalCount = 1;		// Lab, TSM, Local prints, Lor-pri

            #region to confirm whether the OurPri+ photo is invloved or not
            bool hasLorPri = false;
            // The extra clip is added when the printer location is anything other than
            // "Underneath", or when this unit is a satellite.
            if ((MultiHeadSettingHelper.Instance.PrinterLocation != "Underneath") ||
                (RetailPlatform.MultiheadHelper.MultiheadHelper.IsSatellite))
            {
                hasLorPri = true;
                totalCount++;
            }
            #endregion

            string[] audio = new string[totalCount];
            int audioIndex = 0;

            #region Lor-pri command
            if (hasLorPri)
            {
                tag = MultiHeadSettingHelper.Instance.getCompletionTextTagValue();
                audio[audioIndex] = MediaSupport.Instance.GetMultiMedia(tag);
                audioIndex++;
            }
            #endregion

            bool lab = ((numLabProducts > 0) ? true : false);
            bool receipt = false;
            try
            {
                // Any failure reading ReceiptSheetsPrinted, such as a missing key or a non-int
                // value, leaves receipt false.
                int receiptsPrinted = (int)State["ReceiptSheetsPrinted"];
                if (receiptsPrinted > 0)
                {
                    receipt = true;
                }
            }
            catch
            {
                // ignore
            }

            bool removable = false;
            bool scannerClient = false;
            bool crib = false;

            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            MIKE mike = (MIKE)session.GetBusinessObject("mike");
            // Scans every input source collection in the session's MIKE. Each flag is set if any
            // collection's capture device implements the matching interface.
            string[] siteNames = mike.EnumInputSourceCollections();
            if (siteNames != null)
            {
                foreach (string sitekey in siteNames)
                {
                    IDevice dev = mike.GetSourceCollectionCaptureDevice(sitekey);
                    if (dev is IRemovableMedia)
                    {
                        removable = true;
                    }

                    if (dev is IScanCaptureDevice)
                    {
                        scannerClient = true;
                    }

                    if (dev is IScannerClientDevice)
                    {
                        scannerClient = true;
                    }

                    if (dev is ICribDevice)
                    {
                        crib = true;
                    }
                }
            }

            _logger.LogInfo("lab=" + lab.ToString() + ", removable=" + removable.ToString() + ", printscan=" + scannerClient.ToString() + ", receipt=" + receipt.ToString() +
                ", criborder=" + crib.ToString());

            // Builds the tag in up to three parts. For example, lab with removable media and a
            // receipt gives "FormThanks.Audio.LabDigitalReceipt". Crib without lab gives
            // "FormThanks.Audio.Other2". No lab, no crib and no device match gives
            // "FormThanks.Audio.Other".
            tag = "FormThanks.Audio.";
            if (lab)
            {
                tag += "Lab";
            }
            else if (crib)
            {
                tag += "Other2";
            }

            // Crib orders skip the media part, so lab plus crib gives
            // "FormThanks.Audio.LabReceipt" or "FormThanks.Audio.LabNoReceipt". Removable media
            // wins over a scanner.
            if (!crib)
            {
                if (removable)
                {
                    tag += "Digital";
                }
                else if (scannerClient)
                {
                    tag += "PrintScan";
                }
                else
                {
                    tag += "Other";
                }
            }

            if (lab)
            {
                if (receipt)
                {
                    tag += "Receipt";
                }
                else
                {
                    tag += "NoReceipt";
                }
            }
            // This main clip always fills the last slot, which is index 0 or 1 depending on
            // hasLorPri.
            audio[audioIndex++] = MediaSupport.Instance.GetMultiMedia(tag);

            return audio;
        }

        public virtual bool ContainsThermalProducts()
        {
            bool result = false;

            if (numThermalProducts > 0)
            {
                result = true;
            }

            return result;
        }

        public virtual bool ClaimTicketPrinted
        {
            get
            {
                return _claimTicketPrinted;
            }
        }


        /// <summary>
        /// Raised from several threads: the UI thread through BeginInvoke, the thread-pool thread
        /// of FindOrderStatus, and whatever threads OrderProgressHelper and OmOrderMonitor use for
        /// their callbacks.
        /// </summary>
        public virtual event Velneto.PM.Views.Checkout.FormThanks.DatalessEventHandler OrderStartingToPrint;
        public virtual event Velneto.PM.Views.Checkout.FormThanks.OrderCompleteEventHandler OrderComplete;
        public virtual event Velneto.PM.Views.Checkout.FormThanks.UpdateNumberEventHandler PrintsRequestedChanged;
        public virtual event Velneto.PM.Views.Checkout.FormThanks.UpdateNumberEventHandler PrintsCompletedChanged;

        private void RaiseOrderStartingToPrint()
        {
            if ( OrderStartingToPrint != null )
                OrderStartingToPrint();
        }
        private void RaiseOrderComplete( int status )
        {
            if ( OrderComplete != null )
                OrderComplete( status );
        }
        private void RaisePrintsRequestedChanged(int nrequested)
        {
            if (PrintsRequestedChanged != null)
                PrintsRequestedChanged(nrequested);
        }
        private void RaisePrintsCompletedChanged(int ncompleted)
        {
            if (PrintsCompletedChanged != null)
                PrintsCompletedChanged(ncompleted);
        }

        
        //---------------------------------------------------------------------
        // This method is here because we were reusing the property
        // 'OrderStatus' as a property of the OutputItem. We were setting
        // this property to true when we sent the papers to the printer,
        // but for the jobs that were unprintable, we were not setting
        // it back to false. Because of that, in Thank-you form, method
        // "FindOrderStatus" was checking orderItem.OrderStatus, which
        // may be true even after the order has been moved to Canceling 
        // or Rejected folders.
        
        // Reason for changing it to another variable instead of resetting
        // OrderStatus to false in case of a kj, is that property OrderStatus
        // is being used by printing algo for other purposes such as sending
        // after-print error email, etc. Adding more logic in this class to
        // keep track of the previous value of OrderStatus would have caused 
        // it to become too confusing.
        
        private bool IsOrderActivelyPrinting(int orderid)
        {
            bool result = false;
            try
            {
                // Any exception from the lookup or the property, for example an order no longer
                // held by the monitor, gives false.
                result = OmOrderMonitor.Instance.AllOrders.GetOrderObj(orderid).IsActivelyPrinting; 
            }
            catch { }
            return result;
        }

        //---------------------------------------------------------------------

        private void FindOrderStatus()
        {
            // Already within a thread, so no need to call BeginInvoke in this method.
            int recipeStatus = 0;

            // The monitor's lists are checked first. The database is used only when the monitor no
            // longer holds the order.
            bool isOrderFound = OmOrderMonitor.Instance.AllOrders.Contains(_orderId);
            if (!isOrderFound)
            {
                // Get order status from database.
                // This is meant for the case when order has already been completed and
                // deleted from the OmOrderMonitor (as soon as RaiseOrderComplete is being called,
                // the OmOrderMonitor looks for completed orders met, and deletes them).

                IBOFactory factory = new BOFactory();
                IBusinessObj order = factory.GetBO("Order", _orderId);
                if (order == null)
                {
                    _logger.LogErr("FindOrderStatus: order {0} not found in database!", _orderId);
                }
                else
                {
                    IRow row = order as IRow;
                    try
                    {
                        // If the row has no readable int status, recipeStatus stays 0, which leads
                        // to the waiting branch below.
                        recipeStatus = (int)row["status"];
                    }
                    catch
                    {
                    }
                    order.Dispose();
                }
                factory = null;
            }
            else
            {
                // An order held in AllOrders but in none of these three lists also keeps status 0
                // and is treated as still pending.
                if (OmOrderMonitor.Instance.CompletedOrders.Contains(_orderId))
                {
                    // should NOT be found in any other list
                    recipeStatus = (int)OrderStatus.Completed;
                }
                else if (OmOrderMonitor.Instance.ActiveOrders.Contains(_orderId))
                {
                    recipeStatus = (int)OrderStatus.Active;
                }
                else if (OmOrderMonitor.Instance.CancelingOrders.Contains(_orderId))
                {
                    recipeStatus = (int)OrderStatus.Canceling;
                }
            }

            // Statuses 0, 1, 3 and 5 keep the screen waiting and only report that printing has
            // started. Any other value ends tracking and completes the screen with that value.
            switch (recipeStatus)
            {
                case 1:
                case 3: // active
                case 0:
                case 5:
                    if (IsOrderActivelyPrinting(_orderId))
                    {
                        _startedPrinting = true;
                        RaiseOrderStartingToPrint();
                    }
                    break;

                default:
                    Unhook();
                    _logger.LogInfo("FindOrderStatus calling RaiseOrderComplete({0})", new object[] { recipeStatus });
                    RaiseOrderComplete(recipeStatus);
                    break;
            }
        }

        // asynchronous method
        private void FindOrderStatus_Done(System.IAsyncResult rc)
        {
            FormThanks.DatalessEventHandler temp = (FormThanks.DatalessEventHandler) rc.AsyncState;
            // EndInvoke pairs with the BeginInvoke in HookedUp. It also rethrows here any
            // exception that FindOrderStatus threw.
            temp.EndInvoke(rc);
        }

        private void OmOrderMonitor_OrderStatusUpdated(int orderid, OrderStatus status)
        {
            _logger.LogDebug("ControllerThanks.OmOrderMonitor_OrderStatusUpdated({0},{1})", orderid, status);

            // The monitor reports every order, so updates for other ids are ignored. Only
            // Canceling and Completed end the screen.
            if (orderid == _orderId)
            {
                if ((OrderStatus.Canceling == status) || (OrderStatus.Completed == status))
                {
                    Unhook();
                    _logger.LogDebug("ControllerThanks.OmOrderMonitor_OrderStatusUpdated calling RaiseOrderComplete");
                    RaiseOrderComplete((int)status);
                }
            }
        }

        public static int GetCurrentOrderId()
        {
            // Returns 0 when no thanks screen is currently entered.
            int result = 0;
            if (_instance != null)
            {
                result = _instance._orderId;
            }
            return result;
        }

		public static void SuspendForm()
		{
			if (_instance != null && _instance._form != null)
			{
				// Forms that do not implement IKioskViewTransition2 are silently skipped.
				IKioskViewTransition2 iface = (_instance._form as IKioskViewTransition2);
				if (iface != null)
				{
					iface.KioskViewSuspended();
				}
			}
		}

        public static void ReactivateForm()
		{
			if (_instance != null && _instance._form != null)
			{
				IKioskViewTransition2 iface = (_instance._form as IKioskViewTransition2);
				if (iface != null)
				{
					iface.KioskViewReActivated();
				}
			}
		}

        private void _oph_OrderStartingToPrint(int orderid)
        {
            RaiseOrderStartingToPrint();
        }

        /// <summary>
        /// The order id is dropped because the helper was told to track only _orderId. Only the
        /// count goes to the form.
        /// </summary>
        private void _oph_PrintsRequestedChanged(int orderid, int num)
        {
            RaisePrintsRequestedChanged(num);
        }

        private void _oph_PrintsCompletedChanged(int orderid, int num)
        {
            RaisePrintsCompletedChanged(num);
        }

        /// <summary>
        /// Ends tracking before completing, so no further progress callbacks reach the form after
        /// OrderComplete.
        /// </summary>
        private void _oph_OrderComplete(int orderid, int status)
        {
            Unhook();
            _logger.LogInfo("ControllerThanks._oph_OrderComplete calling RaiseOrderComplete");
            RaiseOrderComplete(status);
        }
    }
}
