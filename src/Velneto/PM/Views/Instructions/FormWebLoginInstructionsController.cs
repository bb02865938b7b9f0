/*
 * Drives the web login view for the capture device chosen in the task session, handing browser
 * behaviour and the login lifecycle to that device. Device lookups go through
 * CurrentDeviceIdentifier, which re-reads the session on every access, so InputDevice and
 * IprDevice are not cached. ViewActivated clears _isLoginEnded and subscribes OnLoginEnd to the
 * device's LoginEnd. The first such event tears down monitoring, unsubscribes and re-raises this
 * controller's LoginEnd, while the navigation methods unsubscribe before leaving. The
 * authentication hooks retry the device calls, and NavigateSuccess records the logged-in state and
 * search criteria before moving on with "continue".
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device.IPR;
using Velneto.RetailPlatform.Gui.Web;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;

using DeviceCore = Velneto.RetailPlatform.Device;
using DeviceManager = Velneto.RetailPlatform.DeviceManager.DeviceManager;
using SNetCore = System.Net;

#endregion

namespace Velneto.PM.Views.Instructions
{
    public class FormWebLoginInstructionsController : FormWebBrowserController, FormWebLoginInstructions.IController
    {
        #region Variables scoped to the class

        /// <summary>
        /// The number of times to retry PreAuthentication() and PostAnthentication() calls.
        /// </summary>
        const int _AUTHENTICATE_RETRIES = 2;

        /// <summary>
        /// Last segment of the config keys read by NamesOfHtmlElementsToReplace; each value name
        /// under such a key maps to its string value.
        /// </summary>
        const string _CFG_KEY_TAG_REPLACEMENTS = @"LoginPageElementsToReplace";

        /// <summary>
        /// Starts true, so OnLoginEnd and RaiseNavigationError ignore events until ViewActivated
        /// clears it. OnLoginEnd sets it again, so a repeated LoginEnd is dropped with a warning.
        /// </summary>
        private bool _isLoginEnded = true;
        #endregion

        public FormWebLoginInstructionsController(Navigator navigator)
            : base(navigator)
        {
            Log = new LoggingHelper("FormWebLoginInstructionsController");
        }

        /// <summary>
        /// Resolves the active device id from the task session's "session-state" table. When
        /// "current-capture-device" is null or empty it falls back to
        /// "last-selected-capture-device" and writes that back as current, so later reads skip the
        /// fallback. A missing session or table, or any exception, yields an empty string.
        /// </summary>
        private string CurrentDeviceIdentifier
        {
            get
            {
                string deviceIdentifier = string.Empty;

                try
                {
                    ISession taskSession = SessionManager.Instance.GetTaskSession(State.TaskId);
                    Hashtable sessionState = null;

                    if (null != taskSession)
                    {
                        sessionState = (Hashtable)taskSession.GetBusinessObject(@"session-state");
                    }

                    if (null != sessionState)
                    {
                        deviceIdentifier = (string)sessionState[@"current-capture-device"];
                    }

                    if (string.IsNullOrEmpty(deviceIdentifier) && null != sessionState && sessionState.ContainsKey(@"last-selected-capture-device"))
                    {
                        deviceIdentifier = (string)sessionState[@"last-selected-capture-device"];
                        sessionState[@"current-capture-device"] = deviceIdentifier;
                    }

                }
                catch (Exception e)
                {
                    Log.LogErr("get_CurrentDeviceIdentifier - exception.{0}{1}", Environment.NewLine, e);
                }
                return deviceIdentifier;
            }
        }

        /// <summary>
        /// Re-resolved from the session on every read, with the id getter running twice per call;
        /// null when no id is set.
        /// </summary>
        private DeviceCore.IDevice InputDevice
        {
            get
            {
                if (false == String.IsNullOrEmpty(CurrentDeviceIdentifier))
                {
                    return DeviceManager.Instance.GetDevice(CurrentDeviceIdentifier);
                }
                return null;
            }
        }

        /// <summary>
        /// Null both when there is no input device and when the device does not implement
        /// IIPRCaptureDevice, because of the 'as' cast.
        /// </summary>
        private DeviceCore.IPR.IIPRCaptureDevice IprDevice
        {
            get { return InputDevice as DeviceCore.IPR.IIPRCaptureDevice; }
        }

        #region Account Login Support

        /// <summary>
        /// Handles the device's LoginEnd at most once per activation; the _isLoginEnded guard drops
        /// repeats with a warning and a stack trace. It disposes the navigation monitor and
        /// unsubscribes before deciding whether to notify, so the device is detached even when the
        /// view has already been navigated away from.
        /// </summary>
        private void OnLoginEnd(object sender, LoginEventArgs e)
        {
            if (_isLoginEnded)
            {
                StackTrace st = new StackTrace();
                StringBuilder msg = new StringBuilder();

                msg.AppendLine(@"OnLoginEnd - the login ended flag is already true. This invocation of the LoginEnd event handler will be ignored.");
                msg.AppendLine(st.ToString());

                Log.LogWarn(msg.ToString());
                return;
            }
            _isLoginEnded = true;

            DisposeBrowserNavigationMonitor();

            // Unsubscribe
            if (null != InputDevice)
            {
                ((DeviceCore.IPR.IWebLogin)InputDevice).LoginEnd -= OnLoginEnd;
            }


            // Once UIP navigation has moved off this view, no LoginEnd is raised to listeners.
            if (_isUipNavigatedAway)
            {
                return;
            }


            if (null != LoginEnd)
            {
                // Each subscriber is invoked on its own and its exceptions are swallowed, so one
                // failing listener does not stop the rest from running.
                foreach (EventHandler<EventArgs> callback in LoginEnd.GetInvocationList())
                {
                    try
                    {
                        callback(this, new EventArgs());
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Navigation errors are suppressed whenever no login is in progress, both before
        /// ViewActivated and after LoginEnd.
        /// </summary>
        protected override void RaiseNavigationError(SNetCore.HttpStatusCode status)
        {
            if (_isLoginEnded)
            {
                return;
            }

            base.RaiseNavigationError(status);
        }

        /// <summary>
        /// After the base handling, the new URL is passed to the device's LoginNavigating. All of
        /// this is skipped once the view has been navigated away from.
        /// </summary>
        public override void BrowserNavigated(object sender, WebControlEventArgs e)
        {
            if (_isUipNavigatedAway)
            {
                return;
            }


            base.BrowserNavigated(sender, e);
            if (null != InputDevice)
            {
                ((DeviceCore.IPR.IWebLogin)InputDevice).LoginNavigating(e.NavigationURL);
            }
            else
            {
                Log.LogWarn("BrowserNavigated - the InputDevice is null, there is no way to pass the navigation URL to it. This will probably cause problems later.");
            }
        }

        /// <summary>
        /// The login page comes from the device's LoginURL, which must be an absolute URI string
        /// because the Uri constructor throws on relative or malformed text; with no device the
        /// result is null.
        /// </summary>
        public override Uri Url
        {
            get
            {
                Uri url = null;
                if (null != InputDevice)
                {
                    url = new Uri(((DeviceCore.IPR.IWebLogin)InputDevice).LoginURL);
                }
                else
                {
                    Log.LogWarn("get_Url - the InputDevice is null, there is no way to get the login URL from it. This will probably cause problems later.");
                }
                return url;
            }
        }

        /// <summary>
        /// Taken from the device when one is present, otherwise null; the setter stores nothing.
        /// </summary>
        public override string UserAgent
        {
            get
            {
                return (InputDevice != null) ?
                    ((DeviceCore.IPR.IWebLogin)InputDevice).UserAgent :
                    null;
            }
            set
            {
            }
        }

        /// <summary>
        /// The device's WebBrowserType wins unless it is null, empty or whitespace, in which case
        /// the base value is used; the setter only changes that base fallback.
        /// </summary>
        public override string BrowserType
        {
            get
            {
                string type = null;
                if (null != InputDevice)
                {
                    type = ((DeviceCore.IPR.IWebLogin)InputDevice).WebBrowserType;
                }

                if (!string.IsNullOrWhiteSpace(type))
                {
                    return type;
                }
                else
                {
                    return base.BrowserType;
                }
            }
            set
            {
                base.BrowserType = value;
            }
        }

        /// <summary>
        /// Builds a fresh replacement map on each read. It reads first the global key
        /// IPRCaptureDevice\LoginPageElementsToReplace, then the device key, e.g.
        /// IPRCaptureDevice\X\LoginPageElementsToReplace for device id X.
        /// </summary>
        public override Dictionary<string, string> NamesOfHtmlElementsToReplace
        {
            get
            {
                Dictionary<string, string> replacements = new Dictionary<string, string>();

                StringBuilder elementKeyBuilder = new StringBuilder();

                // First, read out any globals.
                // CFG\IPRMediaPickerDevice\LoginPageElementsToReplace
                elementKeyBuilder.Append(@"IPRCaptureDevice\");
                elementKeyBuilder.Append(_CFG_KEY_TAG_REPLACEMENTS);
                string elementsKey = elementKeyBuilder.ToString();
                if (Cfg.KeyExists(elementsKey))
                {
                    string[] names = Cfg.GetValueNames(elementsKey);

                    Array.ForEach(names,
                                  name => replacements.Add(name, Cfg.GetString(elementsKey, name))
                        );
                }

                // Now do any device specific ones.
                // CFG\IPRMediaPickerDevice\KPS-iPhoto\LoginPageElementsToReplace
                elementKeyBuilder.Clear();
                elementKeyBuilder.Append(@"IPRCaptureDevice\");
                elementKeyBuilder.Append(CurrentDeviceIdentifier);
                elementKeyBuilder.Append(@"\");
                elementKeyBuilder.Append(_CFG_KEY_TAG_REPLACEMENTS);
                elementsKey = elementKeyBuilder.ToString();
                if (Cfg.KeyExists(elementsKey))
                {
                    // Device-specific settings replace the globals entirely rather than merging:
                    // global names {a, b} and device names {c} give just {c}.
                    replacements.Clear();
                    string[] names = Cfg.GetValueNames(elementsKey);

                    Array.ForEach(names,
                                  name => replacements.Add(name, Cfg.GetString(elementsKey, name))
                        );
                }

                return replacements;
            }
        }
        #endregion

        /// <summary>
        /// Re-arms the login by clearing _isLoginEnded. It removes OnLoginEnd before adding it, so
        /// repeated activations don't stack subscriptions, and it then clears the device's internet
        /// cache.
        /// </summary>
        public override void ViewActivated()
        {
            base.ViewActivated();
            _isLoginEnded = false;
            DeviceCore.IDevice dev = InputDevice;
            if (null != dev)
            {
                IWebLogin login = dev as IWebLogin;
                login.LoginEnd -= OnLoginEnd;
                login.LoginEnd += OnLoginEnd;

                DeviceCore.IPR.IIPRDevice2 iPrDevice = dev as DeviceCore.IPR.IIPRDevice2;
                iPrDevice.ClearInternetCache();
            }
        }

        /// <summary>
        /// Unsubscribes before navigating, so a LoginEnd that the device raises after this view
        /// leaves is not handled here.
        /// </summary>
        public override void NavigateTo(string uipNavigateValue)
        {
            if (null != InputDevice)
            {
                ((DeviceCore.IPR.IWebLogin)InputDevice).LoginEnd -= OnLoginEnd;
            }
            base.NavigateTo(uipNavigateValue);
        }

        public event EventHandler<EventArgs> LoginEnd;

        #region FormWebLoginInstructionsController.IController implementation

        /// <summary>
        /// Reports a stored login as false when the device state is logged in, not using contact
        /// photos and holding no photos. For example, IsLoggedIn=true, IsUsingContactPhotos=false,
        /// HasNoPhotos=true gives false, while any other combination returns IsLoggedIn.
        /// </summary>
        public bool IsPreviouslyLoggedIn
        {
            get
            {
                IprStateInformation iprState = IprStateInformation.GetIprStateInformation(CurrentDeviceIdentifier);
                if (iprState.IsLoggedIn && false == iprState.IsUsingContactPhotos && iprState.HasNoPhotos)
                {
                    return false;
                }
                return iprState.IsLoggedIn;
            }
        }

        public bool IsWebLoginDevice
        {
            get
            {
                return (null != InputDevice) && (InputDevice is DeviceCore.IPR.IWebLogin);
            }
        }

        public string WebLoginDeviceName
        {
            get
            {
                return ((null == InputDevice) ? string.Empty : InputDevice.DeviceName);
            }
        }

        /// <summary>
        /// Defaults to Direct when there is no IPR device, logging a warning with the stack trace
        /// so the caller can be traced.
        /// </summary>
        public AuthenticationStatus CurrentAuthenticationStatus
        {
            get
            {
                AuthenticationStatus authStatus = AuthenticationStatus.Direct;
                if (null == IprDevice)
                {
                    StackTrace st = new StackTrace();
                    StringBuilder msg = new StringBuilder();

                    msg.Append(@"get_CurrentAuthenticationStatus - the IprDevice is null. There is no way to get back the authentication status. Returning '");
                    msg.Append(authStatus);
                    msg.AppendLine("' status.");
                    msg.AppendLine(st.ToString());

                    Log.LogWarn(msg.ToString());
                }
                else
                {
                    authStatus = IprDevice.CurrentAuthenticationStatus;
                }
                return authStatus;
            }
        }

        public void Initialize()
        {
            // Work around for handling context switching logic.
            IprStateInformation.CurrentIprIdentifier = CurrentDeviceIdentifier;
        }

        /// <summary>
        /// Resets the device before a login starts; with no device, only a warning is logged.
        /// </summary>
        public void BeforeLoginStart()
        {
            if (null != InputDevice)
            {
                InputDevice.ResetDevice();
            }
            else
            {
                Log.LogWarn("BeforeLoginStart - the InputDevice is null, it can't be reset.");
            }
        }

        /// <summary>
        /// Makes at most _AUTHENTICATE_RETRIES (2) attempts and returns true on the first success.
        /// Trace: attempt 0 throws, is logged as info and retried; attempt 1 throws, is logged as
        /// an error, the loop ends and false is returned.
        /// </summary>
        public bool PreAuthentication()
        {
            // Retry authentication up to the number of times defined in _AUTHENTICATE_RETRIES.

            for (int tryCount = 0; tryCount < _AUTHENTICATE_RETRIES; tryCount++)
            {
                try
                {
                    IprDevice.PreAuthentication();
                }
                catch (Exception e)
                {
                    if ((tryCount + 1) == _AUTHENTICATE_RETRIES)
                    {
                        Log.LogErr(@"PreAuthentication - exception.{0}{1}", Environment.NewLine, e);
                    }
                    else
                    {
                        Log.LogInfo(@"PreAuthentication - exception, will retry.{0}{1}", Environment.NewLine, e);
                    }

                    // Continue on and retry
                    continue;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same two-attempt pattern as PreAuthentication, calling the device's PostAuthentication;
        /// only the final failure is logged as an error.
        /// </summary>
        public bool PostAuthentication()
        {
            // Retry authentication up to the number of times defined in _AUTHENTICATE_RETRIES.
            for (int tryCount = 0; tryCount < _AUTHENTICATE_RETRIES; tryCount++)
            {
                try
                {
                    IprDevice.PostAuthentication();
                }
                catch (Exception e)
                {
                    if ((tryCount + 1) == _AUTHENTICATE_RETRIES)
                    {
                        Log.LogErr(@"PostAuthentication - exception.{0}{1}", Environment.NewLine, e);
                    }
                    else
                    {
                        Log.LogInfo(@"PostAuthentication - exception, will retry.{0}{1}", Environment.NewLine, e);
                    }

                    // Continue on and retry
                    continue;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Marks the device state as logged in, installs a new SearchCriteria on the device and
        /// unsubscribes from LoginEnd. Any exception there is logged, and navigation to "continue"
        /// still happens.
        /// </summary>
        public void NavigateSuccess()
        {
            // At this point we consider the IPR authenticated into iPhoto.
            try
            {
                IprStateInformation.CurrentIprIdentifier = CurrentDeviceIdentifier;
                IprStateInformation iprState = IprStateInformation.GetIprStateInformation(CurrentDeviceIdentifier);
                iprState.IsLoggedIn = true;

                // Each focus is added only if the device supports it, tested as a bit flag. If
                // only LifeEvents is supported, the criteria gain LifeEvents and DateRange is left
                // out.
                SearchCriteria.SearchFocusEnum supportedSearchFocuses = IprDevice.SupportedSearchFocuses;
                IprDevice.TheSearchCriteria = new SearchCriteria();
                if ((supportedSearchFocuses & SearchCriteria.SearchFocusEnum.LifeEvents) == SearchCriteria.SearchFocusEnum.LifeEvents)
                {
                    IprDevice.TheSearchCriteria.SearchFocus |= SearchCriteria.SearchFocusEnum.LifeEvents;
                }

                if ((supportedSearchFocuses & SearchCriteria.SearchFocusEnum.DateRange) == SearchCriteria.SearchFocusEnum.DateRange)
                {
                    IprDevice.TheSearchCriteria.SearchFocus |= SearchCriteria.SearchFocusEnum.DateRange;
                }

                ((DeviceCore.IPR.IWebLogin)InputDevice).LoginEnd -= OnLoginEnd;
            }
            catch (Exception e)
            {
                StringBuilder errMsg = new StringBuilder();
                errMsg.AppendLine(@"NavigateSuccess - exception interacting with the IPR device. Will still navigate with 'continue'.");
                errMsg.AppendLine(e.ToString());
                Log.LogErr(errMsg.ToString());
            }
            NavigateTo("continue");
        }

        /// <summary>
        /// Unsubscribes from LoginEnd before going back via "previous".
        /// </summary>
        public void NavigatePrevious()
        {
            if (null != InputDevice)
            {
                ((DeviceCore.IPR.IWebLogin)InputDevice).LoginEnd -= OnLoginEnd;
            }
            NavigateTo("previous");
        }

        /// <summary>
        /// Any failure, including no device or a device that is not IIPRDevice3, is logged and
        /// yields false.
        /// </summary>
        public bool IsMoreInfoVisible
        {
            get
            {
                bool isMoreInfoVisible = false;
                try
                {
                    isMoreInfoVisible = ((DeviceCore.IPR.IIPRDevice3)InputDevice).AdditionalLoginInfoAvailable;
                }
                catch (Exception e)
                {
                    Log.LogErr(@"IsMoreInfoVisible - error: {0}", e.Message);
                }
                return isMoreInfoVisible;
            }
        }

        /// <summary>
        /// Check if the security warning dialog should be shown for this IPR device.
        /// </summary>
        /// <param name="dialogMsgKey">Pass this off to the UMI for display in the notice dialog</param>
        /// <returns>
        /// <c>true</c> 
        /// if the notice dialog should be shown (<paramref name="dialogMsgKey"/> is set to the text key for the dialog),
        /// <c>false</c> 
        /// otherwise (<paramref name="dialogMsgKey"/> is set to an empty string)
        /// </returns>
        public bool ShouldShowSecurityWarning(out string dialogMsgKey)
        {
            // Default returns false
            bool showWarning = false;
            // Set to empty string
            dialogMsgKey = "";
            // With device name N, the enable flag is read from IPRSettings\N\SecurityWarningDialog
            // and the message key from IPRPrivate\N\SecurityWarningDialog. When the first is
            // enabled but the second is absent, the result is true with an empty dialogMsgKey. An
            // exception thrown after showWarning is set leaves the result true.
            try
            {
                // Grab the config key for the security warning
                // CFG\IPRSettings\iPhoto\SecurityWarningDialog
                string cfgKey = string.Format(@"IPRSettings\{0}\SecurityWarningDialog", WebLoginDeviceName);
                
                // Check if the warning is enabled
                if (Cfg.KeyExists(cfgKey))
                {
                    bool enabled = Cfg.GetBool(cfgKey, @"enabled", false);
                    if (enabled)
                    {
                        // We need to show the warning, so return true
                        showWarning = true;
                        // Grab the message key: CFG\IPRPrivate\iPhoto\SecurityWarningDialog\MsgKey
                        string privateCfgKey = string.Format(@"IPRPrivate\{0}\SecurityWarningDialog", WebLoginDeviceName);

                        if (Cfg.KeyExists(privateCfgKey))
                        {
                            dialogMsgKey = Cfg.GetString(privateCfgKey, "MsgKey", @"");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.LogErr(@"Exception determining security warning configuration. " + e.ToString());
            }
            return showWarning;
        }

        #endregion
    }
}
