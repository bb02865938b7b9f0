using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Velneto.PM.CommonForms;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Analytics;
using Velneto.RetailPlatform.Input;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.WebApp;
using Velneto.PM.Views.FileSelect;
using Velneto.PM.Views.FileSelection;

namespace Velneto.PM.Views.WebApp
{
    /// <summary>
    /// Controller for the Upload Progress screen of the form style.
    /// </summary>
    /// <remarks>
    /// This controller uploads the files on the file selection screen.
    /// </remarks>
    public class FormUploadProgressController : ProgressControllerBase
    {
        /// <summary>
        /// The logging source.
        /// </summary>
        protected override string LoggingSource { get { return "WebApp.FormUploadProgressController"; } }

        /// <summary>
        /// This method does the real work on the controller's thread.
        /// </summary>
        protected override void DoProgressTask()
        {
            Log.LogDebug("DoProgressTask - enter.");
            if (0 < this.SelectedFiles.Count)
            {
                this.DoFileUpload();
            }
            else
            {
                this.RaiseOnProgress(100);
            }
            Log.LogDebug("DoProgressTask - exit.");
        }

        /// <summary>
        /// Navigates on when the upload has ended.
        /// </summary>
        /// <param name="bFailure"></param>
        public override void DoEnd(bool bFailure)
        {
            this.DoNavigate("GotFiles");
        }

        /// <summary>
        /// Cancels the upload.
        /// </summary>
        public override void DoCancel()
        {
            this.CancelFileUpload();
        }

        /// <summary>
        /// The name of the progress context as described in the navigation file.
        /// </summary>
        public override string ProgressContext
        {
            get { return "WebApp.FormUploadProgress"; }
        }

        #region Private fields.
        
        /// <summary>
        /// Object to use to lock the file upload so that we don't re-enter DoFileUpload(...)
        /// </summary>
        private object _lockFileUpload = new object();

        #endregion


        #region Constructors.
        /// <summary>
        /// Constructor. Stores the navigator.
        /// </summary>
        /// <param name="navigator"></param>
        public FormUploadProgressController(Navigator navigator) : base(navigator) { }
        #endregion

        /// <summary>
        /// This property gets the IAnalytics object from the state variables.
        /// It returns null if none exists.
        /// </summary>
        private IAnalytics Analytics
        {
            get
            {
                if (!this.State.Contains("Analytics_Object"))
                {
                    return null;
                }
                return this.State["Analytics_Object"] as IAnalytics;
            }
        }

        /// <summary>
        /// The AnalyticsAppID property gets the analytics appID we compute from state variables, or a default ID.
        /// </summary>
        protected virtual string AnalyticsAppID
        {
            get
            {
                string sAppID = "web_app";
                if (this.State.Contains("WebApp.Application"))
                {
                    sAppID = this.State["WebApp.Application"] as string;
                    sAppID = !string.IsNullOrWhiteSpace(sAppID) ? sAppID : "web_app";
                }
                return sAppID;
            }
        }
        
        /// <summary>
        /// The Sdk property gets the SDK we're using. It gets it from the application state
        /// if it's not already saved.
        /// </summary>
        protected IWebAppSdk Sdk
        {
            get
            {
                if (this._webAppSdk == null)
                {
                    if (!this.State.Contains("WebApp.ClientID") ||
                        !State.Contains("WebApp.AccessToken"))
                    {
                        if (!this.State.Contains("WebApp.ClientID"))
                        {
                            this.Log.LogErr("get_Sdk - State does not contain a client ID.");
                        }
                        if (!this.State.Contains("WebApp.AccessToken"))
                        {
                            this.Log.LogErr("get_Sdk - State does not contain an access token.");
                        }
                        this._webAppSdk = new WebAppSdk();
                    }
                    else
                    {
                        this._webAppSdk = new WebAppSdk(
                            (string)this.State["WebApp.ClientID"],
                            (string)this.State["WebApp.AccessToken"]);
                    }
                    if (this.State.Contains("WebApp.CfgClientKey"))
                    {
                        this._webAppSdk.CfgClientKey = (string)this.State["WebApp.CfgClientKey"];
                    }
                    ((IWebAppSdkEventHandler)this._webAppSdk).FileUploadProgress += WebAppSdk_FileUploadProgress;
                }
                return this._webAppSdk;
            }
        }
        
        /// <summary>
        /// The NavigationArgs method gets the saved API navigation event arguments.
        /// </summary>
        protected ApiNavigationEventArgs NavigationArgs
        {
            get
            {
                if (!this.State.Contains("WebApp.ApiNavigationArgs"))
                {
                    return null;
                }
                return (ApiNavigationEventArgs)this.State["WebApp.ApiNavigationArgs"];
            }
        }

        /// <summary>
        /// The selected files. These should be files that the user selected on the file select screen.
        /// </summary>
        protected List<IFile> SelectedFiles
        {
            get
            {
                if (!this.State.Contains("StateKey_FormSelectFilesController_SelectedFiles") ||
                    this.State["StateKey_FormSelectFilesController_SelectedFiles"] == null)
                {
                    return new List<IFile>();
                }

                if (this._selectedFiles == null)
                {
                    List<object> tmp = this.State["StateKey_FormSelectFilesController_SelectedFiles"] as List<object>;
                    this._selectedFiles = new List<IFile>();
                    // In case it's a scanned file, it won't (yet) be an IFile, so create one for upload. 
                    int i = 1;
                    foreach (object value in tmp)
                    {
                        if (value is IFile)
                        {
                            this._selectedFiles.Add((IFile)value);
                        }
                        else if (value is ISource)
                        {
                            ISource s = value as ISource;
                            if (s != null && !string.IsNullOrWhiteSpace(s.CopiedFileName))
                            {
                                File f = new File(new System.IO.FileInfo(s.CopiedFileName), -1, (i - 1));
                                f.SetHighResolutionFileName(s.CopiedFileName);
                                this._selectedFiles.Add(f);
                                i++;
                            }
                        }
                    }
                }
                return this._selectedFiles;
            }
        }

        #region Constants.
        /// <summary>
        /// The analytics ID for the view for this controller
        /// </summary>
        private const string _ANALYTICS_VIEW_ID = "FormUploadProgress";

        /// <summary>
        /// An event category for "Files"
        /// </summary>
        private const string _ANALYTICS_EVENT_CATEGORY_FILES = "Files";

        /// <summary>
        /// An event action for "Upload"
        /// </summary>
        private const string _ANALYTICS_EVENT_ACTION_UPLOAD = "Upload";
        #endregion


        #region Private fields.

        /// <summary>
        /// The object we use to upload files.
        /// </summary>
        private WebAppSdk _webAppSdk = null;
        
        /// <summary>
        /// the responses from the upload.
        /// </summary>
        private List<ApiResponse> _responses = null;
        
        /// <summary>
        /// The list of files
        /// </summary>
        private List<IFile> _selectedFiles = null;
        
        /// <summary>
        /// Last progress value we used.
        /// </summary>
        private int _lastProgress = 0;
        #endregion


        /// <summary>
        /// Does the analytics call.
        /// </summary>
        protected void TrackEvent(string category, string actor, string action, int? result)
        {
            try
            {
                if (this.Analytics == null)
                {
                    this.Log.LogWarn("TrackEvent - there is no IAnalytics object in State. No event tracking will be done.");
                }
                else
                {
                    if (result.HasValue)
                    {
                        this.Analytics.TrackEvent<int>(this.AnalyticsAppID, _ANALYTICS_VIEW_ID, category, actor, action, result.Value);
                    }
                    else
                    {
                        this.Analytics.TrackEvent(this.AnalyticsAppID, _ANALYTICS_VIEW_ID, category, actor, action);
                    }
                }
            }
            catch (Exception e)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("TrackEvent - exception tracking.");
                sb.AppendLine(string.Format("appId: '{0}'", this.AnalyticsAppID));
                sb.AppendLine(string.Format("viewId: '{0}'", _ANALYTICS_VIEW_ID));
                sb.AppendLine(string.Format("eventCategory: '{0}'", (category != null ? category : "NULL")));
                sb.AppendLine(string.Format("eventName: '{0}'", (actor != null ? actor : "NULL")));
                sb.AppendLine(string.Format("eventLabel: '{0}'", (action != null ? action : "NULL")));
                sb.AppendLine(e.ToString());
                this.Log.LogWarn(sb.ToString());
            }
        }

        /// <summary>
        /// This helper method gets called by the SDK when it has new data about
        /// how the upload is going - how much data has been uploaded, etc. It does not
        /// have any contextual info about what they are uploading though, so we need to rely
        /// on state variables on this object. Event handler for the FileUploadProgress event.
        /// </summary>
        /// <param name="sender">The object that sent the event.</param>
        /// <param name="args">The event arguments.</param>
        protected void WebAppSdk_FileUploadProgress(object sender, ApiResponseProgressEventArgs args)
        {
            this.Log.LogDebug("WebAppSdk_FileUploadProgress - completed: {0}, total: {1}", args.NumberCompleted, args.NumberTotal);

            if (0 == args.NumberTotal)
            {
                return;
            }

            int nPercent = 0;
            string sFilename = null;
            try
            {
                // calculate progress amount
                double nProgress = (double)args.NumberCompleted / (double)args.NumberTotal;
                nPercent = Convert.ToInt32(System.Math.Round(nProgress * 100));
                if (nPercent <= this._lastProgress)
                {
                    return;
                }
                this._lastProgress = nPercent;

                // get current progress status info
                string requestedFilename = args.Data as string;
                // the selected files list will match the selected path item we passed in, so using the
                // file name as a comparison string should be sufficient for us to find all the information we need.
                IFile file = this.SelectedFiles.FirstOrDefault(f => System.IO.Path.GetFileName(f.HighResolutionFileName).Equals(requestedFilename));

                sFilename = file != null ? file.DisplayText : requestedFilename;
                sFilename = sFilename != null ? sFilename : string.Empty;
                sFilename = (sFilename.Length < 100 ? sFilename : sFilename.Substring(0, 99) + '…');
            }
            catch (Exception x)
            {
                this.Log.LogErr("WebAppSdk_FileUploadProgress - exception getting progress data. " + x.ToString());
            }
            this.RaiseOnProgress(nPercent < 100 ? nPercent : 99);
        }


        /// <summary>
        /// Does the file upload.
        /// </summary>
        protected void DoFileUpload()
        {
            bool bLocked = false;
            try
            {
                Monitor.Enter(this._lockFileUpload, ref bLocked);
                this._lastProgress = 0;

                List<IUploadFileItem> fileNames = this.SelectedFiles.Select(x => (IUploadFileItem)new UploadFileItem(x.HighResolutionFileName)).ToList();
                Log.LogDebug("DoFileUpload - enter. file name count = {0}" , fileNames != null ? fileNames.Count.ToString() : "NULL");
                TrackEvent(_ANALYTICS_EVENT_CATEGORY_FILES, _ANALYTICS_EVENT_ACTION_UPLOAD, "Files selected", fileNames.Count);
                try
                {
                    this._responses = ((IWebAppSdkEventHandler)this.Sdk).UploadFiles(this.NavigationArgs, fileNames.ToList());
                    this.Log.LogDebug("DoFileUpload - SDK finished uploading files.");
                }
                catch (WebAppSdkException e)
                {
                    this.Log.LogErr(
                        "DoFileUpload - the SDK threw an exception with Error '" + e.SdkError.ToString()
                        + "' during file upload. " + e.ToString());
                }
                int nCountFailed = fileNames.Count;
                if (this._responses != null)
                {
                    nCountFailed = this._responses.Where(r => r != null && r.ExceptionStatus != System.Net.WebExceptionStatus.Success).Count();
                }
                if (0 < nCountFailed)
                {
                    TrackEvent(_ANALYTICS_EVENT_CATEGORY_FILES, _ANALYTICS_EVENT_ACTION_UPLOAD, "Files upload failed", nCountFailed);
                    this.RaiseOnProgressFailure("Upload", null);
                    this.RaiseOnProgress(100);
                }
                else
                {
                    this.RaiseOnProgress(100);
                }
                if (this._responses != null && nCountFailed < fileNames.Count)
                {
                    TrackEvent(_ANALYTICS_EVENT_CATEGORY_FILES, _ANALYTICS_EVENT_ACTION_UPLOAD, "Files uploaded", this._responses.Where(r => r != null && r.ExceptionStatus == System.Net.WebExceptionStatus.Success).Count());
                }
                this.Log.LogDebug("DoFileUpload - exit.");
            }
            finally
            {
                if (bLocked)
                {
                    Monitor.Exit(this._lockFileUpload);
                }
            }
        }
        
        /// <summary>
        /// Stops the upload.
        /// </summary>
        protected void CancelFileUpload()
        {
            ((IWebAppSdkEventHandler)this.Sdk).StopUploadFiles();
            TrackEvent(_ANALYTICS_EVENT_CATEGORY_FILES, _ANALYTICS_EVENT_ACTION_UPLOAD, "File upload canceled", null);
        }

        /// <summary>
        /// Release and remove items from State that won't be needed
        /// if we navigate back here. 
        /// </summary>
        /// <remarks>
        /// We are now free to navigate back here. The
        /// controller will run again. So we need to remove any references we hold,
        /// in case we are holding on to any files, etc., files we intend to upload. 
        /// When we navigate back, we expect to be running again with a new list of files. Remove any data in State 
        /// that might prevent that new data from ending up in State (again)
        /// </remarks>
        protected void ViewBeingRemoved()
        {
            if (State.Contains("StateKey_FormSelectFilesController_SelectedFiles"))
            {
                List<object> objects = State["StateKey_FormSelectFilesController_SelectedFiles"] as System.Collections.Generic.List<object>;
                if (objects != null)
                {
                    objects.Clear();
                }
                State.Remove("StateKey_FormSelectFilesController_SelectedFiles");
            }
            if (_webAppSdk != null)
            {
                ((IWebAppSdkEventHandler)_webAppSdk).FileUploadProgress -= new EventHandler<ApiResponseProgressEventArgs>(WebAppSdk_FileUploadProgress);
            }
            _webAppSdk = null;
            if (_responses != null)
            {
                _responses.Clear();
                _responses = null;
            }
            if (this._selectedFiles != null)
            {
                this._selectedFiles.Clear();
                this._selectedFiles = null;
            }
        }

        /// <summary>
        /// When navigating to a new view, all the cleanup has to be done in the
        /// right sequence. 
        /// This method handles navigation and cleanup.
        /// </summary>
        /// <param name="navChoice">The navigation value to use</param>
        protected void DoNavigate(string navChoice)
        {
            lock (_lockFileUpload)
            {
                ViewBeingRemoved();
                Navigate(navChoice);
            }
        }
    }
}
