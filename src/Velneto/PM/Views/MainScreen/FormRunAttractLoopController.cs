/*
 * Decides whether the attract loop is shown, runs it as an external process on a background
 * delegate, and cleans up once that process ends. InitializeKioskFormView returns KioskFormView
 * only after checking the order monitors, held orders, hardware changes and configuration; every
 * other branch redirects or hands off and returns CommandProcessed. StartAttractLoop prepares
 * preferences, media detection and barcode listening, then runs RunAttractLoop asynchronously with
 * AttractLoopExit as its completion callback. RunAttractLoop blocks on the process, so killing it
 * through AttractLoopMonitor, after detected media or from LeavingForm, is what lets
 * AttractLoopExit run. AttractLoopDismissed is raised from both KillAttractLoop and
 * AttractLoopExit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Text;
using Microsoft.ApplicationBlocks.UIProcess;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;

using Velneto.PM.OrderManagementSupport;

using Velneto.RetailPlatform.PrintScanner;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Config;

using Velneto.PM.AppObjects;
using Velneto.PM.DeviceControllers;

using Velneto.PM.TaskEndManagement;

namespace Velneto.PM.Views.MainScreen
{
    /// <summary>
    /// Provides the Controller logic specific to the FormRunAttractLoop.
    /// </summary>
    public class FormRunAttractLoopController : AppLaunchingController,
                FormRunAttractLoop.IController
    {
        Velneto.RetailPlatform.Logging.LoggingHelper _log =
           new Velneto.RetailPlatform.Logging.LoggingHelper("FormRunAttractLoopController");

        /// <summary>
        /// Default constructor
        /// </summary>
        public FormRunAttractLoopController(Navigator navigator)
            : base(navigator)
        {
            try
            {

                IDevice[] mediaDetect =
                  DeviceManager.Instance.GetDevices(typeof(IMediaDetectionDevice));

                // Only the first registered device is used; if the lookup yields no device,
                // indexing throws and the catch leaves _mediaDetection null, which
                // StartMediaDetection later logs as an error.
                _mediaDetection = (IMediaDetectionDevice)mediaDetect[0];
            }
            catch (Exception)
            {
                _log.LogWarn("Failed to retrieve media detection device");
                _mediaDetection = null;
            }
        }

        /// <summary>
        /// Initialize in case there is an error from the previous device.
        /// </summary>
        /// <returns>Indicates whether to flow next or display the view</returns>
        public ViewChange InitializeKioskFormView()
        {
            // An error state or an entered-code state skips the attract loop entirely and
            // redirects to the action's navigate value.
            if ((OmButtonMonitor.Instance.CurrentState == OmSystemState.OmErr) ||
                (OmButtonMonitor.Instance.CurrentState == OmSystemState.OmEnterCode))
            {
                if (OmButtonMonitor.Instance.CurrentState == OmSystemState.OmEnterCode)
                {
                    // Two-tone notification - stop then play new order sound.
                    if (AlarmSoundHelper.Instance.IsEnabled)
                    {
                        AlarmSoundHelper.Instance.StopSound("N2ROrder");
                        AlarmSoundHelper.Instance.StartSound("N2ROrder");
                    }
                }

                // redirect to enter Order Code form
                this.Redirect(ActionNavigateValue);
                // CommandProcessed tells the caller that navigation has already been handled, so
                // this view is not displayed.
                return ViewChange.CommandProcessed;
            }

            // The module status is compared case-insensitively, so "Enabled" or "ENABLED" both
            // match; a missing value or any other text skips the held-order scan.
            String isRubyEnabled = Cfg.GetString("Net2RetailDynamic\\ModuleStatus", "N2R-FS");
            if (isRubyEnabled != null && isRubyEnabled.ToLower().Equals("enabled"))
            {
                OmCribCollection cribs = OmCribMonitor.Instance.ActiveOrders;
                bool foundOrderInHeldState = false;
                // The loop does not stop at the first match; the flag is true if any active order
                // is in the held state.
                for (int i = 0; i < cribs.Count; i++)
                {
                    BravoNex.CribState cState = cribs[i].State;
                    if (cState == BravoNex.CribState.ECS_HELD)
                    {
                        foundOrderInHeldState = true;
                    }
                }

                if (foundOrderInHeldState == true)
                {
                    // The crib monitor is moved to OmEnterCode before redirecting, so the
                    // order-code flow starts in that state.
                    OmCribMonitor.Instance.CurrentState = OmSystemState.OmEnterCode;

                    // Play new order sound.
                    if (AlarmSoundHelper.Instance.IsEnabled)
                    {
                        AlarmSoundHelper.Instance.StartSound("N2ROrder");
                    }

                    // redirect to enter Order Code form
                    this.Redirect(ActionNavigateValue);
                    return ViewChange.CommandProcessed;
                }
            }

            // Check whether the hardware has been changed
            // before jumping into attract loop.
            if ((DeviceMonitor.Instance.Changes == true) &&
                (UserModeSettings.IsEnabled("UM_ENHANCED_COMPONENT_DETECTION")))
            {
                // With enhanced component detection on, a hardware change hands control to the
                // top-level health-check action instead of redirecting from this view.
                TaskEndMonitor.TopLevelAction("TriggeredHealthChecks");
                return ViewChange.CommandProcessed;
            }

            // The loop is skipped when turned off, or when segments are required and none is
            // enabled; for example, with no RequireEnabledSegments value (default true) and no
            // segment having PromoEnabled true, this branch runs.
            if ((!UserModeSettings.IsEnabled("UM_SHOW_ATTRACT_LOOP")) ||
                (RequireEnabledSegments && !AnyAttractLoopSegmentsEnabled))
            {
                this.Redirect(ActionNavigateValue);
                // The timeout helper is started only on this skip path, after the redirect has
                // been issued.
                StartTimeOutProcess();
                return ViewChange.CommandProcessed;
            }

            return ViewChange.KioskFormView;
        }

        /// <summary>
        /// Starts the attract loop, and sets things up. 
        /// </summary>
        public void StartAttractLoop()
        {
            // The language is reset to primary before preferences are written, so RunAttractLoop
            // looks up its script under the primary language.
            Languages.Current = Languages.Primary;
            SetAttractLoopPreferences();
            StartMediaDetection();
            ListenToBarcodes = true;
            EnteringForm();
                        
            // Start run attract loop thread
            EventHandler attractLoopStarter = new EventHandler(RunAttractLoop);
            AsyncCallback cb = new AsyncCallback(AttractLoopExit);
            // The delegate runs RunAttractLoop on a thread-pool thread and passes itself as
            // AsyncState, so AttractLoopExit can cast it back and call EndInvoke.
            attractLoopStarter.BeginInvoke(this, null, cb, attractLoopStarter);
        }

        /// <summary>
        /// Runs the attract loop until it is externally terminated or it
        /// exits on its own accord. When this function terminates, the menu is 
        /// displayed.
        /// </summary>
        public void RunAttractLoop(object sender, EventArgs e)
        {
            // The script is looked up by the current language name, falling back to the "Default"
            // entry, and its path is qualified the same way StartTimeOutProcess qualifies its
            // executable path.
            string attractLoopScript = Cfg.GetString("AttractLoop\\CommandByLanguage", Languages.Current);
            if (attractLoopScript == null)
            {
                attractLoopScript = Cfg.GetString("AttractLoop\\CommandByLanguage", "Default");
            }
            attractLoopScript = PathAccessor.Qualify(attractLoopScript);

            // The attract-loop volume stays in effect until AttractLoopExit restores the system
            // volume.
            AudioHelper.SetVolumeForAttractLoop();

            try
            {
                Process process = Process.Start(attractLoopScript);
                // Publishing the process lets AttractLoopMonitor report it as running and kill it
                // from other threads, which ends the WaitForExit below.
                AttractLoopMonitor.AttractLoopProcess = process;

                // This blocks the worker thread until the process exits or is killed; the
                // asynchronous completion callback runs only after that.
                process.WaitForExit();
                process.Dispose();
            }
            catch (Win32Exception)
            {
                // Only launch failures of this type are logged here; any other exception is
                // captured by the asynchronous call and rethrown by EndInvoke in AttractLoopExit.
                _log.LogErr("RunAttractLoop failed to run {0}", attractLoopScript);
            }

            // The reference is cleared after both a normal exit and a failed launch.
            AttractLoopMonitor.AttractLoopProcess = null;
        }

        /// <summary>
        /// Start timeout process if it is not runing already.
        /// </summary>
        public void StartTimeOutProcess()
        {
            // The lookup uses the process name without the ".exe" extension; a new instance is
            // started only when none is running and the executable exists, otherwise nothing is
            // launched.
            Process[] processes = Process.GetProcessesByName("timed_out");
            if (processes.Length == 0)
            {
                string filePath = "{system-base-root}\\ZALSALIO\\bin\\timed_out.exe";
                string file = PathAccessor.Qualify(filePath);

                if (File.Exists(file))
                {

                    ProcessStartInfo startInfo = new ProcessStartInfo();
                    startInfo.CreateNoWindow = true;
                    startInfo.UseShellExecute = false;
                    startInfo.FileName = file;
                    startInfo.WindowStyle = ProcessWindowStyle.Minimized;
                    Process.Start(startInfo);
                }
            }

            // Each Process returned by the lookup holds a handle and is disposed here; when none
            // were found this loop does nothing.
            foreach (Process proc in processes)
            {
                proc.Dispose();
            }
        }

        /// <summary>
        /// Sets the attract loop preferences specific to the attract loop.
        /// </summary>
        private void SetAttractLoopPreferences()
        {
            System.Xml.XmlDocument prefXml = PreferencesHelper.OpenPreferencesFile();
            // If the preferences file cannot be opened, no attract-loop preference is changed.
            if (prefXml == null) return;

            try
            {
                // All setters edit the same in-memory document, which is saved only after every
                // one succeeds; an exception from any of them is logged and leaves the file
                // unsaved.
                PreferencesHelper.SetLanguageForAttractLoop(prefXml);
                PreferencesHelper.SetKPTFlagForAttractLoop(prefXml);
                PreferencesHelper.SetDebugFlag(prefXml);
                PreferencesHelper.SetSlidesForAttractLoop(prefXml);
                PreferencesHelper.SetThermalFlagForAttractLoop(prefXml);
                PreferencesHelper.SetJalvaViaForAttractLoop(prefXml);

                PreferencesHelper.SavePreferencesFile(prefXml);
            }
            catch (Exception exception)
            {
                _log.LogErr("Error updating attract loop preferences file: " + exception.ToString());
            }
        }

        /// <summary>
        /// Posted when the user wants to dismiss the attractloop
        /// </summary>
        public event EventHandler AttractLoopDismissed;

        /// <summary>
        /// Called by the asynchronous thread that is running the attract loop once it has completed execution.
        /// </summary>
        /// <param name="result">The asynchronous result</param>
        public void AttractLoopExit(IAsyncResult result)
        {
            // This callback runs on the worker thread after RunAttractLoop returns, so media-event
            // unsubscription and volume restore happen off the UI thread.
            StopMediaDetection();
            base.LeavingForm();

            // The scanner warm-up is not awaited, so the dismissed event is raised without waiting
            // for PrepForUsage to finish.
            Task resetScanner = new Task(Reset_WarmupScanner);
            resetScanner.Start();

            AudioHelper.RestoreSystemVolume();    // Restore device volume

            if (AttractLoopDismissed != null)
            {
                // Subscribers are invoked on the worker thread, not on the form's thread, so
                // handlers that touch controls must marshal back to it.
                AttractLoopDismissed(this, null);
            }

            ((EventHandler)result.AsyncState).EndInvoke(result);
        }

        /// <summary>
        /// Sets the view settings for the form
        /// </summary>
        public ViewSettings ViewSettings
        {
            set
            {
                // StartMediaDetection reads the navigator from this value, so it must be set
                // before StartAttractLoop; otherwise the resulting exception is caught and only
                // logged.
                _viewSettings = value;
            }
        }

        /// <summary>
        /// starts the media detection
        /// </summary>
        private void StartMediaDetection()
        {
            try
            {
                // start media detection
                if (_mediaDetection != null)
                {
                    // the devices to check to detect media 
                    string deviceNames =
                        _viewSettings.Navigator.GetAttribute("MediaDetectionDevices", ""); ;

                    // The device list comes from the navigator attribute MediaDetectionDevices,
                    // defaulting to an empty string when the attribute is absent.
                    _mediaDetection.StartMediaDetection(null, deviceNames);

                    IMediaDetectEvents events = _mediaDetection as IMediaDetectEvents;
                    events.MediaDetectedEvent +=
                        new MediaDetectedEventHandler(events_MediaDetectedEvent);
                }
                else
                {
                    // Throwing here routes the missing-device case into the same catch and log as
                    // a failing start.
                    throw new Exception("_mediaDetection is null");
                }
            }
            catch (Exception e)
            {
                Logger.LogErr("StartMediaDetection failed: {0}", e.ToString());
            }
        }

        /// <summary>
        /// Helper method to stop media detection 
        /// </summary>
        private void StopMediaDetection()
        {
            if (_mediaDetection != null)
            {
                IMediaDetectEvents events = _mediaDetection as IMediaDetectEvents;
                // Removing a newly created delegate works because delegates compare equal when
                // target and method match the one added in StartMediaDetection.
                events.MediaDetectedEvent -=
                    new MediaDetectedEventHandler(events_MediaDetectedEvent);

                _mediaDetection.StopMediaDetection();
            }
        }

        // don't want PrepForUsage blocking the calling thread
        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods",
            MessageId = "System.Runtime.InteropServices.SafeHandle.DangerousGetHandle",
                    Justification = "This is most probably a framework bug.")]
        private void Reset_WarmupScanner()
        {
            ScannerClient scanner = null;

            try
            {
                // A failed lookup, or a device that is not a ScannerClient and so fails the cast,
                // is logged and leaves scanner null, which skips the warm-up.
                scanner = (ScannerClient)DeviceManager.Instance.GetDevice("PRINTSCANNERDEVICE");
            }
            catch (Exception e)
            {
                Logger.LogErr("Reset_WarmupScanner - exception occured when getting the scanner.{0}{0}{1}", Environment.NewLine, e);
                scanner = null;
            }

            try
            {
                if (scanner != null)
                {
                    Logger.LogInfo("Reset_WarmupScanner - start scanner warmup.");
                    scanner.PrepForUsage();
                    Logger.LogInfo("Reset_WarmupScanner - scanner warmup is finished.");
                }
            }
            catch (Exception e)
            {
                Logger.LogErr("Reset_WarmupScanner - exception occured when prepping the scanner.{0}{0}{1}", Environment.NewLine, e);
            }
        }


        /// <summary>
        /// Helper for the MediaDetected event.
        /// </summary>
        void events_MediaDetectedEvent()
        {
            _log.LogInfo("Media detected");

            // Media can be detected when no loop is running, for example after it has already
            // exited; that case is only logged.
            if (AttractLoopMonitor.AttractLoopRunning)
            {
                _log.LogInfo("killing attract loop");
                AttractLoopMonitor.KillAttractLoop();
            }
            else
            {
                _log.LogInfo("attract loop not running, not killing attract loop");
            }

            return;
        }

        /// <summary>
        /// Kills the Attract Loop
        /// </summary>
        public void KillAttractLoop()
        {
            // The dismissed event is raised only when a loop was actually running at the moment of
            // the call.
            if (AttractLoopMonitor.AttractLoopRunning)
            {
                _log.LogInfo("Form is requesting that we kill the attract loop");
                AttractLoopMonitor.KillAttractLoop();
                if (AttractLoopDismissed != null)
                {
                    AttractLoopDismissed(this, null);
                }
            }
        }

        /// <summary>
        /// Called when the actual VIEW is exiting.
        /// </summary>
        public override void LeavingForm()
        {
            // The base class cleanup runs first, then any running loop is killed, which in turn
            // raises AttractLoopDismissed.
            base.LeavingForm();
            KillAttractLoop();
        }

        /// <summary>
        /// Whether attract-loop segments are required in preferences.xml, before showing it
        /// </summary>
        private Boolean RequireEnabledSegments
        {
            get
            {
                bool requireSegments = true;
                // When the value is absent, segments are required by default.
                if (Velneto.RetailPlatform.Config.Cfg.ValueExists("AttractLoop", "RequireEnabledSegments"))
                {
                    requireSegments = Velneto.RetailPlatform.Config.Cfg.GetBool("AttractLoop", "RequireEnabledSegments");
                }

                return requireSegments;
            }
        }
        /// <summary>
        /// Whether any attract-loop segments are enabled in preferences.xml
        /// </summary>
        private Boolean AnyAttractLoopSegmentsEnabled
        {
            get
            {
                bool enabled = false;

                try
                {
                    const string keyPath = @"Promotions\Promotions\";
                    // Each subkey under this path is treated as one segment; a segment without a
                    // PromoEnabled value counts as disabled, and the first enabled one ends the
                    // scan.
                    string[] segmentNames = Velneto.RetailPlatform.Config.Cfg.GetSubKeyNames(keyPath);

                    foreach (string segmentName in segmentNames)
                    {
                        string segmentKey = keyPath + segmentName;
                        if (Velneto.RetailPlatform.Config.Cfg.ValueExists(segmentKey, "PromoEnabled"))
                        {
                            if (Velneto.RetailPlatform.Config.Cfg.GetBool(segmentKey, "PromoEnabled"))
                            {
                                enabled = true;
                                break;
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    // On an exception the result stays false, so when segments are required the
                    // attract loop is skipped.
                    _log.LogErr("AnyAttractLoopSegmentsEnabled: exception: " + exception.Message);
                }

                _log.LogInfo("AnyAttractLoopSegmentsEnabled: " + enabled);

                return enabled;
            }
        }

        /// <summary>
        /// Keeps a reference to the media detection device
        /// </summary>
        private IMediaDetectionDevice _mediaDetection;

        /// <summary>
        /// Keeps a reference to the view settings
        /// </summary>
        private ViewSettings _viewSettings;
    }
}
