/*
 * Tracks orders by their integer ids only, each id held at most once, with every read and change
 * of the list made under one lock. Add, Remove and Contains each turn the row's Id into an int and
 * compare that, so two rows with the same Id count as the same order.
 */
using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.Instrumentation;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.Net2RetailServices
{
    /// <summary>
    /// A collection for containing IORderRow objects, but based solely on Order.id to avoid producing
    /// references to business oject classes.
    ///(specifically, so that Action providers need not have references to all the BO classes)
    /// </summary>
    internal class OrderIdCollection
    {
        ITraceLoggingHelper mLog;

        /// <summary>
        /// A null name keeps the default, since the field initializer runs before this body; a null
        /// log only turns off the warnings.
        /// </summary>
        public OrderIdCollection(string collectionName, ITraceLoggingHelper log)
        {
            mLog = log;
            if (collectionName != null)
                mCollectionName = collectionName;
        }

        readonly string mCollectionName = "OrderIdCollection";
        readonly List<int> mOrderIds = new List<int>();
        readonly object mLock = new object();

        /// <summary>
        /// A null order is reported as absent, without a warning.
        /// </summary>
        public bool Contains(IRow order)
        {
            if (order == null)
            {
                return false;
            }

            lock (mLock)
            {
                return mOrderIds.IndexOf(Convert.ToInt32(order.Id)) >= 0;
            }
        }

        public bool Add(IRow order)
        {
            if (order == null)
            {
                if (mLog != null)
                {
                    mLog.LogWarn("{0} Add(null)", mCollectionName);
                }
                return false;
            }

            lock (mLock)
            {
                // Contains takes mLock again on the same thread, which the lock allows, so the
                // check and the add happen as one step.
                if (Contains(order))
                {
                    if (mLog != null)
                    {
                        mLog.LogWarn("{0} already contains order id {1}", mCollectionName, order.Id);
                    }
                    return false;
                }
                mOrderIds.Add(Convert.ToInt32(order.Id));
                return true;
            }
        }

        /// <summary>
        /// Returns false for null or an absent id; because Add rejects duplicates, removing the
        /// first match clears the id.
        /// </summary>
        public bool Remove(IRow order)
        {
            if (order == null)
            {
                if (mLog != null)
                {
                    mLog.LogWarn("{0} Remove(null)", mCollectionName);
                }
                return false;
            }

            lock (mLock)
            {
                int index = mOrderIds.IndexOf(Convert.ToInt32(order.Id));
                if (index >= 0)
                {
                    mOrderIds.RemoveAt(index);
                    return true;
                }
            }
            return false;
        }
    }
}
