using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Chromium;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.WebBrowser
{
    /// <summary>
    /// The controller of a web browser form: it gives the form's web control its settings (the address to show)
    /// and loads, reloads and zooms the page.
    /// </summary>
    public class WebBrowserController : KioskFormController, IWebBrowserController
    {
        private const double _ZOOM_STEP = 0.5;

        private readonly ILoggingHelper _log = new LoggingHelper("WebBrowserController");
        private IWebControl _webControl;
        private string _address;

        public WebBrowserController(Navigator navigator)
            : base(navigator)
        {
        }

        public event EventHandler<AuthenticationEventArgs> Authenticate;
        public event EventHandler<NavigationEventArgs> FrameLoaded;
        public event EventHandler<NavigationEventArgs> Navigating;
        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationEventArgs> Redirected;
        public event EventHandler<PasswordEventArgs> SetupPasswordNeeded;
        public event EventHandler<NavigationEventArgs> NavigationError;

        public bool ActiveElementIsTextInput { get; protected set; }

        /// <summary>
        /// The password of the page's HTTP authentication.
        /// </summary>
        public virtual string AuthenticationPassword { get; protected set; }

        /// <summary>
        /// The user name of the page's HTTP authentication.
        /// </summary>
        public virtual string AuthenticationUsername { get; protected set; }

        public DialogProperties CurrentDialog { get; set; }

        /// <summary>
        /// True once the web control has its settings and shows the page.
        /// </summary>
        public bool ShowBrowser { get; protected set; }

        public bool ShowDebugControls { get; set; }

        public bool ShowDevTools { protected get; set; }

        public bool ShowKeyboard { get; set; }

        public bool ShowNavigationDialogs { get; set; }

        public void DisableAnchorLinks()
        {
        }

        /// <summary>
        /// Gives the web control its settings and loads their address.
        /// </summary>
        public void Initialize(IWebControl webControl, string address = null)
        {
            _webControl = webControl;
            _address = address;

            BrowserPanelSettings settings = CreateSettings(webControl);
            webControl.Initialize(settings);
            ShowBrowser = true;
            _log.LogInfo("Initialize - loading {0}", settings.Address);
            Load(settings.Address);
        }

        /// <summary>
        /// The settings the web control starts with: the address given to Initialize.
        /// </summary>
        protected virtual BrowserPanelSettings CreateSettings(IWebControl webControl)
        {
            return new BrowserPanelSettings { Address = _address };
        }

        public void Load(string url = null)
        {
            if (_webControl == null)
            {
                return;
            }

            _webControl.Load(url ?? _webControl.Address);
        }

        public void Reload()
        {
            if (_webControl != null)
            {
                _webControl.Reload();
            }
        }

        public void Zoom(ZoomOperation operation)
        {
            if (_webControl == null)
            {
                return;
            }

            switch (operation)
            {
                case ZoomOperation.In:
                    _webControl.ZoomLevel += _ZOOM_STEP;
                    break;
                case ZoomOperation.Out:
                    _webControl.ZoomLevel -= _ZOOM_STEP;
                    break;
                default:
                    _webControl.ZoomLevel = 0;
                    break;
            }
        }
    }
}
