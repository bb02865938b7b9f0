/*
 * Drives one USB wireless adapter through a native driver library: it turns the adapter into a
 * soft access point, and it reads back scan results, associated stations and traffic counters. The
 * static FindAdapter is the entry point. It writes a registry value, lists the adapters,
 * initializes the first matching one and returns an instance, or null. Most configuration
 * properties only store values, which SetModeAccessPoint later sends to the driver in a fixed
 * order, retrying the whole sequence as configured. None of the native calls take an adapter
 * handle, so they all rely on the index chosen in FindAdapter. Four Statistics snapshots held in
 * fields link mode changes, connection-quality queries and logging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using System.Reflection;
using System.IO;
using Microsoft.Win32;

namespace Velneto.RetailPlatform.MelneLia
{
    /// <summary>
    /// Implements IWifiAdapter; instances come only from FindAdapter, because the constructor is
    /// private.
    /// </summary>
    class WifiAdapter : IWifiAdapter
    {
        private string adapterName = "";
        /// <summary>
        /// Fixed values returned by AdapterMake and AdapterModel; nothing in this class reads them
        /// from the device.
        /// </summary>
        private string adapterMake = "AboCom";
        private string adapterModel = "WU5508";

        /// <summary>
        /// Device instance id from enumeration; setIpAddressInt passes it as the adapter name to
        /// the native TCP/IP call.
        /// </summary>
        private string instanceId = "";
        private string ssid = "";
        private string password = "";
        /// <summary>
        /// Read once in the constructor; MacAddress returns this cached value and never reads the
        /// device again.
        /// </summary>
        private PhysicalAddress macAddress = Misc.zeroPhysicalAddress();
        /// <summary>
        /// Address that SetModeAccessPoint assigns to the adapter and then looks for among the
        /// system's network interfaces to confirm the access point is up.
        /// </summary>
        private IPAddress serverIpAddress = Misc.zeroIPAddress();
        /// <summary>
        /// Cached channel: the setter sends it to the driver at once, and SetModeAccessPoint sends
        /// it again on every attempt.
        /// </summary>
        private int channel = 1;
        /// <summary>
        /// Tick offset added to the driver's station timestamps to turn them into DateTime values;
        /// getStationList sets it when its previous list was empty.
        /// </summary>
        private long _epochOffset = 0;
        /// <summary>
        /// Power level as read in the constructor or last set; SetTransmitterPower may turn it into
        /// a percentage before sending it.
        /// </summary>
        private int power;
        private SECURITY security;
        private WIRELESS_MODE wirelessMode;
        private CHANNEL_SET channelSet;
        /// <summary>
        /// Only SetModeAccessPoint sets ACCESS_POINT, and only after the interface is seen up;
        /// updateStatistics refreshes snapshots only in that mode.
        /// </summary>
        private WIFI_MODE mode = WIFI_MODE.RADIO_OFF;
        /// <summary>
        /// When true and Misc.Win7() is false, zero configuration is enabled in the constructor and
        /// again in SetModeStation.
        /// </summary>
        private bool dualMode;
        private List<AccessPointInfo> accessPointList = new List<AccessPointInfo>();
        private List<StationInfo> stationList = new List<StationInfo>();
        /// <summary>
        /// Set at the start of each SetModeAccessPoint call and cleared by SetModeOff, so the
        /// optional adapter reset after a session runs at most once per setup.
        /// </summary>
        private bool _disableEnableAfterSession;

        /// <summary>
        /// Every import uses the C calling convention; buffers go in as pinned byte pointers sized
        /// by the caller, so the struct layouts below must match what the library writes.
        /// </summary>
        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void RT_Stop();

        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void RT_SetDefaultAdapterIndex(Int64 index);

        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern Boolean RT_Initialize(Boolean EnableDisabledDev = true);

        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void RT_SetRadioOff(Boolean OffFlag);

        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern Boolean RT_GetIsRadioOff();

        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern unsafe void RT_GetAdapterList(byte* pAdapterList, Boolean EnableDisabledDev = true);

        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern unsafe void RT_GetMacAddress(byte* retbuf);

        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern Boolean RT_IsUnplug();

        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern Int32 RT_GetChannel();
        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void RT_SetChannel(Int32 channel);

        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern Int32 RT_CCX_GetTpower();
        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern Boolean RT_CCX_SetTpower(Int32 powerlevel);
        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern Boolean RT_CCX_SetTxPowerPercentage(Int32 percentage);
        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern unsafe Boolean RT_SetNicTcpipAddr(byte* lpszAdapterName, Int32 dhcp, byte* mszIPAddress, byte* mszNetMask, byte* mszNetGate, byte* mszNameServer);

        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern bool RT_SetMeshMode(Int32 nMode);

        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void RT_AP_SwitchToAPMode();
        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void RT_AP_SwitchToStationMode();

        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void RT_Disassociate();

        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void RT_SetNetworkType(Int32 type);
        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern unsafe void RT_SetSSID(byte* ssid);
        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void RT_SetIsHidden_SSID(bool bIsHidden);
        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void RT_Set802_1xStatus(bool enable);
        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void RT_SetAUTOChannel(byte autoCH);

        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void RT_Set_Filter_Type(Int32 FType);

        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void RT_SetPowerSaveMode(Int32 Mode);

        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern Int32 RT_GetPowerSaveMode();

        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern unsafe void RT_GetRates(Int32* Auto, Int32* rate1, Int32* rate2, Int32* rate5_5, Int32* rate11);
        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void RT_SetRates(bool Auto, Int32 rate1, Int32 rate2, Int32 rate5_5, Int32 rate11);

        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void RT_SetPreambleMode(Int32 Mode);
        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern Int32 RT_GetPreambleMode();

        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void RT_SetWirelessMode(Byte Mode);

        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void RT_SetPrivacy(Int32 DataEncryptionMode, Int32 KeyLengh);
        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void RT_SetAuthenticaionMode(Int32 Mode);
        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void RT_SetEncryptionStatus(uint DataEncryptionMode);
        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void RT_SetMHSecurityInfo(Int32 NetworkType, Int32 AuthenticaionMode, Int32 DataEncryptionMode);
        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern unsafe Boolean RT_AP_SetPassphrase(byte* szPassphrase, Int32 nLength);

        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern unsafe void RT_SetFILTER_STA_ADDRESS(byte* pMacAddr, byte nAddr);

        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void RT_SetChannelPlan(Int32 plan);
        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void RT_SetChannelPlanByCountry(Int32 ChannelSet);

        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void RT_EnableZeroConfig(bool enable);
        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void RT_EnableZeroConfigService(bool enable);

        /// <summary>
        /// Two overloads: this one only waits the given time, the next also reports through a flag
        /// whether the scan finished; getAccessPointList chooses between them with Misc.Win7().
        /// </summary>
        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern unsafe Int32 RT_SiteSurveyEx(byte* retbuf, Int32 WaitTimeInMS);

        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern unsafe Int32 RT_SiteSurveyEx(byte* retbuf, bool* bScanComplete, Int32 WaitTimeInMS);

        /// <summary>
        /// Fills the caller's buffer and reports the total size, the size of one entry and, through
        /// ppData, where in that buffer the first entry starts.
        /// </summary>
        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern unsafe Boolean RT_AP_GetStationList(byte* buf, int bufsize, uint* pTotalSize, uint* pEntrySize, byte** ppData, ulong* pCurrentTimeStame);

        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern unsafe void RT_GetStatistics(byte* statistics);

        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern unsafe void RT_GetExtendedStatistics(byte* statistics);
        
        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern unsafe void RT_ACM_LinkRtlProfileNew(byte* TemporaryProfile, byte* ProfileName, byte* SSID, int ConnectionType, byte bNotSaveToACM, int ProfileType);

        [DllImport("RtlLib.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void RT_ACM_Delete_AllProfiles();

        /// <summary>
        /// Managed copy of one adapter's three strings, sliced out of RT_AdapterList.
        /// </summary>
        struct AdapterInfo
        {
            public string InstanceID;
            public string AdapterName;
            public string Mode;
        };

        /// <summary>
        /// Raw block filled by RT_GetAdapterList; names, instance ids and mode strings are packed
        /// at fixed strides that FindAdapter uses to slice out each adapter.
        /// </summary>
        unsafe struct RT_AdapterList
        {
            public UInt32 AdapterNumber;
            public fixed sbyte AdapterName[100 * 100];

            public fixed bool IsDisable[25 * 2];

            public fixed sbyte InstanceID[100 * 25];

            public fixed sbyte Mode[100 * 25];
        };

        /// <summary>
        /// Returns the initialized adapter, or null when no adapter is listed, when no matching
        /// adapter yields a non-zero MAC address, or when more than one matching adapter is
        /// present.
        /// </summary>
        public static unsafe WifiAdapter FindAdapter(bool dualMode) {
            registrySetup();

            RT_Stop();

            RT_AdapterList adapterList = new RT_AdapterList();
            // The struct is a local on the stack, so its address stays fixed while the library
            // writes into it.
            RT_GetAdapterList((byte*)(&adapterList), true);

            UInt32 nAdapterCount = adapterList.AdapterNumber;
            Log.logLine("Found {0} adapters", nAdapterCount);

            if (nAdapterCount == 0)
            {
                return null;
            }

            AdapterInfo[] adapterInfo = new AdapterInfo[nAdapterCount];

            for (int i = 0; i < (int)nAdapterCount; ++i)
            {
                // Pointer arithmetic on the sbyte fields steps in bytes: instance ids and modes
                // sit 50 bytes apart and names 200 bytes apart. For example, for i = 2 the name
                // starts at byte 400 of AdapterName. new string(sbyte*) reads each string up to
                // its first zero byte.
                adapterInfo[i].InstanceID = new string(adapterList.InstanceID + 50 * i);
                adapterInfo[i].AdapterName = new string(adapterList.AdapterName + 200 * i);
                adapterInfo[i].Mode = new string(adapterList.Mode + 50 * i);
            }

            int nUSBCount = 0;
            WifiAdapter retValue = null;
            for (int i = 0; i < nAdapterCount; ++i)
            {
                // Only adapters whose mode and name both contain these texts count; all others are
                // skipped without logging.
                if (adapterInfo[i].Mode.Contains("RTL8192") && adapterInfo[i].AdapterName.Contains("802.11n/b/g Mini Wireless LAN USB2.0 Adapter"))
                {
                    Log.logLine("-----------------------------------");
                    Log.logLine("instanceid: {0}", adapterInfo[i].InstanceID);
                    Log.logLine("adaptername:   {0}", adapterInfo[i].AdapterName);
                    Log.logLine("mode:   {0}", adapterInfo[i].Mode);

                    nUSBCount++;

                    // Only the first matching adapter is initialized; any later match is only
                    // counted.
                    if (retValue == null)
                    {
                        Log.logLine("Try adapter #{0}", i);
                        // Points the library at this adapter before initialization; every later
                        // native call acts on it.
                        RT_SetDefaultAdapterIndex(i);
                        if (RT_Initialize(true))
                        {
                            PhysicalAddress macAddressTemp = Misc.zeroPhysicalAddress();
                            int attempt = 0;
                            // Up to 10 reads of the MAC address, with a 1 s sleep and a new
                            // initialization after each zero result, so the wait is about 10 s at
                            // most; a non-zero address marks the adapter as usable.
                            for (; attempt < 10; ++attempt)
                            {
                                macAddressTemp = getMacAddressInt();
                                if (!macAddressTemp.Equals(Misc.zeroPhysicalAddress()))
                                {
                                    Log.logLine("Got valid MAC Address on attempt " + attempt);
                                    break;
                                }
                                else
                                {
                                    Log.logLine("  Sleeping before re-try, attempt " + attempt);
                                    System.Threading.Thread.Sleep(1000);
                                    RT_Initialize(true);
                                }
                            }
                            // attempt is 10 here only if every read returned the zero address.
                            Log.logLine("   {0} ({1})", Misc.stringFromPhysicalAddress(macAddressTemp), attempt);

                            if (!macAddressTemp.Equals(Misc.zeroPhysicalAddress()))
                            {
                                retValue = new WifiAdapter(adapterInfo[i].InstanceID, adapterInfo[i].AdapterName, dualMode);
                                Log.logLine("   Adapter initialized successfully"); 
                            }
                            else
                            {
                                // The device is disabled, left off for 10 s and re-enabled, but
                                // retValue stays null; a later matching adapter would then be
                                // tried, yet the count check below returns null in that case
                                // anyway.
                                Log.logError("No MAC address");

                                string deviceId = "USB\\VID_07B8&PID_8178&REV_0200";

                                Log.logLine("Disable Wifi Device...");
                                MelneLiaRestartHardware.DisableDevice(deviceId, true);

                                Thread.Sleep(10000);

                                Log.logLine("Enable Wifi Device...");
                                MelneLiaRestartHardware.DisableDevice(deviceId, false);
                            }
                        }
                        else
                        {
                            Log.logWarning("RT_Initialize failed");
                        }
                    }

                    Log.logLine("-----------------------------------");
                }
            }

            // More than one matching adapter makes the whole search return null, even when one of
            // them was initialized.
            if (nUSBCount > 1)
            {//this will NOT work properly for multiple cards
                Log.logError("{0} adapters installed", nAdapterCount);
                return null;
            }

            return retValue;

        }
        /// <summary>
        /// Constructor, private
        /// 
        /// At this point, we know we have an adapter installed.
        /// The only thing to do is to collect adapter info.
        /// </summary>
        private WifiAdapter(string InstanceID, string AdapterName, bool dualMode)
        {
            // The radio is switched off first, so the adapter stays silent until a mode method
            // turns it on; MAC, power and channel are then cached from the driver.
            instanceId = InstanceID;
            adapterName = AdapterName;
            this.dualMode = dualMode;

            RT_SetRadioOff(true);

            if (dualMode && !Misc.Win7())
            {
                RT_EnableZeroConfig(true);
            }

            macAddress = getMacAddressInt();

            power = RT_CCX_GetTpower();
            channel = RT_GetChannel();
        }
        ~WifiAdapter()
        {
        }

        /// <summary>
        /// Returns true without querying the driver; SetModeAccessPoint checks it between setup
        /// steps.
        /// </summary>
        public bool Installed
        {
            get
            {
                return true;
            }
        }

        public string AdapterName
        {
            get
            {
                return adapterName;
            }
        }
        public string AdapterMake
        {
            get
            {
                return adapterMake;
            }
        }
        public string AdapterModel
        {
            get
            {
                return adapterModel;
            }
        }
        public string InstanceId
        {
            get
            {
                return instanceId;
            }
        }
        /// <summary>
        /// Stored only; setSsidInt sends it to the driver during SetModeAccessPoint.
        /// </summary>
        public string SSID
        {
            get
            {
                return ssid;
            }
            set
            {
                ssid = value;
            }
        }
        /// <summary>
        /// Stored only; setSecurityInt sends it as the passphrase in the two WPA cases, never for
        /// open security.
        /// </summary>
        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                password = value;
            }
        }
        public PhysicalAddress MacAddress
        {
            get
            {
                return macAddress;
            }
        }
        public IPAddress ServerIpAddress
        {
            get
            {
                return serverIpAddress;
            }
            set
            {
                serverIpAddress = value;
            }
        }
        public Int32 Channel
        {
            get
            {
                return channel;
            }
            // Sent to the driver at once, whatever the current mode, and cached for the next
            // access-point setup.
            set
            {
                channel = value;
                RT_SetChannel(channel);
                Log.logLine("Set Channel: {0}", channel);
            }
        }

        public Int32 Power
        {
            get
            {
                return this.power;
            }
            // Cached and sent at once through SetTransmitterPower, so UseSetTxPowerPercentage
            // decides the form in which it is sent.
            set 
            {
                this.power = value;
                SetTransmitterPower(power);
            }
        }

        public WIFI_MODE Mode
        {
            get
            {
                return mode;
            }
        }
        /// <summary>
        /// Stored only; applied by setSecurityInt during SetModeAccessPoint.
        /// </summary>
        public SECURITY Security
        {
            get
            {
                return security;
            }
            set
            {
                security = value;
            }
        }
        /// <summary>
        /// Stored only; applied by setWirelessModeInt in SetModeStation and SetModeAccessPoint.
        /// </summary>
        public WIRELESS_MODE WirelessMode
        {
            get
            {
                return wirelessMode;
            }
            set
            {
                wirelessMode = value;
            }
        }
        public CHANNEL_SET ChannelSet
        {
            get
            {
                return channelSet;
            }
            // Only the two listed sets reach the driver; any other value is stored without a
            // native call, leaving the previous plan in effect.
            set
            {
                channelSet = value;
                switch (channelSet)
                {
                    case CHANNEL_SET.CHAN_1_11:
                        RT_SetChannelPlan(0);
                        break;
                    case CHANNEL_SET.CHAN_1_13:
                        RT_SetChannelPlan(2);
                        break;
                }
            }
        }

        /// <summary>
        /// APSetupRetries caps whole setup attempts, and with 0 SetModeAccessPoint returns false
        /// without trying; InterfaceCheckDelay goes straight to Thread.Sleep, so it is in
        /// milliseconds.
        /// </summary>
        public int APSetupRetries { get; set; }
        public int InterfaceCheckRetries { get; set; }
        public int InterfaceCheckDelay { get; set; }
        public int SetIPRetries { get; set; }
        public int SetIPDelay { get; set; }

        /// <summary>
        /// SiteSurveyRetries caps scan attempts, and with 0 no scan runs and an empty list is
        /// returned; SiteSurveyRetryDelay is in milliseconds.
        /// </summary>
        public int SiteSurveyRetries { get; set; }
        public int SiteSurveyRetryDelay { get; set; }

        /// <summary>
        /// Polled between steps of SetModeAccessPoint, which clears it again once it has stopped
        /// because of it.
        /// </summary>
        public bool AbortAPSetup { get; set; }

        /// <summary>
        /// Chooses between the percentage call and the raw power call in SetTransmitterPower.
        /// </summary>
        public bool UseSetTxPowerPercentage { get; set; }

        public bool VerifyChannelBeforeRadioOn { get; set; }
        public bool VerifyChannelAfterSSID { get; set; }
        /// <summary>
        /// QuietTime and DelayWhileAdapterDisabled are multiplied by 1000 before sleeping, so they
        /// are in seconds.
        /// </summary>
        public int QuietTime { get; set; }
        public bool KickAdapterAfterGoodSession { get; set; }
        public bool KickAdapterAfterEachAPSetupFailure { get; set; }
        public int DelayWhileAdapterDisabled { get; set; }

        /// <summary>
        /// Asked of the driver on every read, unlike the cached mode field.
        /// </summary>
        public Boolean RadioIsOff
        {
            get
            {
                return RT_GetIsRadioOff();
            }
        }

        /// <summary>
        /// A null address turns filtering off with type 0; otherwise type 1 is set and exactly one
        /// address, count 1, is passed as its six raw bytes.
        /// </summary>
        public unsafe void setFilter(PhysicalAddress macAddress)
        {
            if (macAddress != null)
            {
                RT_Set_Filter_Type(1);
                byte[] ma = macAddress.GetAddressBytes();
                fixed (byte* pMa = ma)
                {
                    RT_SetFILTER_STA_ADDRESS(pMa, 1);
                }
            }
            else
            {
                RT_Set_Filter_Type(0);
            }
        }

        /// <summary>
        /// Statistics are refreshed only when leaving access-point mode, so the last counters of
        /// the session stay available to getConnectionQuality.
        /// </summary>
        public void SetModeOff()
        {
            if (mode == WIFI_MODE.ACCESS_POINT)
            {
                updateStatistics();
            }

            RT_SetRadioOff(true);
            RT_AP_SwitchToStationMode();

            mode = WIFI_MODE.RADIO_OFF;

            // The reset runs only if the option is on and an access-point setup has started since
            // the last SetModeOff; the flag is cleared first so the reset does not repeat.
            if (KickAdapterAfterGoodSession && _disableEnableAfterSession)
            {
                _disableEnableAfterSession = false;
                Log.logError("_disableEnableAfterSession is true, will try to reset device");
                KickAdapter();
            }
        }
        /// <summary>
        /// Unlike SetModeOff, this turns the radio on before switching to station mode and then
        /// applies the stored wireless mode.
        /// </summary>
        public void SetModeStation()
        {
            if (mode == WIFI_MODE.ACCESS_POINT)
            {
                updateStatistics();
            }

            RT_SetRadioOff(false);

            if (dualMode && !Misc.Win7())
            {
                RT_EnableZeroConfig(true);
            }
            Log.logLine("RT_AP_SwitchToStationMode");
            RT_AP_SwitchToStationMode();

            setWirelessModeInt(WirelessMode);

            mode = WIFI_MODE.STATION;
        }


        /// <summary>
        /// Returns true as soon as an interface holding serverIpAddress reports Up; returns false,
        /// with the radio off, when the attempts run out or AbortAPSetup is set.
        /// </summary>
        public bool SetModeAccessPoint()
        {

            // All three snapshots start from the same counters, so session and recent quality both
            // begin with no traffic, which computeQuality rates 100.
            sessionStatsBase = getStatistics();
            recentStatsBase = getStatistics();
            currentStats = getStatistics();

            _disableEnableAfterSession = true;

            // Each pass is one complete setup, and a continue or an interface that is never found
            // spends one attempt; with APSetupRetries 3, the second and third passes first run the
            // optional reset and quiet time.
            for (Int32 failureCount = 0; failureCount < APSetupRetries && !AbortAPSetup; ++failureCount)
            {
                Log.logLine("Access point setup");
                if (failureCount > 0)
                {
                    if (KickAdapterAfterEachAPSetupFailure)
                    {
                        Log.logError("disable/enable adapter");
                        KickAdapter();
                    }
                    if (QuietTime > 0)
                    {
                        Log.logError("Quiet time to try to let adapter/driver recover ...");
                        System.Threading.Thread.Sleep(QuietTime * 1000);
                    }
                }

                // Order of the native calls that follow: disassociate, switch to access-point
                // mode, then wireless mode, network type, SSID, hidden flag, 802.1X and filter
                // off, fixed channel, and only then radio on.
                Log.logLine("RT_Disassociate");
                RT_Disassociate();

                Log.logLine("RT_AP_SwitchToAPMode");
                RT_AP_SwitchToAPMode();

                if (AbortAPSetup)
                {
                    break;
                }

                RT_SetMeshMode(0);

                setWirelessModeInt(wirelessMode);

                RT_SetNetworkType(1);
                setSsidInt(ssid);

                RT_SetIsHidden_SSID(false);
                RT_Set802_1xStatus(false);
                RT_Set_Filter_Type(0);

                // Auto channel is set to 0 before the explicit channel is sent; the 100 ms pause
                // comes before the optional read-back.
                RT_SetAUTOChannel(0);
                RT_SetChannel(channel);
                System.Threading.Thread.Sleep(100);

                // A mismatch here restarts the loop before the radio is on and spends one attempt.
                if (VerifyChannelBeforeRadioOn)
                {
                    int channelTemp = RT_GetChannel();
                    if (channelTemp != channel)
                    {
                        Log.logError("prior to turning on radio, GetChannel({0}) != SetChannel({1}), retry AP setup from the beginning", channelTemp, channel);
                        continue;
                    }
                }

                RT_SetRadioOff(false);

                if (!Installed)
                {
                    Log.logError("Adapter not plugged in");
                    break;
                }

                // setProfileInt does nothing unless Misc.Win7() is true; security and passphrase
                // are applied next.
                setProfileInt(ssid, channel);
                setSecurityInt(Security);

                //moved this from above as an experiment.
                //It was thought that calling RT_SetSSID twice, one before and one after setting security
                // might be the trick.
                setSsidInt(ssid);

                // Power and address are applied after security; the interface check below looks
                // for this same serverIpAddress.
                SetTransmitterPower(power);
                setIpAddressInt(serverIpAddress);

                if (!Installed)
                {
                    Log.logError("Adapter not plugged in");
                    break;
                }

                if (VerifyChannelAfterSSID)
                {
                    Log.logLine("Check channel setup");
                    int channelTemp = RT_GetChannel();
                    if (channelTemp != channel)
                    {
                        // Up to 10 more read-backs, each failed one followed by a 1 s wait and a
                        // new set, before the attempt is given up with the radio off; a match on
                        // the third read ends the wait after 2 s.
                        int retryCount = 10;
                        while (retryCount-- > 0 && (channelTemp = RT_GetChannel()) != channel)
                        {
                            Log.logWarning("retry set/get channel");
                            System.Threading.Thread.Sleep(1000);
                            RT_SetChannel(channel);
                        }

                        if (channelTemp != channel)
                        {
                            Log.logError("Channel error {0}, retry AP setup from the beginning", channelTemp);
                            RT_SetRadioOff(true);
                            continue;
                        }
                    }
                }

                Log.logLine("Wait for Windows to recognize connection");
                // Polls all network interfaces up to InterfaceCheckRetries times,
                // InterfaceCheckDelay ms apart; success needs an address equal to serverIpAddress
                // on an interface whose status is Up.
                for (Int32 j = 0; j < InterfaceCheckRetries && !AbortAPSetup; j++)
                {
                    if (!Installed)
                    {
                        Log.logError("Adapter not plugged in");
                        break;
                    }
                    NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();
                    foreach (NetworkInterface adapter in adapters)
                    {
                        IPInterfaceProperties properties = adapter.GetIPProperties();

                        foreach (IPAddressInformation unicast in properties.UnicastAddresses)
                        {
                            if (unicast.Address.Equals(serverIpAddress)
                                && adapter.OperationalStatus == OperationalStatus.Up)
                            {
                                mode = WIFI_MODE.ACCESS_POINT;
                                return true;
                            }
                        }
                    }
                    Thread.Sleep(InterfaceCheckDelay);
                }

                // After an abort no error is logged here, and the outer loop condition then ends
                // the loop.
                if (!AbortAPSetup)
                {
                    Log.logError("interface not found in GetAllNetworkInterfaces");
                }
            }

            // Clearing AbortAPSetup lets the next call run normally.
            if (AbortAPSetup)
            {
                Log.logError("setModeAccessPoint: aborted");
                AbortAPSetup = false;
            }

            RT_SetRadioOff(true);
            RT_AP_SwitchToStationMode();

            mode = WIFI_MODE.RADIO_OFF;
            Log.logError("setModeAccessPoint failed");

            return false;
        }

        /// <summary>
        /// Disables the device, waits DelayWhileAdapterDisabled seconds, then enables it again,
        /// using the same device id string as FindAdapter.
        /// </summary>
        void KickAdapter()
        {
            string deviceId = "USB\\VID_07B8&PID_8178&REV_0200";

            Log.logLine("Disable Wifi Device...");
            MelneLiaRestartHardware.DisableDevice(deviceId, true);

            Thread.Sleep(DelayWhileAdapterDisabled * 1000);

            Log.logLine("Enable Wifi Device...");
            MelneLiaRestartHardware.DisableDevice(deviceId, false);
        }

        /// <summary>
        /// Scans for access points, retrying while the scan reports none, then rebuilds
        /// accessPointList from the raw records.
        /// </summary>
        public unsafe List<AccessPointInfo> getAccessPointList()
        {
            int accessPointCount = 0;
            bool completeScan = false;
            // Room for 300 records of 328 bytes each, 98400 bytes in all.
            byte[] buffer = new byte[sizeof(RT_BssidListEx) * 300];
            fixed (byte* lpBuffer = buffer)
            {
                Int32 retry = 0;
                while (accessPointCount == 0 && retry < SiteSurveyRetries)
                {
                    if (Misc.Win7())
                    {
                        completeScan = false;
                        accessPointCount = RT_SiteSurveyEx(lpBuffer, &completeScan, 2000);
                    }
                    else
                    {
                        // This overload waits 0 ms and returns no completion flag, so the scan is
                        // treated as complete.
                        accessPointCount = RT_SiteSurveyEx(lpBuffer, 0);
                        completeScan = true;
                    }

                    // With SiteSurveyRetries 2 and no results: retry becomes 1, the code sleeps
                    // and scans again; retry then becomes 2, the sleep is skipped, the warning
                    // check runs and the loop ends with an empty list.
                    if (accessPointCount == 0)
                    {
                        if (++retry < SiteSurveyRetries)
                        {
                            Log.logError("getAccessPointList: RT_SiteSurveyEx returned 0, sleeping and trying again");
                            Log.logLine("getAccessPointList: scanComplete was {0}", completeScan);
                            Thread.Sleep(SiteSurveyRetryDelay);
                            continue;
                        }
                    }

                    if (!completeScan)
                    {
                        Log.logWarning("scanComplete = false");
                    }
                }
            }

            // A new list replaces the field on each call, so a list handed out earlier does not
            // change.
            accessPointList = new List<AccessPointInfo>();

            RT_BssidListEx bssidListEx = new RT_BssidListEx();
            for (int i = 0; i < accessPointCount; ++i)
            {
                // Each record is copied out at its 328-byte stride; SSID is read up to its first
                // zero byte, and the 6-byte BSSID becomes MacAddress.
                Marshal.Copy(buffer, i * sizeof(RT_BssidListEx), new IntPtr(&bssidListEx), sizeof(RT_BssidListEx));

                AccessPointInfo info = new AccessPointInfo();
                info.Channel = bssidListEx.Channel;
                info.Signal = bssidListEx.SignalStrength;
                info.SSID = new string(bssidListEx.SSID);

                byte[] addr = new byte[6];
                Marshal.Copy(new IntPtr(bssidListEx.BSSID), addr, 0, 6);

                info.MacAddress = new byte[6];
                addr.CopyTo(info.MacAddress, 0);
                accessPointList.Add(info);
                Log.logLine(string.Format("{0,2} {1} {2,2} {3,2} {4}", i, Misc.stringFromPhysicalAddress(new PhysicalAddress(addr)), info.Channel, info.Signal, info.SSID));
            }

            return accessPointList;
        }

        /// <summary>
        /// Size 24 fixes the managed size of one entry; getStationList steps by the driver's
        /// entrySize but copies 24 bytes per entry.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size=24)]
        private unsafe struct AssociateEntry 
        {
            public byte		bUsed;
            public byte		Sum;
            public fixed byte MacAddr[6];
            public UInt32	AuthAlg;
            public byte     AuthPassSeq;
            public byte     bAssociated;
            public UInt16	AID;
            public Int64	LastActiveTime;
        };

        /// <summary>
        /// Reads the driver's association table and returns the stations that are both in use and
        /// associated, with LastTime turned into local DateTime ticks.
        /// </summary>
        public unsafe List<StationInfo> getStationList()
        {
            UInt32 totalSize = 0;
            Int32 index = 0;
            UInt32 entrySize;
            UInt32 entryCnt = 0;
            byte* pData;
            ulong currentTimeStamp;
            // Computed before the list is replaced: true only when the previous call found no
            // stations.
            bool firstAppearance = stationList == null || (0 == stationList.Count);
            byte[] buffer = new byte[sizeof(AssociateEntry) * 400];
            fixed (byte* pBuffer = buffer)
            {
                // If the call fails or reports an entry size of 0, entryCnt stays 0 and an empty
                // list results; totalSize 240 with entrySize 24 gives 10 entries.
                if (RT_AP_GetStationList(pBuffer, buffer.Length, &totalSize, &entrySize, &pData, &currentTimeStamp) && entrySize > 0)
                {
                    entryCnt = totalSize / entrySize;
                }

                // The driver reports the first entry as a pointer into the buffer; the difference
                // turns it into a byte offset that is still valid after the buffer is unpinned.
                index = (int)(pData - pBuffer);
            }

            stationList = new List<StationInfo>();
            AssociateEntry ae = new AssociateEntry();
            for (int i = 0; i < entryCnt; ++i)
            {
                Marshal.Copy(buffer, (int)(index + i * entrySize), new IntPtr(&ae), sizeof(AssociateEntry));

                // Free slots and stations that are not associated are skipped.
                if (ae.bUsed != 0 && ae.bAssociated != 0)
                {
                    StationInfo info = new StationInfo();

                    byte[] addr = new byte[6];
                    Marshal.Copy(new IntPtr(ae.MacAddr), addr, 0, 6);

                    info.MacAddress = new byte[6];
                    addr.CopyTo(info.MacAddress, 0);

                    // Now.Ticks 1000 and LastActiveTime 300 give an offset of 700; a later call
                    // with LastActiveTime 500 then yields 1200. On a first appearance every added
                    // entry recomputes the offset, so each of those stations gets a LastTime of
                    // about now.
                    if (firstAppearance)
                    {
                        _epochOffset = DateTime.Now.Ticks - ae.LastActiveTime;
                        Log.logLine("getStationList: firstAppearance, computed _epochOffset = {0}", _epochOffset);
                    }
                    info.LastTime = new DateTime(ae.LastActiveTime + _epochOffset);

                    stationList.Add(info);
                }
            }

            return stationList;
        }

        /// <summary>
        /// Logs the counters since the last ResetStatistics; before any reset, logStatsBase is all
        /// zero, so totals are logged.
        /// </summary>
        public void LogStatistics()
        {
            Statistics stats = this.getStatistics();
            Statistics logStats = diffStatistics(stats, logStatsBase);
            dumpStatistics(logStats);
        }

        public void ResetStatistics()
        {
            Log.logLine("Statistics Reset");
            logStatsBase = getStatistics();
        }

        /// <summary>
        /// session covers counts since SetModeAccessPoint took its baselines, and recent covers
        /// counts since the previous updateStatistics; outside access-point mode the snapshots are
        /// not refreshed, so both use the last stored values.
        /// </summary>
        public void getConnectionQuality(out UInt32 recent, out UInt32 session)
        {
            updateStatistics();
            Statistics stats = diffStatistics(currentStats, sessionStatsBase);
            session = computeQuality(stats);
            stats = diffStatistics(currentStats, recentStatsBase);
            recent = computeQuality(stats);
        }

        public bool CanSetChannel
        {
            get {return true;}
        }

        public bool CanSetPower
        {
            get {return true;}
        }

        /// <summary>
        /// Shifts the window: the previous current snapshot becomes the base for recent quality,
        /// and a fresh reading becomes current.
        /// </summary>
        private void updateStatistics()
        {
            if (mode == WIFI_MODE.ACCESS_POINT)
            {//update statistics.
                recentStatsBase = currentStats;
                currentStats = getStatistics();
            }
        }

        /// <summary>
        /// Share of received packets that were not retries, in percent: 200 packets with 50 retries
        /// give (150 * 100) / 200 = 75. More retries than packets give 0, and no packets give 100.
        /// </summary>
        UInt32 computeQuality(Statistics stats)
        {
            UInt32 total = stats.RxPacketCount;
            UInt32 retry = stats.RxRetry;

            if (retry > total)
            {
                return 0;
            }
            else if (total > 0)
            {
                return ((total - retry) * 100) / total;
            }

            return 100;
        }

        /// <summary>
        /// Merged view of RT_Statistics and RT_ExtendedStatistics, filled by getStatistics.
        /// </summary>
        private struct Statistics
        {
            public UInt32   TxOK;		// in local.run-time-ACK-OK
            public UInt32   TxError;
            public UInt32   TxRetry;
            public UInt32   TxBeaconOK;
            public UInt32   TxBeaconError;
            public UInt32   RxOK;		// Rx CRC32 OK
            public UInt32   RxPacketCount;
            public UInt32   RxRetry;
            public UInt32   RxCRC0_500;		// CRC-0 ~ CRC-500
            public UInt32   RxCRC500_1000;		// CRC-500 ~ 1000
            public UInt32   RxCRC1000_;		// CRC-over 1000
            public UInt32   RxICVError;
            public UInt64	TxBytes;	    // Total TX bytes sent, quad part of the 128-bit number
		    public UInt64	RxBytes;	    // Total RX bytes received, quad part of the 128-bit number
        }

        /// <summary>
        /// Must match the twelve 32-bit counters that RT_GetStatistics writes.
        /// </summary>
        private struct RT_Statistics
        {
            public UInt32   TxOK;		// in local.run-time-ACK-OK
            public UInt32   TxError;
            public UInt32   TxRetry;
            public UInt32   TxBeaconOK;
            public UInt32   TxBeaconError;
            public UInt32   RxOK;		// Rx CRC32 OK
            public UInt32   RxPacketCount;
            public UInt32   RxRetry;
            public UInt32   RxCRC0_500;		// CRC-0 ~ CRC-500
            public UInt32   RxCRC500_1000;		// CRC-500 ~ 1000
            public UInt32   RxCRC1000_;		// CRC-over 1000
            public UInt32   RxICVError;
        }

        /// <summary>
        /// Must match the two 64-bit byte counters that RT_GetExtendedStatistics writes.
        /// </summary>
        private struct RT_ExtendedStatistics
        {
            public UInt64	TxBytes;	    // Total TX bytes sent, quad part of the 128-bit number
            public UInt64	RxBytes;	    // Total RX bytes received, quad part of the 128-bit number
        }

        /// <summary>
        /// currentStats is the latest reading, recentStatsBase the one before it, sessionStatsBase
        /// the reading taken at access-point setup, and logStatsBase the reading taken at
        /// ResetStatistics.
        /// </summary>
        private Statistics currentStats;
        private Statistics recentStatsBase;
        private Statistics sessionStatsBase;
        private Statistics logStatsBase;

        /// <summary>
        /// Two native reads into byte buffers sized to their structs, each copied into that struct
        /// and merged field by field into one Statistics.
        /// </summary>
        private unsafe Statistics getStatistics()
        {
            Statistics stats = new Statistics();

            byte[] buffer = new byte[sizeof(RT_Statistics)];
            fixed (byte* pBuffer = buffer)
            {
                RT_GetStatistics(pBuffer);
            }
            
            RT_Statistics traditionalStats = new RT_Statistics();

            Marshal.Copy(buffer, 0, new IntPtr(&traditionalStats), sizeof(RT_Statistics));


            buffer = new byte[sizeof(RT_ExtendedStatistics)];
            fixed (byte* pBuffer = buffer)
            {
                RT_GetExtendedStatistics(pBuffer);
            }
            
            RT_ExtendedStatistics extendedStats = new RT_ExtendedStatistics();

            Marshal.Copy(buffer, 0, new IntPtr(&extendedStats), sizeof(RT_ExtendedStatistics));

            stats.TxOK = traditionalStats.TxOK;
            stats.TxError = traditionalStats.TxError;
            stats.TxRetry = traditionalStats.TxRetry;
            stats.TxBeaconOK = traditionalStats.TxBeaconOK;
            stats.TxBeaconError = traditionalStats.TxBeaconError;
            stats.RxOK = traditionalStats.RxOK;
            stats.RxPacketCount = traditionalStats.RxPacketCount;
            stats.RxRetry = traditionalStats.RxRetry;
            stats.RxCRC0_500 = traditionalStats.RxCRC0_500;
            stats.RxCRC500_1000 = traditionalStats.RxCRC500_1000;
            stats.RxCRC1000_ = traditionalStats.RxCRC1000_;
            stats.RxICVError = traditionalStats.RxICVError;

            stats.TxBytes = extendedStats.TxBytes;
            stats.RxBytes = extendedStats.RxBytes;

            return stats;
        }

        /// <summary>
        /// Starts from a copy of statsNew and subtracts each base counter, giving the change since
        /// the base was taken.
        /// </summary>
        private Statistics diffStatistics(Statistics statsNew, Statistics statsBase)
        {
                Statistics diffStats = statsNew;

                diffStats.TxOK -= statsBase.TxOK;
                diffStats.TxError -= statsBase.TxError;
                diffStats.TxRetry -= statsBase.TxRetry;
                diffStats.TxBeaconOK -= statsBase.TxBeaconOK;
                diffStats.TxBeaconError -= statsBase.TxBeaconError;
                diffStats.RxOK -= statsBase.RxOK;
                diffStats.RxPacketCount -= statsBase.RxPacketCount;
                diffStats.RxRetry -= statsBase.RxRetry;
                diffStats.RxCRC0_500 -= statsBase.RxCRC0_500;
                diffStats.RxCRC500_1000 -= statsBase.RxCRC500_1000;
                diffStats.RxCRC1000_ -= statsBase.RxCRC1000_;
                diffStats.RxICVError -= statsBase.RxICVError;
                diffStats.TxBytes -= statsBase.TxBytes;
                diffStats.RxBytes -= statsBase.RxBytes;

             return diffStats;
        }

        private void dumpStatistics(Statistics stats)
        {
            Log.logLine("Statistics --------");
            Log.logLine("Tx OK            {0,10}", stats.TxOK);
            Log.logLine("Tx Errors        {0,10}", stats.TxError);
            Log.logLine("Tx Retries       {0,10}", stats.TxRetry);
            Log.logLine("Tx Beacon OK     {0,10}", stats.TxBeaconOK);
            Log.logLine("Tx Beacon Errors {0,10}", stats.TxBeaconError);
            Log.logLine("Rx OK            {0,10}", stats.RxOK);
            Log.logLine("Rx Packets       {0,10}", stats.RxPacketCount);
            Log.logLine("Rx Retries       {0,10}", stats.RxRetry);
            Log.logLine("Rx CRC 0-500     {0,10}", stats.RxCRC0_500);
            Log.logLine("Rx CRC 500-1000  {0,10}", stats.RxCRC500_1000);
            Log.logLine("Rx CRC >1000     {0,10}", stats.RxCRC1000_);
            Log.logLine("Rx ICV Errors    {0,10}", stats.RxICVError);
            Log.logLine("Tx Bytes         {0,10}", stats.TxBytes);
            Log.logLine("Rx Bytes         {0,10}", stats.RxBytes);
        }

        /// <summary>
        /// With percentages on, power 12 gives 22 * 100 / 22 = 100 and power 0 gives 1000 / 22 =
        /// 45; power -10 gives 0 and is raised to 1, and the result is always kept within 1 to 100.
        /// </summary>
        private void SetTransmitterPower(Int32 power)
        {
            if (UseSetTxPowerPercentage)
            {
                Int32 percentage = (power + 10) * 100 / 22;
                percentage = Math.Min(100, Math.Max(1, percentage));
                RT_CCX_SetTxPowerPercentage(percentage);
                Log.logLine("Set Power Percentage: {0}", percentage);
            }
            else
            {
                RT_CCX_SetTpower(power);
                Log.logLine("Set Power: {0}", power);
            }
        }

        /// <summary>
        /// Size 328 sets the stride that getAccessPointList uses to step through the scan records.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 328)]
        private unsafe struct RT_BssidListEx
        {
            public byte NeworkType;
            public fixed sbyte SSID[33];
            public fixed sbyte BSSID[6];
            public byte SignalStrength;
            public byte Channel;
            public bool Privacy;
            public byte AvailableRateCount;
            public fixed byte SupportedRates[256];
            public UInt32 CapEx;
            public UInt32 GroupKeyCipherSuiteBitmap;
            public UInt32 PairwiseKeyCipherSuiteBitmap;
            public UInt32 AuthenticatedKeyManagementSuiteBitmap;
            public byte APWirelessMode;	//Bit0: 1 b, 2 g, 3 a
            public bool WPS;//AP support WPS - true , otherwise -false
            public UInt32 PairwiseAndAuthSuitBitmap;
        }

        /// <summary>
        /// Writes the DeviceID value under a machine-wide key named after the folder that holds the
        /// running assembly, where Name gives the folder name only; Registry.SetValue creates the
        /// key if it is missing.
        /// </summary>
        private static void registrySetup()
        {
            string path = System.IO.Directory.GetParent(Assembly.GetExecutingAssembly().Location).Name;
            string a = @"HKEY_LOCAL_MACHINE\SOFTWARE\RtWLan\" + path; 
            string DeviceIDKey = "DeviceID";
            string DeviceIDValue = "VID_07B8&PID_8178";
           
            object i = Microsoft.Win32.Registry.GetValue(a, DeviceIDKey, "");
            Microsoft.Win32.Registry.SetValue(a, DeviceIDKey, DeviceIDValue);
        }

        /// <summary>
        /// Six bytes from the driver; FindAdapter compares the result with
        /// Misc.zeroPhysicalAddress() to decide whether the adapter is ready.
        /// </summary>
        static unsafe PhysicalAddress getMacAddressInt()
        {
            byte[] buffer = new byte[6];
            fixed (byte* lpbuffer = buffer)
            {
                RT_GetMacAddress(lpbuffer);
            }

            return new PhysicalAddress(buffer);
        }
        
        unsafe private bool setIpAddressInt(IPAddress adr)
        {
            bool retVal;

            byte[] szAdapterName = Misc.cstringFromString(instanceId);
            byte[] szIPAddress = Misc.cstringFromString(adr.ToString());
            byte[] szNetMask = Misc.cstringFromString("255.255.255.0");
            byte[] szNetGate = Misc.cstringFromString("");
            byte[] szNameServer = Misc.cstringFromString("");




            Log.logLine("RT_SetNicTcpipAddr");
            fixed (byte* lpszIPAddress = szIPAddress,
                         lpszAdapterName = szAdapterName,
                         lpszNetMask = szNetMask,
                         lpszNetGate = szNetGate,
                         lpszNameServer = szNameServer)
            {
                retVal = RT_SetNicTcpipAddr(lpszAdapterName, 0, lpszIPAddress, lpszNetMask, lpszNetGate, lpszNameServer);
            }
            return retVal;
        }

        private unsafe void setSsidInt(string ssid)
        {
            Log.logLine("RT_SetSSID");
            fixed (byte* szSsid = Misc.cstringFromString(ssid))
            {
                RT_SetSSID(szSsid);
            }
        }

        /// <summary>
        /// The length passed is password.Length, the count of characters.
        /// </summary>
        private unsafe void setPasswordInt(string password)
        {
            Log.logLine("RT_AP_SetPassphrase");
            fixed (byte* szPassphrase = Misc.cstringFromString(password))
            {
                bool success = RT_AP_SetPassphrase(szPassphrase, password.Length);
                if (!success)
                {
                    Log.logError("RT_AP_SetPassphrase failed");
                }
            }
        }

        /// <summary>
        /// Both WPA cases send the same privacy and encryption values and differ only in
        /// authentication mode and security info, and both send the stored password; NONE and any
        /// unlisted value take the open branch, which sends no encryption status and no passphrase.
        /// </summary>
        private void setSecurityInt(SECURITY Security)
        {
            switch (Security)
            {
                case SECURITY.WPA2_PSK_AES://WPA2
                    RT_SetPrivacy(0, 64);
                    RT_SetAuthenticaionMode(6);
                    RT_SetEncryptionStatus(6);
                    RT_SetMHSecurityInfo(1, 5, 4);
                    this.setPasswordInt(this.password);
                    break;

                case SECURITY.WPA_PSK_AES://WPA
                    RT_SetPrivacy(0, 64);
                    RT_SetAuthenticaionMode(4);
                    RT_SetEncryptionStatus(6);
                    RT_SetMHSecurityInfo(1, 4, 3);
                    this.setPasswordInt(this.password);
                    break;

                case SECURITY.NONE:
                default://Open
                    RT_SetPrivacy(0, 64);
                    RT_SetAuthenticaionMode(0);
                    RT_SetMHSecurityInfo(1, 0, 0);
                    break;
            }
        }

        /// <summary>
        /// GN20 and any unlisted value send 4, and G sends 5.
        /// </summary>
        private void setWirelessModeInt(WIRELESS_MODE Mode)
        {
            switch (Mode)
            {
                case WIRELESS_MODE.GN20:
                default:
                    RT_SetWirelessMode(4);
                    break;

                case WIRELESS_MODE.G:
                    RT_SetWirelessMode(5);
                    break;

                // the IWifiManager contract (277) has no B mode
                //case WIRELESS_MODE.B:
                    //RT_SetWirelessMode(2);
                    //break;
            }
        }

        /// <summary>
        /// Programs the ACM with a temporary profile for the access point SSID and channel.
        /// Only done when Misc.Win7() is true.
        /// </summary>
        private unsafe void setProfileInt(string ssid, int channel)
        {
            // Every existing profile is deleted first, so only the profile built here remains.
            if (!Misc.Win7())
            {
                return;
            }

            RT_ACM_Delete_AllProfiles();

            WirelessConnect wirelessConnect = new WirelessConnect();

            byte[] szTempProfileName = Misc.cstringFromString(ssid);
            // Sized to the whole struct; the struct's raw bytes are copied into it and passed to
            // the native call as the profile.
            byte[] szProfileName = new byte[sizeof(WirelessConnect)];

            // The SSID bytes are used both as profile name and as SSID, and the channel and the
            // fixed cipher bitmaps are filled in before the copy.
            Marshal.Copy(szTempProfileName, 0, new IntPtr(wirelessConnect.ProfileName), szTempProfileName.Length);
            Marshal.Copy(szTempProfileName, 0, new IntPtr(wirelessConnect.SSID), szTempProfileName.Length);
            wirelessConnect.Channel = (UInt16)channel;
            wirelessConnect.CapEx = 0x02;
            wirelessConnect.GroupKeyCipherSuiteBitmap = 0x000010;
            wirelessConnect.PairwiseKeyCipherSuiteBitmap = 0x000010;
            wirelessConnect.AuthenticatedKeyManagementSuiteBitmap = 0x000040;

            Marshal.Copy(new IntPtr(&wirelessConnect), szProfileName, 0, sizeof(WirelessConnect));
            fixed (byte* lpszTempProfileName = szTempProfileName, lpszProfileName = szProfileName)
            {
                RT_ACM_LinkRtlProfileNew(lpszProfileName, lpszTempProfileName, lpszTempProfileName, 0, 1, 1);
            }
            // Fixed 400 ms pause after the profile is linked.
            System.Threading.Thread.Sleep(400);
        }

        /// <summary>
        /// Struct layout is sequential by default, and its bytes are copied whole into the buffer
        /// sent to RT_ACM_LinkRtlProfileNew, so field order and sizes must stay as they are.
        /// </summary>
        private unsafe struct WirelessConnect
        {
            public fixed sbyte ProfileName[50];//'\0' terminated
            public fixed sbyte SSID[36];//'\0' terminated
            public fixed sbyte BSSID[6];//BSSID[6]
            public UInt32 Flag;//not used
            public UInt16 Channel;//not used

            public UInt16 DefaultKeyID;
            public fixed UInt16 KeyLen[4];
            public fixed byte Key[64];
            //Add Wireless capability of ZeroConfigure for Vista.
            public UInt32	CapEx;				//Remember the radio mode
            public UInt32	GroupKeyCipherSuiteBitmap;	//CIPHER_SUITE_BITMAP_AES			0x00000004
            public UInt32	PairwiseKeyCipherSuiteBitmap;	//CIPHER_SUITE_BITMAP_AES			0x00000004
            public UInt32	AuthenticatedKeyManagementSuiteBitmap;	//AUTH_KEY_MGMT_801_1X				0x00000040
            public fixed sbyte wpa_psk_pass_phrase[256];
            public UInt32	wpa_psk_pass_phrase_length;
            public fixed byte psk[32];
            public fixed sbyte ID_8021x[50];
            public fixed sbyte password_8021x[100];
            public fixed sbyte certUrl[256];
            public fixed sbyte cer_name[50];//'\0' terminated
            public fixed sbyte cer_issuer[50];
            public Int32		cerindex;
            public fixed sbyte username[50];
            public Int32		usecer;

	        // MESH support
	        public fixed sbyte MeshID[36];
	        public UInt32	PairwiseAndAuthSuitBitmap;
        }
    }
}
