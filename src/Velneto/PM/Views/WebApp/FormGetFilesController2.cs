/*
 * Runs a kiosk file-picking screen for a web app, going from the chosen capture device to a list
 * of selected files stored in State. The device ID is read from the task session's "session-state"
 * table, and the device is looked up through DeviceManager. A file provider is then built for that
 * device: an IprModel for IPR devices and a FileSystemModel otherwise, with a scratch folder that
 * is registered for cleanup when the session ends. ViewActivated may first redirect to login or
 * contact selection; otherwise it raises DeviceReady on a thread-pool thread. BeginFileUpload runs
 * on a task: it waits for high-resolution downloads, stores File entries in State and raises
 * FilesUploaded with a redirect URL. ViewRemoved and FormDisposing detach from the provider and
 * clear every cached field, so the next activation rebuilds them from State.
 */
namespace Velneto.PM.Views.WebApp
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Web;
    using System.Windows.Forms;
    using Velneto.PM.AppObjects;
    using Velneto.PM.Common.Session;
    using Velneto.PM.Views.FileSelect;
    using Velneto.PM.Views.FileSelection;
    using Velneto.PM.Views.Instructions;
    using Velneto.RetailPlatform.Config;
    using Velneto.RetailPlatform.Device;
    using Velneto.RetailPlatform.Device.IPR;
    using Velneto.RetailPlatform.DeviceManager;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Media;
    using Velneto.RetailPlatform.WebApp;
    using Velneto.RetailPlatform.WifiCaptureDevice;
    using Microsoft.ApplicationBlocks.UIProcess;

    /// <summary>
    /// Page controller whose properties are mostly lazy caches over State, the session and the
    /// device; ViewBeingRemoved is the one place that resets those caches.
    /// </summary>
    public class FormGetFilesController2 : KioskFormController, IViewLifecycle, IGetFilesController2
    {
        private const string _ANALYTICS_VIEW_ID = "FormGetFiles";
        private const string _ANALYTICS_EVENT_CATEGORY_FILES = "Files";
        private const string _ANALYTICS_EVENT_ACTION_GET_INPUT_DEVICE = "Input Device";
        /// <summary>
        /// Unqualified path; PathAccessor.Qualify expands the {imaging-scratch} token. The same
        /// text is repeated as literals in FileProvider and BeginFileUpload, so all of them must
        /// change together.
        /// </summary>
        private const string _PROVIDER_TEMP_DIRECTORY = @"{imaging-scratch}\WebAppFileSelector";
        public const string NavChoiceLogin = "Login";
        public const string NavChoiceSelectContact = "SelectContact";
        /// <summary>
        /// The string value, not the constant's name, is the key under which BeginFileUpload stores
        /// its List&lt;object&gt; of File entries.
        /// </summary>
        public const string StateKey_WebAppSelectedFiles = "StateKey_FormSelectFilesController_SelectedFiles";
        public const string StateKey_WebAppTempFilesDirectory = "StateKey_WebAppTempFilesDirectory";
        private ILoggingHelper _log;
        private WebAppSdk _webAppSdk;
        private string _deviceId;
        private IDevice _device;
        private List<string> _fileExtensions;
        private IFileProvider _fileProvider;
        /// <summary>
        /// Set by ViewInitializing and cleared by ViewActivated; while it is true, DoNavigate
        /// throws.
        /// </summary>
        protected bool _isInitializing;
        /// <summary>
        /// Guards against navigating more than once per activation; DoNavigate sets it, and the
        /// lifecycle methods clear it.
        /// </summary>
        protected bool _isNavigated;
        /// <summary>
        /// Built in ViewActivated from a Control's Invoke and handed to each new file provider, so
        /// it must exist before FileProvider is first read.
        /// </summary>
        private MainThreadInvoker _onMainThread;
        /// <summary>
        /// Backing delegates of the public events below; the accessors update them with a
        /// compare-and-swap loop instead of a lock.
        /// </summary>
        private Action<IFileProvider, object> DeviceReadyEvent;
        private Action<int> SelectedFileCountChangedEvent;
        private ProgressHandler PreparingUploadProgressEvent;
        private ProgressHandler UploadProgressEvent;
        private EventHandler<FilesUploadedEventArgs> FilesUploadedEvent;

        public FormGetFilesController2(Navigator nav) : base(nav)
        {
        }

        /// <summary>
        /// Returns null when State has no "WebApp.ApiNavigationArgs" entry; a value of another type
        /// makes the cast throw.
        /// </summary>
        private ApiNavigationEventArgs NavigationArgs
        {
            get
            {
                if (!base.State.Contains("WebApp.ApiNavigationArgs"))
                {
                    return null;
                }
                return (ApiNavigationEventArgs) base.State["WebApp.ApiNavigationArgs"];
            }
        }

        /// <summary>
        /// Null when there are no navigation args, so FileExtensions and MaxNumberOfFiles treat
        /// that the same as having no query string.
        /// </summary>
        private string NavigationURL
        {
            get
            {
                if (this.NavigationArgs == null)
                {
                    return null;
                }
                return this.NavigationArgs.RequestUrl;
            }
        }

        /// <summary>
        /// Built once and cached until ViewBeingRemoved clears it. If either the client ID or the
        /// access token is missing, every missing one is logged and the parameterless WebAppSdk is
        /// used. The config client key is applied in both cases.
        /// </summary>
        private IWebAppSdk Sdk
        {
            get
            {
                if (this._webAppSdk == null)
                {
                    if (!base.State.Contains("WebApp.ClientID") || !base.State.Contains("WebApp.AccessToken"))
                    {
                        if (!base.State.Contains("WebApp.ClientID"))
                        {
                            this.Log.LogErr("get_Sdk - State does not contain a client ID.", new object[0]);
                        }
                        if (!base.State.Contains("WebApp.AccessToken"))
                        {
                            this.Log.LogErr("get_Sdk - State does not contain an access token.", new object[0]);
                        }
                        this._webAppSdk = new WebAppSdk();
                    }
                    else
                    {
                        this._webAppSdk = new WebAppSdk((string) base.State["WebApp.ClientID"], (string) base.State["WebApp.AccessToken"]);
                    }
                    if (base.State.Contains("WebApp.CfgClientKey"))
                    {
                        this._webAppSdk.CfgClientKey = (string) base.State["WebApp.CfgClientKey"];
                    }
                }
                return this._webAppSdk;
            }
        }

        /// <summary>
        /// The as-cast gives null both when the key is missing and when it holds some other type;
        /// callers treat null as having no analytics.
        /// </summary>
        private Velneto.RetailPlatform.Analytics.IAnalytics Analytics
        {
            get
            {
                if (!base.State.Contains("Analytics_Object"))
                {
                    return null;
                }
                return (base.State["Analytics_Object"] as Velneto.RetailPlatform.Analytics.IAnalytics);
            }
        }

        /// <summary>
        /// Forwards provider progress to PreparingUploadProgress, reordering the arguments from
        /// (message, value, total) to (value, total, message). The delegate is copied first, so
        /// concurrent unsubscribes don't affect this pass. Each handler runs in its own try, so a
        /// throwing handler is logged and the rest still run.
        /// </summary>
        private void _fileProvider_HighResolutionDownloadProgress(string message, int value, int total)
        {
            ProgressHandler preparingUploadProgressEvent = this.PreparingUploadProgressEvent;
            if (preparingUploadProgressEvent != null)
            {
                foreach (ProgressHandler handler2 in preparingUploadProgressEvent.GetInvocationList())
                {
                    try
                    {
                        handler2(value, total, message);
                    }
                    catch (Exception exception)
                    {
                        this.Log.LogErr("_fileProvider_HighResolutionDownloadProgress - handler threw an exception.{0}{1}", new object[] { Environment.NewLine, exception });
                    }
                }
            }
        }

        /// <summary>
        /// Reacts only to "SelectedFiles". The handler is attached only to the cached provider, so
        /// reading FileProvider here returns that same instance rather than building one.
        /// </summary>
        private void _fileProvider_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedFiles")
            {
                this.RaiseSelectedFileCountChanged(this.FileProvider.SelectedFiles.Count);
            }
        }

        /// <summary>
        /// Same per-handler isolation as the progress forwarder: one failing subscriber does not
        /// stop the others from receiving the count.
        /// </summary>
        private void RaiseSelectedFileCountChanged(int selectedFileCount)
        {
            Action<int> selectedFileCountChangedEvent = this.SelectedFileCountChangedEvent;
            if (selectedFileCountChangedEvent != null)
            {
                foreach (Action<int> action2 in selectedFileCountChangedEvent.GetInvocationList())
                {
                    try
                    {
                        action2(selectedFileCount);
                    }
                    catch (Exception exception)
                    {
                        this.Log.LogErr("RaiseSelectedFileCountChanged - handler threw an exception.{0}{1}", new object[] { Environment.NewLine, exception });
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the other raise methods there is no try here. A handler that throws stops the
        /// later handlers, and the exception propagates into the BeginFileUpload task. Each handler
        /// gets its own FilesUploadedEventArgs instance.
        /// </summary>
        private void RaiseFilesUploaded(List<string> fileNames, List<ApiResponse> responses, string redirectUrl)
        {
            EventHandler<FilesUploadedEventArgs> filesUploadedEvent = this.FilesUploadedEvent;
            if (filesUploadedEvent != null)
            {
                foreach (EventHandler<FilesUploadedEventArgs> handler2 in filesUploadedEvent.GetInvocationList())
                {
                    handler2(this, new FilesUploadedEventArgs(fileNames, responses, redirectUrl));
                }
            }
        }

        /// <summary>
        /// Reads FileProvider and FileProviderData once per handler. FileProviderData is not
        /// cached, so the reflection or DriveInfo work repeats for every subscriber. Called from
        /// the thread pool, so handlers run off the UI thread.
        /// </summary>
        private void RaiseGetFiles()
        {
            Action<IFileProvider, object> deviceReadyEvent = this.DeviceReadyEvent;
            if (deviceReadyEvent != null)
            {
                foreach (Action<IFileProvider, object> action2 in deviceReadyEvent.GetInvocationList())
                {
                    try
                    {
                        action2(this.FileProvider, this.FileProviderData);
                    }
                    catch (Exception exception)
                    {
                        this.Log.LogErr("GetFiles handler threw an exception. " + exception.ToString(), new object[0]);
                    }
                }
            }
        }

        protected ILoggingHelper Log
        {
            get
            {
                if (this._log == null)
                {
                    this._log = new LoggingHelper("WebApp.FormGetFilesController2");
                }
                return this._log;
            }
        }

        /// <summary>
        /// Defaults to "web_app". A State value that is not a string, or is blank, also falls back;
        /// for example, "   " yields "web_app" and "photos" yields "photos".
        /// </summary>
        protected virtual string AnalyticsAppID
        {
            get
            {
                string str = "web_app";
                if (base.State.Contains("WebApp.Application"))
                {
                    str = base.State["WebApp.Application"] as string;
                    str = !string.IsNullOrWhiteSpace(str) ? str : "web_app";
                }
                return str;
            }
        }

        /// <summary>
        /// Only a non-blank ID is cached; if both keys are missing the getter returns null and
        /// searches again on the next call. "current-capture-device" wins, and
        /// "last-selected-capture-device" is used only when the current one is absent or blank. The
        /// cast assumes the business object is a Hashtable.
        /// </summary>
        protected string DeviceID
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this._deviceId))
                {
                    this.Log.LogDebug("get_DeviceID - _deviceId is null, getting selected device ID.", new object[0]);
                    ISession taskSession = SessionManager.Instance.GetTaskSession(base.State.TaskId);
                    Hashtable businessObject = (Hashtable) taskSession.GetBusinessObject("session-state");
                    if (businessObject.ContainsKey("current-capture-device"))
                    {
                        this._deviceId = (string) businessObject["current-capture-device"];
                    }
                    if (string.IsNullOrWhiteSpace(this._deviceId) && businessObject.ContainsKey("last-selected-capture-device"))
                    {
                        this._deviceId = (string) businessObject["last-selected-capture-device"];
                    }
                }
                this.Log.LogDebug("get_DeviceID - _deviceID is '" + this._deviceId + "'.", new object[0]);
                return this._deviceId;
            }
        }

        /// <summary>
        /// A null result from DeviceManager is not remembered. Each later read looks the device up
        /// again and records another analytics event, e.g. an ID "X" with no device logs "Selected
        /// NULL" on every call.
        /// </summary>
        protected IDevice Device
        {
            get
            {
                if (this._device == null)
                {
                    this.Log.LogDebug("get_Device - _device is null, getting device.", new object[0]);
                    this._device = DeviceManager.Instance.GetDevice(this.DeviceID);
                    if (!string.IsNullOrWhiteSpace(this.DeviceID))
                    {
                        this.TrackEvent("Files", "Input Device", "Selected " + ((this._device != null) ? this.DeviceID : "NULL"), null);
                    }
                    else
                    {
                        this.TrackEvent("Files", "Input Device", "Get device failed no ID", null);
                    }
                }
                this.Log.LogDebug("get_Device - _device is '" + ((this._device == null) ? "NULL" : this._device.DeviceName) + "'.", new object[0]);
                return this._device;
            }
        }

        /// <summary>
        /// Not cached. IPR devices yield their private connector object, and file-capture devices
        /// yield a DriveInfo for the current drive. Every other case, including any exception,
        /// returns null.
        /// </summary>
        protected object FileProviderData
        {
            get
            {
                object obj2 = null;
                try
                {
                    if (this.Device is IIPRCaptureDevice)
                    {
                        this.Log.LogDebug("get_FileProviderData - Device is an IIPRCaptureDevice.", new object[0]);
                        // Depends on the concrete device class having an instance field named
                        // "_connector". If it is missing, GetField returns null, the next line
                        // throws, and the catch turns that into a null result.
                        FieldInfo @field = this.Device.GetType().GetField("_connector", BindingFlags.Instance | BindingFlags.NonPublic);
                        obj2 = @field.GetValue(this.Device);
                    }
                    else
                    {
                        this.Log.LogDebug("get_FileProviderData - Device is NOT an IIPRCaptureDevice.", new object[0]);
                        IFileCaptureDevice3 device = this.Device as IFileCaptureDevice3;
                        if (device == null)
                        {
                            this.Log.LogDebug("get_FileProviderData - the Device as IFileCaptureDevice3 is null. Returning null.", new object[0]);
                            return null;
                        }
                        string currentDrive = device.CurrentDrive;
                        if (string.IsNullOrWhiteSpace(currentDrive))
                        {
                            this.Log.LogDebug("get_FileProviderData - the current drive '" + ((currentDrive == null) ? "NULL" : currentDrive) + "' is invalid. Returning null.", new object[0]);
                            return null;
                        }
                        this.Log.LogDebug("get_FileProviderData - the IFileCaptureDevice3's current drive is '" + currentDrive + "'.", new object[0]);
                        // The DriveInfo constructor throws for a string that is not a valid drive
                        // name; that exception lands in the catch below and yields null.
                        obj2 = new DriveInfo(currentDrive);
                    }
                }
                catch (Exception exception)
                {
                    obj2 = null;
                    this.Log.LogErr("get_FileProviderData - something bad happened, FileProviderData is returning null." + Environment.NewLine + exception.ToString(), new object[0]);
                }
                this.Log.LogDebug("get_FileProviderData - returning data '" + ((obj2 == null) ? "NULL" : obj2.ToString()) + "'.", new object[0]);
                return obj2;
            }
        }

        /// <summary>
        /// Creates the provider on first read and caches it. A null Device falls through to
        /// FileSystemModel. OnMainThread is copied at creation time, so a provider created before
        /// ViewActivated gets whatever _onMainThread held then.
        /// </summary>
        protected IFileProvider FileProvider
        {
            get
            {
                if (this._fileProvider == null)
                {
                    this.Log.LogDebug("get_FileProvider - _fileProvider is null, creating IFileProvider.", new object[0]);
                    // IPR devices get an IprModel scoped to the search criteria's WhoseStuff
                    // value; every other device, including none, browses the file system.
                    this._fileProvider = (this.Device is IIPRCaptureDevice) ? new IprModel(this.DeviceID, ((IIPRCaptureDevice) this.Device).TheSearchCriteria.WhoseStuff) : new FileSystemModel();
                    this._fileProvider.OnMainThread = this._onMainThread;
                    // Removing before adding keeps exactly one subscription per handler even if
                    // this instance already carried one.
                    this._fileProvider.HighResolutionDownloadProgress -= new Action<string, int, int>(this._fileProvider_HighResolutionDownloadProgress);
                    this._fileProvider.HighResolutionDownloadProgress += new Action<string, int, int>(this._fileProvider_HighResolutionDownloadProgress);
                    this._fileProvider.PropertyChanged -= new PropertyChangedEventHandler(this._fileProvider_PropertyChanged);
                    this._fileProvider.PropertyChanged += new PropertyChangedEventHandler(this._fileProvider_PropertyChanged);
                    string tempDirectory = PathAccessor.Qualify(@"{imaging-scratch}\WebAppFileSelector");
                    if (!Directory.Exists(tempDirectory))
                    {
                        Directory.CreateDirectory(tempDirectory);
                    }
                    this._fileProvider.TempDirectory = tempDirectory;
                    // The cleanup task is registered once per State, under the key
                    // "FileProviderTempDirectory". Later providers in the same session reuse it
                    // with the directory captured at registration.
                    if (!EndSessionController.ContainsCleanupTask(base.State, "FileProviderTempDirectory"))
                    {
                        // Deletes only the files directly inside the scratch folder, then calls
                        // non-recursive Directory.Delete on each subfolder, which removes only
                        // empty ones. Each failure is logged and the loop moves on. The scratch
                        // folder itself is left in place.
                        EndSessionController.AddCleanupTask<string>(base.State, "FileProviderTempDirectory", delegate (string context) {
                            string path = context as string;
                            if (Directory.Exists(path))
                            {
                                List<Tuple<string, Exception>> list = Enumerable.Select<object, Tuple<string, Exception>>(Enumerable.Empty<object>(), r=>new Tuple <string, Exception> ("", new Exception())).ToList<Tuple<string, Exception>>();
                                foreach (string str3 in Directory.EnumerateFiles(path))
                                {
                                    try
                                    {
                                        System.IO.File.Delete(str3);
                                    }
                                    catch (Exception exception)
                                    {
                                        list.Add(new Tuple<string, Exception>(str3, exception));
                                        this.Log.LogErr("get_FileProvider - failed to clean up file '" + str3 + "'. " + exception.ToString(), new object[0]);
                                    }
                                }
                                foreach (string str2 in Directory.EnumerateDirectories(path))
                                {
                                    try
                                    {
                                        Directory.Delete(str2);
                                    }
                                    catch (Exception exception2)
                                    {
                                        this.Log.LogErr("get_FileProvider - failed to clean up directory '" + str2 + "'. " + exception2.ToString(), new object[0]);
                                    }
                                }
                            }
                        }, tempDirectory);
                    }
                    // Called on every newly built provider, after its temp directory is set.
                    this._fileProvider.CleanUp();
                }
                this.Log.LogDebug("get_FileProvider - returning IFileProvider '" + this._fileProvider.ToString() + "'.", new object[0]);
                return this._fileProvider;
            }
        }

        /// <summary>
        /// Throws while the view is initializing. Once navigated it only logs a warning and
        /// returns. OnControllerNavigating can veto by returning false; if it throws, navigation
        /// still goes ahead.
        /// </summary>
        protected void DoNavigate(string navChoice)
        {
            if (this._isInitializing)
            {
                throw new InvalidOperationException("Can't navigate when the view is initializing.");
            }
            if (this._isNavigated)
            {
                this.Log.LogWarn("DoNavigate - can't invoke OnControllerNavigating view has already navigated.", new object[0]);
            }
            else
            {
                bool flag = true;
                Func<string, bool> onControllerNavigatingEvent = this.OnControllerNavigating;
                if (onControllerNavigatingEvent != null)
                {
                    try
                    {
                        flag = onControllerNavigatingEvent(navChoice);
                    }
                    catch (Exception exception)
                    {
                        flag = true;
                        this.Log.LogErr("DoNavigate - exception invoking OnControllerNavigating. " + exception.ToString(), new object[0]);
                    }
                }
                if (flag)
                {
                    // Checked again because the OnControllerNavigating callback runs in between
                    // and may itself have led to a navigation.
                    if (this._isNavigated)
                    {
                        this.Log.LogWarn("DoNavigate - form has already navigated.", new object[0]);
                    }
                    else
                    {
                        this._isNavigated = true;
                        base.Navigate(navChoice);
                    }
                }
            }
        }

        /// <summary>
        /// Shared by ViewRemoved and FormDisposing, so it can run twice; the second run finds null
        /// fields and only resets values. The provider's handlers are detached before Exit so no
        /// callbacks reach this controller afterward. _isNavigated is left for the lifecycle
        /// methods to reset.
        /// </summary>
        protected virtual void ViewBeingRemoved()
        {
            if (this._fileProvider != null)
            {
                this._fileProvider.HighResolutionDownloadProgress -= new Action<string, int, int>(this._fileProvider_HighResolutionDownloadProgress);
                this._fileProvider.PropertyChanged -= new PropertyChangedEventHandler(this._fileProvider_PropertyChanged);
                this._fileProvider.Exit();
                this._fileProvider.OnMainThread = null;
                this._fileProvider = null;
            }
            // Only a cached device counts here. Reading Device would look one up, so a device
            // never resolved during this view does not stop the watchdog.
            if ((this._device != null) && (this._device is IWifiDevice))
            {
                try
                {
                    this.Log.LogInfo("ViewBeingRemoved - stopping the WiFi watchdog.", new object[0]);
                    WifiWatchdog.StopWatching();
                }
                catch (Exception exception)
                {
                    this.Log.LogWarn("ViewBeingRemoved - exception stopping the WiFi watchdog." + Environment.NewLine + exception.ToString(), new object[0]);
                }
            }
            this._webAppSdk = null;
            this._deviceId = null;
            this._device = null;
            this._fileExtensions = null;
            this._isInitializing = false;
            this._onMainThread = null;
        }

        /// <summary>
        /// Never throws. With no IAnalytics in State it logs a warning. A non-null result selects
        /// the TrackEvent&lt;int&gt; overload, and null selects the plain one.
        /// </summary>
        protected void TrackEvent(string category, string actor, string action, int? result)
        {
            try
            {
                if (this.Analytics == null)
                {
                    this.Log.LogWarn("TrackEvent - there is no IAnalytics object in State. No event tracking will be done.", new object[0]);
                }
                else if (result.HasValue)
                {
                    this.Analytics.TrackEvent<int>(this.AnalyticsAppID, "FormGetFiles", category, actor, action, result.Value);
                }
                else
                {
                    this.Analytics.TrackEvent(this.AnalyticsAppID, "FormGetFiles", category, actor, action);
                }
            }
            catch (Exception exception)
            {
                // Logs every argument, printing "NULL" for null strings, so a failed tracking call
                // can be matched to its event.
                StringBuilder builder = new StringBuilder();
                builder.AppendLine("TrackEvent - exception tracking.");
                builder.AppendLine(string.Format("appId: '{0}'", this.AnalyticsAppID));
                builder.AppendLine(string.Format("viewId: '{0}'", "FormGetFiles"));
                builder.AppendLine(string.Format("eventCategory: '{0}'", (category != null) ? category : "NULL"));
                builder.AppendLine(string.Format("eventName: '{0}'", (actor != null) ? actor : "NULL"));
                builder.AppendLine(string.Format("eventLabel: '{0}'", (action != null) ? action : "NULL"));
                builder.AppendLine(exception.ToString());
                this.Log.LogWarn(builder.ToString(), new object[0]);
            }
        }

        /// <summary>
        /// Marks the start of initialization so DoNavigate refuses to run until ViewActivated;
        /// returns a default ViewChange.
        /// </summary>
        public ViewChange ViewInitializing()
        {
            this._isInitializing = true;
            this._isNavigated = false;
            ViewChange change = default(ViewChange);
            return change;
        }

        /// <summary>
        /// Clears _isInitializing first so the redirects below may navigate. The cached provider
        /// reference is dropped so the next FileProvider read builds a fresh one.
        /// </summary>
        public void ViewActivated()
        {
            this._isInitializing = false;
            this._isNavigated = false;
            if (this._fileProvider != null)
            {
                this._fileProvider = null;
            }
            // Reading Handle forces the window handle to be created on the calling thread, so
            // Control.Invoke later marshals calls back to that thread.
            Control control = new Control();
            IntPtr handle = control.Handle;
            this._onMainThread = new MainThreadInvoker(control.Invoke);
            // Records in the session table that removable media was used, as the string "true".
            if (this.Device is IRemovableMedia)
            {
                ISession taskSession = SessionManager.Instance.GetTaskSession(base.State.TaskId);
                Hashtable businessObject = (Hashtable) taskSession.GetBusinessObject("session-state");
                businessObject["removable-media-used"] = "true";
            }
            // An IPR device that is not authenticated sends the user to "Login" and skips
            // analytics and DeviceReady for this activation.
            if (this.Device is IIPRDevice2)
            {
                if (((IIPRDevice2) this.Device).CurrentAuthenticationStatus != AuthenticationStatus.Authenticated)
                {
                    this.DoNavigate("Login");
                    return;
                }
                if ((this.Device is IIprSocialNetwork) && ((IIprSocialNetwork) this.Device).IsGetContactsAvailable)
                {
                    IprStateInformation information = IprStateInformation.GetIprStateInformation(this.DeviceID);
                    // When contacts exist and the user has not yet picked one, the view goes to
                    // "SelectContact". On return, the marker is removed so the next activation
                    // asks again.
                    if ((information.Contacts != null) && (0 < information.Contacts.Length))
                    {
                        if (!base.State.Contains("Velneto.PM.Views.WebApp.ControllerSelectContact:UserSelected"))
                        {
                            this.DoNavigate("SelectContact");
                            return;
                        }
                        base.State.Remove("Velneto.PM.Views.WebApp.ControllerSelectContact:UserSelected");
                    }
                }
            }
            try
            {
                if (this.Analytics != null)
                {
                    this.Analytics.TrackView(this.AnalyticsAppID, "FormGetFiles");
                }
                else
                {
                    this.Log.LogWarn("ViewActivated - there is no IAnalytics object in State. No view tracking will be done.", new object[0]);
                }
            }
            catch (Exception exception)
            {
                this.Log.LogWarn("ViewActivated - exception tracking view." + Environment.NewLine + exception.ToString(), new object[0]);
            }
            // Raised asynchronously so slow device access in the handlers does not block
            // activation; handlers can use the provider's OnMainThread to reach the UI thread.
            ThreadPool.QueueUserWorkItem(delegate (object notUsed) {
                this.RaiseGetFiles();
            });
        }

        /// <summary>
        /// Only records the view again; the device, provider and navigation flags are left as they
        /// were.
        /// </summary>
        public void ViewReactived()
        {
            try
            {
                if (this.Analytics != null)
                {
                    this.Analytics.TrackView(this.AnalyticsAppID, "FormGetFiles");
                }
                else
                {
                    this.Log.LogWarn("ViewReactived - there is no IAnalytics object in State. No view tracking will be done.", new object[0]);
                }
            }
            catch (Exception exception)
            {
                this.Log.LogWarn("ViewReactived - exception tracking view." + Environment.NewLine + exception.ToString(), new object[0]);
            }
        }

        public void ViewSuspended()
        {
        }

        /// <summary>
        /// Both removal paths use the same teardown, so either one leaves the controller ready to
        /// be activated afresh.
        /// </summary>
        public void ViewRemoved()
        {
            this.Log.LogDebug("ViewRemoved", new object[0]);
            this.ViewBeingRemoved();
        }

        public void FormDisposing()
        {
            this.Log.LogDebug("FormDisposing", new object[0]);
            this.ViewBeingRemoved();
        }

        /// <summary>
        /// Lock-free add and remove: combine or remove against a snapshot, then CompareExchange. If
        /// another thread changed the field in between, retry with the value it returned.
        /// </summary>
        public event Action<IFileProvider, object> DeviceReady
        {
            add
            {
                Action<IFileProvider, object> deviceReadyEvent = this.DeviceReadyEvent;
                while (true)
                {
                    Action<IFileProvider, object> objB = deviceReadyEvent;
                    Action<IFileProvider, object> action2 = (Action<IFileProvider, object>) Delegate.Combine(objB, value);
                    deviceReadyEvent = Interlocked.CompareExchange<Action<IFileProvider, object>>(ref this.DeviceReadyEvent, action2, objB);
                    if (ReferenceEquals(deviceReadyEvent, objB))
                    {
                        return;
                    }
                }
            }
            remove
            {
                Action<IFileProvider, object> deviceReadyEvent = this.DeviceReadyEvent;
                while (true)
                {
                    Action<IFileProvider, object> objB = deviceReadyEvent;
                    Action<IFileProvider, object> action2 = (Action<IFileProvider, object>) Delegate.Remove(objB, value);
                    deviceReadyEvent = Interlocked.CompareExchange<Action<IFileProvider, object>>(ref this.DeviceReadyEvent, action2, objB);
                    if (ReferenceEquals(deviceReadyEvent, objB))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Same compare-and-swap pattern as DeviceReady, for the count raised when the provider's
        /// SelectedFiles changes.
        /// </summary>
        public event Action<int> SelectedFileCountChanged
        {
            add
            {
                Action<int> selectedFileCountChangedEvent = this.SelectedFileCountChangedEvent;
                while (true)
                {
                    Action<int> objB = selectedFileCountChangedEvent;
                    Action<int> action2 = (Action<int>) Delegate.Combine(objB, value);
                    selectedFileCountChangedEvent = Interlocked.CompareExchange<Action<int>>(ref this.SelectedFileCountChangedEvent, action2, objB);
                    if (ReferenceEquals(selectedFileCountChangedEvent, objB))
                    {
                        return;
                    }
                }
            }
            remove
            {
                Action<int> selectedFileCountChangedEvent = this.SelectedFileCountChangedEvent;
                while (true)
                {
                    Action<int> objB = selectedFileCountChangedEvent;
                    Action<int> action2 = (Action<int>) Delegate.Remove(objB, value);
                    selectedFileCountChangedEvent = Interlocked.CompareExchange<Action<int>>(ref this.SelectedFileCountChangedEvent, action2, objB);
                    if (ReferenceEquals(selectedFileCountChangedEvent, objB))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Same compare-and-swap pattern; subscribers receive the provider's high-resolution
        /// download progress.
        /// </summary>
        public event ProgressHandler PreparingUploadProgress
        {
            add
            {
                ProgressHandler preparingUploadProgressEvent = this.PreparingUploadProgressEvent;
                while (true)
                {
                    ProgressHandler objB = preparingUploadProgressEvent;
                    ProgressHandler handler2 = (ProgressHandler) Delegate.Combine(objB, value);
                    preparingUploadProgressEvent = Interlocked.CompareExchange<ProgressHandler>(ref this.PreparingUploadProgressEvent, handler2, objB);
                    if (ReferenceEquals(preparingUploadProgressEvent, objB))
                    {
                        return;
                    }
                }
            }
            remove
            {
                ProgressHandler preparingUploadProgressEvent = this.PreparingUploadProgressEvent;
                while (true)
                {
                    ProgressHandler objB = preparingUploadProgressEvent;
                    ProgressHandler handler2 = (ProgressHandler) Delegate.Remove(objB, value);
                    preparingUploadProgressEvent = Interlocked.CompareExchange<ProgressHandler>(ref this.PreparingUploadProgressEvent, handler2, objB);
                    if (ReferenceEquals(preparingUploadProgressEvent, objB))
                    {
                        return;
                    }
                }
            }
        }

        [Obsolete("This class no longer uploads files, it places a list of selected files in State. Uploading must be handled by another component.")]
        public event ProgressHandler UploadProgress
        {
            add
            {
                ProgressHandler uploadProgressEvent = this.UploadProgressEvent;
                while (true)
                {
                    ProgressHandler objB = uploadProgressEvent;
                    ProgressHandler handler2 = (ProgressHandler) Delegate.Combine(objB, value);
                    uploadProgressEvent = Interlocked.CompareExchange<ProgressHandler>(ref this.UploadProgressEvent, handler2, objB);
                    if (ReferenceEquals(uploadProgressEvent, objB))
                    {
                        return;
                    }
                }
            }
            remove
            {
                ProgressHandler uploadProgressEvent = this.UploadProgressEvent;
                while (true)
                {
                    ProgressHandler objB = uploadProgressEvent;
                    ProgressHandler handler2 = (ProgressHandler) Delegate.Remove(objB, value);
                    uploadProgressEvent = Interlocked.CompareExchange<ProgressHandler>(ref this.UploadProgressEvent, handler2, objB);
                    if (ReferenceEquals(uploadProgressEvent, objB))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Same compare-and-swap pattern; raised once at the end of every BeginFileUpload task that
        /// finds a provider.
        /// </summary>
        public event EventHandler<FilesUploadedEventArgs> FilesUploaded
        {
            add
            {
                EventHandler<FilesUploadedEventArgs> filesUploadedEvent = this.FilesUploadedEvent;
                while (true)
                {
                    EventHandler<FilesUploadedEventArgs> objB = filesUploadedEvent;
                    EventHandler<FilesUploadedEventArgs> handler2 = (EventHandler<FilesUploadedEventArgs>) Delegate.Combine(objB, value);
                    filesUploadedEvent = Interlocked.CompareExchange<EventHandler<FilesUploadedEventArgs>>(ref this.FilesUploadedEvent, handler2, objB);
                    if (ReferenceEquals(filesUploadedEvent, objB))
                    {
                        return;
                    }
                }
            }
            remove
            {
                EventHandler<FilesUploadedEventArgs> filesUploadedEvent = this.FilesUploadedEvent;
                while (true)
                {
                    EventHandler<FilesUploadedEventArgs> objB = filesUploadedEvent;
                    EventHandler<FilesUploadedEventArgs> handler2 = (EventHandler<FilesUploadedEventArgs>) Delegate.Remove(objB, value);
                    filesUploadedEvent = Interlocked.CompareExchange<EventHandler<FilesUploadedEventArgs>>(ref this.FilesUploadedEvent, handler2, objB);
                    if (ReferenceEquals(filesUploadedEvent, objB))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Looks the device name up through MediaSupport's text strings; throws if no device can be
        /// resolved.
        /// </summary>
        public string DeviceName
        {
            get
            {
                return MediaSupport.Instance.GetTextString(this.Device.DeviceName);
            }
        }

        /// <summary>
        /// Parses the "extensions" query parameter and splits it on commas without trimming.
        /// "jpg,png" gives ["jpg","png"], "jpg, png" gives ["jpg"," png"], and "extensions=" gives
        /// one empty entry. The empty list returned without a URL is not cached, so a later read
        /// can still parse.
        /// </summary>
        public List<string> FileExtensions
        {
            get
            {
                if (this._fileExtensions == null)
                {
                    if (string.IsNullOrEmpty(this.NavigationURL))
                    {
                        this.Log.LogWarn("get_FileExtensions - State does not contain a navigation URL. No file extensions will be returned.", new object[0]);
                        return new List<string>();
                    }
                    NameValueCollection parameters = HttpUtility.ParseQueryString(new UriBuilder(this.NavigationURL).Query);
                    string extensions = parameters["extensions"];
                    string[] c = (extensions != null) ? extensions.Split(new char[] { ',' }) : new string[0];
                    this._fileExtensions = new List<string>(c);
                }
                return this._fileExtensions;
            }
        }

        /// <summary>
        /// Parsed on every read and not cached. Returns null when there is no URL, when the key is
        /// absent, or when the value is not an int; "max_num_files=abc" logs a warning and gives
        /// null. The key must match exactly, because AllKeys.Contains uses default string equality.
        /// </summary>
        public int? MaxNumberOfFiles
        {
            get
            {
                if (string.IsNullOrEmpty(this.NavigationURL))
                {
                    this.Log.LogWarn("get_MaxNumberOfFiles - State does not contain a navigation URL. No maximum number of files will be returned.", new object[0]);
                    return null;
                }
                NameValueCollection parameters = HttpUtility.ParseQueryString(new UriBuilder(this.NavigationURL).Query);
                if (parameters.AllKeys.Contains<string>("max_num_files"))
                {
                    int num;
                    if (int.TryParse(parameters["max_num_files"], out num))
                    {
                        return new int?(num);
                    }
                    this.Log.LogWarn("get_MaxNumberOfFiles - the URL contains the 'max_num_files' parameter but the value '" + parameters["max_num_files"] + "' could not be parsed to an int.", new object[0]);
                }
                return null;
            }
        }

        /// <summary>
        /// Goes through FileProvider, so reading it builds a provider if none exists yet.
        /// </summary>
        public ObservableCollection<IFile> SelectedFiles
        {
            get
            {
                return this.FileProvider.SelectedFiles;
            }
        }

        public List<string> SelectedFileNames
        {
            get
            {
                return this.FileProvider.SelectedFilesNames;
            }
        }

        /// <summary>
        /// Veto hook consulted by DoNavigate with the navigation choice; returning false cancels
        /// that navigation.
        /// </summary>
        public Func<string, bool> OnControllerNavigating { get; set; }

        /// <summary>
        /// Blocks the caller until the provider's high-resolution downloads finish; creates a
        /// provider first if none exists.
        /// </summary>
        public void WaitForHighResolutionDownloads()
        {
            this.FileProvider.WaitForHighResDownloads();
        }

        public void CancelHighResolutionDownloads()
        {
            this.FileProvider.CancelHighResDownloads();
        }

        /// <summary>
        /// Runs on a background task and reads the _fileProvider field directly, so it never
        /// creates a provider. If there is none, it only logs a warning and FilesUploaded is not
        /// raised.
        /// </summary>
        public void BeginFileUpload(IEnumerable<string> fileNames)
        {
            Action action = delegate {
                if (this._fileProvider == null)
                {
                    this.Log.LogWarn("BeginFileUpload - the file provider does not exist. There will be no selected files in state.", new object[0]);
                }
                else
                {
                    this._fileProvider.WaitForHighResDownloads();
                    if (0 < this._fileProvider.SelectedFiles.Count)
                    {
                        string tempFilesDirectory = @"{imaging-scratch}\WebAppFileSelector";
                        // A State override for the target folder is used when present. A null,
                        // non-string or blank value falls back to the scratch subfolder, which is
                        // then qualified and created.
                        if (base.State.Contains("StateKey_FileSelectTemporaryFilesDirectory") && (base.State["StateKey_FileSelectTemporaryFilesDirectory"] != null))
                        {
                            tempFilesDirectory = base.State["StateKey_FileSelectTemporaryFilesDirectory"] as string;
                        }
                        tempFilesDirectory = !string.IsNullOrWhiteSpace(tempFilesDirectory) ? tempFilesDirectory : @"{imaging-scratch}\WebAppFileSelector";
                        tempFilesDirectory = PathAccessor.Qualify(tempFilesDirectory);
                        if (!Directory.Exists(tempFilesDirectory))
                        {
                            Directory.CreateDirectory(tempFilesDirectory);
                        }
                        // Lower-cased scratch root: selected files already under it are used in
                        // place, and files elsewhere get a new name in the target folder.
                        string str2 = PathAccessor.Qualify(@"{imaging-scratch}").ToLower();
                        List<object> list = null;
                        // Appends to any existing list in State, so repeated calls in one session
                        // accumulate entries; a value of another type is replaced by a new list.
                        if (base.State.Contains(StateKey_WebAppSelectedFiles) && (base.State[StateKey_WebAppSelectedFiles] != null))
                        {
                            list = base.State[StateKey_WebAppSelectedFiles] as List<object>;
                        }
                        list = (list != null) ? list : new List<object>();
                        FileInfo info = null;
                        Velneto.PM.Views.FileSelect.File file = null;
                        // Adding the index to one tick reading gives every file in this call a
                        // distinct value for its generated name; e.g. ticks T gives T, T+1, T+2.
                        long ticks = DateTime.Now.Ticks;
                        string path = null;
                        for (int i = 0; i < this._fileProvider.SelectedFiles.Count; i++)
                        {
                            IFile file2 = this._fileProvider.SelectedFiles[i];
                            info = new FileInfo(file2.HighResolutionFileName);
                            file = new Velneto.PM.Views.FileSelect.File(info, 0L, i);
                            if (file2.HighResolutionFileName.ToLower().StartsWith(str2))
                            {
                                file.SetHighResolutionFileName(file2.HighResolutionFileName);
                            }
                            else
                            {
                                path = Path.Combine(tempFilesDirectory, FileSearcher.CreateFileName("high", ticks + i, info.Directory.FullName, i.ToString(), info.Extension.TrimStart(new char[] { '.' })));
                                file.SetHighResolutionFileName(path);
                                try
                                {
                                    file.CopyHighResolutionFile();
                                }
                                catch (Exception exception)
                                {
                                    // A failed copy drops only this file from the list; the loop
                                    // continues with the next selection.
                                    file = null;
                                    StringBuilder builder = new StringBuilder();
                                    builder.Append("BeginFileUpload - there was an exception copying '");
                                    builder.Append(file2.HighResolutionFileName);
                                    builder.Append("' to '");
                                    builder.Append(path);
                                    builder.Append("'. ");
                                    builder.Append(exception);
                                    this.Log.LogErr(builder.ToString(), new object[0]);
                                }
                            }
                            if (file != null)
                            {
                                list.Add(file);
                            }
                        }
                        base.State[StateKey_WebAppSelectedFiles] = list;
                    }
                    // Raised even when nothing is selected, with empty lists. If State holds no
                    // navigation args, reading RequestUrl throws inside the task before any
                    // handler runs.
                    this.RaiseFilesUploaded(new List<string>(), new List<ApiResponse>(), this.Sdk.CreateRedirectURL(this.NavigationArgs.RequestUrl));
                }
            };
            System.Threading.Tasks.Task.Factory.StartNew(action);
        }

        [Obsolete("This class no longer uploads files, it places a list of selected files in State. Uploading must be handled by another component.")]
        public void CancelFileUpload()
        {
        }

        /// <summary>
        /// Passes "UploadFiles" to DoNavigate, so the same initializing and already-navigated
        /// guards apply.
        /// </summary>
        public void NavigateWithGotFiles()
        {
            this.DoNavigate("UploadFiles");
        }

        /// <summary>
        /// The choice string is sent exactly as written, including its lowercase "input".
        /// </summary>
        public void NavigateWithSelectInputDevice()
        {
            this.DoNavigate("SelectinputDevice");
        }
    }
}
