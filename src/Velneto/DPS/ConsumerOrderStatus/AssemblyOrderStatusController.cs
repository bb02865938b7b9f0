using System.ComponentModel;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Config;

namespace Velneto.DPS.ConsumerOrderStatus
{
    /// <summary>
    /// The controller of the assembly order status display (the data context of AssemblyOrderStatusWindow): its
    /// settings (configuration set AssemblyOrderStatus), whether the system alarm shows beside the logo, and the
    /// customer's call for a clerk, which goes to the clerk notification service as a call for assistance.
    /// </summary>
    public class AssemblyOrderStatusController : IOrderStatusController, INotifyPropertyChanged
    {
        private const string CFG_SET = "AssemblyOrderStatus";
        private bool _systemAlarmEnabled;

        public event PropertyChangedEventHandler PropertyChanged;
        public event ShowOrderStatusChangedHandler ShowOrderStatusChanged;
        public event NoOrdersUpdateHandler NoOrdersUpdated;

        public bool Init()
        {
            return true;
        }

        public string InstructionMovieFileNameKey
        {
            get { return Cfg.GetString(CFG_SET, "InstructionMovieFileNameKey", ""); }
        }

        public string IdleMovieFileNameKey
        {
            get { return Cfg.GetString(CFG_SET, "IdleMovieFileNameKey", ""); }
        }

        public string ActiveOrdersSortField
        {
            get { return Cfg.GetString(CFG_SET, "ActiveOrdersSortField", ""); }
        }

        public ListSortDirection ActiveOrdersSortDirection
        {
            get { return Cfg.GetBool(CFG_SET, "ActiveOrdersSortDescending", false) ? ListSortDirection.Descending : ListSortDirection.Ascending; }
        }

        public bool DisableScreenSaver
        {
            get { return Cfg.GetBool(CFG_SET, "DisableScreenSaver", false); }
        }

        public bool HideMoviePanel
        {
            get { return Cfg.GetBool(CFG_SET, "HideMoviePanel", false); }
        }

        public bool ShowNoOrdersGraphic
        {
            get { return Cfg.GetBool(CFG_SET, "ShowNoOrdersGraphic", false); }
        }

        public bool ShowNoOrders
        {
            get { return Cfg.GetBool(CFG_SET, "ShowNoOrders", false); }
        }

        /// <summary>The system alarm shows on the display while set.</summary>
        public bool SystemAlarmEnabled
        {
            get { return _systemAlarmEnabled; }
            set
            {
                if (_systemAlarmEnabled != value)
                {
                    _systemAlarmEnabled = value;
                    PropertyChangedEventHandler handler = PropertyChanged;
                    if (handler != null)
                    {
                        handler(this, new PropertyChangedEventArgs("SystemAlarmEnabled"));
                    }
                }
            }
        }

        /// <summary>The customer pressed the call clerk button.</summary>
        public void CallClerk()
        {
            ClerkNotificationHelper.Instance.SendCallForClerkAssistanceRequest();
        }
    }
}
