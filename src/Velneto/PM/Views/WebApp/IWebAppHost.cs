/*
 * Host form contract for the web app. It gives access to the controllers and browser, to layout
 * values for the sliding keyboard and scroll buttons, and to dialog helpers. It also declares
 * handlers for the controller and JavaScript API events.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.Web;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.WebApp
{
    /// <summary>
    /// The properties and methods of the form that hosts the web app.
    /// </summary>
    public interface IWebAppHost
    {
        IController MyController { get; }

        IWebAppController WebController { get; }

        IWebAppJsApiController WebJsApiController { get; }

        IUipNavigationController UipController { get; }

        IWebControl Browser { get; set; }

        Control Keyboard { get; }

        ImageButton Cancel { get; }

        ImageButton KeyboardToggle { get; }

        ImageButton ScrollUp { get; }

        ImageButton ScrollDown { get; }

        /// <summary>
        /// This and the next two values tune the keyboard slide animation.
        /// </summary>
        int KeyboardSlidingInterval { get; }

        double KeyboardAccelerationZones { get; }

        int KeyboardMaxChange { get; }

        int ScrollUpTopLocation { get; }

        int ScrollUpTopLocationKeyboardShown { get; }

        int BrowserDefaultHeight { get; }

        bool ButtonPlatformVisible { set; }

        /// <summary>
        /// Mirrors Control.InvokeRequired and BeginInvoke so that callers on other threads can
        /// marshal work onto the form's thread.
        /// </summary>
        bool InvokeRequired { get; }

        IWin32Window Win32Window { get; }

        IAsyncResult BeginInvoke(Delegate method, params object[] args);

        Form CreatePleaseWaitDialog(string labelText);

        void ShowPleaseWaitDialog(Form dialog);

        /// <summary>
        /// Unlike IFormGetFiles2, this has no flag and the message is always a key.
        /// </summary>
        Form CreateKioskMessageBox(string csvButtonGraphicKeys, string csvButtonLabelKeys, string messageKey);

        /// <summary>
        /// Returns the clicked button index directly, with no callback.
        /// </summary>
        int ShowKioskMessageBox(Form dialog);

        /// <summary>
        /// Matches BeforeNavigateHandler, so it can be given to
        /// IUipNavigationController.BeforeNavigateCallback. The caller blocks until releaseCaller
        /// is set.
        /// </summary>
        void BeforeNavigate(ManualResetEvent releaseCaller);

        void SetScrollDownVisible(bool isVisible);

        void SetScrollUpVisible(bool isVisible);

        void Browser_DocumentLoaded(object sender, EventArgs e);

        void Browser_InputTextGotFocus(object sender, WebControlInputEventArgs e);

        void Browser_InputTextLostFocus(object sender, WebControlInputEventArgs e);

        void MyController_InitializationEnded(object sender, InitializeEventArgs e);

        void MyController_NavigationError(object sender, BrowserNavigationEventArgs e);

        void MyController_ConfigurationUploaded(object sender, SdkResponseEventArgs e);

        void MyController_PutOrderInformationStarted();

        void MyController_PutOrderInformationEnded(object sender, SdkResponseEventArgs e);

        void MyController_SessionEnded(object sender, Velneto.RetailPlatform.WebApp.ApiNavigationEventArgs e);

        void MyController_ClearCookies();

        void Cancel_Click(object sender, EventArgs e);

        void KeyboardToggle_Click(object sender, EventArgs e);

        /// <summary>
        /// These three match the Action events of IWebAppJsApiController.
        /// </summary>
        void ShowKeyboard();

        void HideKeyboard();

        void RefreshTextFocusEvents();

        void ScrollDown_Click(object sender, EventArgs e);

        void ScrollUp_Click(object sender, EventArgs e);
    }
}
