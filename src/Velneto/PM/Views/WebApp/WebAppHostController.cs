using System;
using System.Collections;
using System.Collections.Specialized;
using System.Net;
using System.Threading;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.PM.WebBrowser;
using Velneto.RetailPlatform.Analytics;
using Velneto.RetailPlatform.Chromium;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.Web;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.WebApp;

namespace Velneto.PM.Views.WebApp
{
    /// <summary>
    /// The controller of the web app host screen (WebAppFormXL; the classic host form, IWebAppHost). The web app is the
    /// configuration set named by the state's WebApp.CfgClientKey (client_id, auth_url, web_init_url, cancel_url,
    /// web_nav_completed_timeout_ms, external_scripting_objects\*\*: the type of the object the page's script calls).
    /// The session starts through the web app SDK: the client authenticates, its id and access token go into the state
    /// and the browser shows the web app's start page. The page's requests (WebAppSdk: get_files, card_payment,
    /// print_receipt) navigate the task to the web app screen of the request, with the request in the state; back from
    /// that screen, the browser shows the request's redirect page. put_order is answered here; end_session and Cancel
    /// end the task.
    /// </summary>
    public class WebAppHostController : WebBrowserController, IController, IWebAppController, IWebAppJsApiController, IUipNavigationController
    {
        private const string _ANALYTICS_VIEW_ID = "FormWebAppHost";

        private const int _BEFORE_NAVIGATE_TIMEOUT_MS = 10000;

        private readonly ILoggingHelper _log = new LoggingHelper("WebAppHostController");

        private WebAppSdk _sdk;

        private BeforeNavigateHandler _beforeNavigate;

        private Timer _navigationTimer;

        private Action _showKeyboard;

        private EventHandler<BrowserNavigationEventArgs> _navigationError;

        private bool _hasNavigated;

        public WebAppHostController(Navigator nav)
            : base(nav)
        {
        }

        #region IWebAppController / IWebAppJsApiController events

        public event EventHandler<InitializeEventArgs> InitializationEnded;

        event EventHandler<BrowserNavigationEventArgs> IWebAppController.NavigationError
        {
            add { _navigationError += value; }
            remove { _navigationError -= value; }
        }

        public event EventHandler<SdkResponseEventArgs> ConfigurationUploaded;

        public event EventHandler<ApiNavigationEventArgs> SessionEnded;

        public event Action PutOrderInformationStarted;

        public event EventHandler<SdkResponseEventArgs> PutOrderInformationEnded;

        public event Action ClearCookies;

        event Action IWebAppJsApiController.ShowKeyboard
        {
            add { _showKeyboard += value; }
            remove { _showKeyboard -= value; }
        }

        public event Action HideKeyboard;

        public event Action RefreshTextFocusEvents;

        #endregion

        #region Properties

        protected virtual string AnalyticsViewID
        {
            get { return _ANALYTICS_VIEW_ID; }
        }

        /// <summary>
        /// The configuration set of the web app (the state's WebApp.CfgClientKey).
        /// </summary>
        protected string CfgClientKey
        {
            get { return State.Contains("WebApp.CfgClientKey") ? State["WebApp.CfgClientKey"] as string : null; }
        }

        /// <summary>
        /// The web app SDK of the session: the client id and access token of the state, the web app's configuration set.
        /// </summary>
        protected IWebAppSdk Sdk
        {
            get
            {
                if (_sdk == null)
                {
                    _sdk = State.Contains("WebApp.ClientID") && State.Contains("WebApp.AccessToken")
                        ? new WebAppSdk(State["WebApp.ClientID"] as string, State["WebApp.AccessToken"] as string)
                        : new WebAppSdk();
                    _sdk.CfgClientKey = CfgClientKey;
                    _sdk.DoGetFiles += (sender, e) => NavigateToWebAppScreen(e, "get_files");
                    _sdk.DoCardPayment += (sender, e) => NavigateToWebAppScreen(e, "card_payment");
                    _sdk.DoPrintReceipt += (sender, e) => NavigateToWebAppScreen(e, "print_receipt");
                    _sdk.DoOrderInformation += Sdk_DoOrderInformation;
                    _sdk.SessionEnded += Sdk_SessionEnded;
                    _sdk.ConfigurationUploaded += Sdk_ConfigurationUploaded;
                }

                return _sdk;
            }
        }

        /// <summary>
        /// The address of the web app's start page (client id and access token in its query).
        /// </summary>
        protected virtual string InitUrl
        {
            get { return Sdk.InitUrl; }
        }

        /// <summary>
        /// The object the web app's page calls from its script (the type named in the web app's configuration), for the
        /// view's browser to add to the page; its script events come to ExternalScriptingObject_ScriptEvent.
        /// </summary>
        public IScriptingObject ExternalScriptingObject { get; private set; }

        #endregion

        #region IController

        public virtual void ViewActivated()
        {
            _hasNavigated = false;
            IAnalytics analytics = State["Analytics_Object"] as IAnalytics;
            if (analytics != null)
            {
                string appId = State["WebApp.Application"] as string;
                analytics.TrackView(string.IsNullOrWhiteSpace(appId) ? "web_app" : appId, AnalyticsViewID);
            }
        }

        #endregion

        #region IWebAppController

        /// <summary>
        /// Starts (or, back from a web app screen, resumes) the web app's session on a worker thread; InitializationEnded
        /// gives the page to show.
        /// </summary>
        public void BeginInitialize()
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                InitializeEventArgs args = Initialize();
                EventHandler<InitializeEventArgs> handler = InitializationEnded;
                if (handler != null)
                {
                    handler(this, args);
                }
            });
        }

        public void BrowserNavigating(object sender, WebControlEventArgs e)
        {
            StartNavigationTimer(e);
            try
            {
                Sdk.BrowserNavigating(sender, e);
            }
            catch (WebAppSdkException ex)
            {
                _log.LogErr("BrowserNavigating - the web app's request {0} is not valid. {1}", e.NavigationURL, ex.Message);
                RaiseNavigationError(e, NavigationState.ProtocolError);
            }
        }

        public void BrowserNavigated(object sender, WebControlEventArgs e)
        {
            StopNavigationTimer();
            Sdk.BrowserNavigated(sender, e);
            if (e.NavigationStatus >= 400)
            {
                RaiseNavigationError(e, NavigationState.ProtocolError);
            }
        }

        public void BrowserDocumentLoaded(object sender, EventArgs e)
        {
            StopNavigationTimer();
            Action handler = RefreshTextFocusEvents;
            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>
        /// Cancels the web app's session (its cancel_url) and ends the task.
        /// </summary>
        public void CancelSession()
        {
            StopNavigationTimer();
            if (!string.IsNullOrEmpty(Sdk.AccessToken))
            {
                ApiResponse response = Sdk.CancelSession();
                if (response.ExceptionStatus != ResponseStatus.OK)
                {
                    _log.LogWarn("CancelSession - the web app did not cancel the session: {0}", response.ExceptionMessage);
                }
            }

            EndWebAppTask(TaskEndOptions.EndStartOver);
        }

        #endregion

        #region IUipNavigationController

        public BeforeNavigateHandler BeforeNavigateCallback
        {
            set { _beforeNavigate = value; }
        }

        /// <summary>
        /// Leaves the host screen with the navigate value, once the view let go of its browser (BeforeNavigateCallback).
        /// </summary>
        public void NavigateTo(string uipNavigateValue)
        {
            if (_hasNavigated)
            {
                _log.LogWarn("NavigateTo - already navigated; ignoring '{0}'.", uipNavigateValue);
                return;
            }

            _hasNavigated = true;
            StopNavigationTimer();
            NavigatingAway(uipNavigateValue);
            Navigate(uipNavigateValue);
        }

        public void NavigateUip()
        {
            NavigateTo(State.NavigateValue);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// The view's browser starts blank and shows the start page once the session started.
        /// </summary>
        protected override BrowserPanelSettings CreateSettings(Velneto.RetailPlatform.Chromium.IWebControl webControl)
        {
            _hasNavigated = false;
            InitializationEnded -= ShowStartPage;
            InitializationEnded += ShowStartPage;
            BeginInitialize();
            return new BrowserPanelSettings();
        }

        /// <summary>
        /// The customer's Cancel (Start Over) cancels the web app's session.
        /// </summary>
        public override bool HandleStartOver()
        {
            ThreadPool.QueueUserWorkItem(state => CancelSession());
            return true;
        }

        #endregion

        #region Protected

        /// <summary>
        /// A script event of the page's external scripting object: the JavaScript API's keyboard and text focus events.
        /// </summary>
        protected virtual void ExternalScriptingObject_ScriptEvent(string evt, object data)
        {
            Action handler = null;
            switch ((evt ?? string.Empty).ToLowerInvariant())
            {
                case "onshowkeyboard":
                    handler = _showKeyboard;
                    break;
                case "onhidekeyboard":
                    handler = HideKeyboard;
                    break;
                case "onrefreshtextfocusevents":
                    handler = RefreshTextFocusEvents;
                    break;
                default:
                    _log.LogWarn("ExternalScriptingObject_ScriptEvent - unknown event '{0}'.", evt);
                    break;
            }

            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>
        /// Called before the task leaves the host screen: the view lets go of its browser.
        /// </summary>
        protected virtual void NavigatingAway(string uipNavigateValue)
        {
            BeforeNavigateHandler beforeNavigate = _beforeNavigate;
            if (beforeNavigate == null)
            {
                return;
            }

            using (var released = new ManualResetEvent(false))
            {
                beforeNavigate(released);
                if (!released.WaitOne(_BEFORE_NAVIGATE_TIMEOUT_MS))
                {
                    _log.LogWarn("NavigatingAway - the view did not release the navigation to '{0}'.", uipNavigateValue);
                }
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// Back from a web app screen: the request's redirect page with the screen's result. Otherwise a new session:
        /// the client authenticates and the start page follows.
        /// </summary>
        private InitializeEventArgs Initialize()
        {
            try
            {
                ApiNavigationEventArgs request = State["WebApp.ApiNavigationArgs"] as ApiNavigationEventArgs;
                if (request != null && !string.IsNullOrEmpty(Sdk.AccessToken))
                {
                    NameValueCollection result = State["WebApp.RedirectParams"] as NameValueCollection;
                    State.Remove("WebApp.ApiNavigationArgs");
                    State.Remove("WebApp.RedirectParams");
                    return new InitializeEventArgs(InitializationState.OK, Sdk.CreateRedirectURL(request.RequestUrl, result), false);
                }

                string clientId = Cfg.GetString(CfgClientKey, "client_id", null);
                if (string.IsNullOrEmpty(clientId))
                {
                    _log.LogErr("Initialize - the web app '{0}' has no client_id.", CfgClientKey);
                    return new InitializeEventArgs(InitializationState.AuthenticationFailure, null, true);
                }

                ApiResponse response = Sdk.Authenticate(clientId);
                if (response.ExceptionStatus != ResponseStatus.OK)
                {
                    _log.LogErr("Initialize - the web app '{0}' did not authenticate: {1}", CfgClientKey, response.ExceptionMessage);
                    if (response.ExceptionStatus != WebExceptionStatus.ProtocolError)
                    {
                        return new InitializeEventArgs(InitializationState.NetworkFailure, null, true);
                    }

                    return new InitializeEventArgs(response.HttpStatus == HttpStatusCode.Unauthorized || response.HttpStatus == HttpStatusCode.Forbidden
                        ? InitializationState.AuthenticationFailure : InitializationState.ProtocolFailure, null, true);
                }

                State["WebApp.ClientID"] = Sdk.ClientID;
                State["WebApp.AccessToken"] = Sdk.AccessToken;
                CreateExternalScriptingObject();
                ClearCookiesOnce();
                return new InitializeEventArgs(InitializationState.OK, InitUrl, true);
            }
            catch (Exception ex)
            {
                _log.LogErr("Initialize - {0}", ex.ToString());
                return new InitializeEventArgs(InitializationState.ProtocolFailure, null, true);
            }
        }

        private void CreateExternalScriptingObject()
        {
            string typeName = Cfg.GetString(CfgClientKey + "\\external_scripting_objects\\*", "*", null);
            if (string.IsNullOrWhiteSpace(typeName) || ExternalScriptingObject != null)
            {
                return;
            }

            Type type = Type.GetType(typeName);
            ExternalScriptingObject = type == null ? null : Activator.CreateInstance(type) as IScriptingObject;
            if (ExternalScriptingObject == null)
            {
                _log.LogErr("CreateExternalScriptingObject - '{0}' is no scripting object.", typeName);
                return;
            }

            ExternalScriptingObject.ScriptEvent += ExternalScriptingObject_ScriptEvent;
        }

        /// <summary>
        /// The browser's cookies are cleared once a customer session (session state cookies_cleared).
        /// </summary>
        private void ClearCookiesOnce()
        {
            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            Hashtable sessionState = session == null ? null : (Hashtable)session.GetBusinessObject("session-state");
            if (sessionState == null || sessionState.ContainsKey("cookies_cleared"))
            {
                return;
            }

            sessionState["cookies_cleared"] = true;
            Action handler = ClearCookies;
            if (handler != null)
            {
                handler();
            }
        }

        private void ShowStartPage(object sender, InitializeEventArgs e)
        {
            if (e.Status == InitializationState.OK)
            {
                LoadPage(e.StartURL);
                return;
            }

            CancelSession();
        }

        private void NavigateToWebAppScreen(ApiNavigationEventArgs e, string navigateValue)
        {
            State["WebApp.ApiNavigationArgs"] = e;
            NavigateTo(navigateValue);
        }

        private void Sdk_DoOrderInformation(object sender, ApiNavigationEventArgs e)
        {
            Action started = PutOrderInformationStarted;
            if (started != null)
            {
                started();
            }

            ThreadPool.QueueUserWorkItem(state =>
            {
                ApiResponse response;
                NameValueCollection result;
                ((IWebAppSdkEventHandler)Sdk).PutOrderInformation(e, out response, out result);
                string redirectUrl = Sdk.CreateRedirectURL(e.RequestUrl, result);
                EventHandler<SdkResponseEventArgs> ended = PutOrderInformationEnded;
                if (ended != null)
                {
                    ended(this, new SdkResponseEventArgs(new ApiResponseEventArgs(e.RequestUrl, response), redirectUrl));
                }

                LoadPage(redirectUrl);
            });
        }

        private void Sdk_ConfigurationUploaded(object sender, ApiResponseEventArgs e)
        {
            string redirectUrl = Sdk.CreateRedirectURL(e.RequestUrl);
            EventHandler<SdkResponseEventArgs> handler = ConfigurationUploaded;
            if (handler != null)
            {
                handler(this, new SdkResponseEventArgs(e, redirectUrl));
            }

            LoadPage(redirectUrl);
        }

        private void Sdk_SessionEnded(object sender, ApiNavigationEventArgs e)
        {
            StopNavigationTimer();
            EventHandler<ApiNavigationEventArgs> handler = SessionEnded;
            if (handler != null)
            {
                handler(this, e);
            }

            EndWebAppTask(TaskEndOptions.EndTask);
        }

        /// <summary>
        /// The view's browser (WebAppFormXL's) shows the page, on the views' thread.
        /// </summary>
        private void LoadPage(string url)
        {
            if (UIPManager.InvokeRequired())
            {
                UIPManager.InvokeControl.BeginInvoke(new Action<string>(LoadPage), url);
                return;
            }

            Load(url);
        }

        private void EndWebAppTask(TaskEndOptions endOptions)
        {
            if (UIPManager.InvokeRequired())
            {
                UIPManager.InvokeControl.BeginInvoke(new Action<TaskEndOptions>(EndTask), endOptions);
                return;
            }

            EndTask(endOptions);
        }

        /// <summary>
        /// A page that does not load within the web app's web_nav_completed_timeout_ms is a navigation error.
        /// </summary>
        private void StartNavigationTimer(WebControlEventArgs e)
        {
            int timeout = Cfg.GetInt(CfgClientKey, "web_nav_completed_timeout_ms", -1);
            StopNavigationTimer();
            if (0 < timeout)
            {
                _navigationTimer = new Timer(state => RaiseNavigationError(e, NavigationState.TimedOut), null, timeout, Timeout.Infinite);
            }
        }

        private void StopNavigationTimer()
        {
            Timer timer = Interlocked.Exchange(ref _navigationTimer, null);
            if (timer != null)
            {
                timer.Dispose();
            }
        }

        private void RaiseNavigationError(WebControlEventArgs e, NavigationState navState)
        {
            EventHandler<BrowserNavigationEventArgs> handler = _navigationError;
            if (handler != null)
            {
                handler(this, new BrowserNavigationEventArgs(e, navState));
            }
        }

        #endregion
    }
}
