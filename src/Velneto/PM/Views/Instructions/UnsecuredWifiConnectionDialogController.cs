/*
 * Decides whether the unsecured Wi-Fi dialog may show, and redirects its "continue" choice. The
 * capture device name is read lazily from the task session's "session-state" hashtable, then
 * resolved through DeviceManager to an IWifiDevice; each property caches only a non-null result.
 * InitializeKioskFormView uses that device and a WifiSettings flag to abort the form or leave it
 * unchanged. Navigate rewrites the choice before passing it to the base controller.
 */
using System;
using Velneto.PM.CommonForms;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.WifiCaptureDevice;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Instructions
{
    public class UnsecuredWifiConnectionDialogController : FormDialogTallController
    {
        private IWifiDevice _wifiDevice = null;
        private string _captureDeviceName = null;
        private LoggingHelper _logger;

        protected virtual string CaptureDeviceName
        {
            get
            {
                // Only a non-null name is cached, so a failed lookup is retried, and its warning
                // logged again, on every later access.
                if (_captureDeviceName == null)
                {
                    ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                    if (session != null)
                    {
                        System.Collections.Hashtable h = (System.Collections.Hashtable)session.GetBusinessObject("session-state"); 
                        if (h != null)
                            _captureDeviceName = (string)h["current-capture-device"];
                        else
                            this._logger.LogWarn("Unable to get WiFi CaptureDeviceName: session-state was null");
                    }
                    else
                    {
                        this._logger.LogWarn("Unable to get WiFi CaptureDeviceName: GetTaskSession was null for taskId {0}", State.TaskId);
                    }
                }
                return _captureDeviceName;
            }
        }

        protected virtual IWifiDevice WifiDevice
        {
            get
            {
                // Reading CaptureDeviceName here may trigger the session lookup first.
                if (_wifiDevice == null && CaptureDeviceName != null)
                {
                    IDevice device = DeviceManager.Instance.GetDevice(CaptureDeviceName);
                    if (device != null)
                    {
                        // The "as" cast gives null for a device that is not an IWifiDevice, so the
                        // device lookup repeats on the next access.
                        _wifiDevice = (device as IWifiDevice);
                    }
                }
                return _wifiDevice; 
            }
        }

        public UnsecuredWifiConnectionDialogController(Navigator navigator)
            : base(navigator)
        {
		_logger = new LoggingHelper("UnsecuredWifiConnectionDialogController");
	}

        /// <summary>
        /// Initialize KioskForm's button appearances and labels according to the LayoutType
        /// </summary>
        public override ViewChange InitializeKioskFormView()
        {
            ViewChange change = ViewChange.ViewChangeIgnored;
            if (WifiDevice != null)
            {
                bool disallowHttp = Cfg.GetBool("WifiSettings", "DisallowHttpConnections", false);
                _logger.LogInfo(string.Format("InitializeKioskFormView: IsUsingHTTPS={0} SecurityType={1} DisallowHTTP={2}", WifiDevice.IsUsingHTTPS, WifiDevice.SecurityType, disallowHttp));

                // Aborts only when both hold: with IsUsingHTTPS false and DisallowHttpConnections
                // true the result is FormChangeAbort, while a missing device or any other
                // combination keeps ViewChangeIgnored.
                if (!WifiDevice.IsUsingHTTPS && disallowHttp)
                {
                    change = ViewChange.FormChangeAbort;
                }
            }

            return change;
        }

        protected override void Navigate(string navigateValue)
        {
            // A "continue" choice becomes "useorder" only when State holds an "OrderFile" entry;
            // other values pass through unchanged.
            if ("continue" == navigateValue &&
                this.State.Contains("OrderFile"))
            {
                navigateValue = "useorder";
            }

            base.Navigate(navigateValue);
    }
    }
}
