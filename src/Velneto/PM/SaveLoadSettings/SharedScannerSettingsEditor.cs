using System;
using System.Xml;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.SaveLoadSettings
{
	/// <summary>
	/// Summary description for SharedScannerSettingsEditor.
	/// </summary>
	public class SharedScannerSettingsEditor : SettingsEditorBase
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public SharedScannerSettingsEditor():base()
		{
		}

		/// <summary>
		/// Update the settings in the provided xml document
		/// </summary>
		/// <param name="doc">the settings XmlDocument</param>
		/// <param name="loadVersion">the load version from the XML</param>
		public override bool UpdateSettings(XmlDocument doc, string loadVersion)
		{
			bool ret = false;
			try
			{
				XmlNode node = doc.DocumentElement.SelectSingleNode("AddKey[@Name='RemoteScannerHostPort']");
				if (node != null)
				{
					ret = true;
					doc.DocumentElement.RemoveChild(node);
				}
				node = doc.DocumentElement.SelectSingleNode("AddKey[@Name='ServerPort']");
				if (node != null)
				{
					ret = true;
					doc.DocumentElement.RemoveChild(node);
				}
			}
			catch (Exception e)
			{
			}
			return ret;
		}
	}
}
