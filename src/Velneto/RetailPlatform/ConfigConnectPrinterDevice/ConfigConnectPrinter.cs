using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.PermanentServices;
using Velneto.RetailPlatform.DeviceManager;

namespace Velneto.RetailPlatform.ConfigConnectPrinterDevice
{
    public class ConfigConnectPrinter : DeviceBase, IDevice, IDisposable, IHopPrinterEPLPConsumablesInfo, IHopPrinter
    {
        static Dictionary<string, int> _dictFamilyCounter = new Dictionary<string, int>();
        static Dictionary<string, string> _lastConfiguredDevice = new Dictionary<string, string>();

        protected const int KIOSK_DEVICE_HOP_NO_ERR = 600;
        private IDevice _device = null;
        protected string _deviceInfoFormat = "";
        protected string _logicalPrinterName = "";
        protected EPXHOPMANAGERLib.IEpxHopErrorHandler _hop = null;
        protected string _serialNumber = null;
        protected string _firmwareVersion = null;

        string m_name = "ConfigConnectPrinter:";
        string _physicalPrinterName = "";

        DeviceManagerSettings _devSettings;
        private DeviceManagerSettings DeviceSettingsHelper
        {
            get
            {
                if (_devSettings == null)
                {
                    _devSettings = new DeviceManagerSettings();
                }
                return _devSettings;
            }
        }

        public ConfigConnectPrinter()
        {
        }

        protected virtual void LoadConfigData()
        {
            _physicalPrinterName = Cfg.GetString(PrivateConfigurationKey, "PhysicalPrinterName", "");
            _deviceInfoFormat = Cfg.GetString(PrivateConfigurationKey, "DeviceInfoFormat", "");
            _logicalPrinterName = Cfg.GetString(PrivateConfigurationKey, "LogicalPrinterName", "");
        }

        /// <summary>
        /// Retrieves the device class name from from ConnectConfig.xml and creates an object of that type
        /// </summary>
        public void Init()
        {
            try
            {
                DeviceConnection dev = ConnectConfigHelper.Helper.GetCurrentConnectionInfo(_deviceName);
                CreateAndInitConnection(_deviceName, _configKey, dev);
            }
            catch (Exception e)
            {
                _eventLogger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, e.ToString());
            }
        }

        private bool CreateAndInitConnection(string deviceName, string configKey, DeviceConnection dev)
        {
            bool initSuccess = false;

            if (dev != null)
            {
                _device = CreateDeviceObject(dev.TypeInfo);

                if (_device == null)
                {
                    _eventLogger.LogErr("Could not create ConfigConnectPrinter type " + dev.TypeInfo);
                }
                else
                {
                    initSuccess = _device.InitObject(deviceName, configKey);
                }
            }

            return initSuccess;
        }

        /// <summary>
        /// Creates a device object from a string
        /// </summary>
        /// <param name="deviceClass">The class name of the %device object</param>
        /// <returns>
        /// returns a handle to the created %device object
        /// </returns>
        private IDevice CreateDeviceObject(string deviceClass)
        {
            try
            {
                Type p = Type.GetType(deviceClass);
                return (IDevice)Activator.CreateInstance(p);
            }
            catch (Exception e)
            {
                string s = "Failed to create ConfigConnectPrinter: [" + deviceClass + "]\n"
                         + "The class path in DeviceManager.xml may be wrong.\n";
                _eventLogger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, s + e.ToString());
                return null;
            }
        }

        /// <summary>
        /// Disposes the object referenced by device
        /// </summary>
        public void Dispose()
        {
            if (_device!=null && _device is IDisposable)
            {
                ((IDisposable)_device).Dispose();
            }
        }

        /// <summary>
        /// Calls the actual device object to start the initialization
        /// </summary>
        /// <returns></returns>
        protected override bool DoInitObject()
        {
            Init();
            _eventLogger.LogInfo("ConfigConnectPrinter: DoInitObject()");
            return _device != null && ((IDeviceBaseConfigConnect)_device).DoInitObject_impl();
        }

        /// <summary>
        /// Determines which %device of the printer family is configured and initializes its connection.
        /// </summary>
        ///
        /// <returns></returns>
        protected override bool DoInitDevice()
        {
            bool initDeviceSuccess = false;
            LoadConfigData();
            _eventLogger.LogInfo("ConfigConnectPrinter: DoInitDevice() ");

            // Check to see if we are 1st device in here to determine efficient
            // device initialization.
            string family = ConnectConfigHelper.Helper.GetPrinterFamily(_deviceName);
            if (!_dictFamilyCounter.ContainsKey(family))
            {
                _dictFamilyCounter.Add(family, 0);
            }

            if (_dictFamilyCounter[family] == 0)
            {
                InitializeEfficiently(family);
            }

            //Device is configured 
            if (_lastConfiguredDevice[family] == _deviceName)
            {
                initDeviceSuccess = DeterminePrinterConnection();

                _errorCode = ((IDeviceBaseConfigConnect)_device).GetDeviceStatusCode();
                _errorID = ((IDeviceBaseConfigConnect)_device).DeviceErrorCode;
                base.SendInitDataEvent(((IDeviceBaseConfigConnect)_device).LastDeviceInfo);

                _serialNumber = null;
                _firmwareVersion = null;
            }
            else //Device NOT Configured so don't init any connections!
            {
                // we are not going to configure this one.
                _errorCode = DeviceStatusCode.Configure;
                _errorID = "12-79";
                base.SendInitDataEvent("Common.Device.NotConfigured");
            }

            // Reset familycounter only if no devices enabled or it reaches number
            // of devices in this family. This needs to happen for initialization
            // and shutdown.
            if (_dictFamilyCounter.ContainsKey(family))
            {
                int numDevicesEnabledInFamily = NumDevicesEnabledInFamily(family);
                _dictFamilyCounter[family] = _dictFamilyCounter[family] + 1;
                _eventLogger.LogInfo("Family counter including me: familycounter={0};numdevices={1}", _dictFamilyCounter[family], numDevicesEnabledInFamily);
                if (_dictFamilyCounter[family] == numDevicesEnabledInFamily)
                {
                    _eventLogger.LogInfo("Reseting family counter. Device={0}; family={1}; familyCounter={2};", _deviceName, family, _dictFamilyCounter[family]);
                    _dictFamilyCounter[family] = 0;
                }

            }
            else
            {
                _eventLogger.LogErr("ConfigConnectPrinter: DoInitDevice() - Bad stuff, we don't have a Family key when we should.");
            }

            return initDeviceSuccess;
        }

        private int NumDevicesEnabledInFamily(string family)
        {
            int devicesEnabled = 0;
            try
            {
                //Get a list of devices in the Family
                List<string> familyList = ConnectConfigHelper.Helper.GetListOfDevicesForFamily(family);

                //Apply the predicate on IsDeviceEnabled()
                devicesEnabled = familyList.FindAll(x => DeviceSettingsHelper.IsDeviceEnabled(x)).Count;
            }
            catch (Exception e)
            {
                _eventLogger.LogErr("NumDevicesEnabledInFamily: Error obtaining number of devices enabled. {0}", e.ToString());
            }
            return devicesEnabled;
        }

        #region InitDevice Helpers

        /// <summary>
        /// Initializes a printer device family much faster by assuming we had
        /// a successful init before and checking that our previous address is there.
        /// If no devices are found we will try again.
        /// </summary>
        /// <param name="family"></param>
        private void InitializeEfficiently(string family)
        {
            // All we care about is the last configured device.
            string lastKnownDevice = ConnectConfigHelper.Helper.GetLastConfiguredDevice(family);
            if (!_lastConfiguredDevice.ContainsKey(family))
            {
                _lastConfiguredDevice.Add(family, lastKnownDevice);
            }
            else
            {
                _lastConfiguredDevice[family] = lastKnownDevice;
            }

            // Query USB for all printers available/enabled.
            string configuredDevice = "";
            try
            {
                configuredDevice = CheckForUSBDevice(family);
            }
            catch (Exception e)
            {
                _eventLogger.LogErr("InitializeEfficiently: Problem when calling CheckForUSBDevice. {0}", e.ToString());
            }
            _eventLogger.LogInfo("InitializeEfficiently: CheckForUSBDevice returned: {0}.", configuredDevice);

            // If we found one,
            if (!string.IsNullOrEmpty(configuredDevice))
            {
                _lastConfiguredDevice[family] = configuredDevice;
                ConnectConfigHelper.Helper.SetCurrentConnectionType(configuredDevice, "USB");
            }
            else // we didn't find any USB printers
            {
                try
                {
                    // We don't need to check the SSDP server if we had a successful init
                    // before and the connection was USB and there were still no USB
                    // printer.
                    string lastConfigDevConTypeStr = ConnectConfigHelper.Helper.GetLastKnownConnectIdentity(_lastConfiguredDevice[family]) ?? "";
                    _eventLogger.LogInfo("InitializeEfficiently: lastConfigDeviceConnType={0};", lastConfigDevConTypeStr);
                    if (lastConfigDevConTypeStr == "NONE" || lastConfigDevConTypeStr == "")
                    {
                        // Query SSDP for the network printer.
                        _eventLogger.LogInfo("InitializeEfficiently: Checking for Ethernet printers because there are no USB devices connected and pervious device was not connected via ETHERNET.");
                        configuredDevice = CheckForEthernetDevice(family);
                        _eventLogger.LogInfo("InitializeEfficiently: CheckForEthernetDevice returned: {0}.", configuredDevice);
                        if (!string.IsNullOrEmpty(configuredDevice))
                        {
                            _lastConfiguredDevice[family] = configuredDevice;
                            ConnectConfigHelper.Helper.SetCurrentConnectionType(configuredDevice, "ETHERNET");
                        }
                    }
                }
                catch (Exception e)
                {
                    _eventLogger.LogErr("InitializeEfficiently: Problem when calling CheckForEthernetDevice. {0}", e.ToString());
                }
            }
        }

        /// <summary>
        /// Queries the USB for devices in a family and configures the current
        /// connection. Returns the device name.
        /// </summary>
        /// <param name="familyName"></param>
        /// <returns></returns>
        private string CheckForUSBDevice(string familyName)
        {
            string currentDevice = "";
            List<string> listDepsInClass = ConnectConfigHelper.Helper.GetListOfDevicesForFamily(familyName);
            _eventLogger.LogInfo("CheckForUSBDevice: List of devices in {0}: [{1}]", familyName, string.Join("\t", listDepsInClass.ToArray()));
            foreach (string dev in listDepsInClass)
            {
                DeviceConnection usbCon = ConnectConfigHelper.Helper.GetSupportedConnectionsInfo(dev, "USB");
                if (usbCon != null)
                {
                    string cfgPath = DeviceSettingsHelper.GetConfigPath(dev);
                    _eventLogger.LogInfo("CheckForUSBDevice Before CreateAndInitConn: configPath={0};dev={1};usbCon=[{2}].", cfgPath, dev, usbCon.ToString());
                    bool usbInitObjSuccess = CreateAndInitConnection(dev, cfgPath, usbCon);
                    _eventLogger.LogInfo("CheckForUSBDevice After CreateAndInitConn (InitObject): usbInitObjSuccess={0};_device={1};", usbInitObjSuccess, _device != null ? _device.DeviceName : "");
                    if (usbInitObjSuccess)
                    {
                        // Sanity Check that we found the one that we said we found
                        _eventLogger.LogInfo("CheckForUSBDevice: Attempting to init device (InitDevice): dev={0};deviceHealthy={1}", dev, _device.DeviceHealthy);
                        _device.InitDevice();
                        if (_device.DeviceHealthy)
                        {
                            currentDevice = dev;
                            break;
                        }
                        else
                        {
                            _eventLogger.LogWarn("ConfigConnectPrinter: Failed USB init device {0}. For fresh startups we need to say our current con is ethernet so we can access network printer screen.", dev);
                            ConnectConfigHelper.Helper.SetCurrentConnectionType(dev, "ETHERNET");
                        }
                    }
                }
            }
            return currentDevice;
        }

        /// <summary>
        /// Queries the SSDP sever to see if there are ETHERNET printers attached
        /// for a given family. If there is only one, we will use it.
        /// </summary>
        /// <param name="family"></param>
        /// <returns></returns>
        private string CheckForEthernetDevice(string family)
        {
            string currentDevice = "";
            DeviceConnection[] devicesEthernet = NetworkPrinterObject.Instance.GetAvailableEnabledPrinters(family);
            // Sanity check that we are only plugged into one ethernet printer
            if (devicesEthernet.Length == 1)
            {
                DeviceConnection ethernetCon = devicesEthernet[0];
                currentDevice = ConnectConfigHelper.Helper.GetDeviceName(family, ethernetCon);
            }

            return currentDevice;
        }

        /// <summary>
        /// Checks configured first. Then uses knownconnected if first check failed.
        /// Returns true of false based on status of connect. If failed, last error will
        /// contain what failed.
        /// </summary>
        private bool DeterminePrinterConnection()
        { 
            _eventLogger.LogInfo("ConfigConnectPrinter: Lets DeterminePrinterConnection() ");
            bool isDevicesStatusHealthy = false;
            IDevice tmpDevPtr = _device;
            DeviceConnection currentCon = null;
            bool isIdentified = false;
            bool successValue = false;
            for (int i = 0; i < ConnectConfigHelper.Helper.GetNumberOfConnections(_deviceName); i++)
            {
                // Get the connection type based of index.
                currentCon = ConnectConfigHelper.Helper.GetConnectionInfoFor(_deviceName, i);
                //Create each type of connection. Last one gets saved.
                if (currentCon != null)
                {
                    CreateAndInitConnection(_deviceName, _configKey, currentCon);
                    // Call only configured devices InitObject.
                    if (_device != null)
                    {
                        ConnectConfigHelper.Helper.SetCurrentConnectionType(_deviceName, currentCon.Connection.ToString());
                        ((IDeviceBaseConfigConnect)_device).DoInitObject_impl();
                        _errorCode = DeviceStatusCode.Configure;
                        isDevicesStatusHealthy = ((IDeviceBaseConfigConnect)_device).DoInitDevice_impl();
                        DeviceStatusCode tmpErrCode = ((IDeviceBaseConfigConnect)_device).GetDeviceStatusCode();
                        if (tmpErrCode.ToString().Equals(DeviceStatusCode.Configure.ToString()))
                        {
                            ((IDeviceBaseConfigConnect)_device).DeviceErrorCode = "12-79";
                        }
                        if (tmpErrCode.ToString().Equals(DeviceStatusCode.OK.ToString()))
                        {
                            isIdentified = true;
                            break;
                        }
                        else if (tmpErrCode.ToString().Equals(DeviceStatusCode.Configure.ToString()))
                        {
                            continue;
                        }
                    }
                }
            }
            successValue = isDevicesStatusHealthy;

            // Update HOPConfigureHop.xml, status msgs, and ConnectConfig.xml if we found a good dev.
            if (isIdentified)
            {
                if (currentCon.ConnectionName == "ETHERNET")
                {
                    currentCon.IPAddress = ConnectConfigHelper.Helper.GetLastKnownIP(_deviceName);
                    currentCon.DefaultSerialNum = ConnectConfigHelper.Helper.GetLastKnownSN(_deviceName);
                    string lastKnownIdentity = ConnectConfigHelper.Helper.GetLastKnownConnectIdentity(_deviceName);
                    if (!string.IsNullOrEmpty(lastKnownIdentity))
                    {
                        currentCon.Identity = (eHOPConnectIdentity)Enum.Parse(typeof(eHOPConnectIdentity), lastKnownIdentity);
                    }
                }
                else if (currentCon.ConnectionName == "USB")
                {
                    // For USB type printers, the device name is the $InstanceID$, which shouldn't be used as the current connection setting.
                    // Replace $InstanceID$ with $empty$ to let the RBM to figure out the device name for USB connection.
                    // For network printers, the device name stored as current connection in ConnectConfig.xml is used when in OfflineTransaction adding transaction items.
                    ConnectConfigHelper.Helper.SetCurrentConnection(_deviceName, currentCon);
                }

                try
                {
                    // Now update the last good device for hopconfig updating
                    _eventLogger.LogInfo("ConfigConnectPrinter: DeterminePrinterConnection: UpdateHopConfig() ");
                    bool printerReady;
                    int EEHopNo;
                    if (!ConnectConfigHelper.Helper.UpdateHopConfig(_deviceName, ref currentCon, false, out printerReady, out EEHopNo))
                    {
                        // Should not happen if found in configure mode.
                        _eventLogger.LogErr("Could not update ConfigureHop.xml for connection: " + currentCon.ToString());
                        successValue = false;
                    }
                    else
                    {
                        return true;
                    }
                }
                catch (Exception e)
                {
                    LoggingHelper log = new LoggingHelper("ConfigConnectPrinter");
                    log.LogErr("DeterminePrinterConnection: Exception trying to set Connection type and UpdateHopConfig. {0}", e.ToString());
                }

            }
            return successValue;
        }
        #endregion

        /// <summary>
        /// Attempts to reset the %device object
        /// </summary>
        public override void ResetDevice()
        {
            if (_device != null)
            {
                _device.ResetDevice();
            }
        }

        /// <summary>
        /// Reports on the health status of the %device object
        /// </summary>
        public override bool DeviceHealthy
        {
            get
            {
                return _device != null && _device.DeviceHealthy;
            }
        }

        #region IHopPrinter implementation

        /// <summary>
        /// Gets the name of the device as reported by the %device object
        /// </summary>
        /// <value>
        /// A string representing the %device name
        /// </value>
        public string DeviceName
        {
            get
            {
                if (_device != null)
                {
                    return _device.DeviceName;
                }
                return m_name;
            }
        }

        /// <summary>
        /// Gets the physical %printer name.
        /// Dependency on #_physicalPrinterName member variable.
        /// </summary>
        public string PhysicalPrinterName
        {
            get { return _physicalPrinterName; }
        }

        /// <summary>
        /// Single %printer mode is not supported by this %device; the call does nothing.
        /// </summary>
        /// <param name="on">
        /// Ignored.
        /// </param>
        public void SetSinglePrinterMode(bool on)
        {
            return;
        }

        /// <summary>
        /// Maintenance mode is not supported by this %device; the call does nothing.
        /// </summary>
        /// <param name="on">
        /// Ignored.
        /// </param>
        public void SetMaintenanceMode(bool on)
        {
            return;
        }

        /// <summary>
        /// Gets the serial number.
        /// It might use HOPMGR if the serial number hadn't been loaded yet.
        /// </summary>
        /// <value>
        /// A string representing the serial number
        /// </value>
        public string SerialNumber
        {
            get
            {
                if (String.IsNullOrEmpty(this._serialNumber)) ReloadSerial();
                return this._serialNumber;
            }
        }

        /// <summary>
        /// Gets the firmware version.
        /// </summary>
        /// <value>
        /// A string representing the firmware version
        /// </value>
        public string FirmwareVersion
        {
            get
            {
                if (String.IsNullOrEmpty(this._firmwareVersion)) this.ReloadFirmwareVersion();
                return this._firmwareVersion;
            }
        }

        /// <summary>
        /// Indicates if the %printer is available for printing.
        /// </summary>
        /// <value>
        /// Always returns 'true'; setting it has no effect
        /// </value>
        public bool PrintingEnabled
        {
            get
            {
                return true;
            }
            set
            {
                return;
            }
        }

        /// <summary>
        /// Gets the name of the logical %printer.
        /// Dependency on #_logicalPrinterName member variable.
        /// </summary>
        /// <value>
        /// A string representing the logical %printer name
        /// </value>
        public string LogicalPrinterName
        {
            get { return _logicalPrinterName; }
        }

        #region IHopPrinterInfo methods

        //depend on specific types of printers.

        /// <summary>
        /// Gets the print count.
        /// Depending on the specific %printer type.
        /// </summary>
        public int PrintCount
        {
            get
            {
                int count = -1;
                try
                {
                    EPXHOPMANAGERLib.IEpxPrinterDeviceInfo info = GetHop() as EPXHOPMANAGERLib.IEpxPrinterDeviceInfo;

                    if (info != null)
                    {
                        info.GetPrintCount(_physicalPrinterName, ref count);
                    }
                    else
                    {
                        _eventLogger.LogErr(string.Format("PrintCount getter failed: _hop doesn't implement IEpxPrinterDeviceInfo and it should!"));
                    }

                }
                catch (NotImplementedException)
                {
                    _eventLogger.LogEvent(EventSeverity.Informational, EventCategory.DeviceStatus
                        , string.Format("PrintCount getter failed because printer \"{0}\" doesn't give that information", _physicalPrinterName));
                }
                catch (Exception e)
                {
                    _eventLogger.LogEvent(EventSeverity.Warning, EventCategory.DeviceStatus
                        , string.Format("PrintCount getter failed for printer \"{0}\": {1}", _physicalPrinterName, e.ToString()));
                }

                return count;
            }
        }

        /// <summary>
        /// Gets the donor code.
        /// Depending on the specific %printer type.
        /// </summary>
        public int DonorCode
        {
            get
            {
                int code = 0;
                try
                {
                    EPXHOPMANAGERLib.IEpxDonorBarcode db = GetHop() as EPXHOPMANAGERLib.IEpxDonorBarcode;

                    if (db != null)
                    {
                        code = db.GetDonorBarcode(_physicalPrinterName);
                    }
                    else
                    {
                        _eventLogger.LogErr(string.Format("DonorCode getter failed: _hop doesn't implement IEpxDonorBarcode and it should!"));
                    }
                }
                catch (NotImplementedException)
                {
                    _eventLogger.LogEvent(EventSeverity.Informational, EventCategory.DeviceStatus
                        , string.Format("DonorCode getter failed because printer \"{0}\" doesn't give that information", _physicalPrinterName));
                }
                catch (Exception e)
                {
                    _eventLogger.LogEvent(EventSeverity.Warning, EventCategory.DeviceStatus
                        , string.Format("DonorCode getter failed for printer \"{0}\": {1}", _physicalPrinterName, e.ToString()));
                }

                return code;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is connected.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                if (_errorCode == DeviceStatusCode.Configure
                    || _errorCode == DeviceStatusCode.Error)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Gets the printer model name.
        /// </summary>
        public string PrinterModel
        {
            get
            {
                string model = null;
                try
                {
                    EPXHOPMANAGERLib.IEpxPrinterDeviceInfo2 info = GetHop() as EPXHOPMANAGERLib.IEpxPrinterDeviceInfo2;

                    if (info != null)
                    {
                        model = info.GetPrinterModel(_physicalPrinterName);
                    }
                    else
                    {
                        _eventLogger.LogErr(string.Format("PrinterModel getter failed: _hop doesn't implement IEpxPrinterDeviceInfo2 and it should!"));
                    }
                }
                catch (NotImplementedException)
                {
                    _eventLogger.LogEvent(EventSeverity.Informational, EventCategory.DeviceStatus
                        , string.Format("PrinterModel getter failed because printer \"{0}\" doesn't give that information", _physicalPrinterName));
                }
                catch (Exception e)
                {
                    _eventLogger.LogEvent(EventSeverity.Warning, EventCategory.DeviceStatus
                        , string.Format("PrinterModel getter failed for printer \"{0}\": {1}", _physicalPrinterName, e.ToString()));
                }

                return model;
            }
        }

        #endregion IHopPrinterInfo implementation

        #endregion IHopPrinter implementation

        #region IHopPrinterEPLPConsumablesInfo implementation

        /// <summary>
        /// Adds the RBM health check info for EPLP consumables.
        /// </summary>
        /// <param name="paramElementCodes">The param element codes.</param>
        /// <param name="paramElementValues">The param element values.</param>
        public void AddRBMHealthCheckInfoForEPLPConsumables(List<string> paramElementCodes, List<string> paramElementValues)
        {
            try
            {
                // gets the required info.
                Int16 blackDrumPercentRemain = 0;
                Int16 cyanDrumPercentRemain = 0;
                Int16 magentaDrumPercentRemain = 0;
                Int16 yellowDrumPercentRemain = 0;
                Int16 beltPercentRemain = 0;
                Int16 fuserPercentRemain = 0;
                Int16 blackDeveloperPercentRemain = 0;
                Int16 cyanDeveloperPercentRemain = 0;
                Int16 magentaDeveloperPercentRemain = 0;
                Int16 yellowDeveloperPercentRemain = 0;
                long printCountsValue = 0;

                if (GetEPLPConsumablesInfo(out blackDrumPercentRemain, out cyanDrumPercentRemain, out magentaDrumPercentRemain,
                    out yellowDrumPercentRemain, out beltPercentRemain, out fuserPercentRemain,
                    out blackDeveloperPercentRemain, out cyanDeveloperPercentRemain, out magentaDeveloperPercentRemain,
                    out yellowDeveloperPercentRemain, out printCountsValue))
                {

                    paramElementCodes.Add("printer.consumables.imageDrumLifePercentRemain.black");
                    paramElementValues.Add(blackDrumPercentRemain.ToString());

                    paramElementCodes.Add("printer.consumables.imageDrumLifePercentRemain.cyan");
                    paramElementValues.Add(cyanDrumPercentRemain.ToString());

                    paramElementCodes.Add("printer.consumables.imageDrumLifePercentRemain.magenta");
                    paramElementValues.Add(magentaDrumPercentRemain.ToString());

                    paramElementCodes.Add("printer.consumables.imageDrumLifePercentRemain.yellow");
                    paramElementValues.Add(yellowDrumPercentRemain.ToString());

                    paramElementCodes.Add("printer.consumables.beltLifePercentRemain");
                    paramElementValues.Add(beltPercentRemain.ToString());

                    paramElementCodes.Add("printer.consumables.fuserLifePercentRemain");
                    paramElementValues.Add(fuserPercentRemain.ToString());

                    paramElementCodes.Add("printer.consumables.tonerPercentRemain.black");
                    paramElementValues.Add(blackDeveloperPercentRemain.ToString());

                    paramElementCodes.Add("printer.consumables.tonerPercentRemain.cyan");
                    paramElementValues.Add(cyanDeveloperPercentRemain.ToString());

                    paramElementCodes.Add("printer.consumables.tonerPercentRemain.magenta");
                    paramElementValues.Add(magentaDeveloperPercentRemain.ToString());

                    paramElementCodes.Add("printer.consumables.tonerPercentRemain.yellow");
                    paramElementValues.Add(yellowDeveloperPercentRemain.ToString());

                    paramElementCodes.Add("printer.count");
                    paramElementValues.Add(printCountsValue.ToString());
                }
            }
            catch (Exception e)
            {
                _eventLogger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus
                    , string.Format("AddRBMHealthCheckInfoForEPLPConsumables failed for printer \"{0}\": {1}", _physicalPrinterName, e.ToString()));
            }
        }

        /// <summary>
        /// Gets the EPLP consumables info.
        /// </summary>
        /// <param name="blackImageDrumLifePercentRemain">The black image drum life percent remain.</param>
        /// <param name="cyanImageDrumLifePercentRemain">The cyan image drum life percent remain.</param>
        /// <param name="magentaImageDrumLifePercentRemain">The magenta image drum life percent remain.</param>
        /// <param name="yellowImageDrumLifePercentRemain">The yellow image drum life percent remain.</param>
        /// <param name="beltLifePercentRemain">The belt life percent remain.</param>
        /// <param name="fuserLifePercentRemain">The fuser life percent remain.</param>
        /// <param name="blackTonerPercentRemain">The black toner percent remain.</param>
        /// <param name="cyanTonerPercentRemain">The cyan toner percent remain.</param>
        /// <param name="magentaTonerPercentRemain">The magenta toner percent remain.</param>
        /// <param name="yellowTonerPercentRemain">The yellow toner percent remain.</param>
        /// <param name="colorPrintCounts">The color print counts.</param>
        /// <returns>true if consumables info is retrieved successfully; otherwise false.</returns>
        public bool GetEPLPConsumablesInfo(out Int16 blackImageDrumLifePercentRemain, out Int16 cyanImageDrumLifePercentRemain,
            out Int16 magentaImageDrumLifePercentRemain, out Int16 yellowImageDrumLifePercentRemain, out Int16 beltLifePercentRemain,
            out Int16 fuserLifePercentRemain, out Int16 blackTonerPercentRemain, out Int16 cyanTonerPercentRemain,
            out Int16 magentaTonerPercentRemain, out Int16 yellowTonerPercentRemain, out long colorPrintCounts)
        {
            blackImageDrumLifePercentRemain = 0;
            cyanImageDrumLifePercentRemain = 0;
            magentaImageDrumLifePercentRemain = 0;
            yellowImageDrumLifePercentRemain = 0;
            beltLifePercentRemain = 0;
            fuserLifePercentRemain = 0;
            blackTonerPercentRemain = 0;
            cyanTonerPercentRemain = 0;
            magentaTonerPercentRemain = 0;
            yellowTonerPercentRemain = 0;
            colorPrintCounts = 0;

            try
            {
                //Check if printer is found. The printer may be configured to non-existed printer after the system restarted.
                if (!IsConnected)
                {
                    _eventLogger.LogEvent(EventSeverity.Informational, EventCategory.DeviceStatus
                        , string.Format("GetEPLPConsumablesInfo failed because printer \"{0}\" is not found.", _physicalPrinterName));
                    return false;
                }

                EPXHOPMANAGERLib.IEpxEPLPConsumablesInfo info = GetHop() as EPXHOPMANAGERLib.IEpxEPLPConsumablesInfo;

                if (info != null)
                {
                    int tempValue = 0;
                    info.GetEPLPConsumablesInfo(_physicalPrinterName, ref blackImageDrumLifePercentRemain, ref cyanImageDrumLifePercentRemain, ref magentaImageDrumLifePercentRemain, ref yellowImageDrumLifePercentRemain,
                        ref beltLifePercentRemain, ref fuserLifePercentRemain, ref blackTonerPercentRemain, ref cyanTonerPercentRemain, ref magentaTonerPercentRemain,
                        ref yellowTonerPercentRemain, ref tempValue);

                    colorPrintCounts = tempValue;
                }
                else
                {
                    _eventLogger.LogErr(string.Format("GetEPLPConsumablesInfo failed: _hop doesn't implement IEpxEPLPConsumablesInfo and it should!"));
                    return false;
                }
            }
            catch (NotImplementedException)
            {
                _eventLogger.LogEvent(EventSeverity.Informational, EventCategory.DeviceStatus
                    , string.Format("GetEPLPConsumablesInfo failed because printer \"{0}\" doesn't give that information", _physicalPrinterName));
                return false;
            }
            catch (Exception e)
            {
                _eventLogger.LogEvent(EventSeverity.Warning, EventCategory.DeviceStatus
                    , string.Format("GetEPLPConsumablesInfo failed for printer \"{0}\": {1}", _physicalPrinterName, e.ToString()));
                return false;
            }

            return true;
        }

        #endregion IHopPrinterEPLPConsumablesInfo implementation

        protected EPXHOPMANAGERLib.EpxHopErrorHandler GetHop()
        {
            if (_hop != null)
            {
                return _hop as EPXHOPMANAGERLib.EpxHopErrorHandler;
            }
            try
            {
                _hop = (EPXHOPMANAGERLib.EpxHopErrorHandler)
                                            PermanentServices.PermanentServices.GetService("EpxHOPMgr");
                if (_hop == null)
                {
                    _eventLogger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus,
                                  "Error getting hopmanager from permanent services");
                    _hop = new EPXHOPMANAGERLib.EpxHopErrorHandlerClass();
                    _hop.InitHOP();
                    _eventLogger.LogEvent(EventSeverity.Informational, EventCategory.DeviceStatus, "Created HOP"); 
                }
                return _hop as EPXHOPMANAGERLib.EpxHopErrorHandler;
            }
            catch (Exception e)
            {
                _eventLogger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus,
                              "Error getting hopmanager" + e.ToString());
            }
            return null;
        }

        protected void ReloadSerial()
        {
            _serialNumber = "";
            string value = null;
            EPXHOPMANAGERLib.HOP_DEVICE_ADDRESS type = default(EPXHOPMANAGERLib.HOP_DEVICE_ADDRESS);
            try
            {
                EPXHOPMANAGERLib.IEpxPrinterDeviceInfo info = (EPXHOPMANAGERLib.IEpxPrinterDeviceInfo)GetHop();
                info.GetDeviceAddress(_physicalPrinterName, out value, out type);
                if (value != null)
                {
                    if (type == EPXHOPMANAGERLib.HOP_DEVICE_ADDRESS.HOP_DEVICE_ADDR_SERIAL_NUMBER)
                    {
                        _serialNumber = value;
                    }
                    else if (type == EPXHOPMANAGERLib.HOP_DEVICE_ADDRESS.HOP_DEVICE_ADDR_USB_DEVICE_INSTANCE_OLD)
                    {
                        int index = value.IndexOf(":");
                        if (index >= 0 && value.Length > index)
                        {
                            _serialNumber = value.Remove(0, index + 1);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _eventLogger.LogEvent(EventSeverity.Informational, EventCategory.DeviceStatus, "Error loading serial number" + e.ToString());
            }
        }

        protected void ReloadFirmwareVersion()
        {
            _firmwareVersion = "";
            try
            {
                string value;
                EPXHOPMANAGERLib.IEpxPrinterDeviceInfo info = GetHop() as EPXHOPMANAGERLib.IEpxPrinterDeviceInfo;
                info.GetFirmWareVersion(_physicalPrinterName, out value);
                if (value != null)
                {
                    _firmwareVersion = value;
                }
            }
            catch (Exception e)
            {
                _eventLogger.LogEvent(EventSeverity.Informational, EventCategory.DeviceStatus, "Error loading firmware version" + e.ToString());
            }
        }

    }

}
