/*
 * Wraps a simple alarm item as an alert message, keeping the item, its alarm and the caller's
 * priority together.
 */
using ALARMOBJECTSLib;

namespace Velneto.DPS.SimpleAlerts
{
    public class AlarmMessageInfo : AlertMessageInfo
    {
        public AlarmMessageInfo() : base() 
        {
        }
        public AlarmMessageInfo(ISimpleAlarmItem item, SimpleAlertHandler.AlertPriority priority)
        {
            AlarmItem = item;
            // EPXAlarm is read from the item once here; setting AlarmItem later does not update
            // it.
            EPXAlarm = item.Alarm;
            Priority = priority;
        }
        public ISimpleAlarmItem AlarmItem { get; set; }

    }
}
