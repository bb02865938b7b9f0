/*
 * Maps key paths onto a folder tree of XML files and hands each path to the XmlDocConfigSet of the
 * file that holds it. FindFile splits the path, looks for the longest leading part that names an
 * existing .xml file, and returns that file's set with the rest of the path. Paths that no file
 * holds are treated as folders. A file set is created once per file name and kept in m_files, with
 * a copy of this set's definition pointing at the file. Values live only inside files; folders
 * carry only sub keys.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Velneto.RetailPlatform.Config
{
	/// <summary>
	/// The "XmlFolder" configuration set: a folder (the Location of its ConfigSetDef) whose XML files, in it and in its
	/// sub-folders, are keys. Key path "Music\ModuleData\ModuleItems" is key "ModuleItems" of the file
	/// Music/ModuleData.xml, an "Xml" set (XmlDocConfigSet) of its own; the sub-keys of a folder are its sub-folders and
	/// its XML files. The module manager keeps one ModuleData.xml per module this way (set "Modules").
	/// </summary>
	public class XmlFolderConfigSet : IConfigSet, IConfigSetReader, IConfigSetWriter, IConfigSetDefinable, IConfigSetKeyAttributeReader
	{
		private const string XML_EXTENSION = ".xml";

		private readonly object m_lock = new object();
		/// <summary>
		/// Cache of opened files keyed by full file name, case insensitive; it is only touched
		/// under m_lock.
		/// </summary>
		private readonly Dictionary<string, XmlDocConfigSet> m_files = new Dictionary<string, XmlDocConfigSet>(StringComparer.OrdinalIgnoreCase);
		private ConfigSetDef m_definition;
		private string m_folder;

		public ConfigSetDef Definition
		{
			get { return m_definition; }
			set
			{
				m_definition = value;
				// Only the folder is recorded here; no file is opened until a path reaches it.
				m_folder = PathAccessor.Qualify(value.Location);
			}
		}

		private static string[] Split(string keypath)
		{
			// Both separators are accepted and empty parts are dropped: "\Music//ModuleData\"
			// gives Music and ModuleData, while null or "" gives no parts.
			return (keypath ?? "").Split(new char[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
		}

		/// <summary>
		/// The file set that holds keypath (the longest leading part of it that names an XML file) and the rest of the
		/// path inside that file; null when no file holds it.
		/// </summary>
		private XmlDocConfigSet FindFile(string keypath, out string rest)
		{
			string[] parts = Split(keypath);
			// The longest match is tried first: for Music\ModuleData\ModuleItems it tries
			// Music/ModuleData/ModuleItems.xml, then Music/ModuleData.xml (rest ModuleItems), then
			// Music.xml. When the whole path names a file, rest is "" and refers to that file's
			// top node; an empty path finds nothing.
			for (int count = parts.Length; count > 0; count--)
			{
				string fileName = Path.Combine(m_folder, string.Join(Path.DirectorySeparatorChar.ToString(), parts, 0, count)) + XML_EXTENSION;
				if (File.Exists(fileName))
				{
					rest = string.Join("\\", parts, count, parts.Length - count);
					lock (m_lock)
					{
						XmlDocConfigSet file;
						if (!m_files.TryGetValue(fileName, out file))
						{
							file = new XmlDocConfigSet();
							ConfigSetDef definition = new ConfigSetDef();
							definition.Name = m_definition.Name;
							definition.SetType = m_definition.SetType;
							definition.Access = m_definition.Access;
							definition.Options = m_definition.Options;
							definition.Location = fileName;
							// Setting Definition makes the file set load its file now.
							file.Definition = definition;
							m_files[fileName] = file;
						}
						return file;
					}
				}
			}
			rest = null;
			return null;
		}

		private string FolderOf(string keypath)
		{
			string[] parts = Split(keypath);
			// An empty path is the set's own folder.
			return parts.Length == 0 ? m_folder : Path.Combine(m_folder, string.Join(Path.DirectorySeparatorChar.ToString(), parts));
		}

		#region IConfigSetReader Members

		public string[] GetSubKeyNames(string keypath)
		{
			string rest;
			XmlDocConfigSet file = FindFile(keypath, out rest);
			if (file != null)
			{
				return file.GetSubKeyNames(rest);
			}
			string folder = FolderOf(keypath);
			List<string> names = new List<string>();
			if (Directory.Exists(folder))
			{
				// Sub-folders come first, then XML file names without extension; a folder and an
				// XML file with the same name both appear.
				foreach (string subFolder in Directory.GetDirectories(folder))
				{
					names.Add(Path.GetFileName(subFolder));
				}
				foreach (string xmlFile in Directory.GetFiles(folder, "*" + XML_EXTENSION))
				{
					names.Add(Path.GetFileNameWithoutExtension(xmlFile));
				}
			}
			return names.ToArray();
		}

		public string[] GetValueNames(string keypath)
		{
			string rest;
			XmlDocConfigSet file = FindFile(keypath, out rest);
			// Folders hold no values, so a path that no file holds has none.
			return file == null ? new string[0] : file.GetValueNames(rest);
		}

		public bool KeyExists(string keypath)
		{
			string rest;
			XmlDocConfigSet file = FindFile(keypath, out rest);
			return file != null ? file.KeyExists(rest) : Directory.Exists(FolderOf(keypath));
		}

		public bool ValueExists(string keypath, string valuename)
		{
			string rest;
			XmlDocConfigSet file = FindFile(keypath, out rest);
			return file != null && file.ValueExists(rest, valuename);
		}

		public string GetValue(string keypath, string valuename)
		{
			string rest;
			XmlDocConfigSet file = FindFile(keypath, out rest);
			return file == null ? null : file.GetValue(rest, valuename);
		}

		public string GetValue(string keypath, string valuename, string defaultdata)
		{
			string value = GetValue(keypath, valuename);
			return value == null ? defaultdata : value;
		}

		#endregion

		#region IConfigSetWriter Members

		public bool SetValue(string keypath, string valuename, string data)
		{
			string rest;
			XmlDocConfigSet file = FindFile(keypath, out rest);
			// A value can only be written into an existing file; no file is created, so otherwise
			// the call returns false.
			return file != null && file.SetValue(rest, valuename, data);
		}

		public bool CreateSubKey(string keypath, string subkeyname)
		{
			string rest;
			XmlDocConfigSet file = FindFile(keypath, out rest);
			if (file != null)
			{
				return file.CreateSubKey(rest, subkeyname);
			}
			// Outside files a sub key becomes a new folder, not an XML file; CreateDirectory does
			// nothing when the folder already exists.
			Directory.CreateDirectory(Path.Combine(FolderOf(keypath), subkeyname));
			return true;
		}

		public bool DeleteValue(string keypath, string valuename)
		{
			string rest;
			XmlDocConfigSet file = FindFile(keypath, out rest);
			return file != null && file.DeleteValue(rest, valuename);
		}

		public bool DeleteKey(string keypath)
		{
			string rest;
			XmlDocConfigSet file = FindFile(keypath, out rest);
			if (file != null)
			{
				// A path naming a whole file gives rest "", which XmlDocConfigSet refuses to
				// delete, so a file is never removed this way.
				return file.DeleteKey(rest);
			}
			string folder = FolderOf(keypath);
			if (Directory.Exists(folder))
			{
				// A folder key is removed recursively with every file in it, and a missing folder
				// still returns true.
				Directory.Delete(folder, true);
			}
			return true;
		}

		#endregion

		#region IConfigSetKeyAttributeReader Members

		public bool KeyAttributeExists(string keypath, string attributeName)
		{
			string rest;
			XmlDocConfigSet file = FindFile(keypath, out rest);
			return file != null && file.KeyAttributeExists(rest, attributeName);
		}

		public bool GetKeyAttributeValue(string keypath, string attributeName, out string attributeValue)
		{
			string rest;
			XmlDocConfigSet file = FindFile(keypath, out rest);
			if (file == null)
			{
				attributeValue = null;
				return false;
			}
			return file.GetKeyAttributeValue(rest, attributeName, out attributeValue);
		}

		public Dictionary<string, string> GetKeyAttributes(string keypath)
		{
			string rest;
			XmlDocConfigSet file = FindFile(keypath, out rest);
			// A path that no file holds gives an empty dictionary, while a missing key inside a
			// file gives null from XmlDocConfigSet.
			return file == null ? new Dictionary<string, string>() : file.GetKeyAttributes(rest);
		}

		#endregion
	}
}
