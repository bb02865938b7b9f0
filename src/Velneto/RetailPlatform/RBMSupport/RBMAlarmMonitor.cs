namespace Velneto.RetailPlatform.RBMSupport
{
    /// <summary>
    /// The kiosk's watch of the alarms that go to RBM. While the health checks terminate and configure the print
    /// server (HOP) again, the alarms that its restart clears are not news for RBM: IgnoreClearedHopAlarms says so.
    /// </summary>
    public class RBMAlarmMonitor
    {
        private static readonly RBMAlarmMonitor _instance = new RBMAlarmMonitor();
        private volatile bool _ignoreClearedHopAlarms;

        public static RBMAlarmMonitor Instance
        {
            get { return _instance; }
        }

        /// <summary>True while the print server's cleared alarms are not reported.</summary>
        public bool IgnoreClearedHopAlarms
        {
            get { return _ignoreClearedHopAlarms; }
            set { _ignoreClearedHopAlarms = value; }
        }
    }
}
