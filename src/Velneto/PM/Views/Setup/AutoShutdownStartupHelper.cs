/*
 * Keeps two scheduler jobs in step with the auto shutdown settings: a weekly shutdown job and an
 * output-only job, both set to the configured shutdown hour and minute. For each job, the ID
 * stored in the settings is reused if the scheduler still knows it. Otherwise a new job is
 * scheduled and its ID is written back to the settings. The enable switches then leave at most one
 * of the two jobs thawed. RescheduleShutdownStartup updates both jobs, writes the wake-up alarm to
 * the BIOS where supported, and only then clears the changed flag.
 */
using System;
using Velneto.PM.AppObjects;
using Velneto.PM.JobScheduler;

namespace Velneto.PM.Views.Setup
{
    public class AutoShutdownStartupHelper
    {
        static private void UpdateAutoShutdownJob()
        {
            Velneto.PM.JobScheduler.JobScheduler js = Velneto.PM.JobScheduler.JobScheduler.Instance;
            Guid jobID;
            DateTime startDate = System.DateTime.Now;
            DateTime endDate = System.DateTime.MaxValue;
            // Only the hour and minute matter here; the date part is a placeholder of year 1.
            DateTime jobTime = new DateTime(1, 1, 1,
                AutoShutdownStartupSettings.ShutdownHour,
                AutoShutdownStartupSettings.ShutdownMinute, 0);
            Schedule sched = new Schedule(startDate, endDate, jobTime, ScheduleUnit.Weeks, 1);

            string id = AutoShutdownStartupSettings.JobID;
            // The case-insensitive text "none" marks that no job exists yet; any other value is
            // parsed as a Guid, so a malformed ID throws instead of scheduling.
            if (String.Compare(id, "none", true) == 0 || !js.JobScheduled(new Guid(AutoShutdownStartupSettings.JobID)))
            {
                jobID = js.ScheduleClassJob(
                    AutoShutdownStartupSettings.JobDll,
                    AutoShutdownStartupSettings.JobClass,
                    null,
                    "ForceIdleForShutdown",
                    sched,
                    false);
                AutoShutdownStartupSettings.JobID = jobID.ToString();
            }
            else
            {
                jobID = new Guid(id);
                // Modifying keeps the same Guid, so the stored JobID stays valid without being
                // rewritten.
                js.ModifyScheduledJob(jobID, sched, false);
            }

            // The shutdown job runs only with auto shutdown on and output-only off; otherwise it
            // is frozen rather than removed, so its ID can be reused later.
            if (AutoShutdownStartupSettings.AutoShutdownEnabled && !AutoShutdownStartupSettings.OutputOnlyEnabled)
                js.ThawJob(jobID);
            else
                js.FreezeJob(jobID);
        }

        static private void UpdateOutputOnlyJob()
        {
            Velneto.PM.JobScheduler.JobScheduler js = Velneto.PM.JobScheduler.JobScheduler.Instance;
            Guid jobID;
            DateTime startDate = System.DateTime.MaxValue;
            DateTime jobTime = new DateTime(1, 1, 1,
                AutoShutdownStartupSettings.ShutdownHour,
                AutoShutdownStartupSettings.ShutdownMinute, 0);
            Schedule sched = new Schedule(jobTime, startDate, jobTime, ScheduleUnit.Weeks, 1);

            string id = AutoShutdownStartupSettings.OutputOnlyJobID;
            // Here a null or empty stored ID means no job yet, not the text "none".
            if (String.IsNullOrEmpty(id) || !js.JobScheduled(new Guid(id)))
            {
                jobID = js.ScheduleClassJob(
                   "Velneto.PM.OutputOnlyMode",
                   "Velneto.PM.OutputOnlyMode.OutputOnlyTask",
                   null, 
                   AutoShutdownStartupSettings.OutputOnlyExecutionState,
                   sched,
                   AutoShutdownStartupSettings.OutputOnlyRunOverdue);
                AutoShutdownStartupSettings.OutputOnlyJobID = jobID.ToString();
            }
            else
            {
                jobID = new Guid(id);
                js.ModifyScheduledJob(jobID, sched, AutoShutdownStartupSettings.OutputOnlyRunOverdue);
            }

            // This is the opposite of the shutdown job's output-only condition, so both jobs are
            // never thawed together.
            if (AutoShutdownStartupSettings.AutoShutdownEnabled && AutoShutdownStartupSettings.OutputOnlyEnabled)
                js.ThawJob(jobID);
            else
                js.FreezeJob(jobID);
        }

        static public void updateJobInScheduler()
        {
            UpdateAutoShutdownJob();
            UpdateOutputOnlyJob();
        }

        /// <summary>Set by the setup screen when the auto shutdown switch differs from the saved setting.</summary>
        static public bool AutoShutdownEnabledChanged;

        /// <summary>After the settings were saved: the scheduler jobs and the wake-up alarm follow them.</summary>
        static public void RescheduleShutdownStartup()
        {
            // The jobs are updated before the BIOS alarm is written, and the changed flag is
            // cleared only after both steps finish.
            updateJobInScheduler();
            AutoShutdownStartupSettings.SaveToBIOSIfCapable();
            AutoShutdownEnabledChanged = false;
        }

        /// <summary>Before a manual shutdown: the wake-up alarm is set to the next startup time.</summary>
        static public void RescheduleStartupForShutdownNow()
        {
            // Only the wake-up alarm is refreshed; the scheduler jobs and the changed flag are
            // left as they are.
            AutoShutdownStartupSettings.SaveToBIOSIfCapable();
        }
    }
}
