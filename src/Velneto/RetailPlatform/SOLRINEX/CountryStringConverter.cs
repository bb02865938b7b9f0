using System;

namespace Velneto.RetailPlatform.SOLRINEX
{
	/// <summary>
	/// The country string converter: an ISO 3166-1 alpha-3 country code to the order service's country.
	/// </summary>
	internal static class CountryStringConverter
	{
		internal static OrderService.Country3Type Convert(string s)
		{
			OrderService.Country3Type country;
			if (s == null || !Enum.TryParse<OrderService.Country3Type>(s.Trim().ToUpper(), out country)
				|| !Enum.IsDefined(typeof(OrderService.Country3Type), country))
			{
				Logger.S_LogError("Failed to convert Country string '" + s + "'");
				country = OrderService.Country3Type.USA;
			}
			return country;
		}
	}
}
