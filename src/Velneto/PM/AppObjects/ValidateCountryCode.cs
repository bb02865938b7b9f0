/*
 * Checks a country code against the entries under the CountryCodeMap configuration key, and
 * supplies an error text key for failures.
 */
using System;

namespace Velneto.PM.AppObjects
{
	public class ValidateCountryCode : IValidateData
	{
		private const string COUNTRY_CODE_MAP_KEY = "CountryCodeMap";

		public ValidateCountryCode()
		{
		}

		//Interface Implementation
		public bool isValid(string value, bool required)
		{
			bool result = false;
			// For example, "USA" passes only if it is in the map, "US" always fails, and null or
			// empty passes only when required is false.
			if (value != null && value.Length == 3)
			{
				result = Velneto.RetailPlatform.Config.Cfg.ValueExists(COUNTRY_CODE_MAP_KEY, value);
			}
			else if (value != null && value.Length > 0)
			{
				result = false;
			}
			else
			{
				result = !required;
			}
			return result;
		}

		public String getErrorText()
		{
			return "Validate.CountryCodeError";
		}
	}
}
