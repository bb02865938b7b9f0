using System;
using System.IO;
using System.Security.Cryptography;
using System.Xml;

namespace Velneto.RetailPlatform.Config
{
	/// <summary>
	/// Imports a configuration export into the configuration store:
	///   &lt;CfgExport&gt; &lt;Version Name="..."&gt;n&lt;/Version&gt; &lt;DelKey Name="Set\Key\Path"/&gt;
	///       &lt;AddKey Name="Set\Key\Path"&gt; &lt;AddValue Name="ValueName"&gt;text&lt;/AddValue&gt; ... &lt;/AddKey&gt; ... &lt;/CfgExport&gt;
	/// (the format CfgExporter and the settings editors write). A DelKey removes its key; each AddValue is written
	/// with Cfg under its AddKey's path; the Version elements are not settings.
	/// </summary>
	public static class CfgImporter
	{
		/// <summary>
		/// Loads the export file for ImportConfig; fileHash gets the file's SHA1 (hex), which tells one
		/// import file from another.
		/// </summary>
		public static XmlDocument StartImportConfig(string filePath, ref string fileHash)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(filePath);
			using (SHA1 sha = SHA1.Create())
			using (FileStream fs = File.OpenRead(filePath))
			{
				fileHash = BitConverter.ToString(sha.ComputeHash(fs)).Replace("-", "");
			}
			return doc;
		}

		/// <summary>
		/// Writes every Key's Values into the configuration. Gives null when all were written, else a
		/// document &lt;ImportErrors&gt; with one &lt;Error Key="..." Value="..."&gt; per value that could not be.
		/// </summary>
		public static XmlDocument ImportConfig(XmlDocument doc)
		{
			XmlDocument errors = null;
			if (doc == null || doc.DocumentElement == null)
				return null;

			foreach (XmlNode key in doc.DocumentElement.ChildNodes)
			{
				if (key.NodeType != XmlNodeType.Element || key.Attributes["Name"] == null)
					continue;
				if (key.Name == "DelKey")
					Cfg.DeleteKey(key.Attributes["Name"].Value);
				if (key.Name != "AddKey")
					continue;
				string keyPath = key.Attributes["Name"].Value;
				foreach (XmlNode value in key.ChildNodes)
				{
					if (value.NodeType != XmlNodeType.Element || value.Name != "AddValue" || value.Attributes["Name"] == null)
						continue;
					string valueName = value.Attributes["Name"].Value;
					if (!Cfg.SetString(keyPath, valueName, value.InnerText))
					{
						if (errors == null)
						{
							errors = new XmlDocument();
							errors.AppendChild(errors.CreateElement("ImportErrors"));
						}
						XmlElement error = errors.CreateElement("Error");
						error.SetAttribute("Key", keyPath);
						error.SetAttribute("Value", valueName);
						error.InnerText = "could not be written";
						errors.DocumentElement.AppendChild(error);
					}
				}
			}
			return errors;
		}
	}
}
