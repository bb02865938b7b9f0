/*
 * Decides, on a worker thread, whether this checkout step should print now, then prints an
 * optional separate claim ticket, the primary receipt and an optional split (secondary) receipt on
 * the kiosk receipt printer. It navigates to a named continuation for each outcome. DoWork reads
 * flags from the controller State and the receipt settings, routes to the invoice, presenter or
 * not-time continuations, and otherwise calls the print methods in order. Each print method builds
 * a parameter table from the task session, has the printer create the receipt, and prints it sheet
 * by sheet through PrintSheet, saving progress in State so a later pass resumes instead of
 * reprinting. Every exit goes through the overridden Navigate, which fires EndPrinting and
 * Navigating before base navigation.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Alarm;
using Velneto.RetailPlatform.AlarmHelper;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DataHelper;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.Common.Session;
using Velneto.PM.ReceiptBlockBuilders;
using Velneto.RetailPlatform.ReceiptPrinting;
using Velneto.PM.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart;
using Media = Velneto.RetailPlatform.Media;


using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Threading;


/*
    This controller handles updating the printer display with a 
    message and prints a receipt automatically.
 
    Designers, Please ensure that the values that this controller
    depends upon are in the navigation table or bad things will happen.
*/
 
namespace Velneto.PM.Views.Checkout {
    /// <summary>
    /// Controller that prints invoices, claim tickets and receipts at checkout.
    /// </summary>
    public class ControllerPrintReceipt : KioskFormController, FormPrintReceipt.IController {
        /// <summary>
        /// Values passed to Navigate. NavNotTime means printing belongs to a later step.
        /// NavPresenter means paper is still sitting in the printer's presenter.
        /// </summary>
        protected string NavOK = "OK";
        protected string NavNotTime = "NotTime";
        protected string NavPresenter = "presenter";
        protected string NavFilmInvoice = "filmInvoice";
        protected string NavInvoice = "invoice";
        protected string NavYesVideoInvoice = "yesVideoInvoice";

        /// <summary>
        /// Both hold the same navigation value, so claim-ticket and receipt failures reach the same
        /// continuation. DoWork sets State["IsClaimTicketError"] to tell them apart.
        /// </summary>
        protected string NavClaimPrintError = "ReceiptPrintError";
        protected string NavReceiptPrintError = "ReceiptPrintError";

        // Logging
        protected LoggingHelper _logger = null;

        // Receipt Printing
        protected IReceiptPrinter _printer = null;
        /// <summary>
        /// PrintSheet recreates this event for each sheet, and ProgressHandler signals it.
        /// _errorPrintingPage and _error are written by ErrorHandler while PrintSheet waits.
        /// </summary>
        protected AutoResetEvent _pagePrinted = null;
        protected bool _errorPrintingPage = false;
        protected ReceiptErrorEventArgs _error = null;
        protected ReceiptProgressEventHandler _progressHandler = null;
        protected ReceiptErrorEventHandler _errorHandler = null;
        /// <summary>
        /// Both fields are static, so alarm state is shared by every controller instance.
        /// _activeAlarmNumber holds the one alarm currently raised. RaiseAlarm uses it to skip
        /// repeats and to clear the old alarm before raising a new one, and a clean sheet in
        /// PrintSheet clears it.
        /// </summary>
        static AlarmHelper _alarmHelper = null;
        static string _activeAlarmNumber = null;

        public ControllerPrintReceipt(Navigator navigator) : base(navigator) {
        }

        /// <summary>
        /// Runs DoWork on a thread pool thread so the form keeps responding while printing. If
        /// queuing fails, DoWork runs synchronously on the calling thread. That thread is then
        /// blocked for the whole print, including presenter waits of up to ten seconds per sheet.
        /// </summary>
        public void ThinkAndNavigate() {
            if (!ThreadPool.QueueUserWorkItem(new WaitCallback(DoWork)))
            {
                Logger.LogWarn("QueueUserWorkItem failed, using GUI thread instead");
                DoWork(null);
            }
        }

        /// <summary>
        /// Returns true when the task session's "session-state" table contains a "WebApp" key. Only
        /// the key's presence is checked, not its value. A missing session or session-state table
        /// gives false.
        /// </summary>
        public bool IsWebApp()
        {
            bool isWebApp = false;

            ISession sess = SessionManager.Instance.GetTaskSession(this.State.TaskId);
            if (sess != null)
            {
                Hashtable sessionState = (Hashtable)sess.GetBusinessObject("session-state");
                if (sessionState != null && sessionState.Contains("WebApp"))
                {
                    isWebApp = true;
                }
            }

            return isWebApp;
        }
        /// <summary>
        /// Requires both keys to be present. PrintReceipt later switches to the web-app layout only
        /// when the response data value is non-null.
        /// </summary>
        public bool IsDirectPrintWebApp()
        {
            bool isWebApp = false;

            ISession sess = SessionManager.Instance.GetTaskSession(this.State.TaskId);
            if (sess != null)
            {
                Hashtable sessionState = (Hashtable)sess.GetBusinessObject("session-state");
                if (sessionState != null && sessionState.Contains("IsDirectPrintWebApp") && sessionState.Contains("DirectPrintWebAppResponseData"))
                {
                    isWebApp = true;
                }
            }

            return isWebApp;
        }
        /// <summary>
        /// The parameter exists only to satisfy WaitCallback. Each path ends in a Navigate call, so
        /// the step always hands control to the navigation table, whether or not anything printed.
        /// </summary>
        private void DoWork(Object dummy) {
            /*
                Our receipts are printed after we show the user their pickup instructions (right after a payment is accepted).
                The below check ensures we use the appropriate navigation continuation once we show the user their pickup instructions.
            */
            if (Velneto.PM.AppObjects.ReceiptSettingHelper.PrintAfterPickupInstructions && !State.Contains("PickupInstructionsShown")) {
                // Printing is deferred until the pickup-instructions screen has set
                // "PickupInstructionsShown" in State.
                Navigate(NavNotTime);
                return;
            }

            // All three flags default to false. A missing or non-bool State entry throws inside
            // the empty catch and leaves the default, so an absent entry counts as "not required"
            // or "not printed".
            Boolean invoiceRequired = false;
            Boolean invoicePrinted = false; 
            Boolean claimTicketPrinted = false;
            string errorNavValue = null;

            try {
                invoicePrinted = (bool)State["InvoicePrinted"];
            } catch (Exception) { }

            try {
                invoiceRequired = (bool)State["InvoiceRequired"];
            } catch (Exception) { }

            // An invoice that is required but not yet printed takes priority. The presenter must
            // be clear, and control then passes to the invoice screen for the app type. No receipt
            // prints on this pass.
            if (invoiceRequired && !invoicePrinted) {
                if (IsPresenterOccupied()) {
                    Navigate(NavPresenter);
                    return;
                }
                else {
                    if (BlockBuilderHelper.isYesVideoApp(base.State))
                    {
                        Navigate(NavYesVideoInvoice);
                    }
                    else
                    {
                        Navigate(NavFilmInvoice);
                    }
                    return;
                }
            }

            // Defaults to true when "CheckPasswordDialog" is absent, so the password-timing check
            // below runs unless State explicitly holds false.
            bool isBeforePassword = true;
            try
            {
                if (State.Contains("CheckPasswordDialog"))
                {
                    isBeforePassword = (bool)State["CheckPasswordDialog"];
                }
            }
            catch
            {
            }

            // && binds tighter than ||. Printing proceeds when a receipt or claim is wanted
            // outside a web app, or when a receipt is wanted in a direct-print web app. Example: a
            // web app without direct-print keys and with receipts enabled fails both halves and
            // goes to NavNotTime.
            if ((ReceiptEnabled || ClaimRequired) && !IsWebApp() ||
                (ReceiptEnabled && IsDirectPrintWebApp()))
            {
                try
                {

                    // PrintBeforePasswordEnabled chooses which side of the password dialog prints.
                    // Setting enabled with BeyondPasswordDialog true defers, and setting disabled
                    // with BeyondPasswordDialog false also defers. Printing happens only when the
                    // setting and the beyond-password flag differ.
                    if (!Velneto.PM.AppObjects.ReceiptSettingHelper.PrintAfterPickupInstructions)
                    {
                        bool isBeyondPassword = false;
                        try
                        {
                            if (State.Contains("BeyondPasswordDialog"))
                            {
                                isBeyondPassword = (bool)State["BeyondPasswordDialog"];
                            }
                        }
                        catch
                        {
                        }

                        if (isBeforePassword)
                        {
                            if ((Velneto.PM.AppObjects.ReceiptSettingHelper.PrintBeforePasswordEnabled && isBeyondPassword) ||
                                (!Velneto.PM.AppObjects.ReceiptSettingHelper.PrintBeforePasswordEnabled && !isBeyondPassword))
                            {
                                Navigate(NavNotTime);
                                return;
                            }
                        }
                    }

                    /* Print Claim Ticket */
                    if (SeparateClaimTicketRequired) {
                        // The claim ticket prints before the receipt. On failure PrintClaimTicket
                        // has set errorNavValue to the presenter or claim-error continuation.
                        claimTicketPrinted = PrintClaimTicket(ref errorNavValue);
                        if (!claimTicketPrinted) {
                            State["IsClaimTicketError"] = true;
                            Navigate(errorNavValue);
                            return;
                        }
                    }

                    // Check Presenter Occupied 
                    if (ReceiptEnabled) {
                        // A quick presenter check before starting. PrintReceipt additionally waits
                        // up to ten seconds before each sheet.
                        if (IsPresenterOccupied()) {
                            Navigate(NavPresenter);
                            return;
                        }

                        /* Print Receipt */
                        bool receiptPrinted = PrintReceipt(ref errorNavValue);
                        // errorNavValue was set by PrintReceipt to either NavPresenter or
                        // NavReceiptPrintError.
                        if (!receiptPrinted) {
                            Navigate(errorNavValue);
                            return;
                        }
                    }

                    /* Print Split Receipt */
                    if (SplitReceiptEnabled) {
                        // The presenter is checked again because the primary receipt may still be
                        // in it.
                        if (IsPresenterOccupied()) {
                            Navigate(NavPresenter);
                            return;
                        }

                        bool splitReceiptPrinted = PrintSecondaryReceipt(ref errorNavValue);
                        if (!splitReceiptPrinted) {
                            Navigate(errorNavValue);
                            return;
                        }
                    }

                    // Also reached when receipts are disabled and only a claim ticket was needed,
                    // or when nothing matched the filters.
                    Navigate(NavOK);
                }
                catch (Exception exc) {
                    // Any exception lands here, including the "No enabled receipt printer"
                    // exception from MyReceiptPrinter and failed casts inside the print methods.
                    Logger.LogErr("ThinkAndNavigate exception: {0}", exc.Message);
                    Navigate(NavReceiptPrintError);
                }
            }
            else {
                Navigate(NavNotTime);
            }
        }


        /// <summary>
        /// Reading "SecondaryReceiptCreated" throws when the key is absent, and that catch block is
        /// where the receipt is built and created. Once the flag is stored, later passes skip
        /// straight to printing sheets. claimRequired is computed only inside that block, so on a
        /// resumed pass it stays false.
        /// </summary>
        private bool PrintSecondaryReceipt(ref string navError)
        {
            bool claimRequired = false;
            bool created = false;
            bool sheetsPrinted = false;

            try
            {
                created = (bool)State["SecondaryReceiptCreated"];
            }
            catch
            {
                Hashtable parameters = new Hashtable();
                ISession sess = SessionManager.Instance.GetTaskSession(State.TaskId);
                IShoppingCart cart = (IShoppingCart)sess.GetBusinessObject("shopping-cart");
                PricingHelper ph = (PricingHelper)sess.GetBusinessObject("pricing-helper");
                Hashtable sessionState = (Hashtable)sess.GetBusinessObject("session-state");

                parameters.Add("shopping-cart", cart);
                parameters.Add("pricing-helper", ph);
                parameters.Add("session-state", sessionState);
                parameters.Add("controller-state", State);
                // session-state must hold "CURRENTORDERID" as a boxed int. Otherwise the unboxing
                // cast throws out of this catch block and up to DoWork's handler.
                int dbOrderId = (int)sessionState["CURRENTORDERID"];
                parameters.Add("database-orderid", dbOrderId);
                if (sessionState.Contains("PCMORDERID"))
                {
                    parameters.Add("pcm-orderid", true);
                }

                // The claim is printed as part of the receipt only in the "Print Claim Ticket On
                // Receipt" mode when the cart holds a claim-ticket product. Printing a sheet then
                // sets ClaimPrinted.
                claimRequired = HasClaimTicketProduct &&
                    Velneto.PM.AppObjects.MultiHeadSettingHelper.Instance.PrintClaimTicket == "Print Claim Ticket On Receipt";
                if (claimRequired)
                {
                    // only add var if it is true
                    parameters.Add("Claim-Required", true);
                }

                // Film drop-off orders print without line-item and order-total barcodes.
                if (Velneto.PM.ReceiptBlockBuilders.BlockBuilderHelper.isFilmDropOffapp(State))
                {
                    parameters.Add("IncludeLineItemBarcode", false);
                    parameters.Add("IncludeOrderTotalBarcode", false);
                }


                bool isPayAtCounter = false;
                try
                {
                    // A "pay-choice" of "Clerk" marks pay-at-counter. A missing or non-string
                    // value leaves it false.
                    isPayAtCounter = ((string)State["pay-choice"] == "Clerk");
                }
                catch (Exception)
                {
                }

                parameters.Add(BlockBuilderHelper.PAYATCOUNTER, isPayAtCounter);

                // Narrows the pricing helper to the split-receipt product ids. When no cart
                // product matches, Count is 0 and the method returns true without printing, so
                // DoWork still reaches NavOK.
                SetupInclusionFilter(ref ph);
                Logger.LogInfo("Pricing Helper reports {0} line items on Secondary Receipt.", ph.Count);
                if (ph.Count == 0) return true;

                parameters.Add("secondary-receipt", true);

                MyReceiptPrinter.ReceiptLayoutDataStore = "KpkReceiptLayoutFile";
                // DoubleReceiptEnabled doubles the copies. The layout and copy count are set on
                // the shared printer object, overwriting whatever the previous print left there.
                int copies = Velneto.PM.AppObjects.ReceiptSettingHelper.DoubleReceiptEnabled ? 2 : 1;
                MyReceiptPrinter.Copies = copies;

                bool createSRcpt = MyReceiptPrinter.CreateReceipt(parameters);

                if (createSRcpt)
                {
                    created = true;
                    State["SecondaryReceiptCreated"] = true;
                }
                else
                {
                    navError = NavReceiptPrintError;
                    return false;
                }
            }

            // Sheets are counted across all copies. Example: 2 copies of a 3-page receipt gives 6
            // sheets, and sheet 4 prints page 4 % 3 = 1 of copy 4 / 3 = 1.
            int numSheets = MyReceiptPrinter.Copies * MyReceiptPrinter.Pages;
            int numSheet = 0;

            try
            {
                // Resumes from the count saved by an earlier pass that stopped on a presenter or
                // print error. An unreadable value restarts at sheet 0.
                if (State.Contains("SecondaryReceiptSheetsPrinted"))
                {
                    numSheet = (int)State["SecondaryReceiptSheetsPrinted"];
                }
            }
            catch
            {
                numSheet = 0;
            }

            while (numSheet < numSheets)
            {
                RaiseBeginPrinting();

                // Polls the presenter once a second, at most ten times. Each occupied check also
                // records the status and raises the presenter alarm through IsPresenterOccupied.
                int retry = 10;
                while (retry > 0 && IsPresenterOccupied())
                {
                    retry--;
                    Thread.Sleep(1000);
                }

                // The method gives up with NavPresenter. The saved sheet counter lets the next
                // pass continue from this sheet.
                if (retry == 0)
                {
                    navError = NavPresenter;
                    return false;
                }

                if (PrintSheet(numSheet % MyReceiptPrinter.Pages, numSheet / MyReceiptPrinter.Pages))
                {
                    if (claimRequired)
                    {
                        State["ClaimPrinted"] = true;
                    }

                    // The counter is stored after every successful sheet, so a later pass never
                    // reprints a sheet that already came out.
                    numSheet++;
                    State["SecondaryReceiptSheetsPrinted"] = numSheet;
                }
                else
                {
                    navError = NavReceiptPrintError;
                    return false;
                }
            }

            if (numSheet < numSheets)
            {
                Logger.LogErr("ThinkAndNavigate impossible condition");
            }
            else
            {
                sheetsPrinted = true;
            }

            return sheetsPrinted;
        }

        /// <summary>
        /// Same flow as PrintSecondaryReceipt, with these differences: it uses its own State keys
        /// ("ReceiptCreated", "ReceiptSheetsPrinted"), adds the completed-order PIN, applies an
        /// exclusion filter when split receipts are on, and can use the direct-print web-app
        /// layout.
        /// </summary>
        private bool PrintReceipt(ref string navError)
        {
            bool claimRequired = false;
            bool created = false;

            try
            {
                created = (bool)State["ReceiptCreated"];
            }
            catch
            {
                Hashtable parameters = new Hashtable();
                ISession sess = SessionManager.Instance.GetTaskSession(State.TaskId);
                IShoppingCart cart = (IShoppingCart)sess.GetBusinessObject("shopping-cart");
                PricingHelper ph = (PricingHelper)sess.GetBusinessObject("pricing-helper");
                Hashtable sessionState = (Hashtable)sess.GetBusinessObject("session-state");

                parameters.Add("shopping-cart", cart);
                parameters.Add("pricing-helper", ph);
                parameters.Add("session-state", sessionState);
                parameters.Add("controller-state", State);
                int dbOrderId = (int)sessionState["CURRENTORDERID"];
                parameters.Add("database-orderid", dbOrderId);
                if (sessionState.Contains("PCMORDERID"))
                {
                    parameters.Add("pcm-orderid", true);
                }

                // The PIN is added only when the "IsEnabled" value under
                // "CompletedOrderPrivacySettings" is true and the printer is enabled. The cart
                // attribute is cast to string.
                if (Cfg.GetBool("CompletedOrderPrivacySettings\\", "IsEnabled", false)
                    && (Velneto.PM.AppObjects.ReceiptSettingHelper.PrinterEnabled))
                    parameters.Add("completedOrder-pin", (string)cart.GetAttribute("completedOrderPIN"));

                claimRequired = HasClaimTicketProduct &&
                    Velneto.PM.AppObjects.MultiHeadSettingHelper.Instance.PrintClaimTicket == "Print Claim Ticket On Receipt";
                if (claimRequired)
                {
                    // only add var if it is true
                    parameters.Add("Claim-Required", true);
                }

                if (Velneto.PM.ReceiptBlockBuilders.BlockBuilderHelper.isFilmDropOffapp(State))
                {
                    parameters.Add("IncludeLineItemBarcode", false);
                    parameters.Add("IncludeOrderTotalBarcode", false);
                }

                // Both filters read the same ProductIdsForSplitReceipt list. Listed products go on
                // the secondary receipt and the rest on this one.
                if (SplitReceiptEnabled)
                {
                    SetupExclusionFilter(ref ph);
                }
                Logger.LogInfo("Pricing Helper reports {0} line items on primary receipt.", ph.Count);
                // A receipt with no line items after filtering counts as printed, and nothing is
                // sent to the printer.
                if (ph.Count == 0) return true;

                parameters.Add("secondary-receipt", false);

                MyReceiptPrinter.ReceiptLayoutDataStore = "KpkReceiptLayoutFile";
                // Direct-print web-app data switches to its own layout and passes the response
                // data to the layout as "WebAppReceiptData".
                if(sessionState.Contains("DirectPrintWebAppResponseData") && sessionState["DirectPrintWebAppResponseData"] != null)
                {
                    MyReceiptPrinter.ReceiptLayoutDataStore = "DirectPrintWebAppWithClaimReceiptLayoutFile";
                    parameters.Add("WebAppReceiptData", sessionState["DirectPrintWebAppResponseData"]);
                }
                // A present but null response-data value keeps the default layout and only logs
                // the problem.
                if (sessionState.Contains("DirectPrintWebAppResponseData") && sessionState["DirectPrintWebAppResponseData"] == null)
                    Logger.LogErr("SessionState[\"DirectPrintWebAppResponseData\"] is null, something bad happened back in " +
                        "Velneto.PM.Views.WebApp.FormPrintReceiptController.Print()");

                bool isPayAtCounter = false;
                try
                {
                    isPayAtCounter = ((string)State["pay-choice"] == "Clerk");
                }
                catch (Exception)
                {
                }

                parameters.Add(Velneto.PM.ReceiptBlockBuilders.BlockBuilderHelper.PAYATCOUNTER, isPayAtCounter);

                int copies = Velneto.PM.AppObjects.ReceiptSettingHelper.DoubleReceiptEnabled ? 2 : 1;
                MyReceiptPrinter.Copies = copies;

                bool createRcpt = MyReceiptPrinter.CreateReceipt(parameters);

                if (createRcpt)
                {
                    created = true;
                    State["ReceiptCreated"] = true;
                }
                else
                {
                    navError = NavReceiptPrintError;
                    return false;
                }
            }

            // Uses the same copies × pages sheet arithmetic as the secondary receipt.
            int numSheets = MyReceiptPrinter.Copies * MyReceiptPrinter.Pages;
            int numSheet = 0;

            try
            {
                if (State.Contains("ReceiptSheetsPrinted"))
                {
                    numSheet = (int)State["ReceiptSheetsPrinted"];
                }
            }
            catch
            {
                numSheet = 0;
            }

            while (numSheet < numSheets)
            {
                RaiseBeginPrinting();
                // Check Presenter
                int retry = 10;
                while (retry > 0 && IsPresenterOccupied())
                {
                    retry--;
                    Thread.Sleep(1000);
                }

                if (retry == 0)
                {
                    navError = NavPresenter;
                    return false;
                }

                if (PrintSheet(numSheet % MyReceiptPrinter.Pages, numSheet / MyReceiptPrinter.Pages))
                {
                    numSheet++;
                    State["ReceiptSheetsPrinted"] = numSheet;
                    // After the first sheet of a receipt carrying the claim, ClaimPrinted makes
                    // SeparateClaimTicketRequired false on later passes.
                    if (claimRequired)
                    {
                        State["ClaimPrinted"] = true;
                    }
                }
                else
                {
                    navError = NavReceiptPrintError;
                    return false;
                }
            }

            if (numSheet < numSheets)
            {
                Logger.LogErr("ThinkAndNavigate impossible condition");
            }
            return true;
        }

        /// <summary>
        /// Returns true at once when State already records ClaimPrinted. Otherwise it prints one
        /// copy of one sheet (page 0, copy 0). Unlike the receipts, it checks the presenter once
        /// and does not wait.
        /// </summary>
        private bool PrintClaimTicket(ref string navError) {
            bool claimTicketPrinted = false;

            try {
                if (State.Contains("ClaimPrinted")) {
                    claimTicketPrinted = (bool)State["ClaimPrinted"];
                }
            }
            catch {
            }

            if (!claimTicketPrinted) {
                RaiseBeginPrinting();

                // Check Presenter
                if (IsPresenterOccupied()) {
                    navError = NavPresenter;
                    return false;
                }

                ISession sess = SessionManager.Instance.GetTaskSession(State.TaskId);
                Hashtable sessionState = (Hashtable)sess.GetBusinessObject("session-state");
                int dbOrderId = (int)sessionState["CURRENTORDERID"];
                Hashtable parameters = new Hashtable();
                parameters.Add("database-orderid", dbOrderId);
                parameters.Add("controller-state", State);
                parameters.Add("Claim-Required", true);

                IShoppingCart cart = (IShoppingCart)sess.GetBusinessObject("shopping-cart");
                PricingHelper ph = (PricingHelper)sess.GetBusinessObject("pricing-helper");
                parameters.Add("shopping-cart", cart);
                parameters.Add("pricing-helper", ph);
                parameters.Add("session-state", sessionState);

                if (sessionState.Contains("PCMORDERID"))
                {
                    parameters.Add("pcm-orderid", true);
                }

                // Switches the shared printer to the claim-ticket layout and one copy. This is why
                // PrintReceipt and PrintSecondaryReceipt set both values again before creating
                // their receipts.
                MyReceiptPrinter.ReceiptLayoutDataStore = "KpkClaimTicketLayoutFile";
                MyReceiptPrinter.Copies = 1;

                bool createCRcpt = MyReceiptPrinter.CreateReceipt(parameters);
                if (!createCRcpt) {
                    navError = NavClaimPrintError;
                    return false;
                }

                if (PrintSheet(0, 0)) {
                    State["ClaimPrinted"] = true;
                    claimTicketPrinted = true;
                }
                else {
                    navError = NavClaimPrintError;
                    return false;
                }
            }

            return claimTicketPrinted;
        }

        /// <summary>
        /// True while ClaimPrinted is not set and either condition holds: a claim-ticket product is
        /// in the cart with the "Print Claim Ticket" setting, or receipts are disabled with the
        /// "Print Claim Ticket On Receipt" setting. The second case does not check the cart.
        /// </summary>
        private bool SeparateClaimTicketRequired {
            get {
                bool claimRequired = HasClaimTicketProduct &&
                    Velneto.PM.AppObjects.MultiHeadSettingHelper.Instance.PrintClaimTicket == "Print Claim Ticket";

                if (!ReceiptEnabled)
                {
                    claimRequired |= Velneto.PM.AppObjects.MultiHeadSettingHelper.Instance.PrintClaimTicket == "Print Claim Ticket On Receipt";
                }

                bool claimPrinted = false;
                try
                {
                    if (State.Contains("ClaimPrinted")) {
                        claimPrinted = (bool)State["ClaimPrinted"];
                    }
                }
                catch {
                }

                return !claimPrinted & claimRequired;
            }
        }

        /// <summary>
        /// Product ids are split on commas only, with no trimming. ProductFilterProductsRequired is
        /// turned on just for this Refresh and turned off again afterwards, so the flag does not
        /// carry over to later refreshes of the same helper.
        /// </summary>
        private void SetupInclusionFilter(ref PricingHelper ph) {
            ph.ProductFilter = null;
            ph.ProductFilterMode = Velneto.RetailPlatform.Pricing.eFilterType.eFilterTypeInclude;
            string val = Velneto.PM.AppObjects.ReceiptSettingHelper.ProductIdsForSplitReceipt;
            ph.ProductFilter = new List<string>(val.Split(new char[] { ',' }));
            ph.ProductFilterProductsRequired = true;
            ph.Refresh();
            ph.ProductFilterProductsRequired = false;
        }

        /// <summary>
        /// Uses the same id list as SetupInclusionFilter, but in exclude mode and without the
        /// ProductFilterProductsRequired flag.
        /// </summary>
        private void SetupExclusionFilter(ref PricingHelper ph) {
            ph.ProductFilter = null;
            ph.ProductFilterMode = Velneto.RetailPlatform.Pricing.eFilterType.eFilterTypeExclude;
            string val = Velneto.PM.AppObjects.ReceiptSettingHelper.ProductIdsForSplitReceipt;
            ph.ProductFilter = new List<string>(val.Split(new char[] { ',' }));
            ph.Refresh();
        }

        /// <summary>
        /// Fires EndPrinting and then Navigating before base navigation, so the form can leave its
        /// printing display. These events are raised on the thread running DoWork.
        /// </summary>
        protected override void Navigate(String navval) {
            RaiseEndPrinting();
            RaiseNavigating();
            base.Navigate(navval);
        }

        /// <summary>
        /// Raised on the thread that runs DoWork, usually a thread pool thread. EndPrinting also
        /// fires after every sheet.
        /// </summary>
        public virtual event FormPrintReceipt.DatalessEventHandler BeginPrinting;
        public virtual event FormPrintReceipt.DatalessEventHandler EndPrinting;
        public virtual event FormPrintReceipt.DatalessEventHandler Navigating;

        void RaiseBeginPrinting() {
            if (BeginPrinting != null) {
                BeginPrinting();
            }
        }

        void RaiseEndPrinting() {
            if (EndPrinting != null) {
                EndPrinting();
            }
        }

        void RaiseNavigating() {
            if (Navigating != null) {
                Navigating();
            }
        }

        /// <summary>
        /// Only the Presenter status counts as occupied. Each positive check stores the status in
        /// State["ReceiptError"] and raises the matching alarm. Accessing MyReceiptPrinter here can
        /// throw when no printer is enabled.
        /// </summary>
        public bool IsPresenterOccupied() {

            bool ret = false;
            ReceiptPrinterDeviceStatus status = MyReceiptPrinter.ReceiptPrinterDevice.PrinterStatus();

            ret = (status == ReceiptPrinterDeviceStatus.Presenter);

            if (ret)  {
                State["ReceiptError"] = status;
                RaiseAlarm(status);
            }

            return ret;
        }

        /// <summary>
        /// Any of the three progress events releases the wait in PrintSheet, so the wait can end at
        /// the first such event.
        /// </summary>
        protected void ProgressHandler(object sender, ReceiptProgressEventArgs args) {
            if (args.EventType == ProgressEventType.PAPER_OK ||
                args.EventType == ProgressEventType.FEEDING_OK ||
                args.EventType == ProgressEventType.PAGE_PRINTED) {
                _pagePrinted.Set();
           }
        }

        /// <summary>
        /// Only records the error for PrintSheet to inspect after the wait. It does not signal
        /// _pagePrinted.
        /// </summary>
        protected void ErrorHandler(object sender, ReceiptErrorEventArgs args) {
            _errorPrintingPage = true;
            _error = args;
        }

        /// <summary>
        /// Prints one page of one copy. The handlers are attached before the print call so that
        /// early events are caught, and detached afterwards. Returns true only when the printer
        /// accepted the job and no error event arrived.
        /// </summary>
        protected bool PrintSheet(int page, int copy) {
            _progressHandler = new ReceiptProgressEventHandler(ProgressHandler);
            _errorHandler = new ReceiptErrorEventHandler(ErrorHandler);

            // 
            // Install delegates.
            //
            MyReceiptPrinter.OnReceiptProgress += _progressHandler;
            MyReceiptPrinter.OnReceiptError += _errorHandler;

            // 
            // Reset state.
            //
            _pagePrinted = new AutoResetEvent(false);
            _errorPrintingPage = false;

            // 
            // Print the receipt.
            //
            bool printed = MyReceiptPrinter.PrintReceipt(page, copy);

            if (printed) {
                // Waits for the progress signal only when the printer accepted the job.
                TransformHostThread.Wait(_pagePrinted);
            }

            // 
            // Remove delegates.
            //
            MyReceiptPrinter.OnReceiptProgress -= _progressHandler;
            MyReceiptPrinter.OnReceiptError -= _errorHandler;

            RaiseEndPrinting();

            // On error, the status is stored in State and an alarm raised. On success, any alarm
            // left by an earlier failure or presenter check is cleared.
            if (_errorPrintingPage)
            {
                State["ReceiptError"] = _error.Status;
                RaiseAlarm(_error.Status);
            }
            else if (_activeAlarmNumber != null)
            {
                // Get rid of any alarms
                Logger.LogInfo("PrintSheet successful, clearing old alarm");
                MyAlarms.ClearAlarm(_activeAlarmNumber);
                _activeAlarmNumber = null;
            }
            return (printed && !_errorPrintingPage);
        }

        //These methods utilize Kiosk's Device Manager

        void SelectReceiptPrinter() {
            // Selects the first device whose enabler is enabled. An unhealthy device gets
            // InitDevice but is still selected. If none qualify, or an exception is logged here,
            // _printer stays null and MyReceiptPrinter throws.
            try {
                DeviceManager dm = DeviceManager.Instance;

                IDevice[] receiptPrinters = dm.GetDevices(typeof(IReceiptPrinterDevice));
                if (receiptPrinters.Length < 1) {
                    Logger.LogWarn("No receipt printers found");
                    return;
                }

                IReceiptPrinterDevice rpd = null;
                //select the first enabled receipt printer
                for (int i = 0; i < receiptPrinters.Length; i++) {
                    rpd = (IReceiptPrinterDevice)receiptPrinters[i];

                    if (Velneto.PM.EnablerManagement.EnablerManager.IsDeviceEnabled(new Velneto.PM.AppObjects.DeviceHelper().GetDeviceEnabler(rpd.DeviceName))) {
                        _printer = new ReceiptPrinter();
                        _printer.ReceiptPrinterDevice = rpd;

                        if (rpd.DeviceHealthy) {
                            break;
                        }
                        else {
                            rpd.InitDevice();
                            break;
                        }
                    }

                }
            }
            catch (Exception e) {
                Logger.LogErr("SelectReceiptPrinter exception: {0}", e.Message);
            }
        }

        /// <summary>
        /// Keeps at most one alarm active. A repeated alarm number does nothing, and a different
        /// number first clears the old one. The mapper decides whether the alarm is an error or a
        /// warning. Only errors trigger the clerk notification, and only when that feature is
        /// enabled.
        /// </summary>
        protected void RaiseAlarm(ReceiptPrinterDeviceStatus status)
        {
            bool isError = true;
            string alarmNumber = ReceiptErrorAlarmMapper.MapToAlarm(status, out isError);

            if (_activeAlarmNumber == alarmNumber)
            {
                Logger.LogInfo("Alarm {0} already raised, not raising again", alarmNumber);
                return;
            }
            if (_activeAlarmNumber != null)
            {
                // Clear previous alarm
                Logger.LogInfo("Clear previous alarm");
                MyAlarms.ClearAlarm(_activeAlarmNumber);
                _activeAlarmNumber = null;
            }
            Logger.LogErr("RaiseAlarm " + alarmNumber + " isError=" + isError.ToString());
            _activeAlarmNumber = alarmNumber;

            if (isError)
            {
                // RaiseError
                if (Velneto.PM.AppObjects.ClerkNotificationHelper.Instance.IsNotificationFeatureEnabled())
                    _SendClerkNotificationForReceiptPrinter(alarmNumber);
                MyAlarms.RaiseError(alarmNumber);
            }
            else
            {
                //Raise Warning
                MyAlarms.RaiseWarning(alarmNumber);
            }

        }

        /// <summary>
        /// Looks up a message code for the alarm number in the "RBMAlarmMap\\AlarmMsg"
        /// configuration, with a default code. An empty code falls back to fixed English text. The
        /// notification result is not inspected.
        /// </summary>
        private void _SendClerkNotificationForReceiptPrinter(string errorCode)
        {
            string msgCode = Cfg.GetString("RBMAlarmMap\\AlarmMsg", errorCode, "11-56");
            string msg;
            if (!string.IsNullOrEmpty(msgCode))
            {
                msg = Media.MediaSupport.Instance.GetTextString(msgCode, Media.Languages.Primary);
            }
            else
            {
                msg = "Out of paper";
            }
            Logger.LogInfo("Sending clerk notification {0} - {1}", _printer.ReceiptPrinterDevice.DeviceName, msg);
            ServerRequestImmediateResultData cnResult;
            Velneto.PM.AppObjects.ClerkNotificationHelper.Instance.SendErrorEvent(
                    errorCode, "Nippon Primex USB Receipt Printer", "1", " ", msg, out cnResult);

        }
        /// <summary>
        /// Created lazily on first use and reused for the life of this controller.
        /// </summary>
        protected LoggingHelper Logger {
            get {
                if (_logger == null) {
                    _logger = new LoggingHelper("ControllerPrintReceipt");
                }
                return _logger;
            }
        }

        /* Hardware Instances */
        protected IReceiptPrinter MyReceiptPrinter {
            // A printer already stored in State is reused by later controller instances in the
            // same task, and that path skips setting Language. A newly selected printer gets the
            // primary language and is stored in State. With no enabled printer this property
            // throws.
            get {
                if (_printer == null) {
                    try {
                        _printer = (IReceiptPrinter)State["ReceiptPrinter"];
                    }
                    catch {
                    }

                    if (_printer == null) {
                        SelectReceiptPrinter();
                        if (_printer == null) {
                            throw (new Exception("No enabled receipt printer"));
                        }
                        _printer.Language = Velneto.RetailPlatform.Media.Languages.Primary;
                        State["ReceiptPrinter"] = _printer;
                    }
                }
                return _printer;
            }
        }


        /// <summary>
        /// Created once for all instances and initialised with the device name of _printer at that
        /// moment. It is first reached from RaiseAlarm after MyReceiptPrinter has set _printer.
        /// </summary>
        protected AlarmHelper MyAlarms {
            get {
                if (_alarmHelper == null) {
                    _alarmHelper = new AlarmHelper();
                    _alarmHelper.Init("ReceiptPrinter", ((IDevice)_printer).DeviceName, "ReceiptPrinter", null);
                }
                return _alarmHelper;
            }
        }

        private bool ReceiptEnabled {
            get {
                return Velneto.PM.AppObjects.ReceiptSettingHelper.PrinterEnabled;
            }
        }

        private bool SplitReceiptEnabled {
            get {
                return Velneto.PM.AppObjects.ReceiptSettingHelper.PrintSplitReceipt;
            }
        }

        /// <summary>
        /// True when the cart holds a claim-ticket product and the setting is anything other than
        /// "Do Not Print Claim Ticket".
        /// </summary>
        private bool ClaimRequired
        {
            get
            {
                bool claimRequired = HasClaimTicketProduct &&
                    Velneto.PM.AppObjects.MultiHeadSettingHelper.Instance.PrintClaimTicket != "Do Not Print Claim Ticket";

                return claimRequired;
            }
        }

        /// <summary>
        /// Reads the quantity count of claim-ticket products from the cart tally persisted in
        /// State. Any positive quantity counts.
        /// </summary>
        private bool HasClaimTicketProduct
        {
            get
            {
                ProductTally cartTally = PersistedProductTally.GetCartTally(State);
                int count = cartTally.GetCount(Velneto.PM.AppObjects.ProductTally.ProductType.ClaimTicket, Velneto.PM.AppObjects.ProductTally.CountType.Quantity);
                return count > 0;
            }
        }
    }
}
