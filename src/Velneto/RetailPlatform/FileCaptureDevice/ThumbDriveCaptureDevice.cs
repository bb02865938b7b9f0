/*
 * Uses a USB monitor COM component to find a removable device on one configured hub and port and
 * expose its drives to the file capture base class. Initialization loads delay, retry, media type
 * and auto-configure settings, then DoInitDevice reports whether a port is configured.
 * Availability checks ask the monitor for the device's interface class and its drives and test
 * each drive for write protection. DeviceArrival hands USB arrivals to a background thread that,
 * when auto-configure is on and no port is set, stores the arriving device's hub and port.
 */
using System;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Logging;

using USBMONITORLib;

namespace Velneto.RetailPlatform.FileCaptureDevice {
    public partial class ThumbDriveCaptureDevice : FileCaptureDevice, IThumbDriveCaptureDevice, IRemovableMedia {
        protected USBMONITORLib.MonitorClass     m_usbMonitor;
        private const int SPDRP_COMPATIBLEIDS = 2;
        private bool                m_autoConfigureEnabled;
        const int DriveType_Removeable = 2;			// Removeable
        const string INPUT_MEDIA_TYPE = "MediaTypeKey";
        private int _deviceAvailableRetries;
        private int _deviceAvailableDelay;
        const uint E_FAIL = (uint) 0x80004005;
        private string _inputMediaType;
        private Thread _DeviceArivalThread;
        private int _port;
        private string _hubDeviceInstance;
        private USB_INTERFACE_CLASS _usbInterfaceClass;

        [DllImport("kernel32.dll")]
        static extern uint QueryDosDevice(string lpDeviceName, IntPtr lpTargetPath, uint ucchMax);

        [DllImport("Kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool GetVolumeInformation(
            string rootPathName,
            IntPtr volumeNameBuffer,
            int volumeNameSize,
            IntPtr volumeSerialNumber,
            IntPtr maximumComponentLength,
            IntPtr fileSystemFlags,
            IntPtr fileSystemNameBuffer,
            int nFileSystemNameSize);

        const int ERROR_WRITE_PROTECT = 0x13; // 19 meaning The media is write protected.

        /// <summary>
        /// Configuration loads only after base initialization succeeds, so a failed base init
        /// leaves delay and retries at 0 and the media type null.
        /// </summary>
        protected override bool DoInitObject() {
            bool retVal = base.DoInitObject();
            if (retVal) {
                LoadConfigurationData();
            }
            return retVal;
        }

        protected override bool DoInitDevice() {
            _deviceHealthy = true;
            _errorCode = DeviceStatusCode.OK;

            _deviceInfo.Clear();
            if (isUSBPortConfigured()) {
                _deviceInfo.Add("CONFIGURED");
            } else {
                _deviceInfo.Add("NOT CONFIGURED");
            }

            foreach (string info in _deviceInfo) {
                this.SendInitDataEvent(info);
            }

            return true;
        }

        protected override void GetDeviceDrives()
        {
            // Reset before each query so a failed or empty lookup leaves no drives from an earlier
            // query.
            _driveList = null;

            if (!isUSBPortConfigured())
                return;

            try
            {
                string UsbHub = m_usbMonitor.UsbHub;
                int UsbPort = m_usbMonitor.UsbPort;
                Array driveArray = m_usbMonitor.GetLogicalDriveStrings(UsbPort, UsbHub);
                if (driveArray != null)
                {
                    for (int i = 0; i < driveArray.Length; i++)
                    {
                        // Each drive string gets a trailing semicolon, so drives E:\ and F:\ give
                        // "E:\;F:\;"; an empty array leaves _driveList null.
                        _driveList += (string)driveArray.GetValue(i) + ";";
                    }
                }
                if (_driveList != null)
                {
                    // When no drives are found the base value becomes "", while the InputDrives
                    // getter still returns the null _driveList, which IsDeviceAvailable reads as
                    // not available.
                    InputDrives = _driveList;
                }
                else
                {
                    InputDrives = "";
                }
            }
            catch (Exception excpt)
            {
                // On a monitor failure the exception is logged, _driveList stays null and
                // InputDrives is not updated.
                String errMsg = "Error USBMonitor threw an exception = ";
                errMsg += excpt.Message;
                _eventLogger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, errMsg);
            }
        }


        public override String GetMediaType()
        {
            return _inputMediaType;
        }

        protected override string GetMediaFormat(char driveLetter)
        {
            return null;
        }

        public override string InputDrives {
            // Every read queries the monitor again through the virtual GetDeviceDrives.
            get {
                GetDeviceDrives();
                return _driveList;
            }
            set {
                base.InputDrives = value;
            }
        }

        public override bool IsMediaLoaded
        {
            get
            {
                return checkForInputMedia();
            }
        }

        public void EnableAutoConfigure()
        {
            m_autoConfigureEnabled = true;
        }

        public void DisableAutoConfigure()
        {
            m_autoConfigureEnabled = false;
        }

        public ThumbDriveAvailabilityCode IsDeviceAvailable(bool retry) {
            if (!retry) {
                return IsDeviceAvailable();
            }

            // The condition runs the body at least once even when _deviceAvailableRetries is 0.
            // Each pass first waits _deviceAvailableDelay ms on an event that is never signalled,
            // a plain delay: 3 retries of 500 ms give up to three checks over about 1.5 seconds.
            // Any exception ends the loop with USB_DEVICE_NOT_AVAILABLE.
            for (int retries = 0; retries == 0 || retries < _deviceAvailableRetries; retries++) {
                try {
                    WaitHandle[] waitHandles = new WaitHandle[1];
                    waitHandles[0] = new AutoResetEvent(false);
                    WaitHandle.WaitAny(waitHandles, _deviceAvailableDelay);

                    ThumbDriveAvailabilityCode ret = IsDeviceAvailable();
                    if (ret != ThumbDriveAvailabilityCode.USB_DEVICE_NOT_AVAILABLE)
                        return ret;
                }
                catch (Exception excpt) {
                    _eventLogger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, "isDeviceAvailable failed: " + excpt.ToString());
                    return ThumbDriveAvailabilityCode.USB_DEVICE_NOT_AVAILABLE;
                }
            }
            return ThumbDriveAvailabilityCode.USB_DEVICE_NOT_AVAILABLE;
        }

        public bool CheckForInputMedia() {
            return checkForInputMedia();
        }

        public void DeviceArrival(string dosDeviceName, int port, string hubDeviceInstance, USB_INTERFACE_CLASS usbInterfaceClass) {

            // The handler thread reads these fields rather than the arguments, so each arrival
            // overwrites what a still-pending handler will see.
            _port = port;
            _hubDeviceInstance = hubDeviceInstance;
            _usbInterfaceClass = usbInterfaceClass;

            _DeviceArivalThread = null;
            ThreadStart WriterStart = new ThreadStart(DeviceArrivalThreadHandler);
            _DeviceArivalThread = new Thread(WriterStart);
            _DeviceArivalThread.Name = "DeviceArivalThread";
            _DeviceArivalThread.Priority = ThreadPriority.Normal;
            _DeviceArivalThread.Start();
        }

        protected void DeviceArrivalThreadHandler() {
            try {
                // check the usb device class: if it is USB_INTERFACE_MASS_STORAGE, and the usb hub & port is empty, then
                // this device is auto-configurable. check whether auto confiture is enabled for this device.

                // sleep for some time before auto configuring
                System.Threading.Thread.Sleep(50);
                
                // Auto-configures only a mass-storage device, with auto-configure enabled, no port
                // configured yet, and a hub instance not containing "ROOT_HUB"; it then stores the
                // hub and port and saves the remove-non-MSD setting through the monitor.
                if (_usbInterfaceClass == USB_INTERFACE_CLASS.USB_INTERFACE_CLASS_MASS_STORAGE &&
                    m_autoConfigureEnabled == true && // true
                    isUSBPortConfigured() == false && // usb monitor configure is false
                    _hubDeviceInstance.IndexOf("ROOT_HUB") == -1)
                {
                    m_usbMonitor.UsbHub = _hubDeviceInstance;
                    m_usbMonitor.UsbPort = _port;

                    m_usbMonitor.RemoveNonUsbMsd = true;
                    m_usbMonitor.SaveRemoveNonUsbMsdSetting();
                }
            } catch (Exception excpt) {
                if (_eventLogger != null) {
                    _eventLogger.LogErr("BACKGROUND THREAD - DeviceArrivalThreadHandler - Exception Thrown: ",
                     Environment.NewLine,
                     excpt);
                }
            }
        }

        protected bool isUSBPortConfigured() {
            // A port counts as configured when reading both UsbHub and UsbPort from the monitor
            // succeeds; the values are discarded, and any exception, including one from a null
            // monitor, means not configured.
            bool port_configured = true;

            try {
                string UsbHub = m_usbMonitor.UsbHub;
                int UsbPort = m_usbMonitor.UsbPort;
            }  catch (Exception) {
                     port_configured = false;
            }

            return port_configured;
        }
        
        /// <summary>
        /// override this method in each VirtualDeviceItem if needed
        /// </summary>
        public virtual void DeviceRemoval(string dosDeviceName, int port, string hubDeviceInstance, USB_INTERFACE_CLASS usbInterfaceClass) {
        }

        protected void LoadConfigurationData() {
            // Missing keys leave delay and retries at 0 and auto-configure off; without
            // PrivateConfigurationKey, media type, delay and retries are not set at all.
            if (this.PrivateConfigurationKey != null) {
                _inputMediaType = Cfg.GetString(this.PrivateConfigurationKey, INPUT_MEDIA_TYPE);
                _deviceAvailableDelay       = Cfg.GetInt(this.PrivateConfigurationKey, "DeviceAvailableDelay", 0);
                _deviceAvailableRetries     = Cfg.GetInt(this.PrivateConfigurationKey, "DeviceAvailableRetries", 0);
            }

            if (this.ValueConfigurationKey != null) {
                m_autoConfigureEnabled = Cfg.GetBool(this.ValueConfigurationKey, "AutoConfigure", false);
            }
        }


        protected virtual ThumbDriveAvailabilityCode IsDeviceAvailable()
        {
	        if (!isUSBPortConfigured())
		        return ThumbDriveAvailabilityCode.USB_DEVICE_NOT_AVAILABLE;

            String deviceInstanceID = null;
            USBMONITORLib.USB_INTERFACE_CLASS interfaceClass = default(USBMONITORLib.USB_INTERFACE_CLASS);

	        try 
	        {
                // Asks the monitor what is on the configured port; a mass-storage device also
                // needs a non-null drive list, which is then checked for write protection before
                // reporting a valid drive, and any other class gives USB_NON_MSD_AVAILABLE.
                m_usbMonitor.GetUsbDeviceInfo(m_usbMonitor.UsbPort, m_usbMonitor.UsbHub, ref deviceInstanceID, ref interfaceClass);

                if (interfaceClass == USB_INTERFACE_CLASS.USB_INTERFACE_CLASS_MASS_STORAGE) 
                {
                    string driveNames = this.InputDrives;
                    if (driveNames == null) 
                    {     
			            return ThumbDriveAvailabilityCode.USB_DEVICE_NOT_AVAILABLE;
                    } 
                    else 
                    {
			            if (this.IsFileSystemReadOnlyNtfs())
				            return ThumbDriveAvailabilityCode.USB_RO_NTFS_MSD_AVAILABLE;
                        return ThumbDriveAvailabilityCode.VALID_USB_MSD_AVAILABLE;
                    }
                }
                else
                    return ThumbDriveAvailabilityCode.USB_NON_MSD_AVAILABLE;
	        } 
            catch (Exception excpt) 
	        {
		        // MSD not available
		        if (!(excpt is COMException && E_FAIL == (uint)((COMException)excpt).ErrorCode))
			        _eventLogger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, "isDeviceAvailable failed: " + excpt.ToString());
	        } 

	        // Reached after an exception: E_FAIL COM errors are read as nothing attached and not
	        // logged, other exceptions are logged, and both end here.
	        return ThumbDriveAvailabilityCode.USB_DEVICE_NOT_AVAILABLE;
        }

        private bool IsFileSystemReadOnlyNtfs() {
            string rootPath; 
            bool retVal = false;

            // Returns true if any entry of _drives fails GetVolumeInformation with
            // ERROR_WRITE_PROTECT; successes and other errors leave the result unchanged. Buffers
            // are zero pointers with zero sizes, so only the call's outcome and last error matter.
            for (int j=0; j < _drives.Count; j++)
            {
                // A null entry yields just DRIVE_PATH_SUFFIX as the path.
                rootPath = _drives[j]?.ToString() + DRIVE_PATH_SUFFIX;
                bool result;
		        int  error; 

                IntPtr intPtr = new System.IntPtr();
                result = GetVolumeInformation(rootPath, intPtr, 0,
                                intPtr, intPtr, intPtr, intPtr, 0);

                error = Marshal.GetLastWin32Error();
                if (! result && error == ERROR_WRITE_PROTECT)
                    retVal = true;
            }
            return retVal;
        }
        
    }
}
