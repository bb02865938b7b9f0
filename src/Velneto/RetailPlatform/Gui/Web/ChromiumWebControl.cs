/*
 * Puts the CefSharp web view that ChromiumCommon owns into a Windows Forms panel, and exposes it
 * through IWebControl and IWebControlAuthentication. All events, properties and methods pass
 * straight through to _common. The only work done here is to add the helper's view to the panel
 * when a page is shown. The helper gets this panel, the CefSharp WinForms view type, and the
 * panel's own thread check and Invoke.
 */
using System;
using System.Windows.Forms;

namespace Velneto.RetailPlatform.Gui.Web
{
    /// <summary>
    /// The Windows Forms Chromium web control: a panel that hosts the CefSharp WinForms web view, which ChromiumCommon
    /// creates and drives (navigation events, input focus, proxy authentication).
    /// </summary>
    public class ChromiumWebControl : Panel, IWebControl, IWebControlAuthentication
    {
        private readonly ChromiumCommon _common;

        public ChromiumWebControl()
        {
            // The two lambdas hand the helper this panel's InvokeRequired and Invoke, and the
            // helper decides when to use them. Invoke needs the panel's window handle to exist
            // before it can succeed.
            _common = new ChromiumCommon(this, typeof(CefSharp.WinForms.WebView),
                () => InvokeRequired, (method, args) => Invoke(method, args));
        }

        public event EventHandler<WebControlEventArgs> ControlNavigating
        {
            // The add and remove accessors store subscribers on the helper's event rather than on
            // this panel, so the helper raises them directly.
            add { _common.ControlNavigating += value; }
            remove { _common.ControlNavigating -= value; }
        }

        public event EventHandler<WebControlEventArgs> ControlNavigated
        {
            add { _common.ControlNavigated += value; }
            remove { _common.ControlNavigated -= value; }
        }

        public event EventHandler<WebControlInputEventArgs> InputTextGotFocus
        {
            add { _common.InputTextGotFocus += value; }
            remove { _common.InputTextGotFocus -= value; }
        }

        public event EventHandler<WebControlInputEventArgs> InputTextLostFocus
        {
            add { _common.InputTextLostFocus += value; }
            remove { _common.InputTextLostFocus -= value; }
        }

        public event EventHandler<WebControlAuthenticationEventArgs> AuthenticationCredentialsRequested
        {
            add { _common.AuthenticationCredentialsRequested += value; }
            remove { _common.AuthenticationCredentialsRequested -= value; }
        }

        public string Locale
        {
            get { return _common.Locale; }
            set { _common.Locale = value; }
        }

        public bool IsScrollable
        {
            get { return _common.IsScrollable; }
        }

        public bool IsZoomable
        {
            get { return _common.IsZoomable; }
            set { _common.IsZoomable = value; }
        }

        public string UserAgent
        {
            get { return _common.UserAgent; }
            set { _common.UserAgent = value; }
        }

        /// <summary>Shows the url in the web view, which fills the panel.</summary>
        public void BeginShow(string url)
        {
            // The view is added only once. When it is already a child of this panel, later
            // BeginShow calls just navigate. When MyWebView is null or not a Control, nothing is
            // added and the helper still gets the url.
            Control view = _common.MyWebView as Control;
            if (view != null && view.Parent != this)
            {
                // Fill docking makes the view resize with the panel.
                view.Dock = DockStyle.Fill;
                Controls.Add(view);
            }
            _common.BeginShow(url);
        }

        public void ScrollPageUp(int overlapPixels)
        {
            _common.ScrollPageUp(overlapPixels);
        }

        public void ScrollPageDown(int overlapPixels)
        {
            _common.ScrollPageDown(overlapPixels);
        }

        /// <summary>Stops the web view and takes it away.</summary>
        public void EndShow()
        {
            _common.EndShow();
        }

        public void Reload(bool ignoreCache)
        {
            _common.Reload(ignoreCache);
        }

        /// <summary>
        /// This is an explicit implementation. Calls through IWebControl get the helper's result,
        /// while the panel's inherited Control.Focus stays as it is for other callers.
        /// </summary>
        bool IWebControl.Focus()
        {
            return _common.Focus();
        }
    }
}
