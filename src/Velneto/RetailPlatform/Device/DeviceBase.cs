/*
 * Gives devices a shared lifecycle. InitObject stores the name and config key, reads two datastore
 * settings and hands off to the subclass's DoInitObject. InitDevice then runs DoInitDevice between
 * an init-start and an init-end event. Subclasses report their outcome through _errorCode and
 * _errorID, which the end event carries to subscribers. Exceptions from the init body and from
 * event handlers are logged rather than propagated. A static helper scans USB devices for matching
 * serial port names.
 */
namespace Velneto.RetailPlatform.Device
{
    using System;
    using System.Collections;
    using DEVICEINSTALLCTRLLib;
    using Velneto.RetailPlatform.Config;
    using Velneto.RetailPlatform.Logging;

    public abstract class DeviceBase : IDevice
    {
        protected LoggingHelper _eventLogger;
        /// <summary>
        /// Starts as Error and is reset to Error on each InitDevice call, so the end event reports
        /// Error unless DoInitDevice assigns another code.
        /// </summary>
        protected DeviceStatusCode _errorCode = DeviceStatusCode.Error;
        /// <summary>
        /// Sent as the error ID in the init-end event and cleared on each InitDevice call.
        /// </summary>
        protected string _errorID = "";
        protected const string PRIVATE_DATASTORE = "PrivateDatastore";
        protected const string VALUE_DATASTORE = "ValueDatastore";
        /// <summary>
        /// Shared by all instances and created lazily through StaticLogger, so the static port
        /// search can log without an instance.
        /// </summary>
        protected static LoggingHelper _staticEventLogger;
        protected string _deviceName;
        protected string _uiName;
        protected bool _deviceHealthy;
        protected string _configKey;
        private string _privateDatastore;
        private string _valueDatastore;

        public event InitStartEventHandler OnInitStartEvent;
        public event InitEndEventHandler OnInitEndEvent;
        public event InitDataEventHandler OnInitDataEvent;

        public DeviceBase()
        {
            // Lets logging work before InitObject runs; InitObject replaces it with a logger named
            // after the device.
            this._eventLogger = new LoggingHelper("DeviceBase");
        }

        public bool InitObject(string deviceName, string configKey)
        {
            this._configKey = configKey;
            this._deviceName = deviceName;
            this._uiName = deviceName;
            this._eventLogger = new LoggingHelper(this._deviceName);
            // The setting names match PRIVATE_DATASTORE and VALUE_DATASTORE, and subclasses read
            // the results through PrivateConfigurationKey and ValueConfigurationKey.
            this._privateDatastore = Cfg.GetString(configKey, "PrivateDatastore", null);
            this._valueDatastore = Cfg.GetString(configKey, "ValueDatastore", null);
            // The fields are assigned first, so DoInitObject can already use the device name,
            // logger and datastore keys; its result becomes InitObject's return value.
            return this.DoInitObject();
        }

        protected abstract bool DoInitObject();
        public void InitDevice()
        {
            // Clearing the error state before the start event keeps a previous run's code and ID
            // out of this run's end event.
            this._errorCode = DeviceStatusCode.Error;
            this._errorID = "";
            this.SendInitStartEvent();
            try
            {
                // The outcome reaches subscribers only through _errorCode and _errorID as the
                // subclass leaves them; if this throws, the exception is logged and the end event
                // is still sent.
                this.DoInitDevice();
            }
            catch (Exception exception)
            {
                this._eventLogger.LogDebug("Failed to init device: " + exception.ToString());
            }
            this.SendInitEndEvent(this._errorCode);
        }

        protected abstract bool DoInitDevice();
        public virtual void ResetDevice()
        {
        }

        public virtual void PrepForUsage()
        {
        }

        protected string PrivateConfigurationKey
        {
            get
            {
                return this._privateDatastore;
            }
        }

        protected string ValueConfigurationKey
        {
            get
            {
                return this._valueDatastore;
            }
        }

        public virtual bool DeviceHealthy
        {
            get
            {
                return this._deviceHealthy;
            }
        }

        public string DeviceName
        {
            get
            {
                return this._deviceName;
            }
        }

        public string UIName
        {
            get
            {
                return this._uiName;
            }
        }

        protected void SendInitStartEvent()
        {
            if (this.OnInitStartEvent != null)
            {
                // A handler exception is caught and logged, so a failing subscriber cannot stop
                // initialization.
                try
                {
                    this.OnInitStartEvent(this, new DeviceInitEventArgs(DeviceInitEventArgs.DeviceInitEventType.DeviceInitStart, this._deviceName));
                }
                catch (Exception exception)
                {
                    this._eventLogger.LogDebug("DeviceBase:SendInitStartEvent - Exception caught sending OnInitStartEvent: " + exception.ToString());
                }
            }
        }

        protected virtual void SendInitEndEvent(DeviceStatusCode status)
        {
            // This indirection lets a subclass override when the end event goes out, while
            // SendInitEndEventNow still performs the send.
            this.SendInitEndEventNow(status);
        }

        protected virtual void SendInitEndEventNow(DeviceStatusCode status)
        {
            if (this.OnInitEndEvent != null)
            {
                try
                {
                    this.OnInitEndEvent(this, new DeviceInitEventArgs(DeviceInitEventArgs.DeviceInitEventType.DeviceInitEnd, this._deviceName, status, this._errorID));
                }
                catch (Exception exception)
                {
                    this._eventLogger.LogDebug("DeviceBase:SendInitEndEvent - Exception caught sending OnInitEndEvent: " + exception.ToString());
                }
            }
        }

        protected void SendInitDataEvent(string deviceInfo)
        {
            if (this.OnInitDataEvent != null)
            {
                try
                {
                    this.OnInitDataEvent(this, new DeviceInitEventArgs(DeviceInitEventArgs.DeviceInitEventType.DeviceInitData, this._deviceName, deviceInfo));
                }
                catch (Exception exception)
                {
                    this._eventLogger.LogDebug("DeviceBase:SendInitDataEvent - Exception caught sending OnInitDataEvent: " + exception.ToString());
                }
            }
        }

        protected static LoggingHelper StaticLogger
        {
            get
            {
                if (_staticEventLogger == null)
                {
                    _staticEventLogger = new LoggingHelper("DeviceBase");
                }
                return _staticEventLogger;
            }
        }

        public string DeviceManagerCookie { get; set; }

        public static string[] FindCOMPortForUSBDevice(string description)
        {
            string str;
            ArrayList list = new ArrayList();
            try
            {
                DeviceInstallClass class2 = new DeviceInstallClass();
                DeviceInfoSet set = class2.CreateClassDeviceInfoSet("", "USB", true);
                for (int i = 0; i < set.Size; i++)
                {
                    DeviceInfo info = set.GetDevice(i);
                    // Property 0 is read as a string and searched for description as a substring;
                    // an empty description matches every device because IndexOf of an empty string
                    // returns 0.
                    string str2 = (string)info.GetDeviceRegistryProperty(0);
                    if (str2.IndexOf(description) >= 0)
                    {
                        str = (string)info.GetCustomDeviceProperty("PortName");
                        // new char[1] holds a single '\0', so trailing null characters are
                        // stripped from the port name.
                        str = str.TrimEnd(new char[1]);
                        // A name without a leading backslash gets the device-namespace prefix, so
                        // COM3 becomes \\.\COM3; names that already start with a backslash are
                        // kept as they are.
                        if (str[0] != '\\')
                        {
                            str = @"\\.\" + str;
                        }
                        list.Add(str);
                    }
                }
                class2.DestroyDeviceInfoSet(set);
                if (list.Count == 0)
                {
                    StaticLogger.LogErr("FindCOMPortForUSBDevice: No ports matching " + description);
                }
            }
            catch (Exception exception)
            {
                // On any exception, including the ArgumentNullException from a null description,
                // the error is logged and the ports gathered so far are returned, possibly none.
                StaticLogger.LogErr("FindCOMPortForUSBDevice({0}): {1}", new object[] { description, exception.ToString() });
            }
            return (string[])list.ToArray(typeof(string));
        }
    }
}
