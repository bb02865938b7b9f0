/*
 * Base controller for kiosk screens that launches menu items, either from a direct call or from a
 * scanned UPC barcode, and gates launches on device readiness. The constructor reads the UPC
 * launch list and the printer and payment requirements from configuration, and tries to pick the
 * devices early. OKtoLaunch repeats that selection lazily and checks live device status. Screens
 * call EnteringForm and LeavingForm around their display, so the barcode subscription exists only
 * while the form is shown. A scan resolves a configured menu item and hands it to ProcessLaunch,
 * which dispatches on the item's LaunchMode.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Text;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.AppObjects;
using Velneto.PM.CMSSupport;
using Velneto.PM.Common.Session;
using Velneto.PM.EnablerManagement;
using Velneto.PM.GUIComponents;
using Velneto.PM.KioskMenuManagement;
using Velneto.PM.TaskEndManagement;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Payment;
using Velneto.RetailPlatform.ReceiptPrinting;
using Config = Velneto.RetailPlatform.Config;
using Media = Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.MainScreen
{
    #region UIP Controller

    /// <summary>
    /// General launching functionality for all in-store kiosk screens
    /// </summary>
    public class AppLaunchingController : KioskFormController
    {
        private ILoggingHelper _logger;

        /// <summary>
        /// When false, EnteringForm does not subscribe, and any scan that still arrives is ignored.
        /// </summary>
        bool _listenToBarcodes;
        /// <summary>
        /// Holds the delegate added to the barcode client so the same instance can be removed in
        /// LeavingForm. Non-null means subscribed, and the delegate is also reused to marshal scans
        /// onto the UI thread.
        /// </summary>
        EventHandler<Velneto.RetailPlatform.LabMgr.UPCEventArgs> _barcodeEventHandler;
        /// <summary>
        /// Comma-separated menu item names tried in order on a scan; null disables barcode
        /// launching.
        /// </summary>
        protected string _upcLaunch;
        /// <summary>
        /// Set once a launch has started, so further matches from the same scan are skipped. It is
        /// reset on each EnteringForm.
        /// </summary>
        protected bool _willLaunchApp;
        private bool _receiptPrinterRequired;
        private bool _paymentProcessingRequired;

        private Velneto.Kiosk.Payment.Support.IKioskPayment _PPDev;
        private IReceiptPrinterDevice _receiptDev;
        private string _launchError;

        public AppLaunchingController(Navigator navigator) : base(navigator)
        {
            _upcLaunch = Config.Cfg.GetString("MenuManager", "UPCScanLaunch");

            // A failed printer selection here only logs a warning. OKtoLaunch retries the
            // selection, so a missing printer blocks launches rather than construction.
            _receiptPrinterRequired = Config.Cfg.GetBool("ReceiptSettingsPrivate", "ReceiptPrinterRequired", false);
            if (_receiptPrinterRequired)
            {
                _receiptDev = SelectReceiptPrinter();
                if (_receiptDev == null)
                {
                    Logger.LogWarn("Receipt printer is required, but no receipt printer is enabled.");
                }
            }

            // Unlike the printer, a null payment processor is not logged here;
            // SelectPaymentProcessor logs only when the factory throws.
            _paymentProcessingRequired = Config.Cfg.GetBool("PrivPayProcessing\\GeneralSettings\\", "PaymentProcessingRequired", false);
            if(_paymentProcessingRequired)
            {
                _PPDev = SelectPaymentProcessor();
            }
        }

        public bool ListenToBarcodes
        {
            get { return _listenToBarcodes; }
            set { _listenToBarcodes = value; }
        }

        public virtual void EnteringForm()
        {
            WillLaunchApp = false;
            // The null check on the handler keeps repeated EnteringForm calls from subscribing
            // twice.
            if (_upcLaunch != null && ListenToBarcodes && _barcodeEventHandler == null)
            {
                _barcodeEventHandler = new EventHandler<Velneto.RetailPlatform.LabMgr.UPCEventArgs>(Instance_OnUPCScanned);
                Velneto.RetailPlatform.LabMgr.BarcodeClient.Instance.OnUPCScanned += _barcodeEventHandler;
            }
        }

        public virtual void LeavingForm()
        {
            if (_barcodeEventHandler != null)
            {
                Velneto.RetailPlatform.LabMgr.BarcodeClient.Instance.OnUPCScanned -= _barcodeEventHandler;
                // Clearing the field also makes any scan already queued for the UI thread return
                // early in Instance_OnUPCScanned.
                _barcodeEventHandler = null;
            }
        }

        protected void Instance_OnUPCScanned(object sender, Velneto.RetailPlatform.LabMgr.UPCEventArgs e)
        {
            if (!ListenToBarcodes || _barcodeEventHandler == null) { return; }

            // switch to our UI thread if necessary
            if (UIPManager.InvokeRequired())
            {
                // The same handler is re-posted with the original arguments, so the body runs
                // again on the UI thread and repeats the guard checks there.
                UIPManager.InvokeControl.BeginInvoke(_barcodeEventHandler, new object[] { sender, e });
                return;
            }
            
            // Worry only about things we're foreground on top of
            if ( KioskFormViewManager.IsTaskContainerInFront( this.State.TaskId ) )
            {
                // Items are looked up by name in the menu that MakeMenu returns for this fixed
                // name.
                KioskMenu   menu = KioskMenuManager.Mgr.MakeMenu("[launched-in-other-ways]");
                // For example, a setting of "A,B" tries item A first; if A is missing or not
                // OKtoLaunch, B is tried. Entries are not trimmed, so spaces around commas become
                // part of the name.
                string[] upcLaunchArray = _upcLaunch.Split(',');

                for (int i = 0; i < upcLaunchArray.Length; i++)
                {
                    if (!WillLaunchApp)
                    {
                        KioskMenuItem menuItem = menu.GetMenuItemByName(upcLaunchArray[i]);

                        if ((menuItem != null) && (menuItem.GetAvailability(menuItem) == Availability.OKtoLaunch))
                        {
                            WillLaunchApp = true;
                            // Unsubscribing before launching keeps further scans from starting a
                            // second launch while this one runs.
                            LeavingForm();
                            ProcessLaunch(menuItem, e.BarcodeData, e.CouponCode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Overload for launches without a scan; it sets WillLaunchApp itself, since no scan
        /// handler did.
        /// </summary>
        protected virtual bool ProcessLaunch(KioskMenuItem menuItem)
        {
            WillLaunchApp = true;
            return ProcessLaunch(menuItem, null, null);
        }

        /// <summary>
        /// Returns false for task, navigate and action launches and for an unknown mode or missing
        /// name. Returns true for language and run.
        /// </summary>
        protected virtual bool ProcessLaunch(KioskMenuItem menuItem, String itemCode, string couponCode)
        {
            string launchType = menuItem["LaunchMode"];
            string launchName = menuItem["LaunchName"];
            switch (launchType)
            {
                case "task":
                    if (launchName != null)
                    {
                        if (Navigator is BralarenNavigator)
                            ((BralarenNavigator)Navigator).ShowContainerShutter();

                        // Removing before adding keeps exactly one subscription across repeated
                        // launches, because delegates for the same method and target compare
                        // equal.
                        TaskEndMonitor.Instance.TaskEnded -= new TaskEndedActionHandler(HandleTaskEndAction);
                        TaskEndMonitor.Instance.TaskEnded += new TaskEndedActionHandler(HandleTaskEndAction);
                        ITaskInitializer init = null;
                        if (menuItem != null) { init = menuItem.Controller as ITaskInitializer; }
                        SessionTask session = new SessionTask(init);
                        // Scan data reaches the task only through the session-state table; a
                        // direct launch leaves the table untouched. couponCode is stored even when
                        // it is null.
                        if (itemCode != null)
                        {
                            Hashtable hash = (Hashtable)session.Session.GetBusinessObject("session-state");
                            hash["item-code"] = itemCode;
                            hash["coupon-code"] = couponCode;
                        }

                        Guid launchID = UIPUtil.StartNavigationTask(launchName, session);
                        UIPManager.NotifyLaunchListeners(launchName, launchID);
                        return false;
                    }
                    break;
                case "navigate":
                    if (launchName != null)
                    {
                        Navigate(launchName);
                        return false;
                    }
                    break;
                case "action":
                    if (launchName != null)
                    {
                        TaskEndMonitor.TopLevelAction(launchName);
                        return false;
                    }
                    break;
                case "language":
                    // Toggles the language. From primary it moves to secondary unless secondary is
                    // ICE_LANGUAGE_NONE, in which case it stays on primary; from any other
                    // language it returns to primary.
                    if (Media.Languages.Current.Equals(Media.Languages.Primary))
                    {
                        if (!Media.Languages.Secondary.Equals("ICE_LANGUAGE_NONE"))
                        {
                            Media.Languages.Current = Media.Languages.Secondary;
                        }
                    }
                    else
                    {
                        Media.Languages.Current = Media.Languages.Primary;
                    }
                    return true;
                case "run":
                    // The idle timeout is off while the external process runs, because WaitForExit
                    // blocks this thread until the process closes. Afterwards the timeout is
                    // re-enabled and restarted, so the idle period starts fresh.
                    KioskIdleTimeout.Enabled = false;
                    Process run = Process.Start(launchName);
                    run.WaitForExit();
                    run.Dispose();
                    KioskIdleTimeout.Enabled = true;
                    KioskIdleTimeout.Restart();
                    return true;
                default:
                    break;
            }

            // Reached when the mode is unknown or when a task, navigate or action item has no
            // LaunchName.
            Logger.LogErr("Invalid Launch Mode/Name: " + launchType + "(launchName=" + launchName + "; menuItem=" + menuItem.ToString() + ")");
            return false;
        }

        /// <summary>
        /// Handles only hide-shutter, which undoes the ShowContainerShutter call made when a task
        /// was launched; other actions are ignored.
        /// </summary>
        public void HandleTaskEndAction(string action, TaskEndOptions teo)
        {
            switch (action)
            {
                case "hide-shutter":
                    if (Navigator is BralarenNavigator)
                        ((BralarenNavigator)Navigator).HideContainerShutter();
                    break;
            }
        }

        /// <summary>
        /// Created on first use, which lets the constructor log before any other setup.
        /// </summary>
        protected ILoggingHelper Logger
        {
            get
            {
                if (_logger == null)
                {
                    _logger = new LoggingHelper("AppLaunchingController");
                }
                return _logger;
            }
        }

        public bool WillLaunchApp
        {
            get { return _willLaunchApp; }
            set { _willLaunchApp = value; }
        }

        public string OKtoLaunchErrorMsg
        {
            get { return _launchError; }
            set { _launchError = value; }
        }

        /// <summary>
        /// Checks the printer first and the payment processor only if the printer passed, so
        /// OKtoLaunchErrorMsg names the first failure. The message is reset to empty on every read
        /// and is set to a dotted key such as PaymentProcError.CommDown.
        /// </summary>
        public virtual bool OKtoLaunch
        {
            get
            {
                bool retVal = true;
                OKtoLaunchErrorMsg = "";
                // check for Receipt Printer
                if (_receiptPrinterRequired && retVal)
                {
                    // Required, so make certain there is a receipt printer available and ready to print.
                    if (_receiptDev == null)
                    {
                        // Selection is retried on each check, so a printer enabled after
                        // construction is picked up; once found, it is kept.
                        _receiptDev = SelectReceiptPrinter();
                    }
                    if (_receiptDev == null)
                    {
                        Logger.LogWarn("No receipt printer is enabled. Test receipt printing failed!");
                        OKtoLaunchErrorMsg = "PaymentProcError.NoReceiptPrinter";
                        retVal = false;
                    }
                    else
                    {
                        Velneto.RetailPlatform.ReceiptPrinting.ReceiptPrinterDeviceStatus ps;
                        // The device is initialized on every check before its status is read. Any
                        // status other than OnlineAndIdle fails the launch.
                        _receiptDev.InitDevice();
                        ps = _receiptDev.PrinterStatus();
                        if (ps != ReceiptPrinterDeviceStatus.OnlineAndIdle)
                        {
                            OKtoLaunchErrorMsg = "PaymentProcError.NoReceiptPrinter";
                            retVal = false;
                        }
                    }
                }
                // check for Payment Processing
                if (_paymentProcessingRequired && retVal)
                {
                    if (_PPDev == null)
                    {
                        _PPDev = SelectPaymentProcessor();
                    }
                    if (_PPDev == null)
                    {
                        Logger.LogWarn("No payment processor healthy.");
                        OKtoLaunchErrorMsg = "PaymentProcError.InternalError";                        
                        retVal = false;
                    }
                    else
                    {
                        bool healthStatus;
                        // Health is queried on every check. A held processor is not dropped when
                        // the check fails, so the next check retries the same one.
                        healthStatus = _PPDev.TerminalHealthCheck();
                        if (!healthStatus)
                        {
                            OKtoLaunchErrorMsg = "PaymentProcError.CommDown";
                            retVal = false;
                        }
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Returns the first receipt printer that is not a WindowsReceiptPrinter and whose device
        /// enabler is enabled, or null. Exceptions from the device manager or enabler lookups are
        /// logged and yield null.
        /// </summary>
        private IReceiptPrinterDevice SelectReceiptPrinter()
        {
            Velneto.RetailPlatform.ReceiptPrinting.IReceiptPrinterDevice dev = null;
            bool bFoundSelected = false;

            try
            {
                DeviceManager devMgr = DeviceManager.Instance;
                IDevice[] rPDevs = devMgr.GetDevices(typeof(Velneto.RetailPlatform.ReceiptPrinting.IReceiptPrinterDevice));
                if (rPDevs.Length < 1)
                {
                    Logger.LogWarn("No receipt printers found");
                }
                else
                {
                    for (int rPInd = 0; rPInd < rPDevs.Length; rPInd++)
                    {
                        // dev keeps the last device inspected even when none qualifies, so the
                        // result depends on bFoundSelected rather than on dev.
                        dev = (Velneto.RetailPlatform.ReceiptPrinting.IReceiptPrinterDevice)rPDevs[rPInd];
                        if ( !(dev is RetailPlatform.WindowsReceiptPrinter.WindowsReceiptPrinter))
                        { 
                            // Get the DeviceEnabler, use it to check if the device is enabled.
                            DeviceHelper devHelp  = new DeviceHelper();
                            string devEnabler = devHelp.GetDeviceEnabler(dev.DeviceName);
                            if (EnablerManager.IsDeviceEnabled(devEnabler))
                            { // found one
                                bFoundSelected = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogErr( "SelectReceiptPrinter exception: {0}", ex.Message );
            }

            if (bFoundSelected)
            {
                return dev;
            }

            return null;
        }

        /// <summary>
        /// Takes whatever processor the factory provides. A null from the factory passes through
        /// unlogged; a thrown exception is logged and gives null.
        /// </summary>
        private Velneto.Kiosk.Payment.Support.IKioskPayment SelectPaymentProcessor()
        {
            Velneto.Kiosk.Payment.Support.IKioskPayment dev = null;

            try
            {
                Velneto.Kiosk.Payment.Support.KioskPaymentProcessorFactory factory = new Velneto.Kiosk.Payment.Support.KioskPaymentProcessorFactory();
                dev = factory.KioskPaymentProcessor;

            }
            catch (Exception ex)
            {
                Logger.LogErr( "SelectPaymentProcessor exception: {0}", ex.Message );
            }
            return dev;
        }
    }
    #endregion
}
