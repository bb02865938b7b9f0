/*
 * Initializes a network-attached printer: it finds the printer's stored connection, refreshes the
 * printer's IP address by serial number or DNS name, and pings that address to set the device's
 * health and status code. DoInitObject runs first, loading the DeviceInfoFormat template and
 * leaving the device unhealthy. DoInitDevice then either uses the stored connection or
 * auto-assigns this device when exactly one matching enabled printer is on the network, and raises
 * the init data event with LastDeviceInfo. The Ping class wraps a network pinger and returns false
 * instead of throwing.
 */
using System;
using System.Text;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;

using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.ConfigConnectPrinterDevice
{
	public class EthernetPrinter : DeviceBaseConfigConnect , IDevice, IDisposable
	{
		#region Private CTOR

		/// <summary>
		/// Created once in the constructor and used by InitAndVerifyConnection to check that the
		/// resolved IP answers.
		/// </summary>
		private Ping _pinger;

		public EthernetPrinter()
		{
			_pinger = new Ping();
		}

		#endregion Private CTOR

		#region IDisposable Members

		public void Dispose()
		{
			
		}

		#endregion

		#region Private Methods

		protected override bool DoInitObject()
		{
			return DoInitObject_impl();
		}

		/// <summary>
		/// Always returns true but sets Error, so the device can only report OK after DoInitDevice
		/// pings it successfully; GetConfiguration must run here because FormatDeviceInfo reads
		/// _deviceInfoFormat.
		/// </summary>
		public override bool DoInitObject_impl()
		{
			// intialize your members here
			m_DeviceName = _deviceName;
			_eventLogger.LogInfo("DoInitObject --> Device Name: " + m_DeviceName + " ConfigKey: " + this.PrivateConfigurationKey);

			//initialize config
			GetConfiguration(this.PrivateConfigurationKey);
			
			// unhealthy until we verify each device actually has an attached printer
			_deviceHealthy = false;
			_errorCode = DeviceStatusCode.Error;

			return true;
		}

		protected override bool DoInitDevice()
		{
			bool result = DoInitDevice_impl();
			// Raised after the impl call so the event carries the LastDeviceInfo that the impl
			// set, whether it succeeded or failed.
			SendInitDataEvent(LastDeviceInfo);
			return result;
		}

		public override bool DoInitDevice_impl()
		{
			bool bRet = false;

			// check INI file for previously configured device id
			string familyName = ConnectConfigHelper.Helper.GetPrinterFamily(_deviceName);
			string lastKnownDevice = ConnectConfigHelper.Helper.GetLastConfiguredDevice(familyName);
			string currConnType = ConnectConfigHelper.Helper.GetCurrentConnectionType(_deviceName);
			string currConnID = ConnectConfigHelper.Helper.GetLastKnownConnectIdentity(_deviceName);
			// The stored connection is used only when this device was the family's last configured
			// device, the type is ETHERNET, and the identity is set and not "NONE"; otherwise the
			// printer is looked for on the network.
			if ((lastKnownDevice == _deviceName) &&
                (currConnType == "ETHERNET") &&
				(!string.IsNullOrEmpty(currConnID)) &&
                (currConnID != "NONE"))
			{
                // If assigned device is configured as our device ID, fetch its static IP
				bRet = InitAndVerifyConnection();
			}
			else
			{
				// No device was assigned last time, so let's see if there's only one printer attached to the system.
				// This may happen if the printer is turned off during powerup.
				DeviceConnection[] printers = NetworkPrinterObject.Instance.GetAvailableEnabledPrinters(familyName);
				// Auto-assigns only when exactly one enabled printer of the family is found and it
				// maps to this device's name; zero printers falls through to the final else.
				if ( (printers.Length == 1) && (ConnectConfigHelper.Helper.GetDeviceName(familyName, printers[0]) == _deviceName) )
				{
                    // Written before the verify call because InitAndVerifyConnection reads the
                    // identity, SN, DNS name and IP back from the helper.
                    ConnectConfigHelper.Helper.SetCurrentConnection(_deviceName, printers[0]);
					bRet = InitAndVerifyConnection();
				}
				// Special handling - multiple printers of this device's family
				// (EG: DL2100) so we don't know which one it's supposed to be.
				// Force rediscovery.
				else if ( (printers.Length > 1) && Array.Exists<DeviceConnection>(printers, 
						(x) => ConnectConfigHelper.Helper.GetDeviceName(familyName, x) == _deviceName ) )
				{
					// Returns true so initialization continues, but the Configure status and
					// NotConfigured info leave the device unhealthy until it is configured by
					// hand.
					_eventLogger.LogInfo("Found multiple ETHERNET devices in family {0} including {1}. Can't auto configure.", familyName, _deviceName);
					_errorCode = DeviceStatusCode.Configure;
					LastDeviceInfo = "Common.Device.NotConfigured";
                    bRet = true; // don't stop the code, warning has been sent
				}
				else
				{
					// Covers no printers found and no printer mapping to this name; the method
					// returns false here.
					_eventLogger.LogInfo("Did not find device: {0} on the network.", _deviceName);
					_errorCode = DeviceStatusCode.Error;
					LastDeviceInfo = "Common.Device.NotConfigured";
				}
			}
			return bRet;
		}

		/// <summary>
		/// Returns true whenever an IP address is available, even if the ping fails, and false only
		/// when there is none; reachability is reported through _deviceHealthy and _errorCode.
		/// </summary>
		private bool InitAndVerifyConnection()
		{
			// Set first so LastDeviceInfo reflects the stored values even if the correction below
			// throws.
			LastDeviceInfo = FormatDeviceInfo();

			bool result;
			string connIdType = ConnectConfigHelper.Helper.GetLastKnownConnectIdentity(_deviceName);
			string currConnectName = ConnectConfigHelper.Helper.GetLastKnownDNSName(_deviceName);
			string currConnSN = ConnectConfigHelper.Helper.GetLastKnownSN(_deviceName);
			string currConnIp = ConnectConfigHelper.Helper.GetLastKnownIP(_deviceName);

            try
            {
                if (connIdType == eHOPConnectIdentity.SERIAL_NUMBER.ToString())
                {
                    //--------------------------------------------------
                    // ( 2 ) get static ip from hop using SN
                    //--------------------------------------------------
                    string staticIPAddressForSN = NetworkPrinterObject.Instance.GetIPForSN(_deviceName, currConnSN);
                    // Writes the IP only when the lookup gives a non-empty value that differs from
                    // the stored one; FormatDeviceInfo reads the helper again, so it must follow
                    // SetLastKnownIP.
                    if (staticIPAddressForSN != null && !staticIPAddressForSN.Equals("") && !staticIPAddressForSN.Equals(currConnIp))
                    {
                        // set IP address in INI file
                        ConnectConfigHelper.Helper.SetLastKnownIP(_deviceName, staticIPAddressForSN);
						LastDeviceInfo = FormatDeviceInfo();
						currConnIp = staticIPAddressForSN;
                    }
                }
                else if (connIdType == eHOPConnectIdentity.IP_ADDRESS.ToString())
                {
                    //--------------------------------------------------
                    // ( 1 ) get dns name from hop using static Ip
                    //--------------------------------------------------
                    if (currConnectName != null && !currConnectName.Equals(""))
                    {
                        string snFromDNS = NetworkPrinterObject.Instance.GetSN(_deviceName, currConnectName);
                        string staticIPAddressFromDNS = NetworkPrinterObject.Instance.GetStaticIPAddress(_deviceName, currConnectName);
                        // The SN and IP looked up by DNS name are stored only when the IP changed,
                        // so a new SN with an unchanged IP is not saved.
                        if (staticIPAddressFromDNS != null && !staticIPAddressFromDNS.Equals("") && !staticIPAddressFromDNS.Equals(currConnIp))
                        {
                            // set IP address in INI file
                            ConnectConfigHelper.Helper.SetLastKnownIP(_deviceName, staticIPAddressFromDNS);
                            ConnectConfigHelper.Helper.SetLastKnownSN(_deviceName, snFromDNS);
							LastDeviceInfo = FormatDeviceInfo();
							currConnIp = staticIPAddressFromDNS;
							currConnSN = snFromDNS;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failed correction is only logged, and the previously stored IP is still pinged
                // below.
                _eventLogger.LogErr("Exception attempting to correct IP address for type " + connIdType + " :" + ex.ToString());
            }

            if (currConnIp != null && !currConnIp.ToString().Equals(""))
            {
                // If assigned device is configured as our device ID, ping its static IP
                try
                {
                    // A failed or throwing ping sets Error but still lets the method return true.
                    if (_pinger.pingAddress(currConnIp))
                    {
						_eventLogger.LogInfo("Found ETHERNET device [" + _deviceName + "] at " + currConnIp);
						_deviceHealthy = true;
						_errorCode = DeviceStatusCode.OK;
                    }
                    else
                    {
						_eventLogger.LogWarn("Did not find ETHERNET device [" + _deviceName + "] at " + currConnIp);
						_deviceHealthy = false;
						_errorCode = DeviceStatusCode.Error;
                    }
                }
                catch (Exception ex)
                {
                    _eventLogger.LogWarn("Exception on Ping of last known  address:" + ex.ToString());
                    _deviceHealthy = false;
                    _errorCode = DeviceStatusCode.Error;
                }
	            result = true;
            }
            else
            {
                _eventLogger.LogErr("No valid IP address found for device " + _deviceName);
                _deviceHealthy = false;
                _errorCode = DeviceStatusCode.Error;
                LastDeviceInfo = "Common.Device.NotConfigured";
                result = false;
            }

			return result;
		}

		#endregion Private Methods

		#region IDeviceConfig Members

		/// <summary>
		/// Only logs; no device state is changed.
		/// </summary>
		public override void ResetDevice()
		{
			_eventLogger.LogInfo("ResetDevice --> " + _deviceName);
		}
		

		#endregion

		#region  Public Properties
		public override bool DeviceHealthy
		{
			get
			{
				return _deviceHealthy;
			}
		}
		#endregion Public Properties

		#region Private members

		public string DeviceManagerCookie {get; set;}		
		/// <summary>
		/// Replaced by _deviceName in DoInitObject_impl, so this default shows only before
		/// initialization.
		/// </summary>
		private string m_DeviceName = "EthernetPrinter";

		#endregion

		#region Private Helper Methods

        protected string _deviceInfoFormat;

		private void GetConfiguration(string privateKey)
		{
			_eventLogger.LogInfo("GetConfiguration using key: " + m_DeviceName + "private");
		
			try
			{
				// Defaults to an empty string when the key is absent, which makes FormatDeviceInfo
				// return an empty string.
				_deviceInfoFormat = Config.Cfg.GetString(this.PrivateConfigurationKey, "DeviceInfoFormat", "");
			}
			catch(Exception e)
			{
				_eventLogger.LogErr("Exception fetching private values " + e.ToString() + " for device [" + _deviceName + "]");
			}
		}

		protected string FormatDeviceInfo()
		{
			string tempStr = _deviceInfoFormat;
			if (tempStr != null)
			{
				
				tempStr=tempStr.Replace("[SerialNumber]", ConnectConfigHelper.Helper.GetLastKnownSN(_deviceName));
				tempStr=tempStr.Replace("[IP]", ConnectConfigHelper.Helper.GetLastKnownIP(_deviceName));
				tempStr=tempStr.Replace("[DNSNAME]", ConnectConfigHelper.Helper.GetLastKnownDNSName(_deviceName));
			}
			
			else
			{
				tempStr = "";
			}
			return tempStr;

		}

		#endregion

		#region Sockets Test Connection
		/// <summary>
		/// Creates a separate Ping for each call, so it does not depend on any printer instance.
		/// </summary>
		public static bool pingAddress(string identityStr)
		{	
			Ping pingConnect = new Ping();
			return pingConnect.pingAddress(identityStr);
		}			

		#endregion
	}

	public class Ping
	{
		protected LoggingHelper _myEventLogger;

		public Ping()
		{
		}

		/// <summary>
		/// Builds a new Pinger for the given address on each call and returns its PingServer
		/// result; any exception is logged at info level and gives false, and the finally block
		/// logs the value that was returned.
		/// </summary>
		public virtual bool pingAddress(string identityStr)
		{
			bool success = false;
			LoggingHelper _myEventLogger = new LoggingHelper("Ping");

			try
			{

				Velneto.RetailPlatform.Network.IPinger io_pinger = new Velneto.RetailPlatform.Network.Pinger(identityStr);
				success = io_pinger.PingServer();
				return success;

			}
			catch (Exception e)
			{
				
				_myEventLogger.LogInfo("Exception in Pinger " + e.ToString());
				return false;
			}
			finally
			{
				_myEventLogger.LogInfo("Pinger complete: returning " + success);
			}

		}
	}
}
