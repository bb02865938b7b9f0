/*
 * Runs a background time synchronization as one startup step and reports the outcome through two
 * events. StartStartup calls TimeSync.Instance.SyncBackground, then raises StartupProgress at 100
 * percent for the "Service.TimeSync" phase, followed by StartupDone, both carrying the sync
 * result. An exception from the sync is logged and reported as a failure instead of propagating to
 * the caller.
 */
using System;

using Velneto.RetailPlatform.RpCommonCode;

namespace Velneto.PM.AppObjects
{
	public class TimeSyncStartupModule : IStartupModule
	{
		private Velneto.RetailPlatform.Logging.LoggingHelper _log;

		public TimeSyncStartupModule()
		{
		}

		#region IStartupModule Members

		public event StartupDone StartupDone;
		public event StartupProgress StartupProgress;

		public void StartStartup()
		{
            bool success = false;

			try
			{
				success = TimeSync.Instance.SyncBackground();
                
            }
            catch(Exception exc)
            {
                // The logger is created only on this failure path and released right after the
                // entry is written.
                _log = new Velneto.RetailPlatform.Logging.LoggingHelper("TimeSyncStartupModule");
				_log.LogEvent(Velneto.RetailPlatform.Logging.EventSeverity.Error, "Problem starting time synchonizer. Exception Log: {0}", exc.ToString());
                    _log = null;
                RaiseStartupProgress(100, "Service.TimeSync", false);
                RaiseStartupDone(false);
                return;
            }
			// Notify others that we are done
            RaiseStartupProgress(100, "Service.TimeSync", success);
            RaiseStartupDone(success);
		}

		private void RaiseStartupProgress(int percent, string phase, bool phaseSuccessful)
		{
			// An event with no subscribers is null, so raising is skipped.
			if (StartupProgress != null)
				StartupProgress(percent, phase, phaseSuccessful);
		}

		private void RaiseStartupDone(bool success)
		{
			if (StartupDone != null)
				StartupDone(success);
		}

		#endregion
	}
}
