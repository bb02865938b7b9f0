/*
 * Offers the first ready removable drive as a data-writing medium, through the drawer-and-disc
 * vocabulary of IDataHelper. Setting SourceFolder measures the folder tree's total size.
 * CloseDrawer picks the drive and records whether it is present, empty and writable, and how much
 * free space it has. AsyncWriteDisc checks those facts and starts a thread that copies the folder
 * tree onto the drive root, then raises a success or an error event. While that thread is
 * recorded, changing the source or calling the drawer and write methods throws. The checks read
 * what the last CloseDrawer found, so CloseDrawer must come before AsyncWriteDisc.
 */
using System;
using System.IO;
using System.Threading;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.DataHelper
{
    /// <summary>
    /// Data helper of a USB drive (the USB twin of DataFloppyHelper): the drive is the first removable drive that is
    /// ready; "closing the drawer" looks at it again, writing copies the source folder's files onto it.
    /// </summary>
    public class DataUSBHelper : IDataHelper5
    {
        LoggingHelper mLog = new LoggingHelper("DataUSBHelper");
        string mSourceFolder = "";
        /// <summary>
        /// Total size in bytes of the source folder tree, set when SourceFolder is assigned.
        /// </summary>
        long mBytes = 0;
        bool mDiscIsLoaded = false;
        bool mDiscIsBlank = false;
        bool mCanWriteToDisc = false;
        long mDiscFreeSpace = 0;
        /// <summary>
        /// Root of the drive the last CloseDrawer chose; WriteDisc copies to this root and does not
        /// look for a drive again.
        /// </summary>
        string drive = null;
        IntPtr mParentWindowHandle = new IntPtr(0);
        /// <summary>
        /// Set by AsyncWriteDisc and cleared by the writing thread when its copy ends; the busy
        /// guards in the other methods test it.
        /// </summary>
        Thread mWritingThread = null;

        public event EventHandler OnWriteCompletedWithError;
        public event EventHandler OnWriteCompletedSuccessfully;

        public string GetDriveLetter()
        {
            try
            {
                foreach (DriveInfo di in DriveInfo.GetDrives())
                {
                    // Drives are checked in the order GetDrives returns them, and the first
                    // removable one that is ready wins; any other USB drive is ignored. The result
                    // is a root such as "E:\".
                    if (di.DriveType == DriveType.Removable && di.IsReady)
                    {
                        return di.RootDirectory.FullName;
                    }
                }
            }
            catch (Exception excp)
            {
                // A failed enumeration is logged and treated as no drive present.
                mLog.LogWarn("Looking for a USB drive failed\n\n{0}", excp.ToString());
            }
            return null;
        }

        public string SourceFolder
        {
            get { return mSourceFolder; }
            set
            {
                if (mWritingThread != null)
                {
                    throw new Exception("DataUSBHelper.Source cannot be changed while writing");
                }
                // The size is measured before the folder is stored. DirSize logs its own errors,
                // so a folder it cannot read gives a size of 0 instead of throwing. The stored
                // value gets a trailing backslash, so "C:\out" becomes "C:\out\".
                mBytes = DirSize(new DirectoryInfo(value));
                mSourceFolder = value + @"\";
            }
        }

        public bool OpenDrawer()
        {
            if (mWritingThread != null)
            {
                throw new Exception("DataUSBHelper.OpenDrawer cannot be called while writing");
            }
            // Opening forgets everything known about the drive, so AsyncWriteDisc refuses to write
            // until CloseDrawer has looked again.
            mDiscIsLoaded = mDiscIsBlank = mCanWriteToDisc = false;
            mDiscFreeSpace = 0;
            return true;
        }

        public bool CloseDrawer()
        {
            if (mWritingThread != null)
            {
                throw new Exception("DataUSBHelper.CloseDrawer cannot be called while writing");
            }
            // Resetting first means that a missing drive or a failed look leaves the helper
            // reporting no disc.
            mDiscIsLoaded = mDiscIsBlank = mCanWriteToDisc = false;
            mDiscFreeSpace = 0;
            drive = GetDriveLetter();
            if (drive == null)
            {
                return false;
            }
            try
            {
                DriveInfo info = new DriveInfo(drive);
                DirectoryInfo di = info.RootDirectory;
                mDiscIsLoaded = true;
                // "Blank" means the root holds no files or folders at all.
                mDiscIsBlank = di.GetFileSystemInfos().Length == 0;
                mDiscFreeSpace = info.AvailableFreeSpace;
                // Writability is read only from the ReadOnly attribute of the root directory.
                mCanWriteToDisc = (di.Attributes & FileAttributes.ReadOnly) == 0;
                return true;
            }
            catch (Exception excp)
            {
                mLog.LogWarn("Looking at the USB drive {0} failed\n\n{1}", drive, excp.ToString());
                return false;
            }
        }

        // a USB drive has no drawer to close
        public bool CloseDrawerOnly()
        {
            return true;
        }

        public bool IsDiscLoaded
        {
            get { return mDiscIsLoaded; }
        }

        public bool IsDiscBlank
        {
            get { return mDiscIsBlank; }
        }

        public bool CanWriteToDisc
        {
            get { return mCanWriteToDisc; }
        }

        public bool DiscHasSufficientSpace
        {
            // The setting Limits/DataCDSlopMBytes (default 1) is subtracted from the free space
            // exactly as read. For example, with 1000 bytes free and the default, a source of up
            // to 999 bytes counts as fitting.
            get { return mBytes >= 0 && mBytes <= (mDiscFreeSpace - Cfg.GetInt("Limits", "DataCDSlopMBytes", 1)); }
        }

        public IntPtr ParentWindow
        {
            get { return mParentWindowHandle; }
            set { mParentWindowHandle = value; }
        }

        public bool AsyncWriteDisc()
        {
            if (mWritingThread != null)
            {
                throw new Exception("DataUSBHelper.AsyncWriteDisc cannot be called while writing");
            }
            // All of these facts come from the last CloseDrawer; when any of them fails, the
            // method logs and returns false without starting a thread.
            if (string.IsNullOrEmpty(mSourceFolder) || !IsDiscLoaded || !CanWriteToDisc || !DiscHasSufficientSpace)
            {
                mLog.LogErr("DataUSBHelper.AsyncWriteDisc called, but there is no source folder or no writable drive with room for it");
                return false;
            }
            mWritingThread = new Thread(new ThreadStart(WriteDisc));
            // Returns at once; the outcome is reported only by the two events, which are raised on
            // the writing thread.
            mWritingThread.Start();
            return true;
        }

        private void WriteDisc()
        {
            bool bSuccess = false;
            try
            {
                foreach (FileInfo file in new DirectoryInfo(mSourceFolder).GetFiles())
                {
                    // Top-level files go straight into the drive root and overwrite same-named
                    // files there; subfolders are recreated below by CopyDir.
                    File.Copy(file.FullName, Path.Combine(drive, file.Name), true);
                }
                foreach (DirectoryInfo sub in new DirectoryInfo(mSourceFolder).GetDirectories())
                {
                    CopyDir(sub, Path.Combine(drive, sub.Name));
                }
                bSuccess = true;
            }
            catch (Exception excp)
            {
                // Any exception stops the copy where it is; files already copied stay on the
                // drive.
                mLog.LogErr("Exception caught when copying \"{0}\" to \"{1}\"\n\n{2}", mSourceFolder, drive, excp.ToString());
            }

            // Cleared before the event is raised, so a handler can start another write or call the
            // drawer methods without hitting the busy guards.
            mWritingThread = null;
            // The handler is copied into a local before the null check, so the check and the call
            // act on the same delegate.
            EventHandler done = bSuccess ? OnWriteCompletedSuccessfully : OnWriteCompletedWithError;
            if (done != null)
            {
                done(this, EventArgs.Empty);
            }
        }

        private void CopyDir(DirectoryInfo src, string dest)
        {
            // CreateDirectory also succeeds when the folder already exists, so a write onto a
            // drive that has the same folders merges into them and overwrites same-named files.
            Directory.CreateDirectory(dest);
            foreach (FileInfo file in src.GetFiles())
            {
                File.Copy(file.FullName, Path.Combine(dest, file.Name), true);
            }
            foreach (DirectoryInfo sub in src.GetDirectories())
            {
                CopyDir(sub, Path.Combine(dest, sub.Name));
            }
        }

        private long DirSize(DirectoryInfo d)
        {
            // Adds the lengths of every file in the tree, recursing into each subfolder. An
            // exception at one level is logged, and that level returns what it had summed so far;
            // its parent keeps counting its other folders.
            long size = 0;
            try
            {
                foreach (FileInfo fi in d.GetFiles())
                {
                    size += fi.Length;
                }
                foreach (DirectoryInfo di in d.GetDirectories())
                {
                    size += DirSize(di);
                }
            }
            catch (Exception excp)
            {
                mLog.LogErr("Exception caught in DataUSBHelper.DirSize()\n\n{0}", excp.ToString());
            }
            return size;
        }
    }
}
