/*
 * Prints a receipt on a printer when a configuration flag allows it, then navigates either to "OK"
 * or to the receipt-print-error view. ThinkAndNavigate checks the cached enabled flag and clears
 * the receipt-created marker. It then runs DoWork on a thread-pool thread, or on the calling
 * thread if queueing fails. DoWork builds the receipt and prints it one sheet at a time; each
 * sheet waits on an AutoResetEvent that the printer's progress callback sets, and errors reported
 * by the error callback raise alarms. The printer object, the created marker and the count of
 * sheets printed all live in the shared State, so a later attempt resumes at the first unprinted
 * sheet.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Alarm;
using Velneto.RetailPlatform.AlarmHelper;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using Velneto.PM.ReceiptBlockBuilders;
using Velneto.RetailPlatform.ReceiptPrinting;

namespace Velneto.PM.Views.Checkout
{
    public class ControllerWindowsPrintReceipt : KioskFormController, FormWindowsPrintReceipt.IController
    {
        #region Constants/private variables
        private const string _NAV_OK = "OK";
        private const string _NAV_RECEIPT_PRINT_ERROR = "ReceiptPrintError";
        /// <summary>
        /// State key for the cached printer object; MyAlarms also passes it as every identifying
        /// value when it initialises the alarm helper.
        /// </summary>
        private const string _WINDOWS_RECEIPT_PRINTER = "WindowsReceiptPrinter";
        private const string _WINDOWS_RECEIPT_PRINTER_ENABLED = "WindowsReceiptPrinterEnabled";
        private const string _WINDOWS_RECEIPT_CREATED = "WindowsReceiptCreated";
        /// <summary>
        /// State key for how many sheets are already done; it is removed only after every sheet
        /// prints, so a failed run leaves it for the next attempt.
        /// </summary>
        private const string _WINDOWS_RECEIPT_SHEETS_PRINTED = "WindowsReceiptSheetsPrinted";
        #endregion // constants

        public ControllerWindowsPrintReceipt(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator)
            : base(navigator)
        {

        }

        #region Events
        public virtual event FormWindowsPrintReceipt.DatalessEventHandler BeginPrinting;
        public virtual event FormWindowsPrintReceipt.DatalessEventHandler EndPrinting;
        public virtual event FormWindowsPrintReceipt.DatalessEventHandler Navigating;
        #endregion // events

        #region IController members

        /// <summary>
        /// Entry point from the form. When the printer is disabled it navigates "OK" at once;
        /// otherwise it hands the work to DoWork, which always ends by navigating.
        /// </summary>
        public void ThinkAndNavigate()
        {
            Log.LogDebug("ControllerWindowsPrintReceipt : ThinkAndNavigate --> Enter.");
            // Check if the printer is enabled.
            if (!WindowsPrinterEnabled)
            {
                Log.LogDebug("ControllerWindowsPrintReceipt : ThinkAndNavigate --> Not enabled, exiting.");
                // Exit.
                Navigate(_NAV_OK);
                return;
            }

            // Ok, do the real work.
            // Make sure we want to create a new receipt.
            if (State.Contains(_WINDOWS_RECEIPT_CREATED))
            {
                // Dropping the marker makes CreateWindowsPrinterReceipt build a fresh receipt on
                // every call here, while the stored sheet count is kept.
                State.Remove(_WINDOWS_RECEIPT_CREATED);
            }
            // QueueUserWorkItem returns false when the item cannot be queued; DoWork then runs
            // synchronously on the calling thread.
            if (!System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(this.DoWork)))
            {
                Log.LogWarn("QueueUserWorkItem failed, using GUI thread instead");
                DoWork(null);
            }
        }
        #endregion // IController members

        /// <summary>
        /// Every navigation first raises EndPrinting and then Navigating. Because DoWork navigates
        /// from its finally block, EndPrinting fires even when no sheet was printed, and it may
        /// fire on a worker thread.
        /// </summary>
        protected override void Navigate(string navval)
        {
            RaiseEndPrinting();
            RaiseNavigating();
            base.Navigate(navval);
        }

        #region Protected Members

        protected Velneto.RetailPlatform.Logging.LoggingHelper _log;
        protected IReceiptPrinter _windowsPrinter;

        /// <summary>
        /// A new event is created for each sheet in PrintSheet, and ProgressHandler sets it to
        /// release the wait.
        /// </summary>
        private System.Threading.AutoResetEvent _pagePrinted = null;

        /// <summary>
        /// Reset at the start of each sheet and set only by ErrorHandler; PrintSheet reads it after
        /// the wait ends.
        /// </summary>
        private bool _errorPrintingPage = false;

        protected ReceiptErrorEventArgs _error;

        /// <summary>
        /// A finished sheet, an aborted print and a secondary error each end the current sheet's
        /// wait. Other progress types are ignored.
        /// </summary>
        protected void ProgressHandler(object sender, ReceiptProgressEventArgs args)
        {
            if (args.EventType == ProgressEventType.FormReceiptPrinted
               || args.EventType == ProgressEventType.PrintingAborted
               || args.EventType == ProgressEventType.SecondaryASRError)
            {
                _pagePrinted.Set();
            }
        }

        protected ReceiptProgressEventHandler _progressHandler;

        /// <summary>
        /// Only records the failure and does not release the wait, so the sheet ends only when one
        /// of the progress events above arrives.
        /// </summary>
        protected void ErrorHandler(object sender, ReceiptErrorEventArgs args)
        {
            _errorPrintingPage = true;
            _error = args;
        }

        protected ReceiptErrorEventHandler _errorHandler;

        /// <summary>
        /// Static, so the helper and the single tracked alarm number are shared by every instance
        /// of this controller.
        /// </summary>
        static AlarmHelper _alarmHelper;
        static string _activeAlarmNumber;

        /// <summary>
        /// Maps a printer status to an alarm number and a severity. If that alarm is already
        /// active, nothing happens. Otherwise any other active alarm is cleared first, so at most
        /// one alarm is active. Example: with "A" active and a status mapping to "B", "A" is
        /// cleared and "B" is raised as an error or warning.
        /// </summary>
        protected void RaiseAlarm(ReceiptPrinterDeviceStatus status)
        {
            bool isError;
            string alarm = ReceiptErrorAlarmMapper.MapToAlarm(status, out isError);
            if (_activeAlarmNumber == alarm)
            {
                // don't need to raise the alarm again, it is already active
                Log.LogInfo("Alarm {0} already raised, not raising again", alarm);
                return;
            }
            else if (_activeAlarmNumber != null)
            {
                Log.LogInfo("Clear previous alarm");
                MyAlarms.ClearAlarm(_activeAlarmNumber);
                _activeAlarmNumber = null;
            }

            Log.LogErr("RaiseAlarm " + alarm + " isError=" + isError.ToString());
            _activeAlarmNumber = alarm;
            if (isError)
            {
                MyAlarms.RaiseError(alarm);
            }
            else
            {
                MyAlarms.RaiseWarning(alarm);
            }
        }

        #endregion // protected members

        #region Private Members
        /// <summary>
        /// Reads the configuration once per State and caches the result there. A missing value, or
        /// one that throws while being read, yields false. Later configuration changes are not seen
        /// while the key remains in State.
        /// </summary>
        private bool WindowsPrinterEnabled
        {
            get
            {
                // See if variable has been set already.
                if (!State.Contains(_WINDOWS_RECEIPT_PRINTER_ENABLED))
                {
                    // Default to disabled.
                    bool enabled = false;
                    if (Cfg.ValueExists("ReceiptSettings\\GeneralSetting", "WindowsPrinterEnabled"))
                    {
                        try
                        {
                            enabled = Cfg.GetBool("ReceiptSettings\\GeneralSetting", "WindowsPrinterEnabled");
                        }
                        // Be sure to catch all errors, error will result in receipt printer being disabled.
                        catch
                        {
                            enabled = false;
                        }
                    }
                    else
                    {
                        enabled = false;
                    }
                    State[_WINDOWS_RECEIPT_PRINTER_ENABLED] = enabled;
                }
                return (bool)State[_WINDOWS_RECEIPT_PRINTER_ENABLED];
            }
        }

        /// <summary>
        /// The unused parameter only matches the WaitCallback signature. The navigation value
        /// starts as the error route and becomes "OK" only when every sheet prints. Any exception
        /// is logged and leads to the error route.
        /// </summary>
        private void DoWork(object dummy)
        {
            bool didPrint = false;
            string navigationValue = _NAV_RECEIPT_PRINT_ERROR;
            try
            {
                bool haveReceipt = CreateWindowsPrinterReceipt();
                if (haveReceipt)
                {
                    // Set the flag variable to true.
                    if (State.Contains(_WINDOWS_RECEIPT_CREATED))
                    {
                        State[_WINDOWS_RECEIPT_CREATED] = true;
                    }
                    else
                    {
                        State.Add(_WINDOWS_RECEIPT_CREATED, true);
                    }
                    Log.LogDebug("ControllerWindowsPrintReceipt : DoWork --> Successfully created the Windows printer receipt.");
                }
                else
                {
                    // Make sure flag variable is released.
                    if (State.Contains(_WINDOWS_RECEIPT_CREATED))
                    {
                        State.Remove(_WINDOWS_RECEIPT_CREATED);
                    }
                    Log.LogErr("ControllerWindowsPrintReceipt : DoWork --> Failed to create the Windows printer receipt.");
                }

                // Printing is attempted only after a receipt was created for this run.
                if (haveReceipt)
                {
                    didPrint = PrintWindowsPrinterReceipt();
                    if (didPrint)
                    {
                        navigationValue = _NAV_OK;
                    }
                    else
                    {
                        Log.LogErr("ControllerWindowsPrintReceipt : DoWork --> Failed to print the Windows printer receipt.");
                    }
                }
            }
            catch (Exception e)
            {
                Log.LogErr("ControllerWindowsPrintReceipt : DoWork --> Caught an exception. {0}", e.Message);
            }
            finally
            {
                // Cleanup happens only on full success; after a failure the sheet count stays in
                // State so a retry continues from it.
                if (didPrint)
                {
                    // Make sure flag variable is released.
                    if (State.Contains(_WINDOWS_RECEIPT_CREATED))
                    {
                        State.Remove(_WINDOWS_RECEIPT_CREATED);
                    }
                    if (State.Contains(_WINDOWS_RECEIPT_SHEETS_PRINTED))
                    {
                        State.Remove(_WINDOWS_RECEIPT_SHEETS_PRINTED);
                    }
                }
                Navigate(navigationValue);
            }
        }

        /// <summary>
        /// Prints Copies × Pages sheets, starting from the count stored in State. Sheet index i
        /// prints page i % Pages of copy i / Pages; for example, with 3 pages and 2 copies, index 4
        /// is page 1 of copy 1. The first failed sheet returns false and leaves the count at the
        /// sheets already done. With zero pages the loop never runs and the result is true.
        /// </summary>
        private bool PrintWindowsPrinterReceipt()
        {
            int totalPages = MyReceiptPrinter.Copies * MyReceiptPrinter.Pages;
            int sheetsPrinted = 0;

            if (State.Contains(_WINDOWS_RECEIPT_SHEETS_PRINTED))
            {
                sheetsPrinted = (int)State[_WINDOWS_RECEIPT_SHEETS_PRINTED];
            }

            while (sheetsPrinted < totalPages)
            {
                // BeginPrinting is raised before each sheet, and PrintSheet raises EndPrinting
                // after it.
                RaiseBeginPrinting();
                if (PrintSheet(sheetsPrinted % MyReceiptPrinter.Pages, sheetsPrinted / MyReceiptPrinter.Pages))
                {
                    ++sheetsPrinted;
                    State[_WINDOWS_RECEIPT_SHEETS_PRINTED] = sheetsPrinted;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns false at once, without touching State, if the device reports itself unhealthy.
        /// If the created marker is already present it returns true without rebuilding. Otherwise
        /// it collects the cart, pricing helper, controller State and order id for the receipt
        /// builders. A missing CURRENTORDERID unboxes null and throws, which is caught and yields
        /// false.
        /// </summary>
        private bool CreateWindowsPrinterReceipt()
        {
            if (!MyReceiptPrinter.ReceiptPrinterDevice.DeviceHealthy)
            {
                Log.LogWarn("ControllerWindowsPrintReceipt.CreateWindowsPrinterReceipt --> The printer device is NOT healthy.");
                return false;
            }

            Log.LogDebug("ControllerWindowsPrintReceipt.CreateWindowsPrinterReceipt --> The printer device IS healthy.");

            bool created = true;
            if (!State.Contains(_WINDOWS_RECEIPT_CREATED))
            {
                Hashtable extraData = new Hashtable();
                try
                {
                    ISession sessionObject = SessionManager.Instance.GetTaskSession(State.TaskId);
                    IShoppingCart shoppingCart = (IShoppingCart)sessionObject.GetBusinessObject("shopping-cart");
                    PricingHelper pricingHelper = (PricingHelper)sessionObject.GetBusinessObject("pricing-helper");
                    extraData.Add(BlockBuilderHelper.SHOPPING_CART_KEY, shoppingCart);
                    extraData.Add("pricing-helper", pricingHelper);
                    extraData.Add("controller-state", State);

                    Hashtable sessionState = (Hashtable)sessionObject.GetBusinessObject("session-state");
                    int orderId = (int)sessionState["CURRENTORDERID"];
                    extraData.Add("database-orderid", orderId);

                    if (sessionState.Contains("PCMORDERID"))
                    {
                        // Only the presence of PCMORDERID is passed on, as true, and not its
                        // value.
                        extraData.Add("pcm-orderid", true);
                    }

                    MyReceiptPrinter.ReceiptLayoutDataStore = "KpkWindowsReceiptLayoutFile";
                    // Setting one copy here fixes the Copies factor in
                    // PrintWindowsPrinterReceipt's sheet total.
                    MyReceiptPrinter.Copies = 1;
                    MyReceiptPrinter.Language = Languages.Primary;

                    created = MyReceiptPrinter.CreateReceipt(extraData);
                }
                catch (Exception e)
                {
                    Log.LogErr("ControllerWindowsPrintReceipt : CreateWindowsPrinterReceipt --> Caught an exception. {0}", e.Message);
                    created = false;
                }
            }
            return created;

        }

        /// <summary>
        /// Prints one sheet with the handlers attached only for the call. It waits only if
        /// PrintReceipt reported a start. A reported error stores the status in State and raises
        /// its alarm, while a clean sheet clears any alarm left active. The result is true only
        /// when the print started and no error was reported.
        /// </summary>
        private bool PrintSheet(int page, int copy)
        {
            MyReceiptPrinter.OnReceiptProgress += ProgressHandler;
            MyReceiptPrinter.OnReceiptError += ErrorHandler;
            // A fresh unsignalled event means a signal left over from an earlier sheet cannot
            // release this wait.
            _pagePrinted = new System.Threading.AutoResetEvent(false);
            _errorPrintingPage = false;

            bool initialPrint = MyReceiptPrinter.PrintReceipt(page, copy);

            if (initialPrint)
            {
                // Blocks through TransformHostThread until ProgressHandler sets the event.
                TransformHostThread.Wait(_pagePrinted);
            }

            MyReceiptPrinter.OnReceiptProgress -= ProgressHandler;
            MyReceiptPrinter.OnReceiptError -= ErrorHandler;

            RaiseEndPrinting();

            if (_errorPrintingPage)
            {
                State["ReceiptError"] = _error.Status;
                RaiseAlarm(_error.Status);
            }
            else if (_activeAlarmNumber != null)
            {
                Log.LogDebug("PrintSheet successful, clearing old alarm");
                MyAlarms.ClearAlarm(_activeAlarmNumber);
                _activeAlarmNumber = null;
            }
            return initialPrint && !_errorPrintingPage;
        }

        /// <summary>
        /// Each Raise helper does nothing when no handler is attached.
        /// </summary>
        private void RaiseBeginPrinting()
        {
            if (BeginPrinting != null)
            {
                BeginPrinting();
            }
        }

        private void RaiseEndPrinting()
        {
            if (EndPrinting != null)
            {
                EndPrinting();
            }
        }

        private void RaiseNavigating()
        {
            if (Navigating != null)
            {
                Navigating();
            }
        }
        #endregion // private members

        #region Private Members        

        private Velneto.RetailPlatform.Logging.LoggingHelper Log
        {
            get
            {
                if (_log == null)
                {
                    _log = new Velneto.RetailPlatform.Logging.LoggingHelper("ControllerPrintReceipt", EventSeverity.Informational);
                }
                return _log;
            }
        }

        /// <summary>
        /// Returns the printer in three steps: the field cached on this instance, else the object
        /// stored in State, else a new printer bound to the "WINDOWSRECEIPTPRINTER" device and
        /// saved in State. Controllers sharing the State therefore reuse one printer and the
        /// receipt it created.
        /// </summary>
        private IReceiptPrinter MyReceiptPrinter
        {
            get
            {
                if (_windowsPrinter == null)
                {
                    if (State.Contains(_WINDOWS_RECEIPT_PRINTER))
                    {
                        _windowsPrinter = (IReceiptPrinter)State[_WINDOWS_RECEIPT_PRINTER];
                    }
                    else
                    {
                        _windowsPrinter = new ReceiptPrinter();

                        DeviceManager dm = DeviceManager.Instance;
                        _windowsPrinter.ReceiptPrinterDevice = 
                            (IReceiptPrinterDevice)dm.GetDevice("WINDOWSRECEIPTPRINTER");

                        State[_WINDOWS_RECEIPT_PRINTER] = _windowsPrinter;
                    }
                }
                return _windowsPrinter;
            }
        }

        /// <summary>
        /// Built and initialised once for the process, because it is stored in a static field.
        /// </summary>
        private AlarmHelper MyAlarms
        {
            get
            {
                if (_alarmHelper == null)
                {
                    _alarmHelper = new AlarmHelper();
                    _alarmHelper.Init(
                        _WINDOWS_RECEIPT_PRINTER,
                        _WINDOWS_RECEIPT_PRINTER,
                        _WINDOWS_RECEIPT_PRINTER, null);
                }
                return _alarmHelper;
            }
        }

        #endregion // private members
    }
}
