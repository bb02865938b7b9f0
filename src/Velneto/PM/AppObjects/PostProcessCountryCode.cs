/*
 * Copies a mapped country code into the device client settings when the given value has an entry
 * in the country code map.
 */
using Velneto.RetailPlatform.Config;


namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// Summary description for PostProcessCountryCode.
	/// </summary>
	public class PostProcessCountryCode : IPostProcessRetailInfo
	{
		private const string DeviceClientInfo = "DeviceClientInfo";
		private const string CountryCode = "CountryCode";
		private const string CountryCodeMap = "CountryCodeMap";
		public void process(string value)
		{
			// Values with no map entry leave the stored CountryCode unchanged.
			if(Cfg.ValueExists(CountryCodeMap, value) == true)
			{
				Cfg.SetString(DeviceClientInfo, CountryCode, Cfg.GetString(CountryCodeMap, value));
			}
		}

	}
}
