///////////////////////////////////////////////////////////////////////////////
// ControllerComponentDetection.cs
//
//-----------------------------------------------------------------------------
// Description:
//
// Controller behavior is broken out of FormComponentDetection for easier customization.
// Base class controller used when Enhanced Component Detection usermode is enabled.
// Its behaviors are:
// - determine if any hardware is missing (ShouldShowForm)
// - begin detecting individual pieces of missing hardware (BeginDetection)
// - provide for proceeding despite missing hardware (ProceedWithoutMissingDevices)
// - raise events to update UI during detection (other classes)
//-----------------------------------------------------------------------------

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.MainScreen
{
    public class ControllerComponentDetection : KioskFormController, FormComponentDetection.IController
    {
        #region Private variables
        private static LoggingHelper _log = null; 
        protected const string ConfigureHop = "ConfigureHopU.exe";
        bool _anyMissing = false;
        private System.Threading.AutoResetEvent _dmListUpdated = new System.Threading.AutoResetEvent(false);
        List<string> _missingDevicesFromDeviceManager = new List<string>();
        // paths to config written by ConfigureHopU.exe
        protected const string CfgPathToMissingPrinters = @"ConfigHopResult\PreviousPrinters";

        protected const string CfgValueLogicalPrinterName = @"LogicalPrinterUserDescription";

        protected const string CfgUsbMap = @"DeviceHelper\UsbMap";
        protected const string CfgDestination = "Destination";
        protected const string CfgModel = "Model";
        List<string> _missingPrinterDestinations = new List<string>();

        Timer _rescanTimer;
        private TimeSpan _rescanInterval;
        private static List<string> _suppressList = new List<String>();

        private USBDeviceListEventHandler _dmHandler = null;
        private List<string> _finalMissingDeviceList;
        #endregion

        #region Protected properties
        protected bool DoDeviceManagerCheckFirst { get; set; }
        protected bool UseRescanTimer { get; set; }
        protected bool UseConfigureHop { get; set; }
        #endregion

        #region Constructor
        public ControllerComponentDetection(Navigator navigator)
            : base(navigator)
        {
            _log = new LoggingHelper( "ControllerComponentDetection" );

            SuppressionList = new List<string>();
            DoDeviceManagerCheckFirst = true;
        }
        #endregion
        
        #region FormComponentDetection.IController members

        public ViewChange InitializeKioskFormView()
        {
            return ViewChange.Ignore;
        }

        public static List<string> SuppressionList
        {
            get { return _suppressList; }
            set { _suppressList = (value != null) ? value : new List<string>(); }
        }

        /// <summary>
        /// Logs a message at the level named by msgType ("Info", "Warning" or "Error")
        /// </summary>
        protected void LogMsg(string msg, string msgType)
        {
            switch (msgType)
            {
                case "Info":
                    _log.LogInfo(msg);
                    break;

                case "Warning":
                    _log.LogWarn(msg);
                    break;

                case "Error":
                    _log.LogErr(msg);
                    break;
            }
        }
        
        protected void LogMsg(string msg)
        {
            _log.LogInfo(msg);
        }

        void MissingDeviceListChanged(List<string> devices)
        {
            _anyMissing = 0 < devices.Count;
            HandleMissingDeviceList(devices);
            _dmListUpdated.Set();
        }

        private void HandleMissingDeviceList(List<string> devices)
        {
            string str;
            lock (_missingDevicesFromDeviceManager)
            {
                _missingDevicesFromDeviceManager.Clear();
                LogMsg("HandleMissingDeviceList " + String.Join(", ", devices.ToArray()));
                
                // build up a list of devices that are missing
                foreach (string device in devices)
                {
                    // format this DM data before adding to list
                    str = device.Replace('\\', '#').Replace('&', '#').ToUpper();
                    _missingDevicesFromDeviceManager.Add(str);
                }
            }

            if (null == _rescanTimer)
            {
                // if the timer is not going run Start now
                Start(null);
            }
            else
            {
                LogMsg("HandleMissingDeviceList: triggering rescan");
                _rescanTimer.Change(new TimeSpan(0, 0, 1), _rescanInterval);
            }
        }

        /// <summary>
        /// Start device detection
        /// Check for missing printers using ConfigureHop
        /// Check for missing scanners using DeviceManager
        /// Updates missing device list
        /// Fires event to notify 
        /// Note: Runs one time at startup via ShouldShowForm
        /// then runs on a timer while the form is visible
        /// </summary>
        private void Start(object startInfoNotUsed)
        {
            string[] missingDevices = { };
            string[] missingDeviceModels = { };
            LogMsg("Start enter");

            // not sure if we are on the timer thread or the main thread at this point so lets stop the timer
            if (null != _rescanTimer)
            {
                _rescanTimer.Change(new TimeSpan(0, 0, 0, 0, -1), _rescanInterval);
            }

            RaiseComponentDetectionEvent(FormComponentDetection.ComponentDetectionEventType.GroupStarted, "printers");
            // check for missing printers
            if (this.UseConfigureHop)
            {
                try
                {
                    // start ConfigureHopU.exe & wait for it to complete
                    Process procCofigHop = Process.Start(new ProcessStartInfo(ConfigureHop)
                        { CreateNoWindow = true, WindowStyle = ProcessWindowStyle.Hidden });
                    procCofigHop.WaitForExit();
                }
                catch (Exception exc)
                {
                    _log.LogErr("Start: {0}", exc.ToString());
                }

                // get list of missing printer destinations
                string[] personalityIds = Cfg.GetSubKeyNames(CfgPathToMissingPrinters);
                missingDevices = new string[personalityIds.Length];
                missingDeviceModels = new string[personalityIds.Length];
                for (int i = 0; i < personalityIds.Length; i++)
                {
                    missingDevices[i] = Cfg.GetString(ConfigUtil.MakePath(CfgPathToMissingPrinters, personalityIds[i]), CfgValueLogicalPrinterName, personalityIds[i]);
                    missingDeviceModels[i] = Cfg.GetString(ConfigUtil.MakePath(CfgPathToMissingPrinters, personalityIds[i]), CfgModel, personalityIds[i]);
                }
            }

            RaiseComponentDetectionEvent(FormComponentDetection.ComponentDetectionEventType.GroupComplete, "printers");

            // check for missing scanners
            RaiseComponentDetectionEvent(FormComponentDetection.ComponentDetectionEventType.GroupStarted, "scanners");
            // get list of missing devices from Device Manager
            if (null != _missingDevicesFromDeviceManager)
            {
                List<string> missingScanners = new List<string>();
                List<string> missingScannerModels = new List<string>();
                lock (_missingDevicesFromDeviceManager)
                {
                    string device, serialNumber, model;
                    if (0 < _missingDevicesFromDeviceManager.Count)
                    {
                        foreach (string part in _missingDevicesFromDeviceManager)
                        {
                            if (Cfg.KeyExists(ConfigUtil.MakePath(CfgUsbMap, part)))
                            {
                                device = Cfg.GetString(ConfigUtil.MakePath(CfgUsbMap, part), CfgDestination);
                                model = Cfg.GetString(ConfigUtil.MakePath(CfgUsbMap, part), CfgModel);
                                if (null != device
                                    && (device == "Scanner" || device == "RapidScanner"
                                    || false == this.UseConfigureHop))
                                {
                                    missingScanners.Add(device);
                                    missingScannerModels.Add(model);
                                }
                            }
                            else
                            {
                                _log.LogErr("Start: No UsbMap entry for {0}", part);
                            }
                        }
                    }
                }
                // add missing scanners to the graphics queue
                int iFirstScannerInList = missingDevices.Length;
                Array.Resize(ref missingDevices, iFirstScannerInList + missingScanners.Count);
                Array.Resize(ref missingDeviceModels, iFirstScannerInList + missingScanners.Count);

                for (int i = 0; i < missingScanners.Count; i++)
                {
                    missingDevices[iFirstScannerInList + i] = missingScanners[i];
                    missingDeviceModels[iFirstScannerInList + i] = missingScannerModels[i];
                }
            }

            RaiseComponentDetectionEvent(FormComponentDetection.ComponentDetectionEventType.GroupComplete, "scanners");

            // save missing devices so we can handle them later in ProceedWithoutMissingDevices
            _finalMissingDeviceList = new List<string>(missingDevices);
            RaiseComponentDetectionEvent(FormComponentDetection.ComponentDetectionEventType.MissingDevicesList,
                                            String.Join(",", missingDeviceModels));

            //if no missing devices then we're done so raise the event and stop the timer
            if (0 == missingDevices.Length)
            {
                if (null != _rescanTimer)
                {
                    _rescanTimer.Dispose();
                    _rescanTimer = null;
                }

                if (null != _dmHandler)
                {
                    IDeviceManagerUSB devMgr = (IDeviceManagerUSB)Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance4("NoInitialize");
                    devMgr.MissingDeviceListChanged -= _dmHandler;
                }

                RaiseComponentDetectionEvent
                    (FormComponentDetection.ComponentDetectionEventType.AllDevicesFound, "");
            }
            else
            {
                if (null != _rescanTimer)
                {
                    _rescanTimer.Change(_rescanInterval, _rescanInterval);
                }
            }
            LogMsg("Start exit");
        }

        // let whoever's listening know about this component detection event and associated args
        private void RaiseComponentDetectionEvent(FormComponentDetection.ComponentDetectionEventType eventType, string text)
        {
            if (null != ComponentDetectionEvent)
            {
                FormComponentDetection.ComponentDetectionEventArgs componentDetectionEventArgs
                    = new FormComponentDetection.ComponentDetectionEventArgs(eventType);
                componentDetectionEventArgs.DeviceNameText = text;

                ComponentDetectionEvent.Invoke(this, componentDetectionEventArgs);
            }
        }

        public bool ShouldShowForm
        {
            get
            {
                bool retMe = false;

                if (UserModeSettings.IsEnabled("UM_ENHANCED_COMPONENT_DETECTION"))
                {
                    if (DoDeviceManagerCheckFirst)
                    {
                        // register to get notified of missing devices
                        _dmListUpdated.Reset();
                        IDeviceManagerUSB devMgr = (IDeviceManagerUSB)Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance4("NoInitialize");
                        devMgr.MissingDeviceListChanged += this.MissingDeviceListChanged;

                        // We need data from Device Manager so wait here until it reports its missing device list.
                        _dmListUpdated.WaitOne();
                        retMe = _anyMissing;
                        LogMsg(String.Format("ShouldShowForm _anyMissing={0}", _anyMissing));

                        // done looking so unregister
                        devMgr.MissingDeviceListChanged -= this.MissingDeviceListChanged;
                    }
                    else
                    {
                        retMe = true;
                    }
                }

                return retMe;
            }
        }

        public void BeginDetection()
        {
            if ((null == _rescanTimer) && (this.UseRescanTimer))
            {
                _rescanInterval = new TimeSpan(0, 1, 0);
                _rescanTimer = new Timer(new TimerCallback(Start));

                _rescanTimer.Change(new TimeSpan(0, 0, 0, 0, -1), _rescanInterval);
            }
            if (null == _dmHandler)
            {
                _dmHandler = new USBDeviceListEventHandler(MissingDeviceListChanged);
                IDeviceManagerUSB devMgr = (IDeviceManagerUSB)Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance4("NoInitialize");
                devMgr.MissingDeviceListChanged += _dmHandler;
            }
        }
        
        public event FormComponentDetection.ComponentDetectionEventHandler ComponentDetectionEvent;

        public void ProceedWithoutMissingDevices()
        {
            if (null != _rescanTimer)
            {
                _rescanTimer.Dispose();
                _rescanTimer = null;
            }
            // update suppression list with missing devices
            SuppressionList = _finalMissingDeviceList;

            // the user chose to continue without the absent devices
            if (null != _dmHandler)
            {
                IDeviceManagerUSB devMgr = (IDeviceManagerUSB)Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance4("NoInitialize");
                devMgr.MissingDeviceListChanged -= _dmHandler;
            }

            RaiseComponentDetectionEvent
                (FormComponentDetection.ComponentDetectionEventType.AllDevicesFound, "override");

        }
        #endregion
    }
}
