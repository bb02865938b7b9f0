/*
 * Implements INetWorkHCCommunication for a single printer device name. The connect-config helper
 * reports how the printer is attached: over Ethernet its last known IP is pinged, and over USB the
 * device helper checks whether the printer is available. ShouldShowOnNHC returns true only for an
 * Ethernet printer that DeviceManager also reports as present.
 */
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.ConfigConnectPrinterDevice;
using Velneto.PM.KioskPing;
using System.Net.Sockets;

namespace Velneto.PM.AppObjects
{
    class ValidateDuplexEPLP : INetWorkHCCommunication
    {
        private DeviceHelper _helper;
        private IConnectConfigHelper _cfgHelper;
        private static LoggingHelper _logger;
        /// <summary>
        /// Holds one device name; every check uses element 0, and the array is passed whole to
        /// DeviceAvailable.
        /// </summary>
        private string[] _printer = new string[] { "KODAKDL2100PRINTER" };
        /// <summary>
        /// Created on first access and shared by all instances through the static field.
        /// </summary>
        internal static LoggingHelper Logger
        {
            get
            {
                if (_logger == null)
                {
                    _logger = new LoggingHelper("ValidateDuplexEPLP");
                }
                return _logger;
            }
        }

        public ValidateDuplexEPLP()
        {
            _helper = new DeviceHelper();
            _cfgHelper = ConnectConfigHelper.Helper;
        }

               /// <summary>
               /// Returns false for any connection type other than ETHERNET or USB, and also when
               /// no IP address is known.
               /// </summary>
               public bool ping(string value)
        {
            bool pingStatus = false;
            if ("ETHERNET" == _cfgHelper.GetCurrentConnection(_printer[0]))
            {
                // Ping IP Address
                string ip = _cfgHelper.GetLastKnownIP(_printer[0]);
                if (ip != null)
                {
                     Velneto.PM.KioskPing.KioskPing kpin = new Velneto.PM.KioskPing.KioskPing();
                    PingResponse pResponse = kpin.PingHost(ip);
                    // Only IcmpSuccess counts as reachable; every other response type gives false.
                    pingStatus = pResponse.PingResult == PingResponseType.IcmpSuccess;
                }
            }
            else if ("USB" == _cfgHelper.GetCurrentConnection(_printer[0]))
            {
                // Reached after a second GetCurrentConnection call, so the connection type is read
                // again here.
                pingStatus = TestConnection(_printer[0]);
            }

            return pingStatus;
        }

        public bool TestConnection(string value)
        {
            // True when DeviceAvailable returns at least one matching device name.
            string[] device = _helper.DeviceAvailable(_printer);
            return device.Length > 0;
        }

        private bool DeviceEnabled()
        {
            DeviceManager dm = DeviceManager.Instance;
            return dm.HaveDevice(_printer[0]);
        }

        public bool ShouldShowOnNHC()
        {
            bool enabled = false;

            // Both conditions are needed: a printer on USB, or one that DeviceManager does not
            // list, is not shown.
            if ("ETHERNET" == _cfgHelper.GetCurrentConnection(_printer[0])  && DeviceEnabled())
            {
                enabled = true;
            }

            return enabled;
        }
    }
}
