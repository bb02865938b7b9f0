using System;
using System.ComponentModel;
using System.Linq;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.PM.WPF.CommonXL;
using Velneto.DPS.ConsumerOrderStatus;

namespace Velneto.DPS.ManageOrders {
    /// <summary>
    /// The print tower of this fulfillment machine (PrintTowerStatusController): its cabinet (configuration
    /// PrintTowerCabinets\&lt;cabinet&gt;: the parts an order's prints are sorted into and the output locations they
    /// come out at; the cabinet is PrintTower Cabinet, this machine's name unless set), the orders being printed on it
    /// and the status message it shows (e.g. the order whose barcode was scanned).
    /// </summary>
    public class PrintTower : INotifyPropertyChanged {
        private const string CFG_SET = "PrintTower";

        private Cabinet _cabinet;
        private ThreadSafeObservableCollection<PrintTowerOrderModel> _orders = new ThreadSafeObservableCollection<PrintTowerOrderModel>();
        private string _statusMessage = "";

        public event PropertyChangedEventHandler PropertyChanged;

        public PrintTower() {
            _cabinet = new Cabinet(Cfg.GetString(CFG_SET, "Cabinet", Environment.MachineName));
        }

        public Cabinet Cabinet {
            get { return _cabinet; }
        }

        public ThreadSafeObservableCollection<PrintTowerOrderModel> Orders {
            get { return _orders; }
        }

        public string StatusMessage {
            get { return _statusMessage; }
            set { _statusMessage = value; RaisePropertyChanged("StatusMessage"); }
        }

        public void AddOrder(PrintTowerOrderModel order) {
            lock (_orders) {
                _orders.Add(order);
            }
        }

        public void RemoveOrder(PrintTowerOrderModel order) {
            lock (_orders) {
                _orders.Remove(order);
            }
        }

        /// <summary>The part's prints come out at the output location (0: none).</summary>
        public void UpdateLocationForPart(FulfillmentPart part, int outputLocation) {
            part.OutputLocation = outputLocation;
        }

        /// <summary>
        /// Puts the orders whose prints are all done first (they wait at their output locations), then the others;
        /// each in the order they were added.
        /// </summary>
        public void OrganizeOrders() {
            lock (_orders) {
                PrintTowerOrderModel[] organized = _orders.Where(o => o.AllDone).Concat(_orders.Where(o => !o.AllDone)).ToArray();
                for (int i = 0; i < organized.Length; i++) {
                    int current = _orders.IndexOf(organized[i]);
                    if (current != i) {
                        _orders.Move(current, i);
                    }
                }
            }
        }

        private void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler) {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
