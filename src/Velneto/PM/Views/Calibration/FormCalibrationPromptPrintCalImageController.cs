using System;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using EPXWORKMSGLib;
using CyteRa;
using Velneto.PM.CalibrationInterface;
using Velneto.PM.CalibrationValue;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;
using Velneto.PM.SimplePrint;
using Velneto.PM.GUIComponents;

//This file handler the events for the calibration image print forms controller.


namespace Velneto.PM.Views.Calibration
{
    public partial class FormCalibrationPrintCalImageController : SetupKioskFormController, FormCalibrationPrintCalImage.IController2
    {

        private LoggingHelper _logger;
        private ISimplePrint spt;
        private CyteRa.ICalbelorFlowController flow;
        private int currOrderID = 0; //holds current calibration image print order id.
        private bool _bDuplex;   //Indicate to print which side of the page.

        public event FormCalibrationPrintCalImage.OrderFinishHandler OnOrderFinish;

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="navigator"></param>
        public FormCalibrationPrintCalImageController(Navigator navigator) : base(navigator) { _logger = new LoggingHelper("FormCalibrationPrintCalImageController"); }


        /// <summary>
        /// When entering the form.
        /// </summary>
        public virtual void EnteringForm()
        {
            //printing to duplex or simplex printer.
            _bDuplex = PrinterSetupSettings.Instance.PrinterName == "4000";

            if (_bDuplex)
                State["CalSide"] = "A";
            else
            {
                #region Clean up unused session state
                if (State.Contains("CalSide"))
                    State.Remove("CalSide");
                #endregion
            }
        }

        public virtual bool MakePrint()
        {
            bool WhatEverYouLike;

            return MakePrint(out WhatEverYouLike);
        }

        public virtual void doOrderComplete()
        {

            _logger.LogInfo("The order with Order ID = {0} is complete.", currOrderID);
            //check if need to do close loop calibration based on the property
            if (PrinterSetupSettings.Instance.HasPrintScanner)
            {
                //fire close loop
                Navigate("closeloop");
            }
            else
            {
                // skip close loop
                Navigate("visual");
            }
        }

        public virtual void doOrderCancel()
        {
            _logger.LogInfo("The order with Order ID = {0} is cancelled.", currOrderID);
            Navigate("cancel");
        }

        /// <summary>
        /// Handler for the outcome when the calibration process could not
        /// proceed successfully.
        /// </summary>
        public virtual void doOrderFail()
        {
            _logger.LogInfo("Setting the pass through LUT failed, restore previous LUT failed, or place order failed. May need to reset calibration.");
            Navigate("fail");
        }


        /// <summary>
        /// Workflow after an order finish event: restores the previous LUT.
        /// </summary>
        /// <returns>
        /// Returns true if the resume normal flow opearton was successful
        /// Returns false if not successful and form controller was not able to complete the teardown
        /// </returns>
        public virtual bool afterOrderFinish()
        {
            PrinterSetupSettings.Instance.PrinterSingleMode = true;
            PrinterSetupSettings.Instance.PrinterMaintenanceMode = true;
            if (!PrinterSetupSettings.Instance.PrinterSingleMode || !PrinterSetupSettings.Instance.PrinterMaintenanceMode)
            {
                PrinterSetupSettings.Instance.PrinterSingleMode = false;
                PrinterSetupSettings.Instance.PrinterMaintenanceMode = false;
                return false;
            }

            try
            {
                //If a duplex printer, need to specify page side in this call.
                if (_bDuplex)
                {

                    IDuplexCalibrationInterface calib = new DuplexCalibrationInterfaceObject();
                    calib.prepareCalibration();
                    if (!PrinterSetupSettings.Instance.HasPrintScanner)
                    {
                        calib.restoreCurrentLUTVisual(DuplexCalibrationInterfaceObject.PageSide.pgSideA);
                        calib.restoreCurrentLUTVisual(DuplexCalibrationInterfaceObject.PageSide.pgSideB);
                    }
                    else
                    {
                        calib.restoreCurrentLUTCloseLoop(DuplexCalibrationInterfaceObject.PageSide.pgSideA);
                        calib.restoreCurrentLUTCloseLoop(DuplexCalibrationInterfaceObject.PageSide.pgSideB);
                    }
                }
                else
                {
                    ICalibrationInterface bObj = new CalibrationInterfaceObject();
                    bObj.prepareCalibration();
                    if (!PrinterSetupSettings.Instance.HasPrintScanner)
                    {
                        bObj.restoreCurrentLUTVisual();
                    }
                    else
                    {
                        bObj.restoreCurrentLUTCloseLoop();
                    }
                }
            }
            catch (Exception)
            {
                _logger.LogErr("Error occured when restoring old LUT.");
                PrinterSetupSettings.Instance.PrinterSingleMode = false;
                PrinterSetupSettings.Instance.PrinterMaintenanceMode = false;
                return false;
            }
            PrinterSetupSettings.Instance.PrinterSingleMode = false;
            PrinterSetupSettings.Instance.PrinterMaintenanceMode = false;            
            return true;
        }

        private void flowOrderCompleted(int orderID)
        {
            doOrderFinish(orderID, FormCalibrationPrintCalImage.resultCompleted);
        }

        private void flowOrderCancelled(int orderID, CyteRa.CalbelorFlowEventQualifier reason)
        {
            doOrderFinish(orderID, FormCalibrationPrintCalImage.resultCancelled);
        }

        // The calibration image print: the simple print service places the calibration target, the flow controller
        // reports the order's end, which the screen hears as OnOrderFinish.
        private bool _hopError;

        /// <summary>
        /// Prints the calibration target: the close-loop target where a print scanner reads it back, else the visual
        /// patches. isHOPError: the printer could not take the order.
        /// </summary>
        public virtual bool MakePrint(out bool isHOPError)
        {
            isHOPError = false;
            _hopError = false;
            try
            {
                CalbelorFlowControllerClass flowEvents = new CalbelorFlowControllerClass();
                flow = flowEvents;
                flowEvents.OrderCompleted += flowOrderCompleted;
                flowEvents.OrderCancelled += flowOrderCancelled;
                spt = new SimplePrintObject();
                spt.OnOrderCreated += delegate(int orderID) { currOrderID = orderID; };
                if (PrinterSetupSettings.Instance.HasPrintScanner)
                    spt.simplePrintCalCloseLoop();
                else
                    spt.simplePrintCalVisual();
                return true;
            }
            catch (Exception e)
            {
                _logger.LogErr("MakePrint: the calibration print order could not be placed: {0}", e.Message);
                isHOPError = _hopError = true;
                doOrderFinish(currOrderID, FormCalibrationPrintCalImage.resultFailed);
                return false;
            }
        }

        private void doOrderFinish(int orderID, int printResult)
        {
            if (orderID != currOrderID)
                return;
            CalbelorFlowControllerClass flowEvents = flow as CalbelorFlowControllerClass;
            if (flowEvents != null)
            {
                flowEvents.OrderCompleted -= flowOrderCompleted;
                flowEvents.OrderCancelled -= flowOrderCancelled;
            }
            FormCalibrationPrintCalImage.OrderFinishHandler handler = OnOrderFinish;
            if (handler != null)
                handler(printResult, _hopError);
        }
    }

}
