/*
 * Drives a progress form that uploads files from a source drive to an S3 bucket and reports
 * per-file status to listeners. DoBegin copies the credentials and bucket settings from the
 * controller State and the drive from the session-state hashtable into fields, then starts a
 * worker thread that scans the drive, checks the settings and calls the S3Loader. Loader status
 * events and local failures pass through UpdateStatus, which raises either the progress or the
 * failure event and sets the session flag "faileduploadredirect". HandleStartOver aborts the
 * worker, marks the loader cancelled and ejects the CD, while DoEnd clears the selection state and
 * navigates to "uploaded".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.ApplicationBlocks.UIProcess;
using S3CloudCommunication;
using Velneto.PM.Common.Session;
using ConfigClient = Velneto.RetailPlatform.Config.Cfg;
using Velneto.PM.Views.FileSelect;
using Velneto.PM.Views.FileSelection;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.WebApp;
using System.Collections;

namespace Velneto.PM.Views.WebApp
{
  /// <summary>
  /// Controller for the upload progress form.
  /// It scans the source drive for files and uploads them to the cloud bucket on a worker thread.
  /// </summary>
  public class FormS3UploadProgressController : ProgressControllerBase, IProgressS3Controller
  {
    // MMI Sends the I parameters
    String _sessionId = "";
    /// <summary>
    /// These values are copied from State in DoBegin and read by the worker thread; any that stays
    /// empty makes AWSUploadStreamThread fail instead of uploading.
    /// </summary>
    String _keyName = "";
    String _secretKeyName = "";
    String _currentBucketName = "";
    String _regionName = "";
    /// <summary>
    /// Root folder for the recursive scan, taken from the session-state key "MMICD" rather than
    /// from State.
    /// </summary>
    String _SourceDrive = "";
    /// <summary>
    /// Reset to true at the start of every worker run and passed to UploadFiles.
    /// </summary>
    Boolean _UseRegion = true;
    Velneto.RetailPlatform.WebApp.WebAppSdk _webAppSdk = null;
    List<Velneto.RetailPlatform.WebApp.ApiResponse> _responses = null;
    /// <summary>
    /// One loader serves both the worker thread and DoS3Cancel; its CancelUpload flag is how a
    /// cancel reaches an upload in progress.
    /// </summary>
    S3Loader _AWS3 = new S3Loader();
    /// <summary>
    /// Both lists are cleared and refilled on each worker run: folders by RecurseScanDirectory,
    /// files by ScanFiles.
    /// </summary>
    List<String> _foldersFound = new List<string>();
    List<String> _FilesToUpload = new List<string>();


    /// <summary>
    /// When several checks fail, AWSUploadStreamThread reports only the message of the last check
    /// that failed.
    /// </summary>
    const string ERR_MMI_KEYNAME_EMPTY = "MMI keyName is empty";
    const string ERR_MMI_SECRETKEYNAME_EMPTY = "MMI SecretKeyName is empty";
    const string ERR_MMI_BUCKETNAME_EMPTY = "MMI BucketName is empty";
    const string ERR_MMI_REGIONNAME_EMPTY = "MMI RegionName is empty";
    const string ERR_MMI_SESSIONID_EMPTY = "MMIsessionId is empty";
    const string ERR_MMI_SESSIONID_NOT_CORRECT = "MMIsessionId session ID is not correct";
    const string ERR_Files_NOT_FOUND_ON_HFR = "No files found on the CD.";
    /// <summary>
    /// Reset when each worker run starts, so the Complete case measures time from that run's start.
    /// </summary>
    DateTime _startTime = DateTime.Now;
    #region Events
    /// <summary>
    /// UpdateStatus raises OnS3Progress for Uploading and Complete, and OnS3ProgressFailure for
    /// Failed, Cancel and OutOfSpaceonS3.
    /// </summary>
    public event ProgressS3Handler OnS3Progress;
    public event ProgressS3FailureHandler OnS3ProgressFailure;
    public event ProgressS3RestartHandler OnS3ProgressRestart;
    #endregion Events
    /// <summary>
    /// returns FormS3UploadProgress
    /// </summary>
    public override string ProgressContext
    {
      get {return ("WebApp.FormUploadProgress");}
    }

    protected override string LoggingSource
    {
      get { return "WebApp.FormS3UploadProgressController"; }
    }


    /// <summary>
    /// ctor
    /// </summary>
    /// <param name="navigator"></param>
    public FormS3UploadProgressController(Navigator navigator)
    : base(navigator)
    {
      // Subscribing in the constructor routes every status the loader reports through UpdateStatus
      // for the whole life of the controller.
      _AWS3.S3FileUploadEvent += new S3FileUploadEventHandler(_AWS3_S3FileUploadEvent);
    }

    /// <summary>
    /// progress task
    /// </summary>
    protected override void DoProgressTask()
    {
      // Only logs; the upload runs on the thread started in DoBegin.
      Log.LogDebug("DoProgressTask - enter.");
    }

    /// <summary>
    /// called when view is being constructed
    /// </summary>
    public override void DoBegin()
    {
      Log.LogDebug("DoBegin - enter.");
      ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
      session.GetBusinessObject("demo-user");
      // The cast result is used without a null check, so a missing session-state makes the first
      // ContainsKey inside the try throw; the empty catch then ends DoBegin and no upload thread
      // is started.
      Hashtable state = (Hashtable)session.GetBusinessObject("session-state");

      try
      {
        // Removing the flag and then writing false at UpdateFailedRedirect below means each run
        // starts with the failure redirect cleared.
        if (state.ContainsKey("faileduploadredirect"))
        {
          state.Remove("faileduploadredirect");
        }

        if (state.ContainsKey("MMICD"))
        {
          _SourceDrive = state["MMICD"] as string;
        }
        // A missing key leaves the field at its earlier value, which on the first run is empty and
        // later fails validation.
        if (State.Contains("MMIKeyName"))
        {
          _keyName = State["MMIKeyName"] as string;
        }
        if (State.Contains("MMISecretKeyName"))
        {
          _secretKeyName = State["MMISecretKeyName"] as string;
        }
        if (State.Contains("MMIBucketName"))
        {
          _currentBucketName = State["MMIBucketName"] as string;
        }
        if (State.Contains("MMIRegionName"))
        {
          _regionName = State["MMIRegionName"] as string;
        }
        if (State.Contains("MMISessionId"))
        {
          _sessionId = State["MMISessionId"] as string;
        }
        UpdateFailedRedirect(false);

        // A dedicated thread lets DoBegin return at once; the reference is kept so DoS3Cancel can
        // abort and join it.
        ThreadStart ts = new ThreadStart(AWSUploadStreamThread);

        m_AWSUploadThread = new System.Threading.Thread(ts);
        m_AWSUploadThread.Name = "AWSUploadStreamThread";
        m_AWSUploadThread.Priority = System.Threading.ThreadPriority.Normal;
        m_AWSUploadThread.Start();
      }
      catch (Exception)
      {
      }
      Log.LogDebug("DoBegin - exit.");
    }
    /// <summary>
    /// this is the thread method that loads on a thread.
    /// </summary>
    private void AWSUploadStreamThread()
    {
      _startTime = DateTime.Now;
      string errMsg = "";
      _UseRegion = true;
      _foldersFound.Clear();
      int countFolders = 0;

      // Clearing the cancel flag first keeps a cancel from an earlier run from stopping this one.
      _AWS3.CancelUpload = false;
      // Fills _foldersFound starting at _SourceDrive, with the folder count starting at zero.
      _AWS3.RecurseScanDirectory(_SourceDrive, ref _foldersFound, countFolders);
      _FilesToUpload.Clear();
      _AWS3.ScanFiles(_foldersFound, ref _FilesToUpload);

      // Each failing check overwrites errMsg, so the order sets which message wins: an empty
      // bucket name with no files found reports "No files found on the CD.".
      if (string.IsNullOrEmpty(_currentBucketName))
      {
        Log.LogErr("MMI's _currentBucketName is empty.");
        errMsg = ERR_MMI_BUCKETNAME_EMPTY;
      }
      if (string.IsNullOrEmpty(_keyName))
      {
        Log.LogErr("MMI's _keyName is empty.");
        errMsg = ERR_MMI_KEYNAME_EMPTY;
      }
      if (string.IsNullOrEmpty(_secretKeyName))
      {
        Log.LogErr("MMI's _secretKeyName is empty.");
        errMsg = ERR_MMI_SECRETKEYNAME_EMPTY;
      }
      if (string.IsNullOrEmpty(_regionName))
      {
        Log.LogErr("MMI's _regionName is empty.");
        errMsg = ERR_MMI_REGIONNAME_EMPTY;
      }
      if (string.IsNullOrEmpty(_sessionId))
      {
        Log.LogErr("MMI's _sessionId is empty.");
        errMsg = ERR_MMI_SESSIONID_EMPTY;
      }
      else if (_sessionId.Contains("undefined"))
      {
        errMsg = ERR_MMI_SESSIONID_NOT_CORRECT;
      }


      if (_FilesToUpload.Count == 0)
      {
        Log.LogErr("No files were found on the CD.");
        errMsg = ERR_Files_NOT_FOUND_ON_HFR;
      }
      // Uploading only proceeds when no check set errMsg.
      if (string.IsNullOrEmpty(errMsg) && !string.IsNullOrEmpty(_currentBucketName) && !string.IsNullOrEmpty(_keyName) && !string.IsNullOrEmpty(_secretKeyName) && !string.IsNullOrEmpty(_regionName) && !string.IsNullOrEmpty(_sessionId) && _FilesToUpload.Count > 0)
      {
        S3CloudCommunication.S3UploadStatus state = S3CloudCommunication.S3UploadStatus.Uploading;

        // Reports 0 of N before the first file finishes, so listeners know the total at once.
        UpdateStatus(0, _FilesToUpload.Count, "", state);
        _AWS3.UploadFiles(_currentBucketName, _keyName, _secretKeyName, _regionName, _FilesToUpload, false, _sessionId, _UseRegion);
        string key = _AWS3.GetUploadStatusJsonS3FileLocation;
        // Backslashes become forward slashes, so "a\b.json" is stored as "a/b.json"; the entry is
        // overwritten or added as needed.
        key = key.Replace("\\", "/"); // java script is going to send these back up to us... or or on loading progress form so it can check on it
        if (State.Contains("UploadStatusJsonFileName"))
        {
          State["UploadStatusJsonFileName"] = key;
        }
        else
        {
          State.Add("UploadStatusJsonFileName", key);
        }
      }
      else
      {
        Log.LogErr("One of the following parameters is empty: currentBucketName, keyName, secretKeyName, regionName, or sessionId");
        S3CloudCommunication.S3UploadStatus state = S3CloudCommunication.S3UploadStatus.Failed;
        // The error text goes in the file-name argument, so failure listeners receive it in
        // ProgressS3FailureArgs; the Failed status also sets the redirect flag to true.
        UpdateStatus(0, 0, errMsg, state); ;
      }

    }


    /// <summary>
    /// Exit from this form.
    /// </summary>
    /// <param name="bFailure"></param>
    public override void DoEnd(bool bFailure)
    {
      // bFailure is ignored; every exit clears the selection state and takes the "uploaded" route.
      DoNavigate("uploaded");
    }

    /// <summary>
    /// User Cancelled, e.g. Pressed Choose Folders Again
    /// </summary>
    public override void DoCancel()
    {
    }

    /// <summary>
    /// IWebAppSdk instance
    /// </summary>
    protected Velneto.RetailPlatform.WebApp.IWebAppSdk Sdk
    {
      get
      {

        // Created once and cached until ViewBeingRemoved clears the field; if the client ID or
        // access token is missing, each missing value is logged and the parameterless constructor
        // is used.
        if (null == _webAppSdk)
        {
          // Can the context supply the calling IWebAppSdk instance to us? ...
          if ((false == State.Contains("WebApp.ClientID")) ||
              (false == State.Contains("WebApp.AccessToken")))
          {
            // Missing ClientID or AccessToken...
            if (false == State.Contains("WebApp.ClientID"))
            { Log.LogErr("get_Sdk - State does not contain a client ID."); }

            if (false == State.Contains("WebApp.AccessToken"))
            { Log.LogErr("get_Sdk - State does not contain an access token."); }

            _webAppSdk = new Velneto.RetailPlatform.WebApp.WebAppSdk();
          }
          else
          {
            // Found ClientID ...RPSdk instance...
            _webAppSdk = new Velneto.RetailPlatform.WebApp.WebAppSdk(State["WebApp.ClientID"] as string,
                                                                          State["WebApp.AccessToken"] as string);
          }
          // Did the calling context define the CfgClientKey to use?...
          if (true == State.Contains("WebApp.CfgClientKey"))
          {
            // Applied in both branches above, whichever constructor was used.
            _webAppSdk.CfgClientKey = State["WebApp.CfgClientKey"] as string;
          }

          // wire up event handers...
          ((Velneto.RetailPlatform.WebApp.IWebAppSdkEventHandler)_webAppSdk).FileUploadProgress += WebAppSdk_FileUploadProgress;
        }

        return _webAppSdk;
      }
    }

    /// <summary>
    /// Previous 'Input Api' event infomation
    /// </summary>
    protected Velneto.RetailPlatform.WebApp.ApiNavigationEventArgs NavigationArgs
    {
      get
      {
        // Returns null when the key is absent, or when the stored value is not
        // ApiNavigationEventArgs, since the cast uses "as".
        if (false == State.Contains("WebApp.ApiNavigationArgs"))
        {
          return null;
        }

        return State["WebApp.ApiNavigationArgs"] as Velneto.RetailPlatform.WebApp.ApiNavigationEventArgs;
      }
    }


    /// <summary>
    /// Handler for our upload progress events...
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    protected void WebAppSdk_FileUploadProgress(object sender, Velneto.RetailPlatform.WebApp.ApiResponseProgressEventArgs args)
    {
      Log.LogDebug("WebAppSdk_FileUploadProgress - completed: {0}, total: {1}",
                    args.NumberCompleted, args.NumberTotal);

      // A zero total returns early so the division below cannot divide by zero, and no progress is
      // raised.
      if (0 == args.NumberTotal)
        return;

      Int32 percent = 0;
      try
      {
        // Rounds to the nearest percent; 3 of 7 gives 42.857, which becomes 43.
        percent = Convert.ToInt32(Math.Round(((((double)args.NumberCompleted) / ((double)args.NumberTotal)) * 100)));
        Object data = args.Data;
      }
      catch (Exception ex)
      {
        Log.LogErr("WebAppSdk_FileUploadProgress - exception getting progress data. " + ex.ToString());
      }

      // Capped at 99 so that only DoFileUpload reports 100; 7 of 7 computes 100 but raises 99.
      RaiseOnProgress((100 > percent) ? percent : 99);
    }

    /// <summary>
    /// reports the upload as finished
    /// </summary>
    protected void DoFileUpload()
    {
      // The only place in this class that raises 100 percent.
      RaiseOnProgress(100);
      Log.LogDebug("DoFileUpload - exit.");
    }


    /// <summary>
    /// overridding this so that if upload is happneing it gets stopped...
    /// 
    /// </summary>
    /// <returns></returns>
    public override bool HandleStartOver()
    {
      // The upload is stopped before the drawer opens, and the base start-over runs last.
      DoS3Cancel();
      OpenCDDrawer();
      return base.HandleStartOver();
    }

    [DllImport("KERNEL32.DLL", EntryPoint = "GetDriveType")]
    public static extern System.IO.DriveType GetDriveType(string lpRootPathName);

    private Thread m_AWSUploadThread;

    /// <summary>
    /// Used by OpenCDDrawer to send MCI command strings that open the drive door.
    /// </summary>
    [DllImport("winmm.dll", EntryPoint = "mciSendString")]
    public static extern int mciSendStringA(string lpstrCommand, string lpstrReturnString, int uReturnLength, int hwndCallback);

    /// <summary>
    /// do a cancel
    /// </summary>
    public void DoS3Cancel()
    {
      // Join waits for the aborted thread to end, and clearing the field makes a second cancel
      // skip this step.
      if (m_AWSUploadThread != null)
      {
        m_AWSUploadThread.Abort();
        m_AWSUploadThread.Join();
        m_AWSUploadThread = null;
      }

      // Only the first cancel raises the Cancel status; CancelUpload stays true until the next
      // worker run resets it.
      if (!_AWS3.CancelUpload)
      {
        S3CloudCommunication.S3UploadStatus state = S3CloudCommunication.S3UploadStatus.Cancel;
        _AWS3.CancelUpload = true;

        // Passing through the loader's handler sends the cancel through UpdateStatus, which sets
        // the redirect flag and raises OnS3ProgressFailure with zero counts.
        _AWS3_S3FileUploadEvent(0, 0, "", state);
      }
    }

    /// <summary>
    /// unhook from events...
    /// </summary>
    protected void ViewBeingRemoved()
    {
      // clean up state...
      if (State.Contains("StateKey_FormSelectFilesController_SelectedFiles"))
      {
        // Depending on how we were called and how we're stating the names of the files we did our work with,
        //  we might be supplied the files in a few different forms; so, let's just try a couple...
        List<Object> myStrings = State["StateKey_FormSelectFilesController_SelectedFiles"] as List<Object>;
        // The same State entry is tried as three list types; "as" gives null for the types that do
        // not match, so only the real one is cleared.
        if (null != myStrings)
        {
          myStrings.Clear();
        }

        List<IFile> myIFiles = State["StateKey_FormSelectFilesController_SelectedFiles"] as List<IFile>;
        if (null != myIFiles)
        {
          myIFiles.Clear();
        }

        List<ISource> mySources = State["StateKey_FormSelectFilesController_SelectedFiles"] as List<ISource>;
        if (null != mySources)
        {
          mySources.Clear();
        }

        if (true == State.Contains("WebApp.FromForm"))
        {
          Object fromForm = State["WebApp.FromForm"];
        }
        // Cleared whether or not the key existed before.
        State["WebApp.FromForm"] = null;

        State.Remove("StateKey_FormSelectFilesController_SelectedFiles");
      }

      // Unsubscribing before dropping the reference means the next Sdk access builds and wires up
      // a fresh instance.
      if (null != _webAppSdk)
      {
        // unwire event handers...
        ((Velneto.RetailPlatform.WebApp.IWebAppSdkEventHandler)_webAppSdk).FileUploadProgress -= WebAppSdk_FileUploadProgress;
      }
      _webAppSdk = null;

      if (null != _responses)
      {
        _responses.Clear();
        _responses = null;
      }
    }

    /// <summary>
    /// do navigate
    /// </summary>
    /// <param name="navChoice"></param>
    protected void DoNavigate(string navChoice)
    {
      // Cleanup runs before navigating, while this controller's State entries are still in place.
      ViewBeingRemoved();
      Navigate(navChoice);
    }
    #region Events handling

    /// <summary>
    /// This is the event handler that will be called after we have uploaded each file
    /// </summary>
    /// <param name="numFilesUploaded"></param>
    /// <param name="TotalNumberFiles"></param>
    /// <param name="file"></param>
    private void _AWS3_S3FileUploadEvent(int numFilesUploaded, int totalNumberFiles, string file, S3CloudCommunication.S3UploadStatus status)
    {
      // Called both by the loader for each file and by DoS3Cancel with a Cancel status.
      UpdateStatus(numFilesUploaded, totalNumberFiles, file, status);
    }

    private void UpdateFailedRedirect(bool failed)
    {
      // If the session has no session-state hashtable, nothing is recorded.
      ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
      session.GetBusinessObject("demo-user");
      Hashtable state = (Hashtable)session.GetBusinessObject("session-state");
      if (state != null)
      {
        if (state.ContainsKey("faileduploadredirect"))
        {
          // Written as a bool: false at the start of DoBegin, true on Failed, Cancel or
          // OutOfSpaceonS3.
          state["faileduploadredirect"] = failed;
        }
        else
        {
          state.Add("faileduploadredirect", failed);
        }
      }
    }
    
    /// <summary>
    /// Update status to any progress listener
    /// </summary>
    /// <param name="numFilesUploaded"></param>
    /// <param name="totalNumberFiles"></param>
    /// <param name="file"></param>
    public void UpdateStatus(int numFilesUploaded, int totalNumberFiles, string file, S3CloudCommunication.S3UploadStatus status)
    {
      try
      {
        switch (status)
        {
          // Only this case checks for subscribers; in the other cases the surrounding try catches
          // whatever the event invocation throws, and statuses without a case raise nothing.
          case S3CloudCommunication.S3UploadStatus.Uploading:

            if (null != OnS3Progress)
            {
              ProgressS3FailureArgs e = new ProgressS3FailureArgs();
              e.FileName = file;
              e.FilesUploaded = numFilesUploaded;
              e.TotalNumberFiles = totalNumberFiles;
              e.Status = status;
              OnS3Progress(this, e);
            }
            break;
          case S3CloudCommunication.S3UploadStatus.Complete:
            {
              DateTime finishTime = DateTime.Now;
              // The elapsed time is measured from the _startTime set when the worker run began.
              TimeSpan longrunning = finishTime - _startTime;

              ProgressS3FailureArgs e3 = new ProgressS3FailureArgs();
              e3.FileName = file;
              e3.FilesUploaded = numFilesUploaded;
              e3.TotalNumberFiles = totalNumberFiles;
              e3.Status = status;
              OnS3Progress(this, e3);
              break;
            }
          case S3CloudCommunication.S3UploadStatus.Failed:
            {
              UpdateFailedRedirect(true);
              // Only this case passes the file argument to the constructor, which carries the
              // error text sent by AWSUploadStreamThread.
              ProgressS3FailureArgs e2 = new ProgressS3FailureArgs(file);
              e2.FileName = file;
              e2.FilesUploaded = numFilesUploaded;
              e2.TotalNumberFiles = totalNumberFiles;
              e2.Status = status;
              OnS3ProgressFailure(this, e2);

              break;
            }
          case S3CloudCommunication.S3UploadStatus.Cancel:
            {
              UpdateFailedRedirect(true);
              ProgressS3FailureArgs e3 = new ProgressS3FailureArgs();
              e3.FileName = file;
              e3.FilesUploaded = numFilesUploaded;
              e3.TotalNumberFiles = totalNumberFiles;
              e3.Status = status;
              OnS3ProgressFailure(this, e3);

              break;
            }
          case S3CloudCommunication.S3UploadStatus.OutOfSpaceonS3:
            {
              UpdateFailedRedirect(true);
              ProgressS3FailureArgs e3 = new ProgressS3FailureArgs();
              e3.FileName = file;
              e3.FilesUploaded = numFilesUploaded;
              e3.TotalNumberFiles = totalNumberFiles;
              e3.Status = status;
              OnS3ProgressFailure(this, e3);

              break;
            }
        }
      }
      catch (Exception)
      { }
    }
    #endregion
    #region CD Door eject methods 
    public void OpenCDDrawer()
    {
      try
      {
        // Ejecting is on unless the WebApp setting AutoEjectCD is false.
        if (ConfigClient.GetBool("WebApp", "AutoEjectCD", true))
        {
          string[] drives = System.IO.Directory.GetLogicalDrives();
          // Stops after the first CD-ROM drive found, so at most one drawer opens.
          foreach (string drive in drives)
          {
            DriveInfo cd1 = new DriveInfo(drive);
            if (cd1.DriveType == DriveType.CDRom)
            {
              string result = "";
              // Uses the first character of the drive name, so "D:\" opens the alias "driveD", and
              // the next command opens that drive's door.
              mciSendStringA("open " + cd1.Name.Substring(0, 1) + ": type CDaudio alias drive" + cd1.Name.Substring(0, 1), result, 0, 0);
              mciSendStringA("set drive" + cd1.Name.Substring(0, 1) + " door open", result, 0, 0);
              break;
            }
          }
        }
      }
      catch
      {
      }
    }
    #endregion
  }
}
