using System;
using System.Globalization;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.SOA.Common
{
	/// <summary>
	/// Language names of the services in the LCN form "language_COUNTRY" (e.g. "de_DE") that their configuration uses.
	/// </summary>
	public static class LanguageHelper
	{
		/// <summary>
		/// A language ("de", "de-DE", "de_de") in the LCN form "de_DE"; a language without a country gets the country of
		/// its specific culture when <paramref name="addDefaultCountry"/> is set, and stays as it is otherwise.
		/// </summary>
		public static string ConvertToValidLCN(string language, bool addDefaultCountry)
		{
			string[] parts = language.Trim().Split('-', '_');
			if (parts.Length > 1)
				return parts[0].ToLowerInvariant() + "_" + parts[1].ToUpperInvariant();
			if (!addDefaultCountry)
				return parts[0].ToLowerInvariant();
			string specific = CultureInfo.CreateSpecificCulture(parts[0]).Name;
			return specific.Contains("-") ? specific.Replace('-', '_') : parts[0].ToLowerInvariant();
		}

		/// <summary>
		/// A language in the LCN form the translations are kept by (LanguageCode, e.g. "de_DE"): its valid LCN when that
		/// is one, else the first translated LCN of its language ("zh_CN": "zh_CHS"), else its valid LCN.
		/// </summary>
		public static string ConvertToTranslatableLCN(string language, bool addDefaultCountry)
		{
			string lcn = ConvertToValidLCN(language, addDefaultCountry);
			string[] names = Enum.GetNames(typeof(LanguageCode));
			if (Array.IndexOf(names, lcn) >= 0)
				return lcn;
			string prefix = lcn.Split('_')[0] + "_";
			foreach (string name in names)
			{
				if (name.StartsWith(prefix, StringComparison.Ordinal))
					return name;
			}
			return lcn;
		}
	}
}
