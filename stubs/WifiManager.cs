// Stand-in for the Wi-Fi manager of the Wi-Fi manager service (Velneto.RetailPlatform.WifiManagerInterface.WifiManager,
// the Windows hosted-network manager, not in the tree): the named-pipe service of the contract IWifiManagerBase. There is
// no Wi-Fi adapter here: the mode stays NO_DEVICE, the station and access point lists stay empty, the settings a client
// sets read back; its log (Log) is what GetLog hands a client; Stop ends the service's run (IsRunning).
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.ServiceModel;
using Velneto.RetailPlatform.MelneLia;

namespace Velneto.RetailPlatform.WifiManagerInterface
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class WifiManager : IWifiManagerBase
    {
        public static string[] startArgs;
        static volatile bool stopped;
        static readonly List<string> log = new List<string>();
        readonly Dictionary<int, int> clients = new Dictionary<int, int>();

        public WifiManager()
        {
            Log.init(Path.GetTempPath(), line => { lock (log) log.Add(line.TrimEnd()); });
            Log.logLine("Wifi manager started ({0}): no Wi-Fi adapter", string.Join(" ", startArgs ?? new string[0]));
        }

        public static bool IsRunning() { return !stopped; }

        public bool ServiceReady { get { return true; } }
        public void RegisterClient(int id) { lock (clients) clients[id] = 0; }
        public void UnregisterClient(int id) { lock (clients) clients.Remove(id); }
        public int GetEvents(int id) { lock (clients) { int e; clients.TryGetValue(id, out e); clients[id] = 0; return e; } }
        public List<string> GetLog(int id) { lock (log) return new List<string>(log); }

        public WIFI_MODE Mode { get { return WIFI_MODE.NO_DEVICE; } set { } }
        public string KioskId { get; set; }
        public string SSID { get { return null; } }
        public string Password { get { return null; } }
        public IPAddress ServerIpAddress { get; set; }
        public StationInfo[] StationList { get { return new StationInfo[0]; } }
        public byte[] MacAddress { get { return null; } }
        public string AdapterMake { get { return null; } }
        public string AdapterModel { get { return null; } }
        public bool AutoFilter { get; set; }
        public IPAddress FilterIpAddress { get; set; }
        public THREAT Threat { get { return THREAT.SECURE; } }
        public string ThreatDetails { get { return null; } }
        public void ResetThreat() { }
        public uint SessionQuality { get { return 0; } }
        public uint RecentQuality { get { return 0; } }
        public int Channel { get; set; }
        public CHANNEL_SET ChannelSet { get; set; }
        public List<int> ExcludeChannels { get; set; }
        public int[] GetChannelSet() { return new int[0]; }
        public SECURITY Security { get; set; }
        public int Power { get; set; }
        public WIRELESS_MODE WirelessMode { get; set; }
        public bool CanSetChannel { get { return false; } }
        public bool CanSetPower { get { return false; } }

        public void ResetProperties() { }
        public void LogLine(string line) { Log.logLine(line); }
        public string AdapterName { get { return null; } }
        public string InstanceId { get { return null; } }
        public IPAddress ClientIpAddress { get; set; }
        public StationInfo[] StationListTest { get { return new StationInfo[0]; } }
        public bool AutoChangeSSID { get; set; }
        public bool AutoPing { get; set; }
        public bool ActiveSecurity { get; set; }
        public bool DisableSecurity { get; set; }
        public bool OmitDNS { get; set; }
        public bool Pause { get; set; }
        public void Stop() { Log.logLine("Wifi manager stopped"); stopped = true; }
        public bool EnableDHCP { get; set; }
        public bool PortLogging { get; set; }
        public AccessPointInfo[] AccessPointList { get { return new AccessPointInfo[0]; } }
        public void ChangeSSID() { }
        public void SelectBestChannel() { }
        public void Ping(IPAddress ipAddress) { }
        public void LogStatistics() { }
        public void ResetStatistics() { }
        public void CheckSecurity() { }
        public void SimulateThreat(THREAT threat) { }
    }
}
