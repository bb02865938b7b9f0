/*
 * Holds order flow events in a thread-safe first-in, first-out queue. Add appends each event under
 * a lock and then sets an auto-reset event. A consumer blocks in Wait and then calls Next until it
 * returns null. Several Adds before one wake-up leave only a single signal, so the consumer should
 * empty the queue after each Wait.
 */
using System.Threading;
using System.Collections.Generic;

namespace Velneto.RetailPlatform.Net2RetailServices
{
    public class FlowNotification
    {
        [System.Runtime.Serialization.DataContract]
        public enum Event
        {
            [System.Runtime.Serialization.EnumMember]
            ORDER_STARTED,
            [System.Runtime.Serialization.EnumMember]
            PACKAGING_STARTED,
            [System.Runtime.Serialization.EnumMember]
            PACKAGING_COMPLETE,
            [System.Runtime.Serialization.EnumMember]
            ORDER_CANCELLING,
            [System.Runtime.Serialization.EnumMember]
            ORDER_COMPLETE
        }

        public Event EventType { get; set; }
        public int OrderId { get; set; }

        public FlowNotification(FlowNotification.Event eventType, int orderId)
        {
            EventType = eventType;
            OrderId = orderId;
        }
    }

    public class FlowNotificationQueue
    {
        List<FlowNotification> mNotifications = new List<FlowNotification>();
        object mNotificationsLock = new object();
        AutoResetEvent mAddEvent = new AutoResetEvent(false);

        public void Add(FlowNotification.Event eventType, int orderId)
        {
            lock (mNotificationsLock)
            {
                mNotifications.Add(new FlowNotification(eventType, orderId));
            }
            // Set outside the lock, and it stays set until a waiter takes it, so an Add made
            // before Wait is still seen.
            mAddEvent.Set();
        }

        public void Wait()
        {
            // Returns after one or more Adds but does not say how many.
            mAddEvent.WaitOne();
        }

        public FlowNotification Next()
        {
            lock (mNotificationsLock)
            {
                // An empty queue gives null at once rather than blocking.
                if (mNotifications.Count == 0)
                {
                    return null;
                }
                var ret = mNotifications[0];
                // Removing index 0 hands events out in the order they were added.
                mNotifications.RemoveAt(0);
                return ret;
            }
        }

    }
}
