/*
 * Registers a retail device with a remote SOAP device service and keeps the local configuration's
 * endpoints and settings in step with what that service returns. Each service call runs in a loop
 * allowing DeviceServiceRetryCount + 1 attempts, and at least one. Every failure goes to
 * CheckForRetriableError, which either sleeps and lets the loop retry or throws a mapped
 * EIAException. CheckThatUrlIsSet runs before each call and points the proxy at the configured
 * initial contact URL. Endpoints received from the service are written to the shared
 * configuration, the proxy and the order exporter, so all three use the same addresses.
 */
using System.Web.Services;
using System;
using System.Collections.Specialized;
using System.Web.Services.Protocols;
using System.Net;
using System.Xml.Serialization;
using Velneto.RetailPlatform.SOLRINEX.DeviceService;
using Velneto.RetailPlatform.ExternalInterfaceAgent;

namespace Velneto.RetailPlatform.SOLRINEX
{
	internal class SOLRINEXDeviceManager : System.MarshalByRefObject, IDeviceRegistration, IOrderExportDiagnostics
	{
			
		/// <summary>
		/// Receives the new order and storage endpoint URLs whenever registration or the config
		/// fetch supplies them.
		/// </summary>
		private SOLRINEXOrderExporter m_orderExporter;
		/// <summary>
		/// Shared singleton; the registered flag, endpoints, retry values and log settings changed
		/// here are seen by every other user of it.
		/// </summary>
		private SOLRINEXConfiguration m_config;
		/// <summary>
		/// SOAP proxy. Its Url can change after registration or the config fetch, but
		/// CheckThatUrlIsSet resets it to a non-empty InitialContactURL before each call.
		/// </summary>
		private DeviceService_v1_0 m_deviceService;
		
		
		public SOLRINEXDeviceManager(SOLRINEXOrderExporter orderExporter)
		{
			m_orderExporter = orderExporter;
			m_config = SOLRINEXConfiguration.Instance;
			
			m_deviceService = new DeviceService_v1_0();
						
			// The URL has to be in place before the config fetch below, which the constructor may
			// start.
			CheckThatUrlIsSet();
			
			m_deviceService.UseDefaultCredentials = true;
			
			// Only an already-registered device with server override on pulls config here. That
			// method discards its own failures, so an unreachable service does not make
			// construction fail.
			if (m_config.DeviceRegistered && m_config.ServerParamOverride)
			{
				GetDeviceConfigAndMaybeRefreshDeviceLocation();
			}
		}

		public void TestConnection()
		{
			Logger.S_LogInfo("TestConnection()", true);
			
			// Success means only that getDeviceInfo answered OK; any failure surfaces as the
			// EIAException thrown by GetDeviceLocation.
			GetDeviceLocation();
		}

		public void RegisterDevice(bool reRegister)
		{
			// Get the device location from Store Server for this CountryCode and DeviceId.
			SOLRINEXDeviceLocation deviceLocation = (SOLRINEXDeviceLocation)GetDeviceLocation();
			
			CheckThatUrlIsSet();
			
			registerDevice regDevice = new registerDevice();
			// The country code comes from the location already stored in configuration, not from
			// deviceLocation just fetched; that value is stored only under ServerParamOverride
			// below.
			regDevice.countryCode = m_config.DeviceLocation.DeviceAddress.CountryCode;
			regDevice.deviceID = m_config.DeviceHardwareId;
			regDevice.reRegister = reRegister;
			
			Logger.S_LogInfo("RegisterDevice for CountryCode=" + regDevice.countryCode + " DeviceId=" + regDevice.deviceID, true);
						
			// Example: DeviceServiceRetryCount 2 gives 3 attempts; 0 or any negative value gives
			// exactly 1.
			int numTriesLeft = Math.Max(1, m_config.DeviceServiceRetryCount + 1); 

			while (numTriesLeft > 0)
			{
				try	
				{
					registerDeviceResponse rspRegister = m_deviceService.registerDevice(regDevice);
					// Zeroing before the status check ends the loop after any response. A non-OK
					// status is thrown below and reaches CheckForRetriableError. That method
					// treats an exception that is neither SOAP nor web as final and rethrows it as
					// CANNOT_CONTACT_DEVICE_SERVICE, so it is not retried.
					numTriesLeft = 0;
					
					if (rspRegister.status == "OK")
					{
						DeviceCredentials credentials = rspRegister.DeviceCredentials;
						
						// With override on, the location and all three endpoints are persisted and
						// then applied to the live proxy and exporter, so later calls in this
						// process use the server-issued addresses.
						if (m_config.ServerParamOverride)
						{
							m_config.UpdateDeviceLocation(deviceLocation);
							m_config.UpdateServiceEndpoints(credentials.DeviceServiceEndpoint, credentials.OrderServiceEndpoint, credentials.StorageServiceEndpoint);
							ISIXml.UpdateDeviceLocation();

							m_deviceService.Url = credentials.DeviceServiceEndpoint;
							m_orderExporter.UpdateEndpointUrls(credentials.OrderServiceEndpoint, credentials.StorageServiceEndpoint);
						}
						
						// If any update above throws, the flag stays unset and the error reaches
						// CheckForRetriableError, which rethrows it.
						m_config.SetDeviceRegistered(true);
												
						Logger.S_LogInfo("RegisterDevice succeeded", true);

					}
					else
					{
						Logger.S_LogError("RegisterDevice() Returned non 'OK' status!");
						m_config.SetDeviceRegistered(false);
						throw new EIAException(EIAError.ANY_ERROR);	// nothing to do here except clear the registered flag
					}
				}
				catch (Exception e)	// catch as much as we can
				{
					CheckForRetriableError("registerDevice()", e, ref numTriesLeft);
				}
			}
		}
	
		/// <summary>
		/// Returns normally only when another attempt should be made; every other path throws. The
		/// caller's counter is decremented here, so callers must not decrement it themselves.
		/// </summary>
		private void CheckForRetriableError(string eventId, Exception e, ref int numTriesLeft)
		{
			numTriesLeft--;	// count this attempt
			
			// A SOAP fault carrying detail is a definite answer from the service and is never
			// retried. The first detail element's local name picks the error code, and any name
			// not listed becomes CANNOT_CONTACT_DEVICE_SERVICE.
			if (e is SoapException && ((SoapException)e).Detail != null && ((SoapException)e).Detail.HasChildNodes)	// Device Service returned an error
			{
				EIAException eiaException = null;
				string exceptionKind = ((SoapException)e).Detail.FirstChild.LocalName;
				if (exceptionKind == "alreadyRegisteredFault")
				{
					eiaException = new EIAException(EIAError.DEVICE_ALREADY_REGISTERED, "Device Service " + eventId + " failed!", e);
				}
				else if (exceptionKind == "unknownDeviceFault")
				{
					eiaException = new EIAException(EIAError.DEVICE_NOT_REGISTERED, "Device Service " + eventId + " failed!", e);
					// The service does not know this device, so the local registered flag is
					// cleared before throwing.
					m_config.SetDeviceRegistered(false);
				}
				if (eiaException == null)
				{
					eiaException = new EIAException(EIAError.CANNOT_CONTACT_DEVICE_SERVICE, "Device Service " + eventId + " failed!", e);
				}
				Logger.S_LogException(eiaException);
				throw eiaException;
			}
			else if (e is WebException || e is SoapException)	// web error occurred, so retry if we can
			{
				// Example: with 3 attempts, failures 1 and 2 leave 2 and 1 tries and sleep;
				// failure 3 leaves 0 and throws.
				if (numTriesLeft > 0)
				{
					Logger.S_LogException(new EIAException(EIAError.CANNOT_CONTACT_DEVICE_SERVICE, "Device Service " + eventId + " failed!", e));
					Logger.S_LogInfo("Retry delay for " + eventId, true);
					// Blocks the calling thread; a DelayInSecondsBeforeRetry of 0 retries at once.
					System.Threading.Thread.Sleep(m_config.DelayInSecondsBeforeRetry * 1000);	// convert seconds to milliseconds
				}
				else
				{
					EIAException eiaException = new EIAException(EIAError.CANNOT_CONTACT_DEVICE_SERVICE, "Device Service " + eventId + " failed and exceeded retry count!", e);
					Logger.S_LogException(eiaException);
					throw eiaException;
				}
			}
			else	// something else went wrong, give up
			{
				EIAException eiaException = new EIAException(EIAError.CANNOT_CONTACT_DEVICE_SERVICE, "Device Service " + eventId + " failed!", e);
				Logger.S_LogException(eiaException);
				throw eiaException;
			}
		}
		
		public IDeviceLocation GetDeviceLocation()
		{
			Logger.S_LogInfo("GetDeviceLocation()", true);

			CheckThatUrlIsSet();

			getDeviceInfo getDeviceInfoCmd = new getDeviceInfo();
			getDeviceInfoCmd.countryCode = m_config.DeviceCountryCodeAssert;
			getDeviceInfoCmd.deviceID = m_config.DeviceHardwareIdAssert;
			
			int numTriesLeft = Math.Max(1, m_config.DeviceServiceRetryCount + 1);
			while (numTriesLeft > 0)
			{
				try
				{
					getDeviceInfoResponse rspDeviceInfo = m_deviceService.getDeviceInfo(getDeviceInfoCmd);
					numTriesLeft = 0;
					if (rspDeviceInfo.status == "OK")
					{
						Logger.S_LogInfo("GetDeviceLocation() succeeded", true);

						SOLRINEXDeviceLocation deviceLocation = new SOLRINEXDeviceLocation(rspDeviceInfo.DeviceInfo);

						
						return deviceLocation;

					}
					else
					{
						Logger.S_LogError("GetDeviceLocation() Returned non 'OK' status!");
						// As in RegisterDevice, this non-OK status ends in
						// CANNOT_CONTACT_DEVICE_SERVICE from CheckForRetriableError, without a
						// retry.
						throw new EIAException(EIAError.ANY_ERROR);
					}

				}
				catch (Exception e)
				{
					CheckForRetriableError("getDeviceInfo()", e, ref numTriesLeft);
				}
				
			}
			
			EIAException eiaException = new EIAException(EIAError.CANNOT_CONTACT_DEVICE_SERVICE, "Device Service getDeviceInfo() failed and exceeded retry count!");
			Logger.S_LogException(eiaException);
			throw eiaException;
		}
		
		/// <summary>
		/// Replaces an endpoint set from earlier server responses whenever InitialContactURL is
		/// non-empty and differs from it; an empty value leaves the current URL alone.
		/// </summary>
		private void CheckThatUrlIsSet()
		{
			try
			{
				if (m_config.InitialContactURL != "" && m_config.InitialContactURL != m_deviceService.Url)
				{
					m_deviceService.Url = m_config.InitialContactURL;
				}
			}
			catch(Exception eiaError)
			{
				// The bad URL is blanked and the device marked unregistered, and the method
				// returns normally, so the caller goes on with the proxy's previous URL.
				string newError = "Unable to set DeviceService URL: " + m_config.InitialContactURL.ToString() + " (Exception: " + eiaError.ToString() + ")"; 
				Logger.S_LogInfo(newError, true);
				m_config.InitialContactURL = "";
				m_config.SetDeviceRegistered(false);
			}
		}
		
		#region NEW
		/// <summary>
		/// Failures of the config fetch are discarded and a failed location refresh is only logged,
		/// so neither makes this method throw.
		/// </summary>
		internal void GetDeviceConfigAndMaybeRefreshDeviceLocation()
		{
			Logger.S_LogInfo("GetDeviceConfigAndMaybeRefreshDeviceLocation()", true);

			CheckThatUrlIsSet();

			getDeviceConfig getDeviceConfigCmd = new getDeviceConfig();
			getDeviceConfigCmd.countryCode = m_config.DeviceCountryCodeAssert;
			getDeviceConfigCmd.deviceID = m_config.DeviceHardwareIdAssert;
			
			int numTriesLeft = Math.Max(1, m_config.DeviceServiceRetryCount + 1);
			while (numTriesLeft > 0)
			{
				try
				{
					getDeviceConfigResponse rspGetDeviceConfig = m_deviceService.getDeviceConfig(getDeviceConfigCmd);
					// Unlike the other calls, a non-OK response here is only logged; it is neither
					// retried nor thrown.
					numTriesLeft = 0;					
					if (rspGetDeviceConfig.status == "OK")
					{
						Logger.S_LogInfo("GetDeviceConfigAndMaybeRefreshDeviceLocation() succeeded", true);

						DeviceConfigParameter[] configParams = rspGetDeviceConfig.DeviceConfig;
						System.Text.StringBuilder logString = new System.Text.StringBuilder("GetDeviceConfigAndMaybeRefreshDeviceLocation() params received ->");
						HybridDictionary htDeviceConfig = new HybridDictionary();
						foreach (DeviceConfigParameter configParam in configParams)
						{
							logString.Append(" Key='" + configParam.key + "' Value='" + configParam.value + "'");
							// HybridDictionary.Add throws on a repeated key. That exception, like
							// a FormatException from Convert.ToInt32 below, goes through
							// CheckForRetriableError as a final error and is discarded, and any
							// settings applied before it stay in place.
							htDeviceConfig.Add(configParam.key, configParam.value);
						}
						Logger.S_LogInfo(logString.ToString(), false);

						// The endpoint keys are read without a null check; a missing key yields
						// null from the indexer, and that null is passed on.
						m_config.UpdateServiceEndpoints((string)htDeviceConfig["DeviceServiceEndpoint"], (string)htDeviceConfig["OrderServiceEndpoint"], (string)htDeviceConfig["StorageServiceEndpoint"]);
			
						m_deviceService.Url = (string)htDeviceConfig["DeviceServiceEndpoint"];

						m_orderExporter.UpdateEndpointUrls((string)htDeviceConfig["OrderServiceEndpoint"], (string)htDeviceConfig["StorageServiceEndpoint"]);
			
						// These keys are optional; an absent one keeps its current configuration
						// value.
						if(htDeviceConfig["OrderType"] != null)
						{
							m_config.OrderType = (string)htDeviceConfig["OrderType"];
						}
						if (htDeviceConfig["DelayInSecondsBeforeRetry"] != null)
						{
							m_config.DelayInSecondsBeforeRetry = Convert.ToInt32(htDeviceConfig["DelayInSecondsBeforeRetry"]);
						}

						if (htDeviceConfig["ExportOrderRetryCount"] != null)
						{
							m_config.ExportOrderRetryCount = Convert.ToInt32(htDeviceConfig["ExportOrderRetryCount"]);
						}

						if (htDeviceConfig["DeviceServiceRetryCount"] != null)
						{
							m_config.DeviceServiceRetryCount = Convert.ToInt32(htDeviceConfig["DeviceServiceRetryCount"]);
						}

						if (htDeviceConfig["LogFileMaxLines"] != null)
						{
							m_config.LogFileMaxLines = Convert.ToInt32(htDeviceConfig["LogFileMaxLines"]);
						}
			
						if (htDeviceConfig["LogFileMaxFiles"] != null)
						{
							m_config.LogFileMaxFiles = Convert.ToInt32(htDeviceConfig["LogFileMaxFiles"]);
						}
			
						if (htDeviceConfig["LogFileLevel"] != null)
						{
							m_config.LogFileLevelString = (string)htDeviceConfig["LogFileLevel"];
						}
			
						if (htDeviceConfig["APPEventLogLevel"] != null)
						{
							m_config.APPEventLogLevelString = (string)htDeviceConfig["APPEventLogLevel"];
						}
			
						if (htDeviceConfig["UploadAssetTimeoutInSeconds"] != null)
						{
							m_config.UploadAssetTimeoutInSeconds = Convert.ToInt32(htDeviceConfig["UploadAssetTimeoutInSeconds"]);
						}
			
						if (htDeviceConfig["MetaDataRetentionPeriodInDays"] != null)
						{
							m_config.MetaDataRetentionPeriodInDays = Convert.ToInt32(htDeviceConfig["MetaDataRetentionPeriodInDays"]);
						}

						// Applies the log size and level values just stored.
						Logger.UpdateLogFileParams();
					}
					else
					{
						Logger.S_LogError("GetDeviceConfigAndMaybeRefreshDeviceLocation() failed!");
					}
				}
				catch (Exception e)
				{
					try
					{
						// Web errors with tries left return normally and the loop runs again. Once
						// tries are used up, or for any other error, the thrown EIAException,
						// already logged there, is dropped.
						CheckForRetriableError("getDeviceConfig()", e, ref numTriesLeft);
					}
					catch (Exception)
					{
						// Discard on retry failure.
					}
					
				}
				
			}

			try
			{
				// Runs even when the config fetch failed. GetDeviceLocation does its own retries;
				// its final failure is logged below and leaves the stored location unchanged.
				if (m_config.RefreshDeviceLocationOnStart)
				{
					SOLRINEXDeviceLocation deviceLocation = (SOLRINEXDeviceLocation)GetDeviceLocation();
					m_config.UpdateDeviceLocation(deviceLocation);
					ISIXml.UpdateDeviceLocation();
				}
			}
			catch (Exception e)
			{
				Logger.S_LogException(e, "GetDeviceLocation threw an exception. The device location information in the RPZenriTia.xml file as well as " +
					"outgoing ISIXML files might not be up to date with what the SOLRERIO server has for this device.");
			}
		}

		#endregion NEW


		/// <summary>
		/// Called by the CLR when our _ObjRef wants a lease for me.  I need to override this
		/// to indicate that I want infinite lifetime.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}


	}
}
