/*
 * Keeps one alarm record, found by its alarm id, along with whether a user has already cleared it.
 */
namespace Velneto.RetailPlatform.Net2RetailServices
{
    internal class AlarmSourceName
    {
        public string Name
        {
            get { return ""; }
        }
    }


    /// <summary>
    /// Stores a single Net2Retail alarm.
    /// </summary>
    internal class Net2RetailAlarm
    {
        public Net2RetailAlarm(string alarmId, string netId, string url)
        {
            AlarmId = alarmId;
        }

        public string AlarmId
        {
            get;
            set;
        }

        /// <summary>
        /// Net2RetailAlarmSource sets this from its clear callback, and RemoveAlarm then skips
        /// asking the helper to clear the alarm.
        /// </summary>
        public bool AlarmClearedByUser
        {
            get;
            set;
        }
    }
}
