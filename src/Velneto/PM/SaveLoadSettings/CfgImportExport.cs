/*
 * Imports an XML settings file into the configuration store and exports configuration keys or
 * selected values to such a file. On import the file is loaded and, when the setting names a
 * comma-separated value list, every AddValue not matching that list is pruned before the document
 * goes to CfgImporter.ImportConfig. On export a null value list hands the whole key to
 * CfgExporter, optionally preceded by a DelKey element. Otherwise a CfgExport document is built
 * with a Version element and one AddKey holding an AddValue per existing value. SaveExportFile
 * then writes the result, or merges it into a file already at that path.
 */
using System;
using System.Text;
using Velneto.RetailPlatform.Logging;
using System.Xml;
using System.IO;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.PM.AppObjects;

using Velneto.PM.Views.Setup;
using Velneto.PM.EnablerManagement;
using Velneto.PM.CMSSupport;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.SaveLoadSettings
{   // basic import/export
    // a wxf file may be imported to update the configurationset and exported to create a wxf file
    public class CfgImportExport : ISettings, ISettingsImport, ISettingsExport
    {
        /// <summary>
        /// Shared logger; subclasses replace it in their constructors so their messages carry their
        /// own name.
        /// </summary>
        protected LoggingHelper _log;

        public CfgImportExport()
        {
            _log = new LoggingHelper("CfgImportExport");
        }

       /// <summary>
       /// Returns whatever CfgImporter.ImportConfig returns for the possibly pruned document.
       /// Errors from loading or parsing the file propagate to the caller.
       /// </summary>
       public virtual XmlDocument ImportConfig(string filename, SettingType setting)
        {
            XmlDocument doc = new XmlDocument();
            // A null resolver keeps the loader from fetching external DTDs or entities the file
            // refers to.
            doc.XmlResolver = null;
            doc.Load(filename);
            if (doc == null)
            {
                _log.LogErr("Could not Import settings.  No document passed in.");
                return null;
            }
            _log.LogInfo("Importing " + setting.Name + "...");

            // not null mean user request to import only partial value
            if (setting.Value != null)
            {
                try
                {
                    // Value is a comma-separated list of names under Key. Split does no trimming,
                    // so "A, B" yields " B", which only matches a name that starts with a space.
                    string vlist = setting.Value;
                    string[] valueList = vlist.Split(',');
                    string keyName = setting.Key ;

                    // check to see wxf import file contains
                    // information on key name, value name or not
                    XmlNodeList keyNodeList = doc.DocumentElement.SelectNodes("AddKey");
                   
                    // Only AddKey elements directly under the root are examined. An AddValue is
                    // kept if its key path contains Key\entry as a substring, meaning a requested
                    // subkey, or if keyPath\valueName equals Key\entry exactly. Example: Key
                    // "App", Value "Color": AddKey "App" with AddValue "Color" gives "App\Color"
                    // and is kept; AddValue "Font" is removed; every value under AddKey
                    // "App\Color\Sub" is kept by the substring test.
                    foreach (XmlNode keyInWxfFile in keyNodeList)
                    {
                        XmlNodeList valueNodeList = keyInWxfFile.SelectNodes("AddValue");
                        foreach (XmlNode valueInWxfFile in valueNodeList)
                        {
                            bool foundKey = false;
                            bool foundValue = false;
                            // An AddKey or AddValue without a Name attribute makes the indexer
                            // return null, so .Value throws; the catch below logs that and
                            // rethrows.
                            string valueName = (valueInWxfFile.Attributes)["Name"].Value;
                            string keyPath = (keyInWxfFile.Attributes)["Name"].Value;
                            valueName = Path.Combine(keyPath, valueName);
                            for (int i = 0; i < valueList.Length; i++)
                            {
                                string valueToBeSaved = Path.Combine(keyName, valueList[i]);
                                if (keyPath.Contains(valueToBeSaved))
                                {
                                    foundKey = true;
                                    break;
                                }

                                if (valueName.Equals(valueToBeSaved))
                                {
                                    foundValue = true;
                                    break;
                                }

                            }
                            // Only the AddValue is removed, so an AddKey whose values were all
                            // pruned stays in the document with no children.
                            if (!foundValue && !foundKey)
                            {
                                keyInWxfFile.RemoveChild(valueInWxfFile);
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    // The exception is logged and rethrown unchanged, so CfgImporter is never
                    // reached for a file that failed pruning.
                    _log.LogErr("ImportConfig: {0}",ex.ToString());
                    throw;
                }

            }
            return CfgImporter.ImportConfig(doc);
        }

        /// <summary>
        /// The returned document is an error document or null. The value-list branch never sets
        /// errorFile, so that path returns null even when nothing was written.
        /// </summary>
        public virtual XmlDocument ExportConfig(string dir, SettingType settingToBeSaved)
        {
            XmlDocument errorFile = null;
            XmlDocument exportFile = null;
            bool deleteRegistryOnly = false;
            if (settingToBeSaved.Option != null && settingToBeSaved.Option == "DeleteKey")
            {
                deleteRegistryOnly = true;
            }

            // A null Value means the whole key is exported through the private overload below.
            if (settingToBeSaved.Value == null)
            {
                exportFile = ExportConfig(settingToBeSaved.Key, settingToBeSaved.Version, settingToBeSaved.Name, deleteRegistryOnly, ref errorFile);
            }
            else
            {
                string vlist = settingToBeSaved.Value;
                string[] valueList = vlist.Split(',');
                XmlElement addkeyNode = null;

                // Names missing from the config are skipped. The document is created lazily on the
                // first name that exists. Example: Key "App", Value "Color,Font" with only Color
                // present gives CfgExport > Version + AddKey Name="App" > AddValue Name="Color".
                foreach (string val in valueList)
                {
                    if (Cfg.ValueExists(settingToBeSaved.Key, val))
                    {
                        string value = Cfg.GetString(settingToBeSaved.Key, val);
                        if (exportFile == null)
                        {
                            exportFile = new XmlDocument();
                            XmlNode root = exportFile.CreateElement("CfgExport");
                            exportFile.AppendChild(root);
                            root.AppendChild(CreateVersion(exportFile, settingToBeSaved.Name, settingToBeSaved.Version));
                            addkeyNode = exportFile.CreateElement("AddKey");
                            XmlAttribute attrib = exportFile.CreateAttribute("Name");
                            attrib.Value = settingToBeSaved.Key;
                            addkeyNode.Attributes.Append(attrib);

                            root.AppendChild(addkeyNode);
                        }
                        addkeyNode.AppendChild(CreateAddValueNode(exportFile, val, value));

                    }

                }
                // No listed value existed, so only a warning is logged and no file is written.
                if (exportFile == null)
                {
                    _log.LogWarn("No values existed for " + settingToBeSaved.Name + ".xml");
                }
            }
            // A null document, for example a missing key without DeleteKey, leaves the destination
            // untouched.
            if (exportFile != null)
            {
                SaveExportFile(dir, settingToBeSaved, exportFile);
            }
            return errorFile;
        }

         // output will be save as wxf file
        private XmlDocument ExportConfig(string settingsKeyName, string version, string settingName, bool deleteKey, ref XmlDocument errorFile)
        {
            // The document from StartExportConfig is used through FirstChild, so Version and any
            // DelKey become the first children of its root, ahead of the exported key contents.
            XmlDocument exportFile = CfgExporter.StartExportConfig(null);

            exportFile.FirstChild.AppendChild(CreateVersion(exportFile, settingName, version));

            if (deleteKey)
            {
                exportFile.FirstChild.AppendChild(CreateDeleteKeyElement(exportFile, settingsKeyName));
            }

            if (exportFile == null)
            {
                _log.LogErr("Could not Export settings File for " + settingsKeyName);
                return null;
            }


            // The key's contents are appended into the same document by CfgExporter.ExportConfig
            // only when the key exists.
            if (Cfg.KeyExists(settingsKeyName))
            {
                CfgExporter.ExportConfig(settingsKeyName, exportFile);

                if (exportFile == null)
                {
                    errorFile = new XmlDocument();
                    XmlNode root = errorFile.CreateElement("CfgImportExport-ErrorFile");
                    errorFile.AppendChild(root);

                    XmlNode warningNode = errorFile.CreateElement("Warning");
                    warningNode.InnerText = "Could not Export Settings Name " + settingName + ".xml";
                    errorFile.DocumentElement.AppendChild(warningNode);

                    _log.LogErr("Could not export " + settingName + ".xml");
                }
            }
            else  // need to do that if we want to remove a whole key
            {
                // Without deleteKey a missing key yields null, so nothing is saved. With deleteKey
                // the document holding only Version and DelKey is still returned and written.
                if (!deleteKey)
                {
                    exportFile = null;
                }
            }

            return exportFile;
        }

        // try to save value to settngName.wxf indicate by setting.destFilename
        // if there exist a file with the same filename, merge values wxf file
            protected void SaveExportFile(string dir, SettingType setting, XmlDocument exportFile)
        {
            // The directory is qualified through PathAccessor and created if missing.
            string destDir = PathAccessor.Qualify(dir);
            if (!Directory.Exists(destDir))
            {
                Directory.CreateDirectory(destDir);
            }
            string name;
            // File name defaults to the setting's Name plus ".xml" unless destFilename is set.
            if (setting.destFilename == null)
            {
                name = setting.Name + ".xml";
            }
            else
            {
                name = setting.destFilename;
            }

            string filename = ConfigUtil.PathCombine(destDir, name);
            // Merging keeps the existing file's root and children and appends a deep copy of each
            // top-level node of the new export. Repeated exports to the same file therefore
            // accumulate repeated Version and AddKey elements.
            if (File.Exists(filename))
            {
                // merge existing wxf file and the new export wxf file
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(filename);
                foreach (XmlNode node in exportFile.DocumentElement.ChildNodes)
                {
                    XmlNode nodeToImport = doc.ImportNode(node, true);
                    doc.DocumentElement.AppendChild(nodeToImport);
                }
                File.Delete(filename);
                doc.Save(filename);
            }
            else
            {
                exportFile.Save(filename);
            }

        }


        // *********protected helper to export

        protected XmlElement GetValue(XmlDocument doc, string keyPath, string valueName)
        {
            // Builds a free-standing AddKey element for keyPath that wraps a single AddValue
            // holding the value's current config string.
            string val = Cfg.GetString(keyPath, valueName);

            XmlElement addValueElm = doc.CreateElement("AddValue");
            XmlAttribute attrib = doc.CreateAttribute("Name");
            attrib.Value = valueName;
            addValueElm.Attributes.Append(attrib);
            addValueElm.InnerText = val;

            XmlElement addKeyElm = doc.CreateElement("AddKey");
            XmlAttribute attrKey = doc.CreateAttribute("Name");
            attrKey.Value = keyPath;
            addKeyElm.Attributes.Append(attrKey);
            addKeyElm.AppendChild(addValueElm);

            return addKeyElm;
        }
        

        /// <summary>
        /// Version element: Name attribute is the setting name, text is the version string.
        /// </summary>
        protected XmlElement CreateVersion(XmlDocument exportFile, string settingName, string version)
        {
            return CreateNode(exportFile, "Version", settingName, version);
        }

        protected XmlElement CreateDeleteKeyElement(XmlDocument exportFile, string keyName)
        {
            // DelKey element named after the key, with no text content.
            return CreateNode(exportFile, "DelKey", keyName, null);
        }
        

        protected XmlElement CreateAddValueNode(XmlDocument exportFile, string valName, string val)
        {
            return CreateNode(exportFile, "AddValue", valName, val);
        }

        /// <summary>
        /// Common builder: an element of the given tag with a Name attribute and the given text;
        /// null text leaves the element empty.
        /// </summary>
        protected XmlElement CreateNode(XmlDocument exportFile, string NodeName, string name, string val)
        {
            XmlElement element = exportFile.CreateElement(NodeName);
            XmlAttribute attrib = exportFile.CreateAttribute("Name");
            attrib.Value = name;
            element.Attributes.Append(attrib);
            element.InnerText = val;
            return element;
        }

    }


}
