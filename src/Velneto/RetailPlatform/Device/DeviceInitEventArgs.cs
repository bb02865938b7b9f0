/*
 * Carries one device-init notification, built by one of three constructors that match the start,
 * data and end events DeviceBase raises. The stored event type decides which payload can be read:
 * DeviceInfo only for data events, and Status and ErrorID only for end events. Reading any of them
 * for another type throws.
 */
namespace Velneto.RetailPlatform.Device
{
    using System;

    [Serializable]
    public class DeviceInitEventArgs : EventArgs
    {
        private string _deviceName;
        private string _deviceInfo;
        private DeviceInitEventType _eventType;
        /// <summary>
        /// Stays Undefined, and _errorId stays empty, unless the end-event constructor sets them.
        /// </summary>
        private DeviceStatusCode _status = DeviceStatusCode.Undefined;
        private string _errorId = "";

        /// <summary>The constructor for an InitDataEvent</summary>
        public DeviceInitEventArgs(DeviceInitEventType eventType, string deviceName, string deviceInfo)
        {
            // The event type is stored as given and is not matched against the constructor used;
            // DeviceBase passes DeviceInitData here.
            this._eventType = eventType;
            this._deviceName = deviceName;
            this._deviceInfo = deviceInfo;
        }

        /// <summary>The constructor for an InitStart event</summary>
        public DeviceInitEventArgs(DeviceInitEventType eventType, string deviceName)
        {
            this._eventType = eventType;
            this._deviceName = deviceName;
        }

        /// <summary>The constructor for an InitEnd event</summary>
        public DeviceInitEventArgs(DeviceInitEventType eventType, string deviceName, DeviceStatusCode status, string errorId)
        {
            // DeviceBase uses this for the end event, passing its current _errorCode and _errorID.
            this._eventType = eventType;
            this._deviceName = deviceName;
            this._status = status;
            this._errorId = errorId;
        }

        /// <summary>Returns the type of the device init event</summary>
        public DeviceInitEventType EventType
        {
            get
            {
                return this._eventType;
            }
        }

        /// <summary>Returns the name of the device</summary>
        public string DeviceName
        {
            get
            {
                return this._deviceName;
            }
        }

        /// <summary>Returns the device information</summary>
        /// <remarks>Valid only for DeviceInitEventType.DeviceInitData</remarks>
        public string DeviceInfo
        {
            get
            {
                // For example, args built for DeviceInitStart throw here with a message naming
                // DeviceInitStart, even though _deviceInfo is simply null.
                if (this._eventType != DeviceInitEventType.DeviceInitData)
                {
                    throw new Exception("DeviceInfo not valid for " + this._eventType.ToString() + " event type");
                }
                return this._deviceInfo;
            }
        }

        /// <summary>Returns the device status</summary>
        /// <remarks>Valid only for DeviceInitEventType.DeviceInitEnd</remarks>
        public DeviceStatusCode Status
        {
            get
            {
                // The check uses the stored event type, not which constructor ran.
                if (this._eventType != DeviceInitEventType.DeviceInitEnd)
                {
                    throw new Exception("DeviceStatus not valid for " + this._eventType.ToString() + " event type");
                }
                return this._status;
            }
        }

        /// <summary>Returns the device error ID if there is any</summary>
        /// <remarks>Valid only for DeviceInitEventType.DeviceInitEnd</remarks>
        public string ErrorID
        {
            get
            {
                if (this._eventType != DeviceInitEventType.DeviceInitEnd)
                {
                    throw new Exception("ErrorID not valid for " + this._eventType.ToString() + " event type");
                }
                // Empty when no error ID was recorded, since DeviceBase clears it at the start of
                // each init.
                return this._errorId;
            }
        }

        public enum DeviceInitEventType
        {
            /// <summary>
            /// Listed first, so it is the default value of the enum type.
            /// </summary>
            Unknown,
            DeviceInitStart,
            DeviceInitData,
            DeviceInitEnd
        }
    }
}
