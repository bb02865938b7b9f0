using System;
using System.Xml;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.SaveLoadSettings
{
	/// <summary>
	/// Turn of index and numberofcds to 200 and 5 for RetailerCD one-touch on SOLMETOR
	/// </summary>
	public class SOLMETORSettingsEditorRetailerCD : SettingsEditorBase
	{
		/// <summary>
		/// Ctor
		/// </summary>
        public SOLMETORSettingsEditorRetailerCD()
            :base()
		{
		}

		/// <summary>
		/// Update the settings in the provided xml document
		/// </summary>
		/// <param name="doc">the settings XmlDocument</param>
		/// <param name="loadVersion">the load version from the XML</param>
		public override bool UpdateSettings(XmlDocument doc, string loadVersion)
		{
			if (EnablerManager.IsDeviceEnabled("SOLMETOR"))
			{
				XmlNode node = doc.DocumentElement.SelectSingleNode("AddKey[@Name='RetailerCDSettings']");
				if (node != null)
				{
					foreach (XmlNode valueNode in node.ChildNodes)
					{
						if (valueNode.OuterXml.IndexOf("MakeIndexPrint") >= 0)
						{
							valueNode.InnerText = "Yes";
						}
						if (valueNode.OuterXml.IndexOf("MaxCDs") >= 0)
						{
							valueNode.InnerText = "5";
						}
						if (valueNode.OuterXml.IndexOf("MaxPictures") >= 0)
						{
							valueNode.InnerText = "200";
						}
					}
				}
			}
			return true;
		}
	}
}
