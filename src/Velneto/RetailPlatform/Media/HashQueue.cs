/*
 * A Hashtable whose indexer wraps each value in an item carrying a hit count and records it in a
 * FIFO queue capped at MaxElements. Adding a new key when the queue is full evicts by a
 * second-chance scan: each read adds a hit, and a front item that still has hits is moved to the
 * back with one hit spent instead of being removed. Locked items sit in the hashtable but not in
 * the queue, so eviction skips them and they don't count toward the cap. The indexer, Clear,
 * LockItem and the MaxElements setter lock on the instance.
 */
using System;
using System.Collections;

namespace Velneto.RetailPlatform.Media
{
    /// <summary>
    /// Modified Halshtable that keeps elements up to the max element count.
    /// </summary>
    public class HashQueue : Hashtable
    {
        private class HashQueueItem
        {
            public HashQueueItem(object key, object obj)
            {
                Key = key;
                Obj = obj;
                Hits = 0;
            }

            public object Key;
            public object Obj;
            public Int32 Hits;
        }

        private class LockedHashQueueItem : HashQueueItem
        {
            public LockedHashQueueItem(object key, object obj) : base(key, obj) {}
        }

        private ArrayList m_cacheQ = new ArrayList();
        private int m_cacheLimit = 10;

        public HashQueue(int maxElements)
        {
            MaxElements = maxElements;
        }

        /// <summary>
        /// Hashtable that is constrained to max elements 
        /// </summary>
        /// <param name="key"></param>
        /// <param name="obj"></param>
        private void AddToHashQueue(object key, object obj)
        {
            lock (this)
            {
                // Setting an existing key replaces its value and resets its hits to 1 without
                // changing its queue position; a locked key stays out of the queue.
                var item = (HashQueueItem)base[key];
                if (item != null)
                {
                    item.Obj = obj;
                    item.Hits = 1;
                }
                else
                {
                    // Eviction runs before the insert, so after a set the queue holds at most the
                    // limit.
                    if (m_cacheQ.Count + 1 > m_cacheLimit)
                    {
                        PopHashQueue();
                    }

                    item = new HashQueueItem(key, obj);
                    base[key] = item;
                    m_cacheQ.Add(item);
                }
            }
        }

        /// <summary>
        /// Remove some items from the cachQueue
        /// </summary>
        private void PopHashQueue()
        {
            bool removedObject = false;
            // Example with limit 2, queue [A(hits 1), B(hits 0)] and a new key C: A drops to 0
            // hits and moves to the back, B is removed, giving [A, C] after the insert. One item
            // is removed per call unless the queue empties first.
            while (m_cacheQ.Count > 0 && !removedObject)
            {
                HashQueueItem item = (HashQueueItem)m_cacheQ[0];
                m_cacheQ.RemoveAt(0);
                if (item.Hits > 0)
                {
                    item.Hits--;
                    m_cacheQ.Add(item);
                }
                else
                {
                    Remove(item.Key);
                    removedObject = true;
                }
            }
        }

        /// <summary>
        /// Clear Hashtable and cache queue
        /// </summary>
        public override void Clear()
        {
            lock (this)
            {
                // Only queued items are removed, so locked items remain after Clear.
                while (m_cacheQ.Count > 0)
                {
                    HashQueueItem item = (HashQueueItem)m_cacheQ[0];
                    m_cacheQ.RemoveAt(0);
                    Remove(item.Key);
                }
            }
        }


        /// <summary>
        /// Get item from hashtable
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private object GetFromHashQueue(object key)
        {
            lock (this)
            {
                HashQueueItem item = (HashQueueItem)base[key];
                if (item == null)
                    return null;
                // Each read gives the item one more pass through the queue before it can be
                // evicted.
                item.Hits++;
                return item.Obj;
            }
        }

        /// <summary>
        /// Such items are not inserted into the cache queue and are always returned from the hashtable.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="item"></param>
        public void LockItem(object key, object item)
        {
            lock (this)
            {
                if (Contains(key))
                {
                    // An item already present is taken out of the queue, so eviction can no longer
                    // remove this key.
                    m_cacheQ.Remove(base[key]);
                }
                base[key] = new LockedHashQueueItem(key, item);
            }
        }

        public object this[object key]
        {
            get { return GetFromHashQueue(key); }
            set { AddToHashQueue(key, value); }
        }
        
        public int MaxElements
        {
            get { return m_cacheLimit; }
            set
            {
                lock (this)
                {
                    // Values below 1 are ignored, so the constructor keeps the default of 10 for
                    // such arguments; lowering the limit evicts until the queue fits.
                    if (value < 1)
                    {
                        return;
                    }
                    m_cacheLimit = value;
                    while (m_cacheQ.Count > m_cacheLimit)
                    {
                        PopHashQueue();
                    }
                }
            }
        }
    }
}
