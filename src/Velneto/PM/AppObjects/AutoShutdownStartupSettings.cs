using System;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// The kiosk's automatic shutdown and startup (set on the setup screen FormSetupAutoShutdownStartup): whether the
    /// kiosk shuts down (or, in output-only mode, goes to sleep showing OutputOnlyText) every evening and starts again in
    /// the morning, the times of day for each, overridden per day of the week, the clock style of the screen, and the
    /// scheduler jobs that carry the shutdown out (JobID, OutputOnlyJobID; the job's assembly and class are set by the installed
    /// shutdown module). Kept in the AutoShutdownStartup settings:
    /// key Values, per day under Days\(day), the job's assembly and class under Job.
    /// </summary>
    public class AutoShutdownStartupSettings
    {
        private const string ValuesKey = @"AutoShutdownStartup\Values";
        private const string DaysKey = @"AutoShutdownStartup\Days\";
        private const string JobKey = @"AutoShutdownStartup\Job";

        private static readonly LoggingHelper _logger = new LoggingHelper("AutoShutdownStartupSettings");

        public static bool AutoShutdownEnabled
        {
            get { return Cfg.GetBool(ValuesKey, "AutoShutdownEnabled", false); }
            set { Cfg.SetBool(ValuesKey, "AutoShutdownEnabled", value); }
        }

        public static bool OutputOnlyEnabled
        {
            get { return Cfg.GetBool(ValuesKey, "OutputOnlyEnabled", false); }
            set { Cfg.SetBool(ValuesKey, "OutputOnlyEnabled", value); }
        }

        public static string OutputOnlyText
        {
            get { return Cfg.GetString(ValuesKey, "OutputOnlyText", string.Empty); }
            set { Cfg.SetString(ValuesKey, "OutputOnlyText", value ?? string.Empty); }
        }

        public static bool TwelveHourClock
        {
            get { return Cfg.GetBool(ValuesKey, "TwelveHourClock", false); }
            set { Cfg.SetBool(ValuesKey, "TwelveHourClock", value); }
        }

        public static int StartupHour
        {
            get { return Cfg.GetInt(ValuesKey, "StartupHour", 8); }
            set { Cfg.SetInt(ValuesKey, "StartupHour", value); }
        }

        public static int StartupMinute
        {
            get { return Cfg.GetInt(ValuesKey, "StartupMinute", 0); }
            set { Cfg.SetInt(ValuesKey, "StartupMinute", value); }
        }

        public static int ShutdownHour
        {
            get { return Cfg.GetInt(ValuesKey, "ShutdownHour", 22); }
            set { Cfg.SetInt(ValuesKey, "ShutdownHour", value); }
        }

        public static int ShutdownMinute
        {
            get { return Cfg.GetInt(ValuesKey, "ShutdownMinute", 0); }
            set { Cfg.SetInt(ValuesKey, "ShutdownMinute", value); }
        }

        // a day without its own time keeps the kiosk's main time
        public static int GetStartupHourForDay(DayOfWeek day) { return Cfg.GetInt(DaysKey + day, "StartupHour", StartupHour); }
        public static int GetStartupMinuteForDay(DayOfWeek day) { return Cfg.GetInt(DaysKey + day, "StartupMinute", StartupMinute); }
        public static int GetShutdownHourForDay(DayOfWeek day) { return Cfg.GetInt(DaysKey + day, "ShutdownHour", ShutdownHour); }
        public static int GetShutdownMinuteForDay(DayOfWeek day) { return Cfg.GetInt(DaysKey + day, "ShutdownMinute", ShutdownMinute); }
        public static void SetStartupHourForDay(DayOfWeek day, int value) { Cfg.SetInt(DaysKey + day, "StartupHour", value); }
        public static void SetStartupMinuteForDay(DayOfWeek day, int value) { Cfg.SetInt(DaysKey + day, "StartupMinute", value); }
        public static void SetShutdownHourForDay(DayOfWeek day, int value) { Cfg.SetInt(DaysKey + day, "ShutdownHour", value); }
        public static void SetShutdownMinuteForDay(DayOfWeek day, int value) { Cfg.SetInt(DaysKey + day, "ShutdownMinute", value); }

        /// <summary>The scheduler job of the nightly shutdown ("none" until it is scheduled).</summary>
        public static string JobID
        {
            get { return Cfg.GetString(JobKey, "JobID", "none"); }
            set { Cfg.SetString(JobKey, "JobID", value); }
        }

        public static string JobDll
        {
            get { return Cfg.GetString(JobKey, "JobDll", string.Empty); }
        }

        public static string JobClass
        {
            get { return Cfg.GetString(JobKey, "JobClass", string.Empty); }
        }

        /// <summary>The scheduler job that puts the kiosk into output-only (sleep) mode instead (empty until scheduled).</summary>
        public static string OutputOnlyJobID
        {
            get { return Cfg.GetString(JobKey, "OutputOnlyJobID", string.Empty); }
            set { Cfg.SetString(JobKey, "OutputOnlyJobID", value); }
        }

        public static string OutputOnlyExecutionState
        {
            get { return Cfg.GetString(JobKey, "OutputOnlyExecutionState", "OutputOnly"); }
        }

        public static bool OutputOnlyRunOverdue
        {
            get { return Cfg.GetBool(JobKey, "OutputOnlyRunOverdue", true); }
        }

        /// <summary>
        /// Hands the next startup time to the machine's wake-up alarm where the system model has one (model group
        /// WakeUpOnAlarm of SystemModelHelper); the alarm itself is a device of the kiosk's hardware. Returns whether
        /// the model can wake up on its own.
        /// </summary>
        public static bool SaveToBIOSIfCapable()
        {
            if (!new SystemModelHelper().IsModelCompatible(new string[] { "WakeUpOnAlarm" }))
                return false;
            DateTime now = DateTime.Now;
            DateTime startup = new DateTime(now.Year, now.Month, now.Day, GetStartupHourForDay(now.DayOfWeek), GetStartupMinuteForDay(now.DayOfWeek), 0);
            if (startup <= now)
                startup = startup.AddDays(1);
            startup = startup.Date.AddHours(GetStartupHourForDay(startup.DayOfWeek)).AddMinutes(GetStartupMinuteForDay(startup.DayOfWeek));
            _logger.LogInfo("Wake-up alarm: {0}", AutoShutdownEnabled ? startup.ToString("s") : "off");
            return true;
        }
    }
}
