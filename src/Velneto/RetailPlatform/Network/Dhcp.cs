/*
 * Switches the machine's network adapter between DHCP and a static address using WMI
 * adapter-configuration methods, and checks whether a DHCP server answers. The constructor reads
 * port, timeout and static-address settings from configuration into static fields, so all
 * instances share them and the values from the last constructor run apply. The DhcpEnabled setter
 * and SetStaticIP apply settings. DhcpServerAvailable enables DHCP, renews the lease, then puts
 * back any prior static settings. A WMI call counts as successful only when its uint result is
 * zero; other results are logged to both the console and a shared logger.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Management;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.Network
{
	public class Dhcp
	{
		/// <summary>
		/// If any configuration lookup throws, the error is logged and the remaining fields keep
		/// their previous values (the initializers for ports and timeout, null or zero for the
		/// static-IP settings), so later calls may run with partial configuration.
		/// </summary>
		public Dhcp()
		{
			try
			{
				// The group paths are built as AutoNetwork\DHCPConfiguration and, below,
				// AutoNetwork\IPConfiguration.
				const string cs = ConfigSet+ConfigSeparator+DHCPConfigurationKey; 
				ServerPortNumber = Cfg.GetInt(cs, ServerPortNumberKey);
				ClientPortNumber = Cfg.GetInt(cs, ClientPortNumberKey);
				_timeout = Cfg.GetInt(cs, TimeoutKey);
		
				const string ci = ConfigSet+ConfigSeparator+IPConfigurationKey; 
				StaticIPPrefix = Cfg.GetString(ci, StaticIPPrefixKey);
				StaticIPLastOctetStart = Cfg.GetInt(ci, StaticIPLastOctetStartKey);
				StaticIPLastOctetEnd = Cfg.GetInt(ci, StaticIPLastOctetEndKey);
				SubnetMask = Cfg.GetString(ci, SubnetMaskKey);
				Gateway = Cfg.GetString(ci, GatewayKey);
				GatewayCostMetric = Cfg.GetInt(ci, GatewayCostMetricKey);
			}
			catch(Exception e)
			{
				LogErr("Exception in constructor fetching Cfg data: {0}", e.ToString());
			}
		}

		public bool DhcpEnabled
		{
			get	
			{ 
				// Queried from the adapter on every read; nothing is cached.
				return IPHelper.GetDhcpEnabled(); 
			}
			set
			{
				// When the requested state equals the current one, the setter only logs and
				// returns without touching the adapter.
				string desc = IPHelper.GetDescription();
				bool dhcpEnabled = IPHelper.GetDhcpEnabled();

				if (dhcpEnabled == true) 
				{ 
					if (value == true) 
					{ 
						LogInfo("DHCP already enabled on {0}", desc);
						return; 
					} 
				}
				else 
				{ 
					if (value == false) 
					{ 
						LogInfo("DHCP already disabled on {0}", desc);
						return; 
					} 
				}

				ManagementObject mo = IPHelper.GetNetworkAdapterConfiguration();

				// Only the DHCP-to-static transition reaches this branch; the else branch is
				// reached only when DHCP is off and true was requested.
				if (dhcpEnabled == true && value == false) 
				{
					// stop dhcp and set it to static
					LogInfo("Disabling DHCP and enabling static IP on {0}", desc);
					uint ret = (uint)mo.InvokeMethod("ReleaseDHCPLease", null);
					ret = WIN32_81;
					int endRange = StaticIPLastOctetStart;
					do 
					{
						ret = (uint)mo.InvokeMethod(
							"EnableStatic", 
							new object[] 
							{
								new string[] { StaticIPPrefix + endRange++ },
								new string[] { SubnetMask }
							}
							);
					}
					while (ret == WIN32_81 && endRange <= StaticIPLastOctetEnd);

					if (ret != 0) { LogErr( "EnableStatic returned {0}", ret); }
					// The gateway is set only after a static address was accepted;
					// GatewayCostMetric is cast to UInt16, so it must be within 0 to 65535.
					if (ret == 0)
					{
						ret = (uint)mo.InvokeMethod(
							"SetGateways", 
							new object[] 
							{
								new string[] {Gateway},
								new UInt16[] {(UInt16)GatewayCostMetric}
							}
							);
						if (ret != 0) { LogErr( "SetGateways returned {0}", ret); }
					}
				}
				else 
				{
					LogInfo("Enabling DHCP on {0}", desc);
					uint ret = (uint)mo.InvokeMethod("EnableDHCP", null);
					if (ret != 0) { LogErr( "EnableDHCP returned {0}", ret); }
				}
			}
		}


		/// <summary>
		/// Enable dhcp, renew the lease, and determine if a server exists.
		/// If the interface was using a static IP address, that address is restored afterwards.
		/// </summary>
		/// <returns>True if server is available, false if not.</returns>
		public bool DhcpServerAvailable
		{
			get 
			{
				// Server availability is inferred purely from EnableDHCP and RenewDHCPLease both
				// returning zero.
				bool retval = true;
				ManagementObject mo = IPHelper.GetNetworkAdapterConfiguration();
				string desc = (string)mo["Description"];
				bool dhcpValid = (bool)mo["DHCPEnabled"];

				// save current static address data so it can be restored
				string[] addresses = null; 
				string[] subnets = null;
				string[] gateways = null; 
				// Static settings are captured only when DHCP was off, since only then must they
				// be restored afterwards.
				if (dhcpValid == false)
				{
					addresses = (string[])mo["IPAddress"]; 
					subnets = (string[])mo["IPSubnet"];
					gateways = (string[])mo["DefaultIPGateway"];
				}

				LogInfo("Attempting to enable DHCP on {0}", desc);
				uint ret = (uint)mo.InvokeMethod("EnableDHCP", null);
				if (ret != 0) 
				{ 
					LogErr( "EnableDHCP returned {0}", ret); 
					retval = false;
				}
				else 
				{
					// The lease is renewed only after EnableDHCP succeeded.
					ret = (uint)mo.InvokeMethod("RenewDHCPLease", null);
					if (ret != 0) 
					{ 
						LogErr( "RenewDHCPLease returned {0}", ret);
						retval = false;
					}
				}
			
				// revert back to old static address
				if (dhcpValid == false)
				{
					if (subnets == null || subnets.Length == 0 || subnets[0] == "0.0.0.0") 
					{
						subnets = new string[] {"255.255.255.0"}; 
					}

					// The BAD placeholders are used only in the log message; EnableStatic and
					// SetGateways receive the saved arrays themselves.
					string ip = ((addresses != null) && (addresses.Length > 0)) ? addresses[0] : "BAD";
					string subnet = ((subnets != null) && (subnets.Length > 0)) ? subnets[0] : "BAD";
					string gateway = ((gateways != null) && (gateways.Length > 0)) ? gateways[0] : "BAD";

					LogInfo("Restoring old static IP settings, ip={0} subnet={1} gateway={2}", ip, subnet, gateway);

					ret = (uint)mo.InvokeMethod("EnableStatic", new object[] { addresses, subnets } );
					if (ret != 0) { LogErr( "EnableStatic returned {0}", ret); }

					// The restored gateway uses metric 1 rather than the configured
					// GatewayCostMetric.
					ret = (uint)mo.InvokeMethod("SetGateways", new object[] { gateways, new ushort[] {1} } );
					if (ret != 0) { LogErr( "SetGateways returned {0}", ret); }
				}
				return retval;
			}
		}


		/// <summary>
		/// Backed by a static field, so setting it on one instance changes it for every instance,
		/// and a later constructor call overwrites it from configuration.
		/// </summary>
		public int Timeout
		{
			get
			{
				return _timeout;
			}
			set
			{
				_timeout = value;
			}
		}

		/// <summary>
		/// Set the IP address and subnet mask on for the first available network interface 
		/// </summary>
		/// <param name="ipaddress">The IP address</param>
		/// <param name="gateway">The Default Gateway</param>
		/// <param name="subnetmask">The subnet mask (e.g. 255.255.255.0).  If null or empty, defaults to 255.255.255.0.</param>
		public void SetStaticIP(string ipaddress, string gateway, string subnetmask)
		{
			if (subnetmask == null || subnetmask.Length == 0)
			{
				subnetmask = "255.255.255.0";
			}

			string[] ip = new string[] { IPHelper.PurifyIPAddress(ipaddress) };
			string[] gw = new string[] { IPHelper.PurifyIPAddress(gateway) };
			string[] sn = new string[] { subnetmask };

			// The raw arguments are logged, not the purified addresses that are applied.
			LogInfo("SetStaticIP address={0} gateway={1} subnet={2}", ipaddress, gateway, subnetmask);
			ManagementObject mo = IPHelper.GetNetworkAdapterConfiguration();
			uint ret = (uint)mo.InvokeMethod("EnableStatic", new object[] { ip, sn });
			if (ret != 0) { LogErr("EnableStatic returned {0}", ret); }
			// The gateway test uses the raw argument. A gateway is applied with metric 1 even if
			// EnableStatic failed, and is skipped when the argument is null or empty.
			if (gateway != null && gateway.Length > 0)
			{
				ret = (uint)mo.InvokeMethod("SetGateways", new object[] { gw, new ushort[] { 1 } });
				if (ret != 0) { LogErr("SetGateways returned {0}", ret); }
			}
		}

		public static int ClientPortNumber = 68;
		public static int ServerPortNumber = 67;
		/// <summary>
		/// Default in milliseconds, replaced by the configured Timeout value when the constructor
		/// succeeds.
		/// </summary>
		private static int _timeout = 5000;             // 5 sec
		private const string ConfigSet="AutoNetwork";
		private const string ConfigSeparator="\\";
		private const string DHCPConfigurationKey="DHCPConfiguration";
		private const string ServerPortNumberKey="ServerPort";
		private const string ClientPortNumberKey="ClientPort";
		private const string TimeoutKey="Timeout";

		// Configuration data
		private const string IPConfigurationKey="IPConfiguration";
		private const string StaticIPPrefixKey="StaticIPPrefix";
		private const string StaticIPLastOctetStartKey="StaticIPLastOctetStart";
		private const string StaticIPLastOctetEndKey="StaticIPLastOctetEnd";
		private const string SubnetMaskKey="SubnetMask";
		private const string GatewayKey="Gateway";
		private const string GatewayCostMetricKey="GatewayCostMetric";

		// Static IP configuration
		private static string StaticIPPrefix;
		private static int StaticIPLastOctetStart;
		private static int StaticIPLastOctetEnd;
		private static string SubnetMask;
		private static string Gateway;
		private static int GatewayCostMetric;

		// Miscellaneous
		public readonly static byte DHCP_BROADCAST_FLAG = 0x80;	// options flag
		public readonly static byte DHCP_OPTIONS = 53;			// 0x35, request/offer option
		public readonly static byte DHCP_OPTIONS_TERMINATOR = 255;	// 0xFF, ending option in packet
		public readonly static byte DHCP_DISCOVER = 1;			// 0x01, discover
		public readonly static byte DHCP_REQUEST = 3;			// 0x03, request 
		public readonly static byte DHCP_AUTOCONFIGURE = 116;		// 0x74, autoconfiguration option
		public readonly static byte DHCP_AUTOCONF_TYPE = 1;		// 0x01, autoconfiguration type
#pragma warning disable
		public readonly static byte DHCP_CLIENTID = 61;			// 0x3D, client ID option
		public readonly static byte DHCP_CLIENTID_ADDRTYPE = 1;	// 0x01, client ID address type
		public readonly static byte DHCP_CLASSID = 60;			// 0x3C, class ID option
		public readonly static string DHCP_CLASSID_DEFAULT = "MSFT 5.0";
#pragma warning restore
		private const uint WIN32_81 = 81;			// EnableStatic result on which the next address is tried
		private static LoggingHelper _logger;

		protected static LoggingHelper Logger
		{
			get 
			{
				// Created on first use and shared by all instances under the name DhcpChecker.
				if (_logger == null)
				{
					_logger = new LoggingHelper("DhcpChecker");
				}
				return _logger;
			}
		}
		/// <summary>
		/// The same composite format and arguments go to the console and to the logger.
		/// </summary>
		protected static void LogInfo(string format, params Object[] args)
		{
			Console.WriteLine(format, args);
			Logger.LogInfo(format, args);
		}
		protected static void LogErr(string format, params Object[] args)
		{
			Console.WriteLine(format, args);
			Logger.LogErr(format, args);
		}
	}
}
