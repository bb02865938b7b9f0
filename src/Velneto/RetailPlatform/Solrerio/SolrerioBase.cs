using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Http;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.RBMSupport;


namespace Velneto.RetailPlatform.Solrerio
{
	public abstract class SolrerioBase
	{
		protected const string _MODE_STAGING = "staging";
		protected const string _MODE_PRODUCTION = "production";

		private string _countryCode = "US";
		private ILoggingHelper _log;
		private Dictionary<string, object> _response;
		private HttpStatusCode _lastStatusCode = HttpStatusCode.OK;
		private WebExceptionStatus _lastExceptionStatus;

		protected string _responseBody;


		/// <summary>
		/// Gets the name to use for the logging source.
		/// </summary>
		protected abstract string LoggingSource
		{
			get;
		}


		/// <summary>
		/// Gets the name of the config root.
		/// </summary>
		protected abstract string CfgRootKey
		{
			get;
		}


		/// <summary>
		/// Gets the RBM device name to use.
		/// </summary>
		protected abstract string RbmComponentName
		{
			get;
		}

		/// <summary>
		/// Gets the RBM alert message.
		/// </summary>
		protected abstract string RbmAlertMessage
		{
			get;
		}



		/// <summary>
		/// Gets the URL to use to request values from SOLRERIO.
		/// </summary>
		public abstract string Url
		{
			get;
		}


		/// <summary>
		/// Gets whether or not the current values in the SOLRERIO branch of the configuration registry are within the desired age.
		/// </summary>
		private bool IsCurrent
		{
			get
			{
				bool rtn = false;
				int hrsFreq = Cfg.GetInt(CfgRootKey, "update_interval_hours", 24);

				try
				{
					DateTime lastUpdate = LastUpdate;

					if (lastUpdate != DateTime.MinValue)
					{
						rtn = (DateTime.Now.Subtract(TimeSpan.FromHours(hrsFreq)) < lastUpdate);
					}
				}
				catch (Exception ex)
				{
					rtn = false;
					Log.LogErr("get_IsCurrent - exception determining if the SOLRERIO data is current. " + ex.ToString());
				}

				return rtn && Cfg.KeyExists(CfgRootKey + "\\" + DeviceID);
			}
		}


		/// <summary>
		/// This method is invoked to update the device configuration.
		/// </summary>
		private void UpdateConfiguration()
		{
			Dictionary<string, object> kvp = ResponseResult;
			object propertyValue = null;

			foreach (string key in kvp.Keys)
			{
				propertyValue = kvp[key];

				UpdateOtherConfiguration(key, propertyValue);
				if (propertyValue == null)
				{
					Cfg.SetString(CfgRootKey + "\\" + DeviceID, key, string.Empty);
				}
				else if (propertyValue is string)
				{
					Cfg.SetString(CfgRootKey + "\\" + DeviceID, key, (string)propertyValue);
				}
				else if (propertyValue is double || propertyValue is int || propertyValue is decimal)
				{
					Cfg.SetDouble(CfgRootKey + "\\" + DeviceID, key, Convert.ToDouble(propertyValue));
				}
				else if (propertyValue is bool)
				{
					Cfg.SetBool(CfgRootKey + "\\" + DeviceID, key, (bool)propertyValue);
				}
			}
		}


		/// <summary>
		/// This method is invoked to also update any other configurations.
		/// </summary>
		/// <param name="propertyName">
		/// The name of the SOLRERIO response property that should be examined.
		/// This is also the configuration key name of the property to examine.
		/// </param>
		/// <param name="propertyValue">The value of the SOLRERIO response property to use to update the other configuration, if needed.</param>
		private void UpdateOtherConfiguration(string propertyName, object propertyValue)
		{
			try
			{
				if (!IsConfiguredDeviceID(DeviceID))
				{
					return;
				}

				StringBuilder cfgKey = new StringBuilder();
				cfgKey.Append(CfgRootKey);
				cfgKey.Append("\\other_cfg");

				if (!Cfg.KeyExists(cfgKey.ToString()))
				{
					return;
				}

				cfgKey.Append("\\");
				cfgKey.Append(propertyName);

				string cfgKeyStr = cfgKey.ToString();
				if (!Cfg.KeyExists(cfgKeyStr))
				{
					return;
				}

				string[] subKeys = Cfg.GetSubKeyNames(cfgKeyStr);
				string destKey = string.Empty;
				string destValueName = string.Empty;

				foreach (string subKey in subKeys)
				{
					if (Cfg.ValueExists(cfgKeyStr + "\\" + subKey, "destination_cfg_key") &&
						Cfg.ValueExists(cfgKeyStr + "\\" + subKey, "destination_cfg_value_name"))
					{
						destKey = Cfg.GetString(cfgKeyStr + "\\" + subKey, "destination_cfg_key");
						destValueName = Cfg.GetString(cfgKeyStr + "\\" + subKey, "destination_cfg_value_name");

						if (propertyValue == null)
						{
							Cfg.SetString(destKey, destValueName, string.Empty);
						}
						else if (propertyValue is string)
						{
							Cfg.SetString(destKey, destValueName, (string)propertyValue);
						}
						else if (propertyValue is double)
						{
							Cfg.SetDouble(destKey, destValueName, (double)propertyValue);
						}
						else if (propertyValue is bool)
						{
							Cfg.SetBool(destKey, destValueName, (bool)propertyValue);
						}
					}
				}
			}
			catch (Exception ex)
			{
				StringBuilder sb = new StringBuilder();
				sb.Append("UpdateOtherConfiguration - problem updating property '");
				sb.Append(propertyName != null ? propertyName : "NULL");
				sb.Append("' with value '");
				sb.Append(propertyValue != null ? propertyValue.ToString() : "NULL");
				sb.AppendLine("'.");
				sb.Append(ex.ToString());

				Log.LogErr(sb.ToString());
			}
		}


		/// <summary>
		/// This method is used to determin if the specified deviceId should be allowed to do the other configuration updates.
		/// It uses the following configuration to determine if the deviceId should be considered valid:
		///		SolrerioConfig\other_cfg\device_id_key			as the registry key to use to read the value name that has the device id value.
		///		SolrerioConfig\other_cfg\device_id_value_name	as the value name that has the registry key with the value to compare to the given deviceId.
		/// </summary>
		/// <param name="deviceId">The deviceId to check.</param>
		/// <returns>True if the specified deviceId should be configured for the other configurations, otherwise false is returned.</returns>
		private bool IsConfiguredDeviceID(string deviceId)
		{
			string otherCfgKey = CfgRootKey + "\\other_cfg";

			if (!Cfg.ValueExists(otherCfgKey, "device_id_key"))
			{
				Log.LogWarn("IsConfiguredDeviceID - the device_id_key config value name does not exist in '" + CfgRootKey + "'.");
				return false;
			}
			if (!Cfg.ValueExists(otherCfgKey, "device_id_value_name"))
			{
				Log.LogWarn("IsConfiguredDeviceID - the device_id_value_name config value name does not exist in '" + CfgRootKey + "'.");
				return false;
			}

			string deviceIdKey = Cfg.GetString(otherCfgKey, "device_id_key");
			string deviceIdValueName = Cfg.GetString(otherCfgKey, "device_id_value_name");

			if (!Cfg.KeyExists(deviceIdKey))
			{
				Log.LogWarn("IsConfiguredDeviceID - the '" + deviceIdKey + "' config key does not exist.");
				return false;
			}
			if (!Cfg.ValueExists(deviceIdKey, deviceIdValueName))
			{
				Log.LogWarn("IsConfiguredDeviceID - the '" + deviceIdValueName + "' config value name does not exist in '" + deviceIdKey + "'.");
				return false;
			}

			string deviceIdValue = Cfg.GetString(deviceIdKey, deviceIdValueName);
			if (string.IsNullOrWhiteSpace(deviceIdValue))
			{
				Log.LogWarn("IsConfiguredDeviceID - the value of '" + deviceIdValueName + "' in '" + deviceIdKey + "' is null or whitespace.");
				return false;
			}

			// Only the digits of the configured value are compared to the given deviceId.
			string deviceIdValueOnlyNums = new string(deviceIdValue.Where(c => char.IsDigit(c)).ToArray());
			return deviceIdValueOnlyNums.Equals(deviceId);
		}



		/// <summary>
		/// Gets the mode to use.
		/// </summary>
		protected string Mode
		{
			get
			{
				if (!Cfg.ValueExists(CfgRootKey, "mode"))
				{
					return _MODE_PRODUCTION;
				}
				return Cfg.GetString(CfgRootKey, "mode");
			}
		}


		/// <summary>
		/// Gets the configuration key root that stores secure values.
		/// In particular, this is where the SOLRERIO user name and password are stored.
		/// Currently the root is "SolrerioSecure".
		/// </summary>
		protected virtual string CfgRootSecureKey
		{
			get
			{
				return "SolrerioSecure";
			}
		}


		/// <summary>
		/// Gets or sets the response data from SOLRERIO.
		/// </summary>
		protected Dictionary<string, object> Response
		{
			get
			{
				if (_response == null)
				{
					// Deserialize the reponse body, if possible.
					if (!string.IsNullOrWhiteSpace(_responseBody))
					{
						try
						{
							// Deserialize the response body.
							JavaScriptSerializer serializer = new JavaScriptSerializer();
							_response = serializer.DeserializeObject(_responseBody) as Dictionary<string, object>;
						}
						catch (Exception ex)
						{
							_response = new Dictionary<string, object>();
							Log.LogErr("get_Response - exception deserializing the response body to a Dictionary<string, object>. Response: '" + _responseBody + "'" + Environment.NewLine + ex.ToString());
						}
					}
					else
					{
						_response = new Dictionary<string, object>();
					}
				}

				return _response;
			}

			set
			{
				_response = value;
			}
		}


		/// <summary>
		/// Gets or sets the last time values from SOLRERIO were updated in the configuration registry.
		/// </summary>
		protected DateTime LastUpdate
		{
			get
			{
				if (!Cfg.ValueExists(CfgRootKey, "last_update_utc"))
				{
					return DateTime.MinValue;
				}

				string dtStr = Cfg.GetString(CfgRootKey, "last_update_utc");
				if (string.IsNullOrWhiteSpace(dtStr))
				{
					return DateTime.MinValue;
				}
				return DateTime.Parse(dtStr).ToLocalTime();
			}

			set
			{
				Cfg.SetString(CfgRootKey, "last_update_utc", value.ToUniversalTime().ToString("R"));
			}
		}


		/// <summary>
		/// Gets the 'result' object from a SOLRERIO response.
		/// </summary>
		protected Dictionary<string, object> ResponseResult
		{
			get
			{
				if (!Response.ContainsKey("result"))
				{
					Log.LogErr("get_ResponseResult - the response does not contain a result property. Response: '" + _responseBody + "'");
					return new Dictionary<string, object>();
				}

				Dictionary<string, object> rtn = Response["result"] as Dictionary<string, object>;
				if (rtn == null)
				{
					Log.LogErr("get_ResponseResult - the response result property is not an object. Response: '" + _responseBody + "'");
					return new Dictionary<string, object>();
				}

				return rtn;
			}
		}


		/// <summary>
		/// Gets the logging object to use.
		/// </summary>
		protected ILoggingHelper Log
		{
			get
			{
				return _log ?? (_log = new LoggingHelper(LoggingSource));
			}
		}


		/// <summary>
		/// This method is invoked to fetch information from SOLRERIO.
		/// </summary>
		/// <param name="forceUpdate">Pass true to force the values from SOLRERIO to be updated, pass false to indicate the update will only be done if needed.</param>
		/// <returns>True if the fetch succeeds (no exceptions thrown), otherwise false is returned.</returns>
		protected bool FetchInformationFromServer(bool forceUpdate)
		{
			// See if the existing values are current and should be used, or if the server should be contacted for updated values.
			if (IsCurrent && !forceUpdate)
			{
				return true;
			}

			bool rtn = true;
			for (int attempt = 0; attempt < 2; attempt++)
			{
				try
				{
					rtn = true;

					// Get the user name and password to use to connect to SOLRERIO.
					string userName = Cfg.GetString(CfgRootSecureKey + "\\solrerio-device\\" + Mode, "name");
					string passWord = Cfg.GetString(CfgRootSecureKey + "\\solrerio-device\\" + Mode, "password");

					Log.LogInfo("FetchInformationFromServer - downloading information from SOLRERIO. URL: " + Url);
					_lastExceptionStatus = WebExceptionStatus.Success;
					_lastStatusCode = HttpStatusCode.OK;

					// Go get the information from SOLRERIO.
					Velneto.RetailPlatform.Http.WebClient client = new Velneto.RetailPlatform.Http.WebClient();
					client.AcceptCompressedResponse = true;
					client.Encoding = Encoding.UTF8;
					client.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(userName + ":" + passWord));

					// Fetch the body, and update the last update value.  The LastUpdate is done here to rate limit the requests, in case of an exception.
					_responseBody = client.DownloadString(Url);
					Response = null;
					LastUpdate = DateTime.Now;

					ClearRbmAlert();

					// Get the response status.
					string responseStatus = GetResponseStatus();
					if (!"OK".Equals(responseStatus, StringComparison.InvariantCultureIgnoreCase))
					{
						Log.LogErr("FetchInformationFromServer - the response has a failure status. Status: '" + responseStatus + "', Response: '" + _responseBody + "'");
						return false;
					}
				}
				catch (WebException webEx)
				{
					_lastExceptionStatus = webEx.Status;
					rtn = false;

					// Attempt to read the response body.
					try
					{
						if (webEx.Response != null)
						{
							using (StreamReader sr = new StreamReader(webEx.Response.GetResponseStream()))
							{
								_responseBody = sr.ReadToEnd();
							}
						}
					}
					catch (Exception ex)
					{
						_responseBody = null;
						Response = null;

						Log.LogErr("FetchInformationFromServer - exception reading the response stream. " + ex.ToString());
					}


					if (webEx.Status == WebExceptionStatus.ProtocolError)
					{
						_lastStatusCode = ((HttpWebResponse)webEx.Response).StatusCode;
						if (((HttpWebResponse)webEx.Response).StatusCode == HttpStatusCode.NotFound ||
							500 <= (int)((HttpWebResponse)webEx.Response).StatusCode)
						{
							// Force a more "immediate" refresh value, so the next attempt happens one hour from now.
							int hrsFreq = Cfg.GetInt(CfgRootKey, "update_interval_hours", 24);
							LastUpdate = DateTime.Now.Subtract(TimeSpan.FromHours(hrsFreq - 1)).ToUniversalTime();
						}
						if (500 <= (int)((HttpWebResponse)webEx.Response).StatusCode)
						{
							// Sleep for a short time and then loop back around and try again to see if it works.
							Thread.Sleep(250);
							continue;
						}
					}

					RaiseRbmAlert(RbmState.DeviceNotFound, RbmAlertMessage);
				}
				catch (Exception ex)
				{
					rtn = false;
					Log.LogErr("FetchInformationFromServer - exception fetching values from SOLRERIO. " + ex.ToString());
				}

				break;
			}

			return rtn;
		}


		/// <summary>
		/// This method is invoked to fetch information from SOLRERIO and store it in the configuration registry.
		/// If the current values are still valid, the server is not contacted and true is returned.
		/// </summary>
		/// <returns>
		/// False if fetching the values failed or an exception happened trying to update the registry, otherwise true is returned.
		/// </returns>
		protected bool FetchInformationFromServerAndUpdate()
		{
			// Check if we even should go fetch new property values.
			if (IsCurrent)
			{
				// No need, return true.
				return true;
			}

			// See if the existing values are current and should be used, or if the server should be contacted for updated values.
			bool rtn = FetchInformationFromServer(false);

			// Check if there was an error fetching the values.
			if (!rtn)
			{
				// Just return and use the existing property values.
				return false;
			}

			// If we get this far, it's time to update the properites in the registry.
			try
			{
				UpdateConfiguration();
			}
			catch (Exception ex)
			{
				rtn = false;
				Log.LogErr("FetchInformationFromServerAndUpdate - exception storing the values from SOLRERIO in configuration. " + ex.ToString());
			}

			return rtn;
		}


		/// <summary>
		/// This method is invoked to get a property value.
		/// </summary>
		/// <param name="propertyName">The name of the property to get.  This is equivalent to the name of the SOLRERIO Web service response property.</param>
		/// <returns>The property value, or null if there is no such property in SOLRERIO.</returns>
		protected object GetProperty(string propertyName)
		{
			// Go return the property value, or null, if it doesn't exist.
			object rtn = null;

			// Check if the current values in the configuration registry should be used.
			if (IsCurrent && Cfg.KeyExists(CfgRootKey + "\\" + DeviceID))
			{
				if (Cfg.ValueExists(CfgRootKey + "\\" + DeviceID, propertyName))
				{
					// Get the cached value.
					// NOTE: the cached value is always read as a string here.
					rtn = Cfg.GetString(CfgRootKey + "\\" + DeviceID, propertyName);
				}
				else
				{
					rtn = null;
				}

				return rtn;
			}

			// The configuration values aren't current, or missing this property.

			// The an update can now be done.  Either the update interval is passed, or a new device is being asked for.
			bool tmpRtn = FetchInformationFromServerAndUpdate();

			// Attempt to retrieve the property.
			// It either already passed the update interval, or this is a new device.
			if (tmpRtn)
			{
				try
				{
					if (ResponseResult.ContainsKey(propertyName))
					{
						rtn = ResponseResult[propertyName];
					}
					else
					{
						Log.LogWarn("GetProperty - property '" + propertyName + "' was not in the response result. Response: " + _responseBody);
					}
				}
				catch (Exception ex)
				{
					rtn = null;
					Log.LogErr("GetProperty - exception storing the property value for '" + propertyName + "' from SOLRERIO in configuration. " + ex.ToString());
				}
			}

			return rtn;
		}


		/// <summary>
		/// This method is invoked to get the response status field.
		/// </summary>
		/// <returns>The response status value, or null if not set.</returns>
		protected string GetResponseStatus()
		{
			if (!Response.ContainsKey("status"))
			{
				Log.LogErr("GetResponseStatus - the response does not contain a status property. Response: '" + _responseBody + "'");
				return null;
			}

			Dictionary<string, object> propVal = Response["status"] as Dictionary<string, object>;
			if (propVal == null)
			{
				Log.LogErr("GetResponseStatus - the response status property value is not an object. Response: '" + _responseBody + "'");
				return null;
			}

			if (!propVal.ContainsKey("code"))
			{
				Log.LogErr("GetResponseStatus - the response status does not contain a code property. Response: '" + _responseBody + "'");
				return null;
			}

			return propVal["code"] as string;
		}



		protected void RaiseRbmAlert(RbmState state, string details)
		{
			try
			{
				// Only raise RBM alerts in production mode.
				if (!_MODE_PRODUCTION.Equals(Mode, StringComparison.InvariantCultureIgnoreCase))
				{
					return;
				}

				string alertId = "SOLRERIO_CONNNECT_OK";
				string alertDescription = null;
				switch (state)
				{
					case RbmState.DeviceNotFound:
						alertId = "SOLRERIO_FAILED_CONNNECT";
						alertDescription = "Device not found on SOLRERIO.";
						break;

					case RbmState.OK:
					default:
						alertId = "SOLRERIO_CONNNECT_OK";
						alertDescription = "Device Found";
						break;
				}

				RBMHelper.WriteComponentAlertMsgFile(RbmComponentName, alertId, alertDescription, details);
			}
			catch (Exception ex)
			{
				Log.LogErr("RaiseRbmAlert - exception! " + ex.ToString());
			}
		}


		protected void ClearRbmAlert()
		{
			try
			{
				// Only raise RBM alerts in production mode.
				if (!_MODE_PRODUCTION.Equals(Mode, StringComparison.InvariantCultureIgnoreCase))
				{
					return;
				}

				// Report that the device was found.
				RBMHelper.WriteComponentAlertMsgFile(RbmComponentName, "SOLRERIO_CONNNECT_OK", "Device Found", String.Empty);
			}
			catch (Exception ex)
			{
				Log.LogErr("ClearRbmAlert - exception! " + ex.ToString());
			}
		}


		/// <summary>
		/// Gets or sets the device ID.
		/// </summary>
		public string DeviceID
		{
			get;
			set;
		}


		/// <summary>
		/// Gets or sets the country code that should be used for the SOLRERIO request.
		/// </summary>
		public string CountryCode
		{
			get
			{
				return _countryCode;
			}

			set
			{
				if (value == null)
				{
					throw (new InvalidOperationException("The country code can not be null."));
				}
				if (value.Length != 2)
				{
					throw (new InvalidOperationException("The country code must be exactly two characters long."));
				}

				_countryCode = value;
			}
		}


		/// <summary>
		/// Gets a property value, as a string.  This method throws an InvalidCastException if the property value is not a string (null).
		/// </summary>
		/// <returns>
		/// The property value as a string, or null if the value is not set in the server.
		/// An InvalidCastException is thrown if the value does not have a string value.
		/// </returns>
		public string GetStringProperty(string propertyName)
		{
			object propertyValue = GetProperty(propertyName);

			if (propertyValue != null && !(propertyValue is string))
			{
				throw (new InvalidCastException("Property '" + propertyName + "' does not have a string value. Value's string representation: '" + propertyValue.ToString() + "'."));
			}
			return (propertyValue as string);
		}


		/// <summary>
		/// Gets a property value as a numeric (double) value.
		/// </summary>
		/// <returns>
		/// The property value as a numeric value, or null if the value does not exist.
		/// An InvalidCastException is thrown if the value can not be cast to a double value.
		/// </returns>
		public double? GetNumericProperty(string propertyName)
		{
			object propertyValue = GetProperty(propertyName);

			if (propertyValue == null)
			{
				return null;
			}

			if (propertyValue is string)
			{
				if (string.IsNullOrWhiteSpace((string)propertyValue))
				{
					return null;
				}

				double rtn;
				if (!double.TryParse((string)propertyValue, out rtn))
				{
					throw (new InvalidCastException("Property '" + propertyName + "' could not be parsed to a double value. Value's string representation: '" + propertyValue.ToString() + "'."));
				}
				return rtn;
			}

			if (!(propertyValue is double) && !(propertyValue is int) && !(propertyValue is decimal))
			{
				throw (new InvalidCastException("Property '" + propertyName + "' does not have a numeric value. Value's string representation: '" + propertyValue.ToString() + "'."));
			}
			return Convert.ToDouble(propertyValue);
		}


		/// <summary>
		/// Gets a property value as a boolean value.
		/// </summary>
		/// <returns>
		/// The property value as a boolean, or null if the value does not exist.
		/// An InvalidCastException is thrown if the value can not be cast to a boolean value.
		/// </returns>
		public bool? GetBooleanProperty(string propertyName)
		{
			object propertyValue = GetProperty(propertyName);

			if (propertyValue == null)
			{
				return null;
			}

			if (propertyValue is string)
			{
				if (string.IsNullOrWhiteSpace((string)propertyValue))
				{
					return null;
				}

				bool rtn;
				if (!bool.TryParse((string)propertyValue, out rtn))
				{
					throw (new InvalidCastException("Property '" + propertyName + "' could not be parsed to a boolean value. Value's string representation: '" + propertyValue.ToString() + "'."));
				}
				return rtn;
			}

			if (!(propertyValue is bool))
			{
				throw (new InvalidCastException("Property '" + propertyName + "' does not have a boolean value. Value's string representation: '" + propertyValue.ToString() + "'."));
			}
			return (bool?)propertyValue;
		}


		/// <summary>
		/// This method is invoked to get the connection status of the lastest update request to SOLRERIO.
		/// </summary>
		public ConnectionStatus GetConnectionStatus()
		{
			ConnectionStatus rtn = null;

			bool fetchRtn = FetchInformationFromServer(true);

			rtn = new ConnectionStatus(_lastExceptionStatus, _lastExceptionStatus == WebExceptionStatus.ProtocolError ? (int)_lastStatusCode : -1);

			if (fetchRtn)
			{
				// If we get this far, it's time to update the properites in the registry.
				try
				{
					UpdateConfiguration();
				}
				catch (Exception ex)
				{
					Log.LogErr("GetConnectionStatus - exception storing the values from SOLRERIO in configuration. " + ex.ToString());
				}
			}

			return rtn;
		}




		/// <summary>
		/// This class is used to hold the status of an HTTP request.
		/// </summary>
		public class ConnectionStatus
		{
			private WebExceptionStatus _webStatus;
			private int _httpStatus = -1;


			public ConnectionStatus(WebExceptionStatus webStatus, int httpStatus)
			{
				_webStatus = webStatus;
				if (_webStatus == WebExceptionStatus.ProtocolError)
				{
					_httpStatus = httpStatus;
				}
			}


			public WebExceptionStatus WebStatus
			{
				get
				{
					return _webStatus;
				}
			}
			public HttpStatusCode? HttpStatus
			{
				get
				{
					if (_webStatus != WebExceptionStatus.ProtocolError || _httpStatus < 0)
					{
						return null;
					}

					return (HttpStatusCode)_httpStatus;
				}
			}
		}


		/// <summary>
		/// The web status of a request (ConnectionStatus.WebStatus) that callers compare with.
		/// </summary>
		public static class WebStatusCodes
		{
			public const WebExceptionStatus OK = WebExceptionStatus.Success;
		}


		protected enum RbmState
		{
			OK = 0,
			DeviceNotFound
		}
	}
}
