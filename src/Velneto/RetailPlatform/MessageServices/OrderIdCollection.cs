/*
 * Keeps a set of order ids that all callers share, guarded by one lock. Orders are keyed by their
 * Id cast to int. Add refuses an id already present, so each id is held at most once. A null order
 * makes every method return false, and Add and Remove also log a warning when a log was given. The
 * collection name appears only in those warnings.
 */
using System;
using System.Collections.Generic;
using BO = Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.MessageServices
{
    //Using a thread safe array to store orders not notified
    class OrderIdCollection
    {
        private LoggingHelper mLog;
        private string mCollectionName = @"OrderIdCollection";
        private List<int> mOrderIds = new List<int>();
        private object mLock = new object();

        public OrderIdCollection(string collectionName, LoggingHelper log)
        {
            mLog = log;
            if (collectionName != null)
            {
                mCollectionName = collectionName;
            }
        }

        public bool Contains(BO.IRow order)
        {
            if (order == null)
            {
                return false;
            }

            lock (mLock)
            {
                // A linear search; the collection is a plain list.
                return ((mOrderIds.IndexOf((int)order.Id)) >= 0);
            }

        }
        public bool Add(BO.IRow order)
        {
            if (order == null)
            {
                if(mLog != null)
                {
                    mLog.LogWarn("{0} Add(null)", mCollectionName);
                }
                return false;
            }
            
            // Contains takes the same lock again, which Monitor allows on the same thread, so the
            // duplicate check and the insert happen as one step.
            lock (mLock)
            {
                if(Contains(order))
                {
                    if(mLog != null)
                    {
                        mLog.LogWarn("{0} already contains order id {1}", mCollectionName, order.Id);
                    }
                    return false;
                }

                mOrderIds.Add((int)order.Id);
            }
            return true;
        }
        public bool Remove(BO.IRow order)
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
                // Because Add keeps ids unique, removing the one index found takes the id out
                // completely.
                int index = mOrderIds.IndexOf((int)order.Id);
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
