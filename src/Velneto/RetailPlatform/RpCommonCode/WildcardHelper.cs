using System.Text.RegularExpressions;

namespace Velneto.RetailPlatform.RpCommonCode
{
	/// <summary>
	/// Matches a value against a setting's name with wildcards: '*' any run of characters, '?' one; case does not count.
	/// </summary>
	public static class WildcardHelper
	{
		public static bool CheckWildcardValueMatch(string value, string wildcard)
		{
			if (null == value || null == wildcard)
				return false;

			string pattern = "^" + Regex.Escape(wildcard).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
			return Regex.IsMatch(value, pattern, RegexOptions.IgnoreCase);
		}
	}
}
