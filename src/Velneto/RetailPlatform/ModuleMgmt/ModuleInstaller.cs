/*
 * Finds, checks and installs modules from a chosen install path. Setting InstallFromPath qualifies
 * the path, points the install-modules config root at it and clears the cached scan. Initialize
 * then lazily builds mModuleDataPluses from the module data keys found under that path, and
 * Modules exposes them. Load takes one of them by index and validates it against the system rules,
 * the activation schedule and the versioning rules. It then removes any registered module with the
 * same MID and version, writes a newly acquired license key, loads the module and can activate it,
 * undoing the license and the new registration if any step throws. InstallFromPath must be set
 * before IsValidMedia, Modules or Load is called, or they throw InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.SoftwareManifest;
using Velneto.RetailPlatform.Licensing;
using Velneto.RetailPlatform.RpCommonCode;

namespace Velneto.RetailPlatform.ModuleMgmt
{
    /// <summary>
    /// Holds the qualified install path and a lazily built list of module data found under it; the
    /// list is rebuilt on first use after each change of path.
    /// </summary>
    public class ModuleInstaller : IInstallModules
    {
        #region IInstallModules

        /// <summary>
        /// Starts with no media name and an UNDEFINED mechanism; the install path stays null, so
        /// IsValidMedia, Modules and Load throw until InstallFromPath is set.
        /// </summary>
        public ModuleInstaller()
        {
            InstallMediaName = null;
            InstallMechanism = SoftwareManifest.InstallMechanism.UNDEFINED;
        }

        /// <summary>
        /// The getter returns the qualified form produced by PathAccessor.Qualify, not the string
        /// that was assigned.
        /// </summary>
        public string InstallFromPath
        {
            get
            {
                return mQualifiedInstallPath;
            }
            set
            {
                // A null or empty path is logged and rejected, and the stored path and cached scan
                // are left as they were.
                if (String.IsNullOrEmpty(value))
                {
                    ArgumentException ex = new ArgumentException("Null or empty string passed in", "Path");
                    mLog.LogErr(ex.ToString());
                    throw ex;
                }
                mQualifiedInstallPath = PathAccessor.Qualify(value);
                mQualifiedInstallPath.TrimEnd(new char[] { '\\' });
                // Config reads under CFG_ROOT_KEY_INSTALL_MODULES now resolve against this path;
                // Initialize builds every ModuleData key under that same root.
                Cfg.ChangeConfigSetLocation(SharedModuleStatics.CFG_ROOT_KEY_INSTALL_MODULES, mQualifiedInstallPath);

                // Assigning a path wipes the media name and mechanism, so callers that need both
                // must set them after the path, as SetInstallFromInfo does.
                InstallMediaName = null;
                InstallMechanism = SoftwareManifest.InstallMechanism.UNDEFINED;

                // Clearing the flag makes the next Modules or Load call rescan the new path
                // instead of reusing the old list.
                mbInitialized = false;
            }
        }

        /// <summary>
        /// The path must be assigned first, because its setter resets the media name and mechanism
        /// that the next two lines then set.
        /// </summary>
        public void SetInstallFromInfo(string installFromPath, string installMediaName,
            SoftwareManifest.InstallMechanism installMechanism)
        {
            InstallFromPath = installFromPath;
            InstallMediaName = installMediaName;
            InstallMechanism = installMechanism;
        }

        /// <summary>
        /// Runs a breadth-first search from the install path for any directory that holds
        /// MODULE_DATA_FILE_NAME. It returns true on the first hit and false once the whole tree
        /// has been searched. For example, if the root lacks the file and has subfolders A and B,
        /// then A and B are both checked before any folder inside A.
        /// </summary>
        public bool IsValidMedia()
        {
            if (String.IsNullOrEmpty(mQualifiedInstallPath))
            {
                InvalidOperationException ex = new InvalidOperationException("InstallFromPath must be set to a non empty value before calling this method.");
                mLog.LogErr(ex.ToString());
                throw ex;
            }
            // The list works as a FIFO queue: new folders are appended and the next one is taken
            // from index 0, which gives the level-by-level order.
            List<string> dirsToExmine = new List<string>();
            dirsToExmine.Add(mQualifiedInstallPath);
            while (dirsToExmine.Count > 0)
            {
                string dirToExamine = dirsToExmine[0];
                dirsToExmine.RemoveAt(0);

                // A match ends the search at once, so folders below a matching folder are never
                // examined.
                if (File.Exists(Path.Combine(dirToExamine, SharedModuleStatics.MODULE_DATA_FILE_NAME)))
                {
                    return true;
                }
                else
                {
                    // Directory.GetDirectories throws if the folder does not exist or cannot be
                    // read, and that exception passes straight out of this method.
                    string[] subdirs = Directory.GetDirectories(dirToExamine);
                    if (subdirs != null)
                    {
                        foreach (string subdir in subdirs)
                        {
                            dirsToExmine.Add(subdir);
                        }
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Scans on first use, then projects each cached ModuleDataPlus to its ModuleData in list
        /// order; each call returns a new list that holds the same ModuleData objects.
        /// </summary>
        public List<Velneto.RetailPlatform.ModuleMgmt.ModuleData> Modules
        {
            get
            {
                Initialize();

                return  mModuleDataPluses.ConvertAll<ModuleData>(
                    delegate(ModuleDataPlus moduleDataPlus) { return moduleDataPlus.ModuleData; }
                 );
            }
        }

        /// <summary>
        /// The index refers to a position in mModuleDataPluses, the list that Modules projects. The
        /// method sets bRebootNeeded to false first, so any path that throws before the end leaves
        /// it false unless the rollback sets it.
        /// </summary>
        public void Load(int index, bool bTryActivate, out bool bRebootNeeded)
        {
            bRebootNeeded = false;

            Initialize();

            if (!bLoadLockHasBeenObtained)
            {
                bLoadLockHasBeenObtained = true;
            }


            //----------------------------------
            // set up modueDATA object
            //---------------------------------
            ModuleData md = SharedModuleStatics.ModuleHelper.GetModuleData(mLog, mModuleDataPluses, index);
            // The module data is validated before any load rule runs, so malformed data fails
            // before anything is deleted or written.
            md.Validate();
            //--------------------------------------
            // Check against rules
            //--------------------------------------
            ModuleData currentActive = CheckAgainstLoadRules(md);

            //--------------------------------------
            // if we are ok then if obtained lookup previous active and deactivate it
            //--------------------------------------
            bool rebootNeededForRemovingCurrentActive = false;
            // currentActive is the registered module with the same MID and the same VersionNumber,
            // found by CheckAgainstLoadRuleForVersioning. It is deleted only after every rule has
            // passed, and the inter-process delete trigger is switched off for this delete and on
            // again afterwards.
            if (currentActive != null)
            {
                ModuleMgr.SetDeleteInterProcessTriggerIsEnabled(false);
                ModuleMgr.Delete(currentActive.UniqueID, out rebootNeededForRemovingCurrentActive);
                ModuleMgr.SetDeleteInterProcessTriggerIsEnabled(true);
            }

            //----------------------------------
            // Create IModule Object to validate more
            //---------------------------------
            IModule module = md.IModule;

            // Kept outside the try block so the catch block can still read it when it recomputes
            // bRebootNeeded after a rollback.
            bool rebootNeededBecauseActivated = false;
            try
            {
                //---------------------------------
                //  if new license key needed, put it in module before we tell it to load  
                //--------------------------------------

                if (!String.IsNullOrEmpty(md.NewlyAcquiredLicenseKey))
                {
                    // The license subkey is named by UniqueID under the license-keys root; it is
                    // created only when missing, so an existing key is overwritten in place.
                    if (!Cfg.KeyExists(md.MyLicenseCfgKeyName))
                    {
                        Cfg.CreateSubKey(SharedModuleStatics.CFG_ROOT_KEY_LICENSE_KEYS, md.UniqueID);
                    }

                    Cfg.SetString(md.MyLicenseCfgKeyName, SharedModuleStatics.CFG_NAME_LICENSE_KEY, md.NewlyAcquiredLicenseKey);
                }

                //---------------------------------
                //  tell module to load
                //--------------------------------------
                module.Load(this.InstallMechanism, this.InstallMediaName); 

                //---------------------------------
                //  try to activate
                //--------------------------------------
                if (bTryActivate)
                {
                    // Activation looks the module up by UniqueID in ModuleMgr, so the module's own
                    // Load step has to register it before this call.
                    ModuleMgr.TryActivate(module.ModuleData.UniqueID, out rebootNeededBecauseActivated);
                }
                // Works as an OR of the two flags. For example, if removal needs no reboot and
                // activation does, the result is true; if removal needs one, the result is true
                // whatever activation reports.
                bRebootNeeded = rebootNeededForRemovingCurrentActive ? rebootNeededForRemovingCurrentActive : rebootNeededBecauseActivated;


            }
            catch (Exception ex)
            {
                // The trigger is switched on again here because it may have been left off if the
                // earlier delete of the matching module failed partway.
                ModuleMgr.SetDeleteInterProcessTriggerIsEnabled(true);

                // roll back
                if (!String.IsNullOrEmpty(md.NewlyAcquiredLicenseKey))
                {
                    // Rolls back only what this call added: the license config key and the license
                    // taken from the broker for this UniqueID.
                    Cfg.DeleteKey(md.MyLicenseCfgKeyName);
                    LicenseBroker.ReleaseLicense(md.QualifiedFolderIAmIn, md.UniqueID, md.NewlyAcquiredLicenseKey);
                }

                // in the event the load  finished but we are a downgrade and 
                // activation failed we need to leave the system in the state
                // we found it i.e. see if the module we are about to try to 
                // uninstall has been registered and if so remove it.
                ModuleData newlyCreatedModuleData = ModuleMgr.GetModuleData(module.ModuleData.UniqueID);
                // If ModuleMgr has no record of the new UniqueID, only its files at the load
                // destination are removed. If the module was registered, ModuleMgr deletes it, and
                // that delete's reboot flag replaces the earlier removal flag before bRebootNeeded
                // is recomputed.
                if (newlyCreatedModuleData == null)
                {
                    if (Directory.Exists(module.QualifiedLoadDestPath))
                    {
                        FileHelper.DeleteDirectory(module.QualifiedLoadDestPath, mLog);
                    }
                }
                else
                {
                    ModuleMgr.Delete(newlyCreatedModuleData.UniqueID, out rebootNeededForRemovingCurrentActive);
                    bRebootNeeded = rebootNeededForRemovingCurrentActive ? rebootNeededForRemovingCurrentActive : rebootNeededBecauseActivated;
                }

                // The caught exception is rethrown after the rollback, so callers still see the
                // failure that started it.
                throw ex;  // throw original excption 
            }

        } // load
        #endregion

        #region internal properties 

        /// <summary>
        /// A null value is ignored, so the default SoftwareManifestManager created with the field
        /// stays in use.
        /// </summary>
        internal ISoftwareManifestSupport SWManifestMgr
        {
            set
            {
                if (value != null)
                {
                    mSWManifestMgr = value;
                }
            }
        }

        /// <summary>
        /// Creates a default LicenseBroker on first read if none was assigned; assigning null makes
        /// the next read create a new one.
        /// </summary>
        internal Velneto.RetailPlatform.Licensing.ILicenseBroker LicenseBroker
        {
            get
            {
                if (mLicenseBroker == null)
                {
                    mLicenseBroker = new LicenseBroker();
                }
                return mLicenseBroker;
            }
            set
            {
                mLicenseBroker = value;
            }
        }

        /// <summary>
        /// Set by SetInstallFromInfo, cleared by the InstallFromPath setter, and passed unchanged
        /// to module.Load.
        /// </summary>
        internal string InstallMediaName
        {
            get;
            set;
        }

        /// <summary>
        /// Same lifecycle as InstallMediaName; it stays UNDEFINED unless SetInstallFromInfo
        /// supplies a value after the path.
        /// </summary>
        internal SoftwareManifest.InstallMechanism InstallMechanism
        {
            get;
            set;
        }

        #endregion

        #region internal methods

        /// <summary>
        /// Builds mModuleDataPluses from the keys that FindModDataKeys returns for the install
        /// path, one ModuleDataPlus per key in that order. It returns early while the cache is
        /// valid, and throws if no path has been set.
        /// </summary>
        private void Initialize()
        {
            if (mbInitialized)
            {
                return;
            }

            if (String.IsNullOrEmpty(mQualifiedInstallPath))
            {
                InvalidOperationException ex = new InvalidOperationException("InstallFromPath must be set to a non empty value before calling this method.");
                mLog.LogErr(ex.ToString());
                throw ex;
            }

            mModuleDataPluses = new List<ModuleDataPlus>();
            List<string> modDataKeys = SharedModuleStatics.ModuleHelper.FindModDataKeys(mLog, mQualifiedInstallPath);
            foreach (string modDataKeyOfPath in modDataKeys)
            {
                // Turns file-system separators into config-key separators. For example, "Sub/Mod"
                // on a platform that uses '/' becomes "Sub\Mod".
                string modDataKey = modDataKeyOfPath.Replace(Path.DirectorySeparatorChar, '\\');   // config keys part with a backslash
                // Adds a joining backslash only when the key lacks one: "\A\B" becomes root +
                // "\A\B", and "A\B" becomes root + "\" + "A\B".
                string separator = modDataKey.StartsWith("\\") ? "" : "\\";
                mModuleDataPluses.Add(new ModuleDataPlus(new ModuleData(SharedModuleStatics.CFG_ROOT_KEY_INSTALL_MODULES + separator + modDataKey), mLog));
            }

            mbInitialized = true;
        }

        /// <summary>
        /// Runs the checks in a fixed order: system rules, then the activation schedule, then
        /// versioning against modules with the same MID. Each check reports a violation through
        /// ModuleHelper.CreateAndLogAndThrowModuleException. The license step runs only after the
        /// versioning check, and the method returns the same-version match, or null when none
        /// exists.
        /// </summary>
        internal ModuleData CheckAgainstLoadRules(ModuleData md)
        {
            //check systems name under sysetsm key on the candidate - check on names and version number
            CheckAgainstLoadRuleForSystem(md);  // has its own msg system


            //now check epxired and activated dates 
            CheckAgainstLoadRuleForSomethingWillActivatSomeday(md); // has its own msg system too

            //then match on MID

            List<ModuleData> matchesOnMID;
            ModuleMgr.GetModuleCollByMID(md.MID, out matchesOnMID);
            ModuleData versionMacthOnMID = CheckAgainstLoadRuleForVersioning(md, matchesOnMID);   



            // Licensable modules fetch their license data with the same-MID list that the
            // versioning check used.
            if (md.IsLicensable)
            {
                // get the license data
                md.GetLicenseOnLoad(matchesOnMID);

            }
            return versionMacthOnMID;
        }

        /// <summary>
        /// check systems name under systems key on the candidate module - check on names and version numbers
        /// continue if there are no entries
        /// throw if there are enties and conditions are not met
        /// </summary>
        internal void CheckAgainstLoadRuleForSystem(ModuleData md) // reference to the object we are testing 
        {
            // The systems rules key is a sibling of the module data key. The key is cut at the
            // last occurrence of CFG_NAME_MODULE_DATA and CFG_ROOT_KEY_SYSTEMS is appended to that
            // prefix.
            int indexOfName = md.CfgKey.LastIndexOf(SharedModuleStatics.CFG_NAME_MODULE_DATA);
            string SystemsRootKey = md.CfgKey.Substring(0, indexOfName);

            SystemsRootKey += SharedModuleStatics.CFG_ROOT_KEY_SYSTEMS;

            // continue if there are no entries
            string[] systemRules = Cfg.GetSubKeyNames(SystemsRootKey);
            // A module that defines no system rules may load on any system.
            if (systemRules == null || systemRules.Length == 0)
            {
                return;
            }


            List<IManifestEntry> manifestEntries = mSWManifestMgr.GetEntriesByCategory(SoftwareManifest.ManifestType.Current,
                    new List<Category>() { SoftwareManifest.Category.APPLICATION } );

            // A current manifest with no APPLICATION entries also lets the module load, even when
            // rules exist.
            if (manifestEntries == null || manifestEntries.Count == 0)
            {
                return;
            }


            // This flag becomes true when any application entry has a rules key of its own. Every
            // entry that has such a key must pass, entries without one are skipped, and if no
            // entry had a key the check fails below.
            bool appEntryMeetsRequirements = false;
            foreach (IManifestEntry manifestEntry in manifestEntries)
            {
                
                bool manifestEntryPassedAllRules = false;

                // Rule keys are looked up by the application's manifest title placed directly
                // under the systems root.
                string rulesKeyForManifestEntry = SystemsRootKey + "\\" + manifestEntry.ISoftwareID.Title;

                if (Cfg.KeyExists(rulesKeyForManifestEntry))
                {
                    appEntryMeetsRequirements = true;
                    manifestEntryPassedAllRules = VerifyRules(md, manifestEntry, rulesKeyForManifestEntry);
                    if (!manifestEntryPassedAllRules)
                    {
                        mLog.LogInfo("Load Rules for key \"{0}\" not met",rulesKeyForManifestEntry );
                    }

                    // When the base rules fail, each AdditionalOrRequirement subkey is tried as an
                    // alternative rule set, and the first one that passes is enough. For example,
                    // if the base rules fail, AdditionalOrRequirement1 fails and
                    // AdditionalOrRequirement2 passes, the entry passes.
                    if (!manifestEntryPassedAllRules)
                    {
                        string[] subKeysUnderRules = Cfg.GetSubKeyNames(rulesKeyForManifestEntry);
                        foreach (string subkey in subKeysUnderRules)
                        {
                            if (isAdditionalOrRequirement(subkey))
                            {
                                string qualifiedSubkey = rulesKeyForManifestEntry + "\\" + subkey;
                                manifestEntryPassedAllRules = VerifyRules(md, manifestEntry, qualifiedSubkey);
                                if (manifestEntryPassedAllRules)
                                {
                                    break;
                                }
                                else
                                {
                                    mLog.LogInfo("Load Rules for key \"{0}\" not met", qualifiedSubkey);

                                }
                            }
                        }
                    }

                    // Fails the whole load for the first application entry whose base and
                    // alternative rules all fail.
                    if (!manifestEntryPassedAllRules)
                    {
                        SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(mLog,
                            SharedModuleStatics.ModuleExceptionReason.INSTALL_RULES_VIOLATED_FOR_SYSTEM_TYPE,
                             String.Format("Module is not allowed to load on this system because it does not meet the requirements in the module's " +
                                "systems.xml file App = \"{0}\"): {1}", manifestEntry.ISoftwareID.Title, md.LogString) );
                    }
                }
            }

            if ( !appEntryMeetsRequirements) 
            {
                SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(mLog,
                    SharedModuleStatics.ModuleExceptionReason.INSTALL_RULES_VIOLATED_FOR_SYSTEM_TYPE,
                     String.Format("Module is not allowed to load on this system because rules for any manifest app entries were found in the module's systems.xml file : {0}",md.LogString));
            }
        }

        /// <summary>
        /// Checks one rule set against one application entry: minimum and maximum version and
        /// classification at rulesKey, then each subkey that is not an alternative. Each such
        /// subkey is read as a manifest category, and its subkeys are titles that must exist in the
        /// current manifest under that category and meet their own version limits. It logs and
        /// returns false at the first failure and returns true only when every rule passes.
        /// </summary>
        private bool VerifyRules(ModuleData md, IManifestEntry manifestAppEntry, string rulesKey)
        {
            mLog.LogInfo("Checking requirements for key {0}", rulesKey);

            if (Cfg.ValueExists(rulesKey, SharedModuleStatics.CFG_NAME_MINIMUM_VERSION))
            {
                string minVersion = Cfg.GetString(rulesKey, SharedModuleStatics.CFG_NAME_MINIMUM_VERSION);

                bool minVersionRequirementMet = MinimumVersionRequirementMet(manifestAppEntry.ISoftwareID.Version, minVersion, manifestAppEntry.ISoftwareID.VersionType);
                if (!minVersionRequirementMet)
                {
                    mLog.LogInfo("Module does not meet the minimum application version requirements in the module's systems.xml file " +
                                "(Application Version = \"{0}\", Minimum Version = \"{1}\", App = \"{2}\"): {3}",
                                manifestAppEntry.ISoftwareID.Version.ToString(), minVersion, manifestAppEntry.ISoftwareID.Title,md.LogString );
                    return false;
                }
            }

            if (Cfg.ValueExists(rulesKey, SharedModuleStatics.CFG_NAME_MAXIMUM_VERSION))
            {
                string maxVersion = Cfg.GetString(rulesKey, SharedModuleStatics.CFG_NAME_MAXIMUM_VERSION);
                bool maxVersionRequirementMet = MaximumVersionRequirementMet(manifestAppEntry.ISoftwareID.Version, maxVersion, manifestAppEntry.ISoftwareID.VersionType);
                if (!maxVersionRequirementMet)
                {
                    mLog.LogInfo("Module does not meet the maximum application version requirements in the module's systems.xml file " +
                                "(Application Version = \"{0}\", Maximum Version = \"{1}\", App = \"{2}\"): {3}",
                                manifestAppEntry.ISoftwareID.Version.ToString(), maxVersion, manifestAppEntry.ISoftwareID.Title, md.LogString );
                    return false;
                }
            }

            if (Cfg.ValueExists(rulesKey, SharedModuleStatics.CFG_NAME_CLASSIFICATION))
            {
                string classification = Cfg.GetString(rulesKey, SharedModuleStatics.CFG_NAME_CLASSIFICATION);
                bool sysClassificationRequirementMet = SystemClassificationRequirementMet(manifestAppEntry.ISoftwareID.Classification, classification);

                if (!sysClassificationRequirementMet)
                {
                    mLog.LogInfo("Module does not meet the application classification requirements in the module's systems.xml file " +
                                 "(Manifest Application Classification = \"{0}\", Module req classification = \"{1}\", App = \"{2}\"): {3}",
                                 manifestAppEntry.ISoftwareID.Classification, classification, manifestAppEntry.ISoftwareID.Title,md.LogString);
                    return false;
                }

            }

            // check inside remaining subkeys that  are not AdditionalORRequirement keys

            string[] subKeys = Cfg.GetSubKeyNames(rulesKey);
            foreach (string subKey in subKeys)
            {
                if (!isAdditionalOrRequirement(subKey))
                {
                    // A category name that fails to parse is treated as a failed rule set rather
                    // than an exception; the parse ignores case.
                    SoftwareManifest.Category category = default(SoftwareManifest.Category);

                    try
                    {
                        category = (SoftwareManifest.Category)Enum.Parse(typeof(SoftwareManifest.Category), subKey, true);
                    }
                    catch (Exception)
                    {
                        mLog.LogWarn("The module's systems.xml file contained an invalid manifest category Category = \"{0}\", App = \"{1}\") : {2}",
                                subKey, manifestAppEntry.ISoftwareID.Title, md.LogString);
                        return false;
                    }

                    List<IManifestEntry> manifestEntries = mSWManifestMgr.GetEntriesByCategory(SoftwareManifest.ManifestType.Current, new List<Category>() { category });
                    string[] subKeysInThisCat = Cfg.GetSubKeyNames(rulesKey + "\\" + subKey);


                    foreach (string requiredTitleInThisCategory in subKeysInThisCat)
                    {
                        // This check runs inside the title loop, so a category key with no
                        // required titles passes even when the manifest has no entries for that
                        // category.
                        if (manifestEntries == null || manifestEntries.Count == 0)
                        {
                            mLog.LogInfo ("The module's systems.xml file contained entries under a manifest category but the manifest had no entries for that category Category = \"{0}\", App = \"{1}\") : {2}",
                                subKey, manifestAppEntry.ISoftwareID.Title, md.LogString);
                            return false;
                        }


                        // Titles are matched without regard to case, by comparing the upper-case
                        // forms of both strings.
                        IManifestEntry manifestEntry = manifestEntries.Find((x) => x.ISoftwareID.Title.ToUpper() == requiredTitleInThisCategory.ToUpper());
                        if (manifestEntry != null)
                        {

                            string rulesKeyForManifestEntry = rulesKey + "\\" + subKey + "\\" + requiredTitleInThisCategory;
                            if (Cfg.ValueExists(rulesKeyForManifestEntry, SharedModuleStatics.CFG_NAME_MINIMUM_VERSION))
                            {
                                string minVersion = Cfg.GetString(rulesKeyForManifestEntry, SharedModuleStatics.CFG_NAME_MINIMUM_VERSION);
                                bool minVersionRequirementMet = MinimumVersionRequirementMet(manifestEntry.ISoftwareID.Version, minVersion, manifestEntry.ISoftwareID.VersionType);
                                if (!minVersionRequirementMet)
                                {
                                    mLog.LogInfo("Module does not meet the minimum version requirements in the module's systems.xml file " +
                                                "(Manifest Entry Version = \"{0}\", Minimum Version = \"{1}\", App = \"{2}\") : {3}"
                                                 , manifestEntry.ISoftwareID.Version.ToString(), minVersion, manifestEntry.ISoftwareID.Title, md.LogString);
                                    return false;
                                }
                            }

                            if (Cfg.ValueExists(rulesKeyForManifestEntry, SharedModuleStatics.CFG_NAME_MAXIMUM_VERSION))
                            {
                                string maxVersion = Cfg.GetString(rulesKeyForManifestEntry, SharedModuleStatics.CFG_NAME_MAXIMUM_VERSION);
                                bool maxVersionRequirementMet = MaximumVersionRequirementMet(manifestEntry.ISoftwareID.Version, maxVersion, manifestEntry.ISoftwareID.VersionType);
                                if (!maxVersionRequirementMet)
                                {
                                    mLog.LogInfo("Module does not meet the maximum version requirements in the module's systems.xml file " + 
                                                    "(Manifest Entry Version = \"{0}\", Maximum Version = \"{1}\", App = \"{2}\") {3}",
                                              manifestEntry.ISoftwareID.Version.ToString(), maxVersion, manifestEntry.ISoftwareID.Title, md.LogString);
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            // A required title that is missing from the manifest category fails
                            // the rule set.
                            mLog.LogInfo("Module does not meet requirements in the module's systems.xml file (App =\"{0}\", Required Entry Title = \"{1}\" ) : {2}",
                                    manifestAppEntry.ISoftwareID.Title, requiredTitleInThisCategory, md.LogString);
                            return false;
                        }
                    }
                }
            }
            mLog.LogInfo("Passed all requirements for key {0}", rulesKey);
            return true;
        }

        /// <summary>
        /// Matches any subkey whose name begins with "AdditionalOrRequirement", ignoring case. For
        /// example, "additionalorrequirement2" matches, and any name shorter than the prefix
        /// returns false.
        /// </summary>
        private bool isAdditionalOrRequirement(string manifestCategory)
        {
                string AdditionalOrRequirement = "AdditionalOrRequirement";

                if (manifestCategory.Length < AdditionalOrRequirement.Length)
                {
                    return false;
                }

                return String.Compare(AdditionalOrRequirement, manifestCategory.Substring(0, AdditionalOrRequirement.Length), true) == 0;
        }

        /// <summary>
        /// An empty requirement always passes. The comparison follows versionType: a
        /// case-insensitive string order, or a DateTime or decimal conversion compared with &gt;=.
        /// NA and unknown types pass. For example, a decimal manifest version 2.5 meets a minimum
        /// of "2.0".
        /// </summary>
        private bool MinimumVersionRequirementMet( object manifestVersion, string moduleRequiredVersion, VersionType versionType)
        {
            if (moduleRequiredVersion.Length == 0)
            {
                // nothing to compare
                return true;
            }

            switch (versionType)

            {
                case VersionType.String:
                 return  (String.Compare(manifestVersion.ToString(), moduleRequiredVersion.ToString(), true) >= 0);
                case VersionType.DateTime:
                 return  System.Convert.ToDateTime(manifestVersion) >= System.Convert.ToDateTime(moduleRequiredVersion);
                case VersionType.Decimal:
                    return System.Convert.ToDecimal(manifestVersion) >= System.Convert.ToDecimal(moduleRequiredVersion);
                case VersionType.NA:
                default:
                    return true;
            }
        }
        /// <summary>
        /// Mirrors the minimum check with &lt;=. For example, a decimal manifest version 2.5 fails
        /// a maximum of "2.0", and an empty maximum passes.
        /// </summary>
        private bool MaximumVersionRequirementMet(object manifestVersion, string moduleRequiredVersion,  VersionType versionType)
        {
            if (moduleRequiredVersion.Length == 0)
            {
                // nothing to compare
                return true;
            }

            switch (versionType)
            {
                case VersionType.String:
                    return (String.Compare(manifestVersion.ToString(), moduleRequiredVersion.ToString(), true) <= 0);
                case VersionType.DateTime:
                     return System.Convert.ToDateTime(manifestVersion) <= System.Convert.ToDateTime(moduleRequiredVersion);
                case VersionType.Decimal:
                    return System.Convert.ToDecimal(manifestVersion) <= System.Convert.ToDecimal(moduleRequiredVersion);
                case VersionType.NA:
                default:
                    return true;
            }
        }
        /// <summary>
        /// Classification must equal the required value, ignoring case; an empty requirement
        /// passes. The manifest value is cast to string, so a value of another type throws
        /// InvalidCastException.
        /// </summary>
        private bool SystemClassificationRequirementMet(object manifestClassification, string moduleRequiredClassification)
        {
            if (moduleRequiredClassification.Length == 0)
            {
                // nothing to compare
                return true;
            }

            return String.Compare(moduleRequiredClassification, (string)manifestClassification, true) == 0;
        }
        /// <summary>
        /// Unless AllowLoadEvenIfNothingWillActivate is set, the module is rejected if it is
        /// already expired or deleted, or if none of its items could ever activate. An item
        /// qualifies if its activation is not NEVER and neither deactivation nor expiration is NOW.
        /// A dated expiration must also be in the future and, when activation is also dated, later
        /// than the activation date. The first item that qualifies ends the check.
        /// </summary>
        internal void CheckAgainstLoadRuleForSomethingWillActivatSomeday(ModuleData md)
        {
            if (md.AllowLoadEvenIfNothingWillActivate)
            {
                return;
            }

            if ((md.ExpiredOnDate != null) || (md.DeletedOnDate != null))
            {
                SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(mLog, SharedModuleStatics.ModuleExceptionReason.INSTALL_RULES_VIOLATED_MODULE_ALREADY_EXPIRED,
                "Module has already been expired or deleted " + md.LogString);
            }

            for (int x = 0; x < md.ModuleItems.Count; x++)
            {
                if (((md.ModuleItems[x].ScheduleItem.ActivationAction != SharedModuleStatics.ModuleActionType.NEVER) &&
                    (md.ModuleItems[x].ScheduleItem.DeactivationAction != SharedModuleStatics.ModuleActionType.NOW)) &&
                    (md.ModuleItems[x].ScheduleItem.ExpirationAction != SharedModuleStatics.ModuleActionType.NOW))
                {
                    if ((md.ModuleItems[x].ScheduleItem.ExpirationAction == SharedModuleStatics.ModuleActionType.BY_DATE)
                            && !String.IsNullOrEmpty(md.ModuleItems[x].ScheduleItem.ExpirationDateStr)) { 
                        // An item whose expiration date has already passed cannot activate, so the
                        // loop moves on to the next item.
                        if (md.ModuleItems[x].ScheduleItem.ExpirationDate.Value <= DateTime.Now )
                        {
                            continue;
                        }

                        if ((md.ModuleItems[x].ScheduleItem.ActivationAction == SharedModuleStatics.ModuleActionType.BY_DATE)
                                && !String.IsNullOrEmpty(md.ModuleItems[x].ScheduleItem.ActivationDateStr))
                        {
                            // For example, activation on the 10th with expiration on the 5th, both
                            // in the future, leaves no window, so the item is skipped.
                            if (md.ModuleItems[x].ScheduleItem.ExpirationDate.Value <= md.ModuleItems[x].ScheduleItem.ActivationDate.Value)
                            {
                                continue;
                            }
                        }
                    }
                    // Reached by any item that qualifies, including items with no dated
                    // expiration, which pass without a date check.
                    return;
                }
            }

            // Reached when the module has no items, or when every item was skipped or excluded by
            // the NEVER or NOW tests.
            SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(mLog, SharedModuleStatics.ModuleExceptionReason.INSTALL_RULES_VIOLATED_MODULE_ALREADY_EXPIRED,
            "Module has nothing it could ever activate  " + md.LogString);

        }

        /// <summary>
        /// Compares the candidate with registered modules that share its MID. It finds the highest
        /// VersionNumber among the ACTIVE ones and rejects the candidate if that version is higher.
        /// It then picks the module with the same VersionNumber, whatever its state, and requires
        /// both SequenceIDs, with the candidate's not older. It returns that same-version module or
        /// null.
        /// </summary>
        internal ModuleData CheckAgainstLoadRuleForVersioning(ModuleData md, List<ModuleData> matchesOnMID)
        {       
            if ((matchesOnMID == null) || (matchesOnMID.Count == 0))
            {
                return null;
            }

            decimal? matchingActiveWithHighestVersionNumber = null;
            ModuleData versionMatch = null;
            foreach (ModuleData mData in matchesOnMID)
            {
                // save off active 
                if (mData.State == SharedModuleStatics.State.ACTIVE)
                {
                    // For example, with active versions 2 and 3 and a candidate of 2.5, the
                    // highest is 3, so the candidate is rejected; an active version equal to the
                    // candidate's is allowed through.
                    if (matchingActiveWithHighestVersionNumber == null) // if this is the first guy set to him
                    {
                        matchingActiveWithHighestVersionNumber = mData.VersionNumber;
                    }
                    else
                    {
                        if (mData.VersionNumber > matchingActiveWithHighestVersionNumber)
                        {
                            matchingActiveWithHighestVersionNumber = mData.VersionNumber;
                        }
                    }

                }

                // dont act on this just  pass the module data oject
                // before we continue
                if (mData.VersionNumber == md.VersionNumber)
                {
                    // If several modules share the candidate's version, the last one in the list
                    // becomes the match.
                    versionMatch = mData;
                }
            }

            if (matchingActiveWithHighestVersionNumber != null)
            {
                if (matchingActiveWithHighestVersionNumber > md.VersionNumber)
                {
                    SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(mLog, SharedModuleStatics.ModuleExceptionReason.INSTALL_RULES_VOILATED_VERSIONING_CONFLICT,
                        "Module is not allowed to load because an active module is already on the system with the same ModuleID but a more recent VersionNumber " +
                        "(" + matchingActiveWithHighestVersionNumber.ToString() + ") - " + md.LogString);
                }
            }

            // With no same-version module, SequenceID is not needed at all.
            if (versionMatch != null)
            {
                if (md.SequenceID == null)
                {
                    SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(mLog, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA,
                        "Invalid data for file with mCfgKey = " + md.CfgKey + " for module " + md.LogString + " - " + SharedModuleStatics.CFG_NAME_SEQUENCEID + " is missing or empty");
                }
                if (versionMatch.SequenceID == null)
                {
                    SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(mLog, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA,
                        "Invalid data for file with mCfgKey = " + versionMatch.CfgKey + " for module " + versionMatch.LogString + " - " + SharedModuleStatics.CFG_NAME_SEQUENCEID + " is missing or empty");
                }

                // SequenceIDs are compared as date-time strings; an equal or newer candidate
                // sequence is allowed to replace the existing module.
                if (DateTimeExtensions.CompareDateTimeAsStrings(md.SequenceID.Value, versionMatch.SequenceID.Value) < 0)
                {
                    SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(mLog, SharedModuleStatics.ModuleExceptionReason.INSTALL_RULES_VOILATED_VERSIONING_CONFLICT,
                        "Module is not allowed to load because an module is already on the system with the same ModuleID and Version but a more recent SequenceNumber " + 
                        "(" + versionMatch.SequenceID.ToString() + ") - " + md.LogString);
                } 
            }
            return versionMatch;
        }

        #endregion

        #region member data
        /// <summary>
        /// Logger shared by every method here and passed into ModuleHelper and ModuleDataPlus.
        /// </summary>
        private Logging.LoggingHelper mLog = new Logging.LoggingHelper(SharedModuleStatics.LOGGING_CATG);

        /// <summary>
        /// True while mModuleDataPluses matches the current install path; cleared by the
        /// InstallFromPath setter and set at the end of Initialize.
        /// </summary>
        private bool mbInitialized;
        private bool bLoadLockHasBeenObtained;

        /// <summary>
        /// Qualified form of the install path; null until the setter succeeds.
        /// </summary>
        private string mQualifiedInstallPath;

        // this is the list on objects we put together when we iterate the files
        private List<ModuleDataPlus> mModuleDataPluses;

        /// <summary>
        /// Default manifest source for the system rule checks; the SWManifestMgr setter can replace
        /// it.
        /// </summary>
        private ISoftwareManifestSupport mSWManifestMgr = new SoftwareManifestManager();

        /// <summary>
        /// Null until the LicenseBroker getter creates a default or a caller assigns one.
        /// </summary>
        private Velneto.RetailPlatform.Licensing.ILicenseBroker mLicenseBroker;
        #endregion
    }

    /// <summary>
    /// Pairs one scanned ModuleData with a logger; Initialize creates one per module data key, and
    /// Modules and Load read them back by position.
    /// </summary>
    internal class ModuleDataPlus
    {
        // IModules created on the fly with MD and qualifiedpath are boring 
        // so i did the internal classs thing for this kind of cool kid 
        // boost for the code.  this way the data shows up in the watch.

        public ModuleData ModuleData
        {
            get;
            set;
        }

        private Logging.LoggingHelper Log
        {
            get;
            set;
        }

        public ModuleDataPlus(ModuleData md, Logging.LoggingHelper log)
        {
            // A null logger is replaced by a new one in the module logging category, so Log is
            // never null after construction.
            Log = (log == null) ? new Logging.LoggingHelper(SharedModuleStatics.LOGGING_CATG) : log;
            ModuleData = md;
        }
    }
}
