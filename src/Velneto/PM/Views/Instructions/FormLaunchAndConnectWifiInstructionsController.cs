/*
 * Runs the screen where a phone joins the kiosk's Wi-Fi capture device. EnteringForm logs out any
 * single lingering client, subscribes to client-count changes, may switch the device's security to
 * None from configuration, and powers the device on. When the count reaches exactly one, the
 * handler starts Authenticate on a thread named WaitForPhone and stops listening. The
 * ClientAuthenticated override then navigates "continue" on the UI thread, and ClientVanished
 * subscribes again. Previous, start-over and timeout each unhook the handler and abort the wait
 * thread before the base class acts.
 */
using System;
using System.Threading;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.WifiCaptureDevice;

namespace Velneto.PM.Views.Instructions
{
    public class FormLaunchAndConnectWifiInstructionsController : WifiControllerBase, FormLaunchAndConnectWifiInstructions.IController
	{
        LoggingHelper _logger;
        /// <summary>
        /// Holds the thread running Authenticate; it is null when no wait is pending, and
        /// ClientAuthenticated sets it to null so that KillWaitThread no longer touches it.
        /// </summary>
        Thread _waitThread;

        public FormLaunchAndConnectWifiInstructionsController(Navigator navigator) : base(navigator)
        {
            _logger = new LoggingHelper("FormLaunchAndConnectWifiInstructionsController");
        }

        #region FormLaunchandConnectWifi.IController Members

        /// <summary>
        /// If the current device is not a Wi-Fi device, only an error is logged: no handler is
        /// hooked and nothing is powered on.
        /// </summary>
        public virtual void EnteringForm()
        {
            if (WifiDevice == null)
            {
                _logger.LogErr("EnteringForm: current capture device is NOT an IWifiDevice!");
                return;
            }

            if (1 == WifiDevice.NumberOfClients)
            {
                // just in case there's a rogue lingering wifi client -- log it out:
                Logout();
                WifiDevice.WaitUntilStationModeReady();
            }

            // Subscribed here and removed by UnhookEvents; the handler acts only when the count is
            // exactly one.
            WifiDevice.NumberOfClientsChanged += new EventHandler(WifiDevice_NumberOfClientsChanged);
            WifiDevice.WaitForAnyPendingResetDevice();

            // When the setting is false, security becomes None and a device that is already
            // powering on is powered off before the power-on check below.
            if (!Cfg.GetBool("WifiSettings", "RequirePasswordAndroid", true))
            {
                // Some retailers want to have wi-fi without password protection for android customers until 
                // app can accommodate. Note that this means iphone customers with wi-fi on can tap into 
                // android customers' wi-fi, if configured for security = None:
                _logger.LogInfo("EnteringForm: retailer has configured the wi-fi password OFF for Android");
                ((IWifiDeviceSetup)WifiDevice).SecurityType = "None";
                if (WifiDevice.AlreadyPoweringOn)
                {
                    WifiDevice.PowerOff();
                }
            }
            
            // Power-on goes through WifiWatchdog rather than the device, and is skipped while the
            // device reports it is already powering on.
            if (!WifiDevice.AlreadyPoweringOn)
            {
                WifiWatchdog.PowerOn(null);
            }
        }

        /// <summary>
        /// Only detaches the count handler; a wait thread that is already running is not stopped
        /// here.
        /// </summary>
        public virtual void LeavingForm()
        {
            UnhookEvents();
        }

        #endregion

        /// <summary>
        /// Off the UI thread it calls itself again through UIPManager's Invoke control, so
        /// Navigate("continue") always runs on the UI thread.
        /// </summary>
        private void DoTheNavigate(object sender, EventArgs e)
        {
            if (UIPManager.InvokeRequired())
            {
                UIPManager.InvokeControl.Invoke(new EventHandler(DoTheNavigate), new object[] { sender, e });
            }
            else
            {
                 Navigate("continue");
            }
        }

        #region Event Handlers

        /// <summary>
        /// Counts other than one, such as 0 or 2, are ignored. After a thread starts, later changes
        /// go unhandled until ClientVanished subscribes again.
        /// </summary>
        void WifiDevice_NumberOfClientsChanged(object sender, EventArgs e)
        {
            if (1 == WifiDevice.NumberOfClients)
            {
                _waitThread = new Thread(new ThreadStart(this.Authenticate));
                _waitThread.Name = "WaitForPhone";
                _waitThread.Start();

                // Do not listen for additional changes; I think we're done.
                UnhookEvents();
            }
        }

        #endregion

        #region private functions

        /// <summary>
        /// Removing a new delegate for the same method and instance detaches the earlier
        /// subscription, because delegate equality compares target and method. The null check
        /// covers a device that is not a Wi-Fi device.
        /// </summary>
        private void UnhookEvents()
        {
            if (null != WifiDevice)
            {
                WifiDevice.NumberOfClientsChanged -= new EventHandler(WifiDevice_NumberOfClientsChanged);
            }
        }

        /// <summary>
        /// Does nothing when no wait thread is pending; otherwise aborts it and clears the
        /// reference.
        /// </summary>
        private void KillWaitThread()
        {
            if (_waitThread != null)
            {
                _waitThread.Abort();
                _waitThread = null;
            }
        }

        #endregion

        #region Navigator's HandleTimeout, HandlePrevious, and HandleStartOver
        /// <summary>
        /// Each way of leaving the screen detaches the handler and stops the wait thread before the
        /// base navigates, so neither keeps acting on this controller.
        /// </summary>
        public override void HandlePrevious()
        {
            UnhookEvents();
            KillWaitThread();
            base.HandlePrevious();
        }

        public override bool HandleStartOver()
        {
            UnhookEvents();
            KillWaitThread();
            return base.HandleStartOver();
        }

        public override void HandleTimeout()
        {
            UnhookEvents();
            KillWaitThread();
            base.HandleTimeout();
        }
        #endregion

        #region WifiControllerBase Interface

        /// <summary>
        /// The reference is cleared before navigating, so a later KillWaitThread does not abort the
        /// thread that made this call.
        /// </summary>
        protected override void ClientAuthenticated()
        {
            base.ClientAuthenticated();
            _waitThread = null;
            DoTheNavigate(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribes again so the next client to join starts a new wait, because the handler was
        /// detached when the first client appeared.
        /// </summary>
        protected override void ClientVanished()
        {
            base.ClientVanished();

            _logger.LogWarn("NumberOfClients has gone back to zero. Restoring NumberOfClientsChanged listener and exiting WaitForPhone thread.");
            WifiDevice.NumberOfClientsChanged += new EventHandler(WifiDevice_NumberOfClientsChanged);
        }

        #endregion

	}
}
