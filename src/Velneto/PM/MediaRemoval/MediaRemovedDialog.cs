/*
 * A kiosk message box that appears when media is removed. The constructor picks the message from
 * the current capture device and sets an auto-dismiss timeout that answers with the TimedOut
 * index. It also keeps the named input device if that device is a file capture device, and takes
 * the first media detection device. StartMediaDetection and StopMediaDetection add and remove a
 * detection handler around that device, and the handler only logs.
 */
using System;

using System.Resources;
using System.Drawing;
using System.ComponentModel;

using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.MediaRemoval
{
    public class MediaRemovedDialog :KioskMessageBox
    {
        private readonly LoggingHelper _log = new LoggingHelper("MediaRemovedDialog");
        public const int RetryButton = 1;
        /// <summary>
        /// Button index reported when the AutoDismissSeconds timer expires, since the constructor
        /// assigns it as AutoDismissButtonIndex.
        /// </summary>
        public const int TimedOut = 0;

        private IMediaDetectionDevice _mediaDetection = null;
        private IDevice _currentInputDevice;

        private System.ComponentModel.Container components = null;

        #region Constructors/Destructor

        public MediaRemovedDialog(ViewSettings parentForm, string currentDevice):base(parentForm)
        {
            // This must run before the key is assigned below, because it sets MessageDatabaseKey
            // to the generic key, which the constructor then overrides.
            InitializeComponent();

            // set the message database key
            MessageDatabaseKey = MediaRemovedMessageKey;

            // how long to keep it alive
            AutoDismissSeconds = Cfg.GetInt("AttractLoop\\DialogTimeouts", "MediaRemovedDialog", 60);

            // what button to press if the timeout happens
            AutoDismissButtonIndex = TimedOut;

            // set up media sense
            if ( currentDevice != null && currentDevice != "")
            {
                object obj = DeviceManager.Instance.GetDevice(currentDevice);
                // Any other device type leaves _currentInputDevice null, so StartMediaDetection
                // returns without starting anything.
                if ((obj != null) &&
                    (obj is IFileCaptureDevice))
                {
                    _currentInputDevice = obj as IDevice;
                }
            }
            // Any exception, including an empty device array making devices[0] throw, is caught
            // and logged here, leaving _mediaDetection null. When several devices are returned,
            // only the first is used.
            try
            {
                IDevice[] devices = DeviceManager.Instance.GetDevices(typeof(IMediaDetectionDevice));
                _mediaDetection = (IMediaDetectionDevice)devices[0];
            }
            catch (Exception)
            {
                _log.LogWarn("Failed to retrieve media detection device");
                _mediaDetection = null;
            }
        }
        /// <summary>
        /// The key comes from the static DeviceManager.CurrentCaptureDevice, not the constructor's
        /// argument. A null or unlisted name falls to the default, giving MediaRemoved.Generic.
        /// </summary>
        private String MediaRemovedMessageKey
        {
            get
            {
                switch(DeviceManager.CurrentCaptureDevice)
                {
                    case "USBREADERDEVICE":
                        return ("MediaRemoved.USB");
                    case "CAMERACARDREADERDEVICE":
                        return ("MediaRemoved.CamCard");
                    case "CDROMREADERDEVICE":
                        return ("MediaRemoved.CD");
                    default: 
                        return ("MediaRemoved.Generic");
                }
            }
        }

        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #endregion

        #region Auto-generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // messageLabel
            // 
            this.messageLabel.DatabaseKey = "";
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Text = "";
            this.messageLabel.TextDatabaseKey = "";
            // 
            // MediaRemovedDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackgroundDatabaseKey = "Common.DialogBackground";
            this.ButtonDatabaseKeys = "MediaRemoved.Retry, MediaRemoved.Cancel";
            this.ClientSize = new System.Drawing.Size(624, 416);
            this.LabelDatabaseKeys = "MediaRemoved.Retry, MediaRemoved.Cancel";
            this.Location = new System.Drawing.Point(0, 0);
            this.MessageDatabaseKey = "MediaRemoved.Generic";
            this.MessageText = "";
            this.Name = "MediaRemovedDialog";
            this.Text = "MediaRemovedDialog";
            this.ResumeLayout(false);

        }
        #endregion

        public void StartMediaDetection()
        {
            if (_currentInputDevice == null)
            {
                return;
            }
            string sourcePath = _currentInputDevice.DeviceName;

            // The input device's name is passed as the source path to watch.
            _mediaDetection.StartMediaDetection(null, sourcePath);
            IMediaDetectEvents events = _mediaDetection as IMediaDetectEvents;
            events.MediaDetectedEvent += new MediaDetectedEventHandler(events_MediaDetectedEvent);
        }

        public void StopMediaDetection()
        {
            IMediaDetectEvents events = _mediaDetection as IMediaDetectEvents;
            // Removing a freshly built delegate still works, because delegates compare equal by
            // target and method, so this detaches the handler added in StartMediaDetection.
            events.MediaDetectedEvent -= new MediaDetectedEventHandler(events_MediaDetectedEvent);

            _mediaDetection.StopMediaDetection();
        }

        /// <summary>
        /// Detection is only logged; the dialog is not closed here.
        /// </summary>
        protected void events_MediaDetectedEvent()
        {
            _log.LogInfo("Media detected - Media Removed Dialog");
        }
    }
}
