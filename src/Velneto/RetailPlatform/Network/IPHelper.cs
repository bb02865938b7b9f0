using System;
using System.Management;
using System.Runtime.InteropServices;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Text;
using System.Collections;
using System.Diagnostics;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Network
{
	/// <summary>
	/// Helper class for retrieving network information
	/// </summary>
	public class IPHelper
	{

		/// <summary>
		/// Node of a list of IP addresses.
		/// </summary>
		public struct IP_ADDR_STRING
		{

		   /// <summary>
		   /// Next node in the list
		   /// </summary>
			public IntPtr Next;

		   /// <summary>
		   /// IP Address 
		   /// </summary>
			public IP_ADDRESS_STRING IpAddress;

		   /// <summary>
		   /// IP Mask
		   /// </summary>
			public IP_ADDRESS_STRING IpMask;

		   /// <summary>
		   /// Context information
		   /// </summary>
			public int Context;

		}

		/// <summary>
		/// Provides information about the network adapter.
		/// </summary>
		public struct IP_ADAPTER_INFO
		{
			/// <summary>
			/// Next network adapter info
			/// </summary>
			public IntPtr Next;

			/// <summary>
			/// Combo index
			/// </summary>
			public Int32 ComboIndex;
			/// <summary>
			/// Adapter Name
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
			public string AdapterName;
			/// <summary>
			/// Adapter Description
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=132)] 
			public string AdapterDescription;

			/// <summary>
			/// Address Length
			/// </summary>
			public UInt32 AddressLength;

			/// <summary>
			/// Address bytes
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=8)] 
			public byte[] Address;

			/// <summary>
			/// Index
			/// </summary>
			public Int32 Index;
			/// <summary>
			/// Adapter type
			/// </summary>
			public UInt32 Type;
			/// <summary>
			/// DHCP enabled on this adapter
			/// </summary>
			public UInt32 DhcpEnabled;
			/// <summary>
			/// Current IP address
			/// </summary>
			public IntPtr CurrentIpAddress;
			/// <summary>
			/// Structure with IP address information
			/// </summary>
			public IP_ADDR_STRING IpAddressList;
			/// <summary>
			/// GateWay
			/// </summary>
			public IP_ADDR_STRING GatewayList;
			/// <summary>
			/// DHCP Server
			/// </summary>
			public IP_ADDR_STRING DhcpServer;
			/// <summary>
			/// Have WINS?
			/// </summary>
			public bool HaveWins;
			/// <summary>
			/// Primary Wins Server
			/// </summary>
			public IP_ADDR_STRING PrimaryWinsServer;
			/// <summary>
			/// Secondary Wins Server
			/// </summary>
			public IP_ADDR_STRING SecondaryWinsServer;
			/// <summary>
			/// Lease Obtained
			/// </summary>
			public Int32 LeaseObtained;
			/// <summary>
			/// Lease Expires
			/// </summary>
			public Int32 LeaseExpires;
		}

		/// <summary>
		/// SRuct to convert the addresses
		/// </summary>
		public struct IP_ADDRESS_STRING
		{
		    /// <summary>
		    /// IP address
		    /// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=16)] 
			public string Address;
		}

		/// <summary>
		/// Delegate for the status changed event that is triggered when the IP address or network status has changed.
		/// </summary>
		public delegate void StatusChanged();

		/// <summary>
		/// Constant reference to the config set used for all our schema lookups
		/// </summary>
		private const string ConfigSet = @"AutoNetwork";

		/// <summary>
		/// Reference to the cfgset separator
		/// </summary>
		private const string ConfigSeparator = @"\";

		/// <summary>
		/// Root node of the rules in the format <ConfigSet><ConfigSeperator><Rules Key>
		/// </summary>
		private const string FindNetworkAdapterRulesKey = @"FindNetworkAdapter";

		/// <summary>
		/// Schema node name that holds the property name - hardware agnostic text
		/// </summary>
		private const string PropertyNameKey = "PropertyName";
		/// <summary>
		/// Schema node name that holds the value 
		/// </summary>
		private const string PropertyValueKey = "PropertyValue";

		/// <summary>
		/// Adapter Description length
		/// </summary>
		private const int    MAX_ADAPTER_DESCRIPTION_LENGTH = 128;

		/// <summary>
		/// Error code for buffer overflow
		/// </summary>
		private const int	 ERROR_BUFFER_OVERFLOW = 111;

		/// <summary>
		/// Adapter Name length
		/// </summary>
		private const int    MAX_ADAPTER_NAME_LENGTH = 256;

		/// <summary>
		/// Adapter max address length
		/// </summary>
		private const int    MAX_ADAPTER_ADDRESS_LENGTH = 8;

		/// <summary>
		/// Interface Types
		/// </summary>
		private const int		MIB_IF_TYPE_OTHER = 1;
		private const int		MIB_IF_TYPE_ETHERNET = 6;
		private const int		MIB_IF_TYPE_TOKENRING = 9;
		private const int		MIB_IF_TYPE_FDDI = 15;
		private const int		MIB_IF_TYPE_PPP = 23;
		private const int		MIB_IF_TYPE_LOOPBACK = 24;
		private const int		MIB_IF_TYPE_SLIP = 28;

		/// <summary>
		/// Get an instance of the logger to log info on this DLL
		/// </summary>
		private static LoggingHelper _logger = null;

		/// <summary>
		/// Get an instance of this adapter that we can cache for use after the initial call to find the adapter.
		/// </summary>
		private static ManagementObject TheAdapter = null;

		/// <summary>
		/// Extern a call to get adapter info
		/// </summary>
		/// <param name="pAdapterInfo">int representing the memory pointer to the info structure</param>
		/// <param name="pBufOutLen">long representing the length of the structure</param>
		/// <returns>int representing a pointer to the structure memory</returns>
		[DllImport("iphlpapi.dll", CharSet=CharSet.Ansi)]
		public static extern int GetAdaptersInfo( 
			IntPtr pAdapterInfo, ref long pBufOutLen);

		public static event StatusChanged OnStatusChanged;
        protected static AsyncCallback Ender = new AsyncCallback(EndCallback);
        static IPHelper()
        {
            NetworkChange.NetworkAddressChanged += new NetworkAddressChangedEventHandler(AddressChangedCallback);
        }

		/// <summary>
		/// Finds the  active network interface.
		/// </summary>
		/// <param name="verbose">if true then print out info about all the adapters</param>
		/// <returns>the found adapter, or a NetworkInterface with the OperationalStatus set to NotPresent</returns>
		public static NetworkInterface FindNetworkInterface(bool verbose)
		{
			int iRuleNumber = 1;
			bool gotIt = false;
			NetworkInterface ni = null;

			do {
				string propertyName = null;
				string propertyValue = null;
				try {
					//create the query string and query what we might want to use to find an adapter
					string queryString = ConfigSet + ConfigSeparator + FindNetworkAdapterRulesKey + ConfigSeparator + iRuleNumber.ToString();
					propertyName = Cfg.GetString(queryString, PropertyNameKey);
					if (null == propertyName) break; // no rules left
					propertyValue = Cfg.GetString(queryString, PropertyValueKey);
					if (verbose)
						LogInfo("Rule {0}: {1} = {2}", iRuleNumber, propertyName, propertyValue);
					iRuleNumber++;
				}
				catch (Exception e) {
					LogErr("FindNetworkInterface: exception fetching rules: {0}", e.ToString());
					break;   //no rules left
				}

				//go through available adapters to find one that matches the current rule
				try {
					NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
					foreach (NetworkInterface dapter in interfaces) {
						string name = dapter.Name;
						string description = dapter.Description;
						String netType = dapter.NetworkInterfaceType.ToString();
						if (verbose)
							LogInfo("Checking {0}\n{1}\n{2}\n{3}", name, description, netType, dapter.OperationalStatus);

						if (
							   ("NetConnectionID" == propertyName && propertyValue == name)
							|| ("Description" == propertyName && propertyValue == description)
							|| ("Type" == propertyName && propertyValue == netType)
							) {
							if (dapter.OperationalStatus != OperationalStatus.NotPresent) {
								ni = dapter;
								gotIt = true; // done checking rules!
								if (verbose)
									LogInfo("FindNetworkInterface: found {0}", name);
								break;
							}
						}
					}
				}
				catch (Exception e) {
					LogErr("FindNetworkInterface: {0}", e.ToString());
				}
			} while (!gotIt);
			//if we got out and couldn't find an adapter, then do it again in verbose mode
			if (!gotIt && !verbose)
			{
				ni = FindNetworkInterface(true);
			}
			return ni;
		} // FindNetworkInterface(verbose)
		/// <summary>
		/// Finds the  active network interface.
		/// </summary>
		private static NetworkInterface FindNetworkInterface()
		{
			return FindNetworkInterface(false);
		} // FindNetworkInterface()

		/// <summary>
		/// Find the IP Properties for the current active ethernet NIC
		/// </summary>
		/// <returns>IP properties of the active nic or null if not found</returns>
		private static IPInterfaceProperties FindIPProperties()
		{
            NetworkInterface ni = FindNetworkInterface();
			//get the network properties for the best NIC
			return ni == null ? null : ni.GetIPProperties();
		}

		/// <summary>
		/// Tells if the active NIC is connected.
		/// </summary>
		/// <returns>true is connected</returns>
		public static bool GetConnected()
		{
            NetworkInterface bestNic = FindNetworkInterface();
			return bestNic != null && bestNic.OperationalStatus == OperationalStatus.Up;
		}

		/// <summary>
		/// Returns the description of the active network adapter.
		/// </summary>
		/// <returns>string that describes the network adapter</returns>
		public static string GetDescription()
		{
			string strDescription = "";

			// For Windows 2000 (which is compatible with Windows XP Embedded),
			// the behavior of Microsoft's ManagementObject wrapper is different:
			// although the first ManagementObject[] will contain the correct
			// network adapter info, subsequent log messages will log a second
			// adapter, with DeviceID=1, rather than the registry index we're
			// expecting.  Therefore on Windows 2000 we need to directly parse
			// the information from the first ManagementObject in the array.
			if (System.Environment.OSVersion.Version.Major == 5 && System.Environment.OSVersion.Version.Minor == 0) 
			{
				ManagementObject mo = GetNetworkAdapter();
				strDescription = (string)mo["ProductName"];
			} else { // all other platforms use the more elegant solution
				strDescription = FindNetworkInterface().Description;
			}
		   
			return strDescription;
		}

		/// <summary>
		/// Tells whether DHCP is enabled on the active network adapter.
		/// </summary>
		/// <returns>true if DHCP is enabled</returns>
		public static bool GetDhcpEnabled()
		{
			IPInterfaceProperties props = FindIPProperties();
			return props != null && props.GetIPv4Properties().IsDhcpEnabled;
		}

		/// <summary>
		/// Gets the DNS domain of the active network adapter.
		/// </summary>
		/// <returns>string representing the DNS domain</returns>
		public static string GetDNSDomain()
		{
			IPInterfaceProperties props = FindIPProperties();
			return props == null ? "" : props.DnsSuffix;
		}

		/// <summary>
		/// Gets the DNS hostname for the device.
		/// </summary>
		/// <returns>string representing the DNS host name</returns>
		public static string GetDNSHostName()
		{
			return Dns.GetHostName();
		}

		/// <summary>
		/// Gets an array of the DNS servers the active network adapter is configured to use.
		/// </summary>
		/// <returns>an array of strings</returns>
		public static string[]  GetDNSServers()
		{
			IPInterfaceProperties props = FindIPProperties();
			if (props == null) return new string[0];
			IPAddressCollection ips = props.DnsAddresses;
			string[] servers = new string[ips.Count];
			for(int i=0; i<ips.Count; i++) {
				servers[i] = ips[i].ToString();
			}
			return servers;
		}

		/// <summary>
		/// Gets the gateway of the active network adapter.
		/// </summary>
		/// <returns>a string representing the default gateway</returns>
		public static string GetGateway()
		{
			string gateway = "";
			IPInterfaceProperties props = FindIPProperties();
			GatewayIPAddressInformationCollection gaddrs = props == null ? null : props.GatewayAddresses;
			if (gaddrs != null && 0 < gaddrs.Count)
				gateway = gaddrs[0].Address.ToString();
			return gateway;
		}

		/// <summary>
		/// Gets the last ip from the list of ips of the active network adapter.
		/// </summary>
		/// <returns>the dotted-quad IP address</returns>
		public static string GetIP()
		{
			string ip = "";
			IPInterfaceProperties props = FindIPProperties();
			UnicastIPAddressInformationCollection uaddrs = props == null ? null : props.UnicastAddresses;
			if (uaddrs != null && 0 < uaddrs.Count)
				ip = uaddrs[uaddrs.Count - 1].Address.ToString();
			return ip;
		}

		/// <summary>
		/// Returns the MAC address of the active network adapter.
		/// </summary>
		/// <returns>a sting representing the MAC address</returns>
		public static string GetMAC()
		{
			return FindNetworkInterface().GetPhysicalAddress().ToString();
		}

		/// <summary>
		/// Gets the subnet of the active network adapter.
		/// </summary>
		/// <returns>a string representing the subnet mask</returns>
		public static string GetSubnet()
		{
			string subnetMask = "";
			IPInterfaceProperties props = FindIPProperties();
			UnicastIPAddressInformationCollection uaddrs = props == null ? null : props.UnicastAddresses;
			if (uaddrs != null && 0 < uaddrs.Count)
				subnetMask = uaddrs[uaddrs.Count - 1].IPv4Mask.ToString();
			return subnetMask;
		}

		/// <summary>
		/// Converts a byte array to an IP address
		/// </summary>
		/// <param name="data">byte array representing the IP address</param>
		/// <returns>a converted IP address</returns>
		public static IPAddress ConvertByteArrayToIpAddress(byte[] data)
		{
			long iplong = BitConverter.ToUInt32(data, 0);
			Logger.LogInfo("iplong {0:X}", iplong);

			if (0 == iplong) {
				return IPAddress.None;
			}

			return new IPAddress(iplong);
		}

		/// <summary>
		/// Returns the ManagementObject that represents the network adapter configuration.
		/// </summary>
		/// <returns>ManagementObject representing the network adapter configuration</returns>
		public static ManagementObject GetNetworkAdapterConfiguration()
		{
			ManagementObject mo = GetNetworkAdapter();
			if (null == mo)
				return null;
			string desc = (string)mo["Description"];
			string deviceId = (string)mo["DeviceID"];
			ManagementObject adapConfig = new ManagementObject(
				"Win32_NetworkAdapterConfiguration.Index=" + deviceId );
			return adapConfig;
		}

		/// <summary>
		/// Returns the active network adapter on the system.
		/// </summary>
		/// <returns>the network adapter, or null if not found</returns>
		public static ManagementObject GetNetworkAdapter()
		{
			return GetNetworkAdapter(false);
		} // GetNetworkAdapter()
		/// <summary>
		/// Returns the active network adapter on the system.
		/// </summary>
		/// <param name="verbose">if true then print out info about all adapters</param>
		/// <returns>the network adapter, or null if not found</returns>
		public static ManagementObject GetNetworkAdapter(bool verbose)
		{
			// If it is specified in the config file, print properties & values of all network adapters present
			if (verbose) {
// THIS IS MOSTLY FOR DIAGNOSTICS, AND SHOULD ONLY BE USED WITH DEBUGGER ATTACHED.
				ManagementClass managementClass = new ManagementClass("Win32_NetworkAdapter");
				ManagementObjectCollection instances = managementClass.GetInstances();

				foreach(ManagementObject mo in instances) {
					string description = (string)mo["Description"];
					Console.WriteLine(description);
					Logger.LogInfo(description);
					try {
						string manufacturer = (string)mo["Manufacturer"];
						Console.WriteLine("Manufacturer={0}", manufacturer);
						Logger.LogInfo("Manufacturer={0}", manufacturer);
					}
					catch {}
				}
			}
			// by using static member well avoid hitting the registry every time & that's a good thing

			if(TheAdapter != null)
			{
				return TheAdapter;
			}

			ManagementObject networkAdapter = null;

			// ... instead of assuming it's in registry every time
			int iRuleNumber = 1;
			bool gotIt = false;
			do {
				string queryString = ConfigSet + ConfigSeparator + FindNetworkAdapterRulesKey + ConfigSeparator + iRuleNumber.ToString();
				string propertyName = null;
				string propertyValue = null;
				try {
					propertyName = Cfg.GetString(queryString, PropertyNameKey);
					if (null == propertyName) break; // no rules left
					propertyValue = Cfg.GetString(queryString, PropertyValueKey);
					iRuleNumber++;
				}
				catch (Exception e) {
					Logger.LogErr("GetNetworkAdapter: exception fetching rules: {0}", e.ToString());
					break;   //no rules left
				}
				try {
					string escapedValue = (propertyValue ?? "").Replace("\\", "\\\\").Replace("'", "\\'");
					string query = "SELECT * FROM Win32_NetworkAdapter WHERE " + propertyName
						+ " = '" + escapedValue + "'";
					Console.WriteLine("Query={0}", query);
					Logger.LogInfo("Query={0}", query);

					using (ManagementObjectSearcher searcher = new ManagementObjectSearcher())
					{
						searcher.Query = new ObjectQuery(query);
						using (ManagementObjectCollection queryCollection = searcher.Get())
						{
							int nrAdapters = 0;
							foreach (ManagementObject mo in queryCollection)
							{
								++nrAdapters;

								// print info about all the adapter properties & values
								if (verbose) {
									PropertyDataCollection propertyDataCollection = mo.Properties;
									foreach(PropertyData pd in propertyDataCollection) {
										Logger.LogInfo("NetworkAdapter property {0} = {1}", pd.Name, pd.Value);
									}
								}

								string deviceId = (string)mo["DeviceID"];

								networkAdapter = new ManagementObject(
									"Win32_NetworkAdapterConfiguration.Index=" + deviceId);

								// print info about all the adapter configuration properties & values
								if (verbose) {
									PropertyDataCollection propertyDataCollection2 
										= networkAdapter.Properties;
									foreach(PropertyData pd2 in propertyDataCollection2) {
										Logger.LogInfo("Win32_NetworkAdapterConfiguration property {0} = {1}", pd2.Name, pd2.Value);
									}
								}

								bool ipEnabled = (bool)networkAdapter["IPEnabled"];

								if (ipEnabled)
								{
									networkAdapter = mo;
									gotIt = true;
									break;
								}
								else 
								{
									Console.WriteLine("{0} not IPEnabled, skipping it", (string)networkAdapter["Caption"]);
									Logger.LogInfo("{0} not IPEnabled, skipping it", (string)networkAdapter["Caption"]);
								}
							}

							Console.WriteLine("Found {0} adapters using {1} = {2}", nrAdapters, propertyName, propertyValue);
							Logger.LogWarn("Found {0} adapters using {1} = {2}", nrAdapters, propertyName, propertyValue);
						} // using ManagementObjectCollection
					} // using Searcher
				}
				catch (Exception e)
				{
					Console.WriteLine(e.ToString());
				}

			} while (!gotIt);

			if (gotIt)
			{
				TheAdapter = networkAdapter;
			}
			// if we didn't find the adapter, then do it again in verbose mode
			else if (!verbose)
			{
				return GetNetworkAdapter(true);
			}

			if (!gotIt)
			{
				return null;
			}

			return networkAdapter;
		}

		/// <summary>
		/// Gets the network adapter info of the active ethernet controller.
		/// </summary>
		/// <remarks>
		/// This function uses unmanaged code to get adapter information.
		/// </remarks>
		/// <returns>
		/// IP_ADAPTER_INFO stucture containing the network adapter info. The structure is marshalled 
		/// to get the data.
		/// </returns>
		public static IP_ADAPTER_INFO GetNetworkAdapterInfo()
		{
			int index = 0;
			IP_ADAPTER_INFO[] info = GetAdapters();
			if (null == info || 1 > info.Length)
			{
				Logger.LogErr("No network adapters");
				throw new Exception("No network adapters");
			}

			else if (1 < info.Length)
			{
				Logger.LogWarn("More than one network adapter, using the first Ethernet");
				// if we got several cards, then pick the first ethernet card
				for (int i = 0 ; i < info.Length ; ++i)
				{
					if (MIB_IF_TYPE_ETHERNET == info[i].Type)
					{
						index = i;
						break;
					}
				}
			}
			return info[index];

		} // GetNetworkAdapterInfo()


		/// <summary>
		/// Purifies the ip address by removing leading zeroes. 
		/// </summary>
		/// <param name="addr">dotted-quad address</param>
		/// <returns>IPv4 dotted-quad address</returns>
		public static string PurifyIPAddress(string addr)
		{
			string[] fields = addr.Split('.');
			StringBuilder s = new StringBuilder(addr.Length);
			for (int i = 0 ; i < fields.Length; ++i)
			{
				int n = 0;
				try
				{
					n = Int32.Parse(fields[i]);
				}
				catch
				{
				}
				s.Append(n);
				s.Append('.');
			}
			if (0 < s.Length)
				s.Remove(s.Length - 1, 1);

			return s.ToString();
		}

		/// <summary>
		/// Purifies the ip address by removing leading zeroes. 
		/// </summary>
		/// <param name="list">comma-separated list of dotted-quad addresses</param>
		/// <returns>comma-separated list of IPv4 dotted-quad addresses</returns>
		public static string PurifyIPAddressList(string list)
		{
			string[] fields = list.Split(',');
			StringBuilder s = new StringBuilder(list.Length);
			for (int i = 0 ; i < fields.Length; ++i)
			{
				s.Append(PurifyIPAddress(fields[i]));
				s.Append(',');
			}
			if (0 < s.Length)
				s.Remove(s.Length - 1, 1);

			return s.ToString();
		}

		/// <summary>
		/// Enables the DNS on the specified configured network adapter.  Normally this is used when computer name
		/// conflict is detected to fallback to use of a DNS name server to resolve computer names.
		/// </summary>
		/// <param name="dnsHostName">the DNS computer name</param>
		/// <param name="dnsDomain">the DNS domain name</param>
		/// <param name="dnsServers">an array of server strings representing the DNS servers</param>
		public static void EnableDNS(string dnsHostName, string dnsDomain, string[] dnsServers)
		{
			if (null == dnsServers || 0 == dnsServers.Length)
				return;

			string servers = PurifyIPAddressList(String.Join(",", dnsServers));

			Console.WriteLine("EnableDNS({0}, {1}, {2})", dnsHostName, dnsDomain, servers);
			Logger.LogInfo("EnableDNS({0}, {1}, {2})", dnsHostName, dnsDomain, servers);
            
			ManagementClass networkConfig = new ManagementClass("Win32_NetworkAdapterConfiguration");
			uint result = (uint)networkConfig.InvokeMethod("EnableDNS", 
				new object[] {dnsHostName, dnsDomain, dnsServers, new string[] {""}}); 
			if (0 != result && 1 != result)
			{
				Console.WriteLine("EnableDNS returned {0}", result);
				Logger.LogErr("EnableDNS returned {0}", result);
			}
		} // EnableDNS()

		/// <summary>
		/// Makes the active network adapter obtain its DNS servers from DHCP.
		/// </summary>
		public static void ObtainDNSFromDHCP()
		{
			ManagementObject adapterConfig = GetNetworkAdapterConfiguration();
			if (null == adapterConfig)
			{
				Logger.LogErr("ObtainDNSFromDHCP: no network adapter found");
				return;
			}
			uint result = (uint)adapterConfig.InvokeMethod("SetDNSServerSearchOrder", null);
			if (0 == result)
			{
				Logger.LogInfo("SetDNSServerSearchOrder succeeded");
				return;
			}
			if (1 == result)
			{
				Logger.LogWarn("SetDNSServerSearchOrder succeeded but reboot required. We don't yet have a way to enforce that.");
				return;
			}
			Console.WriteLine("SetDNSServerSearchOrder returned {0}", result);
			Logger.LogErr("SetDNSServerSearchOrder returned {0}", result);
		} // ObtainDNSFromDHCP()

		/// <summary>
		/// Gets the info of all network adapters on the system.
		/// </summary>
		/// <remarks>
		/// This function uses unmanaged code to get adapter information.
		/// </remarks>
		/// <returns>array of IP_ADAPTER_INFO structures</returns>
		public static IP_ADAPTER_INFO[] GetAdapters()
		{
			long bufLen = Marshal.SizeOf(typeof(IP_ADAPTER_INFO));
			IntPtr buffer = Marshal.AllocHGlobal(new IntPtr(bufLen));
			ArrayList adapters = new ArrayList();
			IP_ADAPTER_INFO[] result = null;

			int ret = GetAdaptersInfo(buffer, ref bufLen);
			if (ERROR_BUFFER_OVERFLOW == ret)
			{
				buffer = Marshal.ReAllocHGlobal(buffer, new IntPtr(bufLen));
				ret = GetAdaptersInfo(buffer, ref bufLen);
			}

			if (0 == ret)
			{
				IntPtr entryPtr = buffer;
				do {
					IP_ADAPTER_INFO entry = (IP_ADAPTER_INFO)Marshal.PtrToStructure(entryPtr, typeof(IP_ADAPTER_INFO));
					adapters.Add(entry);
					entryPtr = entry.Next;
				} while (entryPtr != IntPtr.Zero);
				result = (IP_ADAPTER_INFO[])adapters.ToArray(typeof(IP_ADAPTER_INFO));
				Marshal.FreeHGlobal(buffer);
			}
			else
			{
				Marshal.FreeHGlobal(buffer);
				throw new InvalidOperationException("GetAdaptersInfo failed: " + ret);
			}
			return result;
		} // GetAdapters()

		/// <summary>
		/// Tells whether the IP address of the active network adapter is duplicated.
		/// </summary>
		/// <returns>true if the IP address is duplicated</returns>
		public static bool IsDuplicateIPAddress()
		{
			bool duplicate = false;
			IPInterfaceProperties props = FindIPProperties();
			UnicastIPAddressInformationCollection uaddrs = props == null ? null : props.UnicastAddresses;
			if (uaddrs != null && 0 < uaddrs.Count)
				duplicate = (uaddrs[uaddrs.Count - 1].DuplicateAddressDetectionState
					== DuplicateAddressDetectionState.Duplicate);
			return duplicate;
		}

		/// <summary>
		/// Returns IP address and hardware address of the source of the IP conflict.
		/// </summary>
		/// <returns>string array representing the IP address and hardware address of the IP conflict</returns>
		public static string[] GetDuplicateIPAddressInfo()
		{
			string ipAddress = "";
			string hardwareAddress = "";
			int startstr,endstr;

			string dupIpEntry = ScanSystemEventLog("The system detected an address conflict");
			if (dupIpEntry.Length > 0)
			{
				startstr = dupIpEntry.IndexOf("IP address") + 11;
				endstr = dupIpEntry.IndexOf(" ", startstr);
				ipAddress = dupIpEntry.Substring(startstr, endstr - startstr);
				
				startstr = dupIpEntry.IndexOf("hardware address") + 17;
				endstr = dupIpEntry.IndexOf(" ", startstr);
				hardwareAddress = dupIpEntry.Substring(startstr, endstr - startstr - 1);				
			}
			else
			{
				dupIpEntry = ScanSystemEventLog("Your computer has detected that the IP address");
				if (dupIpEntry.Length > 0)
				{
					startstr = dupIpEntry.IndexOf("IP address") + 11;
					endstr = dupIpEntry.IndexOf(" ", startstr);
					ipAddress = dupIpEntry.Substring(startstr, endstr - startstr);
				
					startstr = dupIpEntry.IndexOf("network address") + 16;
					endstr = dupIpEntry.IndexOf(" ", startstr);
					hardwareAddress = dupIpEntry.Substring(startstr, endstr - startstr - 1);					
				}
			}

			
			string[] returnValue = { ipAddress, hardwareAddress };
			return returnValue;

		}

		/// <summary>
		/// Returns Computer Name and IP address of the source of the Computer Name conflict.
		/// </summary>
		/// <returns>string array representing the Computer Name and IP address of the Computer Name conflict</returns>
		public static string[] GetDuplicateComputerNameInfo()
		{
			string compName = "";
			string ipAddress = "";
			int startstr,endstr;

			string cNameEntry = ScanSystemEventLog("could not be registered on the Interface with IP address");
			if (cNameEntry.Length > 0)
			{
				startstr = cNameEntry.IndexOf("The name") + 10;
				endstr = cNameEntry.IndexOf(" ", startstr);
				compName = cNameEntry.Substring(startstr, endstr - startstr);
				
				startstr = cNameEntry.LastIndexOf("IP address") + 11;
				endstr = cNameEntry.IndexOf(" ", startstr);
				ipAddress = cNameEntry.Substring(startstr, endstr - startstr);				
			}

			string[] returnValue = { compName, ipAddress };
			return returnValue;
		}

		/// <summary>
		/// Scans the system log since the last boot for entries containing a certain string pattern.
		/// </summary>
		/// <param name="SearchString">the search string to use to scan the system log</param>
		/// <returns>the message of the matching entry, or an empty string</returns>
		private static string ScanSystemEventLog(string SearchString)
		{
			string LineString = "";
			EventLog ev = new EventLog();
			DateTime startTime = DateTime.Now;

			ManagementObjectSearcher mosSearcher = null;
			try
			{				
				SelectQuery selQuery = new SelectQuery("SELECT LastBootUpTime FROM Win32_OperatingSystem WHERE Primary='true'");
				mosSearcher = new ManagementObjectSearcher(selQuery);
				foreach(ManagementObject mo in mosSearcher.Get())
				{
					startTime = ManagementDateTimeConverter.ToDateTime( mo.Properties["LastBootUpTime"].Value.ToString());					
				}
			}
			finally
			{
				mosSearcher.Dispose();
				mosSearcher = null;
			}
			string bootTime = startTime.ToString();
			ev.Log = "System";
			EventLogEntryCollection entries = ev.Entries;
			int eCount = entries.Count;
			eCount--;
			for(int i = eCount; i > 0; i--)
			{
				EventLogEntry curEntry = entries[i];
				if (curEntry.TimeWritten < startTime) 
				{
					break; // break out if the date of the entry is older than the last bootuptime
				}
				else
				{
					if (curEntry.Message.IndexOf(SearchString) >= 0)
					{
						LineString = curEntry.Message;
					}
				}
			}
			return LineString;
		}

		#region Logger helper methods

		/// <summary>
		/// Implement a singleton to be used in our methods to log info that is specific to this DLL
		/// </summary>
		protected static LoggingHelper Logger
		{
			get
			{
				if (null == _logger)
				{
					// instantiate this componet based logger with the name of the DLL that we are logging for
					_logger = new LoggingHelper("IPHelper");
				}

				return _logger;
			}
		}

		/// <summary>
		/// Log info level messages
		/// </summary>
		/// <param name="format">Format string that will be formated using the optional list of objects.</param>
		/// <param name="args">Optional list of objects to be formated into format</param>
		protected static void LogInfo(string format, params object[] args)
		{
			Console.WriteLine(format, args);
			Logger.LogInfo(format, args);
		}

		/// <summary>
		/// Log error level messages
		/// </summary>
		/// <param name="format">Format string that will be formated using the optional list of objects.</param>
		/// <param name="args">Optional list of objects to be formated into format</param>
		protected static void LogErr(string format, params object[] args)
		{
			Console.WriteLine(format, args);
			Logger.LogErr(format, args);
		}

		#endregion

		protected static void AddressChangedCallback(object sender, EventArgs e) 
		{
			if (OnStatusChanged != null)
			{
				Delegate[] invokelist = OnStatusChanged.GetInvocationList();
                StatusChanged f;
				foreach (Delegate d in invokelist) 
				{
					f = (StatusChanged)d ;
                    f.BeginInvoke(Ender, f);
                }
            }
		}

        protected static void EndCallback(IAsyncResult ar)
                {
            StatusChanged d = (StatusChanged)ar.AsyncState;
            d.EndInvoke(ar);
        }
		private static string ConvertAddressCollectionToString(IPAddressCollection coll)
			{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < coll.Count; i++)
				{
				sb.AppendFormat("{0},", coll[i].ToString());
				}
			if (sb.Length > 0)
				sb.Remove(sb.Length - 1 , 1) ;

			return sb.ToString();
			}
	}
}
