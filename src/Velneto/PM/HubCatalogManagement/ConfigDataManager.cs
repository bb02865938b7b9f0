/*
 * Exports selected hub configuration values to an XML file in the catalog folder, and imports that
 * file back into configuration. Save walks every subkey under the config-data map root. Each
 * subkey names a SourceKey, an optional DestKey, an optional Enabler, and a Values subkey whose
 * value names pick the values to copy. Load hands the same file to CfgImporter in two stages: open
 * it, then import it. Both methods build the file path from _catalogPath and catch exceptions from
 * the write or import, logging them and returning false.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.HubCatalogManagement
{
    public class ConfigDataManager
    {
        private Velneto.RetailPlatform.Logging.LoggingHelper _log;
        /// <summary>
        /// Folder that holds ConfigDataSettings.xml. The parameterless constructor leaves it unset,
        /// so it is null there.
        /// </summary>
        private string _catalogPath;

        /// <summary>
        /// Each subkey under this root describes one config key to export.
        /// </summary>
        private const string CFG_CATMAN_CDM_ROOT = @"HubSettingsPrivate\CatalogManager\ConfigDataMap";
        private const string CDM_FILENAME = @"ConfigDataSettings.xml";

        public ConfigDataManager(string catalogPath)
        {
            _log = new LoggingHelper("HubConfigDataManager");
            _catalogPath = catalogPath;
        }

        public ConfigDataManager()
        {
            _log = new LoggingHelper("HubConfigDataManager");
        }

        public bool Save()
        {
            bool result = true;
            try
            {
                List<string> strList = new List<string>();

                // When the root is missing or has no subkeys, strList stays empty and the write
                // below produces an empty file, not an empty CfgExport element.
                if (Cfg.KeyExists(CFG_CATMAN_CDM_ROOT) && Cfg.GetSubKeyNames(CFG_CATMAN_CDM_ROOT).Length > 0)
                {
                    // We've got something to export...
                    strList.Add(@"<CfgExport>");

                    foreach (string keyName in Cfg.GetSubKeyNames(CFG_CATMAN_CDM_ROOT))
                    {
                        // For example, subkey Prices gives
                        // HubSettingsPrivate\CatalogManager\ConfigDataMap\Prices, which holds all
                        // of that entry's settings.
                        string enablerKey = string.Format(@"{0}\{1}", CFG_CATMAN_CDM_ROOT, keyName);

                        // Skip if not enabled...
                        if (Cfg.ValueExists(enablerKey, "Enabler"))
                        {
                            string enabler = Cfg.GetString(enablerKey, "Enabler");
                            // A missing or empty Enabler leaves the entry exported; only a named
                            // device that is not enabled skips it.
                            if (!String.IsNullOrEmpty(enabler) && !Velneto.PM.EnablerManagement.EnablerManager.IsDeviceEnabled(enabler))
                            {
                                continue;
                            }
                        }

                        if (Cfg.ValueExists(enablerKey, "SourceKey"))
                        {
                            string sourceKey = Cfg.GetString(enablerKey, "SourceKey");
                            if (!String.IsNullOrEmpty(sourceKey))
                            {
                                string destKey = sourceKey;

                                // DestKey replaces the source name only when the key it names
                                // exists in Cfg. Otherwise the values are exported under their own
                                // source key.
                                if (Cfg.ValueExists(enablerKey, "DestKey") && Cfg.KeyExists(Cfg.GetString(enablerKey, "DestKey")))
                                {
                                    destKey = Cfg.GetString(enablerKey, "DestKey");
                                }

                                string valuesKey = string.Format(@"{0}\{1}", enablerKey, "Values");
                                // Only the names of the values under Values matter, because their
                                // data is read from sourceKey. An AddKey element is written even
                                // if none of the named values yields data, so it may have no
                                // children.
                                if (Velneto.RetailPlatform.Config.Cfg.KeyExists(valuesKey) && Cfg.GetValueNames(valuesKey).Length > 0)
                                {
                                    strList.Add(string.Format(@"	<AddKey Name=""{0}"">", destKey));

                                    foreach (string valueName in Cfg.GetValueNames(valuesKey))
                                    {
                                        // Values missing from sourceKey, or with empty data, are
                                        // left out.
                                        if (Cfg.ValueExists(sourceKey, valueName))
                                        {
                                            string data = Cfg.GetString(sourceKey, valueName);
                                            if (!String.IsNullOrEmpty(data))
                                            {
                                                // Escaping keeps quotes, angle brackets and
                                                // ampersands in names and data from breaking the
                                                // XML.
                                                strList.Add(string.Format(@"		<AddValue Name=""{0}"">{1}</AddValue>", System.Security.SecurityElement.Escape(valueName), System.Security.SecurityElement.Escape(data)));
                                            }
                                        }
                                    }
                                    strList.Add(string.Format(@"	</AddKey>"));
                                }
                            }
                        }
                    }
                    strList.Add(@"</CfgExport>");
                }

                // Write regardless (even if it's a barebones/disabled structure)...
                File.WriteAllLines(Path.Combine(_catalogPath, CDM_FILENAME), strList);
            }
            catch (Exception ex)
            {
                // If anything throws before the write, no file is written, and the method returns
                // false.
                _log.LogErr("Save: {0}", ex.Message);
                result = false;
            }

            return result;
        }

        public bool Load()
        {
            bool result = true;
            XmlDocument workingDocument = null;
            XmlDocument errorDocument;
            string fileHash = null;
            string filePath = Path.Combine(_catalogPath, CDM_FILENAME);

            // A missing file is not an error: Load returns true without importing anything.
            if (File.Exists(filePath))
            {
                // Open the input file...
                try
                {
                    // fileHash is passed by reference and is not read afterwards here.
                    workingDocument = CfgImporter.StartImportConfig(filePath, ref fileHash);
                }
                catch (Exception ex)
                {
                    _log.LogErr("Import failure: " + ex.ToString());
                    result = false;
                }

                // Import the config data...
                if (result)
                {
                    try
                    {
                        // This second stage runs only if the file opened. A non-null error
                        // document means the import reported errors.
                        errorDocument = CfgImporter.ImportConfig(workingDocument);
                        if (errorDocument != null)
                        {
                            string badFileName = filePath + @".errors.xml";
                            _log.LogErr("Errors were encountered during import. The error document was written to " + badFileName);
                            // The error document is written to standard error.
                            errorDocument.Save(Console.Error);
                            result = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        _log.LogErr("Import failure: " + ex.ToString());
                        result = false;
                    }
                }
            }

            // True means either there was no file or the import finished without errors.
            return result;
        }
    }
}
