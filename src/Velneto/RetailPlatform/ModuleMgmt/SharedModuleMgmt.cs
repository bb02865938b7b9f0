/*
 * Defines the shared vocabulary of module management: the config key and value names used to read
 * and write module records, a default for each module data field, and the enums for exception
 * reasons, action types, first-activation actions and item states. The nested ModuleHelper turns
 * config strings into those enums and into nullable dates, finds ModuleData.xml files under an
 * install folder, builds module objects by reflection from a type name in the module dictionary
 * config, and sends config-set commands. Parse and construction failures go through one helper
 * that logs them and throws a ModuleException carrying a ModuleExceptionReason. An internal
 * interface describes an installer given a source path, a media check, a module list and a load by
 * index.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Reflection;


using Velneto.RetailPlatform.RpCommonCode;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.SoftwareManifest;
using Velneto.RetailPlatform.DeviceHistoryLog;
using Velneto.RetailPlatform.Licensing;

namespace Velneto.RetailPlatform.ModuleMgmt
{
    /// <summary>
    /// Static readonly fields here are initialized in the order they are declared, so every field
    /// computed from another one (DEVICE_LOGGING_SOURCE_NAME, CFG_NAME_MODULE_DATA, the *_STR
    /// defaults, ASSOC_DATA_FIRST_ACTIVATED_ON_DATE) must stay below its source; moved above it, a
    /// string source would still be null when read, and for CFG_NAME_MODULE_DATA the Replace call
    /// would then throw during type initialization.
    /// </summary>
    public static class SharedModuleStatics
    {
        #region module mgmt static vars

        #region Exception Reasons

        /// <summary>
        /// Members after UNDEFINED take consecutive implicit values, from
        /// INSTALL_NOT_ALLOWED_RIGHT_NOW = 1 through LICENSE_INSTALL_QUOTA_EXCEEDED = 12 and
        /// Internal = 13 up to ModNoReason = 18, so inserting a member anywhere but the end
        /// renumbers every later one; Unknown is an alias of UNDEFINED (0), so the two compare
        /// equal and a switch cannot list both.
        /// </summary>
        public enum ModuleExceptionReason { UNDEFINED = 0, INSTALL_NOT_ALLOWED_RIGHT_NOW, INSTALL_RULES_VIOLATED, INSTALL_RULES_VIOLATED_FOR_SYSTEM_TYPE, INSTALL_RULES_VIOLATED_MODULE_ALREADY_EXPIRED, INSTALL_RULES_VOILATED_VERSIONING_CONFLICT, INVALID_MODULE_DATA, INVALID_MODULE_MGR_DATA, VERSION_CONFLICT, MODULE_ERR_DURING_UPDATE, FAILED_TO_OBTAIN_VALID_LICENSE, LICENSE_IS_EXPIRED, LICENSE_INSTALL_QUOTA_EXCEEDED,
            // the reasons the module types (043, 052, 060, 085, 116, 120, 124) throw with
            Internal, InvalidOperation, ERROR, INFORMATIONAL, NormalOrModeration,
            // the module install screens' statuses (026 InstallHelper, ModuleStatus): before an install, and a module's own
            // error, which it throws with the default reason and its APP_MODULE_ERROR_ key (043 ServiceModule)
            ModNoReason, Unknown = UNDEFINED };  // ( see CACHE module for INSTALL_RULES_VOILATED_VERSIONING_CONFLICT )

        #endregion Exception Reasons

        #region other static members
        /// <summary>
        /// Besides naming the log category, this value is passed as the first constructor argument
        /// to every module type built by GetIModule and is copied into DEVICE_LOGGING_SOURCE_NAME.
        /// </summary>
        public static readonly string LOGGING_CATG = "ModuleMgmt";

        // We will use the Device History Log for making entries about Modules that do NOT involve any MCL rejectlogs
        // The following two variables are used by this DEVICE LOGGING START
        // Normally, the DEVICE_LOGGING_SOURCE_NAME is one of the module manager names like "Core/ModuleMgr"
        //            In this case, below, I use "ModuleMgmt" or "MechMgmt" as i did not see talk of any other module
        //                 manager names yet
        public static readonly string DEVICE_LOGGING_SOURCE_NAME = LOGGING_CATG;
        // DEVICE LOGGING END

        #region Module Level Static Members

        public static readonly string MODULE_DATA_FILE_NAME = "ModuleData.xml";
        /// <summary>
        /// Holds the same text as CFG_NAME_MODULE_ITEMS, but the two are separate fields, so a
        /// change to one does not follow to the other.
        /// </summary>
        public static readonly string MODULE_ITEMS_FOLDER_NAME = "ModuleItems";

        #region CFG Keys and Names

        // NOTE:These cfg KEY classifications for like operations are REUSED across modules
        //      When used from other modules make sure you know which module is using these;
        //         see comments in Pather.cs ( CFG_ROOT_KEY_GLOBAL_CONFIG_SETS uses CFG_ROOT_KEY_MODULE_DICTIONARY)
        public static readonly string CFG_ROOT_KEY_INSTALL_MODULES = "InstallModules";
        /// <summary>
        /// GetIModule reads ModuleActivationType from the key formed as this root, a backslash and
        /// the module's ModuleType; for a module type "Promo" the key is ModuleDictionary\Promo.
        /// </summary>
        public static readonly string CFG_ROOT_KEY_MODULE_DICTIONARY = "ModuleDictionary";
        public static readonly string CFG_ROOT_KEY_MODULES = "Modules";
        public static readonly string CFG_ROOT_KEY_MODULE_SETTINGS = "ModuleSettings";
        public static readonly string CFG_ROOT_KEY_SYSTEMS = "Systems";
        public static readonly string CFG_ROOT_KEY_LICENSE_KEYS = "LicenseKeys";

        
        // NOTE:These cfg NAMES classifications for like operations are REUSED across modules
        //      When used from other modules make sure you know which module is using these;
        //         see comments in Pather.cs 
        public static readonly string CFG_NAME_MODULE_DATA = MODULE_DATA_FILE_NAME.Replace(".xml", "");
        public static readonly string CFG_NAME_UINAME = "UIName";
        public static readonly string CFG_NAME_MODULE_TYPE = "ModuleType";
        public static readonly string CFG_NAME_MID = "ModuleID";
        public static readonly string CFG_NAME_FIRST_ACTIVATION_ACTION = "FirstActivationAction";
        public static readonly string CFG_NAME_VERSION_NUM = "VersionNumber";
        public static readonly string CFG_NAME_SEQUENCEID = "SequenceID";
        public static readonly string CFG_NAME_RETAILER = "Retailer";
        public static readonly string CFG_NAME_ALLOW_LOAD_EVEN_IF_NOTHING_WILL_ACTIVATE = "AllowLoadEvenIfNothingWillActivate";
        public static readonly string CFG_NAME_ERROR = "Error";
        public static readonly string CFG_NAME_STATE = "State";
        public static readonly string CFG_NAME_MODULE_ITEMS = "ModuleItems";
        public static readonly string CFG_NAME_IS_LICENSABLE = "IsLicensable";
        public static readonly string CFG_NAME_LOADED_ON_DATE = "LoadedOnDate";
        /// <summary>
        /// The stored name is the string on the right, not the field name, so changing its spelling
        /// changes which config value is read and written; ASSOC_DATA_FIRST_ACTIVATED_ON_DATE
        /// copies this string at initialization.
        /// </summary>
        public static readonly string CFG_NAME_FIRST_ACTIVATED_ON_DATE = "FirstActiviatedOnDate";
        public static readonly string CFG_NAME_EXPIRED_ON_DATE = "ExpiredOnDate";
        public static readonly string CFG_NAME_DELETED_ON_DATE = "DeletedOnDate";
        public static readonly string CFG_NAME_ACTIVATION_DATE = "ActivationDate";
        public static readonly string CFG_NAME_DEACTIVATION_DATE = "DeactivationDate";
        public static readonly string CFG_NAME_EXPIRATION_DATE = "ExpirationDate";
        public static readonly string CFG_NAME_LICENSE_EXPIRATION_DATE = "LicenseExpirationDate";
        public static readonly string CFG_NAME_LICENSE_EXPIRATION_ACTION = "LicenseExpirationAction";
        public static readonly string CFG_NAME_ACTIVATION_ACTION = "ActivationAction";
        public static readonly string CFG_NAME_DEACTIVATION_ACTION = "DeactivationAction";
        public static readonly string CFG_NAME_EXPIRATION_ACTION = "ExpirationAction";
        public static readonly string CFG_NAME_CONTENT_ROOT_FOLDER = "ContentFolder";
        /// <summary>
        /// Under a module dictionary key this value must be a type name that Type.GetType can
        /// resolve; GetIModule treats an empty or missing value as INVALID_MODULE_MGR_DATA.
        /// </summary>
        public static readonly string CFG_NAME_MODULE_ACTIVATION_TYPE = "ModuleActivationType";
        public static readonly string CFG_NAME_LICENSE_KEY = "LicenseKey";
        public static readonly string CFG_NAME_INSTALL_MECHANISM = "InstallMechanism";
        public static readonly string CFG_NAME_INSTALL_MEDIA_NAME = "InstallMediaName";
        public static readonly string CFG_NAME_PLATFORM_VER_TOKEN_NAME = "PathAccessorTokenOfPlatformVerToUpdate";
        public static readonly string CFG_NAME_MINIMUM_VERSION = "MinVersion";
        public static readonly string CFG_NAME_MAXIMUM_VERSION = "MaxVersion";
        public static readonly string CFG_NAME_CLASSIFICATION = "Classification";
        

        #endregion CFG Keys and Names

        /// <summary>
        /// Values are UNDEFINED = 0, ADD = 1, REPLACE = 2; ConvertStringToFirstActivationActionEnum
        /// maps a null or empty string to UNDEFINED and parses other text case-insensitively.
        /// </summary>
        public enum FirstActivationAction { UNDEFINED, ADD, REPLACE };
        // the spellings of the module types (043, 052, 060, 085, 116, 120, 124, 131) stand first
        public enum ModuleActionType { Expire = NOW, DeactivateNow = NOW, Cancel__1 = NOW, Activate_no_expire_2 = NEVER, Activate_with_expire_3 = BY_DATE,
            UNDEFINED = 0, NOW, NEVER, BY_DATE };
        /// <summary>
        /// Each base state is its own bit (INACTIVE 1, ACTIVE 2, EXPIRED 4, DELETED 8, UNDEFINED
        /// 16), while Activated and active equal ACTIVE and Expired equals EXPIRED. The filter
        /// values are unions: LOADED and CANCELED are both 3 and unpackComplete is 7, which is why
        /// the state filters in ModuleHelper test whether an item's bits lie inside the filter
        /// rather than comparing for equality.
        /// </summary>
        [Flags] public enum State { Activated = ACTIVE, active = ACTIVE, Expired = EXPIRED,
            INACTIVE = 0x1, ACTIVE = 0x2, EXPIRED = 0x4, DELETED = 0x8, UNDEFINED = 0x10,
            // as filters: LOADED and CANCELED (the top screens an activation cancels or activates) are loaded, active or not;
            // unpackComplete is on the system, not deleted
            LOADED = INACTIVE | ACTIVE, CANCELED = INACTIVE | ACTIVE, unpackComplete = INACTIVE | ACTIVE | EXPIRED };
        /// <summary>
        /// The union of all five base bits, 0x1F or 31; used as a filter it passes every item whose
        /// state sets no bit outside these.
        /// </summary>
        public static readonly State ALL_STATES = State.INACTIVE | State.ACTIVE | State.EXPIRED | State.DELETED | State.UNDEFINED;

        /// <summary>
        /// None = 0 is what ConvertStringToModuleErrorStatesEnum returns for a null or empty
        /// string; ReloadAttemptFailed is 1.
        /// </summary>
        public enum ModuleErrorStates { None=0, ReloadAttemptFailed };

        public static readonly string MODULE_EX_REASON = "Reason";
        /// <summary>
        /// A composite format string with five placeholders, {0} through {4}, so string.Format must
        /// be given at least five arguments, in the order UIName, MID, UniqueID, VersionNumber,
        /// ModuleType, or it throws a FormatException.
        /// </summary>
        public static readonly string MODULE_LOG_STR = "(UIName = \"{0}\", MID = \"{1}\", UniqueID = \"{2}\", VersionNumber = \"{3}\", ModuleType = \"{4}\")";
        /// <summary>
        /// The defaults below describe a module record before any value is read; several match what
        /// the converters return on empty input, such as a null date and the INACTIVE state.
        /// </summary>
        public static readonly string MODULE_DATA_DEFAULT_MID = "Default_MID";
        public static readonly string MODULE_DATA_DEFAULT_VERSION_NUMBER_STR = "0.0";
        /// <summary>
        /// Parsed with the invariant culture so the "." is read as the decimal point on any
        /// machine, giving 0.0m, the numeric form of MODULE_DATA_DEFAULT_VERSION_NUMBER_STR.
        /// </summary>
        public static readonly decimal MODULE_DATA_DEFAULT_VERSION_NUMBER = decimal.Parse("0.0", System.Globalization.CultureInfo.InvariantCulture);
        public static readonly string MODULE_DATA_DEFAULT_UINAME = "Default_UIName";
        public static readonly string MODULE_DATA_DEFAULT_RETAILER = "";
        public static readonly string MODULE_DATA_DEFAULT_INSTALL_MEDIA_NAME = "";
        public static readonly string MODULE_DATA_DEFAULT_MODULE_TYPE = "Default_ModuleType";
        /// <summary>
        /// Unlike its neighbours this field is not readonly, so an assignment from any code that
        /// can reach it changes the default seen by every later reader.
        /// </summary>
        public static bool MODULE_DATA_DEFAULT_IS_LICENSABLE = false;
        public static readonly ModuleActionType MODULE_DATA_DEFAULT_ACTION_TYPE = ModuleActionType.UNDEFINED;
        /// <summary>
        /// Evaluates to "UNDEFINED", the only ModuleActionType name with value 0.
        /// </summary>
        public static readonly string MODULE_DATA_DEFAULT_ACTION_TYPE_STR = MODULE_DATA_DEFAULT_ACTION_TYPE.ToString();
        public static readonly  FirstActivationAction MODULE_DATA_DEFAULT_FIRST_ACTIVATION_ACTION = FirstActivationAction.UNDEFINED;
        public static readonly string MODULE_DATA_DEFAULT_FIRST_ACTIVATION_ACTION_STR = MODULE_DATA_DEFAULT_FIRST_ACTIVATION_ACTION.ToString();
        public static readonly InstallMechanism MODULE_DATA_DEFAULT_INSTALL_MECHANISM = InstallMechanism.UNDEFINED;
        public static readonly string MODULE_DATA_DEFAULT_INSTALL_MECHANISM_STR = MODULE_DATA_DEFAULT_INSTALL_MECHANISM.ToString();
        public static readonly bool MODULE_DATA_DEFAULT_ALLOW_LOAD_EVEN_IF_NOTHING_WILL_ACTIVATE = false;
        /// <summary>
        /// A null date means not set; ConvertStringToDateTime returns null for a null or empty
        /// string, which is what the empty MODULE_DATA_DEFAULT_DATE_TIME_STR below converts to.
        /// </summary>
        public static readonly DateTime? MODULE_DATA_DEFAULT_DATE_TIME = null;
        public static readonly string MODULE_DATA_DEFAULT_DATE_TIME_STR = "";
        public static readonly string MODULE_DATA_DEFAULT_CONTENT_ROOT_FOLDER = "";
        /// <summary>
        /// INACTIVE is also what ConvertStringToStateEnum returns for a null or empty string, so a
        /// missing State value and this default agree; the string form below evaluates to
        /// "INACTIVE", the only name with value 1.
        /// </summary>
        public static readonly State MODULE_DATA_DEFAULT_STATE = State.INACTIVE;
        public static readonly string MODULE_DATA_DEFAULT_STATE_STR = MODULE_DATA_DEFAULT_STATE.ToString();
        public static readonly string MODULE_DATA_DEFAULT_ERROR_STR = "";


        // For additional data here are limitations:
        // 1.) Every item has to be a base type so don't use attributes and don't use anything with nested mulitple levels (lists are ok) ...xml serialization
        // 2.) If new additional data is for only certain module types make sure it is commented and do something safe in the allowed operations
        // 3.) If you'd like additional underlying custom data that is accessory to the module  make the additional data classification NOT well formed as 'Additional Data'
        //        by using something like !AdditionalData so that the core config functions don't think it only has 'additional data'

        // note, now that we don't invoke core, this is different than core in that now adiitonal data are a configset mgr in the shared folder
        public static readonly string ASSOC_DATA_FIRST_ACTIVATED_ON_DATE = CFG_NAME_FIRST_ACTIVATED_ON_DATE;

        #endregion Module Level Static Members

        // Class contains utility methods
        // Class name should not change
        internal static class ModuleHelper
        {
            /// <summary>
            /// Fixes date parsing to US conventions, month before day, whatever the machine's
            /// current culture; the true argument lets user overrides of en-US settings apply.
            /// Every ConvertStringToDateTime call shares this one instance.
            /// </summary>
            private static IFormatProvider mCulture = new System.Globalization.CultureInfo("en-US", true);

            /// <summary>
            /// Logs the reason name, the message and the exception's stack text as one error line,
            /// then throws; it never returns normally, so the return statements that follow calls
            /// to it in the converters exist only because the compiler cannot see that.
            /// </summary>
            public static void CreateAndLogAndThrowModuleException(LoggingHelper log, SharedModuleStatics.ModuleExceptionReason reason, string msg)
            {
                ModuleException e = new ModuleException(reason, msg);
                log.LogErr(reason.ToString() + " - " + msg + " - Stack: " + e.StackTrace);
                throw e;            
            }

            /// <summary>
            /// Looks only in the root folder and its immediate subfolders, not deeper, for a file
            /// named ModuleData.xml. Each key is the file's full path with the root path text
            /// removed and then ".xml" removed, so root R with subfolder Pos yields \Pos\ModuleData
            /// and the root's own file yields \ModuleData; a root passed with a trailing separator
            /// gives the keys without the leading backslash.
            /// </summary>
            public static List<string> FindModDataKeys(LoggingHelper log, string qualifiedRootPath)
            {
                // A null or empty root is treated as a caller error rather than as nothing found,
                // so it is logged and thrown as InvalidOperationException, not as a
                // ModuleException.
                if (string.IsNullOrEmpty(qualifiedRootPath))
                {
                    InvalidOperationException ex = new InvalidOperationException("InstallFromPath must be set to a non empty value before calling this method.");
                    log.LogErr(ex.ToString());
                    throw ex;
                }
                List<string> modDataKeys = new List<string>();
                // A root that does not exist is not an error; the caller gets an empty list and
                // must handle the no-modules case.
                if (Directory.Exists(qualifiedRootPath) == false)
                {
                    return modDataKeys;
                }

                // The root's own file is checked before any subfolder, so when present its key is
                // at index 0.
                string checkFile = Path.Combine(qualifiedRootPath, MODULE_DATA_FILE_NAME);
                if (File.Exists(checkFile))
                {
                    modDataKeys.Add(checkFile.Replace(qualifiedRootPath, "").Replace(".xml", ""));
                }
                // Subfolders without the file are skipped silently, and the root's key may come
                // first, so a key's list index need not equal its subfolder's index; subfolders
                // are visited in the order Directory.GetDirectories returns them.
                foreach (string dirPath in Directory.GetDirectories(qualifiedRootPath))
                {
                    checkFile = Path.Combine(dirPath, MODULE_DATA_FILE_NAME);
                    if (File.Exists(checkFile))
                    {
                        modDataKeys.Add(checkFile.Replace(qualifiedRootPath, "").Replace(".xml", ""));
                    }
                }
                return modDataKeys;
            }
            //Used to construct dll-based modules using reflection
            public static IModule GetIModule(LoggingHelper log, ModuleData moduleData)
            {
                // moduleData must not be null, since its ModuleType is read before any check. A
                // missing ModuleType is reported as INVALID_MODULE_DATA, as it concerns the
                // module's own record, while every later failure is INVALID_MODULE_MGR_DATA, as it
                // lies in the dictionary config or in the type it names.
                string moduleType = moduleData.ModuleType;
                if (string.IsNullOrEmpty(moduleType))
                {
                    CreateAndLogAndThrowModuleException(log, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA, "Invalid data for module " + moduleData.LogString + " - " + SharedModuleStatics.CFG_NAME_MODULE_TYPE + " is missing or empty");
                }

                // The lookup uses the module's type as a subkey of ModuleDictionary, so each
                // ModuleType needs its own dictionary entry; the empty default turns a missing
                // entry into the Length check below.
                string typeString = Cfg.GetString(SharedModuleStatics.CFG_ROOT_KEY_MODULE_DICTIONARY + @"\" + moduleType, SharedModuleStatics.CFG_NAME_MODULE_ACTIVATION_TYPE, "");
                if (typeString.Length == 0)
                {
                    CreateAndLogAndThrowModuleException(log, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_MGR_DATA, "Invalid dictionary data for file with cfgkey = " + SharedModuleStatics.CFG_ROOT_KEY_MODULE_DICTIONARY + @"\" + moduleType + " for module " + moduleData.LogString + " - " + SharedModuleStatics.CFG_NAME_MODULE_ACTIVATION_TYPE + " is missing or empty");
                }

                // throwOnError false makes an unresolvable name come back as null for the next
                // check, and ignoreCase true matches the type name without regard to case; a name
                // without an assembly part is looked for only in the calling assembly and the core
                // library.
                Type tyActual = Type.GetType(typeString, false, true);
                if (tyActual == null)
                {
                    CreateAndLogAndThrowModuleException(log, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_MGR_DATA, "Invalid dictionary data for file with cfgkey = " + SharedModuleStatics.CFG_ROOT_KEY_MODULE_DICTIONARY + @"\" + moduleType + " for module  " + moduleData.LogString + " - System.Type.GetType failed for " + typeString);
                }

                object oActual = null;
                try
                {
                    // The named type needs a public constructor taking a string and a ModuleData
                    // in that order; a missing constructor or an exception thrown inside it is
                    // caught here and reported with its message.
                    oActual = Activator.CreateInstance(tyActual, new object[] { SharedModuleStatics.LOGGING_CATG, moduleData });
                }
                catch (Exception ex)
                {
                    CreateAndLogAndThrowModuleException(log, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_MGR_DATA, "Invalid dictionary data for file with cfgkey = " + SharedModuleStatics.CFG_ROOT_KEY_MODULE_DICTIONARY + @"\" + moduleType + " for module  " + moduleData.LogString + " - System.Activator.CreateInstance threw an exception for " + typeString + " exception = " + ex.Message);
                }

                if (oActual == null)
                {
                    CreateAndLogAndThrowModuleException(log, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_MGR_DATA, "Invalid dictionary data for file with cfgkey = " + SharedModuleStatics.CFG_ROOT_KEY_MODULE_DICTIONARY + @"\" + moduleType + " for module  " + moduleData.LogString + " - System.Activator.CreateInstance failed for " + typeString);
                }

                // A type that builds but does not implement IModule gives null from the as cast
                // and is rejected below.
                IModule imodule = oActual as IModule;
                if (imodule == null)
                {
                    CreateAndLogAndThrowModuleException(log, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_MGR_DATA, "Invalid dictionary data for file with cfgkey = " + SharedModuleStatics.CFG_ROOT_KEY_MODULE_DICTIONARY + @"\" + moduleType + " for module " + moduleData.LogString + " - Cast to IModule failed for " + typeString);
                }

                // The record is assigned to the new object's ModuleData property even though it
                // was also passed to the constructor, so the instance holds this record whatever
                // its constructor did with it.
                imodule.ModuleData = moduleData;
                return imodule;
            }

            /// <summary>
            /// Unlike the overload above it builds nothing; it returns the IModule already held by
            /// the ModuleData at that position.
            /// </summary>
            public static IModule GetIModule(LoggingHelper log, List<ModuleDataPlus> moduleDataPluses, int index)
            {
                // An out-of-range index is logged and thrown as ArgumentOutOfRangeException
                // carrying the list count; moduleDataPluses itself must not be null.
                if ((index < 0) || (index >= moduleDataPluses.Count))
                {
                    ArgumentOutOfRangeException ex  = new ArgumentOutOfRangeException("index", index, "moduleDataPluses count is " + moduleDataPluses.Count);
                    log.LogErr(ex.ToString());
                    throw ex;
                }
                return moduleDataPluses[index].ModuleData.IModule;
            }

            /// <summary>
            /// Counts items whose state bits all lie inside the filter: with filter LOADED (3) an
            /// ACTIVE item (2) counts because 2 &amp; 3 = 2, while an EXPIRED item (4) does not
            /// because 4 &amp; 3 = 0. An item whose state is 0 passes any filter, since 0 &amp; x
            /// is 0.
            /// </summary>
            public static int GetNumModuleItemsByState(ModuleData md, State stateFilter)
            {
                int num = 0;
                foreach (ModuleItem mi in md.ModuleItems)
                {
                    if ((mi.State & stateFilter) == mi.State)
                    {
                        num++;
                    }
                }
                return num;
            }

            /// <summary>
            /// Uses the same subset test as GetNumModuleItemsByState, so for the same record and
            /// filter, with ModuleItems unchanged in between, that count equals this list's Count;
            /// items keep their original order in a new list.
            /// </summary>
            public static List<ModuleItem> GetModuleItemsByState(ModuleData md, State stateFilter)
            {
                List<ModuleItem> newList = new List<ModuleItem>();
                foreach (ModuleItem mi in md.ModuleItems)
                {
                    if ((mi.State & stateFilter) == mi.State)
                    {
                        newList.Add(mi);
                    }
                }
                return newList;
            }

            /// <summary>
            /// Checks the index the same way as the GetIModule overload and returns the ModuleData
            /// at that position.
            /// </summary>
            public static ModuleData GetModuleData(LoggingHelper log, List<ModuleDataPlus> moduleDataPluses, int index)
            {
                if ((index < 0) || (index >= moduleDataPluses.Count))
                {
                    ArgumentOutOfRangeException ex = new ArgumentOutOfRangeException("index", index, "moduleDataPluses count is " + moduleDataPluses.Count);
                    log.LogErr(ex.ToString());
                    throw ex;
                }
                return moduleDataPluses[index].ModuleData;
            }

            /// <summary>
            /// Wraps the two-argument overload to add context. On failure the inner call has
            /// already logged and thrown a ModuleException with reason UNDEFINED; this catch logs a
            /// second line and throws a new ModuleException whose message holds the inner message,
            /// with reason INVALID_MODULE_DATA when a module record is given and UNDEFINED when it
            /// is null. A null cfgValueName is shown as empty.
            /// </summary>
            public static State ConvertStringToStateEnum(LoggingHelper log, string s, string cfgValueName, ModuleData moduleData)
            {
                try
                {
                    return ConvertStringToStateEnum(log, s);
                }
                catch (Exception ex)
                {
                    if (moduleData != null)
                    {
                        CreateAndLogAndThrowModuleException(log, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA, "ConvertStringToStateEnum call to Enum.Parse() for typeof SharedModuleStatics.State with string " + s + " threw an exception for "
                            + " for module " + moduleData.LogString + " for config value with name = \"" + ((cfgValueName == null) ? "" : cfgValueName) + "\" exception = " + ex.Message); 
                    }
                    else
                    {
                        CreateAndLogAndThrowModuleException(log, SharedModuleStatics.ModuleExceptionReason.UNDEFINED, "ConvertStringToStateEnum call to Enum.Parse() for typeof SharedModuleStatics.State with string " + s + " threw an exception for "
                            + " for config value with name = \"" + ((cfgValueName == null) ? "" : cfgValueName) + "\" exception = " + ex.Message);
                    }
                    return State.UNDEFINED;
                }
            }

            /// <summary>
            /// Null or empty becomes INACTIVE, the module data default. Other text goes to
            /// Enum.Parse ignoring case, so "active", "Activated" and "ACTIVE" all give 2;
            /// Enum.Parse also ORs a comma list, so "INACTIVE, ACTIVE" gives 3, and accepts a
            /// number string, so "6" gives ACTIVE | EXPIRED. An unknown name is logged and thrown
            /// as a ModuleException with reason UNDEFINED.
            /// </summary>
            public static State ConvertStringToStateEnum(LoggingHelper log, string s)
            {
                if (string.IsNullOrEmpty(s))
                {
                    return SharedModuleStatics.State.INACTIVE;
                }
                try
                {
                    return (State)(Enum.Parse(typeof(State), s, true));
                }
                catch (Exception ex)
                {
                    CreateAndLogAndThrowModuleException(log, SharedModuleStatics.ModuleExceptionReason.UNDEFINED, "ConvertStringToStateEnum call to Enum.Parse() for typeof SharedModuleStatics.State with string " + s + " threw an exception, exception = " + ex.Message);
                    return State.UNDEFINED;
                }
            }

            /// <summary>
            /// Same two-step pattern as the State wrapper, reporting INVALID_MODULE_DATA only when
            /// a module record is supplied.
            /// </summary>
            public static ModuleActionType ConvertStringToActionEnum(LoggingHelper log, string s, string cfgValueName, ModuleData moduleData)
            {
                try
                {
                    return ConvertStringToActionEnum(log, s);
                }
                catch (Exception ex)
                {
                    if (moduleData != null)
                    {
                        CreateAndLogAndThrowModuleException(log, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA, "ConvertStringToActionEnum call to Enum.Parse() for typeof SharedModuleStatics.ModuleActionType with string " + s + " threw an exception for "
                            + " for module " + moduleData.LogString + " for config value with name = \"" + ((cfgValueName == null) ? "" : cfgValueName) + "\" exception = " + ex.Message);
                    }
                    else
                    {
                        CreateAndLogAndThrowModuleException(log, SharedModuleStatics.ModuleExceptionReason.UNDEFINED, "ConvertStringToActionEnum call to Enum.Parse() for typeof SharedModuleStatics.ModuleActionType with string " + s + " threw an exception for "
                        + " for config value with name = \"" + ((cfgValueName == null) ? "" : cfgValueName) + "\" exception = " + ex.Message);
                    }
                    return ModuleActionType.UNDEFINED;
                }
            }

            /// <summary>
            /// Null or empty becomes UNDEFINED (0). Parsing ignores case and resolves aliases to
            /// their values, so "Expire" and "DeactivateNow" both give NOW and
            /// "Activate_with_expire_3" gives BY_DATE; a number string is accepted as that value.
            /// </summary>
            public static ModuleActionType ConvertStringToActionEnum(LoggingHelper log, string s)
            {
                if (string.IsNullOrEmpty(s))
                {
                    return SharedModuleStatics.ModuleActionType.UNDEFINED;
                }
                try
                {
                    return (ModuleActionType)(Enum.Parse(typeof(ModuleActionType), s, true));
                }
                catch (Exception ex)
                {
                    CreateAndLogAndThrowModuleException(log, SharedModuleStatics.ModuleExceptionReason.UNDEFINED, "ConvertStringToActionEnum call to Enum.Parse() for typeof SharedModuleStatics.ModuleActionType with string " + s + " threw an exception, exception = " + ex.Message);
                    return ModuleActionType.UNDEFINED;
                }
            }

            /// <summary>
            /// Same wrapper pattern; a null moduleData selects reason UNDEFINED instead of
            /// INVALID_MODULE_DATA.
            /// </summary>
            public static FirstActivationAction ConvertStringToFirstActivationActionEnum(LoggingHelper log, string s, string cfgValueName, ModuleData moduleData)
            {
                try
                {
                    return ConvertStringToFirstActivationActionEnum(log, s);
                }
                catch (Exception ex)
                {
                    if (moduleData != null)
                    {
                        CreateAndLogAndThrowModuleException(log, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA, "ConvertStringToFirstActivationActionEnum call to Enum.Parse() for typeof SharedModuleStatics.FirstActivationAction with string " + s + " threw an exception for "
                            + " for module " + moduleData.LogString + " for config value with name = \"" + ((cfgValueName == null) ? "" : cfgValueName) + "\" exception = " + ex.Message);
                    }
                    else
                    {
                        CreateAndLogAndThrowModuleException(log, SharedModuleStatics.ModuleExceptionReason.UNDEFINED, "ConvertStringToFirstActivationActionEnum call to Enum.Parse() for typeof SharedModuleStatics.FirstActivationAction with string " + s + " threw an exception for "
                            + " for config value with name = \"" + ((cfgValueName == null) ? "" : cfgValueName) + "\" exception = " + ex.Message);
                    }
                    return FirstActivationAction.UNDEFINED;
                }
            }

            /// <summary>
            /// Null or empty gives UNDEFINED; "add" or "Replace" parse case-insensitively to ADD
            /// (1) or REPLACE (2).
            /// </summary>
            public static FirstActivationAction ConvertStringToFirstActivationActionEnum(LoggingHelper log, string s)
            {
                if (string.IsNullOrEmpty(s))
                {
                    return SharedModuleStatics.FirstActivationAction.UNDEFINED;
                }
                try
                {
                    return (FirstActivationAction)(Enum.Parse(typeof(FirstActivationAction), s, true));
                }
                catch (Exception ex)
                {
                    CreateAndLogAndThrowModuleException(log, SharedModuleStatics.ModuleExceptionReason.UNDEFINED, "ConvertStringToFirstActivationActionEnum call to Enum.Parse() for typeof SharedModuleStatics.FirstActivationAction with string " + s + " threw an exception, exception = " + ex.Message);
                    return FirstActivationAction.UNDEFINED;
                }
            }

            /// <summary>
            /// Same wrapper pattern over InstallMechanism.
            /// </summary>
            public static InstallMechanism ConvertStringToInstallMechanismEnum(LoggingHelper log, string s, string cfgValueName, ModuleData moduleData)
            {
                try
                {
                    return ConvertStringToInstallMechanismEnum(log, s);
                }
                catch (Exception ex)
                {
                    if (moduleData != null)
                    {
                        CreateAndLogAndThrowModuleException(log, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA, "ConvertStringToInstallMechanismEnum call to Enum.Parse() for typeof InstallMechanism with string " + s + " threw an exception for "
                            + " for module " + moduleData.LogString + " for config value with name = \"" + ((cfgValueName == null) ? "" : cfgValueName) + "\" exception = " + ex.Message);
                    }
                    else
                    {
                        CreateAndLogAndThrowModuleException(log, SharedModuleStatics.ModuleExceptionReason.UNDEFINED, "ConvertStringToInstallMechanismEnum call to Enum.Parse() for typeof InstallMechanism with string " + s + " threw an exception for "
                            + " for config value with name = \"" + ((cfgValueName == null) ? "" : cfgValueName) + "\" exception = " + ex.Message);
                    }
                    return InstallMechanism.UNDEFINED;
                }
            }

            /// <summary>
            /// Null or empty gives InstallMechanism.UNDEFINED, matching
            /// MODULE_DATA_DEFAULT_INSTALL_MECHANISM; other text must be one of that enum's names,
            /// in any case, or a number.
            /// </summary>
            public static InstallMechanism ConvertStringToInstallMechanismEnum(LoggingHelper log, string s)
            {
                if (string.IsNullOrEmpty(s))
                {
                    return InstallMechanism.UNDEFINED;
                }
                try
                {
                    return (InstallMechanism)(Enum.Parse(typeof(InstallMechanism), s, true));
                }
                catch (Exception ex)
                {
                    CreateAndLogAndThrowModuleException(log, SharedModuleStatics.ModuleExceptionReason.UNDEFINED, "ConvertStringToInstallMechanismEnum call to Enum.Parse() for typeof InstallMechanism with string " + s + " threw an exception, exception = " + ex.Message);
                    return InstallMechanism.UNDEFINED;
                }
            }

            /// <summary>
            /// Same wrapper pattern over dates; a null or empty string passes through as null
            /// without any exception.
            /// </summary>
            public static DateTime? ConvertStringToDateTime(LoggingHelper log, string s, string cfgValueName, ModuleData moduleData)
            {
                try
                {
                    return ConvertStringToDateTime(log, s);
                }
                catch (Exception ex)
                {
                    if (moduleData != null)
                    {
                        CreateAndLogAndThrowModuleException(log, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA, "ConvertStringToDateTime call to DateTime.Parse() with string " + s + " threw an exception for "
                            + " for module " + moduleData.LogString + " for config value with name = \"" + ((cfgValueName == null) ? "" : cfgValueName) + "\" exception = " + ex.Message);
                    }
                    else
                    {
                        CreateAndLogAndThrowModuleException(log, SharedModuleStatics.ModuleExceptionReason.UNDEFINED, "ConvertStringToDateTime call to DateTime.Parse() with string " + s + " threw an exception for "
                            + " for config value with name = \"" + ((cfgValueName == null) ? "" : cfgValueName) + "\" exception = " + ex.Message);                        
                    }

                    return null;
                }
            }

            /// <summary>
            /// A null or empty string means no date and returns null rather than throwing. Text
            /// containing "*" is first rewritten so the year follows the current clock, then every
            /// value is parsed with the en-US culture held in mCulture.
            /// </summary>
            public static DateTime? ConvertStringToDateTime(LoggingHelper log, string s)
            {
                if (string.IsNullOrEmpty(s))
                {
                    return null;
                }
                try
                {
                    string valueForConversion = s;
                    // Any "*" anywhere selects the rewrite, but only the year part is changed; a
                    // "*" in the month or day part is copied as is and then makes DateTime.Parse
                    // fail.
                    if (s.Contains("*"))
                    {
                        string[] components = s.Split('/');
                        if (components.Length != 3)
                        {
                            // Thrown inside the try, so it ends in the catch below and reaches the
                            // caller as a logged ModuleException, not as this plain Exception.
                            throw new Exception("Invalid format used for date \"" + s + "\" should be M/D/Y...you're missing a piece");
                        }
                        DateTime now = DateTime.Now;
                        StringBuilder sb = new StringBuilder(25);
                        for (int i = 0; i < components.Length; i++)
                        {
                            switch (i)
                            {
                                case 0: // M
                                    sb.Append(components[i]);
                                    break;
                                case 1: // D
                                    sb.Append("/");
                                    sb.Append(components[i]);
                                    break;
                                case 2: // Y
                                    sb.Append("/");
                                    // Text before the "*" in the year part is dropped and text
                                    // after it is kept, so a year part of "*" gives just the
                                    // current year and "* 8:00" gives the current year followed by
                                    // " 8:00", which DateTime.Parse reads as a time of day.
                                    if (components[i].Contains("*"))
                                    {
                                        // DateTime.Now, so the year comes from the local clock at
                                        // the moment of conversion, and the same config text
                                        // yields a different date once the year changes.
                                        sb.Append(now.Year.ToString());
                                        // check for stuff after the *
                                        if (components[i].IndexOf("*") != (components[i].Length - 1))
                                        {
                                            sb.Append(components[i].Substring(components[i].IndexOf("*") + 1));
                                        }
                                    }
                                    else
                                    {
                                        sb.Append(components[i]);
                                    }
                                    break;
                            }
                        }
                        valueForConversion = sb.ToString();
                    }
                    // With a "*" value the rebuilt text is parsed; otherwise the original text is
                    // parsed unchanged.
                    return DateTime.Parse(valueForConversion, mCulture);
                }
                catch (Exception ex)
                {
                    // Any failure, from the part-count check or from DateTime.Parse, is wrapped
                    // here with reason UNDEFINED; the four-argument overload then adds module
                    // context.
                    CreateAndLogAndThrowModuleException(log, SharedModuleStatics.ModuleExceptionReason.UNDEFINED, "ConvertStringToDateTime call to DateTime.Parse() with string " + s + " threw an exception, exception = " + ex.Message);
                    return null;
                }
            }

            /// <summary>
            /// Null or empty gives None; unlike the other converters there is no overload that adds
            /// module context, so a failure here always carries reason UNDEFINED.
            /// </summary>
            public static ModuleErrorStates ConvertStringToModuleErrorStatesEnum(LoggingHelper log, string s)
            {
                if (string.IsNullOrEmpty(s))
                {
                    return ModuleErrorStates.None;
                }
                try
                {
                    return (ModuleErrorStates)(Enum.Parse(typeof(ModuleErrorStates), s, true));
                }
                catch (Exception ex)
                {
                    CreateAndLogAndThrowModuleException(log, SharedModuleStatics.ModuleExceptionReason.UNDEFINED, "ConvertStringToModuleErrorStatesEnum call to Enum.Parse() for typeof SharedModuleStatics.ModuleErrorStates with string " + s + " threw an exception, exception = " + ex.Message);
                    return ModuleErrorStates.None;
                }
            }

            // helper to capture some repetitive stuff that is not technically 'right' to be global
            public static bool CfgSendCommand(string configSetName, string CommandID)
            {
                // Returns true unless the command result is Failure or UnknownCommand, so any
                // other result counts as success; an exception thrown by SendConfigSetCommand is
                // not caught and reaches the caller.
                bool success = true;
                // The command object is handed to SendConfigSetCommand and its Result is read
                // after the call returns, so the outcome comes back through this object rather
                // than a return value.
                ConfigSetCommand oCmd = new ConfigSetCommand(CommandID);
                Cfg.CfgMgr.SendConfigSetCommand(configSetName, oCmd);
                switch (oCmd.Result)
                {
                    case ConfigSetCommandResult.Failure:
                    case ConfigSetCommandResult.UnknownCommand:
                        success = false;
                        break;
                    default:
                        break;
                }

                return success;
            }
            
        }
        #endregion other static members
        #endregion module mgmt static vars

    }
    #region interface IInstallModules

    /// <summary>
    /// An installer contract whose members take the source path, media name and InstallMechanism,
    /// check the media, expose the module records found, and load by a folder index, reporting
    /// through bRebootNeeded whether a reboot is needed.
    /// </summary>
    internal interface IInstallModules
    {
        /// <summary>
        /// FindModDataKeys throws on an empty root path and its error message names this property,
        /// so the path should hold a non-empty value before module data is searched.
        /// </summary>
        string InstallFromPath { get; set; }

        void SetInstallFromInfo(string installFromPath, string installMediaName, InstallMechanism installMechanism);

        // assumes that there is ONE install data setup, either Network, CD or Local but NOT all of that
        bool IsValidMedia();

        /// <summary>
        /// Get-only, so callers can change the list's contents but cannot replace the list itself.
        /// </summary>
        List<ModuleData> Modules { get; }

        // these indexes are folder indexes 
        void Load(int index, bool bTryActivate, out bool bRebootNeeded);
    }

    #endregion interface IInstallModules

}
