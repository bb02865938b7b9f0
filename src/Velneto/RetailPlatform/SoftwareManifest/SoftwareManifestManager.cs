using Velneto.RetailPlatform.Logging;
using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.AlarmHelper;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.RpCommonCode;
using System.IO;
using System.Text;

namespace Velneto.RetailPlatform.SoftwareManifest
{
    /// <summary>
    /// An instance of this class is a means for updating and querying the
    /// ReleaseManifest and for doing the few things that we can use the
    /// ReleaseManifest for.
    /// </summary>
    public class SoftwareManifestManager : ManifestBase, ISoftwareManifestSupport, IAlarmHelperCB
    {
        #region Static configuration variables and methods

        // The mutex name for the release manifest
        internal static readonly string ManifestSystemMutexNameConst = "SWManifestMgrMutex";

        // The root location config key for the settings used by the
        // SoftwareManifestManager to manage the 4 manifests
        internal static readonly string ManifestSettingsRootCfgKeyConst = "SWManifestSettings";

        // Root config keys for where the manifests go
        internal static readonly string CurrentManifestRootCfgKeyConst = "CurrentSWManifest";
        internal static readonly string SafeManifestRootCfgKeyConst = "SafeSWManifest";
        internal static readonly string ReferenceManifestRootCfgKeyConst = "ReferenceSWManifest";
        internal static readonly string ExternalManifestRootCfgKeyConst = "ExternalSWManifest";

        // Logging source name
        internal static readonly string LoggingSourceNameConst = "SoftwareManifest";

        // Device Logging source name
        internal static readonly string DeviceLoggingSourceNameConst = LoggingSourceNameConst;

        // Alarm name
        internal static readonly string AlarmNameConst = LoggingSourceNameConst;

        // Config names for members of ManifestEntry
        internal static readonly string VersionConfigName = "Version";
        internal static readonly string VersionTypeConfigName = "VersionType";
        internal static readonly string VersionStrConfigName = "VersionStr";
        internal static readonly string InstallMechanismConfigName = "InstallMechanism";
        internal static readonly string InstallMediaNameConfigName = "InstallMediaName";
        internal static readonly string RetainOnUpgradeConfigName = "RetainOnUpgrade";
        internal static readonly string AssociatedDataConfigName = "AssociatedData";
        internal static readonly string DisplayNameOverrideName = "DisplayNameOverride";
        internal static readonly string ClassificationName = "Classification";

        internal static readonly string RBMHasOutstandingAlarm = "RBMHasOutstandingAlarm";

        public static readonly string AlarmBagNamePrefixForSafeOnlyManifestEntries = "safeArea.only.";
        public static readonly string AlarmBagNamePrefixForSafeNewerManifestEntries = "safeArea.newer.";

        #endregion

        #region ManifestBase settings

        protected override string DeviceLoggingSourceName
        {
            get { return LoggingSourceNameConst; }
        }

        protected override string LoggingSourceName
        {
            get { return LoggingSourceNameConst; }
        }

        protected override string ManifestSystemMutexName
        {
            get { return ManifestSystemMutexNameConst; }
        }

        protected override string PrivateRootCfgKey
        {
            get { return ManifestSettingsRootCfgKeyConst; }
        }

        protected override string CurrentManifestRootCfgKey
        {
            get { return CurrentManifestRootCfgKeyConst; }
        }

        protected override string SafeManifestRootCfgKey
        {
            get { return SafeManifestRootCfgKeyConst; }
        }

        protected override string ReferenceManifestRootCfgKey
        {
            get { return ReferenceManifestRootCfgKeyConst; }
        }

        protected override string ExternalManifestRootCfgKey
        {
            get { return ExternalManifestRootCfgKeyConst; }
        }

        protected override int ManifestVersion
        {
            get { return 1; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Export the contents of the specified manifest to an xml file with the
        /// destination file name specified.
        /// If the specified manifest does not exist, create it.
        /// Throw an expcetion if:
        /// - the export file name is null or empty
        /// - the file name has an extension that is not xml
        /// </summary>
        /// <param name="manifestType">The manifest from which to export information.</param>
        /// <param name="exportXMLFileName">The destination xml file.</param>
        public void Export(ManifestType manifestType, string exportXMLFileName)
        {
            if (!Enabled) return;

            string destPathAndName = null;
            string manifestPath = null;

            try
            {
                LockManifest();

                try
                {
                    string msg;

                    // Check input parameters
                    if (String.IsNullOrEmpty(exportXMLFileName))
                    {
                        msg = "Export file name cannot be null or empty.";
                        LoggingHelper.LogErr(msg);
						throw new ArgumentException(msg);
                    }

                    // If the requested manifest doesn't exist, create it.
                    if (!ManifestExists(manifestType))
                    {
                        CreateManifest(manifestType);
                    }


                    // Ensure the destination file name is a .xml file.
                    if (String.Compare(".xml", Path.GetExtension(exportXMLFileName), true) != 0)
                    {
                        msg = "Export file name's extension is not xml : " + exportXMLFileName;
                        LoggingHelper.LogErr(msg);
                        throw new ArgumentException(msg);
                    }

                    // Qualify the destination path and make sure that the directory exists
                    destPathAndName = PathAccessor.Qualify(exportXMLFileName);
                    if (!Directory.Exists(Path.GetDirectoryName(destPathAndName)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(destPathAndName));
                    }
                    else
                    {
                        // If the destination path exists, then delete it if it is there
                        if (File.Exists(destPathAndName))
                        {
                            // Clear the read-only attribute
                            FileHelper.MakeFileWritable(destPathAndName, LoggingHelper);

                            File.Delete(destPathAndName);
                        }
                    }

                    // Get the location of the manifest file, qualify it and copy it
                    // to the qualified destination path.
                    string manifestKey = ConvertManifestTypeToCfgKey(manifestType);
                    string cfgSetLoc = Cfg.CfgMgr.GetCfgSetLocation(manifestKey);
                    manifestPath = PathAccessor.Qualify(cfgSetLoc);
                    File.Copy(manifestPath, destPathAndName);
                }
                finally
                {
                    UnLockManifest();
                }
            }
            catch (Exception e)
            {
                LoggingHelper.LogErr("Exception caught in Export with manifest type = " + manifestType + " located at \"" + manifestPath + "\" and export file name \"" + exportXMLFileName + "\" and qualified export file name \"" + destPathAndName + "\" : " + e.ToString());
                throw e;
            }
        }


        /// <summary>
        /// Get the entries of the specified ManifestType that are in any of the categories
        /// in the catgIncludeFilter.
        /// If the specified ManifestType does not exist, return null.
        /// Return a collection of 0 or more Entries (the order is not defined).
        /// </summary>
        /// <param name="manifestType">The manifest to query for differences.</param>
        /// <param name="catgIncludeFilter">Return Entries in these categories</param>
        /// <returns>
        /// A List of 0 or more IManifestEntry instances (the order is not defined).
        /// </returns>
        public List<IManifestEntry> GetEntriesByCategory(ManifestType manifestType,
                                                         List<Category> catgIncludeFilter)
        {
            if (!Enabled) return null;

            try
            {
                LockManifest();

                List<IManifestEntry> entries = null;

                try
                {
                    // If the manifest does not exist, then return null.
                    if (!ManifestExists(manifestType))
                    {
                        return null;
                    }

                    // Make a list of the keys in Entries (each key should be a catg string)

                    // Get the location in the given manifest file in which the entries are kept.
                    string cfgKeyForManifest = ConvertManifestTypeToCfgKey(manifestType);
                    string entryCfgKey = cfgKeyForManifest + "\\" + CfgSet.Entries;

                    // Get the subkeys in that config key (each is a Category at this level)
                    string[] catgKeyStrs = Cfg.GetSubKeyNames(entryCfgKey);

                    // Iterate through the Category keys looking for ones that pass the catIncludeFilter
                    foreach (string catgKeyStr in catgKeyStrs)
                    {
                        // Compare catg with include filter and if it passes then iterate through the catg's
                        // keys, i.e. titles.
                        if(catgIncludeFilter == null || catgIncludeFilter.Count == 0 ||
                            catgIncludeFilter.Contains(ManifestEntry.GetCategoryType(catgKeyStr)))
                        {
                            string catgKeyName = entryCfgKey + "\\" + catgKeyStr;

                            string[] titleKeyStrs = Cfg.GetSubKeyNames(catgKeyName);

                            foreach(string titleKeyStr in titleKeyStrs)
                            {
                                // Now, we know we have a key that passes the include test and we
                                // have the titleKeyStr for it - use it to create an IManifestEntry and
                                // add it to the List to be returned
                                if (entries == null)
                                    entries = new List<IManifestEntry>();

                                entries.Add(CreateManifestEntryFmKey(entryCfgKey, catgKeyStr, titleKeyStr));
                            }
                        }
                    }
                    return entries;
                }
                finally
                {
                    UnLockManifest();
                }
            }
            catch (Exception e)
            {
                LoggingHelper.LogErr("Exception caught in GetEntriesByCategory: " + e.ToString());
                throw e;
            }
        }

        /// <summary>
        /// Get a list of differences by comparing the 2 manifests specified.
        /// If a specified ManifestType does not exist, it is created.
        /// In addition to returning the differences, also return two lists:
        /// 1) Entries that have been added, i.e. are in A but not in B
        /// 2) Entries that have been removed, i.e. are in B but not in A
        /// Return a collection of 0 or more instances of ManifestEntryDifference (the order is not defined),
        /// or null if there are none.
        /// </summary>
        /// <param name="manifestA">The first manifest to query for differences.</param>
        /// <param name="manifestB">The second manifest to query for differences.</param>
        /// <param name="AOnlyEntries">Entries that are in A but not in B.</param>
        /// <param name="BOnlyEntries">Entries that are in B but not in A.</param>
        /// <returns>
        /// A List of 0 or more ManifestEntryDifference instances (the order is not defined).
        /// </returns>
        public List<IManifestEntryDifference> GetDifferences(ManifestType manifestA,
                                                             ManifestType manifestB,
                                                             out List<IManifestEntry> AOnlyEntries,
                                                             out List<IManifestEntry> BOnlyEntries)
        {
            // Initialize output parameters
            List<IManifestEntryDifference> manifestDifferences = null;
            AOnlyEntries = null;
            BOnlyEntries = null;

            if (!Enabled)
                return manifestDifferences;

            try
            {
                LockManifest();

                try
                {
                    // Make sure both manifests exist
                    if (!ManifestExists(manifestA))
                    {
                        CreateManifest(manifestA);
                    }
                    if (!ManifestExists(manifestB))
                    {
                        CreateManifest(manifestB);
                    }

                    // Compare A to B
                    // First, iterate through all entries in A adding ManifestEntryDifferences if necessary

                    // Get the location in the given manifest file in which the entries are kept.
                    string cfgKeyForManifest = ConvertManifestTypeToCfgKey(manifestA);
                    string entryCfgKey = cfgKeyForManifest + "\\Entries";

                    // Get the subkeys in that config key (each is a Category at this level)
                    string[] subKeyStrs = Cfg.GetSubKeyNames(entryCfgKey);

                    // Iterate through the Category keys, looking up their titles, featching each entry
                    foreach (string catgKeyStr in subKeyStrs)
                    {
                        // Iterate through the title keys
                        string titleKeyName = entryCfgKey + "\\" + catgKeyStr;

                        string[] titleKeyStrs = Cfg.GetSubKeyNames(titleKeyName);

                        foreach (string titleKeyStr in titleKeyStrs)
                        {
                            // Finally we have everything we need to construct the ManifestEntry
                            IManifestEntry entryA = CreateManifestEntryFmKey(entryCfgKey, catgKeyStr, titleKeyStr);

                            // Look up the entry by title in the other manifest
                            IManifestEntry entryB = GetEntry(manifestB, entryA.ISoftwareID.Title);

                            // If the entry doesn't exist in B, then it is only in A, so add it
                            if (entryB == null)
                            {
                                if(AOnlyEntries == null)
                                    AOnlyEntries = new List<IManifestEntry>();

                                AOnlyEntries.Add(entryA);
                            }
                            else
                            {
                                // If the entry does exists in the other manifest, then determine if they
                                // are different.  If they are, then add a ManifestEntryDifference to
                                // ManifestDifferences.
                                if (((SoftwareID)entryA.ISoftwareID).Compare(entryA.ISoftwareID, entryB.ISoftwareID) != 0)
                                {
                                    if (manifestDifferences == null)
                                        manifestDifferences = new List<IManifestEntryDifference>();

                                    manifestDifferences.Add(new ManifestEntryDifference(entryA, entryB) as IManifestEntryDifference);
                                }
                            }
                        }
                    }

                    // Compare B to A
                    // Iterate through all entries in B adding those that are only in B to the list
                    // of BOnlyEntries

                    // Get the location in the given manifest file in which the entries are kept.
                    cfgKeyForManifest = ConvertManifestTypeToCfgKey(manifestB);
                    entryCfgKey = cfgKeyForManifest + "\\Entries";

                    // Get the subkeys in that config key (each is a Category at this level)
                    subKeyStrs = null;
                    subKeyStrs = Cfg.GetSubKeyNames(entryCfgKey);

                    // Iterate through the Category keys, looking up their titles, featching each entry
                    foreach (string catgKeyStr in subKeyStrs)
                    {
                        // Iterate through the title keys
                        string titleKeyName = entryCfgKey + "\\" + catgKeyStr;

                        string[] titleKeyStrs = Cfg.GetSubKeyNames(titleKeyName);

                        foreach (string titleKeyStr in titleKeyStrs)
                        {
                            // Finally we have everything we need to construct the ManifestEntry
                            IManifestEntry entryB = CreateManifestEntryFmKey(entryCfgKey, catgKeyStr, titleKeyStr);

                            // Look up the entry by title in the other manifest
                            IManifestEntry entryA = GetEntry(manifestA, entryB.ISoftwareID.Title);

                            // If the entry doesn't exist in A, then it is only in B, so add it
                            if (entryA == null)
                            {
                                if (BOnlyEntries == null)
                                    BOnlyEntries = new List<IManifestEntry>();

                                BOnlyEntries.Add(entryB);
                            }
                        }
                    }

                    DealWithRBMAlarm(manifestA, manifestB, AOnlyEntries, BOnlyEntries, manifestDifferences);

                    return manifestDifferences;
                }
                finally
                {
                    UnLockManifest();
                }
            }
            catch (Exception e)
            {
                LoggingHelper.LogErr("Exception caught in GetDifferences: " + e.ToString());
                throw e;
            }
        }


        /// <summary>
        /// Comparing a manifest in an arbitrary path is not supported; this always
        /// returns null and sets both output lists to null.
        /// </summary>
        /// <param name="manifestAPath">The file path to the first external manifest in which to check for differences</param>
        /// <param name="manifestB">The second manifest, which must be one of the specified constants.</param>
        /// <param name="AOnlyEntries">Entries that are in fmManifest but not in toManifest.</param>
        /// <param name="BOnlyEntries">Entries that are in toManifest but not in fmManifest.</param>
        /// <returns>null</returns>
        public List<IManifestEntryDifference> GetDifferences(string manifestAPath, ManifestType manifestB,
                                                             out List<IManifestEntry> AOnlyEntries,
                                                             out List<IManifestEntry> BOnlyEntries)
        {
            AOnlyEntries = null;
            BOnlyEntries = null;
            return null;
        }

        /// <summary>
        /// Get the manifest Entry in the specified ManifestType identified by the title.
        /// If the specified Manifest does not exist, or the title is null or empty, or
        /// there is no entry that matches the title return null.
        /// Return null, or a valid reference to an IManifestEntry instance.
        /// </summary>
        /// <param name="manifestType">The manifest to query for a particular Entry.</param>
        /// <param name="title">The title of the desired Entry.</param>
        /// <returns>
        /// null, or a valid reference to an IManifestEntry instance.
        /// </returns>
        public IManifestEntry GetEntry(ManifestType manifestType, string title)
        {
            if (!Enabled) return null;

            try
            {
                LockManifest();

                try
                {
                    // If the Manifest does not exist, return null.
                    if (!(ManifestExists(manifestType)))
                    {
                        return null;
                    }

                    // Make a list of the keys in Entries (each key should be a catg string)

                    // Get the location in the given manifest file in which the entries are kept.
                    string cfgKeyForManifest = ConvertManifestTypeToCfgKey(manifestType);
                    string entryCfgKey = cfgKeyForManifest + "\\" + CfgSet.Entries;

                    // Get the subkeys in that config key (each is a Category at this level)
                    string[] catgKeyStrs = Cfg.GetSubKeyNames(entryCfgKey);

                    // Iterate through the Category keys, looking up their titles, featching each entry
                    foreach (string catgKeyStr in catgKeyStrs)
                    {
                        // Iterate through the title keys
                        string titleKeyName = entryCfgKey + "\\" + catgKeyStr;

                        string[] titleKeyStrs = Cfg.GetSubKeyNames(titleKeyName);

                        foreach (string titleKeyStr in titleKeyStrs)
                        {
                            // if the title key is the title, return it
                            if (String.Compare(titleKeyStr, title, true) == 0)
                            {
                                // Finally we have everything we need to construct the ManifestEntry
                                return CreateManifestEntryFmKey(entryCfgKey, catgKeyStr, titleKeyStr);
                            }
                        }
                    }
                    return null;
                }
                finally
                {
                    UnLockManifest();
                }
            }
            catch (Exception e)
            {
                LoggingHelper.LogErr("Exception caught in GetEntry: " + e.ToString());
                throw e;
            }
        }

        // Try to create a ManifestEntry from what is in Cfg at the entryKey, catgKey, titleKey
        internal IManifestEntry CreateManifestEntryFmKey(string entryKey, string catgKey, string titleKey)
        {
            ISoftwareID swID = new SoftwareID(titleKey);

            // Handle "Version"
            string versionKey = entryKey + "\\" + catgKey + "\\" + titleKey;

            string version = Cfg.GetString(versionKey, VersionConfigName, "");
            if (!string.IsNullOrEmpty(version))
            {
                // The VersionType in Cfg (a string) determines how the Version gets set.
                // If the versionKey didn't exist, then so can't this Cfg value, but it
                // is now required.
                string versionType = Cfg.GetString(versionKey, VersionTypeConfigName, "");
                if (String.IsNullOrEmpty(versionType))
                {
                    string msg = "Manifest Entry has a Version, but not a VersionType: " + "Entry = " + versionKey + ", Version (as a string) = " + version;
                    LoggingHelper.LogErr(msg);
                    throw new Exception(msg);
                }
                else
                {
                    VersionType vt = (VersionType)Enum.Parse(typeof(VersionType), versionType, true);

                    switch (vt)
                    {
                        // This happens when there is a Version in Cfg, but the VersionType
                        // is NA
                        case VersionType.NA:
                            {
                                string msg = "Manifest Entry has a Version, but a VersionType of \"NA\": " + "Entry = " + versionKey + ", Version (as a string) = " + version;
                                LoggingHelper.LogErr(msg);
                                throw new Exception(msg);
                            }
                        case VersionType.String:
                            {
                                swID.Version = version;
                                break;
                            }
                        case VersionType.Decimal:
                            {
                                swID.Version = Decimal.Parse(version);
                                break;
                            }
                        case VersionType.DateTime:
                            {
                                swID.Version = DateTime.Parse(version);
                                break;
                            }
                    }
                }
            }
            // Handle "VersionStr"
            string versionStr = Cfg.GetString(versionKey, VersionStrConfigName, "");
            if (!string.IsNullOrEmpty(versionStr))
            {
                swID.VersionStr = versionStr;
            }

            string displayNameOverride = Cfg.GetString(versionKey, DisplayNameOverrideName, "");
            if (!string.IsNullOrEmpty(displayNameOverride))
            {
                swID.DisplayNameOverride = displayNameOverride;
            }

            string classification = Cfg.GetString(versionKey, ClassificationName, "");
            if (!string.IsNullOrEmpty(classification))
            {
                swID.Classification = classification;
            }

            // Handle the rest of the members of ManifestEntry
            ManifestEntry entry = new ManifestEntry(swID);
            entry.Category = (Category)Enum.Parse(typeof(Category), catgKey, true);

            // Handle "InstallMediaName"
            string mediaName = Cfg.GetString(versionKey, InstallMediaNameConfigName, "");
            if (!string.IsNullOrEmpty(mediaName))
            {
                entry.InstallMediaName = mediaName;
            }

            //Handle "InstallMechanism"
            string instlMechanism = Cfg.GetString(versionKey, InstallMechanismConfigName, "");
            if (!string.IsNullOrEmpty(instlMechanism))
            {
                entry.InstallMechanism = (InstallMechanism)Enum.Parse(typeof(InstallMechanism), instlMechanism, true);
            }

            // Handle "RetainOnUpgrade"
            // This cfg value is required, so throw if it doesn't exist.
            if (! Cfg.IsValidBool(versionKey, RetainOnUpgradeConfigName))
            {
                string msg = "Manifest Entry does not have a value for " + RetainOnUpgradeConfigName + " : Entry = " + versionKey;
                LoggingHelper.LogErr(msg);
                throw new Exception(msg);
            }
            else
            {
                entry.RetainOnUpgrade = Cfg.GetBool(versionKey, RetainOnUpgradeConfigName);
            }

            // Handle "AssociatedData"
            entry.AssociatedData = CreateAssociatedDataForDictionary(Cfg.GetString(versionKey, AssociatedDataConfigName, ""));

            return entry;
        }

        /// <summary>
        /// Get the IsUpgradeInProgress state
        /// </summary>
        public bool IsUpgradeInProgress
        {
            get
            {
                return ManifestExists(ManifestType.Reference);
            }
        }

        /// <summary>
        /// Merging is not supported for the software manifest; this does nothing.
        /// </summary>
        /// <param name="catgExcludeFilter">Categories to exclude from removal during "Merge."</param>
        /// <param name="sourceManifest">The manifest to get merge candidates from.</param>
        /// <param name="targetManifestType">The manifest that is set to the merged results.</param>
        public void MergeDifferences(List<Category> catgExcludeFilter,
                                     ManifestType sourceManifest,
                                     ManifestType targetManifestType)
        {
            return;
        }

        /// <summary>
        /// Merging from a manifest in an arbitrary path is not supported for the
        /// software manifest; this does nothing.
        /// </summary>
        /// <param name="catgExcludeFilter">Categories to exclude from removal during "Merge."</param>
        /// <param name="sourceManifestPath">The manifest to get merge candidates from.</param>
        /// <param name="targetManifestType">The manifest that is set to the merged results.</param>
        public void MergeDifferences(List<Category> catgExcludeFilter,
                                     string sourceManifestPath,
                                     ManifestType targetManifestType)
        {
            return;
        }

        /// <summary>
        /// Clear the Current Manifest and set the Reference Manifest to a copy
        /// of the Safe Manifest.
        /// This should be called at the beginning of an Upgrade operation.
        /// Always leaves the Current Manifest and Reference Manifest in existence.
        /// NOTE: this used to be the only time the current went away, but it is also
        /// done now when the last entry is removed from the manifest.
        /// </summary>
        public void PrepareForUpgrade()
        {
            if (!Enabled) return;

            try
            {
                LockManifest();

                try
                {
                    UpdateDeviceHistoryLog("Prepare For Upgrade Start");

                    // Create the reference and delete the current manifest
                    CreateManifest(ManifestType.Reference);
                    DeleteManifest(ManifestType.Current);

                    // Only snag the entries in "Safe" that are supposed to be retained on upgrade
                    if (ManifestExists(ManifestType.Safe))
                    {
                        // Handle the rest of the members of ManifestEntry
                        string cfgKey = ConvertManifestTypeToCfgKey(ManifestType.Safe) + "\\Entries";

                        // Get the subkeys in that config key (each is a Category at this level)
                        string[] catgKeyStrs = Cfg.GetSubKeyNames(cfgKey);

                        // Iterate through the Category keys, looking up their titles, featching each entry
                        foreach (string catgKeyStr in catgKeyStrs)
                        {
                            // Iterate through the title keys
                            string catgKeyName = cfgKey + "\\" + catgKeyStr;
                            string[] titleKeyStrs = Cfg.GetSubKeyNames(catgKeyName);

                            foreach (string titleKeyStr in titleKeyStrs)
                            {
                                string key = cfgKey + "\\" + catgKeyStr + "\\" + titleKeyStr;

                                // This entry is required
                                if (!Cfg.IsValidBool(key, RetainOnUpgradeConfigName))
                                {
                                    string msg = "Manifest Entry does not have a value for " + RetainOnUpgradeConfigName + " : Entry = " + key;
                                    LoggingHelper.LogErr(msg);
                                    throw new Exception(msg);
                                }

                                // If the manifest entry is supposed to be carried forward in an upgrade, put it in the Reference Manifest
                                if (Cfg.GetBool(key, RetainOnUpgradeConfigName))
                                {
                                    // Finally we have everything we need to construct the ManifestEntry
                                    IManifestEntry entry = CreateManifestEntryFmKey(cfgKey, catgKeyStr, titleKeyStr);

                                    // Insert the manifestEntry into the reference manifest
                                    UpdateEntry(ManifestType.Reference, entry);
                                }
                            }
                        }
                    }
                }
                finally
                {
                    UnLockManifest();
                    UpdateDeviceHistoryLog("Prepare For Upgrade End");
                }
            }
            catch (Exception e)
            {
                UpdateDeviceHistoryLog("Prepare For Upgrade Error, Manifests may be invalid");
                LoggingHelper.LogErr("Exception caught in PrepareForUpgrade: " + e.ToString());
                throw e;
            }
        }

        /// <summary>
        /// Remove all entries from all manifests that are the specified category.
        /// </summary>
        /// <param name="category">Remove all Entries in this Category.</param>
        public void RemoveEntriesByCategory(Category category, List<string>titleExcludeFilter)
        {
            if (!Enabled) return;

            try
            {
                LockManifest();

                try
                {
                    // - If Upgrade is in progress, remove only from the Reference manifest.
                    // - Else, remove from both the Current and Safe manifests.
                    if (IsUpgradeInProgress)
                    {
                        RemoveEntriesByCategory(ManifestType.Reference, category, titleExcludeFilter);
                    }
                    else
                    {
                        RemoveEntriesByCategory(ManifestType.Current, category, titleExcludeFilter);
                        RemoveEntriesByCategory(ManifestType.Safe, category, titleExcludeFilter);
                    }
                }
                finally
                {
                    UnLockManifest();
                }
            }
            catch (Exception e)
            {
                LoggingHelper.LogErr("Exception caught in RemoveEntriesByCategory: " + e.ToString());
                throw e;
            }

        }

        /// <summary>
        /// If the located entry is in the Release Manifest, remove it from the
        /// Release Manifest.
        /// Titles are required to be unique.
        /// </summary>
        /// <param name="title">The Title of the Entry to remove.</param>
        public void RemoveEntry(string title)
        {
            if (!Enabled) return;

            try
            {
                LockManifest();

                try
                {
                    // - If Upgrade is in progress, remove only from the Reference manifest.
                    // - Else, remove from both the Current and Safe manifests.
                    if (IsUpgradeInProgress)
                    {
                        RemoveEntry(ManifestType.Reference, title);
                    }
                    else
                    {
                        RemoveEntry(ManifestType.Current, title);
                        RemoveEntry(ManifestType.Safe, title);
                    }
                }
                finally
                {
                    UnLockManifest();
                }
            }
            catch (Exception e)
            {
                LoggingHelper.LogErr("Exception caught in RemoveEntry: " + e.ToString());
                throw e;
            }
        }

        /// <summary>
        /// Copy the Manifest from the fmManifest to the toManifest, replacing any
        /// existing manifest.
        /// </summary>
        /// <param name="fmManifest">The manifest to copy.</param>
        /// <param name="toManifest">The manifest to receive the copy.</param>
        public void ReplaceManifest(ManifestType fmManifest, ManifestType toManifest)
        {
            if (!Enabled) return;

            try
            {
                LockManifest();

                try
                {
                    UpdateDeviceHistoryLog("Manifest Replacement Start," + fmManifest.ToString() +
                        " replaces " + toManifest.ToString());

                    if (!ManifestExists(fmManifest))
                    {
                        // Return here and not in one of the catch blocks because we will get into the
                        // finaly block just the same.
                        DeleteManifest(toManifest, true);
                        return;
                    }

                    // Create the manifest if it doesn't exist
                    CreateManifest(toManifest);

                    // Handle the rest of the members of ManifestEntry
                    string cfgKey = ConvertManifestTypeToCfgKey(fmManifest) + "\\Entries";

                    // Get the subkeys in that config key (each is a Category at this level)
                    string[] catgKeyStrs = Cfg.GetSubKeyNames(cfgKey);

                    // Iterate through the Category keys, looking up their titles, featching each entry
                    foreach (string catgKeyStr in catgKeyStrs)
                    {
                        // Iterate through the title keys
                        string catgKeyName = cfgKey + "\\" + catgKeyStr;
                        string[] titleKeyStrs = Cfg.GetSubKeyNames(catgKeyName);

                        foreach (string titleKeyStr in titleKeyStrs)
                        {
                            // Finally we have everything we need to construct the ManifestEntry
                            IManifestEntry entry = CreateManifestEntryFmKey(cfgKey, catgKeyStr, titleKeyStr);

                            // Insert the manifestEntry into the toManifest
                            UpdateEntry(toManifest, entry);
                        }
                    }
                }
                finally
                {
                    // Deal with RBM 29-1 for the Current/Safe area.
                    if (toManifest == ManifestType.Current || toManifest == ManifestType.Safe)
                    {
                        List<IManifestEntry> AOnlyEntries;
                        List<IManifestEntry> BOnlyEntries;

                        if (!ManifestExists(fmManifest))
                        {
                            DealWithRBMAlarm(ManifestType.Current, ManifestType.Safe, null, null, null);
                        }
                        else
                        {
                            GetDifferences(ManifestType.Current, ManifestType.Safe, out AOnlyEntries, out BOnlyEntries);
                        }
                    }

                    UnLockManifest();
                    UpdateDeviceHistoryLog("Manifest Replacement End," + fmManifest.ToString() +
                            " replaced " + toManifest.ToString());
                }
            }
            catch (Exception e)
            {
                UpdateDeviceHistoryLog("Manifest Replacement Error," + fmManifest.ToString() +
                            " may or may not have replaced " + toManifest.ToString());
                LoggingHelper.LogErr("Exception caught in ReplaceManifest: " + e.ToString());
                throw e;
            }
        }

        /// <summary>
        /// Replacing a manifest from a manifest path is not supported; this does nothing.
        /// </summary>
        /// <param name="fmManifestPath">The path to the manifest to copy.</param>
        /// <param name="toManifestType">The manifest to receive the copy.</param>
        public void ReplaceManifest(string fmManifestPath, ManifestType toManifestType)
        {
            return;
        }

        /// <summary>
        /// Copies the Reference Manifest to the Safe Manifest and deletes the
        /// Reference Manifest.  This should be called under two conditions: 
        /// - when the Upgrade completes successfully, and
        /// - when the Upgrade does not complete and is backed out of.
        /// Note that is no-op in the WhatsNext Upgrade case in which some
        /// already-installed upgrade packages need to be canceled.  In this case, both
        /// Upgrades may be in progress at once.
        /// UpgradeComplete() requires true if the upgrade was cancelled.
        /// NOTE: the CD-based initial-install Upgrade Package flow is a special
        /// case upgrade in which updates to the Current and Safe manifests take place
        /// at two points in the completed Upgrade.  This push through the Upgrade
        /// simply performs the same on the Safe as on the Current manifest.  However,
        /// the CD-based Upgrade is the only case in which the Upgrade part of the
        /// updates are made to the Safe manifest.
        /// </summary>
        public void UpgradeComplete(bool bUgradeCancelled)
        {
            if (!Enabled) return;

            try
            {
                LockManifest();

                try
                {
                    if (!IsUpgradeInProgress)
                    {
                        string msg = "UpgradeComplete was called when an upgrade was NOT in progress.";
                        LoggingHelper.LogErr(msg);
                        throw new Exception(msg);
                    }

                    UpdateDeviceHistoryLog("Upgrade Complete Start, upgrade was" + (bUgradeCancelled ? " " : " not ") + "cancelled");

                    // Copy the reference to the safe manifest unless the upgrade was cancelled.
                    if (!bUgradeCancelled)
                    {
                        ReplaceManifest(ManifestType.Reference, ManifestType.Safe);
                    }

                    // Delete the reference manifest
                    DeleteManifest(ManifestType.Reference);
                }
                finally
                {
                    UnLockManifest();
                    UpdateDeviceHistoryLog("Upgrade Complete End, upgrade was" + (bUgradeCancelled ? " " : " not ") + "cancelled");
                }
            }
            catch (Exception e)
            {
                UpdateDeviceHistoryLog("Upgrade Complete Error, Manifests may be invalid");
                LoggingHelper.LogErr("Exception caught in UpgradeComplete: " + e.ToString());
                throw e;
            }
        }

        /// <summary>
        /// If the ManifestType is upgradeable (Not the Safe Manifest), insert or update
        /// the specified ManifestEntry in the ManifestType.  This means check for the
        /// existence of the ISoftwareID Title and replace it if it is there or add it
        /// if it is not there already.
        /// Creates the manifest if it doesn't exist before updating it.
        /// </summary>
        /// <param name="entry">The entry to update</param>
        public void UpdateEntry(IManifestEntry entry)
        {
            if (!Enabled) return;

            try
            {
                LockManifest();

                try
                {
                    if (IsUpgradeInProgress)
                    {
                        // If an entry exists in the Reference manifest with the same title,
                        // update its InstallMechanism and InstallMediaName members to match
                        // the ones in Reference.

                        // For certain items in the Release Manifest, which consists of all
                        // software Entries whether installed or uninstalled, an Upgrade
                        // process will have the responsibility to update the location that
                        // upgrade packages would be installed.  This is how the responsibility works.

                        // Before every Upgrade, the SoftwareManifestMgr chooses which items
                        // from the current Release Manifest to copy to the Reference Manifest.
                        // An Upgrade process (either WhatsNext or CD-driven) may then choose to
                        // update certain items in the copy of the release manifest in the Reference
                        // Manifest.
                        // The two changes (2 switched on by the user) that an upgrade process may
                        // make when it does update a copy of an item in the Release Manifest located
                        // in the Reference Manifest are:
                        // - the InstallMechanismn and
                        // - the InstallMediaNamae, i.e. file name.
                        // At the conclusion of an Upgrade that succeeds, these updated entries will be
                        // copied by SoftwareManifestManager from the Reference Manifest into the
                        // Release Manifest.
                        // The Category and everything else related to the order of operations stay
                        // the same between the two manifests.

                        // Select the Entry from the Reference Manifest with the same Title as this one
                        IManifestEntry refEntry = GetEntry(ManifestType.Reference, entry.ISoftwareID.Title);

                        // If there is an entry in Reference with the same title, update this one's
                        // InstallMechanism and InstallMediaName members to the value in the refEntry.
                        if (refEntry != null)
                        {
                            entry.InstallMechanism = refEntry.InstallMechanism;
                            entry.InstallMediaName = refEntry.InstallMediaName;
                        }

                        // Update the reference manifest
                        UpdateEntry(ManifestType.Reference, entry);
                    }
                    else
                    {
                        UpdateEntry(ManifestType.Safe, entry);
                    }

                    // Update the current manifest always
                    UpdateEntry(ManifestType.Current, entry);
                }
                finally
                {
                    UnLockManifest();
                }
            }
            catch (Exception e)
            {
                LoggingHelper.LogErr("Exception caught in UpgradeEntry: " + e.ToString());
                throw e;
            }
        }
        
        #endregion

        #region Internal implementation

        /// <summary>
        /// Update the entry, the manifestType manifest.
        /// The passed in ManifestEntry completely (and imperfectly handles the
        /// problem that a RetainOnUpgrade flag with a value of false makes the
        /// key rarely exist; if this is the case, we just always set this flag
        /// before we create the entry.
        /// </summary>
        /// <param name="entry">The entry to insert into the manifest.</param>
        /// <param name="manifestType">The manifest to receive the entry.</param>
        internal void UpdateEntry(ManifestType manifestType, IManifestEntry entry)
        {
            // If the manifest doesn't exist, create it.
            if (!ManifestExists(manifestType))
            {
                CreateManifest(manifestType);
            }

            bool bPropertiesOrVersionChanged = false;

            // Before overwriting the Entry, make sure to clean for the case that the title was changed
            IManifestEntry me = GetEntry(manifestType, entry.ISoftwareID.Title);
            string cfgKeyForEntry = (ConvertManifestTypeToCfgKey(manifestType)) + "\\"
                + CfgSet.Entries + "\\" + entry.Category.ToString() + "\\" + entry.ISoftwareID.Title;
            if (me != null)
            {
                // If the entry already exists, but it exists in a different category, throw an exception
                if (me.Category != entry.Category)
                {
                    string msg = "Failed to add an entry " + cfgKeyForEntry + " because an entry already exists with this title in a different category " + me.Category
                        + ". Titles are required to be unique, even across category boundaries.";
                    LoggingHelper.LogErr(msg);
                    throw new Exception(msg);
                }
                else
                {
                    // Cleanup the entry - either the title was changed, or the entry is being updated.
                    // Either way, do the following:
                    // Set whether we should log to the DHL because we changed something.
                    bPropertiesOrVersionChanged = (((SoftwareID)entry.ISoftwareID).Compare(entry.ISoftwareID, me.ISoftwareID) == 0);

                    string cfgKeyForOldEntry = (ConvertManifestTypeToCfgKey(manifestType)) + "\\"
                        + CfgSet.Entries + "\\" + me.Category.ToString() + "\\" + me.ISoftwareID.Title;

                    Cfg.DeleteKey(cfgKeyForOldEntry);
                }
            }

            // Create the new key for the entry
            Cfg.SetString(cfgKeyForEntry, VersionConfigName, (entry.ISoftwareID.Version == null? null: entry.ISoftwareID.Version.ToString()));
            Cfg.SetString(cfgKeyForEntry, VersionTypeConfigName, entry.ISoftwareID.VersionType.ToString());
            Cfg.SetString(cfgKeyForEntry, VersionStrConfigName, entry.ISoftwareID.VersionStr);
            Cfg.SetString(cfgKeyForEntry, InstallMechanismConfigName, entry.InstallMechanism.ToString());
            Cfg.SetString(cfgKeyForEntry, InstallMediaNameConfigName, entry.InstallMediaName);
            Cfg.SetBool(cfgKeyForEntry, RetainOnUpgradeConfigName, entry.RetainOnUpgrade);
            Cfg.SetString(cfgKeyForEntry, AssociatedDataConfigName, CreateAssociatedDataForCfg(entry.AssociatedData));
            Cfg.SetString(cfgKeyForEntry, DisplayNameOverrideName, entry.ISoftwareID.DisplayNameOverride);
            Cfg.SetString(cfgKeyForEntry, ClassificationName, entry.ISoftwareID.Classification);

            // Update the manifest attribute and log a message when a new entry is
            // added to the Current Manifest due to anything other than an upgrade.
            // If the upgrade is happening, the UpgradeComplete() method takes care
            // of updating and logging the manifest.
            // If only the properties were changed, we don't want to generate a false "new" message
            // so don't log, just update the manifest.

            if ((manifestType == ManifestType.Current) && !bPropertiesOrVersionChanged)
            {
                UpdateDeviceHistoryLog("Entry Added," + entry.DevHistoryLogString);
                UpdateManifestAttributes();
            }
        }

        /// <summary>
        /// Remove the entry located by title from the given manifest.
        /// </summary>
        /// <param name="title">The title key for the entry to remove.</param>
        internal void RemoveEntry(ManifestType manifestType, string title)
        {
            IManifestEntry entry = null;

            // Insure the manifest and entry exists.
            if (!ManifestExists(manifestType) || (entry = GetEntry(manifestType, title)) == null)
            {
                return;
            }

            // Remove the entry.
            string sKeyForEntry = (ConvertManifestTypeToCfgKey(manifestType)) + "\\"
                        + CfgSet.Entries + "\\" + entry.Category.ToString() + "\\" + entry.ISoftwareID.Title;
            Cfg.DeleteKey(sKeyForEntry);

            // If we are removing an entry from the release manifest, update the manifest
            // attribute and write a log message.  If we are removing an entry from either
            // the Safe or Reference manifests (which can happen within this code path or in
            // an upgrade situation, then do not log that message or update the manifest.
            // UpgradeComplete() takes care of the log and manifest updates post-upgrade.
            if (manifestType == ManifestType.Current)
            {
                UpdateDeviceHistoryLog("Entry Removed," + entry.DevHistoryLogString);
                UpdateManifestAttributes();
            }
        }

        /// <summary>
        /// Remove all Entries currently having the category category from the passed in manifest.
        /// titleExcludeFilter is a list of titles that are to be skipped and hence retained.
        /// </summary>
        /// <param name="manifestType">The ManifestType to affect.</param>
        /// <param name="category">The Category to remove.</param>
        /// <param name="titleExcludeFilter">Titles to retain.</param>
        internal void RemoveEntriesByCategory(ManifestType manifestType,
                                              Category category,
                                              List<string> titleExcludeFilter)
        {
            // If the manifest doesn't exist, just return
            if (!ManifestExists(manifestType))
            {
                return;
            }

            string msg = null;

            // Lookup tthe Entries for this category.
            string cfgKeyForEntries = ConvertManifestTypeToCfgKey(manifestType) +
                                                                  "\\" +
                                                                  CfgSet.Entries +
                                                                  "\\" +
                                                                  category.ToString();

            string[] titleKeys = Cfg.GetSubKeyNames(cfgKeyForEntries);
            foreach (string title in titleKeys)
            {
                // Remove the entry if it doesn't contain the title in its exclude list
                if (titleExcludeFilter != null && titleExcludeFilter.Count !=0 && EnumerableExtensions.Contains(titleExcludeFilter, title, true))
                {
                    msg = "RemoveEntriesByCategory: Skipping " + title;
                    LoggingHelper.LogInfo(msg);
                }
                else
                {
                    msg = "RemoveEntriesByCategory: Removing " + title;
                    LoggingHelper.LogInfo(msg);
                    RemoveEntry(manifestType, title);
                }
            }
        }

        /// <summary>
        /// Create a string from the Dictionary of types
        /// - put alternating signed values in a string separated with a ; in a string,
        /// - since we are using this as a Cfg value, each key and value must be a
        /// - string and each value must have the format key=value[;key2=value2]*
        /// </summary>
        /// <param name="dictionary">The AssociatedData dictionary to serialize.</param>
        /// <returns>Returns a string containing a serialized version of it.</returns>
        private string CreateAssociatedDataForCfg(Dictionary<string, string> dictionary)
        {
            if (dictionary == null || dictionary.Count == 0)
                return null;

            string retVal = null;

            foreach (KeyValuePair<string, string> ele in dictionary)
            {
                if (retVal != null) retVal += ";";
                retVal = retVal + ele.Key + (ele.Value == null ? "" : "=" + ele.Value);
            }
            return retVal;
        }

        /// <summary>
        /// Convert a stringified version of a Dictionary into a Dictionary and return
        /// it.  The proper format must be:
        /// - "key=value[;key2=value2]*
        /// Return the new Dictionary or null if one is not passed in.
        /// </summary>
        /// <param name="assocDataAsStr">The dictionary in string form to convert.</param>
        /// <returns>Returns null or a new Dictionary.</returns>
        private Dictionary<string, string> CreateAssociatedDataForDictionary(string assocDataAsStr)
        {
            if (string.IsNullOrEmpty(assocDataAsStr))
                return null;

            // The stringVersion looks like:
            // - "key=value[;key2=value2]*
            string[] asdPairs = assocDataAsStr.Split(new char[] { ';' });
            Dictionary<string, string> retVal = new Dictionary<string, string>(asdPairs.Length);
            String[] pair;

            foreach (string pairStr in asdPairs)
            {
                pair = pairStr.Split(new char[] { '=' });
                if (pair.Length == 2)
                {
                    retVal.Add(pair[0], pair[1]);
                }
                else if (pair.Length == 1)
                {
                    // we couldn't split because it was just a key, not a key and a pair
                    retVal.Add(pair[0], null);
                }
            }
            return retVal;
        }

        internal static IAlarmHelper3 mAlarmHelper;
        internal IAlarmHelper3 IAlarmHelper
        {
            get
            {
                if (mAlarmHelper == null)
                {
                    mAlarmHelper = new AlarmHelper.AlarmHelper();
                    mAlarmHelper.Init(AlarmNameConst, AlarmNameConst, AlarmNameConst, this);
                }
                return mAlarmHelper;
            }
            set
            {
                mAlarmHelper = value;
            }
        }

        // This lock ensures that RBM doesn't turn the alarm off while the manifest is in
        // the middle of raising or updating the alarm with new or more instances.
        private Object mOutstandingRBMAlarmStateLock = new Object();

        /// <summary>
        /// Interpret the alarm being cleared.
        /// </summary>
        /// <param name="alarmId">The alarm being cleared</param>
        /// <param name="alarmChoice">The selection for the alarm being cleared</param>
        public void AlarmClearedCallback(string alarmId, string alarmChoice)
        {
            lock (mOutstandingRBMAlarmStateLock)
            {
                Cfg.SetBool(PrivateRootCfgKey, RBMHasOutstandingAlarm, false);
            }
        }

        /// <summary>
        /// Raise or clear the RBM alarm 29-1
        /// </summary>
        /// <param name="AOnlyEntries">Things installed in the safe area only</param>
        /// <param name="BOnlyEntries">Things installed in the current area only</param>
        /// <param name="sameEntries">Things installed both places but with higher versions, etc.</param>
        internal void DealWithRBMAlarm(ManifestType manifestA, ManifestType manifestB,
            List<IManifestEntry> AOnlyEntries,
            List<IManifestEntry> BOnlyEntries,
            List<IManifestEntryDifference> sameEntries)
        {
            if (!(manifestA == ManifestType.Safe && manifestB == ManifestType.Current) &&
                !(manifestA == ManifestType.Current && manifestB == ManifestType.Safe))
            {
                // We only operate on the A = Safe to B = Current and A = Current to B = Safe combos.
                return;
            }

            // The Entries that concern us will be the ones in the "other" direction.
            // A = Safe, B = Current => A = (installed but hasn't been booted since installation) = AOnlyEntries == prebooted
            // A = Current, B = Safe => A = (post upgrade but reboot has happened) = BOnlyEntries == postbooted
            List<IManifestEntry> concernedEntries = (manifestA == ManifestType.Safe) ? AOnlyEntries : BOnlyEntries;

            // Create an array of Alarm bag keys and bag values
            List<string> listBagKeys = new List<string>();
            List<object> listBagValues = new List<object>();

            // First, create the retBag members for the entries from concernedEntries
            int bagItemCounter = 0;
            if (concernedEntries != null && concernedEntries.Count > 0)
            {
                foreach (IManifestEntry me in concernedEntries)
                {
                    listBagKeys.Add(AlarmBagNamePrefixForSafeOnlyManifestEntries + ++bagItemCounter);
                    listBagValues.Add(CreateAlarmBagValueForEntry(me));
                }
            }

            // Second, create the retBag members for the entries from sameEntries (with the higher version and in the concerned area)
            if (sameEntries != null && sameEntries.Count > 0)
            {
                bagItemCounter = 0;
                foreach (IManifestEntryDifference mediff in sameEntries)
                {
                    IManifestEntry pickedEntry = null;

                    // Decide which one of the elements of the manifestEntryDifference we want and create a bag
                    // with just the one entry that matches the combination we are testing for.
                    if (manifestA == ManifestType.Safe && mediff.EntryAIsNewer)
                    {
                        // A == Safe so we want EntryA if it is EntryAIsNewer is true.
                        pickedEntry = mediff.EntryA;
                    }
                    else if (manifestB == ManifestType.Safe && !mediff.EntryAIsNewer)
                    {
                        // A == Current so we want EntryB if it is EntryAIsNewer is false.
                        pickedEntry = mediff.EntryB;
                    }
                    // If we didn't pick an entry, just go to the next iteration of the loop.
                    if (pickedEntry == null)
                        continue;

                    // Here is the part that is the same for both, so just use the pickedEntry object.
                    listBagKeys.Add(AlarmBagNamePrefixForSafeNewerManifestEntries + ++bagItemCounter);
                    listBagValues.Add(CreateAlarmBagValueForEntry(pickedEntry));
                }
            }

            bool bNeedRBMClearAlarm;
            lock (mOutstandingRBMAlarmStateLock)
            {
                // Decide if we need to raise or update the alarm with new entries.
                // Wait to decide whether to update an alarm we didn't raise until the
                // RBM alarm service reports back in case it has cleared the alarm out
                // from under us and is the one who needs to clear the NoneAreCleared flag.
                bool bNeedRBMAlarm = listBagKeys.Count > 0;

                // Decide whether we need to cover the corner case in which the alarm has been
                // raised, RBM has cleared the alarm out, then all differences are resolved
                // so we have to clear the alarm even though we didn't raise it.  In this
                // situation, after the upgrade is installed (close out the final message box)
                // the free manifest (the one that completed) is replaced with the safe manifest
                // and this call to DealWithRBMAlarm is called but the "toManifest" area has not
                // yet restarted and made a new current manifest and the test then looks up the
                // current and safe manifests and they are the same.
                bool bNoneAreCleared = Cfg.GetBool(PrivateRootCfgKey, RBMHasOutstandingAlarm, false);
                bool bRaisedRBMAlarm = false;
                if (listBagKeys.Count == 0 && bNoneAreCleared)
                {
                    bRaisedRBMAlarm = true;

                    // If no instance of the alarm is present, raise one so that it can be cleared.
                    if (IAlarmHelper.AlarmCount == 0)
                    {
                        bNeedRBMAlarm = true;
                    }
                }

                if (bNeedRBMAlarm)
                {
                    bool bCallSucceeded = false;
                    if (IAlarmHelper.AlarmCount > 0)
                    {
                        // We don't get in here unless the configSet changes were all consistently old
                        // or new.
                        if (listBagKeys.Count > 0)
                        {
                            bCallSucceeded = IAlarmHelper.UpdateAlarm("29-1", new string[] { "OK" }, listBagKeys.ToArray(), listBagValues.ToArray());
                        }
                    }
                    else
                    {
                        bCallSucceeded = IAlarmHelper.RaiseError("29-1", new string[] { "OK" }, listBagKeys.ToArray(), listBagValues.ToArray());
                    }
                    if (!bCallSucceeded)
                    {
                        string msg = String.Format("DealWIthRBMAlarm failed to raise or update an alarm.{0}",
                            bRaisedRBMAlarm ? "We were raising it so we could clear it." : "");
                        LoggingHelper.LogErr(msg);

                        return;
                    }
                    if (!bNoneAreCleared)
                    {
                        Cfg.SetBool(PrivateRootCfgKey, RBMHasOutstandingAlarm, true);
                    }
                }

                // Decide whether we also need to clear the alarm
                bool needToClear = (bRaisedRBMAlarm && IAlarmHelper.ClearAlarm("29-1"));
                if (needToClear)
                {
                    // Clear the flag for RBM alarm cleared if we know we don't have one outstanding.
                    Cfg.SetBool(PrivateRootCfgKey, RBMHasOutstandingAlarm, false);
                }
            }
        }

        // Given the entry create a string that can be used as a value in the RBM alarm bag.
        private string CreateAlarmBagValueForEntry(IManifestEntry entry)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("Category=" + entry.Category.ToString());
            sb.Append("|DisplayName=" + entry.ISoftwareID.DisplayableName);

            // Handle the 3 Version types
            switch (entry.ISoftwareID.VersionType)
            {
                case VersionType.String:
                    {
                        sb.Append("|Version=" + (String)entry.ISoftwareID.Version);
                        break;
                    }
                case VersionType.Decimal:
                    {
                        sb.Append("|Version=" + ((decimal)entry.ISoftwareID.Version).ToString());
                        break;
                    }
                case VersionType.DateTime:
                    {
                        sb.Append("|Version=" + ((DateTime)entry.ISoftwareID.Version).ToString());
                        break;
                    }
                default:
                    {
                        sb.Append("|Version=");
                        break;
                    }
            }

            sb.Append("|InstallMechanism=" + entry.InstallMechanism.ToString());
            sb.Append("|InstallMediaName=" + (String.IsNullOrEmpty(entry.InstallMediaName) ? "" : entry.InstallMediaName));

            return sb.ToString();
        }

        #endregion
    }
}
