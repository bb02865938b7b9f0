using System;
using System.Collections;
using ALARMOBJECTSLib;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.OrderManagementSupport
{
    /// <summary>
    /// Watches the kiosk's alarms for order management: it keeps the alarms of the system alarm collection that are
    /// raised and not cleared (AlarmList, by "number:alarmid", so that the numbers of one kind share a prefix) and
    /// tells whether a printer has one. The health checks set SystemIsReady once the start-up is over: before that,
    /// alarms are not checked (checking them during start-up hangs the kiosk).
    /// </summary>
    public class OmAlarmMonitor
    {
        private static readonly object _lock = new object();
        private static OmAlarmMonitor _instance;
        private readonly Hashtable _alarms = Hashtable.Synchronized(new Hashtable());
        private readonly LoggingHelper _log = new LoggingHelper("OmAlarmMonitor");
        private EpxSystemAlarmCollectionClass _systemAlarms;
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

        private OmAlarmMonitor()
        {
            try
            {
                _systemAlarms = new EpxSystemAlarmCollectionClass();
                _systemAlarms.AlarmRaised += OnAlarmRaised;
                _systemAlarms.AlarmCleared += OnAlarmCleared;
                for (int i = 1; i <= _systemAlarms.Count; i++)
                    OnAlarmRaised(_systemAlarms.get_Alarm(i));
            }
            catch (Exception e)
            {
                _log.LogErr("OmAlarmMonitor: the system alarm collection can't be watched: {0}", e.ToString());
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

        /// <summary>The alarms raised and not cleared, by "number:alarmid".</summary>
        public Hashtable AlarmList
        {
            get { return (Hashtable)_alarms.Clone(); }
        }

        /// <summary>The name of the device that raised the alarm (its "sourcename").</summary>
        public string AlarmSourcename(IEpxAlarm alarm)
        {
            object name = alarm == null ? null : alarm.get_value("sourcename");
            return name == null ? string.Empty : name.ToString();
        }

        /// <summary>True when an alarm raised by a printer (its source type or component names one) is not cleared.</summary>
        public bool AnyPrinterErrors
        {
            get
            {
                foreach (IEpxAlarm alarm in AlarmList.Values)
                {
                    if (IsPrinterAlarm(alarm))
                        return true;
                }
                return false;
            }
        }

        private static bool IsPrinterAlarm(IEpxAlarm alarm)
        {
            foreach (string bag in new[] { "sourcetype", "componentname" })
            {
                object value = alarm.get_value(bag);
                if (value != null && value.ToString().IndexOf("Printer", StringComparison.OrdinalIgnoreCase) >= 0)
                    return true;
            }
            return false;
        }

        private static string Key(IEpxAlarm alarm)
        {
            return Convert.ToString(alarm.get_value("number")) + ":" + Convert.ToString(alarm.get_value("alarmid"));
        }

        private void OnAlarmRaised(object alarm)
        {
            IEpxAlarm epxAlarm = alarm as IEpxAlarm;
            if (epxAlarm != null)
                _alarms[Key(epxAlarm)] = epxAlarm;
        }

        private void OnAlarmCleared(object alarm)
        {
            IEpxAlarm epxAlarm = alarm as IEpxAlarm;
            if (epxAlarm != null)
                _alarms.Remove(Key(epxAlarm));
        }
    }
}
