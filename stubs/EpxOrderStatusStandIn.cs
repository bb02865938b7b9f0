// Stand-in for the maker's order status COM server (EPXORDERSTATUSLib, permanent service "EpxOrderStatus"): the collection of the
// orders that the flow controller (CyteRa.CalbelorFlowControllerStandIn) has started, each with its recipe's tasks and their states.
// It is this process's own list: no other station is asked or told. It tells its listeners (OnNewOrder, OnOrderUpdated,
// OnOrderDeleted) of each change, on the thread that made it.
using System.Collections;
using System.Collections.Generic;
using EPXRECIPELib;

namespace EPXORDERSTATUSLib
{
    public class EpxOrderStatusCollectionStandIn : IEpxOrderStatusCollection, _IEpxOrderStatusCollectionEvents_Event
    {
        private readonly List<OrderStatusEntry> mEntries = new List<OrderStatusEntry>();

        public event _IEpxOrderStatusCollectionEvents_OnNewOrderEventHandler OnNewOrder;
        public event _IEpxOrderStatusCollectionEvents_OnOrderUpdatedEventHandler OnOrderUpdated;
        public event _IEpxOrderStatusCollectionEvents_OnOrderDeletedEventHandler OnOrderDeleted;

        public int Count { get { lock (mEntries) return mEntries.Count; } }

        public IEnumerator GetEnumerator()
        {
            lock (mEntries) return new List<OrderStatusEntry>(mEntries).GetEnumerator();
        }

        /// <summary>The entry of the order, or null when it is not active.</summary>
        public object get_OrderStatusEntry(int nOrderId)
        {
            lock (mEntries) return mEntries.Find(e => e.orderid == nOrderId);
        }

        /// <summary>Adds (or replaces) the entry of an order that was started with these tasks.</summary>
        public void Add(int nOrderId, object orderNumber, object customerId, int status, IEnumerable<EpxTaskInfoEntry> tasks)
        {
            bool replaced;
            lock (mEntries)
            {
                replaced = mEntries.RemoveAll(e => e.orderid == nOrderId) > 0;
                mEntries.Add(new OrderStatusEntry { orderid = nOrderId, OrderNumber = orderNumber, CustomerID = customerId, Status = status, Tasks = new TaskInfoCollection(tasks) });
            }
            if (replaced)
                Updated(nOrderId);
            else if (OnNewOrder != null)
                OnNewOrder(nOrderId);
        }

        public void Pause(int nOrderId) { SetRunning(nOrderId, EpxTaskState.eTaskRunning, EpxTaskState.eTaskPending); }

        public void Resume(int nOrderId) { SetRunning(nOrderId, EpxTaskState.eTaskPending, EpxTaskState.eTaskRunning); }

        public void Cancel(int nOrderId) { Delete(nOrderId); }

        public void Delete(int nOrderId)
        {
            int removed;
            lock (mEntries) removed = mEntries.RemoveAll(e => e.orderid == nOrderId);
            if (removed > 0 && OnOrderDeleted != null)
                OnOrderDeleted(nOrderId);
        }

        public void ChangeOrderPriority(int nOrderId, int nOrderPriority)
        {
            lock (mEntries)
            {
                var entry = mEntries.Find(e => e.orderid == nOrderId);
                if (entry != null)
                {
                    mEntries.Remove(entry);
                    mEntries.Insert(System.Math.Max(0, System.Math.Min(nOrderPriority, mEntries.Count)), entry);
                }
            }
            Updated(nOrderId);
        }

        private void Updated(int nOrderId)
        {
            if (OnOrderUpdated != null)
                OnOrderUpdated(nOrderId);
        }

        private void SetRunning(int nOrderId, EpxTaskState from, EpxTaskState to)
        {
            var entry = (OrderStatusEntry)get_OrderStatusEntry(nOrderId);
            if (entry == null)
                return;
            foreach (EpxTaskInfoEntry task in (IEnumerable)entry.Tasks)
                if ((EpxTaskState)task.State == from)
                    task.State = to;
            Updated(nOrderId);
        }

        private class OrderStatusEntry : IEpxOrderStatusEntry
        {
            public object CustomerID { get; set; }
            public object OrderNumber { get; set; }
            public dynamic Status { get; set; }
            public object Tasks { get; set; }
            public dynamic orderid { get; set; }
        }

        private class TaskInfoCollection : EpxTaskInfoCollection
        {
            private readonly List<EpxTaskInfoEntry> mTasks;

            public TaskInfoCollection(IEnumerable<EpxTaskInfoEntry> tasks) { mTasks = new List<EpxTaskInfoEntry>(tasks); }

            public int Count { get { return mTasks.Count; } }

            public IEnumerator GetEnumerator() { return mTasks.GetEnumerator(); }

            public object get_TaskInfoEntry(string Name) { return mTasks.Find(t => t.TaskName == Name); }
        }
    }
}
