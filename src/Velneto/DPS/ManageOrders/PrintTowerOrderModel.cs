using System;
using System.ComponentModel;
using System.Linq;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.PM.WPF.CommonXL;

namespace Velneto.DPS.ManageOrders {
    /// <summary>
    /// An order on the print tower (PrintTowerStatusController): the order's ID, its customer (the last name, else the order status's customer ID) and its parts
    /// (the prints of each part of the print tower cabinet: ordered, completed and the output location they come out at).
    /// </summary>
    public class PrintTowerOrderModel : INotifyPropertyChanged {
        private string _orderID;
        private object _customer;
        private ThreadSafeObservableCollection<FulfillmentPart> _parts = new ThreadSafeObservableCollection<FulfillmentPart>();

        public event PropertyChangedEventHandler PropertyChanged;

        public string OrderID {
            get { return _orderID; }
            set { _orderID = value; RaisePropertyChanged("OrderID"); }
        }

        public object Customer {
            get { return _customer; }
            set { _customer = value; RaisePropertyChanged("Customer"); }
        }

        public ThreadSafeObservableCollection<FulfillmentPart> Parts {
            get { return _parts; }
            set { _parts = value; RaisePropertyChanged("Parts"); }
        }

        /// <summary>Every part of the order has all its prints completed.</summary>
        public bool AllDone {
            get { return _parts.All(part => part.Completed >= part.Ordered); }
        }

        private void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler) {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
