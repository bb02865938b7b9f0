/*
 * Holds the device identity as static properties, each reading and writing one key of the
 * Net2RetailDynamic\Identity section through Cfg. DoConfirmRegistration sets the submitter ID,
 * country code and device type after a successful confirmation, and DoUnregister reads the first
 * two back.
 */
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.Net2RetailServices
{
	class IdentityHelper
	{
		/// <summary>
		/// DoUnregister returns MISSING_CONFIGURATION_DATA without sending any request when this
		/// reads as an empty string, and does the same for ConfiguredCountryCode.
		/// </summary>
		internal static string ConfiguredSubmitterID
		{
			get
			{
				return Cfg.GetString("Net2RetailDynamic\\Identity", "SubmitterID", "");
			}

			set
			{
				Cfg.SetString("Net2RetailDynamic\\Identity", "SubmitterID", value);
			}
		}

		internal static string ConfiguredCountryCode
		{
			get
			{
				return Cfg.GetString("Net2RetailDynamic\\Identity", "CountryCode", "");
			}

			set
			{
				Cfg.SetString("Net2RetailDynamic\\Identity", "CountryCode", value);
			}
		}

		internal static string ConfiguredDeviceType
		{
			get
			{
				return Cfg.GetString("Net2RetailDynamic\\Identity", "DeviceType", "");
			}

			set
			{
				Cfg.SetString("Net2RetailDynamic\\Identity", "DeviceType", value);
			}
		}

		internal static string ConfiguredRetailerID
		{
			get
			{
				return Cfg.GetString("Net2RetailDynamic\\Identity", "RetailerID", "");
			}

			set
			{
				Cfg.SetString("Net2RetailDynamic\\Identity", "RetailerID", value);
			}
		}

		internal static string ConfiguredStoreID
		{
			get
			{
				return Cfg.GetString("Net2RetailDynamic\\Identity", "StoreID", "");
			}

			set
			{
				Cfg.SetString("Net2RetailDynamic\\Identity", "StoreID", value);
			}
		}
	}
}
