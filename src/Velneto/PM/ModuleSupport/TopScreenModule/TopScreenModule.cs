/*
 * Decides whether this module may load based on system classification, and on activation hands its
 * content folder to TopScreen.Officer. InternalLoad always loads on non-Genesis systems. When the
 * software manifest marks the system as Genesis, it loads only if this module's configuration also
 * carries the Genesis classification; otherwise it throws a ModuleException. Activation first
 * schedules any other activated module of the same type for immediate deactivation through
 * ModuleMgr, then passes the item's content path and module ID to the officer. Deactivation resets
 * the officer before the base class runs.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Velneto.RetailPlatform.ModuleMgmt;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.SoftwareManifest;

namespace Velneto.PM.ModuleSupport.TopScreenModule
{
    public class TopScreenModule : ModuleBase
    {
        protected LoggingHelper _logger;
        /// <summary>
        /// Type string used to query ModuleHelper and ModuleMgr for modules of this kind, so other
        /// activated modules of this type can be found and displaced.
        /// </summary>
        public static string MY_TYPE = "TopScreenModuleType";
        /// <summary>
        /// Compared case-insensitively, using the current culture, against both the manifest
        /// classification and the configured classification.
        /// </summary>
        public static string GENESIS_CLASSIFICATION = "genesis";
        #region housekeeping

        public TopScreenModule(string loggingCatg, Velneto.RetailPlatform.ModuleMgmt.ModuleData modData) :
            base(loggingCatg, modData)
        {
            // The logger uses the fixed category "TopScreenModule", whatever loggingCatg is passed
            // to the base.
            this._logger = new Velneto.RetailPlatform.Logging.LoggingHelper("TopScreenModule");
        }

        /// <summary>
        /// In order to load on a Genesis system, my classification has to match.
        /// On any other system the module loads.
        /// </summary>
        protected override void InternalLoad()
        {
            bool bLoad = true;
            SoftwareManifestManager swmm = new SoftwareManifestManager();
            // will keep module classification on non-genesis systems
            if (IAmAGenesisSystem(swmm))
            {
                // Reached only on a Genesis system; a disabled manifest or an unusual APPLICATION
                // entry count makes IAmAGenesisSystem return false, so bLoad stays true.
                bLoad = CheckIfThisModuleMatchesClassification(swmm, GENESIS_CLASSIFICATION);
            }
            if (bLoad)
            {
                base.InternalLoad();
            }
            else
            {
                // The base load never runs when the classification check fails.
                throw new ModuleException(SharedModuleStatics.ModuleExceptionReason.NormalOrModeration,
                    ModuleHelper.MODULE_APP_ERROR_PREFIX + "NO_LOAD_SYSTEM_CLASSIFICATION_MISMATCH");
            }
        }

        /// <summary>
        /// Determines whether the single expected APPLICATION entry of the software manifest
        /// carries the Genesis classification.
        /// </summary>
        private bool IAmAGenesisSystem(SoftwareManifestManager SWMM)
        {
            bool bIsGenesis = false;
            if (SWMM.Enabled)
            {
                List<Category> categories = new List<Category>() { Category.APPLICATION };
                List<IManifestEntry> AppEntryColl = SWMM.GetEntriesByCategory(ManifestType.Expected, categories);
                // Exactly one expected APPLICATION entry is required; zero or several entries are
                // logged and treated as non-Genesis, which lets the module load.
                if (AppEntryColl != null && AppEntryColl.Count == 1)
                {
                    IManifestEntry me = AppEntryColl[0];
                    string classification = me.ISoftwareID.Classification;
                    // "GENESIS" or "Genesis" also count, because the comparison ignores case.
                    if (!string.IsNullOrWhiteSpace(classification) && classification.Equals(GENESIS_CLASSIFICATION, StringComparison.CurrentCultureIgnoreCase))
                    {
                        bIsGenesis = true;
                    }
                }
                else
                {
                    this._logger.LogErr("SW manifest must have APPLICATION entry verify system classification!");
                }
            }
            else
            {
                this._logger.LogErr("SW manifest must be enabled to verify system classification!");
            }
            return bIsGenesis;
        }

        /// <summary>
        /// Checks whether the configured classification of an expected APPLICATION entry
        /// matches the given classification.
        /// </summary>
        private bool CheckIfThisModuleMatchesClassification(SoftwareManifestManager SWMM, string ClassificationToMatch)
        {
            // Returning false here, or at any later failure, blocks loading on a Genesis system.
            if (SWMM == null)
            {
                this._logger.LogErr("CheckIfThisModuleMatchesClassification: Enabled Manifest required to check classification!");
                return false;
            }
            if (string.IsNullOrWhiteSpace(ClassificationToMatch))
            {
                this._logger.LogErr("CheckIfThisModuleMatchesClassification: Must pass in classification to compare!");
                return false;
            }
            // The systems key is a sibling of the module-data key: everything before the last
            // occurrence of CFG_NAME_MODULE_DATA is kept and CFG_ROOT_KEY_SYSTEMS is appended. If
            // that name is absent, idx is -1 and Substring throws.
            int idx = ModuleData.CfgKey.LastIndexOf(SharedModuleStatics.CFG_NAME_MODULE_DATA);
            string SoftwareCfgKey = ModuleData.CfgKey.Substring(0, idx);
            SoftwareCfgKey += SharedModuleStatics.CFG_ROOT_KEY_SYSTEMS;
            string[] subKeys = Velneto.RetailPlatform.Config.Cfg.GetSubKeyNames(SoftwareCfgKey);
            // An empty or missing systems key fails the check without logging.
            if (subKeys == null || subKeys.Length == 0) return false;

            List<Category> categories = new List<Category>() { Category.APPLICATION };
            // Unlike IAmAGenesisSystem, this accepts any number of APPLICATION entries from one
            // upward.
            List<IManifestEntry> AppEntryColl = SWMM.GetEntriesByCategory(ManifestType.Expected, categories);
            if (AppEntryColl == null || AppEntryColl.Count == 0)
            {
                this._logger.LogErr("CheckIfThisModuleMatchesClassification: Cannot compare classification if manifest does not have APPLICATION entry!");
                return false;
            }
            string loc;
            string Classification;
            foreach (IManifestEntry me in AppEntryColl)
            {
                // Each entry's Title names a subkey under the systems key; entries without such a
                // key are skipped.
                loc = SoftwareCfgKey + @"\" + me.ISoftwareID.Title;
                if (Velneto.RetailPlatform.Config.Cfg.KeyExists(loc))
                {
                    Classification = Velneto.RetailPlatform.Config.Cfg.GetString(loc, SharedModuleStatics.CFG_NAME_CLASSIFICATION);
                    // The first entry whose configured classification matches wins; a null
                    // Classification never matches.
                    if (ClassificationToMatch.Equals(Classification, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        #region InternalOverrides
        protected override void InternalActivate(ModuleItem mi, out bool bReboot)
        {
            bReboot = false;
            this._logger.LogInfo("TopScreenModule: ACTIVATE (" + ModuleData.MID + " , " + mi.MIID + " )" );
            // Other modules are displaced only when one of this type is active and this module's
            // UniqueID is not among them, so re-activating the same module leaves it running.
            if (ModuleHelper.Instance.ModuleIsActive(MY_TYPE))
            {
                if (!ModuleHelper.Instance.ModuleUniqueIDIsActive(MY_TYPE, ModuleData.UniqueID))
                {
                    DeactivateActiveModulesOfMyType();
                }
            }
            // The content location is the module's own folder combined with the item's
            // ContentSubFolder.
            string path = Path.Combine(ModuleData.QualifiedFolderIAmIn, mi.ContentSubFolder);
            TopScreen.Officer.UpdateActivateModuleConfig(path, this.ModuleData.MID);
        }

        protected override void InternalDeactivate(ModuleItem mi, out bool bReboot)
        {
            bReboot = false;
            _logger.LogInfo("TopScreenModule: InternalDeactivate");
            // The officer is reset before base deactivation runs.
            TopScreen.Officer.ResetToCurrentLocation();
            // The base call's out value replaces the false assigned above.
            base.InternalDeactivate(mi, out bReboot);
        }

        protected override void InternalExpire(ModuleItem mi, out bool bReboot)
        {
            bReboot = false;
            _logger.LogInfo("TopScreenModule: InternalExpire");
            // As with deactivation, the base decides the final bReboot.
            base.InternalExpire(mi, out bReboot);
        }
        #endregion

        #region helpers
        /// <summary>
        /// Returns true when no module of this type is activated or when the update succeeds.
        /// Returns false when marking or updating throws.
        /// </summary>
        public bool DeactivateActiveModulesOfMyType()
        {
            List<IModule> TopScreenModulesActivated = null;
            ModuleMgr.GetIModuleCollByState(SharedModuleStatics.State.Activated, TopScreenModule.MY_TYPE, out TopScreenModulesActivated);
            if (TopScreenModulesActivated != null && TopScreenModulesActivated.Count > 0)
            {
                bool bRetVal = true;
                bool bRequireReboot = false;
                try
                {
                    // deactivate any of my module that are active
                    List<ModuleItem> moduleItems;
                    foreach (IModule imod in TopScreenModulesActivated)
                    {
                        moduleItems = imod.ModuleData.ModuleItems;
                        foreach (ModuleItem mi in moduleItems)
                        {
                            // Marking every item of each activated module only records
                            // DeactivateNow; nothing is deactivated until ModuleMgr.Update runs.
                            mi.ScheduleItem.DeactivationAction = SharedModuleStatics.ModuleActionType.DeactivateNow;
                        }
                    }
                    // Runs once, after all items are marked, for this module type only.
                    ModuleMgr.Update(TopScreenModule.MY_TYPE, out bRequireReboot);
                }
                catch (Exception tblerr)
                {
                    // Items already marked before the exception stay marked; the failure is only
                    // logged and reported through the return value.
                    this._logger.LogErr("DeactivateAllModules failed! " + tblerr.ToString());
                    bRetVal = false;
                }
                return bRetVal;
            }
            return true;
        }
        #endregion
    }
}
