/*
 * Runs an instructions view for a removable-media capture device and can advance on its own when
 * media is inserted. ValidateInputDevice picks the device from the task session and has to set it
 * before EnteringForm whenever detection is allowed. EnteringForm resets the one-shot action gate
 * and starts detection through the first media detection device found at construction. A detection
 * event and the user's own actions compete for PermissionToHandleAction; the first to read it
 * wins, and later ones are ignored until EnteringForm runs again. Text, audio and video prompts
 * come from navigator attributes whose names are built from the device type.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Device.IPR;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.PM.Views.Instructions
{
    class FileReinsertInputInstructionsController : Microsoft.ApplicationBlocks.UIProcess.KioskFormController, FormFileInputDeviceInstructions.IController
    {
        #region IController Members

        public event WaitForMediaAvailableBegin_Handler WaitForMediaAvailableBegin;
        public event WaitForMediaAvailableEnd_Handler WaitForMediaAvailableEnd;
        public event MediaNotAvailable_Handler MediaNotAvailable;

        #endregion

        /// <summary>
        /// Reading PermissionToHandleAction consumes the one-shot gate, so a second action, timeout
        /// or start-over in the same entry is ignored. Storing "false" under "media-auto-detect"
        /// keeps StartMediaDetection from restarting detection on later entries that use this
        /// State.
        /// </summary>
        public override void HandleAction()
        {
            if (PermissionToHandleAction == false)
            {
                return;
            }

            State["media-auto-detect"] = "false";

            // After a detection event, navigation goes straight to ActionNavigateValue instead of
            // through the base handling.
            if (_mediaDetected == true)
            {
                Navigate(ActionNavigateValue);
            }
	        else
	        {
                base.HandleAction();
            }
        }

        public override void HandlePrevious()
        {
            if (PermissionToHandleAction == true)
            {
                base.HandlePrevious();
            }
        }

        public override void HandleTimeout()
        {
            if (PermissionToHandleAction == true)
            {
                base.HandleTimeout();
            }
        }

        /// <summary>
        /// Returns false when the gate has already been taken.
        /// </summary>
        public override bool HandleStartOver()
        {
            if (PermissionToHandleAction == true)
            {
                return base.HandleStartOver();
            }

            return false;
        }

        /// <summary>
        /// Stops detection and detaches the handler, so no detection event reaches this controller
        /// after the view is removed.
        /// </summary>
        public void KioskViewRemoved()
        {
            StopMediaDetection();
        }

        #region Private/Protected
        private LoggingHelper _log = new LoggingHelper("FileReinsertInputInstructionsController");
        /// <summary>
        /// Guards _actionHandled, so that when a detection event and a user action race, only one
        /// of them is granted permission.
        /// </summary>
        private object _actionHandledLock = new Object();

        /// <summary>
        /// Takes the first registered IMediaDetectionDevice. An empty list throws on index 0 and,
        /// like any other failure, leaves _mediaDetection null, which disables detection.
        /// </summary>
        public FileReinsertInputInstructionsController( Microsoft.ApplicationBlocks.UIProcess.Navigator navigator)
            : base( navigator)
        {
            try
            {
            	IDevice[] devices = DeviceManager.Instance.GetDevices(typeof(IMediaDetectionDevice));
            	_mediaDetection = (IMediaDetectionDevice)devices[0];
            }
            catch(Exception)
            {
                _log.LogWarn("Failed to retrieve media detection device");
                _mediaDetection = null;
            }
        }

        /// <summary>
        /// Clears the gate and the detection flag for a new entry before starting detection. The
        /// view settings and input device must already be in place, because StartMediaDetection
        /// reads both.
        /// </summary>
        public virtual void EnteringForm()
        {
            State["media-auto-detected"] = "false";
            _actionHandled = false;
            _mediaDetected = false;

            StartMediaDetection();
        }

        public virtual bool DisplayForm
        {
            get
            {
                return true;
            }
        }

        public virtual void NavigateToNextView()
        {
            Navigate("continue");
        }

        /// <summary>
        /// Goes back without passing through the one-shot gate, unlike HandlePrevious.
        /// </summary>
        public void NavigatePrevious()
        {
            base.HandlePrevious();
        }


        /// <summary>
        /// Reads "current-capture-device" from the session, falling back to
        /// "last-selected-capture-device" and writing it back as current. Only a device
        /// implementing IRemovableMedia is accepted; otherwise false is returned and
        /// _currentInputDevice keeps its earlier value. Expects the task session and its
        /// "session-state" table to exist.
        /// </summary>
        public virtual bool ValidateInputDevice()
        {
            bool deviceFound = false;

            ISession taskSession = SessionManager.Instance.GetTaskSession(State.TaskId);
            System.Collections.Hashtable sessionState = (System.Collections.Hashtable)taskSession.GetBusinessObject("session-state");

            string strDeviceName = (string)sessionState["current-capture-device"];
            
            if (string.IsNullOrEmpty(strDeviceName) && sessionState.ContainsKey("last-selected-capture-device"))
            {
                strDeviceName = (string)sessionState["last-selected-capture-device"];
                sessionState["current-capture-device"] = strDeviceName;
            }
            
            if (strDeviceName != null && strDeviceName != "")
            {
                Object  device = DeviceManager.Instance.GetDevice(strDeviceName);
                if (device != null && device is IRemovableMedia)
                {
                    _currentInputDevice = device as IDevice;	
                    deviceFound = true;
                }
            }

            return deviceFound;
        }

        public virtual ViewSettings vs
        {
            get
            {
                return mViewSettings;
            }
            set
            {
                mViewSettings = value;
            }
        }

        /// <summary>
        /// Each prompt reads a navigator attribute named after the device type, e.g. a
        /// CdRomCaptureDevice gives "CD_Instructions"; without view settings the result is empty.
        /// </summary>
        public virtual string InstuctionsText
        {
            get
            {
                if (mViewSettings == null)
                    return string.Empty;

                return mViewSettings.Navigator.GetAttribute(InstructionsTextKey, string.Empty);
            }
        }

        public virtual string InstuctionsAudio
        {
            get
            {
                if (mViewSettings == null)
                    return string.Empty;

                return mViewSettings.Navigator.GetAttribute(AudioKey, string.Empty);
            }
        }

        public virtual string InstuctionsVideo
        {
            get
            {
                if (mViewSettings == null)
                    return string.Empty;

                return mViewSettings.Navigator.GetAttribute(VideoKey, string.Empty);
            }
        }

        /// <summary>
        /// The button key and label use fixed attribute names rather than device-specific ones.
        /// </summary>
        public virtual string BrowseButton
        {
            get
            {
                if (mViewSettings == null)
                    return string.Empty;

                return mViewSettings.Navigator.GetAttribute("ButtonKey", string.Empty);
            }
        }

        public virtual string BrowseLabel
        {
            get
            {
                if (mViewSettings == null)
                    return string.Empty;

                return mViewSettings.Navigator.GetAttribute("ButtonLabel", string.Empty);
            }
        }

        /// <summary>
        /// Only the exact strings "false" or "False" turn this off; "FALSE", an empty value or a
        /// missing attribute keep it true.
        /// </summary>
        public virtual bool ShowVerifyStartOver
        {
            get
            {
                //Default to true so if we forget, things will have the same behavior
                if (mViewSettings == null)
                {
                    return true;
                }
                string val = mViewSettings.Navigator.GetAttribute("VerifyStartOver", string.Empty);
                if (val != null)
                {
                    if (val.Equals("false") == true || val.Equals("False") == true)
                    {
                        return false;
                    }
                }
                //Default to true so if we mess up, things will have the same behavior
                return true;
            }
        }

        protected void SendWaitForMediaAvailableBegin()
        {
            if (WaitForMediaAvailableBegin != null)
            {
              WaitForMediaAvailableBegin();
            }
        }

        protected void SendWaitForMediaAvailableEnd()
        {
            if (WaitForMediaAvailableEnd != null)
            {
              WaitForMediaAvailableEnd();
            }
        }

        protected void SendMediaNotAvailable(string tag)
        {
            if (MediaNotAvailable != null)
            {
                MediaNotAvailable(tag);
            }
        }

        /// <summary>
        /// Detection starts only when three conditions hold. State must not hold "false" (in any
        /// case) under "media-auto-detect", the view's AllowMediaDetection attribute must be "true"
        /// in any case, and a detection device must exist. It watches the current input device by
        /// name.
        /// </summary>
        private void StartMediaDetection()
        {
            if (State.Contains("media-auto-detect") == true)
            {
                string detect = State["media-auto-detect"] as string;
                if (detect != null && detect.ToLower() == "false")
                {
                    return;
                }
            }

            string allowDetection = mViewSettings.Navigator.GetAttribute("AllowMediaDetection", String.Empty);
		    if (allowDetection != null && allowDetection.ToLower() == "true" && _mediaDetection != null)
		    {
                string name = _currentInputDevice.DeviceName;
                _mediaDetection.StartMediaDetection(null, name);

                IMediaDetectEvents events = _mediaDetection as IMediaDetectEvents;
                events.MediaDetectedEvent += new MediaDetectedEventHandler(events_MediaDetectedEvent);
            }
        }

        private void StopMediaDetection()
        {
            if (_mediaDetection == null)
            {
                return;
            }

            IMediaDetectEvents events = _mediaDetection as IMediaDetectEvents;
            // Removing a new delegate instance still detaches the earlier one, because delegates
            // compare equal by target and method.
            events.MediaDetectedEvent -= new MediaDetectedEventHandler(events_MediaDetectedEvent);
            _mediaDetection.StopMediaDetection();
        }
	
        /// <summary>
        /// Sets _mediaDetected before HandleAction, so the action navigates directly. It stops
        /// detection first, which unsubscribes the handler before navigation.
        /// </summary>
        protected void events_MediaDetectedEvent()
        {
            _log.LogInfo("Media detected");
            _mediaDetected = true;
            StopMediaDetection();

            //navigate
            HandleAction();
        }

        /// <summary>
        /// protects against multiple navigation attempts
        ///  TRUE == permission to perform action
        ///  FALSE== action already handled by another sender
        /// </summary>
        bool PermissionToHandleAction
        {
            // Reading this property has a side effect: the first read after EnteringForm returns
            // true and claims the action, and every later read returns false.
            get
            {
                lock (_actionHandledLock)
                {
                    if (true == _actionHandled)
                    {
                        return false;
                    }
                    
                    _actionHandled = true;
                    return true;
                }
            }
        }

        /// <summary>
        /// Audio prompt key by device type, e.g. a thumb drive gives "USB_AudioKey". The checks run
        /// in order, so a device matching several types takes the first match.
        /// </summary>
        private string AudioKey
        {
            get
            {
                string audiokey = "";

                if (_currentInputDevice != null)
                {
                    if (_currentInputDevice is Velneto.RetailPlatform.FileCaptureDevice.ICameraCardCaptureDevice)
                    {
                        audiokey = CAMCARDPREFIX + AUDIOKEYNAME;
                    }
                    else if (_currentInputDevice is Velneto.RetailPlatform.FileCaptureDevice.CdRomCaptureDevice)
                    {
                        audiokey = CDPREFIX + AUDIOKEYNAME;
                    }
                    else if (_currentInputDevice is Velneto.RetailPlatform.FileCaptureDevice.FloppyCaptureDevice)
                    {
                        audiokey = FLOPPYPREFIX + AUDIOKEYNAME;
                    }
                    else if (_currentInputDevice is Velneto.RetailPlatform.FileCaptureDevice.IThumbDriveCaptureDevice)
                    {
                        audiokey = USBPREFIX + AUDIOKEYNAME;
                    }
                    else
                    {
                        audiokey = CAMCARDPREFIX + VIDEOKEYNAME;
                    }
                }
                return audiokey;
            }
        }

        private string InstructionsTextKey
        {
            get
            {
                string textkey = "";

                if (_currentInputDevice != null)
                {
                    if (_currentInputDevice is Velneto.RetailPlatform.FileCaptureDevice.ICameraCardCaptureDevice)
                    {
                        textkey = CAMCARDPREFIX + INSTRUCTIONSKEYNAME;
                    }
                    else if (_currentInputDevice is Velneto.RetailPlatform.FileCaptureDevice.CdRomCaptureDevice)
                    {
                        textkey = CDPREFIX + INSTRUCTIONSKEYNAME;
                    }
                    else if (_currentInputDevice is Velneto.RetailPlatform.FileCaptureDevice.FloppyCaptureDevice)
                    {
                        textkey = FLOPPYPREFIX + INSTRUCTIONSKEYNAME;
                    }
                    else if (_currentInputDevice is Velneto.RetailPlatform.FileCaptureDevice.IThumbDriveCaptureDevice)
                    {
                        textkey = USBPREFIX + INSTRUCTIONSKEYNAME;
                    }
                    else
                    {
                        textkey = CAMCARDPREFIX + VIDEOKEYNAME;
                    }
                }
                return textkey;
            }
        }

        /// <summary>
        /// Unrecognised device types fall back to "CamCard_VideoKey", and no device gives an empty
        /// key.
        /// </summary>
        private string VideoKey
        {
            get
            {
                string vidkey = "";

                if (_currentInputDevice != null)
                {
                    if (_currentInputDevice is Velneto.RetailPlatform.FileCaptureDevice.ICameraCardCaptureDevice)
                    {
                        vidkey = CAMCARDPREFIX + VIDEOKEYNAME;
                    }
                    else if (_currentInputDevice is Velneto.RetailPlatform.FileCaptureDevice.CdRomCaptureDevice)
                    {
                        vidkey = CDPREFIX + VIDEOKEYNAME;
                    }
                    else if (_currentInputDevice is Velneto.RetailPlatform.FileCaptureDevice.FloppyCaptureDevice)
                    {
                        vidkey = FLOPPYPREFIX + VIDEOKEYNAME;
                    }
                    else if (_currentInputDevice is Velneto.RetailPlatform.FileCaptureDevice.IThumbDriveCaptureDevice)
                    {
                        vidkey = USBPREFIX + VIDEOKEYNAME;
                    }
                    else
                    {
                        vidkey = CAMCARDPREFIX + VIDEOKEYNAME;
                    }
                }
                return vidkey;
            }
        }

        private ViewSettings mViewSettings = null;

        private IMediaDetectionDevice _mediaDetection;
        private IDevice _currentInputDevice;
        /// <summary>
        /// Set by PermissionToHandleAction and cleared only by EnteringForm.
        /// </summary>
        private bool _actionHandled;
        private bool _mediaDetected;

        const string CAMCARDPREFIX = "CamCard_";
        const string CDPREFIX = "CD_";
        const string FLOPPYPREFIX = "Floppy_";
        const string USBPREFIX = "USB_";
        const string AUDIOKEYNAME = "AudioKey";
        const string INSTRUCTIONSKEYNAME = "Instructions";
        const string VIDEOKEYNAME = "VideoKey";

        #endregion
    }
}
