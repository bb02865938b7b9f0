using System;
using System.Linq;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.Web;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Instructions
{
    public class FormWebBrowserController : KioskFormController, FormWebBrowser.IFormWebBrowserController
    {
        public const string Nav_Cancel = "end";
        public const string Nav_Continue = "end";

        private ILoggingHelper _log;
        private BrowserNavigationMonitor _navMonitor;
        private String _browserType;

        protected Boolean _isUipNavigatedAway;

        public FormWebBrowserController(Navigator nav) : base(nav) { }

        public delegate void BrowserTimeout(BrowserNavigationMonitor monitor);

        /// <summary>
        /// An event that will be raised when the browser navigation has timed out.
        /// </summary>
        public event Action<BrowserNavigationMonitor> NavigationTimeout;

        /// <summary>
        /// Raises the NavigationTimeout event.
        /// </summary>
        /// <param name="navMonitor"></param>
        private void RaiseNavigationTimeout(BrowserNavigationMonitor navMonitor)
        {
            if (_isUipNavigatedAway || (NavigationTimeout == null))
                return;

            Log.LogDebug("RaiseNavigationTimeout - raising timeout event.");
            foreach (Delegate dlg in NavigationTimeout.GetInvocationList())
            {
                Action<BrowserNavigationMonitor> cb = (Action<BrowserNavigationMonitor>)dlg;
                cb(navMonitor);
            }
        }

        /// <summary>
        /// An event that will be raised when a navigation error has occurred.
        /// </summary>
        public event Action<HttpStatusCode> NavigationError;

        /// <summary>
        /// An event that will be raised when the browser has finished loading the home page.
        /// </summary>
        public event Action PageLoaded;

        /// <summary>
        /// Raises the PageLoaded event.
        /// </summary>
        private void RaisePageLoaded()
        {
            if (_isUipNavigatedAway || (PageLoaded == null))
                return;

            foreach (Delegate dlg in PageLoaded.GetInvocationList())
            {
                Action cb = (Action)dlg;
                cb();
            }
        }

        /// <summary>
        /// Returns whether or not there is a network connection available.
        /// </summary>
        public Boolean IsNetworkConnected
        {
            get
            {
                return NetworkInterface.GetAllNetworkInterfaces().Any(
                    x => x.OperationalStatus == OperationalStatus.Up);
            }
        }

        /// <summary>
        /// Gets or sets the callback that will be invoked before navigating to a new page. If set, the delegate 
        /// will be passed a ManualResetEvent (which the callback may wait on) and the name of the UIP page to 
        /// which BW will navigate.
        /// </summary>
        public Action<ManualResetEvent, String> BeforeNavigateCallback { get; set; }

        /// <summary>
        /// Invokes the BeforeNavigateCallback.
        /// </summary>
        /// <param name="uipNavigateValue"></param>
        private void InvokeBeforeNavigateCallback(String uipNavigateValue)
        {
            if (BeforeNavigateCallback != null)
            {
                ManualResetEvent doneEvent = new ManualResetEvent(false);
                BeforeNavigateCallback(doneEvent, uipNavigateValue);
                doneEvent.WaitOne(5000);
            }
        }

        /// <summary>
        /// Gets the dictionary of html element IDs we want to extract replacement values for from the uip views.
        /// </summary>
        public virtual Dictionary<string, string> NamesOfHtmlElementsToReplace
        {
            get
            {
                Dictionary<string, string> namesToReplace = new Dictionary<string, string>();
                return namesToReplace;
            }
        }

        /// <summary>
        /// Gets the url that should be used.
        /// </summary>
        public virtual Uri Url
        {
            get { return new Uri("https://www.google.com/"); }
        }

        /// <summary>
        /// Gets or sets the user agent that should be used.
        /// </summary>
        public virtual String UserAgent { get; set; }

        /// <summary>
        /// Gets or sets the class name of the browser.  If none is specified, use the Winform browser.
        /// </summary>
        public virtual String BrowserType
        {
            get
            {
                if (_browserType == null)
                    _browserType = typeof(WinFormWebControl).AssemblyQualifiedName;
                return _browserType;
            }
            set { _browserType = value; }
        }

        /// <summary>
        /// Gets a logger.
        /// </summary>
        protected ILoggingHelper Log
        {
            get
            {
                if (_log == null)
                    _log = new LoggingHelper("WebBrowser");
                return _log;
            }
            set { _log = value; }
        }

        /// <summary>
        /// Disposes of the cureent BrowserNavigationMonitor if any.
        /// </summary>
        protected void DisposeBrowserNavigationMonitor()
        {
            if (_navMonitor == null)
                return;

            _navMonitor.Dispose();
            _navMonitor = null;
        }

        /// <summary>
        /// Called when the current KioskForm view has been activated.
        /// </summary>
        public virtual void ViewActivated()
        {
            _isUipNavigatedAway = false;
        }

        /// <summary>
        /// Called when the browser is starting to navigate.
        /// </summary>
        public virtual void BrowserNavigating(object sender, WebControlEventArgs e)
        {
            DisposeBrowserNavigationMonitor();

            _navMonitor = new BrowserNavigationMonitor(Log);
            _navMonitor.TimeoutMS = BrowserNavigationMonitor._Default_Timeout_MS;
            _navMonitor.BrowserNavigating(
                delegate(BrowserNavigationMonitor nm)
                {
                    RaiseNavigationTimeout(nm);
                });
        }

        /// <summary>
        /// Called when the browser has finished navigating to the specified Url.
        /// </summary>
        public virtual void BrowserNavigated(object sender, WebControlEventArgs e)
        {
            if (_navMonitor != null)
                _navMonitor.BrowserNavigated();

            HttpStatusCode status = (HttpStatusCode)e.NavigationStatus;
            if (status != HttpStatusCode.OK)
            {
                Log.LogWarn(
                    "BrowserNavigated - http error{0}status: {1} ({2}){0}url: {3}",
                    Environment.NewLine, status, (Int32)status, e.NavigationURL);
                DisposeBrowserNavigationMonitor();
                RaiseNavigationError(status);
            }
        }

        /// <summary>
        /// Called when the browser has loaded the current page.  By default, this
        /// method disposes of the BrowserNavigationMonitor.
        /// </summary>
        public virtual void BrowserDocumentLoaded(Object sender, EventArgs e)
        {
            if (_navMonitor != null)
            {
                _navMonitor.BrowserDocumentLoaded();
                DisposeBrowserNavigationMonitor();
            }

            RaisePageLoaded();
        }

        /// <summary>
        /// Raises the NavigationError event.
        /// </summary>
        /// <param name="status"></param>
        protected virtual void RaiseNavigationError(HttpStatusCode status)
        {
            if (_isUipNavigatedAway || (NavigationError == null))
                return;

            foreach (Delegate dlg in NavigationError.GetInvocationList())
            {
                Action<HttpStatusCode> cb = (Action<HttpStatusCode>)dlg;
                cb(status);
            }
        }

        /// <summary>
        /// Causes the UIP engine to navigate to the UIP page specified via uipNavigateValue.
        /// </summary>
        /// <param name="uipNavigateValue">The page the UIP should navigate to.</param>
        public virtual void NavigateTo(String uipNavigateValue)
        {
            System.Diagnostics.StackTrace stack = new System.Diagnostics.StackTrace(true);
            System.Text.StringBuilder msg = new System.Text.StringBuilder();
            msg.AppendFormat("NavigateTo - navigating to '{0}'.{1}", uipNavigateValue, Environment.NewLine);
            msg.Append(stack.ToString());
            Log.LogDebug(msg.ToString());
            _isUipNavigatedAway = true;
            DisposeBrowserNavigationMonitor();
            InvokeBeforeNavigateCallback(uipNavigateValue);
            this.Navigate(uipNavigateValue);
        }

        /// <summary>
        /// Indicates whether cookies should be deleted after hitting a hybrid
        /// device button.
        /// </summary>
        /// <param name="uipNavigateValue"></param>
        /// <returns>Returns true if cookies should be cleared.</returns>
        public Boolean ClearCookiesOnNavigate(String uipNavigateValue)
        {
            return
                uipNavigateValue == null ||
                uipNavigateValue.Equals(Nav_Cancel) ||
                uipNavigateValue.Equals(Nav_Continue) ||
                uipNavigateValue.Equals("previous");
        }

        public override Boolean HandleStartOver()
        {
            InvokeBeforeNavigateCallback(null);
            return base.HandleStartOver();
        }

        public override void HandleTimeout()
        {
            InvokeBeforeNavigateCallback(null);
            base.HandleTimeout();
        }

        /// <summary>
        /// Monitors a browser window pending navigation for a timeout to prevent the
        /// screen from getting stuck on blank pages.
        /// </summary>
        public class BrowserNavigationMonitor : IDisposable
        {
            public const Int32 _Default_Timeout_MS = 15000;

            private static Int32 _instanceCounter = 0;

            private Int32 _myInstanceCount = -1;
            private ILoggingHelper _log;
            private Int32 _timeoutMS = -1;
            private Timer _timer;

            public BrowserNavigationMonitor(ILoggingHelper log)
            {
                _instanceCounter++;
                _myInstanceCount = _instanceCounter;
                _log = log;
                _log.LogDebug("BrowserNavigationMonitor.BrowserNavigationMonitor() [{0}]", _myInstanceCount);
            }

            /// <summary>
            /// Gets or sets the timeout (in milliseconds) to wait for navigating to finish.  The default value is
            /// BrowserNavigationMonitor._Default_Timeout_MS.  This value will not take effect until the next time
            /// the BrowserNavigating method is called.
            /// </summary>
            public Int32 TimeoutMS
            {
                get
                {
                    if (_timeoutMS < 0)
                        return _Default_Timeout_MS;
                    return _timeoutMS;
                }
                set { _timeoutMS = value; }
            }

            public String CurrentState { get; private set; }

            public void BrowserNavigating(BrowserTimeout timeoutCallback)
            {
                CurrentState = "navigating";
                _timer = new Timer(
                    delegate(Object notUsed)
                    {
                        if (_timer == null)     // If there's no timer it means we were disposed.
                            return;

                        _log.LogDebug("BrowserNavigationMonitor.BrowserNavigating() [{0}] - timed out.",
                            _myInstanceCount);

                        if (timeoutCallback != null)
                            timeoutCallback(this);
                    }, null, TimeoutMS, Timeout.Infinite);
            }

            public void BrowserNavigated()
            {
                CurrentState = "navigated";
                _timer.Change(TimeoutMS, Timeout.Infinite);
            }

            public void BrowserDocumentLoaded()
            {
                CurrentState = "loaded";
                _timer.Dispose();
                _timer = null;
            }

            ~BrowserNavigationMonitor()
            {
                _log.LogDebug("BrowserNavigationMonitor.~BrowserNavigationMonitor() [{0}]", _myInstanceCount);
                Dispose(false);
            }

            private void Dispose(Boolean isDisposing)
            {
                if (isDisposing)
                {
                    CurrentState = "disposed";
                    if (_timer != null)
                    {
                        _timer.Dispose();
                        _timer = null;
                    }
                }
            }

            public void Dispose()
            {
                _log.LogDebug("BrowserNavigationMonitor.Dispose() [{0}]", _myInstanceCount);
                Dispose(true);
            }
        }
    }
}
