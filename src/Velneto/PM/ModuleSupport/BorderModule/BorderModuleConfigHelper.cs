/*
 * Reads one module's XML configuration file from a given directory and exposes its install,
 * delete, expiration-batch and required-enabler settings. The constructor only stores the
 * directory, so Init must run before the accessors reflect the file; until then they return the
 * static defaults or empty values. ReadConfig loads the file through LoadXMLDoc, finds the first
 * Configuration element and copies the text of recognised child elements into private fields. Load
 * and parse failures are logged rather than thrown.
 */
using System;
using System.IO;
using System.Xml;

using Velneto.RetailPlatform.Logging;


namespace Velneto.PM.ModuleSupport.BorderModule
{
    public class BorderModuleConfigHelper
    {
        private LoggingHelper _log;
        /// <summary>
        /// Directory that holds the configuration file, not the file itself; Init passes it to
        /// ReadConfig.
        /// </summary>
        private string _myLocation;

        public static readonly string CFG_MODULE_ID = "ModuleID";

        public static readonly string CFG_EXPIRE_BATCH_FILE = "ExpireBatchFile";

        public static readonly string CFG_INSTALL_CMD_LINE_PARAMETERS = "InstallCmdLineParameters";

        public static readonly string CFG_INSTALL_ADDITIONAL_CMD_LINE_PARAMETERS = "InstallAdditionalCmdLineParameters";

        public static readonly string CFG_DELETE_CMD_LINE_PARAMETERS = "DeleteCmdLineParameters";

        public static readonly string CFG_REQUIRED_ENABLERS_BEFORE_LOAD = "RequiredEnablersBeforeLoad";

        public static string MODULE_CONFIG_FILENAME = "BorderModuleConfig.xml";

        public static string MODULE_CONTENT = "ModuleContent";

        public static string INSTALL_PARAM_DEFAULTS = "-noPromo -i ";

        public static string INSTALL_ADDITIONAL_PARAM_DEFAULTS = "";

        public static string INSTALL_AS_HIDDEN = "-InstallHidden";

        public static string DELETE_PARAM_DEFAULTS = "";

        private string _ExpirationBatchFile = "";

        private string _InstallCmdLineParameters = "";

        private string _InstallAdditionalCmdLineParameters = "";

        private string _DeleteCmdLineParameters = "";

        private string _RequiredEnablersBeforeLoad = "";

        public BorderModuleConfigHelper(string pathToConfig)
        {
            // Putting the path in the logger name lets log lines show which module's configuration
            // they concern.
            _log = new LoggingHelper("BorderModuleHelper - " + pathToConfig);
            _myLocation = pathToConfig;
        }

        /// <summary>
        /// Any exception escaping ReadConfig is caught and logged, so callers never see a failure;
        /// fields set before the exception keep their values.
        /// </summary>
        public void Init()
        {
            try
            {
                ReadConfig(_myLocation);
            }
            catch (Exception)
            {
                _log.LogErr("Init of border module at " + _myLocation + " failed.");
            }
        }

        public string InstallCmdLineParameters
        {
            get
            {
                // An element that is missing and one that is present but empty both give the
                // default, so an absent InstallCmdLineParameters yields "-noPromo -i ".
                if (string.IsNullOrEmpty(_InstallCmdLineParameters))
                {
                    return INSTALL_PARAM_DEFAULTS;
                }
                return _InstallCmdLineParameters;
            }
        }


        public string InstallAdditionalCmdLineParameters
        {
            get
            {
                if (string.IsNullOrEmpty(_InstallAdditionalCmdLineParameters))
                {
                    return INSTALL_ADDITIONAL_PARAM_DEFAULTS;
                }
                return _InstallAdditionalCmdLineParameters;
            }
        }

        public string DeleteCmdLineParameters
        {
            get
            {
                if (string.IsNullOrEmpty(_DeleteCmdLineParameters))
                {
                    return DELETE_PARAM_DEFAULTS;
                }
                return _DeleteCmdLineParameters;
            }
        }

        /// <summary>
        /// Splits on commas without trimming, so "a.bat, b.bat" gives "a.bat" and " b.bat"; an
        /// empty value gives a one-element array holding an empty string, which is why
        /// HasExpirationBatchFiles should be checked first.
        /// </summary>
        public string[] ExpirationBatchFile()
        {
            if (_ExpirationBatchFile != null)
            {
                return _ExpirationBatchFile.Split(@",".ToCharArray());
            }

            return null;
        }

        public bool HasExpirationBatchFiles
        {
            get
            {
                return !(string.IsNullOrEmpty(_ExpirationBatchFile));
            }
        }

        /// <summary>
        /// Same comma splitting as ExpirationBatchFile, with no trimming, and an empty value again
        /// gives a single empty entry; check HasRequiredEnablersBeforeLoad first.
        /// </summary>
        public string[] RequiredEnablersBeforeLoad()
        {
            if (_RequiredEnablersBeforeLoad != null)
            {
                return _RequiredEnablersBeforeLoad.Split(@",".ToCharArray());
            }

            return null;
        }

        public bool HasRequiredEnablersBeforeLoad
        {
            get
            {
                return !(string.IsNullOrEmpty(_RequiredEnablersBeforeLoad));
            }
        }
        
        private void ReadConfig(string path)
        {
            XmlDocument doc = null;
            try
            {
                // A null or empty path logs a warning and returns early, leaving every field at
                // its initial empty value.
                if (string.IsNullOrEmpty(path))
                {
                    _log.LogWarn("No feature module configuration path available.");
                    return;
                }

                // construct the path to the module configuration file.
                string fullPath = path + "\\" + MODULE_CONFIG_FILENAME;

                doc = null;
                if (LoadXMLDoc(fullPath, ref doc) == false)
                {
                    _log.LogErr("Error loading xml document " + fullPath);
                    return;
                }

                // The "//" form finds the first Configuration element at any depth, not only at
                // the root.
                XmlNode node = doc.SelectSingleNode("//Configuration");

                if (node == null)
                {
                    return;
                }

                XmlNodeList childList = node.ChildNodes;
                
                // Each match overwrites its field, so if an element name repeats, the last
                // occurrence wins; names are compared case-sensitively.
                foreach (XmlNode item in childList)
                {
                    // ChildNodes also yields text and comment nodes, whose names match no key, so
                    // they are skipped like any other unrecognised element.
                    XmlNode child = item as XmlNode;
                    if (child.Name.Equals(CFG_EXPIRE_BATCH_FILE))
                    {
                        _ExpirationBatchFile = child.InnerText;
                    }
                    else if (child.Name.Equals(CFG_INSTALL_CMD_LINE_PARAMETERS))
                    {
                        _InstallCmdLineParameters = child.InnerText;
                    }
                    else if (child.Name.Equals(CFG_INSTALL_ADDITIONAL_CMD_LINE_PARAMETERS))
                    {
                        _InstallAdditionalCmdLineParameters = child.InnerText;
                    }
                    else if (child.Name.Equals(CFG_DELETE_CMD_LINE_PARAMETERS))
                    {
                        _DeleteCmdLineParameters = child.InnerText;
                    }
                    else if (child.Name.Equals(CFG_REQUIRED_ENABLERS_BEFORE_LOAD))
                    {
                        _RequiredEnablersBeforeLoad = child.InnerText;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception reading border module configuration " + ex.Message);
            }
            finally
            {
                doc = null;
            }
        }

        private bool LoadXMLDoc(string filename, ref XmlDocument doc)
        {
            doc = new XmlDocument();
            // A null resolver stops loading from fetching external resources such as DTDs or
            // referenced entities.
            doc.XmlResolver = null;

            // A missing file returns false without a message here, so only the caller's generic
            // error is logged; a parse error logs the full exception and also returns false.
            if (File.Exists(filename))
            {
                try
                {
                    doc.Load(filename);
                }
                catch (Exception ex)
                {
                    _log.LogErr("Exception loading XML document: " + ex.ToString());
                    return false;
                }
                return true;
            }
            return false;
        }
    }
}
