using System;
using System.Collections.Generic;
using Velneto.PM.OrderManagementSupport;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Tells which order the CD/DVD/USB writer of each slot is writing (authoring), so that the output progress screen
    /// can tell the customer that a host's writer is busy with another order. It reads it from the order monitor: an
    /// active order whose disc or USB task is not finished is authoring on the slot the order was made for.
    /// </summary>
    public class HostWriterStatusHelper
    {
        /// <summary>The slots' authoring orders (slot number: order id).</summary>
        public class AuthoringStatusEventArgs : EventArgs
        {
            private readonly IDictionary<int, int> _activeOrderBySlot;

            public AuthoringStatusEventArgs(IDictionary<int, int> activeOrderBySlot)
            {
                _activeOrderBySlot = activeOrderBySlot;
            }

            public IDictionary<int, int> ActiveOrderBySlot
            {
                get { return _activeOrderBySlot; }
            }
        }

        private static readonly string[] WriterTaskNames = { "BeginCDs", "FulfillUSB", "WaitForAllCDRenders", "FinishCDs", "DVDFulfiller" };
        private static readonly HostWriterStatusHelper _instance = new HostWriterStatusHelper();

        private readonly LoggingHelper _logger = new LoggingHelper("HostWriterStatusHelper");
        private readonly object _lock = new object();
        private EventHandler<AuthoringStatusEventArgs> _onAuthoringStateChange;
        private IDictionary<int, int> _lastStatus = new Dictionary<int, int>();

        public static HostWriterStatusHelper Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// The authoring orders of the slots changed. A new listener is told the current state at once.
        /// </summary>
        public event EventHandler<AuthoringStatusEventArgs> OnAuthoringStateChange
        {
            add
            {
                lock (_lock)
                {
                    if (_onAuthoringStateChange == null)
                    {
                        OmOrderMonitor.Instance.OrderStatusUpdated += new OmOrderMonitor.OrderStatusUpdatedEvent(OrderMonitor_OrderStatusUpdated);
                    }
                    _onAuthoringStateChange += value;
                }
                value(this, new AuthoringStatusEventArgs(ReadAuthoringStatus()));
            }
            remove
            {
                lock (_lock)
                {
                    _onAuthoringStateChange -= value;
                    if (_onAuthoringStateChange == null)
                    {
                        OmOrderMonitor.Instance.OrderStatusUpdated -= new OmOrderMonitor.OrderStatusUpdatedEvent(OrderMonitor_OrderStatusUpdated);
                    }
                }
            }
        }

        private void OrderMonitor_OrderStatusUpdated(int orderid, OrderStatus status)
        {
            IDictionary<int, int> current = ReadAuthoringStatus();
            EventHandler<AuthoringStatusEventArgs> handler;
            lock (_lock)
            {
                if (SameStatus(current, _lastStatus))
                {
                    return;
                }
                _lastStatus = current;
                handler = _onAuthoringStateChange;
            }
            if (handler != null)
            {
                handler(this, new AuthoringStatusEventArgs(current));
            }
        }

        /// <summary>The order each slot's writer is authoring, from the order monitor's active orders.</summary>
        private IDictionary<int, int> ReadAuthoringStatus()
        {
            Dictionary<int, int> bySlot = new Dictionary<int, int>();
            try
            {
                OmOrderCollection active = OmOrderMonitor.Instance.ActiveOrders;
                for (int i = 0; i < active.Count; i++)
                {
                    OmOrderInfo order = active[i];
                    if (!IsAuthoring(order))
                    {
                        continue;
                    }
                    uint slot;
                    string name;
                    Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.GetSlotInfoFromBoId(order.OrderID, out slot, out name);
                    bySlot[(int)slot] = order.OrderID;
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("ReadAuthoringStatus: {0}", e.Message);
            }
            return bySlot;
        }

        private static bool IsAuthoring(OmOrderInfo order)
        {
            OmTaskInfo[] tasks = order.Tasks;
            for (int i = 0; tasks != null && i < tasks.Length; i++)
            {
                if (Array.IndexOf(WriterTaskNames, tasks[i].Name) >= 0 &&
                    0 == ((int)tasks[i].State & (int)(OmStateMachine.TaskStates.Completed | OmStateMachine.TaskStates.Failed | OmStateMachine.TaskStates.Canceled)))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool SameStatus(IDictionary<int, int> a, IDictionary<int, int> b)
        {
            if (a.Count != b.Count)
            {
                return false;
            }
            foreach (KeyValuePair<int, int> entry in a)
            {
                int other;
                if (!b.TryGetValue(entry.Key, out other) || other != entry.Value)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
