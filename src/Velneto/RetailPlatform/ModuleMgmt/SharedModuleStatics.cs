/*
 * Keeps one module's descriptive, lifecycle and license data in the configuration store under a
 * single cfg key, and its data properties read and write straight through Cfg rather than holding
 * copies. A constructor either takes the key directly or creates a skeleton XML file and derives
 * the key from that file's path. Either way, InitFmCfg then computes the containing folder,
 * decides whether the record sits under the installed-modules location, and builds a ModuleItem
 * for each sub-key name. State combines the module's own deleted and expired dates with its items'
 * states. Licensing has two phases: TryGetLicenseOnLoad gets a license from a cached key or the
 * shared broker, and InitLicenseExpirationInfo derives the expiration action and date once per
 * instance, which LicenseIsValid and the expiration getters then read.
 */
using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.SoftwareManifest;
using Velneto.RetailPlatform.Licensing;
using Velneto.RetailPlatform.RpCommonCode;
using System.Text;
using System.Threading;
using System.IO;

namespace Velneto.RetailPlatform.ModuleMgmt
{
    #region ModuleData

    /// <summary>
    /// Holds no data fields of its own beyond the key, the item list and a few cached flags; nearly
    /// every public property is a live read or write against the config entry named by mCfgKey.
    /// </summary>
    public class ModuleData
    {
        /// <summary>
        /// Rebuilt as a fresh list on every InitFmCfg call. The ModuleItems setter swaps null for
        /// an empty list, so State and Validate can always iterate it.
        /// </summary>
        private List<ModuleItem> mModuleItems;

        /// <summary>
        /// Never null after InitFmCfg, because a null key becomes "". Every data property uses it
        /// as the config key, so changing it through CfgKey re-points all reads and writes.
        /// </summary>
        private string mCfgKey;

        /// <summary>
        /// The key's path with its first segment replaced by the qualified cfg-set location and its
        /// last segment dropped. TryGetLicenseOnLoad passes it to the license broker.
        /// </summary>
        private string mQualifiedFolderCfgFileIsIn;

        private IModule mIModule;

        /// <summary>
        /// Per-instance logger; every error raised through the module helper is passed this logger.
        /// </summary>
        private Logging.LoggingHelper mLog = new Logging.LoggingHelper(SharedModuleStatics.LOGGING_CATG);

        /// <summary>
        /// Static, so one broker is shared by every ModuleData instance. It is created lazily in
        /// the LicenseBroker getter, and that getter's setter replaces it for all instances at
        /// once.
        /// </summary>
        private static ILicenseBroker mLicenseBroker;

        /// <summary>
        /// Set in the finally of InitLicenseExpirationInfo, so license expiration data is derived
        /// at most once per instance, whether that attempt succeeded, failed or returned early.
        /// </summary>
        private bool mLicenseExpirationInfoInitDone = false;
        
        /// <summary>
        /// Computed in InitFmCfg. InitLicenseExpirationInfo does nothing unless this is true, so
        /// modules outside the installed-modules location never derive expiration info.
        /// </summary>
        private bool mModuleHasBeenInstalledOnSystem = false;

        /// <summary>
        /// Reset to null at the start of every TryGetLicenseOnLoad and filled only when the license
        /// came from the broker rather than from the cached key.
        /// </summary>
        public string NewlyAcquiredLicenseKey
        {
            get;
            private set;
        }

        /// <summary>
        /// Interlocked.Increment returns the new value, so the first instance gets 1 and
        /// constructors on different threads never share an ID.
        /// </summary>
        private static int msInstanceID = 0; // a number set for each instance of ModuleData -- just a nice ID to associate with log messages

        public int InstanceID
        {
            get;
            private set;
        }

        //public constructors

        public ModuleData(string cfgKey)
        {
            // The ID is taken before InitFmCfg, so it is already set for any logging that loading
            // might produce.
            InstanceID = Interlocked.Increment(ref msInstanceID);

            InitFmCfg(cfgKey);
        }

        /// <summary>
        /// Chains to the full constructor with both licensing flags false, so the skeleton file is
        /// written without the EncryptOnSave attribute.
        /// </summary>
        public ModuleData(string fullFileName, bool bOverwrite, string cfgKeyRoot) : this(fullFileName, bOverwrite, cfgKeyRoot, false, false) { }

        /// <summary>
        /// Same as the full constructor with bEncryptNonLicensable false; encryption then follows
        /// bIsLicensable alone.
        /// </summary>
        public ModuleData(string fullFileName, bool bOverwrite, string cfgKeyRoot, bool bIsLicensable) : this(fullFileName, bOverwrite, cfgKeyRoot, bIsLicensable, false) { }

        /// <summary>
        /// Makes sure the config file exists and then derives the cfg key from its path. Example:
        /// if cfgKeyRoot is "R" and its qualified set location is "D:\cfg\R", the file
        /// "D:\cfg\R\A\M1.xml" gives the key "R\A\M1".
        /// </summary>
        public ModuleData(string fullFileName, bool bOverwrite, string cfgKeyRoot, bool bIsLicensable, bool bEncryptNonLicensable)
        {
            InstanceID = Interlocked.Increment(ref msInstanceID);

            if (String.IsNullOrEmpty(fullFileName))
            {
                ArgumentException e = new ArgumentException("Null or empty filename passed in", "fileName");
                mLog.LogErr(e.ToString());
                throw e;
            }

            // An existing file is left alone unless bOverwrite is set. StreamWriter with append
            // false truncates, so overwriting discards all earlier content of the file.
            if (!File.Exists(fullFileName) || bOverwrite)
            {
                using (StreamWriter f = new StreamWriter(fullFileName, false))
                {
                    if (f == null)
                        throw new Exception("Couldn't get a SteamWriter for file " + fullFileName);

                    f.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
                    // Either flag turns on EncryptOnSave, so a licensable module's file is always
                    // marked for encryption.
                    if (bIsLicensable || bEncryptNonLicensable)
                        f.WriteLine("<Configuration EncryptOnSave=\"true\">");
                    else
                        f.WriteLine("<Configuration>");
                    f.WriteLine("</Configuration>");
                }
            }

            // The root's location is qualified the same way InitFmCfg qualifies it, so the text
            // replaced in the path matches the form used later when the folder is rebuilt.
            string cfgSetLocation = PathAccessor.Qualify(Cfg.CfgMgr.GetCfgSetLocation(cfgKeyRoot));

            // Both Replace calls are ordinal and replace every occurrence, so ".xml" or the
            // set-location text appearing elsewhere in the path would also be changed. The path
            // must start with the qualified location for the root to be substituted.
            string cfgKey = (fullFileName.Replace(cfgSetLocation, cfgKeyRoot)).Replace(".xml", "");

            // The licensable flag is written before InitFmCfg, and it is written even when the
            // file already existed and was not overwritten, so it always reflects this
            // constructor's argument.
            Cfg.SetBool(cfgKey, SharedModuleStatics.CFG_NAME_IS_LICENSABLE, bIsLicensable);

            InitFmCfg(cfgKey);
        }

        /// <summary>
        /// Setting the key runs InitFmCfg again, which rebuilds the items, folder and installed
        /// flag. The cached IModule and the license-expiration init flag are not reset here.
        /// </summary>
        public string CfgKey
        {
            get
            {
                return mCfgKey;
            }

            set
            {
                InitFmCfg(value);
            }
        }

        public string QualifiedFolderIAmIn
        {
            get
            {
                return mQualifiedFolderCfgFileIsIn;
            }
        }

        /// <summary>
        /// Returns MID, a space and the version, e.g. MID "ABC" and version 1.5 give "ABC 1.5". It
        /// also names the license config slot and the entity a license must match.
        /// </summary>
        public string UniqueID
        {
            get
            {
                if (String.IsNullOrEmpty(MID))
                {
                    // The unique-ID slot of the log format is filled with "null" instead of
                    // calling LogString, which would call back into this getter.
                    string exMsg = String.Format("UniqueID getter failed due to invalid data for module " + SharedModuleStatics.MODULE_LOG_STR,
                                                 String.IsNullOrEmpty(UIName) ? "null" : UIName,
                                                 String.IsNullOrEmpty(MID) ? "null" : MID,
                                                 "null",
                                                 VersionNumber.ToString(),
                                                 String.IsNullOrEmpty(ModuleType) ? "null" : ModuleType
                                                ) + " - " + SharedModuleStatics.CFG_NAME_MID + " is missing or empty";

                    SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(mLog, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA, exMsg);
                }
                
                return MID + " " + VersionNumber.ToString();
            }
        }

        public string SWManifestTitle
        {
            get
            {
                return UniqueID;
            }
        }

        /// <summary>
        /// Example: "ID=ABC 1.5,Sequence=" followed by the sequence date text, or nothing when
        /// there is no sequence ID. It goes through UniqueID, so an empty MID takes that getter's
        /// error path.
        /// </summary>
        public string DeviceHistoryLogString
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("ID={0},Sequence={1}", UniqueID, SequenceID.HasValue ? SequenceID.ToString() : "");
                return sb.ToString();
            }
        }

        /// <summary>
        /// Uses a single space when there is no sequence ID. It does not go through UniqueID, so an
        /// empty MID does not trigger that getter's error path here.
        /// </summary>
        public string PlatformVerLogString
        {
            get
            {
                return UIName + " / " + VersionNumber.ToString() + " / " + (SequenceID.HasValue ? SequenceID.ToString() : " ");
            }
        }

        /// <summary>
        /// Resolved lazily through the module helper on the first get and then cached. Setting null
        /// makes the next get resolve it again.
        /// </summary>
        public IModule IModule
        {
            get
            {
                if (mIModule == null)
                    mIModule = SharedModuleStatics.ModuleHelper.GetIModule(mLog, this);

                return mIModule;
            }
            set
            {
                mIModule = value;
            }
        }

        /// <summary>
        /// Precedence: a module-level deleted date wins, then a module-level expired date, then any
        /// ACTIVE item. After that come any INACTIVE item, any EXPIRED item, and all items DELETED;
        /// otherwise UNDEFINED. Example: items EXPIRED and DELETED give EXPIRED, and two DELETED
        /// items give DELETED.
        /// </summary>
        public SharedModuleStatics.State State
        {
            get
            {
                if (DeletedOnDate != null)
                {
                    return SharedModuleStatics.State.DELETED;
                }
                
                if (ExpiredOnDate != null)
                {
                    return SharedModuleStatics.State.EXPIRED;
                }

                int nNumModuleItemsInactive = 0;
                int nNumModuleItemsExpired = 0;
                int nNumModuleItemsDeleted = 0;

                // Returns as soon as one item is ACTIVE, so the counts are complete only when no
                // item is active.
                foreach(ModuleItem mi in mModuleItems)
                {
                    switch(mi.State)
                    {
                        case SharedModuleStatics.State.INACTIVE:
                            {
                                nNumModuleItemsInactive++;
                                break;
                            }
                        case SharedModuleStatics.State.EXPIRED:
                            {
                                nNumModuleItemsExpired++;
                                break;
                            }
                        case SharedModuleStatics.State.DELETED:
                            {
                                nNumModuleItemsDeleted++;
                                break;
                            }
                        case SharedModuleStatics.State.ACTIVE:
                            {
                                return SharedModuleStatics.State.ACTIVE;
                            }
                        default:
                            {
                                break;
                            }
                    }
                }

                if (nNumModuleItemsInactive > 0)
                {
                    return SharedModuleStatics.State.INACTIVE;
                }
                
                if (nNumModuleItemsExpired > 0)
                {
                    return SharedModuleStatics.State.EXPIRED; // partial expired
                }

                // An empty item list also reaches DELETED, since 0 deleted items equals a Count of
                // 0.
                if (nNumModuleItemsDeleted == mModuleItems.Count)
                {
                    return SharedModuleStatics.State.DELETED; // all module items are deleted
                }
                
                return SharedModuleStatics.State.UNDEFINED;
            }
        }

        /// <summary>
        /// Used inside the error messages of other members, so it must not fail while building one.
        /// </summary>
        public string LogString
        {
            get
            {
                string uniqueID = null;
                try
                {
                    // A failure from UniqueID, such as an empty MID, is swallowed here and shown
                    // as "null" in the text.
                    uniqueID = UniqueID;
                }
                catch { }
                
                string s = String.Format(SharedModuleStatics.MODULE_LOG_STR,
                                         String.IsNullOrEmpty(UIName) ? "null" : UIName,
                                         String.IsNullOrEmpty(MID) ? "null" : MID,
                                         String.IsNullOrEmpty(uniqueID) ? "null" : uniqueID,
                                         VersionNumber.ToString(),
                                         String.IsNullOrEmpty(ModuleType) ? "null" : ModuleType
                                        );

                return s;
            }
        }

        // true => does not require a license, or is licensable and the license has not expired
        public bool LicenseIsValid
        {
            // Non-licensable modules are always valid. Otherwise NOW or UNDEFINED means invalid
            // and NEVER means valid. With a missing date the result is invalid, and with a date
            // the license counts as valid only when comparing that date with now gives a positive
            // result.
            get
            {
                if (!IsLicensable)
                    return true;

                try
                {
                    InitLicenseExpirationInfo();

                    if (LicenseExpirationAction == SharedModuleStatics.ModuleActionType.NOW || LicenseExpirationAction == SharedModuleStatics.ModuleActionType.UNDEFINED)
                        return false;
                    else if (LicenseExpirationAction == SharedModuleStatics.ModuleActionType.NEVER)
                        return true;
                    else if (LicenseExpirationDate == null)
                        return false;
                    else
                        return DateTimeExtensions.CompareDateTimeAsStrings((DateTime)LicenseExpirationDate, DateTime.Now) > 0;
                }
                catch
                {
                    // Any failure, including the one InitLicenseExpirationInfo rethrows, counts as
                    // an invalid license rather than reaching the caller.
                    return false;
                }
            }
        }

        /// <summary>
        /// Resets the per-key state and reloads the items; this is the only place the folder, the
        /// installed flag and the item list are derived.
        /// </summary>
        private void InitFmCfg(string cfgKey)
        {
            mModuleItems = new List<ModuleItem>();

            mCfgKey = cfgKey == null ? "" : cfgKey;

            // An empty key leaves no items and an empty folder, and
            // mModuleHasBeenInstalledOnSystem keeps whatever value it had.
            if (mCfgKey.Length == 0)
            {
                mQualifiedFolderCfgFileIsIn = "";
                return;
            }

            // Example: "R\A\M1" splits into "R", "A" and "M1". If R's qualified location is "L",
            // the folder becomes "L\A". A key with no backslash yields an empty folder, because
            // the join then takes zero elements.
            string[] cfgKeyArray = mCfgKey.Split('\\');

            // fix up first item to be the fully qualified cfg key (for use when checking the provided folder name:  mQualifiedFolderCfgFileIsIn)
            string cfgSetLocation = PathAccessor.Qualify(Cfg.CfgMgr.GetCfgSetLocation(cfgKeyArray[0]));
            cfgKeyArray[0] = cfgSetLocation;
            mQualifiedFolderCfgFileIsIn = String.Join("\\", cfgKeyArray, 0, cfgKeyArray.Length - 1);

            string qualifiedModulesFolder = PathAccessor.Qualify(Cfg.CfgMgr.GetCfgSetLocation(SharedModuleStatics.CFG_ROOT_KEY_MODULES));

            // The two-argument String.Compare is case-sensitive, so two paths that differ only in
            // letter case do not count as installed.
            mModuleHasBeenInstalledOnSystem = String.Compare(cfgSetLocation, qualifiedModulesFolder) == 0;

            // now get all of the module items
            string modItemRoot = mCfgKey + "\\" + SharedModuleStatics.CFG_NAME_MODULE_ITEMS;
            // Each sub-key name under the key's module-items node becomes one ModuleItem, which
            // gets this instance and its logger.
            string[] miidSubKeyNames = Cfg.GetSubKeyNames(modItemRoot);

            foreach (string miidSubKeyName in miidSubKeyNames)
            {
                mModuleItems.Add(new ModuleItem(modItemRoot, miidSubKeyName, this, mLog));
            }
        }

        // -------- data properties

        public string MID
        {
            // Falls back to the configured default when the entry is absent. UniqueID, Validate
            // and the error messages all depend on this value.
            get
            {
                return Cfg.GetString(mCfgKey, SharedModuleStatics.CFG_NAME_MID, SharedModuleStatics.MODULE_DATA_DEFAULT_MID);
            }

            set
            {
                // Null or empty MIDs are rejected, because UniqueID and the license key slot are
                // built from the MID.
                if (String.IsNullOrEmpty(value))
                {
                    SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(mLog, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA, "Invalid data for file with mCfgKey = " + mCfgKey + " for module " + LogString + " - " + SharedModuleStatics.CFG_NAME_MID + " is trying to be set to a null or emtpy value");
                }

                Cfg.SetString(mCfgKey, SharedModuleStatics.CFG_NAME_MID, value.ToString());
            }
        }

        public string Retailer
        {
            get
            {
                return Cfg.GetString(mCfgKey, SharedModuleStatics.CFG_NAME_RETAILER, SharedModuleStatics.MODULE_DATA_DEFAULT_RETAILER);
            }

            set
            {
                // Null is stored as an empty string, so the setter never passes null to Cfg.
                value = value == null ? "" : value;
                Cfg.SetString(mCfgKey, SharedModuleStatics.CFG_NAME_RETAILER, value.ToString());
            }
        }

        public bool AllowLoadEvenIfNothingWillActivate
        {
            get
            {
                return Cfg.GetBool(mCfgKey, SharedModuleStatics.CFG_NAME_ALLOW_LOAD_EVEN_IF_NOTHING_WILL_ACTIVATE, SharedModuleStatics.MODULE_DATA_DEFAULT_ALLOW_LOAD_EVEN_IF_NOTHING_WILL_ACTIVATE);
            }

            set
            {
                Cfg.SetBool(mCfgKey, SharedModuleStatics.CFG_NAME_ALLOW_LOAD_EVEN_IF_NOTHING_WILL_ACTIVATE, value);
            }
        }
        public SharedModuleStatics.ModuleErrorStates Error
        {
            get
            {
                // The stored text is turned back into the enum by
                // ConvertStringToModuleErrorStatesEnum, which must also handle the empty string
                // written for None.
                string s = Cfg.GetString(mCfgKey, SharedModuleStatics.CFG_NAME_ERROR, SharedModuleStatics.MODULE_DATA_DEFAULT_ERROR_STR);
                return SharedModuleStatics.ModuleHelper.ConvertStringToModuleErrorStatesEnum(mLog, s);
            }

            set
            {
                // None is stored as an empty string rather than its enum name; any other value is
                // stored under its name.
                if (value.ToString().Equals(SharedModuleStatics.ModuleErrorStates.None.ToString()))  // just save off 'empty' if the value is None
                    Cfg.SetString(mCfgKey, SharedModuleStatics.CFG_NAME_ERROR, "");
                else
                    Cfg.SetString(mCfgKey, SharedModuleStatics.CFG_NAME_ERROR, value.ToString());
            }
        }

        public bool IsLicensable
        { 
            get
            {
                // Read from config on every call. The constructor, the license members and
                // MyLicenseCfgKeyName all branch on it, so changing it changes licensing behaviour
                // at once.
                return Cfg.GetBool(mCfgKey, SharedModuleStatics.CFG_NAME_IS_LICENSABLE, SharedModuleStatics.MODULE_DATA_DEFAULT_IS_LICENSABLE);
            }

            set
            {
                Cfg.SetBool(mCfgKey, SharedModuleStatics.CFG_NAME_IS_LICENSABLE, value);
            }
        }

        public decimal VersionNumber
        {
            get
            {
                string versionNumber = Cfg.GetString(mCfgKey, SharedModuleStatics.CFG_NAME_VERSION_NUM, SharedModuleStatics.MODULE_DATA_DEFAULT_VERSION_NUMBER_STR);
                // The default sentinel text skips parsing. Any other text goes to Decimal.Parse,
                // which throws on non-numeric text and, like the setter's ToString, depends on the
                // current culture, so values must be written and read under the same culture.
                return versionNumber == SharedModuleStatics.MODULE_DATA_DEFAULT_VERSION_NUMBER_STR ? SharedModuleStatics.MODULE_DATA_DEFAULT_VERSION_NUMBER : Decimal.Parse(versionNumber);
            }

            set
            {
                Cfg.SetString(mCfgKey, SharedModuleStatics.CFG_NAME_VERSION_NUM, value.ToString());
            }
        }

        public DateTime? SequenceID
        {
            get
            {
                string s = Cfg.GetString(mCfgKey, SharedModuleStatics.CFG_NAME_SEQUENCEID, SharedModuleStatics.MODULE_DATA_DEFAULT_DATE_TIME_STR);
                
                return SharedModuleStatics.ModuleHelper.ConvertStringToDateTime(mLog, s, SharedModuleStatics.CFG_NAME_SEQUENCEID, this);
            }

            set
            {
                // Null is rejected, because Validate requires a sequence ID and the log strings
                // include it.
                if (value == null)
                {
                    SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(mLog, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA, "Invalid data for file with mCfgKey = " + mCfgKey + " for module " + LogString + " - " + SharedModuleStatics.CFG_NAME_SEQUENCEID + " is trying to be set to a null or emtpy value");
                }

                // Stored with DateTime.ToString, so its format follows the current culture; the
                // getter's converter must read that same format.
                Cfg.SetString(mCfgKey, SharedModuleStatics.CFG_NAME_SEQUENCEID, ((DateTime)value).ToString());
            }
        }

        public string InstallMediaName
        {
            get
            {
                return Cfg.GetString(mCfgKey, SharedModuleStatics.CFG_NAME_INSTALL_MEDIA_NAME, SharedModuleStatics.MODULE_DATA_DEFAULT_INSTALL_MEDIA_NAME);
            }

            set
            {
                value = value == null ? "" : value;
                Cfg.SetString(mCfgKey, SharedModuleStatics.CFG_NAME_INSTALL_MEDIA_NAME, value);
            }
        }

        public InstallMechanism InstallMechanism
        {
            get
            {
                string s = Cfg.GetString(mCfgKey, SharedModuleStatics.CFG_NAME_INSTALL_MECHANISM, SharedModuleStatics.MODULE_DATA_DEFAULT_INSTALL_MECHANISM_STR);
                // The converter gets the config name and this instance as well as the text, so it
                // can name the field and the module if the text is bad.
                return SharedModuleStatics.ModuleHelper.ConvertStringToInstallMechanismEnum(mLog, s, SharedModuleStatics.CFG_NAME_INSTALL_MECHANISM, this);
            }

            set
            {
                Cfg.SetString(mCfgKey, SharedModuleStatics.CFG_NAME_INSTALL_MECHANISM, value.ToString());
            }
        }

        public SharedModuleStatics.FirstActivationAction FirstActivationAction
        {
            get
            {
                string s = Cfg.GetString(mCfgKey, SharedModuleStatics.CFG_NAME_FIRST_ACTIVATION_ACTION, SharedModuleStatics.MODULE_DATA_DEFAULT_FIRST_ACTIVATION_ACTION_STR);
                return SharedModuleStatics.ModuleHelper.ConvertStringToFirstActivationActionEnum(mLog, s, SharedModuleStatics.CFG_NAME_FIRST_ACTIVATION_ACTION, this);
            }

            set
            {
                // UNDEFINED may not be stored, though the getter can still return a converted
                // value for bad or missing text; Validate reads the getter to catch that.
                if (value == SharedModuleStatics.FirstActivationAction.UNDEFINED)
                {
                    SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(mLog, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA, "Invalid data for file with mCfgKey = " + mCfgKey + " for module " + LogString + " - " + SharedModuleStatics.CFG_NAME_FIRST_ACTIVATION_ACTION + " is trying to be set to undefined");
                }

                Cfg.SetString(mCfgKey, SharedModuleStatics.CFG_NAME_FIRST_ACTIVATION_ACTION, value.ToString());
            }
        }

        public SharedModuleStatics.ModuleActionType LicenseExpirationAction
        {
            get
            {
                // Reading the action first derives it from the cached license if that has not been
                // done on this instance yet. InitLicenseExpirationInfo writes through the setter.
                InitLicenseExpirationInfo();
                
                string s = Cfg.GetString(mCfgKey, SharedModuleStatics.CFG_NAME_LICENSE_EXPIRATION_ACTION, SharedModuleStatics.MODULE_DATA_DEFAULT_ACTION_TYPE_STR);
                return SharedModuleStatics.ModuleHelper.ConvertStringToActionEnum(mLog, s, SharedModuleStatics.CFG_NAME_LICENSE_EXPIRATION_ACTION, this);
            }

            set
            {
                Cfg.SetString(mCfgKey, SharedModuleStatics.CFG_NAME_LICENSE_EXPIRATION_ACTION, value.ToString());
            }
        }

        public List<ModuleItem> ModuleItems
        {
            get
            {
                return mModuleItems;
            }
            set
            {
                // Replacing the list does not write any config; the items keep their own keys.
                if (value == null)
                    mModuleItems = new List<ModuleItem>();
                else
                    mModuleItems = value;
            }
        }

        public string ModuleType
        {
            get
            {
                return Cfg.GetString(mCfgKey, SharedModuleStatics.CFG_NAME_MODULE_TYPE, SharedModuleStatics.MODULE_DATA_DEFAULT_MODULE_TYPE);
            }

            set
            {
                // An empty module type is rejected here and also by Validate, which checks the
                // stored value.
                if (String.IsNullOrEmpty(value))
                {
                    SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(mLog, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA, "Invalid data for file with mCfgKey = " + mCfgKey + " for module " + LogString + " - " + SharedModuleStatics.CFG_NAME_MODULE_TYPE + " is trying to be set to a null or emtpy value");
                }

                Cfg.SetString(mCfgKey, SharedModuleStatics.CFG_NAME_MODULE_TYPE, value);
            }
        }

        public string UIName
        {
            get
            {
                return Cfg.GetString(mCfgKey, SharedModuleStatics.CFG_NAME_UINAME, SharedModuleStatics.MODULE_DATA_DEFAULT_UINAME);
            }

            set
            {
                // Same rule as ModuleType: the UI name must be non-empty, and Validate checks it
                // again on load.
                if (String.IsNullOrEmpty(value))
                {
                    SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(mLog, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA, "Invalid data for file with mCfgKey = " + mCfgKey + " for module " + LogString + " - " + SharedModuleStatics.CFG_NAME_UINAME + " is trying to be set to a null or emtpy value");
                }

                Cfg.SetString(mCfgKey, SharedModuleStatics.CFG_NAME_UINAME, value);
            }
        }

        // ---------------------------- mutable data items

        public DateTime? ActivationDate
        {
            get
            {
                string s = Cfg.GetString(mCfgKey, SharedModuleStatics.CFG_NAME_ACTIVATION_DATE, SharedModuleStatics.MODULE_DATA_DEFAULT_DATE_TIME_STR);
                
                return SharedModuleStatics.ModuleHelper.ConvertStringToDateTime(mLog, s, SharedModuleStatics.CFG_NAME_ACTIVATION_DATE, this);
            }

            // Null is stored as the default date sentinel rather than removing the entry. The
            // other date setters below follow the same pattern, and ExpiredOnDate and
            // DeletedOnDate feed State.
            set
            {
                string s = (value == null ? SharedModuleStatics.MODULE_DATA_DEFAULT_DATE_TIME_STR : ((DateTime)value).ToString());
                Cfg.SetString(mCfgKey, SharedModuleStatics.CFG_NAME_ACTIVATION_DATE, s);
            }
        }

        public DateTime? LoadedOnDate
        {
            get
            {
                string s = Cfg.GetString(mCfgKey, SharedModuleStatics.CFG_NAME_LOADED_ON_DATE, SharedModuleStatics.MODULE_DATA_DEFAULT_DATE_TIME_STR);
                return SharedModuleStatics.ModuleHelper.ConvertStringToDateTime(mLog, s, SharedModuleStatics.CFG_NAME_LOADED_ON_DATE, this);
            }

            set
            {
                string s = (value == null ? SharedModuleStatics.MODULE_DATA_DEFAULT_DATE_TIME_STR : ((DateTime)value).ToString());
                Cfg.SetString(mCfgKey, SharedModuleStatics.CFG_NAME_LOADED_ON_DATE, s);
            }
        }

        public DateTime? FirstActivatedOnDate
        {
            get
            {
                string s = Cfg.GetString(mCfgKey, SharedModuleStatics.CFG_NAME_FIRST_ACTIVATED_ON_DATE, SharedModuleStatics.MODULE_DATA_DEFAULT_DATE_TIME_STR);
                return SharedModuleStatics.ModuleHelper.ConvertStringToDateTime(mLog, s, SharedModuleStatics.CFG_NAME_FIRST_ACTIVATED_ON_DATE, this);
            }

            set
            {
                string s = (value == null ? SharedModuleStatics.MODULE_DATA_DEFAULT_DATE_TIME_STR : ((DateTime)value).ToString());
                Cfg.SetString(mCfgKey, SharedModuleStatics.CFG_NAME_FIRST_ACTIVATED_ON_DATE, s);
            }
        }

        public DateTime? ExpiredOnDate
        {
            get
            {
                string s = Cfg.GetString(mCfgKey, SharedModuleStatics.CFG_NAME_EXPIRED_ON_DATE, SharedModuleStatics.MODULE_DATA_DEFAULT_DATE_TIME_STR);
                return SharedModuleStatics.ModuleHelper.ConvertStringToDateTime(mLog, s, SharedModuleStatics.CFG_NAME_EXPIRED_ON_DATE, this);
            }

            set
            {
                string s = (value == null ? SharedModuleStatics.MODULE_DATA_DEFAULT_DATE_TIME_STR : ((DateTime)value).ToString());
                Cfg.SetString(mCfgKey, SharedModuleStatics.CFG_NAME_EXPIRED_ON_DATE, s);
            }
        }

        public DateTime? DeletedOnDate
        {
            get
            {
                string s = Cfg.GetString(mCfgKey, SharedModuleStatics.CFG_NAME_DELETED_ON_DATE, SharedModuleStatics.MODULE_DATA_DEFAULT_DATE_TIME_STR);
                return SharedModuleStatics.ModuleHelper.ConvertStringToDateTime(mLog, s, SharedModuleStatics.CFG_NAME_DELETED_ON_DATE, this);
            }

            set
            {
                string s = (value == null ? SharedModuleStatics.MODULE_DATA_DEFAULT_DATE_TIME_STR : ((DateTime)value).ToString());
                Cfg.SetString(mCfgKey, SharedModuleStatics.CFG_NAME_DELETED_ON_DATE, s);
            }
        }

        public DateTime? LicenseExpirationDate
        {
            // Internal, so only this assembly sets it; InitLicenseExpirationInfo writes the
            // derived date here.
            internal set
            {
                string s = (value == null ? SharedModuleStatics.MODULE_DATA_DEFAULT_DATE_TIME_STR : ((DateTime)value).ToString());
                Cfg.SetString(mCfgKey, SharedModuleStatics.CFG_NAME_LICENSE_EXPIRATION_DATE, s);
            }

            get
            {
                // Derives expiration info first, as LicenseExpirationAction does, so the stored
                // date is current before it is read.
                InitLicenseExpirationInfo();

                string s = Cfg.GetString(mCfgKey, SharedModuleStatics.CFG_NAME_LICENSE_EXPIRATION_DATE, SharedModuleStatics.MODULE_DATA_DEFAULT_DATE_TIME_STR);

                DateTime? ret = SharedModuleStatics.ModuleHelper.ConvertStringToDateTime(mLog, s, SharedModuleStatics.CFG_NAME_LICENSE_EXPIRATION_DATE, this);

                // Because the conditions short-circuit, the action is read only for a licensable
                // module with no date. A BY_DATE action without a date is reported as invalid
                // module data.
                if (IsLicensable && ret == null && LicenseExpirationAction == SharedModuleStatics.ModuleActionType.BY_DATE)
                {
                    SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(mLog, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA, "Invalid data for file with mCfgKey = " + mCfgKey + " for module " + LogString + " - " + SharedModuleStatics.CFG_NAME_LICENSE_EXPIRATION_DATE + " cannot be empty when " + SharedModuleStatics.CFG_NAME_LICENSE_EXPIRATION_ACTION + " is \"" + SharedModuleStatics.ModuleActionType.BY_DATE.ToString() + "\"");
                }

                return ret;
            }
        }

        // throw a ModuleException if it can't validate -- call this after loading data from flat file
        public void Validate()
        {
            // InstallMediaName, ActivationDate, LoadedOnDate, FirstActivatedOnDate, ExpiredOnDate, DeletedOnDate can be empty or arbitrary

            if (String.IsNullOrEmpty(MID))
            {
                // Checks run in a fixed order: MID, the unique ID, the module type, the UI name,
                // the sequence ID, the first-activation action, at least one item, and then each
                // item's own Validate.
                SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(mLog, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA, "Invalid data for file with mCfgKey = " + mCfgKey + " for module " + LogString + " - " + SharedModuleStatics.CFG_NAME_MID + " is missing or empty");
            }

            // this will thrown an exception if it is invalid
            string uniqueID = UniqueID;

            if (String.IsNullOrEmpty(ModuleType))
            {
                SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(mLog, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA, "Invalid data for file with mCfgKey = " + mCfgKey + " for module " + LogString + " - " + SharedModuleStatics.CFG_NAME_MODULE_TYPE + " is missing or empty");
            }

            if (String.IsNullOrEmpty(UIName))
            {
                SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(mLog, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA, "Invalid data for file with mCfgKey = " + mCfgKey + " for module " + LogString + " - " + SharedModuleStatics.CFG_NAME_UINAME + " is missing or empty");
            }

            if (SequenceID == null)
            {
                SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(mLog, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA, "Invalid data for file with mCfgKey = " + mCfgKey + " for module " + LogString + " - " + SharedModuleStatics.CFG_NAME_SEQUENCEID + " is missing or empty");
            }

            // this will ensure it does not have a bad value
            SharedModuleStatics.FirstActivationAction fa = FirstActivationAction;

            // A module with no items is invalid; without this check State would report it as
            // DELETED.
            if (ModuleItems.Count == 0)
            {
                SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(mLog, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA, "Invalid data for file with mCfgKey = " + mCfgKey + " for module " + LogString + " - must have at least one module item.");
            }

            // Item validation runs only after every module-level check has passed.
            foreach (ModuleItem mi in ModuleItems)
            {
                mi.Validate();
            }
        }

        /// <summary>
        /// The public entry point always starts with the first try, so a stale cached license can
        /// trigger one retry through the broker.
        /// </summary>
        public void GetLicenseOnLoad(List<ModuleData> matchesOnMID)
        {
            TryGetLicenseOnLoad(matchesOnMID, true);
        }

        /// <summary>
        /// Chooses between the cached license key and a fresh license from the broker, retries once
        /// if the cached one is unusable, and rejects expired Install or Trial licenses. The caller
        /// reads NewlyAcquiredLicenseKey afterwards.
        /// </summary>
        internal void TryGetLicenseOnLoad(List<ModuleData> matchesOnMID, bool bFirstTry)
        {
            // Cleared first so that a failure or a cached-key path never leaves a key from an
            // earlier call.
            NewlyAcquiredLicenseKey = null;
            
            if (!IsLicensable)
                return;

            // The cache lives under MyLicenseCfgKeyName, one slot per MID and version, e.g. the
            // license root followed by "\ABC 1.5".
            string licenseKeyString = Cfg.GetString(MyLicenseCfgKeyName, SharedModuleStatics.CFG_NAME_LICENSE_KEY);

            // If any module passed in matchesOnMID has the same version as this one, the cached
            // key is ignored and a fresh license is requested.
            if (!String.IsNullOrEmpty(licenseKeyString) && matchesOnMID != null && matchesOnMID.Count > 0)
            {
                foreach (ModuleData md in matchesOnMID)
                {
                    if (md.VersionNumber == VersionNumber)
                    {
                        licenseKeyString = null;   // don't reuse the cached license when an already-installed module data has the same version
                        break;
                    }
                }
            }

            ILicense license = null;

            if (!String.IsNullOrEmpty(licenseKeyString))
            {
                license = new License(licenseKeyString);
            }
            else
            {
                try
                {
                    // The broker gets the folder this config file is in and the unique ID, so the
                    // license is requested for this exact MID and version.
                    license = LicenseBroker.AcquireLicense(mQualifiedFolderCfgFileIsIn, UniqueID);
                }
                catch (LicenseException ex)
                {
                    SharedModuleStatics.ModuleExceptionReason exReason = SharedModuleStatics.ModuleExceptionReason.FAILED_TO_OBTAIN_VALID_LICENSE;

                    // A LicenseException carries its reason in Data. EXPIRED and
                    // INSTALL_QUOTA_EXCEEDED map to specific module reasons, and any other reason,
                    // or none, stays FAILED_TO_OBTAIN_VALID_LICENSE.
                    if (ex.Data != null && ex.Data.Contains(LicenseException.LICENSE_EX_REASON))
                    {
                        LicenseExceptionReason licExReason = (LicenseExceptionReason)ex.Data[LicenseException.LICENSE_EX_REASON];

                        switch (licExReason)
                        {
                            case LicenseExceptionReason.EXPIRED:
                                {
                                    exReason = SharedModuleStatics.ModuleExceptionReason.LICENSE_IS_EXPIRED;
                                    break;
                                }
                            case LicenseExceptionReason.INSTALL_QUOTA_EXCEEDED:
                                {
                                    exReason = SharedModuleStatics.ModuleExceptionReason.LICENSE_INSTALL_QUOTA_EXCEEDED;
                                    break;
                                }
                            default:
                                {
                                    break;
                                }
                        }
                    }

                    SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(mLog, exReason, "Failed to obtain a license" + (bFirstTry ? "" : " (even after a retry)") + " for module file with mMIIDCfgKey = " + mCfgKey + " for module " + LogString + " , exception = " + ex.ToString());
                }
                catch (Exception ex)
                {
                    SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(mLog, SharedModuleStatics.ModuleExceptionReason.FAILED_TO_OBTAIN_VALID_LICENSE, "Failed to obtain a license" + (bFirstTry ? "" : " (even after a retry)") + " for module file with mMIIDCfgKey = " + mCfgKey + " for module " + LogString + " , exception = " + ex.ToString());
                }
            }

            // try one more time if the cached license failed
            if (bFirstTry && !String.IsNullOrEmpty(licenseKeyString))
            {
                // Applies only on the first pass with a cached key. A license that is missing, has
                // no key, is invalid or belongs to another entity has its cache slot deleted, and
                // the second pass then goes to the broker.
                if (license == null || String.IsNullOrEmpty(license.Key) || !license.IsValid || !license.ValidateEntityID(UniqueID))
                {
                    ((IConfigSetWriter)Cfg.CfgMgr).DeleteKey(MyLicenseCfgKeyName);
                    // Passing false stops further retries and adds "(even after a retry)" to the
                    // error messages; the return stops this pass from running the checks below.
                    TryGetLicenseOnLoad(matchesOnMID, false);
                    return;
                }
            }

            // Covers the case where neither the cache nor the broker gave a usable license key.
            if (license == null || String.IsNullOrEmpty(license.Key))
            {
                SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(mLog, SharedModuleStatics.ModuleExceptionReason.FAILED_TO_OBTAIN_VALID_LICENSE, "Failed to obtain a license" + (bFirstTry ? "" : " (even after a retry)") + " for module file with mMIIDCfgKey = " + mCfgKey + " for module " + LogString);
            }

            // Only Install and Trial licenses expire here; any other type skips the date check.
            if (license.Type == LicenseType.Install || license.Type == LicenseType.Trial)
            {
                // An expiry date that does not compare as later than now counts as expired, and a
                // cached key is deleted first so the next load goes back to the broker.
                if (DateTimeExtensions.CompareDateTimeAsStrings(license.ExpiresOn, DateTime.Now) <= 0)
                {
                    if (!String.IsNullOrEmpty(licenseKeyString)) // delete cached license key as it is expired
                    {
                        Cfg.DeleteKey(MyLicenseCfgKeyName);
                    }

                    SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(mLog, SharedModuleStatics.ModuleExceptionReason.FAILED_TO_OBTAIN_VALID_LICENSE, "Failed to obtain a license for module file with mMIIDCfgKey = " + mCfgKey + " for module " + LogString + " - license expiration date \"" + license.ExpiresOn.ToString() + "\" is before the current datetime");
                }
            }

            // An empty licenseKeyString here means the broker supplied the license, so its key is
            // exposed to the caller as newly acquired.
            if (String.IsNullOrEmpty(licenseKeyString))
            {
                NewlyAcquiredLicenseKey = license.Key;
            }
        }

        /// <summary>
        /// Turns the cached license into a stored expiration action and date. The early return sits
        /// inside the try, so the finally marks the work done even when it is skipped, and later
        /// changes to IsLicensable or CfgKey do not rerun it on this instance.
        /// </summary>
        internal void InitLicenseExpirationInfo()
        {
            bool bConvertedExToModuleEx = false;

            try
            {
                if (!IsLicensable || !mModuleHasBeenInstalledOnSystem || mLicenseExpirationInfoInitDone)
                    return;

                // Only the cached key is used here; nothing is requested from the broker, so an
                // installed licensable module without a cached key fails.
                string licenseKeyString = Cfg.GetString(MyLicenseCfgKeyName, SharedModuleStatics.CFG_NAME_LICENSE_KEY, "");

                if (String.IsNullOrEmpty(licenseKeyString))
                {
                    // The flag records that the helper has already logged this failure, so the
                    // outer catch does not log it again.
                    bConvertedExToModuleEx = true;
                    SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(mLog, SharedModuleStatics.ModuleExceptionReason.FAILED_TO_OBTAIN_VALID_LICENSE, "Failed to obtain a license key string for (installed) file with mMIIDCfgKey = " + mCfgKey + " for module " + LogString);
                }

                ILicense license = null;

                try
                {
                    license = new License(licenseKeyString);
                }
                catch (Exception ex)
                {
                    bConvertedExToModuleEx = true;
                    SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(mLog, SharedModuleStatics.ModuleExceptionReason.FAILED_TO_OBTAIN_VALID_LICENSE, "Failed to create a License object for module file with mMIIDCfgKey = " + mCfgKey + " for module " + LogString + " , exception = " + ex.ToString());
                }

                if (license == null || !license.IsValid || !license.ValidateEntityID(UniqueID))
                {
                    bConvertedExToModuleEx = true;
                    SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(mLog, SharedModuleStatics.ModuleExceptionReason.FAILED_TO_OBTAIN_VALID_LICENSE, "Failed to obtain a valid license object for module file with mMIIDCfgKey = " + mCfgKey + " for module " + LogString);
                }

                // Example: a Trial license whose expiry is later than now gives BY_DATE with that
                // expiry as the date; the same license past its expiry gives NOW.
                if (license.Type == LicenseType.Install || license.Type == LicenseType.Trial)
                {
                    // check if it is expired as of the current time
                    if (DateTimeExtensions.CompareDateTimeAsStrings(license.ExpiresOn, DateTime.Now) <= 0)
                    {
                        LicenseExpirationAction = SharedModuleStatics.ModuleActionType.NOW;
                    }
                    else
                    {
                        LicenseExpirationAction = SharedModuleStatics.ModuleActionType.BY_DATE;
                        LicenseExpirationDate = license.ExpiresOn;
                    }
                }
                else  // else Production 
                {
                    // Any type other than Install or Trial is treated as never expiring, and its
                    // date is cleared.
                    LicenseExpirationAction = SharedModuleStatics.ModuleActionType.NEVER;
                    LicenseExpirationDate = null;
                }
            }
            catch (Exception ex)
            {
                // Failures not already reported through the helper, such as config read errors,
                // are logged here before the state is reset.
                if (!bConvertedExToModuleEx)
                    mLog.LogErr("Error caught in InitLicenseExpirationInfo for file with mMIIDCfgKey = " + mCfgKey + " for module " + LogString + " , exception = " + ex.ToString());
                // On any failure the module is marked as expiring NOW with no date, so
                // LicenseIsValid returns false for it from then on.
                LicenseExpirationAction = SharedModuleStatics.ModuleActionType.NOW;
                LicenseExpirationDate = null;
                throw ex; // rethrow -- let the caller see this exception and all ensuing code will ignore this module
            }
            finally
            {
                // Runs whether the method returned, completed or threw, so the derivation is never
                // repeated for this instance.
                mLicenseExpirationInfoInitDone = true;
            }
        }

        internal ILicenseBroker LicenseBroker
        {
            get
            {
                // Creates the default broker on first use when no broker has been set.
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
        /// Config key that holds the cached license for this MID and version, or null when the
        /// module is not licensable.
        /// </summary>
        internal string MyLicenseCfgKeyName
        {
            get
            {
                if (!IsLicensable)
                    return null;

                try
                {
                    // If UniqueID fails, for example because MID is empty, this returns null
                    // instead of failing.
                    return SharedModuleStatics.CFG_ROOT_KEY_LICENSE_KEYS + "\\" + UniqueID;
                }
                catch
                {
                    return null;
                }
            }
        }
    }

    #endregion
}
