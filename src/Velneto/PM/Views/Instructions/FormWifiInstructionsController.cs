using System;
using System.Collections;
using System.Threading;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.PM.TaskEndManagement;

namespace Velneto.PM.Views.Instructions
{
    public class FormAirPrintConnectWifiInstructionsController : KioskFormController, FormConnectWifiInstructions.IController
    {
        static bool _wantPowerOn = false;

        static ManualResetEvent EnteringFormSignal = new ManualResetEvent(false);

        private LoggingHelper _logger;
        private IWifiDeviceBase _wifiDevice;
        private string _captureDeviceName;

        /// <summary>
        /// PermissionToHandleAction obviously controls whether or not we should
        /// call "HandleAction()", and it's based on this simple bool.
        /// </summary>
        private bool _actionHandled;

        /// <summary>
        /// The _actionHandledLock object is solely to synchronize access to
        /// the _actionHandled bool, to prevent a possible race condition prior
        /// to .Net 2.x (where bool became thread-safe.)
        /// </summary>
        private object _actionHandledLock = new object();

        public FormAirPrintConnectWifiInstructionsController(Navigator navigator) : base(navigator)
        {
            _logger = new LoggingHelper("FormAirPrintConnectWifiInstructionsController");
        }

        /// <summary>
        /// Get the name of the current capture device from app's SessionState.
        /// </summary>
        protected virtual string CaptureDeviceName
        {
            get
            {
                if (_captureDeviceName == null)
                {
                    ISession session = SessionManager.Instance.GetTaskSession(this.State.TaskId);

                    if (session != null)
                    {
                        Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");

                        if (sessionState != null)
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
                        _logger.LogWarn("Unable to get WiFi CaptureDeviceName: GetTaskSession was null for taskId {0}",
                                        State.TaskId);
                    }

                }

                return _captureDeviceName;
            }
        }

        /// <summary>
        /// FormConnectWifiInstructions, which may call EnteringForm(), must first call this method
        /// to see if EnteringForm should just wait and not do anything (because the unit is already
        /// powering on due to MainMenu launching at POST, or else due to customer scanning
        /// a QR code to get more pictures.)
        /// </summary>
        /// <returns>true to skip ahead to action</returns>
        public bool SkipReconnect()
        {
            if (this.WifiDevice.NumberOfClients > 0 && WifiDevice.AlreadyPoweringOn)
            {
                if (WifiDevice.AlreadyPoweringOn && ! TaskEndMonitor.ShoppingCartEmpty(Guid.Empty))
                {
                    Hashtable sessionState = (Hashtable)SessionManager.Instance.GetTaskSession(this.State.TaskId).GetBusinessObject("session-state");
                    if (sessionState.Contains("get-more-pictures") && (bool)sessionState["get-more-pictures"]) // then device already on, skip reset and powerOn
                    {
                        sessionState["get-more-pictures"] = false;
                        HandleAction();
                        return true;
                    }
                }
            }
            return false;   // do NOT skip
            
        }
        #region IController
        protected virtual IWifiDeviceBase WifiDevice
        {
            get
            {
                if ((_wifiDevice == null) && (this.CaptureDeviceName != null))
                {
                    IDevice device = DeviceManager.Instance.GetDevice(this.CaptureDeviceName);
                    if (device != null)
                    {
                        _wifiDevice = device as IWifiDeviceBase;
                    }
                }
                return _wifiDevice;
            }
        }

        /// <summary>
        /// True if Retail Connectivity Package (branded) is installed.
        /// This will always be false for AirPrint.
        /// </summary>
        public bool IsBranded
        {
            get
            {
                return false;
            }
        }

        public bool IsCrashRecovery
        {
            get
            {
                return false;
            }
        }

        public int NumberOfClients
        {
            get
            {
                if (this.WifiDevice == null)
                {
                    return 0;
                }
                return this.WifiDevice.NumberOfClients;
            }
        }

        /// <summary>
        /// Get the Wifi password from RetailPlatform's wi-fi device.
        /// </summary>
        public string Password
        {
            get
            {
                return this.WifiDevice.WifiPassword;
            }
        }

        /// <summary>
        /// Only used by Branded RCP, always an empty string for AirPrint.
        /// </summary>
        public string PhoneModel
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Get the security type from the RetailPlatform Wifi device.
        /// </summary>
        public string Security
        {
            get
            {
                return this.WifiDevice.SecurityType;
            }
        }

        /// <summary>
        /// Get the SSID from the RetailPlatform Wifi device.
        /// </summary>
        public string SSID
        {
            get
            {
                return this.WifiDevice.SSID;
            }
        }

        public void EnteringForm()
        {
            _actionHandled = false;

            _wantPowerOn = true;

            // Ask if there are any connections
            if (this.WifiDevice == null)
            {
                _logger.LogErr("EnteringForm: current capture device is NOT an IWifiDeviceBase !");
                return;
            }
            
            if (this.WifiDevice.NumberOfClients > 0)
            {
                // If there are any connections, do the same thing as clicking Restart
                this.myLogout();
            }

            // Do device.WaitForPendingResetDevice() (TR.2008.10.10.01)
            this.WifiDevice.WaitForAnyPendingResetDevice();

            // Turn on the device
            if (_wantPowerOn)
            {
                this.WifiDevice.PowerOn();
                this.WifiDevice.NumberOfClientsChanged += new EventHandler(WifiDevice_NumberOfClientsChanged);
            }
            else
            {
                _logger.LogWarn("EnteringForm: _wantPowerOn is false, skipping PowerOn (IsAccessPointUp={0})",
                    this.WifiDevice.IsAccessPointUp);
            }

            _wantPowerOn = false;

            EnteringFormSignal.Set();
        }

        /// <summary>
        /// Only RCP uses this; always empty string for AirPrint
        /// </summary>
        public string GetBrandedKey()
        {
            return "";
        }

        /// <summary>
        /// User clicked 'Restart' button -- i.e. log all clients out, and
        /// reset the Wifi network. (May also be called on timeout or startover event.)
        /// </summary>
        public void Logout()
        {
            _wantPowerOn = false;

            if (! EnteringFormSignal.WaitOne(25000))
            {
                _logger.LogWarn("Logout didn't get EnteringFormSignal within 25 secs");
            }

            myLogout();
        }

        public void WaitUntilAccessPointReady()
        {
            WifiDevice.WaitUntilAccessPointReady();
        }
        #endregion IController

        /// <summary>
        /// Called when leaving the form; derived classes, if overriding this
        /// method, MUST call the base method also.
        /// </summary>
        public virtual void LeavingForm()
        {
            // Clear the 'get-more-pictures' flag...
            Hashtable sessionState = (Hashtable)SessionManager.Instance.GetTaskSession(this.State.TaskId).GetBusinessObject("session-state");
            if (sessionState.Contains("get-more-pictures"))
            {
                sessionState["get-more-pictures"] = false;
            }

            UnhookEvents();
        }

        /// <summary>
        /// If user clicks Back button... unhook events and delegate to base class.
        /// </summary>
        public override void HandlePrevious()
        {
            UnhookEvents();
            base.HandlePrevious();
        }

        /// <summary>
        /// If user clicks Start Over button, do mandatory form-exit processing: unhook events and delegate to base class.
        /// </summary>
        /// <returns></returns>
        public override bool HandleStartOver()
        {
            UnhookEvents();
            return base.HandleStartOver();
        }

        /// <summary>
        /// On timeout, must do mandatory form-exit processing: unhook events and delegate to base class.
        /// </summary>
        public override void HandleTimeout()
        {
            UnhookEvents();
            base.HandleTimeout();
        }

        /// <summary>
        /// If user clicks Continue button... unhook events and delegate to base class.
        /// </summary>
        public override void HandleAction()
        {
            UnhookEvents();
            base.HandleAction();
        }

        private void WifiDevice_NumberOfClientsChanged(object sender, EventArgs e)
        {
            // Need to marshall this onto the main UI thread...
            if (this.IsActiveController && this.WifiDevice.NumberOfClients > 0)
            {
                if (UIPManager.InvokeRequired())
                {
                    UIPManager.InvokeControl.Invoke(
                        new EventHandler(this.WifiDevice_NumberOfClientsChanged), new object[] { sender, e });
                }
                else
                {
                    if (PermissionToHandleAction)
                    {
                        HandleAction();
                    }
                }
            }
        }

        /// <summary>
        /// This prop sets or reads _actionHandled, in a multithreaded way.
        /// -
        /// Note .NET bool is inherently thread-safe as of v2.x ; in 1.1, it wasn't, and we need to make sure
        /// HandleAction isn't called twice in the (possible) race condition described in TouchRetailUS bug 2956.
        /// If HandleAction really needed to be called, the method will not return false.
        /// </summary>
        private bool PermissionToHandleAction
        {
            get
            {
                // TouchRetailUS 2956: if that client doesn't disconnect, WifiDevice_NumberOfClients is fired repeatedly
                // Unfortunately, HandleAction calls a MessageBox.Show, implying this event may be raised several times while
                // the MessageBox is open... therefore I'm locking on this bool for thread safety.
                lock (_actionHandledLock)
                {
                    if (_actionHandled)
                    {
                        return false;
                    }
                    else
                    {
                        _actionHandled = true;
                        return true;
                    }
                }
            }
        }

        private void UnhookEvents()
        {
            EnteringFormSignal.Reset();
            if (this.WifiDevice != null)
            {
                this.WifiDevice.NumberOfClientsChanged -= new EventHandler(WifiDevice_NumberOfClientsChanged);
            }
        }

        private void myLogout()
        {
            this.WifiDevice.ResetDevice();
        }
    }
}
