using System;
using System.Collections.Generic;
using ALARMOBJECTSLib;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.AlarmHelper
{
    /// <summary>Told when an operator clears one of the alarms a source raised, with the choice taken.</summary>
    public interface IAlarmHelperCB
    {
        void AlarmClearedCallback(string alarmId, string alarmChoice);
    }

    /// <summary>IAlarmHelperCB that is also told which source the cleared alarm came from.</summary>
    public interface IAlarmHelperCB2 : IAlarmHelperCB
    {
        void AlarmClearedCallback2(string alarmId, string alarmChoice, string alarmSource);
    }

    public interface IAlarmHelper
    {
        bool Init(string sourceType, string sourceName, string componentName, IAlarmHelperCB callback);
        bool RaiseAlarm(string alarmId, string[] choices, tagAlarmClass alarmClass, string[] names = null, object[] values = null);
        bool RaiseError(string alarmId, string[] choices = null, string[] names = null, object[] values = null);
        bool RaiseWarning(string alarmId, string[] choices = null, string[] names = null, object[] values = null);
        bool RaiseInformation(string alarmId, string[] choices = null, string[] names = null, object[] values = null);
        bool ClearAlarm(string alarmId);
    }

    public interface IAlarmHelper2 : IAlarmHelper
    {
        bool UpdateAlarm(string alarmId, string[] choices, string[] names, object[] values);
    }

    public interface IAlarmHelper3 : IAlarmHelper2
    {
        int AlarmCount { get; }
    }

    /// <summary>
    /// Raises and clears the alarms of one alarm source (a device, a service) and keeps the ones that stand,
    /// each with its class, its choices and its name/value bag, in the alarm server (ALARMOBJECTSLib: the source's alarm
    /// collection, whose alarms join the machine's system alarm collection, listed on the order station's Alarms tab).
    /// Every raise and clear is logged under the source's name.
    /// </summary>
    public class AlarmHelper : IAlarmHelper3
    {
        private class RaisedAlarm
        {
            public tagAlarmClass AlarmClass;
            public string[] Choices;
            public string[] Names;
            public object[] Values;
            public EpxAlarmClass Alarm;
        }

        private readonly Dictionary<string, RaisedAlarm> _alarms = new Dictionary<string, RaisedAlarm>();
        private LoggingHelper _log = new LoggingHelper("AlarmHelper");
        private string _sourceName;
        private IAlarmHelperCB _callback;
        private readonly EpxAlarmCollectionClass _collection = new EpxAlarmCollectionClass();

        public bool Init(string sourceType, string sourceName, string componentName, IAlarmHelperCB callback)
        {
            _collection.Init(sourceType, sourceName, componentName);
            _sourceName = sourceName;
            _callback = callback;
            _log = new LoggingHelper(componentName ?? "AlarmHelper");
            return true;
        }

        public bool RaiseAlarm(string alarmId, string[] choices, tagAlarmClass alarmClass, string[] names = null, object[] values = null)
        {
            ClearAlarm(alarmId);
            EpxAlarmClass alarm = (EpxAlarmClass)_collection.Add(alarmId, alarmClass, 0, null);
            SetBags(alarm, choices, names, values);
            lock (_alarms)
            {
                _alarms[alarmId] = new RaisedAlarm { AlarmClass = alarmClass, Choices = choices, Names = names, Values = values, Alarm = alarm };
            }
            _log.LogWarn("Alarm {0} raised by {1} ({2}){3}", alarmId, _sourceName, alarmClass, Bag(names, values));
            return true;
        }

        public bool RaiseError(string alarmId, string[] choices = null, string[] names = null, object[] values = null)
        {
            return RaiseAlarm(alarmId, choices, tagAlarmClass.kServiceAlarmClass, names, values);
        }

        public bool RaiseWarning(string alarmId, string[] choices = null, string[] names = null, object[] values = null)
        {
            return RaiseAlarm(alarmId, choices, tagAlarmClass.AlarmClass_WARNING, names, values);
        }

        public bool RaiseInformation(string alarmId, string[] choices = null, string[] names = null, object[] values = null)
        {
            return RaiseAlarm(alarmId, choices, tagAlarmClass.kOperatorAlarmClass, names, values);
        }

        /// <summary>Replaces the bag of a standing alarm; false when the alarm does not stand.</summary>
        public bool UpdateAlarm(string alarmId, string[] choices, string[] names, object[] values)
        {
            lock (_alarms)
            {
                RaisedAlarm alarm;
                if (!_alarms.TryGetValue(alarmId, out alarm))
                    return false;
                alarm.Choices = choices;
                alarm.Names = names;
                alarm.Values = values;
                SetBags(alarm.Alarm, choices, names, values);
            }
            _log.LogInfo("Alarm {0} of {1} updated{2}", alarmId, _sourceName, Bag(names, values));
            return true;
        }

        /// <summary>Takes the alarm down; false when it did not stand.</summary>
        public bool ClearAlarm(string alarmId)
        {
            RaisedAlarm alarm = null;
            lock (_alarms)
            {
                if (alarmId != null && _alarms.TryGetValue(alarmId, out alarm))
                    _alarms.Remove(alarmId);
            }
            if (alarm == null)
                return false;
            _collection.Delete(alarm.Alarm);
            _log.LogInfo("Alarm {0} of {1} cleared", alarmId, _sourceName);
            return true;
        }

        public int AlarmCount
        {
            get { lock (_alarms) return _alarms.Count; }
        }

        // the alarm's bags: its name/value pairs, the number of its choices and each choice (choice0...)
        private static void SetBags(EpxAlarmClass alarm, string[] choices, string[] names, object[] values)
        {
            alarm.set_value("choicecount", choices == null ? 0 : choices.Length);
            for (int i = 0; choices != null && i < choices.Length; i++)
                alarm.set_value("choice" + i, choices[i]);
            for (int i = 0; names != null && values != null && i < names.Length && i < values.Length; i++)
                alarm.set_value(names[i], values[i]);
        }

        private static string Bag(string[] names, object[] values)
        {
            if (names == null || values == null)
                return "";
            List<string> pairs = new List<string>();
            for (int i = 0; i < names.Length && i < values.Length; i++)
                pairs.Add(names[i] + "=" + values[i]);
            return ": " + string.Join(", ", pairs.ToArray());
        }
    }
}
