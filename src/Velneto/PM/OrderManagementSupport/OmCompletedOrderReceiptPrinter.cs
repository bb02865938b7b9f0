/*
 * Prints a completed-order receipt for one order or for a list of orders, one at a time, on the
 * first enabled receipt printer and, if an error occurs, shows a kiosk dialog offering retry,
 * popup help or continuing without a receipt. PrintReceipt loads the order's shopping cart,
 * optionally opens and later voids a POS transaction, builds the receipt, then starts printing
 * with progress and error handlers attached. OnReceiptError stores the last error, and
 * OnReceiptProgress acts on terminal events by showing the error dialog or moving to the next
 * order index. Retries and follow-on orders go through a one-shot 500 ms timer that calls
 * PrintReceipt again, so the order index and stored error are shared state across those calls.
 */
namespace Velneto.PM.OrderManagementSupport
{
    using System;
    using System.Collections;
    using System.Text;
    using System.Windows.Forms;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Device;
    using Velneto.RetailPlatform.DeviceManager;
    using Velneto.RetailPlatform.ReceiptPrinting;
    using Velneto.RetailPlatform.ShoppingCart;
    using Velneto.RetailPlatform.CriticalPathSolutions;
    using Velneto.PM.EnablerManagement;
    using Velneto.PM.AppObjects;
    using Microsoft.ApplicationBlocks.UIProcess;

    /// <summary>
    /// OmCompletedOrderReceiptPrinter
    /// </summary>	
    public class OmCompletedOrderReceiptPrinter : WindowsFormView
    {
        // ### CONSTANTS
        private const int NO_ERROR = -999;

        // decides wihch popup help form to be instantiated
        private string _PopUpHelpTypeInstance;
        /// <summary>
        /// One-shot timer that reruns PrintReceipt after a delay; TriggerPrintReceipt replaces it
        /// with a new instance each time and OnTimedEvent disposes it when it fires.
        /// </summary>
        private System.Timers.Timer _PrintReceiptTrigger;

        // ### MEMBER VARIABLES
        private int _orderID;
        /// <summary>
        /// Position in _orderIdxs of the order being printed; it advances only on DocumentComplete,
        /// so a retry reprints the same order.
        /// </summary>
        private int _orderIDndx;
        /// <summary>
        /// ReceiptPrinter
        /// </summary>
        protected IReceiptPrinter _printer;
        private LoggingHelper _log;

        /// <summary>
        /// Last error reported through OnReceiptError; OnReceiptProgress passes it to
        /// SendReceiptError when printing ends with an Error event, and it is cleared at the start
        /// of each print attempt.
        /// </summary>
        private ReceiptErrorEventArgs _currentError;
        /// <summary>
        /// Non-null only when the UseLocalPricing setting is false, and in that case each receipt
        /// creation is wrapped in a POS StartTransaction/VoidTransaction pair.
        /// </summary>
        private RetailerPOSCommands _retailerPOS;
        /// <summary>
        /// receipt layout file name
        /// </summary>
        protected string _layout = "KpkCompletedOrderReceiptLayoutFile";
        /// <summary>
        /// Boxed int order IDs printed in list order; null when the list constructor receives a
        /// null or empty list.
        /// </summary>
        private System.Collections.ArrayList _orderIdxs;

        /// <summary>
        /// Wraps the single order ID in a one-element list so both constructors feed the same
        /// index-driven printing path.
        /// </summary>
        public OmCompletedOrderReceiptPrinter(int orderID)
        {
            // class initialization code
            _orderID = orderID;
            _orderIDndx = 0;
            _orderIdxs = new ArrayList();
            _orderIdxs.Add(orderID);
            _log = new LoggingHelper("OmCompletedOrderReceiptPrinter");
            _log.LogInfo("Constructor");


            _retailerPOS = null;
            // UseLocalPricing defaults to true when the setting is absent, which leaves
            // _retailerPOS null and skips the POS transaction in PrintReceipt.
            bool localpricing = Velneto.RetailPlatform.Config.Cfg.GetBool("PrivPayProcessing\\GeneralSettings\\", "UseLocalPricing", true);
            if (!localpricing)
            {
                _retailerPOS = RetailerPOSCommands.GetSingleton();
            }

            // Type name that DisplayReceiptError resolves with Type.GetType and instantiates
            // reflectively to show popup help.
            _PopUpHelpTypeInstance = Velneto.RetailPlatform.Config.Cfg.GetString("ReceiptErrorPopUpHelp\\PopUpHelp\\", "Type");

        } // OmCompletedOrderReceiptPrinter		

        /// <summary>
        /// Accepts a list of order IDs; a null or empty list returns before any other setup,
        /// leaving _orderIdxs null so PrintReceipt stops at its list check when the printer is
        /// enabled.
        /// </summary>
        public OmCompletedOrderReceiptPrinter(System.Collections.ArrayList orderIdxs)
        {
            // class initialization code
            _orderID = 0;
            _orderIDndx = 0;
            _orderIdxs = null;
            if (orderIdxs == null)
            {
                return;
            }
            if (orderIdxs.Count == 0)
            {
                return;
            }
            _orderIdxs = orderIdxs;
            _log = new LoggingHelper("OmCompletedOrderReceiptPrinter");
            _log.LogInfo("Constructor");


            _retailerPOS = null;
            bool localpricing = Velneto.RetailPlatform.Config.Cfg.GetBool("PrivPayProcessing\\GeneralSettings\\", "UseLocalPricing", true);
            if (!localpricing)
            {
                _retailerPOS = RetailerPOSCommands.GetSingleton();
            }

            _PopUpHelpTypeInstance = Velneto.RetailPlatform.Config.Cfg.GetString("ReceiptErrorPopUpHelp\\PopUpHelp\\", "Type");

        } // OmCompletedOrderReceiptPrinter		

        /// <summary>
        /// PrintReceipt/string
        /// </summary>
        /// <param name="layout"></param>
        public void PrintReceipt(string layout)
        {
            // Stores the layout for this and later calls, including timer-driven retries and
            // follow-on orders, which reuse _layout.
            _layout = layout;
            PrintReceipt();

        } // PrintReceipt

        /// <summary>
        /// Prints receipt
        /// </summary>
        public void PrintReceipt()
        {
            // Cleared so an error from a previous attempt is not reported for this one.
            _currentError = null;

            ///////////////////////////////////////////////
            // Establish POS Receipt data
            bool blnPOSStartSessionSucceeded = false;
            // Receipt creation phase; any early return here skips the print phase below, after the
            // finally block has voided a started POS transaction.
            try
            {
                // ReceiptSettingHelper object read Printer Enabled
                // Note: Printer Status has been checked prior to this function
                bool isPrinterEnabled = ReceiptSettingHelper.PrinterEnabled;
                if (isPrinterEnabled)
                {
                    if (_orderIdxs == null)
                    {
                        return;
                    }
                    if (_orderIdxs.Count == 0)
                    {
                        return;
                    }
                    // Reads the order at the current index; for a list of 3 IDs, successive
                    // completed prints use indexes 0, 1 and 2.
                    _orderID = (int)_orderIdxs[_orderIDndx];
                    // Each property read creates and loads a new cart from the database for
                    // _orderID, so it is read once and kept in a local.
                    IShoppingCart myShoppingCart = this.MyShoppingCart;
                    if (myShoppingCart == null)
                    {
                        return;
                    }

                    Hashtable arguments = new Hashtable();
                    PricingHelper pricingHelper = new PricingHelper();

                    // A failed or throwing StartTransaction is only logged and receipt creation
                    // continues; blnPOSStartSessionSucceeded stays false so no void is attempted.
                    if (_retailerPOS != null)
                    {
                        try
                        {
                            blnPOSStartSessionSucceeded = _retailerPOS.StartTransaction();
                            if (!blnPOSStartSessionSucceeded)
                            {
                                string err = "POS StartTransaction failed: " + _retailerPOS.GetLastErrorDetail();
                                _log.LogErr(err);
                            }
                        }
                        catch (Exception SSEx)
                        {
                            _log.LogErr("POS StartTransaction exception: " + SSEx.ToString());
                        }
                    }

                    // Argument keys are the names the receipt layout engine looks up;
                    // "completed-order" is passed as the string "true", not a bool.
                    pricingHelper.ShoppingCart = myShoppingCart;
                    arguments.Add("shopping-cart", myShoppingCart);
                    arguments.Add("pricing-helper", pricingHelper);
                    arguments.Add("database-orderid", _orderID);
                    arguments.Add("completed-order", "true");

                    // Orders that are N2R and not yet completed use the fixed N2R layout; every
                    // other order uses _layout.
                    if (OmUtil.isN2ROrder(_orderID) && !OmUtil.isCompletedOrder(_orderID))
                        MyReceiptPrinter.ReceiptLayoutDataStore = "KpkN2RReceiptLayoutFile";
                    else
                        MyReceiptPrinter.ReceiptLayoutDataStore = _layout;

                    MyReceiptPrinter.Copies = 1;
                    // MyReceiptPrinter is null when no enabled printer was found, and the
                    // resulting exception is caught below, logged and ends the call.
                    bool success = MyReceiptPrinter.CreateReceipt( arguments );
                    if (!success)
                    {
                        _log.LogErr( "Error creating receipt!" );
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Error creating receipt!\n{0}", e);
                return;
            }
            finally
            {
                ///////////////////////////////////////////////
                // Close orphaned POS Receipt data
                if (blnPOSStartSessionSucceeded)
                {
                    // Voids the POS transaction whenever it was started, including after an
                    // exception or early return, so no open transaction is left behind.
                    try
                    {
                        bool voidTransactionResult = _retailerPOS.VoidTransaction();
                        if (!voidTransactionResult)
                        {
                            string err = "POS VoidTransaction failed: " + _retailerPOS.GetLastErrorDetail();
                            _log.LogErr(err);
                        }
                        // Reset only after a void that did not throw.
                        blnPOSStartSessionSucceeded = false;
                    }
                    catch (Exception cleanupEx)
                    {
                        _log.LogErr("POS VoidTransaction exception: " + cleanupEx.ToString());
                    }
                }
            }

            try
            {
                _currentError = null;
                // Handlers are added on every attempt; OnReceiptProgress removes both on a
                // terminal event so repeated attempts do not stack duplicate subscriptions.
                MyReceiptPrinter.OnReceiptProgress += new ReceiptProgressEventHandler(this.OnReceiptProgress);
                MyReceiptPrinter.OnReceiptError += new ReceiptErrorEventHandler(this.OnReceiptError);
                // Returning true means printing started; completion and errors arrive later
                // through the progress and error handlers.
                bool success = MyReceiptPrinter.PrintReceipt();
                if (!success)
                {
                    _log.LogErr("Error printing receipt!" );
                    return;
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Error printing receipt!\n{0}", e);
            }

        } // PrintReceipt()

        /// <summary>
        /// Returns null both when loading the order fails and when it throws, letting PrintReceipt
        /// stop without a receipt.
        /// </summary>
        IShoppingCart MyShoppingCart //< property 
        {
            get
            {
                IShoppingCart cart = null;

                ShoppingCart shoppingCart = new ShoppingCart();
                try
                {
                    if (shoppingCart.LoadFromOrderSynchronously(_orderID))
                    {
                        cart = shoppingCart;
                    }
                }
                catch (Exception ex)
                {
                    _log.LogErr("ERROR in MyShoppingCart: {0}", ex.ToString());
                }
                return cart;
            }
        } // MyShopingCart

        /// <summary>
        /// Lazily selects the printer on first use; if none was selected, selection is retried on
        /// each later read.
        /// </summary>
        IReceiptPrinter MyReceiptPrinter
        {
            get
            {
                if (_printer == null)
                {
                    SelectReceiptPrinter();
                    if (_printer != null)
                    {
                        // Language is set once, when the printer is first created.
                        _printer.Language = Velneto.RetailPlatform.Media.Languages.Primary;
                    }
                }
                return _printer;
            }
        }

        /// <summary>
        /// Leaves _printer null when there are no receipt printer devices, none is enabled, or the
        /// lookup throws.
        /// </summary>
        private void SelectReceiptPrinter()
        {
            try
            {
                DeviceManager Manager = DeviceManager.Instance;
                IDevice[] receiptPrinterDevices = Manager.GetDevices(typeof(IReceiptPrinterDevice));
                if (receiptPrinterDevices.Length < 1)
                {
                    // We do not have any receipt printers
                    _log.LogWarn("No receipt printers found");
                }
                else
                {
                    // just get the first one
                    IReceiptPrinterDevice receiptPrinter = null;
                    // Takes the first device in the order DeviceManager returns them whose enabler
                    // reports it enabled, and stops searching there.
                    for (int i = 0; i < receiptPrinterDevices.Length; ++i)
                    {
                        receiptPrinter = (IReceiptPrinterDevice)receiptPrinterDevices[i];
                        DeviceHelper devHelper = new DeviceHelper();
                        if (EnablerManager.IsDeviceEnabled(devHelper.GetDeviceEnabler(receiptPrinter.DeviceName)))
                        {
                            _printer = new ReceiptPrinter();

                            // set the print driver 
                            _printer.ReceiptPrinterDevice = receiptPrinter;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("ERROR in SelectReceiptPrinter: {0}", ex.ToString());
            }
        } // SelectReceiptPrinter

        // we got an error while printing the receipt
        /// <summary>
        /// SendReceiptError
        /// </summary>
        /// <param name="error"></param>
        protected void SendReceiptError(ReceiptErrorEventArgs error)
        {
            string messageKey;
            try
            {
                // If error is null, for example when an Error progress event arrives without an
                // earlier OnReceiptError, reading Status throws and the catch falls back to the
                // Unknown message.
                switch (error.Status)
                {
                    case ReceiptPrinterDeviceStatus.ErrorHighTemperature:
                        messageKey = "ReceiptError.TooHot";
                        break;

                    case ReceiptPrinterDeviceStatus.ErrorCommunication:
                        messageKey = "ReceiptError.Communication";
                        break;

                    case ReceiptPrinterDeviceStatus.ErrorHeadOpen:
                        messageKey = "ReceiptError.OpenPrintHead";
                        break;

                    case ReceiptPrinterDeviceStatus.WarningOut:
                    case ReceiptPrinterDeviceStatus.ErrorNoPaper:
                        messageKey = "ReceiptError.OutOfPaper";
                        break;

                    case ReceiptPrinterDeviceStatus.WarningLow:
                        messageKey = "ReceiptError.LowPaper";
                        break;

                    case ReceiptPrinterDeviceStatus.ErrorPresenter:
                        messageKey = "ReceiptError.Presenter";
                        break;

                    case ReceiptPrinterDeviceStatus.ErrorCutter:
                        messageKey = "ReceiptError.Cutter";
                        break;

                    case ReceiptPrinterDeviceStatus.ErrorJam:
                        messageKey = "ReceiptError.PaperJam";
                        break;

                    case ReceiptPrinterDeviceStatus.Unknown:
                    default:
                        messageKey = "ReceiptError.Unknown";
                        break;
                }
            }
            catch (Exception e)
            {
                // Keeps messageKey assigned on every path so the dialog is always shown.
                messageKey = "ReceiptError.Unknown";
                _log.LogErr("SendReceiptError - Exception parsing error.Status:" + e.ToString());
            }

            DisplayReceiptError(messageKey);



        } // SendReceiptError	

        /// <summary>
        /// DisplayReceiptError
        /// </summary>
        /// <param name="tag"></param>
        protected void DisplayReceiptError(string tag)
        {
            // events
            KioskMessageBox kioskMessageBox = new KioskMessageBox();

            // Without help there are two buttons: index 0 is Retry and index 1 is OK, which the
            // loop treats as cancel.
            kioskMessageBox.ButtonDatabaseKeys = "CheckoutDialog.Button.Retry,Dialog.Button.OK";
            kioskMessageBox.LabelDatabaseKeys = "Common.Retry,ReceiptErrorDialog.ContinueWithoutReceipt";
            kioskMessageBox.AutoDismissButtonIndex = 0;
            // Zero seconds is passed to the message box's auto-dismiss setting.
            kioskMessageBox.AutoDismissSeconds = 0;
            kioskMessageBox.MessageDatabaseKey = tag;
            kioskMessageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            kioskMessageBox.TopMost = true;

            bool help = false;
            // Arguments for the popup help constructor: help table name, help code and a null
            // third value; NO_ERROR is a placeholder replaced once help is found.
            object[] args = new object[3] { null, NO_ERROR, null };
            string HelpTableName = GetHelpTableName();
            if (HelpTableName != null && HelpTableName.Length > 0)
            {
                bool isError;
                // Converts the message key back to an alarm string and then to a numeric code,
                // e.g. "ReceiptError.TooHot" gives "11-57", which gives 57.
                int HelpCode = GetPopupHelpCode(MapToAlarm(tag, out isError));
                if (Velneto.RetailPlatform.Media.HelpSupport.Instance.isHelpAvailable(HelpTableName, HelpCode))
                {
                    help = true;
                    args[0] = HelpTableName;
                    args[1] = HelpCode;
                    // With help a middle button is added, so Help is index 1 and OK moves to index
                    // 2.
                    kioskMessageBox.ButtonDatabaseKeys = "CheckoutDialog.Button.Retry,Common.SmallHelp,Dialog.Button.OK";
                    kioskMessageBox.LabelDatabaseKeys = "Common.Retry,OmFed.ShowMeHow,ReceiptErrorDialog.ContinueWithoutReceipt";
                }
            }

            // The loop repeats only after the help screen is shown, so the user returns to the
            // same error dialog; Retry, OK or a help failure set help false and end it.
            do
            {
                kioskMessageBox.ShowDialog(this);
                // Retry does not print at once; it schedules PrintReceipt through the timer after
                // the dialog closes.
                if (kioskMessageBox.ButtonPressed == 0) // Retry
                {
                    TriggerPrintReceipt();
                    help = false;
                }
                else if (help && kioskMessageBox.ButtonPressed == 1)  // help screen
                {
                    try
                    {
                        // _PopUpHelpTypeInstance must name a WindowsFormView type with a
                        // constructor matching the three args, or the catch logs the error and
                        // closes the loop.
                        Type t1 = Type.GetType(_PopUpHelpTypeInstance);
                        WindowsFormView v = (WindowsFormView)Activator.CreateInstance(t1, args);
                        v.ShowDialog(kioskMessageBox);
                        v.Dispose();
                        v = null;
                    }
                    catch (Exception e)
                    {
                        _log.LogErr("DisplayReceiptError - Exception creating instance of popup help. Is ReceiptErrorPopUpHelp.xml correct?\n" + e.ToString());
                        help = false;
                    }
                }
                else
                {
                    // OK (index 1 without help, index 2 with help) cancels the pending print job,
                    // which is the "continue without receipt" choice.
                    MyReceiptPrinter.CancelPrinting();
                    help = false;
                }
            } while (help);

            kioskMessageBox.Dispose();

        } // DisplayReceiptError

        #region Private Methods
        private void TriggerPrintReceipt()
        {
            _PrintReceiptTrigger = new System.Timers.Timer(500);
            _PrintReceiptTrigger.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEvent);
            // AutoReset false makes Elapsed fire once after 500 ms; the delay lets the current
            // dialog or event handler return first.
            _PrintReceiptTrigger.AutoReset = false;
            _PrintReceiptTrigger.Enabled = true;
        }

        private void OnTimedEvent(object source, System.Timers.ElapsedEventArgs e)
        {
            // Disposes the timer that fired before starting the next print, which may create a new
            // timer through TriggerPrintReceipt.
            _PrintReceiptTrigger.Dispose();
            PrintReceipt();
        }

        /// <summary>
        /// Returns the number after the first dash, or the whole string parsed as a number when
        /// there is no dash after the first character; null or unparsable input yields NO_ERROR.
        /// </summary>
        private int GetPopupHelpCode(string ec)
        {
            int ret = NO_ERROR;
            if (ec == null)
            {
                return ret;
            }
            try
            {
                // IndexOf greater than 0 requires text before the dash; "11-9" gives 9, while "-5"
                // takes the else branch and parses as -5.
                if (ec != null && ec.Length > 0 && ec.IndexOf('-') > 0)
                {
                    string token = ec.Substring(ec.IndexOf("-") + 1);
                    ret = Convert.ToInt32(token);
                }
                else
                {
                    ret = Convert.ToInt32(ec);
                }
            }
            catch (Exception e)
            {
                ret = NO_ERROR;
                _log.LogWarn("Exception getting help code for receipt printer device:(" + ec + ") Returning no help.:" + e.ToString());
            }
            return ret;
        }

        private string GetHelpTableName()
        {
            String ret = null;
            try
            {
                DeviceHelper dh = new DeviceHelper();
                // Any exception, including a null _printer, is caught and reported as no help
                // table; an empty name is also turned into null.
                ret = dh.GetHelpDBTable(_printer.ReceiptPrinterDevice.DeviceName);
                if (ret == null || ret.Length == 0)
                {
                    ret = null;
                }
            }
            catch
            {
                ret = null;
            }
            return ret;
        }

        #region MapToAlarm
        /// <summary>
        /// Statuses not listed keep the default alarm "11-51" with isError true; WarningLow and
        /// ErrorPresenter are the two cases that report isError false.
        /// </summary>
        private static string MapToAlarm(ReceiptPrinterDeviceStatus status, out bool isError)
        {
            // setup defaults
            string alarm = "11-51";
            isError = true;
            switch (status)
            {
                case ReceiptPrinterDeviceStatus.ErrorHighTemperature:
                    alarm = "11-57";
                    break;
                case ReceiptPrinterDeviceStatus.ErrorCommunication:
                    alarm = "11-52";
                    break;
                case ReceiptPrinterDeviceStatus.ErrorHeadOpen:
                    alarm = "11-55";
                    break;
                case ReceiptPrinterDeviceStatus.WarningOut:
                case ReceiptPrinterDeviceStatus.ErrorNoPaper:
                    alarm = "11-56";
                    break;
                case ReceiptPrinterDeviceStatus.WarningLow:
                    alarm = "11-91";
                    isError = false;
                    break;
                case ReceiptPrinterDeviceStatus.ErrorPresenter:
                    alarm = "11-92";
                    isError = false;
                    break;
                case ReceiptPrinterDeviceStatus.ErrorCutter:
                    alarm = "11-53";
                    break;
                case ReceiptPrinterDeviceStatus.ErrorJam:
                    alarm = "11-9";
                    break;
                default:
                    break;
            }
            return alarm;
        }
        /// <summary>
        /// MapToAlarm
        /// </summary>
        /// <param name="messageKey"></param>
        /// <param name="isError"></param>
        /// <returns></returns>
        public static string MapToAlarm(string messageKey, out bool isError)
        {
            // Reverses SendReceiptError's status-to-key mapping; an unrecognized key stays Unknown
            // and so gets the default alarm.
            ReceiptPrinterDeviceStatus status = ReceiptPrinterDeviceStatus.Unknown;
            isError = false;
            switch (messageKey)
            {
                case "ReceiptError.OutOfPaper":
                    status = ReceiptPrinterDeviceStatus.ErrorNoPaper;
                    break;
                case "ReceiptError.Unknown":
                    status = ReceiptPrinterDeviceStatus.Unknown;
                    break;
                case "ReceiptError.Communication":
                    status = ReceiptPrinterDeviceStatus.ErrorCommunication;
                    break;
                case "ReceiptError.Cutter":
                    status = ReceiptPrinterDeviceStatus.ErrorCutter;
                    break;
                case "ReceiptError.OpenPrintHead":
                    status = ReceiptPrinterDeviceStatus.ErrorHeadOpen;
                    break;
                case "ReceiptError.TooHot":
                    status = ReceiptPrinterDeviceStatus.ErrorHighTemperature;
                    break;
                case "ReceiptError.LowPaper":
                    status = ReceiptPrinterDeviceStatus.WarningLow;
                    break;
                case "ReceiptError.PaperJam":
                    status = ReceiptPrinterDeviceStatus.ErrorJam;
                    break;
                case "ReceiptError.Presenter":
                    status = ReceiptPrinterDeviceStatus.ErrorPresenter;
                    break;
            }
            // isError is always overwritten by the status overload, so its initial false here is
            // never returned.
            return MapToAlarm(status, out isError);
        }
        #endregion

        #endregion Private Methods

        #region Receipt Event Handling
        /// <summary>
        /// OnReceiptProgress
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnReceiptProgress(Object sender, ReceiptProgressEventArgs args)
        {
            _log.LogInfo("OnReceiptProgress ...");
            _log.LogInfo("Event Type = " + args.EventType.ToString());
            _log.LogInfo("Current Page = " + args.CurrentPage);
            _log.LogInfo("Page Count  = " + args.PageCount);

            // see if we are done
            if (args.EventType == ProgressEventType.DocumentComplete ||
                args.EventType == ProgressEventType.Canceled ||
                args.EventType == ProgressEventType.Error)
            {
                // Removal works with a new delegate because delegates with the same target and
                // method compare equal; removing both handlers here keeps the next attempt's
                // subscriptions single.
                MyReceiptPrinter.OnReceiptProgress -= new ReceiptProgressEventHandler(this.OnReceiptProgress);
                MyReceiptPrinter.OnReceiptError -= new ReceiptErrorEventHandler(this.OnReceiptError);

                // Error is checked before DocumentComplete, and only DocumentComplete advances the
                // index, so a failed order is retried rather than skipped.
                if (args.EventType == ProgressEventType.Error)
                {
                    // there was a problem, notify the user
                    SendReceiptError(_currentError);
                }
                if (args.EventType == ProgressEventType.DocumentComplete)
                {
                    // After the last order, e.g. index 3 in a 3-item list, nothing more is
                    // scheduled and the sequence ends.
                    _orderIDndx++;
                    if (_orderIDndx < _orderIdxs.Count)
                    {
                        TriggerPrintReceipt();
                    }
                }
            }

        } // OnReceiptProgress	
        /// <summary>
        /// OnReceiptError
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnReceiptError(Object sender, ReceiptErrorEventArgs args)
        {
            _log.LogInfo("OnReceiptError...");
            _log.LogInfo("Status = " + args.Status.ToString());
            _log.LogInfo("Text = " + args.Text);

            // Only stored here; the dialog is shown later, when a terminal Error progress event
            // arrives.
            _currentError = args;

        } // OnReceiptError
        #endregion Receipt Event Handling



    }//class
}//namespace
