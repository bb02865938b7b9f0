using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Collections.Specialized;
using System.Reflection;
using System.Collections.Generic;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.SoftwareManifest;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.RBMSupport;
using Velneto.RetailPlatform.Network;
using Velneto.PM.Common.DataAccessLayer;

namespace Velneto.PM.EnablerManagement
{
    /// <summary>
    /// The EnablerManager lets you enable/disable parts of the retail platform application
    /// based on the presence/absence of files in the execution directory. The logic of what to enable/disable 
    /// can be configured by updating EnablerManager.xml.
    /// </summary>
    public class EnablerManager
    {
        #region Data Members
        static LoggingHelper _log = null;
        private static string _trainingSourceTrue = null;
        private static string _trainingSourceFalse = null;
        private static Hashtable applicationList = new Hashtable();
        private static XmlDocument _errorFile = null;
        private enum SeverityLevel { Fatal = 0, Warning = 1, Info = 2 };
        private static SoftwareManifestManager swManifest = new SoftwareManifestManager();
        // Slot numbers used to qualify APEX and HOST destinations
        private const int apexSlot = 14;
        private const int hostSlot = 15;
        /// <summary>
        /// The destination recipe to use with MergeRecipe
        /// </summary>
        public static string DestinationRecipe { get; set; }
        /// <summary>
        /// When set, enablers are not added to the software manifest
        /// </summary>
        public static bool DontAddToManfiest { get; set; }

        /// <summary>
        /// The category (EnablerManager\Categories) of the local thermal printers that print white borders.
        /// </summary>
        public const string LOCAL_WHITEBORDER_SUPPORTING_ANY_THERMAL_PRINTER = "LocalWhiteBorderSupportingAnyThermalPrinter";

        /// <summary>
        /// Names of the categories of EnablerManager\Categories (each lists its enablers, comma-separated).
        /// </summary>
        public static class EnablerCategory
        {
            public const string AnyThermalPrinter = "AnyThermalPrinter";
            public const string AnyBatchScanner = "AnyBatchScanner";
            public const string AnyLocalDuplexPrinter = "AnyLocalDuplexPrinter";
            public const string SupportsDeviceMultiStatus = "SupportsDeviceMultiStatus";
            public const string Reset_UninstallEnablers = "Reset_UninstallEnablers";
            public const string Reset_Map_DeviceLists = "Reset_Map_DeviceLists";
            public const string Reset_RBM_Components = "Reset_RBM_Components";
        }
        #endregion

        static EnablerManager()
        {
            _log = new Velneto.RetailPlatform.Logging.LoggingHelper("EnablerManager");

            // get all the file locations needed for general work.
            string enablerPath = System.IO.Path.Combine(EnablerConstants.enablerManagerCS, EnablerConstants.enablerSectionName);
            string trainingTextTrue = Cfg.GetString(enablerPath,
                                "TrainingTutorialTrue");
            string trainingTextFalse = Cfg.GetString(enablerPath,
                                "TrainingTutorialFalse");

            if (trainingTextTrue != null)
                TrueTrainingTutorialSource = PathAccessor.Qualify(trainingTextTrue);
            else
                TrueTrainingTutorialSource = PathAccessor.Qualify(EnablerConstants.trainingTutorialTrueDefault);

            if (trainingTextFalse != null)
                FalseTrainingTutorialSource = PathAccessor.Qualify(trainingTextFalse);
            else
                FalseTrainingTutorialSource = PathAccessor.Qualify(EnablerConstants.trainingTutorialFalseDefault);

            DestinationRecipe = PathAccessor.Qualify(Cfg.GetString(enablerPath, "DestinationRecipe"));
        }

        #region Enabler Functions
        /// <summary>
        /// Gets the List of Enablers. This will be the enabler specification, listed by enabler name
        /// </summary>
        /// <returns></returns>
        public static string [] GetListOfEnablers()
        {
            string path = System.IO.Path.Combine(EnablerConstants.enablerManagerCS, EnablerConstants.enablerSectionName);
            string [] sections = Cfg.GetSubKeyNames(path);
            Array.Sort(sections);
            return sections;
        }

        /// <summary>
        /// Gets the list of all the enablers and whether they are enabled or not
        /// </summary>
        /// <returns></returns>
        public static string[] GetEnabledList()
        {
            // The names of the enabled components are in the list
            // EnablerManager/EnablerManager. This needs to be returned in sorted order
            // so that CO Tool and SDK screens can use it as is for display purposes
            string[] values = Cfg.GetValueNames(EnablerConstants.enablerListCS);
            Array.Sort(values);
            return values;
        }

        /// <summary>
        /// Returns if the application has been enabled or the application does not have
        /// to be enabled. If the application depends on any component being enabled and
        /// the component is not enabled, it returns false. If the application is enabled it
        /// always returns true, if the application is not enabled, it returns true/false 
        /// depending on whether the dependency is met
        /// </summary>
        /// <param name="appName">Name of the application as defined under the enabler manager</param>
        /// <returns></returns>
        public static bool IsApplicationEnabled(string appName)
        {
            if (isACategory(appName))
            {
                bool ret = false;
                string[] list = getListOfEnablersFromCategory(appName);
                foreach(string name in list)
                {
                    if (IsApplicationEnabled(name))
                    {
                        ret = true;
                        break;
                    }
                }
                return ret;
            }

            if (Cfg.ValueExists(System.IO.Path.Combine(EnablerConstants.enablerManagerCS, EnablerConstants.appSection), appName))
            {
                string dependency = Cfg.GetString(System.IO.Path.Combine(EnablerConstants.enablerManagerCS, EnablerConstants.appSection), appName);
                if (dependency == null || dependency.Trim().Length == 0)
                {
                    //No dependency found, you can start without needing a conditional
                    return true;
                }

                //Check whether the conditional is met
                return isEnabled(dependency);
            }
            return true;
        }

        /// <summary>
        /// Returns whether or not a device has been enabled. This would be used by the DeviceMgr
        /// to get information on the current status of the device
        /// </summary>
        /// <param name="deviceName"></param>
        /// <returns></returns>
        public static bool IsDeviceEnabled(string deviceName)
        {
            return isEnabled(deviceName);
        }

        /// <summary>
        /// Enables the component whose name is passed in.
        /// 
        /// Returns an error file with all the errors caused by the enabling. If the error file
        /// is empty, then the enabling worked successfully
        /// </summary>
        /// <param name="enablerName">EnablerName must match the name of the key(section) in the ini file</param>
        /// <returns></returns>
        public static XmlDocument EnableThis(string enablerName)
        {
            _log.LogInfo(string.Concat("Trying to enable ", enablerName));

            // Every time this function is called, we need to create a new xmlDocument 
            // else we will have information from the previous enabling going into our
            // error file for this enabling. This is not what we want.
            _errorFile = new XmlDocument();

            // We need to create a root node for all the errors
            XmlElement errorRoot = _errorFile.CreateElement(enablerName);
            _errorFile.AppendChild(errorRoot);

            string enablerPath = System.IO.Path.Combine(System.IO.Path.Combine(EnablerConstants.enablerManagerCS,
                                                        EnablerConstants.enablerSectionName),
                                                        enablerName);
            if (!Cfg.KeyExists(enablerPath))
            {
                writeErrorMsg(SeverityLevel.Fatal, enablerName + " does not exist in EnablerManager.xml");
                _log.LogInfo("Enabler Does not exist");
                return _errorFile;
            }

            if (Cfg.KeyExists(System.IO.Path.Combine(enablerPath, "Conflicts")))
            {
                String conflictsPath = System.IO.Path.Combine(enablerPath, "Conflicts");
                String[] conflictValues = Cfg.GetValueNames(conflictsPath);
                foreach (string aConflict in conflictValues)
                {
                    if (aConflict.ToLower().IndexOf("fatal") != -1 && ConflictExist(Cfg.GetString(conflictsPath, aConflict), enablerName))
                    {
                        writeErrorMsg(SeverityLevel.Fatal, "Fatal Conflict Found for this Enabler");
                        return _errorFile;
                    }
                }
                String[] conflicts = Cfg.GetSubKeyNames(conflictsPath);
                foreach(string conflict in conflicts)
                {
                    _log.LogDebug("EnableThis: evaluate conflict {0}", conflict);
                    if (ConflictExist(conflict, enablerName))
                    {
                        _log.LogDebug("{0} - CONFLICT", conflict);
                        string curConflictsPath = System.IO.Path.Combine(conflictsPath, conflict);
                        string[] curConflictValues = Cfg.GetValueNames(curConflictsPath);
                        foreach (string aConflict in curConflictValues)
                        {
                            string data = Cfg.GetString(curConflictsPath, aConflict);
                            _log.LogDebug("Work {0} {1}", aConflict, data);
                            DoWorkOnTag(aConflict, data, conflict, curConflictsPath);
                        }
                    }
                    else
                        _log.LogDebug("{0} - no conflict", conflict);
                }
            }

            if (Cfg.ValueExists(enablerPath, "Prerequisites"))
            {
                string prereq = Cfg.GetString(enablerPath, "Prerequisites");
                if (prereq != null && !checkForPrerequisites(prereq))
                {
                    _log.LogWarn("Prerequisites exist for this enabler.");
                    return _errorFile;
                }
            }

            if (Cfg.KeyExists(System.IO.Path.Combine(enablerPath, "ReqsIfNotEnabled")))
            {
                String reqsPath = System.IO.Path.Combine(enablerPath, "ReqsIfNotEnabled");
                String[] reqs = Cfg.GetSubKeyNames(reqsPath);
                foreach(string req in reqs)
                {
                    _log.LogDebug("EnableThis: evaluate ReqsIfNotEnabled {0}", req);
                    if (!ConflictExist(req, enablerName))
                    {
                        _log.LogDebug("{0} - not enabled", req);
                        string curReqsPath = System.IO.Path.Combine(reqsPath, req);
                        string[] curReqsValues = Cfg.GetValueNames(curReqsPath);
                        foreach (string aReq in curReqsValues)
                        {
                            string data = Cfg.GetString(curReqsPath, aReq);
                            _log.LogDebug("DoWork {0} {1}", aReq, data);
                            DoWorkOnTag(aReq, data, req, curReqsPath);
                        }
                    }
                    else
                        _log.LogDebug("{0} - enabled, doing nothing", req);
                }
            }

            string conditionalsPath = System.IO.Path.Combine(enablerPath, "ReqsIfEnabled");
            if (Cfg.KeyExists(conditionalsPath))
            {
                String[] conditionals = Cfg.GetSubKeyNames(conditionalsPath);
                foreach (String conditional in conditionals)
                {
                    if (isEnabled(conditional))
                    {
                        string curConditionalPath = System.IO.Path.Combine(conditionalsPath, conditional);
                        String[] curconditionalValues = Cfg.GetValueNames(curConditionalPath);
                        foreach (String aConflict in curconditionalValues)
                        {
                            string data = Cfg.GetString(curConditionalPath, aConflict);
                            DoWorkOnTag(aConflict, data, conditional, curConditionalPath);
                        }
                    }
                }
            }

            //Now do all the different operations
            //The order that we do these in is important because we want to make sure files/resources
            //are available and enabled before we try to use them in other operations
            String[] vals = Cfg.GetValueNames(enablerPath);
            foreach (string val in vals)
            {
                string data = Cfg.GetString(enablerPath, val);
                DoWorkOnTag(val, data, enablerName, enablerPath);

                if (anyFatalErrors())
                    return _errorFile;
            }
            String[] subs = Cfg.GetSubKeyNames(enablerPath);
            foreach (string sub in subs)
            {
                switch (sub)
                {
                    case "Usermode Settings":
                        // To enable/disable a usermode setting
                        String usermodes = System.IO.Path.Combine(enablerPath, sub);
                        String[] usermodeNames = Cfg.GetSubKeyNames(usermodes);
                        foreach (string usermodeName in usermodeNames)
                        {
                            string usermodeName2 = System.IO.Path.Combine(usermodes, usermodeName);
                            String[] modes = Cfg.GetValueNames(usermodeName2);
                            foreach (string mode in modes)
                            {
                                setUsermodeSetting(usermodeName, mode, Cfg.GetBool(usermodeName2, mode));
                            }
                        }
                        break;
                    case "Copy":
                        // We need to copy files that need to be used by the enabled/disabled features.
                        string copyStr = System.IO.Path.Combine(enablerPath, "Copy");
                        string[] copys = Cfg.GetValueNames(copyStr);
                        foreach (string copy in copys)
                        {
                            string[] files = Cfg.GetString(copyStr, copy).Split(',');
                            Copy(files[0], files[1], true);
                        }
                        break;
                }
                if (anyFatalErrors())
                    return _errorFile;
            }

            //If the enabling has been completed properly,
            //we can write into the config file and update the PlatformVer.txt
            if (!anyFatalErrors())
            {
                // Write the PlatformVer.txt
                if (Cfg.ValueExists(enablerPath, "PlatformVer"))
                {
                    string PlatformVer = PathAccessor.Qualify(EnablerConstants.platformVerCS);
                    if (File.Exists(PlatformVer))
                    {
                        File.SetAttributes(PlatformVer, System.IO.FileAttributes.Normal);
                        using (StreamWriter sw = File.AppendText(PlatformVer))
                        {
                            sw.WriteLine(Cfg.GetString(enablerPath, "PlatformVer"));
                            sw.Close();
                        }
                    }
                }

                // The batchfile operation - if it is specified
                string batchFile = null;
                if (Cfg.ValueExists(enablerPath, "BatchFile"))
                    batchFile = Cfg.GetString(enablerPath, "BatchFile");

                // Enabling of Components - we need to make updates to the registry and the
                // EnablerList to show that this feature is enabled
                if (Cfg.ValueExists(enablerPath, "Registry"))
                {
                    string batchArgs = null;
                    if (Cfg.ValueExists(enablerPath, "EnablerArgs"))
                        batchArgs = Cfg.GetString(enablerPath, "EnablerArgs");
                    setRegistryValue(Cfg.GetString(enablerPath, "Registry"),
                                                    batchFile, enablerName, batchArgs);
                }
                setEnablerListValue(enablerName);

                //Add the enabler to the Manifest to track software versions and info
                AddEntryToManifest(enablerName, enablerPath);

                //Enable this enabler's PostOp enabler(s)
                string postOp = System.IO.Path.Combine(enablerPath, "PostOp");
                if (Cfg.ValueExists(enablerPath, "PostOp"))
                {
                    string[] pos = Cfg.GetString(enablerPath, "PostOp").Split(',');
                    foreach (string po in pos)
                    {
                        _log.LogInfo("{0} running PostOp enabler {1}", enablerName, po);
                        XmlDocument multipleErrorFile = (XmlDocument)_errorFile.CloneNode(true);
                        XmlDocument poError = EnableThis(po);
                        _errorFile = multipleErrorFile;
                        if (poError != null)
                            writeErrorMsg(SeverityLevel.Fatal, poError);
                    }
                }

                // Requirement on later enablement
                string reqIfLater = System.IO.Path.Combine(postOp, "ReqsIfEnabled");
                if (Cfg.KeyExists(reqIfLater))
                {
                    string[] reqNames = Cfg.GetValueNames(reqIfLater);
                    foreach (string rName in reqNames)
                    {
                        if (isEnabled(rName))
                        {
                            // satisfy requirement
                            string[] rValues = Cfg.GetString(reqIfLater, rName).Split(',');
                            foreach (string rVal in rValues)
                            {
                                string regPath = System.IO.Path.Combine(System.IO.Path.Combine(EnablerConstants.enablerManagerCS,
                                                            EnablerConstants.enablerSectionName), rName);
                                string datarVal = Cfg.GetString(regPath, rVal);
                                DoWorkOnTag(rVal, datarVal, rName, regPath);
                            }
                        }
                    }
                }
            }

            // Let's not return an empty node, as this might actually prove to be more confusing...
            // We should write the error file only if there were errors
            if (_errorFile.DocumentElement.HasChildNodes)
            {
                _log.LogErr("Some Errors occurred while trying to enable " + enablerName);
            }
            else
            {
                _log.LogInfo("Enablement of " + enablerName + " Successful");
                _errorFile = null;
            }
            return _errorFile;
        }

        private static void AddEntryToManifest(string enablerName, string enablerPath)
        {
            string enablerManifestPath = System.IO.Path.Combine(enablerPath, "Manifest");
            try
            {
                //Make sure the Manifest is enabled and Enabler has a Manifest entry
                if (swManifest.Enabled && Cfg.KeyExists(enablerManifestPath) && !DontAddToManfiest)
                {
                    // By default we will update an existing entry in the manifest
                    IManifestEntry entry = swManifest.GetEntry(ManifestType.Current, enablerName);
                    if (entry == null)
                        entry = new ManifestEntry(new SoftwareID(enablerName));

                    entry.ISoftwareID.VersionStr = Cfg.GetString(enablerManifestPath, "VersionStr");
                    entry.ISoftwareID.Version = (decimal) Cfg.GetDouble(enablerManifestPath, "Version", 1.0);
                    entry.Category = Category.ENABLER;
                    string installMechanism = string.IsNullOrEmpty(InstallSourceType) ? Cfg.GetString(enablerManifestPath, "InstallMechanism") : InstallSourceType;
                    entry.InstallMechanism = ManifestEntry.GetInstallMechanismType(installMechanism);
                    entry.RetainOnUpgrade = Cfg.GetBool(enablerManifestPath, "RetainOnUpgrade", true);
                    entry.InstallMediaName = string.IsNullOrEmpty(InstallSourceName) ? Cfg.GetString(enablerManifestPath, "InstallMediaName") : InstallSourceName;
                    swManifest.UpdateEntry(entry);

                    _log.LogInfo("Adding SWManifest Entry: " + enablerName + ", " +
                        entry.ISoftwareID.VersionStr + ", " +
                        entry.ISoftwareID.Version.ToString() + ", " +
                        installMechanism + ", " +
                        entry.RetainOnUpgrade.ToString() + ", " +
                        entry.InstallMediaName);
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Could not create an entry for the manifest.  " + e.Message);
            }
        }

        /// <summary>
        /// A public setter for the InstallSourceType that is default to null.  If this value
        /// is not null, then the enabler manager will replace the value in the ini file
        /// with what the setter has in InstallSourceType.  This will allow a software installer
        /// to specify the install mecahnism of the enablers at time of installation.
        /// </summary>
        public static string InstallSourceType
        {
            get { return _installSourceType; }
            set { _installSourceType = value; }
        }
        private static string _installSourceType = null;

        /// <summary>
        /// A public setter for the InstallSourceName that is default to null.  If this value
        /// is not null, then the enabler manager will replace the value in the ini file
        /// with what the setter has in InstallSourceName.  This will allow a software installer
        /// to specify the name for an installer of the enablers at time of installation.
        /// </summary>
        public static string InstallSourceName
        {
            get { return _installSourceName; }
            set { _installSourceName = value; }
        }
        private static string _installSourceName = null;

        /// <summary>
        /// A public method that will check to see if a specified enabler is in the list of
        /// enablers under the specified category.
        /// </summary>
        /// <param name="enablerName">The name of the enabler to test.</param>
        /// <param name="categoryName">The name of the category to check for the enabler</param>
        /// <returns>A boolean value true, if the enabler name is contained in the category,
        /// false otherwise.</returns>
        public static bool IsEnablerInCategory(string enablerName, string categoryName)
        {
            if (isACategory(categoryName))
            {
                string[] list = getListOfEnablersFromCategory(categoryName);
                foreach (string name in list)
                {
                    if (name == enablerName)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Finds the enabler whose registry entry matches the file name of the given registry path.
        /// </summary>
        /// <param name="registry">The registry path to look up.</param>
        /// <returns>The name of the matching enabler, or null if none matches.</returns>
        public static string GetEnablerNameByRegistry(string registry)
        {
            string enablerName = null;
            string file = Path.GetFileName(registry);

            string[] enablers = Cfg.GetSubKeyNames(System.IO.Path.Combine(EnablerConstants.enablerManagerCS,
                                                     EnablerConstants.enablerSectionName));
            foreach (string enabler in enablers)
            {
                if (file.Equals(GetRegistryNameByEnabler(enabler)))
                {
                    enablerName = enabler;
                    break;
                }
            }
            return enablerName;
        }

        public static string GetRegistryNameByEnabler(string enabler)
        {
            return GetXByEnabler(enabler, "Registry");
        }

        public static string GetDestinationByEnabler(string enabler)
        {
            string d = GetXByEnabler(enabler, "EnableDestination");
            if (string.IsNullOrEmpty(d))
            {
                d = GetXByEnabler(enabler, "EnableDestinationOnly");
            }
            return d;
        }

        public static string GetXByEnabler(string enabler, string x)
        {
            string ret = "";
            if (enabler != null && 0 < enabler.Length)
            {
                string enablerPath = System.IO.Path.Combine(System.IO.Path.Combine(EnablerConstants.enablerManagerCS,
                                                      EnablerConstants.enablerSectionName), enabler);
                _log.LogDebug("GetXByEnabler: {0}, {1}, {2}",
                              enabler,
                              x,
                              enablerPath);

                if (Cfg.ValueExists(enablerPath, x))
                {
                    ret = Cfg.GetString(enablerPath, x, "");
                }
                else
                {
                    String conflictsPath = System.IO.Path.Combine(enablerPath, "Conflicts");
                    String[] conflicts = Cfg.GetSubKeyNames(conflictsPath);
                    foreach (string conflict in conflicts)
                    {
                        if (isEnabled(conflict))
                        {
                            string fullConfPath = System.IO.Path.Combine(conflictsPath, conflict);
                            if (Cfg.ValueExists(fullConfPath, x))
                            {
                                ret = Cfg.GetString(fullConfPath, x, "");
                                break;
                            }
                        }
                    }
                    if (ret == null || ret.Length == 0)
                    {
                        _log.LogDebug("GetXByEnabler: {0} not found in any enabled Conflict under {1}",
                                    x,
                                    conflictsPath);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Gets the names of the enablers listed under the specified category.
        /// </summary>
        /// <param name="category">The name of the category.</param>
        /// <returns>The enabler names in the category.</returns>
        public static string[] GetEnablerNamesInCategory(string category)
        {
            return getListOfEnablersFromCategory(category);
        }

        /// <summary>
        /// Will uninstall the specified enabler and its relevant components.
        /// 
        /// If something fails in the uninstallation, obviously the enabler will not be removed.
        /// Otherwise application state could be lost if a critical piece of the component was
        /// removed but the TOC for the component is still there.
        /// </summary>
        /// <param name="enablerName">
        /// EnablerName must match the name of a section in the ini file - this is
        /// basically the component name.
        /// </param>
        /// <param name="error">Returns the error XML</param>
        /// <returns></returns>
        public static bool Uninstall(string enablerName, ref XmlDocument error)
        {
            bool ret = false;
            // Every time this function is called, we need to create a new xmlDocument 
            // if else we will have information from the previous enabling going into our
            // error file for this enabling. This is not what we want.
            _errorFile = new XmlDocument();

            // We need to create a root node for all the errors
            XmlElement errorRoot = _errorFile.CreateElement(enablerName);
            _errorFile.AppendChild(errorRoot);

            string enablerPath = System.IO.Path.Combine(System.IO.Path.Combine(EnablerConstants.enablerManagerCS, 
                                                EnablerConstants.enablerSectionName), enablerName);

            if (Cfg.KeyExists(enablerPath) && Cfg.KeyExists(System.IO.Path.Combine(enablerPath, "Uninstaller")))
            {
                _log.LogInfo("Uninstalling " + enablerName + "...");

                string type = Cfg.GetString(System.IO.Path.Combine(enablerPath, "Uninstaller"), "Type", "");
                if (type == "")
                {
                    XmlText errText = error.CreateTextNode("Could not locate an uninstaller for enabler: " + enablerName + ".");
                    appendUninstallError(error, errText);
                    return ret;
                }

                string uninstFullPath = System.IO.Path.Combine(System.IO.Path.Combine(EnablerConstants.enablerManagerCS,
                                                                EnablerConstants.uninstallerSection), type);
                string assembly = Cfg.GetString(uninstFullPath, "Assembly", "");
                string className = Cfg.GetString(uninstFullPath, "Class", "");

                if (assembly == "" || className == "")
                    return ret;

                string retErr;
                object thisUninst = ClassCreator.NewInstance(PathAccessor.Qualify(assembly),
                                                             PathAccessor.Qualify(className),
                                                             out retErr);
                if (thisUninst == null)
                {
                    _log.LogErr("Unable to create class " + className + ": " + retErr);
                }
                if (thisUninst is IUninstaller)
                {
                    ret = ((IUninstaller)thisUninst).Uninstall(enablerName, ref error);
                }

                if (ret)
                {
                    // Undo this component's configuration changes
                    string[] tags = Cfg.GetValueNames(System.IO.Path.Combine(enablerPath, "Uninstaller"));
                    foreach (string tag in tags)
                    {
                        _log.LogInfo("Doing " + tag + " work");
                        string tagValues = Cfg.GetString(System.IO.Path.Combine(enablerPath, "Uninstaller"), tag);
                        DoWorkOnTag(tag, tagValues, enablerName, System.IO.Path.Combine(enablerPath, "Uninstaller"));
                    }
                    // undo usermode settings
                    string uninstallUsermodePath = System.IO.Path.Combine(enablerPath, "Uninstaller", "Usermode Settings");
                    if (Cfg.KeyExists(uninstallUsermodePath))
                    {
                        String[] usermodeNames = Cfg.GetSubKeyNames(uninstallUsermodePath);
                        foreach (string usermodeName in usermodeNames)
                        {
                            String acurrPath = System.IO.Path.Combine(uninstallUsermodePath, usermodeName);
                            String[] modes = Cfg.GetValueNames(acurrPath);
                            foreach (string mode in modes)
                            {
                                setUsermodeSetting(usermodeName, mode, Cfg.GetBool(acurrPath, mode));
                            }
                        }
                    }
                    // undo ReqsIfNotEnabled settings
                    string uninstallReqIfNotEn = System.IO.Path.Combine(enablerPath, "Uninstaller", "ReqsIfNotEnabled");
                    if (Cfg.KeyExists(uninstallReqIfNotEn))
                    {
                        String[] reqsIfNot = Cfg.GetSubKeyNames(uninstallReqIfNotEn);
                        foreach (string req in reqsIfNot)
                        {
                            _log.LogDebug("Uninstall: evaluate ReqsIfNotEnabled {0}", req);
                            if (!ConflictExist(req, enablerName))
                            {
                                _log.LogDebug("{0} - not enabled", req);

                                string curReqsPath = System.IO.Path.Combine(uninstallReqIfNotEn, req);
                                string[] curReqsValues = Cfg.GetValueNames(curReqsPath);
                                foreach (string aReq in curReqsValues)
                                {
                                    string data = Cfg.GetString(curReqsPath, aReq);
                                    _log.LogDebug("DoWork {0} {1}", aReq, data);
                                    DoWorkOnTag(aReq, data, req, curReqsPath);
                                }
                            }
                            else
                                _log.LogDebug("{0} - enabled, doing nothing", req);
                        }
                    }

                    // Check and clear SharedDevice.IsLocal for enabler's destination.
                    CheckAndClearSharedDevice(enablerName);
                }
            }
            else
            {
                XmlText errText = error.CreateTextNode("Could not locate an uninstaller for enabler: " + enablerName + ".");
                appendUninstallError(error, errText);
            }
            return ret;
        }
        #endregion

        #region Task Functions
        /// <summary>
        /// NOTE: the parentKey could be a category for the category:enabler
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="data"></param>
        /// <param name="parentKey"></param>
        /// <param name="parentPath"></param>
        private static void DoWorkOnTag(string tag, string data, string parentKey, string parentPath)
        {
            switch (tag)
            {
                case "Devices":
                    enableKioskDevice(data);
                    break;
                case "DisableDevice":
                    disableKioskDevice(data);
                    break;
                case "TrainingTutorial":
                    EnableTrainingTutorialDestination(data);
                    break;
                case "RemoveTraining":
                    DisableTrainingTutorialDestination(data);
                    break;
                case "UpdatePlatformVer":
                    string PlatformVer = PathAccessor.Qualify(EnablerConstants.platformVerCS);
                    if (File.Exists(PlatformVer))
                    {
                        File.SetAttributes(PlatformVer, System.IO.FileAttributes.Normal);
                        using (StreamWriter sw = File.AppendText(PlatformVer))
                        {
                            sw.WriteLine(data);
                            sw.Close();
                        }
                    }
                    break;
                case "System Configuration":
                    mergeSystemConfigFiles(data);
                    break;
                case "Database Configuration":
                    mergeDBConfigFiles(data);
                    break; 
                case "EnableDestination":
                    // if we don't explicitly remove them, a bogus ("none") row will be inserted
                    // and the destination won't be enabled
                    string fState = Cfg.GetString(parentPath, "FirstRemoveFulfilledLocationEntries", null);
                    if (null != fState)
                    {
                        string[] fds = fState.Split(',');
                        for (int i = 0; i < fds.Length; ++i)
                        {
                            string removeD = fds[i];
                            DestinationMgr.Mgr.UpdateServiceLevel(MultiheadHelper.SlotNumber,
                                removeD,
                                new Hashtable { { "IsEnabled", false } });
                            DestinationMgr.Mgr.UpdateServiceLevel(MultiheadHelper.HostSlot,
                                removeD,
                                new Hashtable { { "IsEnabled", false } });
                            DestinationMgr.Mgr.UpdateServiceLevel(MultiheadHelper.DPSSlot,
                                removeD,
                                new Hashtable { { "IsEnabled", false } });
                            //tell DestinationMgr to (just) delete the relevant FulfilledLocation rows
                            DestinationMgr.Mgr.DeleteFulfilledLocationRowsForDestination(removeD);
                        }
                    }
                    string[] ds = data.Split(',');
                    foreach (string item in ds)
                    {
                        enableDestination(item);
                        string proximity = Cfg.GetString(parentPath, "Proximity", "none");
                        if ( ! proximity.Equals("none"))
                        {
                            UpdateProximityTables(item, proximity, true);
                        }
                        string enableDestinationIsLocal = Cfg.GetString(parentPath, "IsLocal", null); // can be null
                        if (null != enableDestinationIsLocal)
                        {                              
                            SetSharedDevice(item, bool.Parse(enableDestinationIsLocal));    
                        }
                    }
                    break;
                case "EnablePromotion":
                    enablePromotion(data, true);
                    break;
                case "DisablePromotion":
                    enablePromotion(data, false);
                    break;
                case "DisableDestination":
                    string[] destination;
                    destination = data.Split(',');
                    for (int i = 0; i < destination.Length; ++i)
                    {
                        disableDestination(destination[i]);
                        string proximity = Cfg.GetString(parentPath, "Proximity", "none");
                        if (!proximity.Equals("none"))
                        {
                            UpdateProximityTables(destination[i], proximity, false);
                        }
                        string enableDestinationIsLocal = Cfg.GetString(parentPath, "IsLocal", null);
                        if (null != enableDestinationIsLocal)
                        {
                            SetSharedDevice(destination[i], bool.Parse(enableDestinationIsLocal));
                        }
                    }
                    break;
                case "EnableDestinationOnly":
                    string fState2 = Cfg.GetString(parentPath, "FirstRemoveFulfilledLocationEntries", null);
                    if (null != fState2)
                    {
                        string[] fds2 = fState2.Split(',');
                        for (int i = 0; i < fds2.Length; ++i)
                        {
                            string removeD = fds2[i];
                            DestinationMgr.Mgr.DeleteFulfilledLocationRowsForDestination(removeD);
                        }
                    }
                    enableDestinationOnly(data);
                    string proximity2 = Cfg.GetString(parentPath, "Proximity", "none");
                    if (!proximity2.Equals("none"))
                    {
                        UpdateProximityTables(data, proximity2, true);
                    }
                    string enableDestinationIsLocal2 = Cfg.GetString(parentPath, "IsLocal", null);
                    if (null != enableDestinationIsLocal2)
                    {
                        SetSharedDevice(data, bool.Parse(enableDestinationIsLocal2));
                    }
                    break;
                case "DisableDestinationOnly":
                    string[] destinationOnly;
                    destinationOnly = data.Split(',');
                    for (int i = 0; i < destinationOnly.Length; ++i)
                    {
                        disableDestinationOnly(destinationOnly[i]);
                        string proximity = Cfg.GetString(parentPath, "Proximity", "none");
                        if (!proximity.Equals("none"))
                        {
                            UpdateProximityTables(destinationOnly[i], proximity, false);
                        }
                        string enableDestinationIsLocal = Cfg.GetString(parentPath, "IsLocal", null);
                        if (null != enableDestinationIsLocal)
                        {
                            SetSharedDevice(destinationOnly[i], bool.Parse(enableDestinationIsLocal));
                        }
                    }
                    break;

                case "EnableProximityValues":
                    string[] prox = data.Split(',');
                    if (2 == prox.Length)
                    {
                        string destInProx = prox[0];
                        string proxInProx = prox[1];
                        if ( ! proxInProx.Equals("none"))
                        {
                            UpdateProximityTables(destInProx, proxInProx, true);
                        }
                    }
                    break;

                case "DisableProximityValues":
                    string[] proxs = data.Split(',');
                    if (1 == (proxs.Length % 2))
                    {
                        writeErrorMsg(SeverityLevel.Warning, string.Format("DisableProximityValues has {0} values, should be multiple of 2", proxs.Length), false);
                    }
                    for (int i = 0; (i+1) < proxs.Length; i+=2)
                    {
                        string destInProx = proxs[i];
                        string proxInProx = proxs[i+1];
                        if (!proxInProx.Equals("none"))
                        {
                            UpdateProximityTables(destInProx, proxInProx, false);
                        }
                    }
                    break;

                case "EnablePriceCategory":
                    string[] prices = data.Split(',');
                    foreach (string item in prices)
                    {
                        updateDatabase("CategoryCollection", "CategoryName='" + item.Replace("'", "''") + "'", "isEnabled", "1", "bit");
                    }
                    break;

                case "DisablePriceCategory":
                    string[] Offprices = data.Split(',');
                    foreach (string item in Offprices)
                    {
                        updateDatabase("CategoryCollection", "CategoryName='" + item.Replace("'", "''") + "'", "isEnabled", "0", "bit");
                    }
                    break;
                case "MergeRecipe":                    
                    string[] recipes = data.Split(',');
                    for (int i = 0; i < recipes.Length; i++)
                    {
                        string strRecipe = recipes[i];
                        string merge = null;
                        try
                        {
                            merge = PathAccessor.Qualify(strRecipe.Trim());
                            MergeRecipe.mergeRecipe(merge, DestinationRecipe);
                        }
                        catch (Exception)
                        {
                            writeErrorMsg(SeverityLevel.Fatal, "Could not merge Recipe from " + merge + " to " + DestinationRecipe);
                        }
                    }
                    break;
                case "MergeDatabase":
                    string filenameDBParams = PathAccessor.Qualify(data.Trim());
                    mergeDatabase(filenameDBParams);
                    break;
                case "EnableLaunchers":
                    setLauncherEnabledVal(data, true);
                    break;
                case "DisableLaunchers":
                    setLauncherEnabledVal(data, false);
                    break;
                case "DisableEnabler":

                    string[] enablerNames;
                    if (isACategory(parentKey))// it's a category
                    {
                        enablerNames = getListOfEnablersFromCategory(parentKey);
                    }
                    else
                    {
                        enablerNames = parentKey.Split(',');
                    }
                    disableEnabler(enablerNames);
                    break;
                case "SetSlotForAllEnabledDestinations":
                    setSlotForAllEnabledDestinations();
                    break;
                case "MergeXML":
                    if (data != null)
                    {
                        string[] mergeFiles = data.Split(',');
                        mergeXML(PathAccessor.Qualify(mergeFiles[0].Trim()), PathAccessor.Qualify(mergeFiles[1].Trim()));
                    }
                    break;
                case "EnableFileAndPrinterSharing":
                    if (data != null && data.ToUpper().Equals("TRUE"))
                    {
                        Velneto.RetailPlatform.Network.BindingHelper.FileAndPrinterSharing = true;
                    }
                    break;
                case "Execute":
                    execute(data);
                    break;
                case "RegisterDll":
                    registerDll(data);
                    break;
                case "Regedit":
                    regedit(data);
                    break;
                case "ClearSharedDevice":
                    ClearSharedDevice(data);
                    break;
                case "EnvironmentVariables":
                    setEnvironmentVariables(data);
                    break;
            }
        }
        #endregion

        #region Functions for RBM
        /// <summary>
        /// Synchronization is not security critical - keeping the RBM components
        /// in synch here is NOT REQUIRED.  However, if RBM crashes, there will
        /// be several log warnings and unhandled exceptions in the log.  As such,
        /// if RBM is being set to disabled we will attempt to remove the
        /// RBM Components that are known.  It is also reasonable to try to
        /// enable the components of an already enabled component (in case they
        /// never got removed the last time but the database was otherwise reset;
        /// adding is an idempotent operation).
        /// 
        /// NOTE: this is ignored if the RBM component is not enabled
        /// (slot 2 issue - RBM only applies if component is enabled).
        /// </summary>
        /// <param name="enabler"></param>
        /// <returns></returns>
        public static void Remove_RBM_Components(string enabler)
        {
            try
            {
                if (RBMHelper.Enabled && IsDeviceEnabled(enabler))
                {
                    string rbmDevs = GetXByEnabler(enabler, "Devices");
                    if (!string.IsNullOrEmpty(rbmDevs))
                    {
                        string[] devs = rbmDevs.Split(',');
                        foreach (string dev in devs)
                        {
                            if (!string.IsNullOrEmpty(dev))
                            {
                                RBMHelper.removeComponent(dev);
                                System.Threading.Thread.Sleep(50);
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                _log.LogErr("ERROR Removing RBM Components: {0}", e.ToString());
            }
        }

        //Attempts to remove the specified enabler data into the manifest using the
        //data that has already been set with the ManifestEntry class.
        private static void RemoveEntryFromManifest(string data)
        {
            if (swManifest.Enabled)
            {
                IManifestEntry entry = swManifest.GetEntry(ManifestType.Current, data);
                if (entry != null)
                {
                    swManifest.RemoveEntry(entry.ISoftwareID.Title);
                }
            }
        }

        #endregion

        #region Support Functions

        /// <summary>
        /// Let's check to see if any fatal errors occurred at any time so far.
        /// </summary>
        /// <returns></returns>
        private static bool anyFatalErrors()
        {
            if (_errorFile.DocumentElement.HasChildNodes)
            {
                foreach (XmlNode currNode in _errorFile.DocumentElement.ChildNodes)
                {
                    if (currNode.Name.IndexOf("Fatal") != -1)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Write all the fatal/warning errors into an XML
        /// </summary>
        /// <param name="level"></param>
        /// <param name="errorMsg"></param>
        private static void writeErrorMsg(SeverityLevel level, string errorMsg)
        {
            writeErrorMsg(level, errorMsg, true);
        }
        
        /// <summary>
        /// Write all the fatal/warning errors into an XML
        /// </summary>
        /// <param name="level"></param>
        /// <param name="errorMsg"></param>
        private static void writeErrorMsg(SeverityLevel level, string errorMsg, bool writeErrorsToFile)
        {
            string levelS = "Error";
            if (level == SeverityLevel.Fatal)
            {
                levelS = "FatalError";

                _log.LogErr(errorMsg);
            }
            else if (level == SeverityLevel.Warning)
            {
                levelS = "Warning";

                _log.LogWarn(errorMsg);
            }
            else if (level == SeverityLevel.Info)
            {
                levelS = "Info";

                _log.LogInfo(errorMsg);
            }

            if (writeErrorsToFile)
            {
                XmlElement el = _errorFile.CreateElement(levelS);
                el.InnerText = errorMsg;
                _errorFile.DocumentElement.AppendChild(el);
            }
        }

        private static void writeErrorMsg(SeverityLevel level, XmlDocument errorFile)
        {
            string levelS = "Error";
            if (level == SeverityLevel.Fatal)
            {
                levelS = "FatalError";
            }
            else if (level == SeverityLevel.Warning)
            {
                levelS = "Warning";
            }
            else if (level == SeverityLevel.Info)
            {
                levelS = "Info";
            }

            XmlNode el = _errorFile.CreateElement(levelS);
            foreach (XmlNode node in errorFile.ChildNodes)
            {
                XmlNode imported = _errorFile.ImportNode(node, true);
                el.AppendChild(imported);
            }
            _errorFile.DocumentElement.AppendChild(el);
        }

        private static void appendUninstallError(XmlDocument error, XmlText errText)
        {
            XmlElement el = error.CreateElement("Error");
            el.AppendChild(errText);
            if (error.DocumentElement == null)
                error.AppendChild(el);
            else
                error.DocumentElement.AppendChild(el);
        }

        private static void CheckAndClearSharedDevice(string enablerName)
        {
            // It is possible that the code that just disabled a destination also calls this
            // method.  Each destination in the enabler needs to be checked for inclusion 
            // in the 'DuringUninstall_DontTouch_SharedDevice' category
            // and not have thier SharedDevice.IsLocal field cleared.
            try
            {
                if (IsEnablerInCategory(enablerName, "DuringUninstall_DontTouch_SharedDevice"))
                {
                    _log.LogInfo("Dont clear SharedDevice.IsLocal for enabler " + enablerName);
                    return;
                }
            }
            catch (Exception)
            { }

            string dest = GetDestinationByEnabler(enablerName);
            if (!string.IsNullOrEmpty(dest))
            {
                string[] destinations = dest.Split(',');
                foreach (string destination in destinations)
                {
                    ClearSharedDevice(destination);
                }
            }
        }

        /// <summary>
        /// clear column IsLocal in table SharedDevice
        /// </summary>
        private static void ClearSharedDevice(string dest)
        {
            SetSharedDevice(dest, false);
        }
 
        /// <summary>
        /// set column IsLocal in table SharedDevice
        /// </summary>
        private static void SetSharedDevice(string dest, bool islocal)
        {
            try
            {
                string filter = string.Format("[DeviceOrDestination]='{0}'", (dest ?? string.Empty).Replace("'", "''"));

                IBOFactory factory = new BOFactory();

                IRowCollection coll = (IRowCollection)factory.GetBO("SharedDeviceCollection", true);
                IRow[] rows = coll.GetRows(true, filter);
                if (null != rows && 1 == rows.Length)
                {
                    rows[0]["IsLocal"] = islocal;
                    rows[0].Update();
                }
                else
                {
                    writeErrorMsg(SeverityLevel.Warning, "SetSharedDevice: query did not return exactly 1 row");
                    _log.LogWarn("SetSharedDevice: query did not return exactly 1 row\n{0}\n", filter);
                }
            }
            catch (Exception e)
            {
                writeErrorMsg(SeverityLevel.Warning, "SetSharedDevice: exception: " + e.Message);
                _log.LogWarn(e.ToString());
            }
        }

        /// <summary>
        /// calls Destination.DisableDestination()
        /// </summary>
        private static void disableDestination(string destination)
        {
            if (!DestinationMgr.Mgr.DisableDestination(destination))
            {
                _log.LogErr("Unable to disable the destination for this enabler");
                writeErrorMsg(SeverityLevel.Fatal, "Could not disable the destination" + destination);
            }
        }

        /// <summary>
        /// calls Destination.OnlyDisableDestination()
        /// </summary>
        private static void disableDestinationOnly(string destination)
        {
            if (!DestinationMgr.Mgr.OnlyDisableDestination(destination))
            {
                _log.LogErr("Unable to disable the destination for this enabler");
                writeErrorMsg(SeverityLevel.Fatal, "Could not disable the destination" + destination);
            }
        }

        /// <summary>
        /// Updates the service level and FulfilledLocation tables for a destination and proximity
        /// </summary>
        private static void UpdateProximityTables(string destination, string proximity, bool add)
        {
            _log.LogInfo("Updating Proximity Table for destination {0}, proximity {1}, adding {2}", 
                destination, proximity, add.ToString());

            if (add)
            {
                if ((null != proximity) && (proximity.Length > 0))
                {
                    Hashtable enables = new Hashtable { { "IsEnabled", true } };

                    if ((proximity.ToLower() == EnablerConstants.ProximityLocal))
                    {
                        if (!DestinationMgr.Mgr.SetFulfilledLocation(destination, (int)GeoProximity.Onsite, (int)MultiheadHelper.SlotNumber))
                        {
                            _log.LogErr("SetFulfilledLocation failed");
                            writeErrorMsg(SeverityLevel.Fatal, "SetFulfilledLocation failed");
                        }
                        DestinationMgr.Mgr.UpdateServiceLevel(MultiheadHelper.SlotNumber, destination, enables);
                    }
                    else if (proximity.ToLower() == EnablerConstants.ProximityHost)
                    {
                        bool IsSatellite = MultiheadHelper.IsSatellite;
                        if (IsSatellite)
                        {
                            if (!DestinationMgr.Mgr.SetFulfilledLocation(destination, (int)GeoProximity.Onsite, (int)MultiheadHelper.HostSlot))
                            {
                                _log.LogErr("SetFulfilledLocation failed");
                                writeErrorMsg(SeverityLevel.Fatal, "SetFulfilledLocation failed");
                            }
                            DestinationMgr.Mgr.UpdateServiceLevel(MultiheadHelper.HostSlot, destination, enables);
                        }
                        else
                        {
                            _log.LogErr("enableDestination proximity=host but not a satellite??");
                        }
                    }
                    else if (proximity.ToLower() == EnablerConstants.ProximityAPEX)
                    {
                        bool IsSatellite = MultiheadHelper.IsSatellite;
                        if (IsSatellite || MultiheadHelper.IsHost)
                        {
                            for (int i = (int)GeoProximity.Network; i <= (int)GeoProximity.UnknownPartner; i++)
                            {
                                if (!DestinationMgr.Mgr.SetFulfilledLocation(destination, i, (int)MultiheadHelper.DPSSlot))
                                {
                                    _log.LogErr("SetFulfilledLocation failed for Dest:" + destination + " ServiceLevel:" + i + " Slot:" + MultiheadHelper.DPSSlot);
                                    writeErrorMsg(SeverityLevel.Fatal, "SetFulfilledLocation failed");
                                }
                            }
                            DestinationMgr.Mgr.UpdateServiceLevel(MultiheadHelper.DPSSlot, destination, enables);
                        }
                        else if (MultiheadHelper.IsDPS)
                        {
                            _log.LogInfo("UpdateProximityTables: proximity={0} and we are on an APEX. Just update Service Level table for destination={1}",
                                EnablerConstants.ProximityAPEX, destination);
                            DestinationMgr.Mgr.UpdateServiceLevel(MultiheadHelper.DPSSlot, destination, enables);
                        }
                        else
                        {
                            _log.LogErr("enableDestination proximity=apex but not a satellite??");
                        }
                    }
                    else if (!MultiheadHelper.IsDPS)
                    {
                        _log.LogWarn("EnableDestination but no Proximity, and we're not a DPS. Probably a bad EnablerManager.xml entry.");
                    }
                }
                else
                    return;
            }
            else
            {
                if ((null != proximity) && (proximity.Length > 0))
                {
                    Hashtable disables = new Hashtable { { "IsEnabled", false } };

                    if ((proximity.ToLower() == EnablerConstants.ProximityLocal))
                    {
                        disables["MaxPrintWidth"] = 0;
                        disables["MaxPrintHeight"] = 0;

                        DestinationMgr.Mgr.UpdateServiceLevel(MultiheadHelper.SlotNumber, destination, disables);
                    }
                    else if (proximity.ToLower() == EnablerConstants.ProximityHost)
                    {
                        DestinationMgr.Mgr.UpdateServiceLevel(MultiheadHelper.HostSlot, destination, disables);
                    }
                    else if (proximity.ToLower() == EnablerConstants.ProximityAPEX)
                    {
                        DestinationMgr.Mgr.UpdateServiceLevel(MultiheadHelper.DPSSlot, destination, disables);
                    }
                }

                if (!MultiheadHelper.IsDPS)
                {
                    int[] GeoProximities = new int[] 
                    {
                        (int)GeoProximity.Network, 
                        (int)GeoProximity.Regional, 
                        (int)GeoProximity.Travel, 
                        (int)GeoProximity.Global, 
                        (int)GeoProximity.UnknownPartner
                    };
                    if (proximity.ToLower() != EnablerConstants.ProximityAPEX)
                        GeoProximities = new int[] { (int)GeoProximity.Onsite };

                    // Clear FulfilledLocation entries so that on reboot, edgeserv doesn't
                    // restore the service levels and other settings set by CO Tool/SDK at runtime.
                    // Do it for all service levels, since they should not exist for a state of
                    // 'disable'd anyway.
                    for (int slotIndex = 0; slotIndex < GeoProximities.Length; slotIndex++)
                    {
                        int aGeoProximity = GeoProximities[slotIndex];
                        int slotVal = DestinationMgr.Mgr.GetFulfilledLocation(destination, aGeoProximity);
                        if (slotVal >= 0)
                        {
                            //tell DestinationMgr to (just) delete the relevant FulfilledLocation rows
                            if (!DestinationMgr.Mgr.DeleteFulfilledLocationRows(destination, aGeoProximity, slotVal))
                            {
                                _log.LogErr("Unable to delete rows from FulfilledLocation");
                                writeErrorMsg(SeverityLevel.Fatal, "Could not delete from FulfilledLocation " +
                                    destination);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// calls Destination.enableDestination()
        /// </summary>
        private static void enableDestination(string destination)
        {
            if (!DestinationMgr.Mgr.EnableDestination(destination))
            {
                _log.LogErr("Unable to enable the destination for this enabler");
                writeErrorMsg(SeverityLevel.Fatal, "Could not enable the destination" + destination);
            }
        }

        /// <summary>
        /// calls Destination.OnlyenableDestination()
        /// </summary>
        private static void enableDestinationOnly(string destination)
        {
            if (!DestinationMgr.Mgr.OnlyEnableDestination(destination))
            {
                _log.LogErr("Unable to enable the destination for this enabler");
                writeErrorMsg(SeverityLevel.Fatal, "Could not enable the destination" + destination);
            }
        }

        /// <summary>
        /// set the setting for the usermode.  Modes are hidden/ (shown), locked/ (unlocked)
        /// unattended, and attended
        /// </summary>
        private static void setUsermodeSetting(string usermode, string mode, bool data)
        {
            switch (mode.ToLower())
            {
                case "hidden":
                    UserModeSettings.Setup.SetHidden(usermode, data);
                    break;
                case "lock":
                    UserModeSettings.Setup.SetLocked(usermode, data);
                    break;
                default: // Attended/Unattended
                    UserModeSettings.Setup.SetMode(usermode, mode, data);
                    break;
            }
        }

        // Configuration settings to store training tutorial xml paths in
        private static string TrueTrainingTutorialSource
        {
            get { return _trainingSourceTrue; }
            set { _trainingSourceTrue = value; }
        }

        private static string FalseTrainingTutorialSource
        {
            get { return _trainingSourceFalse; }
            set { _trainingSourceFalse = value; }
        }

        private static void EnableTrainingTutorialDestination(string path)
        {
            string traingFile = PathAccessor.Qualify(path);
            if (null == TrueTrainingTutorialSource)
            {
                string trainingTextTrue = Cfg.GetString(EnablerConstants.enablerManagerCS,
                                        "TrainingTutorialTrue");
                if (trainingTextTrue != null)
                    TrueTrainingTutorialSource = PathAccessor.Qualify(trainingTextTrue);
                else
                    TrueTrainingTutorialSource = PathAccessor.Qualify(EnablerConstants.trainingTutorialTrueDefault);
            }

            if (File.Exists(TrueTrainingTutorialSource))
                Copy(TrueTrainingTutorialSource, traingFile, true);
            else
                writeErrorMsg(SeverityLevel.Warning, "Enable Training text file does not exist");
        }

        private static void DisableTrainingTutorialDestination(string path)
        {
            string traingFile = PathAccessor.Qualify(path);
            if (null == FalseTrainingTutorialSource)
            {
                string trainingTextFalse = Cfg.GetString(EnablerConstants.enablerManagerCS,
                                        "TrainingTutorialFalse");
                if (trainingTextFalse != null)
                    FalseTrainingTutorialSource = PathAccessor.Qualify(trainingTextFalse);
                else
                    FalseTrainingTutorialSource = PathAccessor.Qualify(EnablerConstants.trainingTutorialFalseDefault);
            }

            if (File.Exists(FalseTrainingTutorialSource))
                Copy(FalseTrainingTutorialSource, traingFile, true);
        }

        /// <summary>
        /// Copy a file from source to destination. The source might be in the
        /// current directory, the conversions directory or the metadata directory
        /// while the destination is always in the current directory.
        /// </summary>
        private static void Copy(string source, string destination, bool overwrite)
        {
            string sourceD = PathAccessor.Qualify(source);
            string destinationD = PathAccessor.Qualify(destination);
            try
            {
                if (!File.Exists(sourceD))
                {
                    writeErrorMsg(SeverityLevel.Warning, "Copy could not take place because source file is missing");
                    return;
                }
                // Note that File.Copy will also overwrite, but use overwrite flag in function
                else if (!overwrite)
                {
                    if (File.Exists(destinationD))
                    {
                        writeErrorMsg(SeverityLevel.Warning, "Could not Copy because destination file already exist");
                        return;
                    }
                }

                if (File.Exists(destinationD))
                    File.SetAttributes(destinationD, System.IO.FileAttributes.Normal);

                File.Copy(sourceD, destinationD, overwrite);
            }
            catch (Exception e)
            {
                writeErrorMsg(SeverityLevel.Warning, "Could not the Copy of " + sourceD + " to " + destinationD);
                _log.LogWarn(e.ToString());
            }
        }

        /// <summary>
        /// Deletes a file if the file exists
        /// </summary>
        /// <param name="filename"></param>
        private static void deleteFile(string filename)
        {
            if (File.Exists(PathAccessor.Qualify(filename)))
                File.Delete(PathAccessor.Qualify(filename));
        }

        /// <summary>
        /// Merges the listed system configuration files into the configuration store.
        /// </summary>
        /// <param name="files"></param>
        public static void mergeSystemConfigFiles(string files)
        {
            string[] configFiles = files.Split(',');
            foreach (string configFile in configFiles)
            {
                if (configFile != "")
                {
                    string configFileD = PathAccessor.Qualify(configFile);
                    if (File.Exists(configFileD))
                    {
                        string message = null;
                        try
                        {
                            _log.LogInfo("Updating " + configFileD);
                            if (Path.GetExtension(configFileD).IndexOf("xml") != -1)
                            {
                                System.Xml.XmlDocument validate =
                                    CfgImporter.StartImportConfig(configFileD, ref message);

                                if (validate.HasChildNodes)
                                {
                                    System.Xml.XmlDocument importError =
                                        CfgImporter.ImportConfig(validate);

                                    if (null != importError)
                                    {
                                        _log.LogWarn("Error updating file " + configFileD + ". Error: " + importError);
                                    }
                                }
                                else
                                {
                                    _log.LogWarn("File " + configFileD + " has no child nodes.");
                                }
                            }
                            else if (Path.GetExtension(configFileD).IndexOf("epxcfg") != -1)
                            {
                                _log.LogInfo("Configedit.exe Path: " + PathAccessor.Qualify(EnablerConstants.RPConfigEdit));
                                _log.LogInfo("File to merge to config store: " + configFileD);
                                if (File.Exists(PathAccessor.Qualify(EnablerConstants.RPConfigEdit)))
                                {
                                    System.Diagnostics.Process.Start(PathAccessor.Qualify(EnablerConstants.RPConfigEdit), "-s \"" + configFileD + "\"");
                                }
                                else
                                {
                                    _log.LogErr("Configedit.exe does not exist");
                                }
                            }
                            else
                            {
                                _log.LogWarn("File type is not supported for system configuration merge");
                            }
                        }
                        catch (Exception exp)
                        {
                            writeErrorMsg(SeverityLevel.Warning, "Could not load XML file: " + configFileD);
                            _log.LogWarn(exp.ToString());
                        }
                    }
                    else
                    {
                        writeErrorMsg(SeverityLevel.Warning, "Configuration XML file: " + configFileD + " does not exist");
                    }
                }
            }
        }

        //Merges the specified XML database configuration files data
        // into a product database.
        public static void mergeDBConfigFiles(string files)
        {
            string[] configFiles = files.Split(',');
            foreach (string configFile in configFiles)
            {
                if (configFile != "")
                {
                    string configFileD = PathAccessor.Qualify(configFile);
                    if (File.Exists(configFileD))
                    {
                        XmlDocument xmlconfigFile = new XmlDocument();
                        xmlconfigFile.Load(configFileD);
                        foreach (XmlNode node in xmlconfigFile.DocumentElement.ChildNodes)
                        {
                            string collection = null;
                            string filter = null;
                            string columnName = null;
                            if (node.Name == "Collection")
                            {
                                if (null != (collection = node.Attributes["Name"].Value))
                                {
                                    foreach (XmlNode node2 in node.ChildNodes)
                                    {
                                        if (node2.Name == "Filter")
                                        {
                                            if (null != (filter = node2.Attributes["Name"].Value))
                                            {
                                                // determine if we need to insert a row
                                                bool insert = false;
                                                if ((null != node2.Attributes["NotFound"])
                                                    && (null != node2.Attributes["NotFound"].Value)
                                                    && ("insert" == node2.Attributes["NotFound"].Value.ToLower()))
                                                {
                                                    insert = true;
                                                }

                                                // get the list of data/types for all the values to set
                                                string[] valuesToSet = new string[node2.ChildNodes.Count];
                                                string[] dataToSet = new string[node2.ChildNodes.Count];
                                                string[] typesToSet = new string[node2.ChildNodes.Count];
                                                int index = 0;
                                                foreach (XmlNode node3 in node2.ChildNodes)
                                                {
                                                    if (node3.Name == "Value")
                                                    {
                                                        if (null != (columnName = node3.Attributes["Name"].Value))
                                                        {
                                                            valuesToSet[index] = columnName;
                                                            dataToSet[index] = node3.InnerText;
                                                            typesToSet[index] = node3.Attributes["Type"].Value.ToLower();
                                                            ++index;
                                                        }
                                                    }
                                                }

                                                Array.Resize(ref valuesToSet, index);
                                                Array.Resize(ref dataToSet, index);
                                                Array.Resize(ref typesToSet, index);
                                                updateDatabaseMultiColumn(collection, filter, valuesToSet, dataToSet, typesToSet, insert);
                                            }
                                        }
                                        else if (node2.Name == "Delete")
                                        {
                                            if (null != (filter = node2.Attributes["Filter"].Value))
                                            {
                                                updateDatabaseDelete(collection, filter);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // read from a DBParams file, which contains lines that have
        // ActivationDB,InputDB,tablename,keycolumnname
        // according to the parameters, merge
        private static void mergeDatabase(string filenameDBParams)
        {
            if (!File.Exists(filenameDBParams))
            {
                writeErrorMsg(SeverityLevel.Fatal, "No such input file: " + filenameDBParams);
                return;
            }

            // save (overall) success, fail information
            bool merged = false;

            string line = null;
            try
            {
                using (StreamReader reader = new StreamReader(filenameDBParams))
                {
                    while (null != (line = reader.ReadLine()))
                    {
                        if (!line.StartsWith("REM"))
                        {
                            string[] tokens = line.Split(new char[] { ',' });
                            if (4 != tokens.Length)
                            {
                                writeErrorMsg(SeverityLevel.Fatal, "Incorrect number of parameters for MergeDatabase tag");
                                break;
                            }
                            string dstDBpath = PathAccessor.Qualify((tokens[0]).Trim());
                            if (!File.Exists(dstDBpath))
                            {
                                writeErrorMsg(SeverityLevel.Fatal, "No such destination database: " + dstDBpath);
                                break;
                            }
                            string srcDBpath = PathAccessor.Qualify((tokens[1]).Trim());
                            if (!File.Exists(srcDBpath))
                            {
                                writeErrorMsg(SeverityLevel.Fatal, "No such source database: " + srcDBpath);
                                break;
                            }
                            string tableName = tokens[2].Trim();
                            string columnName = tokens[3].Trim();

                            try
                            {
                                DBaccessor db = new DBaccessor();
                                db.MergeDB(dstDBpath, srcDBpath, tableName, columnName);
                                // flag that something is merged
                                merged = true;
                            }
                            catch (Exception)
                            {
                                writeErrorMsg(SeverityLevel.Fatal, "Could not merge database " + srcDBpath +
                                    " into " + dstDBpath + " on table " + tableName + " for key " + columnName);
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                writeErrorMsg(SeverityLevel.Fatal, "Exception reading: " + filenameDBParams +
                                " exception is:" + e.Message);
                return;
            }

            if (merged)
            {
                MediaSupport.Instance.ResetCache();
            }
        }

        /// <summary>
        /// Sets the value of a component/enabler specified. This later would help
        /// us to make sure we trigger the right enabler when required.
        /// </summary>
        /// <param name="enablerName"></param>
        private static void setEnablerListValue(string enablerName)
        {
            if (!Cfg.SetBool(EnablerConstants.enablerListCS, enablerName, true))
            {
                writeErrorMsg(SeverityLevel.Fatal, "Can't update the enabler List");
            }
        }

        private static void setRegistryValue(string registryLocation, string batchfile, string enablerName, string batchFileArgs)
        {
            // We need to set this registry value to something that the later applications can use.
            string regKey = System.IO.Path.Combine(EnablerConstants.enablerRegistryCS, registryLocation);

            if (!Cfg.SetInt(regKey, "Enabled", 1))
            {
                writeErrorMsg(SeverityLevel.Fatal, "Could not set the registry with for " + regKey);
            }

            if (batchfile != null)
            {
                // Note: If two componenets specify the same param, the last component to execute
                // will win.
                if (!Cfg.SetString(regKey, "Enabler", batchfile))
                {
                    writeErrorMsg(SeverityLevel.Fatal, "Could not set the batchfile with for " + regKey);
                }
                if (!string.IsNullOrEmpty(batchFileArgs))
                {
                    // set arguments to the batch file
                    if (!Cfg.SetString(regKey, "EnablerArgs", batchFileArgs))
                    {
                        writeErrorMsg(SeverityLevel.Fatal, "Could not set the arguments for the batch file at " + regKey);
                    }
                }
            }
            else
            {
                if (!Cfg.SetString(regKey, "EnablerArgs", enablerName))
                {
                    writeErrorMsg(SeverityLevel.Fatal, "Could not set the batchfile with for " + regKey);
                }
            }
        }

        /// <summary>
        /// Gets rid of the enablers/components that have been passed in.
        /// </summary>
        /// <param name="enablerNames"></param>
        public static void disableEnabler(string[] enablerNames)
        {
            disableEnabler(enablerNames, true);
        }

        /// <summary>
        /// Gets rid of the enablers/components that have been passed in.
        /// </summary>
        /// <param name="enablerNames"></param>
        /// <param name="WriteErrorsToFile"></param>
        public static void disableEnabler(string[] enablerNames, bool WriteErrorsToFile)
        {
            if (enablerNames != null)
            {
                foreach (string enablerName in enablerNames)
                {
                    // here we do need to check for existence of the enabler, as we are querying bits from one
                    // section of the configuration db and doing a delete on another ... so the delete might not be valid
                    // if there is no enabler ...

                    if (IsDeviceEnabled(enablerName))
                    {
                        try
                        {
                            string registryName = GetRegistryNameByEnabler(enablerName);
                            if (!string.IsNullOrEmpty(registryName))
                            {
                                string registryLocation = System.IO.Path.Combine(EnablerConstants.enablerRegistryCS, registryName);

                                if (Cfg.KeyExists(registryLocation))
                                {
                                    if (!Cfg.DeleteKey(registryLocation))
                                    {
                                        writeErrorMsg(SeverityLevel.Fatal, "Could not remove the registry with for " + registryLocation,
                                            WriteErrorsToFile);
                                    }
                                }
                            }

                            if (Cfg.ValueExists(EnablerConstants.enablerListCS, enablerName))
                            {
                                if (!Cfg.DeleteValue(EnablerConstants.enablerListCS, enablerName))
                                {
                                    writeErrorMsg(SeverityLevel.Fatal, string.Format(
                                        "Could not remove {0} from the enabler List", enablerName), WriteErrorsToFile);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            writeErrorMsg(SeverityLevel.Fatal, string.Format(
                                                    "disableEnabler: while disabling {0} got exception {1}", enablerName, e.Message),
                                                    WriteErrorsToFile);
                        }

                        // other "cleanup" steps can be tried after the ones above
                        // semi-errors (if any) at this step are largely discounted
                        // BEGIN BEST EFFORT STEPS
                        try
                        {
                            Remove_RBM_Components(enablerName);
                            RemoveEntryFromManifest(enablerName);
                        }
                        catch (Exception e)
                        {
                            writeErrorMsg(SeverityLevel.Warning, string.Format(
                                "disableEnabler: while disabling {0} got exception {1}", enablerName, e.Message), WriteErrorsToFile);
                        }
                        // END BEST EFFORT STEPS
                    }
                }
            }
        }


        private static void setLauncherEnabledVal(string launchers, bool val)
        {
            string launchersDef = System.IO.Path.Combine(EnablerConstants.enablerManagerCS, EnablerConstants.launchersSection);
            string[] launchersList = launchers.Split(',');
            foreach (string name in launchersList)
            {
                string launcherPath = Cfg.GetString(launchersDef, name, "");
                if (launcherPath == null || launcherPath == "")
                {
                    writeErrorMsg(SeverityLevel.Warning, "Could not set launcher: " + name);
                    continue;
                }
                launcherPath = System.IO.Path.Combine(EnablerConstants.launchersCS, launcherPath);
                if (!Cfg.SetBool(launcherPath, "Enabled", val))
                {
                    writeErrorMsg(SeverityLevel.Warning, "Could not set launcher: " + name);
                }
            }
        }

        /// <summary>
        /// The kiosk device manager exposes a per device "enabled" boolean and
        /// a global enabled.  We don't want the kiosk to check for devices if
        /// a device has been enabled by an existing component and another component
        /// is attempting to enable a kiosk device.  This function sets the global
        /// enabled boolean to true if it resides in the kioskDevices string
        /// and turns it on if false.
        /// This is a bit kludgy, but the Device Manager checks when the Global
        /// Device Enabler is set - just turn it on if it is off.
        /// </summary>
        /// <param name="kioskDevices">A ',' delimited list of kiosk deivces in
        /// which the global enabled boolean needs to be turned on if false.</param>
        private static void enableKioskDevice(string kioskDevices)
        {
            string[] devices = kioskDevices.Split(',');
            foreach (string device in devices)
            {
                if (!DeviceManager.Instance2.EnableDevice(device))
                {
                    writeErrorMsg(SeverityLevel.Warning, "Could not enable the KioskDevice " + device);
                }
            }
        }

        /// <summary>
        /// The kiosk device manager exposes a per device "enabled" boolean and
        /// a global enabled.  We don't want the kiosk to check for devices if
        /// a device has been turned off by an existing component and another 
        /// component attempting to disable the device.  This function sets the
        /// global kiosk device enabled to false if it currently is true.
        /// kioskDevices is a ',' delimited list of kiosk deivces in
        /// which the global enabled boolean needs to be turned off if on.
        /// This is a bit kludgy, but the Device Manager checks when the Global
        /// Device Enabler is set - just turn it off if it is off.
        /// </summary>
        /// <param name="kioskDevices">A ',' delimited list of kiosk deivces</param>
        private static void disableKioskDevice(string kioskDevices)
        {
            string[] devices = kioskDevices.Split(',');
            foreach (string device in devices)
            {
                if (!DeviceManager.Instance2.DisableDevice(device))
                {
                    writeErrorMsg(SeverityLevel.Warning, "Could not disable the KioskDevice " + device);
                }
            }
        }

        /// <summary>
        /// Sets a specified promotion to ON or OFF
        /// </summary>
        /// <param name="promoNames"></param>
        /// <param name="promoState"></param>
        private static void enablePromotion(string promoNames, bool promoState)
        {
            bool found = false;
            if (promoNames == null || promoNames.Length == 0)
            {
                writeErrorMsg(SeverityLevel.Warning, "Could not enable promotion. ");
                return;
            }
            found = SetPromotionEnabled(promoNames, promoState);
        }

        private static bool SetPromotionEnabled(string promoNames, bool promoState)
        {
            bool wasFound = false;
            if (promoNames == null)
            {
                _log.LogInfo("Promotion name or state is null." + promoNames + " " + promoState);
                return wasFound;
            }
            //split names by ","
            string[] nameList = promoNames.Split(',');
            ArrayList aListPromoNames = ArrayList.Adapter(nameList);

            string promoSection = "Promotions\\Promotions\\";
            string[] promoKeyNames = Cfg.GetSubKeyNames(promoSection);

            bool wasUpdated = false;
            foreach (string promoKey in promoKeyNames)
            {
                string promoName = Cfg.GetString(promoSection + promoKey,
                                    "PromoName");
                if (aListPromoNames.Contains(promoName))
                {
                    bool curState = Cfg.GetBool(promoSection + promoKey,
                                    "PromoEnabled", false);
                    // update only if current state is not equal to new state
                    if (promoState != curState)
                    {
                        Cfg.SetString(promoSection + promoKey,
                                        "PromoEnabled", promoState.ToString());
                        wasUpdated = true;
                    }
                    else
                    {
                        _log.LogInfo("Promotion already enabled :" + promoKey);
                    }
                }
            }
            if (wasUpdated)
            {
                wasFound = true;
                if (!RunPromotionUpdater())
                {
                    _log.LogInfo("Promotion was not successfully updated.");
                }
            }
            return wasFound;
        }

        /// <summary>
        /// Runs the promotion manager utility configured in the Enabler Manager.
        /// </summary>
        /// <returns>True if the utility ran successfully.</returns>
        private static bool RunPromotionUpdater()
        {
            return RunUtility("PromotionManager");
        }

        /// <summary>
        /// Uses the utility information to instantiate the pugin and run the method.
        /// This is a very generic method that will instanciate a plugin based upon what
        /// is stored in the Enabler Manager.  It will then attempt to invoke the specified command again
        /// what was stored in the Enabler Manager. This generic method may be more work for the business
        /// logic layer since we don't return a valid object type.  We will need to typecast the returned
        /// object into the proper type.
        /// </summary>
        /// <param name="utilityName">The name of the utility to look up in the configuration store.</param>
        /// <returns>A boolean indicator where true means everything worked perfectly that the utility was still
        /// found in the enabler manager section of the config store.  False can mean a lot of different issues.
        /// Examine the logs for the exact reason.</returns>
        private static bool RunUtility(string utilityName)
        {
            bool ret = false;

            string utilityKey = System.IO.Path.Combine(System.IO.Path.Combine(EnablerConstants.enablerManagerCS,
                                                EnablerConstants.utilities), utilityName);
            if (!Cfg.KeyExists(utilityKey))
            {
                _log.LogErr("Utility (" + utilityName + ") not found.  Exiting.");
                return ret;
            }

            _log.LogInfo("Running utility " + utilityName);

            string assembly = Cfg.GetString(utilityKey, "Assembly", "");
            string className = Cfg.GetString(utilityKey, "Class", "");
            string method = Cfg.GetString(utilityKey, "Method", "");
            if (assembly == "" || className == "" || method == "")
            {
                _log.LogErr("RunUtility (" + utilityName + "): Utility assembly, class, or method info not found.  Exiting.");
                return ret;
            }

            //First create the plugin that will control the routing, if one already exists it will be returned
            string retErr;
            object classObj = ClassCreator.NewInstance(PathAccessor.Qualify(assembly),
                                                       PathAccessor.Qualify(className),
                                                       out retErr);
            Type classType = null;
            if (classObj != null)
            {
                classType = classObj.GetType();
            }
            else
            {
                _log.LogErr("Could not instantiate class " + className + ": " + retErr);
            }

            if (classType == null)
            {
                _log.LogErr("Could not retrieve object type info for class " + className + " !");
                return ret;
            }

            // Get the method information for the command
            Type[] methodParams = { };
            MethodInfo methodInfo = classType.GetMethod(method, methodParams);
            if (methodInfo != null)
            {
                try
                {
                    methodInfo.Invoke(classObj, null);
                    ret = true;
                }
                catch (Exception e)
                {
                    _log.LogErr("Exception calling method on utility " + utilityName + "! " + e.ToString());
                }
            }
            else
            {
                _log.LogErr("Could not retrieve method info for " + utilityName + "!");
            }
            _log.LogDebug(string.Concat("RunUtility (", utilityName, ") relecting method ", method,
                                        " from assembly ", assembly, " : result=", ret));

            return ret;
        }

        /// <summary>
        /// This method calls the determines whether a conflict would exist with the enabler currently
        /// being enabled if we added this enabler. If a conflict exists
        /// the enabling process should not perform the enabling at all and let the user know of
        /// this conflict.
        /// </summary>
        /// <param name="conflicts"></param>
        /// <returns></returns>
        private static bool ConflictExist(string conflicts, string currentEnabler)
        {
            if (conflicts == null || conflicts == "")
                return false;

            if (isEnabled(conflicts, currentEnabler))
                return true;

            return false;
        }

        /// <summary>
        /// This method calls the determines whether there are any enablers/components that need to be
        /// enabled before this component is enabled.
        /// </summary>
        /// <param name="prereq"></param>
        /// <returns></returns>
        private static bool checkForPrerequisites(string prereq)
        {
            if (prereq == null || prereq == "")
                return true;

            if (!isEnabled(prereq))
            {
                writeErrorMsg(SeverityLevel.Fatal, "Prerequisites have not been enabled for this enabler");
                return false;
            }
            return true;
        }

        private static bool isEnabled(string enablerName)
        {
            return isEnabled(enablerName, null);
        }

        /// <summary>
        /// This functions checks to see if any dependency this resource
        /// has is enabled. If not, it will return false. If all the dependencies
        /// are specified it will return true.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private static bool isEnabled(string data, string exclude)
        {
            bool ret = true;
            if (data == null || data == "")
                return false;

            foreach(string each in data.Split(','))
            {
                ret &= isAnyEnabled(each, exclude);
            }
            return ret;
        }

        private static bool isAnyEnabled(string data, string exclude)
        {
            bool ret = false;
            if (data == null || data == "")
                return false;

            bool negate = false;
            if (data[0] == '!')
            {
                negate = true;
                data = data.Remove(0, 1);
            }
            if (data != exclude)
            {
                if (isACategory(data))
                {
                    string[] list = getListOfEnablersFromCategory(data);
                    foreach (string each in list)
                    {
                        if (isAnyEnabled(each, exclude))
                        {
                            ret = true;
                            break;
                        }
                    }
                }
                else
                {
                    string enablerName = data;
                    //Default to EnablerList if no type specified
                    string type = "";
                    if (data.IndexOf(":") > 0)
                    {
                        string[] tokens = data.Split(':');
                        type = tokens[0];
                        enablerName = tokens[1];
                    }

                    ret = isEnablerEnabled(data) || isDestinationEnabled(enablerName, type);
                }
            }
            return (negate ^ ret);
        }

        private static bool isEnablerEnabled(string enablerName)
        {
            if (enablerName[0] == '!')
            {
                return !Cfg.GetBool(EnablerConstants.enablerListCS, enablerName.Remove(0, 1));
            }
            return Cfg.GetBool(EnablerConstants.enablerListCS, enablerName);
        }

        private static bool isACategory(string categoryName)
        {
            return Cfg.ValueExists(System.IO.Path.Combine(EnablerConstants.enablerManagerCS, EnablerConstants.categorySection), categoryName);
        }

        private static string[] getListOfEnablersFromCategory(string categoryName)
        {
            string list = Cfg.GetString(System.IO.Path.Combine(EnablerConstants.enablerManagerCS, 
                            EnablerConstants.categorySection), categoryName);
            return list.Split(',');
        }

        /// <summary>
        /// This checks to see whether a specified destination is enabled or not, we may need to check
        /// for multiple destinations since an enabler may take a dependency on multiple destinations.
        /// </summary>
        /// <param name="slotQualifier"></param>
        /// <param name="destination"></param>
        /// <returns></returns>
        private static bool isDestinationEnabled(string slotQualifier, string destination)
        {
            bool isEnabled = true;
            if (destination == null || destination == "")
                return false;

            switch(destination)
            {
                case "APEX":
                    isEnabled = DestinationMgr.Mgr.GetDestinationEnabledForSlot(
                        apexSlot, slotQualifier);
                    break;
                case "HOST":
                    isEnabled = DestinationMgr.Mgr.GetDestinationEnabledForSlot(
                        hostSlot, slotQualifier);
                    break;
            }
            return isEnabled;
        }

        /// <summary>
        /// Update the config db
        /// </summary>
        /// <param name="collection"></param>
        /// <param name="filter"></param>
        /// <param name="column"></param>
        /// <param name="val"></param>
        /// <param name="type"></param>
        static void updateDatabase(string collection, string filter, string column, string val, string type)
        {
            try
            {
                IBOFactory factory = new BOFactory();

                IRowCollection coll = (IRowCollection)factory.GetBO(collection, true);
                IRow[] rows = null;

                //Only get all the rows for the collection if it was not yet
                //been performed.
                if (coll.RowCount == 0)
                    rows = coll.GetRows(true, filter);
                else
                    rows = coll.FindRows(filter);

                if (rows.Length == 0)
                {
                    writeErrorMsg(SeverityLevel.Warning, "Could not update database. No row(s) exist in the database for " +
                    filter + " in Collection " + collection);
                    return;
                }

                foreach (IRow row in rows)
                {
                    if (type == "bit")
                        row[column] = int.Parse(val);
                    else
                        row[column] = val;
                }
                coll.Update();
            }
            catch (Exception e)
            {
                writeErrorMsg(SeverityLevel.Fatal, "Could not update charge.  Exception occured while accessing Business Object");
                _log.LogErr(e.ToString());
            }
        }

        /// <summary>
        /// Update the config db for multiple values
        /// </summary>
        /// <param name="collection"></param>
        /// <param name="filter"></param>
        /// <param name="column"></param>
        /// <param name="val"></param>
        /// <param name="type"></param>
        /// <param name="insert"></param>
        static void updateDatabaseMultiColumn(string collection, string filter, string[] column, string[] val, string[] type, bool insert)
        {
            try
            {
                IBOFactory factory = new BOFactory();

                IRowCollection coll = (IRowCollection)factory.GetBO(collection, true);
                IRow[] rows = null;

                //Only get all the rows for the collection if it was not yet
                //been performed.
                if (coll.RowCount == 0)
                    rows = coll.GetRows(true, filter);
                else
                    rows = coll.FindRows(filter);

                if (rows.Length == 0 && !insert)
                {
                    writeErrorMsg(SeverityLevel.Warning, "Could not update database. No row(s) exist in the database for " +
                    filter + " in Collection " + collection);
                    return;
                }

                // insert a new row if asked to AND no row was found
                if ((0 == rows.Length) && insert)
                {
                    IRow newRow = coll.AddRow();
                    rows = new IRow[] {newRow};
                }

                foreach (IRow row in rows)
                {
                    for (int index = 0; index < column.Length; ++index)
                    {
                        if (type[index] == "bit")
                            row[column[index]] = int.Parse(val[index]);
                        else
                            row[column[index]] = val[index];
                    }
                }
                coll.Update();
            }
            catch (Exception e)
            {
                writeErrorMsg(SeverityLevel.Fatal, "Could not update database.  Exception occured while accessing Business Object");
                _log.LogErr(e.ToString());
            }
        }

        /// <summary>
        /// this function will delete rows from the specified collection
        /// </summary>
        /// <param name="collectionName"></param>
        /// <param name="filterStr"></param>
        static void updateDatabaseDelete(string collectionName, string filterStr)
        {
            try
            {
                IBOFactory factory = new BOFactory();

                IRowCollection rowCollection = (IRowCollection)factory.GetBO(collectionName, true);
                if (!rowCollection.IsGetAllRowsCollection)
                {
                    rowCollection.GetRows(true);
                }
                
                rowCollection.FilterCollection(filterStr, true);

                _log.LogInfo("updateDatabaseDelete({0}, {1}) deleting {2} rows", 
                    collectionName, filterStr, rowCollection.RowCount);
                rowCollection.DeleteRows();
                rowCollection.Update();
            }
            catch (Exception e)
            {
                writeErrorMsg(SeverityLevel.Fatal, "Could not delete from database.  Exception occured while accessing Business Object");
                _log.LogErr(e.ToString());
            }
        }

        //after destination(s) have been enabled, see if anyone's FulfilledLocation
        //needs to move to this new (satellite) unit
        private static void setSlotForAllEnabledDestinations()
        {
            StringCollection eds = null;
            int ns = (int)MultiheadHelper.SlotNumber;

            if (DestinationMgr.Mgr.DestinationEnabled(out eds))
            {
                //looks like we got some enabled destinations
                foreach (string eD in eds)
                {
                    if (! DestinationMgr.Mgr.SetFulfilledLocation(eD, (int)GeoProximity.Onsite, ns))
                    {
                        _log.LogErr("setSlotForAllEnabledDestinations: SetSlotWhereFulfilled {0} {1} failed",
                            eD, ns);
                    }
                }
            }
            else
            {
                _log.LogErr("setSlotForAllEnabledDestinations: failed to fetch all enabled destinations");
            }
        }

        //mergeXML and ExistInXML allow a set of components to be both added and removed
        //they work together to make this operation more generic than what was explictly needed
        //(e.g. allow any new Hardware/Destination/ServiceLevel combinations to be added).
        //The source file has Add and Remove sections that are applied to the destination file.
        private static void mergeXML(string source, string dest)
        {
            // Separate remove and add statements and do the work
            if (File.Exists(source) && File.Exists(dest))
            {
                try
                {
                    XmlDocument remove = new XmlDocument();
                    remove.Load(source);

                    XmlDocument to = new XmlDocument();
                    to.Load(dest);

                    // Add statements
                    XmlNode add = remove.DocumentElement.SelectSingleNode("Add");
                    if (null != add)
                    {
                        if (add.HasChildNodes)
                        {
                            foreach (XmlNode node in add.ChildNodes)
                            {
                                XmlNode newNode = to.ImportNode(node, true);
                                to.DocumentElement.AppendChild(newNode);
                            }
                        }
                    }

                    // Remove statements
                    XmlNode rem = remove.DocumentElement.SelectSingleNode("Remove");
                    if (null != rem)
                    {
                        if (rem.HasChildNodes)
                        {
                            foreach (XmlNode node in rem.ChildNodes)
                            {
                                XmlNode foundNode = null;
                                while (ExistInXML(node, to.DocumentElement.ChildNodes, ref foundNode))
                                {
                                    // remove node from to
                                    to.DocumentElement.RemoveChild(foundNode);
                                }
                            }
                        }
                    }
                    File.SetAttributes(dest, System.IO.FileAttributes.Normal);
                    to.Save(dest);
                }
                catch (Exception)
                {
                    writeErrorMsg(SeverityLevel.Fatal, "Could not merge XML from " + source + " to " + dest);
                }
            }
        }

        /// <summary>
        /// Checks to see if a specified node exists in a list of XML node tags
        /// If so, it updates the foundNode reference to the node to be removed
        /// If not, the reference remains the same and returns a false.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="xml"></param>
        /// <param name="foundNode"></param>
        /// <returns></returns>
        private static bool ExistInXML(XmlNode node, XmlNodeList xml, ref XmlNode foundNode)
        {
            bool found = false;
            XmlAttributeCollection attributes = node.Attributes;
            foreach (XmlNode xnode in xml)
            {
                // must have same number of attributes
                if (xnode.Attributes.Count == node.Attributes.Count)
                {
                    // default to match
                    found = true;
                    // loop through XmlAttributes
                    foreach (XmlAttribute attribute in attributes)
                    {
                        string attributeName = attribute.Name;
                        // each xnode attribute must exist with same name
                        if (xnode.Attributes[attributeName] != null)
                        {
                            // each xnode attribute's value must be same as attribute's
                            if (attribute.Value != xnode.Attributes[attributeName].Value)
                            {
                                found = false;
                                break;
                            }
                        }
                        else // no attribute with the same name, it is Not found, all done
                        {
                            found = false;
                            break;
                        }
                    }
                }
                if (found)
                {
                    foundNode = xnode;
                    return true;
                }
            }

            //If we have reached to this point, it means that the node was not found.
            return false;
        }

        /// <summary>
        /// Regsvr32
        /// </summary>
        /// <param name="data"></param>
        private static void registerDll(string data)
        {
            try
            {
                string[] names = data.Split(',');
                foreach (string name in names)
                {
                    if (name != null && name != "")
                    {
                        string aName = PathAccessor.Qualify(name.Trim());
                        if (File.Exists(aName))
                        {
                            System.Diagnostics.Process.Start("regsvr32", "/s \"" + aName + "\"");
                            _log.LogInfo("Registering " + aName);
                        }
                        else
                        {
                            _log.LogWarn("Could not register " + aName + " File was not found.");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception caught while registering dlls" + data + " Message=" + e.Message);
            }
        }

        private static void setEnvironmentVariables(string data)
        {
            try
            {
                if (!string.IsNullOrEmpty(data))
                {
                    string[] vars = data.Split(',');
                    foreach (string var in vars)
                    {
                        string[] variable = var.Split('=');
                        Environment.SetEnvironmentVariable(variable[0], variable[1], EnvironmentVariableTarget.Machine);
                    }
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception caught while setting environment variable for: " + data + " Message=" + e.Message);
            }
        }

        private static void regedit(string data)
        {
            try
            {
                if (!string.IsNullOrEmpty(data))
                {
                    string aData = PathAccessor.Qualify(data.Trim());
                    string aCommand = MyRegeditCommand;
                    if (File.Exists(aData))
                    {
                        System.Diagnostics.Process.Start(aCommand, "/s \"" + aData + "\"");
                        _log.LogInfo("RegEdit cmd: {0} file: {1} ", aCommand, aData);
                    }
                    else
                    {
                        // create a temp file to use as REGEDIT4 snippet
                        aData = System.IO.Path.GetTempFileName();
                        // the REGEDIT4 needs a blank line for RegEdit to work properly
                        File.WriteAllLines(aData, new string[] { "REGEDIT4", "", data });
                        _log.LogInfo("RegEdit cmd: {0} snippet file: {1} data: {2}", aCommand, aData, data);
                        System.Diagnostics.Process regeditProcess = System.Diagnostics.Process.Start(aCommand, "/s \"" + aData + "\"");
                        if (regeditProcess != null)
                        {
                            regeditProcess.WaitForExit(5000);
                        }
                        File.Delete(aData);
                    }
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception caught while running regedit on file or snippet" + data + " Message=" + e.Message);
            }
        }

        private static string MyRegeditCommand
        {
            get
            {
                // try to find the syswow64 version of regedit
                string systemRegEdit = System.Environment.ExpandEnvironmentVariables(
                    @"%systemroot%\syswow64\regedit.exe");
                if (!File.Exists(systemRegEdit))
                {
                    return "regedit";
                }
                else
                {
                    return systemRegEdit;
                }
            }
        }

        private static void execute(string data)
        {
            try
            {
                string[] filenameAndArgs = data.Split(',');
                for(int i=0; i< filenameAndArgs.Length; i += 2)
                {
                    string filename = filenameAndArgs[i];
                    string args = null;
                    if ((i+1) < filenameAndArgs.Length)
                    {
                        args = filenameAndArgs[i+1];
                    }
                    
                    if (filename != null && filename != "")
                    {
                        filename = PathAccessor.Qualify(filename.Trim());
                        if (File.Exists(filename))
                        {
                            ProcessStartInfo startInfo = new ProcessStartInfo(filename);
                            startInfo.WindowStyle = ProcessWindowStyle.Minimized;
                            if (args == null || args == "")
                            {
                                _log.LogInfo("Running " + filename);
                            }
                            else
                            {
                                string [] mothraParts = args.Split(' ');
                                for (int j = 0; j < mothraParts.Length; j++)
                                {
                                    mothraParts[j] = PathAccessor.Qualify(mothraParts[j].Trim());
                                }
                                args = string.Join(" ", mothraParts);
                                startInfo.Arguments = args;
                                _log.LogInfo("Running " + filename + " " + args);
                            }
                            Process aProcess = Process.Start(startInfo);
                            aProcess.WaitForExit();
                            _log.LogInfo("execute: Process exited");
                        }
                        else
                        {
                            _log.LogWarn("Could not find executable " + filename);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception caught while running " + data + " Message=" + e.Message);
            }
        }
        #endregion
    }
}
