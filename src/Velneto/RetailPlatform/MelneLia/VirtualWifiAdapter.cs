/*
 * Drives the Windows hosted-network ("virtual Wi-Fi") feature through P/Invoke calls into
 * wlanapi.dll, and exposes it as an IWifiAdapter that can act only as an access point. FindAdapter
 * must be called first: it opens the static WLAN handle, initializes hosted-network settings and
 * creates the shared WlanClient, and every instance relies on that static state. SSID and Password
 * push settings to the hosted network, and SetModeAccessPoint starts it, gives its IP device a
 * static address through WMI, then stops the Internet Connection Sharing service. Status reads
 * such as Channel, InstanceId and getStationList each call GetStatus again rather than caching it.
 */
using System;
using System.Threading;
using System.Net;
using System.Net.NetworkInformation;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using System.Collections.Generic;
using NativeWifi;
using System.ServiceProcess;

namespace Velneto.RetailPlatform.MelneLia
{
    class VirtualWifiAdapter : IWifiAdapter
    {
		/// <summary>
		/// Cached after the first successful lookup; while no physical interface is found it stays
		/// PhysicalAddress.None, so each read retries the lookup.
		/// </summary>
		private PhysicalAddress _macAddress = PhysicalAddress.None;

		public bool AbortAPSetup { get; set; }
		public string AdapterMake { get{return "";} }
		public string AdapterModel { get { return AdapterName; } }
		/// <summary>
		/// Reports the description of the first non-virtual 802.11 interface known to the shared
		/// WlanClient, or "unknown" when there is none.
		/// </summary>
		public string AdapterName
		{
			get
			{
				String adapterName = "unknown";
				NetworkInterface nif = FindMyPhysicalInterface();
				if (nif != null)
				{
					adapterName = nif.Description;
				}
				return adapterName;
			}
		}
		public int APSetupRetries { get; set; }
		public bool CanSetChannel { get{return false;}}
		public bool CanSetPower { get{return false;}}
		/// <summary>
		/// The getter returns the hosted network's raw ulChannelFrequency from a fresh status
		/// query; it does not convert it to a channel number.
		/// </summary>
		public int Channel
		{
			get
			{
				WLAN_HOSTED_NETWORK_STATUS status = GetStatus();
				return (int) status.ulChannelFrequency;
			}
			set
			{
				// not sure if this is possible for virtual cards
				WlanClient.WlanInterface i = FindMyWlanInterface();
                if (i != null)
                {
                }
			}
		}

		public CHANNEL_SET ChannelSet { get{return (CHANNEL_SET) 0;} set{} }

		/// <summary>
		/// Scans the BSS lists of every WLAN interface. An interface whose list query throws is
		/// logged and contributes no entries, so one failing interface does not stop the scan of
		/// the others.
		/// </summary>
		public List<AccessPointInfo> getAccessPointList()
		{
            List<AccessPointInfo> apInfoList = new List<AccessPointInfo>();
            WlanClient.WlanInterface[] interfaces = wlan.Interfaces;
            foreach (WlanClient.WlanInterface i in interfaces)
            {
                Wlan.WlanBssEntry[] bssEntries = new Wlan.WlanBssEntry[0];
                try
                {
                    bssEntries = i.GetNetworkBssList();
                }
                catch (Exception e)
                {
                    Log.logError("getAccessPointList: {0}", e.ToString());
                }
                foreach (Wlan.WlanBssEntry bssEntry in bssEntries)
                {
                    // Only the first SSIDLength bytes of the fixed SSID buffer are meaningful, so
                    // they are copied out before UTF-8 decoding.
                    byte[] ssid = new byte[bssEntry.dot11Ssid.SSIDLength];
                    Array.Copy(bssEntry.dot11Ssid.SSID, ssid, ssid.Length);
                    string networkName = Encoding.UTF8.GetString(ssid);
                    // Converts a 2.4 GHz centre frequency in kHz to a channel number using 5 MHz
                    // spacing from 2407 MHz; for example 2437000 gives 30000 / 5000 = 6.
                    int channel = (int) (bssEntry.chCenterFrequency - 2407000) / 5000;
                    AccessPointInfo info = new AccessPointInfo();
                    info.SSID = networkName;
                    info.Channel = channel;
                    info.Signal = (int)bssEntry.linkQuality;
                    info.MacAddress = bssEntry.dot11Bssid;
                    apInfoList.Add(info);
                }
            }
			return apInfoList;
		}

		/// <summary>
		/// Both outputs are always reported as 100.
		/// </summary>
		public void getConnectionQuality(out uint recent, out uint session)
		{
			recent = 100;
			session = 100;
		}

		/// <summary>
		/// The marshalled status struct holds only one peer entry, so this list has at most one
		/// station, even when dwNumberOfPeers is greater than one.
		/// </summary>
		public List<StationInfo> getStationList()
		{
			List<StationInfo> stationList = new List<StationInfo>();
			WLAN_HOSTED_NETWORK_STATUS status = GetStatus();
			if (status.dwNumberOfPeers > 0)
			{
				StationInfo info = new StationInfo();
				info.MacAddress = status.PeerList.PeerMacAddress;
				stationList.Add(info);
			}
			return stationList;
		}

		public bool Installed { get { return true; } }

		/// <summary>
		/// Braces are added around the IP device GUID to match the GUID format of
		/// Win32_NetworkAdapter, which SetIP queries.
		/// </summary>
		public string InstanceId
		{
			get
			{
				WLAN_HOSTED_NETWORK_STATUS status = GetStatus();
				return "{" + status.IPDeviceID.ToString() + "}";
			}
		}

		public int InterfaceCheckDelay { get; set; }
		public int InterfaceCheckRetries { get; set; }

		// don't try to log this type of card
		public void LogStatistics()
		{
		}

		public PhysicalAddress MacAddress
		{
			get
			{
				if (PhysicalAddress.None == _macAddress)
				{
					NetworkInterface nif = FindMyPhysicalInterface();
					if (nif != null)
					{
						_macAddress = nif.GetPhysicalAddress();
					}
				}
				return _macAddress;
			}
		}

		private WIFI_MODE mode = WIFI_MODE.RADIO_OFF;
		public WIFI_MODE Mode
		{
			get { return mode; }
		}

		/// <summary>
		/// The setter passes the key as a persistent passphrase. The length passed is value.Length
		/// + 1, so it includes the terminating null of the ANSI string.
		/// </summary>
		public string Password
		{
			get
			{
				return "gettingpassword?";
			}
			set
			{
                uint retVal;
                WLAN_HOSTED_NETWORK_REASON reason;
                retVal = VirtualWifiAdapter.WlanHostedNetworkSetSecondaryKey(WLanHandle, (uint)(value.Length + 1), value, true, true, out reason, IntPtr.Zero);
                if (retVal != 0) Log.logLine("Password: WlanHostedNetworkSetSecondaryKey returned {0}, reason {1}", retVal, reason.ToString());
			}
		}

		public int Power
		{
			get
			{
				return 0;
			}
			set
			{

			}
		}

		/// <summary>
		/// Derived only from the mode last set by the SetMode methods, not from a query to the
		/// driver.
		/// </summary>
		public bool RadioIsOff
		{
			get { return (mode == WIFI_MODE.RADIO_OFF); }
		}

		// don't try to log this type of card
		public void ResetStatistics()
		{
		}

		/// <summary>
		/// Always reports WPA2-PSK with AES, and the setter ignores its value.
		/// </summary>
		public SECURITY Security
		{
			get
			{
				return SECURITY.WPA2_PSK_AES;
			}
			set
			{

			}
		}

		public IPAddress ServerIpAddress { get; set; }

		public void setFilter(PhysicalAddress macAddress)
		{
		}

		public int SetIPDelay { get; set; }
		public int SetIPRetries { get; set; }

		/// <summary>
		/// Returns false if the hosted network fails to start, but still goes on to assign the IP,
		/// stop ICS and set the mode to ACCESS_POINT.
		/// </summary>
		public bool SetModeAccessPoint()
		{
            Log.logLine("SetModeAccessPoint called");
            bool retval = true;
            WLAN_HOSTED_NETWORK_REASON reason;
            uint rc = VirtualWifiAdapter.WlanHostedNetworkStartUsing(WLanHandle, out reason, IntPtr.Zero);
            if (rc != 0)
            {
                Log.logError("SetModeAccessPoint: WlanHostedNetworkStartUsing returned {0}, reason {1}", rc, reason.ToString());
                retval = false;
            }

            // ServerIpAddress must be set before this call; FindAdapter initializes it to
            // IPAddress.None.
            SetIP(InstanceId, ServerIpAddress.ToString());

            // stop ICS service, which steals the virtual IP address
            try
            {
                ServiceController sc = new ServiceController();
                sc.MachineName = ".";
                sc.ServiceName = "SharedAccess";
                Log.logError("waiting for ICS to be Running");
                // If ICS does not reach Running within 10 seconds, WaitForStatus throws. The outer
                // catch then logs it and ICS is never stopped.
                sc.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 10));
                Log.logError("returned from wait for Running");
                System.Threading.Thread.Sleep(4000);
                // Stop is tried up to five times, with a 1-second pause after each failure.
                int loopCount = 5;
                while (loopCount-- > 0)
                {
                    try
                    {
                        sc.Stop();
                        break;
                    }
                    catch
                    {
                        System.Threading.Thread.Sleep(1000);
                    }
                }
                Log.logError((loopCount > 0) ? "stopped ICS" : "gave up on trying to stop ICS");
            }
            catch (Exception e)
            {
                Log.logError("SetModeAccessPoint stopping ICS: {0}", e.ToString());
            }

            mode = WIFI_MODE.ACCESS_POINT;
            return retval;
		}

		/// <summary>
		/// Tries a normal stop first and falls back to a force stop only if that fails. The mode
		/// becomes RADIO_OFF whatever either call returns.
		/// </summary>
		public void SetModeOff()
		{
            Log.logLine("SetModeOff called");
            WLAN_HOSTED_NETWORK_REASON reason;
            uint res = VirtualWifiAdapter.WlanHostedNetworkStopUsing(WLanHandle, out reason, IntPtr.Zero);
            if (0 != res)
            {
                Log.logError("SetModeOff returned {0}, reason {1}", res, reason.ToString());
                res = VirtualWifiAdapter.WlanHostedNetworkForceStop(WLanHandle, out reason, IntPtr.Zero);
                if (0 != res) Log.logError("SetModeOff force stop returned {0} reason {1}", res, reason.ToString());
            }
            mode = WIFI_MODE.RADIO_OFF;
        }

		/// <summary>
		/// Only records the mode; the hosted network is not changed.
		/// </summary>
		public void SetModeStation()
		{
			Log.logLine("SetModeStation called, but we don't know how");
			mode = WIFI_MODE.STATION;
		}

		public int SiteSurveyRetries { get; set; }
		public int SiteSurveyRetryDelay { get; set; }

		public string SSID
		{
			get
			{
				return "gettingssid?";
			}
			// Builds connection settings that allow at most one peer, marshals them into unmanaged
			// memory and sets them as the hosted network's connection settings.
			set
			{
				Log.logLine("SSID.set {0}", value);

                WLAN_HOSTED_NETWORK_REASON reason;
                WLAN_HOSTED_NETWORK_CONNECTION_SETTINGS con = new WLAN_HOSTED_NETWORK_CONNECTION_SETTINGS();
                con.dwMaxNumberOfPeers = 1;
                DOT11_SSID ssid = new DOT11_SSID();
                // ucSSID is marshalled as a fixed 32-character buffer, and the length field is
                // taken from the string's character count.
                ssid.ucSSID = value;
                ssid.uSSIDLength = (uint)ssid.ucSSID.Length;
                con.hostedNetworkSSID = ssid;
                IntPtr pdata = Marshal.AllocHGlobal(Marshal.SizeOf(con));
                Marshal.StructureToPtr(con, pdata, false);
                uint retcode = VirtualWifiAdapter.WlanHostedNetworkSetProperty(WLanHandle, WLAN_HOSTED_NETWORK_OPCODE.wlan_hosted_network_opcode_connection_settings, (uint)Marshal.SizeOf(con), pdata, out reason, IntPtr.Zero);
				if (retcode != 0) Log.logLine("SSID: WlanHostedNetworkSetProperty returned {0}, reason {1}", retcode, reason.ToString());
			}
		}

		public bool UseSetTxPowerPercentage { get; set; }

		public bool VerifyChannelBeforeRadioOn { get; set; }

		public bool VerifyChannelAfterSSID { get; set; }

		public int QuietTime { get; set; }

		public bool KickAdapterAfterGoodSession { get; set; }

		public bool KickAdapterAfterEachAPSetupFailure { get; set; }

		public int DelayWhileAdapterDisabled { get; set; }

		public WIRELESS_MODE WirelessMode { get; set; }

        #region Implementing Logic
        /// <summary>
        /// Shared by all instances and set only by FindAdapter; GetStatus and the hosted-network
        /// calls use it.
        /// </summary>
        private static IntPtr WLanHandle;
        /// <summary>
        /// Created by FindAdapter. The interface lookups enumerate it, so they depend on
        /// FindAdapter having run.
        /// </summary>
        private static WlanClient wlan;

        [DllImport("Wlanapi.dll")]
        private static extern int WlanOpenHandle(
            UInt32 dwClientVersion,
            IntPtr pReserved,
            out UInt32 pdwNegotiatedVersion,
            out IntPtr ClientHandle);

        [DllImport("Wlanapi.dll")]
        public static extern uint WlanCloseHandle(
            [In] IntPtr hClientHandle,
            IntPtr pReserved);

        [DllImport("Wlanapi.dll")]
        public static extern UInt32 WlanHostedNetworkInitSettings(
          IntPtr hClientHandle,
          out WLAN_HOSTED_NETWORK_REASON pFailReason,
          IntPtr pReserved);

        [DllImport("Wlanapi.dll")]
        public static extern uint WlanHostedNetworkQueryStatus(
        IntPtr hClientHandle,
        out IntPtr ppWlanHostedNetworkStatus,
        IntPtr pReserved);

        [DllImport("Wlanapi.dll")]
        public static extern uint WlanHostedNetworkStopUsing(
         IntPtr hClientHandle,
         out WLAN_HOSTED_NETWORK_REASON pFailReason,
         IntPtr pReserved);

        [DllImport("Wlanapi.dll")]
        public static extern uint WlanHostedNetworkForceStop(
         IntPtr hClientHandle,
         out WLAN_HOSTED_NETWORK_REASON pFailReason,
         IntPtr pReserved);

        [DllImport("Wlanapi.dll")]
        public static extern uint WlanHostedNetworkSetProperty(
           IntPtr hClientHandle,
           WLAN_HOSTED_NETWORK_OPCODE OpCode,
           uint dwDataSize,
           IntPtr pvData,
           out WLAN_HOSTED_NETWORK_REASON pFailReason,
           IntPtr pReserved);

        [DllImport("wlanapi.dll")]
        public static extern UInt32
        WlanHostedNetworkQueryProperty(
         [In] IntPtr hClientHandle,
         [In] WLAN_HOSTED_NETWORK_OPCODE OpCode,
         out UInt32 pdwDataSize,
         out IntPtr ppvData,
         out WLAN_OPCODE_VALUE_TYPE pWlanOpcodeValueType,
         IntPtr pvReserved);

        [DllImport("wlanapi.dll")]
        public static extern uint WlanHostedNetworkSetSecondaryKey(
         [In] IntPtr hClientHandle,
         [In] UInt32 dwKeyLength,
         [In]
        [MarshalAs(UnmanagedType.LPStr)]
            String pucKeyData,
         [In]
        [MarshalAs(UnmanagedType.Bool)]
            bool bIsPassPhrase,
         [In]
        [MarshalAs(UnmanagedType.Bool)]
            bool bPersistent,
         [Optional]
        out WLAN_HOSTED_NETWORK_REASON pFailReason,
         IntPtr pvReserved);

        [DllImport("wlanapi.dll")]
        public static extern UInt32
        WlanHostedNetworkStartUsing(
         [In] IntPtr hClientHandle,
         [Optional]
       out WLAN_HOSTED_NETWORK_REASON pFailReason,
         IntPtr pvReserved);

        /// <summary>
        /// Returns null if the WLAN handle cannot be opened, if hosted-network initialization
        /// fails, or if the hosted network reports itself unavailable. The handle is closed and
        /// reset to zero in the last two cases.
        /// </summary>
        public static IWifiAdapter FindAdapter()
        {
            uint wlanNegotiatedVersion;
            // Requests WLAN client version 2, and the handle is stored in the static WLanHandle.
            int errorCode = WlanOpenHandle(2, IntPtr.Zero, out wlanNegotiatedVersion, out WLanHandle);
            if (errorCode == 0)
            {
                Log.logLine("WLAN API version {0}", wlanNegotiatedVersion);
                WLAN_HOSTED_NETWORK_REASON pFailReason;
                UInt32 retCode = WlanHostedNetworkInitSettings(WLanHandle, out pFailReason, IntPtr.Zero);
                if (retCode != 0)
                {
                    Log.logLine("WlanHostedNetworkInitSettings returned {0}", pFailReason.ToString());
                    WlanCloseHandle(WLanHandle, IntPtr.Zero);
                    WLanHandle = IntPtr.Zero;
                    return null;
                }
                // GetStatus reports "unavailable" when its query fails, so a failed status query
                // also leads to returning null.
                WLAN_HOSTED_NETWORK_STATUS hostedNetworkStatus = GetStatus();
                Log.logLine("Hosted Network Status: {0}", hostedNetworkStatus.HostedNetworkState);
                if (WLAN_HOSTED_NETWORK_STATE.wlan_hosted_network_unavailable == hostedNetworkStatus.HostedNetworkState)
                {
                    WlanCloseHandle(WLanHandle, IntPtr.Zero);
                    WLanHandle = IntPtr.Zero;
                    return null;
                }
                wlan = new WlanClient();
                // The adapter is returned with fixed retry, delay and mode defaults. Its
                // ServerIpAddress is IPAddress.None until the caller sets it.
                return new VirtualWifiAdapter()
                {
                    APSetupRetries = 1,
                    InterfaceCheckDelay = 1000,
                    InterfaceCheckRetries = 3,
                    SetIPDelay = 500,
                    SetIPRetries = 1,
                    SiteSurveyRetryDelay = 100,
                    SiteSurveyRetries = 5,
                    UseSetTxPowerPercentage = false,
                    WirelessMode = WIRELESS_MODE.G,
                    ServerIpAddress = IPAddress.None,
                };
            }
            else
            {
                Log.logLine("Failed to open WLAN, error {0}", errorCode);
                return null;
            }
        }
        #endregion Implementing Logic;

        #region "Logic Support Infrustructure"
        #region "Enumerations"
        /// <summary>
        /// Values match the native DOT11_PHY_TYPE enumeration, in order, so they can be read
        /// straight from marshalled status.
        /// </summary>
        public enum DOT11_PHY_TYPE
        {
            dot11_phy_type_unknown = 0,
            dot11_phy_type_any = 1,
            dot11_phy_type_fhss = 2,      // FHSS
            dot11_phy_type_dsss = 3,      // DSSS
            dot11_phy_type_irbaseband = 4,      // IR_Baseband
            dot11_phy_type_ofdm = 5,      // OFDM
            dot11_phy_type_hrdsss = 6,      // HRDSSS
            dot11_phy_type_erp = 7,      // ERP
            dot11_phy_type_ht = 8,
            dot11_phy_type_IHV_start = 9,
            dot11_phy_type_IHV_end = 10
        }

        /// <summary>
        /// Unavailable is 0, which GetStatus also uses as its default when the query fails.
        /// </summary>
        public enum WLAN_HOSTED_NETWORK_STATE
        {
            wlan_hosted_network_unavailable = 0,
            wlan_hosted_network_idle = 1,
            wlan_hosted_network_active = 2
        }

        /// <summary>
        /// Declared without explicit values, so the order must match the native opcode numbering
        /// starting at 0.
        /// </summary>
        public enum WLAN_HOSTED_NETWORK_OPCODE
        {
            wlan_hosted_network_opcode_connection_settings,
            wlan_hosted_network_opcode_security_settings,
            wlan_hosted_network_opcode_station_profile,
            wlan_hosted_network_opcode_enable
        }

        public enum WLAN_OPCODE_VALUE_TYPE
        {
            wlan_opcode_value_type_query_only = 0,
            wlan_opcode_value_type_set_by_group_policy,
            wlan_opcode_value_type_set_by_user,
            wlan_opcode_value_type_invalid
        }

        public enum WLAN_HOSTED_NETWORK_PEER_AUTH_STATE
        {
            wlan_hosted_network_peer_state_invalid,
            wlan_hosted_network_peer_state_authenticated
        }

        /// <summary>
        /// Reason codes come back through the out parameters of the hosted-network calls;
        /// declaration order gives each code its native value starting at 0.
        /// </summary>
        public enum WLAN_HOSTED_NETWORK_REASON
        {
            wlan_hosted_network_reason_success,
            wlan_hosted_network_reason_unspecified,
            wlan_hosted_network_reason_bad_parameters,
            wlan_hosted_network_reason_service_shutting_down,
            wlan_hosted_network_reason_insufficient_resources,
            wlan_hosted_network_reason_elevation_required,
            wlan_hosted_network_reason_read_only,
            wlan_hosted_network_reason_persistence_failed,
            wlan_hosted_network_reason_crypt_error,
            wlan_hosted_network_reason_impersonation,
            wlan_hosted_network_reason_stop_before_start,
            wlan_hosted_network_reason_interface_available,
            wlan_hosted_network_reason_interface_unavailable,
            wlan_hosted_network_reason_miniport_stopped,
            wlan_hosted_network_reason_miniport_started,
            wlan_hosted_network_reason_incompatible_connection_started,
            wlan_hosted_network_reason_incompatible_connection_stopped,
            wlan_hosted_network_reason_user_action,
            wlan_hosted_network_reason_client_abort,
            wlan_hosted_network_reason_ap_start_failed,
            wlan_hosted_network_reason_peer_arrived,
            wlan_hosted_network_reason_peer_departed,
            wlan_hosted_network_reason_peer_timeout,
            wlan_hosted_network_reason_gp_denied,
            wlan_hosted_network_reason_service_unavailable,
            wlan_hosted_network_reason_device_change,
            wlan_hosted_network_reason_properties_change,
            wlan_hosted_network_reason_virtual_station_blocking_use,
            wlan_hosted_network_reason_service_available_on_virtual_station
        }
        #endregion Enumerations

        #region "Structures"
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DOT11_MAC_ADDRESS
        {
            public byte one;
            public byte two;
            public byte three;
            public byte four;
            public byte five;
            public byte six;
        }

        /// <summary>
        /// Without a CharSet the string is marshalled as ANSI, so the SSID occupies a 32-byte
        /// buffer after the length field.
        /// </summary>
        public struct DOT11_SSID
        {
            public uint uSSIDLength;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string ucSSID;
        };

        public struct WLAN_HOSTED_NETWORK_CONNECTION_SETTINGS
        {
            public DOT11_SSID hostedNetworkSSID;
            public UInt32 dwMaxNumberOfPeers;
        }

        /// <summary>
        /// The MAC address is a fixed 6-byte array so that it marshals inline, followed by the
        /// authentication state.
        /// </summary>
        public struct WLAN_HOSTED_NETWORK_PEER_STATE
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public byte[] PeerMacAddress;
            public WLAN_HOSTED_NETWORK_PEER_AUTH_STATE PeerAuthState;
        }

        /// <summary>
        /// Only one PeerList entry is declared, so marshalling reads the first peer only.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WLAN_HOSTED_NETWORK_STATUS
        {
            public WLAN_HOSTED_NETWORK_STATE HostedNetworkState;
            public Guid IPDeviceID;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public byte[] wlanHostedNetworkBSSID;
            public DOT11_PHY_TYPE dot11PhyType;
            public UInt32 ulChannelFrequency;
            public UInt32 dwNumberOfPeers;
            public WLAN_HOSTED_NETWORK_PEER_STATE PeerList;
        }
        #endregion Structures
        #endregion "Logic Support Infrustructre"

        #region "Logic Support Functions"

        /// <summary>
        /// Formats bytes as lowercase hex pairs joined by colons, for example {0x00, 0x1a} gives
        /// "00:1a". The trailing colon is removed with Substring, which throws for an empty array.
        /// </summary>
        private static string ByteMACToString(byte[] bytemac)
        {
            string MCAddress = "";

            for (int i = 0; i < bytemac.Length; i++)
            {
                MCAddress +=
                    String.Format("{0:x2}:", bytemac[i]);

            }
            MCAddress = MCAddress.Substring(0, MCAddress.Length - 1);

            return MCAddress;
        }

        /// <summary>
        /// Returns a default struct with state "unavailable" when the query fails. On success the
        /// unmanaged status is copied into a managed struct by PtrToStructure.
        /// </summary>
        private static WLAN_HOSTED_NETWORK_STATUS GetStatus()
        {
            WLAN_HOSTED_NETWORK_STATUS hostedNetworkStatus = new WLAN_HOSTED_NETWORK_STATUS();
            hostedNetworkStatus.HostedNetworkState = WLAN_HOSTED_NETWORK_STATE.wlan_hosted_network_unavailable;
            IntPtr pWlanHostedNetworkStatus = IntPtr.Zero;
            UInt32 queryAPICode = VirtualWifiAdapter.WlanHostedNetworkQueryStatus(WLanHandle, out pWlanHostedNetworkStatus, IntPtr.Zero);
            if (queryAPICode == 0)
            {
                IntPtr ptrWlanHostedNetworkStatus = new IntPtr(pWlanHostedNetworkStatus.ToInt64());
                hostedNetworkStatus = (WLAN_HOSTED_NETWORK_STATUS)Marshal.PtrToStructure(ptrWlanHostedNetworkStatus, typeof(WLAN_HOSTED_NETWORK_STATUS));
                if (hostedNetworkStatus.dwNumberOfPeers > 0)
                {
                    string macAddress = ByteMACToString(hostedNetworkStatus.PeerList.PeerMacAddress);
                }
            }
            return hostedNetworkStatus;
        }

        /// <summary>
        /// Finds the WlanClient interface whose GUID equals the Id of the physical interface chosen
        /// by FindMyPhysicalInterface. It returns null and logs an error when no interface matches.
        /// </summary>
        private static WlanClient.WlanInterface FindMyWlanInterface()
        {
            DateTime startTime = DateTime.Now;

            WlanClient.WlanInterface myWlanInterface = null;

            NetworkInterface myPhysicalNetworkInterface = FindMyPhysicalInterface();

            Log.logLine("nif.id={0}", myPhysicalNetworkInterface.Id);
            Guid ifaceGuid = new Guid(myPhysicalNetworkInterface.Id);

            Log.logLine("FindMyWlanInterface looking for {0}", ifaceGuid.ToString());
            foreach (WlanClient.WlanInterface i in wlan.Interfaces)
            {
                Log.logLine("FindMyWlanInterface compare to {0}", i.InterfaceGuid.ToString());
                if (i.InterfaceGuid == ifaceGuid)
                {
                    Log.logLine("FindMyWlanInterface found it");
                    myWlanInterface = i;
                    break;
                }
            }

            if (myWlanInterface == null)
            {
                Log.logError("FindMyWlanInterface returning NULL");
            }

            Log.logLine("FindMyWlanInterface took {0} ms", DateTime.Now.Subtract(startTime).Milliseconds);
            return myWlanInterface;
        }

        /// <summary>
        /// Picks the first WLAN interface that is of type Wireless80211 and whose name does not
        /// contain "Virtual" (a case-sensitive check). Returns null when no interface qualifies.
        /// </summary>
        private static NetworkInterface FindMyPhysicalInterface()
        {
            NetworkInterface myPhysicalNetworkInterface = null;

            //get description of wireless card
            foreach (WlanClient.WlanInterface i in wlan.Interfaces)
            {
                if (i.InterfaceName.IndexOf("Virtual") < 0 && NetworkInterfaceType.Wireless80211 == i.NetworkInterface.NetworkInterfaceType)
                {
                    myPhysicalNetworkInterface = i.NetworkInterface;
                    break;
                }
            }

            return myPhysicalNetworkInterface;
        }




        private static void SetIP(string ifaceGuid, string myIP)
        {
            Log.logLine("SetIP searching for {0}", ifaceGuid);
            ManagementClass mc = new ManagementClass("Win32_NetworkAdapter");
            mc.GetInstances();
            string qString = "SELECT * FROM Win32_NetworkAdapter WHERE GUID='" + ifaceGuid + "'";
            using (ManagementObjectSearcher objMOS = new ManagementObjectSearcher())
            {
                objMOS.Query = new ObjectQuery(qString);

                using (ManagementObjectCollection objMOC = objMOS.Get())
                {
                    foreach (ManagementObject objMO in objMOC)
                    {
                        string deviceId = (string)objMO["DeviceID"];
                        ManagementObject managementObject = new ManagementObject("Win32_NetworkAdapterConfiguration.Index=" + deviceId);
                        bool ipIsEnabled = (bool)managementObject["IPEnabled"];
                        if (ipIsEnabled)
                        {
                            ManagementObject mo = new ManagementObject("Win32_NetworkAdapterConfiguration.Index=" + deviceId);
                            string[] ip = new string[] { myIP.ToString() };
                            string[] subnet = new string[] { "255.255.255.0" };
                            // EnableStatic returns 0 on success, and any other value is only
                            // logged.
                            UInt32 retCode = (UInt32)mo.InvokeMethod("EnableStatic", new object[] { ip, subnet });
                            if (0 != retCode)
                            {
                                Log.logError("EnableStatic returned {0}", retCode);
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Queries the NDIS received-signal-strength WMI class for the named instance, logs every
        /// property and then the strength value, and returns nothing. Management and other
        /// exceptions are caught and logged.
        /// </summary>
        private static void GetSignalStrength(string face)
        {
            try
            {
                ManagementScope mScope = new ManagementScope(@"\\localhost\root\wmi");
                string query = string.Format(@"SELECT Ndis80211ReceivedSignalStrength FROM  MSNdis_80211_ReceivedSignalStrength where InstanceName=""{0}""", face);
                ObjectQuery oQuery = new ObjectQuery(query);
                using (ManagementObjectSearcher mSearch = new ManagementObjectSearcher(mScope, oQuery))
                {
                    using (ManagementObjectCollection mObjCol = mSearch.Get())
                    {
                        foreach (ManagementObject mObj in mObjCol)
                        {
                            PropertyDataCollection propColl = mObj.Properties;
                            foreach (PropertyData p in propColl)
                            {
                                Log.logLine("property {0} value {1}", p.Name, p.Value);
                            }
                            int result = (int)propColl["Ndis80211ReceivedSignalStrength"].Value;
                            Log.logLine("Received Signal Strength : {0}", result);
                        }
                    }
                }
            }
            catch (ManagementException mExp)
            {
                Log.logError("ManagementException: {0}", mExp.Message);
            }
            catch (Exception ex)
            {
                Log.logError("Exception: {0}", ex.Message);
            }
        }
        #endregion Logic Support Functions
    }
}
