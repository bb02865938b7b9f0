/*
 * Copies a settings group from a CD-ROM or USB drive into a working directory on the kiosk while
 * reporting progress to the dialog. DoBegin takes the USB path when LoadMedia is "USB" in any
 * case, and the CD path otherwise. Each path finds the drive, checks it for a version.txt, then
 * copies its contents, reporting progress through FireProgress and failures through FireFailureCD
 * or FireFailureUSB. The drive found is kept in m_deviceName and the copy outcome in
 * m_fetchFailed, so search, verify and fetch must run in that order. DoEnd turns the outcome into
 * the dialog's Cancel or OK result.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.DataHelper;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.Setup
{
    public partial class DialogFindSettingsGroupsController : IDialogProgressController, IProgressController, DialogFindSettingsGroups.IController
    {
        #region Private members

        /// <summary>
        /// Result codes from VerifySettingsCD; any value above zero ends the run and is passed to
        /// FireFailureCD.
        /// </summary>
        private readonly int CD_OK = 0;
        private readonly int NO_CD = 1;        // no CD inserted
        private readonly int INVALID_CD = 2;   // CD doesn't contain settings group

        /// <summary>
        /// Matches the numeric value of DriveType.CDRom, compared after casting the drive type to
        /// int.
        /// </summary>
        private readonly int DRIVE_CDROM = 5;   // CD-ROM device type

        /// <summary>
        /// Result codes from VerifySettingsUSB, handled the same way as the CD codes.
        /// </summary>
        private readonly int USB_OK = 0;
        private readonly int NO_USB = 1;        // no USB inserted
        private readonly int INVALID_USB = 2;   // USB doesn't contain settings group

        private readonly string _defaultDestDir = "c:\\temp\\work\\LoadSettings";

        private IDataHelper mDataHelper;

        private IDialogProgress DialogForm;

        protected LoggingHelper mLog;

        #endregion

        /// <summary>
        /// Static, so an abort set through ProgressAbort on one controller is seen by every
        /// instance.
        /// </summary>
        private static bool detectionAbort = false;
        private string m_deviceName;
        private ViewSettings m_vs;
        /// <summary>
        /// Reset at the start of each FetchSettingsGroups and set when any copy step throws.
        /// </summary>
        private bool m_fetchFailed = false;

        public DialogFindSettingsGroupsController(IDialogProgress parentForm)
        {
            mLog = new LoggingHelper("DialogFindSettingsGroupsController");
            this.DialogForm = parentForm;
        }

        #region IProgressControllerImplementation

        public event ProgressHandler OnProgress;
        public event ProgressFailureHandler OnProgressFailure;
        public event ProgressRestartHandler OnProgressRestart;

        public string ProgressContext
        {
            get { return "DialogFindSettingsGroups"; }
        }

        public bool ProgressAbort
        {
            get { return detectionAbort; }
            set { detectionAbort = value; }
        }

        public bool ShowProgressBar()
        {
            return true;
        }

        public bool ShowMessage()
        {
            return true;
        }

        public bool ShowFailure()
        {
            return true;
        }

        #endregion

        /// <summary>
        /// Picks the media for DoBegin and FetchSettingsGroups. Only "USB" in any case selects USB;
        /// null, empty or any other value means CD.
        /// </summary>
        public string LoadMedia { get; set; }

        /// <summary>
        /// Optional: without it, the WorkingDir lookup in FetchSettingsGroups throws, the exception
        /// is caught, and the default directory is used.
        /// </summary>
        public void SetViewSettings(ViewSettings vs)
        { m_vs = vs; }

        /// <summary>
        /// This is where all the work will be done to transfer a SettingsGroup off of a
        /// selected CD or USB drive onto the kiosk. 
        /// </summary>
        public void DoBegin()
        {
            if (!string.IsNullOrEmpty(LoadMedia) && LoadMedia.Equals("USB", StringComparison.OrdinalIgnoreCase))
            {
                ProcessUSB();
            }
            else
            {
                ProcessCD();
            }
        }

        /// <summary>
        /// Finds the CD and verifies that it keeps a SettingsGroup. 
        /// </summary>    
        private void ProcessCD()
        {
            // Progress steps are fixed. The run reports 20 after the search and 40 after
            // verification. It then reports either 50 and 100 around a failure report, or 60, 80,
            // 90 and 100 around the copy.
            StartSearchForCDROM();
            FireProgress(20);

            int verifyResults = VerifySettingsCD();
            FireProgress(40);
            // Any non-zero code ends the run early after it is reported; a later copy failure is
            // reported with INVALID_CD.
            if (verifyResults > 0)
            {
                FireProgress(50);   // 50% reached
                FireFailureCD( verifyResults );
                FireProgress(100);  // 100% reached
                return;
            }
            FireProgress(60);       // 60% reached

            FetchSettingsGroups();
            FireProgress(80);
            if (m_fetchFailed)
            {
                FireFailureCD(INVALID_CD);
                FireProgress(100);  // 100% reached
                return;
            }

            FireProgress(90);
            FireProgress(100);      // 100% reached
        }

        private void ProcessUSB()
        {
            StartSearchForUSB();
            FireProgress(20);

            int verifyResults = VerifySettingsUSB();
            FireProgress(40);
            if (verifyResults > 0)
            {
                FireProgress(50);   // 50% reached
                FireFailureUSB(verifyResults);
                FireProgress(100);  // 100% reached
                return;
            }
            FireProgress(60);       // 60% reached

            FetchSettingsGroups();
            FireProgress(80);
            if (m_fetchFailed)
            {
                // A copy failure is reported with INVALID_USB, mirroring the CD path.
                FireFailureUSB(INVALID_USB);
                FireProgress(100);  // 100% reached
                return;
            }

            FireProgress(90);
            FireProgress(100);      // 100% reached
        }

        public void DoEnd(Boolean bFailure)
        {
            // A failure maps to Cancel, anything else to OK.
            if (bFailure)
                this.DialogForm.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            else
                this.DialogForm.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Not needed for this work
        /// </summary>
        /// <returns></returns>
        public ViewChange InitializeKioskFormView()
        {
            // Returns ViewChange.Cycled without any setup.
            return ViewChange.Cycled;
        }

        #region Private methods

        private void StartSearchForCDROM()
        {
            // Cleared first so that a machine with no CD-ROM drive leaves it null and
            // VerifySettingsCD reports NO_CD.
            m_deviceName = null;

            // Find CD drive.
            string[] strLogicalDrives = Directory.GetLogicalDrives();
            for (int i = 0; i < strLogicalDrives.Length; i++)
            {
                // Only the first CD-ROM drive in GetLogicalDrives order is used; with C:\, D:\ and
                // E:\ where D:\ and E:\ are optical, D:\ is chosen.
                if ((int)new DriveInfo(strLogicalDrives[i]).DriveType == DRIVE_CDROM)
                {
                    m_deviceName = strLogicalDrives[i];
                    mLog.LogInfo("CD-ROM drive found: " + m_deviceName);
                    break;
                }
            }

        }

        /// <summary>
        /// Creates the USB data helper and gets the drive letter of the USB device.
        /// </summary>
        private void StartSearchForUSB()
        {
            mDataHelper = new DataUSBHelper();
 
            // If the helper does not implement IDataHelper5, m_deviceName is not reset here and
            // keeps its earlier value. That value is null on a fresh controller, which then yields
            // NO_USB.
            IDataHelper5 iDataHelper = mDataHelper as IDataHelper5;
            if (iDataHelper != null)
            {
                m_deviceName = iDataHelper.GetDriveLetter();
            }
        }

        /// <summary>
        /// Verfies that the CD has files or directories and a version.txt
        /// </summary>
        /// <returns>NO_CD no cd have been inserted
        ///          INVALID_CD cd without a settings group inserted
        ///          CD_OK proper settings group CD inserted</returns>
        private int VerifySettingsCD()
        {
            if (m_deviceName == null)
            {
                return (NO_CD);
            }

            // read the files from the CD.
            try
            {
                // An empty disc root counts as NO_CD rather than INVALID_CD. Reading a drive with
                // no disc throws, and the catch maps that to NO_CD too.
                String[] directories = Directory.GetDirectories(m_deviceName);
                String[] files = Directory.GetFiles(m_deviceName);

                // files or directories are ok as long as there is a version.txt
                if (((directories == null) || (directories.Length == 0)) &&
                   ((files == null) || (files.Length == 0)))
                {
                    return (NO_CD);
                }

                // Only version.txt in the drive root is checked; nothing else on the disc is
                // validated here.
                if (File.Exists(Path.Combine(m_deviceName, "version.txt")))
                {
                    return (CD_OK);
                }
                return (INVALID_CD);
            }
            catch (Exception e)
            {
                mLog.LogInfo("Problem accessing the settings CD. Error: " + e.ToString());
                return (NO_CD);
            }
        }

        private int VerifySettingsUSB()
        {
            if (m_deviceName == null)
            {
                return NO_USB;
            }

            // read the files from the USB.
            try
            {
                // The drive string is joined directly, so "E:\" gives "E:\Settings\version.txt".
                // The USB settings group must sit in a Settings folder at the drive root.
                if (File.Exists(m_deviceName + @"Settings\version.txt"))
                {
                    return USB_OK;
                }
                else
                {
                    return INVALID_USB;
                }
            }
            catch (Exception ex)
            {
                mLog.LogInfo("Problem accessing the settings USB. Error: " + ex.ToString());
                return NO_USB;
            }
        }

        /// <summary>
        /// Will fetch the files from the device and write them into the working directory,
        /// by default C:\temp\work\LoadSettings
        /// </summary>
        private void FetchSettingsGroups()
        {
            string workingDir = null;
            m_fetchFailed = false;
            try
            {
                // Any exception here, including one from a missing ViewSettings, only leads to the
                // default directory.
                workingDir = m_vs.Navigator.GetAttribute("WorkingDir", "");
            }
            catch (Exception ex)
            {
                mLog.LogInfo("WorkingDir attribute not found, using default. Error: " + ex.ToString());
            }

            if (workingDir == null || workingDir.Length <= 0)
            {
                mLog.LogInfo("WorkingDir not defined. Using default.");
                workingDir = _defaultDestDir;
            }
            workingDir = PathAccessor.Qualify(workingDir);

            // copy everything to the hard drive
            try
            {
                // The working directory is deleted with all its contents before each copy. Files
                // from an earlier load never mix with the new group, and File.Copy never meets an
                // existing file.
                if (Directory.Exists(workingDir))
                {
                    Directory.Delete(workingDir, true);
                }

                Directory.CreateDirectory(workingDir);

                string srcDir = m_deviceName;
                // For USB only the Settings folder is copied, matching where VerifySettingsUSB
                // looked; for CD the whole drive root is copied.
                if (!string.IsNullOrEmpty(LoadMedia) && LoadMedia.Equals("USB", StringComparison.OrdinalIgnoreCase))
                {
                    srcDir = m_deviceName + "Settings";
                }

                // CopyFilesFolders stops at the first exception. The catch below marks the whole
                // fetch failed and leaves whatever was already copied in place.
                this.CopyFilesFolders(srcDir, workingDir);
            }
            catch (Exception ex)
            {
                m_fetchFailed = true;
                mLog.LogInfo("Problem copying settings group files: " + ex.ToString());
            }

        }

        /// <summary>
        /// Copies the files of srcRoot first, then creates each subfolder under destRoot and
        /// recurses into it, so the tree is rebuilt depth-first.
        /// </summary>
        private void CopyFilesFolders(string srcRoot, string destRoot)
        {
            int i = 0;
            string[] strFolders = Directory.GetDirectories(srcRoot);
            string[] strFiles = Directory.GetFiles(srcRoot);
			
            if (!srcRoot.EndsWith(@"\"))
            {
                srcRoot += @"\";
            }

            if (!destRoot.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                destRoot += Path.DirectorySeparatorChar;
            }

            for (i = 0; i < strFiles.Length; i++)
            {
                string destFileName = destRoot + GetFileName(strFiles[i]);
                File.Copy(strFiles[i], destFileName);
                // Set to Normal so files copied from read-only media such as a CD lose the
                // read-only attribute on the kiosk.
                File.SetAttributes(destFileName, FileAttributes.Normal);
            }

            for (i = 0; i < strFolders.Length; i++)
            {
                string destDirName = GetFileName(strFolders[i]);
                Directory.CreateDirectory(destRoot + destDirName);
                this.CopyFilesFolders(strFolders[i], destRoot + destDirName);
            }

        }

        private string GetFileName(string path)
        {
            // Returns the last segment with its leading separator, e.g. "D:\sub\a.txt" gives
            // "\a.txt"; a path with no separator comes back whole.
            int pos = path.LastIndexOf(Path.DirectorySeparatorChar);
            if (pos >= 0)
            {
                return (path.Substring(pos));
            }
            else
            {
                return (path);
            }
        }

        #endregion
    }
}
