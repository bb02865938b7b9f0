using System;
using System.Threading;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using Velneto.PM.Views.OnlineHelp;
using Velneto.PM.Views.Preview;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.PrintScanner;
using Velneto.PM.MIKEObjects;

namespace Velneto.PM.Views.Instructions
{
    /// <summary>
    /// Controller for all forms requiring print scanner operations.
    /// </summary>
    /// <remarks>
    /// Manages scanner warm up and scanning process.
    /// </remarks>
    public class PrintScanInputDevicePrescanProgressController : PrintScanInputDeviceController, 
                    FormPrintScanInputDevicePrescanProgress.IPrescanController 
    {
        // Allot 1.25 seconds for the scanner to warm up
        private const int _WARMUP_PERIOD_MS = 1250;
        // Give the scan 2.5 minutes to start before giving up
        private const int _WAIT_SCAN_START_PERIOD_MS = 150000;

        // Logging resource
        private LoggingHelper _logger;

        // Timers for the warmup progress bar (there is no real scanner feedback during warmup)
        private System.Threading.Timer _warmupProgress = null;
        private int _warmupProgressValue = 0;

        // Wait for the scan to start, in case the scanner is hung
        private System.Threading.Timer _waitScanStart = null;

        // Get a sense of when warmup is done, when the first progress data is reported
        private object _progressLock = new object();
        private bool _sendWarmupEndedEvent = false;

        // Events
        // Warmup events: progress during warmup, end of warmup (same as RaiseScanStart)
        public event ScanProgressEventHandler ScannerWarmupProgress;
        public event FormPrintScanInputDevicePrescanProgress.ScanReadyEventHandler ScannerWarmupEnd;

        // Scan events: scan start, progress and end
        public event FormPrintScanInputDevicePrescanProgress.ScanReadyEventHandler ScanStart;
        public event ScanProgressEventHandler ScanProgress;
        public event EventHandler<FormPrintScanInputDevicePrescanProgress.ScanEndEventArgs> ScanEnd;

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="navigator">Kiosk view navigator</param>
        public PrintScanInputDevicePrescanProgressController(Navigator navigator)
                :
                base(navigator)
        {
            _logger = new LoggingHelper("PrintScanInputDevicePrescanProgressController");
        }

        #region IPrescanController properties
        // Interface for FormPrintScanInputDevicePrescanProgress.PrescanProgressController
        /// <remarks>Whether the scanner found a print to scan, meaning there is an image available.</remarks>
        public bool ImageFoundByScanner
        {
            get 
            {
                ScanImageSource imageSource = (ScanImageSource) TheScanner.GetSource(0);
                return imageSource != null && imageSource.PrescanFoundPrint;
            }
        }
        #endregion

        #region WarmupProgress methods
        /// <summary>
        /// Timer callback
        /// </summary>
        /// <param name="state">Ignored</param>
        private void WarmupProgressTimerCallback(object state)
        {
            try
            {
                if (null != ScannerWarmupProgress)
                {
                    lock (_progressLock)
                    {
                        // Increase progress value, with rollover, and raise an event
                        _warmupProgressValue += 10;
                        if (100 == _warmupProgressValue)
                        {
                            _warmupProgressValue = 10;
                        }

                        // Notify subscribers
                        foreach (ScanProgressEventHandler subscriber in ScannerWarmupProgress.GetInvocationList())
                        {
                            try
                            {
                                PrintScanEventArgs eventArgs =
                                        new PrintScanEventArgs(PrintScanEventArgs.PrintScanEventType.ScanProgress);
                                eventArgs.ProgressAmount = _warmupProgressValue;
                                subscriber(this, eventArgs);
                            }
                            catch (Exception e)
                            {
                                _logger.LogWarn("WarmupProgressTimerCallback - exception invoking subscriber method." +
                                                "{0}{1}", Environment.NewLine, e);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.LogWarn("WarmupProgressTimerCallback - exception{0}{1}", Environment.NewLine, e);
            }
        }

        /// <summary>
        /// Raises an event to specify the scanner is warmed up
        /// </summary>
        /// <param name="success">Whether warmup was successful</param>
        private void RaiseScannerWarmupEnd(bool success)
        {
            _warmupProgress.Dispose();
            _warmupProgress = null;
            if (null != ScannerWarmupEnd)
            {
                foreach (FormPrintScanInputDevicePrescanProgress.ScanReadyEventHandler subscriber in
                        ScannerWarmupEnd.GetInvocationList())
                {
                    try
                    {
                        subscriber(success);
                    }
                    catch (Exception e)
                    {
                        _logger.LogWarn("RaiseScannerWarmupEnd - exception invoking subscriber method." +
                                        "{0}{1}", Environment.NewLine, e);
                    }
                }
            }
        }
        #endregion

        #region Scan events methods
        /// <summary>
        /// Raises a ScanStart event
        /// </summary>
        private void RaiseScanStart()
        {
            if (null != ScanStart)
            {
                foreach (FormPrintScanInputDevicePrescanProgress.ScanReadyEventHandler subscriber in
                        ScanStart.GetInvocationList())
                {
                    try
                    {
                        subscriber(true);
                    }
                    catch (Exception e)
                    {
                        _logger.LogWarn("RaiseScanStart - exception invoking subscriber method." +
                                        "{0}{1}", Environment.NewLine, e);
                    }
                }
            }
        }

        /// <summary>
        /// Raises a ScanEnd event
        /// </summary>
        private void RaiseScanEnd(bool scanCompleted, bool imageFound)
        {
            // Notify subscribers
            if (null != ScanEnd)
            {
                FormPrintScanInputDevicePrescanProgress.ScanEndEventArgs eventArgs = 
                        new FormPrintScanInputDevicePrescanProgress.ScanEndEventArgs(
                        scanCompleted && imageFound, scanCompleted, imageFound);
                foreach (EventHandler<FormPrintScanInputDevicePrescanProgress.ScanEndEventArgs> subscriber in
                        ScanEnd.GetInvocationList())
                {
                    try
                    {
                        subscriber(this, eventArgs);
                    }
                    catch (Exception e)
                    {
                        _logger.LogWarn("RaiseScanEnd - exception invoking subscriber method." +
                                        "{0}{1}", Environment.NewLine, e);
                    }
                }
            }
        }

        /// <summary>
        /// Raises a ScanProgress event
        /// </summary>
        private void RaiseScanProgress(int progress)
        {
            if (null != ScanProgress)
            {
                foreach (ScanProgressEventHandler subscriber in ScanProgress.GetInvocationList())
                {
                    try
                    {
                        PrintScanEventArgs eventArgs = new PrintScanEventArgs(PrintScanEventArgs.PrintScanEventType.ScanProgress);
                        eventArgs.ProgressAmount = progress;
                        subscriber(this, eventArgs);
                    }
                    catch (Exception e)
                    {
                        _logger.LogWarn("RaiseScanProgress - exception invoking subscriber method." +
                                        "{0}{1}", Environment.NewLine, e);
                    }
                }
            }
        }

        #region ScanProgress methods

        /// <summary>
        /// Parses a CheckForSources event during the warmup period (that's the period from scanner connected and known,
        /// until the CheckForSources event returns a non zero)
        /// </summary>
        /// <param name="progress">Progress of the CheckForSources event</param>
        private void ParseCheckForSourcesProgress(int progress)
        {
            lock (_progressLock)
            {
                // Warm-up is complete when the device reports a progress of 0 the first time
                if (0 == progress)
                {
                    _sendWarmupEndedEvent = true;
                }
                else
                {
                    if (_sendWarmupEndedEvent)
                    {
                        // Warmup has ended, trigger corresponding event
                        _sendWarmupEndedEvent = false;
                        RaiseScannerWarmupEnd(true);

                        // Starting scan, this tells the GUI to shift from warmup progress bar
                        // to scan progress bar
                        RaiseScanStart();
                        if (null != _waitScanStart)
                        {
                            _waitScanStart.Dispose();
                            _waitScanStart = null;
                        }
                    }

                    // Report the scan progress
                    RaiseScanProgress(progress);
                }
            }
        }
        #endregion

        #region Thread methods
        /// <summary>
        /// Method to start the scan, called in its own thread
        /// </summary>
        /// <param name="notUsed">Ignored</param>
        private void StartScanAsync(object notUsed)
        {
            // Execute scan
            bool success = StartAScan();

            // If failed to start, send scan end event with failure result
            if (!success)
            {
                RaiseScanEnd(false, false);
            }
        }

        /// <summary>
        /// Wait for the scan to start
        /// </summary>
        /// <param name="notUsed">Ignored</param>
        private void WaitScanStartCallback(Object notUsed)
        {
            _logger.LogErr("WaitScanStartCallback - the scan did not start within {0} milliseconds.", 
                    _WAIT_SCAN_START_PERIOD_MS);
            lock (_progressLock)
            {
                // Cancel scan attempt
                TheScanner.CancelScan();
                if (null != _waitScanStart)
                {
                    _waitScanStart.Dispose();
                    _waitScanStart = null;
                }
                // Disable warmup progress update
                if (null != _warmupProgress)
                {
                    _warmupProgress.Dispose();
                    _warmupProgress = null;
                }

                // Send scan end failed notification
                _logger.LogWarn("WaitScanStartCallback - raising scan end, success is false.");
                RaiseScanEnd(false, false);
            }
        }

        /// <summary>
        /// Stops the warmup progress and scan start timers
        /// </summary>
        private void StopScanTimers()
        {
            lock (_progressLock)
            {
                _sendWarmupEndedEvent = false;
                if (null != _waitScanStart)
                {
                    _waitScanStart.Dispose();
                    _waitScanStart = null;
                }
                if (null != _warmupProgress)
                {
                    _warmupProgress.Dispose();
                    _warmupProgress = null;
                }
            }
        }
        #endregion

        /// <summary>
        /// Determines whether the passed event is one we want to override the base
        /// controller's put costumer image, and handles it if appropriate.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event info</param>
        protected override void PrintScanInputDeviceController_CheckForImagesEvent(object sender, EventArgs e)
        {
            // Check if the message should be handled by this controller
            if (e is CheckForSourcesEventArgs)
            {
                CheckForSourcesEventArgs scanEvent = (CheckForSourcesEventArgs)e;
                switch (scanEvent._checkForSourcesEventType)
                {
                    // Check for sources event
                    case CheckForSourcesEventArgs.CheckForSourcesEventType.Progress:
                        ParseCheckForSourcesProgress(scanEvent._progress);
                        break;

                    // Scan has been cancelled
                    case CheckForSourcesEventArgs.CheckForSourcesEventType.Cancelled:
                        StopScanTimers();
                        RaiseScanEnd(false, false);
                        base.PrintScanInputDeviceController_CheckForImagesEvent(sender, e);
                        break;

                    // Scan is complete
                    case CheckForSourcesEventArgs.CheckForSourcesEventType.Complete:
                        StopScanTimers();
                        RaiseScanEnd(true, 1 == scanEvent._dNumberOfImages);
                        base.PrintScanInputDeviceController_CheckForImagesEvent(sender, e);
                        break;

                    // Default case
                    default:
                        break;
                }
            }
        }
        #endregion

        #region IPrescanController methods
        /// <summary>
        /// Called when the form is entered.
        /// </summary>
        public virtual void EnteringForm()
        {
            FormActive = true;
        }

        /// <summary>
        /// Start waiting for the scanner to warm up.
        /// </summary>
        public void StartScan()
        {
            _warmupProgressValue = 0;
            _warmupProgress = new System.Threading.Timer(WarmupProgressTimerCallback, null, _WARMUP_PERIOD_MS, _WARMUP_PERIOD_MS);

            // Start scan asynchronously
            if (!ThreadPool.QueueUserWorkItem(StartScanAsync))
            {
                _logger.LogWarn("StartScan - could not use ThreadPool to start scan, this thread will " + 
                                "start the scan.");
                StartScanAsync(null);
            }

            // Start a timer to stop the scan and reset the warmup progress
            _waitScanStart = new System.Threading.Timer(WaitScanStartCallback, null, _WAIT_SCAN_START_PERIOD_MS, Timeout.Infinite);
        }

        /// <summary>
        /// Called to navigate to the previous page
        /// </summary>
        public void NavigatePrevious()
        {
            Previous();
        }

        /// <summary>
        /// Called to navigate to the no image found page.
        /// </summary>
        public void NavigateNoImage()
        {
            FormActive = false;
            Navigate("noImage");
        }   

        /// <summary>
        /// Called to navigate to the hi res ready page.
        /// </summary>
        public void NavigateNext()
        {
            FormActive = false;

            // Call controller method to handle the scanned image
            SetupScannedImage();

            string applicationMode = State["application-mode"] as string;
            if (String.Compare(applicationMode, "batch", true) == 0)
            {
                // Show batch hi-res ready if in Batch mode.
                Navigate("waitForHi");
            }
            else
            {
                // Navigate based on user action (Print or Save)
                Navigate("continue");
            }
        }
        #endregion
    }
}
