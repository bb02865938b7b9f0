using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.WebBrowser;
using System.Linq;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.WebApp
{
    public enum CDStatus
    {
        Undefined = 0,
        DriveReady = 1,
        BlankCD = 2,
        NoFilesOnCD = 3,
        DataCorruption = 4,
        NoCDPresent = 5
    }
    
    public interface IMessageBoxXL
    {
        MessageBoxXL.MessageBoxConfiguration Configuration { set; }
        int? SelectedButton { get; set; }

        void ShowDialogXL(System.Windows.Forms.IWin32Window Owner);
    }

    public delegate void MediaFoundHandler();
    public delegate void ProgressS3FailureHandler(object controller, ProgressS3FailureArgs failureInfo);
    public delegate void ProgressS3Handler(object controller, ProgressS3FailureArgs progressInfo);
    public delegate void ProgressS3RestartHandler(object controller, EventArgs nullArgs);
    public interface IProgressS3Controller
    {
        event ProgressS3Handler OnS3Progress;
        event ProgressS3FailureHandler OnS3ProgressFailure;
        event ProgressS3RestartHandler OnS3ProgressRestart;
        void DoBegin();
        void DoEnd(bool bFailure);
        void DoS3Cancel();
        void OpenCDDrawer();
        bool ShowProgressBar();
        bool ShowMessage();
        bool ShowFailure();
        string ProgressContext { get; }
        void SetViewSettings(ViewSettings settings);
        ViewChange InitializeKioskFormView();
    }

    /// <summary>
    /// This form is the CE/XL equivalent of webapp host. It lets the controllers control it the
    /// same way as the on-the-platform version (unlike the WebViewForm).
    /// </summary>
    public class WebAppFormXL : WebLoginFormXL
    {
        private System.ComponentModel.IContainer components;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel _cancel;
        private System.Windows.Forms.Timer DelayTimer;

        public WebAppFormXL()
        {
            // This constructor will never actually be called (since the Webapp is created
            // programmatically and doesn't allow for a no-args ctor, and the UI Process
            // requires one.
            
            // Here just to make the designer work.

            InitializeComponent();

            // We don't want the platform button
            ButtonPlatformVisible = false;
        }

        public WebAppFormXL(Microsoft.ApplicationBlocks.UIProcess.ViewSettings settings)
            : base(settings)
        {
            InitializeComponent();

            // We don't want the platform button
            ButtonPlatformVisible = false;

            // SingleKaas Kiosk Restart no longer needed, hide cancel button and keyboard
            if (SingleKaasAppHelper.Instance.IsSingleKaasKiosk)
            {
                _cancel.Visible = false;
                _keyboardToggle.Visible = false;
                _keyboardToggleLabel.Visible = false;
            }

            // Handle SingleKaas Kiosk Restart if Webapp controller
            if (settings != null &&
                !String.IsNullOrEmpty(settings.Controller) &&
                settings.Controller.Contains("WebAppHostController") &&
                SingleKaasAppHelper.Instance.IsSingleKaasKiosk &&
                !SingleKaasAppHelper.Instance.KaasAppInitialStartedOver)
            {
                if (DelayTimer == null)
                {
                    DelayTimer = new System.Windows.Forms.Timer();
                }

                if (DelayTimer != null)
                {
                    DelayTimer.Tick += KaasAppInitialRestart;
                    DelayTimer.Interval = 10000;
                    DelayTimer.Enabled = true;
                    DelayTimer.Start();
                }
            }
        }

        private void KaasAppInitialRestart(Object myObject, EventArgs myEventArgs)
        {
            try
            {
                DelayTimer.Tick -= KaasAppInitialRestart;
                DelayTimer.Stop();
                DelayTimer.Enabled = false;
                DelayTimer = null;

                if (!SingleKaasAppHelper.Instance.KaasAppInitialStartedOver)
                {
                    IKioskStartOverHandler kioskStartOverHandler = Controller as IKioskStartOverHandler;
                    if (kioskStartOverHandler != null)
                    {
                        kioskStartOverHandler.HandleStartOver();
                    }

                    SingleKaasAppHelper.Instance.KaasAppInitialStartedOver = true;
                }
            }
            catch (Exception)
            { }
        }

        public override bool PreviousVisible
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Handles the Click Event for the Cancel button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void _cancel_Click(object sender, EventArgs e)
        {
            bool showKeyboard = _model.ShowKeyboard;

            // Hide the keybaord first since we're doing an immediate logout
            if (showKeyboard)
            {
                _model.ShowKeyboard = false;
                HideKeyboard();
            }

            bool bHandleStartOverCalled = HandleStartOver();            
            if (showKeyboard && !bHandleStartOverCalled)
            {
                _model.ShowKeyboard = true;
                ShowKeyboard();
            }
        }

        /// <summary>
        /// Overridable method to update a kiosk messagebox dialog based on props passed in.  In CEXL, the
        /// dialog can be either a WinForm messagebox, or a CefSharp "messagebox" browser window.
        /// </summary>
        /// <param name="dialog"></param>
        /// <param name="dialogId"></param>
        /// <param name="getProperties"></param>
        public override void UpdateKioskMessageBox(object dialog, int dialogId, Func<DialogProperties> getProperties)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<object, int, Func<DialogProperties>>(UpdateKioskMessageBox), dialog, dialogId, getProperties);
                return;
            }

            MessageBoxXL messageBox = dialog as MessageBoxXL;
            if (messageBox == null)
            {
                //not for us
                return;
            }

            DialogProperties props = getProperties();

            if (props == null || dialogId != props.DialogID)
            {
                //DialogProperties may be no longer valid (or not yet valid)
                return;
            }

            messageBox.Configuration = DialogPropertiesToMessageBoxConfiguration(props);
        }

        /// <summary>
        /// Helper function to convert props into a CEXL messagebox configuration object.
        /// Note this mapping is basic - for example, it does not support a messsagebox with mix of with/without button graphics.
        /// </summary>
        /// <param name="props"></param>
        protected MessageBoxXL.MessageBoxConfiguration DialogPropertiesToMessageBoxConfiguration(DialogProperties props)
        {
            MessageBoxXL.MessageBoxConfiguration config = new MessageBoxXL.MessageBoxConfiguration();
            config.Message = new MessageBoxXL.MessageBoxTextConfiguration() { TextKey = props.MessageTextKey };

            //default to information, but caller can overwrite as needed
            config.Type = MessageBoxXL.MessageBoxConfiguration.MessageBoxType.Information;

            if (props.CsvButtonTextKeys != null && props.CsvButtonGraphicKeys != null)
            {
                char[] separators = { ',' };

                string[] buttonTextKeys = props.CsvButtonTextKeys.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                if (0 < buttonTextKeys.Count())
                {
                    config.Buttons = props.CsvButtonGraphicKeys.Split(separators, StringSplitOptions.RemoveEmptyEntries).
                        Select((item, index) => new MessageBoxXL.MessageBoxButtonConfiguration()
                        {
                            GraphicKey = item,
                            Label = new MessageBoxXL.MessageBoxTextConfiguration() { TextKey = buttonTextKeys[index] }
                        });
                }
            }

            return config;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (DelayTimer != null)
                {
                    DelayTimer.Tick -= KaasAppInitialRestart;
                    DelayTimer.Stop();
                    DelayTimer.Enabled = false;
                    DelayTimer.Dispose();
                    DelayTimer = null;
                }
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._cancel = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            ((System.ComponentModel.ISupportInitialize)(this._keyboardToggle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._zoomIn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._zoomOut)).BeginInit();
            this._keyboardHost.SuspendLayout();
            this.SuspendLayout();
            // 
            // _keyboardToggle
            // 
            this._keyboardToggle.Location = new System.Drawing.Point(1740, 422);
            // 
            // _keyboardToggleLabel
            // 
            this._keyboardToggleLabel.Location = new System.Drawing.Point(1668, 514);
            // 
            // _zoomIn
            // 
            this._zoomIn.Visible = false;
            // 
            // _zoomOut
            // 
            this._zoomOut.Visible = false;
            // 
            // _zoomLabel
            // 
            this._zoomLabel.Visible = false;
            // 
            // _keyboard
            // 
            this._keyboard.IsReturnVisible = true;
            // 
            // _browser
            // 
            this._browser.Location = new System.Drawing.Point(42, 133);
            this._browser.Size = new System.Drawing.Size(1628, 903);
            // 
            // _cancel
            // 
            this._cancel.ButtonSize = new System.Drawing.Size(128, 128);
            this._cancel.Checked = false;
            this._cancel.DatabaseKey = "FormWebAppHost.Cancel";
            this._cancel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
            this._cancel.Hilighted = false;
            this._cancel.IdentifierForControl = null;
            this._cancel.Location = new System.Drawing.Point(1706, 100);
            this._cancel.Name = "_cancel";
            this._cancel.SecureLogging = false;
            this._cancel.Size = new System.Drawing.Size(179, 191);
            this._cancel.StaticContentControl = true;
            this._cancel.TabIndex = 10;
            this._cancel.Text = null;
            this._cancel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this._cancel.TextAlignLocked = false;
            this._cancel.TextColorKey = "Form.BigButtonLabel";
            this._cancel.TextDatabaseKey = "Common.Cancel";
            this._cancel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
            this._cancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._cancel.TextMargin = 0;
            this._cancel.TextOpacity = ((byte)(255));
            this._cancel.TextTrimming = System.Drawing.StringTrimming.Word;
            this._cancel.TextUseParentText = false;
            this._cancel.Trimming = System.Drawing.StringTrimming.Word;
            this._cancel.Click += new System.EventHandler(this._cancel_Click);
            // 
            // WebAppFormXL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this._cancel);
            this.Name = "WebAppFormXL";
            this.Text = "WebAppFormXL";
            this.Controls.SetChildIndex(this._keyboardToggle, 0);
            this.Controls.SetChildIndex(this._keyboardToggleLabel, 0);
            this.Controls.SetChildIndex(this._zoomLabel, 0);
            this.Controls.SetChildIndex(this._zoomIn, 0);
            this.Controls.SetChildIndex(this._zoomOut, 0);
            this.Controls.SetChildIndex(this._browser, 0);
            this.Controls.SetChildIndex(this._keyboardHost, 0);
            this.Controls.SetChildIndex(this._cancel, 0);
            ((System.ComponentModel.ISupportInitialize)(this._keyboardToggle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._zoomIn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._zoomOut)).EndInit();
            this._keyboardHost.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
    }
}
