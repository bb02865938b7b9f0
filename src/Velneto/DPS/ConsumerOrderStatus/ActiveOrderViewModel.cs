using System.ComponentModel;

namespace Velneto.DPS.ConsumerOrderStatus
{
    /// <summary>
    /// An order on the consumer order status display (the data context of its AssemblyOrderControl): its alert state
    /// (the control blinks its border while the order needs attention, its message while it needs immediate attention
    /// or is in error). When the order leaves the display (RemoveOrder) its control animates it away and then completes
    /// it (CompleteOrder), which tells whoever lists the order that it is gone.
    /// </summary>
    public class ActiveOrderViewModel : INotifyPropertyChanged
    {
        private OrderAlertState _alertState = OrderAlertState.Normal;

        public event PropertyChangedEventHandler PropertyChanged;

        public event OrderRemovedHandler OrderRemoved;

        public event OrderCompletedHandler OrderCompleted;

        public OrderAlertState AlertState
        {
            get { return _alertState; }
            set
            {
                if (_alertState != value)
                {
                    _alertState = value;
                    PropertyChangedEventHandler handler = PropertyChanged;
                    if (handler != null)
                    {
                        handler(this, new PropertyChangedEventArgs("AlertState"));
                    }
                }
            }
        }

        /// <summary>The order leaves the display.</summary>
        public void RemoveOrder()
        {
            OrderRemovedHandler handler = OrderRemoved;
            if (handler != null)
            {
                handler(this);
            }
        }

        /// <summary>The order's control has gone from the display.</summary>
        public void CompleteOrder()
        {
            OrderCompletedHandler handler = OrderCompleted;
            if (handler != null)
            {
                handler(this);
            }
        }
    }
}
