/*
 * A kiosk screen previews a cover-page image in a crop viewer and offers buttons to change the
 * picture or edit it further. On activation it hides the viewer, tells the controller the form is
 * being entered, and starts a 100 ms timer. The timer's first tick renders the controller's
 * current image and only then shows the viewer. Button clicks and removal of the view are
 * forwarded to the controller. Going back first asks the user, through a modal dialog, to confirm
 * losing changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.ImageObjects;


namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// Summary description for FormCoverPageComposition.
	/// </summary>
	public class FormCoverPageCompositionXL : KioskFormBaseXL, IKioskActionSettings, IKioskViewTransition, IKioskViewTransition3
	{
		/// <summary>
		/// Set by KioskViewActivated and reset to null by DisposeTimer, so a null value means no
		/// render is pending.
		/// </summary>
		private Timer _delayRenderTimer	= null;

        #region Declarations

        protected LoggingHelper         _logger;        // we create the logger, every class to create a new instance changing the partion pass on the constructor
        private IContainer components;

        protected bool					_playAudio		= true;
		private ImageBox previewBackground;

        private IMediaSupport _mm = MediaSupport.Instance;
        private ImaCropViewer axImxViewer1;
		private ImageButtonWithLabel changePictureBtn;
		private ImageButtonWithLabel moreEditsBtn;

        private string _name = "FormCoverPageComposition";

        #endregion

        #region Constructor/Dispose

        /// <summary>
        /// The logger is created before InitializeComponent, so it already exists by the time the
        /// designer-wired handlers can run.
        /// </summary>
        public FormCoverPageCompositionXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            _logger = new LoggingHelper(_name);
            InitializeComponent();
        }

        #endregion Constructor/Dispose

        #region Protected Members

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
			this.previewBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.axImxViewer1 = new Velneto.RetailPlatform.Gui.WinForm.ImaCropViewer();
			this.changePictureBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.moreEditsBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.SuspendLayout();
			// 
			// previewBackground
			// 
			this.previewBackground.DatabaseKey = "Common.LargeBackGround";
			this.previewBackground.IdentifierForControl = "Common.LargeBackGround";
			this.previewBackground.Location = new System.Drawing.Point(129, 108);
			this.previewBackground.Name = "previewBackground";
			this.previewBackground.Size = new System.Drawing.Size(1225, 950);
			this.previewBackground.StaticContentControl = false;
			this.previewBackground.TabIndex = 6;
			// 
			// axImxViewer1
			// 
			this.axImxViewer1.AllowCropBoxMovement = true;
			this.axImxViewer1.BackColor = System.Drawing.Color.SteelBlue;
			this.axImxViewer1.CropHeight = 1;
			this.axImxViewer1.CropLineColor = System.Drawing.Color.Red;
			this.axImxViewer1.CropLineWidth = 3;
			this.axImxViewer1.CropMaxHeight = 1;
			this.axImxViewer1.CropMaxWidth = 1;
			this.axImxViewer1.CropMinHeight = 0F;
			this.axImxViewer1.CropMinWidth = 0F;
			this.axImxViewer1.CropWidth = 1;
			this.axImxViewer1.CropX = 0;
			this.axImxViewer1.CropY = 0;
			this.axImxViewer1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.axImxViewer1.ForeColor = System.Drawing.Color.White;
			this.axImxViewer1.Location = new System.Drawing.Point(318, 147);
			this.axImxViewer1.MaintainAspectRatio = true;
			this.axImxViewer1.Name = "axImxViewer1";
			this.axImxViewer1.ProcessMouseClicks = true;
			this.axImxViewer1.ShadeAlpha = 150;
			this.axImxViewer1.ShadeColor = System.Drawing.Color.Gray;
			this.axImxViewer1.ShowCropBox = false;
			this.axImxViewer1.Size = new System.Drawing.Size(870, 870);
			this.axImxViewer1.TabIndex = 55;
			// 
			// changePictureBtn
			// 
			this.changePictureBtn.ButtonSize = new System.Drawing.Size(111, 91);
			this.changePictureBtn.Checked = false;
			this.changePictureBtn.DatabaseKey = "edit.changePicture";
			this.changePictureBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.changePictureBtn.Hilighted = false;
			this.changePictureBtn.IdentifierForControl = null;
			this.changePictureBtn.Location = new System.Drawing.Point(1708, 248);
			this.changePictureBtn.Name = "changePictureBtn";
			this.changePictureBtn.SecureLogging = false;
			this.changePictureBtn.Size = new System.Drawing.Size(191, 173);
			this.changePictureBtn.StaticContentControl = true;
			this.changePictureBtn.TabIndex = 81;
			this.changePictureBtn.Text = "changePictureBtn";
			this.changePictureBtn.TextAlignLocked = false;
			this.changePictureBtn.TextColorKey = "Dialog.ButtonText";
			this.changePictureBtn.TextDatabaseKey = "Photobook.ChangePicture";
			this.changePictureBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.changePictureBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.changePictureBtn.TextMargin = 0;
			this.changePictureBtn.TextOpacity = 255;
			this.changePictureBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.changePictureBtn.TextUseParentText = false;
			this.changePictureBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.changePictureBtn.UseVisualStyleBackColor = true;
			this.changePictureBtn.Click += new System.EventHandler(this.changePictureBtn_Click);
			// 
			// moreEditsBtn
			// 
			this.moreEditsBtn.ButtonSize = new System.Drawing.Size(111, 91);
			this.moreEditsBtn.Checked = false;
			this.moreEditsBtn.DatabaseKey = "Edit.EditPicture";
			this.moreEditsBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.moreEditsBtn.Hilighted = false;
			this.moreEditsBtn.IdentifierForControl = null;
			this.moreEditsBtn.Location = new System.Drawing.Point(1505, 248);
			this.moreEditsBtn.Name = "moreEditsBtn";
			this.moreEditsBtn.SecureLogging = false;
			this.moreEditsBtn.Size = new System.Drawing.Size(191, 173);
			this.moreEditsBtn.StaticContentControl = true;
			this.moreEditsBtn.TabIndex = 82;
			this.moreEditsBtn.Text = "moreEditsBtn";
			this.moreEditsBtn.TextAlignLocked = false;
			this.moreEditsBtn.TextColorKey = "Dialog.ButtonText";
			this.moreEditsBtn.TextDatabaseKey = "Edit.EditPicture";
			this.moreEditsBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.moreEditsBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.moreEditsBtn.TextMargin = 0;
			this.moreEditsBtn.TextOpacity = 255;
			this.moreEditsBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.moreEditsBtn.TextUseParentText = false;
			this.moreEditsBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.moreEditsBtn.UseVisualStyleBackColor = true;
			this.moreEditsBtn.Click += new System.EventHandler(this.moreEditsBtn_Click);
			// 
			// FormCoverPageCompositionXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.moreEditsBtn);
			this.Controls.Add(this.changePictureBtn);
			this.Controls.Add(this.axImxViewer1);
			this.Controls.Add(this.previewBackground);
			this.Name = "FormCoverPageCompositionXL";
			this.ScreenTitleTextKey = "FormCoverPageCompositionXL.ScreenTitle";
			this.Controls.SetChildIndex(this.previewBackground, 0);
			this.Controls.SetChildIndex(this.axImxViewer1, 0);
			this.Controls.SetChildIndex(this.changePictureBtn, 0);
			this.Controls.SetChildIndex(this.moreEditsBtn, 0);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion   Protected Members

        /// <summary>
        /// Whether this form is shown at all is decided entirely by the controller.
        /// </summary>
        public override ViewChange InitializeKioskFormView()
        {
            return MyController.ShouldShowForm();
        }

		public void KioskViewActivated()
		{
			// The viewer stays hidden until the delayed render has filled it, so an earlier image
			// is not shown in the meantime.
			axImxViewer1.Visible = false;

			MyController.EnteringForm();

			// Changing Picture should be prevented if all consumer image are used in order to avoid removing non user image
			changePictureBtn.Enabled = this.MyController2.ConsumerImageAvailable;

			// Rendering the image is delayed by 100ms after the form is visible.
			_delayRenderTimer = new Timer();
			// The timer is recreated on every activation and is released in the tick handler
			// through DisposeTimer.
			_delayRenderTimer.Tick += new EventHandler(_delayRenderTimer_Tick);
			_delayRenderTimer.Interval = 100;
			_delayRenderTimer.Start();

			string message = MyController.Instructions;
			// When the controller gives no instructions or audio key, the values already set on
			// the form are kept.
			if (message != null)
			{
				this.MessageTextKey = message;
			}

			string audioKey = MyController.AudioKey;
			if (audioKey != null)
			{
				this.AudioKey = audioKey;
			}
		}

		/// <summary>
		/// The null check drops a tick that arrives after the timer has already been released.
		/// </summary>
		private void _delayRenderTimer_Tick(object sender,EventArgs e)
		{
			if (_delayRenderTimer == null) return;
				
			// The timer is released before rendering, so the render runs once even if it is slow
			// or throws.
			DisposeTimer();
			try
			{
				IRenderable renderableSource = MyController.AccessCurrentImage();
				axImxViewer1.Render("FormCoverPageComposition", renderableSource, ImageSize.Large, null);
				axImxViewer1.DisablePrintFullImage();
				// The viewer becomes visible only after Render and DisablePrintFullImage both
				// return; on an exception it stays hidden and only the message is logged.
				axImxViewer1.Visible = true;
			}
			catch (Exception exc)
			{
				_logger.LogEvent(EventSeverity.Error, EventCategory.Undefined, exc.Message);
			}
		}
		/// <summary>
		/// Stops and releases the delayed render timer.
		/// </summary>
		private void DisposeTimer()
		{
			// Because of the null guard, a second call does nothing.
			if (_delayRenderTimer != null)
			{
				_delayRenderTimer.Stop();
				// Removing a newly built delegate works because delegate equality compares the
				// target and the method, not the instance.
				_delayRenderTimer.Tick -= new EventHandler(_delayRenderTimer_Tick);
				_delayRenderTimer.Dispose();
				_delayRenderTimer = null;
			}
		}
		
        #region IKioskActionSettings Members

        public bool ActionVisible
        {
            get { return true; }
        }

        public string ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }

        public string ActionTextKey
        {
            get { return "FormBatchSelectTN.ActionLabel"; }
        }

        #endregion
		
        #region Event Handlers

		public override void HandleAction()
		{
            base.HandleAction();
        }

		public override void HandlePrevious()
        {
            base.HandlePrevious();
        }

		
		#endregion
		#region IKioskViewTransition3 Members

        protected override bool VerifyPrevious()
        {
            // Returning false keeps the user on this screen.
            bool retVal = this.ShowDiscardChangesWarning();

            return retVal;
        }
        /// <summary>
        /// The dialog is modal and owned by this form. The result is true only when button index 0,
        /// the first of the two button keys, is pressed.
        /// </summary>
        private bool ShowDiscardChangesWarning()
        {
            KioskMessageBoxXL KioskMessageBox1 = new KioskMessageBoxXL();

            KioskMessageBox1.ButtonDatabaseKeys = "Dialog.Button.OK,Common.SmallRedCancel";
            KioskMessageBox1.LabelDatabaseKeys = "FormBatchSelectTN.BackupYes,FormBatchSelectTN.BackupNo";
            KioskMessageBox1.AutoDismissButtonIndex = 0;
            KioskMessageBox1.AutoDismissSeconds = 0;
            KioskMessageBox1.MessageDatabaseKey = "FormBatchSelectTN.LoseChangesWarning";
            KioskMessageBox1.BackgroundDatabaseKey = "Dialog.Background.Alert";

            KioskMessageBox1.Owner = this;
            KioskMessageBox1.ShowDialog();

            return (KioskMessageBox1.ButtonPressed == 0);
        }

        protected override bool VerifyStartOver()
        {
            bool retVal = base.VerifyStartOver();
            return retVal;
        }

		public override bool HandleStartOver()
		{
			return base.HandleStartOver();
		}

		#region Private Methods
		/// <summary>
		/// This is a hard cast, so a controller of any other type throws InvalidCastException on
		/// first use.
		/// </summary>
		private FormCoverPageCompositionController MyController
		{
			get{ return (FormCoverPageCompositionController) this.Controller;}
		}
		
		/// <summary>
		/// The as-casts for the second and third controller interfaces yield null when the
		/// controller lacks that interface. KioskViewActivated and KioskViewRemoved then
		/// dereference them, so the controller must implement both interfaces.
		/// </summary>
		private FormCoverPageComposition.IController2 MyController2
		{
			get{ return this.Controller as FormCoverPageComposition.IController2;}
		}
		
		private FormCoverPageComposition.IController3 MyController3
		{
			get{ return this.Controller as FormCoverPageComposition.IController3;}
		}
		#endregion
		#endregion

		private void changePictureBtn_Click(object sender, EventArgs e)
		{
			MyController.ChangeImageButtonClicked();
		}

		private void moreEditsBtn_Click(object sender, EventArgs e)
		{
			MyController.EditButtonClicked();
		}

		/// <summary>
		/// Leaving the view is reported through the third controller interface, while entering it
		/// is reported in KioskViewActivated through the main controller.
		/// </summary>
		public void KioskViewRemoved()
		{
			MyController3.LeavingForm();
		}

        #region Supporting Classes

        public delegate void CacheReadyHandler();

        #endregion Supporting Classes

	}
}
