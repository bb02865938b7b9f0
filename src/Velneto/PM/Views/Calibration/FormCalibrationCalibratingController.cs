/*
 * Controls the calibration form: tracks duplex mode, the page side and patch numbers, starts a
 * calibration scan, runs the calibration and picks the next navigation route. EnteringForm sets up
 * duplex mode and side from the printer name and the shared State. SetPatchNumber then records
 * patch numbers and moves side A on to side B. StartScan hooks the scanner's scan-end event before
 * beginning the scan, and that handler forwards the outcome to ScanCompleteEvent or ScanErrorEvent
 * subscribers. DoCalibration switches on the printer's single and maintenance modes, runs
 * open-loop or closed-loop calibration depending on whether a print scanner exists, and resets the
 * modes on each return path. It returns a string result code that the caller uses along with
 * Complete or FailCloseLoopCal.
 */
using System;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;

using Velneto.RetailPlatform.Logging;

using Velneto.RetailPlatform.PrintScanner;

using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Device;

using Velneto.PM.CalibrationInterface;
using Velneto.PM.CalibrationValue;

namespace Velneto.PM.Views.Calibration
{
    /// <summary>
    /// Controller for FormCalibrationCalibrating.
    /// </summary>
    public class FormCalibrationCalibratingController : SetupKioskFormController, FormCalibrationCalibrating.IController
    {

        #region Event handling

        /// <summary>
        /// Raised from the scan-end handler on success; each subscriber is called separately so one
        /// throwing does not stop the rest.
        /// </summary>
        public event FormCalibrationCalibrating.ScanCompleteEventHandler ScanCompleteEvent;
        public event FormCalibrationCalibrating.ScanErrorEventHandler ScanErrorEvent;

        #endregion

        #region Private Members

        /// <summary>
        /// Compared in NavigateOnLostScanner to choose between the lock-specific and the general
        /// lost-scanner route.
        /// </summary>
        protected PrintScannerHelper.ScannerErrorCode _scannerError;
        private LoggingHelper _logger;

        /// <summary>
        /// True only when the printer name is exactly "4000"; every duplex branch below depends on
        /// it.
        /// </summary>
        private bool _bDuplex;
        private DuplexCalibrationInterfaceObject.PageSide _DuplexSide;
        /// <summary>
        /// "A", "B" or "" (simplex, or no side stored in State); also decides the route taken by
        /// Complete.
        /// </summary>
        private string _sCalSide = "";
        /// <summary>
        /// Patch for simplex, or for side A in duplex.
        /// </summary>
        private int _nPatchNumber;
        /// <summary>
        /// Patch for side B in duplex; stays 0 in simplex.
        /// </summary>
        private int _nPatchNumberB;

        /// <summary>
        /// Looks the device up again on every access. Both the lookup and the cast are inside the
        /// try, so a missing device or one of another type both yield null.
        /// </summary>
        private IScannerClient TheScanner
        {
            get
            {
                IScannerClient scanner = null;
                try
                {
                    scanner = (IScannerClient) DeviceManager.Instance.GetDevice(PrinterSetupSettings.Instance.ScannerDeviceName);
                } 
                catch(Exception)
                {
                    _logger.LogErr("Error occured when getting the scanner.");
                    scanner = null;
                }
           
                return scanner;
            }
        }


        #endregion

        /// <summary>
        /// Standard constructor
        /// </summary> 
        public FormCalibrationCalibratingController(Navigator navigator) : base(navigator)
        {
            _logger = new LoggingHelper("FormCalibrationCalibratingController");
        }

        #region IController Members

        /// <summary>
        /// Public method access for the controller
        /// </summary> 
        public virtual void EnteringForm()
        {
            // Set again on every entry, so a printer change takes effect the next time the form is
            // shown.
            _bDuplex = (Boolean)("4000" == PrinterSetupSettings.Instance.PrinterName);
            // get calibration side before print.
            if (_bDuplex == false)
            {
                _sCalSide = "";
            }
            else if(State.Contains("CalSide"))
                _sCalSide = (string)State["CalSide"];
            else
                _sCalSide = "";
            // Any value other than "A" or "B", including "", maps to PAGE_SIDE_NONE.
            if (_sCalSide.Equals("A"))
            {
                _DuplexSide = DuplexCalibrationInterfaceObject.PageSide.PAGE_SIDE_A;
            }
            else if (_sCalSide.Equals("B"))
            {
                _DuplexSide = DuplexCalibrationInterfaceObject.PageSide.PAGE_SIDE_B;
            }
            else
            {
                _DuplexSide = DuplexCalibrationInterfaceObject.PageSide.PAGE_SIDE_NONE;
            }

            // Patch numbers reset on each entry, so values from an earlier pass are not reused.
            _nPatchNumber = 0;
            _nPatchNumberB = 0;
        }

        /// <summary>
        /// Public method access for the controller
        /// </summary> 
        public virtual void SetPatchNumber(int patchNumber)
        {
            if (_bDuplex == false)
            {
                _nPatchNumber = patchNumber;
            }
            else
            {
                // Example in duplex: entering with CalSide "A", a first call with 12 stores
                // _nPatchNumber = 12 and switches to side B, writing "B" into State. A second call
                // with 9 stores _nPatchNumberB = 9. With side B or NONE, the patch always goes to
                // _nPatchNumberB.
                if (_DuplexSide == DuplexCalibrationInterfaceObject.PageSide.PAGE_SIDE_A)
                {
                    _nPatchNumber = patchNumber;
                    _DuplexSide = DuplexCalibrationInterfaceObject.PageSide.PAGE_SIDE_B;
                    State["CalSide"] = "B";
                    _sCalSide = "B";
                }
                else
                {
                    _nPatchNumberB = patchNumber;
                }
            }
        }

        /// <summary>
        /// Public method access for the controller
        /// </summary> 
        public virtual bool StartScan()
        {
            bool result = false;
            IScannerClient scanner = TheScanner;
            if (scanner == null)
            {
                return false;
            }
            // load and start scanning
            CalibrationValue.CalibrationParams calParams = new CalibrationParams(PrinterSetupSettings.Instance.PrinterPrinterType);


            PrintLocation loc = new PrintLocation();
            loc.PrintLeft = 0.0f;
            loc.PrintTop = 0.0f;
            loc.PrintRight = (float)calParams.scanWidth;
            loc.PrintBottom = (float)calParams.scanHeight;

            // Subscribed before the scan begins so an early scan-end is not missed.
            scanner.OnPrinterCalibrationScanEnd += new EventHandler<ClientScanEndEventArgs>(TheScanner_OnPrinterCalibrationScanEnd);
            ClientScanResult beginScanResult = scanner.BeginPrinterCalibrationScan(PrinterSetupSettings.Instance.PrinterScannedTargetPath, loc, (float)calParams.scanDPI);
            if (beginScanResult == ClientScanResult.Success)
            {
                result = true;
            }
            else
            {
                // Unhooked on a failed start so a later StartScan does not leave the handler
                // attached twice.
                scanner.OnPrinterCalibrationScanEnd -= new EventHandler<ClientScanEndEventArgs>(TheScanner_OnPrinterCalibrationScanEnd);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Fire the event for rp calibration to bail if no printer is found
        /// </summary> 
        public virtual void NavigateOnLostScanner()
        {

            // Only Failed_Lock takes "lostscannerlock"; every other code, including the default
            // value, takes "lostscanner".
            if ((PrintScannerHelper.ScannerErrorCode.Failed_Lock) == _scannerError) 
                Navigate("lostscannerlock");

            else
                Navigate("lostscanner");
        }



        /// <summary>
        /// Public method for calibration
        /// </summary>
        public virtual string DoCalibration()
        {

            //PrinterSingleMode is static variable;
            PrinterSetupSettings.Instance.PrinterSingleMode = true;

            //The following switch is for getting single mode print job on the safe way!
            PrinterSetupSettings.Instance.PrinterMaintenanceMode = true;

            // Make sure the printer single and maintenance modes are true
            // before performing the calibration
            if (true != (PrinterSetupSettings.Instance.PrinterSingleMode && PrinterSetupSettings.Instance.PrinterMaintenanceMode))
            {
                // Set the printer modes back
                PrinterSetupSettings.Instance.PrinterSingleMode = false;
                // If the modes do not both read back as true, they are reset and "1" is returned
                // before any calibration runs.
                PrinterSetupSettings.Instance.PrinterMaintenanceMode = false;

                // Return an error code
                int error = 1;
                return error.ToString();
            }

            // Calibrate the printer
            try
            {
                // Without a print scanner, open-loop visual calibration uses the entered patch
                // numbers. With one, closed-loop calibration works from the scanned target.
                if (false == PrinterSetupSettings.Instance.HasPrintScanner)
                {
                    // Non close-loop calibration visaul.lut
                    if (_bDuplex)
                    {
                        IDuplexCalibrationInterface calObj = new DuplexCalibrationInterfaceObject();
                        calObj.prepareCalibration();
                        calObj.calibrateVisual(_nPatchNumber, DuplexCalibrationInterfaceObject.PageSide.PAGE_SIDE_A);
                        // Duplex visual calibration does both sides in one pass, using each side's
                        // patch number.
                        calObj.calibrateVisual(_nPatchNumberB, DuplexCalibrationInterfaceObject.PageSide.PAGE_SIDE_B);
                    }
                    else
                    {
                        ICalibrationInterface calObj = new CalibrationInterfaceObject();
                        calObj.prepareCalibration();
                        calObj.calibrateVisual(_nPatchNumber);
                    }

                    PrinterSetupSettings.Instance.PrinterCalibrationType = CalibrationTypeValue.OpenLoopOnly;
                }
                else
                {
                    // Close-loop calibration endpt.lut
                    if (_bDuplex)
                    {
                        IDuplexCalibrationInterface calObj = new DuplexCalibrationInterfaceObject();
                        calObj.prepareCalibration();
                        // Closed loop calibrates only the current side, so a duplex run passes
                        // through here once per side.
                        calObj.calibrateCloseLoop(_DuplexSide);
                        // save both sides, so no lut file is left without backup if the app exits while scanning B side.
                        if(_DuplexSide == DuplexCalibrationInterfaceObject.PageSide.PAGE_SIDE_B)
                        {
                            calObj.saveCalibrationLUT(DuplexCalibrationInterfaceObject.PageSide.PAGE_SIDE_A);
                            calObj.saveCalibrationLUT(DuplexCalibrationInterfaceObject.PageSide.PAGE_SIDE_B);
                        }
                    }
                    else
                    {
                        ICalibrationInterface calObj = new CalibrationInterfaceObject();
                        calObj.prepareCalibration();
                        calObj.calibrateCloseLoop();
                    }
                    PrinterSetupSettings.Instance.PrinterCalibrationType = CalibrationTypeValue.CloseLoopUsed;
                }
            }
            catch (CalibrateException calEx)
            {
                // This catch must stay before the general Exception catch, which would otherwise
                // absorb it.
                _logger.LogErr("Error occured when performing calibration.  Exception: " + calEx.Message);

                // Set the printer modes back
                PrinterSetupSettings.Instance.PrinterSingleMode = false;
                PrinterSetupSettings.Instance.PrinterMaintenanceMode = false;

                // Return the error code
                if ((0 == calEx.getErrXCoord()) && (0 == calEx.getErrYCoord()))
                {
                    return calEx.getErrCode().ToString();
                }
                else
                {
                    // Example: error code 5 at x 3, y 7 returns "5-3-7"; with both coordinates 0
                    // only "5" is returned.
                    return (calEx.getErrCode().ToString() + "-" + calEx.getErrXCoord().ToString() + "-" + calEx.getErrYCoord().ToString());
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Error occured when performing calibration. Exception: " + ex.Message);

                // Set the printer modes back
                PrinterSetupSettings.Instance.PrinterSingleMode = false;
                PrinterSetupSettings.Instance.PrinterMaintenanceMode = false;

                // Return the generic error code
                return 1.ToString();
            }

            // Set the printer modes back
            PrinterSetupSettings.Instance.PrinterSingleMode = false;
            // Success path; the caller sees "0".
            PrinterSetupSettings.Instance.PrinterMaintenanceMode = false;

            // Return success
            return 0.ToString();
        }


      

        public virtual void Complete()
        {
            // In duplex, SetPatchNumber may already have moved _sCalSide from "A" to "B". Example:
            // an open-loop run entered on side A sets the patch, then Complete sees "B" and
            // navigates "continue".
            if (_sCalSide.Equals("A"))
            {
                State["CalSide"] = "B";
                Navigate("continueSideB");
                return;
            }
            Navigate("continue");
        }

        public virtual void FailCloseLoopCal()
        {
            Navigate("failcloseloop");
        }

        /// <summary>
        /// Public method access for the controller
        /// </summary> 
        public bool IsDuplex
        {
            get { return _bDuplex; }
        }

        /// <summary>
        /// Public method access for the controller
        /// </summary> 
        public DuplexCalibrationInterfaceObject.PageSide DuplexSide
        {
            get { return _DuplexSide; }
        }


        #region Event Handlers

        // scanner event to handle scan completion 
        private void TheScanner_OnPrinterCalibrationScanEnd(object sender, ClientScanEndEventArgs e)
        {
            // Unhooked first so the handler runs once per started scan; TheScanner looks the
            // device up again here.
            TheScanner.OnPrinterCalibrationScanEnd -= new EventHandler<ClientScanEndEventArgs>(TheScanner_OnPrinterCalibrationScanEnd);

            if (e.Result == ClientScanResult.Success)
            {
                if (ScanCompleteEvent != null)
                {
                    foreach (FormCalibrationCalibrating.ScanCompleteEventHandler handler in ScanCompleteEvent.GetInvocationList())
                    {
                        try
                        {
                            // notify the form of scan complete
                           handler();
                        }
                        catch
                        {
                            // swallow the exception since a bad handler at least should not hurt the other ones.
                        }
                    }
                }
            }
            else
            {
                if (ScanErrorEvent != null)
                {
                    foreach (FormCalibrationCalibrating.ScanErrorEventHandler handler in ScanErrorEvent.GetInvocationList())
                    {
                        try
                        {
                            // notify the view of the scan error
                            handler("Scan failed.");
                        }
                        catch
                        {
                            // swallow the exception since a bad handler at least should not hurt the other ones.
                        }
                    }
                }
            }
        }

        #endregion

        #endregion
    }
}
