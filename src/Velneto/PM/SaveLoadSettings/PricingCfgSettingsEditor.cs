using System;
using System.Xml;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.SaveLoadSettings
{
	/// <summary>
	/// This editor replaces the yen currency setting with dollars
	/// </summary>
	public class PricingCfgSettingsEditor : SettingsEditorBase
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public PricingCfgSettingsEditor():base()
		{
		}

		/// <summary>
		/// Update the pricing settings by replacing yen values with dollars
		/// </summary>
		/// <param name="doc">the settings XmlDocument</param>
		/// <param name="loadVersion">the load version from the XML</param>
		/// <returns>true if the doc was updated</returns>
		public  override bool UpdateSettings(XmlDocument doc, string loadVersion)
		{
			XmlNode node = doc.DocumentElement.SelectSingleNode("AddKey[@Name='PricingSettingsValues']");
			foreach(XmlNode child in node.ChildNodes)
			{
				if(child.InnerText.Equals("yen"))
				{
					child.InnerText = "dollars";
				}
			}

			return true;
		}
	}
}
