using System;
using Velneto.RetailPlatform.Device;

namespace Velneto.RetailPlatform.DeviceManager
{
    public delegate void DeviceManagerEventHandler(object sender, DeviceManagerEventArgs e);

    /// <summary>
    /// What DeviceManager.InitDevices reports: its start and end, and for each device its start,
    /// the data it sends while initialising (DeviceInfo) and its resulting status (StatusCode, ErrorID).
    /// </summary>
    public class DeviceManagerEventArgs : EventArgs
    {
        public enum DeviceManagerEventType
        {
            InitStart,
            DeviceStart,
            DeviceInfo,
            DeviceStatus,
            InitEnd,
            InitializationComplete = InitEnd
        }

        private DeviceManagerEventType _eventType;
        private string _deviceName;
        private string _deviceInfo;

        public DeviceManagerEventArgs(DeviceManagerEventType eventType, string deviceName)
        {
            _eventType = eventType;
            _deviceName = deviceName;
            StatusCode = DeviceStatusCode.Undefined;
            ErrorID = "";
        }

        public DeviceManagerEventArgs(DeviceManagerEventType eventType, string deviceName, string deviceInfo)
            : this(eventType, deviceName)
        {
            _deviceInfo = deviceInfo;
        }

        /// <summary>A DeviceStatus event: the status a device ended its initialisation with.</summary>
        public DeviceManagerEventArgs(string deviceName, DeviceStatusCode statusCode, string errorID)
            : this(DeviceManagerEventType.DeviceStatus, deviceName)
        {
            StatusCode = statusCode;
            ErrorID = errorID;
        }

        public DeviceManagerEventType EventType
        {
            get { return _eventType; }
        }

        public string DeviceName
        {
            get { return _deviceName; }
        }

        public string DeviceInfo
        {
            get { return _deviceInfo; }
        }

        public DeviceStatusCode StatusCode { get; set; }

        public string ErrorID { get; set; }
    }
}
