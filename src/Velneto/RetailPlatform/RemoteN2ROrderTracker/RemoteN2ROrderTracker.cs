/*
 * Relays order-flow events to a tracker service on another machine through a local private MSMQ
 * queue, so events are kept in order and survive a remote outage. Each flow-event handler wraps
 * its event in a FlowEventInfo and passes it to AddFlowEventToMessageQueue, which queues it only
 * for orders flagged Net2Retail. A background loop peeks the head message, maps it to a
 * FlowNotificationEvent and sends it over a tracker client. The message leaves the queue only
 * after a successful send, or when it is unreadable or deliberately skipped; otherwise the loop
 * waits three seconds and retries the same message.
 */
using CyteRa;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.RemoteN2ROrderTracker.OrderTrackerContract;
using Velneto.RetailPlatform.SlotBroker;
using Velneto.RetailPlatform.RpCommonCode;
using System;
using System.Messaging;
using Velneto.RetailPlatform.Net2RetailServices;
using IOrderTrackerUpdate = Velneto.RetailPlatform.RemoteN2ROrderTracker.OrderTrackerContract.IOrderTrackerUpdate;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Threading;

namespace Velneto.RetailPlatform.RemoteN2ROrderTracker
{
    /// <summary>
    /// Queue payload written and read by XmlMessageFormatter, which needs the public parameterless
    /// constructor and public settable properties below.
    /// </summary>
    [Serializable]
    public class FlowEventInfo
    {
        public FlowEventInfo()
        {
        }

        public FlowEventType EventType
        {
            get;
            set;
        }

        public int OrderId
        {
            get;
            set;
        }

        public string ServiceProvider
        {
            get;
            set;
        }

        /// <summary>
        /// ServiceProvider and TaskName are set only for TaskQueued and TaskComplete events and
        /// stay null for order-level events.
        /// </summary>
        public string TaskName
        {
            get;
            set;
        }
    }


 
    /// <summary>
    /// Enum values travel in the queued XML by name, so renaming a member would make messages
    /// already queued under the old name unreadable.
    /// </summary>
    public enum FlowEventType
    {
        OrderStarted,
        TaskQueued,
        TaskComplete,
        OrderCancelling,
        OrderCompleted
    }



    public partial class RemoteN2ROrderTracker
    {
        /// <summary>
        /// Serialises the order lookup and the queue send so that events from concurrent handlers
        /// enter the queue in the order they took the lock.
        /// </summary>
        private object mFlowEventLock = new object();
        /// <summary>
        /// Held for a whole peek, send and remove cycle, including the blocking Peek and the retry
        /// sleep.
        /// </summary>
        private object mMessageQueueLock = new object();
        private Thread mFulfillmentTrackingThread;
        private _ICalbelorFlowControllerEvents_Event mFlowEvents;
        private static RemoteN2ROrderTracker mRemoteN2ROrderTracker;
        /// <summary>
        /// Shared by the sending handlers and the reading loop; it must be assigned before either
        /// runs.
        /// </summary>
        private static MessageQueue mMessageQueue;
        /// <summary>
        /// Path form for a private queue on the local machine.
        /// </summary>
        private const string msgQueueName = @".\Private$\RemoteN2ROrderTrackerQ";

        private IOrderTrackerClientFactory mOrderTrackerClientFactory;

        private LoggingHelper mLog;

        private IBOFactory mBOFactory;

        private string mN2RMachineName = "";

        public RemoteN2ROrderTracker()
        {
        }


        /// <summary>
        /// Creates the shared instance and calls TrackFulfillment only while no instance exists, so
        /// later calls do nothing.
        /// </summary>
        public static void Start()
        {
            if (mRemoteN2ROrderTracker == null)
            {
                mRemoteN2ROrderTracker = new RemoteN2ROrderTracker();
                mRemoteN2ROrderTracker.TrackFulfillment();
            }
        }

        public static RemoteN2ROrderTracker Instance
        {
            get { return mRemoteN2ROrderTracker; }
        }

        private IOrderTrackerClientFactory OrderTrackerClientFactory
        {
            get
            {
                if (mOrderTrackerClientFactory == null)
                {
                    mOrderTrackerClientFactory = new OrderTrackerClientFactory();
                }
                return mOrderTrackerClientFactory;
            }
        }

        private LoggingHelper Log
        {
            get
            {
                if (mLog == null)
                {
                    mLog = new LoggingHelper("RemoteN2ROrderTracker");
                }
                return mLog;
            }
        }

        private IBOFactory BOfactory
        {
            get
            {
                if (mBOFactory == null)
                {
                    mBOFactory = new BOFactory();
                }
                return mBOFactory;
            }
        }

        /// <summary>
        /// Read from configuration on every access; falls back to "Packaging" when the setting is
        /// absent.
        /// </summary>
        private string PackagingTaskName
        {
            get
            {
                return Cfg.GetString("Net2RetailStatic", "PackagingTaskName", "Packaging");
            }
        }

        /// <summary>
        /// Cached after the first non-empty lookup; an empty result is looked up again on the next
        /// access.
        /// </summary>
        private string N2RMachineName
        {
            get
            {
                if (string.IsNullOrEmpty(mN2RMachineName))
                    mN2RMachineName = SlotBrokerHelper.GetNet2RetailMachineName();
                return mN2RMachineName;
            }
        }

        /// <summary>
        /// A null event is logged and dropped. Failures while loading the order or sending are
        /// logged, not thrown, so the event handler that called in never sees an exception.
        /// </summary>
        private void AddFlowEventToMessageQueue(FlowEventInfo eventInfo)
        {
            if (eventInfo == null)
            {
                Log.LogErr("AddFlowEventToMessageQueue: null eventInfo passed in.");
                return;
            }

            lock (mFlowEventLock) // Lock the code so that events being put on msmq are not sent out of order.
            {
                try
                {
                    // The order's Net2Retail column decides whether the event is relayed at all; a
                    // missing order is only warned about.
                    IRow order = (IRow)BOfactory.GetBO("Order", eventInfo.OrderId);
                    if (order == null)
                    {
                        Log.LogWarn("Could not find Order object with id {0}", eventInfo.OrderId);
                    }
                    else if ((bool)order["Net2Retail"])
                    {
                        var message = new FlowEventMessage(eventInfo);
                        // This formatter must list the same type as the reader's formatter in
                        // ProcessMSMQFlowNotifications, or the loop cannot deserialize the
                        // message.
                        message.Formatter = new XmlMessageFormatter(new Type[]{typeof(FlowEventInfo)}); 
                        // The label joins order id and event name, e.g. order 42 starting gives
                        // "42_OrderStarted".
                        mMessageQueue.Send( message, eventInfo.OrderId + "_" + eventInfo.EventType);
                        Log.LogInfo("Message has been put into MSMQ.OrderId:{0}  Status:{1} ", eventInfo.OrderId, eventInfo.EventType);
                    }
                    else
                    {
                        Log.LogDebug("BO Order with id {0} is not a Net2RetailOrder", eventInfo.OrderId);
                    }
                }
                catch (Exception ex)
                {
                    Log.LogErr("Exception calling AddFlowEventToMessageQueue: (EventType:{0}) (order id = {1}) Exception:{2}", eventInfo.EventType, eventInfo.OrderId, ex.ToString());
                }
            }
        }

        #region "Flow Events"
        /// <summary>
        /// Each handler copies its arguments into a FlowEventInfo with the matching event type;
        /// order-level handlers leave the task fields unset.
        /// </summary>
        private void FlowEvents_OrderStarted(int nOrderId)
        {
            var eventInfo = new FlowEventInfo();
            eventInfo.EventType = FlowEventType.OrderStarted;
            eventInfo.OrderId = nOrderId;
            AddFlowEventToMessageQueue(eventInfo);
        }

        private void FlowEvents_TaskQueued(int nOrderId, string bstrServiceProvider, string bstrTaskName)
        {
            var eventInfo = new FlowEventInfo();
            eventInfo.EventType = FlowEventType.TaskQueued;
            eventInfo.OrderId = nOrderId;
            eventInfo.ServiceProvider = bstrServiceProvider;
            eventInfo.TaskName = bstrTaskName;
            AddFlowEventToMessageQueue(eventInfo);
        }

        private void FlowEvents_TaskComplete(int nOrderId, string bstrServiceProvider, string bstrTaskName)
        {
            var eventInfo = new FlowEventInfo();
            eventInfo.EventType = FlowEventType.TaskComplete;
            eventInfo.OrderId = nOrderId;
            eventInfo.ServiceProvider = bstrServiceProvider;
            eventInfo.TaskName = bstrTaskName;
            AddFlowEventToMessageQueue(eventInfo);
        }

        private void FlowEvents_OrderCancelling(int nOrderId)
        {
            var eventInfo = new FlowEventInfo();
            eventInfo.EventType = FlowEventType.OrderCancelling;
            eventInfo.OrderId = nOrderId;
            AddFlowEventToMessageQueue(eventInfo);
        }

        private void FlowEvents_OrderCompleted(int nOrderId)
        {
            var eventInfo = new FlowEventInfo();
            eventInfo.EventType = FlowEventType.OrderCompleted;
            eventInfo.OrderId = nOrderId;
            AddFlowEventToMessageQueue(eventInfo);
        }

        #endregion

        /// <summary>
        /// Runs for the life of the thread. Each pass blocks in Peek until a message is available,
        /// so the loop does not spin on an empty queue.
        /// </summary>
        private void FulfillmentTrackingThread()
        {
            while (true)
            {
                ProcessMSMQFlowNotifications();
            }
        }

        /// <summary>
        /// The message is only peeked first, so a failed send leaves it at the head and the next
        /// pass retries it before any later event, keeping delivery order per queue.
        /// </summary>
        private void ProcessMSMQFlowNotifications()
        {
            lock (mMessageQueueLock)
            {
                var msg = mMessageQueue.Peek();
                var formatter = new XmlMessageFormatter(new Type[] { typeof(FlowEventInfo) });
                FlowEventInfo eventInfo = null;

                // A message that cannot be read or cast leaves eventInfo null and is dropped
                // below, so one bad message cannot stall the queue forever.
                if (formatter.CanRead(msg) == true)
                {
                    try
                    {
                        eventInfo = (FlowEventInfo)formatter.Read(msg);
                    }
                    catch (Exception failure)
                    {
                        Log.LogErr("CheckQueueMessages --> " + string.Format("An exception occurred while casting the message as an object.\nMessage: {0}", failure.Message));
                    }
                }
                else
                {
                    Log.LogErr("ProcessMSMQFlowNotifications - Message can not be read.");
                }

                if (eventInfo != null)
                {
                    // ReceiveById removes exactly the peeked message, not whatever is at the head
                    // now.
                    if (SendMessageToN2ROrderTracker(eventInfo))
                    {
                        mMessageQueue.ReceiveById(msg.Id);
                    }
                    else
                    {
                        // A failed send keeps the message and holds the lock through the pause, so
                        // the queue is retried every three seconds until the remote side accepts
                        // it.
                        Thread.Sleep(3000); // Sleep 3 seconds before trying again.
                    }
                }
                else
                {
                    Log.LogErr("ProcessMSMQFlowNotifications - Removing unreadable message {0} from queue.", msg.Id);
                    mMessageQueue.ReceiveById(msg.Id);
                }
            }
        }

        /// <summary>
        /// Returns true when the event was delivered or needs no delivery, and false when the
        /// client could not be made or the call failed. The caller removes the message on true and
        /// retries on false.
        /// </summary>
        private bool SendMessageToN2ROrderTracker(FlowEventInfo eventInfo)
        {
            bool bRetVal = false;
            if (eventInfo == null)
            {
                Log.LogErr("Null eventInfo pass in SendMessageToN2ROrderTracker.");
                return bRetVal;
            }

            
            // ORDER_STARTED is only an initial value; doSend decides whether flowEvent is used.
            bool doSend = true;
            var flowEvent = FlowNotificationEvent.ORDER_STARTED;
            IOrderTrackerUpdate orderTrackerClient;

            switch (eventInfo.EventType)
            {
                case FlowEventType.OrderStarted:
                    flowEvent = FlowNotificationEvent.ORDER_STARTED;
                    break;

                case FlowEventType.OrderCompleted:
                    flowEvent = FlowNotificationEvent.ORDER_COMPLETE;
                    break;

                case FlowEventType.OrderCancelling:
                    flowEvent = FlowNotificationEvent.ORDER_CANCELLING;
                    break;

                // Only the packaging task is forwarded, compared case-sensitively with the
                // configured name. A TaskQueued event for a task named "Printing" sets doSend
                // false.
                case FlowEventType.TaskQueued:
                    if (eventInfo.TaskName == PackagingTaskName)
                        flowEvent = FlowNotificationEvent.PACKAGING_STARTED;
                    else
                        doSend = false;
                    break;

                case FlowEventType.TaskComplete:
                    if (eventInfo.TaskName == PackagingTaskName)
                        flowEvent = FlowNotificationEvent.PACKAGING_COMPLETE;
                    else
                        doSend = false;
                    break;

                default:
                    doSend = false;
                    break;
            }

            // Returning true here makes the caller drop a skipped event, e.g. the "Printing" task
            // above, instead of retrying it forever.
            if (doSend == false)
            {
                Log.LogWarn("SendMessageToN2ROrderTracker: EventType:{0} TaskName:{1} OrderId:{2}. Event not being sent.", eventInfo.EventType.ToString(), eventInfo.TaskName, eventInfo.OrderId.ToString());
                return true;
            }


            // A factory exception and a null client are treated alike: both return false so the
            // message stays queued.
            orderTrackerClient = null;
            try
            {
                orderTrackerClient = OrderTrackerClientFactory.NewOrderTrackerClient(N2RMachineName);
            }
            catch (Exception ex)
            {
                Log.LogErr("SendMessageToN2ROrderTracker: Failed to create OrderTrackerClient. Exception:{0}  N2RMachineName:{1}", ex.ToString(), N2RMachineName);
            }

            if (orderTrackerClient == null)
            {
                Log.LogErr("SendMessageToN2ROrderTracker: Failed to create OrderTrackerClient. N2RMachineName:{0}", N2RMachineName);
                return bRetVal;
            }

            try
            {
                Log.LogInfo("SendMessageToN2ROrderTracker - Sending message to machine:{0}.", N2RMachineName);
                orderTrackerClient.QueueFlowNotification(flowEvent, eventInfo.OrderId);
                Log.LogInfo("SendMessageToN2ROrderTracker - Message has been send to remote N2R machine {0}. OrderId:{1} Status:{2}", N2RMachineName, eventInfo.OrderId.ToString(), flowEvent.ToString());
                bRetVal = true;
            }
            catch (CommunicationException ce)
            {
                this.Log.LogErr("SendMessageToN2ROrderTracker: Communication Exception:{0}  EventType:{1} OrderId:{2}.", ce.Message, eventInfo.EventType.ToString(), eventInfo.OrderId.ToString());
            }
            catch (TimeoutException te)
            {
                this.Log.LogErr("SendMessageToN2ROrderTracker: Timeout Exception:{0}  EventType:{1} OrderId:{2}.", te.Message, eventInfo.EventType.ToString(), eventInfo.OrderId.ToString());
            }
            catch (Exception ex)
            {
                this.Log.LogErr("SendMessageToN2ROrderTracker: Exception:{0}  EventType:{1} OrderId:{2}.", ex.Message, eventInfo.EventType.ToString(), eventInfo.OrderId.ToString());
            }
            finally
            {
                // Runs after success and after every caught failure, so each send uses a fresh
                // client that is always handed back to the factory.
                this.OrderTrackerClientFactory.Close(orderTrackerClient);
                Log.LogInfo("SendMessageToN2ROrderTracker - Close orderTrackerClient. N2R machine name:{0}", N2RMachineName);
            }

            return bRetVal;
        }
    }
}
