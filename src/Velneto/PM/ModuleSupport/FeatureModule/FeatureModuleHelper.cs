/*
 * Reads a feature module's settings from an XML file named FeatureModuleConfig.xml inside a given
 * directory and exposes them through accessors. The constructor only records the directory and
 * creates a logger tagged with it, so nothing is read until Init passes that path to ReadConfig.
 * ReadConfig loads the document through LoadXMLDoc, walks the children of the first Configuration
 * element, and copies each recognised element's text into a private field. Enabler lists stay raw
 * comma-separated strings that are split on every call, and the Has properties report whether a
 * value was set. Errors are logged, not thrown, so a bad file keeps any values read before the
 * failure and the defaults for the rest.
 */
using System;
using Velneto.RetailPlatform.ModuleMgmt;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.ModuleSupport.FeatureModule
{
    public class FeatureModuleHelper
    {
        private LoggingHelper _log;
        private String _myLocation;
        /// <summary>
        /// Appended to the directory path with a backslash separator in ReadConfig to form the full
        /// file name.
        /// </summary>
        private string MODULE_CONFIG_FILENAME = "FeatureModuleConfig.xml";
        private String _mModuleId;

        /// <summary>
        /// These start as empty strings, not null. Before Init, or when the element is absent,
        /// ActivationEnablers() returns a one-element array holding an empty string rather than an
        /// empty array, so callers should test the matching Has property first.
        /// </summary>
        private string _ActivationEnablers = "";
        private string _DeactivationEnablers = "";
        private string _ExpirationEnablers = "";
        private string _RequiredEnablersBeforeLoad = "";

        public static String MY_TYPE = "FeatureModuleType";
        public static readonly string FEATURE_MODULE_ID__SERVICE = "ServiceFeatureModule-MID";

        public static readonly string CFG_MODULE_ID = "ModuleID";
        public static readonly string CFG_ACTIVATION_ENABLERS = "ActivationEnablers";
        public static readonly string CFG_DEACTIVATION_ENABLERS = "DeactivationEnablers";
        public static readonly string CFG_EXPIRATION_ENABLERS = "ExpirationEnablers";
        public static readonly string CFG_REQUIRED_ENABLERS_BEFORE_LOAD = "RequiredEnablersBeforeLoad";
        public static readonly string CFG_ACT_REQUIRES_REBOOT = "ActivationRequiresReboot";
        public static readonly string CFG_DEACT_REQUIRES_REBOOT = "DeactivationRequiresReboot";
        public static readonly string CFG_EXPIRE_REQUIRES_REBOOT = "ExpireRequiresReboot";
        
        public static readonly string CFG_ACT_BATCHFILE = "ActivationBatchFile";
        public static readonly string CFG_ACT_BATCHFILE_PARAMS = "ActivationBatchFile_PARAMS";
        public static readonly string CFG_DEACT_BATCHFILE = "DeactivationBatchFile";
        public static readonly string CFG_EXPIRE_BATCHFILE = "ExpireBatchFile";

        /// <summary>
        /// These flags stay false unless the matching element holds text that bool.Parse accepts,
        /// such as "true" or "False".
        /// </summary>
        bool _ActReqReboot = false;
        bool _DeactReqReboot = false;
        bool _ExpireReqReboot = false;
        string _ActivationBatchfile = "";
        string _ActivationBatchFile_PARAMS = "";
        string _DeactivationBatchfile = "";
        string _ExpirationBatchfile = "";

        /// <summary>
        /// pathToConfig is the directory holding the config file, not the file itself. It is also
        /// used in the logger's name, so log lines identify which module they came from.
        /// </summary>
        public FeatureModuleHelper(String pathToConfig)
        {
            _log = new LoggingHelper("FeatureModule - " + pathToConfig);
            _myLocation = pathToConfig;
        }
        /// <summary>
        /// This must run before the accessors return configured values. Because failures are only
        /// logged, the caller cannot tell from the return whether the configuration was read.
        /// </summary>
        public void Init()
        {
            try
            {
                ReadConfig(_myLocation);
            }
            catch (Exception)
            {
                _log.LogErr("Init of feature type module at " + _myLocation + " failed.");
            }
        }
        /// <summary>
        /// This is null until a ModuleID element has been read.
        /// </summary>
        public String ModuleId()
        {
            return _mModuleId;
        }
        /// <summary>
        /// Split does not trim or drop blanks. For example, "A, B" yields "A" and " B", and "A,,B"
        /// yields three entries with an empty middle one.
        /// </summary>
        public String[] ActivationEnablers()
        {
            if (_ActivationEnablers != null)
            {
                return _ActivationEnablers.Split(',');
            }
            return new String[] { };
        }
        public Boolean HasActivationEnablers
        {
            get
            {
                return !string.IsNullOrEmpty(_ActivationEnablers);
            }
        }
        /// <summary>
        /// If the field is null, this returns null, unlike ActivationEnablers, which returns an
        /// empty array in that case. The same applies to the other enabler accessors below.
        /// </summary>
        public String[] DeactivationEnablers()
        {
            if (_DeactivationEnablers != null)
            {
                return _DeactivationEnablers.Split(',');
            }
            return null;
        }
        public Boolean HasDeactivationEnablers
        {
            get
            {
                return !string.IsNullOrEmpty(_DeactivationEnablers);
            }
        }
        public String[] ExpirationEnablers()
        {
            if (_ExpirationEnablers != null)
            {
                return _ExpirationEnablers.Split(',');
            }
            return null;
        }
        public Boolean HasExpirationEnablers
        {
            get
            {
                return !string.IsNullOrEmpty(_ExpirationEnablers);
            }
        }
        public String[] RequiredEnablersBeforeLoad()
        {
            if (_RequiredEnablersBeforeLoad != null)
            {
                return _RequiredEnablersBeforeLoad.Split(',');
            }
            return null;
        }
        public Boolean HasRequiredEnablersBeforeLoad
        {
            get
            {
                return !string.IsNullOrEmpty(_RequiredEnablersBeforeLoad);
            }
        }
        public bool ActivationRequiresReboot()
        { 
            return _ActReqReboot;
        }
        public bool DeactivationRequiresReboot()
        {
            return _DeactReqReboot;
        }
        public bool ExpireRequiresReboot()
        {
            return _ExpireReqReboot;
        }
        public String ActivationBatchfile()
        {
            if (_ActivationBatchfile != null)
            {
                return _ActivationBatchfile;
            }
            return null;
        }
        public Boolean HasActivationBatchfile
        {
            get
            {
                return !string.IsNullOrEmpty(_ActivationBatchfile);
            }
        }
        /// <summary>
        /// This uses IsNullOrWhiteSpace, while the other Has properties use IsNullOrEmpty. A value
        /// of only spaces therefore counts as absent here, and the getter returns null for it.
        /// </summary>
        public Boolean HasActivationBatchFile_PARAMS
        {
            get
            {
                return !string.IsNullOrWhiteSpace(_ActivationBatchFile_PARAMS);
            }
        }
        public String ActivationBatchFile_PARAMS
        {
            get
            {
                if (HasActivationBatchFile_PARAMS)
                {
                    return _ActivationBatchFile_PARAMS;
                }
                return null;
            }
            // This lets callers replace the configured parameters. A later ReadConfig overwrites
            // the value only if the file contains an ActivationBatchFile_PARAMS element.
            set
            {
                _ActivationBatchFile_PARAMS = value;
            }
        }
        public String DeactivationBatchfile()
        {
            if (_DeactivationBatchfile != null)
            {
                return _DeactivationBatchfile;
            }
            return null;
        }
        public Boolean HasDeactivationBatchfile
        {
            get
            {
                return !string.IsNullOrEmpty(_DeactivationBatchfile);
            }
        }
        public String ExpirationBatchfile()
        {
            if (_ExpirationBatchfile != null)
            {
                return _ExpirationBatchfile;
            }
            return null;
        }
        public Boolean HasExpirationBatchfile
        {
            get
            {
                return !string.IsNullOrEmpty(_ExpirationBatchfile);
            }
        }

        private void ReadConfig(String path)
        {
            // This starts as null and is passed by ref so LoadXMLDoc can create and return the
            // loaded document.
            System.Xml.XmlDocument doc = null;
            System.Xml.XmlNode node;
            System.Xml.XmlNodeList nodelist;
            try
            {
                if (String.IsNullOrEmpty(path))
                {
                    _log.LogWarn("No feature module configuration path available.");
                    return;
                }
                // For example, a path of Modules\Foo gives Modules\Foo\FeatureModuleConfig.xml. A
                // path that already ends in a backslash gets a doubled separator.
                string filename = path + "\\" + MODULE_CONFIG_FILENAME;
                if (!LoadXMLDoc(filename, ref doc))
                {
                    _log.LogErr("Error loading xml document " + filename);
                    return;
                }
                // The XPath matches the first element named Configuration anywhere in the
                // document. If none exists, the method returns without logging and all fields keep
                // their defaults.
                node = doc.SelectSingleNode("//Configuration");
                if (node == null)
                {
                    return;
                }
                nodelist = node.ChildNodes;
                // Only direct children are examined, and names are compared case-sensitively. A
                // repeated element overwrites the earlier one, so the last occurrence wins.
                // Comment and text nodes have names such as "#comment" and match no branch.
                foreach (System.Xml.XmlNode chldNode in nodelist)
                {
                    if (chldNode.Name.Equals(CFG_MODULE_ID))
                    {
                        _mModuleId = chldNode.InnerText;
                    }
                    else if (chldNode.Name.Equals(CFG_ACTIVATION_ENABLERS))
                    {
                        _ActivationEnablers = chldNode.InnerText;
                    }
                    else if (chldNode.Name.Equals(CFG_DEACTIVATION_ENABLERS))
                    {
                        _DeactivationEnablers = chldNode.InnerText;
                    }
                    else if (chldNode.Name.Equals(CFG_EXPIRATION_ENABLERS))
                    {
                        _ExpirationEnablers = chldNode.InnerText;
                    }
                    else if (chldNode.Name.Equals(CFG_REQUIRED_ENABLERS_BEFORE_LOAD))
                    {
                        _RequiredEnablersBeforeLoad = chldNode.InnerText;
                    }
                    else if (chldNode.Name.Equals(CFG_ACT_REQUIRES_REBOOT))
                    {
                        // bool.Parse throws on any other text. The catch below then ends the loop,
                        // so elements after this one are never read.
                        _ActReqReboot = bool.Parse(chldNode.InnerText);
                    }
                    else if (chldNode.Name.Equals(CFG_DEACT_REQUIRES_REBOOT))
                    {
                        _DeactReqReboot = bool.Parse(chldNode.InnerText);
                    }
                    else if (chldNode.Name.Equals(CFG_EXPIRE_REQUIRES_REBOOT))
                    {
                        _ExpireReqReboot = bool.Parse(chldNode.InnerText);
                    }
                    else if (chldNode.Name.Equals(CFG_ACT_BATCHFILE))
                    {
                            _ActivationBatchfile = chldNode.InnerText;
                    } 
                    else if (chldNode.Name.Equals(CFG_ACT_BATCHFILE_PARAMS))
                    {
                        _ActivationBatchFile_PARAMS = chldNode.InnerText;
                    } 
                    else if (chldNode.Name.Equals(CFG_DEACT_BATCHFILE))
                    {
                            _DeactivationBatchfile = chldNode.InnerText;
                    }
                    else if (chldNode.Name.Equals(CFG_EXPIRE_BATCHFILE))
                    {
                            _ExpirationBatchfile = chldNode.InnerText;
                    }
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception reading feature module configuration " + e.Message);
            }
            finally
            {
                doc = null;
                node = null;
                nodelist = null;
            }
        }
        /// <summary>
        /// A new XmlDocument is always assigned to doc, even when false is returned. A missing file
        /// returns false without logging here and leaves the caller to report it. A load failure
        /// such as malformed XML is logged with the full exception text.
        /// </summary>
        private bool LoadXMLDoc(String filename, ref System.Xml.XmlDocument doc)
        {
            doc = new System.Xml.XmlDocument();
            if (System.IO.File.Exists(filename))
            {
                try
                {
                    doc.Load(filename);
                }
                catch (Exception e)
                {
                    _log.LogErr("Exception loading XML document: " + e.ToString());
                    return false;
                }
                return true;
            }
            return false;
        }
    }
}
