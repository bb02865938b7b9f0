using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Configuration;
using System.Runtime.InteropServices;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.CMSSupport;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// Base form for this assembly.  All views where you don't want to 
    /// play the same background bitmap should derive off of this.
    /// </summary>
    [DesignerCategory("Form")]
    public class KioskFormBaseXL 
        : WindowsFormView                       // Required for MVP framework
        , IKioskActionHandler                   // One button to the right action handling.
        , IKioskPreviousHandler                 // Previous button handling.
        , IKioskStartOverHandler                // Start over button handling.
        , IKioskNavigationPanelSettings         // Navigation button settings.  (Visible, Name, etc.)
        , IKioskTimeoutHandler
        , ICoordinateLocalizerParent            // Derived forms do not implement.
        , ICoordinateLocalizer                  // Coordinate localization functionality
        , IKioskQueueManagerButtonSettings
        , IKioskInitializeView                  // Options for initializing the view
        , IKioskViewAutomationData              // Options for view automation
        , IScreenInfoProvider
        , ICartInfoProvider
        , ITipsAudioProvider
    {
        #region Fields
        const string VIEW_STATUS_TEXT = "status:";
        const string VIEW_IDLE_TEXT = "idle";
        const string VIEW_BUSY_TEXT = "busy";

        private TextPictureBox backgroundPanel;
        private ImageBox buttonPlatform;
        private Label _idleIndicator;

        // Data members for implementaiton of IKioskNavigationPanelSettings
        private string _audioKey = null;
        private string _tipsAudioKey = null;
        private bool _debugMode = false;
        private string _previousTextKey;
        private string _startOverTextKey;
        private string _previousBtnKey;
        private string _startOverBtnKey;

        private ToolTip _formToolTips;

        private string _viewAutomationDataFilePath;
        private bool _QAMode;
        private LoggingHelper _logger;
        private bool _viewBusy;
        private string _coordsLang = "";

        [DllImport("kernel32.dll")]
        static extern bool WritePrivateProfileSection(string lpAppName, string lpString, string lpFileName);

        private   Velneto.RetailPlatform.Media.IMediaSupport  mm = MediaSupport.Instance;

        private bool _previousVisible = true;
        private bool _startOverVisible = true;
        private bool _actionEnabled = true;

        private bool m_buttonPlatformVisible = true;
        private bool m_messageVisible = true;
        private bool m_logoVisible = true;
        #endregion

        #region Constructors
        public KioskFormBaseXL()
        {
            InitializeComponent();
        }

        public KioskFormBaseXL(ViewSettings viewSettings)
            : this()
        {
            AudioKey = GetStringFromViewSettings(viewSettings, "AudioKey", _audioKey);
            this.ScreenTitleTextKey = GetStringFromViewSettings(viewSettings, "ScreenTitleTextKey", "");

            this.TipsKey = GetStringFromViewSettings(viewSettings, "MessageTextKey", null);
            if (String.IsNullOrEmpty(TipsKey))
            {
                this.TipsKey = GetStringFromViewSettings(viewSettings, "Instructions", null);
            }

            BackgroundBitmapKey = GetStringFromViewSettings(viewSettings, "BackgroundBitmapKey", backgroundPanel.DatabaseKey);

            _previousVisible = GetBoolFromViewSettings(viewSettings, "PreviousVisible", _previousVisible);
            _startOverVisible = GetBoolFromViewSettings(viewSettings, "StartOverVisible", _startOverVisible);

            _previousTextKey = GetStringFromViewSettings(viewSettings, "PreviousTextKey", _previousTextKey);
            _startOverTextKey = GetStringFromViewSettings(viewSettings, "StartOverTextKey", _startOverTextKey);

            _previousBtnKey = GetStringFromViewSettings(viewSettings, "PreviousBtnKey", _previousBtnKey);
            _startOverBtnKey = GetStringFromViewSettings(viewSettings, "StartOverBtnKey", _startOverBtnKey);

            _actionEnabled = GetBoolFromViewSettings(viewSettings, "CanBeLockedKey", _actionEnabled);

            String qaMode = ConfigurationSettings.AppSettings["QAMode"];
            if (qaMode != null &&
                !qaMode.Equals("") &&
                Boolean.Parse(qaMode))
            {
                _QAMode = true;
            }

            return;
        }
        #endregion
        
        #region Methods

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Eliminated this override to prevent repaint.
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && _formToolTips != null) 
            {
                _formToolTips.RemoveAll();
                _formToolTips.Dispose();
                _formToolTips = null;
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Centralized way to read information from a view settings container.  Handles null and empty string case.
        /// </summary>
        /// <param name="viewSettings">The settings container, from which to read</param>
        /// <param name="attrName">The attribute to read.</param>
        /// <param name="defaultValue">The default to return if the attribute is not present, or is empty.</param>
        /// <returns></returns>
        protected string GetStringFromViewSettings(ViewSettings viewSettings, string attrName, string defaultValue)
        {
            string s = viewSettings.Navigator.GetAttribute(attrName, "");
            if (s != null && s.Length > 0)
            {
                return s;
            }

            return defaultValue;
        }

        /// <summary>
        /// Centralized way to read information from a view settings container.  Handles null and empty string case.
        /// </summary>
        /// <param name="viewSettings">The settings container, from which to read</param>
        /// <param name="attrName">The attribute to read.</param>
        /// <param name="defaultValue">The default to return if the attribute is not present, or is empty.</param>
        /// <returns></returns>
        protected bool GetBoolFromViewSettings(ViewSettings viewSettings, string attrName, bool defaultValue)
        {
            string s = viewSettings.Navigator.GetAttribute(attrName, "");
            if (s != null && s.Length > 0)
            {
                return Boolean.Parse(s);
            }

            return defaultValue;
        }

        /// <summary>
        /// Centralized way to read information from a view settings container.  Handles null and empty string case.
        /// </summary>
        /// <param name="viewSettings">The settings container, from which to read</param>
        /// <param name="attrName">The attribute to read.</param>
        /// <param name="defaultValue">The default to return if the attribute is not present, or is empty.</param>
        /// <returns></returns>
        protected int GetIntFromViewSettings(ViewSettings viewSettings, string attrName, int defaultValue)
        {
            string s = viewSettings.Navigator.GetAttribute(attrName, "");
            if (s != null && s.Length > 0)
            {
                return Int32.Parse(s);
            }

            return defaultValue;
        }

        /// <summary>
        /// Centralized way to read information from a view settings container.  Handles null and empty string case.
        /// </summary>
        /// <param name="viewSettings">The settings container, from which to read</param>
        /// <param name="attrName">The attribute to read.</param>
        /// <param name="defaultValue">The default to return if the attribute is not present, or is empty.</param>
        /// <returns></returns>
        protected float GetFloatFromViewSettings(ViewSettings viewSettings, string attrName, float defaultValue)
        {
            string s = viewSettings.Navigator.GetAttribute(attrName, "");
            if (s != null && s.Length > 0)
            {
                return float.Parse(s);
            }

            return defaultValue;
        }

        /// <summary>
        /// Perform initialization by overriding this method instead of the IKioskInitializeView implementation.
        /// </summary>
        /// <returns>ViewChange uri used by IKioskInitializeView implementation.</returns>
        public virtual ViewChange InitializeKioskFormView()
        {
            return ViewChange.NoViewChange;
        }

        private void InitializeComponent()
        {
            this.backgroundPanel = new Velneto.RetailPlatform.Gui.WinForm.TextPictureBox();
            this.buttonPlatform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this._idleIndicator = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).BeginInit();
            this.SuspendLayout();
            // 
            // backgroundPanel
            // 
            this.backgroundPanel.DatabaseKey = "KioskFormBase.Background";
            this.backgroundPanel.Location = new System.Drawing.Point(0, 0);
            this.backgroundPanel.Name = "backgroundPanel";
            this.backgroundPanel.Size = new System.Drawing.Size(1920, 1080);
            this.backgroundPanel.TabIndex = 0;
            this.backgroundPanel.TabStop = false;
            // 
            // buttonPlatform
            // 
            this.buttonPlatform.DatabaseKey = "KioskFormBase.ButtonPlatform";
            this.buttonPlatform.Location = new System.Drawing.Point(1469, 89);
            this.buttonPlatform.Name = "buttonPlatform";
            this.buttonPlatform.Size = new System.Drawing.Size(451, 991);
            this.buttonPlatform.TabIndex = 6;
            this.buttonPlatform.TabStop = false;
            // 
            // _idleIndicator
            // 
            this._idleIndicator.Location = new System.Drawing.Point(-1, -1);
            this._idleIndicator.Name = "_idleIndicator";
            this._idleIndicator.Size = new System.Drawing.Size(1, 1);
            this._idleIndicator.TabIndex = 7;
            this._idleIndicator.Text = VIEW_IDLE_TEXT;
            // 
            // KioskFormBaseXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.buttonPlatform);
            this.Controls.Add(this.backgroundPanel);
            this.Controls.Add(this._idleIndicator);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximumSize = new System.Drawing.Size(1920, 1080);
            this.MinimumSize = new System.Drawing.Size(1024, 768);
            this.Name = "KioskFormBaseXL";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "KioskFormBaseXL";
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Properties
        [Category("Kiosk.Message")]
        [DefaultValue(null)]
        protected virtual string AudioKey
        {
            get { return _audioKey; }
            set { _audioKey = value; }
        }

        /// <summary>
        /// Change the image on the textbox at the bottom of the screen.
        /// </summary>
        [Browsable(false)]
        protected string MessageBitmapKey
        {
            set { ; /*no message bitmap now*/ }
        }

        [DefaultValue("MessagE")]
        [Category("Kiosk.Message")]
        public string MessageText
        {
            get { return TipsText; }
            set { TipsText = value; }
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Kiosk.Message")]
        [DefaultValue(null)]
        public string MessageTextKey
        {
            get { return TipsKey; }
            set { TipsKey = value; }
        }

        /// <summary>
        /// Change the image used for the background of the screen.
        /// </summary>
        [Browsable(false)]
        protected string BackgroundBitmapKey
        {
            set 
            {
                backgroundPanel.DatabaseKey = value;
            }
        }

        /// <summary>
        /// Indicates whether this is a debug- or QA-mode build of software.
        /// </summary>
        [Browsable(false)]
        public bool DebugMode
        {
            get { return _debugMode; }
            set { _debugMode = value; }
        }

        /// <summary>
        /// Change the image used in the upper-left corner of the screen.
        /// </summary>
        [Browsable(false)]
        protected string LogoBitmapKey
        {
            set { ; /* No Logo bitmap now */ }
        }

        /// <summary>
        /// Turns the buttons or the whole button area on or off.
        /// </summary>
        [DefaultValue(true)]
        public bool ButtonPlatformVisible
        {
            get { return m_buttonPlatformVisible; }
            set
            {
                buttonPlatform.Visible = m_buttonPlatformVisible = value;
                if (buttonPlatform.Visible)
                    buttonPlatform.BringToFront();
            }
        }

        /// <summary>
        /// Set to false if the message bar at the bottom of the screen
        /// is not visible.
        /// </summary>
        [DefaultValue(true)]
        [Category("Kiosk.Message")]
        public bool MessageVisible
        {
            get { return false; /*No message text for now*/ }
            set { ; }
        }

        /// <summary>
        /// Set to false if the logo at the top of the screen is not visible.
        /// </summary>
        [DefaultValue(true)]
        [Category("Kiosk.Misc")]
        public bool LogoVisible
        {
            get { return false; /*No Logo for now*/ }
            set { ; }
        }

        /// <summary>
        /// Call this method to add a label to the screen.  It will
        /// NOT be on the list for localization.
        /// </summary>
        [Category("Kiosk.Misc")]
        [CLSCompliant(false)]  // There shouldn't be a need to call this from another library
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TextPictureBoxLabelCollection Labels
        {
            get { return backgroundPanel.Labels; }
        }
        
        /// <summary>
        /// This option is used by derived forms to determine whether things like dialog boxes can be
        /// posted.
        /// </summary>
        [CLSCompliant(false)]  // There shouldn't be a need to call this from another library
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool OkayToPostDialog
        {
            get {
                bool okay = true;
                KioskFormContainer kfc = Form.ActiveForm as KioskFormContainer;
                KioskPanelBase kpb = Form.ActiveForm as KioskPanelBase;
                if (kfc == null && kpb == null) 
                {
                    okay = false;
                }
                return okay;
            }
        }
        #endregion
        #region IKioskActionHandler Members

        public virtual void HandleAction()
        {
            IKioskActionHandler tk = Controller as IKioskActionHandler;
            if (tk != null)
            {
                tk.HandleAction();
            }
        }

        #endregion

        #region IKioskTimeoutHandler
        public virtual void HandleTimeout()
        {
            if (!OkayToPostDialog)
            {
                return;
            }

            LaunchTimeoutDialog();
        }

        protected virtual void LaunchTimeoutDialog()
        {
            // Put up an autodismissing dialog box that
            // tells the user something.

            KioskMessageBoxXL KioskMessageBoxXL = new KioskMessageBoxXL();
            KioskMessageBoxXL.TextColor = System.Drawing.Color.White;
            KioskMessageBoxXL.LabelDatabaseKeys = "TOD_CONTINUE,TOD_CANCEL_JOB";
            KioskMessageBoxXL.ButtonDatabaseKeys = "Dialog.Button.Continue,Dialog.Button.Cancel";
            KioskMessageBoxXL.MessageDatabaseKey = "TOD_MESSAGE";

            KioskMessageBoxXL.BackgroundDatabaseKey = "Dialog.Background.Question";
            KioskMessageBoxXL.AutoDismissSeconds = 120;
            KioskMessageBoxXL.AutoDismissButtonIndex = 1;
            KioskMessageBoxXL.ShowDialog();

            if ( KioskMessageBoxXL.ButtonPressed == -1 )
            {
                TimeoutDialogTimedOut();
            }
            else if ( KioskMessageBoxXL.ButtonPressed == 1 )
            {
                TimeoutDialogStartOver();
            }
            else
            {
                TimeoutDialogContinueWorking();
            }
        }

        public virtual void TimeoutDialogTimedOut()
        {
            if (Controller is IKioskTimeoutHandler)
            {
                ((IKioskTimeoutHandler)Controller).HandleTimeout();
            }
        }

        /// <summary>
        /// This method is called when the user indicates that they want to
        /// start over from the timeout dialog.
        /// </summary>
        public virtual void TimeoutDialogStartOver()
        {
            if (Controller is IKioskStartOverHandler)
            {
                ((IKioskStartOverHandler)Controller).HandleStartOver();
            }
        }

        public virtual void TimeoutDialogContinueWorking()
        {
            return;
        }
        #endregion

        #region IKioskPreviousHandler Members

        public virtual void HandlePrevious()
        {
            if (!VerifyPrevious())
            {
                return;
            }

            if (Controller is IKioskPreviousHandler)
            {
                ((IKioskPreviousHandler)Controller).HandlePrevious();
            }

            return;
        }

        #endregion

        #region IKioskStartOverHandler Members

        public virtual bool HandleStartOver()
        {
            if (!VerifyStartOver())
            {
                return false;
            }

            if (Controller is IKioskStartOverHandler)
            {
                return ((IKioskStartOverHandler)Controller).HandleStartOver();
            }

            return false;
        }

        #endregion

        #region Verification methods
        /// <summary>
        /// Verification for Start Over
        /// </summary>
        /// <returns></returns>
        protected virtual bool VerifyStartOver()
        {
            // By default Start Over Verify so the user will be prompted with a dialog to check if they want to Start Over.
            // The derived Setup Menus will not Start Over Verify since the user will be prompted when cancel is selected.
            // 
            // Launch a dialog to double-check that the user really
            // wants to start over.

            KioskMessageBoxXL startOverDialog = new KioskMessageBoxXL();
            startOverDialog.TextColor = System.Drawing.Color.White;
            startOverDialog.LabelDatabaseKeys = "START_OVER_YES,START_OVER_NO";
            startOverDialog.ButtonDatabaseKeys = "Dialog.Button.Yes,Dialog.Button.No";
            startOverDialog.MessageDatabaseKey = "START_OVER_MESSAGE";
            startOverDialog.BackgroundDatabaseKey = "Dialog.Background.Question";

            startOverDialog.ShowDialog();

            return (startOverDialog.ButtonPressed != 1);
        }

        protected virtual bool VerifyPrevious()
        {
            // By default Previous is not Verified.
            return true;
        }

        #endregion

        #region Play Audio

        public virtual void PlayAudio()
        {
            this.BeginInvoke(new EventHandler(this.PlayAudioHandler), new Object[] { this, null });
        }

        public virtual void PlayTipsAudio()
        {
            this.BeginInvoke(new EventHandler(this.PlayAudioHandler), new Object[] { this, new AudioEventArgs() { AudioKey = this.TipsAudioKey } });
        }

        /// <summary>
        /// A way to post audio playback to the message queue so that it doesn't hold up
        /// any time-sensitive activity.
        /// </summary>
        private void PlayAudioHandler(object sender, EventArgs args)
        {
            string useAudioKey = AudioKey; 
            // if we have EventArgs, and they are AudioEventArgs (my own), parameter-ized up the audio key to use.
            if (args != null && args is AudioEventArgs)
            {
                useAudioKey = ((AudioEventArgs)args).AudioKey;
            }

            if (useAudioKey != null)
            {
                // Use the media support singleton class to fetch the audio and
                // play it back.
                mm.PlayAudio(useAudioKey, AudioCategory.Voice);
            }
        }

        #endregion

        /// <summary>
        /// Sets the controls on the container in a workflow apropriate manner
        /// </summary>
        protected virtual void ConfigureContainerGuiElements()
        {
            // If no view navigator, return.
            if (Navigator == null)
                return;
            
            // If catastrophe occurs and no acceptable view manager is present, return.
            IKpkViewManager vm = Navigator.ViewManager as IKpkViewManager;
            if (vm == null)
            {
                (Navigator.ViewManager as KioskFormViewManager)?.ConfigureContainerGuiElements();   // in a classic container
                return;
            }
                        
            // Get the container for the test workflow.
            IKpkFormContainer fc = vm.GetFormContainer(TaskId) as IKpkFormContainer;

            // If no container, return.
            if (fc != null) {
                // Otherwise, configure GUI elements per this condition's needs.
                fc.ConfigureContainerGuiElements();
            }
        }

        #region IKioskFormIdentity members
        public bool IsActiveForm
        {
            get
            {
                bool returnValue = false;

                if (Controller == null) {
                    returnValue = false;
                } else {
                    Guid taskId = Controller.State.TaskId;
                    KioskFormViewManager viewManager = Navigator.ViewManager as KioskFormViewManager;
                    if (viewManager != null) {
                        returnValue = viewManager.ViewIsCurrentView(taskId, this);
                    }
                }

                return returnValue;
            }
        }

        #endregion
        #region IKioskToolTip members

        protected void SetToolTipText(Control control, string text)
        {
            ToolTipInstance.SetToolTip(control, text);
        }
        
        protected void SetToolTipTextKey(Control control, string databaseKey)
        {
            string text = mm.GetTextString(databaseKey);
            ToolTipInstance.SetToolTip(control, text);
        }

        protected void RemoveToolTip(Control control)
        {
            ToolTipInstance.SetToolTip(control, null);
        }

        protected void RemoveAllToolTips()
        {
            ToolTipInstance.RemoveAll();
        }

        protected Color ToolTipForeColor
        {
            set { ToolTipInstance.ForeColor = value; }
        }

        protected Color ToolTipBackColor
        {
            set { ToolTipInstance.BackColor = value; }
        }

        protected bool ToolTipsActive
        {
            get { return ToolTipInstance.Active; }
            set { ToolTipInstance.Active = value; }
        }

        private ToolTip ToolTipInstance
        {
            get
            {
                if (_formToolTips == null)
                {
                    _formToolTips = new ToolTip();
                    _formToolTips.ForeColor = mm.GetColor("ToolTip.Foreground", this.ForeColor);
                    _formToolTips.BackColor = mm.GetColor("ToolTip.Background", this.BackColor);
                }

                return _formToolTips;
            }
        }

        #endregion
        #region IKioskNavigationPanelSettings members

        public virtual bool PreviousVisible
        {
            get
            {
                return _previousVisible;
            }
        }

        public virtual bool StartOverVisible
        {
            get
            {
                return _startOverVisible;
            }
        }

        public virtual string PreviousTextKey
        {
            get
            {
                return _previousTextKey;
            }
        }

        public virtual string StartOverTextKey
        {
            get
            {
                return _startOverTextKey;
            }
        }

        public virtual string PreviousBtnKey
        {
            get
            {
                return _previousBtnKey;
            }
        }

        public virtual string StartOverBtnKey
        {
            get
            {
                return _startOverBtnKey;
            }
        }

        public virtual bool ActionEnabled
        {
            get
            {
                return _actionEnabled;
            }
            set
            {
                _actionEnabled = value;
            }
        }

        #endregion

        #region ICoordinateLocalizer Members

        public string LocalizedCoordsLanguage
        {
            get { return _coordsLang; }
            set { _coordsLang = value; }
        }

        public string CoordinateLocalizationName
        {
            get { return this.Name; }
        }

        public virtual void LocalizeCoords()
        {
            if (LocalizedCoordsLanguage.Equals(Languages.Current))
                return;

            CoordHelper.LocalizeCoords(LocalizationID, "backgroundPanel", backgroundPanel);
            CoordHelper.LocalizeCoords(LocalizationID, "buttonPlatform", buttonPlatform);
        }

        protected virtual string LocalizationID { get { return "KioskFormBaseXL"; } }

        #endregion
        #region IKioskQueueManagerButtonSettings Members

        public virtual bool QueueManagerButtonVisible
        {
            get { return true; }
        }

        public virtual bool QueueManagerButtonVisibleWhenIdle
        {
            get { return false; }
        }
        #endregion

        #region IKioskViewAutomationData Members

        public virtual void CacheViewAutomationData(String identifier,
                                                    object[] keys,
                                                    object[] values)
        {
            if (!_QAMode)
            {
                return;
            }

            // Make sure we have the same number of keys as values
            if (keys.Length != values.Length)
            {
                throw new Exception("CacheViewAutomationData - Number of keys does not match the number of values");
            }

            // If the path to the automation data file has not been loaded
            if (_viewAutomationDataFilePath == null)
            {
                // Load it
                _viewAutomationDataFilePath = PathAccessor.GetPath("automation-data");

                try
                {
                    // For now, just verify all that path is valid
                    // and create the enclosing directory if it doesn't exist

                    String fileName = System.IO.Path.GetFileName(_viewAutomationDataFilePath);
                    if (fileName == null || fileName.Length <= 0)
                    {
                        Logger.LogErr("CacheViewAutomationData - path to the automation data file contains no file name, path = " + _viewAutomationDataFilePath);
                        return;
                    }

                    String directoryPath = System.IO.Path.GetDirectoryName(_viewAutomationDataFilePath);
                    if (!System.IO.Directory.Exists(directoryPath))
                    {
                        System.IO.Directory.CreateDirectory(directoryPath);
                    }
                }
                catch (Exception e)
                {
                    Logger.LogErr("CacheViewAutomationData - Exception setting up automation file with path = " + _viewAutomationDataFilePath + ", exception message = " + e.ToString());

                    // Give up, someone got the automation file path setup incorrectly
                    // Not going to treat this as a fatal error
                    return;
                }
            }

            // Finally, write the data into the file
            bool result = false;

            try
            {
                String keyValue, keyValueList=null;
                for(int i=0; i<keys.Length; i++)
                {
                    keyValue = keys[i].ToString();
                    keyValue+= "=";
                    keyValue+= values[i].ToString();
                    keyValue+= (char)0;
                    keyValueList += keyValue;
                }
                keyValueList += (char)0;

                result = WritePrivateProfileSection(identifier, keyValueList, _viewAutomationDataFilePath);
            }
            catch (Exception e)
            {
                result = false;
                Logger.LogErr("CacheViewAutomationData - Exception calling WritePrivateProfileSection API, message = " + e.ToString());
                // Eat the exception, probably file is in use by someone else.
            }

            if (result)
            {
                Logger.LogInfo("CacheViewAutomationData - Wrote automation data for identifier = " + identifier + 
                                " to file with name = " + _viewAutomationDataFilePath);
            }
            else
            {
                Logger.LogErr("CacheViewAutomationData - result from WritePrivateProfileSection call indicates a failure to write automation data for identifier = " + identifier +
                                " to file with name = " + _viewAutomationDataFilePath);
            }
        }

        public virtual void ClearViewAutomationData()
        {
            if (!_QAMode || _viewAutomationDataFilePath == null)
            {
                return;
            }

            try
            {
                if (System.IO.File.Exists(_viewAutomationDataFilePath))
                {
                    System.IO.File.Delete(_viewAutomationDataFilePath);
                }

                _viewAutomationDataFilePath = null;
            }
            catch (Exception e)
            {
                Logger.LogErr("ClearViewAutomationData - Exception deleting the automation file with path = " + _viewAutomationDataFilePath + ", exception message = " + e.ToString());

                // Eat the exception, file could be open by someone else.
            }
        }
        #endregion

        public bool ViewBusy
        {
            get { return _viewBusy; }
            set
            {
                _viewBusy = value;
                if (_viewBusy)
                    _idleIndicator.Text = VIEW_STATUS_TEXT + VIEW_BUSY_TEXT;
                else
                    _idleIndicator.Text = VIEW_STATUS_TEXT + VIEW_IDLE_TEXT;
            }
        }

        private LoggingHelper Logger
        {
            get
            {
                if (_logger == null)
                    _logger = new LoggingHelper(this.Text);
                return _logger;
            }
        }

        #region IScreenInfoProvider
        public virtual bool HasTips
        {
            get
            {
                bool hasTips = true;
                if (String.IsNullOrEmpty(TipsKey) && string.IsNullOrEmpty(TipsText)) { hasTips = false; }
                
                return hasTips;
            }
        }

        public Action ShowTipsAction
        {
            get { return () => this.HandleShowTips(); }
        }

        public string ScreenTitleTextKey { get; set; }
        #endregion

        #region Misc protected helper methods
        protected virtual void HandleShowTips()
        {
            if (!OkayToPostDialog)
            {
                return;
            }

            // Put up an autodismissing dialog box that
            // tells the user some tips on this screen...

            KioskMessageBoxXL KioskMessageBoxXL       = new KioskMessageBoxXL();
            KioskMessageBoxXL.TextColor               = System.Drawing.Color.White;
            KioskMessageBoxXL.LabelDatabaseKeys       = "Common.OK";
            KioskMessageBoxXL.ButtonDatabaseKeys      = "Dialog.Button.Continue";
            if (!String.IsNullOrEmpty(TipsText))
            {
                KioskMessageBoxXL.MessageDatabaseKey  = this.TipsText;
            }
            else
            {
                KioskMessageBoxXL.MessageDatabaseKey = this.TipsKey;
            }
            KioskMessageBoxXL.BackgroundDatabaseKey   = "Dialog.Background.Info";
            KioskMessageBoxXL.AutoDismissSeconds      = 30;
            KioskMessageBoxXL.AutoDismissButtonIndex  = -1;
            KioskMessageBoxXL.Owner                   = this;
            this.PlayTipsAudio();
            KioskMessageBoxXL.ShowDialog();
        }

        private string TipsKey { get; set; }
        private string TipsText { get; set; }
        #endregion
        #region CartInfoProvider
        public virtual bool CartEnabled
        {
            get { return true; }
        }

        public virtual bool CartVisible
        {
            get { return true; }
        }

        public virtual string CartText
        {
            get { return null; }
        }

        public virtual Action CartClickAction
        {
            get { return null; }
        }
        #endregion
        #region Header buttons
        /// <summary>Whether the container shows its header over the form (a form that draws its own header says no).</summary>
        public virtual bool ShowHeader
        {
            get { return true; }
        }

        /// <summary>What the price list button does (IPriceListInfoProvider), null: nothing.</summary>
        public virtual Action PriceListAction
        {
            get { return null; }
        }

        /// <summary>What the clerk assist button does (IClerkAssistProvider), null: nothing.</summary>
        public virtual Action ClerkAssistAction
        {
            get { return null; }
        }
        #endregion
        #region ITipsAudioKeyProvider
        public virtual string TipsAudioKey
        {
            get
            {
                if(string.IsNullOrWhiteSpace(_tipsAudioKey))
                    return AudioKey;
                return _tipsAudioKey;
            }
            set { _tipsAudioKey = value; }
        }
        #endregion
    }
}
