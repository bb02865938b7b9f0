/*
 * Carries one device-initialization update: its stage is fixed when the args are built, while the
 * display text, error code and show flags are filled in afterwards through setters. A receiver
 * reads EventType first and then whichever other fields it needs.
 */
using System;

namespace Velneto.PM.Views.MainScreen
{
    public class DeviceInitEventArgs : EventArgs
    {
        public enum DeviceInitEventType
        {
            DeviceInitStarted,
            DeviceInitComplete,
            DeviceInitProcessingComplete,
            DeviceInitProcessingStarted,
            // the XL health checks' spellings (195 FormHealthChecksXL), as the classic screen names its handlers
            InputDeviceSetupStarted = DeviceInitProcessingStarted,
            InputDeviceInitDone = DeviceInitComplete,
            InputDeviceSetupComplete = DeviceInitProcessingComplete
        }

        /// <summary>
        /// Has no setter, so the stage cannot change after construction.
        /// </summary>
        private DeviceInitEventType mEventType;

        
        //Display Text Only
        private string mDeviceNameText;

        //Display
        private string mDeviceInitStatus;
        private string mDeviceInitInfo;

        //Display and Value
        private int mDeviceInitErrorCode;
        private bool mShowDevice;
        private bool mShowHelp;


        /// <summary>
        /// Only the stage is set here; the text fields stay null and the flags stay false until
        /// assigned.
        /// </summary>
        public DeviceInitEventArgs(DeviceInitEventType eventType )
        {
            mEventType = eventType;      
        }

        #region Properties
        
        public DeviceInitEventType EventType
        {
            get { return mEventType; }
        }


        public string DeviceNameText
        {
            get { return mDeviceNameText; }
            set { mDeviceNameText = value; }
        }

        public string DeviceInitStatus
        {
            get { return mDeviceInitStatus; }
            set { mDeviceInitStatus = value; }
        }

        public string DeviceInitInfo
        {
            get { return mDeviceInitInfo; }
            set { mDeviceInitInfo = value; }
        }


        public int ErrorCode
        {
            get { return mDeviceInitErrorCode; }
            set { mDeviceInitErrorCode = value; }
        }

        public bool ShowDevice
        {
            get { return mShowDevice; }
            set { mShowDevice = value; }
        }


        public bool ShowHelp
        {
            get { return mShowHelp; }
            set { mShowHelp = value; }
        }

        /// <summary>
        /// Defaults to false, like the other flags.
        /// </summary>
        public bool TakenOfflineByOperator { get; set; }

        #endregion Properties
        
    }
}
