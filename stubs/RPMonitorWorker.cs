// Stand-in for the maker's RP monitor worker's messaging (Velneto.RetailPlatform.RPMonitorWorker): the flow controller's monitor
// worker and the order station's capture screens (its co-workers) talk through named message queues (EnterOrder\Queues ToWorker,
// FromWorker). No monitor worker runs here and no message queue server is asked: the queues are this process's own, a message
// sent to a queue goes at once to those listening to it, else it waits there until one listens or it is removed.
using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.RPMonitorWorker
{
    public class RPMonitorWorker
    {
        /// <summary>What the monitor worker tells a co-worker about its order.</summary>
        public enum CoWorkerEvent
        {
            OrderCancelled = 1,
            OrderTimeout,
            // the co-workers' spellings of the cancelled order
            Cancel = OrderCancelled, Cancel_Order = OrderCancelled, ORDER_CANCELLED = OrderCancelled, OrderCanceled = OrderCancelled,
            SHOPPING_CART_CANCEL = OrderCancelled, UserCancelOrder = OrderCancelled, cowCancelOrder = OrderCancelled, cwCancelOrderID = OrderCancelled,
        }

        /// <summary>What a co-worker asks the monitor worker to do with its order.</summary>
        public enum CoWorkerMessage
        {
            OrderReady = 1,
            OrderComplete,
            OrderError,
            CancelOrder,
            DeleteOrder,
            MediaInserted,
        }
    }

    /// <summary>A co-worker's message to the monitor worker.</summary>
    [Serializable]
    public class MessageFromCoWorker
    {
        public RPMonitorWorker.CoWorkerMessage Message;
        public int OrderID;
    }

    /// <summary>The monitor worker's event for a co-worker.</summary>
    [Serializable]
    public class EventForCoWorkers
    {
        public RPMonitorWorker.CoWorkerEvent Event;
        public int OrderID;
    }

    /// <summary>A message as a queue holds it: its id in the queue and its body.</summary>
    public class QueueHelperMessage
    {
        public string _msgId;
        public string _label;
        public object _msg;
    }

    public class MessageReceivedEventArgs : EventArgs
    {
        /// <summary>The QueueHelperMessage received.</summary>
        public object _message;

        public MessageReceivedEventArgs(object message)
        {
            _message = message;
        }
    }

    public delegate void MessageReceivedHandler(MessagingHelper msgHelper, MessageReceivedEventArgs args);

    public class MessagingHelper : IDisposable
    {
        private static readonly Dictionary<string, List<QueueHelperMessage>> _queues = new Dictionary<string, List<QueueHelperMessage>>();
        private static readonly Dictionary<string, List<KeyValuePair<MessagingHelper, MessageReceivedHandler>>> _listeners =
            new Dictionary<string, List<KeyValuePair<MessagingHelper, MessageReceivedHandler>>>();

        private LoggingHelper _log = new LoggingHelper("MessagingHelper");

        public LoggingHelper Log
        {
            get { return _log; }
            set { _log = value; }
        }

        /// <summary>Sends the message to the queue: to its listeners, or kept in the queue while none listens.</summary>
        public void SendToMessageQueue(string queue, string label, Guid correlationId, object message)
        {
            if (string.IsNullOrEmpty(queue))
                throw new ArgumentException("No message queue is named.", "queue");
            QueueHelperMessage queued = new QueueHelperMessage { _msgId = Guid.NewGuid().ToString(), _label = label, _msg = message };
            List<KeyValuePair<MessagingHelper, MessageReceivedHandler>> listeners;
            lock (_queues)
            {
                if (!_listeners.TryGetValue(queue, out listeners) || listeners.Count == 0)
                {
                    Queue(queue).Add(queued);
                    return;
                }
                listeners = new List<KeyValuePair<MessagingHelper, MessageReceivedHandler>>(listeners);
            }
            foreach (KeyValuePair<MessagingHelper, MessageReceivedHandler> listener in listeners)
                listener.Value(listener.Key, new MessageReceivedEventArgs(queued));
        }

        /// <summary>Calls the handler with each message of the queue, those waiting there first.</summary>
        public void ListenToMessageQueue(string queue, MessageReceivedHandler handler)
        {
            List<QueueHelperMessage> waiting;
            lock (_queues)
            {
                List<KeyValuePair<MessagingHelper, MessageReceivedHandler>> listeners;
                if (!_listeners.TryGetValue(queue, out listeners))
                    _listeners[queue] = listeners = new List<KeyValuePair<MessagingHelper, MessageReceivedHandler>>();
                listeners.Add(new KeyValuePair<MessagingHelper, MessageReceivedHandler>(this, handler));
                waiting = new List<QueueHelperMessage>(Queue(queue));
                Queue(queue).Clear();
            }
            foreach (QueueHelperMessage message in waiting)
                handler(this, new MessageReceivedEventArgs(message));
        }

        public void StopListeningToMessageQueue(string queue, MessageReceivedHandler handler)
        {
            lock (_queues)
            {
                List<KeyValuePair<MessagingHelper, MessageReceivedHandler>> listeners;
                if (queue != null && _listeners.TryGetValue(queue, out listeners))
                    listeners.RemoveAll(l => l.Key == this && l.Value == handler);
            }
        }

        /// <summary>Takes the message with this id out of the queue.</summary>
        public void RemoveMessageById(string queue, string messageId)
        {
            lock (_queues)
            {
                if (queue != null)
                    Queue(queue).RemoveAll(m => m._msgId == messageId);
            }
        }

        private static List<QueueHelperMessage> Queue(string queue)
        {
            List<QueueHelperMessage> messages;
            if (!_queues.TryGetValue(queue, out messages))
                _queues[queue] = messages = new List<QueueHelperMessage>();
            return messages;
        }

        public void Dispose()
        {
            lock (_queues)
            {
                foreach (List<KeyValuePair<MessagingHelper, MessageReceivedHandler>> listeners in _listeners.Values)
                    listeners.RemoveAll(l => l.Key == this);
            }
        }
    }
}
