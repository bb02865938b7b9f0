/*
 * Runs a receipt print job for the web app kiosk flow. ThinkAndNavigate picks a starting page and
 * queues Print on the thread pool. Print fetches receipt data once through the web app SDK and
 * hands it to a ReceiptPrintTask, whose end callback records success or the page where printing
 * stopped. Controller State is shared across calls and holds credentials, navigation args, the
 * analytics object, the resume page number and redirect parameters, while _receiptData is reused
 * across retries until a server error or a new job clears it. The server-error, printed and
 * interrupted outcomes all end in Navigate(string,string), which raises EndPrinting and then
 * Navigating before storing the "result" query value and switching view.
 */
using DatalessEventHandler = Velneto.PM.Views.Checkout.FormPrintReceipt.DatalessEventHandler;
using Velneto.PM.Views.Checkout;
using Velneto.RetailPlatform.Analytics;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ReceiptPrinting;
using Velneto.RetailPlatform.WebApp;
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Collections.Specialized;

namespace Velneto.PM.Views.WebApp
{
    public class FormPrintReceiptController : KioskFormController, Velneto.PM.Views.Checkout.FormPrintReceipt.IController, IController
    {
        #region Private Fields
        /// <summary>
        /// Holds the page that the next attempt starts from. An interrupted job writes it, and a
        /// finished job or a new job coming from the form removes it.
        /// </summary>
        private const string _WEBAPP_STATE_FIRSTPAGE_NUMBER = "WebApp.FirstPageNumber"; // StateID for the state variable that holds the Receipt Page Number
        /// <summary>
        /// Passed to the destination page as the "result" redirect parameter after a complete
        /// print.
        /// </summary>
        private const string _PRINTING_SUCCESS = "printed";  // Send to print page and start printing
        private const string _PRINTING_FAIL = "not_printed"; // Send to error page that describes printing failure
        private const int _DEFAULT_ALARM_SEVERITY = 6;

        // Analytics
        private const string _ANALYTICS_VIEW_ID = "FormPrintReceipt";
        private const string _ANALYTICS_EVENT_CATEGORY_RECEIPT = "Receipt";
        private const string _ANALYTICS_EVENT_ACTOR_PRINTER = "Printer";

        /// <summary>
        /// Each of these is created or filled lazily on first use by the property or method that
        /// reads it.
        /// </summary>
        private ILoggingHelper _log;
        private WebAppSdk _webAppSdk;
        private ALARMOBJECTSLib.IEpxAlarmCollection _alarms;
        private ApiResponse _receiptData;
        #endregion Private Fields

        /// <summary>
        /// The receipt is preparing to be printed. No user interaction at this point. Use as a notification to prepare the receipt
        /// </summary>
        public event DatalessEventHandler BeginPrinting;
        /// <summary>
        /// Printing has been completed - regardless of success or failure.
        /// </summary>
        public event DatalessEventHandler EndPrinting;
        /// <summary>
        /// Performing the final transition on printed.aspx or receiptprinterror.aspx - receipt has been printed or information provided about printing failure.
        /// </summary>
        public event DatalessEventHandler Navigating;



        public FormPrintReceiptController(Navigator navigator)
            : base(navigator) { }

        private ILoggingHelper Log
        {
            get
            {
                // Created on first access, so every log call from this controller shares one
                // helper.
                if (_log == null) { _log = new LoggingHelper("FormPrintReceiptController"); }
                return _log;
            }
        }
        private IWebAppSdk Sdk
        {
            get
            {
                if (_webAppSdk == null)
                {
                    // Without both credentials the SDK is built with its parameterless
                    // constructor. Each missing value is logged separately, so both can appear in
                    // the log.
                    if (!this.State.Contains("WebApp.ClientID")
                        || !this.State.Contains("WebApp.AccessToken"))
                    {
                        if (!this.State.Contains("WebApp.ClientID"))
                        {
                            Log.LogErr("get_Sdk - State does not contain a client ID.");
                        }
                        if (!this.State.Contains("WebApp.AccessToken"))
                        {
                            Log.LogErr("get_Sdk - State does not contain an access token.");
                        }

                        _webAppSdk = new WebAppSdk();
                    }
                    else
                    {
                        _webAppSdk = new WebAppSdk((string)this.State["WebApp.ClientID"], (string)this.State["WebApp.AccessToken"]);
                    }
                    // The config key is applied whether or not credentials were present, and only
                    // when the SDK is first built.
                    if (this.State.Contains("WebApp.CfgClientKey"))
                    {
                        _webAppSdk.CfgClientKey = (string)this.State["WebApp.CfgClientKey"];
                    }
                }

                return _webAppSdk;
            }
        }
        private ALARMOBJECTSLib.IEpxAlarmCollection Alarms
        {
            get
            {
                if (_alarms == null)
                {
                    // The alarm collection is initialised once and then reused by every RaiseAlarm
                    // call.
                    _alarms = new ALARMOBJECTSLib.EpxAlarmCollectionClass();
                    _alarms.Init("ReceiptPrinter", "ReceiptPrinter", "ReceiptPrinter");
                }
                return _alarms;
            }
        }
        private ApiNavigationEventArgs NavigationArgs
        {
            get
            {
                // Returns null rather than throwing, and that null is what GetReceiptData passes
                // to the SDK.
                if (!this.State.Contains("WebApp.ApiNavigationArgs"))
                {
                    Log.LogErr("get_NavigationArgs - there are no ApiNavigationEventArgs in State.");
                    return null;
                }
                return (ApiNavigationEventArgs)this.State["WebApp.ApiNavigationArgs"];
            }
        }
        private IAnalytics Analytics
        {
            get
            {
                // Yields null both when the key is missing and when the stored object is not an
                // IAnalytics, so callers only need a null check.
                if (!State.Contains("Analytics_Object")) { return null; }
                return State["Analytics_Object"] as IAnalytics;
            }
        }


        /// <summary>
        /// Notify other components that printing has ended.
        /// </summary>
        private void RaiseEndPrinting()
        {
            if (null == EndPrinting) { return; }
            // Calls each subscriber in turn through the invocation list instead of invoking the
            // multicast delegate directly.
            foreach (DatalessEventHandler endHandler in EndPrinting.GetInvocationList())
            {
                endHandler();
            }
        }

        #region Methods invoked With Background Thread
        private ApiResponse GetReceiptData()
        {
            // Receipt data is fetched only once per job. Print clears this cache after a server
            // error, and ThinkAndNavigate clears it when a new job starts, so a printer retry
            // reprints the same response without another server call.
            if (_receiptData == null)
            {
                _receiptData = ((IWebAppSdkEventHandler)Sdk).GetReceiptData(NavigationArgs);
            }
            return _receiptData;
        }

        private void RaiseAlarm(ReceiptPrinterDeviceStatus status)
        {
            bool isMajor;
            // The mapper chooses both the alarm ID and whether the problem is major. A major
            // problem raises a service-class alarm, and anything else raises an operator-class
            // alarm, both at severity 6.
            string alarmID = ReceiptErrorAlarmMapper.MapToAlarm(status, out isMajor);

            ALARMOBJECTSLib.tagAlarmClass alarmClass = ALARMOBJECTSLib.tagAlarmClass.kOperatorAlarmClass;
            if (isMajor) { alarmClass = ALARMOBJECTSLib.tagAlarmClass.kServiceAlarmClass; }

            // Alarm failures are logged as warnings only, so the caller still goes on to navigate
            // to the error page.
            try
            {
                Alarms.Add(alarmID, alarmClass, _DEFAULT_ALARM_SEVERITY, null);
            }
            catch (Exception err)
            {
                Log.LogWarn("ControllerPrintReceipt - exception adding alarm '" + alarmID + "' for receipt error status '{0}'.{1}{2}", status, Environment.NewLine, err);
            }
        }

        /// <summary>
        /// Using a background thread print the receipt.
        /// </summary>
        /// <param name="startPageNumber"></param>
        private void Print(object startPageNumber)
        {
            #region Send beginning event
            // Print receives an object because it is queued as a WaitCallback, and the page number
            // is unboxed to int when printing starts.
            if (BeginPrinting != null)
            {
                // Notification events are Multicast delegates. Preserving them with separate calls regardless of return values.
                foreach (DatalessEventHandler startHandler in BeginPrinting.GetInvocationList())
                {
                    startHandler(); // Notification: Prepare to print
                }
            }
            #endregion
            // We have all the data for the receipt template. Don't go around to the server again for it.


            ApiResponse receiptData = GetReceiptData();
            // On a server error the cached response is dropped so the next attempt asks the server
            // again, and the printer task is never created.
            if (ResponseStatus.OK != receiptData.ExceptionStatus)
            {
                RaiseAlarm(ReceiptPrinterDeviceStatus.ServerError);
                _receiptData = null;
                Navigate("ReceiptPrintError", _PRINTING_FAIL);
                return;
            }

            ReceiptPrintTask printingTask = new ReceiptPrintTask();

            #region Print Page Ended
            printingTask.ReceiptPrintingEnded += (sender, endArgs) =>
            {
                #region Printing Complete
                // A null ErrorArgs means the job finished. The resume page is removed so the next
                // job starts at page 1, and the total page count is sent as the event's numeric
                // result.
                if (null == endArgs.ErrorArgs)
                { // Print job is finished
                    if (this.State.Contains(_WEBAPP_STATE_FIRSTPAGE_NUMBER))
                    {
                        this.State.Remove(_WEBAPP_STATE_FIRSTPAGE_NUMBER);
                    }
                    TrackEvent(
                        _ANALYTICS_EVENT_CATEGORY_RECEIPT,
                        _ANALYTICS_EVENT_ACTOR_PRINTER,
                        "Pages printed",
                        endArgs.TotalPagesCount
                    );
                    Navigate("Printed", _PRINTING_SUCCESS);
                    return;
                }
                #endregion Printing Complete

                #region Printing Interrupted
                // When there is an error
                // Note the page number where we failed for the next print attempt
                this.State[_WEBAPP_STATE_FIRSTPAGE_NUMBER] = endArgs.CurrentPageNumber;

                // Change the analytics event to the status name
                string analyticsEventAction = Enum.GetName(typeof(ReceiptPrinterDeviceStatus), endArgs.ErrorArgs.Status);

                // Track 'out of paper' differently than other errors
                switch (endArgs.ErrorArgs.Status)
                {
                    // PaperOut and LowPaper are both reported under one action, while any other
                    // status is reported under its enum name.
                    case ReceiptPrinterDeviceStatus.PaperOut:
                    case ReceiptPrinterDeviceStatus.LowPaper:
                        analyticsEventAction = "Out of paper";
                        break;
                }

                // Track the error
                TrackEvent(
                    _ANALYTICS_EVENT_CATEGORY_RECEIPT,
                    _ANALYTICS_EVENT_ACTOR_PRINTER,
                    analyticsEventAction
                );

                RaiseAlarm(endArgs.ErrorArgs.Status);
                Navigate("ReceiptPrintError", _PRINTING_FAIL);
                #endregion Printing Interrupted

            };
            #endregion EndPagePrint

            // Reads the cached field, which at this point is the same response GetReceiptData just
            // returned.
            printingTask.ReceiptData = _receiptData.ResponseData; // Receipt data provided by server
            printingTask.CopyCount = 1;
            printingTask.LayoutCfgKey = "WebAppReceiptLayoutFile";

            printingTask.BeginPrinting((int)startPageNumber);
        }

        /// <summary>
        /// The order is EndPrinting subscribers, then Navigating subscribers, then the redirect
        /// parameters, then the one-argument Navigate, so listeners have run before the view
        /// changes.
        /// </summary>
        private void Navigate(string navigateTo, string printingStatus)
        {
            // Finally invoke for other receipt code to cleanup
            RaiseEndPrinting();
            #region Send final navigation event
            if (Navigating != null)
            {
                // Notification events are Multicast delegates. Preserving them with separate calls regardless of return values.
                foreach (DatalessEventHandler finalHandler in Navigating.GetInvocationList())
                {
                    finalHandler();
                }
            }
            #endregion Send final navigation event
            // Pass the printing status value back to the HTML page
            NameValueCollection queryValues = new NameValueCollection();
            // The destination page reads this value, for example result=not_printed after a
            // printer error.
            queryValues["result"] = printingStatus;
            State["WebApp.RedirectParams"] = queryValues;
            // Pass the control to the HTML page
            Navigate(navigateTo);
        }

        /// <summary>
        /// Onward to analytics if available.
        /// </summary>
        /// <param name="category"></param>
        /// <param name="actor"></param>
        /// <param name="action"></param>
        private void TrackEvent(string category, string actor, string action, int? result = null)
        {
            // Any exception, including one from the Analytics lookup, is logged with the arguments
            // and not rethrown, so tracking never interrupts the print flow. Null arguments are
            // shown as NULL in the log.
            try
            {
                if (Analytics == null)
                {
                    Log.LogWarn("TrackEvent - there is no IAnalytics object in State. No event tracking will be done.");
                    return;
                }
                // Only the completed-print event passes a result (the page count). Error events
                // use the overload without a value.
                if (result != null)
                {
                    Analytics.TrackEvent(AnalyticsAppID, _ANALYTICS_VIEW_ID, category, actor, action, (int)result);
                }
                else
                {
                    Analytics.TrackEvent(AnalyticsAppID, _ANALYTICS_VIEW_ID, category, actor, action);
                }
            }
            catch (Exception err)
            {
                StringBuilder message = new StringBuilder();
                message.AppendLine("TrackEvent - exception tracking.");
                message.AppendLine($"appId: '{AnalyticsAppID}'");
                message.AppendLine($"viewId: '{_ANALYTICS_VIEW_ID}'");
                message.AppendLine($"eventCategory: '{(category == null ? "NULL" : category)}'");
                message.AppendLine($"eventName: '{(actor == null ? "NULL" : actor)}'");
                message.AppendLine($"eventLabel: '{(action == null ? "NULL" : action)}'");
                message.AppendLine(err.ToString());
                Log.LogWarn(message.ToString());
            }
        }
        #endregion Methods invoked With Background

        #region Properties with Fallback
        /// <summary>
        /// Falls back to "web_app" when the key is missing, holds a non-string (which "as" turns
        /// into null), or is blank.
        /// </summary>
        protected virtual string AnalyticsAppID
        {
            get
            {
                string appID = "web_app"; // Default
                if (State.Contains("WebApp.Application"))
                {
                    appID = State["WebApp.Application"] as string;
                    appID = !string.IsNullOrWhiteSpace(appID) ? appID : "web_app"; // defensive
                }
                return appID;
            }
        }
        #endregion


        #region Public Methods
        /// <summary>
        /// Starts or resumes a print job and returns right after queuing the work, so every later
        /// step runs on a pool thread.
        /// </summary>
        public void ThinkAndNavigate()
        {
            // Clears any result left from an earlier navigation before a new outcome is written.
            if (State.Contains("WebApp.RedirectParams"))
            { State.Remove("WebApp.RedirectParams"); }

            bool fromFormFlag = State.Contains("WebApp.FromForm");
            // The FromForm flag marks a fresh job. It is consumed here, and the resume page and
            // cached receipt data are discarded so the new job prints from page 1 with newly
            // fetched data.
            if (fromFormFlag)
            {
                State.Remove("WebApp.FromForm");
                // new job
                if (this.State.Contains(_WEBAPP_STATE_FIRSTPAGE_NUMBER))
                {
                    this.State.Remove(_WEBAPP_STATE_FIRSTPAGE_NUMBER);
                }
                _receiptData = null;
            }
            

            // Defaults to the first page unless an earlier interrupted attempt stored a resume
            // page.
            int pageNumber = 1;
            // Have we tried printing this receipt before?
            if (
                this.State.Contains(_WEBAPP_STATE_FIRSTPAGE_NUMBER) && !fromFormFlag
                )
            {
                pageNumber = (int)this.State[_WEBAPP_STATE_FIRSTPAGE_NUMBER];
            }

            // The page number is boxed into the callback state, and Print casts it back to int.
            System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(this.Print), pageNumber);
        }
        /// <summary>
        /// Called from the view's KioskViewActivated when the view's controller is this web app
        /// controller. Tracking failures are logged so the view still activates.
        /// </summary>
        public void ViewActivated()
        {
            #region TrackView
            try
            {
                if (Analytics != null)
                {
                    Analytics.TrackView(AnalyticsAppID, _ANALYTICS_VIEW_ID);
                }
                else
                {
                    Log.LogWarn("ViewActivated - there is no IAnalytics object in State. No view tracking will be done.");
                }
            }
            catch (Exception err)
            {
                Log.LogWarn("ViewActivated - exception tracking view." + Environment.NewLine + err.ToString());
            }
            #endregion TrackView
        }
        #endregion Public Methods
    }
}
