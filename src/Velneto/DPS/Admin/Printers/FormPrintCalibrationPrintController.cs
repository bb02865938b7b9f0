/*
 * Drives the progress form that prints a printer calibration page. EnteringForm reads an
 * instrumented-calibration flag from the shared navigation state and decides duplex from the
 * printer name. Those two flags then choose the instruction text and the next form, and they
 * decide whether FinishPrintOrder restores stored LUTs. FinishPrintOrder puts the printer into
 * single and maintenance mode, restores the LUTs (visual or closed-loop, one side or both), and
 * returns the printer to normal mode on both the success path and the exception path. It then
 * reports the final result, possibly downgraded to workFailed, through OnPrinterWorkFinished.
 */
using System;

using Velneto.PM.SimplePrint;
using Velneto.PM.GUIComponents;
using Velneto.PM.EnablerManagement;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WPF;

using Microsoft.ApplicationBlocks.UIProcess;

using EPXFLOWCONTROLLERLAUNCHERLib;

namespace Velneto.DPS.Admin.Printers
{
	/// <summary>
	/// Controller class for the FormProgressPrintCalibrationPrint class
	/// </summary>
	public partial class FormPrintCalibrationPrintController : SetupKioskFormController,
        FormSetupPrinterProgress.IController
	{
        private LoggingHelper    _log;
        private ISimplePrint     _flowSimplePrint;
        /// <summary>
        /// Flow controller connection used by CancelWork to cancel the order held in _currOrderID.
        /// </summary>
        private EPXFLOWCONTROLLERLAUNCHERLib.IEpxFlowController    _flow = null;
        /// <summary>
        /// Reset to 0 on every EnteringForm. It is the order cancelled by CancelWork and the ID
        /// written in the completion and cancel log messages.
        /// </summary>
        private int _currOrderID;
        /// <summary>
        /// Changed only when the navigation state holds INSTRUMENTED_CALIBRATION; otherwise it
        /// keeps its earlier value, which is false for a new instance.
        /// </summary>
        private bool _bInstrumentedCalibration;
        /// <summary>
        /// True only when the printer name is exactly "4000". It selects the duplex instruction key
        /// and the two-sided LUT restore.
        /// </summary>
        private bool _bDuplex;

		public FormPrintCalibrationPrintController(Navigator navigator) : base(navigator) {
            _log = new LoggingHelper("FormPrintCalibrationPrintController");
		}

		#region FormSetPrinterProgress.IController Members

        /// <summary>
        /// Raised once at the end of FinishPrintOrder with the final result, after the printer mode
        /// has been reset.
        /// </summary>
        public event FormSetupPrinterProgress.PrinterWorkFinishedHandler OnPrinterWorkFinished;

        /// <summary>
        /// The state value is cast to bool, so a non-bool entry throws. That exception is logged
        /// and the rest of initialization, including the duplex check, is skipped.
        /// </summary>
        public virtual void EnteringForm() {
            try {
                _currOrderID = 0;
                if (State.Contains("INSTRUMENTED_CALIBRATION"))
                {
                    _bInstrumentedCalibration = (bool)State["INSTRUMENTED_CALIBRATION"];
                }

                _bDuplex = (PrinterSetupSettings.Instance.PrinterName == "4000");
            } catch (Exception e) {
                _log.LogErr("Exception occurred while initializing the form. {0}", e.ToString());
            }
        }

        /// <summary>
        /// A failed cancel is only logged. No finished event is raised here.
        /// </summary>
        public virtual void CancelWork() {
            try {
                _flow.CancelOrder(_currOrderID);
            } catch (Exception e) {
                _log.LogErr("Exception occurred while cancelling the calibration print order on flow controller. {0}", e.ToString());
            }
        }

        /// <summary>
        /// Picks the follow-up form after a completed print. The instrumented flag wins over the
        /// scanner check; for example, instrumented false with HasPrintScanner true navigates to
        /// "closeloop".
        /// </summary>
        public virtual void DoNavigateComplete()
        {
            _log.LogInfo("The calibration print order with Order ID = {0} is complete.", _currOrderID);

            if (_bInstrumentedCalibration) {

                _log.LogInfo("Navigating to instrumented calibration with the spectrophotometer.");
                Navigate("instrumented");
            }
            // If no Print Scanner, then go straight into Visual Calibration
            else if (!PrinterSetupSettings.Instance.HasPrintScanner)
            {
                _log.LogInfo("No Print Scanner, navigating to visual calibration.");
                Navigate("visual");
            }
            else
            {
                _log.LogInfo("Have a Print Scanner, navigating to closed loop calibration.");
                Navigate("closeloop");                
            }
        }

        public virtual void DoNavigateCancel()
        {
            _log.LogInfo("The calibration print order with Order ID = {0} was cancelled.", _currOrderID);
            // A cancelled print returns to the previous form rather than going on to a calibration
            // form.
            base.HandlePrevious();
        }

        public virtual string GetTitle()
        {
            return ("FormCalibratePrinter.lblTitle");
        }

        public virtual string GetErrorTextKey()
        {
            return ("FormCalibratePrinter.PrintFailed");
        }

        /// <summary>
        /// The instrumented flag takes precedence over duplex. For example, instrumented true on a
        /// "4000" printer still yields PrintTarget, and neither flag set yields PrintCalibration.
        /// </summary>
        public virtual string GetInstructionsKey()
        {
            if (_bInstrumentedCalibration)
            {
                return "FormCalibratePrinter.PrintTarget";
            }
            else if (_bDuplex)
            {
                return "FormCalibratePrinter.PrintCalibrationDuplex";
            }

            return ("FormCalibratePrinter.PrintCalibration");
        }

		#endregion

        #region Event handlers

        private void flowOrderCompleted(int orderID) {
            FinishFlowOrder(orderID, FormSetupPrinterProgress.PrinterWorkResult.workCompleted);
        }

        /// <summary>
        /// The cancel reason is not used; every cancellation maps to workCancelled.
        /// </summary>
        private void flowOrderCancelled(int orderID, EpxFlowEventQualifier reason) {
            FinishFlowOrder(orderID, FormSetupPrinterProgress.PrinterWorkResult.workCancelled);
        }
        #endregion

        /// <summary>
        /// The incoming result is kept unless the mode switch or the LUT restore fails, in which
        /// case it becomes workFailed. Instrumented calibration skips the mode switch and the
        /// restore entirely.
        /// </summary>
        private void FinishPrintOrder(FormSetupPrinterProgress.PrinterWorkResult result)
        {
            try
            {
                if (!_bInstrumentedCalibration)
                {
                    // Make sure the printer is in single print mode before changing
                    // the active LUT index.
                    PrinterSetupSettings.Instance.PrinterSingleMode = true;
                    PrinterSetupSettings.Instance.PrinterMaintenanceMode = true;
                    // Both settings are read back after being written. If either does not read
                    // back as true, the LUT is not touched and the work is reported as failed.
                    if (!PrinterSetupSettings.Instance.PrinterSingleMode ||
                        !PrinterSetupSettings.Instance.PrinterMaintenanceMode)
                    {
                        _log.LogErr("Unable to set single print mode and maintenance mode on printer.");
                        result = FormSetupPrinterProgress.PrinterWorkResult.workFailed;
                    }
                    else
                    {
                        try
                        {
                            // restore the current LUT on the printer
                            if (_bDuplex)
                            {
                                // Duplex restores both sides A and B. HasPrintScanner picks the
                                // closed-loop restore, and its absence picks the visual one, the
                                // same split DoNavigateComplete uses.
                                Velneto.PM.CalibrationInterface.IDuplexCalibrationInterface ci = new Velneto.PM.CalibrationInterface.DuplexCalibrationInterfaceObject();
                                ci.prepareCalibration();
                                // This option restores the current stored LUTs and leaves the current LUT unchanged:
                                if (!PrinterSetupSettings.Instance.HasPrintScanner)
                                {
                                    ci.restoreCurrentLUTVisual(Velneto.PM.CalibrationInterface.DuplexCalibrationInterfaceObject.PageSide.SIDE_A);
                                    ci.restoreCurrentLUTVisual(Velneto.PM.CalibrationInterface.DuplexCalibrationInterfaceObject.PageSide.SIDE_B);
                                }
                                else
                                {
                                    ci.restoreCurrentLUTCloseLoop(Velneto.PM.CalibrationInterface.DuplexCalibrationInterfaceObject.PageSide.SIDE_A);
                                    ci.restoreCurrentLUTCloseLoop(Velneto.PM.CalibrationInterface.DuplexCalibrationInterfaceObject.PageSide.SIDE_B);
                                }
                            }
                            else
                            {                           
                                // Single-sided printers restore one LUT, choosing visual or
                                // closed-loop by the same scanner check.
                                Velneto.PM.CalibrationInterface.ICalibrationInterface ci = new Velneto.PM.CalibrationInterface.CalibrationInterfaceObject();
                                ci.prepareCalibration();
                                // This option restores the current stored LUTs and leaves the current LUT unchanged:
                                if (!PrinterSetupSettings.Instance.HasPrintScanner)
                                {
                                    ci.restoreCurrentLUTVisual();
                                }
                                else
                                {
                                    ci.restoreCurrentLUTCloseLoop();
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // The exception details are not logged here; only the failed result
                            // records the problem.
                            _log.LogErr("Error occured when restoring old LUT.");
                            result = FormSetupPrinterProgress.PrinterWorkResult.workFailed;
                        }
                    }
                }

                // If anything fails while calibrating the printer, or it completed successfully
                // restore the printer to Normal Production mode
                PrinterSetupSettings.Instance.PrinterSingleMode = false;
                // Runs for instrumented and normal calibration alike, so the printer leaves single
                // and maintenance mode whatever happened above.
                PrinterSetupSettings.Instance.PrinterMaintenanceMode = false;
            }
            catch (Exception e)
            {
                _log.LogErr("Exception while resetting the printer after printing the calibration print. {0}", e.ToString());

                // If anything fails while calibrating the printer, or it completed successfully
                // restore the printer to Normal Production mode
                PrinterSetupSettings.Instance.PrinterSingleMode = false;
                // Repeats the reset so an exception thrown before it in the try block does not
                // leave the printer in maintenance mode.
                PrinterSetupSettings.Instance.PrinterMaintenanceMode = false;
            }

            // Listeners are told the result even when an exception was caught above.
            if (OnPrinterWorkFinished != null)
            {
                OnPrinterWorkFinished(result);
            }
        }
	}
}
