using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.OrderManagementSupport
{
    /// <summary>
    /// Keeps the state of the kiosk's order-management button (idle, an order in
    /// error, an order code to enter...). Started by OmButtonMonitorStartupModule;
    /// the attract loop reads CurrentState to go to order entry instead.
    /// </summary>
    public class OmButtonMonitor
    {
        private static OmButtonMonitor _instance;
        private OmSystemState _currentState = OmSystemState.idle;
        private LoggingHelper _log = new LoggingHelper("OmButtonMonitor");

        public static OmButtonMonitor Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new OmButtonMonitor();
                return _instance;
            }
        }

        public void Init()
        {
            _currentState = OmSystemState.idle;
            _log.LogInfo("Init: state {0}", _currentState);
        }

        public OmSystemState CurrentState
        {
            get { return _currentState; }
            set { _currentState = value; }
        }
    }
}
