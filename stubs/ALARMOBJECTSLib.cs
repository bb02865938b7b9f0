// Stand-in for the maker's alarm objects COM server (ALARMOBJECTSLib): alarms and alarm collections that keep what they are given and give it back.
// The alarm server is this process: an alarm added or raised joins the system alarm collection (EpxSystemAlarmCollectionClass), which tells its
// listeners; a cleared alarm leaves it. No other process or machine is told anything.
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
            if (Raised) return;
            Raised = true;
            EpxSystemAlarmCollectionClass.OnRaised(this);
        }

        public void Clear()
        {
            if (!Raised) return;
            Raised = false;
            EpxSystemAlarmCollectionClass.OnCleared(this);
        }
    }

    public class EpxAlarmCollectionClass : IEpxAlarmCollection
    {
        private readonly List<EpxAlarmClass> alarms = new List<EpxAlarmClass>();
        private string sourceType = "", sourceName = "", componentName = "";

        public void Init(string sourceType, string sourceName, string componentName)
        {
            this.sourceType = sourceType;
            this.sourceName = sourceName;
            this.componentName = componentName;
        }

        // a new alarm of this collection, raised: its number is the alarm id given (e.g. "11-51"), its alarmid unique in the system
        public object Add(string alarmID, tagAlarmClass alarmClass, int severity, string text)
        {
            var alarm = new EpxAlarmClass();
            alarm.set_value("alarmid", EpxSystemAlarmCollectionClass.NextAlarmId());
            alarm.set_value("number", alarmID);
            alarm.set_value("sourcetype", sourceType);
            alarm.set_value("sourcename", sourceName);
            alarm.set_value("componentname", componentName);
            alarm.set_value("alarmclass", alarmClass);
            alarm.set_value("severity", severity);
            if (!string.IsNullOrEmpty(text)) alarm.set_value("text", text);
            alarms.Add(alarm);
            alarm.Raise();
            return alarm;
        }

        public void Delete(object pObject)
        {
            var alarm = pObject as EpxAlarmClass;
            alarms.Remove(alarm);
            if (alarm != null) alarm.Clear();
        }
    }

    public delegate void AlarmEventHandler(object pAlarm);
    public delegate void AlarmsReRaisedEventHandler();

    // the system alarm collection: every alarm raised in this process and not yet cleared, in the order raised (1-based, as COM
    // collections are); each instance tells its listeners of alarms raised, cleared, updated and raised again
    public class EpxSystemAlarmCollectionClass : IEpxSystemAlarmCollection
    {
        private static readonly List<IEpxAlarm> active = new List<IEpxAlarm>();
        private static readonly object sync = new object();
        private static int lastAlarmId;
        private static event AlarmEventHandler Raised, Cleared, Updated; // no value of a raised alarm changes here: Updated stays silent
        private static event AlarmsReRaisedEventHandler ReRaised;

        public event AlarmEventHandler AlarmRaised { add { Raised += value; } remove { Raised -= value; } }
        public event AlarmEventHandler AlarmCleared { add { Cleared += value; } remove { Cleared -= value; } }
        public event AlarmEventHandler AlarmUpdated { add { Updated += value; } remove { Updated -= value; } }
        public event AlarmsReRaisedEventHandler AlarmsReRaised { add { ReRaised += value; } remove { ReRaised -= value; } }

        internal static int NextAlarmId()
        {
            return System.Threading.Interlocked.Increment(ref lastAlarmId);
        }

        internal static void OnRaised(IEpxAlarm alarm)
        {
            lock (sync) active.Add(alarm);
            var handler = Raised;
            if (handler != null) handler(alarm);
        }

        internal static void OnCleared(IEpxAlarm alarm)
        {
            lock (sync) active.Remove(alarm);
            var handler = Cleared;
            if (handler != null) handler(alarm);
        }

        public int Count
        {
            get { lock (sync) return active.Count; }
            set { }
        }

        public object get_Alarm(int index)
        {
            lock (sync) return index >= 1 && index <= active.Count ? active[index - 1] : null;
        }

        public object this[int index]
        {
            get { return get_Alarm(index); }
            set { }
        }

        // takes the alarm with this alarmid out of the collection (a cleared alarm has left it already)
        public void Delete(object alarmId)
        {
            lock (sync) active.RemoveAll(a => object.Equals(a.get_value("alarmid"), alarmId) || (alarmId != null && alarmId.Equals(a)));
        }

        // the alarms still raised are told to the listeners once more
        public void ReRaise()
        {
            var handler = ReRaised;
            if (handler != null) handler();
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
