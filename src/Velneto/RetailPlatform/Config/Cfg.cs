using System;
using System.Globalization;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Config
{
	/// <summary>
	/// Static access to the configuration, registry style: Cfg.GetX(@"Key\Sub", "ValueName", default).
	/// The first part of the key path names the configuration set (a ConfigSetDef of master.xml), the rest
	/// is the key inside that set. Everything goes through the one ConfigManager; values are kept as
	/// strings (numbers in invariant culture). A value that is missing or does not parse gives the default.
	/// </summary>
	public static class Cfg
	{
		private const string CFG_LOG_NAME = "Velneto.RetailPlatform.Config::Cfg";

		/// <summary>
		/// The configuration manager behind Cfg.
		/// </summary>
		public static IConfigManager CfgMgr
		{
			get { return ConfigManager.Instance; }
		}

		// Set when the manager could not be made: the system base stays what it was, so it is not tried again.
		private static bool mNoManager;

		// The manager, or null when there is none (no master.xml): then every key is missing.
		private static IConfigManager Mgr
		{
			get
			{
				if (mNoManager)
				{
					return null;
				}
				try
				{
					return ConfigManager.Instance;
				}
				catch (Exception e1)
				{
					mNoManager = true;
					GlobalEventLogger.GlobalLogger.LogEvent(CFG_LOG_NAME, EventSeverity.Error, EventCategory.ControlFlow,
						"Configuration manager not available, every configuration value is missing: " + e1.Message);
					return null;
				}
			}
		}

		#region configuration sets

		public static void ReloadConfigSet(string cfgSetName)
		{
			CfgMgr.ReloadConfigSet(cfgSetName);
		}

		public static void ChangeConfigSetLocation(string cfgSetName, string newLocation)
		{
			CfgMgr.ChangeConfigSetLocation(cfgSetName, newLocation);
		}

		#endregion

		#region keys and values

		public static bool KeyExists(string keypath)
		{
			IConfigManager mgr = Mgr;
			return mgr != null && mgr.KeyExists(keypath);
		}

		public static bool ValueExists(string keypath, string valuename)
		{
			IConfigManager mgr = Mgr;
			return mgr != null && mgr.ValueExists(keypath, valuename);
		}

		public static string[] GetSubKeyNames(string keypath)
		{
			IConfigManager mgr = Mgr;
			string[] names = mgr == null ? null : mgr.GetSubKeyNames(keypath);
			return names == null ? new string[0] : names;
		}

		public static string[] GetValueNames(string keypath)
		{
			IConfigManager mgr = Mgr;
			string[] names = mgr == null ? null : mgr.GetValueNames(keypath);
			return names == null ? new string[0] : names;
		}

		public static bool CreateSubKey(string keypath, string subkeyname)
		{
			IConfigManager mgr = Mgr;
			return mgr != null && mgr.CreateSubKey(keypath, subkeyname);
		}

		public static bool DeleteKey(string keypath)
		{
			IConfigManager mgr = Mgr;
			return mgr != null && mgr.DeleteKey(keypath);
		}

		public static bool DeleteValue(string keypath, string valuename)
		{
			IConfigManager mgr = Mgr;
			return mgr != null && mgr.DeleteValue(keypath, valuename);
		}

		#endregion

		#region strings

		public static string GetString(string keypath, string valuename)
		{
			return GetString(keypath, valuename, null);
		}

		public static string GetString(string keypath, string valuename, string defaultval)
		{
			IConfigManager mgr = Mgr;
			return mgr == null ? defaultval : mgr.GetValue(keypath, valuename, defaultval);
		}

		public static bool SetString(string keypath, string valuename, string val)
		{
			IConfigManager mgr = Mgr;
			return mgr != null && mgr.SetValue(keypath, valuename, val);
		}

		#endregion

		#region numbers and booleans

		public static int GetInt(string keypath, string valuename)
		{
			return GetInt(keypath, valuename, 0);
		}

		public static int GetInt(string keypath, string valuename, int defaultval)
		{
			int val;
			return int.TryParse(GetString(keypath, valuename), NumberStyles.Integer, CultureInfo.InvariantCulture, out val) ? val : defaultval;
		}

		public static bool SetInt(string keypath, string valuename, int val)
		{
			return SetString(keypath, valuename, val.ToString(CultureInfo.InvariantCulture));
		}

		public static long GetLong(string keypath, string valuename)
		{
			return GetLong(keypath, valuename, 0);
		}

		public static long GetLong(string keypath, string valuename, long defaultval)
		{
			long val;
			return long.TryParse(GetString(keypath, valuename), NumberStyles.Integer, CultureInfo.InvariantCulture, out val) ? val : defaultval;
		}

		public static bool SetLong(string keypath, string valuename, long val)
		{
			return SetString(keypath, valuename, val.ToString(CultureInfo.InvariantCulture));
		}

		public static byte GetByte(string keypath, string valuename)
		{
			return GetByte(keypath, valuename, 0);
		}

		public static byte GetByte(string keypath, string valuename, byte defaultval)
		{
			byte val;
			return byte.TryParse(GetString(keypath, valuename), NumberStyles.Integer, CultureInfo.InvariantCulture, out val) ? val : defaultval;
		}

		public static double GetDouble(string keypath, string valuename)
		{
			return GetDouble(keypath, valuename, 0.0);
		}

		public static double GetDouble(string keypath, string valuename, double defaultval)
		{
			double val;
			return double.TryParse(GetString(keypath, valuename), NumberStyles.Float, CultureInfo.InvariantCulture, out val) ? val : defaultval;
		}

		public static bool SetDouble(string keypath, string valuename, double val)
		{
			return SetString(keypath, valuename, val.ToString("R", CultureInfo.InvariantCulture));
		}

		public static float GetFloat(string keypath, string valuename)
		{
			return GetFloat(keypath, valuename, 0.0f);
		}

		public static float GetFloat(string keypath, string valuename, float defaultval)
		{
			float val;
			return float.TryParse(GetString(keypath, valuename), NumberStyles.Float, CultureInfo.InvariantCulture, out val) ? val : defaultval;
		}

		public static bool SetFloat(string keypath, string valuename, float val)
		{
			return SetString(keypath, valuename, val.ToString("R", CultureInfo.InvariantCulture));
		}

		// "true"/"false" in any case, or a number (not 0 is true)
		private static bool TryParseBool(string s, out bool val)
		{
			if (bool.TryParse(s, out val))
			{
				return true;
			}
			int i;
			if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
			{
				val = i != 0;
				return true;
			}
			return false;
		}

		public static bool GetBool(string keypath, string valuename)
		{
			return GetBool(keypath, valuename, false);
		}

		public static bool GetBool(string keypath, string valuename, bool defaultval)
		{
			bool val;
			return TryParseBool(GetString(keypath, valuename), out val) ? val : defaultval;
		}

		public static bool SetBool(string keypath, string valuename, bool val)
		{
			return SetString(keypath, valuename, val ? "true" : "false");
		}

		/// <summary>
		/// True when the value exists and reads as a boolean.
		/// </summary>
		public static bool IsValidBool(string keypath, string valuename)
		{
			bool val;
			return TryParseBool(GetString(keypath, valuename), out val);
		}

		#endregion

		#region passwords

		/// <summary>
		/// Reads a value stored by SetPassword and gives it back in clear.
		/// </summary>
		public static string GetPassword(string keypath, string valuename)
		{
			string encrypted = GetString(keypath, valuename);
			return string.IsNullOrEmpty(encrypted) ? encrypted : DecryptPassword(encrypted);
		}

		/// <summary>
		/// Stores a value encrypted.
		/// </summary>
		public static bool SetPassword(string keypath, string valuename, string password)
		{
			string encrypted = password == null ? null : ConfigUtil.EncryptString(password, ConfigUtil.pwdcomp, ConfigUtil.encsalt);
			return SetString(keypath, valuename, encrypted);
		}

		/// <summary>
		/// Decrypts a text encrypted the way SetPassword stores passwords.
		/// </summary>
		public static string DecryptPassword(string encrypted)
		{
			return ConfigUtil.DecryptString(encrypted, ConfigUtil.pwdcomp, ConfigUtil.encsalt);
		}

		#endregion
	}
}
