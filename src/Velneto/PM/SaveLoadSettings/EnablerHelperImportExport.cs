/*
 * Saves and restores the on/off state of named enablers as XML settings. Export splits the
 * setting's comma-separated Key into enabler names and writes one Key element per name. Each Key
 * holds a Value element with that enabler's current state, and SaveExportFile merges the result
 * into any existing file. Import reads the same Key/Value layout back and uses SetEnabler to move
 * each enabler toward its saved state. It then hands the whole document to CfgImporter.
 */
using System;
using System.IO;
using System.Xml;
using System.Data;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.SaveLoadSettings
{
    class EnablerHelperImportExport : ISettings,ISettingsImport, ISettingsExport
    {
        protected LoggingHelper _log = null;

        public EnablerHelperImportExport()
        {
            _log = new Velneto.RetailPlatform.Logging.LoggingHelper("EnablerHelperImportExport");
           
        }


        //IMPORT Methods
        public XmlDocument ImportConfig(string filename, SettingType setting)
        {
            // Load throws for a missing or malformed file, and that exception leaves ImportConfig
            // before anything is logged.
            XmlDocument theXml = new XmlDocument();
            theXml.Load(filename);

            if (theXml == null)
            {
                _log.LogErr("Could not Import settings.  No document passed in.");
                return null;
            }
            _log.LogInfo("Importing " + setting.Name + "...");

            // Enablers are only applied when the setting has a Key; either way the document still
            // goes to CfgImporter at the end.
            if (setting.Key != null)
            {
                try
                {
                    //get the Enabler name
                    bool savedValue = false;
                    // Expects the layout ExportConfig writes, root > Key[@Name] > Value; for
                    // example <Key Name="X"><Value Name="Enabled">True</Value></Key> asks for X to
                    // be enabled.
                    XmlNodeList allKeys = theXml.DocumentElement.SelectNodes("Key");
                    foreach (XmlNode key in allKeys)
                    {
                        XmlNodeList addValues = key.SelectNodes("Value");
                        foreach (XmlNode addValue in addValues)
                        {
                            // Convert.ToBoolean accepts "True" or "False" in any case. Other text
                            // throws FormatException, as does a Key without a Name attribute, and
                            // that ends the whole loop in the catch below, so later keys are not
                            // applied.
                            savedValue = Convert.ToBoolean(addValue.InnerText);
                            string enablerName = key.Attributes["Name"].Value;
                            if (enablerName!= null && enablerName != "")
                            {
                                SetEnabler(enablerName, savedValue,setting);
                            }
                        }
                    }
                }
                catch (Exception  exc)
                {
                    // Errors here are only logged; the document still goes on to CfgImporter.
                    _log.LogErr("ImportConfig: {0}", exc.ToString());
                }
                
            }
            return CfgImporter.ImportConfig(theXml);

        }

       

        //EXPORT Methods
        public XmlDocument ExportConfig(string dir, SettingType settingToBeSaved)
        {
            XmlDocument warning = null;
            XmlDocument exportFile = null;
            // An empty Key produces no file, and the returned document carries the warning instead
            // of null.
            if (settingToBeSaved.Key == null || settingToBeSaved.Key == "")
            {
                warning = new XmlDocument();
                XmlNode errorNode = warning.CreateElement("EnablerHelperImportExport-ErrorFile");
                warning.AppendChild(errorNode);
                XmlNode node = warning.CreateElement("Warning");
                node.InnerText = "Could not Export Settings Name " + settingToBeSaved.Name + ".xml No enabler was specified in the Key.";
                warning.DocumentElement.AppendChild(node);
                _log.LogErr("Could not export " + settingToBeSaved.Name + ".xml No enabler was specified in the Key.");

                warning.DocumentElement.AppendChild(node);
            }
            else
            {
                // Key is a comma-separated list of enabler names, so "A,B" gives two Key elements.
                // Names are used exactly as split, so a space after a comma stays part of the next
                // name.
                string[] entireKey = settingToBeSaved.Key.Split(',');

                XmlElement keyTag = null;
                XmlNode root = null;
                if (exportFile == null)
                {
                    exportFile = new XmlDocument();
                    root = exportFile.CreateElement("EnablerHelperExport");
                    exportFile.AppendChild(root);
                }
                foreach (String enabler in entireKey)
                {
                    // The bool's ToString gives "True" or "False", which is the text
                    // Convert.ToBoolean reads back on import.
                    string val = EnablerManager.IsDeviceEnabled(enabler).ToString();
                    keyTag = exportFile.CreateElement("Key");
                    XmlAttribute att = exportFile.CreateAttribute("Name");
                    att.Value = enabler;
                    keyTag.Attributes.Append(att);
                    root.AppendChild(keyTag);
                    keyTag.AppendChild(CreateAddValueNode(exportFile, "Enabled", val));
                }
                if (exportFile == null)
                {
                    _log.LogWarn("No values existed for " + settingToBeSaved.Name + ".xml");
                }
            }
            if (exportFile != null)
            {
                SaveExportFile(dir, settingToBeSaved, exportFile);
            }

            // Null means success; only the empty-Key case returns a document.
            return warning;
        }
        /// <summary>
        /// Writes to destFilename when it is set, else to Name.xml, inside the qualified directory,
        /// creating that directory first if needed.
        /// </summary>
        protected void SaveExportFile(string dir, SettingType setting, XmlDocument exportFile)
        {
            string path = PathAccessor.Qualify(dir);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            string filename;
            if (setting.destFilename == null)
            {
                filename = setting.Name + ".xml";
            }
            else
            {
                filename = setting.destFilename;
            }
            string settingPath = ConfigUtil.PathCombine(path, filename);

            //savetheconfigfile
            if (File.Exists(settingPath))
            {
                // When the file already exists, the new Key elements are appended to its root
                // rather than replacing it. Exporting the same setting twice therefore leaves
                // duplicate Key entries, which import applies in document order.
                XmlDocument existingFile = new XmlDocument();
                existingFile.Load(settingPath);
                foreach (XmlNode node in exportFile.DocumentElement.ChildNodes)
                {
                    XmlNode newNode = existingFile.ImportNode(node, true);
                    existingFile.DocumentElement.AppendChild(newNode);
                }
                // The old file is removed before the merged document is saved under the same path.
                File.Delete(settingPath);
                existingFile.Save(settingPath);
            }
            else
            {
                exportFile.Save(settingPath);
            }
        }
        /// <summary>
        /// Builds &lt;AddKey Name=keyPath&gt;&lt;AddValue
        /// Name=valueName&gt;value&lt;/AddValue&gt;&lt;/AddKey&gt; from the value Cfg currently
        /// holds for that key and value name.
        /// </summary>
        protected XmlElement GetValue(XmlDocument doc, string keyPath, string valueName)
        {
            string val = Cfg.GetString(keyPath, valueName);
            XmlElement addValue = doc.CreateElement("AddValue");
            XmlAttribute att = doc.CreateAttribute("Name");
            att.Value = valueName;
            addValue.Attributes.Append(att);

            addValue.InnerText = val;
            XmlElement addKey = doc.CreateElement("AddKey");
            XmlAttribute attr = doc.CreateAttribute("Name");
            attr.Value = keyPath;
            addKey.Attributes.Append(attr);

            addKey.AppendChild(addValue);
            return addKey;
        }
        protected XmlElement CreateVersion(XmlDocument exportFile, string settingName, string version)
        {
            return CreateNode(exportFile, "Version", settingName, version);
        }

        protected XmlElement CreateAddValueNode(XmlDocument exportFile, string valName, string val)
        {
            return CreateNode(exportFile, "Value", valName, val);
        }
        /// <summary>
        /// Shared builder behind CreateVersion and CreateAddValueNode, producing &lt;NodeName
        /// Name="name"&gt;val&lt;/NodeName&gt;.
        /// </summary>
        protected XmlElement CreateNode(XmlDocument exportFile, string NodeName, string name, string val)
        {
            XmlElement newElement = exportFile.CreateElement(NodeName);
            XmlAttribute att = exportFile.CreateAttribute("Name");
            att.Value = name;
            newElement.Attributes.Append(att);
            newElement.InnerText = val;
            return newElement;
        }
        /// <summary>
        /// Outcome depends on the current state and the saved value. An enabled enabler whose saved
        /// value is false is uninstalled only when setting.Value contains "True", and that check is
        /// case-sensitive. A disabled enabler whose saved value is true is enabled. The other two
        /// combinations leave the enabler as it is.
        /// </summary>
        protected void SetEnabler(string enabler, bool savedValue,SettingType setting)
        {
            bool status = EnablerManager.IsDeviceEnabled(enabler);
            //if we have to uninstall.
            if (status == true && savedValue == false)
            {
                if (setting.Value != null)
                {
                    //only if the settings group value is set to "true" do we uninstall the enabler.
                    if (setting.Value.Contains("True"))
                    {
                        XmlDocument noUse = null;
                        // The document that Uninstall fills in through the ref parameter is
                        // discarded.
                        EnablerManager.Uninstall(enabler, ref noUse);
                    }
                }
            }
            if (status == false)
            {
                if (savedValue == true)
                {
                    EnablerManager.EnableThis(enabler);
                }
            }
        }
    }
}
