/*
 * Watches the "IPR-WIFI" capture device during a phone session through a lazily created singleton
 * that static event handlers share. PowerOn records the session state and powers the device on
 * from a thread-pool thread. StartWatching and StopWatching attach and detach three device event
 * handlers, guarded by the _active flag. Device events may arrive off the UI thread, so each
 * handler that shows or closes a dialog first re-posts itself through UIPManager.InvokeControl.
 * When the client count drops to zero, Bark resets the device, cleans up and cancels the order
 * held by the session's "mike" object, shows a start-over dialog and calls EndTheTask. When the
 * phone stops fetching commands, a dialog offers Continue or Start Over, and the resume event
 * closes that dialog as if Continue had been pressed.
 */
using System;
using System.Text;
using System.Threading;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.WifiCaptureDevice;
using Velneto.RetailPlatform.Config;
using Velneto.PM.TaskEndManagement;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Instructions
{
    public class WifiWatchdog
    {
        /// <summary>
        /// Configuration section name, also used as the logger's name.
        /// </summary>
        private const string WifiWatchdogCfgSet = "WifiWatchdog";
        /// <summary>
        /// Key in that section naming the KioskMessageBox type that CreateKioskMessageBox
        /// instantiates.
        /// </summary>
        private const string MessageBoxClass = "MessageBoxClass";

        private static WifiWatchdog _instance; //singleton
        private IWifiDevice _wifi;
        private static ILoggingHelper _logger;
        private bool _active;
        /// <summary>
        /// Non-null while the stopped-fetching dialog is open; this keeps a second dialog from
        /// opening and lets the resume handler find and close it.
        /// </summary>
        private static KioskMessageBox _stoppedFetchingDialog = null;

        /// <summary>
        /// Session state recorded by PowerOn; Bark uses its TaskId to find the task session.
        /// </summary>
        private static State _sessionState;


        #region CTOR
        public WifiWatchdog()
        {
            // Resolved once, when the singleton is first created.
            _wifi = (IWifiDevice)DeviceManager.Instance.GetDevice("IPR-WIFI");
        }
        #endregion CTOR

        #region Public methods

        /// <summary>
        /// A null state keeps the previously stored one, so a later call without state still refers
        /// to the earlier session.
        /// </summary>
        public static void PowerOn(State state)
        {
            if (state != null)
            {
                _sessionState = state;
            }

            // Powering on happens on a pool thread, so the caller returns without waiting for the
            // device.
            ThreadPool.QueueUserWorkItem(Instance.On);
        }

        public static void StartWatching()
        {
            Logger.LogDebug("StartWatching");

            // Set before the handlers are attached so _wifi_NumberOfClientsChanged acts on the
            // first event it receives.
            Instance._active = true;
            //remove any existing handlers so we don't have multiples
            Instance._wifi.NumberOfClientsChanged -= _wifi_NumberOfClientsChanged;
            Instance._wifi.PhoneStoppedFetchingCommands -= _wifi_PhoneStoppedFetchingCommands;
            Instance._wifi.PhoneResumedFetchingCommands -= _wifi_PhoneResumedFetchingCommands;

            Instance._wifi.NumberOfClientsChanged += _wifi_NumberOfClientsChanged;
            Instance._wifi.PhoneStoppedFetchingCommands += _wifi_PhoneStoppedFetchingCommands;
            Instance._wifi.PhoneResumedFetchingCommands += _wifi_PhoneResumedFetchingCommands;
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Matches the WaitCallback signature required by QueueUserWorkItem; the argument is not
        /// used.
        /// </summary>
        void On(Object ignored)
        {
            _wifi.PowerOn();
        }

        static void _wifi_PhoneResumedFetchingCommands(object sender, EventArgs e)
        {
            // Off the UI thread, the handler reposts itself asynchronously with a null sender and
            // returns; without an invoke control the event is logged and dropped.
            if (UIPManager.InvokeRequired())
            {
                if (UIPManager.InvokeControl == null)
                {
                    Logger.LogErr("_wifi_PhoneResumedFetchingCommands: UIPManager.InvokeControl is null!!");

                    return;
                }

                UIPManager.InvokeControl.BeginInvoke(
                    new EventHandler(_wifi_PhoneResumedFetchingCommands), new object[] { null, EventArgs.Empty });

                return;
            }

            if (_stoppedFetchingDialog != null)
            {
                // Setting 0, the index of the Continue button, before closing makes the blocked
                // ShowDialog in the stopped handler take the reset-monitor branch instead of
                // ending the task.
                _stoppedFetchingDialog.ButtonPressed = 0;
                _stoppedFetchingDialog.Close();
            }
        }

        static void _wifi_PhoneStoppedFetchingCommands(object sender, EventArgs e)
        {
            // Checked before marshaling, so stop events that arrive while the dialog is open are
            // ignored.
            if (_stoppedFetchingDialog != null) return;

            if (UIPManager.InvokeRequired())
            {
                if (UIPManager.InvokeControl == null)
                {
                    Logger.LogErr("_wifi_PhoneStoppedFetchingCommands: UIPManager.InvokeControl is null!!");

                    return;
                }

                UIPManager.InvokeControl.BeginInvoke(
                    new EventHandler(_wifi_PhoneStoppedFetchingCommands), new object[] { null, EventArgs.Empty });

                return;
            }

            _stoppedFetchingDialog = CreateKioskMessageBox();
            _stoppedFetchingDialog.TextColor = System.Drawing.Color.White;
            _stoppedFetchingDialog.LabelDatabaseKeys = "TOD_CONTINUE,ICE_BTN_STARTOVER";
            _stoppedFetchingDialog.ButtonDatabaseKeys = "Dialog.Button.OK,Navigate.StartOver";
            _stoppedFetchingDialog.MessageDatabaseKey = "Error.LostConnectionToPhone";
            _stoppedFetchingDialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
            // Modal; it returns when the user presses a button or when the resume handler closes
            // it.
            _stoppedFetchingDialog.ShowDialog();
            int button = _stoppedFetchingDialog.ButtonPressed;
            Logger.LogInfo("_wifi_PhoneStoppedFetchingCommands: button {0} pressed", button);
            // Clearing the field after disposal allows the next stop event to open a fresh dialog.
            _stoppedFetchingDialog.Dispose();
            _stoppedFetchingDialog = null;

            // Button 1 is the second listed, Start Over; 0, from Continue or from an automatic
            // close, resets the monitor so watching carries on.
            if (button == 1)
            {
                EndTheTask();
            }
            else
            {
                Instance._wifi.ResetPhoneFetchingCommandsMonitor();
            }

        }

        public static void StopWatching()
        {
            // The _active guard makes repeated calls harmless; only the first one detaches the
            // handlers.
            if (Instance._active)
            {
                Instance._active = false;
                Logger.LogDebug("StopWatching");

                Instance._wifi.NumberOfClientsChanged -= _wifi_NumberOfClientsChanged;
                Instance._wifi.PhoneStoppedFetchingCommands -= _wifi_PhoneStoppedFetchingCommands;
                Instance._wifi.PhoneResumedFetchingCommands -= _wifi_PhoneResumedFetchingCommands;
            }
        }

        static void _wifi_NumberOfClientsChanged(object sender, EventArgs e)
        {
            // Events that still arrive after StopWatching are ignored.
            if (Instance._active)
            {
                int n = Instance._wifi.NumberOfClients;
                Logger.LogInfo("NumberOfClients changed to {0}", n);

                if (n == 0)
                {
                    // Watching stops before the dialog so further client changes cannot start a
                    // second Bark; the later StopWatching inside EndTheTask then does nothing.
                    StopWatching();
                    Bark(null, EventArgs.Empty);
                }
            }
        }

        static void Bark(object sender, EventArgs e)
        {
            if (UIPManager.InvokeRequired())
            {
                if (UIPManager.InvokeControl == null)
                {
                    Logger.LogErr("Bark: UIPManager.InvokeControl is null!!");

                    return;
                }

                UIPManager.InvokeControl.BeginInvoke(
                    new EventHandler(Bark), new object[] { null, EventArgs.Empty });

                return;
            }

            // A failure here is logged, and the dialog and task end still follow.
            try
            {
                // Reset Wifi Device
                Instance._wifi.ResetDevice();

                // Reset MIKE Device
                ISession session = SessionManager.Instance.GetTaskSession(_sessionState.TaskId);
                MIKE mike = session.GetBusinessObject("mike") as MIKE;
                if (mike != null)
                {
                    // Remove files
                    mike.CleanupInputFilesUsedInOrder();

                    //This unassigns the processing objects so on NEXt CheckCapture, the CleanupInputFilesUsedInOrder won't be able to 
                    // delete the input files (the PrintCD pictures when print key is pressed). Because the processing objects have been unassigned,
                    // (see CTT00084214), but this unassigning is not happening for all environment. Above call won't be able to delete
                    //  the PrintCD pictures. on next CheckCaputure, it will be confusing to see pictures got duplicate in group (CTT00086726)
                    //So, adding this try catch to catch unassigning of processing objects properly, so that CleanupInputFilesUsedInOrder
                    // deletes the input files on next CheckCapture time 
                    try
                    {
                        // each time the phone is uploaded, it ends up with a new order number for some reason.  So we need to cancel our order
                        mike.CancelOrder();
                        // A failure in cancel or rollback is caught here, after the file cleanup
                        // has already run, and logged with its own message.
                        mike.RollbackInputsAndProductsInOrder();
                    }
                    catch (Exception x)
                    {
                        Logger.LogWarn("WifiWatchdog exception canceling order on unexpected Wifi disconnect: {0}", x.ToString());
                    }
                }
            }
            catch (Exception x2)
            {
                Logger.LogWarn("WifiWatchdog exception cleaning up files on unexpected Wifi disconnect: {0}", x2.ToString());
            }

            KioskMessageBox dlg = CreateKioskMessageBox();
            dlg.TextColor = System.Drawing.Color.White;

            dlg.LabelDatabaseKeys = "ICE_BTN_STARTOVER";
            dlg.ButtonDatabaseKeys = "Navigate.StartOver";
            dlg.MessageDatabaseKey = "Error.WifiDisconnected";
            dlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
            dlg.ShowDialog();      // don't care what the result is
            dlg.Dispose();
            dlg = null;
            // Runs whatever the dialog returned, so a disconnect always ends the task.
            EndTheTask();
        }

        /// <summary>
        /// Detaches the handlers, resets the device, marks "IPR-WIFI" as logged out, then leaves
        /// the current task according to which navigation graph is active.
        /// </summary>
        static void EndTheTask()
        {
            StopWatching();
            Logger.LogInfo("EndTheTask: calling ResetDevice");
            Instance._wifi.ResetDevice();
            IprStateInformation.GetIprStateInformation("IPR-WIFI").IsLoggedIn = false;
            try
            {
                string navName = KioskFormViewManager.FrontmostContainer.GetActiveView().Navigator.Name;
                // "bogus" is returned when MainMenuSettings/NavGraph is not configured.
                string maineName = Cfg.GetString("MainMenuSettings", "NavGraph", "bogus");
                // On the main-menu graph a top-level timeout is raised; on any other graph the
                // frontmost container ends its task with "EndAbandon" on that same graph.
                if (navName == maineName)
                {
                    TaskEndMonitor.TopLevelAction("TopLevelTimeout");
                }
                else
                {
                    KioskFormViewManager.FrontmostContainer.TaskOptions = new TaskEndOptions("EndAbandon");
                    KioskFormViewManager.FrontmostContainer.TaskOptions.NavigationGraphName = navName;
                    KioskFormViewManager.FrontmostContainer.EndTask();
                }
            }
            catch (Exception x)
            {
                // Navigation errors are only logged; the device was already reset above.
                Logger.LogErr("EndTheTask: exception {0}", x.ToString());
            }
        }

        /// <summary>
        /// Uses the configured type name when one is present, loading it with Type.GetType and
        /// Activator.CreateInstance; with no name or a config error it builds a plain
        /// KioskMessageBox. If activation fails or the type is not a KioskMessageBox, it returns
        /// null.
        /// </summary>
        protected static KioskMessageBox CreateKioskMessageBox()
        {
            KioskMessageBox dlg = null;

            string dlgName = null;
            try
            {
                if (Cfg.ValueExists(WifiWatchdogCfgSet, MessageBoxClass))
                {
                    dlgName = Cfg.GetString(WifiWatchdogCfgSet, MessageBoxClass);
                }
            }
            catch (Exception x)
            {
                // dlgName stays null after a config error, so the default dialog is used.
                Logger.LogErr("CreateKioskMessageBox config fetch: {0}", x.ToString());
            }

            if (!String.IsNullOrEmpty(dlgName))
            {
                Object obj = null;
                try
                {
                    Type typ = Type.GetType(dlgName);
                    obj = Activator.CreateInstance(typ);
                }
                catch (Exception x)
                {
                    Logger.LogErr("CreateKioskMessageBox activation: {0}", x.ToString());
                }

                dlg = obj as KioskMessageBox;
            }
            else
            {
                dlg = new KioskMessageBox();
            }

            return dlg;
        }
        #endregion Private methods

        #region ACCESSORS
        /// <summary>
        /// Created on first access and shared by all static members.
        /// </summary>
        private static WifiWatchdog Instance
        {
            get
            {
                if (_instance == null) _instance = new WifiWatchdog();
                return _instance;
            }
        }

        /// <summary>
        /// Created on first use, named after the watchdog's configuration section.
        /// </summary>
        private static ILoggingHelper Logger
        {
            get
            {
                if (_logger == null)
                {
                    _logger = new LoggingHelper(WifiWatchdogCfgSet);
                }
                return _logger;
            }
        }
        #endregion ACCESSORS
    }
}
