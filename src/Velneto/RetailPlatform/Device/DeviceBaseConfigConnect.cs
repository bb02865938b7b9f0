/*
 * Extends DeviceBase with public access to its protected init results. GetDeviceStatusCode returns
 * the current _errorCode, and DeviceErrorCode reads and writes _errorID, the ID that goes out in
 * the init-end event.
 */
namespace Velneto.RetailPlatform.Device
{
    public abstract class DeviceBaseConfigConnect : DeviceBase, IDeviceBaseConfigConnect
    {
        /// <summary>
        /// Plain storage behind LastDeviceInfo, starting empty.
        /// </summary>
        private string _deviceInfo = "";

        protected DeviceBaseConfigConnect()
        {
        }

        public abstract bool DoInitObject_impl();
        public abstract bool DoInitDevice_impl();
        public DeviceStatusCode GetDeviceStatusCode()
        {
            return base._errorCode;
        }

        public string LastDeviceInfo
        {
            get
            {
                return this._deviceInfo;
            }
            set
            {
                this._deviceInfo = value;
            }
        }

        public string DeviceErrorCode
        {
            get
            {
                return base._errorID;
            }
            set
            {
                base._errorID = value;
            }
        }
    }
}
