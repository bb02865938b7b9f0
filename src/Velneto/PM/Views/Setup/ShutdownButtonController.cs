/*
 * Runs the kiosk's manual power-off workflow: LaunchUIP shows a choice dialog, asks for
 * confirmation, then dispatches to a sleep handler or a shutdown/restart handler.
 * ShowShutdownMessage turns the pressed button index into a ShutdownType, and which indices mean
 * what depends on AutoShutdownStartupSettings.OutputOnlyEnabled. ProceedWithShutdown picks its
 * confirmation text from that type. HandleShutdownType refuses while the crib is advancing media;
 * otherwise it waits for in-progress orders, raises the shutdown event and then reboots or powers
 * off.
 */
namespace Velneto.PM.Views.Setup
{
	using Velneto.PM.AppObjects;
	using Velneto.PM.CommonForms;
    using Velneto.PM.Views.SelectionViews;

	using Microsoft.ApplicationBlocks.UIProcess;
	using Velneto.PM.OrderManagementSupport;
	using Velneto.RetailPlatform.Gui.WPF;
	using Velneto.RetailPlatform.Logging;
    using Velneto.PM.OutputOnlyMode;
    using Velneto.PM.JobScheduler;

    /// <summary>
    /// Summary description for ShutdownButtonController.
    /// </summary>
    public class ShutdownButtonController : GenericWorkflowButtonController
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="navigator">Navigator.</param>
        public ShutdownButtonController(Navigator navigator)
            : base(navigator)
        {
        }

        #region Overrides of ButtonController
        /// <summary>
        /// Launch the UIP.
        /// </summary>
        public override void LaunchUIP()
        {
            ShutdownType shutdownType;
            LoggingHelper logger = new LoggingHelper("Shutdown");

            // The logger is created once here and passed to whichever handler runs, so all entries
            // share the "Shutdown" category.
            ShowShutdownMessage(out shutdownType, logger);

            if (ProceedWithShutdown(shutdownType))
            {
                // Sleep is only ever produced when output-only mode is enabled, so on other
                // systems just the shutdown/restart branch can be reached.
                switch (shutdownType)
                {
                    case ShutdownType.Sleep:
                        HandleSleep(logger);
                        break;
                    case ShutdownType.Shutdown:
                    case ShutdownType.Restart:
                        HandleShutdownType(shutdownType, logger);
                        break;
                }
            }
        }

        /// <summary>
        /// The label and button key lists are comma-separated and positional, so the pressed button
        /// index is read against the same order to choose the type.
        /// </summary>
        private void ShowShutdownMessage(out ShutdownType shutdownType, LoggingHelper logger)
        {
            string labelKeys, buttonKeys, messageKey;
            KioskMessageWindowXL message = new KioskMessageWindowXL();

            // Output-only systems get three choices (Sleep, Shut Down, Restart); all others get
            // two (Shut Down, Restart).
            if (AutoShutdownStartupSettings.OutputOnlyEnabled)
            {
                // Output only, offer Sleep & Manual Shut Down

                labelKeys = "Setup.Shutdown.Sleep,Setup.Shutdown.Shutdown,Setup.Shutdown.Restart";
                buttonKeys = "FormOmOrderQueueBase.TimedRelease,Edit.BrightnessContrast,Dialog.Yellow.Button.Retry";
            }
            else
            {
                // offer restart and shut down only
                labelKeys = "Setup.Shutdown.Shutdown,Setup.Shutdown.Restart";
                buttonKeys = "Edit.BrightnessContrast,Dialog.Yellow.Button.Retry";
            }

            message.LabelDatabaseKeys = labelKeys;
            message.ButtonDatabaseKeys = buttonKeys;
            message.BackgroundDatabaseKey = "Dialog.Background.Question";
            message.MessageDatabaseKey = "Setup.Shutdown.Question";
            // No button is marked as primary.
            message.HasPrimaryButton = false;

            message.ShowDialog();

            int result = message.ButtonPressed;

            // OutputOnlyEnabled is read again here, so it has to give the same answer as when the
            // buttons were built for the index mapping to line up.
            if (AutoShutdownStartupSettings.OutputOnlyEnabled)
            {
                // where Sleep is explicitly offered   
                if (result == 0)
                {
                    // Index 0 is Sleep, index 1 is Shut Down, and any other value, including an
                    // unexpected one, falls through to Restart.
                    shutdownType = ShutdownType.Sleep;
                }
                else if (result == 1)
                {
                    shutdownType = ShutdownType.Shutdown;
                }
                else
                {
                    shutdownType = ShutdownType.Restart;
                }
            }
            else
            {  
                // standard systems - no explicit sleep, just shut down or restart
                if(result == 0)
                {
                    // Without Sleep on offer the buttons shift down one place: 0 is Shut Down and
                    // any other index is Restart.
                    shutdownType = ShutdownType.Shutdown;
                }
                else
                {
                    shutdownType = ShutdownType.Restart;
                }
            }
        }

        /// <summary>
        /// Shows a No/Yes dialog whose message matches the chosen action and returns false only
        /// when the first button (Cancel) is pressed.
        /// </summary>
        private bool ProceedWithShutdown(ShutdownType shutdownType)
        {
            bool retValue = true;
            KioskMessageWindowXL confirm;

            confirm = new KioskMessageWindowXL();
            confirm.TextColor = System.Drawing.Color.White;
            confirm.LabelDatabaseKeys = "Common.No,Common.Yes";
            confirm.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Continue";
            confirm.BackgroundDatabaseKey = "Dialog.Background.Question";

            switch (shutdownType)
            {
                case ShutdownType.Sleep:
                    confirm.MessageDatabaseKey = "Setup.Shutdown.ConfirmSleep";
                    break;
                case ShutdownType.Shutdown:
                    confirm.MessageDatabaseKey = "Setup.Shutdown.ConfirmShutdown";
                    break;
                case ShutdownType.Restart:
                    confirm.MessageDatabaseKey = "Setup.Shutdown.ConfirmRestart";
                    break;
            }

            confirm.ShowDialog();
            // Only index 0 cancels, so any other index lets the action proceed.
            if (confirm.ButtonPressed == 0) // Cancel
            {
                retValue = false;
            }

            return retValue;
        }

        /// <summary>
        /// Sleep hands control to an OutputOnlyTask and then ends this workflow task rather than
        /// powering the machine off.
        /// </summary>
        void HandleSleep(LoggingHelper logger)
        {
            logger.LogInfo("User put kiosk to sleep in System Shutdown.");

            OutputOnlyTask oot = new OutputOnlyTask();
            oot.Start(true);

            EndTask(TaskEndOptions.EndTask);
        }

        /// <summary>
        /// The caller has already confirmed the action; this method still refuses while the crib
        /// reports MediaAdvanceInProgress and shows an alert instead.
        /// </summary>
        void HandleShutdownType(ShutdownType shutdownType, LoggingHelper logger)
        {
            if (OmCribMonitor.Instance.CurrentState != OmSystemState.MediaAdvanceInProgress)
            {
                PleaseWaitDialog waitDlg = null;

                // The wait dialog is only created when there is something to wait for; if it stays
                // null, the cleanup below is skipped.
                if (OmOrderMonitor.Instance.NumInProgressOrders > 0 || OmCribMonitor.Instance.CurrentState == OmSystemState.MediaAdvanceInProgress)
                {
                    // Wait form should only kick in if there are orders in progress
                    waitDlg = new PleaseWaitDialog();
                    waitDlg.Visible = true;
                    waitDlg.SetLabelText("Setup.Shutdown.PleaseWait");
                    // Update forces the dialog to paint now, because the loop below blocks this
                    // thread.
                    waitDlg.Update();
                }

                // Polls until no orders are in progress and no media advance is running, pausing
                // active orders on every pass. The dialog's UI thread is blocked for each
                // 10-second sleep.
                while (OmOrderMonitor.Instance.NumInProgressOrders > 0 || OmCribMonitor.Instance.CurrentState == OmSystemState.MediaAdvanceInProgress)
                {
                    if (OmOrderMonitor.Instance.NumInProgressOrders > 0)
                    {
                        OmOrderMonitor.Instance.PauseActiveOrders();
                    }
                    // arbitrary sleep time.
                    System.Threading.Thread.Sleep(10000);
                }
                if (waitDlg != null)
                {
                    waitDlg.Visible = false;
                    waitDlg.Dispose();
                }

                // Raise shutdown event for other applications to handle here
                ShutdownHelper.RaiseShutdownEvent();

                // Restart reboots straight away; every other type takes the power-off path below.
                if (shutdownType == ShutdownType.Restart)
                {
                    logger.LogInfo("Manual restart in System Shutdown.");
                    SystemModuleHelper.Reboot();
                }
                else
                {
                    // The next startup is rescheduled before the machine goes down, whichever
                    // power-off call is chosen below.
                    AutoShutdownStartupHelper.RescheduleStartupForShutdownNow();

                    // The first attempt at using the true shutdown capability (if available) intentionally
                    // left VSO recording enabled in order to allow people the option to shutdown rather than sleep.
                    // However, there turned out to be problems witth making sure they where known to be wake up compatible.
                    // So it turned out easier to simply have the true shutdown and disable sleep while in VSO (PDL).

                    SystemModelHelper smh = new SystemModelHelper();
                    // Models that support WakeUpOnAlarm always get a true shutdown, even when
                    // auto-shutdown is enabled.
                    if (smh.IsModelCompatible(new string[] { "WakeUpOnAlarm" }))
                    {
                        logger.LogInfo("Model is compatible with WakeUpOnAlarm, doing true shutdown");
                        SystemModuleHelper.ManualShutdown();
                    }
                    else if (AutoShutdownStartupSettings.AutoShutdownEnabled)
                    {
                        // Without WakeUpOnAlarm, auto-shutdown settings decide whether the machine
                        // is set to start again later.
                        logger.LogInfo("Manual shutdown with autostartup.");
                        SystemModuleHelper.ManualShutdownAndStartLater();
                    }
                    else
                    {
                        logger.LogInfo("Manual shutdown (no autostartup).");
                        SystemModuleHelper.ManualShutdown();
                    }
                }
            }
            else
            {
                // Shown when media advance is in progress at entry; nothing is shut down and the
                // user simply dismisses the alert.
                KioskMessageWindowXL cribBusy = new KioskMessageWindowXL();		
                cribBusy.LabelDatabaseKeys = "Common.OK";
                cribBusy.ButtonDatabaseKeys = "Dialog.Button.Continue";
                cribBusy.BackgroundDatabaseKey = "Dialog.Background.Alert";
                cribBusy.MessageDatabaseKey = "Setup.Shutdown.CribBusy";
                cribBusy.ShowDialog();
            }
        }
        #endregion

        /// <summary>
        /// Sleep is explicitly 0 so Shutdown and Restart take 1 and 2, which matches the button
        /// order used on output-only systems.
        /// </summary>
        private enum ShutdownType
        {
            Sleep = 0,
            Shutdown,
            Restart
        }
    }
}
