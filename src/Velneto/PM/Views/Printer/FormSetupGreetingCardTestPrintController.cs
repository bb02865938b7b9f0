/*
 * Runs a greeting card test print from the kiosk setup screen and reports how it ended. MakePrint
 * subscribes to a new flow controller's completed and cancelled events, then has a new simple
 * print object place the test order, keeping the order ID that object reports as created. When the
 * flow reports an end for that ID, or placing throws, doOrderFinish unsubscribes and raises
 * OnOrderFinish with the result code. The doOrder handlers log and navigate on "continue", and
 * sendMessageResume posts a "Resume" task to a worker queue named in configuration.
 */
using Velneto.PM.SimplePrint;
using System;
using Microsoft.ApplicationBlocks.UIProcess;

using CyteRa;
using PosPrint = Velneto.PM.SimplePrint.ISimplePrint;
using EPXCONFIGLib;
using EPXWORKMSGLib;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Printer
{
	public partial class FormSetupGreetingCardTestPrintController : SetupKioskFormController, FormSetupGreetingCardTestPrint.IController
	{
		private LoggingHelper _logger;
		#region class data members
		private PosPrint spt = null;
		private ICalbelorFlowController flow = null;
		/// <summary>
		/// Set by the OnOrderCreated callback in MakePrint; stays 0 until an order is reported.
		/// </summary>
		private int currOrderID;
		#endregion
		#region Events
		public event FormSetupGreetingCardTestPrint.OrderFinishHandler OnOrderFinish;
		#endregion
		public FormSetupGreetingCardTestPrintController(Navigator navigator) : base(navigator)
		{
			_logger = new LoggingHelper(nameof(FormSetupGreetingCardTestPrintController));
		}

		#region IFormSetupTestPrintController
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
		/// <summary>
		/// Turns printer single mode off, then returns true when the setting reads false
		/// afterwards.
		/// </summary>
		public virtual bool afterOrderFinish()
		{
			//reset the printer mode
			Velneto.PM.AppObjects.PrinterSetupSettings.Instance.PrinterSingleMode = false;

			if ( Velneto.PM.AppObjects.PrinterSetupSettings.Instance.PrinterSingleMode == true )
			{
				return false;
			}
			return true;
		}

		public virtual bool sendMessageResume()
		{
			try
			{
				IEpxConfig cfg = new EpxConfigClass();
				EpxWorkMsg msg =  new EpxWorkMsgClass();

				msg.AsyncOpCookie = 1;
				msg.OrderId = 0;
				// Set values.
				msg.TargetQueue = (string)cfg.GetValue(@"\COMPONENTS\OTHER_WORKERS\RpPrintGateWorker\WorkQueue");
				msg.TaskInfo = "Resume";
				// Send the workorder
				msg.NotifyTaskInfo();
			}
			catch (Exception Ex)
			{
				_logger.LogErr("Can't send message to RpPrintGateWorker's message queue." + Ex.Message);
				// Any failure building or sending the message is logged and reported as false
				// rather than thrown.
				return false;
			}
			return true;
		}
		#endregion		

		#region CalbelorFlowController Events

		private void flowOrderCompleted(int orderID)
		{
			doOrderFinish(orderID, (FormSetupGreetingCardTestPrint.resultCompleted));
		}

		private void flowOrderCancelled(int orderID, CalbelorFlowEventQualifier reason)
		{
			doOrderFinish(orderID, (FormSetupGreetingCardTestPrint.resultCancelled));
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
                // The anonymous handler writes the field, so doOrderFinish can match later flow
                // events against this order.
                spt.OnOrderCreated += delegate(int orderID) { currOrderID = orderID; };
                spt.simplePrintTest();
                return true;
            }
            catch (Exception e)
            {
                _logger.LogErr("MakePrint: the greeting card test print order could not be placed: {0}", e.Message);
                // Passing currOrderID makes the ID check in doOrderFinish pass, so the screen
                // still hears a failed result.
                doOrderFinish(currOrderID, FormSetupGreetingCardTestPrint.resultFailed);
                return false;
            }
        }

        private void doOrderFinish(int orderID, int printResult)
        {
            // Flow events for any other order are ignored and leave the subscriptions in place.
            if (orderID != currOrderID)
                return;
            CalbelorFlowControllerClass flowEvents = flow as CalbelorFlowControllerClass;
            if (flowEvents != null)
            {
                flowEvents.OrderCompleted -= flowOrderCompleted;
                flowEvents.OrderCancelled -= flowOrderCancelled;
            }
            // Copying the delegate to a local before the null check keeps it from becoming null
            // between the check and the call.
            FormSetupGreetingCardTestPrint.OrderFinishHandler handler = OnOrderFinish;
            if (handler != null)
                handler(printResult);
        }
    }
}
