using System;
using System.Net.NetworkInformation;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// The kiosk's network printers: printers its HOP reaches through a network card of their own, besides the card
    /// of the store's network; the printer setup offers their configuration with the enabler NetworkDeviceConfig.
    /// </summary>
    public class NetworkPrinterHelper
    {
        /// <summary>The enabler of the network device configuration.</summary>
        public const string NetworkDeviceConfigEnabler = "NetworkDeviceConfig";

        private static NetworkPrinterHelper _instance;
        private static readonly object _lock = new object();
        private readonly LoggingHelper _log = new LoggingHelper("NetworkPrinterHelper");

        public static NetworkPrinterHelper Instance
        {
            get
            {
                lock (_lock)
                {
                    if (_instance == null)
                        _instance = new NetworkPrinterHelper();
                    return _instance;
                }
            }
        }

        /// <summary>
        /// True where the kiosk can have network printers: it has a second Ethernet card for them.
        /// </summary>
        public bool CanIHaveNetworkPrinters()
        {
            int cards = 0;
            try
            {
                foreach (NetworkInterface card in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (card.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                        cards++;
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("CanIHaveNetworkPrinters: the network cards cannot be listed. {0}", ex.ToString());
            }
            _log.LogInfo("CanIHaveNetworkPrinters: {0} Ethernet card(s).", cards);
            return cards > 1;
        }

        /// <summary>
        /// The kiosk cannot have network printers: the network device configuration is taken away (its enabler).
        /// </summary>
        public void removeNetworkConnectionCapability()
        {
            _log.LogInfo("removeNetworkConnectionCapability: the kiosk has no network card for printers; removing the enabler {0}.", NetworkDeviceConfigEnabler);
            EnablerManager.disableEnabler(new string[] { NetworkDeviceConfigEnabler });
        }

        /// <summary>
        /// A network printer was configured on this kiosk: its shared devices (destinations) are this kiosk's own.
        /// </summary>
        public void UpdateSharedDevice(string deviceName)
        {
            try
            {
                string[] names = new DeviceHelper().GetAllSharedDeviceNamesForDevice(deviceName);
                if (names == null || names.Length == 0)
                    return;
                using (SharedDeviceTable table = new SharedDeviceTable())
                {
                    foreach (string name in names)
                    {
                        if (name.Length > 0)
                            table[name].IsLocal = true;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("UpdateSharedDevice: the shared devices of {0} cannot be updated. {1}", deviceName, ex.ToString());
            }
        }
    }
}
