// Stand-in for the maker's order status COM server (EPXORDERSTATUSLib, permanent service "EpxOrderStatus"): the orders that
// the machine's flow controller (CyteRa.CalbelorFlowControllerStandIn) runs, each with its recipe's tasks and their states,
// as this program hears them from the flow controller's events (the machine's flow events folder); asked for another order
// of the DLX database, it answers that order's status without tasks. Every collection object of the program is the same
// collection; its Pause, Resume, Cancel and Delete go to the flow controller. It tells its
// listeners (OnNewOrder, OnOrderUpdated, OnOrderDeleted) of each change, and the generic status events (OnGenericStatusEvent:
// here only the workflow manager's async-complete of a work message), on the thread that heard it.
using System;
using System.Collections;
using System.Collections.Generic;
using EPXRECIPELib;
using Velneto.RetailPlatform.BusinessObjects;

namespace EPXORDERSTATUSLib
{
    public class EpxOrderStatusCollectionStandIn : IEpxOrderStatusCollection, _IEpxOrderStatusCollectionEvents_Event, _IEpxGenericStatusEvents_Event
    {
        private static readonly List<OrderStatusEntry> Entries = new List<OrderStatusEntry>();
        private static _IEpxOrderStatusCollectionEvents_OnNewOrderEventHandler _onNewOrder;
        private static _IEpxOrderStatusCollectionEvents_OnOrderUpdatedEventHandler _onOrderUpdated;
        private static _IEpxOrderStatusCollectionEvents_OnOrderDeletedEventHandler _onOrderDeleted;
        private static _IEpxGenericStatusEvents_OnGenericStatusEventEventHandler _onGenericStatusEvent;

        public EpxOrderStatusCollectionStandIn()
        {
            new CyteRa.CalbelorFlowControllerStandIn();   // joins the machine's flow events
        }

        public event _IEpxOrderStatusCollectionEvents_OnNewOrderEventHandler OnNewOrder { add { lock (Entries) _onNewOrder += value; } remove { lock (Entries) _onNewOrder -= value; } }
        public event _IEpxOrderStatusCollectionEvents_OnOrderUpdatedEventHandler OnOrderUpdated { add { lock (Entries) _onOrderUpdated += value; } remove { lock (Entries) _onOrderUpdated -= value; } }
        public event _IEpxOrderStatusCollectionEvents_OnOrderDeletedEventHandler OnOrderDeleted { add { lock (Entries) _onOrderDeleted += value; } remove { lock (Entries) _onOrderDeleted -= value; } }
        public event _IEpxGenericStatusEvents_OnGenericStatusEventEventHandler OnGenericStatusEvent { add { lock (Entries) _onGenericStatusEvent += value; } remove { lock (Entries) _onGenericStatusEvent -= value; } }

        public int Count { get { lock (Entries) return Entries.Count; } }

        public IEnumerator GetEnumerator()
        {
            lock (Entries) return new List<OrderStatusEntry>(Entries).GetEnumerator();
        }

        /// <summary>
        /// The entry of the order: while the flow controller runs it, with its tasks; else the order's status in the DLX
        /// database, without tasks (null when the order is not there).
        /// </summary>
        public object get_OrderStatusEntry(int nOrderId)
        {
            IEpxOrderStatusEntry running = Running(nOrderId);
            if (running != null)
                return running;
            var order = (IRow)new BOFactory().GetBO("Order", nOrderId, false);
            if (order == null)
                return null;
            try
            {
                return new OrderStatusEntry { orderid = nOrderId, OrderNumber = order["orderNumber"], CustomerID = order["customerId"],
                    Status = order["status"] is DBNull ? 0 : Convert.ToInt32(order["status"]), Tasks = new TaskInfoCollection(new EpxTaskInfoEntry[0]) };
            }
            finally
            {
                order.Dispose();
            }
        }

        /// <summary>The entry of the order while the flow controller runs it, else null.</summary>
        internal static IEpxOrderStatusEntry Running(int nOrderId)
        {
            lock (Entries) return Entries.Find(e => e.orderid == nOrderId);
        }

        public void Pause(int nOrderId) { new CyteRa.CalbelorFlowControllerStandIn().PauseOrder(nOrderId); }

        public void Resume(int nOrderId) { new CyteRa.CalbelorFlowControllerStandIn().ResumeOrder(nOrderId); }

        public void Cancel(int nOrderId) { new CyteRa.CalbelorFlowControllerStandIn().CancelOrder(nOrderId); }

        public void Delete(int nOrderId) { Cancel(nOrderId); }

        public void ChangeOrderPriority(int nOrderId, int nOrderPriority)
        {
            lock (Entries)
            {
                var entry = Entries.Find(e => e.orderid == nOrderId);
                if (entry != null)
                {
                    Entries.Remove(entry);
                    Entries.Insert(Math.Max(0, Math.Min(nOrderPriority, Entries.Count)), entry);
                }
            }
            Tell(_onOrderUpdated, nOrderId);
        }

        // The flow controller's events of the machine's orders.

        /// <summary>Adds (or replaces) the entry of an order that was started with these tasks.</summary>
        internal static void Started(int nOrderId, object orderNumber, object customerId, int status, IEnumerable<EpxTaskInfoEntry> tasks)
        {
            bool replaced;
            lock (Entries)
            {
                replaced = Entries.RemoveAll(e => e.orderid == nOrderId) > 0;
                Entries.Add(new OrderStatusEntry { orderid = nOrderId, OrderNumber = orderNumber, CustomerID = customerId, Status = status, Tasks = new TaskInfoCollection(tasks) });
            }
            if (replaced)
                Tell(_onOrderUpdated, nOrderId);
            else
                Tell(_onNewOrder, nOrderId);
        }

        internal static void TaskState(int nOrderId, string taskName, EpxTaskState state)
        {
            var entry = Running(nOrderId);
            if (entry == null)
                return;
            foreach (EpxTaskInfoEntry task in (IEnumerable)entry.Tasks)
                if ((string)task.TaskName == taskName)
                    task.State = state;
            Tell(_onOrderUpdated, nOrderId);
        }

        /// <summary>A paused order's running tasks wait (pending), a resumed one's run again.</summary>
        internal static void Paused(int nOrderId, bool paused)
        {
            var entry = Running(nOrderId);
            if (entry == null)
                return;
            entry.Status = (int)(paused ? OrderStatus.PAUSED : OrderStatus.INPROCESS);
            foreach (EpxTaskInfoEntry task in (IEnumerable)entry.Tasks)
                if ((EpxTaskState)task.State == (paused ? EpxTaskState.eTaskRunning : EpxTaskState.eTaskPending))
                    task.State = paused ? EpxTaskState.eTaskPending : EpxTaskState.eTaskRunning;
            Tell(_onOrderUpdated, nOrderId);
        }

        /// <summary>A completed or cancelled order leaves the collection.</summary>
        internal static void Ended(int nOrderId)
        {
            int removed;
            lock (Entries) removed = Entries.RemoveAll(e => e.orderid == nOrderId);
            if (removed > 0)
                Tell(_onOrderDeleted, nOrderId);
        }

        internal static void GenericStatus(int nOrderId, EpxGenericEventComponent component, EpxGenericEvents genericEvent)
        {
            var listeners = _onGenericStatusEvent;
            if (listeners != null)
                listeners(nOrderId, component, genericEvent, new object[0], new object[0]);
        }

        private static void Tell(Delegate listeners, int nOrderId)
        {
            if (listeners != null)
                listeners.DynamicInvoke(nOrderId);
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
