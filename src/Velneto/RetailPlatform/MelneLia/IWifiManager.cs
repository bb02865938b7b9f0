/*
 * Defines the WCF contracts for the wifi manager in three layers: IWifiManager holds adapter,
 * channel, power, security and threat settings; IWifiManagerTest adds diagnostic switches and
 * actions; IWifiManagerBase adds per-client registration, event polling and log retrieval. Every
 * property accessor carries its own OperationContract, so each get and each set is a separate
 * service call, and getter-only properties cannot be changed by clients. Clients identify
 * themselves by an integer id, which WifiManagerLink supplies as its process id.
 */
using System.Collections.Generic;
using System.Net;
using System.ServiceModel;
  
namespace Velneto.RetailPlatform.MelneLia
{
    public enum WIRELESS_MODE : byte {GN20 = 0, GN40, G};
    public enum CHANNEL_SET : byte {CHAN_1_11 = 0, CHAN_1_13};

    [ServiceContract]
    public interface IWifiManager
    {
        WIFI_MODE Mode { [OperationContract] get; [OperationContract] set; }

        string KioskId { [OperationContract] get; [OperationContract] set; }

        string SSID { [OperationContract] get; }

        string Password { [OperationContract] get; }

        IPAddress ServerIpAddress { [OperationContract] get; [OperationContract] set; }

        StationInfo[] StationList { [OperationContract] get; }

        byte[] MacAddress { [OperationContract] get; }

        string AdapterMake { [OperationContract] get; }

        string AdapterModel { [OperationContract] get; }

        bool AutoFilter { [OperationContract] get; [OperationContract] set; }

        IPAddress FilterIpAddress { [OperationContract] get; [OperationContract] set; }

        THREAT Threat { [OperationContract] get; }

        string ThreatDetails { [OperationContract] get; }

        [OperationContract]
        void ResetThreat(); // clears the threat and threat details

        uint SessionQuality { [OperationContract] get; }

        uint RecentQuality { [OperationContract] get; }

        int Channel { [OperationContract] get; [OperationContract] set; }

        CHANNEL_SET ChannelSet { [OperationContract] get; [OperationContract] set; }

        List<int> ExcludeChannels { [OperationContract] get; [OperationContract] set; }

        [OperationContract]
        int[] GetChannelSet(); // returns all valid channels

        SECURITY Security { [OperationContract] get; [OperationContract] set; }

        int Power { [OperationContract] get; [OperationContract] set; }

        WIRELESS_MODE WirelessMode { [OperationContract] get; [OperationContract] set; }

        bool CanSetChannel { [OperationContract] get; }

        bool CanSetPower { [OperationContract] get; }
    }



    [ServiceContract]
    public interface IWifiManagerTest : IWifiManager
    {
        /////////////////////////////////// RESET /////////////////////////////////////

        [OperationContract]
        void ResetProperties();

        [OperationContract]
        void LogLine(string line); // writes a line to the log for diagnostics

        /////////////////////////////////// GET     /////////////////////////////////////
        string AdapterName { [OperationContract] get; }

        string InstanceId { [OperationContract] get; }

        IPAddress ClientIpAddress { [OperationContract] get; [OperationContract] set; }

        /////////////////////////////////// TEST    /////////////////////////////////////
        StationInfo[] StationListTest { [OperationContract] get; }

        bool AutoChangeSSID { [OperationContract] get; [OperationContract] set; }

        bool AutoPing { [OperationContract] get; [OperationContract] set; }

        bool ActiveSecurity { [OperationContract] get; [OperationContract] set; }

        bool DisableSecurity { [OperationContract] get; [OperationContract] set; }

        bool OmitDNS { [OperationContract] get; [OperationContract] set; }

        /// <summary>
        /// WifiManagerLink writes this right after RegisterClient; when it is true the link stops
        /// waiting for ServiceReady.
        /// </summary>
        bool Pause { [OperationContract] get; [OperationContract] set; }
        
        [OperationContract]
        void Stop();

        bool EnableDHCP { [OperationContract] get; [OperationContract] set; }

        bool PortLogging { [OperationContract] get; [OperationContract] set; }

        AccessPointInfo[] AccessPointList { [OperationContract] get; }

        [OperationContract]
        void ChangeSSID();

        [OperationContract]
        void SelectBestChannel();

        [OperationContract]
        void Ping(IPAddress ipAddress);

        [OperationContract]
        void LogStatistics(); // writes statistics to the log for diagnostics

        [OperationContract]
        void ResetStatistics();

        [OperationContract]
        void CheckSecurity();

        [OperationContract]
        void SimulateThreat(THREAT threat);
    }



    public enum WIFI_MODE  : byte { NO_DEVICE = 0, RADIO_OFF, STATION, ACCESS_POINT };
    public enum PROTOCOL   : byte { TCP = 0, UDP };
    /// <summary>
    /// Each value is a single bit so several events can be OR-ed into the int that GetEvents
    /// returns; WifiManagerLink splits it back into one listener call per set bit, lowest first, so
    /// 0x14 gives ACCESS_POINT_SCAN then PROPERTY_CHANGE.
    /// </summary>
    public enum WIFI_EVENT : byte { NONE = 0, ADAPTER_CHANGE = 0x01, MODE_CHANGE = 0x02, ACCESS_POINT_SCAN = 0x04, STATION_SCAN = 0x8, PROPERTY_CHANGE = 0x10, SECURITY_ALERT = 0x20 };
    public enum SECURITY   : byte { NONE = 0, WPA_PSK_AES, WPA2_PSK_AES };
    /// <summary>
    /// Each level's bits contain every lower level's bits (0x01, 0x03, 0x07), so masking any level
    /// above SECURE with NOTICE gives a non-zero result.
    /// </summary>
    public enum THREAT : byte { SECURE = 0x00, NOTICE = 0x01, WARNING = 0x03, SEVERE = 0x07 };

    /// <summary>
    /// WifiManagerLink builds its channel on this full contract but hands callers only the
    /// IWifiManagerTest view of the proxy.
    /// </summary>
    [ServiceContract]
    public interface IWifiManagerBase : IWifiManagerTest, IWifiManager
    {
        /// <summary>
        /// WifiManagerLink polls this every 500 ms, up to 60 times (about 30 seconds), after
        /// registering, unless Pause was set.
        /// </summary>
        bool ServiceReady { [OperationContract] get; }

        /// <summary>
        /// GetEvents, GetLog and UnregisterClient take the same id; WifiManagerLink passes its
        /// process id to all of them.
        /// </summary>
        [OperationContract]
        void RegisterClient(int id);

        [OperationContract]
        void UnregisterClient(int id);

        [OperationContract]
        int GetEvents(int id);  // returns a bit-wise list of events since the last call to GetEvents

        [OperationContract]
        List<string> GetLog(int id);
    }
}
