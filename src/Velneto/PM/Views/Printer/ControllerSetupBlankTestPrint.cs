/*
 * Runs the blank test print for printer setup. MakePrint places a test order through the simple
 * print service and listens to a flow controller for the order's completion or cancellation. The
 * order ID reported on creation is kept in currOrderID, so doOrderFinish reacts only to that
 * order. It then detaches the flow handlers and raises OnOrderFinish with the result code. The
 * outcome handlers log and navigate to "continue", and sendMessageResume posts a Resume message to
 * the print gate worker's queue, read from configuration.
 */
using System;

using Velneto.PM.SimplePrint;
using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using CyteRa;

namespace Velneto.PM.Views.Printer
{
	public partial class FormSetupBlankTestPrintController : SetupKioskFormController, FormSetupBlankTestPrint.IController
	{
		private RetailPlatform.Logging.LoggingHelper _logger;

		ISimplePrint spt;
		ICalbelorFlowController flow;

		/// <summary>
		/// This stays zero until OnOrderCreated fires, and doOrderFinish ignores flow events for
		/// any other ID, so an event that arrives before the ID is known only matches order 0.
		/// </summary>
		int currOrderID = 0;

		public FormSetupBlankTestPrintController(Navigator navigator)
			: base(navigator)
		{
			_logger = new RetailPlatform.Logging.LoggingHelper("FormSetupBlankTestPrintController");
		}

		public event FormSetupBlankTestPrint.OrderFinishHandler OnOrderFinish;

		#region IController

		public virtual void EnteringForm()
		{
		}

		public virtual void doOrderComplete()
		{
			_logger.LogInfo("The order with Order ID = {0} is complete.", currOrderID);
			this.Navigate("continue");
		}

		public virtual void doOrderCancel()
		{
			_logger.LogInfo("The order with Order ID = {0} is cancelled.", currOrderID);
			this.Navigate("continue");
		}

		public virtual void doOrderFail()
		{
			_logger.LogInfo("Can't place order for calibration print.");
			this.Navigate("continue");
		}

		public virtual bool afterOrderFinish()
		{			
			PrinterSetupSettings.Instance.PrinterSingleMode = false;
			if (PrinterSetupSettings.Instance.PrinterSingleMode)
			{
				return false;
			}
			return true; // Success //
		}

		public virtual bool sendMessageResume()
		{
			try
			{
				EPXCONFIGLib.IEpxConfig _config = new EPXCONFIGLib.EpxConfigClass();

				EPXWORKMSGLib.EpxWorkMsg msg = new EPXWORKMSGLib.EpxWorkMsgClass();
				msg.AsyncOpCookie = 1;
				msg.OrderId = 0;
				// The queue name is read from the configuration path; any failure here or while
				// sending goes to the catch and yields false.
				msg.TargetQueue = (string)_config.GetValue(@"\COMPONENTS\OTHER_WORKERS\RpPrintGateWorker\WorkQueue");
				msg.TaskInfo = "Resume";
				msg.NotifyTaskInfo();
			}
			catch (Exception ex)
			{
				_logger.LogErr("Can't send message to RpPrintGateWorker's message queue." + ex.Message);
				return false;
			}

			return true;
		}

		private void flowOrderCompleted(int orderID)
		{		
			doOrderFinish(orderID, FormSetupBlankTestPrint.resultCompleted);
		}
		private void flowOrderCancelled(int orderID, CalbelorFlowEventQualifier reason)
		{
			// The cancel reason is dropped, so listeners only see the cancelled result code.
			doOrderFinish(orderID, FormSetupBlankTestPrint.resultCancelled);
		}

		#endregion

        // The test print itself: the simple print service places the order, the flow controller reports its end
        // (completed or cancelled), which the screen hears as OnOrderFinish with the result.
        public virtual bool MakePrint()
        {
            try
            {
                CalbelorFlowControllerClass flowEvents = new CalbelorFlowControllerClass();
                flow = flowEvents;
                flowEvents.OrderCompleted += flowOrderCompleted;
                flowEvents.OrderCancelled += flowOrderCancelled;
                spt = new SimplePrintObject();
                // This is subscribed before simplePrintTest runs, so the ID of the order this call
                // creates is recorded.
                spt.OnOrderCreated += delegate(int orderID) { currOrderID = orderID; };
                spt.simplePrintTest();
                return true;
            }
            catch (Exception e)
            {
                _logger.LogErr("MakePrint: the blank test print order could not be placed: {0}", e.Message);
                // Passing currOrderID makes the ID check in doOrderFinish match, so the failure
                // result still reaches OnOrderFinish.
                doOrderFinish(currOrderID, FormSetupBlankTestPrint.resultFailed);
                return false;
            }
        }

        private void doOrderFinish(int orderID, int printResult)
        {
            if (orderID != currOrderID)
                return;
            // Detaching both handlers keeps a later completion or cancellation from raising
            // OnOrderFinish a second time for this order.
            CalbelorFlowControllerClass flowEvents = flow as CalbelorFlowControllerClass;
            if (flowEvents != null)
            {
                flowEvents.OrderCompleted -= flowOrderCompleted;
                flowEvents.OrderCancelled -= flowOrderCancelled;
            }
            FormSetupBlankTestPrint.OrderFinishHandler handler = OnOrderFinish;
            if (handler != null)
                handler(printResult);
        }
    }
}
