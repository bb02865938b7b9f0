using System.Collections.Generic;
using System.Threading;
using Velneto.RetailPlatform.Logging;
using BO = Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.MessageServices
{
    /// <summary>
    /// The FlowNotificationQueue is used to queue flow events received from the flow controller between two threads.
    /// </summary>
    public class FlowNotificationQueue
    {
        private List<FlowNotification> mNotifications = new List<FlowNotification>();
        private object mNotificationsLock = new object();
        private AutoResetEvent mAddEvent = new AutoResetEvent(false);

        public void Add(FlowNotification.Event eventType, int orderId)
        {
            lock (this.mNotificationsLock)
            {
                mNotifications.Add(new FlowNotification(eventType, orderId));
            }

            mAddEvent.Set();
        }

        /// <summary>
        /// Wait until an item get added to the queue
        /// </summary>
        public void Wait()
        {
            mAddEvent.WaitOne();
        }

        /// <summary>
        /// Returns and removes the next item in queue, or null if the queue is empty.
        /// </summary>
        /// <returns></returns>
        public FlowNotification Next()
        {
            lock (this.mNotificationsLock)
            {
                if (mNotifications.Count == 0)
                {
                    return null;
                }

               FlowNotification notification = mNotifications[0];
               mNotifications.RemoveAt(0);
               return notification;
            }
        }
    }
}
