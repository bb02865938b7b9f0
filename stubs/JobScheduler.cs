// Stand-in for the kiosk's job scheduler (Velneto.PM.JobScheduler, the service that runs the kiosk's timed jobs, such
// as the nightly shutdown, from their assemblies): it keeps the jobs it is given (assembly, class, arguments, execution
// state, schedule, frozen or not) in the JobScheduler settings, works out each job's next run from its schedule and the
// clock, and starts none of them.
using System;
using System.Globalization;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.JobScheduler
{
    public enum ScheduleUnit
    {
        Weeks
    }

    /// <summary>A job's schedule: from Start until End, at TimeOfDay, every Interval Units.</summary>
    public class Schedule
    {
        public Schedule(DateTime start, DateTime end, DateTime timeOfDay, ScheduleUnit unit, int interval)
        {
            Start = start;
            End = end;
            TimeOfDay = timeOfDay.TimeOfDay;
            Unit = unit;
            Interval = interval < 1 ? 1 : interval;
        }

        public DateTime Start { get; private set; }
        public DateTime End { get; private set; }
        public TimeSpan TimeOfDay { get; private set; }
        public ScheduleUnit Unit { get; private set; }
        public int Interval { get; private set; }

        /// <summary>The first run at or after 'from' (DateTime.MaxValue when the schedule has ended).</summary>
        public DateTime NextRun(DateTime from)
        {
            DateTime first = Start.Date + TimeOfDay;
            if (first < Start)
                first = first.AddDays(1);
            if (first >= from)
                return first <= End ? first : DateTime.MaxValue;
            double days = 7.0 * Interval;
            long periods = (long)Math.Ceiling((from - first).TotalDays / days);
            DateTime next = first.AddDays(periods * days);
            return next <= End ? next : DateTime.MaxValue;
        }
    }

    public class JobScheduler
    {
        private const string JobsKey = @"JobScheduler\Jobs\";
        private static readonly JobScheduler _instance = new JobScheduler();
        private static readonly object _lock = new object();

        public static JobScheduler Instance
        {
            get { return _instance; }
        }

        public bool JobScheduled(Guid jobID)
        {
            return Cfg.KeyExists(JobsKey + jobID.ToString("D"));
        }

        public Guid ScheduleClassJob(string assembly, string className, object[] arguments, string executionState, Schedule schedule, bool runOverdue)
        {
            Guid jobID = Guid.NewGuid();
            string key = JobsKey + jobID.ToString("D");
            lock (_lock)
            {
                Cfg.SetString(key, "Assembly", assembly ?? string.Empty);
                Cfg.SetString(key, "Class", className ?? string.Empty);
                Cfg.SetString(key, "Arguments", arguments == null ? string.Empty : string.Join("|", Array.ConvertAll(arguments, a => Convert.ToString(a, CultureInfo.InvariantCulture))));
                Cfg.SetString(key, "ExecutionState", executionState ?? string.Empty);
                Cfg.SetBool(key, "Frozen", false);
                WriteSchedule(key, schedule, runOverdue);
            }
            return jobID;
        }

        public void ModifyScheduledJob(Guid jobID, Schedule schedule, bool runOverdue)
        {
            string key = ExistingJob(jobID);
            lock (_lock)
                WriteSchedule(key, schedule, runOverdue);
        }

        public void FreezeJob(Guid jobID)
        {
            Cfg.SetBool(ExistingJob(jobID), "Frozen", true);
        }

        public void ThawJob(Guid jobID)
        {
            Cfg.SetBool(ExistingJob(jobID), "Frozen", false);
        }

        /// <summary>Works out every job's next run again from the clock (after the date, time or time zone changed).</summary>
        public void ResetScheduledJobs()
        {
            string[] ids = Cfg.GetSubKeyNames(JobsKey.TrimEnd('\\')) ?? new string[0];
            lock (_lock)
            {
                foreach (string id in ids)
                {
                    string key = JobsKey + id;
                    Cfg.SetString(key, "NextRun", ToText(ReadSchedule(key).NextRun(DateTime.Now)));
                }
            }
        }

        private static string ExistingJob(Guid jobID)
        {
            string key = JobsKey + jobID.ToString("D");
            if (!Cfg.KeyExists(key))
                throw new ArgumentException("No such job: " + jobID, "jobID");
            return key;
        }

        private static void WriteSchedule(string key, Schedule schedule, bool runOverdue)
        {
            Cfg.SetString(key, "Start", ToText(schedule.Start));
            Cfg.SetString(key, "End", ToText(schedule.End));
            Cfg.SetString(key, "TimeOfDay", schedule.TimeOfDay.ToString("c"));
            Cfg.SetString(key, "Unit", schedule.Unit.ToString());
            Cfg.SetInt(key, "Interval", schedule.Interval);
            Cfg.SetBool(key, "RunOverdue", runOverdue);
            Cfg.SetString(key, "NextRun", ToText(schedule.NextRun(DateTime.Now)));
        }

        private static Schedule ReadSchedule(string key)
        {
            DateTime start = DateTime.Parse(Cfg.GetString(key, "Start"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            DateTime end = DateTime.Parse(Cfg.GetString(key, "End"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            DateTime time = DateTime.MinValue + TimeSpan.Parse(Cfg.GetString(key, "TimeOfDay"), CultureInfo.InvariantCulture);
            ScheduleUnit unit = (ScheduleUnit)Enum.Parse(typeof(ScheduleUnit), Cfg.GetString(key, "Unit"));
            return new Schedule(start, end, time, unit, Cfg.GetInt(key, "Interval", 1));
        }

        private static string ToText(DateTime value)
        {
            return value.ToString("s", CultureInfo.InvariantCulture);
        }
    }
}
