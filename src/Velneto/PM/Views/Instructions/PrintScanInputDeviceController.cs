/*
 * Base controller for scan instruction forms that drive a print scanner. The scanner's device name
 * is read from the task session's "session-state" table and cached, while the device itself is
 * fetched from the DeviceManager on each access. StartAScan subscribes a handler and asks the
 * device to check for sources, sized from state when ScanWidth and ScanHeight are present. The
 * handler turns device STARTED, PROGRESS, ERROR and COMPLETED notifications into
 * PrintScanEventArgs raised through ScanProgressEvent, unsubscribing on completion. Derived forms
 * then call SetupScannedImage to register the first source with the session's MIKE object and
 * start a hi-res scan tied to the current order.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.PrintScanner;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Instructions
{
    /// <summary>
    /// the base class for my instructions (photo scan and print scan)
    /// </summary>
    public class PrintScanInputDeviceController : KioskFormController
    {
        /// <summary>
        /// Raised only from the capture-device handler; each raise is guarded by a null check, so
        /// having no subscribers is allowed.
        /// </summary>
        public event ScanProgressEventHandler ScanProgressEvent;

        /// <summary>
        /// Stays null until a lookup from session state succeeds; a failed lookup leaves it null,
        /// so the next access tries again.
        /// </summary>
        private string _scannerDeviceName;

        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;

        private PrintScannerHelper.ScannerErrorCode _scannerError;
        /// <summary>
        /// True only for ScannerLockLost; NavigateOnLostScannerLock uses the same test to pick its
        /// target.
        /// </summary>
        public bool LostScannerLock
        {
            get
            {
                return PrintScannerHelper.ScannerErrorCode.ScannerLockLost == _scannerError;
            }
        }

        
        public PrintScanInputDeviceController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("PrintScanInputDeviceController");

            // Only logs where the assembly is loaded from; any failure is swallowed so
            // construction never fails because of it.
            try
            {
                string assyFileName = System.Reflection.Assembly.GetExecutingAssembly().CodeBase;
				UriBuilder uri = new UriBuilder(assyFileName);
				// CodeBase is a file URI, so the path is unescaped before logging (for example %20
				// becomes a space) and slashes are turned into backslashes.
				string assyFilePath = Uri.UnescapeDataString(uri.Path);
                _logger.LogWarn("PrintScanInputDeviceController.ctor() - this code is located in assembly '" + assyFilePath.Replace('/', '\\') + "'.");
            }
            catch { }
        }

        public bool FormActive { get; set; }

        
        /// <summary>
        /// called when the run loop fails to
        /// lock and load the scanner into display mode
        /// </summary>
        public void NavigateOnLostScannerLock()
        {
            FormActive = false;
            // A lost lock goes to "lostscannerlock"; any other error value goes to "lostscanner".
            if (PrintScannerHelper.ScannerErrorCode.ScannerLockLost == _scannerError)
            {
                Navigate("lostscannerlock");
            }
            else
            {
                Navigate("lostscanner");
            }
        }


        protected IScannerClient TheScanner
        {
            get
            {
                // Not cached: the device is looked up again on each access, and any exception is
                // logged and turned into a null result.
                IScannerClient theScanner = null;

                try
                {
                    theScanner = (IScannerClient)(object)DeviceManager.Instance.GetDevice(PrintScannerDeviceName);

                }
                catch (Exception ex)
                {
                    _logger.LogErr("TheScanner - exception accessing the print scanner device.{0}{0}{1}", Environment.NewLine, ex);
                    theScanner = null;
                }

                return theScanner;
            }
        }

        /// <summary>
        /// the print scanner device name from session state
        /// </summary>
        protected string PrintScannerDeviceName
        {
            get
            {

                // Session state is read only while no name is cached.
                if (null == _scannerDeviceName)
                {
                    try
                    {
                        ISession ss0 = SessionManager.Instance.GetTaskSession(State.TaskId);
                        Hashtable sessionState0 = (Hashtable)ss0.GetBusinessObject("session-state");
                        _scannerDeviceName = (string)sessionState0["current-capture-device"];
                    }
                    catch (Exception ex)
                    {
                        this._logger.LogEvent(EventSeverity.Warning, EventCategory.ControlFlow, "Exception accessing the print scanner device name from session state data, message = " + ex.ToString());
                        _scannerDeviceName = null;
                    }
                }

                return _scannerDeviceName;
            }
        }


        #region kiosk-marketplace related members

        protected bool IsKioskMarketplaceScan 
        {  
            get
            { 
                // A scan counts as marketplace only when "WebApp.ClientID" holds a non-blank
                // string; "", "  " or a non-string value all give false.
                return State.Contains("WebApp.ClientID") && !String.IsNullOrWhiteSpace(State["WebApp.ClientID"] as string);                   
            }        
        }

        #endregion kiosk-marketplace related members


        #region kiosk-express related members


        /// <summary>
        /// called from Process method of derivatives to launch a scan work item
        /// </summary>
        /// <returns></returns>
        protected bool StartAScan()
        {
            // Returns true only when the device accepted the check for sources; on false,
            // DoTheScanWork has already removed the handler.
            return DoTheScanWork((ICaptureDevice)(object)TheScanner);
        }

        /// <summary>
        /// supporting routine - called at the end of the CheckForImagesEvent to save the scanned image
        /// </summary>
        protected void SetupScannedImage() 
        {
            // add an image source for the image received from the scanner
            ISession ss = SessionManager.Instance.GetTaskSession(State.TaskId);
            MIKE mike = ss.GetBusinessObject("mike") as MIKE;
            Hashtable sessionState = (Hashtable)ss.GetBusinessObject("session-state");
            string currInputSource = (string)sessionState["current-input-source-collection"];

            // Acts only when the device reports at least one source and uses only source 0; with
            // zero sources nothing changes, not even the image index.
            if (0 < ((ICaptureDevice)(object)TheScanner).NumberOfSources)
            {
                IScanImageSource[] mysources = new IScanImageSource[1];
                mysources[0] = (IScanImageSource)(object)((ICaptureDevice)(object)TheScanner).GetSource(0);

                // Black-and-white intent is applied only when state holds true, and it assumes the
                // source is a ScanImageSource.
                if ((null != State["ScanBlackAndWhite"]) && ((bool)State["ScanBlackAndWhite"] == true))
                {
                    ((ScanImageSource)(object)mysources[0]).ScanIntent = Velneto.RetailPlatform.Device.ScanIntentType.BlackAndWhite;
                }

                // CURRENTIMAGEINDEX must already hold an int; for example, 2 becomes 3 before the
                // source is added.
                int temp = (int)State["CURRENTIMAGEINDEX"];
                State["CURRENTIMAGEINDEX"] = temp + 1;

                mike.AddSources(mysources, currInputSource, (string)State["application-name"]);

                // hi-res scan each image
                if (!IsKioskMarketplaceScan)
                {
                    mysources[0].PerformHiResScan(true, CurrOrderID);
                }
                else
                {
                    // we are going to use the maximum resolution for a kiosk-marketplace scan
                    ScanImageSource ss0 = mysources[0] as ScanImageSource;
                    // Marketplace scans pass the highest value from GetScanResolutions(); a source
                    // that is not a ScanImageSource falls back to the default hi-res call.
                    if (null != ss0)
                        ss0.PerformHiResScan(true, CurrOrderID, TheScanner.GetScanResolutions().Max());
                    else
                        mysources[0].PerformHiResScan(true, CurrOrderID);
                }
            }
        }

        private int CurrOrderID
        {
            get
            {
                ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                IOrderAccessor orderAccessor = (IOrderAccessor)session.GetBusinessObject("order-accessor");

                // The order's id is narrowed to int, and this is the value passed to each hi-res
                // scan.
                return (int)orderAccessor.Order.Id;
            }
        }

        /// <summary>
        /// starts listening for sources on the capture device
        /// </summary>
        /// <param name="captureDevice"></param>
        /// <returns></returns>
        private bool DoTheScanWork(ICaptureDevice captureDevice)
        {
            bool check = false;

            try
            {
                // Removing before adding keeps a single subscription when a scan is started more
                // than once; removing a handler that is not attached does nothing.
                captureDevice.CheckForSourcesEvent -= new CheckForSourcesEventHandler(PrintScanInputDeviceController_CheckForImagesEvent);
                captureDevice.CheckForSourcesEvent += new CheckForSourcesEventHandler(PrintScanInputDeviceController_CheckForImagesEvent);
                
                // A sized check needs both ScanWidth and ScanHeight, unboxed as float, and works
                // only on a ScannerClient; otherwise the request is logged and the result stays
                // false.
                if (State.Contains("ScanWidth") && State.Contains("ScanHeight"))
                {
                    if (captureDevice is ScannerClient)
                    {
                        check = (captureDevice as ScannerClient).CheckForSources((float)State["ScanWidth"], (float)State["ScanHeight"]);
                    }
                    else
                    {
                        _logger.LogErr("DoTheScanWork - prescan with specified size requested but the ICaptureDevice is not a ScannerCLient so the request can not be completed.");
                    }
                }
                else
                {
                    check = captureDevice.CheckForSources();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged as warnings, and the result stays false.
                this._logger.LogEvent(EventSeverity.Warning, EventCategory.DeviceStatus, "Exception initiating check for sources on the print scanner device, message = " + ex.ToString());
            }

            // A check that did not start drops the handler, so later device notifications do not
            // reach this controller.
            if (!check && null != captureDevice)
            {
                captureDevice.CheckForSourcesEvent -= new CheckForSourcesEventHandler(PrintScanInputDeviceController_CheckForImagesEvent);
            }

            return check;
        }
        #endregion kiosk-express related members


        #region event handlers

        protected virtual void PrintScanInputDeviceController_CheckForImagesEvent(object sender, EventArgs e)
        {
            // Ignores notifications whose arguments are not CheckForSourcesEventArgs.
            if (!(e is CheckForSourcesEventArgs))
            {
                return;
            }

            CheckForSourcesEventArgs eventArgs = (CheckForSourcesEventArgs)e;

            PrintScanEventArgs psEventArgs = null;
            
            switch (eventArgs._checkForSourcesEventType)
            {
                case CheckForSourcesEventArgs.CheckForSourcesEventType.STARTED:
                    psEventArgs = new PrintScanEventArgs(PrintScanEventArgs.PrintScanEventType.ScanStarted);
                    if (null != ScanProgressEvent)
                    {
                        ScanProgressEvent(this, psEventArgs);
                    }
                    break;

                case CheckForSourcesEventArgs.CheckForSourcesEventType.PROGRESS:
                    psEventArgs = new PrintScanEventArgs(PrintScanEventArgs.PrintScanEventType.ScanProgress);
                    psEventArgs.ProgressAmount = eventArgs._progress;
                    if (null != ScanProgressEvent)
                    {
                        ScanProgressEvent(this, psEventArgs);
                    }
                    break;

                case CheckForSourcesEventArgs.CheckForSourcesEventType.ERROR:
                    psEventArgs = new PrintScanEventArgs(PrintScanEventArgs.PrintScanEventType.ScanError);
                    psEventArgs.ErrorMessage = eventArgs._error;
                    if (null != ScanProgressEvent)
                    {
                        ScanProgressEvent(this, psEventArgs);
                    }
                    break;

                case CheckForSourcesEventArgs.CheckForSourcesEventType.COMPLETED:
                    ((ICaptureDevice)(object)TheScanner).CheckForSourcesEvent -= new CheckForSourcesEventHandler(PrintScanInputDeviceController_CheckForImagesEvent);
                    psEventArgs = new PrintScanEventArgs(PrintScanEventArgs.PrintScanEventType.ScanComplete);
                    psEventArgs.ProgressAmount = 100;
                    if (null != ScanProgressEvent)
                    {
                        ScanProgressEvent(this, psEventArgs);
                    }
                    break;
                // Any other notification type is ignored without raising ScanProgressEvent.
                default:
                    break;
            }
        }
        #endregion event handlers
    }


    //////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////

    public class PrintScanEventArgs : EventArgs
    {
        public enum PrintScanEventType
        {
            /// <summary>
            /// Values run from 0 to 3 in declaration order.
            /// </summary>
            ScanStarted = 0,
            ScanProgress,
            ScanError,
            ScanComplete
        }

        private int mProgress;
        private string mErrorMsg;

        /// <summary>
        /// The constructor always overwrites this default with the type passed in.
        /// </summary>
        private PrintScanEventType mEventType = PrintScanEventType.ScanProgress;

        //
        // CTORs
        //
        public PrintScanEventArgs(PrintScanEventType eventType)
        {
            mEventType = eventType;
        }


        //
        // Properties
        //
        public PrintScanEventType EventType
        {
            get { return mEventType; }
        }

        public int ProgressAmount
        {
            get { return mProgress; }
            set { mProgress = value; }
        }

        public string ErrorMessage
        {
            get { return mErrorMsg; }
            set { mErrorMsg = value; }
        }
    }

}
