using System;
using Velneto.PM.OrderManagementSupport;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Follows the progress of the customer's order for the checkout screens (the output progress and thanks screens,
    /// a session object "order-progress-helper"): while it tracks an order it reads, each time the order monitor sees
    /// the order change, how many prints the order asks for and how many are made, and tells when the order starts to
    /// print and when it is done (completed or canceled).
    /// </summary>
    public class OrderProgressHelper
    {
        public delegate void OrderStartingToPrintEventHandler(int orderid);
        public delegate void UpdateNumberEventHandler(int orderid, int num);
        public delegate void OrderCompleteEventHandler(int orderid, int status);

        public event OrderStartingToPrintEventHandler OrderStartingToPrint;
        public event UpdateNumberEventHandler PrintsRequestedChanged;
        public event UpdateNumberEventHandler PrintsCompletedChanged;
        public event OrderCompleteEventHandler OrderComplete;

        private readonly LoggingHelper _logger = new LoggingHelper("OrderProgressHelper");
        private readonly object _lock = new object();
        private int _orderId = -1;
        private int _totalPrintsRequested;
        private int _totalPrintsCompleted;
        private bool _startedPrinting;

        /// <summary>The prints the tracked order asks for.</summary>
        public int TotalPrintsRequested
        {
            get { return _totalPrintsRequested; }
        }

        /// <summary>The prints of the tracked order that are made.</summary>
        public int TotalPrintsCompleted
        {
            get { return _totalPrintsCompleted; }
        }

        /// <summary>Starts following the order: its counts are read now and on each change the order monitor sees.</summary>
        public void StartTrackingOrder(int orderId)
        {
            StopTrackingOrder();
            lock (_lock)
            {
                _orderId = orderId;
                _totalPrintsRequested = 0;
                _totalPrintsCompleted = 0;
                _startedPrinting = false;
            }
            OmOrderMonitor.Instance.OrderStatusUpdated += new OmOrderMonitor.OrderStatusUpdatedEvent(OrderMonitor_OrderStatusUpdated);
            UpdateCounts(orderId);
        }

        /// <summary>Stops following the order.</summary>
        public void StopTrackingOrder()
        {
            OmOrderMonitor.Instance.OrderStatusUpdated -= new OmOrderMonitor.OrderStatusUpdatedEvent(OrderMonitor_OrderStatusUpdated);
            lock (_lock)
            {
                _orderId = -1;
            }
        }

        private void OrderMonitor_OrderStatusUpdated(int orderid, OrderStatus status)
        {
            if (orderid != _orderId)
            {
                return;
            }

            UpdateCounts(orderid);

            if (status == OrderStatus.Printing && !_startedPrinting)
            {
                _startedPrinting = true;
                if (OrderStartingToPrint != null)
                {
                    OrderStartingToPrint(orderid);
                }
            }
            else if (status == OrderStatus.Completed || status == OrderStatus.Canceling)
            {
                StopTrackingOrder();
                _logger.LogInfo("Order {0} is done: {1}", orderid, status);
                if (OrderComplete != null)
                {
                    OrderComplete(orderid, (int)status);
                }
            }
        }

        /// <summary>Reads the copies the order's products ask for and those made, and tells the ones that changed.</summary>
        private void UpdateCounts(int orderId)
        {
            int requested = 0;
            int completed = 0;
            IBusinessObj order = null;
            try
            {
                order = new BOFactory().GetBO("Order", orderId, true);
                if (order == null)
                {
                    return;
                }
                IRowCollectionBase products = (IRowCollectionBase)((IRow)order).GetChild("ProductCollection", true);
                foreach (IRow row in products.GetRows(true))
                {
                    requested += ToInt(row["numberofcopies"]);
                    completed += ToInt(row["numberfulfilled"]);
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("UpdateCounts({0}): {1}", orderId, e.Message);
                return;
            }
            finally
            {
                if (order != null)
                {
                    order.Dispose();
                }
            }

            if (requested != _totalPrintsRequested)
            {
                _totalPrintsRequested = requested;
                if (PrintsRequestedChanged != null)
                {
                    PrintsRequestedChanged(orderId, requested);
                }
            }
            if (completed != _totalPrintsCompleted)
            {
                _totalPrintsCompleted = completed;
                if (PrintsCompletedChanged != null)
                {
                    PrintsCompletedChanged(orderId, completed);
                }
            }
        }

        private static int ToInt(object value)
        {
            return (value == null || value is DBNull) ? 0 : Convert.ToInt32(value);
        }
    }
}
