using System.Collections.Generic;

namespace Velneto.DPS.AppObjects
{
    /// <summary>
    /// The ids of the orders the lab manager tracks now (added when an order arrives, removed when it goes), shared by
    /// the order station's helpers that relate one order's times to another's.
    /// </summary>
    public static class OrderIdentification
    {
        private static readonly List<int> _orderIds = new List<int>();

        public static void AddOrderId(int orderId)
        {
            lock (_orderIds)
            {
                if (!_orderIds.Contains(orderId))
                    _orderIds.Add(orderId);
            }
        }

        public static void RemoveOrderId(int orderId)
        {
            lock (_orderIds)
            {
                _orderIds.Remove(orderId);
            }
        }
    }
}
