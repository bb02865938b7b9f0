namespace Velneto.PM.GUIComponents
{
    using System;
    using System.Resources;
    using System.Windows.Forms;
    using Microsoft.ApplicationBlocks.UIProcess;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.DeviceManager;
    using Velneto.PM.Common.Session;
    using Velneto.PM.MediaRemoval;
    using Velneto.PM.AppObjects;
    using Velneto.RetailPlatform.Device;
    using System.Collections;

    /// <summary>
    /// Base form class for all PKS application forms.  The purpose of this class is to provide a common set of features
    /// to all application forms.
    /// </summary>
    public class KpkFormBase : KioskFormBase, IKioskViewTransition
    {
        public interface IController
        {
            Microsoft.ApplicationBlocks.UIProcess.ViewSettings vs { set; }

            event KpkFormBase.MediaDetection MediaDetected;
        }

        static LoggingHelper _log = new LoggingHelper("KpkFormBase");

        #region Private Member Delegates

        private delegate bool DialogPoster(string deviceName);
        private delegate void MediaInsertedDelegate();
        private delegate void MediaFoundDelegate();

        #endregion Private Member Delegates

        #region Public Member Delegates

        public delegate void MediaDetection();

        #endregion Publix Member Delegates

        #region Private Member Variables

        // timers
        private System.Timers.Timer _checkForMediaTimer;
        private ViewSettings _viewSettings;
        // flags
        private bool _forceStartOver;
        private bool _mediaRemovedDialogUp; // if true, OK to display anything over the MediaRemovedDialog
        private MediaRemovedDialog MyForm;
        // data
        private int _interval = 3000;

        #endregion Private Member Variables

        #region Constructors

        /// <summary>
        /// Blank constructor.
        /// </summary>
        public KpkFormBase()
            : base()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="viewSettings">You gotta gets these if you is in the machine</param>
        public KpkFormBase(ViewSettings viewSettings)
            : base(viewSettings)
        {
            this._viewSettings = viewSettings;
        }

        #endregion Constructors

        #region Private Member Methods

        private void InitializeComponent()
        {
        }

        #endregion Private Member Methods

        #region Private Properties

        /// <summary>
        /// Convenient way to get at our controller
        /// </summary>
        private IController MyController
        {
            get
            {
                return Controller as IController;
            }
        }

        #endregion Private Properties

        #region Public Properties

        /// <summary>
        /// The number of milliseconds to wait before going to the media removed situation.
        /// </summary>
        public int Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }

        /// <summary>
        /// Tells whether MediaRemoved dialog is up or not
        /// </summary>
        public bool MediaRemovedDialogUp
        {
            get { return _mediaRemovedDialogUp; }
            private set { _mediaRemovedDialogUp = value; }
        }

        /// <summary>
        /// Handle media removal properly
        /// </summary>
        public bool ForceStartOver
        {
            get { return _forceStartOver; }
            set { _forceStartOver = value; }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Uses default interval
        /// </summary>
        protected virtual void StartCheckingForMediaGone()
        {
            StartCheckingForMediaGone(_interval);
        }

        /// <summary>
        /// Start the timer that checks for possible media removal after the interval
        /// </summary>
        protected virtual void StartCheckingForMediaGone(int interval)
        {
            string logtag = GetType().FullName;

            if (!IsActiveForm)
            {
                _log.LogErr(logtag + " attempting to start checking for media gone, but is not active form!");
                return;
            }

            _log.LogInfo(logtag + ": start checking for media gone");

            // create a new timer
            _checkForMediaTimer = new System.Timers.Timer();

            // set the interval
            _checkForMediaTimer.AutoReset = false;
            _checkForMediaTimer.Interval = interval;

            // make sure this is removed before being added
            _checkForMediaTimer.Elapsed -= new System.Timers.ElapsedEventHandler(_checkForMediaTimer_Elapsed);
            _checkForMediaTimer.Elapsed += new System.Timers.ElapsedEventHandler(_checkForMediaTimer_Elapsed);

            // start the timer
            _checkForMediaTimer.Start();
        }

        /// <summary>
        /// Stop the media detection timer, as well as the subscription to media detection events
        /// </summary>
        protected virtual void StopCheckingForMediaGone()
        {
            string logtag = GetType().FullName;

            _log.LogInfo(logtag + ": stop checking for media gone");

            if (_checkForMediaTimer != null)
            {
                _checkForMediaTimer.Elapsed -= new System.Timers.ElapsedEventHandler(_checkForMediaTimer_Elapsed);
                _checkForMediaTimer.Stop();
                _checkForMediaTimer.Dispose();
                _checkForMediaTimer = null;
            }

            try
            {
                MyController.MediaDetected -= new MediaDetection(MyController_MediaDetected);
            }
            catch (System.Exception)
            {
                // Ignore
            }
        }

        /// <summary>
        /// Handles the case when our customers snatch the card from under the kiosk
        /// </summary>
        protected virtual void _checkForMediaTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (MediaRemovalSupport.MediaIsGone(this.Navigator.CurrentState))
            {
                string logtag = GetType().FullName;

                _log.LogWarn(logtag + ": premature media removal detected");

                MediaRemovalSupport.StopCopyingFiles(Navigator.CurrentState);
                StopCheckingForMediaGone();
                ConnectEvents();

                string currentDevice;
                ISession taskSession = SessionManager.Instance.GetTaskSession(Navigator.CurrentState.TaskId);

                if (taskSession == null)
                {
                    currentDevice = "CAMERACARDREADERDEVICE";
                }
                else
                {
                    Hashtable htb = (Hashtable)taskSession.GetBusinessObject("session-state");
                    currentDevice = htb["current-capture-device"].ToString();
                }

                _mediaRemovedDialogUp = true; // don't cover a message box up with this timer firing again
                try
                {
                    MediaRemoved();
                }
                catch (System.Exception ex)
                {
                    _log.LogErr("_checkForMediaTimer_Elapsed: MediaRemoved() threw exception, continuing anyway\n{0}", ex.ToString());
                }

                try
                {
                    if (PostMediaRemovedDialog(currentDevice))
                    {
                        StartCheckingForMediaGone();
                    }
                }
                catch (System.Exception ex)
                {
                    _log.LogErr("_checkForMediaTimer_Elapsed: exception after MediaRemoved() returned\n{0}", ex.ToString());
                }

                _mediaRemovedDialogUp = false;
                MediaRemovalSupport.ResumeCopyingFiles(Navigator.CurrentState);
            }
            else
            {
                // start back up, let's check again later
                if (_checkForMediaTimer != null)
                {
                    _checkForMediaTimer.Interval = 3000;
                    _checkForMediaTimer.Start();
                }
            }
        }

        private string MediaRemovedMessageKey
        {
            get
            {
                switch (DeviceManager.CurrentCaptureDevice)
                {
                    case "USBREADERDEVICE": return "MediaRemoved.USB";
                    case "CAMERACARDREADERDEVICE": return "MediaRemoved.CamCard";
                    case "CDROMREADERDEVICE": return "MediaRemoved.CD";
                }
                return ("MediaRemoved.Generic");
            }
        }

        private bool PostMediaRemovedDialog(string currentDevice)
        {
            if (!IsActiveForm)
            {
                return (false); // we've been torn down so give up here
            }

            if (InvokeRequired)
            {
                DialogPoster pd = new DialogPoster(PostMediaRemovedDialog);
                object res = Invoke(pd, new object[] { currentDevice }); // always and only the display thread can cause more UI
                return ((bool)res);
            }
            else
            {
                try
                {
                    MyForm = new MediaRemovedDialog(this._viewSettings, currentDevice);
                    MyForm.ButtonDatabaseKeys = "KpkFormBase.MediaRemovedDialog.StartOver";
                    MyForm.LabelDatabaseKeys = "ICE_BTN_STARTOVER";
                    MyForm.AutoDismissButtonIndex = 0;
                    MyForm.AutoDismissSeconds = 60;
                    MyForm.MessageDatabaseKey = MediaRemovedMessageKey;
                    MyForm.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    MyForm.Owner = this;
                    MyForm.StartPosition = FormStartPosition.CenterScreen;
                    MyForm.ShowDialog();
                    switch (MyForm.ButtonPressed)
                    {
                        case 0:
                            ForceStartOver = true;
                            return (MediaRemovedTimedOut());
                        case 1:
                            return (MediaRemovedRetry());
                    }
                }
                catch (System.Exception e)
                {
                    _log.LogErr("PostMediaRemovedDialog: exception\n{0}", e.ToString());
                }
            }

            return (true);
        }

        #region Detach/Attach Events
        /// <summary>
        /// Unsubscribe PKS to media detection events device
        /// </summary>
        public void DisconnectEvents()
        {
            IMediaDetectEvents md = (IMediaDetectEvents)DeviceManager.Instance.GetDevice("MEDIADETECTIONDEVICE");
            if (md != null)
            {
                md.MediaDetectedEvent -= new MediaDetectedEventHandler(MediaDetected);
            }
        }

        /// <summary>
        /// Subscribe to media detection events
        /// </summary>
        public void ConnectEvents()
        {
            IMediaDetectEvents md = (IMediaDetectEvents)DeviceManager.Instance.GetDevice("MEDIADETECTIONDEVICE");
            if (md != null)
            {
                md.MediaDetectedEvent += new MediaDetectedEventHandler(MediaDetected);

                IMediaDetectionDevice mediaDetect = (IMediaDetectionDevice)md;
                if (mediaDetect != null)
                {
                    string deviceStarter = "USBREADERDEVICE,CDROMREADERDEVICE,CAMERACARDREADERDEVICE";
                    DeviceHelper devHelper = new DeviceHelper();
                    string[] possibleDevices = deviceStarter.Split(',');
                    string[] available = devHelper.DeviceAvailable(possibleDevices);
                    string avail = string.Join(",", available);
                    try
                    {
                        mediaDetect.StopMediaDetection();
                    }
                    catch (System.Exception)
                    {
                        _log.LogErr("Trying to stop media detection before we start again, caught exception");
                    }

                    mediaDetect.StartMediaDetection(null, avail);
                }
            }
        }
        #endregion Detach/Attach Events

        /// <summary>
        /// this is the delegate for MediaDetected
        /// </summary>
        public void MediaDetected()
        {
            MediaFoundDelegate mrr = new MediaFoundDelegate(MediaFound);
            BeginInvoke(mrr);
        }

        private void MediaFound()
        {
            // unsubscribe from media detection on PKS
            DisconnectEvents();

            MediaInsertedDelegate mrr = new MediaInsertedDelegate(MediaInserted);
            BeginInvoke(mrr);
        }

        private void MediaInserted()
        {
            // if the user hasn't pushed anything and the form is visible
            if (MyForm != null && MyForm.Visible)
            {
                string masterPwd = string.Empty;
                string currentDevice = DeviceManager.CurrentCaptureDevice;

                // check to see if this is the first device inserted
                ISession taskSession = SessionManager.Instance.GetTaskSession(Navigator.CurrentState.TaskId);
                Hashtable htb = null;
                if (taskSession != null)
                {
                    htb = (Hashtable)taskSession.GetBusinessObject("session-state");
                }

                if (htb != null && htb.ContainsKey("first-device"))
                {
                    masterPwd = (string)htb["first-device"];
                    if (currentDevice == masterPwd)
                    {
                        // force the start over
                        MyForm.ButtonPressed = 1;
                        MyForm.StopMediaDetection();
                        MyForm.Hide();
                        MyForm.Dispose();
                    }
                }
            }

            DisconnectEvents();
        }

        /// <summary>
        /// Re-attempt to perform the action.  Returns true if we cannot continue because
        /// the unexpected happened
        /// </summary>
        protected virtual bool MediaRemovedRetry()
        {
            return (true);
        }

        protected virtual void MediaRemoved()
        {
        }

        /// <summary>
        /// Press and cancel go to same place, perhaps a dialog asking "are you sure" later
        /// but for now VerifyStartOver will return true and user will get started over
        /// </summary>
        protected virtual bool MediaRemovedCanceled()
        {
            if (IsActiveForm)
            {
                _log.LogInfo(GetType().Name + " navigating with media-removed");
                _forceStartOver = true;
                HandleStartOver();
            }
            else
            {
                _log.LogWarn(GetType().Name + " called MediaRemovedCanceled but is not active form");
            }
            // doesn't have anything to do with timeout, but cancel=timeout in PKS
            return (false); // cannot retry
        }

        /// <summary>
        /// Override base measure to proceed regardless because we are in media-removed situation
        /// </summary>
        /// <returns></returns>
        protected override bool VerifyStartOver()
        {
            if (_forceStartOver)
            {
                return (true);
            }
            return (base.VerifyStartOver());
        }

        /// <summary>
        /// Press and cancel go to same place, perhaps a dialog asking "are you sure" later
        /// but for now VerifyStartOver will return true and user will get started over
        /// </summary>
        protected virtual bool MediaRemovedTimedOut()
        {
            if (IsActiveForm)
            {
                _log.LogInfo(GetType().Name + " navigating with media-removed-timeout");
                DisconnectEvents();
                HandleStartOver();
            }
            else
            {
                _log.LogWarn(GetType().Name + " called MediaRemovedTimedOut but is not active form");
            }
            return (false); // cannot retry
        }

        #endregion Public Methods

        #region IKioskViewTransition Interface

        public virtual void KioskViewActivated()
        {
            MyController.MediaDetected += new MediaDetection(MyController_MediaDetected);
        }

        public virtual void KioskViewRemoved()
        {
            // stop checking for media removal
            StopCheckingForMediaGone();
        }
               #endregion

        public virtual void MyController_MediaDetected()
        {
            MediaRemovedRetry();
        }
    }
}
