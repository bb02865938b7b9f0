using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.OrderManagementSupport
{
    /// <summary>
    /// Keeps the kiosk's crib (Net2Retail) orders and the state of the order-management button that they
    /// set: the attract loop looks for held orders in ActiveOrders and sets CurrentState to OmEnterCode;
    /// the order screens list ActiveOrders.
    /// </summary>
    public class OmCribMonitor
    {
        private static readonly object _lock = new object();
        private static OmCribMonitor _instance;
        private OmCribCollection _activeOrders = new OmCribCollection();
        private OmSystemState _currentState = OmSystemState.idle;
        private LoggingHelper _log = new LoggingHelper("OmCribMonitor");

        public static OmCribMonitor Instance
        {
            get
            {
                lock (_lock)
                {
                    if (_instance == null)
                        _instance = new OmCribMonitor();
                    return _instance;
                }
            }
        }

        /// <summary>
        /// The crib orders that are active or pending.
        /// </summary>
        public OmCribCollection ActiveOrders
        {
            get { return _activeOrders; }
        }

        public OmSystemState CurrentState
        {
            get { return _currentState; }
            set
            {
                if (_currentState != value)
                    _log.LogInfo("CurrentState: {0} -> {1}", _currentState, value);
                _currentState = value;
            }
        }
    }
}
