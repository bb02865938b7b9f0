using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// The retailer's information (store name, address, K-number, country code...) that setup asks for.
	/// Each field is defined under configuration RetailerSettings\Definitions\&lt;field&gt;, in the order shown:
	///   KeyPath      the key the value is kept under (e.g. RetailerSettingsValues\RetailerInfo)
	///   KeyName      the value name (the field's name when not given)
	///   DatabaseKey  its label's text key
	///   Required     True when setup may not be left without it
	///   MaxLength    its longest length (0: no limit)
	///   ValidateError the text key shown when the entry is refused
	///   DoCloudUpdateIfChanged True when a change must be sent to the cloud
	/// </summary>
	public static class RetailerSettings
	{
		private const string DefinitionsKey = @"RetailerSettings\Definitions";

		/// <summary>
		/// The field being validated or saved.
		/// </summary>
		public static string CurrentKeyName { get; set; }

		/// <summary>
		/// The value being saved.
		/// </summary>
		public static string Value { get; set; }

		/// <summary>
		/// Every defined field, in order.
		/// </summary>
		public static RetailerSettingsDefinition[] Available
		{
			get
			{
				List<RetailerSettingsDefinition> list = new List<RetailerSettingsDefinition>();
				foreach (string fieldName in Cfg.GetSubKeyNames(DefinitionsKey))
				{
					list.Add(RetailerSettingsDefinition.FromDefinition(DefinitionsKey + "\\" + fieldName, fieldName));
				}
				return list.ToArray();
			}
		}

		/// <summary>
		/// The field of that value name (any case); null when there is none.
		/// </summary>
		public static RetailerSettingsDefinition LookUpRetailerDefinition(string keyName)
		{
			foreach (RetailerSettingsDefinition definition in Available)
			{
				if (string.Equals(definition.KeyName, keyName, StringComparison.OrdinalIgnoreCase))
				{
					return definition;
				}
			}
			return null;
		}

		/// <summary>
		/// True when every required field has a value.
		/// </summary>
		public static bool RequiredFieldsFilledIn()
		{
			foreach (RetailerSettingsDefinition definition in Available)
			{
				if (definition.Required && definition.KeyValue.Trim().Length == 0)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// One field of the retailer's information.
		/// </summary>
		public class RetailerSettingsDefinition
		{
			/// <summary>
			/// A field that is not defined: the value keyName under keyPath.
			/// </summary>
			public RetailerSettingsDefinition(string keyName, string keyPath)
			{
				KeyName = keyName;
				KeyPath = keyPath;
				DatabaseKey = "";
				ValidateError = "";
				CurrentValue = KeyValue;
			}

			internal static RetailerSettingsDefinition FromDefinition(string definitionKey, string fieldName)
			{
				RetailerSettingsDefinition definition = new RetailerSettingsDefinition(
					Cfg.GetString(definitionKey, "KeyName", fieldName),
					Cfg.GetString(definitionKey, "KeyPath", @"RetailerSettingsValues\RetailerInfo"));
				definition.DatabaseKey = Cfg.GetString(definitionKey, "DatabaseKey", "");
				definition.Required = Cfg.GetBool(definitionKey, "Required", false);
				definition.MaxLength = Cfg.GetInt(definitionKey, "MaxLength", 0);
				definition.ValidateError = Cfg.GetString(definitionKey, "ValidateError", "");
				definition.DoCloudUpdateIfChanged = Cfg.GetBool(definitionKey, "DoCloudUpdateIfChanged", false);
				return definition;
			}

			public string KeyName { get; private set; }
			public string KeyPath { get; private set; }
			public string DatabaseKey { get; private set; }
			public bool Required { get; private set; }
			public int MaxLength { get; private set; }
			public string ValidateError { get; private set; }
			public bool DoCloudUpdateIfChanged { get; private set; }

			/// <summary>
			/// The value as configured.
			/// </summary>
			public string KeyValue
			{
				get { return Cfg.GetString(KeyPath, KeyName, ""); }
			}

			/// <summary>
			/// The value as entered (the configured one until changed).
			/// </summary>
			public string CurrentValue { get; set; }

			/// <summary>
			/// Whether value may be saved for the field node: not empty when required, not too long.
			/// </summary>
			public bool doValidateClass(string value, RetailerSettingsDefinition node)
			{
				value = value ?? "";
				if (node.Required && value.Trim().Length == 0)
				{
					return false;
				}
				return node.MaxLength <= 0 || value.Length <= node.MaxLength;
			}

			/// <summary>
			/// Saves value as the configured value of the field node.
			/// </summary>
			public void doPostProcess(string value, RetailerSettingsDefinition node)
			{
				Cfg.SetString(node.KeyPath, node.KeyName, value ?? "");
			}
		}
	}
}
