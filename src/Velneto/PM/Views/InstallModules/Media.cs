/*
 * Locates and prepares install media for the install screens through one shared InstallMedia
 * instance. FindInstallableMedia scans logical drives, trying removable drives before CD-ROMs. It
 * looks first for module media and then for older music, promotion and gift-catalog media, and
 * records the drive in ModuleMediaDrive plus a reason for the result. For removable drives it
 * lifts the USB read-only filter while probing, and puts it back when nothing is found or in
 * CleanupAfterInstall. The unlocked drive and a flag are kept as shared state so that only one
 * drive is unlocked at a time. Module media must also pass a copy-protection check.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Velneto.PM.ModuleSupport;
using Velneto.RetailPlatform.ModuleMgmt;
using Velneto.PM.CatalogSupport;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DataHelper;
using System.Collections;
using Velneto.PM.ModuleSupport.MusicModule;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.PhotoGiftingSupport;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.InstallModules
{
    public class InstallMedia
    {
        /// <summary>
        /// Values match the Win32 GetDriveType return codes, so the native result maps straight
        /// onto this enum.
        /// </summary>
        public enum DriveType : uint
        {
            DRIVE_UNKNOWN = 0,
            DRIVE_NO_ROOT_DIR = 1,
            DRIVE_REMOVABLE = 2,
            DRIVE_FIXED = 3,
            DRIVE_REMOTE = 4,
            DRIVE_CDROM = 5,
            DRIVE_RAMDISK = 6,
        }
        private String className = "ModuleMedia";
        /// <summary>
        /// Order matters: FindInstallableMedia checks every removable drive before any CD-ROM
        /// drive.
        /// </summary>
        private DriveType[] supportedDrivesForModules = { DriveType.DRIVE_REMOVABLE, DriveType.DRIVE_CDROM };
        public string _media;
        public string _mediaName;
        /// <summary>
        /// Drive whose USB read-only filter this instance turned off; empty when none is.
        /// </summary>
        private String _mediaReadOnlyDrive = "";
        private DriveType _currentMediaDriveType;
        private LoggingHelper mLog;
        /// <summary>
        /// Win32 call that classifies a root path such as "E:\" into one of the DriveType values.
        /// </summary>
        [DllImport("KERNEL32.DLL")]
        public static extern InstallMedia.DriveType GetDriveType(String lpRootPathName);

        private static InstallMedia _me;
        private InstallMedia()
        {
            this.mLog = new LoggingHelper(className);
        }
        static InstallMedia()
        {
        }

        /// <summary>
        /// Lazily created on first access. All callers, including InstallHelper, share this
        /// instance and its drive state.
        /// </summary>
        public static InstallMedia Media
        {
            get
            {
                if (_me == null)
                {
                    _me = new InstallMedia();
                }
                return _me;
            }
        }
        /// <summary>
        /// True only while this instance has actually changed the write-protect setting for
        /// _mediaReadOnlyDrive.
        /// </summary>
        private bool _mediaReadOnlyPropertyModified = false;
        public string ModuleMediaDrive
        {
            get
            {
                return _media;
            }
            // Every assignment recomputes the media name. Moving to a drive other than the
            // unlocked one clears the flag, after which EnableROFilter no longer acts for the
            // earlier drive.
            set
            {
                _media = value;
                this.DetermineInstallMediaName();
                if (!String.Equals(_media, _mediaReadOnlyDrive))
                {
                    _mediaReadOnlyPropertyModified = false;
                }
            }
        }
        /// <summary>
        /// Returns the text before the first colon, so "E:\" gives "E". A path without a colon
        /// makes Substring throw and yields an empty string.
        /// </summary>
        private string DetermineDriveLetter(string location)
        {
            try
            {
                string toRet = "";
                if (String.IsNullOrEmpty(location))
                {
                    return "";
                }
                toRet = location.Substring(0, location.IndexOf(':'));
                return toRet;
            }
            catch (Exception)
            {
                return "";
            }
        }
        public string ModuleInstallMediaName
        {
            get
            {
                return _mediaName;
            }
            set
            {
                _mediaName = value;
            }
        }
        private PromotionCD _promotionCD = null;

        /// <summary>
        /// Asks ModuleHelper for the name of the media at the current drive, and returns false when
        /// none is found, leaving the name null.
        /// </summary>
        public bool DetermineInstallMediaName()
        {
            ModuleInstallMediaName = ModuleHelper.Instance.DetermineInstallMediaName(_media);
            return ModuleInstallMediaName != null;
        }

        public enum FindMediaResult {FOUND_INSTALL_MEDIA, NOTHING_TO_INSTALL, COPY_PROTECT_VALIDATION_FAILED};
        /// <summary>
        /// Outcome of the last FindInstallableMedia call; it starts as NOTHING_TO_INSTALL.
        /// </summary>
        FindMediaResult _FindInstallableMediaFailedReason = FindMediaResult.NOTHING_TO_INSTALL;

        /// <summary>
        /// Returns true when either pass found media, and ModuleMediaDrive then names that drive.
        /// FindInstallableMediaFailedReason tells why false was returned.
        /// </summary>
        public bool FindInstallableMedia()
        {
            bool foundInstallableMedia = false;
            string[] drives = Directory.GetLogicalDrives();
            _FindInstallableMediaFailedReason = FindMediaResult.NOTHING_TO_INSTALL;
            // The outer loop runs over drive types, so every removable drive is tried before any
            // CD-ROM. Both loops stop once media is found.
            for (int drivesI = 0; drivesI < supportedDrivesForModules.Length && !foundInstallableMedia; drivesI++)
            {
                for (int i = 0; i < drives.Length && !foundInstallableMedia; i++)
                {
                    DirectoryInfo info = new DirectoryInfo(drives[i]);
                    DriveType type = GetDriveType(info.ToString());
                    if (supportedDrivesForModules[drivesI] == type && Directory.Exists(drives[i]))
                    {
                        mLog.LogInfo("Check for Install media at :" + drives[i]);

                        try
                        {
                            //First look for MODULE media to install.
                            DisableROFilter(drives[i]);
                            // The filter is lifted before probing because the module check reads
                            // the drive. If no module media is there, the filter is restored at
                            // once, so at most the found drive stays unlocked.
                            if (FoundModuleMedia(drives[i]))
                            {
                                ModuleMediaDrive = drives[i];
                                _currentMediaDriveType = type;
                                foundInstallableMedia = true;
                                // Ends the inner loop; the outer loop then stops through its
                                // foundInstallableMedia condition.
                                break;
                            }
                            else
                            {
                                EnableROFilter(drives[i]);
                            }
                        }
                        catch (Exception ex)
                        {
                            mLog.LogErr("Exception trying to find module media at strArray[i] " + ex.ToString());
                        }
                    }
                }
            }
            //if we can't see anything we might have older media (music, promotions, gifting catalogs).
            // we need to look for that as well. 

            bool foundInstallMedia = false;
            // The second pass runs only when no module media was found, and it does not touch the
            // read-only filter.
            if (!foundInstallableMedia)
            {
                mLog.LogInfo("Did NOT find MODULE media. Lets look for pre-module installables");
                for (int drivesI = 0; drivesI < supportedDrivesForModules.Length && !foundInstallMedia; drivesI++)
                {
                    for (int i = 0; i < drives.Length && !foundInstallMedia; i++)
                    {
                        DirectoryInfo info = new DirectoryInfo(drives[i]);
                        DriveType type = GetDriveType(info.ToString());
                        if (supportedDrivesForModules[drivesI] == type && Directory.Exists(drives[i]))
                        {
                            mLog.LogInfo("Check for pre-module Install media at :" + drives[i]);
                            // The || short-circuits, so music is checked first, then promotions,
                            // then gift catalogs. A match also sets ModuleMediaDrive inside the
                            // probe.
                            if ((FoundMusicMedia(drives[i])) || (FoundPromotionMedia(drives[i])) || (FoundGiftingMedia(drives[i])))
                            {
                                ModuleMediaDrive = drives[i];
                                _currentMediaDriveType = type;
                                foundInstallMedia = true;
                            }
                        }
                    }
                }
            }

            //Check for valid media if media was found...
            if (foundInstallableMedia && !ValidateCopyProtectedMedia(ModuleMediaDrive, _currentMediaDriveType))
            {
                // Only module media is validated. On failure the drive stays in ModuleMediaDrive
                // with its filter still lifted, but false is returned with
                // COPY_PROTECT_VALIDATION_FAILED.
                mLog.LogErr("Install media found but validation failed.");
                _FindInstallableMediaFailedReason = FindMediaResult.COPY_PROTECT_VALIDATION_FAILED;
                return false;
            }

            if (foundInstallableMedia || foundInstallMedia)
            {
                _FindInstallableMediaFailedReason = FindMediaResult.FOUND_INSTALL_MEDIA;
            }
            else
            {
                _FindInstallableMediaFailedReason = FindMediaResult.NOTHING_TO_INSTALL;
            }

            if (foundInstallableMedia)
            {
                return true;
            }
            return foundInstallMedia;
        }
        public FindMediaResult FindInstallableMediaFailedReason
        {
            get { 
                return _FindInstallableMediaFailedReason;                
            }
        }

        /// <summary>
        /// Uses its own ModuleInstaller, so probing does not change the installer InstallHelper
        /// holds. Any exception counts as not found.
        /// </summary>
        private bool FoundModuleMedia(string path)
        {
            bool foundMedia = false;
            try
            {
                //look for Module install media.
                Velneto.RetailPlatform.ModuleMgmt.ModuleInstaller installer = new Velneto.RetailPlatform.ModuleMgmt.ModuleInstaller();
                installer.InstallFromPath = path;
                foundMedia = installer.IsValidMedia();
            }
            catch (Exception ex)
            {
                mLog.LogErr("InstallMedia:FoundModuleMedia at'" + path + "' exception occured =" + ex.ToString());
            }

            mLog.LogInfo("Media path " + path + " is " + ((foundMedia) ? "valid." : "NOT valid."));
            return foundMedia;
        }
        /// <summary>
        /// Each public Found method sets ModuleMediaDrive to the path on success, which recomputes
        /// the media name. A caller probing several paths therefore ends with the last match as the
        /// drive.
        /// </summary>
        public bool FoundMusicMedia(String path)
        {
            bool foundMedia = false;
            Velneto.PM.ModuleSupport.MusicModule.MusicInstallerHelper helper = new MusicInstallerHelper();
            Hashtable contents = new Hashtable();
            foundMedia = helper.FolderHasAllNecessaryFiles(path, ref contents);
            if (foundMedia)
            {
                ModuleMediaDrive = path;
                mLog.LogInfo("FoundMusicMedia : Found install media for music at " + path);
            }
            return foundMedia;
        }
        /// <summary>
        /// On success the PromotionCD is cached for MyPromotionCD, which InstallHelper reads for
        /// the promotion's name. Exceptions are logged at info level and count as not found.
        /// </summary>
        public bool FoundPromotionMedia(string path)
        {
            bool foundMedia = false;
            try
            {
                PromotionCD cd = new PromotionCD();
                foundMedia = cd.IsValidPromotionCD();
                if (foundMedia)
                {
                    ModuleMediaDrive = path;
                    _promotionCD = cd;
                    mLog.LogInfo("FoundPromotionMedia : Found install media for promotions at " + path);
                }
            }
            catch (Exception ex)
            {
                mLog.LogInfo("FoundPromotionMedia : Exception " + ex.ToString());
            }
            return foundMedia;
        }
        /// <summary>
        /// Null until FoundPromotionMedia succeeds; it then holds the last valid CD found.
        /// </summary>
        public PromotionCD MyPromotionCD { get { return _promotionCD; } }

        public bool FoundGiftingMedia(String path)
        {
            bool foundMedia = false;
            try
            {
                //look for ISV Catalog media
                CatalogCD catCD = new CatalogCD();
                foundMedia = catCD.IsValidCatalogCD();
                if (foundMedia)
                {
                    ModuleMediaDrive = path;
                    mLog.LogInfo("FoundGiftingMedia : Found install media for gifting at " + path);
                }
            }
            catch (Exception ex)
            {
                mLog.LogInfo("FoundGiftingMedia : Exception " + ex.ToString());
            }
            return foundMedia;
        }

        /// <summary>
        /// Tries each media kind in order and stops at the first match, so later probes and their
        /// side effects are skipped.
        /// </summary>
        public Boolean ValidInstallMedia(String installPath)
        {
            if (InstallMedia.Media.FoundModuleMedia(installPath) ||
                InstallMedia.Media.FoundMusicMedia(installPath) ||
                InstallMedia.Media.FoundPromotionMedia(installPath) ||
                InstallMedia.Media.FoundGiftingMedia(installPath)
                )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Opens the drawer on a separate thread so the caller does not wait. An exception on that
        /// thread is not caught by the caller's try blocks.
        /// </summary>
        public void EjectMedia()
        {
            System.Threading.Thread thread = new System.Threading.Thread(OpenCDDrawer);
            thread.Start();
        }
        /// <summary>
        /// Takes the drive from the first character of the CD reader device's InputDrives, so "D"
        /// gives "D:\", and opens the drawer only when that root exists. Devices that are not
        /// IFileCaptureDevice are ignored.
        /// </summary>
        void OpenCDDrawer()
        {
            IDevice device = DeviceManager.Instance.GetDevice("CDROMREADERDEVICE");
            if (device is IFileCaptureDevice)
            {
                string inputDrive = ((IFileCaptureDevice)device).InputDrives;
                if (inputDrive != null && inputDrive.Length > 0)
                {
                    string cdromDrive = inputDrive[0] + ":\\";
                    if (Directory.Exists(cdromDrive))
                    {
                        DataCDHelper cd = new DataCDHelper();
                        cd.OpenDrawer();
                        IDataHelper3 helper = cd;
                        helper.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Lifts the read-only filter only for removable drives and only one drive at a time. A
        /// request for a second drive while the first is unlocked is logged and ignored. The drive
        /// is remembered only when the setting really changed.
        /// </summary>
        public void DisableROFilter(string installDir)
        {
            mLog.LogInfo("InstallMedia: DisableROFilter");
            if (installDir == null)
            {
                return;
            }
            if (_mediaReadOnlyPropertyModified && !installDir.Equals(this._mediaReadOnlyDrive))
            {
                mLog.LogErr("InstallMedia: Programmer error.  Cannot disable RO filter on more than one drive at a time!");
                return;
            }
            if (DriveType.DRIVE_REMOVABLE.Equals(GetDriveType(installDir)))
            {
                _mediaReadOnlyPropertyModified = EnableUSBPortReadOnlyFilter(DetermineDriveLetter(installDir), false);
                if (_mediaReadOnlyPropertyModified)
                {
                    _mediaReadOnlyDrive = installDir;
                }
            }
        }
        /// <summary>
        /// Restores the filter only if this instance changed it, and only for the same drive. The
        /// state is then reset so another drive can be unlocked.
        /// </summary>
        public void EnableROFilter(string installDir)
        {
            if (_mediaReadOnlyPropertyModified && !installDir.Equals(this._mediaReadOnlyDrive))
            {
                mLog.LogErr("InstallMedia: Programmer error.  RO filter disabled on " + this._mediaReadOnlyDrive + " NOT disabled on " + installDir + "!");
                return;
            }
            if (_mediaReadOnlyPropertyModified)
            {
                EnableUSBPortReadOnlyFilter(DetermineDriveLetter(installDir), true);
                _mediaReadOnlyPropertyModified = false;
                _mediaReadOnlyDrive = "";
            }
        }

        /// <summary>
        /// Returns early when no drive was ever set. The finally block restores the filter even if
        /// ejecting fails.
        /// </summary>
        public void CleanupAfterInstall(bool ejectCD)
        {
            mLog.LogInfo("InstallMedia: CleanupAfterInstall -ejectCD:" +ejectCD);
            if (ModuleMediaDrive == null)
            {
                return;
            }

            try
            {
               try
                {
                    if (ejectCD)
                    {
                        this.EjectMedia();
                    }
                }
                catch (Exception ex)
                {
                    mLog.LogErr("Exception ejecting install media CD :" + ex.ToString());
                }
            }
            finally
            {
                EnableROFilter(ModuleMediaDrive);
            }
        }
        public void CleanupAfterInstall()
        {
            this.CleanupAfterInstall(true);
        }

        /// <summary>
        /// Module media must carry the validation executable at its root; a missing file fails, and
        /// so does a run that cannot execute. After a run, the result is read and the helper's
        /// status is reset before the result is returned.
        /// </summary>
        private bool ValidateCopyProtectedMedia(string ModuleMediaDrive, DriveType currentDriveType)
        {
            if (File.Exists(Path.Combine(ModuleMediaDrive, ValidateProtectedMediaHelper.VALIDATION_EXE)))
            {
                ValidateProtectedMediaHelper validate = new ValidateProtectedMediaHelper();
                if (validate.RunValidationCheck(ModuleMediaDrive))
                {
                    mLog.LogWarn("Validation executed. Check validation.");
                    bool paymentValidation = validate.IsValid();
                    validate.ResetValidationStatus();
                    return paymentValidation;
                }
                else
                {
                    mLog.LogWarn("ValidateMedia - Validation could not execute.");
                    return false;
                }
            }
            else
            {
                mLog.LogErr("ValidateCopyProtectedMedia - Module does not contain validation executable.");
                return false;
            }
        }

        /// <summary>
        /// Joins by plain concatenation, so ModuleMediaDrive must end in a separator: "E:\" gives
        /// "E:\ValidateMedia.exe".
        /// </summary>
        private bool ValidationEXEExists()
        {
            string validationCheck = ModuleMediaDrive + "ValidateMedia.exe";
            return File.Exists(validationCheck);
        }

        /// <summary>
        /// Sets the front-panel USB write-protect when the given drive letter is among the
        /// mass-storage drives reported by the monitor. Returns true only if the setting was
        /// changed. It returns false if the setting was already at the requested value, if the
        /// drive is not listed, or if anything throws.
        /// </summary>
        private bool EnableUSBPortReadOnlyFilter(String driveLetter, bool enabled)
        {
            bool retValue = false;
            USBMONITORLib.MonitorClass driveMonitor = null;

            object Drivelist = null, physicalNames = null;
            string[] drivesArray = null, physicalArray = null;



            // Accepts "E", "E:" or "E:\" alike by keeping only the part before the first colon.
            driveLetter = driveLetter.Split(':')[0];

            try
            {

                driveMonitor = new USBMONITORLib.MonitorClass();

                // Both outputs come back as objects and are cast to string arrays; only the drive
                // list is matched below.
                driveMonitor.GetMassStorageInfo(out Drivelist, out physicalNames);

                drivesArray = (string[])Drivelist;
                physicalArray = (string[])physicalNames;


                for (int PortIndex = 0; PortIndex < drivesArray.Length; PortIndex++)
                {
                    // Drive letters are compared case-insensitively.
                    if (drivesArray[PortIndex].ToUpper() == driveLetter.ToUpper())
                    {
                        // The write-protect property is one setting on the monitor, not one per
                        // drive, so the drive match only decides whether to change it.
                        if (enabled == driveMonitor.WriteProtectUSBFrontPanelPort)
                        {
                            mLog.LogDebug("USB Port " + driveLetter + " write protect already at desired setting = " + enabled.ToString());
                            retValue = false;
                            break;
                        }
                        mLog.LogDebug("Changing USB Port " + driveLetter + " write protect to " + enabled.ToString());
                        driveMonitor.WriteProtectUSBFrontPanelPort = enabled;
                        // Waits two seconds after the change before reading the setting back for
                        // the log.
                        System.Threading.Thread.Sleep(2000);
                        mLog.LogDebug("USB Port " + driveLetter + " write protect is now " + driveMonitor.WriteProtectUSBFrontPanelPort.ToString());
                        retValue = true;
                        break;
                    }
                }
            }
            catch (Exception)
            {
                retValue = false;
                if (driveMonitor != null)
                {
                    driveMonitor = null;
                }
            }
            return retValue;
        }
    }
}
