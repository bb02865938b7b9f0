/*
 * Runs a kiosk file-upload view for a web app. It reads the chosen capture device from the task
 * session and the upload settings from the query string of the navigation URL kept in State. It
 * then uploads the user's chosen files on a thread-pool thread and reports progress and completion
 * through two public events. Most values are built on first read and cached in private fields;
 * ViewActivated drops those caches, except the logger, so the next reads rebuild them from current
 * State. Analytics calls go through TrackEvent and ViewActivated, which log failures as warnings
 * instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Velneto.RetailPlatform.Analytics;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.WebApp;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;

namespace Velneto.PM.Views.WebApp
{
    public class FormGetFilesController : Microsoft.ApplicationBlocks.UIProcess.KioskFormController, IGetFilesController
    {
        /// <summary>
        /// View ID passed with every analytics call made by TrackEvent and ViewActivated.
        /// </summary>
        private const string _ANALYTICS_VIEW_ID = "FormGetFiles";
        private const string _ANALYTICS_EVENT_ACTION_UPLOAD = "Upload";

        /// <summary>
        /// Category and action used when FileCaptureDevices records which device it resolved; the
        /// category is also used for upload events.
        /// </summary>
        public const string _ANALYTICS_EVENT_CATEGORY_FILES = "Files";
        public const string _ANALYTICS_EVENT_ACTION_GET_INPUT_DEVICE = "Input Device";

        public FormGetFilesController(Navigator nav)
            : base(nav)
        {
        }

        #region Fields and Properties

        #region Internal Fields

        #endregion

        #region Private Fields

        /// <summary>
        /// Responses from the latest upload. BeginFileUpload sets them on its worker thread, and
        /// ViewActivated clears them.
        /// </summary>
        private List<ApiResponse> _responses;

        #endregion

        #region Private Properties

        Velneto.RetailPlatform.Logging.ILoggingHelper _log;
        /// <summary>
        /// Created on first read and kept for the controller's lifetime, because ViewActivated does
        /// not reset it.
        /// </summary>
        private Velneto.RetailPlatform.Logging.ILoggingHelper Log
        {
            get
            {
                if ( _log == null )
                {
                    _log = new Velneto.RetailPlatform.Logging.LoggingHelper( "FormGetFilesController" );
                }
                return _log;
            }
        }

        /// <summary>
        /// Read from State on every use rather than cached. Null means there is no entry under the
        /// key, or the stored object does not implement IAnalytics, because of the as-cast.
        /// </summary>
        private Velneto.RetailPlatform.Analytics.IAnalytics Analytics
        {
            get
            {
                if ( !State.Contains( "Analytics_Object" ) )
                {
                    return null;
                }

                return State["Analytics_Object"] as Velneto.RetailPlatform.Analytics.IAnalytics;
            }
        }

        private Velneto.RetailPlatform.WebApp.WebAppSdk _webAppSdk;
        private Velneto.RetailPlatform.WebApp.IWebAppSdk Sdk
        {
            get
            {
                if ( _webAppSdk == null )
                {
                    // If either credential is missing, each missing one is logged and the SDK is
                    // built with its parameterless constructor instead of failing. The config
                    // client key is applied in both branches.
                    if ( !State.Contains( "WebApp.ClientID" ) || !State.Contains( "WebApp.AccessToken" ) )
                    {
                        if ( !State.Contains( "WebApp.ClientID" ) )
                            Log.LogErr( "get_Sdk - State does not contain a client ID." );
                        if ( !State.Contains( "WebApp.AccessToken" ) )
                            Log.LogErr( "get_Sdk - State does not contain an access token." );
                        _webAppSdk = new Velneto.RetailPlatform.WebApp.WebAppSdk();
                    }
                    else
                        _webAppSdk = new Velneto.RetailPlatform.WebApp.WebAppSdk( (string)State["WebApp.ClientID"], (string)State["WebApp.AccessToken"] );

                    if ( State.Contains( "WebApp.CfgClientKey" ) )
                    {
                        _webAppSdk.CfgClientKey = (string)State["WebApp.CfgClientKey"];
                    }

                    ( (Velneto.RetailPlatform.WebApp.IWebAppSdkEventHandler)_webAppSdk ).FileUploadProgress += new EventHandler<Velneto.RetailPlatform.WebApp.ApiResponseProgressEventArgs>( WebAppSdk_FileUploadProgress );
                }
                // The progress handler is attached once per SDK instance. Because ViewActivated
                // drops the instance, the next read builds a new SDK and subscribes it again.
                return _webAppSdk;
            }
        }

        /// <summary>
        /// The cast is direct, so a State entry of another type throws InvalidCastException instead
        /// of returning null.
        /// </summary>
        private Velneto.RetailPlatform.WebApp.ApiNavigationEventArgs NavigationArgs
        {
            get
            {
                if ( !State.Contains( "WebApp.ApiNavigationArgs" ) )
                {
                    return null;
                }

                return (Velneto.RetailPlatform.WebApp.ApiNavigationEventArgs)State["WebApp.ApiNavigationArgs"];
            }
        }

        /// <summary>
        /// Null when no navigation args are stored. A stored URL may still be empty, so callers
        /// test it with IsNullOrEmpty.
        /// </summary>
        private string NavigationURL
        {
            get
            {
                if ( NavigationArgs == null )
                {
                    return null;
                }

                return NavigationArgs.RequestUrl;
            }
        }

        private Velneto.RetailPlatform.Device.IDevice[] _fileCaptureDevices;
        /// <summary>
        /// Resolves at most one device. The current-capture-device ID is used unless it is null,
        /// empty or whitespace; in that case last-selected-capture-device is used. For example,
        /// current "" and last "D1" looks up D1. The result is an empty array when there is no ID
        /// or when the device manager returns something that is not an IFileCaptureDevice.
        /// </summary>
        private Velneto.RetailPlatform.Device.IDevice[] FileCaptureDevices
        {
            get
            {
                if ( _fileCaptureDevices == null )
                {
                    // Get the session state, find the capture device ID in it...

                    Velneto.PM.Common.Session.ISession ses = Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession( State.TaskId );
                    Hashtable sessionState = (Hashtable)ses.GetBusinessObject( "session-state" );

                    string deviceID = null;
                    if ( sessionState.ContainsKey( "current-capture-device" ) )
                        deviceID = (string)sessionState["current-capture-device"];

                    if ( string.IsNullOrWhiteSpace( deviceID ) )
                    {
                        if ( sessionState.ContainsKey( "last-selected-capture-device" ) )
                            deviceID = (string)sessionState["last-selected-capture-device"];
                    }

                    Velneto.RetailPlatform.Device.IDevice[] result = null;
                    Velneto.RetailPlatform.Device.IFileCaptureDevice device = null;

                    if ( string.IsNullOrEmpty( deviceID ) )
                    {
                        result = new Velneto.RetailPlatform.Device.IDevice[0];
                    } else {
                        device = Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice( deviceID ) as Velneto.RetailPlatform.Device.IFileCaptureDevice;

                        result = device != null
                            ? new Velneto.RetailPlatform.Device.IDevice[] { device }
                            : new Velneto.RetailPlatform.Device.IDevice[0];
                    }
                    

                    // The analytics label is "Selected <id>" when a device is found, "Selected
                    // NULL" when an ID exists but no capture device matched, and "Get device
                    // failed no ID" when the ID is blank. It is tracked once per cache fill.
                    if ( !string.IsNullOrWhiteSpace( deviceID ) )
                        TrackEvent( _ANALYTICS_EVENT_CATEGORY_FILES, _ANALYTICS_EVENT_ACTION_GET_INPUT_DEVICE, "Selected " + ( device != null ? deviceID : "NULL" ), null );
                    else
                        TrackEvent( _ANALYTICS_EVENT_CATEGORY_FILES, _ANALYTICS_EVENT_ACTION_GET_INPUT_DEVICE, "Get device failed no ID", null );
                    _fileCaptureDevices = result;
                }


                return _fileCaptureDevices;
            }
        }
        #endregion

        #region Public Properties

        private List<KeyValuePair<string, string>> _driveVolumeLabels;
        /// <summary>
        /// Holds a single pair: the current drive of the first capture device and the localized
        /// text looked up by the device name. An empty list is returned without caching. Because
        /// FileCaptureDevices stays cached, later reads see the same devices until ViewActivated
        /// runs.
        /// </summary>
        public List<KeyValuePair<string, string>> DriveVolumeLabels
        {
            get
            {
                if ( _driveVolumeLabels == null )
                {
                    var devices = FileCaptureDevices;
                    if ( devices == null || devices.Length < 1 )
                    {
                        return new List<KeyValuePair<string, string>>();
                    }

                    Velneto.RetailPlatform.Device.IFileCaptureDevice device = devices[0] as Velneto.RetailPlatform.Device.IFileCaptureDevice;

                    string drive = device.CurrentDrive;
                    string volumeLabel = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString( device.DeviceName );
                    List<KeyValuePair<string, string>> ret = new List<KeyValuePair<string, string>>();
                    ret.Add( new KeyValuePair<string, string>( drive, volumeLabel ) );
                    _driveVolumeLabels = ret;
                }
                return _driveVolumeLabels;
            }
        }

        private List<string> _fileExtensions;
        /// <summary>
        /// Splits the decoded "extensions" query parameter on commas and keeps the entries as they
        /// are, without trimming. For example, "?extensions=jpg,png" gives ["jpg", "png"]. A
        /// missing parameter caches an empty list, while a missing URL returns an empty list that
        /// is not cached, so the URL is checked again on the next read.
        /// </summary>
        public List<string> FileExtensions
        {
            get
            {
                if ( _fileExtensions == null )
                {
                    if ( string.IsNullOrEmpty( NavigationURL ) )
                    {
                        Log.LogWarn( "get_FileExtensions - State does not contain a navigation URL. No file extensions will be returned." );
                        return new List<string>();
                    }

                    UriBuilder urlB = new UriBuilder( NavigationURL );
                    string extParam = HttpUtility.ParseQueryString( urlB.Query )["extensions"];
                    string[] exts = extParam != null ? extParam.Split( ',' ) : new string[0];
                    _fileExtensions = new List<string>( exts );
                }

                return _fileExtensions;
            }
        }

        /// <summary>
        /// Not cached, so it is parsed on every read. For example, "max_num_files=5" gives 5,
        /// "max_num_files=abc" logs a warning and gives null, and an absent key gives null.
        /// TryParse passes zero and negative values through unchanged.
        /// </summary>
        public int? MaxNumberOfFiles
        {
            get
            {
                if ( string.IsNullOrEmpty( NavigationURL ) )
                {
                    Log.LogWarn( "get_MaxNumberOfFiles - State does not contain a navigation URL. No maximum number of files will be returned." );
                    return null;
                }

                UriBuilder urlB = new UriBuilder( NavigationURL );
                NameValueCollection args = HttpUtility.ParseQueryString( urlB.Query );
                if ( args.AllKeys.Contains( "max_num_files" ) )
                {
                    int val;
                    if ( int.TryParse( args["max_num_files"], out val ) )
                    {
                        return val;
                    }
                    else
                    {
                        Log.LogWarn( "get_MaxNumberOfFiles - the URL contains the 'max_num_files' parameter but the value '" + args["max_num_files"] + "' could not be parsed to an int." );
                    }
                }

                return null;
            }
        }

        private List<DriveInfo> _inputDrives;
        /// <summary>
        /// Wraps the device's current drive in a DriveInfo. The DriveInfo constructor throws
        /// ArgumentException for a string that is not a drive name, and this getter does not catch
        /// it. Empty results are not cached.
        /// </summary>
        public List<DriveInfo> InputDrives
        {
            get
            {
                if ( _inputDrives == null )
                {
                    var devices = FileCaptureDevices;
                    if ( devices == null || devices.Length < 1 )
                    {
                        return new List<DriveInfo>();
                    }

                    Velneto.RetailPlatform.Device.IFileCaptureDevice device = devices[0] as Velneto.RetailPlatform.Device.IFileCaptureDevice;
                    if ( device == null || string.IsNullOrEmpty( device.CurrentDrive ) )
                    {
                        return new List<DriveInfo>();
                    }

                    _inputDrives = new List<DriveInfo>();
                    _inputDrives.Add( new DriveInfo( device.CurrentDrive ) );
                }
                return _inputDrives;
            }
        }

        #endregion

        #region Private Methods

        private void WebAppSdk_FileUploadProgress( object sender, Velneto.RetailPlatform.WebApp.ApiResponseProgressEventArgs e )
        {
            RaiseFileUploadProgress( e );
        }

        /// <summary>
        /// Turns the completed and total counts into an integer percentage from 0 to 100.
        /// Math.Round rounds halves to even by default, so 3 of 8 gives 37.5 and rounds to 38,
        /// while 1 of 8 gives 12.5 and rounds to 12. The success flag is true when there is no
        /// response or its status is Success. Each handler is called separately, but an exception
        /// from any handler ends the loop and is logged, so the handlers after it miss that update.
        /// </summary>
        private void RaiseFileUploadProgress( Velneto.RetailPlatform.WebApp.ApiResponseProgressEventArgs args )
        {
            try
            {
                if ( FileUploadProgress == null )
                    return;

                Log.LogDebug( "RaiseFileUploadProgress - completed: {0}, total: {1}", args.NumberCompleted, args.NumberTotal );

                // Returning here avoids dividing by zero. Zero over zero would produce NaN, which
                // Convert.ToInt32 rejects with an OverflowException.
                if ( args.NumberTotal == 0 )
                    return;

                // Respect the int 0 to 100 contract from IFormGetFiles.UpdateProgressDialog - also we need to convert from 0-1 to 0-100
                double percentage = (double)args.NumberCompleted / (double)args.NumberTotal;
                percentage *= 100;

                foreach ( EventHandler<ProgressEventArgs> handler in FileUploadProgress.GetInvocationList() )
                    handler( this, new ProgressEventArgs( Convert.ToInt32( Math.Round( percentage ) ), 100, args.Response == null || args.Response.ExceptionStatus == WebExceptionStatus.Success, args.Data as string ) );
            }
            catch ( Exception e )
            {
                Log.LogErr( "RaiseFileUploadProgress - exception. " + e.ToString() );
            }
        }

        /// <summary>
        /// Unlike progress reporting, this has no try/catch. An exception from a handler reaches
        /// the catch in BeginFileUpload, which logs it and skips the result tracking that follows.
        /// </summary>
        private void RaiseFilesUploaded( List<string> fileNames, List<ApiResponse> responses, string redirectUrl )
        {
            if ( FilesUploaded == null )
                return;

            foreach ( EventHandler<FilesUploadedEventArgs> handler in FilesUploaded.GetInvocationList() )
                handler( this, new FilesUploadedEventArgs( fileNames, responses, redirectUrl ) );
        }

        #endregion

        #endregion

        #region Events

        #region Public Events

        public event EventHandler<ProgressEventArgs> FileUploadProgress;

        public event EventHandler<FilesUploadedEventArgs> FilesUploaded;

        #endregion

        #endregion

        #region Methods

        #region Internal Methods

        #endregion

        #region Private Methods

        /// <summary>
        /// Falls back to "web_app" when the key is missing, or when its value is null, whitespace
        /// or not a string.
        /// </summary>
        protected virtual string AnalyticsAppID
        {
            get
            {
                string appId = "web_app";
                if ( State.Contains( "WebApp.Application" ) )
                {
                    appId = State["WebApp.Application"] as string;
                    appId = !string.IsNullOrWhiteSpace( appId ) ? appId : "web_app";
                }

                return appId;
            }
        }

        /// <summary>
        /// The logged labels differ from the parameter names: actor is logged as eventName and
        /// action as eventLabel. Any exception from analytics is logged as a warning and never
        /// rethrown, so tracking cannot break the upload flow.
        /// </summary>
        public void TrackEvent( string category, string actor, string action, int? result = null )
        {
            try
            {
                if ( Analytics == null )
                {
                    Log.LogWarn( "TrackEvent - there is no IAnalytics object in State. No event tracking will be done." );
                    return;
                }

                if ( result.HasValue )
                    Analytics.TrackEvent( AnalyticsAppID, _ANALYTICS_VIEW_ID, category, actor, action, result.Value );
                else
                    Analytics.TrackEvent( AnalyticsAppID, _ANALYTICS_VIEW_ID, category, actor, action );
            }
            catch ( Exception e )
            {
                StringBuilder error = new StringBuilder();
                error.AppendLine( "TrackEvent - exception tracking." );
                error.AppendLine( String.Format( "appId: '{0}'", AnalyticsAppID ) );
                error.AppendLine( String.Format( "viewId: '{0}'", _ANALYTICS_VIEW_ID ) );
                error.AppendLine( String.Format( "eventCategory: '{0}'", category ?? "NULL" ) );
                error.AppendLine( String.Format( "eventName: '{0}'", actor ?? "NULL" ) );
                error.AppendLine( String.Format( "eventLabel: '{0}'", action ?? "NULL" ) );
                error.AppendLine( e.ToString() );
                Log.LogWarn( error.ToString() );
            }
        }

        /// <summary>
        /// Resets every cached value except the logger, so the SDK, devices, drives, extensions and
        /// responses are rebuilt from current State and session on their next read. It also removes
        /// the "CheckForImages.CreateSession.Skip" flag. A failure in view tracking is only logged.
        /// </summary>
        public void ViewActivated()
        {
            // If someone is calling ViewActivated again, then we've likely navigated back to it.
            // Get a new sdk object (and new accessToken) and clear out responses, driveVolumeLabels, etc.
            // so we know we have fresh state for this new view.
            _webAppSdk = null;
            _fileCaptureDevices = null;
            _driveVolumeLabels = null;
            _responses = null;
            _fileExtensions = null;
            _inputDrives = null;

            if ( State.Contains( "CheckForImages.CreateSession.Skip" ) )
            {
                State.Remove( "CheckForImages.CreateSession.Skip" );
            }

            try
            {
                if ( Analytics != null )
                {
                    Analytics.TrackView( AnalyticsAppID, _ANALYTICS_VIEW_ID );
                }
                else
                {
                    Log.LogWarn( "ViewActivated - there is no IAnalytics object in State. No view tracking will be done." );
                }
            }
            catch ( Exception e )
            {
                Log.LogWarn( "ViewActivated - exception tracking view." + System.Environment.NewLine + e.ToString() );
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Returns at once and does the work on a thread-pool thread. The steps run in order: track
        /// the start with the file count, upload through the SDK (progress events fire during this
        /// step), raise FilesUploaded with a redirect URL built from the request URL, then track
        /// the results. Any exception is logged only, so the caller learns the outcome through the
        /// events alone.
        /// </summary>
        public void BeginFileUpload( List<string> fileNames )
        {
            ThreadPool.QueueUserWorkItem( ( object notUsed ) =>
            {
              try
              {
                // Track the upload starting...
                TrackEvent( _ANALYTICS_EVENT_CATEGORY_FILES, _ANALYTICS_EVENT_ACTION_UPLOAD, "Files selected", fileNames.Count );

            // Each file name is wrapped in an UploadFileItem. If no SDK exists yet, the Sdk getter
            // creates it here on the worker thread.
            _responses = ( (Velneto.RetailPlatform.WebApp.IWebAppSdkEventHandler)Sdk ).UploadFiles( NavigationArgs, fileNames.Select( f => new UploadFileItem( f ) ).ToList<IUploadFileItem>() );

            RaiseFilesUploaded( fileNames, _responses, Sdk.CreateRedirectURL( NavigationArgs.RequestUrl ) );

                // Track the results of the upload...
                int filesFailed = _responses.Where( r => r != null && r.ExceptionStatus != WebExceptionStatus.Success ).Count();

                // Null responses count neither as failed nor as succeeded. For example, 4 files
                // with responses [Success, Timeout, null, Success] give filesFailed = 1. That
                // tracks "Files upload failed" with 1, and because 1 < 4 it also tracks "Files
                // uploaded" with 2.
                if ( filesFailed > 0 )
                    TrackEvent( _ANALYTICS_EVENT_CATEGORY_FILES, _ANALYTICS_EVENT_ACTION_UPLOAD, "Files upload failed", filesFailed );

                if ( filesFailed < fileNames.Count )
                    TrackEvent( _ANALYTICS_EVENT_CATEGORY_FILES, _ANALYTICS_EVENT_ACTION_UPLOAD, "Files uploaded", _responses.Where( r => r != null && r.ExceptionStatus == WebExceptionStatus.Success ).Count() );
              }
              catch ( Exception e )
              {
                  Log.LogErr( "BeginFileUpload - exception. " + e.ToString() );
              }
            } );
        }

        /// <summary>
        /// If ViewActivated has just cleared the SDK, the Sdk getter builds a new instance here and
        /// stop is called on that new instance. The cancellation is tracked after the stop call
        /// returns.
        /// </summary>
        public void CancelFileUpload()
        {
            ( (Velneto.RetailPlatform.WebApp.IWebAppSdkEventHandler)Sdk ).StopUploadFiles();
            TrackEvent( _ANALYTICS_EVENT_CATEGORY_FILES, _ANALYTICS_EVENT_ACTION_UPLOAD, "File upload canceled", null );
        }

        /// <summary>
        /// Ends the view by passing the navigation value "GotFiles" to Navigate.
        /// </summary>
        public void NavigateWithGotFiles()
        {
            Navigate( "GotFiles" );
        }

        /// <summary>
        /// Ends the view with the value "SelectinputDevice", spelled exactly as the navigator
        /// expects it.
        /// </summary>
        public void NavigateWithSelectInputDevice()
        {
            Navigate( "SelectinputDevice" );
        }
        
        #endregion

        #endregion

    }
}
