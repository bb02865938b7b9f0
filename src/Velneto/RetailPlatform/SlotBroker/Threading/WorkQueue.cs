/*
 * Provides a first-in, first-out queue of objects shared between producer and consumer threads. A
 * manual-reset event stays signalled while items remain, so consumers can wait on WorkAvailable
 * before calling GetItem. Every operation locks the queue's SyncRoot, which keeps the item count
 * and the event state consistent.
 */
using System.Collections.Generic;
using System.Collections;
using System.Threading;

namespace Velneto.RetailPlatform.SlotBroker.Threading
{
    public class WorkQueue
    {
        // members
        private Queue _queue;
        private ManualResetEvent _workAvailable;

        public WorkQueue()
        {
            _queue = new Queue();
            _workAvailable = new ManualResetEvent(false);
        }

        public void AddItem(object item)
        {
            lock (_queue.SyncRoot)
            {
                _queue.Enqueue(item);
                _workAvailable.Set();
            }
        }

        /// <summary>
        /// Returns null instead of blocking when the queue is empty. The event is reset only once
        /// the last item is taken, so with two items queued the first call leaves it set and the
        /// second clears it.
        /// </summary>
        public object GetItem()
        {
            object item = null;

            lock (_queue.SyncRoot)
            {
                if (_queue.Count > 0)
                    item = _queue.Dequeue();
                if (_queue.Count == 0)
                    _workAvailable.Reset();
            }

            return item;
        }

        public void Clear()
        {
            lock (_queue.SyncRoot)
            {
                _queue.Clear();
                _workAvailable.Reset();
            }
        }

        public WaitHandle WorkAvailable 
        {
            get { return _workAvailable; }
        } 

    }
}
