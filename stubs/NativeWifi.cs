// Stand-in for the managed WLAN API (NativeWifi, not served by the registry): a WLAN client that finds no wireless interfaces here.
namespace NativeWifi
{
    public class Wlan
    {
        public struct Dot11Ssid
        {
            public uint SSIDLength;
            public byte[] SSID;
        }

        public struct WlanBssEntry
        {
            public Dot11Ssid dot11Ssid;
            public byte[] dot11Bssid;
            public uint linkQuality;
            public uint chCenterFrequency;
        }
    }

    public class WlanClient
    {
        private static readonly WlanInterface[] none = new WlanInterface[0];

        public WlanInterface[] Interfaces
        {
            get { return none; }
        }

        public class WlanInterface
        {
            public System.Guid InterfaceGuid { get; set; }
            public string InterfaceName { get; set; }
            public System.Net.NetworkInformation.NetworkInterface NetworkInterface { get; set; }

            public Wlan.WlanBssEntry[] GetNetworkBssList()
            {
                return new Wlan.WlanBssEntry[0];
            }
        }
    }
}
