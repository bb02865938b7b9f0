using System.Collections.Generic;

namespace Velneto.DPS.SimpleAlerts
{
    /// <summary>
    /// The simple-mode alarm pop-up of the XL views: Init prepares its list of alarms; alarms are shown only once the task
    /// manager has set OkToProcessAlarms (after the tasks are started).
    /// </summary>
    public class SimpleAlarmHelperXL
    {
        private static SimpleAlarmHelperXL _instance;
        private List<ISimpleAlarmItem> _alarms;

        private SimpleAlarmHelperXL()
        {
        }

        public static SimpleAlarmHelperXL Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new SimpleAlarmHelperXL();
                return _instance;
            }
        }

        public bool OkToProcessAlarms { get; set; }

        public void Init()
        {
            if (_alarms == null)
                _alarms = new List<ISimpleAlarmItem>();
        }
    }
}
