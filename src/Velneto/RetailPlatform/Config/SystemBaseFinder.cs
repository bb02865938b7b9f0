using System;
using System.Collections;
using System.IO;
using System.Xml;
using Microsoft.Win32;

namespace Velneto.RetailPlatform.Config {
    /// <summary>
    /// Finds the base location for system config files.
    /// </summary>
    public class SystemBaseFinder {

        // The master config file name
        private const string MASTER_CONFIG_FILE_NAME = "master.xml";

        // The path on the registry where the path is
        private static readonly string BASE_PATH_REG_KEY = @"SOFTWARE\Velneto\Kiosk";

        // The env variable name where the base is
        private static readonly string BASE_PATH_ENV_VAR = "SYSTEMBASE";
        
        // The name of the xml file where the path is
        private static readonly string BASE_PATH_XML = "systembase.xml";
        
        // The name of the config folder
        public static readonly string CONFIG_FOLDER = "config";
        
        // The name of the reg value
        private static readonly string BASE_PATH_REG_VAL = "SystemBasePath";
        
        // The key of the system base in the system path files
        public static readonly string BASE_PATH_KEY = "system-base";
        
        // The xml path of nodes in the system path files
        private static readonly string XML_PATH_KEY = "Path";

        // The xml name of nodes in the system path files
        private static readonly string XML_NAME_KEY = "Name";

        // Holds the base config path
        private static string _systemBasePath;

        // This is the initializer for the static class.  It handles figuring
        // out all the base paths.
        static SystemBaseFinder() {
            _systemBasePath = FindSystemBasePath();
        }

        /* Properties ======================================================= */

        /// <summary>
        /// Gets the base config path.
        /// </summary>
        public static string SystemBasePath {
            get { return _systemBasePath; }
        }

        /* Methods ========================================================== */

        /// <summary>
        /// Gets the path string that is the Path Root of the drive that
        /// this app is currently running off of.
        /// </summary>
        /// <returns>The drive root.</returns>
        public static string GetCurrentPathRoot() {
            String curDir = Directory.GetCurrentDirectory();
            return Path.GetPathRoot(curDir);
        }

        /// <summary>
        /// Loads a Hashtable from a file.  If the filename passed does not exist,
        /// the hashtable will not be modified.
        /// </summary>
        /// <param name="filename">The filename from which we should load.</param>
        /// <param name="h">The hashtable we should use to hold the loaded paths.
        /// </param>
        public static void LoadPaths(string filename, Hashtable h) {
            // Quick exit if the file doesn't exist
            if (!File.Exists(filename)) {
                return;
            }

            try {
                // Open and parse the XML file
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(filename);

                // Select all the nodes matching in the doc
                XmlNodeList nodeList = doc.DocumentElement.SelectNodes(XML_PATH_KEY);

                // Iterate all the nodes
                foreach (XmlNode node in nodeList) {
                    XmlAttribute nameAttribute = node.Attributes[XML_NAME_KEY];
                    if (nameAttribute != null) {
                        // Get the name
                        String name = nameAttribute.Value;
                        if (name != null && name.Length > 0) {
                            // Make sure node is an element
                            XmlElement element = node as XmlElement;
                            if (element != null) {
                                // Get the path
                                String path = element.InnerText;
                                if (path != null && path.Length > 0) {
                                    // Store the path by name in the hashtable
                                    h[name] = path;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception) {
            }
        }

        // Class method to figure out the base config path
        private static String FindSystemBasePath() {
            // Get from the environment variable.
            String systemBase = Environment.GetEnvironmentVariable(BASE_PATH_ENV_VAR);
            if (CheckPath(systemBase)) {
                return systemBase;
            }
            
            // Find a systembase.xml in the current directory
            String filename = Path.Combine(Directory.GetCurrentDirectory(), BASE_PATH_XML);
            systemBase = GetBaseFromFile(filename);
            if (CheckPath(systemBase)) {
                return systemBase;
            }

            // Find a systembase.xml on drive root
            filename = Path.Combine(GetCurrentPathRoot(), BASE_PATH_XML);
            systemBase = GetBaseFromFile(filename);
            if (CheckPath(systemBase)) {
                return systemBase;
            }

            // Find a systembase.xml on drive root/config
            filename = Path.Combine(GetCurrentPathRoot(), Path.Combine(CONFIG_FOLDER, BASE_PATH_XML));
            systemBase = GetBaseFromFile(filename);
            if (CheckPath(systemBase)) {
                return systemBase;
            }

            // Check the registry
            systemBase = GetBasePathFromRegistry();
            if (CheckPath(systemBase)) {
                return systemBase;
            }

            // If there is a master config file on the root, then use root as
            // the base path
            String master = Path.Combine(GetCurrentPathRoot(), Path.Combine(CONFIG_FOLDER, MASTER_CONFIG_FILE_NAME));
            if (File.Exists(master)) {
                return GetCurrentPathRoot();
            }
            
            // If we make it here, we haven't found anything, so we give up
            return null;
        }

        // Helper that checks a system path for sanity
        private static Boolean CheckPath(String path) {
            // Null paths fail here
            if (path == null)
                return false;
            
            // Empty strings fail here
            if (path.Equals(""))
                return false;
            
            // Paths not rooted at a drive fail here
            if (!Path.IsPathRooted(path))
                return false;
            
            // Paths not existing in the file system fail here
            DirectoryInfo dir = new DirectoryInfo(path);
            return dir.Exists;
        }

        // Internal method to get the host path base from the registry
        private static String GetBasePathFromRegistry() {
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey(BASE_PATH_REG_KEY);
            if(regKey == null) {
                return null;
            }

            String regVal = regKey.GetValue(BASE_PATH_REG_VAL) as String;
            return regVal;
        }

        // Internal method to get the host path base from an xml file
        // on the file system.
        private static String GetBaseFromFile(String filename) {
            // Load paths from the file
            Hashtable paths = new Hashtable();
            LoadPaths(filename, paths);
            
            // Get the base from the file
            String basePath = paths[BASE_PATH_KEY] as String;
            if(basePath == null || basePath.Length == 0) {
                return null;
            }

            // Re-root the path if it's not already rooted.  This has the obvious
            // shortcoming that it might be rooted incorrectly.
            if (!Path.IsPathRooted(basePath)) {
                basePath = Path.Combine(GetCurrentPathRoot(), basePath);
            }

            return basePath;
        }
    }
}
