/*
 * Declares a browser controller that is given a web control through Initialize and can then load,
 * reload and zoom pages. It raises events for navigation, frame loads, errors, authentication and
 * password setup, and exposes display flags and login credentials.
 */
using System;
using Velneto.RetailPlatform.Chromium;

namespace Velneto.PM.WebBrowser
{
    public interface IWebBrowserController
    {
        event EventHandler<AuthenticationEventArgs> Authenticate;
        event EventHandler<NavigationEventArgs> FrameLoaded;
        event EventHandler<NavigationEventArgs> Navigating;
        event EventHandler<NavigationEventArgs> Navigated;
        event EventHandler<NavigationEventArgs> Redirected;
        event EventHandler<PasswordEventArgs> SetupPasswordNeeded;
        event EventHandler<NavigationEventArgs> NavigationError;
        bool ActiveElementIsTextInput { get; }
        string AuthenticationPassword { get; }
        string AuthenticationUsername { get; }
        DialogProperties CurrentDialog { get; set; }
        bool ShowBrowser { get; }

        bool ShowDebugControls { get; set; }

        /// <summary>
        /// This flag is write-only, unlike the other display flags, so callers can turn developer
        /// tools on or off but cannot read their state.
        /// </summary>
        bool ShowDevTools { set; }

        bool ShowKeyboard { get; set; }

        bool ShowNavigationDialogs { get; set; }

        void DisableAnchorLinks();

        void Initialize(IWebControl webControl, string address = null);

        void Load(string url = null);

        void Reload();

        void Zoom(ZoomOperation operation);
    }

    public enum ZoomOperation
    {
        In,
        Out,
        Reset
    }
}
