/*
 * Defines what a Wi-Fi access point device must offer: power on and off, network name, security
 * type, password and client count, events for client changes and threats, and calls that block
 * until the access point is ready or a pending reset finishes.
 */
using System;
using DEVICEINSTALLCTRLLib;

using Velneto.RetailPlatform.CustomerProject;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;

namespace Velneto.RetailPlatform.Device
{
    public interface IWifiDeviceBase
    {
        void PowerOn();
        void PowerOff();

        string SSID { get; }
        string SecurityType { get; }
        string WifiPassword { get; }
        int NumberOfClients { get; }

        event System.EventHandler NumberOfClientsChanged;
        event EventHandler ThreatDetected;
        /// <summary>
        /// Blocks the caller; no timeout parameter exists.
        /// </summary>
        void WaitUntilAccessPointReady();

        bool AlreadyPoweringOn { get; }
        void WaitForAnyPendingResetDevice();

        bool IsAccessPointUp { get; }

        /// <summary>Resets the Wi-Fi hardware (the Wi-Fi screens call it when they leave).</summary>
        void ResetDevice();
    }
}
