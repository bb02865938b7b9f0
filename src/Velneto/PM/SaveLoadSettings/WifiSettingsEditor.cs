using System.Xml;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.PM.SaveLoadSettings;

namespace Velneto.PM.SaveLoadSettings
{
	/// <summary>
	/// This editor turns on RequirePasswordApple for files older than version 1.1
	/// </summary>
	public class WifiSettingsEditor : SettingsEditorBase, ISettingsEditor2
	{
		// if a editor updates a doc, it holds on to it till we're called with
		// UpdateSettings() below
		private XmlDocument _savedSettings;

        /// <summary>
		/// Update the wifi settings by requiring the password for Apple devices.
		/// </summary>
		/// <param name="doc">the settings XmlDocument</param>
		/// <param name="loadVersion">the load version from the XML</param>
		/// <param name="fileVersion">the version of the doc file</param>
		/// <returns>true if the doc was updated</returns>
		public  bool UpdateSettings(XmlDocument doc, string loadVersion,  double fileVersion)
		{
			bool ret = false;

            if (fileVersion < 1.1)
            {
                System.Xml.XmlNode passwordcheck = doc.DocumentElement.SelectSingleNode("AddKey[@Name='WifiSettings']/AddValue[@Name='RequirePasswordApple']");
                if (passwordcheck != null)
                {
                    passwordcheck.InnerText = "true";
                    ret = true;
                }
            }
            
			return ret;
		}
	}
}
