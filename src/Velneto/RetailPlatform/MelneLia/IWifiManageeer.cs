/*
 * Declares the contract for a wireless adapter that can be put into access-point mode, station
 * mode or off. It exposes the adapter's identity, radio and network settings, and counts and
 * delays for retries. Survey, statistics and connection-quality queries sit alongside these
 * settings.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;

namespace Velneto.RetailPlatform.MelneLia
{
    internal interface IWifiAdapter
    {
        bool AbortAPSetup { get; set; }
        string AdapterMake { get; }
        string AdapterModel { get; }
        string AdapterName { get; }
        int APSetupRetries { get; set; }
        int Channel { get; set; }
        CHANNEL_SET ChannelSet { get; set; }
        List<AccessPointInfo> getAccessPointList();
        /// <summary>
        /// Returns two unsigned readings through out parameters instead of a return value, so
        /// callers must supply both variables.
        /// </summary>
        void getConnectionQuality(out uint recent, out uint session);
        List<StationInfo> getStationList();
        bool Installed { get; }
        string InstanceId { get; }
        int InterfaceCheckDelay { get; set; }
        int InterfaceCheckRetries { get; set; }
        void LogStatistics();
        PhysicalAddress MacAddress { get; }
        WIFI_MODE Mode { get; }
        string Password { get; set; }
        int Power { get; set; }
        bool RadioIsOff { get; }
        void ResetStatistics();
        SECURITY Security { get; set; }
        IPAddress ServerIpAddress { get; set; }
        void setFilter(PhysicalAddress macAddress);
        int SetIPDelay { get; set; }
        int SetIPRetries { get; set; }
        /// <summary>
        /// This is the only one of the three mode-switching methods that reports a result, as a
        /// bool.
        /// </summary>
        bool SetModeAccessPoint();
        void SetModeOff();
        void SetModeStation();
        int SiteSurveyRetries { get; set; }
        int SiteSurveyRetryDelay { get; set; }
        string SSID { get; set; }
        bool UseSetTxPowerPercentage { get; set; }
        WIRELESS_MODE WirelessMode { get; set; }

        /// <summary>
        /// These are read-only flags, while Channel and Power themselves can be both read and set.
        /// </summary>
        bool CanSetChannel { get; }
        bool CanSetPower { get; }

        bool VerifyChannelBeforeRadioOn { get; set; }
        bool VerifyChannelAfterSSID { get; set; }
        int QuietTime { get; set; }
        bool KickAdapterAfterGoodSession { get; set; }
        bool KickAdapterAfterEachAPSetupFailure { get; set; }
        int DelayWhileAdapterDisabled { get; set; }
    }
}
