namespace Velneto.DPS.EnterOrder
{
    using System;
    using System.Collections;
    using System.Threading;
    using System.Windows.Forms;
    using Microsoft.ApplicationBlocks.UIProcess;
    using Velneto.DPS.AppObjects;
    using Velneto.DPS.CommonForms;
    using Velneto.PM.CommonForms;
    using Velneto.DPS.ManageOrders;
    using Velneto.RetailPlatform.BusinessObjects;
    using Velneto.RetailPlatform.Config;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.RPMonitorWorker;

    /// <summary>
    /// Digital search input media progress controller.
    /// </summary>
    public class FromSearchInputMediaController : FormDPSBaseController, ICancelProgressController, CoWorkerQueueHelper.ICoWorker
    {
        private const string _LOGGING_SOURCE = "DPSDigitalSearchProgress";
        private const string _LOGGING_CLASS = "FromSearchInputMediaController";
        private int _currentOrderId = ORDER_ID_NULL;
        private IImageFileInput _fileInput = null;
        private CoWorkerQueueHelper _queueHelper;
        private string _navigateNext = null;
        private const int ORDER_ID_NULL = -1;

        private const string _NAVIGATION_IMAGES_FOUND = "continue";
        private const string _NAVIGATION_ZALDANO_FOUND = "continueZaldano";
        private const string _NAVIGATION_IMAGES_NOT_FOUND = "retry";
        private const string _NAVIGATION_SEARCH_CANCELLED = "cancel";
        private LoggingHelper _logger = null;
        /// <summary>
        /// Constructor, and logger instantiation.
        /// </summary>
        /// <param name="navigator">Microsoft forms navigator</param>
        public FromSearchInputMediaController(Navigator navigator)
            : base(navigator)
        {
            EventSeverity lvlSeverity = EventSeverity.Informational;
            if (Cfg.ValueExists("DPSLogLevels", _LOGGING_SOURCE))
            {
                string logLevelString = Cfg.GetString("DPSLogLevels", _LOGGING_SOURCE);
                lvlSeverity = (EventSeverity)Enum.Parse(typeof(EventSeverity), logLevelString, true);
            }
            _logger = new LoggingHelper(_LOGGING_SOURCE, lvlSeverity);
            _queueHelper = new CoWorkerQueueHelper(this);
            _queueHelper.Log = _logger;
            _queueHelper.ConnectToWorkerQueues();
        }

        /// <summary>
        /// Timeouts are ignored while searching.
        /// </summary>
        public override void HandleTimeout()
        {
        }

        /// <summary>
        /// Handles the GetImagesFromDevice callback event to the BeginInvoke.
        /// </summary>
        /// <param name="asyncResults">Results from the begininvoke.</param>
        private void GetISourcesFromDeviceCallback(IAsyncResult asyncResults)
        {
            try
            {
                EventHandler deviceDelegate = asyncResults.AsyncState as EventHandler;
                if (deviceDelegate != null)
                {
                    deviceDelegate.EndInvoke(asyncResults);
                }
                else
                {
                    _logger.LogDebug(_LOGGING_CLASS + " . GetISourcesFromDeviceCallback --> " +
                                     "The IAsyncResult is null, can't call EndInvoke.");
                }
            }
            catch (Exception e)
            {
                _logger.LogErr(_LOGGING_CLASS +
                               " . GetISourcesFromDeviceCallback --> " +
                               "An exception was thrown by GetISourcesFromDevice.\n" +
                               "Message: " + e.Message + "\n");
                if (null != OnProgressFailure)
                {
                    OnProgressFailure(this, new ProgressFailureArgs(""));
                }
            }
        }
        /// <summary>
        /// Instantiates the interface class that contacts the Windows Image Device 
        /// for getting images from a device, then calls its GetInputImages method.  Handles
        /// the results from that operation, and the Navigate statement.
        /// </summary>
        /// <param name="sender">Current object.</param>
        /// <param name="e">Unused EventArgs.</param>
        private void GetISourcesFromDevice(object sender, EventArgs e)
        {
            _fileInput = new ImageFileInput(State, _currentOrderId);
            if (_fileInput as ImageFileInput != null)
            {
                (_fileInput as ImageFileInput).Log = _logger;
            }
            _fileInput.OnFileInputDeviceProgress += new FileInputDeviceProgressHandler(this.HandleFileInputDeviceProgress);
            ArrayList alImageSources = null;
            FileInputResults result = _fileInput.GetInputImages(out alImageSources);
            if (FileInputResults.Success == result)
            {
                if (alImageSources != null)
                {
                    // store the images in state, then let that next
                    // form open and have it work on it.
                    SetImageSourcesInState(alImageSources);
                }
                if (State.Contains("InputSource"))
                {
                    if ((string)State["InputSource"] == InputSource.KonicaMinolta.ToString())
                    {
                        _navigateNext = _NAVIGATION_ZALDANO_FOUND;
                    }
                    else
                    {
                        _navigateNext = _NAVIGATION_IMAGES_FOUND;
                    }
                }
                else
                {
                    _navigateNext = _NAVIGATION_IMAGES_FOUND;
                }
                _logger.LogDebug(_LOGGING_CLASS + " . GetISourcesFromDevice --> " +
                                 string.Format(
                                     "Images found, count: {0}",
                                     alImageSources.Count));
            }
            else if (FileInputResults.ImagesNotFound == result)
            {
                _navigateNext = _NAVIGATION_IMAGES_NOT_FOUND;
                _logger.LogDebug(_LOGGING_CLASS +
                                 " . GetISourcesFromDevice --> " +
                                 string.Format("Failed to find any images."));
            }
            else if (FileInputResults.DeviceSearchCancelled == result)
            {
                _navigateNext = _NAVIGATION_SEARCH_CANCELLED;
                _logger.LogDebug(_LOGGING_CLASS + " . GetISourcesFromDevice --> " +
                                 string.Format("Device search was cancelled."));
            }

            _fileInput.OnFileInputDeviceProgress -= new FileInputDeviceProgressHandler(this.HandleFileInputDeviceProgress);

            //Reset the progress bar to 100%
            ProgressEventArgs evtArgs = new ProgressEventArgs(100);
            if (null != OnProgress)
            {
                OnProgress(this, evtArgs);
            }
        }

        /// <summary>
        /// Retrieves data from the Forms state object.
        /// </summary>
        /// <param name="stateName">Name of the object to fetch.</param>
        /// <param name="obj">Object literal.</param>
        /// <returns>True if state object is there and was gotten with no error.</returns>
        protected bool GetObjectFromState(string stateName, out Object obj)
        {
            bool returnValue = false;
            obj = null;

            if (State.Contains(stateName))
            {
                obj = State[stateName];

                if (obj != null)
                {
                    returnValue = true;
                }
            }
            return returnValue;

        }

        /// <summary>
        /// Passes the device search progress on to the UI, below 100%.
        /// </summary>
        /// <param name="inputFileClass">The file input sending the progress.</param>
        /// <param name="args">Progress arguments.</param>
        private void HandleFileInputDeviceProgress(object inputFileClass, FileInputEventArgs args)
        {
            if (100 > args.PercentComplete)
            {
                ProgressEventArgs evtArgs = new ProgressEventArgs(args.PercentComplete);
                if (null != OnProgress)
                {
                    OnProgress(this, evtArgs);
                }
            }
        }

        /// <summary>
        /// Stores the found image sources in the Forms state object.
        /// </summary>
        /// <param name="imageSources">The found image sources.</param>
        private void SetImageSourcesInState(ArrayList imageSources)
        {
            if (imageSources == null)
            {
                _logger.LogErr(_LOGGING_CLASS + " . SetImageSourcesInState --> " +
                               "Null ArrayList of image sources passed to session object.");
            }
            if (State.Contains("arylstImageSources"))
            {
                State.Remove("arylstImageSources");
            }
            State.Add("arylstImageSources", imageSources);
        }

        /// <summary>
        /// Gets the order ID from the order business object in state.
        /// </summary>
        /// <param name="orderId">The order ID, or ORDER_ID_NULL.</param>
        /// <returns>True if an order business object was found.</returns>
        private bool StateOrderID(out int orderId)
        {
            orderId = ORDER_ID_NULL;
            Object boOrder;
            bool found = GetObjectFromState("objBoOrder", out boOrder);
            if (!found)
            {
                found = GetObjectFromState("objDigitalCaptureOrderBO", out boOrder);
                if (!found)
                {
                    _logger.LogErr(_LOGGING_CLASS + " . StateOrderID --> " +
                                   string.Format("Invalid BO in state."));
                }
            }
            if (boOrder != null)
            {
                orderId = (int)((IBusinessObj)boOrder).Id;
            }
            return found;
        }

        /// <summary>
        /// Event we send to the UI to update the progress bar.
        /// </summary>
        public event ProgressHandler OnProgress;
        /// <summary>
        /// Event we send to the UI if we encounter an error.
        /// </summary>
        public event ProgressFailureHandler OnProgressFailure;
        /// <summary>
        /// Event we send to the UI if we want to restart.
        /// </summary>
        public event ProgressRestartHandler OnProgressRestart;

        /// <summary>
        /// Begin the search for media.
        /// </summary>
        public void DoBegin()
        {
            //Call the device to attempt to get image files, 
            //This is done asynchronously so the thread isn't
            //blocked during collection of the images.
            StateOrderID(out _currentOrderId);
            EventHandler asynchDelegate = new EventHandler(GetISourcesFromDevice);
            System.AsyncCallback callback
                = new AsyncCallback(this.GetISourcesFromDeviceCallback);
            asynchDelegate.BeginInvoke(this, new EventArgs(), callback, asynchDelegate);
        }
        /// <summary>
        /// Cancel the search for media.
        /// </summary>
        public void DoCancel()
        {

            _navigateNext = _NAVIGATION_SEARCH_CANCELLED;
            if (_fileInput != null)
                _fileInput.Cancel();


            if (ORDER_ID_NULL != this._currentOrderId)
            {
                this._queueHelper.CancelOrderOnFlow(this._currentOrderId);
            }

            this.DoEnd(true);
        }
        /// <summary>
        /// Navigate to next form.
        /// </summary>
        /// <param name="bFailure">Did we have an error?</param>
        public void DoEnd(bool bFailure)
        {
            if (!bFailure)
            {
                Navigate(_navigateNext);
            }
            _currentOrderId = ORDER_ID_NULL;
        }

        /// <summary>
        /// Returns back a ViewChange.ContinueSameForm type, which means the current form
        /// will be discarded and the InitializeKioskFormView() method will be called again.
        /// </summary>
        /// <returns>A ViewChange.ContinueSameForm value.</returns>
        public ViewChange InitializeKioskFormView()
        {
            ViewChange returnValue = ViewChange.ContinueSameForm;
            return returnValue;

        }

        /// <summary>
        /// Return the progress context.
        /// </summary>
        public string ProgressContext
        {
            get { return "FromSearchInputMedia"; }
        }

        /// <summary>
        /// View settings are not used.
        /// </summary>
        /// <param name="settings">Unused view settings.</param>
        public void SetViewSettings(ViewSettings settings)
        {
        }

        /// <summary>
        /// Show failure image?
        /// </summary>
        /// <returns>True</returns>
        public bool ShowFailure()
        {
            return true;
        }

        /// <summary>
        /// Show message text?
        /// </summary>
        /// <returns>True</returns>
        public bool ShowMessage()
        {
            return true;
        }

        /// <summary>
        /// Show progress bar?
        /// </summary>
        /// <returns>True</returns>
        public bool ShowProgressBar()
        {
            return true;
        }

        /// <summary>
        /// Handler for the new messages from co-worker queues.
        /// </summary>
        /// <param name="msgHelper">Who got the message.</param>
        /// <param name="args">The received message.</param>
        public void NewMessage(MessagingHelper msgHelper, MessageReceivedEventArgs args)
        {
            QueueHelperMessage queueHelperMessage = args._message as QueueHelperMessage;
            string strMsgId = queueHelperMessage._msgId;
            EventForCoWorkers coWorkerEvent = queueHelperMessage._msg as EventForCoWorkers;
            RPMonitorWorker.CoWorkerEvent eventType = coWorkerEvent.Event;
            int eventOrderId = coWorkerEvent.OrderID;
            _logger.LogDebug(_LOGGING_CLASS + " . NewMessage --> " +
                             string.Format(
                                 "Message ID: {0}.  Order ID: {1}.  Event: {2}.",
                                 strMsgId,
                                 eventOrderId,
                                 eventType.ToString()));

            if (eventOrderId != this._currentOrderId)
            {
                Thread.Sleep(100);
                _logger.LogDebug(_LOGGING_CLASS + " . NewMessage --> " +
                                 string.Format(
                                     "Unknown order ID.\n" +
                                     "Current Order ID: {0}\n" +
                                     "Message Order ID: {1}\n" +
                                     "Event: {2}",
                                     this._currentOrderId,
                                     eventOrderId,
                                     eventType.ToString()));
                return;
            }

            // Remove any messages on the queue 
            this._queueHelper.RemoveMessage(strMsgId);

            if (RPMonitorWorker.CoWorkerEvent.SHOPPING_CART_CANCEL == eventType)
            {
                this.DoCancel();
            }
            else
            {
                _logger.LogDebug(_LOGGING_CLASS + " . NewMessage --> " +
                                 string.Format(
                                     "This event ({0}) will be ignored.",
                                     eventType.ToString()));
            }
        }

    }
}
