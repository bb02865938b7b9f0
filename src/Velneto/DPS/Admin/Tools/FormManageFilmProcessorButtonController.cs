/*
 * Decides whether the film process control button is shown by combining three checks. The scanner
 * helper must report a healthy scanner and the current task's "task-info" object must report the
 * scanner available. Then CanLaunchUIP subscribes to the film scanner's FilmToFilesEvent, pings
 * the device and polls until enough events arrive. The event handler counts the events and clears
 * the display flag when a job looks active. The handler writes _nJobStatus and _bDisplay and the
 * polling loop reads them, so the handler must be subscribed before the wait and removed after it.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;          // necessary for sleep command to allow event handler to do it's work

using Velneto.RetailPlatform.Logging;
using Velneto.DPS.SupportHelpers;
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.DPS.ManageOrders;

using Velneto.DPS.Admin;
using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Fx35Endpoints;

namespace Velneto.DPS.Admin.Tools
{
    class FormManageFilmProcessorButtonController : GenericWorkflowButtonController
    {
        /// <summary>
        /// Number of FilmToFilesEvent callbacks the wait loop in CanLaunchUIP needs before it stops
        /// waiting.
        /// </summary>
        private const int NUMFILMSCANJOBS = 2;
        private LoggingHelper _log = new LoggingHelper("FormManageFilmProcessorButtonController");
        private Velneto.RetailPlatform.Fx35Endpoints.IFilmToFilesDeviceInterface _filmScannerDevice = null;
        /// <summary>
        /// Events received during the current CanLaunchUIP call, raised by the handler and reset to
        /// zero at the start of each call.
        /// </summary>
        private int _nJobStatus = 0;
        /// <summary>
        /// Stays true unless an event reports an active job or the wait times out.
        /// </summary>
        private bool _bDisplay = true;

        public FormManageFilmProcessorButtonController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator)
            : base(navigator)
        {
            try
            {
                // A failed lookup leaves the device null, so no events arrive and CanLaunchUIP
                // later times out and returns false.
                _filmScannerDevice = RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice("FX135FILMSCANNER") as IFilmToFilesDeviceInterface;
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception trying to get film scanner device {0}.", ex.ToString());
                _filmScannerDevice = null;
            }
        }

        /// <summary>
        /// Counts every event. An event with a job id above zero whose state is not one of the five
        /// listed states clears _bDisplay. For example, job 7 in any other state hides the button.
        /// </summary>
        private void _filmScannerDevice_FilmToFilesEvent(object sender, Fx35MachineState state, Fx35JobState status, Fx35JobError jobError, object o, int jobId)
        {
            ++_nJobStatus;
            if (jobId > 0 &&
                status != Fx35JobState.kFx35JobStateCompleted &&
                status != Fx35JobState.kFx35JobStateIntervention &&
                status != Fx35JobState.kFx35JobStateRelease &&
                status != Fx35JobState.kFx35JobStateUnknown &&
                status != Fx35JobState.kFx35JobStateRepairFailure)
            {
                _bDisplay = false;
            }
            Trace.WriteLine(string.Format("FilmToFilesEvent: machine state = {0}, job state = {1}, jobID = {2} #jobs = {3}.", state.ToString(), status.ToString(), jobId.ToString(), _nJobStatus.ToString()));
        }

        public override bool CanLaunchUIP()
        {
            bool retVal = true;
            bool bScannerEnabled = false;
            try
            {
                bScannerEnabled = FilmScannerHelper.Instance.IsScannerHealthy;
                ISession taskSession = SessionManager.Instance.GetTaskSession(base.State.TaskId);
                DPSTaskInfo taskInfo = (DPSTaskInfo)taskSession.GetBusinessObject("task-info");
                retVal = taskInfo.ScannerAvailable;
            }
            catch (Exception ex)
            {
                _log.LogErr("An error occurred while determining scanner availability. {0}", ex.ToString());

            }

            // scan for job events. We have to have two for the film process to be healthy
            _nJobStatus = 0;
            // Both shared values are reset here so events counted in an earlier call cannot
            // satisfy this one.
            _bDisplay = true;
            try
            {
                if (_filmScannerDevice != null)
                {
                    // Subscribing before Ping ensures the events it triggers are counted.
                    _filmScannerDevice.FilmToFilesEvent += new FilmToFilesEventDelegate(_filmScannerDevice_FilmToFilesEvent);
                    _filmScannerDevice.Ping();      // gets us some traffic to trigger any status
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while trying to get the status of the film scanner. {0}", ex.ToString());
            }
            int numAttempts = 0;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // wait for 5 seconds
                while (_nJobStatus < NUMFILMSCANJOBS)
                {
                    // Each pass sleeps 50 ms. After more than 100 passes, about five seconds, the
                    // loop gives up and hides the button.
                    Thread.Sleep(50);
                    ++numAttempts;
                    if (numAttempts > 100)
                    {
                        _bDisplay = false;
                        break;
                    }
                }
                if (_filmScannerDevice != null)
                {
                    // Removing a new delegate instance works because delegates with the same
                    // target and method compare equal. This keeps later events from changing the
                    // counters after the call returns.
                    _filmScannerDevice.FilmToFilesEvent -= new FilmToFilesEventDelegate(_filmScannerDevice_FilmToFilesEvent);
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occured while determining whether or not to display the Film Process Control button. {0}", ex.ToString());
                _bDisplay = false;
            }
            Cursor.Current = Cursors.Default;

            // Shows the button only when the scanner is healthy, task-info reports it available
            // and the event check left _bDisplay true.
            return ((bScannerEnabled) && (retVal != false) && (_bDisplay));
        }
    }
}
