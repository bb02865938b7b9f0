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

		//PlatformVer is the old Code-Release Version for the Retail Platform
		private const string   ProductVersionKey = "PlatformVer";


		//this should not be changed 
		private const string   ProductVersionValue = "0"; 
	}
}
