/*
 * Kiosk screen that asks the user to insert module media and leaves the decisions to its
 * controller. When the view is activated it builds a hidden please-wait box and, if the configured
 * multimedia path names a .swf file, creates a Flash viewer at runtime and plays it. Continue
 * shows the wait box while the controller checks for media, then either navigates to install or
 * pops a modal error. Previous and Start Over stop any playing animation and call the controller's
 * NavigateAway before the base navigation runs. The controller is the base Controller cast to the
 * nested IController, so it is null if that object does not implement it.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.Common.Session;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.InstallModules
{
	public class FormInsertModuleMedia : SetupKioskFormBase, IKioskViewTransition
    {
        #region IController interface

        /// <summary>
        /// Contract the controller must implement for this screen. CheckForMedia runs on the UI
        /// thread while the wait box is shown.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            void NavigateToInstall();
            bool CheckForMedia();
            void NavigateAway();
        }

        #endregion

        #region Designer Generated Stuff
        private ImageButton ContinueBtn;
        private TransparentLabel continueBtnLabel;
        private TextPictureBox textPictureBox1;
        private AxShockwaveFlashObjects.AxShockwaveFlash flashViewer;
        protected KioskMessageBox pleaseWaitBox;

        /// <summary>
        /// Created in the constructor and used by Init to log a missing Flash file.
        /// </summary>
        private LoggingHelper m_EventLogger = null; 
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        #endregion

        /// <summary>
        /// Source of multimedia paths, passed to FlashVars when resolving the animation file.
        /// </summary>
        private IMediaSupport _mm = MediaSupport.Instance;
		/// <summary>
		/// Constructor
		/// </summary>
		public FormInsertModuleMedia(ViewSettings viewSettings) : base( viewSettings)
		{
			//
			// Required for Windows Form Designer support.
			//
			InitializeComponent();

            // used later
            m_EventLogger = new LoggingHelper("FormInsertModuleMedia");

            // no need to show buttons
            ButtonPlatformVisible = false;
            BorderPanelVisible = false;

        }

        /// <summary>
        /// InitPleaseWait runs before Init so the wait box exists before any user interaction. Each
        /// activation creates a new wait box, and Init adds another Flash viewer when the path is a
        /// .swf.
        /// </summary>
        public void KioskViewActivated()
        {
            InitPleaseWait();
            Init();
        }

        private void Init()
        {
            string flashpath = FlashVars.GetMultiMedia(_mm, "FormInstallModule.LoadModule");
            // A missing file is only logged. The code still goes on to the extension check below.
            if (!File.Exists(flashpath))
            {
                m_EventLogger.LogErr("FormInsertModuleMedia : Can not load flash file:" + flashpath);
            }

            // A result greater than 0 requires text before the extension. For example, "load.swf"
            // gives index 4 and passes. Mixed case such as ".Swf" does not match, so no viewer is
            // created.
            if (flashpath.IndexOf(".swf") > 0 || flashpath.IndexOf(".SWF") > 0)
            {
                // The viewer is built here rather than in InitializeComponent, so flashViewer
                // stays null unless this branch runs.
                this.flashViewer = new AxShockwaveFlashObjects.AxShockwaveFlash();
                ((System.ComponentModel.ISupportInitialize)(this.flashViewer)).BeginInit();
                this.SuspendLayout();
                // 
                // flashViewer
                // 
                this.flashViewer.Enabled = true;
                this.flashViewer.Location = new System.Drawing.Point(0, 112);
                this.flashViewer.Name = "flashViewer";
                this.flashViewer.Size = new System.Drawing.Size(705, 633);
                this.flashViewer.TabIndex = 4;
                // 
                // FormInsertModuleMedia
                // 
                this.Controls.Add(this.flashViewer);
                // Child index 0 puts the viewer at the front of the z-order, above the designer
                // controls.
                this.Controls.SetChildIndex(this.flashViewer, 0);
                ((System.ComponentModel.ISupportInitialize)(this.flashViewer)).EndInit();
                this.ResumeLayout(false);

                this.flashViewer.Movie = flashpath;
                this.flashViewer.ScaleMode = 2;

                // Flash variables are set after Movie is assigned and before Play starts the
                // animation.
                FlashVars.SetFlashVars(this.flashViewer);
                this.flashViewer.Play();
            } 
        }
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null) components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.ContinueBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.continueBtnLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.textPictureBox1 = new Velneto.RetailPlatform.Gui.WinForm.TextPictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.textPictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // ContinueBtn
            // 
            this.ContinueBtn.DatabaseKey = "Setup.ModulesInsertMediaContinue";
            this.ContinueBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SetupModulesForm;
            this.ContinueBtn.Hilighted = false;
            this.ContinueBtn.IdentifierForControl = null;
            this.ContinueBtn.Location = new System.Drawing.Point(874, 259);
            this.ContinueBtn.Name = "ContinueBtn";
            this.ContinueBtn.Size = new System.Drawing.Size(100, 100);
            this.ContinueBtn.StaticContentControl = true;
            this.ContinueBtn.TabIndex = 9;
            this.ContinueBtn.Text = "ContinueBtn";
            this.ContinueBtn.TextAlignLocked = false;
            this.ContinueBtn.TextColorKey = null;
            this.ContinueBtn.TextDatabaseKey = null;
            this.ContinueBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SetupModulesForm;
            this.ContinueBtn.TextMargin = 0;
            this.ContinueBtn.TextOpacity = ((byte)(255));
            this.ContinueBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ContinueBtn.TextUseParentText = false;
            this.ContinueBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.ContinueBtn.Click += new System.EventHandler(this.ContinueBtn_Click);
            // 
            // continueBtnLabel
            // 
            this.continueBtnLabel.DatabaseKey = "FormInsertModuleMedia.ContinueBtnLabel";
            this.continueBtnLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.continueBtnLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ErrorMessages;
            this.continueBtnLabel.ForeColor = System.Drawing.Color.White;
            this.continueBtnLabel.IdentifierForControl = null;
            this.continueBtnLabel.Location = new System.Drawing.Point(832, 361);
            this.continueBtnLabel.Name = "continueBtnLabel";
            this.continueBtnLabel.Size = new System.Drawing.Size(184, 60);
            this.continueBtnLabel.StaticContentControl = true;
            this.continueBtnLabel.TabIndex = 0;
            this.continueBtnLabel.Text = "BORDER_INSTALL_ALL_MSG";
            this.continueBtnLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.continueBtnLabel.TextAlignLocked = false;
            this.continueBtnLabel.TextColorKey = null;
            this.continueBtnLabel.TextDatabaseKey = "FormInsertModuleMedia.ContinueBtnLabel";
            this.continueBtnLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ErrorMessages;
            this.continueBtnLabel.TextMargin = 0;
            this.continueBtnLabel.TextOpacity = ((byte)(255));
            this.continueBtnLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.continueBtnLabel.TextUseParentText = true;
            this.continueBtnLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // textPictureBox1
            // 
            this.textPictureBox1.DatabaseKey = "FormInstallBorders.ThinButtonPlatformPanel";
            this.textPictureBox1.Location = new System.Drawing.Point(820, 242);
            this.textPictureBox1.Name = "textPictureBox1";
            this.textPictureBox1.Size = new System.Drawing.Size(204, 429);
            this.textPictureBox1.TabIndex = 11;
            this.textPictureBox1.TabStop = false;
            // 
            // FormInsertModuleMedia
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.continueBtnLabel);
            this.Controls.Add(this.ContinueBtn);
            this.Controls.Add(this.textPictureBox1);
            this.MessageTextKey = "FormInsertModuleMedia.Message";
            this.Name = "FormInsertModuleMedia";
            this.Text = "FormSetupBorderInstallNav";
            this.Controls.SetChildIndex(this.textPictureBox1, 0);
            this.Controls.SetChildIndex(this.ContinueBtn, 0);
            this.Controls.SetChildIndex(this.continueBtnLabel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.textPictureBox1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		#region BaseForm Overrides
		public override bool PreviousVisible { get { return true; } }
		public override bool StartOverVisible { get { return true; } }

		/// <summary>
		/// Database keys for the labels of the base navigation buttons.
		/// </summary>
		public override string PreviousBtnKey { get  { return "Navigate.Previous"; } }
		public override string StartOverBtnKey { get  { return "Navigate.StartOver"; } }
		protected override bool VerifyStartOver() { return true; }

		/// <summary>
		/// Process timeout
		/// </summary>
		public override void HandleTimeout()
		{
			//do nothing
		}

		public override void HandlePrevious()
		{
            // The null check covers the case where Init found no .swf path and never created a
            // viewer.
            if (flashViewer != null)
            {
                flashViewer.StopPlay();
            }
            // The controller is notified before the base class navigates away.
            MyController.NavigateAway();
            base.HandlePrevious();
        }

		public override bool HandleStartOver()
		{
            if (flashViewer != null)
            {
                flashViewer.StopPlay();
            }
            MyController.NavigateAway(); 
            return base.HandleStartOver();
		}

		#endregion

		#region Private methods
		// Controller object
		private IController MyController { get { return Controller as IController; } }

		private void ContinueBtn_Click(object sender, System.EventArgs e)
		{
			if (this.InvokeRequired == true)
			{
				EventHandler d = new EventHandler(ContinueBtn_Click);
				this.Invoke(d, new Object[] { });
				return;
			}
			// The wait box is shown and repainted before the synchronous media check blocks the UI
			// thread.
			showPleaseWait("FormInsertModuleMedia.CheckForMedia");
			if (MyController.CheckForMedia())
			{
				hidePleaseWait();
				MyController.NavigateToInstall();
			}
			else
			{
				hidePleaseWait();
                // The failure reason is read from the InstallMedia singleton, which CheckForMedia
                // is expected to have set.
                if (InstallMedia.Media.FindInstallableMediaFailedReason ==
                    InstallMedia.FindMediaResult.NOTHING_TO_INSTALL) 
                {
                    PopUpError("FormInsertModuleMedia.NoModuleMediaFound");
                } 
                else 
                {
                    PopUpError("FormInsertModuleMedia.NoModuleMediaFound");
                }
			}
		}

		////////////////////////////////////
		//UI operations
		////////////////////////////////////
		protected void showPleaseWait( string msgTag )
		{
			// This does nothing until InitPleaseWait has created the box. A null or empty tag
			// keeps the previous message key.
			if ( pleaseWaitBox != null )
			{
				if ( ! String.IsNullOrEmpty( msgTag ))
				{
					pleaseWaitBox.MessageDatabaseKey = msgTag;
				}
				pleaseWaitBox.BringToFront( );
				pleaseWaitBox.Visible = true;
				// Update forces an immediate repaint, because the message loop cannot run while
				// CheckForMedia blocks.
				pleaseWaitBox.Update( );
			}
		}

		protected void InitPleaseWait()
		{
            this.pleaseWaitBox = new KioskMessageBox();
            this.pleaseWaitBox.TextColor = Color.White;
            this.pleaseWaitBox.MessageDatabaseKey = "FormInsertModuleMedia.CheckForMedia";
            this.pleaseWaitBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            this.pleaseWaitBox.SendToBack();
            this.pleaseWaitBox.Visible = false;
            // Centers the box within the form. For example, with Width 1024, Location.X 0 and a
            // box width of 400, X is 512 - 200 = 312.
            this.pleaseWaitBox.Location = new System.Drawing.Point((this.Width - this.Location.X) / 2 - (this.pleaseWaitBox.Width / 2),
        (this.Height - this.Location.Y) / 2 - (this.pleaseWaitBox.Height / 2));
            this.pleaseWaitBox.StartPosition = FormStartPosition.CenterParent;
		}

		protected void hidePleaseWait( )
		{
			if ( pleaseWaitBox !=  null)
			{
				pleaseWaitBox.SendToBack( );
				pleaseWaitBox.Visible = false;
                // The form is re-enabled here even though showPleaseWait never disables it.
                this.Enabled = true;
			}
		}

		private void PopUpError(string msg)
		{
			// A new modal box is created on each call, and ShowDialog blocks until the user
			// presses OK.
			KioskMessageBox fatalNoCD;
			fatalNoCD = new KioskMessageBox();
			fatalNoCD.TextColor = Color.White;
			fatalNoCD.LabelDatabaseKeys = "Common.OK";
			fatalNoCD.ButtonDatabaseKeys = "Dialog.Button.OK";
			fatalNoCD.MessageDatabaseKey = msg;

			fatalNoCD.Location = new System.Drawing.Point((this.Width - this.Location.X) / 2 - (fatalNoCD.Width /2)  ,
				(this.Height - this.Location.Y) /2 - (fatalNoCD.Height /2));
			fatalNoCD.BackgroundDatabaseKey = "Dialog.Background.Alert";
			
			fatalNoCD.ShowDialog();
		}
		#endregion


    }
}
