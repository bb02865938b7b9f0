/*
 * Reads named settings, looking first in the local-machine registry and then in an XML
 * configuration file. Instances come only from the GetConfigReader factories, which load the file
 * once. The indexer answers each lookup from the registry when it holds a non-empty value, and
 * from the loaded document otherwise. Missing files, load errors and registry failures are all
 * swallowed, so a lookup that finds nothing yields an empty string.
 */
using System;
using System.Linq;
using System.Xml;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace PKUpload
{
    public class ConfigReader
    {
        private const string DEFAULT_CONFIG = "PKUpload.config";
        private const string ROOT_NODE = "configuration";

        /// <summary>
        /// Stays an empty document when loading fails, so every XML lookup then returns an empty
        /// string.
        /// </summary>
        private XmlDocument _configuration = null;

        private ConfigReader(string configFilename)
        {
            _configuration = new XmlDocument();
            // A path that doesn't exist is retried as the bare file name in the executing
            // assembly's directory.
            if (!File.Exists(configFilename))
            {
                string filename = Path.GetFileName(configFilename);
                configFilename = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase.Replace(@"file:///", "")) + Path.DirectorySeparatorChar + filename;
            }

            try
            {
                _configuration.Load(configFilename);
            }
            catch
            {
            }
        }

        public static ConfigReader GetConfigReader()
        {
            return new ConfigReader(DEFAULT_CONFIG);
        }

        public static ConfigReader GetConfigReader(string configFilename)
        {
            return new ConfigReader(configFilename);
        }

        public string this[string configEntry]
        {
            get 
            {
                // Check the registry entry first, secure-stream installer
                // may update this setting
                string regValue = GetRegistryValueByKey(configEntry);
                // Keys with no registry mapping also come back empty here, so they always fall
                // through to the file.
                if (0 < regValue.Length)
                {
                    return regValue;
                }
                // get value from xml file, if not found in registry
                return GetConfigValueByKey(configEntry); 
            }
        }

        private string GetConfigValueByKey(string key)
        {
            // A key such as "Upload/ServerEndpoint" becomes the XPath
            // "configuration/Upload/ServerEndpoint", relative to the document root.
            string path = ROOT_NODE + @"/" + key;
            return GetConfigValueByXPath(path);
        }

        private string GetConfigValueByXPath(string xPath)
        {
            string result = string.Empty;
            XmlNodeList nodes = _configuration.SelectNodes(xPath);
            if (nodes.Count > 0)
            {
                result = nodes[0].InnerText;
            }
            return result;
        }

        private string GetRegistryValueByKey(string key)
        {
            string result = "";

            try
            {
                string keySubDir = "";
                string keyEntry = "";
                // Only this one key maps to a registry value; any other key returns an empty
                // string without opening the registry.
                if (key == "Upload/ServerEndpoint")
                {
                    keySubDir = @"Software\Kodak\Progeny\ImageUpload";
                    keyEntry = "URL";
                }

                if (0 < keySubDir.Length)
                {
                    RegistryKey localKey = Registry.LocalMachine.OpenSubKey(keySubDir);
                    // A missing subkey or value throws here, and the catch below keeps the empty
                    // result.
                    result = localKey.GetValue(keyEntry).ToString();
                }
            }
            catch (Exception)
            {
            }

            return result;
        }
    }
}
