using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.WifiCaptureDevice;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Device.IPR;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using System.Collections;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Instructions
{
    /// <summary>
    /// This class follows the Adapter pattern to translate the WiFi-related
    /// parts of different capture devices (ICaptureDevice and IWifiDevice,
    /// for now) into a common wifi interface expected by the WiFi-related
    /// Views.
    /// </summary>
    public class WifiControllerBase : KioskFormController
    {
        public const string Phone = "Phone";

        // Properties
        IWifiDevice _wifiDevice;
        private IIPRCaptureDevice _iprDevice;
        private string _captureDeviceName;
        private LoggingHelper _logger;

        // Constructors
        public WifiControllerBase(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("WifiControllerBase");
        }


        // Methods

        /// <summary>
        /// This is really UI data and doesn't belong in the controller
        /// The phone model is all about the app that runs on the phone. So 
        /// there should be one model per branded app. this is the phone model
        /// that is passed to the capture device.
        /// </summary>
        public virtual string PhoneModel
        {
            get
            {
                return (string)State[Phone];
            }
            set
            {
                State[Phone] = value;
            }
        }


        /// <summary>
        /// the Name is what is broadcasted in the list of available access points
        /// </summary>
        public string SSID
        {
            get { return WifiDevice.SSID; }
        }

        /// <summary>
        /// this is the password you need to know to login to the access point
        /// </summary>
        public string Password
        {
            get
            {
                if (!Cfg.GetBool("WifiSettings", "RequirePassword" + PhoneModel, true))
                    return "";            
                else
                    return WifiDevice.WifiPassword; 
            }
        }

        /// <summary>
        /// this is the security protocol like WEP, WPA-PSK, WPA2, NONE
        /// </summary>
        public string Security
        {
            get { return WifiDevice.SecurityType; }
        }

        /// <summary>
        /// how many phones are authenticated to the access point.
        /// 0 is valid
        /// </summary>
        public int NumberOfClients
        { 
            get 
            {
                if (null == WifiDevice)
                    return 0;
                return WifiDevice.NumberOfClients; 
            } 
        }

        /// <summary>
        /// allows us to nap  in the forms till the control/capture device is up
        /// </summary>
        public virtual void WaitUntilAccessPointReady()
        {
            WifiDevice.WaitUntilAccessPointReady();
        }

        /// <summary>Whether the Wi-Fi bridging feature module is active (the phone then keeps its own network).</summary>
        public virtual bool BridgingActive
        {
            get { return Velneto.PM.ModuleSupport.ModuleHelper.Instance.ModuleIDIsActive(Velneto.PM.ModuleSupport.FeatureModule.FeatureModuleHelper.MY_TYPE, "WiFiBridgingModule-MID"); }
        }

        public virtual void Logout()
        {
            WifiWatchdog.StopWatching();
            ((IDevice)(object)WifiDevice).ResetDevice();
        }

        /// <summary>
        /// this should be called after all appropriate activity is set in motion to
        /// support the wifi process
        /// </summary>
        public virtual void Authenticate()
        {
            bool firstTime = false;
            SearchCriteria sc = new SearchCriteria();
            sc.SearchFocus = SearchCriteria.SearchFocusEnum.PrintStation;
            IPRDevice.TheSearchCriteria = sc;
            WifiDevice.PhoneModel = PhoneModel;

            while (IPRDevice.CurrentAuthenticationStatus != AuthenticationStatus.Authenticated)
            {
                if (WifiDevice.NumberOfClients == 0)
                {
                    ClientVanished();
                    return;
                }
                if (firstTime)
                {
                    System.Threading.Thread.Sleep(500);
                }
                _logger.LogInfo("Authenticate: calling Authenticate()");
                IPRDevice.Authenticate();
                _logger.LogInfo("Authenticate: result {0}", Enum.GetName(typeof(AuthenticationStatus), IPRDevice.CurrentAuthenticationStatus));

                firstTime = true;
            }

            _logger.LogInfo("Authenticate: authenticated");
       
            WifiWatchdog.StartWatching();
            IprStateInformation.CurrentIprIdentifier = CaptureDeviceName;
            IprStateInformation info = IprStateInformation.GetIprStateInformation(CaptureDeviceName);
            info.IsLoggedIn = true;
            info.CurrentUserId = IPRDevice.CurrentUserId;

            ClientAuthenticated();
        }


        public string[] WifiStringSubsts
        {
            get
            {
                return new string[] { 
                    MediaSupport.Instance.GetTextString("Wifi.AppName." + PhoneModel), 
                    MediaSupport.Instance.GetTextString("FormDownloadPhoneAppInstructions.More.Store." + PhoneModel),               
                    MediaSupport.Instance.GetTextString("FormDownloadWifiApp." + PhoneModel + "Store")
                };
            }
        }

        #region UI-related members

        public bool IsBranded
        {
            get { return Cfg.ValueExists("PhoneApp", "Branding"); }
        }

        /// <summary>The brand of the phone app (PhoneApp Branding), the prefix of the branded graphics keys.</summary>
        public string GetBrandedKey()
        {
            return Cfg.GetString("PhoneApp", "Branding", "");
        }

        #endregion UI-related member

        #region Implementation 
        protected virtual string CaptureDeviceName
        {
            get
            {
                if (null == _captureDeviceName)
                {
                    ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                    if (null != session)
                    {
                        Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");
                        if (null != sessionState)
                        {
                            _captureDeviceName = (string)sessionState["current-capture-device"];
                        }
                        else
                        {
                            _logger.LogWarn("Unable to get WiFi CaptureDeviceName: session-state was null");
                        }
                    }
                    else
                    {
                        _logger.LogWarn("Unable to get WiFi CaptureDeviceName: GetTaskSession was null for taskId {0}", State.TaskId);
                    }
                }

                return _captureDeviceName;
            }
        }

        protected virtual IWifiDevice WifiDevice
        {
            get
            {
                if (_wifiDevice == null && CaptureDeviceName != null)
                {
                    IDevice device = DeviceManager.Instance.GetDevice(CaptureDeviceName);
                    if (device != null)
                    {
                        _wifiDevice = device as IWifiDevice;
                    }
                }
                return _wifiDevice;
            }
        }


        protected virtual IWifiDeviceSetup WifiDeviceSetup { get { return WifiDevice as IWifiDeviceSetup; } }

        protected virtual IIPRCaptureDevice IPRDevice
        {
            get
            {
                if (_iprDevice == null)
                {
                    _iprDevice = WifiDevice as IIPRCaptureDevice;
                }
                if (_iprDevice == null)
                {
                    _logger.LogErr("IPRDevice: WifiDevice can not be cast as IIPRCaptureDevice!");
                }
                return _iprDevice;
            }
        }

        protected virtual void ClientAuthenticated() { }
        protected virtual void ClientVanished() { }

        #endregion
    }
}
