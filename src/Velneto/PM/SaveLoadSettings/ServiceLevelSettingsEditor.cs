using System.Xml;
using System.Collections;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.DestinationSupport;

namespace Velneto.PM.SaveLoadSettings
{
	/// <summary>
	/// Summary description for ServiceLevelSettingsEditor.
	/// </summary>
	public class ServiceLevelSettingsEditor : SettingsEditorBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ServiceLevelSettingsEditor()
		{
		}

	    /// <summary>
		/// Update the settings in the provided xml document
		/// </summary>
		/// <param name="doc">the settings XmlDocument</param>
		/// <param name="loadVersion">the load version from the XML</param>
		public override bool UpdateSettings(XmlDocument doc, string loadVersion)
		{
			XmlNode versionNode = doc.DocumentElement.SelectSingleNode("SaveSettingsVersion");

			// if this is a 1.0 ServiceLevel
			if(versionNode != null && versionNode.InnerText == "1.0")
			{
				XmlNodeList nl = doc.DocumentElement.SelectNodes("ServiceLevel");
	
				ArrayList toNuke = new ArrayList();

				foreach (XmlNode node in nl)
				{
					bool nuke = false;

					// first let's determine if this was a service level different than 1
					XmlNode serviceLevelNode = node.SelectSingleNode("ServiceLevel");
					if(serviceLevelNode.InnerText != "1")
					{
						nuke = true;
					}
					else
					{
						// this was a rogue 1.0 upgrade for a v2 service setting for evoconx system
						// where DCM must use don't count prints
						XmlNode destinationNode = node.SelectSingleNode("Destination");
						string destination = destinationNode.InnerText;
						if(!DestinationMgr.Mgr.IsThermalDestination(destination))
						{
							nuke = true;
						}
					}

					if(nuke)
					{
						toNuke.Add(node);
					}
				}
				
				if(toNuke.Count > 0)
				{
					foreach(XmlNode rogueNode in toNuke)
					{
						rogueNode.RemoveChild(rogueNode.SelectSingleNode("DontCountPrints"));
					}
				}

				// object fix done, now watch the doc get written as v2
				versionNode.InnerText = "2.0";
			}
			return true;
		}
	}
}
