/*
 * Drives a kiosk screen that prepares, previews and orders copies of a DVD, with the work itself
 * done by a controller reached through MyController. On activation the form subscribes to the
 * controller's events and hands it the picture box's window handle. If preview images are still
 * being made, it waits and counts images; otherwise it starts analysis, which reports progress in
 * percent. Completion of analysis shows the preview and enables Play. While
 * _subsamplingOrAnalyzing is set, navigation is refused with a dialog and ViewBusy is raised.
 * Controller events are marshalled onto the UI thread before they touch controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.PM.GUIComponentsXL;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.RBMSupport;

namespace Velneto.PM.Views.Output
{
	/// <summary>
	/// This is the DVD Preview 
	/// </summary>
	public partial class FormPreviewDVDXL : BralarenFormBaseXL, IKioskViewTransition, IKioskActionSettings, IKioskTimeoutHandler
	{
		private System.ComponentModel.Container components = null;
        private LoggingHelper _logger = null;
        private ImageBox previewBackground;
        private ImageButton quantityDownBtn;
        private ImageButton quantityUpBtn;
        private TransparentLabel DVDcopiesLabel;
        private KioskTrackBar volumeTracker;
        private TransparentLabel volumeLabel;
        private PictureBox moviePreviewer;
        private System.Windows.Forms.ProgressBar progressBar;
        private TransparentLabel progressLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TextField quantityValue;
        private ImageBox moviePlatform;
        private ImageButtonWithLabel playBtn;
        private ImageButtonWithLabel stopBtn;
        /// <summary>
        /// Set on every activation, and cleared when analysis completes or BeginAnalysis throws; it
        /// gates HandleAction, HandlePrevious, HandleStartOver and ViewBusy.
        /// </summary>
        bool _subsamplingOrAnalyzing = false;
        #region Controller
        DummyController _dummy;
        /// <summary>
        /// With no base controller and DebugMode on, one DummyController is created lazily and
        /// reused; otherwise the base controller is cast with "as", so a controller lacking
        /// FormPreviewDVD.IController yields null.
        /// </summary>
        private FormPreviewDVD.IController MyController
        {
            get
            {
                if (base.Controller == null && this.DebugMode)
                {
                    if (_dummy == null)
                        _dummy = new DummyController(null);
                    return _dummy;
                }

                return base.Controller as FormPreviewDVD.IController;
            }
        }
        #endregion

        /// <summary>
        /// Upper bound for the copy count, reloaded from DVDMaxQuantity on each activation.
        /// </summary>
        private int _maxQuantity = 1;

		public FormPreviewDVDXL(ViewSettings viewSettings) : base(viewSettings)
		{
            InitializeComponent();
            _logger = new LoggingHelper("FormPreviewDVD");
        }

        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                if (components != null) 
                {
                    components.Dispose();
                }
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.previewBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.quantityDownBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.quantityUpBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.DVDcopiesLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.volumeTracker = new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBar();
            this.volumeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.moviePreviewer = new System.Windows.Forms.PictureBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.progressLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.quantityValue = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.moviePlatform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.playBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.stopBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            ((System.ComponentModel.ISupportInitialize)(this.moviePreviewer)).BeginInit();
            this.SuspendLayout();
            // 
            // previewBackground
            // 
            this.previewBackground.DatabaseKey = "FormPreviewDVD.PreviewBackground";
            this.previewBackground.IdentifierForControl = "FormPreviewDVD.PreviewBackground";
            this.previewBackground.Location = new System.Drawing.Point(381, 245);
            this.previewBackground.Name = "previewBackground";
            this.previewBackground.Size = new System.Drawing.Size(720, 540);
            this.previewBackground.StaticContentControl = false;
            this.previewBackground.TabIndex = 7;
            // 
            // quantityDownBtn
            // 
            this.quantityDownBtn.DatabaseKey = "Common.SmallArrowDown";
            this.quantityDownBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.quantityDownBtn.Hilighted = false;
            this.quantityDownBtn.IdentifierForControl = null;
            this.quantityDownBtn.Location = new System.Drawing.Point(1575, 638);
            this.quantityDownBtn.Name = "quantityDownBtn";
            this.quantityDownBtn.SecureLogging = false;
            this.quantityDownBtn.Size = new System.Drawing.Size(53, 46);
            this.quantityDownBtn.StaticContentControl = true;
            this.quantityDownBtn.TabIndex = 22;
            this.quantityDownBtn.Text = null;
            this.quantityDownBtn.TextAlignLocked = false;
            this.quantityDownBtn.TextColorKey = null;
            this.quantityDownBtn.TextDatabaseKey = null;
            this.quantityDownBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.quantityDownBtn.TextMargin = 0;
            this.quantityDownBtn.TextOpacity = 255;
            this.quantityDownBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityDownBtn.TextUseParentText = false;
            this.quantityDownBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.quantityDownBtn.Click += new System.EventHandler(this.quantityDownBtn_Click);
            // 
            // quantityUpBtn
            // 
            this.quantityUpBtn.DatabaseKey = "Common.SmallArrowUp";
            this.quantityUpBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.quantityUpBtn.Hilighted = false;
            this.quantityUpBtn.IdentifierForControl = null;
            this.quantityUpBtn.Location = new System.Drawing.Point(1575, 567);
            this.quantityUpBtn.Name = "quantityUpBtn";
            this.quantityUpBtn.SecureLogging = false;
            this.quantityUpBtn.Size = new System.Drawing.Size(53, 46);
            this.quantityUpBtn.StaticContentControl = true;
            this.quantityUpBtn.TabIndex = 21;
            this.quantityUpBtn.Text = null;
            this.quantityUpBtn.TextAlignLocked = false;
            this.quantityUpBtn.TextColorKey = null;
            this.quantityUpBtn.TextDatabaseKey = null;
            this.quantityUpBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.quantityUpBtn.TextMargin = 0;
            this.quantityUpBtn.TextOpacity = 255;
            this.quantityUpBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityUpBtn.TextUseParentText = false;
            this.quantityUpBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.quantityUpBtn.Click += new System.EventHandler(this.quantityUpBtn_Click);
            // 
            // DVDcopiesLabel
            // 
            this.DVDcopiesLabel.DatabaseKey = "FormPreviewDVD.CopyLabel";
            this.DVDcopiesLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.DVDcopiesLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.DVDcopiesLabel.ForeColor = System.Drawing.Color.White;
            this.DVDcopiesLabel.IdentifierForControl = null;
            this.DVDcopiesLabel.Location = new System.Drawing.Point(1664, 576);
            this.DVDcopiesLabel.Name = "DVDcopiesLabel";
            this.DVDcopiesLabel.Size = new System.Drawing.Size(186, 97);
            this.DVDcopiesLabel.StaticContentControl = true;
            this.DVDcopiesLabel.TabIndex = 25;
            this.DVDcopiesLabel.Text = "transparentLabel1";
            this.DVDcopiesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.DVDcopiesLabel.TextAlignLocked = false;
            this.DVDcopiesLabel.TextColorKey = "Dialog.ButtonText";
            this.DVDcopiesLabel.TextDatabaseKey = "FormPreviewDVD.CopyLabel";
            this.DVDcopiesLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.DVDcopiesLabel.TextMargin = 0;
            this.DVDcopiesLabel.TextOpacity = 255;
            this.DVDcopiesLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.DVDcopiesLabel.TextUseParentText = true;
            this.DVDcopiesLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // volumeTracker
            // 
            this.volumeTracker.AudioKey = null;
            this.volumeTracker.BarKey = "FormSetupVolume.TrackBar";
            this.volumeTracker.IdentifierForControl = null;
            this.volumeTracker.KnobKey = "FormSetupVolume.VolScrub";
            this.volumeTracker.LocalizedCoordsLanguage = "";
            this.volumeTracker.Location = new System.Drawing.Point(776, 883);
            this.volumeTracker.Maximum = 100;
            this.volumeTracker.Minimum = 0;
            this.volumeTracker.Name = "volumeTracker";
            this.volumeTracker.PositionTextBackgroundVisible = true;
            this.volumeTracker.PositionTextBorderVisible = true;
            this.volumeTracker.Size = new System.Drawing.Size(349, 44);
            this.volumeTracker.StaticContentControl = true;
            this.volumeTracker.TabIndex = 49;
            this.volumeTracker.Value = 50;
            this.volumeTracker.ValueChanged += new System.EventHandler(this.volumeTracker_ValueChanged);
            // 
            // volumeLabel
            // 
            this.volumeLabel.DatabaseKey = "FormPreviewDVD.Volume";
            this.volumeLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.volumeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.volumeLabel.ForeColor = System.Drawing.Color.White;
            this.volumeLabel.IdentifierForControl = null;
            this.volumeLabel.Location = new System.Drawing.Point(817, 950);
            this.volumeLabel.Name = "volumeLabel";
            this.volumeLabel.Size = new System.Drawing.Size(264, 24);
            this.volumeLabel.StaticContentControl = true;
            this.volumeLabel.TabIndex = 54;
            this.volumeLabel.Text = "transparentLabel1";
            this.volumeLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.volumeLabel.TextAlignLocked = false;
            this.volumeLabel.TextColorKey = "Dialog.ButtonText";
            this.volumeLabel.TextDatabaseKey = "FormPreviewDVD.Volume";
            this.volumeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.volumeLabel.TextMargin = 0;
            this.volumeLabel.TextOpacity = 255;
            this.volumeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.volumeLabel.TextUseParentText = true;
            this.volumeLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // moviePreviewer
            // 
            this.moviePreviewer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(240)))), ((int)(((byte)(237)))));
            this.moviePreviewer.Location = new System.Drawing.Point(381, 245);
            this.moviePreviewer.Name = "moviePreviewer";
            this.moviePreviewer.Size = new System.Drawing.Size(720, 540);
            this.moviePreviewer.TabIndex = 55;
            this.moviePreviewer.TabStop = false;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(439, 491);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(600, 40);
            this.progressBar.TabIndex = 56;
            // 
            // progressLabel
            // 
            this.progressLabel.DatabaseKey = null;
            this.progressLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.progressLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.progressLabel.ForeColor = System.Drawing.Color.White;
            this.progressLabel.IdentifierForControl = null;
            this.progressLabel.Location = new System.Drawing.Point(439, 434);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new System.Drawing.Size(600, 40);
            this.progressLabel.StaticContentControl = true;
            this.progressLabel.TabIndex = 57;
            this.progressLabel.Text = "transparentLabel1";
            this.progressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.progressLabel.TextAlignLocked = false;
            this.progressLabel.TextColorKey = "TextEntry.ActiveField";
            this.progressLabel.TextDatabaseKey = null;
            this.progressLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.progressLabel.TextMargin = 0;
            this.progressLabel.TextOpacity = 255;
            this.progressLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.progressLabel.TextUseParentText = true;
            this.progressLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // quantityValue
            // 
            this.quantityValue.CaretBackgroundColor = System.Drawing.Color.White;
            this.quantityValue.CaretColor = System.Drawing.Color.Black;
            this.quantityValue.CaretHeight = 20;
            this.quantityValue.CaretPosition = 0;
            this.quantityValue.CaretWidth = 2;
            this.quantityValue.DatabaseKey = "Common.QuantityBackground";
            this.quantityValue.ForeColor = System.Drawing.Color.White;
            this.quantityValue.Location = new System.Drawing.Point(1577, 612);
            this.quantityValue.Name = "quantityValue";
            this.quantityValue.Size = new System.Drawing.Size(51, 24);
            this.quantityValue.SpaceWidth = 6;
            this.quantityValue.TabIndex = 58;
            this.quantityValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.quantityValue.TextAlignLocked = false;
            this.quantityValue.TextColorKey = "Common.Color.Blue";
            this.quantityValue.TextDatabaseKey = null;
            this.quantityValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.quantityValue.TextMargin = 5;
            this.quantityValue.TextOpacity = 255;
            this.quantityValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityValue.TextUseParentText = true;
            // 
            // moviePlatform
            // 
            this.moviePlatform.DatabaseKey = "Common.LargeBackGround";
            this.moviePlatform.IdentifierForControl = "Common.LargeBackGround";
            this.moviePlatform.Location = new System.Drawing.Point(129, 108);
            this.moviePlatform.Name = "moviePlatform";
            this.moviePlatform.Size = new System.Drawing.Size(1225, 950);
            this.moviePlatform.StaticContentControl = false;
            this.moviePlatform.TabIndex = 59;
            // 
            // playBtn
            // 
            this.playBtn.ButtonSize = new System.Drawing.Size(111, 91);
            this.playBtn.Checked = false;
            this.playBtn.DatabaseKey = "FormPreviewDVD.Play";
            this.playBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.playBtn.Hilighted = false;
            this.playBtn.IdentifierForControl = null;
            this.playBtn.Location = new System.Drawing.Point(337, 860);
            this.playBtn.Name = "playBtn";
            this.playBtn.SecureLogging = false;
            this.playBtn.Size = new System.Drawing.Size(190, 160);
            this.playBtn.StaticContentControl = true;
            this.playBtn.TabIndex = 83;
            this.playBtn.Text = "playBtn";
            this.playBtn.TextAlignLocked = false;
            this.playBtn.TextColorKey = "Dialog.ButtonText";
            this.playBtn.TextDatabaseKey = "FormPreviewDVD.Play";
            this.playBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.playBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.playBtn.TextMargin = 0;
            this.playBtn.TextOpacity = 255;
            this.playBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.playBtn.TextUseParentText = false;
            this.playBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.playBtn.UseVisualStyleBackColor = true;
            this.playBtn.Click += new System.EventHandler(this.playBtn_Click);
            // 
            // stopBtn
            // 
            this.stopBtn.ButtonSize = new System.Drawing.Size(111, 91);
            this.stopBtn.Checked = false;
            this.stopBtn.DatabaseKey = "FormPreviewDVD.Stop";
            this.stopBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.stopBtn.Hilighted = false;
            this.stopBtn.IdentifierForControl = null;
            this.stopBtn.Location = new System.Drawing.Point(539, 860);
            this.stopBtn.Name = "stopBtn";
            this.stopBtn.SecureLogging = false;
            this.stopBtn.Size = new System.Drawing.Size(190, 160);
            this.stopBtn.StaticContentControl = true;
            this.stopBtn.TabIndex = 84;
            this.stopBtn.Text = "stopBtn";
            this.stopBtn.TextAlignLocked = false;
            this.stopBtn.TextColorKey = "Dialog.ButtonText";
            this.stopBtn.TextDatabaseKey = "FormPreviewDVD.Stop";
            this.stopBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.stopBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.stopBtn.TextMargin = 0;
            this.stopBtn.TextOpacity = 255;
            this.stopBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.stopBtn.TextUseParentText = false;
            this.stopBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.stopBtn.UseVisualStyleBackColor = true;
            this.stopBtn.Click += new System.EventHandler(this.stopBtn_Click);
            // 
            // FormPreviewDVDXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.moviePreviewer);
            this.Controls.Add(this.volumeTracker);
            this.Controls.Add(this.volumeLabel);
            this.Controls.Add(this.stopBtn);
            this.Controls.Add(this.playBtn);
            this.Controls.Add(this.progressLabel);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.previewBackground);
            this.Controls.Add(this.moviePlatform);
            this.Controls.Add(this.quantityValue);
            this.Controls.Add(this.DVDcopiesLabel);
            this.Controls.Add(this.quantityDownBtn);
            this.Controls.Add(this.quantityUpBtn);
            this.MessageTextKey = "FormPreviewDVD.Message";
            this.Name = "FormPreviewDVDXL";
            this.ShowInTaskbar = false;
            this.Text = "FormPreviewDVD";
            this.Controls.SetChildIndex(this.quantityUpBtn, 0);
            this.Controls.SetChildIndex(this.quantityDownBtn, 0);
            this.Controls.SetChildIndex(this.DVDcopiesLabel, 0);
            this.Controls.SetChildIndex(this.quantityValue, 0);
            this.Controls.SetChildIndex(this.moviePlatform, 0);
            this.Controls.SetChildIndex(this.previewBackground, 0);
            this.Controls.SetChildIndex(this.progressBar, 0);
            this.Controls.SetChildIndex(this.progressLabel, 0);
            this.Controls.SetChildIndex(this.playBtn, 0);
            this.Controls.SetChildIndex(this.stopBtn, 0);
            this.Controls.SetChildIndex(this.volumeLabel, 0);
            this.Controls.SetChildIndex(this.volumeTracker, 0);
            this.Controls.SetChildIndex(this.moviePreviewer, 0);
            ((System.ComponentModel.ISupportInitialize)(this.moviePreviewer)).EndInit();
            this.ResumeLayout(false);

        }
        
        #region IKioskViewTransition Members
        /// <summary>
        /// Play and Stop stay disabled until AnalysisComplete enables Play, so nothing can be
        /// previewed before the render is ready.
        /// </summary>
        public override void KioskViewActivated()
        {
            _subsamplingOrAnalyzing = false;
            playBtn.Enabled = false;
            stopBtn.Enabled = false;

            moviePreviewer.Show();
            moviePreviewer.Invalidate();
            moviePreviewer.Update();

            // detach our events from controller so we won't get duplicate events
            MyController.PreviewImageReady -= new FormPreviewDVD.PreviewImageReadyHandler(MyController_PreviewImageReady);
            MyController.AllPreviewImagesReady -= new FormPreviewDVD.AllPreviewImagesReadyHandler(MyController_AllPreviewImagesReady);
            MyController.AnalysisProgress -= new FormPreviewDVD.AnalysisProgressHandler(MyController_AnalysisProgress);
            MyController.AnalysisComplete -= new FormPreviewDVD.AnalysisCompleteHandler(MyController_AnalysisComplete);
            MyController.PreviewComplete -= new FormPreviewDVD.PreviewCompleteHandler(MyController_PreviewComplete);

            // Each handler is removed before it is added, so repeated activations leave exactly
            // one subscription per event; a new delegate for the same method compares equal, so
            // the removal matches.
            MyController.PreviewImageReady += new FormPreviewDVD.PreviewImageReadyHandler(MyController_PreviewImageReady);
            MyController.AllPreviewImagesReady += new FormPreviewDVD.AllPreviewImagesReadyHandler(MyController_AllPreviewImagesReady);
            MyController.AnalysisProgress += new FormPreviewDVD.AnalysisProgressHandler(MyController_AnalysisProgress);
            MyController.AnalysisComplete += new FormPreviewDVD.AnalysisCompleteHandler(MyController_AnalysisComplete);
            MyController.PreviewComplete += new FormPreviewDVD.PreviewCompleteHandler(MyController_PreviewComplete);

            // The native handle of the picture box goes to the controller as a 64-bit number,
            // before EnteringForm runs.
            MyController.PreviewWindowHandle = moviePreviewer.Handle.ToInt64();

            // Start checking for disk gone
            this.StartCheckingForMediaGone();

            MyController.EnteringForm();
            GuiUtils.SetProgressBarColors(this.progressBar,
                MediaSupport.Instance.GetColor("ProgressBar.Background", Color.White),
                MediaSupport.Instance.GetColor("ProgressBar.Foreground", Color.Blue));

            // With images outstanding (say 12 of 20 ready), the bar runs 12/20 in image counts and
            // AllPreviewImagesReady later starts analysis; with all ready, analysis starts at once
            // on a 0 to 100 scale. Both paths hide the preview until analysis completes.
            if (MyController.TotalPreviewImages > MyController.TotalPreviewImagesReady)
            {
                _subsamplingOrAnalyzing = true;
                progressLabel.TextDatabaseKey = "Common.PreparingImages";
                progressBar.Maximum = MyController.TotalPreviewImages;
                progressBar.Value = MyController.TotalPreviewImagesReady;
                this.moviePreviewer.Hide();
                MyController.WaitForPreviewImages();
            }
            else
            {
                _subsamplingOrAnalyzing = true;
                progressLabel.TextDatabaseKey = "FormPreviewDVD.Analyzing";
                progressBar.Maximum = 100;
                progressBar.Value = 0;
                this.moviePreviewer.Hide();
                try
                {
                    MyController.BeginAnalysis();
                }
                catch
                {
                    // A throwing BeginAnalysis is swallowed; clearing the flag lets the user
                    // navigate away, though Play stays disabled.
                    _subsamplingOrAnalyzing = false;
                }
            }
         
            // The volume slider and its label appear only when the system volume is above zero.
            if (MyController.SystemVolume > 0)
            {
                //Show the volume control.
                this.volumeTracker.Value = MyController.Volume;
                this.volumeTracker.Show();
                this.volumeLabel.Show();
            }
            else
            {
                this.volumeTracker.Hide();
                this.volumeLabel.Hide();
            }

            _maxQuantity = MyController.DVDMaxQuantity;
            UpdateQuantityButtons();
            SetViewBusyState();
        }

        public bool ActionVisible
        {
            get
            {
                return true;
            }
        }

        public string ActionGraphicKey
        {
            get
            {
                return "Navigate.Action.Done";
            }
        }

        public string ActionTextKey
        {
            get
            {
                return "Common.Done";
            }
        }

        /// <summary>
        /// Timeouts reach the base only while Play is enabled, so they are ignored during
        /// preparation, analysis and playback.
        /// </summary>
        public override void HandleTimeout()
        {
            if (this.playBtn.Enabled)
            {
                base.HandleTimeout();
            }
        }

        public override void HandleAction()
        {
            if(_subsamplingOrAnalyzing)
            {
                this.ShowInProgressDialog();
                return;
            }
            base.HandleAction();
        }

        public override void HandlePrevious()
        {
            if (_subsamplingOrAnalyzing)
            {
                this.ShowInProgressDialog();
                return;
            }
           base.HandlePrevious();
        }
        /// <summary>
        /// Returning false reports that no start-over happened while work is in progress.
        /// </summary>
        public override bool HandleStartOver()
        {
            if (_subsamplingOrAnalyzing)
            {
                this.ShowInProgressDialog();
                return false;
            }
            return base.HandleStartOver();
        }
        #endregion

        #region Event Handler delegates
        /// <summary>
        /// Invoke blocks the raising thread until the UI thread has shown the count; the count must
        /// stay within 0 and the Maximum set to TotalPreviewImages.
        /// </summary>
        void MyController_PreviewImageReady(int totalImagesReady)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new FormPreviewDVD.PreviewImageReadyHandler(MyController_PreviewImageReady),new object[] { totalImagesReady });
                return;
            }
            this.progressBar.Value = totalImagesReady;
        }

        /// <summary>
        /// BeginInvoke queues the work without blocking the caller; the bar switches from image
        /// counts to percent before analysis starts.
        /// </summary>
        void MyController_AllPreviewImagesReady()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new FormPreviewDVD.AllPreviewImagesReadyHandler(MyController_AllPreviewImagesReady));
                return;
            }

            progressLabel.TextDatabaseKey = "FormPreviewDVD.Analyzing";
            progressBar.Maximum = 100;
            progressBar.Value = 0;
            try
            {
                MyController.BeginAnalysis();
            }
            catch
            {
                _subsamplingOrAnalyzing = false;
            }
            SetViewBusyState();
        }
        /// <summary>
        /// Progress is a percentage, matching the Maximum of 100 set before analysis began.
        /// </summary>
        void MyController_AnalysisProgress(int percentComplete)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new FormPreviewDVD.AnalysisProgressHandler(MyController_AnalysisProgress),new object[] {percentComplete });
                return;
            }
            this.progressBar.Value = percentComplete;
        }
        /// <summary>
        /// Shows the preview, enables Play and clears the busy flag before any render-error dialog,
        /// so the view is no longer busy while the dialog is up.
        /// </summary>
        void MyController_AnalysisComplete()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new FormPreviewDVD.AnalysisCompleteHandler(MyController_AnalysisComplete));
                return;
            }
            this.moviePreviewer.Show();
            this.moviePreviewer.Invalidate();
            this.moviePreviewer.Update();
            playBtn.Enabled = true;
            _subsamplingOrAnalyzing = false;

            if (MyController.RenderErrorOccurred)
            {
                if (RBMHelper.Enabled)
                {
                    // When RBM support is on, an order-failure alert is written, then after a
                    // two-second sleep on the UI thread a device-found status follows.
                    RBMHelper.WriteComponentAlertMsgFile(RBMHelper.GetRBMAlertSourceName("BRALAREN_SYS")
                                                                                        , "ORDER_FAIL"
                                                                                        , "Order Failed"
                                                                                        , "DVDPreview.RenderError");
                    Thread.Sleep(2000);
                    RBMHelper.WriteComponentAlertMsgFile(RBMHelper.GetRBMAlertSourceName("BRALAREN_SYS")
                                                                                        , "DV_ST1"
                                                                                        , "Device Found"
                                                                                        , "");
                }
                KioskMessageWindowXL messageWindow = new KioskMessageWindowXL();
                messageWindow.BackgroundDatabaseKey = "Dialog.Background.Alert";
                messageWindow.MessageDatabaseKey = "DVDPreview.RenderError";
                messageWindow.ButtonDatabaseKeys = "Dialog.Button.OK";
                messageWindow.LabelDatabaseKeys = "Common.OK";
                // The modal error dialog blocks until dismissed, so the audio cue and busy-state
                // update run only afterwards.
                messageWindow.ShowDialog();
            }

            base.PlayAudio();

            SetViewBusyState();
        }
        /// <summary>
        /// Playback has ended, so the buttons are reset the same way as for a Stop click.
        /// </summary>
        void MyController_PreviewComplete()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new FormPreviewDVD.PreviewCompleteHandler(MyController_PreviewComplete));
                return;
            }
            stopBtn.Enabled = false;
            playBtn.Enabled = true;
        }

        void ShowInProgressDialog()
        {
            KioskMessageWindowXL messageWindow = new KioskMessageWindowXL();
            messageWindow.BackgroundDatabaseKey = "Dialog.Background.Alert";
            messageWindow.MessageDatabaseKey = "FormSelectMusic.OperationMustComplete";
            messageWindow.ButtonDatabaseKeys = "Dialog.Button.OK";
            messageWindow.LabelDatabaseKeys = "Common.OK";
            messageWindow.ShowDialog();
        }
        #endregion

        /// <summary>
        /// Keeps the count between 1 and _maxQuantity through button enabling alone; with a maximum
        /// of 3, a count of 1 enables only Up, 2 enables both, and 3 enables only Down.
        /// </summary>
        void UpdateQuantityButtons()
        {
            quantityValue.Text = MyController.DVDQuantity.ToString();

            if (MyController.DVDQuantity < _maxQuantity)
            {
                quantityUpBtn.Enabled = true;
            }
            else
            {
                quantityUpBtn.Enabled = false;
            }

            if (MyController.DVDQuantity > 1)
            {
                quantityDownBtn.Enabled = true;
            }
            else
            {
                quantityDownBtn.Enabled = false;
            }
        }

        void SetViewBusyState()
        {
            this.ViewBusy = _subsamplingOrAnalyzing;
        }
        /// <summary>
        /// Play is disabled before StartPreview so a second press can't start another preview; Stop
        /// is enabled after the call returns.
        /// </summary>
        private void playBtn_Click(object sender, System.EventArgs e)
            {
            playBtn.Enabled = false;
            MyController.StartPreview();
            stopBtn.Enabled = true;        
            
        }

        private void stopBtn_Click(object sender, System.EventArgs e)
        {
            stopBtn.Enabled = false;
            MyController.StopPreview();
            playBtn.Enabled = true;
        }

        /// <summary>
        /// The setter is not range-checked here; only the refresh that follows disables Up once the
        /// maximum is reached.
        /// </summary>
        private void quantityUpBtn_Click(object sender, System.EventArgs e)
        {
            MyController.DVDQuantity++;
            UpdateQuantityButtons();
        }

        private void quantityDownBtn_Click(object sender, System.EventArgs e)
        {
            MyController.DVDQuantity--;
            UpdateQuantityButtons();
        }

        /// <summary>
        /// Every slider move is forwarded to the controller at once.
        /// </summary>
        private void volumeTracker_ValueChanged(object sender, System.EventArgs e)
        {
            MyController.Volume = this.volumeTracker.Value;
        }
    }
}
