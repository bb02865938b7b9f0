// Stand-in for the maker's alarm objects COM server (ALARMOBJECTSLib): alarms and alarm collections that keep what they are given and give it back.
// The alarm server is the machine's: an alarm added or raised joins the system alarm collection (EpxSystemAlarmCollectionClass), which tells its
// listeners; a cleared alarm leaves it. The raised alarms are kept in the alarm server's file ({alarm-server-data}\Alarms.txt, one alarm a
// line: its bags), which every process of the machine reads when it counts the alarms and, while it has listeners, every second: the alarms
// raised and cleared by the machine's other processes (the kiosk's devices, the station) reach its listeners too. Without that path an alarm
// stays in its process.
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
            if (Raised) EpxSystemAlarmCollectionClass.Store(this, true);
        }

        // the alarm as a line of the alarm server's file (its bags) and back; a read alarm stands raised
        internal string ToLine()
        {
            return string.Join("\t", bags.ConvertAll(b => System.Uri.EscapeDataString(b.Key) + "=" + System.Uri.EscapeDataString(System.Convert.ToString(b.Value))));
        }

        internal static EpxAlarmClass FromLine(string line)
        {
            var alarm = new EpxAlarmClass { Raised = true };
            foreach (string bag in line.Split('\t'))
            {
                int equals = bag.IndexOf('=');
                alarm.bags.Add(new KeyValuePair<string, object>(System.Uri.UnescapeDataString(bag.Substring(0, equals)), System.Uri.UnescapeDataString(bag.Substring(equals + 1))));
            }
            return alarm;
        }

        // a raised alarm the machine cleared elsewhere
        internal void Drop()
        {
            Raised = false;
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

    // the system alarm collection: every alarm raised on the machine and not yet cleared, in the order raised (1-based, as COM
    // collections are); each instance tells its listeners of alarms raised, cleared, updated and raised again
    public class EpxSystemAlarmCollectionClass : IEpxSystemAlarmCollection
    {
        private static readonly List<IEpxAlarm> active = new List<IEpxAlarm>();
        private static readonly object sync = new object();
        private static int lastAlarmId;
        private static event AlarmEventHandler Raised, Cleared, Updated; // no value of a raised alarm changes here: Updated stays silent
        private static event AlarmsReRaisedEventHandler ReRaised;
        private static System.Threading.Timer reader;

        public event AlarmEventHandler AlarmRaised { add { Raised += value; Listen(); } remove { Raised -= value; } }
        public event AlarmEventHandler AlarmCleared { add { Cleared += value; Listen(); } remove { Cleared -= value; } }
        public event AlarmEventHandler AlarmUpdated { add { Updated += value; } remove { Updated -= value; } }
        public event AlarmsReRaisedEventHandler AlarmsReRaised { add { ReRaised += value; } remove { ReRaised -= value; } }

        // unique on the machine: the process's id and its count of alarms
        internal static string NextAlarmId()
        {
            return System.Diagnostics.Process.GetCurrentProcess().Id + "." + System.Threading.Interlocked.Increment(ref lastAlarmId);
        }

        internal static void OnRaised(IEpxAlarm alarm)
        {
            lock (sync) { active.Add(alarm); Store((EpxAlarmClass)alarm, true); }
            var handler = Raised;
            if (handler != null) handler(alarm);
        }

        internal static void OnCleared(IEpxAlarm alarm)
        {
            lock (sync) { active.Remove(alarm); Store((EpxAlarmClass)alarm, false); }
            var handler = Cleared;   // told once the clear has returned, from another thread, as the server's own process tells it
            if (handler != null) System.Threading.ThreadPool.QueueUserWorkItem(state => handler(alarm));
        }

        // the alarm server's file; null without the path
        private static string File
        {
            get
            {
                string folder = Velneto.RetailPlatform.Config.PathAccessor.Qualify("{alarm-server-data}");
                return System.IO.Directory.Exists(folder) ? System.IO.Path.Combine(folder, "Alarms.txt") : null;
            }
        }

        // writes the alarm's line into the file (raised) or takes it out
        internal static void Store(EpxAlarmClass alarm, bool raised)
        {
            string file = File;
            if (file == null) return;
            lock (sync)
                using (var stream = Open(file))
                {
                    var lines = new List<string>(Read(stream));
                    string id = System.Convert.ToString(alarm.get_value("alarmid"));
                    int i = lines.FindIndex(line => System.Convert.ToString(EpxAlarmClass.FromLine(line).get_value("alarmid")) == id);
                    if (i >= 0) lines.RemoveAt(i);
                    if (raised) lines.Insert(i >= 0 ? i : lines.Count, alarm.ToLine());
                    stream.SetLength(0);
                    var writer = new System.IO.StreamWriter(stream);
                    foreach (string line in lines) writer.WriteLine(line);
                    writer.Flush();
                }
        }

        // the file, opened by this process alone (others wait for it)
        private static System.IO.FileStream Open(string file)
        {
            for (int attempt = 0; ; attempt++)
                try { return new System.IO.FileStream(file, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None); }
                catch (System.IO.IOException) when (attempt < 100) { System.Threading.Thread.Sleep(20); }
        }

        private static IEnumerable<string> Read(System.IO.FileStream stream)
        {
            var reader = new System.IO.StreamReader(stream);
            string line;
            while ((line = reader.ReadLine()) != null)
                if (line.Length > 0) yield return line;
            stream.Position = 0;
        }

        // takes in the alarms the machine's other processes raised and cleared since the file was last read, telling the listeners
        private static void ReadMachine()
        {
            string file = File;
            if (file == null) return;
            var raised = new List<IEpxAlarm>();
            var cleared = new List<IEpxAlarm>();
            lock (sync)
            {
                List<EpxAlarmClass> stored;
                using (var stream = Open(file))
                    stored = new List<string>(Read(stream)).ConvertAll(EpxAlarmClass.FromLine);
                var ids = stored.ConvertAll(a => System.Convert.ToString(a.get_value("alarmid")));
                cleared.AddRange(active.FindAll(a => !ids.Contains(System.Convert.ToString(a.get_value("alarmid")))));
                foreach (EpxAlarmClass alarm in cleared) { active.Remove(alarm); alarm.Drop(); }
                foreach (EpxAlarmClass alarm in stored)
                    if (!active.Exists(a => System.Convert.ToString(a.get_value("alarmid")) == System.Convert.ToString(alarm.get_value("alarmid"))))
                    {
                        active.Add(alarm);
                        raised.Add(alarm);
                    }
            }
            foreach (IEpxAlarm alarm in cleared) { var handler = Cleared; if (handler != null) handler(alarm); }
            foreach (IEpxAlarm alarm in raised) { var handler = Raised; if (handler != null) handler(alarm); }
        }

        private static void Listen()
        {
            lock (sync)
                if (reader == null && File != null)
                    reader = new System.Threading.Timer(delegate { try { ReadMachine(); } catch (System.Exception) { } }, null, 0, 1000);
        }

        public int Count
        {
            get { ReadMachine(); lock (sync) return active.Count; }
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
