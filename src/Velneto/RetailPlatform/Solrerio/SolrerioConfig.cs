/*
 * Binds the shared SOLRERIO fetch-and-cache logic to the device config endpoint. The base class
 * calls these overrides for its log source, config root, alert component and URL. It then stores
 * the fetched result values under SolrerioConfig\<DeviceID>.
 */
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Solrerio
{
	public class SolrerioConfig : SolrerioBase
	{
		public SolrerioConfig(string deviceId, string countryCode)
		{
			DeviceID = deviceId;
			// The CountryCode setter throws InvalidOperationException unless the value is exactly
			// two characters, so a bad code fails construction.
			CountryCode = countryCode;
		}


		protected override string LoggingSource
		{
			get
			{
				return "SolrerioConfig";
			}
		}

		protected override string CfgRootKey
		{
			get
			{
				return "SolrerioConfig";
			}
		}

		protected override string RbmComponentName
		{
			get
			{
				return "SOLRERIO_DEVICE";
			}
		}

		protected override string RbmAlertMessage
		{
			get
			{
				return string.Format("Failed to get SOLRERIO config information for system with K number '{0}' and country code '{1}'.", (DeviceID != null ? DeviceID : "NULL"), (CountryCode != null ? CountryCode : "NULL"));
			}
		}

		public override string Url
		{
			get
			{
				// Get the domain to use to connect to SOLRERIO.
				string domain = Cfg.GetString(CfgRootKey + "\\request\\" + Mode, "domain");
				return string.Format("https://{0}/mdm/device/{1}/{2}/config", domain, DeviceID, CountryCode);
			}
		}
	}
}
