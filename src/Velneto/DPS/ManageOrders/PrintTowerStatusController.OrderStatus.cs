using System;
using System.Collections;
using EPXORDERSTATUSLib;
using EPXRECIPELib;

namespace Velneto.DPS.ManageOrders {
    public partial class PrintTowerStatusController {
        // Listens to the order status collection (permanent service "EpxOrderStatus"): its new, updated and deleted
        // orders and its generic status events (printer assignments, copies printed) keep the tower's orders current.
        private static void ConnectToOrderStatus() {
            _IEpxOrderStatusCollectionEvents_Event orderStatusEvents = OrderStatus as _IEpxOrderStatusCollectionEvents_Event;
            if (null != orderStatusEvents) {
                orderStatusEvents.OnNewOrder += new _IEpxOrderStatusCollectionEvents_OnNewOrderEventHandler(OrderStatus_OnNewOrder);
                orderStatusEvents.OnOrderUpdated += new _IEpxOrderStatusCollectionEvents_OnOrderUpdatedEventHandler(OrderStatus_OnOrderUpdated);
                orderStatusEvents.OnOrderDeleted += new _IEpxOrderStatusCollectionEvents_OnOrderDeletedEventHandler(OrderStatus_OnOrderDelete);
            } else {
                Log.LogWarn("ConnectToOrderStatus: no order status events");
            }

            _IEpxGenericStatusEvents_Event genericStatusEvents = OrderStatus as _IEpxGenericStatusEvents_Event;
            if (null != genericStatusEvents) {
                genericStatusEvents.OnGenericStatusEvent += new _IEpxGenericStatusEvents_OnGenericStatusEventEventHandler(statusEvents_OnGenericStatusEvent);
            }
        }

        // An order is released to print once it is active and none of its tasks is held (pending) any more.
        private static bool HasOrderBeenReleased(int orderId) {
            IEpxOrderStatusEntry entry = null;
            if (null != OrderStatus) {
                entry = (IEpxOrderStatusEntry)OrderStatus.get_OrderStatusEntry(orderId);
            }
            if (null == entry) {
                return false;
            }
            IEnumerable tasks = entry.Tasks as IEnumerable;
            if (null != tasks) {
                foreach (EpxTaskInfoEntry task in tasks) {
                    if (EpxTaskState.eTaskPending == (EpxTaskState)task.State) {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
