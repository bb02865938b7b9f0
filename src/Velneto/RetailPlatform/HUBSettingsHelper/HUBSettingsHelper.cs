using System;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ExternalInterfaceAgent;

namespace Velneto.RetailPlatform.HUBSettingsHelper
{
	/// <summary>
	/// The identity of the hub store that fulfills the orders of its spoke kiosks: its retailer and store IDs and address,
	/// kept in the settings (HubSettings), and the fulfiller the hub's orders name. An identity is verified against the
	/// hub directory (HubSettings\Directory\RETAILER\STORE, holding each known store's address) that the set-up loads.
	/// </summary>
	public static class HUBSettingsHelper
	{
		private const string Key = "HubSettings";
		private const string DirectoryKey = "HubSettings\\Directory";

		public enum StatusCode
		{
			OK,
			InvalidRetailerID,
			UnrecognizedRetailerID,
			InvalidStoreID,
			UnrecognizedStoreID
		}

		public static string HubRetailerId
		{
			get { return Cfg.GetString(Key, "RetailerId", ""); }
			set { Cfg.SetString(Key, "RetailerId", value ?? ""); }
		}

		public static string HubStoreId
		{
			get { return Cfg.GetString(Key, "StoreId", ""); }
			set { Cfg.SetString(Key, "StoreId", value ?? ""); }
		}

		/// <summary>The hub store's address (empty fields when none is set).</summary>
		public static Address HubAddress
		{
			get { return ReadAddress(Key + "\\Address"); }
			set { WriteAddress(Key + "\\Address", value ?? new Address()); }
		}

		/// <summary>The fulfiller of the hub's orders: the hub store with its address.</summary>
		public static Fulfiller Fulfiller
		{
			get
			{
				Fulfiller fulfiller = new Fulfiller();
				fulfiller.type = "hub";
				fulfiller.RetailerId = HubRetailerId;
				fulfiller.FulfillerId = HubStoreId;
				fulfiller.Name = Cfg.GetString(Key, "Name", "");
				fulfiller.Address = HubAddress;
				fulfiller.PhoneNumber = fulfiller.Address.Phone1;
				fulfiller.EmailAddress = fulfiller.Address.Email;
				fulfiller.LanguageCode = fulfiller.Address.Language2Code;
				return fulfiller;
			}
		}

		/// <summary>
		/// Verifies <paramref name="retailerId"/> and <paramref name="storeId"/> against the hub directory and answers the store's
		/// address; with <paramref name="save"/> a recognized identity becomes the hub's.
		/// </summary>
		public static StatusCode SetHubIdentity(string retailerId, string storeId, out Address address, bool save)
		{
			address = null;
			if (!IsValidId(retailerId))
				return StatusCode.InvalidRetailerID;
			if (!IsValidId(storeId))
				return StatusCode.InvalidStoreID;
			if (Cfg.GetString(DirectoryKey + "\\" + retailerId, "Name", null) == null)
				return StatusCode.UnrecognizedRetailerID;
			string storeKey = DirectoryKey + "\\" + retailerId + "\\" + storeId;
			if (Cfg.GetString(storeKey, "AddressLine1", null) == null)
				return StatusCode.UnrecognizedStoreID;
			address = ReadAddress(storeKey);
			if (save)
			{
				HubRetailerId = retailerId;
				HubStoreId = storeId;
				HubAddress = address;
			}
			return StatusCode.OK;
		}

		/// <summary>Verifies the hub's own identity (as SetHubIdentity, without saving).</summary>
		public static StatusCode VerifyHubIdentity(out Address address)
		{
			return SetHubIdentity(HubRetailerId, HubStoreId, out address, false);
		}

		private static bool IsValidId(string id)
		{
			if (string.IsNullOrEmpty(id) || id.Trim() != id)
				return false;
			foreach (char c in id)
				if (!char.IsLetterOrDigit(c) && c != '-' && c != '_')
					return false;
			return true;
		}

		private static readonly string[] AddressFields = { "AddressLine1", "AddressLine2", "AddressLine3", "City", "StateProvince",
			"PostalCode", "Area", "CountryCode", "Country2Code", "Language2Code", "Company", "Phone1", "Phone2", "Email" };

		private static Address ReadAddress(string key)
		{
			Address address = new Address();
			foreach (string field in AddressFields)
				typeof(Address).GetProperty(field).SetValue(address, Cfg.GetString(key, field, ""), null);
			return address;
		}

		private static void WriteAddress(string key, Address address)
		{
			foreach (string field in AddressFields)
				Cfg.SetString(key, field, (string)typeof(Address).GetProperty(field).GetValue(address, null) ?? "");
		}
	}
}
