/*
 * Keeps one XML configuration file in memory as an XmlDocument and answers reads and writes on it
 * by key path. Setting Definition loads the file through Load. Until then the set holds an empty
 * document, and writes stay in memory because Save has no file name. Every writer changes the
 * document and then calls Save under the same lock, so each change is written out at once unless a
 * SuspendAutoSave command has arrived. ResumeAutoSave then writes the accumulated changes. Key
 * nodes are found with FindKeyNode, and FindChild and ChildNames look only at direct element
 * children that carry a Name attribute.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Config
{
	/// <summary>
	/// The "Xml" configuration set: one XML file, named by the Location of its ConfigSetDef, of the form
	/// <code>
	/// &lt;Configuration&gt;
	///   &lt;Key Name="SessionManager"&gt;
	///     &lt;Value Name="UIPListener"&gt;true&lt;/Value&gt;
	///   &lt;/Key&gt;
	/// &lt;/Configuration&gt;
	/// </code>
	/// Key paths are relative to the set ("" or null is the Configuration node); keys nest as Key elements,
	/// values are Value elements, other attributes of a Key are its key attributes. Every change is saved at once
	/// (unless auto save is suspended by a configset command).
	/// </summary>
	public class XmlDocConfigSet : IConfigSet, IConfigSetReader, IConfigSetWriter, IConfigSetDefinable, IConfigSetKeyAttributeReader, IConfigSetCommandTarget
	{
		private const string KEY_NODE = "Key";
		private const string VALUE_NODE = "Value";
		private const string NAME_ATTRIBUTE = "Name";

		/// <summary>
		/// Guards m_doc and the save flags; every public member that touches the document takes it,
		/// and Save runs while it is held.
		/// </summary>
		private readonly object m_lock = new object();
		private ConfigSetDef m_definition;
		/// <summary>
		/// Starts as an empty configuration, so reads made before Definition is set find no keys
		/// instead of failing.
		/// </summary>
		private XmlDocument m_doc = ConfigUtil.CreateEmptyConfigDocument();
		private string m_fileName;
		/// <summary>
		/// Set by ConfigUtil.LoadFromFile; a file that was read encrypted is written encrypted
		/// again by Save.
		/// </summary>
		private bool m_loadedEncrypted;
		private bool m_autoSaveSuspended;

		#region IConfigSetDefinable Members

		public ConfigSetDef Definition
		{
			get { return m_definition; }
			set
			{
				// Loading under the lock keeps readers from seeing m_fileName and m_doc change
				// halfway.
				lock (m_lock)
				{
					m_definition = value;
					Load();
				}
			}
		}

		#endregion

		private void Log(EventSeverity severity, string message)
		{
			GlobalEventLogger.GlobalLogger.LogEvent("XmlDocConfigSet", severity, EventCategory.ControlFlow, message);
		}

		private void Load()
		{
			m_fileName = PathAccessor.Qualify(m_definition.Location);
			DateTime loadTime;
			XmlDocument doc = ConfigUtil.LoadFromFile(m_fileName, out loadTime, out m_loadedEncrypted, Log);
			// A file that does not load, or whose root is not Configuration, is copied to an error
			// file when it exists and replaced in memory by an empty configuration, which the next
			// save writes to m_fileName.
			if (doc == null || doc.SelectSingleNode("Configuration") == null)
			{
				if (File.Exists(m_fileName))
				{
					ConfigUtil.SaveXmlDocumentToErrorFile(m_fileName, Log);
				}
				doc = ConfigUtil.CreateEmptyConfigDocument();
			}
			m_doc = doc;
		}

		private bool Save()
		{
			// Nothing is written while saving is suspended or before a Definition gave a file
			// name, and the change still counts as successful.
			if (m_autoSaveSuspended || m_fileName == null)
			{
				return true;
			}
			List<string> options = new List<string>();
			if (m_definition.Options != null)
			{
				// The definition's options may be separated by commas or semicolons and empty
				// entries are dropped, so "a;;b," gives a and b.
				options.AddRange(m_definition.Options.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries));
			}
			string encryptOnSave;
			// Encryption is kept for a file that was read encrypted, or turned on by an
			// EncryptOnSave attribute equal to true in any case on the top node (null path);
			// GetKeyAttributeValue takes m_lock again, which the same thread may do.
			if (m_loadedEncrypted || (GetKeyAttributeValue(null, CommonConfigSetAttributes.EncryptOnSave, out encryptOnSave)
				&& string.Equals(encryptOnSave, "true", StringComparison.OrdinalIgnoreCase)))
			{
				options.Add("encrypt");
				// Each encrypted save adds a fresh p1 value from ConfigUtil.Generate.
				options.Add("p1=" + ConfigUtil.Generate());
			}
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.IndentChars = "\t";
			return m_doc.SaveToFile(m_fileName, settings, Log, options.ToArray());
		}

		private static XmlNode FindChild(XmlNode parent, string element, string name)
		{
			if (parent == null)
			{
				return null;
			}
			foreach (XmlNode child in parent.ChildNodes)
			{
				// Element and Name are compared exactly and case sensitively; comments, text and
				// elements without Name are skipped, and the first match wins.
				if (child.NodeType == XmlNodeType.Element && child.Name == element)
				{
					XmlAttribute attr = child.Attributes[NAME_ATTRIBUTE];
					if (attr != null && attr.Value == name)
					{
						return child;
					}
				}
			}
			return null;
		}

		private static string[] ChildNames(XmlNode parent, string element)
		{
			List<string> names = new List<string>();
			if (parent != null)
			{
				foreach (XmlNode child in parent.ChildNodes)
				{
					if (child.NodeType == XmlNodeType.Element && child.Name == element && child.Attributes[NAME_ATTRIBUTE] != null)
					{
						names.Add(child.Attributes[NAME_ATTRIBUTE].Value);
					}
				}
			}
			return names.ToArray();
		}

		#region IConfigSetReader Members

		public string[] GetSubKeyNames(string keypath)
		{
			lock (m_lock)
			{
				return ChildNames(m_doc.FindKeyNode(keypath), KEY_NODE);
			}
		}

		public string[] GetValueNames(string keypath)
		{
			lock (m_lock)
			{
				return ChildNames(m_doc.FindKeyNode(keypath), VALUE_NODE);
			}
		}

		public bool KeyExists(string keypath)
		{
			lock (m_lock)
			{
				return m_doc.FindKeyNode(keypath) != null;
			}
		}

		public bool ValueExists(string keypath, string valuename)
		{
			lock (m_lock)
			{
				return FindChild(m_doc.FindKeyNode(keypath), VALUE_NODE, valuename) != null;
			}
		}

		public string GetValue(string keypath, string valuename)
		{
			lock (m_lock)
			{
				XmlNode value = FindChild(m_doc.FindKeyNode(keypath), VALUE_NODE, valuename);
				return value == null ? null : value.InnerText;
			}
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
			lock (m_lock)
			{
				// The create flag is passed for the key path, and the returned node is used
				// directly as the parent of a new Value.
				XmlNode key = m_doc.FindKeyNode(keypath, true);
				XmlNode value = FindChild(key, VALUE_NODE, valuename);
				if (value == null)
				{
					XmlElement element = m_doc.CreateElement(VALUE_NODE);
					element.SetAttribute(NAME_ATTRIBUTE, valuename);
					value = key.AppendChild(element);
				}
				// Null data is stored as empty text, so a later GetValue gives "" rather than null
				// or a default.
				value.InnerText = data == null ? "" : data;
				return Save();
			}
		}

		public bool CreateSubKey(string keypath, string subkeyname)
		{
			lock (m_lock)
			{
				// An empty keypath puts the sub key at the top: ("", "B") gives "B", while ("A",
				// "B") gives "A\B".
				string path = string.IsNullOrEmpty(keypath) ? subkeyname : keypath + "\\" + subkeyname;
				m_doc.FindKeyNode(path, true);
				return Save();
			}
		}

		public bool DeleteValue(string keypath, string valuename)
		{
			lock (m_lock)
			{
				XmlNode value = FindChild(m_doc.FindKeyNode(keypath), VALUE_NODE, valuename);
				if (value == null)
				{
					return false;
				}
				value.ParentNode.RemoveChild(value);
				return Save();
			}
		}

		public bool DeleteKey(string keypath)
		{
			lock (m_lock)
			{
				XmlNode key = m_doc.FindKeyNode(keypath);
				// Only a Key element with a parent is removed, so a path that resolves to the
				// Configuration node is refused.
				if (key == null || key.ParentNode == null || key.Name != KEY_NODE)
				{
					return false;
				}
				key.ParentNode.RemoveChild(key);
				return Save();
			}
		}

		#endregion

		#region IConfigSetKeyAttributeReader Members

		public bool KeyAttributeExists(string keypath, string attributeName)
		{
			string attributeValue;
			return GetKeyAttributeValue(keypath, attributeName, out attributeValue);
		}

		public bool GetKeyAttributeValue(string keypath, string attributeName, out string attributeValue)
		{
			attributeValue = null;
			lock (m_lock)
			{
				XmlNode key = m_doc.FindKeyNode(keypath);
				// Name is the key's identity rather than one of its attributes, so it is never
				// reported.
				if (key == null || attributeName == NAME_ATTRIBUTE || key.Attributes[attributeName] == null)
				{
					return false;
				}
				attributeValue = key.Attributes[attributeName].Value;
				return true;
			}
		}

		public Dictionary<string, string> GetKeyAttributes(string keypath)
		{
			lock (m_lock)
			{
				XmlNode key = m_doc.FindKeyNode(keypath);
				if (key == null)
				{
					// A missing key gives null, while a key without extra attributes gives an
					// empty dictionary.
					return null;
				}
				Dictionary<string, string> attributes = new Dictionary<string, string>();
				foreach (XmlAttribute attr in key.Attributes)
				{
					if (attr.Name != NAME_ATTRIBUTE)
					{
						attributes[attr.Name] = attr.Value;
					}
				}
				return attributes;
			}
		}

		#endregion

		#region IConfigSetCommandTarget Members

		public void ReceiveConfigSetCommand(ConfigSetCommand command)
		{
			lock (m_lock)
			{
				if (command.CommandID == CommonConfigSetCommandIDs.SuspendAutoSave)
				{
					m_autoSaveSuspended = true;
					command.Result = ConfigSetCommandResult.Success;
				}
				else if (command.CommandID == CommonConfigSetCommandIDs.ResumeAutoSave)
				{
					m_autoSaveSuspended = false;
					// Resuming writes the changes made while saving was suspended, and the result
					// reflects that save.
					command.Result = Save() ? ConfigSetCommandResult.Success : ConfigSetCommandResult.Failure;
				}
				else
				{
					command.Result = ConfigSetCommandResult.UnknownCommand;
				}
			}
		}

		#endregion
	}
}
