/*
 * Runs the logout step for IPR dispensers and Wi-Fi capture devices at the end of a kiosk task.
 * Devices are looked up through DeviceManager and cached in fields. The set of logged-in
 * dispensers is built once from IprStateInformation and kept until ClearDevices drops it. The view
 * reads IsIPRLoggedIn and IPRDeviceNames and then calls Logout. Logout reports imported-order
 * results to the Wi-Fi capture device, stops the Wi-Fi watchdog, resets each dispenser and the
 * AirPrint access point, and clears IPR state. NavigateNext then moves on with "continue".
 * Capture-device lookups depend on the task session's "current-capture-device" entry.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Device.IPR;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.PM.Views.Instructions;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.WifiCaptureDevice;
using Velneto.PM.MIKEObjects;

namespace Velneto.PM.Views.Input
{
	public class ControllerLogoutIPR : KioskFormController, FormLogoutIPR.IController
	{
        /// <summary>
        /// Shared by every instance and created on the first read of Log.
        /// </summary>
        static ILoggingHelper _log;
		/// <summary>
		/// Logged-in dispensers keyed by device id; null means the cache has not been built yet.
		/// </summary>
		private Dictionary<string, IIPRDevice> _iprDevices;
        private IWifiDevice _wifiDevice;
        private IWifiDeviceBase _airPrintDevice;
        private string _captureDeviceName;

        public ControllerLogoutIPR(Navigator navigator)
			: base(navigator)
		{
		}

        private Dictionary<string, IIPRDevice> AuthenticatedIPRDevices
        {
            get
            {
                // The dictionary is built once, so later changes to the IprStateInformation login
                // flags are not seen until ClearDevices sets the field back to null.
                if (_iprDevices == null)
                {
                    _iprDevices = new Dictionary<string, IIPRDevice>();
                    foreach (string id in IprStateInformation.IprIdentifiers)
                    {
                        IDevice disp = DeviceManager.Instance.GetDevice(id);
                        // Only dispensers whose state reports IsLoggedIn are kept; a non-null
                        // device that does not implement IIPRDevice makes the cast on the next
                        // line throw.
                        if (IprStateInformation.GetIprStateInformation(id).IsLoggedIn)
                        {
                            _iprDevices.Add(id, (IIPRDevice)disp);
                        }
                    }
                }
                return _iprDevices;
            }
            
        }

        public static ILoggingHelper Log
        {
            get
            {
                if (_log == null)
                {
                    _log = new LoggingHelper("ControllerLogoutIPR");
                }

                return _log;
            }
        }

        public bool IsIPRLoggedIn
        {
            get
            {
                Log.LogInfo("get_IsIPRLoggedIn - number of authenticated devices: {0}", AuthenticatedIPRDevices.Count);
                // At least one authenticated dispenser means logged in; otherwise an AirPrint
                // access point that is up also counts, e.g. zero dispensers with the access point
                // up still gives true.
                bool isLoggedIn = AuthenticatedIPRDevices.Count > 0;
                if (!isLoggedIn && AirPrintDevice != null && AirPrintDevice.IsAccessPointUp)
                {
                    isLoggedIn = true;
                    Log.LogInfo("get_IsIPRLoggedIn - AirPrint access point is up, NumberOfClients={0}", AirPrintDevice.NumberOfClients);
                }
                return isLoggedIn;
            }
        }

        public List<string> IPRDeviceNames
        {
            get
            {
                // Returns a new list built from the keys, so callers cannot change the cached
                // dictionary through it.
                return new List<string>(AuthenticatedIPRDevices.Keys);
            }
        }

        public void Logout()
		{
            try
            {
                ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                if (session != null)
                {
                    MIKE mike = session.GetBusinessObject("mike") as MIKE;
                    if (mike != null)
                    {
                        // A result is sent to the Wi-Fi device only when the session holds
                        // imported-order products; "0" and "UNK" are sent when there is no pricing
                        // helper.
                        IProductInstance[] wifiSources = mike.GetProductsForSourceCollection("imported-order-source-collection", null, null);
                        if (wifiSources.Length > 0)
                        {
                            string orderTotal = "0";
                            string orderCurrencySymbol = "UNK";

                            PricingHelper ph = (PricingHelper)session.GetBusinessObject("pricing-helper");
                            if (ph != null)
                            {
                                // Refresh runs before Total is read so the reported amount matches
                                // the current cart; the format gives two decimals, e.g. 12.5
                                // becomes "12.50".
                                ph.Refresh();
                                orderTotal = ph.Total.ToString("#0.00");
                                orderCurrencySymbol = PricingHelper.CurrencySymbol;
                            }

                            string idsInError = "";

                            Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");
                            if (sessionState != null)
                            {
                                // Gives null when the key is absent, and that null is passed on to
                                // ReportOrderResults.
                                idsInError = (string)sessionState["ImportedOrder.IDsInError"];
                            }
                            WifiDevice.ReportOrderResults(orderCurrencySymbol, orderTotal, idsInError);
                        }
                    }
                }
                WifiWatchdog.StopWatching();
            }
            catch (Exception ex)
            {
                // Failures in reporting or in stopping the watchdog are only logged, so the
                // dispensers are still reset and the state cleared below; an exception thrown
                // before StopWatching skips that call.
                Log.LogWarn("Logout - exception:" + Environment.NewLine + ex.ToString());
            }

            // This read must come before ClearAllInformation, because an unbuilt cache is filled
            // from the login state that the next step wipes.
            foreach (IIPRDevice dispenser in AuthenticatedIPRDevices.Values)
            {
                dispenser.ResetDevice();
            }
            

            IprStateInformation.ClearAllInformation();

            // If no AirPrint device is cached yet, this read runs the device search in
            // AirPrintDevice.
            if (AirPrintDevice != null && AirPrintDevice.IsAccessPointUp)
            {
                AirPrintDevice.ResetDevice();
            }
		}

		public void NavigateNext()
		{
            try
            {
                // Dropping the cached AirPrint device makes the next lookup search again instead
                // of reusing this task's device.
                _airPrintDevice = null;
                this.Navigate("continue");
            }
			catch( Exception ex )
			{
                Log.LogWarn("There was a problem with ControllerLogoutIPR navigating continue. Exception: " + Environment.NewLine + ex.ToString());
			}
		}

        public void ClearDevices()
        {
            if (_iprDevices != null)
            {
                _iprDevices.Clear();
                // Setting the field to null, and not only clearing it, makes
                // AuthenticatedIPRDevices rebuild from IprStateInformation on its next read.
                _iprDevices = null;
            }
        }

        public void RecordDisconnect()
        {
            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);

            Hashtable sessionState = session.GetBusinessObject("session-state") as Hashtable;
            sessionState["IPRDisconnected"] = true;
        }

        protected virtual string CaptureDeviceName
        {
            get
            {
                // The name is cached only once a non-null value is read, so a missing entry is
                // looked up again on every access.
                if (_captureDeviceName == null)
                {
                    ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);

                    if (session != null)
                    {

                        Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");
                        if (sessionState != null)
                        {
                            _captureDeviceName = (string)sessionState["current-capture-device"];
                        }
                        else
                        {
                            Log.LogWarn("Unable to get WiFi CaptureDeviceName: session-state was null");
                        }
                    }
                    else
                    {
                        Log.LogWarn("Unable to get WiFi CaptureDeviceName: GetTaskSession was null for taskId {0}", State.TaskId);
                    }
                }
                return _captureDeviceName;
            }
        }

        protected virtual IWifiDevice WifiDevice
        {
            get 
            {
                // The device resolves only when a capture device name is known; the as-cast yields
                // null for a device that is not an IWifiDevice, and a null result is retried on
                // the next access.
                if (_wifiDevice == null && !string.IsNullOrEmpty(CaptureDeviceName))
                {
                    IDevice disp = DeviceManager.Instance.GetDevice(CaptureDeviceName);
                    if (disp != null)
                    {
                        _wifiDevice = disp as IWifiDevice;
                    }
                }
                return _wifiDevice; 
            }
        }

        public IWifiDeviceBase AirPrintDevice
        {
            get 
            {
                // With a known capture device name, only a device that is an IWifiDeviceBase but
                // not an IWifiDevice is kept, and an IWifiDevice gives null. Without a name, the
                // listed device ids are tried in order and the first whose access point is up is
                // kept. If none is up, or every lookup throws, the result is null and the next
                // read searches again.
                if (_airPrintDevice == null)
                {
                    if (!string.IsNullOrEmpty(CaptureDeviceName))
                    {
                        IDevice disp = DeviceManager.Instance.GetDevice(CaptureDeviceName);
                        if (disp != null)
                        {
                            _airPrintDevice = disp as IWifiDevice;
                            if (_airPrintDevice == null)
                            {
                                _airPrintDevice = disp as IWifiDeviceBase;
                            }
                            else
                            {
                                _airPrintDevice = null;
                            }
                        }
                    }
                    else
                    {
                        foreach (string captureId in new string[] { 
                            "WIFI-AIRPRINT-IMG", 
                            "WIFI-AIRPRINT-DOC", 
                            "WIFI-SPELITE-IMG",
                            "WIFI-SPELITE-DOC" })
                        {
                            try
                            {
                                IDevice d = DeviceManager.Instance.GetDevice(captureId);
                                if (d != null)
                                {
                                    _airPrintDevice = d as IWifiDeviceBase;
                                    if (_airPrintDevice != null && _airPrintDevice.IsAccessPointUp)
                                    {
                                        break;
                                    }
                                }
                                // Reached only when the device is missing or its access point is
                                // down, so the loop moves to the next id holding no device.
                                _airPrintDevice = null;
                            }
                            catch (Exception)
                            {
                                _airPrintDevice = null;
                            }
                        }
                    }
                }
                return _airPrintDevice; 
            }
        }

    }
}
