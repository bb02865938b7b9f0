/*
 * Represents one module item whose settings live in configuration under the key
 * moduleItemsCfgKey\MIID. The constructor validates its arguments and then calls InitFmCfg, which
 * builds that key, creates it if it is absent and attaches a ScheduleItem to it. State and
 * ContentSubFolder are not cached, so every get or set goes straight to configuration. Changing
 * MIID moves the item to a new key: it copies two values across, repoints the schedule item,
 * deletes the old key and then updates the key field.
 */
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using System;
using System.IO;

namespace Velneto.RetailPlatform.ModuleMgmt
{
    public class ModuleItem 
    {
        private string mModuleItemsCfgKey;
        private string mMIIDCfgKey;
        private ModuleData mModuleDataIBelongTo;
        private ScheduleItem mScheduleItem;
        private string mMIID;

        private LoggingHelper Log { get; set; }
        public ModuleItem(string moduleItemsCfgKey, string theMIID, ModuleData moduleData, LoggingHelper log)
        {
            // The log is resolved first so that the argument checks below can log their errors.
            Log = (log == null) ? new LoggingHelper(SharedModuleStatics.LOGGING_CATG) : log;
            
            // moduleData is checked before the other arguments because their error messages use
            // its LogString.
            if (moduleData == null)
            {
                ArgumentException argEx = new ArgumentException("Null or empty moduleData", "moduleData");
                Log.LogErr(argEx.ToString());
                throw argEx;
            }
            mModuleDataIBelongTo = moduleData;

            if (string.IsNullOrEmpty(theMIID))
            {
                ArgumentException argEx = new ArgumentException("Null or empty module item id passed in for module " + mModuleDataIBelongTo.LogString, "MIID");
                Log.LogErr(argEx.ToString());
                throw argEx;
            }
            mMIID = theMIID;

            if (string.IsNullOrEmpty(moduleItemsCfgKey))
            {
                ArgumentException argEx = new ArgumentException("Null or empty module item config key passed in for module " + mModuleDataIBelongTo.LogString, "moduleItemsCfgKey");
                Log.LogErr(argEx.ToString());
                throw argEx;
            }
            mModuleItemsCfgKey = moduleItemsCfgKey;

            InitFmCfg();
        }

        public string MIID
        {
            get
            {
                return mMIID;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    ArgumentException argEx = new ArgumentException("Null or empty module item id passed in for MIID property " + mModuleDataIBelongTo.LogString, "MIID");
                    Log.LogErr(argEx.ToString());
                    throw argEx;
                }

                // The comparison ignores case, so renaming "Item1" to "ITEM1" returns here and
                // leaves the key and the stored id unchanged.
                if (string.Compare(mMIID, value, true) == 0)
                {
                    return;
                }

                string newCfgKey = this.mModuleItemsCfgKey + @"\" + value;

                // If the target key already exists it is reused, and the two values written next
                // overwrite what it holds.
                if (!Cfg.KeyExists(newCfgKey))
                {
                   Cfg.CreateSubKey(mModuleItemsCfgKey, value);
                }
                // These getters still read from the old key, because mMIIDCfgKey is reassigned
                // only at the end, so the copy must happen before DeleteKey.
                Cfg.SetString(newCfgKey, SharedModuleStatics.CFG_NAME_CONTENT_ROOT_FOLDER, this.ContentSubFolder);
                Cfg.SetString(newCfgKey, SharedModuleStatics.CFG_NAME_STATE, this.State.ToString());
                mScheduleItem.CfgKey = newCfgKey;
                Cfg.DeleteKey(mMIIDCfgKey);

                mMIID = value;
                mMIIDCfgKey = mModuleItemsCfgKey + @"\" + value;
            }
        }

        public SharedModuleStatics.State State
        {
            get
            {
                // The stored string falls back to MODULE_DATA_DEFAULT_STATE_STR, and the helper
                // that converts it receives the log and the owning module for error reporting.
                return SharedModuleStatics.ModuleHelper.ConvertStringToStateEnum(Log, Cfg.GetString(mMIIDCfgKey, SharedModuleStatics.CFG_NAME_STATE, SharedModuleStatics.MODULE_DATA_DEFAULT_STATE_STR), SharedModuleStatics.CFG_NAME_STATE, mModuleDataIBelongTo);
            }
            set
            {
                Cfg.SetString(mMIIDCfgKey, SharedModuleStatics.CFG_NAME_STATE, value.ToString());
            }
        }

        public string ContentSubFolder
        {
            get
            {
                return Cfg.GetString(mMIIDCfgKey, SharedModuleStatics.CFG_NAME_CONTENT_ROOT_FOLDER, SharedModuleStatics.MODULE_DATA_DEFAULT_CONTENT_ROOT_FOLDER);
            }
            set
            {
                // Null is stored as an empty string, and FullPathOfMyContentFolder then returns
                // null.
                value = (value == null) ? "" : value;
                Cfg.SetString(mMIIDCfgKey, SharedModuleStatics.CFG_NAME_CONTENT_ROOT_FOLDER, value);
            }
        }

        public string FullPathOfMyContentFolder
        {
            get
            {
                // Returns null if either part is empty. For example, "C:\mods\A" combined with
                // "content" gives "C:\mods\A\content".
                return (string.IsNullOrEmpty(mModuleDataIBelongTo.QualifiedFolderIAmIn) || string.IsNullOrEmpty(ContentSubFolder)) ? null : Path.Combine(mModuleDataIBelongTo.QualifiedFolderIAmIn, ContentSubFolder);
            }
        }

        public ScheduleItem ScheduleItem
        {
            get
            {
                return mScheduleItem;
            }
            set
            {
                // Assigning null creates a fresh ScheduleItem on the current key, so the field
                // never becomes null and Validate and the MIID setter can use it without a null
                // check.
                if (value == null)
                {
                    mScheduleItem = new ScheduleItem(mMIIDCfgKey, mModuleDataIBelongTo, Log);
                }
                else
                {
                    mScheduleItem = value;
                }
            }
        }

        public void Validate()
        {
           // All validation is delegated to the schedule item.
           this.ScheduleItem.Validate();
        }
        
        // Fetch config stored with name equal to value of mMIID
        // If moduleItem info for the MIID exists in config use it otherwise create it
        private void InitFmCfg()
        {
            // For example, "Modules\Items" with the MIID "X" gives "Modules\Items\X".
            mMIIDCfgKey = mModuleItemsCfgKey + @"\" + mMIID;
            if (!Cfg.KeyExists(mMIIDCfgKey))
            {
                Cfg.CreateSubKey(mModuleItemsCfgKey, mMIID);
            }
            // This step depends on mModuleItemsCfgKey and mMIID, which the constructor assigns
            // before calling this method.
            mScheduleItem = new ScheduleItem(mMIIDCfgKey, mModuleDataIBelongTo, Log);
        }
    }
}
