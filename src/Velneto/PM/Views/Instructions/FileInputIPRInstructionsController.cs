/*
 * Drives a kiosk login form for a capture device that is reached through the device manager. The
 * device identifier comes from the task session's "session-state" hashtable, and
 * InputCaptureDevice resolves the device again from that identifier on every access. HandleAction
 * passes the credentials to the device and runs pre-authentication, authentication and
 * post-authentication. On success it records the login in the per-device state information and
 * seeds fresh search criteria; otherwise it maps the device's authentication status to a result
 * code for the form. EnteringForm must run first, or the button key and label come back empty.
 * Going back or starting over clears the stored credentials before the base controller takes over.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows.Forms;
using Velneto.PM.Common.Session;
using System.Collections;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Device.IPR;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.PM.MIKEObjects;

namespace Velneto.PM.Views.Instructions
{
    /// <summary>
    /// Serves as the IController behind FormFileInputIPRInstructions; all device access goes
    /// through the private InputCaptureDevice lookup.
    /// </summary>
    public class FormFileInputIPRInstructionsController : KioskFormController, FormFileInputIPRInstructions.IController
    {
        private LoggingHelper _logger;
        /// <summary>
        /// Stays null until EnteringForm runs; the action key and label properties check for that.
        /// </summary>
        private ViewSettings mViewSettings;

        public FormFileInputIPRInstructionsController(Navigator navigator)
            : base(navigator)
        {

            _logger = new LoggingHelper("FormFileInputIPRInstructionsController");
        }

        #region IController Members

		public bool IsPreviouslyLoggedIn
		{
			get
			{
                // If the session lookup failed, the identifier passed here is empty or null.
                IprStateInformation iprInfo = IprStateInformation.GetIprStateInformation(CurrentDeviceIdentifier);
				if (iprInfo.IsLoggedIn)
				{
					// A logged-in device still counts as not previously logged in when contact
					// photos are off and it has no photos, so the form does not skip ahead in that
					// case.
					if (!iprInfo.IsUsingContactPhotos && iprInfo.HasNoPhotos)
					{
						return false;
					}
					return true;
				}
				return false;
			}
		}

        public bool IsNetworkConnected
        {
            get
            {
                // Reports whether any network interface is available, not whether a given service
                // is reachable.
                return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();
            }
        }

        /// <summary>
        /// returns the device identifier for the current ipr device from the session state
        /// </summary>
        public virtual string CurrentDeviceIdentifier
        {
            get
            {
                // Exceptions are logged and leave this empty string, for example a missing task
                // session or a "session-state" entry that is not a Hashtable.
                string result = string.Empty;

                try
                {
                    ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                    Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");
                    result = (string)sessionState["current-capture-device"];
                    // When no current device is stored but a last-selected one exists, it is
                    // copied back into "current-capture-device", so later reads take the direct
                    // path. When neither key is present, the result is null rather than empty.
                    if (string.IsNullOrEmpty(result) && sessionState.ContainsKey("last-selected-capture-device"))
                    {
                        result = (string)sessionState["last-selected-capture-device"];
                        sessionState["current-capture-device"] = result;
                    }
                }
                catch (Exception e)
                {
                    _logger.LogErr("get_CurrentDeviceIdentifier - exception.{0}{1}", Environment.NewLine, e);
                }

                return result;
            }
        }

        public void Initialize()
        {
            // Publishes the resolved identifier on IprStateInformation before the form's other
            // calls read state for it.
            IprStateInformation.CurrentIprIdentifier = CurrentDeviceIdentifier;
        }


        /// <summary>
        /// Unlike CurrentUserName, this has no null check, so it needs a resolved device.
        /// </summary>
        public void BeforeLoginStart()
        {
            ((IDevice)InputCaptureDevice).ResetDevice();
        }
        /// <summary>
        /// Wraps Call to IIPRDevice methods 
        /// </summary>
        public void PreAuthentication()
        {
            ((IIPRDevice)InputCaptureDevice).PreAuthentication();
        }

        /// <summary>
        /// Wraps Call to IIPRDevice methods 
        /// </summary>
        public void PostAuthentication()
        {
            ((IIPRDevice)InputCaptureDevice).PostAuthentication();
        }

        /// <summary>
        /// Wraps the IIPRDevice.ClientSetsAccountInfo
        /// </summary>
        public bool ClientSetsAccountInfo
        {
            get
            {
                // Also requires a resolved device, because the cast result is used directly.
                return ((IIPRDevice)InputCaptureDevice).ClientSetsAccountInfo;
            }
        }

		/// <summary>
		/// Wraps the IIPRDevice.CurrentUserName
		/// </summary>
		public string CurrentUserName
		{
			get
			{
				string result = string.Empty;

				if (InputCaptureDevice != null)
				{
					result = ((IIPRDevice)InputCaptureDevice).CurrentUserName;
				}

				// Yields an empty string both when no device resolves and when the device reports
				// a null name.
				return (result==null)?string.Empty:result;
			}
		}

        /// <summary>
        /// Gets the label used for the action button as specified in the form definition
        /// </summary>
        public virtual string ActionButtonKey
        {
            get
            {
                if (mViewSettings == null)
                {
                    return "";
                }
                // Falls back to an empty string when the form definition has no "ButtonKey"
                // attribute.
                return mViewSettings.Navigator.GetAttribute("ButtonKey", "");
            }
        }

        /// <summary>
        /// Gets the label used for the action button as specified in the form definition
        /// </summary>
        public virtual string ActionLabelKey
        {
            get
            {
                if (mViewSettings == null)
                {
                    return "";
                }
                return mViewSettings.Navigator.GetAttribute("ButtonLabel", "");
            }
        }


        /// <summary>
		/// Gets whether this is a IPR application
		/// </summary>
		public virtual bool IsKpkIprApplication
		{
			get
			{
                // The filter is a comma-separated list matched exactly and case-sensitively. For
                // example, "Camera,FacebookSet" returns true, but "Camera, FacebookSet" returns
                // false because the leading space is not trimmed.
                if (State.Contains("input-device-filter"))
                {
                    string sInputFilter = (string)State["input-device-filter"];
                    string[] sInputFilters = sInputFilter.Split(new char[] { ',' });
                    foreach (string input in sInputFilters)
                    {
                        if (input.Equals("FacebookSet"))
                        {
                            return true;
                        }
                    }
                }
                return false;
			}
		}

        /// <summary>
        /// called when form entered.
        /// </summary>
        /// <param name="vs">Settings for the view.</param>
        public virtual void EnteringForm(ViewSettings vs)
        {
            mViewSettings = vs;
        }

		/// <summary>
		/// Called to navigate to the WebLogin page.
		/// </summary>
		public void NavigateWebLogin()
		{
			Navigate("webLogin");
		}

		/// <summary>
		/// Called to navigate to the next page based on the previously logged in state
		/// </summary>
		public void NavigatePreviouslyLoggedIn()
		{
			Navigate("continue");
		}

        #endregion

        #region KioskFormController Members

        protected override string ActionNavigateValue
        {
            get
            {
                // Uses the same navigation value as NavigatePreviouslyLoggedIn.
                return "continue";
            }
        }

        public FormFileInputIPRInstructions.HandleActionCode HandleAction(string username, string password)
        {
            // Stays LoginFailed when no device resolves, because the whole block below is skipped.
            FormFileInputIPRInstructions.HandleActionCode handleActionResult = FormFileInputIPRInstructions.HandleActionCode.LoginFailed;
            string currentDeviceIdentifier = CurrentDeviceIdentifier;
            // Selects the device in the device manager before InputCaptureDevice fetches it.
            DeviceManager.CurrentCaptureDevice = currentDeviceIdentifier;
            IIPRCaptureDevice inputCaptureDevice = InputCaptureDevice;
            if (inputCaptureDevice != null)
            {
                try
                {
                    // Only exactly empty strings are caught here. A null username or password
                    // passes through to the device.
                    if (username == "" ||
                        password == "")
                    {
                        return FormFileInputIPRInstructions.HandleActionCode.BlankPasswordOrUserName;
                    }
                    else
                    {
                        inputCaptureDevice.CurrentUserName = username;
                        inputCaptureDevice.Password = password;
                        // The device calls run in this fixed order: pre-authentication,
                        // authenticate, post-authentication.
                        inputCaptureDevice.PreAuthentication();
                        inputCaptureDevice.Authenticate();
                        inputCaptureDevice.PostAuthentication();
                    }
                }
                catch (Exception ex)
                {
                    // After a logged exception, the outcome still depends on IsAuthenticated
                    // below, so the result comes from the device's status mapping.
                    _logger.LogErr("Failed to get log in to " + currentDeviceIdentifier + " : " + ex.ToString());
                }

                if (inputCaptureDevice.IsAuthenticated == true)
                {
                    // Reads the identifier from the session again instead of reusing
                    // currentDeviceIdentifier.
                    IprStateInformation.CurrentIprIdentifier = CurrentDeviceIdentifier;
                    IprStateInformation iprInfo = IprStateInformation.GetIprStateInformation(CurrentDeviceIdentifier);
                    iprInfo.IsLoggedIn = true;
                    iprInfo.CurrentUserId = inputCaptureDevice.CurrentUserId;

                    // Other Ipr set the device criteria to session state defaults
                    SearchCriteria.SearchFocusEnum supportedSearchFocuses = inputCaptureDevice.SupportedSearchFocuses;
                    // Replaces any earlier criteria and adds only the focuses the device supports.
                    // For example, a device that supports Albums but not Tags ends with the
                    // default focus plus Albums.
                    inputCaptureDevice.TheSearchCriteria = new SearchCriteria();

                    if ((supportedSearchFocuses & SearchCriteria.SearchFocusEnum.Albums) == SearchCriteria.SearchFocusEnum.Albums)
                    {
                        inputCaptureDevice.TheSearchCriteria.SearchFocus |= SearchCriteria.SearchFocusEnum.Albums;
                    }
                    if ((supportedSearchFocuses & SearchCriteria.SearchFocusEnum.Tags) == SearchCriteria.SearchFocusEnum.Tags)
                    {
                        inputCaptureDevice.TheSearchCriteria.SearchFocus |= SearchCriteria.SearchFocusEnum.Tags;
                    }

                    handleActionResult = FormFileInputIPRInstructions.HandleActionCode.LoginSucceeded;
                }
                else
                {
                    handleActionResult = FormFileInputIPRInstructions.HandleActionCode.LoginFailed;
                    // Unknown, Unverified and any unlisted status all leave LoginFailed.
                    switch (inputCaptureDevice.CurrentAuthenticationStatus)
                    {
                        case AuthenticationStatus.Unknown:
                        case AuthenticationStatus.Unverified:
                            {
                                handleActionResult = FormFileInputIPRInstructions.HandleActionCode.LoginFailed;
                            }
                            break;

                        case AuthenticationStatus.EmptyUsername:
                            {
                                // Maps to the same code as the local blank check above, so the
                                // form handles both cases alike.
                                handleActionResult = FormFileInputIPRInstructions.HandleActionCode.BlankPasswordOrUserName;
                            }
                            break;

                        case AuthenticationStatus.InvalidPassword:
                            {
                                handleActionResult = FormFileInputIPRInstructions.HandleActionCode.InvalidPassword;
                            }
                            break;

                        case AuthenticationStatus.InvalidUsername:
                            {
                                handleActionResult = FormFileInputIPRInstructions.HandleActionCode.InvalidUserName;
                    }
                    break;

                        case AuthenticationStatus.InvalidUsernameOrPassword:
                            {
                                handleActionResult = FormFileInputIPRInstructions.HandleActionCode.InvalidUserNameOrPassword;
                            }
                            break;
                        case AuthenticationStatus.ConnectionError:
                            {
                                handleActionResult = FormFileInputIPRInstructions.HandleActionCode.ConnectionFailed;
                            }
                            break;

                        default:
                            break;
                    }

                }
            }

            return handleActionResult;
        }

        public override void HandlePrevious()
        {
            // Clears the credentials before the base controller navigates away, so they do not
            // linger on the shared device.
            ResetUserData();
            base.HandlePrevious();
        }

        public override bool HandleStartOver()
        {
            ResetUserData();
            return base.HandleStartOver();
        }

        public bool IsMoreInfoVisible
        {
            get
            {
                bool isVisible = false;

                try
                {
                    // A missing device raises an exception on this access; it is logged and the
                    // link stays hidden.
                    isVisible = InputCaptureDevice.AdditionalLoginInfoAvailable;
                }
                catch (Exception e)
                {
                    _logger.LogErr("IsMoreInfoVisible - error: {0}", e.Message);
                }

                return isVisible;
            }
        }
        #endregion

        /// <summary>
        /// Returns null when the identifier is empty or null, or when the device manager's object
        /// is not an IIPRCaptureDevice.
        /// </summary>
        private IIPRCaptureDevice InputCaptureDevice
        {
            get
            {
                IIPRCaptureDevice result = null;
                // The getter reads the session twice here, and callers that use this property
                // several times repeat the lookup each time.
                if (string.IsNullOrEmpty(CurrentDeviceIdentifier) == false)
                {
                    object obj = DeviceManager.Instance.GetDevice(CurrentDeviceIdentifier);
                    if (obj != null && obj is IIPRCaptureDevice)
                    {
                        result = (obj as IIPRCaptureDevice);
                    }
                }

                return result;
            }
        }
        private void ResetUserData()
        {
            // Without a device there are no credentials to clear, so nothing happens.
            if (InputCaptureDevice != null)
            {
                InputCaptureDevice.CurrentUserName = string.Empty;
                InputCaptureDevice.Password = string.Empty;
            }
        }
    }
}
