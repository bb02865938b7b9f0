/*
 * Drives the screen that asks a shopper to connect to the capture device's Wi‑Fi, advancing once
 * exactly one client is connected. EnteringForm clears any existing single client, hooks the
 * client-count event, applies the configured security setting and powers the device on. The event
 * handler advances through HandleAction. LeavingForm and each navigation override remove the
 * handler first.
 */
using System;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.WifiCaptureDevice;

namespace Velneto.PM.Views.Instructions
{
    public class FormConnectWifiInstructionsController : WifiControllerBase, FormConnectWifiInstructions.IController
    {
        private LoggingHelper _logger = null;

        public FormConnectWifiInstructionsController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormConnectWifiInstructionsController");
        }

        #region IController Members

        public virtual void EnteringForm()
        {
            // With no Wi‑Fi device nothing is hooked, so UnhookEvents later finds nothing to
            // remove.
            if (WifiDevice == null)
            {
                _logger.LogErr("EnteringForm: current capture device is NOT an IWifiDevice!");
                return;
            }

            // A client that is already connected is logged out, and station mode is awaited before
            // the handler is hooked, so a later count of one comes from a new connection.
            if (1 == WifiDevice.NumberOfClients)
            {
                Logout();
                WifiDevice.WaitUntilStationModeReady();
            }

            WifiDevice.NumberOfClientsChanged += new EventHandler(WifiDevice_NumberOfClientsChanged);
            WifiDevice.WaitForAnyPendingResetDevice();

            // The setting defaults to true. A device already powering on is powered off so it does
            // not keep running with the earlier security type.
            if (!Cfg.GetBool("WifiSettings", "RequirePasswordApple", true))
            {
                _logger.LogInfo("EnteringForm: retailer has configured the wi-fi password OFF for Apple");
                ((IWifiDeviceSetup)WifiDevice).SecurityType = "None";

                if (WifiDevice.AlreadyPoweringOn)
                {
                    WifiDevice.PowerOff();
                }
            }

            if (!WifiDevice.AlreadyPoweringOn)
            {
                WifiWatchdog.PowerOn(null);
            }
        }

        public virtual void LeavingForm()
        {
            UnhookEvents();
        }
        #endregion

        public override void HandlePrevious()
        {
            UnhookEvents();
            base.HandlePrevious();
        }

        public override bool HandleStartOver()
        {
            UnhookEvents();
            return base.HandleStartOver();
        }

        public override void HandleTimeout()
        {
            UnhookEvents();
            base.HandleTimeout();
        }

        public override void HandleAction()
        {
            UnhookEvents();
            base.HandleAction();
        }

        void WifiDevice_NumberOfClientsChanged(object sender, EventArgs e)
        {
            // Only a count of exactly one advances. Off the UI thread, the handler re-runs itself
            // on the UI control and returns.
            if (1 == WifiDevice.NumberOfClients)
            {
                if (UIPManager.InvokeRequired())
                {
                    UIPManager.InvokeControl.Invoke(new EventHandler(WifiDevice_NumberOfClientsChanged), new object[] {sender, e});
                    return;
                }
                HandleAction();
            }
        }

        private void UnhookEvents()
        {
            if (WifiDevice != null)
            {
                // A new delegate unsubscribes the original because delegate equality compares
                // target and method.
                WifiDevice.NumberOfClientsChanged -= new EventHandler(WifiDevice_NumberOfClientsChanged);
            }
        }
    }
}
