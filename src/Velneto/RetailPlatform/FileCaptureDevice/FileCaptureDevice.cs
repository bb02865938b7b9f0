using System;
using System.Collections;
using System.IO;
using System.Threading;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Input.Grouping;
using Velneto.RetailPlatform.Input.Sorting;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.FileCaptureDevice
{
    /// <summary>
    /// Base of the capture devices that read image files from a file system: removable drives (thumb drive,
    /// floppy, CD-ROM), a folder, a camera's staging folder, the internet photo services.
    /// <para>
    /// The device looks in its input drives (InputDrives, ';'-separated: a drive letter such as "E", or a
    /// path such as a mount point, which may hold PathAccessor tokens) for the first of its folders
    /// (FileFolders, ';'-separated, relative to the drive; none means the drive's root) that exists. There its
    /// GroupContext finds the files whose extensions are in FileFilters (by default every extension of the
    /// FileCaptureDatastorePrivate\FileExtensionMappings settings), leaving out the names that match
    /// FileNamesToExclude. CheckForSources does this on a thread and reports it through CheckForSourcesEvent;
    /// then NumberOfSources and GetSource give the sources found.
    /// </para>
    /// </summary>
    public abstract class FileCaptureDevice : CaptureDevice, IFileCaptureDevice3, IFileCaptureDevice2, IFileCaptureDevice, ICaptureDevice, IDevice
    {
        protected const string DRIVE_PATH_SUFFIX = ":\\";
        private const string FIND_SOURCES_TIMEOUT = "FindSourcesTimeOutInMS";
        private const int DEFAULT_FIND_SOURCES_TIMEOUT_IN_MS = 120000;

        // the Windows device class of the drives (set by the devices; kept for the device-install helpers)
        protected string _dClassGuid;
        protected string _dClassName;
        protected int _dClassProperty;

        protected ArrayList _deviceInfo = new ArrayList();
        protected string _driveList;
        protected ArrayList _drives = new ArrayList();
        protected bool _validate = true;

        protected GroupContext _groupContext = new GroupContext();
        protected ArrayList _fileExtFilters = new ArrayList();
        protected ArrayList _exclusionFilterList = new ArrayList();
        protected AutoResetEvent _findingSourcesDone = new AutoResetEvent(false);
        protected int _findingSourcesTimeOutInMS = DEFAULT_FIND_SOURCES_TIMEOUT_IN_MS;

        protected ArrayList _potentialGroupAlgs;
        protected ArrayList _usableGroupAlgs;
        protected ArrayList _sortAlgs;

        private string _inputDrives;
        private string _fileFolders;
        private string _currentDrive;
        private string _currentFolder;
        private InputMedia _media;
        private int _groupingTimeOutInMS = -1;
        private bool _checkForSourcesCancelled;

        public FileCaptureDevice()
        {
        }

        #region DeviceBase overrides

        /// <summary>Reads the file extensions the device takes and how long a search may run.</summary>
        protected override bool DoInitObject()
        {
            _fileExtFilters = new ArrayList();
            foreach (string ext in Cfg.GetSubKeyNames(GroupSortAlgBase.FILE_EXTENSIONS_MAPPINGS_KEY))
                _fileExtFilters.Add("." + ext.ToLower());
            if (PrivateConfigurationKey != null)
                _findingSourcesTimeOutInMS = Cfg.GetInt(PrivateConfigurationKey, FIND_SOURCES_TIMEOUT, DEFAULT_FIND_SOURCES_TIMEOUT_IN_MS);
            _groupContext.DeviceName = DeviceName;
            return true;
        }

        /// <summary>Finds the device's drives; the device is healthy, the media is looked for when sources are checked.</summary>
        protected override bool DoInitDevice()
        {
            GetDeviceDrives();
            _deviceInfo = new ArrayList();
            _deviceInfo.Add("Drive: " + string.Join("; ", InputDrivesToArray));
            _deviceHealthy = true;
            _errorCode = DeviceStatusCode.OK;
            return true;
        }

        public new virtual bool DeviceHealthy
        {
            get { return _deviceHealthy; }
            set { _deviceHealthy = value; }
        }

        /// <summary>Forgets the sources of the last search.</summary>
        public override void ResetDevice()
        {
            ClearPreviousInput(false);
        }

        #endregion

        #region what each device says about its drives and media

        /// <summary>Sets InputDrives (and FileFolders where the device knows them) to where the media is now.</summary>
        protected abstract void GetDeviceDrives();

        public abstract string GetMediaType();

        protected abstract string GetMediaFormat(char driveLetter);

        #endregion

        #region drives and folders

        public virtual string InputDrives
        {
            get { return _inputDrives; }
            set
            {
                _inputDrives = value;
                _drives = new ArrayList();
                if (value != null)
                {
                    foreach (string drive in value.Split(';'))
                    {
                        if (drive.Trim().Length > 0)
                            _drives.Add(drive.Trim());
                    }
                }
            }
        }

        protected string[] InputDrivesToArray
        {
            get { return (string[])_drives.ToArray(typeof(string)); }
        }

        public string FileFolders
        {
            get { return _fileFolders; }
            set { _fileFolders = value; }
        }

        /// <summary>The drive the last search found its folder on.</summary>
        public virtual string CurrentDrive
        {
            get { return _currentDrive; }
        }

        /// <summary>The folder the last search looked in.</summary>
        public virtual string CurrentFolder
        {
            get { return _currentFolder; }
        }

        public bool ValidateDrives
        {
            get { return _validate; }
            set { _validate = value; }
        }

        /// <summary>The file patterns the device takes, such as "*.jpg;*.png".</summary>
        public string FileFilters
        {
            get
            {
                string[] patterns = new string[_fileExtFilters.Count];
                for (int i = 0; i < patterns.Length; i++)
                    patterns[i] = "*" + _fileExtFilters[i];
                return string.Join(";", patterns);
            }
            set
            {
                _fileExtFilters = new ArrayList();
                if (value == null)
                    return;
                foreach (string pattern in value.Split(';', ','))
                {
                    string ext = Path.GetExtension(pattern.Trim());
                    if (!string.IsNullOrEmpty(ext))
                        _fileExtFilters.Add(ext.ToLower());
                }
            }
        }

        /// <summary>File name patterns that are left out (an empty pattern leaves out the names that begin with a dot).</summary>
        public string[] FileNamesToExclude
        {
            get { return (string[])_exclusionFilterList.ToArray(typeof(string)); }
            set { _exclusionFilterList = value == null ? new ArrayList() : new ArrayList(value); }
        }

        /// <summary>The root folder of a drive: "E" is "E:\", a path is itself (its PathAccessor tokens qualified).</summary>
        protected virtual string DriveRoot(string drive)
        {
            if (drive.Length == 1)
                return drive + DRIVE_PATH_SUFFIX;
            if (drive.Length == 2 && drive[1] == ':')
                return drive + "\\";
            return PathAccessor.Qualify(drive);
        }

        /// <summary>The first of the device's folders that exists on the drive, or "" when there is none.</summary>
        protected string ChooseSearchRoot(string drive)
        {
            string root = DriveRoot(drive);
            string folders = FileFolders == null ? "" : FileFolders;
            foreach (string folder in folders.Split(';'))
            {
                string candidate = FormulatePathname(root, folder);
                if (FolderExists(candidate))
                    return candidate;
            }
            return "";
        }

        /// <summary>The path of a folder on a drive; with several drives or folders, the first of each.</summary>
        protected string FormulatePathname(string drives, string folders)
        {
            string drive = drives == null ? "" : drives.Split(';')[0].Trim();
            string folder = folders == null ? "" : folders.Split(';')[0].Trim().TrimStart('\\', '/');
            string root = drive.Length > 0 && drive.IndexOf(Path.DirectorySeparatorChar) < 0 && drive.IndexOf('\\') < 0 ? DriveRoot(drive) : drive;
            if (folder.Length == 0)
                return root;
            return root.TrimEnd('\\', '/') + Path.DirectorySeparatorChar + folder.Replace('\\', Path.DirectorySeparatorChar);
        }

        protected virtual bool IsDriveMounted(string drive)
        {
            return Directory.Exists(DriveRoot(drive));
        }

        protected virtual bool FolderExists(string searchRoot)
        {
            return Directory.Exists(searchRoot);
        }

        protected virtual string[] DeviceGetFiles(string currDir, string fileFilter)
        {
            return Directory.GetFiles(currDir, fileFilter);
        }

        protected virtual string[] DeviceGetFiles(string currDir)
        {
            return Directory.GetFiles(currDir);
        }

        protected virtual string[] DeviceGetDirectories(string currDir)
        {
            return Directory.GetDirectories(currDir);
        }

        /// <summary>The type of the drive (as Windows numbers them: 2 removable, 3 fixed, 4 network, 5 CD-ROM), 0 when unknown.</summary>
        protected int GetDriveType(string drive)
        {
            try
            {
                return (int)new DriveInfo(drive).DriveType;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>Whether one of the device's drives holds one of its folders.</summary>
        protected bool checkForInputMedia()
        {
            GetDeviceDrives();
            foreach (string drive in _drives)
            {
                if (IsDriveMounted(drive) && ChooseSearchRoot(drive).Length > 0)
                    return true;
            }
            return false;
        }

        public override bool IsMediaLoaded
        {
            get { return checkForInputMedia(); }
        }

        public override bool ValidateMedia
        {
            get { return _validate; }
        }

        #endregion

        #region sources

        /// <summary>Starts the search for sources on a thread; CheckForSourcesEvent tells how it goes.</summary>
        public override bool CheckForSources()
        {
            _checkForSourcesCancelled = false;
            Thread thread = new Thread(new ThreadStart(checkMediaForSources));
            thread.Name = "CheckForSources " + DeviceName;
            thread.IsBackground = true;
            thread.Start();
            return true;
        }

        /// <summary>Stops waiting for the search in progress; the sources found so far stay.</summary>
        public void CheckForSourcesCancel()
        {
            _checkForSourcesCancelled = true;
            _findingSourcesDone.Set();
        }

        /// <summary>The search itself: picks the folder, lets the group context find the files in it, reports progress.</summary>
        protected virtual void checkMediaForSources()
        {
            try
            {
                if (!ClearPreviousInput(true))
                    return;
                if (!CreateTheNewInputMediaObj(true))
                    return;
                SendCheckForSourcesStartEvent();

                _groupContext.ExtensionsList = _fileExtFilters;
                _groupContext.ExclusionFilterList = _exclusionFilterList;
                _groupContext.FileExtensionsMappingsKey = GroupSortAlgBase.FILE_EXTENSIONS_MAPPINGS_KEY;
                _groupContext.SearchRoot = null;
                foreach (string drive in _drives)
                {
                    string root = ChooseSearchRoot(drive);
                    if (root.Length > 0)
                    {
                        _currentDrive = drive;
                        _currentFolder = root;
                        _groupContext.SearchRoot = root;
                        break;
                    }
                }
                if (_groupContext.SearchRoot == null)
                {
                    PostNoMediaFoundAudit();
                    SendCheckForSourcesErrorEvent("No media found on " + InputDrives);
                    return;
                }
                FindSources();
                if (_checkForSourcesCancelled)
                    _eventLogger.LogInfo("CheckForSources of {0} was cancelled.", DeviceName);
                else
                    SendCheckForSourcesProgressEvent(99, _groupContext.SourceList.Count);
            }
            catch (Exception e)
            {
                _eventLogger.LogErr("Unexpected exception in FileCaptureDevice.checkMediaForSources: {0}", e.ToString());
                SendCheckForSourcesErrorEvent("Unexpected exception in FileCaptureDevice.checkMediaForSources");
            }
            finally
            {
                UpdateMediaCounts();
                SendCheckForSourcesCompleteEvent(false);
            }
        }

        /// <summary>Lets the group context search the chosen folder, and waits for it (up to the time-out).</summary>
        protected virtual void FindSources()
        {
            _findingSourcesDone.Reset();
            FindSourcesEventHandler handler = (sender, args) => HandleFindSourcesEvent(sender, (FindSourcesEventArgs)args);
            _groupContext.FindSourcesEvent += handler;
            try
            {
                if (_groupContext.FindSources() && !_findingSourcesDone.WaitOne(_findingSourcesTimeOutInMS, false))
                    _eventLogger.LogWarn("FindSources of {0} timed out after {1} ms.", DeviceName, _findingSourcesTimeOutInMS);
            }
            finally
            {
                _groupContext.FindSourcesEvent -= handler;
            }
        }

        /// <summary>Passes the group context's progress on as CheckForSources progress; its end ends the wait of FindSources.</summary>
        protected void HandleFindSourcesEvent(object sender, FindSourcesEventArgs args)
        {
            switch (args._FindSourcesEventType)
            {
                case FindSourcesEventArgs.FindSourcesEventType.FindSourcesProgress:
                    SendCheckForSourcesProgressEvent(args._progress, args._numberOfSources);
                    break;
                case FindSourcesEventArgs.FindSourcesEventType.FindSourcesError:
                    _eventLogger.LogWarn("FindSources of {0}: {1}", DeviceName, args._error);
                    break;
                case FindSourcesEventArgs.FindSourcesEventType.FindSourcesComplete:
                    _findingSourcesDone.Set();
                    break;
            }
        }

        /// <summary>Forgets the sources of the last search (the group context is emptied).</summary>
        protected virtual bool ClearPreviousInput(bool newSearch)
        {
            try
            {
                _groupContext.Clear();
                _groupContext.SourceList.Clear();
                if (_usableGroupAlgs != null)
                {
                    foreach (IGroup group in _usableGroupAlgs)
                        group.Clear();
                }
                if (!newSearch)
                {
                    _media = null;
                    _groupContext.Media = null;
                }
                return true;
            }
            catch (Exception e)
            {
                _eventLogger.LogErr("ClearPreviousInput: {0}", e.ToString());
                SendCheckForSourcesErrorEvent("Could not clear the previous input");
                return false;
            }
        }

        /// <summary>Makes the input media the new sources belong to.</summary>
        protected bool CreateTheNewInputMediaObj(bool sendErrorEvent)
        {
            try
            {
                _media = new InputMedia();
                _media.MediaType = GetMediaType();
                _media.CaptureDeviceModel = DeviceName;
                _groupContext.Media = _media;
                return true;
            }
            catch (Exception e)
            {
                _eventLogger.LogErr("CreateTheNewInputMediaObj: {0}", e.ToString());
                if (sendErrorEvent)
                    SendCheckForSourcesErrorEvent("Could not create the input media");
                return false;
            }
        }

        /// <summary>Writes the media format and the numbers of sources and images found into the input media.</summary>
        protected void UpdateMediaCounts()
        {
            try
            {
                if (_media != null)
                {
                    if (!string.IsNullOrEmpty(CurrentDrive))
                        _media.MediaFormat = GetMediaFormat(CurrentDrive[0]);
                    _media.TotalInputs = _groupContext.SourceList.Count;
                    _media.TotalImages = _groupContext.TotalNumberOfImages;
                }
            }
            catch (Exception e)
            {
                _eventLogger.LogWarn("Exception caught in UpdateMediaCounts : {0}", e.ToString());
            }
        }

        /// <summary>Logs that a search found none of the device's folders.</summary>
        protected virtual void PostNoMediaFoundAudit()
        {
            _eventLogger.LogInfo("{0}: no media found; drives [{1}], folders [{2}].", DeviceName, InputDrives, FileFolders);
        }

        protected void SendCheckForSourcesStartEvent()
        {
            SendCheckForSources(CheckForSourcesEventArgs.CheckForSourcesEventType.CheckForSourcesStart, 0, null, 0);
        }

        protected void SendCheckForSourcesProgressEvent(int progress, int numberOfImages)
        {
            SendCheckForSources(CheckForSourcesEventArgs.CheckForSourcesEventType.CheckForSourcesProgress, progress, null, numberOfImages);
        }

        protected void SendCheckForSourcesErrorEvent(string error)
        {
            SendCheckForSources(CheckForSourcesEventArgs.CheckForSourcesEventType.CheckForSourcesError, 0, error, 0);
        }

        /// <summary>The end of a search; <paramref name="cancelled"/> tells whether it was cancelled.</summary>
        protected void SendCheckForSourcesCompleteEvent(bool cancelled)
        {
            SendCheckForSources(CheckForSourcesEventArgs.CheckForSourcesEventType.CheckForSourcesComplete, 100,
                cancelled || _checkForSourcesCancelled ? "cancelled" : null, NumberOfSources);
        }

        private void SendCheckForSources(CheckForSourcesEventArgs.CheckForSourcesEventType type, int progress, string error, int numberOfImages)
        {
            CheckForSourcesEventArgs args = new CheckForSourcesEventArgs();
            args._checkForSourcesEventType = type;
            args._progress = progress;
            args._error = error;
            args._dNumberOfImages = numberOfImages;
            SendCheckForSourcesEvent(args);
        }

        public override int NumberOfSources
        {
            get { return _groupContext.SourceList.Count; }
        }

        public override ISource GetSource(int index)
        {
            return _groupContext[index];
        }

        /// <summary>The files of the sources found.</summary>
        public ArrayList FileList
        {
            get
            {
                ArrayList files = new ArrayList();
                foreach (ISource source in _groupContext.SourceList)
                    files.Add(source.OriginalFileName);
                return files;
            }
        }

        public virtual int TotalFilesOnMedia
        {
            get { return _groupContext.TotalNumberOfSources; }
        }

        /// <summary>The files found in the current folder (the search looks only there).</summary>
        public virtual int TotalFilesOnMediaFromCurrentFolder
        {
            get { return _groupContext.TotalNumberOfSources; }
        }

        public IInputMedia Media
        {
            get { return _media; }
        }

        #endregion

        #region grouping and sorting (the algorithms named in the GroupSortAlgPrivate settings)

        public int GroupingTimeOutInMS
        {
            get
            {
                if (_groupingTimeOutInMS < 0)
                    _groupingTimeOutInMS = Cfg.GetInt(GroupSortAlgBase.GROUP_SORT_ALG_PRIVATE, GroupSortAlgBase.GROUPING_TIMEOUT_IN_MS, 60000);
                return _groupingTimeOutInMS;
            }
            set { _groupingTimeOutInMS = value; }
        }

        public virtual ArrayList PotentialGroupAlgs
        {
            get
            {
                if (_potentialGroupAlgs == null)
                    _potentialGroupAlgs = CreateAlgs(GroupSortAlgBase.GROUPERS_FULL_KEY, true);
                return _potentialGroupAlgs;
            }
        }

        public virtual ArrayList UsableGroupAlgs
        {
            get
            {
                if (_usableGroupAlgs == null)
                {
                    _usableGroupAlgs = new ArrayList();
                    foreach (IGroup group in PotentialGroupAlgs)
                    {
                        if (group.IsUsable())
                            _usableGroupAlgs.Add(group);
                    }
                }
                return _usableGroupAlgs;
            }
        }

        public virtual ArrayList SortAlgs
        {
            get
            {
                if (_sortAlgs == null)
                    _sortAlgs = CreateAlgs(GroupSortAlgBase.SORTERS_FULL_KEY, false);
                return _sortAlgs;
            }
        }

        public int NumPotentialGroupAlgs
        {
            get { return PotentialGroupAlgs.Count; }
        }

        public int NumUsableGroupAlgs
        {
            get { return UsableGroupAlgs.Count; }
        }

        public IGroup GetPotentialGroupAlg(int index)
        {
            return (IGroup)PotentialGroupAlgs[index];
        }

        public IGroup GetUsableGroupAlg(int index)
        {
            return (IGroup)UsableGroupAlgs[index];
        }

        public IGroup GetGroupAlg(string name)
        {
            foreach (IGroup alg in PotentialGroupAlgs)
            {
                if (string.Compare(alg.Name, name, true) == 0)
                    return alg;
            }
            return null;
        }

        public ISort GetSortAlg(string name)
        {
            foreach (ISort alg in SortAlgs)
            {
                if (string.Compare(alg.Name, name, true) == 0)
                    return alg;
            }
            return null;
        }

        // Each enabled subkey of the key names an algorithm by its Type; a grouper also gets the group context.
        private ArrayList CreateAlgs(string key, bool groupers)
        {
            ArrayList algs = new ArrayList();
            foreach (string name in Cfg.GetSubKeyNames(key))
            {
                string algKey = key + "\\" + name;
                if (!Cfg.GetBool(algKey, GroupSortAlgBase.ALG_ENABLED, true))
                    continue;
                string type = Cfg.GetString(algKey, GroupSortAlgBase.ALG_TYPE, "");
                try
                {
                    object alg = groupers
                        ? Activator.CreateInstance(Type.GetType(type, true), new object[] { name, _groupContext })
                        : Activator.CreateInstance(Type.GetType(type, true), new object[] { name });
                    if (alg is IGroupSortAlg)
                        algs.Add(alg);
                    else
                        _eventLogger.LogErr("{0} is no grouping or sorting algorithm; it is ignored.", type);
                }
                catch (Exception e)
                {
                    _eventLogger.LogErr("Exception caught while trying to create algorithm {0} : {1}", type, e.ToString());
                }
            }
            return algs;
        }

        #endregion
    }
}
