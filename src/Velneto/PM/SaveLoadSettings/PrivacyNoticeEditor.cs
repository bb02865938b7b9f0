using System;
using System.Xml;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.SaveLoadSettings
{
	/// <summary>
	/// Make Privacy and Button disabled.
	/// </summary>
	public class PrivacyNoticeEditor : SettingsEditorBase
	{
		/// <summary>
		/// Ctor
		/// </summary>
        public PrivacyNoticeEditor()
            : base()
		{
		}

		/// <summary>
		/// Update the settings in the provided xml document
		/// </summary>
		/// <param name="doc">the settings XmlDocument</param>
		/// <param name="loadVersion">the load version from the XML</param>
		public override bool UpdateSettings(XmlDocument doc, string loadVersion)
		{
			XmlNode node = doc.DocumentElement.SelectSingleNode("AddKey[@Name='CustomerInfoValues\\CustomerInfo\\PrivacyNotice']");
			foreach(XmlNode child in node.ChildNodes)
			{
				if(child.OuterXml.IndexOf("enabled") >= 0)
				{
					child.InnerText = "false";	
				}
			}

            node = doc.DocumentElement.SelectSingleNode("AddKey[@Name='CustomerInfoValues\\CustomerInfo\\PrivacyNoticeButton']");
			foreach(XmlNode child in node.ChildNodes)
			{
				if(child.OuterXml.IndexOf("enabled") >= 0)
				{
					child.InnerText = "false";	
				}
			}
			return true;
		}
	}
}
