/*
 * Reads and writes values under HKEY_LOCAL_MACHINE, resolving every key path relative to the
 * SOFTWARE\Velneto\Kiosk base through MakeFullKey. Each method opens its own key and closes it
 * before returning. Save writes a hashtable of key paths and value tables out as REGEDIT4 text.
 */
using System;
using System.Collections;
using Microsoft.Win32;
using System.IO;

namespace Velneto.PM.PlatformConversionModule
{
	public class RegistryAccessor
	{
		public static readonly string BASE_PATH_REG_KEY = "SOFTWARE\\Velneto\\Kiosk";
		public RegistryAccessor()
		{
		}

		/// <summary>
		/// Returns -1 for a missing key, a missing value, or text that is not an integer, so a
		/// stored -1 cannot be told apart from these cases.
		/// </summary>
		public static int GetInt(string keypath, string valuename)
		{
			int retVal = 0;
			try
			{
				string val = GetValue(keypath, valuename);
				if (val == null)
				{
					return -1;
				}
				retVal = int.Parse(val);

				return retVal;
			}
			catch (Exception ex)
			{
				return -1;
			}
		}

		public static string GetValue(string keypath, string valuename)
		{
			string fullkey = MakeFullKey(keypath);
			RegistryKey key = Registry.LocalMachine.OpenSubKey(fullkey);
			if (key == null)
			{
				return null;
			}

			object val = key.GetValue(valuename);
			key.Close();
			if (val == null)
			{
				return null;
			}

			return val.ToString();

		}

		/// <summary>
		/// Uses regkey as the root instead of HKEY_LOCAL_MACHINE, but still prefixes the base path.
		/// </summary>
		public static string  GetValue(RegistryKey regkey, string keypath, string valuename)
		{
			string fullkey = MakeFullKey(keypath);
			RegistryKey key = regkey.OpenSubKey(fullkey);
			if (key == null)
			{
				return null;
			}

			object val = key.GetValue(valuename);
			key.Close();
			if (val == null)
			{
				return null;
			}


            return val.ToString();
		}

		/// <summary>
		/// A missing value is written back with the default, so reading through this overload
		/// creates the value.
		/// </summary>
		public static string GetValue(string keypath, string valuename, string defaultval)
		{
			string retVal = GetValue(keypath, valuename);
			if ( retVal == null)
			{
				SetValue(keypath, valuename, defaultval);
				retVal = defaultval;
			}

			return retVal;
		}

		/// <summary>
		/// Creates the key if it is absent. An existing integer value keeps its integer type, so
		/// val must then be integer text, because int.Parse runs outside the try.
		/// </summary>
		public static bool SetValue(string keypath, string valuename, string val)
		{
			string fullkey = MakeFullKey(keypath);
			RegistryKey key = Registry.LocalMachine.CreateSubKey(fullkey);
			if (key == null)
			{
				string.Format("Unable to create key -- {0}", fullkey);
				return false;
			}

			// If you don't know what type this value is then just set the
			// string
			object originalVal = key.GetValue(valuename);
			object newval;
			if (originalVal != null && originalVal is int)
			{
				newval = int.Parse(val);
			}
			else
			{
				newval = val;
			}

			try
			{
				key.SetValue(valuename, newval);
				key.Close();
			}
			catch
			{
				key.Close();
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns null when the key does not exist.
		/// </summary>
		public static string[] GetSubKeyNames(string keypath)
		{
			string [] retVal = null;
			string fullkey = MakeFullKey(keypath);
			RegistryKey key = Registry.LocalMachine.OpenSubKey(fullkey);
			if (key != null)
			{
				retVal = key.GetSubKeyNames();
				key.Close();
			}

			return retVal;
		}

		public static string[] GetValueNames(string keypath)
		{
			string fullkey = MakeFullKey(keypath);
			RegistryKey key = Registry.LocalMachine.OpenSubKey(fullkey);
			if (key == null)
			{
				return null;
			}
			string[] valnames = key.GetValueNames();
			key.Close();
			return valnames;
		}

		public static bool KeyExists(string keypath)
		{
			string fullkey = MakeFullKey(keypath);
			RegistryKey key = Registry.LocalMachine.OpenSubKey(fullkey);
			bool retVal = (key != null);
			if ( key != null)
			{
				key.Close();
			}

			return retVal;
		}

		public static bool CreateSubKey(string keypath, string subkeyname)
		{
			string fullKey = Path.Combine(MakeFullKey(keypath), subkeyname);
			RegistryKey key = Registry.LocalMachine.CreateSubKey(fullKey);
			if (key != null)
			{
				key.Close();
			}

			return (key != null);
		}

		public static bool ValueExists(string keypath, string valuename)
		{
			string fullkey = MakeFullKey(keypath);
			RegistryKey key = Registry.LocalMachine.OpenSubKey(fullkey);
			if (key == null)
			{
				return false;
			}

			object val = key.GetValue(valuename);
			bool retVal = (val != null);
			key.Close();
			return retVal;
		}

		/// <summary>
		/// Writes the REGEDIT4 header, then for each string key a blank line and
		/// [HKEY_LOCAL_MACHINE\full path]. Int values are written as eight hex digits, so 1 becomes
		/// dword:00000001. String values have their backslashes doubled, so C:\a becomes "C:\\a".
		/// The writer is closed before any exception is rethrown.
		/// </summary>
		public static void Save(Hashtable ht, string filename)
		{
			StreamWriter sw = null;
			try
			{
				sw = new StreamWriter(filename, false);

				sw.WriteLine("REGEDIT4");

				foreach (object regkey in ht.Keys)
				{
					string key = regkey as string;
					if (key != null)
					{
						sw.WriteLine();
						string path = MakeFullKey(key);
						sw.WriteLine("[HKEY_LOCAL_MACHINE\\" + path + "]");

						Hashtable values = ht[key] as Hashtable;
						if (values == null)
						{
							// The break ends the whole export, not just this key, so later entries
							// are not written.
							break;
						}

						foreach (object regval in values.Keys)
						{
							string val = regval as String;
							object val2 = values[val];
							if (val2.GetType().ToString().Equals("System.Int32"))
							{
								sw.WriteLine("\"" + val + "\"=dword:" + ((int)val2).ToString("x8"));
							}
							else
							{
								string val3 = val2 as string;

								// For paths, we need to escape the backslashes with backslash.
								val3 = val3.Replace("\\", "\\\\");
								sw.WriteLine("\"" + val + "\"=\"" + val3 + "\"");
							}
						}
					}

				}
				sw.Close();
			}
			catch (Exception ex)
			{
				if (sw != null)
				{
					sw.Close();
				}
				throw;
			}
		}

		/// <summary>
		/// Strips a leading backslash, because Path.Combine returns a rooted second argument on its
		/// own and would drop the base. For example, "\Enablers" becomes
		/// SOFTWARE\Velneto\Kiosk\Enablers.
		/// </summary>
		static string MakeFullKey(string partialkey)
		{
			// Make sure the partial key is something valid.
			if (partialkey == null || partialkey.Length == 0)
			{
				return BASE_PATH_REG_KEY;
			}

			// Make sure the root of the partial key doesn't already have the base path
			if (partialkey[0] == '\\')
			{
				return Path.Combine(BASE_PATH_REG_KEY, partialkey.Substring(1));
			}
			else
			{
				return Path.Combine(BASE_PATH_REG_KEY, partialkey);
			}
		}
	}
}
