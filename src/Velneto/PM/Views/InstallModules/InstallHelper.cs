/*
 * Builds a list of installable items from an install path and installs them one by one, reporting
 * progress through two events. GetInstallableList asks the shared ModuleInstaller for the modules
 * at the path, then probes the InstallMedia singleton for older music, promotion and gift-catalog
 * media and appends one entry for each kind found. DoTheInstall walks that same stored list, so
 * GetInstallableList must run first against the same installer. Modules are loaded by their index
 * in the installer, while the older kinds go through InstallObj. Each item raises ModuleBegin
 * before and ModuleCompleted after its attempt, and the reboot needs of all items are OR-ed into
 * one result.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ModuleMgmt;
using Velneto.RetailPlatform.SoftwareManifest;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DataHelper;
using Velneto.PM.CatalogSupport;
using Velneto.PM.ModuleSupport;
using Velneto.PM.ModuleSupport.MusicModule;
using Velneto.PM.PhotoGiftingSupport;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.InstallModules
{
    public class InstallHelper
    {
        private const String InstallKey = "ModuleInstall";
        /// <summary>
        /// Config section and key read by getInstallPath; the section resolves to
        /// "ModuleInstall\ModuleInstallSetting".
        /// </summary>
        private const String InstallSettingsKey = InstallKey + "\\ModuleInstallSetting";
        private const String InstallDirKey = "InstallDir";

        private LoggingHelper _logger;
        /// <summary>
        /// Items found by the last GetInstallableList call. DoTheInstall installs exactly this
        /// list, and each call to GetInstallableList replaces it.
        /// </summary>
        private List<InstallableObj> _installObjs;


        /// <summary>
        /// Raised once per item after its install attempt with the final status, including when the
        /// attempt threw inside the per-item handler.
        /// </summary>
        public event ModuleEventHandler ModuleCompleted;
        /// <summary>
        /// Raised once per item before its install attempt, with a status whose reason is
        /// ModNoReason and no error flagged yet.
        /// </summary>
        public event ModuleEventHandler ModuleBegin;
        /// <summary>
        /// Shared by GetModuleList, GetInstallableList and DoTheInstall. The module indices stored
        /// in the list refer to this installer's Modules, so it must not be pointed at another path
        /// between listing and installing.
        /// </summary>
        private ModuleInstaller mModuleInstaller = new ModuleInstaller();

        public InstallHelper()
        {
            _logger = new LoggingHelper("InstallHelper");
        }

        public List<ModuleData> GetModuleList(string installPath)
        {
            try
            {
                // A null or empty path is only logged: the installer is still pointed at it and
                // its Modules are returned. Any exception instead yields null, not an empty list.
                if (installPath == null || installPath.Equals(""))
                {
                    _logger.LogErr("Cannot get module list. Install path not defined.");
                }
                mModuleInstaller.InstallFromPath = installPath;
                List<ModuleData> modData = mModuleInstaller.Modules;
                return modData;
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception getting module list: " + ex.ToString());
                return null;
            }
        }

        public List<InstallableObj> GetInstallableList(string installPath)
        {
            return GetInstallableList(installPath, InstallMechanism.MECHANISM_SM3);
        }
        public List<InstallableObj> GetInstallableList(string installPath, InstallMechanism installMechanism)
        {
            return this.GetInstallableList(installPath, installMechanism, null);
        }
        public List<InstallableObj> GetInstallableList(string installPath, InstallMechanism installMechanism, string installMediaName)
        {
            // The list is replaced up front, so an invalid path leaves DoTheInstall with an empty
            // list rather than the previous one.
            _installObjs = new List<InstallableObj>();

            // Setting the drive also recomputes the media name inside InstallMedia, and this
            // happens even for a null or empty path.
            InstallMedia.Media.ModuleMediaDrive = installPath;

            if (installPath == null || installPath.Equals(""))
            {
                _logger.LogErr("Cannot get list of installable objects. Install path not defined.");
                return _installObjs;
            }

            // Because && short-circuits, DetermineInstallMediaName runs only when no name was
            // passed in, so a caller's name is never overwritten. When the lookup finds nothing,
            // the name stays null.
            if (null == installMediaName && InstallMedia.Media.DetermineInstallMediaName()) //Be careful of logic here this operator is evaluated; left to right. do not reverse order
            {
                installMediaName = InstallMedia.Media.ModuleInstallMediaName;
            }

            try
            {
                // Failures reading modules are logged and the scan goes on, so the older media
                // kinds below can still be listed.
                mModuleInstaller.SetInstallFromInfo(installPath, installMediaName, installMechanism);
                List<ModuleData> modData = mModuleInstaller.Modules;
                for (int i = 0; i < modData.Count; i++)
                {
                    // The index i ties the entry to position i of the installer's Modules, and
                    // DoTheInstall passes it to Load. For example, three modules yield entries
                    // with indices 0, 1 and 2.
                    InstallableObj obj = new InstallableObj(InstallableObj.InstallType.MODULE, i, modData[i]);
                    _installObjs.Add(obj);
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception on GetInstallableList for modules at " + installPath + " " + ex.ToString());
            }

            // Each older media kind adds at most one entry. These probes also set InstallMedia's
            // drive to installPath when they succeed.
            if (InstallMedia.Media.FoundMusicMedia(installPath))
            {
                InstallableObj obj = new InstallableObj(InstallableObj.InstallType.DVDMusic);
                obj.Version = "";
                obj.SubName = MusicInstallerHelper.MusicVersion(installPath);
                _installObjs.Add(obj);
            }

            if (InstallMedia.Media.FoundPromotionMedia(installPath))
            {
                InstallableObj obj = new InstallableObj(InstallableObj.InstallType.PROMOTION);
                string promoName; string versioNum; string strength; long size;
                // Reads from the PromotionCD that FoundPromotionMedia just cached. Only the name
                // is used; the version, strength and size outputs are discarded.
                PromotionManager.ReadPromotion(InstallMedia.Media.MyPromotionCD, out promoName, out versioNum, out strength, out size);
                obj.Version = "";
                obj.SubName = promoName;
                _installObjs.Add(obj);
            }

            if (InstallMedia.Media.FoundGiftingMedia(installPath))
            {
                InstallableObj obj = new InstallableObj(InstallableObj.InstallType.GIFTING);
                string catName;
                string catVersion;
                // Gift catalogs are the only older kind given a real version here; music and
                // promotion entries use an empty version.
                PhotoGiftingSupport.PhotoGiftingSupport.CatalogNameVersion(installPath, out catName, out catVersion);
                obj.SubName = catName;
                obj.Version = catVersion;
                _installObjs.Add(obj);
            }

            return _installObjs;
        }

        public bool DoTheInstall(String installPath, out bool bRebootNeeded, InstallMechanism installMechanism)
        {
            return this.DoTheInstall(installPath, out bRebootNeeded, installMechanism, null);
        }
        public bool DoTheInstall(String installPath, out bool bRebootNeeded, InstallMechanism installMechanism, string manifestVersionStr)
        {
            // An empty list is only logged: the loop then runs zero times and true is returned. A
            // null list makes the Count access below throw, which the outer handler turns into
            // false.
            if (_installObjs == null || _installObjs.Count <= 0)
            {
                _logger.LogErr("Cannot Install; nothing to install");
            }

            bool allSuccessful = true;
            bRebootNeeded = false;
            // Reset for each item so that one item's reboot need does not leak into the next
            // item's status.
            bool requiresReboot = false;
            try
            {
                for (int i = 0; i < _installObjs.Count; i++)
                {
                    bool successfulInstall = false;
                    requiresReboot = false;
                    InstallableObj obj = _installObjs[i];
                    // A fresh status is built per item. It is passed to both events and filled in
                    // between them.
                    ModuleStatus stat = new ModuleStatus(obj, i, false, false);
                    stat.ModStatus = SharedModuleStatics.ModuleExceptionReason.ModNoReason;
                    RaiseModuleBegin(stat);
                    try
                    {
                        //Installable is a module        
                        if (obj.InstallObjType == InstallableObj.InstallType.MODULE)
                        {
                            try
                            {
                                // Load uses the index assigned in GetInstallableList. Text strings
                                // are added only after Load returns, and their failure is logged
                                // as a warning without changing the item's success.
                                mModuleInstaller.Load(obj.ModIndex, true, out requiresReboot);
                                successfulInstall = true;
                                // Install Text Contents
                                // -------------------------------
                                bool rtn = InstallTextDataSupport.Instance.AddTextStringsToDatabase(obj.ModData.QualifiedFolderIAmIn);
                                if (rtn == false)
                                {
                                    _logger.LogWarn("Module (" + obj.ModData.UIName + ") loaded but text installation had errors.");
                                }
                                // -------------------------------                                
                            }
                            catch (ModuleException modEx)
                            {
                                // The exception's reason and message are copied into the status so
                                // listeners can show a specific failure.
                                stat.ErrorOccured = true;
                                stat.ModStatus = modEx.Reason;
                                stat.ErrorMsgKey = modEx.Message; //This came out as a literal and matches the text degbug message for moudle Media load FAIL CODE MAP
                                successfulInstall = false;
                                requiresReboot = false;
                                _logger.LogErr("ModuleException occured on moduleInstaller load. " + modEx.ToString());
                            }
                            catch (Exception ex)
                            {
                                // Other exceptions leave ModStatus at ModNoReason and ErrorMsgKey
                                // unset, so listeners only see that an error occurred.
                                stat.ErrorOccured = true;
                                successfulInstall = false;
                                requiresReboot = false;
                                _logger.LogErr("Exception occured on load of moduleInstaller load. " + ex.ToString());
                            }
                        }
                        else if (obj.InstallObjType == InstallableObj.InstallType.DVDMusic ||
                                 obj.InstallObjType == InstallableObj.InstallType.GIFTING ||
                                 obj.InstallObjType == InstallableObj.InstallType.PROMOTION
                            )
                        {
                            // A failed older-media install never counts toward a reboot, even if
                            // InstallObj reported one; the gift catalog path sets the flag before
                            // it installs.
                            successfulInstall = InstallObj(obj, out requiresReboot, ref stat);
                            if (!successfulInstall) { stat.ErrorOccured = true; requiresReboot = false; }
                        }
                        else
                        {
                            // Any other type counts as a failure, so allSuccessful becomes false.
                            successfulInstall = false;
                            _logger.LogErr("Do not know how to install installable object ", obj.Name);
                        }

                        // For example, items needing no reboot, a reboot and no reboot give
                        // bRebootNeeded true. It is never reset to false inside the loop.
                        bRebootNeeded |= requiresReboot;
                        stat.RebootNeeded = requiresReboot;
                        if (successfulInstall)
                        {
                            stat.Installed = true;
                            stat.Status = ModuleStatus.TheStatus.INSTALL_SUCCESS;
                            // The manifest version string is recorded only for successfully loaded
                            // modules; older media kinds ignore it.
                            if (null != manifestVersionStr)
                            {
                                if (obj.InstallObjType == InstallableObj.InstallType.MODULE)
                                {
                                    ModuleHelper.Instance.UpdateManifestVersionStrForModule(obj.ModData.UniqueID, manifestVersionStr);
                                }
                            }
                        }
                        else
                        {
                            stat.Installed = false;
                            // One failure makes the whole call return false, but the remaining
                            // items are still attempted.
                            allSuccessful = false;
                            stat.ErrorOccured = true;
                            stat.Status = ModuleStatus.TheStatus.INSTALL_FAILED;
                        }
                        RaiseModuleCompleted(stat);
                    }
                    catch (Exception ex2)
                    {
                        allSuccessful = false;
                        _logger.LogErr("ModuleInstallHelper: Installing module " + obj.Name + " failed! " + ex2.ToString());
                        // The status is rebuilt from scratch, so error details set before the
                        // exception are not passed to listeners.
                        stat = new ModuleStatus(obj, i, requiresReboot, false);
                        stat.Status = ModuleStatus.TheStatus.INSTALL_FAILED;
                        RaiseModuleCompleted(stat);
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached when the loop itself fails. The remaining items are then skipped without
                // ModuleCompleted being raised for them.
                allSuccessful = false;
                _logger.LogErr("ModuleInstallHelper: Module installation exception " + ex.ToString());
            }

            _logger.LogInfo("ModuleInstallHelper: Installation of modules complete. Successful= " + allSuccessful + " Reboot = " + bRebootNeeded);
            return allSuccessful;
        }

        /// <summary>
        /// Both raisers skip the call when no handler is subscribed, and they run the handlers on
        /// the installing thread.
        /// </summary>
        private void RaiseModuleCompleted(ModuleStatus stat)
        {
            if (ModuleCompleted != null)
            {
                ModuleCompleted(stat);
            }
        }
        private void RaiseModuleBegin(ModuleStatus stat)
        {
            if (ModuleBegin != null)
            {
                ModuleBegin(stat);
            }
        }

        /// <summary>
        /// Dispatches the three older media kinds; any other type returns false with requiresReboot
        /// false. Promotions install from the drive held by InstallMedia rather than from obj, and
        /// they copy their error key into the status only on failure.
        /// </summary>
        public bool InstallObj(InstallableObj obj, out bool requiresReboot, ref ModuleStatus status)
        {
            bool successfulInstall=false;
            requiresReboot = false;
            if (obj.InstallObjType.Equals(InstallableObj.InstallType.DVDMusic))
            {
                successfulInstall = installOldStyleMusic(obj, out requiresReboot, ref status);
            }
            else if (obj.InstallObjType.Equals(InstallableObj.InstallType.GIFTING))
            {
                successfulInstall = installOldStyleGiftCatalog(obj, out requiresReboot, ref status);
            }
            else if (obj.InstallObjType.Equals(InstallableObj.InstallType.PROMOTION))
            {
                successfulInstall = PromotionManager.Install(InstallMedia.Media.ModuleMediaDrive);
                if (!successfulInstall)
                {
                    status.ErrorMsgKey = PromotionManager.mErrorMessageKey;
                }
            }
            return successfulInstall;
        }

        /// <summary>
        /// Installs DVD music only when no music module is active. It first installs an expiration
        /// schedule from a fixed folder under the connection directory and counts that as done only
        /// if a music module then reports active. Only after that does it run the item's music
        /// installer executable. requiresReboot is always false on this path.
        /// </summary>
        private bool installOldStyleMusic(InstallableObj obj, out bool requiresReboot, ref ModuleStatus status)
        {
            bool successfulInstall = false;
            requiresReboot = false;
            if (obj.InstallObjType.Equals(InstallableObj.InstallType.DVDMusic))
            {
                if (ModuleHelper.Instance.ModuleIsActive(MusicModule.MY_TYPE))
                {
                    _logger.LogWarn("Cannot install old style music.  A music module is already active.");
                    // The status key names a versioning conflict for the UI, and the method
                    // returns false without installing the schedule.
                    status.ErrorMsgKey = "FormInstallModules.MUSIC_INSTALL_RULES_VOILATED_VERSIONING_CONFLICT"; 
                    successfulInstall = false;
                }
                else
                {
                    _logger.LogInfo("InstallHelper: Installation of old music requires music module to manage their expiration!  Installing module now.");


                    try
                    {
                        ModuleHelper.Instance.InstallASchedule(ModuleHelper.Instance.get_velneto_conn_dir() + ModuleHelper.PATH_TO_OLD_MUSIC_MODULE + "\\MediaModule.xml");
                        if (ModuleHelper.Instance.ModuleIsActive(MusicModule.MY_TYPE))
                        {
                            successfulInstall = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr("Exception installing DVD Music Expiration module. " + ex.ToString());
                        successfulInstall = false;
                        status.ErrorMsgKey = "FormInstallModules.MUSIC_INSTALL_ERROR_INSTALLING_EXPIRATION_SCHEDULE";
                    }

                    try
                    {
                        if (successfulInstall)
                        {
                            // If the executable fails, the schedule just installed is deleted to
                            // undo the first step, but only when exactly one module has the old
                            // music id.
                            successfulInstall = ModuleHelper.Instance.execute(obj.GetInstallMusicExe(), obj.GetInstallMusicExeParams());
                            if (!successfulInstall)
                            {
                                status.ErrorMsgKey = "Setup.InstallPictureDVDMusic.ErrorInstallingContent";
                                bool rebootneeded = false;
                                try
                                {
                                    List<ModuleData> musicModuleList = null;
                                    Velneto.RetailPlatform.ModuleMgmt.ModuleMgr.GetModuleCollByMID(MusicModule.MY_OLD_MUSIC_UNIQUE_ID, out musicModuleList);
                                    if (musicModuleList.Count == 1)
                                    {
                                        Velneto.RetailPlatform.ModuleMgmt.ModuleMgr.Delete(musicModuleList[0].UniqueID, out rebootneeded);
                                    }
                                    else
                                    {
                                        _logger.LogErr("Error deleting old music schedule. More than one music module.");
                                    }
                                }
                                catch (Exception)
                                {
                                    _logger.LogErr("MusicModule old music expiration schedule could not be deleted but music has been installed!");
                                }
                                // A reboot request from deleting the schedule is logged as an
                                // error but is not reported to the caller.
                                if (rebootneeded) { _logger.LogErr("MusicModule now requires a reboot! Program error."); }
                            }
                            else
                            {
                                // On success, the installed media name is written into the music
                                // module's manifest.
                                MusicModule.UpdateManifestMediaNameForMusic(MusicModule.GetMusicInstallCDName(), MusicModule.MY_TYPE);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr("Exception installing old style music. " + ex.ToString());
                        successfulInstall = false;
                        status.ErrorMsgKey = "Setup.InstallPictureDVDMusic.ErrorInstallingContent";
                    }
                }
            }
            return successfulInstall;
        }

        /// <summary>
        /// Refuses when a gift catalog module is already active. Otherwise requiresReboot is set
        /// before CatalogManager.Install runs from the media drive plus a trailing separator, so
        /// the flag stays true even on failure; DoTheInstall then clears it.
        /// </summary>
        private bool installOldStyleGiftCatalog(InstallableObj obj, out bool requiresReboot, ref ModuleStatus status)
        {
            bool successfulInstall = false;
            requiresReboot = false;
            if (obj.InstallObjType.Equals(InstallableObj.InstallType.GIFTING))
            {
                if (ModuleHelper.Instance.ModuleIsActive(Velneto.PM.ModuleSupport.GiftCatalogModule.GiftCatalogModule.MY_TYPE))
                {
                    successfulInstall = false;
                    status.ErrorMsgKey = "FormInstallModules.GIFTING_INSTALL_RULES_VOILATED_VERSIONING_CONFLICT";
                }
                else
                {
                    //This will most cetainly require a re-boot and give the message that one is needed
                    requiresReboot = true;
                    successfulInstall = CatalogManager.Install(InstallMedia.Media.ModuleMediaDrive + "\\");
                    if (!successfulInstall)
                    {
                        status.ErrorMsgKey = CatalogManager.mErrorMessageKey;
                    }
                    return successfulInstall;
                }
            }
            return successfulInstall;
        }

        /// <summary>
        /// Reads the configured install directory from the section and key above; no default is
        /// applied here.
        /// </summary>
        public string getInstallPath()
        {
            string installPath;
            installPath = Cfg.GetString(InstallSettingsKey, InstallDirKey);
            return installPath;
        }

    }
}
