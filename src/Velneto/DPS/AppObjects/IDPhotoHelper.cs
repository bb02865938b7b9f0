using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.Config;

namespace Velneto.DPS.AppObjects
{
	/// <summary>
	/// The head size rules of an ID photo: the head's height and the crown's position, in percent of the photo's height.
	/// </summary>
	public class HeadSizeInfo
	{
		public HeadSizeInfo(double headPercent, double crownPercent)
		{
			HeadPercent = headPercent;
			CrownPercent = crownPercent;
		}

		public double HeadPercent { get; private set; }
		public double CrownPercent { get; private set; }
	}

	/// <summary>
	/// The order station's ID photo and passport setup (IDPhotoSettings: Enabled, BiometricIDEnabled, the preview's
	/// crop box and country name, the custom passport's head size, the defaults of the simple passport screen;
	/// IDPhotoSettings\Countries\COUNTRY: enabled, products, textKey, countryCode and the adult and child head sizes),
	/// and the country and products chosen for the order being entered.
	/// </summary>
	public class IDPhotoHelper
	{
		public const string OtherCountry = "Other";

		private const string Settings = "IDPhotoSettings";
		private const string Countries = "IDPhotoSettings\\Countries";

		private static IDPhotoHelper _instance;

		public static IDPhotoHelper Instance
		{
			get
			{
				if (_instance == null)
					_instance = new IDPhotoHelper();
				return _instance;
			}
		}

		#region settings

		public bool Enabled
		{
			get { return Cfg.GetBool(Settings, "Enabled", false); }
			set { Cfg.SetBool(Settings, "Enabled", value); }
		}

		public bool BiometricIDEnabled
		{
			get { return Cfg.GetBool(Settings, "BiometricIDEnabled", false); }
			set { Cfg.SetBool(Settings, "BiometricIDEnabled", value); }
		}

		public bool PreviewShowCropBox
		{
			get { return Cfg.GetBool(Settings, "PreviewShowCropBox", true); }
		}

		public bool PreviewShowCountryName
		{
			get { return Cfg.GetBool(Settings, "PreviewShowCountryName", true); }
		}

		/// <summary>The head size (percent of the photo's height) of the custom ("Other") passport, within Min and Max.</summary>
		public int CustomHeadPercent
		{
			get { return Cfg.GetInt(Settings, "CustomHeadPercent", 60); }
			set { Cfg.SetInt(Settings, "CustomHeadPercent", Math.Max(CustomHeadPercentMin, Math.Min(CustomHeadPercentMax, value))); }
		}

		public int CustomHeadPercentMin
		{
			get { return Cfg.GetInt(Settings, "CustomHeadPercentMin", 50); }
		}

		public int CustomHeadPercentMax
		{
			get { return Cfg.GetInt(Settings, "CustomHeadPercentMax", 80); }
		}

		public string DefaultCountry
		{
			get { return Cfg.GetString(Settings, "DefaultCountry", ""); }
		}

		public string DefaultIDType
		{
			get { return Cfg.GetString(Settings, "DefaultIDType", ""); }
		}

		public string DefaultAge
		{
			get { return Cfg.GetString(Settings, "DefaultAge", ""); }
		}

		#endregion

		#region countries

		/// <summary>Every country of the setup, "Other" last when asked.</summary>
		public List<string> GetRoCountries(bool withOther)
		{
			List<string> result = new List<string>();
			foreach (string country in Cfg.GetSubKeyNames(Countries) ?? new string[0])
				if (country != OtherCountry)
					result.Add(country);
			result.Sort(StringComparer.OrdinalIgnoreCase);
			if (withOther)
				result.Add(OtherCountry);
			return result;
		}

		/// <summary>The enabled countries, "Other" last when asked and enabled.</summary>
		public List<string> GetEnabledCountries(bool withOther)
		{
			List<string> result = new List<string>();
			foreach (string country in GetRoCountries(withOther))
				if (GetIsCountryEnabled(country))
					result.Add(country);
			return result;
		}

		public bool GetIsCountryEnabled(string country)
		{
			return Cfg.GetBool(CountryKey(country), "enabled", false);
		}

		public void SetIsCountryEnabled(string country, bool enabled)
		{
			Cfg.SetBool(CountryKey(country), "enabled", enabled);
		}

		/// <summary>The ID photo products of the country.</summary>
		public List<string> GetProducts(string country)
		{
			List<string> result = new List<string>();
			foreach (string product in Cfg.GetString(CountryKey(country), "products", "").Split(','))
				if (product.Trim().Length > 0)
					result.Add(product.Trim());
			return result;
		}

		public void SetProducts(string country, List<string> products)
		{
			Cfg.SetString(CountryKey(country), "products", string.Join(",", products.ToArray()));
		}

		/// <summary>The text key of the country's name.</summary>
		public string GetCountryText(string country)
		{
			return Cfg.GetString(CountryKey(country), "textKey", "IDPhoto.Country." + country);
		}

		/// <summary>The country whose countryCode is the code given, else the code itself.</summary>
		public string GetCountryNameFromCountryCode(string countryCode)
		{
			foreach (string country in GetRoCountries(false))
				if (string.Equals(Cfg.GetString(CountryKey(country), "countryCode", null), countryCode, StringComparison.OrdinalIgnoreCase))
					return country;
			return countryCode;
		}

		/// <summary>The country has rules of its own for children's photos.</summary>
		public bool DoesCountrySupportMultiHeadSizes(string country)
		{
			return Cfg.ValueExists(CountryKey(country), "childHeadPercent");
		}

		public HeadSizeInfo GetCountryAdultHeadSize(string country)
		{
			string key = CountryKey(country);
			double head = country == OtherCountry ? CustomHeadPercent : Cfg.GetDouble(key, "adultHeadPercent", CustomHeadPercent);
			return new HeadSizeInfo(head, Cfg.GetDouble(key, "adultCrownPercent", 10));
		}

		/// <summary>The child rules of the country, else its adult rules.</summary>
		public HeadSizeInfo GetCountryChildHeadSize(string country)
		{
			if (!DoesCountrySupportMultiHeadSizes(country))
				return GetCountryAdultHeadSize(country);
			string key = CountryKey(country);
			return new HeadSizeInfo(Cfg.GetDouble(key, "childHeadPercent", CustomHeadPercent), Cfg.GetDouble(key, "childCrownPercent", 10));
		}

		private static string CountryKey(string country)
		{
			return Countries + "\\" + country;
		}

		#endregion

		#region the order being entered

		/// <summary>The passport country of the order being entered.</summary>
		public string OeCountry { get; set; }

		/// <summary>The passport product of that country chosen for the order.</summary>
		public string OeCountryProductId { get; set; }

		/// <summary>The ID photo product chosen for the order.</summary>
		public string OeIDPhotoProductId { get; set; }

		/// <summary>The order's ID photo is a passport (else an ID photo).</summary>
		public bool OeIsProductTypePassport { get; set; }

		#endregion
	}
}
