/*
 * Drives the kiosk setup screen's calibration test print. MakePrint creates a flow controller that
 * reports when orders end and a simple print object that places the order and reports its ID.
 * doOrderFinish matches each end event against that ID, detaches the handlers and raises
 * OnOrderFinish with a completed, cancelled or failed result. The screen then calls one of the
 * doOrder methods, each of which logs and moves on by the same navigation step. sendMessageResume
 * separately posts a Resume task to a worker queue named in configuration.
 */
using System;
using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using System.Windows.Forms;
using Velneto.RetailPlatform.Config;

using Velneto.PM.SimplePrint;
using CyteRa;
using EPXWORKMSGLib;
using EPXCONFIGLib;

namespace Velneto.PM.Views.Printer
{
    public partial class FormSetupTestPrintController : SetupKioskFormController, FormSetupTestPrint.IController
    {
        private LoggingHelper _logger;
        private ISimplePrint spt;
        /// <summary>
        /// Kept as a field so doOrderFinish can reach the same instance later to detach its event
        /// handlers.
        /// </summary>
        private ICalbelorFlowController flow;
        /// <summary>
        /// Set only by the order-created callback; doOrderFinish ignores end events whose order ID
        /// differs from it.
        /// </summary>
        private int currOrderID;

        public event FormSetupTestPrint.OrderFinishHandler OnOrderFinish;
        public FormSetupTestPrintController(Navigator navigator) : base(navigator)
        {
            _logger = new LoggingHelper("FormSetupTestPrintController");
        }

        public virtual void EnteringForm()
        {
        }

        public virtual void doOrderComplete()
        {
            _logger.LogInfo("The order with Order ID = {0} is complete.", currOrderID);
            // Completed, cancelled and failed outcomes all navigate with "continue", so they leave
            // this screen the same way.
            Navigate("continue");
        }

        public virtual void doOrderCancel()
        {
            _logger.LogInfo("The order with Order ID = {0} is cancelled.", currOrderID);
            Navigate("continue");
        }

        public virtual void doOrderFail()
        {
            _logger.LogInfo("Can't place order for calibration print.");
            Navigate("continue");
        }

        public virtual bool afterOrderFinish()
        {
            PrinterSetupSettings.Instance.PrinterSingleMode = false;

            if (PrinterSetupSettings.Instance.PrinterSingleMode)
            {
               return false;
            }

            return true;

        }

        public virtual bool sendMessageResume()
        {
            try
            {
                IEpxConfig config = new EpxConfigClass();
                EpxWorkMsg workMsg = new EpxWorkMsgClass();

                workMsg.AsyncOpCookie = 1;
                workMsg.OrderId = 0;
                // The target queue path comes from configuration at call time, so a missing or
                // unreadable entry surfaces as an exception and a false result.
                workMsg.TargetQueue = (string)config.GetValue(@"\COMPONENTS\OTHER_WORKERS\RpPrintGateWorker\WorkQueue"); 
                workMsg.TaskInfo = "Resume";
                // Sends the message; any failure while building or sending it is caught below.
                workMsg.NotifyTaskInfo();
            }
            catch (Exception gex1)
            {
                _logger.LogErr("Can't send message to RpPrintGateWorker's message queue." + gex1.Message);
                return false;
            }

            return true;
        }

        private void flowOrderCompleted(int orderID)
        {
            doOrderFinish(orderID, FormSetupTestPrint.resultCompleted);
        }

        private void flowOrderCancelled(int orderID, CalbelorFlowEventQualifier reason)
        {
            doOrderFinish(orderID, FormSetupTestPrint.resultCancelled);
        }

        // The test print itself: the simple print service places the order, the flow controller reports its end
        // (completed or cancelled), which the screen hears as OnOrderFinish with the result.
        public virtual bool MakePrint()
        {
            try
            {
                CalbelorFlowControllerClass flowEvents = new CalbelorFlowControllerClass();
                flow = flowEvents;
                // Both handlers are attached before the order is placed, so an end event raised
                // during simplePrintTest still reaches doOrderFinish.
                flowEvents.OrderCompleted += flowOrderCompleted;
                flowEvents.OrderCancelled += flowOrderCancelled;
                spt = new SimplePrintObject();
                spt.OnOrderCreated += delegate(int orderID) { currOrderID = orderID; };
                spt.simplePrintTest();
                return true;
            }
            catch (Exception e)
            {
                _logger.LogErr("MakePrint: the test print order could not be placed: {0}", e.Message);
                // Passing currOrderID makes the ID check in doOrderFinish pass, so the failed
                // result always reaches OnOrderFinish, even if no order was ever created.
                doOrderFinish(currOrderID, FormSetupTestPrint.resultFailed);
                return false;
            }
        }

        private void doOrderFinish(int orderID, int printResult)
        {
            // An end event for another order leaves the handlers attached and raises nothing.
            if (orderID != currOrderID)
                return;
            CalbelorFlowControllerClass flowEvents = flow as CalbelorFlowControllerClass;
            // Detaching here means a second end event for the same order is not delivered.
            if (flowEvents != null)
            {
                flowEvents.OrderCompleted -= flowOrderCompleted;
                flowEvents.OrderCancelled -= flowOrderCancelled;
            }
            // Copying the delegate first keeps the null check and the call on the same value, even
            // if a subscriber detaches in between.
            FormSetupTestPrint.OrderFinishHandler handler = OnOrderFinish;
            if (handler != null)
                handler(printResult);
        }
    }
}
