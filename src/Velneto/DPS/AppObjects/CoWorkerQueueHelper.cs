/*
 * Sends order messages to a monitor worker over one message queue and passes replies arriving on a
 * second queue to an ICoWorker callback, using a single MessagingHelper for both directions. The
 * queue names come lazily from the EnterOrder\Queues configuration section and are cached on first
 * read. The logger is also created lazily, with its severity read from DPSLogLevels. Construct the
 * helper, then call ConnectToWorkerQueues to start receiving, and call Dispose to stop listening
 * and release the MessagingHelper.
 */
using System;
using System.Text;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.RPMonitorWorker;

namespace Velneto.DPS.AppObjects
{
    public class CoWorkerQueueHelper : IDisposable
    {
        /// <summary>
        /// Callback that is given every message received on the from-worker queue, along with the
        /// MessagingHelper and the raw event arguments; it must decode the payload itself.
        /// </summary>
        public interface ICoWorker
        {
            void NewMessage(MessagingHelper msgHelper, MessageReceivedEventArgs args);
        }

        private const String _LOGGING_CLASS = "CoWorkerQueueHelper";
        private const String _LOGGING_SOURCE = "DPSCoWorkerQueueHelper";

        /// <summary>
        /// Set only by the constructor and cleared by Dispose; each received message is passed to
        /// it.
        /// </summary>
        private ICoWorker _coWorker;
        private MessagingHelper _msgHelper;
        private LoggingHelper _logger;

        /// <summary>
        /// Cached queue names, filled on first read of QueueFromMonitorWorker and
        /// QueueToMonitorWorker.
        /// </summary>
        private string _queueFromWorker;
        private string _queueToWorker;

        /// <summary>
        /// Configuration section and value names that hold the two queue names.
        /// </summary>
        protected const string _CFG_MESSAGE_QUEUES = @"EnterOrder\Queues";
        protected const string _CFG_MESSAGE_QUEUE_TO_WORKER = "ToWorker";
        protected const string _CFG_MESSAGE_QUEUE_FROM_WORKER = "FromWorker";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="coWorker"></param>
        /// <remarks>
        /// </remarks>
        public CoWorkerQueueHelper(ICoWorker coWorker)
        {
            // Creating the helper does not subscribe to anything; no messages arrive until
            // ConnectToWorkerQueues is called.
            _msgHelper = new MessagingHelper();
            this._coWorker = coWorker;
        }

        public void CancelOrderOnFlow(int orderId)
        {
            // Builds the same payload as SendMessageToWorker with the CancelOrder message, but
            // logs no exceptions of its own.
            MessageFromCoWorker msg = new MessageFromCoWorker();
            msg.Message = RPMonitorWorker.CoWorkerMessage.CancelOrder;
            msg.OrderID = orderId;

            // The queue label is the order id in decimal, so order 42 is sent with the label "42".
            string strLabel = orderId.ToString();
            Log.LogDebug(_LOGGING_CLASS + " . CancelOrderOnFlow --> " +
                String.Format("Sending message.\nMessage: {0}\nOrder ID: {1}\nLabel: {2}",
                    msg.Message.ToString(), msg.OrderID.ToString(), strLabel));
            // This call has no try block, so a send failure propagates to the caller instead of
            // being logged.
            _msgHelper.SendToMessageQueue(QueueToMonitorWorker, strLabel, Guid.Empty, msg);
        }
        public void ConnectToWorkerQueues()
        {
            // Registers WorkerMessageRecieved as the handler for the from-worker queue; Dispose
            // removes the same handler.
            _msgHelper.ListenToMessageQueue(QueueFromMonitorWorker, WorkerMessageRecieved);
        }

        /// <summary>
        /// Disposal function.
        /// </summary>
        public void Dispose()
        {
            if (_msgHelper != null)
            {
                // Reading QueueFromMonitorWorker here can trigger a configuration lookup if the
                // name was never read before. The handler is removed before the helper is
                // disposed.
                _msgHelper.StopListeningToMessageQueue(QueueFromMonitorWorker, WorkerMessageRecieved);
                if (_msgHelper is IDisposable)
                    ((IDisposable)_msgHelper).Dispose();

                // After this point, members that use _msgHelper would dereference null, so nothing
                // else should be called after Dispose.
                _msgHelper = null;
            }

            _coWorker = null;
        }

        /// <summary>
        /// Create a LoggingHelper object if it doesn't exist, and return it
        /// </summary>
        public LoggingHelper Log
        {
            get
            {
                if (_logger == null)
                {
                    // Error is the default severity when DPSLogLevels has no entry for this
                    // source.
                    EventSeverity severity = EventSeverity.Error;

                    if (Cfg.ValueExists("DPSLogLevels", _LOGGING_SOURCE))
                    {
                        string logLevel = Cfg.GetString("DPSLogLevels", _LOGGING_SOURCE);
                        // The configured name is matched ignoring case, so "warning" and "Warning"
                        // parse to the same value. A name that is not in EventSeverity makes
                        // Enum.Parse throw from this getter.
                        severity = (EventSeverity)Enum.Parse(typeof(EventSeverity), logLevel, true);
                    }

                    _logger = new LoggingHelper(_LOGGING_SOURCE, severity);
                }
                return _logger;
            }
            set
            {
                _logger = value;
                // Passes the replacement logger on to the MessagingHelper, so both objects write
                // to the same log.
                _msgHelper.Log = _logger;
            }
        }

        /// <summary>
        /// The name of the queue used to hold requests from this object to the monitor worker
        /// </summary>
        public String QueueFromMonitorWorker
        {
            get
            {
                if (_queueFromWorker == null)
                {
                    // A missing setting is logged but the value is still requested. Only a
                    // non-null result is cached, so a null name is looked up again on the next
                    // read.
                    if (!Cfg.ValueExists(_CFG_MESSAGE_QUEUES, _CFG_MESSAGE_QUEUE_FROM_WORKER))
                    {
                        Log.LogErr(_LOGGING_CLASS + " . DoBegin --> " +
                            String.Format("The from worker queue config value '{0}' doesn't exist.",
                            _CFG_MESSAGE_QUEUES + "\\" + _CFG_MESSAGE_QUEUE_FROM_WORKER));
                    }

                    _queueFromWorker = Cfg.GetString(_CFG_MESSAGE_QUEUES, _CFG_MESSAGE_QUEUE_FROM_WORKER);
                }
                return _queueFromWorker;
            }
        }

        /// <summary>
        /// The name of the queue used to hold events to fire to the monitor worker
        /// </summary>
        public String QueueToMonitorWorker
        {
            get
            {
                if (_queueToWorker == null)
                {
                    // Same lookup and caching rule as QueueFromMonitorWorker, but for the outgoing
                    // queue.
                    if (!Cfg.ValueExists(_CFG_MESSAGE_QUEUES, _CFG_MESSAGE_QUEUE_TO_WORKER))
                    {
                        Log.LogErr(_LOGGING_CLASS + " . DoBegin --> " +
                            String.Format("The to worker queue config value '{0}' doesn't exist.",
                            _CFG_MESSAGE_QUEUES + "\\" + _CFG_MESSAGE_QUEUE_TO_WORKER));
                    }

                    _queueToWorker = Cfg.GetString(_CFG_MESSAGE_QUEUES, _CFG_MESSAGE_QUEUE_TO_WORKER);
                }
                return _queueToWorker;
            }
        }
        public void RemoveMessage(string messageId)
        {
            // Uses the cached field rather than the property, so it relies on
            // QueueFromMonitorWorker having been read already, for example by
            // ConnectToWorkerQueues.
            this._msgHelper.RemoveMessageById(_queueFromWorker, messageId);
        }
        public void SendMessageToWorker(int orderId, RPMonitorWorker.CoWorkerMessage message)
        {
            MessageFromCoWorker msg = null;
            string strLabel = null;

            #region Prepare the label and the message

            // Failures while preparing the message or while sending it are logged separately and
            // never rethrown, so callers get no signal that a send failed.
            try
            {
                msg = new MessageFromCoWorker();
                msg.Message = message;
                msg.OrderID = orderId;

                strLabel = orderId.ToString();

                Log.LogDebug(_LOGGING_CLASS + " . SendMessageToWorker --> " +
                    String.Format("Sending message.\nMessage: {0}\nOrder ID: {1}\nLabel: {2}",
                        msg.Message.ToString(), msg.OrderID.ToString(), strLabel));
            }
            catch (Exception exception)
            {
                this.Log.LogErr(_LOGGING_CLASS + " . SendMessageToWorker --> " +
                    String.Format("Caught exception getting message information.\nOrder ID: {0}\nMessage: {1}",
                        orderId, exception.Message));
            }

            #endregion

            try
            {
                _msgHelper.SendToMessageQueue(QueueToMonitorWorker, strLabel, Guid.Empty, msg);
            }
            catch (Exception exception)
            {
                this.Log.LogErr(_LOGGING_CLASS + " . SendMessageToWorker --> " +
                    String.Format("Caught exception sending message using MessagingHelper.\nOrder ID: {0}\nMessage: {1}",
                        orderId, exception.Message));
            }
        }

        /// <summary>
        /// Invoked when this object receives a new message from the monitor worker
        /// </summary>
        /// <param name="args"></param>
        private void WorkerMessageRecieved(MessagingHelper msgHelper, MessageReceivedEventArgs args)
        {
            try
            {
                // A payload of the wrong type throws InvalidCastException here, which the outer
                // catch logs as an error.
                QueueHelperMessage queueMsg = 
                    ((QueueHelperMessage)args._message);

                // A null message or a message without an id is dropped silently, and the co-worker
                // is not called.
                if (queueMsg == null)
                    return;

                if (queueMsg._msgId == null)
                    return;

                String msgId = queueMsg._msgId;

                EventForCoWorkers evt = null;

                #region Get the CoWorkerEvent

                try
                {
                    // A null _msg casts to a null evt without throwing. A payload of another type
                    // is logged only at debug level.
                    evt = (EventForCoWorkers)queueMsg._msg;
                }
                catch (Exception exception)
                {
                    Log.LogDebug(_LOGGING_CLASS + " . WorkerMessageRecieved --> " +
                        String.Format("Caught an error (1).\nMessage: {0}", exception.Message));
                }

                RPMonitorWorker.CoWorkerEvent coEvent = 0;

                try
                {
                    // When evt is null this throws, and the exception is logged at debug level.
                    // The next line then throws again, and the outer catch stops processing before
                    // the co-worker is notified.
                    coEvent = evt.Event;
                }
                catch (Exception exception)
                {
                    Log.LogDebug(_LOGGING_CLASS + " . WorkerMessageRecieved --> " +
                        String.Format("Caught an error (2).\nMessage: {0}", exception.Message));
                }

                int orderID = evt.OrderID;

                #endregion

                try
                {
                    // The co-worker receives the original args rather than the decoded event. Its
                    // exceptions are logged here, so one bad message does not reach the queue
                    // listener.
                    _coWorker.NewMessage(msgHelper, args);
                }
                catch (Exception exception)
                {
                    Log.LogErr(_LOGGING_CLASS + " . WorkerMessageRecieved --> " +
                        String.Format("Caught an exception informing the CoWorker of a new message.\nMessage: {0}", exception.Message));
                }
            }
            catch (Exception ex)
            {
                Log.LogErr(_LOGGING_CLASS + " . WorkerMessageRecieved --> " +
                    String.Format("Caught an exception while getting message for CoWorker.\nMessage: {0}", ex.Message));
            }
        }
    }
}
