/*
 * A singleton that tells a monitoring service which product details a catalog builder finds,
 * sending a list only when it differs from the last list sent. Upload records a pending request
 * and signals an event that wakes one background thread, which runs ProcessEventChange.
 * Configuration changes, a repeating timer and outside callers all lead to Upload. Start and Stop
 * decide whether the thread acts on requests, and Initialize creates the events, thread and timer
 * on first use. Requests, results and state pass between threads through plain flag fields and
 * wait handles.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using Velneto.RetailPlatform.ConfigMonitor;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.BusinessObjects;

using Alarm = Velneto.RetailPlatform.AlarmHelper.AlarmHelper;
using Instrumentation = Velneto.RetailPlatform.Instrumentation;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Net2RetailServices
{
    public class ProductCatalogUploader : IProductCatalogUploader
    {
        // The singleton for the global instance of this object
        private static ProductCatalogUploader mInstance = new ProductCatalogUploader();
       
        // Used to monitor the system configuration file
        private SystemConfigurationMonitor mSysConfigMon;
        // Used to communicate changes to the state of this object to the background thread handling the status processing
        private Boolean mUpdateCatalog = false;
        /// <summary>
        /// Set by ClearHistory and consumed by the next pass that runs, which drops the previous
        /// list so the found set counts as different and is sent again, even if unchanged.
        /// </summary>
        private Boolean mClearHistory = false;
        private AutoResetEvent mStateChangedEvent;
        // Used to tell the unit test when the event change processing has been completed after calling Upload()
        private AutoResetEvent mProcessEventChangeCompletedEvent;
        /// <summary>
        /// The sorted list most recently sent; null before the first send and after a history
        /// clear.
        /// </summary>
        private List<ProductDetail> mPreviousProductDetails;

        private IMonitoringService mMonitoringService;
        private ProductCatalogBuilder mProductCatalogBuilder;
      
        // Thread for handling background processing for state changes.
        private Thread mThread;
        /// <summary>
        /// Starts true, so an Upload before Start leaves mUpdateCatalog pending, and that request
        /// is processed on the pass that Start's signal triggers.
        /// </summary>
        private bool mStopped = true;
        private object mLock = new object();
        /// <summary>
        /// When false, Initialize creates only the events, with no thread or timer; the unit-test
        /// setters change it.
        /// </summary>
        private bool mBkgThread = true;
        /// <summary>
        /// Manual reset, so once set it stays set for every later waiter until ClearHistory resets
        /// it.
        /// </summary>
        private ManualResetEvent mFirstUploadAttempted = new ManualResetEvent(false);
        private LoggingHelper _logger = new LoggingHelper("ProductCatalogUploader");

        /// <summary>
        /// Set only inside KillBackgroundThread to make the loop exit after its next wake.
        /// </summary>
        private bool mKilling;

        private const int MinutesToMSec = 60000;
        private System.Threading.Timer mCheckProductsTimer = null;
        /// <summary>
        /// Default period, replaced in Initialize by the configured number of minutes.
        /// </summary>
        private int mTimerFreqMsec = 900000; // 15 minutes

        /// <summary>
        /// Private constructor for this singleton object.
        /// </summary>
        private ProductCatalogUploader()
        {
            mSysConfigMon = new SystemConfigurationMonitor(true);
            // Any configuration change becomes an upload request.
            mSysConfigMon.ConfigurationChanged += new ConfigChangedEventHandler(EventChangeHandler);
        }

        /// <summary>
        /// Gets the singleton instance of this object. 
        /// </summary>
        public static ProductCatalogUploader Instance
        {
            get { return mInstance; }
        }

        public void ClearHistory()
        {
            // Reset first so WaitForFirstUpload blocks again until the pass that uses the cleared
            // history has run.
            mFirstUploadAttempted.Reset();
            mClearHistory = true;
        }

        public bool IsBackgroundProcessingStarted
        {
            get
            {
                // True only once Initialize has created a thread and Start has run with no later
                // Stop.
                return mThread != null && mStopped == false;
            }
        }

        public void Stop()
        {
            // The thread stays alive: the timer is paused with Timeout.Infinite, and the wake
            // makes a pass that sees mStopped and does nothing.
            if (mStopped == false)
            {
                mStopped = true;
                if (mCheckProductsTimer != null)
                {
                    mCheckProductsTimer.Change(Timeout.Infinite, Timeout.Infinite);
                }
                mStateChangedEvent.Set();
            }
        }

        public void Start()
        {
            if (mStopped)
            {
                // The lock keeps a racing Start and Upload from both creating a thread and timer.
                lock (mLock)
                {
                    if (mThread == null)
                        Initialize();
                }

                mStopped = false;
                if (mCheckProductsTimer != null)
                {
                    mCheckProductsTimer.Change(mTimerFreqMsec, mTimerFreqMsec);
                }
                mStateChangedEvent.Set();
            }
        }

        public void Upload()
        {
            // A request already pending makes later calls do nothing, so bursts of requests
            // collapse into one pass.
            if (mUpdateCatalog == false)
            {
                lock (mLock)
                {
                    if (mThread == null)
                        Initialize();
                }

                mUpdateCatalog = true;
                mStateChangedEvent.Set();
                if (mCheckProductsTimer != null)
                {
                    // Restarting the timer puts the next periodic check a full period after this
                    // request.
                    mCheckProductsTimer.Change(mTimerFreqMsec, mTimerFreqMsec);
                }
            }
        }

        public void WaitForFirstUpload(int timeoutMilliseconds)
        {
            // The result of WaitOne is dropped, so a timeout returns the same way as a completed
            // pass.
            mFirstUploadAttempted.WaitOne(timeoutMilliseconds);
        }

        private void Initialize()
        {
            mStateChangedEvent = new AutoResetEvent(false);
            mProcessEventChangeCompletedEvent = new AutoResetEvent(false);

            if (mBkgThread)
            {
                // Start the thread to handle background processing
                mThread = new Thread(new ThreadStart(ProcessingThread));
                mThread.SetApartmentState(ApartmentState.STA);
                mThread.IsBackground = true;
                mThread.Name = "ProductCatalogUploaderThread";
                mThread.Start();

                // Values below 1 are raised to 1; for example 0 gives 60000 ms and 15 gives 900000
                // ms. The first timer tick comes one full period after start.
                int minutes = Convert.ToInt32(Cfg.CfgMgr.GetValue(@"Net2RetailDynamic\ProductCatalog\", "MinutesBetweenProductCatalogCheck"));
                if (minutes < 1)
                {
                    minutes = 1;
                }
                mTimerFreqMsec = minutes * MinutesToMSec;
                mCheckProductsTimer = new System.Threading.Timer(TimerHandler, null, mTimerFreqMsec, mTimerFreqMsec);
            }
        }

        private void ProcessingThread()
        {
            try
            {
                // Each wake runs one pass. An exception in a pass is logged and the loop goes on;
                // the outer catch logs anything thrown outside a pass, and the thread then ends.
                while (!mKilling)
                {
                    mStateChangedEvent.WaitOne();
                    try
                    {
                        ProcessEventChange();
                    }
                    catch (Exception ex)
                    {
                        if (_logger != null)
                        {
                            _logger.LogErr("BACKGROUND THREAD - ProcessingThread - Exception Thrown: ", Environment.NewLine, ex);
                        }
                    }
                    // Signalled after every pass, even a failed or idle one, so a test waiting on
                    // it is released once per wake.
                    mProcessEventChangeCompletedEvent.Set();
                }
            }
            catch (Exception e)
            {
                if (_logger != null)
                {
                    _logger.LogErr("BACKGROUND THREAD - ProcessingThread - Exception Thrown: ", Environment.NewLine, e);
                }
            }
        }

        /// <summary>
        /// Executes the processing logic for a submission of this object for State change event processing.
        /// </summary>
        internal void ProcessEventChange()
        {
            // Acts only when started and a request is pending.
            if (mStopped == false && mUpdateCatalog)
            {
                if (mClearHistory)
                {
                    mPreviousProductDetails = null;
                    mClearHistory = false;
                }
                // Cleared before the search so that an Upload arriving during FindProducts sets it
                // again; the check below then skips sending this stale list, and that Upload's
                // signal causes a fresh pass.
                mUpdateCatalog = false;
                List<ProductDetail> productDetails = ProductCatalogBuilder.FindProducts();
                // Sorting by product code lines up entries so DifferentProductDetails can compare
                // them index by index.
                productDetails.Sort(delegate(ProductDetail x, ProductDetail y)
                {
                    return string.Compare(x.CatalogProductCode, y.CatalogProductCode);
                });
                if (DifferentProductDetails(productDetails, mPreviousProductDetails))
                {
                    // If Stop came during the search, the request is restored so the pass after
                    // Start retries; if a newer request is pending, nothing is sent.
                    if (mStopped == false && mUpdateCatalog == false)
                    {
                        // An empty list is sent as a null array.
                        ProductDetail[] productDetailArray = productDetails.Count == 0 ? null : productDetails.ToArray();
                        MonitoringService.NotifyCapabilities(ModuleType.N2R_FS, productDetailArray);
                        // Stored only after the notify call returns, so if it throws the old list
                        // stays and a later pass tries again.
                        mPreviousProductDetails = productDetails;
                    }
                    else if (mStopped)
                    {
                        // Keep the pending update so the notify is sent again once processing resumes.
                        mUpdateCatalog = true;
                    }
                }
                // Set whether or not anything was sent, but not when the pass throws before here.
                mFirstUploadAttempted.Set();
            }
        }

        /// <summary>
        /// Determines if the current product details are different from the previously uploaded ones.
        /// </summary>
        /// <param name="productDetails">Current product details</param>
        /// <param name="previousProductDetails">Previously uploaded product details</param>
        /// <returns>true if changed, false otherwise</returns>
        private bool DifferentProductDetails(List<ProductDetail> productDetails, List<ProductDetail> previousProductDetails)
        {
            bool isDifferent = false;
            // Two nulls are equal and one null is different. Lists of different lengths differ.
            // Otherwise entries are compared by position, with code and identifier ignoring case
            // and status matched exactly. For example, [A,B] against [A,C] differs at index 1,
            // while code "a" against "A" is equal.
            if (previousProductDetails == null && productDetails == null)
            {
                isDifferent = false;
            }
            else if (previousProductDetails == null && productDetails != null)
            {
                isDifferent = true;
            }
            else if (productDetails == null && previousProductDetails != null)
            {
                isDifferent = true;
            }
            else if (previousProductDetails.Count != productDetails.Count)
            {
                isDifferent = true;
            }
            else
            {
                for (int i = 0; i < productDetails.Count; i++)
                {
                    if (string.Compare(productDetails[i].CatalogProductCode, previousProductDetails[i].CatalogProductCode, true) != 0)
                    {
                        isDifferent = true;
                        break;
                    }
                    if (string.Compare(productDetails[i].ProductIdentifier, previousProductDetails[i].ProductIdentifier, true) != 0)
                    {
                        isDifferent = true;
                        break;
                    }
                    if (productDetails[i].ProductDetailStatus != previousProductDetails[i].ProductDetailStatus)
                    {
                        isDifferent = true;
                        break;
                    }
                }
            }
            return isDifferent;
        }


        /// <summary>
        /// Created on first use unless a test setter placed a builder first.
        /// </summary>
        private ProductCatalogBuilder ProductCatalogBuilder
        {
            get
            {
                if (mProductCatalogBuilder == null)
                {
                    mProductCatalogBuilder = new ProductCatalogBuilder();
                }
                return mProductCatalogBuilder;
            }
        }

        /// <summary>
        /// Created on first use unless SetMonitoringServiceForUnitTesting placed one first.
        /// </summary>
        private IMonitoringService MonitoringService
        {
            get
            {
                if (mMonitoringService == null)
                {
                    mMonitoringService = new MonitoringService();
                }
                return mMonitoringService;
            }
        }


        /// <summary>
        /// Configuration change handler. Requests an upload of the product catalog.
        /// </summary>
        /// <param name="obj">Not used.</param>
        private void EventChangeHandler(object obj, EventArgs args)
        {
            Upload();
        }

        private void TimerHandler(object obj)
        {
            // Runs on a timer thread and only records a request, so the search itself always
            // happens on the background thread.
            Upload();
        }

        internal void SetProductCatalogBuilderForUnitTesting(ProductCatalogBuilder productCatalogBuilder)
        {
            SetProductCatalogBuilderForUnitTesting(productCatalogBuilder, false);
        }

        internal void SetProductCatalogBuilderForUnitTesting(ProductCatalogBuilder productCatalogBuilder, bool bkgThread)
        {
            // Only a non-null builder changes the thread mode, and that takes effect only if it is
            // set before Initialize runs; null just clears the builder.
            if (productCatalogBuilder != null)
            {
                mBkgThread = bkgThread;
            }
            mProductCatalogBuilder = productCatalogBuilder; 
        }

        internal void SetMonitoringServiceForUnitTesting(IMonitoringService monitoringService)
        {
            SetMonitoringServiceForUnitTesting(monitoringService, false);
        }

        internal void SetMonitoringServiceForUnitTesting(IMonitoringService monitoringService, bool bkgThread)
        {
            // As with the builder setter, a null service clears the service and leaves the thread
            // mode unchanged.
            if (monitoringService != null)
            {
                mBkgThread = bkgThread;
            }
            mMonitoringService = monitoringService;
        }

        internal void WaitForProcessEventChangeCompletionForUnitTesting()
        {
            // Needs Initialize to have created the event first; blocks until the next pass ends.
            mProcessEventChangeCompletedEvent.WaitOne();
        }
 
        internal void KillBackgroundThread()
        {
            // Under the lock, pending work is dropped and the thread is woken with mKilling so its
            // loop exits. After the join, mThread is null, so the next Start or Upload runs
            // Initialize again.
            lock (mLock)
            {
                mStopped = true;
                mUpdateCatalog = false;
                if (mThread == null)
                    return;

                mKilling = true;
                mStateChangedEvent.Set();
                mThread.Join();
                mThread = null;
                mCheckProductsTimer = null;
                mKilling = false;
            }
        }

        internal int ChangeCheckProductsTimerInMsecs
        {
            set
            {
                // Does nothing until a timer exists; otherwise the value becomes both the due time
                // and the period.
                if (mCheckProductsTimer != null)
                {
                    mTimerFreqMsec = value;
                    mCheckProductsTimer.Change(mTimerFreqMsec, mTimerFreqMsec);
                }
            }
        }
    }
}
