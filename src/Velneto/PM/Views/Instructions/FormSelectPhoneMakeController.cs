/*
 * Drives the phone-make selection form on top of the WiFi adapter base. On entry it calls the WiFi
 * watchdog's PowerOn with the form state and drops any phone stored earlier. Picking a model
 * stores it and navigates with that value. Changing mode or security writes to the device setup
 * and power-cycles the device. Previous, start-over and timeout each log out before the base
 * handling runs.
 */
using System;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Device.IPR;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Instructions
{
    public class FormSelectPhoneMakeController : WifiControllerBase, FormSelectPhoneMake.IController
    {
        private LoggingHelper _logger;

        public FormSelectPhoneMakeController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormSelectPhoneMakeController");
        }

        public virtual void EnteringForm()
        {
            WifiWatchdog.PowerOn(State);

            // Clears a model chosen on an earlier visit, so a stale choice is not carried into the
            // new selection.
            if (State.Contains(Phone))
            {
                State.Remove(Phone);
            }
        }

        public override string PhoneModel
        {
            set
            {
                base.PhoneModel = value;
                // The chosen model value is also the navigation target, so every selectable model
                // needs a matching navigation name.
                Navigate(value);
            }
        }

        public string WirelessMode
        {
            get { return WifiDeviceSetup.WirelessMode; }
            set
            {
                WifiDeviceSetup.WirelessMode = value;
                // The setting is written first, then the device is switched off and on again so it
                // picks up the new value.
                WifiDevice.PowerOff();
                WifiDevice.PowerOn(); // update the instructions for the new setting
            }
        }

        public int PowerLevel
        {
            get { return WifiDeviceSetup.PowerLevel; }
            // Unlike mode and security, the power level is written without a power cycle.
            set { WifiDeviceSetup.PowerLevel = value; }
        }

        public string Security
        {
            get { return WifiDeviceSetup.SecurityType; }
            set
            {
                WifiDeviceSetup.SecurityType = value;
                WifiDevice.PowerOff();
                WifiDevice.PowerOn(); // update the instructions for the new setting
            }
        }

        public bool CanSetChannel
        {
            get { return WifiDevice.CanSetChannel; }
        }

        public bool CanSetPower
        {
            get { return WifiDevice.CanSetPower; }
        }

        // Kiosk's logging out function
        public override void HandlePrevious()
        {
            // Logout stops the WiFi watchdog and resets the device before the form is left.
            base.Logout();
            base.HandlePrevious();
        }

        public override bool HandleStartOver()
        {
            base.Logout();
            return base.HandleStartOver();
        }

        public override void HandleTimeout()
        {
            base.Logout();
            base.HandleTimeout();
        }

    }
}
