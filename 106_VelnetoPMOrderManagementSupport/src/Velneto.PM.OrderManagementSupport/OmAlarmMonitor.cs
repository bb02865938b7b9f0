namespace Velneto.PM.OrderManagementSupport
{
    /// <summary>
    /// Watches the kiosk's printer alarms for order management. The health checks set SystemIsReady once the
    /// start-up is over: before that, alarms are not checked (checking them during start-up hangs the kiosk).
    /// </summary>
    public class OmAlarmMonitor
    {
        private static readonly object _lock = new object();
        private static OmAlarmMonitor _instance;
        private volatile bool _systemIsReady;

        public static OmAlarmMonitor Instance
        {
            get
            {
                lock (_lock)
                {
                    if (_instance == null)
                        _instance = new OmAlarmMonitor();
                    return _instance;
                }
            }
        }

        /// <summary>
        /// True once the kiosk has started and its alarms may be checked.
        /// </summary>
        public bool SystemIsReady
        {
            get { return _systemIsReady; }
            set { _systemIsReady = value; }
        }
    }
}
