/*
 * Downloads photos from a camera or phone over WIA and places them in a staging folder that the
 * inherited thumb-drive capture logic treats as its drive. InitPTPDevice connects to the
 * non-scanner WIA devices, empties the staging folder, lists the images into ptpFiles and sorts
 * them newest first. Callers then set MostRecentTransferCount, and FindSources runs
 * InternalFindSources on a worker thread. That thread reconnects, downloads that many newest
 * images and raises start, progress and complete events. The WIA manager, device list and device
 * are shared fields that each phase creates, uses and releases with FinalReleaseComObject,
 * followed by a run of WIAServiceRestarter.exe.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using WIA;
using System.IO;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.CustomerProject;
using System.Net.NetworkInformation;

namespace Velneto.RetailPlatform.FileCaptureDevice
{
    public partial class PTPCaptureDevice : ThumbDriveCaptureDevice, IPTPCaptureDevice
    {
        /// <summary>
        /// Shared by InitPTPDevice, ConnectToDevice and InternalFindSources, which each create
        /// these and later release them with FinalReleaseComObject; a released object must not be
        /// used again, which is why most release sites also null the field.
        /// </summary>
        protected WIA.DeviceManager _dm;
        protected WIA.DeviceInfos dis;
        protected WIA.Device _wdev;

        /// <summary>
        /// Filled by GetFolderWhiteList from the comma-separated FolderSearchWhiteList setting;
        /// entries are not trimmed, so "DCIM, Pictures" yields " Pictures" with a leading space.
        /// </summary>
        private List<string> folderWhiteList = null;

        /// <summary>
        /// Count of images saved during the current InternalFindSources run; reset to 0 at its
        /// start and incremented by SaveImage to compute percent progress.
        /// </summary>
        private int progressSoFar;
        //only transfer the most recent number of photos specified by calling SetMostRecentTransferCount X
        private int _mostRecentTransferCount = 0;
        /// <summary>
        /// Images found on the device, sorted newest first by SortFilesByDate; null until
        /// InitPTPDevice runs, which replaces it with a new list on every read.
        /// </summary>
        private List<PTPFile> ptpFiles = null;

        public event EventHandler FinishedConnection;

        // should the controller check if a ptp is connected in the background
        private bool _autoDetecting = false;

        private bool _connected = false;
        /// <summary>
        /// One Process object reused for every run of WIAServiceRestarter.exe by InitPTPDevice and
        /// InternalFindSources; each use blocks the calling thread until that process exits.
        /// </summary>
        private Process wiaRestarter = new Process();
        protected string _ptpDeviceName = "Unknown";
        /// <summary>
        /// Resolved once when the object is built; MakeFreshStagingArea deletes and recreates this
        /// folder, so nothing in it survives a new connection or a reset.
        /// </summary>
        protected string _stage = Config.PathAccessor.Qualify("{ptp-stage}");
        /// <summary>
        /// WIA item property names, boxed as object for lookups in WIA property collections.
        /// </summary>
        private object PropItemFlags = "Item Flags";
        private object PropItemName = "Item Name";
        private object PropFilenameExtension = "Filename extension";
        private object PropName = "Name";
        private object PropFullItemName = "Full Item Name";
        private object PropThumbWidth = "Thumbnail Width";
        private object PropThumbHeight = "Thumbnail Height";
        private object PropThumbData = "Thumbnail Data";
        private object PropTimeStamp = "Item Time Stamp";


        /// <summary>
        /// Configuration section names; PTPPrivateString is the section GetFolderWhiteList reads.
        /// </summary>
        protected string PTPValuesString = "PTPCaptureDeviceValues";
        protected string PTPPrivateString = "PTPCaptureDevicePrivate";

        private string FolderWhiteListValueString = "FolderSearchWhiteList"; //ptp device will look in these folders only

        public PTPCaptureDevice()
        {

        }


        //read from configuration file for list of folders to search
        private void GetFolderWhiteList()
        {

            // Clearing the staging area here means every call, including the one from
            // InitPTPDevice, discards previously downloaded images before the whitelist is
            // rebuilt.
            if (!MakeFreshStagingArea())
                return; //if we can't make the folder, we have no point of going further
            folderWhiteList = new List<string>();
            // Without the setting, the default gives two entries; Split keeps empty entries, so a
            // trailing comma adds an empty folder name.
            String fnames = Velneto.RetailPlatform.Config.Cfg.GetString(PTPPrivateString, FolderWhiteListValueString, "DCIM,Pictures");
            foreach (String str in fnames.Split(','))
            {
                folderWhiteList.Add(str);
            }
        }

        protected override void GetDeviceDrives()
        {
            // Points the inherited drive logic at the staging folder. Example: if _stage were
            // C:\ptp\stage, the root C:\ has its volume separator at index 1, so InputDrives
            // becomes "C" and FileFolders becomes ptp\stage; a root without a separator leaves
            // stagePath as the whole root because vol is -1.
            string stagePath = Path.GetPathRoot(_stage);
            int vol = stagePath.IndexOf(Path.VolumeSeparatorChar);
            if (vol > 0)
                stagePath = stagePath.Substring(0, vol);
            InputDrives = stagePath;
            FileFolders = Path.GetFullPath(_stage).Replace(Path.GetPathRoot(_stage), "");
            return;
        }

        protected override String GetMediaFormat(char driveLetter)
        {
            return "PTP";
        }


        public string PTPDeviceName
        {
            get
            {
                return _ptpDeviceName;
            }
        }


        public int DeviceImageCount
        {
            get
            {
                // Counts enumerated images, not downloaded ones; 0 before InitPTPDevice or after
                // RefreshValues.
                if (ptpFiles != null && ptpFiles.Count > 0)
                    return ptpFiles.Count; //may not be valid
                return 0;
            }
        }
        /// <summary>
        /// DownloadImages indexes ptpFiles[0..N-1] directly with this N, so it must not exceed
        /// DeviceImageCount; it is also the divisor for progress percentages, and ResetDevice puts
        /// it back to 0.
        /// </summary>
        public int MostRecentTransferCount
        {
            set
            {
                _mostRecentTransferCount = value;
            }
            get
            {
                return _mostRecentTransferCount;
            }
        }

        public DateTime GetXMostRecentImageDate(int imageIndex)
        {
            // imageIndex is 1-based over the newest-first list: 1 returns the newest image's date
            // and DeviceImageCount the oldest; 0 or a value past the count throws
            // ArgumentOutOfRangeException.
            return ptpFiles[imageIndex-1].creation;
        }

        public ThumbDriveAvailabilityCode IsDeviceConnected
        {
            get
            {
                // Maps the PTP availability code onto the equivalent thumb-drive code; any PTP
                // code without a matching case becomes USB_DEVICE_NOT_AVAILABLE.
                PTPDeviceAvailabilityCode ptpCode = IsDeviceConnected2;
                ThumbDriveAvailabilityCode returnCode;
                switch (ptpCode)
                {
                    case PTPDeviceAvailabilityCode.VALID_USB_MSD_AVAILABLE:
                        returnCode = ThumbDriveAvailabilityCode.VALID_USB_MSD_AVAILABLE;
                        break;
                    case PTPDeviceAvailabilityCode.USB_NON_MSD_AVAILABLE:
                        returnCode = ThumbDriveAvailabilityCode.USB_NON_MSD_AVAILABLE;
                        break;
                    case PTPDeviceAvailabilityCode.USB_RO_NTFS_MSD_AVAILABLE:
                        returnCode = ThumbDriveAvailabilityCode.USB_RO_NTFS_MSD_AVAILABLE;
                        break;
                    default:
                        returnCode = ThumbDriveAvailabilityCode.USB_DEVICE_NOT_AVAILABLE;
                        break;

                }
                return returnCode;

            }
        }
        /// <summary>
        /// Absolute UGLY HACK! PTP
        /// doesn't communicate with our USBMONITORING code, so just accept that
        /// There really isn't a configuration for PTP
        /// </summary>
        protected bool isUSBPortConfigured()
        {
            return true;
        }

        protected override ThumbDriveAvailabilityCode IsDeviceAvailable()
        {
            /* InputDrives isn't the right criteria to use for PTP.  It always returns a value,
             * depending on whether an SD is installed or not. For PTP, unless we're downloading
             * from the camera, we can't use InputDrives.
             */
            PTPDeviceAvailabilityCode ptpCode = IsDeviceAvailable2();
            // Same mapping as IsDeviceConnected, fed from IsDeviceAvailable2; InternalFindSources
            // calls this before each attempt to read _wdev.Items.
            ThumbDriveAvailabilityCode returnCode;
            switch (ptpCode)
            {
                case PTPDeviceAvailabilityCode.VALID_USB_MSD_AVAILABLE:
                    returnCode = ThumbDriveAvailabilityCode.VALID_USB_MSD_AVAILABLE;
                    break;
                case PTPDeviceAvailabilityCode.USB_NON_MSD_AVAILABLE:
                    returnCode = ThumbDriveAvailabilityCode.USB_NON_MSD_AVAILABLE;
                    break;
                case PTPDeviceAvailabilityCode.USB_RO_NTFS_MSD_AVAILABLE:
                    returnCode = ThumbDriveAvailabilityCode.USB_RO_NTFS_MSD_AVAILABLE;
                    break;
                default:
                    returnCode = ThumbDriveAvailabilityCode.USB_DEVICE_NOT_AVAILABLE;
                    break;

            }
            return returnCode;
        }
        protected override bool IsDriveMounted(String drive)
        {
            // Reports every drive as mounted, leaving the real check to IsDeviceAvailable.
            return true;
        }

        protected override void FindSources()
        {
            try
            {
                // The search runs on its own thread so this call can bound it with
                // _findingSourcesTimeOutInMS; it returns after the wait whether or not the event
                // was signalled, so after a timeout InternalFindSources may still be downloading.
                Thread thrd = new Thread(this.InternalFindSources);
                thrd.Name = "PTP-InternalFindSources";
                thrd.Start();
                bool signalled = _findingSourcesDone.WaitOne(_findingSourcesTimeOutInMS, false);
            }
            catch (Exception e)
            {
                _eventLogger.LogErr("DeviceFindSources: {0}", e.ToString());
            }

        }

        /// <summary>
        /// Try real hard about looking for items we want to pull off the camera
        /// </summary>
        protected virtual void InternalFindSources()
        {
            int count = 0;
            int MAX_RETRIES = 3;
            // Progress restarts at zero for each run.
            progressSoFar = 0;
            Input.Grouping.FindSourcesEventArgs arg = new Input.Grouping.FindSourcesEventArgs();
            WIA.Items items = null;
            try
            {
                // Relies on IsDeviceAvailable leaving a connected _wdev; if it is null the next
                // line throws and the catch block releases everything and waits 5 seconds.
                IsDeviceAvailable(); //can't run forever, i.e.  Canon fails pretty regularly
                items = this._wdev.Items;
                _eventLogger.LogInfo("InternalFindSources: {0} items", items.Count);
                // An empty item list is retried up to MAX_RETRIES times; each retry releases all
                // four COM objects, forces a collection, waits 5 seconds and reconnects, so a
                // device that stays empty costs about 15 seconds before the code carries on
                // regardless.
                while (items.Count <= 0 && count < MAX_RETRIES)
                {
                    count++;
                    if (items != null) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(items);
                    if (_wdev != null) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(_wdev);
                    if (dis != null) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(dis);
                    if (_dm != null) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(_dm);
                    items = null;
                    _wdev = null;
                    dis = null;
                    _dm = null;
                    GC.Collect();
                    Thread.Sleep(5000);
                    IsDeviceAvailable(); //can't run forever, i.e. Canon fails pretty regularly
                    items = this._wdev.Items;
                    _eventLogger.LogInfo("InternalFindSources (retry #{0}): {1} items", count, items.Count);
                }


                // The start event announces MostRecentTransferCount as the source total, not
                // items.Count, because only that many newest images are downloaded.
                arg._FindSourcesEventType = Input.Grouping.FindSourcesEventArgs.FindSourcesEventType.FindSourcesStart;
                arg._numberOfSources = this.MostRecentTransferCount;
                arg._progress = 0;
                arg._currentSources = 0;
                HandleFindSourcesEvent(this, arg);

                arg._FindSourcesEventType = Input.Grouping.FindSourcesEventArgs.FindSourcesEventType.FindSourcesProgress;
                // DownloadImages throws on an unrecoverable transfer error, which skips ReOrganize
                // and sends control to the catch block.
                DownloadImages(arg);
                _groupContext.ReOrganize();

                //											// Release COM objects
                if (items != null) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(items);
                if (_wdev != null) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(_wdev);
                if (dis != null) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(dis);
                if (_dm != null) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(_dm);
                _wdev = null;
                dis = null;
                _dm = null;
                GC.Collect();

            }
            catch (Exception e)
            {
                // Same release sequence as the success path plus a 5-second pause; the exception
                // is not rethrown, so callers see only the log entry and the complete event.
                _eventLogger.LogErr("FindSources: {0}", e.ToString());
                // Release COM objects
                if (items != null) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(items);
                if (_wdev != null) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(_wdev);
                if (dis != null) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(dis);
                if (_dm != null) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(_dm);
                _wdev = null;
                dis = null;
                _dm = null;
                GC.Collect();
                Thread.Sleep(5000);
            }
            finally
            {
                try
                {
                    // Runs whether the search succeeded or failed; a failure to launch the
                    // restarter is logged and does not stop the complete event below.
                    wiaRestarter.StartInfo.FileName = "WIAServiceRestarter.exe";
                    wiaRestarter.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    wiaRestarter.Start();
                    wiaRestarter.WaitForExit();
                }
                catch (Exception ex)
                {
                    _eventLogger.LogErr("Error starting WIAServiceRestarter: " + ex.ToString());
                }

                // Fires on every path, carrying whatever _progress and _currentSources the last
                // progress event left.
                arg._FindSourcesEventType = Input.Grouping.FindSourcesEventArgs.FindSourcesEventType.FindSourcesComplete;
                HandleFindSourcesEvent(this, arg);
            }
        }

        public bool iOS()
        {
            // Case-sensitive substring test on the device name; a null name counts as not iOS.
            return _ptpDeviceName != null && _ptpDeviceName.IndexOf("Apple") >= 0;
        }
        /// <summary>
        /// Right now we're recursive, but if it's causing a problem, we just need to rework it to be less recursive
        /// </summary>
        /// <param name="items"></param>
        /// <param name="iOS"></param>
        private void GetImages(Items items, bool iOS)
        {
            // iOS devices are searched from the "Camera Roll" folder, others from the top with an
            // empty folder name; the items collection is released afterwards, so the caller must
            // not use it again.
            if (iOS)
                RecursiveGetImages("Camera Roll", items, true);
            else
                RecursiveGetImages("", items, false);
            // try to release, save memory
            if (items != null) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(items);
        }

        private void DownloadImages(Input.Grouping.FindSourcesEventArgs arg)
        {
            // Allows one reconnect per call: the first InvalidCastException from any image
            // triggers ConnectToDevice and a retry of that same image, and a second one on any
            // image aborts the whole download.
            bool firstTransfer = true;
            int errCount = 0;
            for (int x = 0; x < this.MostRecentTransferCount; x++)
            {

                // ID holds the folder name and the WIA item ID separated by a comma, e.g. "DCIM,X"
                // gives folder "DCIM" and item ID "X"; parts after the second are not used.
                PTPFile file = ptpFiles[x];
                string[] properties = file.ID.Split(new char[] { ','});
                String folder = properties[0];
                String idPath = properties[1];
                Item item = null;

                try
                {
                    item = _wdev.GetItem(idPath);
                    if (item != null)
                    {
                        try
                        {
                            TransferImages(folder, item, arg);
                        }
                        catch (System.InvalidCastException) // occasionally there is a cast error sending the next command to the ipad
                        {
                            if (firstTransfer)
                            {
                                _eventLogger.LogWarn("Caught an InvalidCastException.  We will try to reconnect to the device.");
                                // try one more time to connect
                                bool connecttoDevice = ConnectToDevice();
                                if (connecttoDevice) // on next iteration, will try to get another item from _wdev
                                {
                                    // Cancels the loop increment, so the next pass fetches the
                                    // same index from the newly connected _wdev.
                                    x -= 1; // decrement so we don't skip that item
                                    firstTransfer = false;

                                }
                                else
                                {
                                    // This exception reaches the outer catch below, which logs it
                                    // and rethrows to InternalFindSources.
                                    throw new System.InvalidCastException();
                                }
                            }
                            else
                            {
                                throw new System.InvalidCastException(); // we've already retried, so rethrow exception to abort
                                // the user will have to press
                                // the retry button to complete the transfer
                            }
                        }

                        if (item != null) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(item);
                    }
                    else
                    {
                        // A missing item is counted and skipped rather than stopping the loop; the
                        // total is logged once after the loop.
                        errCount++;
                    }
                }
                catch (System.Exception e)
                {
                    _eventLogger.LogErr("Encountered an error while Downloading images: " + e.ToString());
                    // Release COM objects
                    if (item != null) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(item);
                    // Propagates so InternalFindSources stops the whole run; images already saved
                    // stay in the staging folder and in the group context.
                    throw;
                }

            }

            if (errCount > 0)
            {
                _eventLogger.LogErr("Failed to transfer {0} images.", errCount);
            }
        }

        protected virtual bool ConnectToDevice()
        {
            // Returns true if any non-scanner device connected on any pass, and the last one
            // connected ends up in _wdev. A Connect failure on any device nulls _dm, which forces
            // another full pass after 500 ms, up to three passes, even when an earlier device
            // connected.
            bool ret = false;
            _dm = null;
            int retry = 0;
            int MAX_RETRIES = 3;
            while (_dm == null && retry < MAX_RETRIES)
            {
                retry++;
                try
                {
                    _dm = new DeviceManagerClass();
                    dis = _dm.DeviceInfos;
                    foreach (DeviceInfo di in dis)
                    {
                        try
                        {
                                if (di.Type != WIA.WiaDeviceType.ScannerDeviceType)
                                {
                                    _wdev = di.Connect();
                                    ret = true;
                                }
                        }
                        catch (Exception)
                        {
                            _dm = null;
                        }
                    }
                }
                catch (Exception)
                {
                    _dm = null;
                }
                if (_dm == null && retry < MAX_RETRIES)
                {
                    Thread.Sleep(500);
                }
            }
            return ret;
        }
        private void GenerateFolder(String folderName)
        {
            // Creates the folder under the staging area only if it is missing; CreateDirectory
            // also creates missing parents.
            string path = System.IO.Path.Combine(_stage, folderName);
            if (!System.IO.Directory.Exists(path))
                System.IO.Directory.CreateDirectory(path);
        }

        private void SaveImage(ImageFile i, string name, Input.Grouping.FindSourcesEventArgs arg)
        {
            try
            {
                // A call to SaveFile returned an HRESULT "0x8004003b - Download was cancelled" error
                // in deployment testing. The DownloadImages function was changed to retry once
                // when this InvalidCastException was thrown.  In local testing, the file was seen
                // to have a zero length, and this error appeared every time.
                try
                {
                    i.SaveFile(name);
                }
                catch(InvalidCastException)
                {
                    // An InvalidCastException passes through both catches to DownloadImages, which
                    // uses it to trigger a reconnect; any other failure is logged and swallowed,
                    // so that image is neither added to the group nor counted in progress.
                    throw;
                }
                _groupContext.AddFile(name);
                progressSoFar++;
                // Integer percent of MostRecentTransferCount: with 8 to fetch and 3 saved, 100*3/8
                // gives 37.
                arg._progress = 100 * progressSoFar / this.MostRecentTransferCount;
                arg._currentSources = progressSoFar;
                this.HandleFindSourcesEvent(this, arg);
                if (i != null) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(i);
            }
            catch (Exception e)
            {
                _eventLogger.LogErr("Encountered an error while saving images: " + e.ToString());
                if (i != null) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(i);
                if (e is InvalidCastException)
                    throw;
            }
        }

        /// <summary>
        /// Set by callers while a background connection is attempted; InitPTPDevice clears it when
        /// it finishes.
        /// </summary>
        public bool ConnectionInProgress
        {
            get
            {
                return this._autoDetecting;
            }
            set
            {
                _autoDetecting = value;
            }
        }

        /// <summary>
        /// InitPTPDevice stores its result here and ResetDevice clears it.
        /// </summary>
        public bool Connected
        {
            get
            {
                return this._connected;
            }
            set
            {
                this._connected = value;
            }
        }

        ///<summary>
        /// Do not use this method until scanning in the background is finished
        ///</summary>
        public bool InitPTPDevice
        {
            get
            {
                // This getter has side effects: it rebuilds ptpFiles, empties the staging folder,
                // connects, lists and sorts images, runs the WIA restarter and then blocks at
                // least 5 more seconds, so every read is slow and discards earlier results.
                bool ret = false;
                _dm = null;
                int retry = 0;
                int MAX_RETRIES = 3;

                // A new list each time, so images from an earlier init are dropped even when the
                // connection then fails.
                ptpFiles = new List<PTPFile>();
                // connect to camera
                while (_dm == null && retry < MAX_RETRIES)
                {
                    retry++;
                    try
                    {
                        _dm = new DeviceManagerClass();
                        dis = _dm.DeviceInfos;
                        foreach (DeviceInfo di in dis)
                        {
                            try
                            {
                                if (di.Type != WIA.WiaDeviceType.ScannerDeviceType)
                                {
                                    _wdev = di.Connect();
                                    // Forcing retry to the maximum before the throw lets the catch
                                    // below null _dm and end the outer loop without another pass.
                                    if (!PTPDeviceDetected)
                                    {
                                        retry = MAX_RETRIES;
                                        throw new Exception("InitPTPDevice error: lost connection with device!");
                                    }
                                    if (_wdev != null)
                                    {
                                        // This also empties the staging folder before enumeration
                                        // starts.
                                        GetFolderWhiteList();

                                        GetImages(_wdev.Items, iOS());
                                        // Newest first, so a MostRecentTransferCount of N selects
                                        // ptpFiles[0..N-1].
                                        SortFilesByDate();
                                    }
                                    // Only the DeviceInfo is released here; _wdev keeps its
                                    // connection.
                                    if (di != null) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(di);
                                    ret = true;
                                }
                            }
                            catch (Exception)
                            {
                                // A failure for one device releases the manager and nulls _dm,
                                // which makes the while loop run another pass.
                                if (_dm != null) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(_dm);
                                _dm = null;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        if (_dm != null) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(_dm);
                        _dm = null;
                    }

                    if (_dm == null && retry < MAX_RETRIES)
                    {
                        Thread.Sleep(500);
                    }
                }

                // Release COM objects
                wiaRestarter.StartInfo.FileName = "WIAServiceRestarter.exe";
                // The restarter runs after every init, successful or not, and this thread waits
                // for it to exit.
                wiaRestarter.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                wiaRestarter.Start();
                wiaRestarter.WaitForExit();

                if (_dm != null) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(_dm);
                if (dis != null) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(dis);
                GC.Collect();
                Thread.Sleep(5000);

                // ret is set only when connecting, and enumerating when _wdev is non-null, got
                // through without an exception.
                _connected = ret;
                _autoDetecting = false;
                return ret;
            }
        }

        private void SortFilesByDate()
        {
            // Ascending sort then Reverse gives newest first; List.Sort is not stable, so images
            // with equal timestamps may come in any order.
            ptpFiles.Sort(delegate(PTPFile x, PTPFile y)
            {
                return DateTime.Compare(x.creation, y.creation);
            });
            ptpFiles.Reverse();
        }
        public void FinishedPTPConnection()
        {
            // Raised with null EventArgs; nothing happens when there are no subscribers.
            if (FinishedConnection != null)
            {
                FinishedConnection(this, null);
            }
        }

        /// <summary>
        /// Delete a previous instance of the ptp staging area, do to us preventing any retention of the files
        /// </summary>
        /// <returns></returns>
        protected bool MakeFreshStagingArea()
        {
            // Refuses null or paths shorter than 4 characters, so a root such as C:\ (3
            // characters) is never deleted, while C:\a would pass.
            if (_stage == null || _stage.Length < 4)
            {
                // Avoid deleting the whole tree.
                _eventLogger.LogErr("MakeFreshStagingArea: ptp-stage is a prohibited value '{0}'", _stage);
                return false;
            }
            // Recursive delete removes everything under the staging folder; an IO exception here,
            // such as for a file in use, propagates to the caller.
            if (Directory.Exists(_stage))
                Directory.Delete(_stage, true);
            Directory.CreateDirectory(_stage);
            return true;
        }
      

        private void RefreshValues()
        {
            if (ptpFiles != null && ptpFiles.Count > 0)
            {
                ptpFiles.Clear();
            }
            // Back to 0, so a later DownloadImages fetches nothing until a new count is set.
            _mostRecentTransferCount = 0;
        }

        public override void ResetDevice()
        {
            // Local state and the staging folder are cleared before the base reset runs.
            _connected = false;
            _autoDetecting = false;
            RefreshValues();
            MakeFreshStagingArea();
            base.ResetDevice();
        }


         #region Override Device Folder Actions

        protected override bool FolderExists(String searchRoot)
        {
            return true;
        }

        protected override string[] DeviceGetFiles(string currDir, string fileFilter)
         {
             return new string[1] { "TODO" };
         }
         protected override string[] DeviceGetFiles(string currDir)
         {
            return new string[1] { "TODO" };
         }

        protected override String[] DeviceGetDirectories(string currDir)
         {
            return new string[1] { "TODO" };
         }
         #endregion
    }
}
