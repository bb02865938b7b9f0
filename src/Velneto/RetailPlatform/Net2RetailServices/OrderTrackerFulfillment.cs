using System.Threading;
using CyteRa;

namespace Velneto.RetailPlatform.Net2RetailServices
{
	public partial class OrderTracker
	{
		/// <summary>
		/// Starts tracking the fulfillment of the Net2Retail orders: the flow controller's order and packaging task
		/// events are queued as flow notifications, and a background thread sends the order status each one means.
		/// </summary>
		private void TrackFulfillment()
		{
			mOrdersPrinted = new OrderIdCollection("OrdersPrinted", Log);
			mOrdersCanceled = new OrderIdCollection("OrdersCanceled", Log);
			mFlowNotifications = new FlowNotificationQueue();

			CalbelorFlowControllerClass flow = new CalbelorFlowControllerClass();
			mFlowEvents = flow;
			mFlowEvents.OrderStarted += new _ICalbelorFlowControllerEvents_OrderStartedEventHandler(FlowEvents_OrderStarted);
			mFlowEvents.TaskQueued += new _ICalbelorFlowControllerEvents_TaskQueuedEventHandler(FlowEvents_TaskQueued);
			mFlowEvents.TaskComplete += new _ICalbelorFlowControllerEvents_TaskCompleteEventHandler(FlowEvents_TaskComplete);
			mFlowEvents.OrderCancelling += new _ICalbelorFlowControllerEvents_OrderCancellingEventHandler(FlowEvents_OrderCancelling);
			mFlowEvents.OrderCompleted += new _ICalbelorFlowControllerEvents_OrderCompletedEventHandler(FlowEvents_OrderCompleted);

			mFulfillmentTrackingThread = new Thread(FulfillmentTrackingThread);
			mFulfillmentTrackingThread.IsBackground = true;
			mFulfillmentTrackingThread.Start();
		}
	}
}
