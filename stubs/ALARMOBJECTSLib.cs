// Stand-in for the maker's alarm objects COM server (ALARMOBJECTSLib): alarms and alarm collections that keep what they are given and give it back; no alarm server is told anything.
using System.Collections.Generic;

namespace ALARMOBJECTSLib
{
    public enum tagAlarmClass { kOperatorAlarmClass, kServiceAlarmClass, AlarmClass_WARNING, ALARM_CLASS_ATTENTION, ALARM_CLASS_NETWORK }

    public interface IEpxAlarm
    {
        void Clear();
        int Count { get; set; }
        void Raise();
        object get_Item(int i);
        object get_value(string bag);
    }

    public interface IEpxAlarm2
    {
        void get_Item2(int index, ref string bagName, ref object o);
    }

    public interface IEpxAlarmCollection
    {
        object Add(string alarmID, tagAlarmClass alarmClass, int p2, string p3);
        void Delete(object pObject);
        void Init(string sourceType, string sourceName, string componentName);
    }

    public interface IEpxSystemAlarmCollection
    {
        int Count { get; set; }
        void Delete(object alarmId);
        object get_Alarm(int index);
        object this[int p0] { get; set; }
    }

    // an alarm: its value bags by name, in the order they were set
    public class EpxAlarmClass : IEpxAlarm, IEpxAlarm2
    {
        private readonly List<KeyValuePair<string, object>> bags = new List<KeyValuePair<string, object>>();

        public bool Raised { get; private set; }

        public int Count
        {
            get { return bags.Count; }
            set { }
        }

        public void set_value(string bag, object value)
        {
            int i = bags.FindIndex(b => b.Key == bag);
            if (i >= 0) bags[i] = new KeyValuePair<string, object>(bag, value);
            else bags.Add(new KeyValuePair<string, object>(bag, value));
        }

        public object get_value(string bag)
        {
            int i = bags.FindIndex(b => b.Key == bag);
            return i >= 0 ? bags[i].Value : null;
        }

        public object get_Item(int i)
        {
            return bags[i].Value;
        }

        public void get_Item2(int index, ref string bagName, ref object o)
        {
            bagName = bags[index].Key;
            o = bags[index].Value;
        }

        public void Raise()
        {
            Raised = true;
        }

        public void Clear()
        {
            Raised = false;
        }
    }

    public class EpxAlarmCollectionClass : IEpxAlarmCollection
    {
        private readonly List<EpxAlarmClass> alarms = new List<EpxAlarmClass>();
        private string source = "";

        public void Init(string sourceType, string sourceName, string componentName)
        {
            source = sourceType + "/" + sourceName + "/" + componentName;
        }

        // a new alarm of this collection, carrying its id, number and source
        public object Add(string alarmID, tagAlarmClass alarmClass, int number, string text)
        {
            var alarm = new EpxAlarmClass();
            alarm.set_value("alarmid", alarmID);
            alarm.set_value("number", number);
            alarm.set_value("sourcename", source);
            alarm.set_value("alarmclass", alarmClass);
            if (!string.IsNullOrEmpty(text)) alarm.set_value("text", text);
            alarms.Add(alarm);
            return alarm;
        }

        public void Delete(object pObject)
        {
            alarms.Remove(pObject as EpxAlarmClass);
        }
    }

    // the number of choices an alarm offers (its "choicecount" bag) and the one picked; no choice texts here
    public class EpxAlarmResponseHelperClass
    {
        private IEpxAlarm alarm;

        public string SelectedChoice { get; private set; }

        public void Init(IEpxAlarm pAlarm)
        {
            alarm = pAlarm;
        }

        public int GetChoiceCount()
        {
            object n = alarm == null ? null : alarm.get_value("choicecount");
            return n == null ? 0 : System.Convert.ToInt32(n);
        }

        public string GetChoice(int i)
        {
            return null;
        }

        public void SetSelectedChoice(string alarmresponsetoken)
        {
            SelectedChoice = alarmresponsetoken;
        }
    }

    public class EpxAlarmResponseHelper : EpxAlarmResponseHelperClass
    {
    }
}
