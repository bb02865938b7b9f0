using System;
using System.Xml;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.SaveLoadSettings
{
	/// <summary>
	/// Turn on the Photo Card option with inline style for RetailerCD one-touch on SOLMETOR
	/// </summary>
	public class SOLMETORSettingsEditorUMModeless : SettingsEditorBase
	{
		/// <summary>
		/// Ctor
		/// </summary>
        public SOLMETORSettingsEditorUMModeless()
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
			if (EnablerManager.IsDeviceEnabled("SOLMETOR"))
			{
				XmlNode node = doc.DocumentElement.SelectSingleNode("AddKey[@Name='UserModeRuntime\\Settings\\Modeless']");
				if (node != null)
				{
					foreach (XmlNode valueNode in node.ChildNodes)
					{
						if (valueNode.OuterXml.IndexOf("UM_RETAILERCD_INLINE_CD_UPSELL_ENABLED") >= 0)
						{
							valueNode.InnerText = "true";
						}
					}
				}
			}
			return true;
		}
	}
}
