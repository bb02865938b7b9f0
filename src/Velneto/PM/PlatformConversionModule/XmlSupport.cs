using System;
using System.IO;
using System.Xml;
using System.Collections;


namespace Velneto.PM.PlatformConversionModule
{
	/// <summary>
	/// XmlSupport provides a little wrap-around for getting values from the various
	/// XML file types
	/// </summary>
	public class XmlSupport
	{
		/// <summary>
		/// A cache of any read in file (currently only one can be read in at a time).
		/// </summary>
		private static Hashtable m_root = null;

		/// <summary>
		/// Flag for whether the file was ever read in
		/// </summary>
		private static bool m_initialized = false;

		/// <summary>
		/// Lock object guarding the reading of a file.
		/// </summary>
		private static readonly Padlock padlock = new Padlock();

		private class Padlock
		{
		}

		/// <summary>
		/// The kinds of XML files that can be read.
		/// </summary>
		public enum FileTypes
		{
			SysConfig,
			CfgExport,
			ProductList,
			EnablerList,
			Usermode,
			ProductCodeList
		}

		/// <summary>
		/// Returns all the value names for a specific path name
		/// </summary>
		/// <param name="keypath">
		/// A path to the specifc part of the XML file.
		/// </param>
		/// <returns>
		/// An array of value names that match the path (empty array if path does not exist)
		/// </returns>
		public static string[] GetValueNames ( string keypath )
		{
			Hashtable ht = FindHashtable ( keypath, false );
			if ( ht == null ) return new string[0];

			ArrayList vals = new ArrayList();
			lock ( ht.SyncRoot )
			{ // value names are any keys that do not map to a table
				foreach ( string key in ht.Keys )
				{
					Hashtable val = ht[key] as Hashtable;
					if ( val == null ) vals.Add ( key );
				}
			}
			string[] ret = new string[vals.Count];
			vals.CopyTo ( 0, ret, 0, vals.Count );
			return ret;
		}

		/// <summary>
		/// Gets the value of a specific value name in a specific path.
		/// </summary>
		/// <param name="keypath">
		/// Pathname of requested value.
		/// </param>
		/// <param name="valuename">
		/// Valuename of the requested value
		/// </param>
		/// <returns>
		/// The string corresponding to the value, null if it does not exist
		/// </returns>
		public static string GetValue ( string keypath, string valuename )
		{
			Hashtable ht = FindHashtable ( keypath, false );
			if ( ht == null ) return null;
			Object val = ht[valuename];
			if ( val == null || val is Hashtable ) return null;
			return val.ToString();
		}

		/// <summary>
		/// Gets the value of a specific value name in a specific path.
		/// Will return the default value if not set.
		/// </summary>
		public static string GetValue(string keypath, string valuename, string defaultval)
		{
			string val = XmlSupport.GetValue(keypath, valuename);
			if (val == null)
			{
				XmlSupport.SetValue(keypath, valuename, defaultval);
				return defaultval;
			}
			return val;
		}

		/// <summary>
		/// Sets the value of a specific value name in a specific path.
		/// </summary>
		/// <param name="keypath">
		/// Pathname of requested value.
		/// </param>
		/// <param name="valuename">
		/// Valuename of the requested value
		/// </param>
		/// <param name="val">
		/// String to write as the value
		/// </param>
		/// <returns>
		/// Always false.
		/// </returns>
		public static bool SetValue ( string keypath, string valuename, string val )
		{
			Hashtable ht = FindHashtable ( keypath, true );
			Object o = ht[valuename];
			ht[valuename] = o;
			ht[valuename] = val;
			return false;

		}


		/// <summary>
		/// Returns all the key names for a specific path name
		/// </summary>
		/// <param name="keypath">
		/// A path to the specifc part of the XML file.
		/// </param>
		/// <returns>
		/// An array of key names that match the path (empty array if path does not exist)
		/// </returns>
		public static string[] GetSubKeyNames ( string keypath )
		{
			Hashtable ht = FindHashtable ( keypath, false );
			if ( ht == null ) return new string[0];

			ArrayList vals = new ArrayList();
			lock ( ht.SyncRoot )
			{ // key names are keys that has subtables
				foreach ( string key in ht.Keys )
				{
					Hashtable val = ht[key] as Hashtable;
					if ( val != null ) vals.Add ( key );
				}
			}
			string[] ret = new string[vals.Count];
			vals.CopyTo ( 0, ret, 0, vals.Count );
			return ret;
		}

		/// <summary>
		/// Determines if a path exists
		/// </summary>
		/// <param name="keypath">
		/// Path to the key
		/// </param>
		/// <returns>
		/// True if the key exists, false if it does not exist
		/// </returns>
		public static bool KeyExists ( string keypath )
		{
			return null != FindHashtable ( keypath, false );
		}

		/// <summary>
		/// Determines if a value exists
		/// </summary>
		/// <param name="keypath">
		/// Pathname of requested value (does not need to exist)
		/// </param>
		/// <param name="valuename">
		/// Valuename of the requested value
		/// </param>
		/// <returns>
		/// True if the value exists, false if it does not exist
		/// </returns>
		public static bool ValueExists ( string keypath, string valuename )
		{
			return GetValue ( keypath, valuename ) != null;
		}

		/// <summary>
		/// Opens up an XML file and deserializes it for reading.
		/// A missing or unreadable file leaves nothing loaded.
		/// </summary>
		/// <param name="filename">
		/// An XML file.  The xml file itself must have the exact structure as used
		/// by the XmlWriter.
		/// </param>
		private static void Initialize(string filename)
		{
			lock ( padlock )
			{
				XmlDocument doc = new XmlDocument();
				if (File.Exists(filename))
				{
					try
					{
						doc.Load(filename);
						m_root = ConfigTableSerializer.Serialize(doc);
						m_initialized = true;
					} catch (Exception)
					{
						m_root = null;
					}
				}
				else
				{
					m_root = null;
				}
			}
		}

		/// <summary>
		/// Sets what FileTypes will be used by the Serializer
		/// </summary>
		/// <param name="type">The kind of file to read</param>
		/// <param name="filename">The file to read</param>
		/// <returns>Whether a file was ever read in</returns>
		public static bool Initialize(FileTypes type, String filename)
		{
			switch (type)
			{
				case FileTypes.SysConfig:
					ConfigTableSerializer.setHeader("SystemConfiguration");
					ConfigTableSerializer.setKeyString("AddKey");
					ConfigTableSerializer.setValueString("AddValue");
					break;
				case FileTypes.CfgExport:
					ConfigTableSerializer.setHeader("CfgExport");
					ConfigTableSerializer.setKeyString("AddKey");
					ConfigTableSerializer.setValueString("AddValue");
					break;
				case FileTypes.ProductList:
					ConfigTableSerializer.setHeader("ProductsEnabled");
					ConfigTableSerializer.setKeyString("Destination");
					ConfigTableSerializer.setValueString("Value");
					break;
				case FileTypes.EnablerList:
					ConfigTableSerializer.setHeader("EnablerList");
					ConfigTableSerializer.setKeyString("Key");
					ConfigTableSerializer.setValueString("Value");
					break;
				case FileTypes.Usermode:
					ConfigTableSerializer.setHeader("UserModeSettings");
					ConfigTableSerializer.setKeyString("AddKey");
					ConfigTableSerializer.setValueString("AddValue");
					break;
				case FileTypes.ProductCodeList:
					ConfigTableSerializer.setHeader("ProductCodes");
					ConfigTableSerializer.setKeyString("Key");
					ConfigTableSerializer.setValueString("Value");
					break;
			}
			Initialize(filename);
			return m_initialized;
		}

		/// <summary>
		/// Serializes a System.Collections.Hashtable in the format expected by the XmlReader.
		/// </summary>
		/// <param name="ht">
		/// The hashtable to serialize as read in from the Xml Reader.
		/// </param>
		/// <param name="filename">
		/// The file to save to, overwrites any that already exist.
		/// </param>
		/// <returns>
		/// True on success, false on failure.
		/// </returns>
		public static bool Save ( Hashtable ht, string filename )
		{
			try
			{
				if (ht.Count > 0)
				{
					XmlDocument doc = ConfigTableSerializer.Serialize ( ht );
					ConversionSupport.SaveFile ( doc, filename );
				}
			} catch ( Exception )
			{
				return false;
			}
			return true;
			
		}

		public static Hashtable Read(String filename)
		{
			try
			{
				Initialize(filename);
				return m_root;
			} catch (Exception)
			{ 
				return null;
			}

		}

		private static Hashtable FindHashtable ( string keypath )
		{
			return FindHashtable ( keypath, false );
		}

		/// <summary>
		/// Takes a path name in paying attention to how to break it.
		/// </summary>
		/// <param name="keypath">
		/// Path name to the key that you want.
		/// </param>
		/// <param name="create">
		/// Create a key path to the key you pointed at if it does not already exist.
		/// </param>
		/// <returns>
		/// Null on error (key does not exist and you requested not to create it), pointer to the hashtable (in root) corresponding to group at the path.
		/// </returns>
		private static Hashtable FindHashtable ( string keypath, bool create )
		{
			if ( keypath == null || keypath.Length == 0 )
			{
				return m_root; // null string, root is the base
			}

			string root = "";
			string remainder = keypath; // the first call to break will break keypath out

			Hashtable ht = m_root;
			if ( ht == null ) return null;

			while ( remainder != null )
			{
				BreakPath ( remainder, ref root, ref remainder );
				Hashtable val = ht[root] as Hashtable; // does the current hashtable contain a hashtable at the root path?
				if ( val == null && ! create ) return null;

				if (val == null) if ( create )
				{ // if val is null and we want to create
					ht[root] = (val = new Hashtable());
				}
				ht = val;
			}

			return ht;
			
		}

		public static void BreakPath(string path, ref string root, ref string remainder)
		{
			// Remove all leading and trailing backslashes
			while (path.Length > 0 && path[0] == '\\') path = path.Substring(1);
			while (path.Length > 0 && path[path.Length - 1] == '\\')
				path = path.Substring(0, path.Length - 1);

			if (path.Length == 0)
			{ // no root and no remainder, done.
				root = null;
				remainder = null;
				return;
			}

			// the first thing in the string up to the first backslash is a root
			int i = path.IndexOf('\\');
			if (i < 0)
			{ // no backslash
				root = path;
				remainder = null;
				return;
			}
			else
			{
				
				root = path.Substring(0, i);
				remainder = path.Substring(i + 1);
			}

		}

	}

	
}
