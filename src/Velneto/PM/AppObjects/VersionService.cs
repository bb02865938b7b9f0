using System;

using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
	public class VersionService
	{
		/// <summary>
		/// product version from config
		/// </summary>
		public static string ProductVersion
		{
			get 
				{ 

					return Cfg.GetString(ProductVersionKey, ProductVersionValue, "?");
				}
		}

		/// <summary>
		/// the version of the operating system the kiosk runs on
		/// </summary>
		public static string OSVersion
		{
			get { return System.Environment.OSVersion.VersionString; }
		}

		/// <summary>
		/// the product version's number alone ("7.2.0.15" out of "Version 7.2.0.15 beta"),
		/// empty when the version holds no number
		/// </summary>
		public static string ProductVersion_NumberOnly()
		{
			string version = ProductVersion;
			int start = version.IndexOfAny("0123456789".ToCharArray());
			if (start < 0)
				return string.Empty;
			int end = start;
			while (end < version.Length && (char.IsDigit(version[end]) || version[end] == '.'))
				end++;
			return version.Substring(start, end - start).TrimEnd('.');
		}

		/// <summary>
		/// the whole number of the product version, every part of it (as ProductVersion_NumberOnly gives it)
		/// </summary>
		public static string FullProductVersion_NumberOnly()
		{
			return ProductVersion_NumberOnly();
		}

		//PlatformVer is the old Code-Release Version for the Retail Platform
		private const string   ProductVersionKey = "PlatformVer";


		//this should not be changed 
		private const string   ProductVersionValue = "0"; 
	}
}
