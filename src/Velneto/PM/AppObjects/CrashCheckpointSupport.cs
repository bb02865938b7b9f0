/*
 * Saves and restores crash checkpoints for a user session. A single process-wide
 * CrashCheckpointSupport object writes the session's own checkpoint data, a binary-serialized
 * snapshot of the active UIP view's State, and copies of embedded profile files into a configured
 * folder, then reads them back later to rebuild a session. CrashChkPtHelper ties the framework's
 * session lifecycle to it: Init calls UserSessionStarted, which may start a background thread that
 * checkpoints on a timer, and session cancel or completion calls UserSessionEnded, which stops
 * that thread and deletes the folder. Checkpoint creation and restore share one lock, so a timed
 * checkpoint and an explicit create or restore never overlap. Settings under
 * AppObjectsSettings\CrashCheckpointData control enabling, the folder, the timer intervals and the
 * workflow-to-navigation-command table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;

using Velneto.RetailPlatform;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.Common.Session;

using Microsoft.ApplicationBlocks.UIProcess;
 
namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Obtained through the static Instance property; the constructor is protected, so other code
    /// cannot create its own copy. All checkpoint state lives in this one object and is shared
    /// between the UI thread and the background checkpoint thread.
    /// </summary>
    public class CrashCheckpointSupport : ICrashCheckpoint
    {
        #region class constants

        /// <summary>
        /// Name of the file that holds the serialized UIPChkPtData inside the checkpoint folder;
        /// CrashChkPtFilePath joins it to the folder path.
        /// </summary>
        private const string CRASH_CHKPT_FILENAME = "CrashChkPtData";
        /// <summary>
        /// Fallback intervals in milliseconds, used when the configured value is not positive. The
        /// first wait after a thread starts uses the longer initial value, and every later wait
        /// uses the subsequent one.
        /// </summary>
        private const int INITIAL_CHKPT_THREAD_SLEEP_DURATION_IN_MS_DEFAULT = 120000; // 2 minutes
        private const int SUBSEQUENT_CHKPT_THREAD_SLEEP_DURATION_IN_MS_DEFAULT = 60000; // 1 minute

        /// <summary>
        /// Configuration value names that ThreadSleepDuration reads before every wait, so a changed
        /// setting takes effect at the next wait rather than at the next restart.
        /// </summary>
        private const string INITIAL_SLEEP_TIME_VALUE_NAME = "Initial Crash Checkpoint Thread Sleep Duration";
        private const string SUBSEQUENT_SLEEP_TIME_VALUE_NAME = "Subsequent Crash Checkpoint Thread Sleep Duration";
        #endregion 

        #region class variables...

        /// Crash checkpoints ...

        private static CrashCheckpointSupport _crashChkptSpprtObj;

        /// <summary>
        /// Held by both CreateCrashChkPtData and RestoreFromCrashChkPtData, so the folder is never
        /// written and read at the same time.
        /// </summary>
        private object _crashChkPtLockObj = new object();

        private LoggingHelper m_EventLogger;

        /// <summary>
        /// The overall switch is read once, in the constructor. The time-based switch is read again
        /// each time CreateCrashCheckpointThread runs, so it can differ between sessions.
        /// </summary>
        private bool _crashChkPtsEnabled;
        private bool _timeBasedCrashChkPtsEnabled;
        /// <summary>
        /// Set by the constructor when the folder holds files on startup, and reset by every
        /// ClearCrashRecoveryData call, including the one at the start of each new checkpoint.
        /// </summary>
        private bool _recoveryDataExists;
        private bool _usingRecoveredDataInSession;

        /// <summary>
        /// Session passed to UserSessionStarted; the checkpoint and restore paths only use it if it
        /// implements ICrashCheckpointSessionSupport.
        /// </summary>
        private ISession _currentSession;

        /// <summary>
        /// Last UIP checkpoint written by CreateCrashChkPtData or read by
        /// RestoreFromCrashChkPtData; ComputeNavigationCommand and RestoreStateValues read it, so
        /// it is null until one of those runs.
        /// </summary>
        private UIPChkPtData _uipChkPtData;

        /// <summary>
        /// Filled by ReadNavigationConfigData only when checkpoint support is enabled; otherwise it
        /// stays null.
        /// </summary>
        private List<NavigationData> _navigationData;
        private string _defaultNavCmd;

        private Thread _crashCheckpointThread;
        private AutoResetEvent _exitCrashCheckpointThreadEvent;
        /// <summary>
        /// Pause switch for timed checkpoints. The thread keeps waking up, but writes a checkpoint
        /// only while this is true.
        /// </summary>
        private bool _backgroundCrashCheckpointThreadActive;
        private string _crashCheckpointFilesFolder;
        /// <summary>
        /// Zero until the first ThreadSleepDuration call. A value of zero or less selects the
        /// initial interval, and any positive value selects the subsequent one.
        /// </summary>
        private int _crashCheckpointThreadSleepDuration;
        #endregion

        #region class c'tor

        protected CrashCheckpointSupport()
        {
            m_EventLogger = new LoggingHelper("CrashCheckpointSupport");

            // Defaults to false when the setting is absent, which leaves the folder and navigation
            // table unset.
            _crashChkPtsEnabled = Cfg.GetBool(@"AppObjectsSettings\CrashCheckpointData",
                "Crash Checkpoint Support Enabled", false);
            m_EventLogger.LogInfo("CrashCheckpointSupport.ctor() - support for creating crash checkpoints status = {0}",
                _crashChkPtsEnabled);

            if (_crashChkPtsEnabled)
            {
                string configuredPath = Cfg.GetString(@"AppObjectsSettings\CrashCheckpointData",
                    "Crash Checkpoint Data Folder");
                // PathAccessor.Qualify expands the configured value into the folder path used by
                // every file operation below.
                _crashCheckpointFilesFolder = PathAccessor.Qualify(configuredPath); 
                m_EventLogger.LogInfo("CrashCheckpointSupport.ctor() - location of crash checkpoint data = {0}", 
                    _crashCheckpointFilesFolder);

                // Navigation rules are only needed when restoring, so they are read only when
                // checkpoint support is enabled.
                ReadNavigationConfigData();
            }

            // check if any recovery data exists, cached for efficiency
            if (Directory.Exists(_crashCheckpointFilesFolder) &&
                (Directory.GetFiles(_crashCheckpointFilesFolder, "*.*", SearchOption.AllDirectories).Length > 0))
            {
                // Counts files in every subfolder, so a folder holding only saved profiles still
                // counts as recovery data. When support is disabled the folder path is null,
                // Directory.Exists returns false, and the flag stays false.
                CrashRecoveryDataExists = true;
            }
        }
        #endregion

        #region public class properties and methods

        public static CrashCheckpointSupport Instance
        {
            get
            {
                // Created lazily on first access; every later access returns the same object.
                if (_crashChkptSpprtObj == null)
                {
                    _crashChkptSpprtObj = new CrashCheckpointSupport();
                }
                return _crashChkptSpprtObj;
            }
        }

        /// <summary>
        /// Handler called when a user session is started
        /// </summary>
        /// <param name="session"></param>
        public void UserSessionStarted(ISession session)
        {
            try
            {
                // Kept so that later checkpoints and restores can ask this session to save or
                // restore its own data.
                _currentSession = session;

                // Does nothing if support or time-based checkpoints are disabled, or if a thread
                // is already running.
                CreateCrashCheckpointThread();

                // When data from an earlier run is present, timed checkpoints stay paused, because
                // each checkpoint first deletes the folder's top-level files and would overwrite
                // that data. DeleteCrashCheckpointData resumes them once the old data is
                // discarded.
                if (!CrashRecoveryDataExists)
                {
                    TimedBasedCrashCheckpointsActive = true;
                }
            }
            catch (Exception e)
            {
                m_EventLogger.LogErr("UserSessionStarted: "
                    + "Exception when starting processing for a new user session, exception = " + e);
            }
        }

        /// <summary>
        /// Handler called when a user session ends
        /// </summary>
        /// <param name="sessionCancelled"></param>
        public void UserSessionEnded(bool sessionCancelled)
        {
            try
            {
                // The thread is stopped before the folder is deleted so that no timed checkpoint
                // can write into it during or after the delete.
                StopBackgroundCrashCheckpointThread();

                ClearCrashRecoveryData(true);

                // Reset so that the next session does not report using recovered data unless it
                // restores again.
                _usingRecoveredDataInSession = false;
            }
            catch (Exception e)
            {
                m_EventLogger.LogErr("UserSessionEnded: "
                    + "Exception when completing processing for the current user session, exception = " + e);
            }
        }

        /// <summary>
        /// Indicates if any recovery data exists to be restored
        /// </summary>
        public bool CrashRecoveryDataExists
        {
            get { return _recoveryDataExists; }
            internal set { _recoveryDataExists = value; }
        }

        /// <summary>
        /// Returns the current set of crash recovery data, if any
        /// </summary>
        /// <returns>current crash recovery data</returns>
        public CrashRecoveryData GetCrashRecoveryData()
        {
            // A new object is built on each call from configuration alone; it does not check
            // whether any checkpoint files exist. It returns null if reading the setting throws.
            CrashRecoveryData crashRecoveryData = null;

            try
            {
                string appTaskName = Cfg.GetString(@"AppObjectsSettings\CrashCheckpointData",
                    "Recovery App Task Name");
                crashRecoveryData = new CrashRecoveryData(appTaskName);
            }
            catch (Exception e)
            {
                m_EventLogger.LogErr("Exception build the crash recovery data object, exception = " + e);
                crashRecoveryData = null;
            }

            return crashRecoveryData;
        }

        /// <summary>
        /// Creates a crash checkpoint immediately - called by UIPMgmt without knowing where or when the crash could have occurred
        /// NOTE : This is NOT called regularly from UIPMgmt - it is done as necessary
        /// </summary>
        public bool CreateCrashCheckpoint()
        {
            // Runs on the caller's thread under the shared lock, so it waits for any timed
            // checkpoint in progress.
            return CreateCrashChkPtData();
        }

        /// <summary>
        /// Restore the safe state before allowing any more crash recovery data updates to prevent
        /// the potential for data corruption
        /// </summary>
        public bool RestoreFromCrashCheckpoint()
        {
            // The checkpoint folder is deleted afterwards whether the restore succeeds or fails,
            // so saved data supports only one recovery.
            return RestoreFromCrashChkPtData();
        }

        /// <summary>
        /// Deletes all the crash recovery checkpoint data
        /// </summary>
        public void DeleteCrashCheckpointData()
        {
            // Removes the whole folder tree, including the Profiles subfolder, and clears
            // CrashRecoveryDataExists.
            ClearCrashRecoveryData(true);

            if (_currentSession != null)
            {
                // Resumes the timed checkpoints that UserSessionStarted left paused because old
                // data was present. With no current session there is nothing to checkpoint, so the
                // flag is left alone.
                TimedBasedCrashCheckpointsActive = true;
            }
        }

        /// <summary>
        /// Returns information about support for creating crash checkpoints being enabled or not
        /// </summary>
        public bool CreateCrashCheckpointsEnabled
        {
            get { return _crashChkPtsEnabled; }
        }

        /// <summary>
        /// Returns information about support for creating crash checkpoints on a regular time basis, in a background thread
        /// </summary>
        public bool CreateTimedBasedCrashCheckpointsEnabled
        {
            get { return _timeBasedCrashChkPtsEnabled; }
        }

        /// <summary>
        /// Reports and sets only the pause switch; it is not proof that a background thread exists.
        /// StopBackgroundCrashCheckpointThread sets it to false.
        /// </summary>
        public bool TimedBasedCrashCheckpointsActive
        {
            get { return _backgroundCrashCheckpointThreadActive;  }
            set { _backgroundCrashCheckpointThreadActive = value; }
        }

        /// <summary>
        /// Indicates if the current user session runs on data restored from a crash checkpoint
        /// </summary>
        public bool UsingRecoveredDataInSession
        {
            get { return _usingRecoveredDataInSession; }
        }

        /// <summary>
        /// Returns the name of the task that a product edit is relaunched under when restoring from crash recovery data
        /// (its navigation graph is not the product's, which CachedUIPChkPtData.NavGraphName keeps)
        /// </summary>
        public string ComputeProductEditTask()
        {
            // Returns an empty string when the setting is missing.
            return Cfg.GetString(@"AppObjectsSettings\CrashCheckpointData", "Recovery App Task Name", "");
        }

        public UIPChkPtData CachedUIPChkPtData
        {
            get { return _uipChkPtData; }
        }

        /// <summary>
        /// Computes the appropriate navigation command to use when restoring from crash recovery data
        /// </summary>
        /// <returns></returns>
        public string ComputeNavigationCommand()
        {
            // Starts from the configured default and takes the first table entry that matches both
            // names. For example, an entry with workflow "Sale" and views ["Pay","Tender"] matches
            // cached data with NavGraphName "Sale" and ControllerViewName "Tender", and its
            // command is returned. With no match, the default is returned.
            string navigationCommand = _defaultNavCmd;
            try
            {
                // If no checkpoint has been written or read, _uipChkPtData is null; the resulting
                // exception is caught and the default command is returned.
                m_EventLogger.LogInfo(
                    "ComputeNavigationCommand: "
                    + "compute the navigation command based on workflow = {0} and controller view name = {1}",
                    _uipChkPtData.NavGraphName,
                    _uipChkPtData.ControllerViewName);

                foreach (NavigationData navData in _navigationData)
                {
                    // Both comparisons are exact and case-sensitive. View names are stored as
                    // split from the configured list, so any spaces around the commas become part
                    // of the names.
                    if ((navData.WorkflowName.Equals(_uipChkPtData.NavGraphName)) &&
                        (navData.ViewNames.Contains(_uipChkPtData.ControllerViewName)))
                    {
                        navigationCommand = navData.NavigationCmd;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                m_EventLogger.LogErr("ComputeNavigationCommand: exception during processing: {0}", e);
            }

            m_EventLogger.LogInfo("ComputeNavigationCommand: command being returned = {0}", navigationCommand);
            return navigationCommand;
        }
       
        #endregion

        #region private

        private void CreateCrashCheckpointThread()
        {
            // Three guards run in order: overall support, time-based support (re-read from
            // configuration here), and an already running thread.
            if (!_crashChkPtsEnabled)
            {
                m_EventLogger.LogInfo(
                    "CreateCrashCheckpointThread - support for creating crash checkpoints at all is not enabled");
                return;
            }

            _timeBasedCrashChkPtsEnabled = Cfg.GetBool(@"AppObjectsSettings\CrashCheckpointData",
                "Generate Crash Checkpoints On Time Basis");
            if (!_timeBasedCrashChkPtsEnabled)
            {
                m_EventLogger.LogInfo(
                    "CreateCrashCheckpointThread - support for creating crash checkpoints on a time basis is not enabled");
                return;
            }

            if (_crashCheckpointThread != null)
            {
                m_EventLogger.LogWarn(
                    "CreateCrashCheckpointThread - a background thread to create crash checkpoints is already running, this request to start another one is being rejected");
                return;
            }

            try
            {
                // The event starts unsignaled, so the thread's first WaitOne lasts the full
                // interval unless a stop is requested.
                _exitCrashCheckpointThreadEvent = new AutoResetEvent(false);

                _crashCheckpointThread = new Thread(BackgroundCrashCheckpointThread);

                _crashCheckpointThread.Name = "CreateCrashCheckpoint Thread";
                // As a background thread it does not keep the process alive. It runs in a
                // single-threaded apartment at below-normal priority.
                _crashCheckpointThread.IsBackground = true;
                _crashCheckpointThread.SetApartmentState(ApartmentState.STA);
                _crashCheckpointThread.Priority = ThreadPriority.BelowNormal;

                _crashCheckpointThread.Start();
            }
            catch (Exception e)
            {
                m_EventLogger.LogErr(
                    "CreateCrashCheckpointThread - exception creating background thread to create crash checkpoints, message = " + e);

                // Both fields are cleared after a failed start, so a later session start can try
                // again.
                _crashCheckpointThread = null;
                _exitCrashCheckpointThreadEvent = null;
            }

        }

        private void StopBackgroundCrashCheckpointThread()
        {
            try
            {
                if (_crashCheckpointThread != null)
                {
                    // The local copy keeps the thread reachable after the field is cleared.
                    // Clearing the field first lets a new session start a fresh thread even if
                    // this one is slow to exit.
                    Thread threadToStop = _crashCheckpointThread;

                    // Release the reference and let any outstanding thread logic to stop it's process.
                    _crashCheckpointThread = null;

                    // If any checkpoint thread still running, it should stop in a shorter time.
                    TimedBasedCrashCheckpointsActive = false;

                    // Setting the event makes the thread's pending WaitOne return true at once,
                    // which ends its loop. The join then waits at most 5 seconds before the thread
                    // is aborted.
                    _exitCrashCheckpointThreadEvent.Set();
                    threadToStop.Join(5000);

                    if (threadToStop.IsAlive)
                    {
                        threadToStop.Abort();
                    }

                    // Cleared only after the thread is stopped, because the loop reads this field
                    // in its wait condition.
                    _exitCrashCheckpointThreadEvent = null;
                }
            }
            catch (Exception e)
            {
                m_EventLogger.LogErr(
                    "StopBackgroundCrashCheckpointThread - exception stopping the background thread that creates crash checkpoints, message = " + e);
            }
        }

        private void BackgroundCrashCheckpointThread()
        {
            try
            {
                // WaitOne returns false when the interval runs out, which triggers a checkpoint,
                // and true when the stop event is set, which ends the loop. With the default
                // settings, checkpoints fall roughly 2 minutes after the start and then about
                // every minute after that.
                while (!_exitCrashCheckpointThreadEvent.WaitOne(ThreadSleepDuration(), false))
                {
                    // While paused, the thread does nothing and simply waits again, so it does not
                    // have to be recreated to resume.
                    if (TimedBasedCrashCheckpointsActive)
                    {
                        try
                        {
                            // A false result, or any exception, is only logged, so one failed
                            // checkpoint does not stop later ones.
                            if (!CreateCrashChkPtData())
                            {
                                m_EventLogger.LogWarn("BackgroundCrashCheckpointThread: Failed to create a crash checkpoint");
                            }
                        }
                        catch {/*consume this - do not want to kill this background thread */}
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Cancels the abort sent by StopBackgroundCrashCheckpointThread, so the thread
                // leaves through the finally block and exits normally.
                System.Threading.Thread.ResetAbort();
            }
            catch (Exception)
            {
            }
            finally
            {
                // Clears the field whether the thread ends by signal, abort or error, so
                // CreateCrashCheckpointThread's running check does not reject the next start.
                _crashCheckpointThread = null;
            }
        }

        /// <summary>
        /// Steps run in a fixed order under the lock: clear top-level files, make sure the folder
        /// exists, let the session write its files, write the UIP snapshot, then add embedded
        /// profiles. Subfolders survive the clearing step, so profiles copied by earlier
        /// checkpoints are kept.
        /// </summary>
        private bool CreateCrashChkPtData()
        {
            bool success = true;
            lock (_crashChkPtLockObj)
            {
                // This also resets CrashRecoveryDataExists to false, and nothing here sets it
                // back, so the flag reflects data found at startup rather than checkpoints written
                // in this run.
                ClearCrashRecoveryData(false);
                SetupCrashRecoveryDataFolder();

                try
                {
                    // ask the current session to create data as part of a crash checkpoint

                    if (_currentSession is ICrashCheckpointSessionSupport)
                    {
                        ICrashCheckpointSessionSupport sessionSupport = _currentSession as ICrashCheckpointSessionSupport;
                        // The session's result becomes the method's result. If the session does
                        // not implement the interface, success stays true and only the UIP part is
                        // written.
                        success = sessionSupport.CreateCrashCheckpointForSession(_crashCheckpointFilesFolder);
                    }
                    else
                    {
                        m_EventLogger.LogWarn(
                            "CreateCrashChkPtData: "
                            + "The Session object does not implement the ICrashCheckpointSessionSupport interface - cannot create crash checkpoint data for the session");
                    }

                    // get the UIP specific state data

                    string viewMgrViewName = KioskFormViewManager.FrontmostContainer.GetActiveView().ViewName;
                    // All three names come from the frontmost container's active view. If there is
                    // none, the exception is caught and the method returns false.
                    string controllerViewName = KioskFormViewManager.FrontmostContainer.GetActiveView().Controller.State.CurrentView;
                    string navGraphName = KioskFormViewManager.FrontmostContainer.GetActiveView().Navigator.Name;
                    Hashtable serializableStateData = GetSerializableStateValues();

                    // The cached copy is replaced before the file is written, so
                    // ComputeNavigationCommand reflects this checkpoint even if the write then
                    // fails.
                    _uipChkPtData = new UIPChkPtData(viewMgrViewName, controllerViewName, navGraphName, serializableStateData);

                    // serialize the UIP data ...

                    using (FileStream fs = new FileStream(CrashChkPtFilePath, FileMode.Create))
                    {
                        BinaryFormatter bf = new BinaryFormatter();
                        // FileMode.Create overwrites any earlier file. Only the state values that
                        // passed GetSerializableStateValues' test are included, so one
                        // unserializable entry cannot make the whole write fail.
                        bf.Serialize(fs, _uipChkPtData);   
                    }

                    // Copies new Embedded profiles from temp folder if any
                    CopyEmbeddedProfilesToCRD();
                }
                catch (Exception e)
                {
                    m_EventLogger.LogErr("CreateCrashChkPtData - processing failed with exception: {0}", e);
                    success = false;
                }
            }
            return success;
        }

        private bool RestoreFromCrashChkPtData()
        {
            bool success = true;
            // Restore order: the session restores its own data, then the UIP snapshot is read, its
            // values are merged into the live State, and finally profiles are copied back to the
            // temp folder.
            lock (_crashChkPtLockObj)
            {
                try
                {
                    // Ask the session to do its part of the crash recovery
                    if (_currentSession is ICrashCheckpointSessionSupport)
                    {
                        ICrashCheckpointSessionSupport sessionSupport = _currentSession as ICrashCheckpointSessionSupport;
                        success = sessionSupport.RestoreSessionFromCrashCheckpoint(_crashCheckpointFilesFolder);
                    }
                    else
                    {
                        m_EventLogger.LogWarn(
                            "RestoreFromCrashChkPtData: "
                            + "The Session object does not implement the ICrashCheckpointSessionSupport interface - cannot restore crash checkpoint data for the session");
                    }

                    // restore UIP specific data...

                    // restore state data for the crash recovery
                    using (
                        FileStream fs = new FileStream(CrashChkPtFilePath, FileMode.Open,
                            FileAccess.Read))
                    {
                        BinaryFormatter bf = new BinaryFormatter();
                        // A missing or unreadable file throws here; the method then returns false
                        // and the catch and finally blocks still run.
                        _uipChkPtData = (UIPChkPtData) bf.Deserialize(fs);
                    }

                    // restore UIP specific state values...

                    RestoreStateValues();

                    // Copies embedded profiles to the quanlified path
                    CopyEmbeddedProfilesFromCRD();

                    // Set from the session's result, and reached only if nothing above threw, so a
                    // failed restore leaves it false.
                    _usingRecoveredDataInSession = success;
                }
                catch (Exception e)
                {
                    m_EventLogger.LogErr("RestoreFromCrashChkPtData - processing failed with exception: {0}", e);
                    success = false;
                }
                finally
                {
                    // Delete the crash recovery data to prevent further crash recoveries

                    ClearCrashRecoveryData(true);
                }
            }
            return success;
        }

        private void SetupCrashRecoveryDataFolder()
        {
            if (!Directory.Exists(_crashCheckpointFilesFolder))
            {
                Directory.CreateDirectory(_crashCheckpointFilesFolder);
            }
        }

        /// <summary>
        /// With true, the whole folder tree is deleted and later recreated by
        /// SetupCrashRecoveryDataFolder. With false, only files directly in the folder are removed
        /// and subfolders such as Profiles and their contents are kept. Both modes clear
        /// CrashRecoveryDataExists.
        /// </summary>
        private void ClearCrashRecoveryData(bool deleteSubfolders)
        {
            if (deleteSubfolders)
            {
                if(Directory.Exists(_crashCheckpointFilesFolder))
                {
                    Directory.Delete(_crashCheckpointFilesFolder, true);
                }
            }
            else
            {
                // clear the folder, but leave the subfolders intact
                if (Directory.Exists(_crashCheckpointFilesFolder))
                {
                    DirectoryInfo folder = new DirectoryInfo(_crashCheckpointFilesFolder);

                    FileInfo[] files = folder.GetFiles();
                    // Delete all the files in this directory.
                    foreach (FileInfo file in files)
                    {
                        file.Delete();
                    }                   
                }
            }
            CrashRecoveryDataExists = false;
        }

        /// <summary>
        /// Adds a backslash only when the folder lacks one. For example, "D:\Crd" becomes
        /// "D:\Crd\CrashChkPtData", and "D:\Crd\" gives the same result.
        /// </summary>
        private string CrashChkPtFilePath
        {
            get 
            {
                string crashChkPtFilePath = _crashCheckpointFilesFolder;
                if (!crashChkPtFilePath.EndsWith(@"\"))
                {
                    crashChkPtFilePath += @"\";
                }
                crashChkPtFilePath += CRASH_CHKPT_FILENAME;
                return crashChkPtFilePath;
            }

        }

        /// <summary>
        /// Returns a list of key/value pairs of the objects in the current UIP State object
        /// that can be serialized - non-serializable objects are omitted.
        /// Attempting to serialize all objects, if an object is not serializable, blocks
        /// complete serialization.
        /// </summary>
        /// <returns>Valid serializable objects in the current UIP State object</returns>
        private Hashtable GetSerializableStateValues()
        {
            // Keys are cast to string, so the State must use string keys. If anything outside the
            // per-value check throws, the entries collected so far are still returned.
            Hashtable stateData = new Hashtable();
            try
            {
                // Use the current UIP state to get the values and copy them to a serializable list.

                State currentState = KioskFormViewManager.FrontmostContainer.GetActiveView().Controller.State;
                if (currentState != null)
                {
                    // Collects failing keys as a comma-separated list for a single warning; for
                    // example, failures on "a" then "b" give "a, b". The warning is logged even
                    // when the list is empty.
                    string nonSerializableObjectKeys = null; // debugging help

                    IDictionaryEnumerator enumerator = currentState.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        string key = (string)enumerator.Key;
                        object value = enumerator.Value;
                        // Null values are added without testing, since a null entry does not stop
                        // the binary formatter.
                        if (value != null)
                        {
                            try
                            {
                                // serialization testing, do not copy the value if it will not serialize
                                // the value actually serialized next by the binary formatted will come from the used UIP State object

                                using (MemoryStream testSerializationStream = new MemoryStream())
                                {
                                    BinaryFormatter testSerialization = new BinaryFormatter();
                                    // A trial serialization to a throwaway stream. The bytes are
                                    // discarded and the original object is stored, so it is
                                    // serialized again later by CreateCrashChkPtData.
                                    testSerialization.Serialize(testSerializationStream, value);
                                }

                                stateData.Add(key, value);
                            }
                            catch (Exception e)
                            {
                                m_EventLogger.LogErr("GetSerializableStateValues: serialization exception for key {0}: {1}",
                                    key, e);

                                if (!string.IsNullOrEmpty(nonSerializableObjectKeys))
                                {
                                    nonSerializableObjectKeys += ", ";
                                }
                                nonSerializableObjectKeys += key;
                                // The failing value is left out and enumeration continues with the
                                // next key.
                                continue;
                            }
                        }
                        else
                        {
                            stateData.Add(key, value);
                        }
                    }

                    m_EventLogger.LogWarn("GetSerializableStateValues: keys of objects that cannot be serialized: {0}",
                        nonSerializableObjectKeys);
                }
                else
                {
                    m_EventLogger.LogWarn("GetSerializableStateValues: no UIP State object to work with");
                }
            }
            catch (Exception e)
            {
                m_EventLogger.LogErr("GetSerializableStateValues: exception during processing: {0}", e);
            }

            return stateData;
        }

        /// <summary>
        /// This restores UIP State data saved in CachedStateValues with new values.
        /// If the key already exists, the value will NOT be overwritten
        /// </summary>
        private void RestoreStateValues()
        {
            // If the active view or its controller cannot be reached, null is passed on and the
            // overload only logs a warning.
            State currentState = null;
            try
            {
                // Use the current UIP state to get the values...

                currentState = KioskFormViewManager.FrontmostContainer.GetActiveView().Controller.State;
            }
            catch (Exception e)
            {
                m_EventLogger.LogErr("RestoreStateValues: exception during processing, exception = {0}", e);
            }
            RestoreStateValues(currentState);
        }

        /// <summary>
        /// Restores the saved UIP State data into this task's State (the recovery of a product edit task does it
        /// for its own State). A key the State already has keeps its value.
        /// </summary>
        public void RestoreStateValues(State currentState)
        {
            try
            {
                if (currentState != null)
                {
                    // Reads the cached UIPChkPtData, so RestoreFromCrashChkPtData must have loaded
                    // it first; if it is null, the exception is caught and logged.
                    IDictionaryEnumerator enumerator = _uipChkPtData.SerializedStateData.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        string key = (string)enumerator.Key;
                        object value = enumerator.Value;
                        // The value is updated for the new session before the key check, so it is
                        // updated even when the State already has that key and the value is then
                        // discarded.
                        if (value is INeedToBeUpdatedForRestoredSession)
                        {                           
                            INeedToBeUpdatedForRestoredSession updateNeeded = value as INeedToBeUpdatedForRestoredSession;
                            updateNeeded.UpdateForRestoredSession(currentState);
                        }
                        // Existing entries win over restored ones, so values set since the session
                        // started are not replaced.
                        if (currentState.Contains(key))
                        {
                            m_EventLogger.LogWarn(
                                    "RestoreStateValues: State already contains data for key = {0}, not overwriting the existing value", key);
                        }
                        else
                        {
                            currentState.Add(key, value);
                        }
                    }
                }
                else
                {
                    m_EventLogger.LogWarn("RestoreStateValues: no UIP State object to work with");
                }
            }
            catch (Exception e)
            {
                m_EventLogger.LogErr("RestoreStateValues: exception during processing, exception = {0}", e);
            }
        }

        private void ReadNavigationConfigData()
        {
            try
            {
                // Entries read before an exception stay in the list, and the default command stays
                // unset if the exception comes before the last step.
                _navigationData = new List<NavigationData>();
                // Each subkey under Workflows is one rule: a workflow name, a command, and a list
                // of view names.
                string[] workflows = Cfg.GetSubKeyNames(@"AppObjectsSettings\CrashCheckpointData\Workflows");
                foreach (string workflow in workflows)
                {
                    string workflowKey = @"AppObjectsSettings\CrashCheckpointData\Workflows\" + workflow;
                    string workflowName = Cfg.GetString(workflowKey, "Workflow Name");
                    string navigationCmd = Cfg.GetString(workflowKey, "Navigate To");

                    string viewNamesString = Cfg.GetString(workflowKey, "If View Is In This List");
                    // Splits on commas with no trimming; for example, "Pay,Tender" becomes
                    // ["Pay","Tender"], while "Pay, Tender" keeps the leading space in " Tender".
                    string[] viewNamesSplit = viewNamesString.Split(new char[] { ',' });
                    List<string> viewNames = new List<string>();
                    foreach (string viewName in viewNamesSplit)
                    {
                        viewNames.Add(viewName);
                    }

                    NavigationData navData = new NavigationData();
                    navData.WorkflowName = workflowName;
                    navData.NavigationCmd = navigationCmd;
                    navData.ViewNames = viewNames;
                    
                    _navigationData.Add(navData);
                }

                // Used by ComputeNavigationCommand when no rule matches.
                _defaultNavCmd = Cfg.GetString(@"AppObjectsSettings\CrashCheckpointData\Workflows", "Default Navigation");
            }
            catch (Exception e)
            {
                m_EventLogger.LogErr("ReadNavigationConfigData: exception during processeing: {0}", e);
            }
        }

        int ThreadSleepDuration()
        {
            try
            {
                // The stored value is not reset when the thread stops, so a thread started in a
                // later session in the same process begins with the subsequent interval.
                if (_crashCheckpointThreadSleepDuration <= 0)
                {
                    // first time thru
                    int initialSleepDuration = Cfg.GetInt(@"AppObjectsSettings\CrashCheckpointData",
                        INITIAL_SLEEP_TIME_VALUE_NAME);
                    // A configured value of zero or less falls back to the built-in default.
                    if (initialSleepDuration > 0)
                    {
                        _crashCheckpointThreadSleepDuration = initialSleepDuration;
                    }
                    else
                    {
                        _crashCheckpointThreadSleepDuration = INITIAL_CHKPT_THREAD_SLEEP_DURATION_IN_MS_DEFAULT;
                    }
                }
                else
                {
                    int sleepDuration = Cfg.GetInt(@"AppObjectsSettings\CrashCheckpointData",
                        SUBSEQUENT_SLEEP_TIME_VALUE_NAME);
                    if (sleepDuration > 0)
                    {
                        _crashCheckpointThreadSleepDuration = sleepDuration;
                    }
                    else
                    {
                        _crashCheckpointThreadSleepDuration = SUBSEQUENT_CHKPT_THREAD_SLEEP_DURATION_IN_MS_DEFAULT;
                    }
                }
            }
            catch (Exception e)
            {
                m_EventLogger.LogErr("ThreadSleepDuration: exception during processeing: {0}", e);
                // Falls back to the 2-minute default, which is positive, so the next call takes
                // the subsequent-interval branch.
                _crashCheckpointThreadSleepDuration = INITIAL_CHKPT_THREAD_SLEEP_DURATION_IN_MS_DEFAULT;
                m_EventLogger.LogWarn("ThreadSleepDuration: using a thread sleep time = {0} due to the exception",
                    _crashCheckpointThreadSleepDuration);
            }
            return _crashCheckpointThreadSleepDuration;
        }

        /// <summary>
        /// Copies only profile files whose names are not already in the checkpoint's Profiles
        /// folder. Existing copies are never overwritten, and because checkpoint clearing keeps
        /// that subfolder, each checkpoint adds only new profiles. For example, with p1 and p2 in
        /// temp and p1 already saved, only p2 is copied.
        /// </summary>
        private void CopyEmbeddedProfilesToCRD()
        {
            try
            {
                string embeddedProfilesFolder = PathAccessor.Qualify("{embedded-profiles-root-temp}");
                if (Directory.Exists(embeddedProfilesFolder))
                {
                    DirectoryInfo sourceFolder = new DirectoryInfo(embeddedProfilesFolder);
                    FileInfo[] sourceFiles = sourceFolder.GetFiles();
                    if (sourceFiles.Length > 0)
                    {
                        // CRDEmbeddedProfilesFolder creates the folder if needed and always ends
                        // with a backslash, so the plain concatenation used below forms a valid
                        // path.
                        string targetFolder = CRDEmbeddedProfilesFolder;
                        DirectoryInfo targetFolderInfo = new DirectoryInfo(targetFolder);
                        FileInfo[] targetFiles = targetFolderInfo.GetFiles();

                        List<string> targetFilesList = new List<string>();
                        foreach (FileInfo targetFile in targetFiles)
                        {
                            targetFilesList.Add(targetFile.Name);
                        }

                        List<FileInfo> copyList = new List<FileInfo>();
                        foreach (FileInfo sourceFile in sourceFiles)
                        {
                            if (targetFilesList.Contains(sourceFile.Name))
                            {
                                continue;
                            }
                            copyList.Add((sourceFile));
                        }

                        foreach (FileInfo copyFile in copyList)
                        {
                            string targetFile = targetFolder + copyFile.Name;
                            copyFile.CopyTo(targetFile);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_EventLogger.LogErr("CopyEmbeddedProfilesToCRD: exception during processeing: {0}", e);
            }
        }
        private void CopyEmbeddedProfilesFromCRD()
        {
            try
            {
                // Reading this property creates the Profiles folder if it is missing.
                string embeddedProfilesFolder = CRDEmbeddedProfilesFolder;
                if (Directory.Exists(embeddedProfilesFolder))
                {
                    // The temp folder is created first because CopyTo does not create missing
                    // directories.
                    string targetFolder = PathAccessor.Qualify("{embedded-profiles-root-temp}");
                    if (!Directory.Exists(targetFolder))
                    {
                        Directory.CreateDirectory(targetFolder);
                    }

                    DirectoryInfo sourceFolder = new DirectoryInfo(embeddedProfilesFolder);
                    FileInfo[] sourceFiles = sourceFolder.GetFiles();
                    foreach (FileInfo sourceFile in sourceFiles)
                    {
                        string targetFile = targetFolder;
                        // Adds a backslash only when the qualified temp path lacks one, before
                        // appending the file name.
                        if (!targetFile.EndsWith(@"\"))
                        {
                            targetFile += @"\";
                        }
                        targetFile += sourceFile.Name;
                        sourceFile.CopyTo(targetFile);
                    }
                }
                else
                {
                    m_EventLogger.LogWarn(
                        "CopyEmbeddedProfilesFromCRD: no folder with embedded profiles found in the crash recovery data");
                }
            }
            catch (Exception e)
            {
                m_EventLogger.LogErr("CopyEmbeddedProfilesFromCRD: exception during processeing: {0}", e);
            }
        }

        /// <summary>
        /// Returns the checkpoint folder plus "Profiles\", always with a trailing backslash.
        /// Reading it creates the folder, and any missing parent folders, as a side effect.
        /// </summary>
        private string CRDEmbeddedProfilesFolder
        {
            get
            {
                string targetFolder = _crashCheckpointFilesFolder;
                if (!targetFolder.EndsWith(@"\"))
                {
                    targetFolder += @"\";
                }

                targetFolder += @"Profiles\";
                if (!Directory.Exists(targetFolder))
                {
                    Directory.CreateDirectory(targetFolder);
                }
                return targetFolder;
            }
        }
        #endregion
    }

    /// <summary>
    /// This class creates a crash checkpoint helper to suppot saving crash recovery data for the current user session.
    /// </summary>
    public class CrashChkPtHelper : INeedInit, IDisposable, INotifyOnSessionEnd
    {
        /// <summary>
        /// This class doesn't interact with the session in an serializable kind of way
        /// </summary>
        [NonSerialized]
        private ISession _session;

        /// <summary>
        /// Marked NonSerialized, so after deserialization it is null; the EventLogger property
        /// recreates it on first use.
        /// </summary>
        [NonSerialized]
        protected LoggingHelper _eventLogger;

        public CrashChkPtHelper()
        { }

        /// <summary>
        /// Releases only the session reference; the shared CrashCheckpointSupport object is left
        /// untouched.
        /// </summary>
        public void Dispose()
        { _session = null; }

        /// <summary>
        /// Handler called by the framework for a new user session
        /// </summary>
        /// <param name="ssn"></param>
        public void Init(ISession ssn)
        {
            // The session is stored before forwarding, so it is kept even if the checkpoint setup
            // fails.
            _session = ssn;

            try
            {
                // Any exception is logged and not rethrown, so a checkpoint problem does not stop
                // session initialization.
                CrashCheckpointSupport.Instance.UserSessionStarted(ssn);
            }
            catch (Exception e)
            {
                EventLogger.LogErr(
                    "Init: Exception notifying crash checkpoint support object of session starting, exception = " + e);
            }
        }

        /// <summary>
        /// HandlerRequestMgmt calls this function when a session has been canceled by the framework
        /// </summary>
        public virtual void SessionCancelled()
        {
            // Cancellation and completion both lead to the same teardown in UserSessionEnded; only
            // the flag passed on differs.
            NotifyEndOfSession(true);
        }

        /// <summary>
        ///  HandlerRequestMgmt calls this function when a session has been completed by the framework
        /// </summary>
        public virtual void SessionCompleted()
        {
            NotifyEndOfSession(false);
        }

        // helpers
        private LoggingHelper EventLogger
        {
            get
            {
                // Created lazily on first use, which covers instances whose field was skipped
                // during serialization.
                if (_eventLogger == null)
                {
                    _eventLogger = new LoggingHelper("CrashChkPtHelper");
                }
                return _eventLogger;
            }
        }

        private void NotifyEndOfSession(bool sessionCancelled)
        {
            try
            {
                // Stops the timed checkpoint thread and deletes all checkpoint data; exceptions
                // are logged so session end continues.
                CrashCheckpointSupport.Instance.UserSessionEnded(sessionCancelled);
            }
            catch (Exception e)
            {
                EventLogger.LogErr(
                    "NotifyEndOfSession: Exception during processing, exception=" + e);
            }
        }
    }

    /// <summary>
    /// Holds the recovery task name that GetCrashRecoveryData reads from configuration. The name is
    /// fixed when the object is built and cannot be changed later.
    /// </summary>
    public class CrashRecoveryData
    {
        private string _appTaskName;
        public CrashRecoveryData(string appTaskName)
        {
            _appTaskName = appTaskName;
        }

        public string AppTaskName
        {
            get { return _appTaskName; }
        }
    }
}
