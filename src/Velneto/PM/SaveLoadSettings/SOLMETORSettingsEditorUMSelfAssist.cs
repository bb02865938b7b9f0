using System;
using System.Xml;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.SaveLoadSettings
{
	/// <summary>
	/// Turn on the Photo Card option with the ? style for RetailerCD one-touch on SOLMETOR
	/// </summary>
	public class SOLMETORSettingsEditorUMSelfAssist : SettingsEditorBase
	{
		/// <summary>
		/// Ctor
		/// </summary>
        public SOLMETORSettingsEditorUMSelfAssist()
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
				XmlNode node = doc.DocumentElement.SelectSingleNode("AddKey[@Name='UserModeRuntime\\Settings\\self-assist']");
				if ((node != null) && (node.HasChildNodes))
				{
					foreach (XmlNode valueNode in node.ChildNodes)
					{
						if (valueNode.OuterXml.IndexOf("UM_RETAILER_CD_OUTPUT_ENABLED") >= 0)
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
