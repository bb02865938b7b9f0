using System.Messaging;
using System.Threading;
using CyteRa;

namespace Velneto.RetailPlatform.RemoteN2ROrderTracker
{
    public partial class RemoteN2ROrderTracker
    {
        /// <summary>
        /// Starts tracking the orders of this kiosk: the flow controller's order and task events go into the tracker's
        /// message queue (created on first use), and a thread hands them on to the Net2Retail machine's order tracker.
        /// </summary>
        private void TrackFulfillment()
        {
            mMessageQueue = MessageQueue.Exists(msgQueueName) ? new MessageQueue(msgQueueName) : MessageQueue.Create(msgQueueName);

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
