/*
 * Module that installs a gifting catalog. Loading succeeds only when catalog files are present in
 * the module's own folder; activation installs the catalog from the item's content folder and
 * writes a marker file; deactivation removes the installed catalog; expiry only logs. Activation
 * and deactivation both ask for a reboot. Missing content at load, an activation conflict and a
 * failed install each surface as an informational ModuleException carrying a prefixed message key.
 */
using System;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ModuleMgmt;
using Velneto.PM.CatalogSupport;
namespace Velneto.PM.ModuleSupport.GiftCatalogModule
{

    public class GiftCatalogModule : ModuleBase
    {
        #region data
        public static string MY_TYPE = "GiftCatalogModuleType";

        public static string MODULE_INSTALLED_FILENAME = "InstalledByModule.txt";
        LoggingHelper _logger;
        #endregion data

        #region Construction / Destruction


        public GiftCatalogModule(string loggingCatg, ModuleData modData)
            : base(loggingCatg, modData)
        {
            _logger = new LoggingHelper("GiftCatalogModule");
        }

        #endregion 


        protected override void InternalLoad()
        {            
            string path = ModuleData.QualifiedFolderIAmIn;
            
            // Without catalog files the base load is skipped and an informational exception with a
            // prefixed key is raised instead.
            if(GiftCatalogModuleHelper.Helper.ValidGiftingMedia(path))
            {
                base.InternalLoad();
            }
            else
            {
                throw new ModuleException(SharedModuleStatics.ModuleExceptionReason.INFORMATIONAL,
                                            ModuleHelper.MODULE_APP_ERROR_PREFIX + "NO_LOAD_INCOMPLETE_CONTENT");
            }
        }

        protected override void InternalActivate(ModuleItem mi, out bool bReboot)
        {
            bReboot = true;

            _logger.LogErr("GiftCatalogModule ACTIVATE");
            // only allow this module to be activated if there is not another one activated
            if (ModuleHelper.Instance.ModuleIsActive(GiftCatalogModule.MY_TYPE) &&
                !ModuleHelper.Instance.ModuleUniqueIDIsActive(GiftCatalogModule.MY_TYPE, ModuleData.UniqueID))
            {
                throw new ModuleException(SharedModuleStatics.ModuleExceptionReason.INFORMATIONAL,
                                            ModuleHelper.MODULE_APP_ERROR_PREFIX + "GIFTING_CANNOT_ACTIVATE_ONE_IS_ACTIVE");

            }
            string contentPath = mi.FullPathOfMyContentFolder;   

            // A trailing backslash is appended to the content folder path before it is handed to
            // the install.
            bool bSuccess = CatalogManager.Install( contentPath+"\\", false, false );

            if (bSuccess)
            {
                //possible state of upgrade from prior version with ett-style gifting catalog. Need to denote as if it was installed via CDCatalogModule.
                try
                {
                    // File.Create makes an empty marker file (or truncates an existing one) and
                    // Dispose closes the handle at once; a failure here is only logged because the
                    // catalog itself is already installed.
                    System.IO.File.Create(System.IO.Path.Combine(PathAccessor.Qualify("{PhotoGiftingCatalogPath}"), MODULE_INSTALLED_FILENAME)).Dispose();
                }
                catch (Exception)
                {
                    _logger.LogErr("Exception trying to denote catalog install via modules for upgrade path.  Manifest discrepancy may exist.  Install was successful.");
                }

            }
            else
            {
                // The message key comes from CatalogManager's error field, appended to the module
                // error prefix.
                throw new ModuleException(SharedModuleStatics.ModuleExceptionReason.INFORMATIONAL,
                                            ModuleHelper.MODULE_APP_ERROR_PREFIX + CatalogManager.mErrorMessageKey );
            }
        }

        protected override void InternalDeactivate(ModuleItem mi, out bool bReboot)
        {
            bReboot = true;
        
            _logger.LogInfo("GiftCatalogModule DEACTIVATE");
            
            bool bSuccess = CatalogManager.RemoveExistingCatalog();
            // A failed removal is logged and not thrown, so deactivation still completes.
            if(!bSuccess)
                _logger.LogErr("RemoveExistingCatalog failed in GiftCatalogModule DEACTIVATE method. Ignoring.");
        }


        protected override void InternalExpire(ModuleItem mi, out bool bReboot)
        {
            // Expiry requests no reboot and leaves the content folder untouched here.
            bReboot = false;
            _logger.LogInfo("GiftCatalogModule " + mi.MIID + " expiring " + mi.FullPathOfMyContentFolder + ". ");
        }

        /// <summary>
        /// Returns the MIID of the first ACTIVE item only when the new state is exactly
        /// "Activated"; for any other state, e.g. "Deactivated", every item is skipped and an empty
        /// string is returned.
        /// </summary>
        protected override string GetExtraDeviceHistoryLogInfoForStateTransition(string newState)
        {
            string activeMIID = "";

            foreach (ModuleItem mi in ModuleData.ModuleItems)
            {
                if (newState.Equals("Activated") && mi.State == SharedModuleStatics.State.ACTIVE)
                {
                    activeMIID = mi.MIID;
                    break;
                }

            }

            return activeMIID;
        }
    }
}
