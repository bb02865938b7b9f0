using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Net.Http;
using System.Net.Http.Headers;
using TelnetExpect;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Network;
using Velneto.RetailPlatform.Logging;
using Newtonsoft.Json;

namespace Velneto.RetailPlatform.NetworkingEquipment
{
	/// <summary>
	/// Wireless Access point definition.
	/// </summary>
	///	Private Configuration:
	///		[self]\LoginPrompt		:	The login prompt (e.g. "User name: " or "Username: ")
	///		[self]\Username			:	The name of the administrator account (e.g. "admin")
	///		[self]\PasswordPrompt	:	The password prompt (e.g. "Password: ")
	///		[self]\Password			:	The administrator account password
	///		[self]\CommandPrompt	:	The router's command prompt (e.g. "DrayTek>")
	///
	public class WirelessRouter : DeviceBase, IWirelessRouter2, IAddHealthCheckInfoForRBM
	{
		#region Configuration keys
		protected const string CfgRouterIP										= "RouterIP";
		protected const string CfgRouterMake									= "RouterMake";			// if non-null, this router type is forced

		// configuration key names used for checking login
		protected const string CfgLastSentKey									= "TimeLastSentToRouter";
		protected const string CfgLoginPromptName								= "LoginPrompt";
		protected const string CfgUsernameName									= "Username";
		protected const string CfgPasswordPromptName							= "PasswordPrompt";
		protected const string CfgPasswordName									= "Password";
		protected const string CfgCommandPromptName								= "CommandPrompt";
		
		// configuration names and keys used for reboot
		protected const string CfgRouterConfigurationCommandsFile				= "RouterConfigurationCommandsFile";
		protected const string CfgRouterRebootDelayInMs							= "RouterRebootDelayInMs";
		protected const string CfgRadioOnCommandsFile							= "RadioOnCommandsFile";
		protected const string CfgRadioOffCommandsFile							= "RadioOffCommandsFile";
		
		// configuration keys used for actually configure the router
		protected const string CfgLoginTries									= "LoginTries";
		protected const string CfgLoginRetryDelay								= "LoginRetryDelay";
		protected const string CfgConnectRetries								= "ConnectRetries";
		protected const string CfgUseIndex										= "UseIndex";
		protected const string CfgSendTimeout									= "SendTimeout";	// timeout (ms) for sending a request to the router
		protected const string CfgReceiveTimeout								= "ReceiveTimeout";	// timeout (ms) waiting for response from the router

		// configuration names used for generating default SSIDs
		protected const string CfgDefaultSSIDs									= "Default SSIDs";
		protected const string CfgWifiPassword									= "Password";		// found in ValueConfiguration - commonly used for authentication, not only for Wifi network, but also for commands over the network
		protected const string CfgDefaultPassword								= "Default Password";

		protected const string CfgUrls											= "URLs";

		protected const string CfgFirmwareInfo									= "FirmwareInfo";
		protected const string CfgProductInfo									= "ProductInfo";
		protected const string CfgModels										= "Models";			// find these models in product info
		
		#endregion
		private bool _RadioOn = false;

		public event EventHandler<SearchStatusArgs> SearchProgress;

		#region Device Class
		protected override bool DoInitObject()
		{
			return true;
		}
		protected override bool DoInitDevice()
		{
			return DoInitDevice_impl();
		}
		public bool DoInitDevice_impl()		// so unit test can call it
		{
			try
			{
				DeviceStatusCode status = DeviceStatusCode.Unknown;
				RouterInteractor ri = null;
				if (RouterMake == "Draytek")
				{
					// note the order of the functions - we start by checking if we're already configured correctly, and if not, we call configure.
					// this keeps us from applying changes every time the device object is inited
					ri = ChangeConfig(RouterConfiguredForThisKioskAndCommandFileNotModified, ConfigureRouterForThisKiosk, UpdateRouterIPAddress, out status);
				}
				else if (RouterMake == "Cradlepoint")
				{
					ri = ChangeConfig(IsCradlepoint, null, null, out status);
				}
				else
				{
					status = DeviceStatusCode.CannotConnect;
				}

				_deviceHealthy = status == DeviceStatusCode.Healthy;
				_errorCode = status;

				if (_deviceHealthy)
				{
					GetExtraInfo(ri);

					string sDevInfo = FormatDeviceInfo();
					if (!string.IsNullOrEmpty(sDevInfo))
						SendInitDataEvent(sDevInfo);

					if (!_RadioOn)
						InternalSetWifiRadio(ri, true);
				}

				if (ri != null)
					ri.Close();
			}
			catch (Exception exc)
			{
				_eventLogger.LogErr("DoInitDevice_impl threw exception: " + exc.Message);
			}

			return _deviceHealthy;
		}

		/// <summary>
		/// Turn WiFi on or off based on the make of the router.
		/// </summary>
		private void InternalSetWifiRadio(RouterInteractor ri, bool on)
		{
			if (on)
			{
				if (InternalDialogFile(ri, RadioOnCommandsFile))
				{
					_eventLogger.LogInfo("Router radio turned on.");
				}
				else
				{
					_eventLogger.LogInfo("Router radio failed to turn on.");
				}
			}
			else
			{
				if (InternalDialogFile(ri, RadioOffCommandsFile))
				{
					_eventLogger.LogInfo("Router radio turned off.");
				}
				else
				{
					_eventLogger.LogInfo("Router radio failed to turn off.");
				}
			}
		}

		public void SetWifiRadio(bool on)
		{
			_eventLogger.LogErr("Someone called SetWifiRadio, that's unexpected");
			if (on)
			{
				DeviceStatusCode errorCode;
				RouterInteractor ri = ChangeConfig(null, TurnOnWifi, null, out errorCode);
				if (ri != null)
					ri.Close();
			}
			else
			{
				DeviceStatusCode errorCode;
				RouterInteractor ri = ChangeConfig(null, TurnOffWifi, null, out errorCode);
				if (ri != null)
					ri.Close();
			}
		}
		private bool TurnOnWifi(RouterInteractor ri, string kioskIP)
		{
			bool retVal = false;
			if (WeControlRouterWifi)
			{
				retVal = RouterDialog(ri, RadioOnCommandsFile, kioskIP);
				if (retVal)
					_eventLogger.LogInfo("TurnOnWifi succeeded");
				else
					_eventLogger.LogErr("TurnOnWifi failed");
			}
			else
				_eventLogger.LogWarn("TurnOnWifi called when we don't control router wifi");

			return retVal;
		}
		private bool TurnOffWifi(RouterInteractor ri, string kioskIP)
		{
			bool retVal = false;
			if (WeControlRouterWifi)
			{
				retVal = RouterDialog(ri, RadioOffCommandsFile, kioskIP);
				if (retVal)
					_eventLogger.LogInfo("TurnOffWifi succeeded");
				else
					_eventLogger.LogErr("TurnOffWifi failed");
			}
			else
				_eventLogger.LogWarn("TurnOffWifi called when we don't control router wifi");

			return retVal;
		}
		private bool WeControlRouterWifi
		{
			get { return RouterMake == "Draytek"; }
		}
		private bool WeConfigureRouter
		{
			get { return RouterMake == "Draytek"; }
		}
		private int PortToCheck
		{
			get { return RouterMake == "Draytek" ? 23 : 22; }
		}
		#endregion
		
		#region Connection / configuration state machine
		protected RouterInteractor ChangeConfig(Func<RouterInteractor, string, bool> Tester, Func<RouterInteractor, string, bool> Changer,
				Action<string> NoChangeRequired, out DeviceStatusCode errorCode, int searchId = 0)
		{
			// Make our best effort to contact the WiFi router:

			// Prefer a router at its configured or gateway IP address
			// if present and at either and correctly configured, we're done
			// if present but misconfigured, we configure it and retest
			// if still unreachable, try the next IP and retest
			// if none of the above succeed, report no router

			errorCode = DeviceStatusCode.CannotConnect;		// default

			string foundIP = null;

			string oldRouterIP = Velneto.RetailPlatform.Config.Cfg.GetString(ValueConfigurationKey, CfgRouterIP, "");
			string kioskIP = IPHelper.GetIP();

			_eventLogger.LogDebug("ChangeConfig: kioskIP is {0}, oldRouterIP is {1}", kioskIP, oldRouterIP);

			RouterInteractor ri = null;

			if (!string.IsNullOrEmpty(oldRouterIP))
			{
				// check if there's a correctly configured router at the old IP address
				switch (TestAddress(oldRouterIP, kioskIP, RouterMake, Tester, out ri))
				{
					case TestResult.AllCorrect:
						foundIP = oldRouterIP;
						errorCode = DeviceStatusCode.Healthy;
						if (NoChangeRequired != null) NoChangeRequired(foundIP);
						break;
					case TestResult.PresentButMisconfigured:
						_eventLogger.LogDebug("ChangeConfig: router found at previous IP {0} but is misconfigured", oldRouterIP);
						if (ChangeAddress(oldRouterIP, kioskIP, RouterMake, Changer, ref ri, ref errorCode, searchId))
							foundIP = oldRouterIP;
						break;
					case TestResult.NotARouter:
						break;
				}
			}

			if (CancelSearches.Contains(searchId))
			{
				// canceled
				_eventLogger.LogWarn("ChangeConfig: Search canceled");
				lock (CancelSearches)
				{
					CancelSearches.Remove(searchId);
				}
				SendCanceled();
				return ri;
			}

			if (foundIP == null)
			{
				// check if there's a correctly configured router at the gateway IP address, obtained from a DHCP server
				string gateway = IPHelper.GetGateway();
				switch (TestAddress(gateway, kioskIP, RouterMake, Tester, out ri))
				{
					case TestResult.AllCorrect:
						foundIP = gateway;
						errorCode = DeviceStatusCode.Healthy;
						if (NoChangeRequired != null) NoChangeRequired(foundIP);
						break;
					case TestResult.PresentButMisconfigured:
						_eventLogger.LogDebug("ChangeConfig: router found at gateway IP {0} but is misconfigured", gateway);
						if (ChangeAddress(gateway, kioskIP, RouterMake, Changer, ref ri, ref errorCode, searchId))
							foundIP = gateway;
						break;
					case TestResult.NotARouter:
						break;
				}
			}

			if (CancelSearches.Contains(searchId))
			{
				// canceled
				_eventLogger.LogWarn("ChangeConfig: Search canceled");
				lock (CancelSearches)
				{
					CancelSearches.Remove(searchId);
				}
				SendCanceled();
				return ri;
			}

			if (foundIP == null)
			{
				// check each other IP address whether there's a correctly configured router there.
				SubnetScanner ss = new SubnetScanner();
				List<string> hitAddresses = ss.FindPort(PortToCheck);
				foreach (string ip in hitAddresses)
				{
					// we call the tester anyway because we're interested in the side-effect of setting ri (even though we might discard it after the test is done)
					bool done = false;	// when we should stop

					if (CancelSearches.Contains(searchId))
					{
						// canceled
						_eventLogger.LogWarn("ChangeConfig: Search canceled");
						lock (CancelSearches)
						{
							CancelSearches.Remove(searchId);
						}
						SendCanceled();
						break;
					}

					_eventLogger.LogInfo("Checking {0} ...", ip);

					if (ri != null)
						ri.Close();

					switch (TestAddress(ip, kioskIP, RouterMake, Tester, out ri))
					{
						case TestResult.AllCorrect:
							errorCode = DeviceStatusCode.CannotConnect;
							foundIP = ip;
							errorCode = DeviceStatusCode.Healthy;
							if (NoChangeRequired != null) NoChangeRequired(foundIP);
							done = true;
							break;
						case TestResult.PresentButMisconfigured:
							_eventLogger.LogDebug("ChangeConfig: router found at IP {0} but is misconfigured", ip);
							// we found a router at one of the subnet IP addresses, but it needs to be configured for this kiosk
							if (ChangeAddress(ip, kioskIP, RouterMake, Changer, ref ri, ref errorCode, searchId))
							{
								foundIP = ip;
								errorCode = ri != null ? DeviceStatusCode.Healthy : DeviceStatusCode.Warning;	// if we later find the correct configured router, we'll update it to Healthy
								done = ri != null;
							}
							else
								errorCode = DeviceStatusCode.Warning;

							break;
						case TestResult.NotARouter:
							break;
					}
					if (done)
						break;
				}
			}

			SendComplete();

			return ri;
		}
		protected TestResult TestAddress(string ip, string kioskIP, string make, Func<RouterInteractor, string, bool> Tester, out RouterInteractor ri)
		{
			TestResult retVal = TestResult.NotARouter;
			ri = null;
			_eventLogger.LogInfo("{0} will be tested", ip);
			if (SearchProgress != null)
			{
				SearchData searchData;
				searchData = new SearchData();
				searchData.ipAddress = ip;
				try
				{
					SearchProgress(this, new SearchStatusArgs(SearchStatus.Testing, searchData));
				}
				catch(Exception exc)
				{
					_eventLogger.LogWarn("TestAddress: exception caught from SearchProgress callback: {0}", exc.ToString());
				}
			}

			try
			{
				ri = new RouterInteractor(ip, PrivateConfigurationKey, _eventLogger, make);
			}
			catch (Exception exc)
			{
				_eventLogger.LogInfo("RouterInteractor() threw an exception " + exc.Message);
			}

			if (ri == null || !IsThisAWirelessRouter(ri))
			{
				_eventLogger.LogInfo("Wireless Router not found at {0}", ip);
			}
			else if (ri != null && Tester != null)
			{
				SendHit(make);
				retVal = Tester(ri, kioskIP) ? TestResult.AllCorrect : TestResult.PresentButMisconfigured;		// this function returns true if the test passed. If it failed and we have a Changer, call the Changer.
				// do not close ri here because someone may want ot use it later
			}
			
			return retVal;
		}
		protected bool ChangeAddress(string ip, string kioskIP, string make, Func<RouterInteractor, string, bool> Changer, ref RouterInteractor ri, ref DeviceStatusCode errorCode, int searchId)
		{
			bool retVal = false;
			errorCode = DeviceStatusCode.Healthy;// default

			// address found (reachable at ri) but not correctly configured here. Call the changer
			_eventLogger.LogWarn("Router at IP {0} will{1} be reconfigured", ip, Changer == null ? " not" : "");
			if (Changer != null && Changer(ri, kioskIP))
			{
				retVal = true;
				ri.Close();
				ri = null;
				for (int i = 1; i <= ConnectRetries; i++)
				{
					if (CancelSearches.Contains(searchId))
					{
						// canceled
						_eventLogger.LogWarn("ChangeAddress: Search canceled");
						SendCanceled();
						return false;
					}
					try
					{
						ri = new RouterInteractor(ip, PrivateConfigurationKey, _eventLogger, make);
					}
					catch (Exception exc)
					{
						_eventLogger.LogErr("Connect failed: {0}", exc.ToString());
						continue;
					}
					break;
				}
			}
			else if(Changer == null)
				retVal = true;
			else
				errorCode = DeviceStatusCode.Warning;// if we later find the correct configured router, we'll update it to Healthy

			return retVal;
		}

		#region callbacks
		protected void SendCanceled()
		{
			if (SearchProgress != null)
			{
				try
				{
					SearchProgress(this, new SearchStatusArgs(SearchStatus.Canceled, new SearchData()));
				}
				catch (Exception exc)
				{
					_eventLogger.LogWarn("SendCanceled: exception caught from SearchProgress callback: {0}", exc.ToString());
				}
			}
		}
		protected void SendComplete()
		{
			if (SearchProgress != null)
			{
				SearchData searchData;
				searchData = new SearchData();
				searchData.percent = 100;
				try
				{
					SearchProgress(this, new SearchStatusArgs(SearchStatus.Complete, searchData));
				}
				catch (Exception exc)
				{
					_eventLogger.LogWarn("SendComplete: exception caught from SearchProgress callback: {0}", exc.ToString());
				}
			}
		}
		protected void SendHit(string make)
		{
			if (SearchProgress != null)
			{
				SearchData searchData;
				searchData = new SearchData();
				searchData.make = make;
				try
				{
					SearchProgress(this, new SearchStatusArgs(SearchStatus.Hit, searchData));
				}
				catch (Exception exc)
				{
					_eventLogger.LogWarn("SendHit: exception caught from SearchProgress callback: {0}", exc.ToString());
				}
			}
		}
		#endregion
		#endregion

		#region Public functions
		protected void UpdateRouterIPAddress(string routerIP)
		{
			string oldRouterIP = Cfg.GetString(ValueConfigurationKey, CfgRouterIP);
			if (routerIP != oldRouterIP)
				Cfg.SetString(ValueConfigurationKey, CfgRouterIP, routerIP);
		}

		protected string FormatDeviceInfo()
		{
			string formatString = Cfg.GetString(PrivateConfigurationKey, "DeviceInfoFormat", "");
			formatString = formatString.Replace("[Model]", this.Model);
			formatString = formatString.Replace("[Firmware]", this.Firmware);
			formatString = formatString.Replace("[Revision]", this.Revision);
			formatString = formatString.Replace("[WiFiIP]", this.WiFiIP);

			return formatString;
		}
		#endregion

		#region Tests for particular router params
		protected bool IsThisAWirelessRouter(RouterInteractor ri)
		{
			bool result = false;

			try
			{
				if (RouterMake == "Draytek")
				{
					result = ri.Login();
				}
				else if (RouterMake == "Cradlepoint")
				{
					result = IsCradlepoint(ri, null);	// null is for kioskIP, which isn't needed here
				}
			}
			catch (Exception exc)
			{
				_eventLogger.LogErr("EXCEPTION: IsThisAWirelessRouter for {0}: {1}", ri.RouterIP, exc.ToString());
			}
			return result;
		}

		protected bool IsRouterConfiguredForThisKiosk(RouterInteractor ri, string kioskIP)
		{
			bool isConfigured = false;

			try
			{
				if (ri.Login())
				{
					ri.Send(string.Format("ip lanDNSRes -i {0} -l", UsageIndex));
					isConfigured = ri.Result().IndexOf(kioskIP + "\n") >= 0;
				}
			}
			catch (Exception exc)
			{
				_eventLogger.LogErr("EXCEPTION: IsRouterConfiguredForThisKiosk: {0}", exc.ToString());
			}

			if(!isConfigured)
				_eventLogger.LogInfo("Router at {0} is not configured for this kiosk IP which is {1}", ri.RouterIP, kioskIP);

			return isConfigured;
		}

		protected bool HasCommandFileBeenModified(string filename)
		{
			if (WeConfigureRouter)
			{
				long lastSent = Cfg.GetLong(ConfigUtil.MakePath(ValueConfigurationKey, CfgLastSentKey),
											Path.GetFileNameWithoutExtension(filename), 0);
				long testTime = File.GetLastWriteTimeUtc(filename).Ticks;
				// we're also sending timestamp now
				string valuesFile = Velneto.RetailPlatform.Config.PathAccessor.Qualify(Cfg.CfgMgr.GetCfgSetLocation(ValueConfigurationKey));
				long valuesTime = File.GetLastWriteTimeUtc(valuesFile).Ticks;

				_eventLogger.LogDebug("filename={0} lastmod={1:u} Values.xml={2} lastmod={3:u} lastSent={4:u}", filename, new DateTime(testTime), valuesFile, new DateTime(valuesTime), new DateTime(lastSent));
				return testTime > lastSent || valuesTime > lastSent;
			}
			else
			{
				_eventLogger.LogWarn("HasCommandFileBeenModified called when we don't configure router");
				return false;
			}
		}

		protected bool RouterConfiguredForThisKioskAndCommandFileNotModified(RouterInteractor ri, string kioskIP)
		{
			return !HasCommandFileBeenModified(RouterConfigurationCommandsFile) && IsRouterConfiguredForThisKiosk(ri, kioskIP);
		}

		protected bool IsCradlepoint(RouterInteractor ri, string kioskIP)
		{
			bool isConfigured = false;

			try
			{
				ProductInfo pi = JsonConvert.DeserializeObject<ProductInfo>(ri.FetchURL(CfgProductInfo));
				isConfigured = pi.success
						&& (Cfg.GetString(ConfigUtil.MakePath(PrivateConfigurationKey, RouterMake), CfgModels, "").IndexOf(pi.data.product_name) >= 0); 
			}
			catch (Exception exc)
			{
				_eventLogger.LogErr("IsCradlepoint: {0}", exc.ToString());
			}

			return isConfigured;
		}

		protected bool IsDraytek(RouterInteractor ri, string kioskIP)
		{
			return ri.Login();
		}
		#endregion


		#region Actually configuring the router
		protected bool ConfigureRouterForThisKiosk(RouterInteractor ri, string kioskIP)
		{
			bool retVal = false;
			if (WeConfigureRouter)
			{
				_eventLogger.LogDebug("ConfigureRouterForThisKiosk: called with kioskIP={0}", kioskIP);
				retVal = RouterDialog(ri, RouterConfigurationCommandsFile, kioskIP);
				_eventLogger.LogInfo("Attempt to configure Wireless Router at {0} for this system {1}", ri.RouterIP, retVal ? "succeeded" : "failed");
				if (retVal)
				{
					UpdateRouterIPAddress(ri.RouterIP);
					Cfg.SetLong(ConfigUtil.MakePath(ValueConfigurationKey, CfgLastSentKey), Path.GetFileNameWithoutExtension(RouterConfigurationCommandsFile), (DateTime.UtcNow.Add(new TimeSpan(0,0,5))).Ticks);
				}
			}
			else
			{
				_eventLogger.LogWarn("ConfigureRouterForThisKiosk called when we don't configure router");
			}
			return retVal;
		}
		protected bool RouterDialog(RouterInteractor ri, string commandFile, string kioskIP)
		{
			bool stop = false;
			try
			{
				if (ri.Login())
				{
					using (TextReader tr = new StreamReader(commandFile))
					{
						string cmd;	// these are the commands needed to configure the router for this kiosk using the specified protocol
						_eventLogger.LogDebug("RouterDialog: will replace $biokiosk with {0}", kioskIP);

						while ((cmd = tr.ReadLine()) != null && !stop)
						{
							cmd = cmd.Replace("$biokiosk", kioskIP);
							if (cmd.IndexOf("SetSSIDs") >= 0)
							{
								List<string> clearEntries =
									new List<string>(from a in Cfg.GetValueNames(ConfigUtil.MakePath(PrivateConfigurationKey, "Cmd-ClearSSIDs"))
													 orderby int.Parse(a)
													 select a);
								string[] clearCmds = new string[clearEntries.Count];
								int j = 0;
								foreach (string c in clearEntries)
								{
									clearCmds[j++] = Cfg.GetString(ConfigUtil.MakePath(PrivateConfigurationKey, "Cmd-ClearSSIDs"), c);
								}

								if (DialogManyCommands(ri, clearCmds, 0, null, null))
								{
									stop = true;
									break;
								}
									
								string randomPart = new Random().Next(1000).ToString();

								int startIndex = 0;
								if (SetSSIDs(ri, "SSIDs24", "Cmd-SSID24", GenerateDefaultSSIDs("SSIDs24", randomPart), ref startIndex)
								 || SetSSIDs(ri, "SSIDs24Hidden", "Cmd-SSID24Hidden", GenerateDefaultSSIDs("SSIDs24Hidden", randomPart), ref startIndex))
								{
									stop = true;
									break;
								}
								startIndex =  0;
								if (SetSSIDs(ri, "SSIDs5", "Cmd-SSID5", GenerateDefaultSSIDs("SSIDs5", randomPart), ref startIndex)
								 || SetSSIDs(ri, "SSIDs5Hidden", "Cmd-SSID5Hidden", GenerateDefaultSSIDs("SSIDs5Hidden", randomPart), ref startIndex))
								{
									stop = true;
									break;
								}
								continue;
							}
							if (cmd.IndexOf("SetPassword") >= 0)
							{
								if (!Cfg.ValueExists(ValueConfigurationKey, CfgWifiPassword))							// if no custom Password defined
								{
									Cfg.SetString(ValueConfigurationKey,										// set it to the default value
										CfgWifiPassword,														// where it's actually retrieved from any time its referenced
										Cfg.GetString(ConfigUtil.MakePath(PrivateConfigurationKey, UsageIndex),	// from the appropriate Router private config section
											CfgDefaultPassword));												// using the default parameter name.
								}
								
								string wifiPassword = Cfg.GetString(ValueConfigurationKey, CfgWifiPassword, "");
								if (wifiPassword.Length > 0)
								{
									wifiPassword = Purify(wifiPassword);
									List<string> securityEntries =
										new List<string>(from a in Cfg.GetValueNames(ConfigUtil.MakePath(PrivateConfigurationKey, "Cmd-Security"))
														 orderby int.Parse(a)
														 select a);
									string[] securityCmds = new string[securityEntries.Count];
									int j = 0;
									foreach (string c in securityEntries)
									{
										securityCmds[j++] = Cfg.GetString(ConfigUtil.MakePath(PrivateConfigurationKey, "Cmd-Security"), c);
									}
									for (int i = 1; i <= 4; i++)
									{
										if (DialogManyCommands(ri, securityCmds, i, "", wifiPassword))
										{
											break;
										}
									}
								}
								continue;
							}
							if (cmd.IndexOf("RadioOn") >= 0)
							{
								if (DialogFile(ri, RadioOnCommandsFile))
								{
									_RadioOn = true;
									break;
								}
								continue;
							}
							if (cmd.IndexOf("RadioOff") >= 0)
							{
								if (DialogFile(ri, RadioOffCommandsFile))
								{
									break;
								}
								continue;
							}

							if (DialogOneCommand(ri, cmd))
								break;	// something told us not to do the rest of the commands (eg, "this line reboots the system, don't try to interact with it anymore"
						}
					}
					stop = true;
				}
			}
			catch (Exception exc)
			{
				_eventLogger.LogErr("EXCEPTION: RouterDialog: {0}", exc.ToString());
			}

			return stop;
		}

		protected bool SetSSIDs(RouterInteractor ri, string valuesName, string commandsName, string defaultName, ref int startIndex)
		{
			bool stop = false;

			string[] SSIDs = Cfg.GetString(ValueConfigurationKey, valuesName, defaultName).Split(',');
			if (SSIDs.Length > 0 && SSIDs[0].Length > 0)
			{
				for (int i = 0; i < SSIDs.Length; i++)
				{
					SSIDs[i] = Purify(SSIDs[i]);
				}

				List<string> ssidEntries =
					new List<string>(from a in Cfg.GetValueNames(ConfigUtil.MakePath(PrivateConfigurationKey, commandsName))
									 orderby int.Parse(a)
									 select a);
				string[] ssidCmds = new string[ssidEntries.Count];
				int j = 0;
				foreach (string c in ssidEntries)
				{
					ssidCmds[j++] = Cfg.GetString(ConfigUtil.MakePath(PrivateConfigurationKey, commandsName), c);
				}

				for (int i = 0; i < SSIDs.Length; i++)
				{
					if (stop = DialogManyCommands(ri, ssidCmds, startIndex + i + 1, SSIDs[i], null))
						break;
				}

				startIndex += SSIDs.Length;
			}

			return stop;
		}

		protected string GenerateDefaultSSIDs(string bandAndVisibility, string randomPart)
		{
			string defaultSSIDs = Cfg.GetString(ConfigUtil.MakePath(PrivateConfigurationKey, UsageIndex, CfgDefaultSSIDs), bandAndVisibility, "");
			defaultSSIDs = defaultSSIDs.Replace("$rnd", randomPart);
			return defaultSSIDs;
		}

		protected bool DialogOneCommand(RouterInteractor ri, string cmd, string secret = null)
		{
			bool retVal = false;

			try
			{
				ri.Send(cmd);
			}
			catch (EndOfStreamException eosExc)
			{
				// this may or may not be an error, depending on whether we're trying to read output that didn't come (a problem)
				// or whether we just sent a line instructing the router to reboot (not a problem)
				if (!cmd.Contains("reboot"))
				{
					string sResult = "";
					try
					{
						sResult = ri.Result();	// this will *also* generate an exception if in fact all it sees is End of Stream
					}
					catch
					{
					}
					_eventLogger.LogErr("{0}, EndOfStreamException: did read '{1}'", MaskSecret(cmd, secret), MaskSecret(sResult, secret));
				}
				else
				{
					// we need to wait some time for the system to come back up, and then retry the connection
					ri.Close();
					Thread.Sleep(RouterRebootDelayInMs);
					_eventLogger.LogInfo("{0}, EndOfStreamException {1}", MaskSecret(cmd, secret), eosExc.Message);
					retVal = true; // don't try to interact with the router anymore.
				}
			}
			if(!retVal)
				_eventLogger.LogInfo("RouterDialog: router output\n{0}", MaskSecret(ri.Result(), secret));

			return retVal;
		}

		private static string MaskSecret(string text, string secret)
		{
			if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(secret))
				return text;
			return text.Replace(secret, "****");
		}

		protected bool DialogManyCommands(RouterInteractor ri, string[] cmds, int idNumber, string id, string password)
		{
			bool retVal = false;

			foreach (string c in cmds)
			{
				string command = c.Replace("$num", idNumber.ToString());
				command = command.Replace("$name", id);
				command = command.Replace("$password", Purify(password));
				if (DialogOneCommand(ri, command, Purify(password)))
				{
					retVal = true;
					break;
				}
			}

			return retVal;
		}

		private bool InternalDialogFile(RouterInteractor ri, string commandFile)
		{
			bool stop = false;
			using (TextReader tr = new StreamReader(commandFile))
			{
				string cmd;	// these are the config file name and the commands needed to configure the Wifi for this kiosk
				while ((cmd = tr.ReadLine()) != null && !stop)
				{
					try
					{
						if (DialogOneCommand(ri, cmd))
						{
							stop = true;
							break;	// something told us not to do the rest of the commands (eg, "this line reboots the system, don't try to interact with it anymore"
						}
					}
					catch (Exception)
					{
						// squash the exception and continue with the next command. This is mainly to handle the "Failed to login" case
					}
				}
			}
			return stop;
		}

		protected bool DialogFile(RouterInteractor ri, string commandFile)
		{
			bool stop = false;
			using (TextReader tr = new StreamReader(commandFile))
			{
				string cmd;	// these are the commands needed to configure the Wifi for this kiosk
				while ((cmd = tr.ReadLine()) != null && !stop)
				{
					if (DialogOneCommand(ri, cmd))
					{
						stop = true;
						break;	// something told us not to do the rest of the commands (eg, "this line reboots the system, don't try to interact with it anymore"
					}
				}
			}
			return stop;
		}
		protected string Purify(string blah)
		{
			char[] toRemove = new char[] { '\n', '\r', '\"' };
			char[] gotspace = new char[] { ' ' };
			if (blah != null)
			{
				int p;
				foreach (char c in toRemove)
				{
					while ((p = blah.IndexOf(c)) >= 0)
					{
						blah = blah.Remove(p, 1);
					}
				}

				if (blah.IndexOfAny(gotspace) >= 0)
					blah = "\"" + blah + "\"";		// quote the string if it has spaces in it - telnet routers don't want them otherwise
			}
			return blah;
		}
		#endregion

		#region Private Configuration Accessors
		protected string RouterConfigurationCommandsFile
		{
			get
			{
				return PathAccessor.Qualify(Cfg.GetString(ConfigUtil.MakePath(PrivateConfigurationKey, UsageIndex), CfgRouterConfigurationCommandsFile));
			}
		}

		protected int RouterRebootDelayInMs
		{
			get
			{
				return Cfg.GetInt(PrivateConfigurationKey, CfgRouterRebootDelayInMs, 30000);
			}
		}
		protected string RadioOnCommandsFile
		{
			get
			{
				string value = Cfg.GetString(ConfigUtil.MakePath(PrivateConfigurationKey, UsageIndex), CfgRadioOnCommandsFile);
				// special processing - if value is "@Location,Key,CodeName" then fetch that value
				if (!string.IsNullOrEmpty(value) && value[0] == '@')
				{
					string[] toks = value.Split(new char[] { ',' });
					if (toks.Length == 3)
						value = Cfg.GetString(toks[0].Substring(1), toks[1], toks[2]);
				}
				return PathAccessor.Qualify(value);
			}
		}
		protected string RadioOffCommandsFile
		{
			get
			{
				return PathAccessor.Qualify(Cfg.GetString(ConfigUtil.MakePath(PrivateConfigurationKey, UsageIndex), CfgRadioOffCommandsFile));
			}
		}

		protected string UsageIndex
		{
			get
			{
				return Cfg.GetString(PrivateConfigurationKey, CfgUseIndex);
			}
		}

		protected int ConnectRetries
		{
			get
			{
				return Cfg.GetInt(PrivateConfigurationKey, CfgConnectRetries, 2);
			}
		}
		#endregion

		#region Setting Model stuff - either from Cfg or from router
		protected void GetExtraInfo(RouterInteractor ri)
		{
			try
			{
				if (RouterMake == "Draytek")
				{
					if (ri.Login())
					{
						ri.Send("sys version");
						string info = ri.Result();
						this.Model = ExtractInfo(info, "Router Model:", "Version:");
						this.Firmware = ExtractInfo(info, "Firmware Build Date/Time:", null);
						this.Revision = ExtractInfo(info, "Revision:", null);
						this.WiFiIP = ExtractInfo(info, "Router IP:", "Netmask:");
					}
				}
				else if (RouterMake == "Cradlepoint")
				{
					try
					{
						ProductInfo pi = JsonConvert.DeserializeObject<ProductInfo>(ri.FetchURL(CfgProductInfo));
						Model = pi.data.product_name;
						Revision = pi.data.manufacturing.mftr_date;
					}
					catch (Exception exc)
					{
						_eventLogger.LogErr("GetExtraInfo: while fetch Cradlepoint product info: {0}", exc.ToString());
					}
					try
					{
						FirmwareInfo fi = JsonConvert.DeserializeObject<FirmwareInfo>(ri.FetchURL(CfgFirmwareInfo));
						Firmware = string.Format("{0}.{1}.{2}", fi.data.major_version, fi.data.minor_version, fi.data.patch_version);
					}
					catch (Exception exc)
					{
						_eventLogger.LogErr("GetExtraInfo: while fetch Cradlepoint firmware info: {0}", exc.ToString());
					}

				}
			}
			catch (Exception exc)
			{
				_eventLogger.LogErr("EXCEPTION: GetExtraInfo for {0}: {1}", ri.RouterIP, exc.ToString());
			}
		}
		
		protected string ExtractInfo(string info, string label, string nextLabel)
		{
			string result = "";
			int l = info.IndexOf(label);
			if (l >= 0)
			{
				l += label.Length;
				if (nextLabel == null) nextLabel = "\r";
				int e = info.IndexOf(nextLabel, l);
				if (e > l)
				{
					result = info.Substring(l, e - l).Trim();
				}
			}
			return result;
		}

		#region IWirelessRouter Members

		/// <summary>
		/// Specific router model (e.g. "Vigor 2962N" or "Draytek 2960")
		/// </summary>
		public string Model { get; set; }

		/// <summary>
		/// Firmware version for the wireless router
		/// </summary>
		public string Firmware { get; set; }

		/// <summary>
		/// Revision number, if any
		/// </summary>
		public string Revision { get; set; }

		/// <summary>
		/// WiFi IP address for this router model
		/// </summary>
		public string WiFiIP { get; set; }

		public string RouterMake
		{
			get
			{
				return Cfg.GetString(ValueConfigurationKey, CfgRouterMake, "Ignore");
			}
			set
			{
				Cfg.SetString(ValueConfigurationKey, CfgRouterMake, value);
			}
		}

		public string SaveMake
		{
			get;
			set;
		}

		public string IPAddress
		{
			get
			{
				return Cfg.GetString(ValueConfigurationKey, CfgRouterIP, "");
			}
			set
			{
				UpdateRouterIPAddress(value);
			}
		}

		/// <summary>
		/// Returns IWirelessRouter's specific info for RBM process to retrieve
		/// </summary>
		public void AddHealthCheckInfo(List<string> names, List<string> values)
		{
			if (this._deviceHealthy)
			{
				names.Add("modelno");
				values.Add(this.Model);

				names.Add("firmware");
				values.Add(this.Firmware);

				names.Add("revision");
				values.Add(this.Revision);
			}
		}

#endregion

		#endregion 

		#region Sniffing functions - find wireless router and identify it
		/// <summary>
		/// Raises the SearchProgress event, sending results found while scanning
		/// </summary>
		/// <returns>search ID</returns>
		public int Search(bool stopOnFirstHit = true, string make = null)
		{
			SaveMake = null;
			if (RouterMake != null)
			{
				SaveMake = RouterMake;
				RouterMake = make; 
			}

			int id = System.Threading.Interlocked.Increment(ref SearchNum);
			lock (ActiveSearches)
			{
				ActiveSearches.Add(id);
			}

			// Launch work thread here (so the method can return asynhronously)
			object state = id;
			ThreadPool.QueueUserWorkItem(DoSearch, state);

			return id;
		}

		private void DoSearch(object state)
		{
			DeviceStatusCode dsc;
			int id = (int)state;
			if (RouterMake == "Draytek")
			{
				ChangeConfig(IsDraytek, null, null, out dsc, id);
			}
			else if (RouterMake == "Cradlepoint")
			{
				ChangeConfig(IsCradlepoint, null, null, out dsc, id);
			}

			if (SaveMake != null)
			{
				RouterMake = SaveMake;
				SaveMake = null;
			}

			lock (ActiveSearches)
			{
				ActiveSearches.Remove(id);
			}
		}

		#endregion

		#region IWirelessRouter2 Members

		public	void CancelSearch(int id)
		{
			lock (CancelSearches)
			{
				CancelSearches.Add(id);
			}
		}

		protected static int SearchNum = 0;
		protected static List<int> ActiveSearches = new List<int>();	// searches queued up or in progress; does not include canceled ones
		protected static List<int> CancelSearches = new List<int>();	// searches recentered here when they're canceled, and removed when noticed and acted upon 

		#endregion


		protected class RouterInteractor
		{
			public RouterInteractor(string router, string privateCfg, LoggingHelper logger, string routerMake)
			{
				RouterIP = router;
				PrivateKey = privateCfg;
				_eventLogger = logger;
				RouterMake = routerMake;
				if (RouterMake == "Draytek")
				{
					tc = new TcpClient();
					tc.SendTimeout = SendTimeout;
					tc.ReceiveTimeout = ReceiveTimeout;
					tc.Connect(router, 23);
					ts = new TelnetStream(tc.GetStream());
					ts.SetRemoteMode(TelnetOption.Echo, false);

					xp = new RegExpector(ts);
				}
				else if (RouterMake == "Cradlepoint")
				{
					Creds = new CredentialCache();
					Creds.Add(new Uri("http://" + RouterIP + "/"), "Digest",
						new NetworkCredential(Cfg.GetString(ConfigUtil.MakePath(PrivateKey, RouterMake), CfgUsernameName, "admin"), Cfg.GetString(ConfigUtil.MakePath(PrivateKey, RouterMake), "Password", "")));

					Client = new HttpClient(new HttpClientHandler { Credentials = Creds });
					Client.BaseAddress = new System.Uri("http://" + RouterIP + "/");
					Client.DefaultRequestHeaders.Accept.Add(
						new MediaTypeWithQualityHeaderValue("application/json"));
				}
			}

			public bool Login()
			{
				if (xp != null)
				{
					int tries = LoginTries;
					while (!_loggedIn && tries-- > 0)
					{
						try
						{
							if (!_loggedIn)
							{
								xp.Expect(LoginPrompt);
								xp.SendLine(Username);
								xp.Expect(PasswordPrompt);
								xp.SendLine(Password);
								xp.Expect(CommandPrompt);

								_loggedIn = true;
							}
						}
						catch (Exception exc)
						{
							// don't rethrow - we've not yet tried all tries
							_eventLogger.LogErr("Failed to login: {0}", exc.ToString());
							string exceptionMessages = Result();	//[note] read after can't log in; we don't yet support concatenating messages so need separate invocation of LogErr
							if (!string.IsNullOrEmpty(exceptionMessages))
							{
								_eventLogger.LogWarn("Read '{0}'", exceptionMessages);
								if (exceptionMessages.IndexOf("Reject the connection") >= 0)
								{
									_eventLogger.LogErr("Router rejected our connection");
									if (tries > 0)
									{
										_eventLogger.LogErr("Delaying {0} seconds before retry", LoginRetryDelay);
										Thread.Sleep(LoginRetryDelay * 1000);
									}
								}
							}
						}
					}
				}
				return _loggedIn;
			}

			public void Send(string cmd)
			{
				if (xp != null)
				{
					xp.SendLine(cmd);
					xp.Expect(CommandPrompt);
				}
			}

			public string Result()
			{
				string sResult = "";
				if (xp != null)
				{
					sResult = xp.ReadDuringExpect;
				}
				return sResult;
			}

			public string FetchURL(string info)
			{
				string result = null;
				string url = Cfg.GetString(ConfigUtil.MakePath(PrivateKey, RouterMake, CfgUrls), info, null);
				if (url != null)
				{
					HttpResponseMessage response = Client.GetAsync(url).Result;  // Blocking call! 
					if (response.IsSuccessStatusCode)
					{
						result = response.Content.ReadAsStringAsync().Result;
					}
				}
				return result;
			}

			#region Object State and Configuration Stuff
			#region Configuration Read Accessors
			private string LoginPrompt
			{
				get { return Cfg.GetString(PrivateKey, CfgLoginPromptName); }
			}

			private string Username
			{
				get { return Cfg.GetString(PrivateKey, CfgUsernameName); }
			}

			private string PasswordPrompt
			{
				get { return Cfg.GetString(PrivateKey, CfgPasswordPromptName); }
			}

			private string Password
			{
				get { return Cfg.GetString(PrivateKey, CfgPasswordName); }
			}

			private string CommandPrompt
			{
				get { return Cfg.GetString(PrivateKey, CfgCommandPromptName); }
			}

			private int LoginTries
			{
				get { return Cfg.GetInt(PrivateKey, CfgLoginTries); }
			}

			private int LoginRetryDelay
			{
				get { return Cfg.GetInt(PrivateKey, CfgLoginRetryDelay); }
			}

			private int SendTimeout
			{
				get { return Cfg.GetInt(PrivateKey, CfgSendTimeout, 2000); }
			}

			private int ReceiveTimeout
			{
				get { return Cfg.GetInt(PrivateKey, CfgReceiveTimeout, 6000); }
			}

			#endregion
			#endregion

			public void Close()
			{
				if (ts != null)
				{
					ts.Close();
				}
				if (tc != null)
				{
					tc.Close();
				}
			}
			// public data members
			public string RouterIP;
			public string RouterMake;

			// private state and configuration data
			private TcpClient tc;
			private TelnetStream ts;
			private RegExpector xp;
			private bool _loggedIn = false;

			// extras for Cradlepoint
			private System.Net.CredentialCache Creds;
			private System.Net.Http.HttpClient Client;

			private string PrivateKey;
			private LoggingHelper _eventLogger;
		}

		public class MfgInfo
		{
			public string board_ID;
			public string mftr_date;
			public string serial_num;
		}

		public class PIData
		{
			public string mac0;
			public string company_name;
			public string company_url;
			public string product_name;
			public string copyright;
			public MfgInfo manufacturing;
		}

		public class ProductInfo
		{
			public Boolean success;
			public PIData data;
		}

		public class FIData
		{
			public string build_date;
			public string build_type;
			public string build_version;
			public Boolean custom_defaults;
			public Boolean fw_update_available;
			public int major_version;
			public int minor_version;
			public int patch_version;
			public int upgrade_major_version;
			public int upgrade_minor_version;
			public int upgrade_patch_version;
			public Boolean manufacturing_upgrade;
		}

		public class FirmwareInfo
		{
			public Boolean success;
			public FIData data;
		}

		public enum TestResult { NotARouter, PresentButMisconfigured, AllCorrect };
	   };
}
