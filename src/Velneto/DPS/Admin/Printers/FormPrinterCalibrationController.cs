/*
 * Runs the closed-loop and visual printer calibration steps after a calibration page has been
 * printed. StartScan scans that page on a separate thread. ScanThread retries while the scanner
 * device is locked by another client, waits for the scanner's end callback, and reports success or
 * failure only through ScanCompleteEvent or ScanErrorEvent on that thread. DoCalibration then
 * calibrates through the calibration interface. It takes the visual path when the form has set a
 * patch number above zero, and the closed-loop path otherwise, one duplex side per call. Duplex
 * mode, the current side and the patch numbers are shared state, reset in EnteringForm and changed
 * by the form through SetPatchNumber and DuplexSide.
 */
using System;
using System.Threading;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WPF;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Device;
using Velneto.DPS.AppObjects;

using Velneto.PM.CalibrationInterface;
using Velneto.PM.CalibrationValue;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.PrintScanner;

using CalibrationInterface = Velneto.PM.CalibrationInterface;

namespace Velneto.DPS.Admin.Printers
{
    /// <summary>
    /// Controller for the closed loop printer calibration form.
    /// </summary>
    public class FormPrinterCalibrationController : SetupKioskFormController, FormClosedLoopCalibration.IController
    {
        #region Declarations

        /// <summary>
        /// Scanner device id
        /// </summary>
        private const string cFlatbedScannerDeviceName = "PRINTSCANNERDEVICE";
		/// <summary>
		/// Filled lazily by TheScanner. It stays null if lookup fails, so every later access tries
		/// the device manager again.
		/// </summary>
		private Velneto.RetailPlatform.PrintScanner.IScannerClient _scannerObj;

        /// <summary>
        /// Upper bound on how long ScanThread keeps retrying while the scanner reports
        /// ScannerLocked.
        /// </summary>
        private const int _LOCK_SCANNER_TIMEOUT_SECONDS = 120;

        /// <summary>
        /// Patch number for side A, or the only side on a single-sided printer. A value above zero
        /// makes DoCalibration take the visual path.
        /// </summary>
        private int         _nPatchNumber;
        /// <summary>
        /// Patch number for side B, used only by a duplex visual calibration.
        /// </summary>
        private int         _nPatchNumberB;

        private LoggingHelper _log = null;

		/// <summary>
		/// Signalled by TheScanner_OnPrinterCalibrationScanEnd and waited on by ScanThread. It is
		/// reset at the start of each scan.
		/// </summary>
		private ManualResetEvent _waitForScanEnd = new ManualResetEvent(false);
        /// <summary>
        /// Written on the scanner's callback thread before the event is set, and read by ScanThread
        /// only after the wait succeeds.
        /// </summary>
        private ClientScanResult _scanResult = ClientScanResult.ClientScanNotInitialized;

        #endregion

        #region Constructor
        public FormPrinterCalibrationController(Navigator navigator) : base(navigator) {
            _log = new LoggingHelper("FormPrinterCalibrationController");
        }
        #endregion

        #region Overridden methods

        /// <summary>
        /// Called when the navigator has instantiated us and control is
        /// being passed to this class.
        /// </summary>
        public virtual void EnteringForm() {
            // Duplex only when the printer name is exactly "4000", matching the print controller's
            // test.
            _bDuplex = (PrinterSetupSettings.Instance.PrinterName == "4000");
            // Every calibration pass starts on side A, with both patch numbers cleared, so no
            // value from an earlier visit to the form can select visual calibration.
            _DuplexSide = CalibrationInterface.DuplexCalibrationInterfaceObject.PageSide.SIDE_A;
            _nPatchNumber = 0;
            _nPatchNumberB = 0;
        }

        #endregion

        #region IController Members

        /// <summary>
        /// Returns true as soon as the scan thread has started, not when the scan succeeds. The
        /// scan outcome arrives only as ScanCompleteEvent or ScanErrorEvent. It returns false if no
        /// scanner device can be obtained or the thread cannot be started.
        /// </summary>
        public virtual bool StartScan() {
            if (null == TheScanner)
			{
                _log.LogErr("Couldn't get the scanner device.");
                return (false);
            }

            try
            {
                // Scan on a separate thread.  We will be notified with an event when the scan is completed.
                Thread t = new Thread(new ThreadStart(ScanThread));
                t.Start();
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred while scanning the calibration print. {0}", e.ToString());
                return (false);
            }

            return (true);
        }

        /// <summary>
        /// Returns false with strError left empty if the printer modes cannot be set. On a
        /// CalibrateException it returns false with an error code string, and on any other
        /// exception it returns false with strError still empty. A side-A patch number above zero
        /// selects visual calibration; otherwise closed-loop calibration runs for the current
        /// DuplexSide.
        /// </summary>
        public virtual bool DoCalibration(out string strError)
        {
            bool bResult = true;
            strError = "";

            try
            {
                // Make sure the printer is in single print mode before changing
                // the active LUT index.
                PrinterSetupSettings.Instance.PrinterSingleMode = true;
                PrinterSetupSettings.Instance.PrinterMaintenanceMode = true;
                // The modes are read back after being set. If either did not take, both are
                // switched off again before returning, because the later reset at the end of the
                // method is skipped by this return.
                if (!PrinterSetupSettings.Instance.PrinterSingleMode ||
                    !PrinterSetupSettings.Instance.PrinterMaintenanceMode)
                {
                    // Need to reset the calibration flag from the print task
                    // otherwise the printer will print a calibration page that
                    // cannot be scanned
                    PrinterSetupSettings.Instance.PrinterSingleMode = false;
                    PrinterSetupSettings.Instance.PrinterMaintenanceMode = false;
                    return (false);
                }

                // See if we have visual or closeloop calibration.
                if (_nPatchNumber > 0)
                {
                    // Visual calibration - do not save LUT

                    // Actually do the calibration
                    if (_bDuplex)
                    {
                        CalibrationInterface.IDuplexCalibrationInterface ci = new CalibrationInterface.DuplexCalibrationInterfaceObject();
                        ci.prepareCalibration();
                        // Side A uses _nPatchNumber and side B uses _nPatchNumberB, both in one
                        // call. No LUT is saved on this path.
                        ci.calibrateVisual(_nPatchNumber, CalibrationInterface.DuplexCalibrationInterfaceObject.PageSide.SIDE_A);
                        ci.calibrateVisual(_nPatchNumberB, CalibrationInterface.DuplexCalibrationInterfaceObject.PageSide.SIDE_B);
                    }
                    else
                    {
                        CalibrationInterface.ICalibrationInterface ci = new CalibrationInterface.CalibrationInterfaceObject();
                        ci.prepareCalibration();
                        ci.calibrateVisual(_nPatchNumber);
                    }

                    // The calibration type and time are recorded only after the calibrate calls
                    // return without throwing.
                    PrinterSetupSettings.Instance.PrinterCalibrationType = CalibrationTypeValue.CALIBRATION_TYPE_VISUAL;

                    // Save the date
                    PrinterSetupSettings.Instance.PrinterCalibrationTime = DateTimeHelper.I18Ndate(DateTime.Now);

                }
                else
                {

                    // Actually do the calibration
                    if (_bDuplex)
                    {
                        CalibrationInterface.IDuplexCalibrationInterface ci = new CalibrationInterface.DuplexCalibrationInterfaceObject();
                        ci.prepareCalibration();
                        // Only the current side is calibrated per call. The form flips DuplexSide
                        // between calls, so a full duplex run needs at least two calls.
                        ci.calibrateCloseLoop(_DuplexSide);

                        // If we just did side B - we need to save LUT.
                        if (_DuplexSide == CalibrationInterface.DuplexCalibrationInterfaceObject.PageSide.SIDE_B)
                        {
                            ci.saveCalibrationLUT(CalibrationInterface.DuplexCalibrationInterfaceObject.PageSide.SIDE_A);
                            ci.saveCalibrationLUT(CalibrationInterface.DuplexCalibrationInterfaceObject.PageSide.SIDE_B);
                        }
                    }
                    else
                    {
                        CalibrationInterface.ICalibrationInterface ci = new CalibrationInterface.CalibrationInterfaceObject();
                        ci.prepareCalibration();
                        // The single-sided closed-loop path makes no separate save call here.
                        ci.calibrateCloseLoop();
                    }
                    // Recorded as closed-loop after every successful pass, including a duplex
                    // side-A pass that has not yet saved the LUTs.
                    PrinterSetupSettings.Instance.PrinterCalibrationType = CalibrationTypeValue.CALIBRATION_TYPE_CLOSE_LOOP;

                    // Save the date
                    PrinterSetupSettings.Instance.PrinterCalibrationTime = DateTimeHelper.I18Ndate(DateTime.Now);
                }
            }
            catch (CalibrateException e)
            {
                _log.LogErr("Error occured when performing calibration.  Exception: " + e.Message);
                // The error text is the code alone when both coordinates are zero, and otherwise
                // "code-x-y". For example, code 5 at x=12, y=0 gives "5-12-0".
                if ((e.getErrXCoord() == 0) && (e.getErrYCoord() == 0))
                {
                    strError = e.getErrCode().ToString();
                }
                else
                {
                    strError = e.getErrCode().ToString() + "-" +
                        e.getErrXCoord().ToString() + "-" +
                        e.getErrYCoord().ToString();
                }

                bResult = false;
            }
            catch (Exception e)
            {
                _log.LogErr("Error occured when performing calibration. {0} ", e.ToString());
                // Other exceptions fail the calibration with an empty strError, so the form gets
                // no error code.
                bResult = false;
            }

            // Reset the printer mode
            PrinterSetupSettings.Instance.PrinterSingleMode = false;
            // Reached after success and after both catch blocks, so the printer always leaves
            // single and maintenance mode once calibration has been attempted.
            PrinterSetupSettings.Instance.PrinterMaintenanceMode = false;
           
            return bResult;
        }


        /// <summary>
        /// The scan is complete and we can leave this form and go somewhere else.
        /// </summary>
        public void Complete()
        {
            //Go to the previous form
            base.HandlePrevious();
        }

        /// <summary>
        /// Any side other than SIDE_B stores into _nPatchNumber. That value also serves
        /// single-sided printers and decides between visual and closed-loop in DoCalibration.
        /// </summary>
        public virtual void SetPatchNumber(int patchNumber, CalibrationInterface.DuplexCalibrationInterfaceObject.PageSide pageSide)
        {
            if (pageSide == CalibrationInterface.DuplexCalibrationInterfaceObject.PageSide.SIDE_B)
            {
                _nPatchNumberB = patchNumber;
            }
            else
            {
                _nPatchNumber = patchNumber;
            }
        }

        private bool _bDuplex = false;
        public bool IsDuplex
        {
            get { return _bDuplex; }
        }

        private CalibrationInterface.DuplexCalibrationInterfaceObject.PageSide _DuplexSide;
        /// <summary>
        /// Written by the form to move between sides. DoCalibration reads it on the closed-loop
        /// duplex path, and the instruction and graphic keys read it to show the matching side.
        /// </summary>
        public CalibrationInterface.DuplexCalibrationInterfaceObject.PageSide DuplexSide
        {
            // Side A thru the duplex calibration (A->B->A->B) to get side B the last time through
            get { return _DuplexSide; }
            set { _DuplexSide = value; }
        }

        /// <summary>
        /// Single-sided printers get the generic PutOnScanner key; duplex printers get the key for
        /// the current side.
        /// </summary>
        public string InstructionTextKey
        {
            get
            {
                string strTextKey = "PrinterCal.PutOnScanner";
                if (IsDuplex)
                {
                    if (DuplexSide == CalibrationInterface.DuplexCalibrationInterfaceObject.PageSide.SIDE_A)
                    {
                        strTextKey = "PrinterCal.PutOnScannerSideA";
                    }
                    else
                    {
                        strTextKey = "PrinterCal.PutOnScannerSideB";
                    }
                }
                return strTextKey;
            }
        }

        /// <summary>
        /// Duplex printers show a scan label instead of a calibrate label.
        /// </summary>
        public string ActionButtonTextKey
        {
            get
            {
                string strTextKey = "FormCalibratePrinter.lblCalibrate";
                if (IsDuplex)
                {
                    strTextKey = "FormCalibratePrinter.lblScan";
                }
                return strTextKey;
            }
        }

        public string GraphicKey
        {
            get
            {
                string strGraphicKey = "FormClosedLoopCalibration.Scanner";
                // The four named printers get the large scanner graphic, and this check comes
                // before the duplex check. A "4000" printer is not in the list, so it still gets
                // the side-specific duplex graphic.
                if (PrinterSetupSettings.Instance.PrinterName.Equals("8000") || 
					PrinterSetupSettings.Instance.PrinterName.Equals("8110") ||
					PrinterSetupSettings.Instance.PrinterName.Equals("8800") ||
					PrinterSetupSettings.Instance.PrinterName.Equals("8810"))
                {
                    strGraphicKey = "FormClosedLoopCalibration.ScannerLarge";
                }
                else  if (IsDuplex)
                {
                    if (DuplexSide == CalibrationInterface.DuplexCalibrationInterfaceObject.PageSide.SIDE_A)
                    {
                        strGraphicKey = "FormClosedLoopCalibration.ScannerDuplexA";
                    }
                    else
                    {
                        strGraphicKey = "FormClosedLoopCalibration.ScannerDuplexB";
                    }
                }
                return strGraphicKey;
            }
        }

        #endregion


        #region events

        /// <summary>
        /// Called when an error was (possibly) encountered during print scanning.
        /// </summary>
        public event FormClosedLoopCalibration.ScanErrorEventHandler ScanErrorEvent;

        /// <summary>
        /// Called when a print was successfully scanned.
        /// </summary>
        public event FormClosedLoopCalibration.ScanCompleteEventHandler ScanCompleteEvent;

        #endregion




		/// <summary>
		/// Looks up the device by name on first use and casts it to IScannerClient. A lookup or
		/// cast failure is logged and returns null; callers such as StartScan check for that.
		/// </summary>
		private IScannerClient TheScanner
		{
			get
			{
				if (null == _scannerObj)
				{
					try
					{
                        // This is where we get the dll for the scanner...
						_scannerObj = (IScannerClient)DeviceManager.Instance.GetDevice(cFlatbedScannerDeviceName); 
					}
					catch (Exception)
					{
						_log.LogErr("TheScanner - error occured when getting the scanner.");
                        _scannerObj = null;
					}
				}

				return _scannerObj;
			}
		}

        /// <summary>
        /// Runs on the thread created by StartScan. Every outcome, whether success, scanner error,
        /// timeout or exception, ends in exactly one of the two scan events, raised on this thread.
        /// </summary>
        private void ScanThread()
        {
            try
            {
                // Initialize synchronization objects.
                _waitForScanEnd.Reset();
                // Clears any signal and result left from an earlier scan, so the wait below can
                // only be ended by this scan's callback.
                _scanResult = ClientScanResult.ClientScanNotInitialized;

                // Register for scan complete event from scanner.
                TheScanner.OnPrinterCalibrationScanEnd += new EventHandler<ClientScanEndEventArgs>(TheScanner_OnPrinterCalibrationScanEnd);

                DateTime ScanStartTime = DateTime.Now;
                // Deadline for the locked-scanner retry loop: 120 seconds after the thread starts.
                ScanStartTime = ScanStartTime.AddSeconds(_LOCK_SCANNER_TIMEOUT_SECONDS);

                // Call the scanner to scan the page.  StartPrinterCalibrationScan() will return immediately - we'll be notified of the scan completed
                // event from the scanner via Scanner_OnPrinterCalibrationScanEnd().
                ClientScanResult scanResult = ClientScanResult.ClientScanNotInitialized;

				// The scan area runs from the origin (0,0) to the width and height given by the
				// calibration parameters for the configured printer type. The resolution comes
				// from the same parameters.
				CalibrationParams calParms = new CalibrationParams(PrinterSetupSettings.Instance.PrinterPrinterType);
                PrintLocation printLocation = new PrintLocation();
                printLocation.PrintBottom = (float)calParms.scanHeight;
                printLocation.PrintLeft = 0f;
                printLocation.PrintRight = (float)calParms.scanWidth;
                printLocation.PrintTop = 0f;

                // Retries every 3 seconds while the scanner reports ScannerLocked, which allows
                // roughly 40 attempts in 120 seconds. Any other result ends the loop at once. If
                // the deadline passes while the scanner is still locked, scanResult stays
                // ScannerLocked and the error branch below reports it.
                while (DateTime.Now < ScanStartTime)
                {
                    scanResult = TheScanner.BeginPrinterCalibrationScan(
                        PrinterSetupSettings.Instance.PrinterScannedTargetPath, 
                        printLocation, 
                        (float)calParms.scanDPI );

                    if (ClientScanResult.ScannerLocked != scanResult)
                        break;

                    _log.LogInfo("StartScan - scanner is locked by another client, sleeping and then will try again.");
                    Thread.Sleep(3 * 1000);
                }

                // After a successful start, the thread waits up to 300000 ms (five minutes) for
                // the end callback. A good scan needs both a successful start and an OK result
                // from the callback.
                if (scanResult == ClientScanResult.ClientScanOk)
                {
                    // Wait for the scan to complete.
                    if (_waitForScanEnd.WaitOne(300000))
                    {
                        // Check to see if scanner called back with a good scan.
						if (_scanResult == ClientScanResult.ClientScanOk)
						{
							RaiseScanCompleteEvent();
						}
						else
						{
							_log.LogErr("StartScan - printer calibration scan was not successful, ended with result '{0}'.", _scanResult);
							RaiseScanErrorEvent("Scan ended with result " + _scanResult.ToString() + ".");
						}
                    }
                    else
                    {
                        _log.LogErr("StartScan - the printer calibration scan's calibration end event was not received in time.", scanResult);
                        RaiseScanErrorEvent("Timed out waiting for printer calibration scan to complete.");
                    }
                }
                else
                {
                    _log.LogErr("StartScan - error '{0}' while starting the printer calibration scan.", scanResult);
                    RaiseScanErrorEvent("error from DoLockedScannerOperation().");
                }

                // Do not hold the event list any longer than necessary.
                TheScanner.OnPrinterCalibrationScanEnd -= new EventHandler<ClientScanEndEventArgs>(TheScanner_OnPrinterCalibrationScanEnd);
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred while scanning the calibration print. {0}", e.ToString());
                RaiseScanErrorEvent("Exception while scanning print: " + e.Message);
            }
        }

        /// <summary>
        /// Each handler is invoked separately, so a handler that throws is logged and does not stop
        /// the handlers after it.
        /// </summary>
        private void RaiseScanErrorEvent(string message)
        {
            if (ScanErrorEvent != null)
            {
                foreach (FormClosedLoopCalibration.ScanErrorEventHandler handler in ScanErrorEvent.GetInvocationList())
                {
                    try
                    {
                        handler.Invoke(message);
                    }
                    catch (Exception ex)
                    {
                        _log.LogErr("RaiseScanErrorEvent - exception invoking a ScanErrorEvent handler.{0}{0}{1}", Environment.NewLine, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Same per-handler isolation as RaiseScanErrorEvent. It is called only after the scanner
        /// reports ClientScanOk.
        /// </summary>
        private void RaiseScanCompleteEvent()
        {
            if (ScanCompleteEvent != null)
            {
                foreach (FormClosedLoopCalibration.ScanCompleteEventHandler handler in ScanCompleteEvent.GetInvocationList())
                {
                    try
                    {
                        handler.Invoke();
                    }
                    catch (Exception ex)
                    {
                        _log.LogErr("RaiseScanCompleteEvent - exception invoking a ScanCompleteEvent handler.{0}{0}{1}", Environment.NewLine, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the scanner's thread. The result is stored before the event is set, so
        /// ScanThread reads the value from this callback when its wait returns.
        /// </summary>
        private void TheScanner_OnPrinterCalibrationScanEnd(object sender, ClientScanEndEventArgs e)
        {
            _scanResult = e.Result;

            _waitForScanEnd.Set();
        }

    }
}
