/*
 * Copies a source folder onto a floppy disk on a background thread and reports the outcome through
 * events. A caller sets SourceFolder, which records the folder's total byte size, then calls
 * CloseDrawer to find an a: or b: drive and record whether a disk is loaded, its free space and
 * whether a directory can be created on it. AsyncWriteDisc checks those values and starts a thread
 * running WriteDisc. WriteDisc copies every file under the folder to the drive, resets the disc
 * state, clears the thread field and raises either the success or the error event. The
 * upload-service callbacks only log, except OutputServiceError, which records a failure that
 * WriteDiscImpl passes out as the bad-request flag.
 */
using System;
using System.IO;
using System.Threading;
using System.Security.Permissions;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Device;
using System.Windows.Forms;
using EKCGENERICUPLOADSERVICELib;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Implements IDataHelper for floppy output; its disc-status fields are filled by CloseDrawer
    /// and cleared by OpenDrawerImpl, and a write starts only when they pass the checks in
    /// AsyncWriteDisc.
    /// </summary>
    public class DataFloppyHelper: IDataHelper
    {
        LoggingHelper mLog = new LoggingHelper("DataFloppyHelper");
        string mSourceFolder = "";
        /// <summary>
        /// Total size in bytes of SourceFolder, summed by DirSize when the property is set and
        /// compared against mDiscFreeSpace in DiscHasSufficientSpace.
        /// </summary>
        long mBytes = 0;
        bool mDiscIsLoaded = false;
        bool mDiscIsBlank = false;
        bool mCanWriteToDisc = false;
        /// <summary>
        /// Estimated free bytes: the fixed capacity set in CloseDrawer minus the bytes already on
        /// the disk.
        /// </summary>
        long mDiscFreeSpace = 0;
        DeviceManager _deviceManager;
        IDevice _device;
        /// <summary>
        /// Root path of the floppy drive found by CloseDrawer, as returned by GetLogicalDrives;
        /// null until one is found.
        /// </summary>
        string drive = null;
        IntPtr mParentWindowHandle;
        /// <summary>
        /// Non-null while a write runs; SourceFolder, OpenDrawer, CloseDrawer and AsyncWriteDisc
        /// throw while it is set.
        /// </summary>
        Thread mWritingThread = null;
        bool mWriteSucceeded = false;
        bool mBadRequest = false;
        /// <summary>
        /// Lower-case roots, compared with lower-cased drive names so "A:\" also matches.
        /// </summary>
        private const string floppy_a_drive = @"a:\";
        private const string floppy_b_drive = @"b:\";

        //--------------------------------------------------
        //               constructors
        //--------------------------------------------------
        public DataFloppyHelper()
        {
            mParentWindowHandle = new IntPtr(0);

            try
            {
                _deviceManager = DeviceManager.Instance;
                _deviceManager.InitDevices();
                _device = _deviceManager.GetDevice("FLOPPYREADERDEVICE");
                // A missing device does not stop construction; _device stays null, so CloseDrawer
                // and AsyncWriteDisc then return false.
                if (_device == null)
                {
                    mLog.LogErr("Cannot get device from device manager");
                    return;
                }

               
            }
            catch (Exception excp)
            {
                // Setup exceptions are logged and swallowed, leaving the object usable but
                // possibly without a device.
                mLog.LogErr("Error creating EpxCDOutput or getting one of its interfaces\n\n{0}", excp.ToString());
            }
        }

        //--------------------------------------------------
        //               properties
        //--------------------------------------------------
        public string SourceFolder
        {
            get
            {
                return mSourceFolder;
            }
            set
            {
                if (mWritingThread != null)
                {
                    throw new Exception("DataCDHelper.Source cannot be changed while writing a CD");
                }
                DirectoryInfo srcDir = new DirectoryInfo(value);
                // The size is taken now, so files added to the folder later are not counted; the
                // stored path then gets a trailing backslash, e.g. "C:\out" becomes "C:\out\".
                mBytes = DirSize(srcDir);

                //Save the directory being burned
                mSourceFolder = value + @"\";
            }
        }

        //--------------------------------------------------
        //               open drawer interface
        //--------------------------------------------------
        public bool OpenDrawer()
        {
            if (mWritingThread != null)
            {
                throw new Exception("DataFloppyHelper.OpenDrawer cannot be called while writing a CD");
            }

            // OpenDrawerImpl only clears the disc state and returns false, so CloseDrawer must be
            // called again before a write.
            return OpenDrawerImpl();
        }

        //--------------------------------------------------
        //               close drawer interface
        //--------------------------------------------------
        public bool CloseDrawer()
        {

            if (mWritingThread != null)
            {
                throw new Exception("DataFloppyHelper.CloseDrawer cannot be called while writing a CD");
            }

            // State is cleared first so that every early return leaves the disk reported as not
            // loaded.
            mDiscIsLoaded = false;
            mDiscIsBlank = false;
            mCanWriteToDisc = false;
            mDiscFreeSpace = 0;
            drive = null;
            if (_device != null)
            {
                try
                {
                    string[] allDrives = Directory.GetLogicalDrives();

                    foreach (string p in allDrives)
                    {
                        // The first matching entry in the returned list is used.
                        if (floppy_a_drive.Equals(p.ToLower()) || floppy_b_drive.Equals(p.ToLower()))
                        {
                            drive = p;
                            break;
                        }
                    }
                    
                      if (drive == null)
                        return false;
                    
                    DirectoryInfo di = new DirectoryInfo(drive);
                    // Only top-level files are listed, so a disk holding only folders counts as
                    // blank.
                    FileInfo[] files = di.GetFiles();

                    mDiscIsLoaded = (drive != null);
                    mDiscIsBlank = (files == null || files.Length == 0);
                    // Example: with 200000 bytes already on the disk, free space becomes 1454080 -
                    // 200000 = 1254080.
                    mDiscFreeSpace = 1454080;// 1.44 MB
                    if (!mDiscIsBlank)
                    {
                        long discUsedSpace = DirSize(di);
                        mDiscFreeSpace -= discUsedSpace;
                    }

                    // See if you can create a temp directory
                    try
                    {
                        // Writability is probed by creating a "temp" subdirectory, which stays on
                        // the disk on success; on failure a delete is attempted and its errors
                        // ignored.
                        di.CreateSubdirectory("temp");
                        mCanWriteToDisc = true;
                    }
                    catch
                    {
                        try
                        {
                            Directory.Delete(drive + "temp");
                        }
                        catch { }
                        mCanWriteToDisc = false;
                    }

                    // To force a detection of MC
                    di.GetFileSystemInfos();

                    return true;
                }
                catch (Exception excp)
                {
                    // Fields set before the exception keep their values.
                    mLog.LogWarn("CloseWriterDrawerSync failed\n\n{0}", excp.ToString());
                    return false;
                }

            }

            mLog.LogWarn("CloseDrawer called, but device is null");
            return false;

        }



        // a floppy drive has no drawer to close
        public bool CloseDrawerOnly()
        {
            // Reports only whether the device was obtained.
            return _device != null;
        }

        //--------------------------------------------------
        //               disc status properties
        //--------------------------------------------------
        public bool IsDiscLoaded
        {
            get { return mDiscIsLoaded; }
        }

        public bool IsDiscBlank
        {
            get { return true; }
        }

        public bool CanWriteToDisc
        {
            get { return mCanWriteToDisc; }
        }

        public bool DiscHasSufficientSpace
        {
            get
            {
                // A negative size is treated as not fitting.
                if (mBytes < 0)
                {
                    return false;
                }
                // Example: free space 1254080 and a configured value of 1 allow a folder of at
                // most 1254079 bytes.
                return (mBytes <= (mDiscFreeSpace - Cfg.GetInt("Limits", "DataCDSlopMBytes", 1)));
}
        }

        public IntPtr ParentWindow
        {
            get { return mParentWindowHandle; }
            set { mParentWindowHandle = value; }
        }

        //--------------------------------------------------
        //               write the disc
        //--------------------------------------------------
        public bool AsyncWriteDisc()
        {
            if (mWritingThread != null)
            {
                throw new Exception("DataFloppyHelper.AsyncWriteDisc cannot be called while writing a CD");
            }
            // Checks run in order and the first failing one is logged; all return false without
            // starting a thread.
            if(_device == null)
            {
                mLog.LogErr("DataFloppyHelper.AsyncWriteDisc called, but mCDSpud is null");
                return false;
            }
            if ((mSourceFolder == null) || (mSourceFolder.Length == 0))
            {
                mLog.LogErr("DataFloppyHelper.AsyncWriteDisc called, but mSourceFolder is null or empty");
                return false;
            }
            if (!IsDiscLoaded)
            {
                mLog.LogErr("DataFloppyHelper.AsyncWriteDisc called, but IsDiscLoaded is false");
                return false;
            }
            if (!CanWriteToDisc)
            {
                mLog.LogErr("DataFloppyHelper.AsyncWriteDisc called, but CanWriteToDisc is false");
                return false;
            }
            if (!DiscHasSufficientSpace)
            {
                mLog.LogErr("DataFloppyHelper.AsyncWriteDisc called, but DiscHasSufficientSpace is false");
                return false;
            }
            // Returns as soon as the thread starts; the result arrives only through the two
            // events.
            mWritingThread = new Thread(new ThreadStart(WriteDisc));
            mWritingThread.Start();
            return true;
        }

        //--------------------------------------------------
        //               WriteFailureArgs
        //--------------------------------------------------
        public class WriteFailureArgs : EventArgs
        {
            /// <summary>
            /// True when OutputServiceError reported eERROR severity during the write.
            /// </summary>
            public readonly bool badRequest;
            public WriteFailureArgs(bool badReq)
            {
                badRequest = badReq;
            }
        }

        // provide a delegate with a signature appropriate for the event
        public delegate void WriteFailureHandler(object controller, WriteFailureArgs args);

        //--------------------------------------------------
        //               Write Events
        //--------------------------------------------------
        public event EventHandler OnWriteCompletedWithError;
        /// <summary>
        /// The success event passes null EventArgs; the error event passes a WriteFailureArgs,
        /// which handlers must cast from EventArgs.
        /// </summary>
        public event EventHandler OnWriteCompletedSuccessfully;

        //--------------------------------------------------
        //               private methods
        //--------------------------------------------------
        private void WriteDisc()
        {
            // If WriteDiscImpl throws, bSuccess stays false and the error event fires with
            // badRequest false.
            bool bSuccess = false;
            bool bBadReq = false;

            try
            {
                bSuccess = WriteDiscImpl(out bBadReq);
            }
            catch (Exception excp)
            {
                mLog.LogErr("Exception thrown by DataCDHelper.WriteDiscImpl\n\n{0}", excp.ToString());
            }

            try
            {
                // Disc state is reset after every write, successful or not.
                OpenDrawerImpl();
            }
            catch (Exception excp)
            {
                mLog.LogErr("Exception thrown by DataCDHelper.OpenDrawerImpl\n\n{0}", excp.ToString());
            }

            // Cleared before the events so handlers can start another write without hitting the
            // busy guards.
            mWritingThread = null;
            if (bSuccess)
            {
                if (OnWriteCompletedSuccessfully != null)
                {
                    // Handlers run on the writing thread, not the thread that called
                    // AsyncWriteDisc.
                    OnWriteCompletedSuccessfully(this, null);
                }
            }
            else
            {
                if (OnWriteCompletedWithError != null)
                {
                    OnWriteCompletedWithError(this, new WriteFailureArgs(bBadReq));
                }
            }
        }

        private bool WriteDiscImpl(out bool bBadReq)
        {
            bBadReq = false;
            mWriteSucceeded = false;
            mBadRequest = false;

            // Files are copied only when the device reports healthy; otherwise the result stays
            // false.
            if (_device.DeviceHealthy)
            {
                
                
                bool sourceCopySuccess = false;

                try
                {
                    DirectoryInfo dir = new DirectoryInfo(mSourceFolder);
                     if (dir.Exists)
                        {
                            // Collects files from every subdirectory, not just the top level.
                            FileInfo[] allFiles = dir.GetFiles("*", SearchOption.AllDirectories);
                            foreach (FileInfo file in allFiles)
                            {
                                // Keeps each file's path relative to the source folder; e.g.
                                // source "C:\out\" and file "C:\out\img\1.jpg" give the relative
                                // part "img\1.jpg", appended to the drive root.
                                string target = drive + @"\" + file.FullName.Substring(dir.FullName.Length).TrimStart('\\');
                                // Creates any intermediate folders on the disk before copying.
                                Directory.CreateDirectory(Path.GetDirectoryName(target));
                                // Existing files on the disk are overwritten.
                                File.Copy(file.FullName, target, true);
                                // Becomes true once any file is copied, so a folder with no files
                                // reports failure.
                                sourceCopySuccess = true;
                            }
                        }
                     

                }
                catch(Exception excp)
                {
                    mLog.LogErr("Exception caught when copying \"{0}\" to \"{1}\"\n\n{2}", mSourceFolder, drive, excp.ToString());
                    // Files copied before the exception stay on the disk, but the write is
                    // reported as failed.
                    sourceCopySuccess = false;
                }

                mWriteSucceeded = sourceCopySuccess;
            }
            else
            {
                mLog.LogErr("CD Spud's UploadRequest failed for folder \"{0}\"", mSourceFolder);
            }

            // mBadRequest can only become true through OutputServiceError while the write runs.
            bBadReq = mBadRequest;
            return mWriteSucceeded;
        }

        /// <summary>
        /// Clears the disc status and always returns false, so OpenDrawer reports false too.
        /// </summary>
        private bool OpenDrawerImpl()
        {
            mDiscIsLoaded = false;
            mDiscIsBlank = false;
            mCanWriteToDisc = false;
            mDiscFreeSpace = 0;
            return false;
        }

        /// <summary>
        /// Sums file lengths recursively through all subdirectories.
        /// </summary>
        private long DirSize(DirectoryInfo d)
        {
            long Size = 0;
            try
            {
                // Add file sizes.
                FileInfo[] fis = d.GetFiles();
                foreach (FileInfo fi in fis)
                {
                    Size += fi.Length;
                }
                // Add subdirectory sizes.
                DirectoryInfo[] dis = d.GetDirectories();
                foreach (DirectoryInfo di in dis)
                {
                    Size += DirSize(di);
                }
            }
            catch (Exception excp)
            {
                // Logs and returns the bytes summed so far, so the size can be understated.
                mLog.LogErr("Exception caught in DataCDHelper.DirSize()\n\n{0}", excp.ToString());
            }
            return (Size);
        }

        #region Implementation of IEKCGenericUploadServiceEvents

        /// <summary>
        /// Marks the write as failed and sets the bad-request flag only for eERROR severity;
        /// punkErrorInfo is not read.
        /// </summary>
        public void OutputServiceError(string bstrCookie, string bstrOutputType, string bstrOutputID, string bstrSystemID, string bstrOrderID, int nJobID, object punkErrorInfo, EKCOutputServiceSeverity nSeverity)
        {
            mLog.LogErr("DataFloppyHelper.OutputServiceError({0},...,{1}) - {2}", bstrCookie, nSeverity.ToString(), "[error description goes here]");
            mWriteSucceeded = false;
            mBadRequest = (nSeverity == EKCOutputServiceSeverity.eERROR);
        }

        public void OutputServiceBegin(string bstrCookie)
        {
            mLog.LogInfo("DataFloppyHelper.OutputServiceBegin({0})", bstrCookie);
        }

        public void OutputServiceEvent(string bstrCookie, EKCOutputServiceEventType nEvent, object varEventData)
        {
            // Every event type is logged as a warning and otherwise ignored.
            mLog.LogWarn("DataFloppyHelper.OutputServiceEvent({0},{1},...) - unhandled", bstrCookie, nEvent.ToString());
        }

        public void OutputServiceDone(string bstrCookie)
        {
            mLog.LogInfo("DataFloppyHelper.OutputServiceDone({0})", bstrCookie);
        }

        /// <summary>
        /// Progress reports are ignored.
        /// </summary>
        public void OutputServiceProgress(string bstrCookie, int nProgressPercent)
        {
        }

        #endregion


    } // end of class DataFloppyHelper
} // end of namespace Velneto.PM.AppObjects
