using System;
using System.Xml;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.SaveLoadSettings
{
	/// <summary>
	/// Summary description for ConfigConnectDeviceSettingsEditor.
	/// </summary>
	public class ConfigConnectDeviceSettingsEditor : SettingsEditorBase
	{
		/// <summary>
		/// Update the settings in the provided xml document
		/// </summary>
		/// <param name="doc">the settings XmlDocument</param>
		/// <param name="loadVersion">the load version from the XML</param>
		public override bool UpdateSettings(XmlDocument doc, string loadVersion)
		{
			bool ret = true;
			//Move nodes to updated location
			XmlNode version = doc.DocumentElement.SelectSingleNode("Version");
			if (version.InnerText == "1.0")
			{
				//Find ConfigConnectPrinterPrivate, create new ConfigConnectPrinterPrivate\PrinterFamilyDef\EpsonPoster, and move nodes to the new key
				XmlElement addKeyEpsonPoster = doc.CreateElement("AddKey");
				addKeyEpsonPoster.SetAttribute("Name", "ConfigConnectPrinterPrivate\\PrinterFamilyDef\\EpsonPoster");
				XmlElement devnameEpsonPoster = doc.CreateElement("AddValue");
				devnameEpsonPoster.SetAttribute("Name", "LastConfiguredDevice");
				devnameEpsonPoster.InnerText = "EPSON7880PRINTER";
				addKeyEpsonPoster.AppendChild(devnameEpsonPoster);
				doc.DocumentElement.AppendChild(addKeyEpsonPoster);
				//Find ConfigConnectPrinterPrivate, create new ConfigConnectPrinterPrivate\PrinterFamilyDef\DL2100, and move nodes to the new key
				XmlElement addKeyDL2100 = doc.CreateElement("AddKey");
				addKeyDL2100.SetAttribute("Name", "ConfigConnectPrinterPrivate\\PrinterFamilyDef\\DL2100");
				XmlElement devnameDL2100 = doc.CreateElement("AddValue");
				devnameDL2100.SetAttribute("Name", "LastConfiguredDevice");
				devnameDL2100.InnerText = "KODAKDL2100PRINTER";
				addKeyDL2100.AppendChild(devnameDL2100);
				doc.DocumentElement.AppendChild(addKeyDL2100);
			}
			
			if ((version.InnerText == "1.0") || (version.InnerText == "1.1"))
			{
				XmlNode typeNode = doc.DocumentElement.SelectSingleNode("AddKey[@Name='ConfigConnectPrinterPrivate\\KODAKDL2100PRINTER\\ConnectionTypes\\USB']/AddValue[@Name='TypeInfo']");
				if (typeNode != null)
				{
					//Update type string to new GenericUSB assembly.
					typeNode.InnerText = "Velneto.RetailPlatform.GenericUSBDevice.GenericUSB, Velneto.RetailPlatform.GenericUSBDevice, Version=1.0.0.0,Culture=neutral,PublicKeyToken=null";
				}
			}

			return ret;
		}

		/// <summary>
		/// Default ctor
		/// </summary>
		public ConfigConnectDeviceSettingsEditor()
		{
		}
	}
}
