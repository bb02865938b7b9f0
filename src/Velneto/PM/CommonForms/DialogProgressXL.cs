/*
 * Shows a borderless, topmost progress dialog with a message, a status line, a progress bar and a
 * cancel button, all driven by the controller returned from MyController. The constructor builds
 * the controls and calls Setup through KioskViewActivated. Setup resets the bar to 0, records the
 * controller's progress context, hooks its progress, failure and restart events once, and starts a
 * 100 ms timer whose tick calls DoBegin. Progress events move the bar and call DoEnd with the
 * failure flag once the value reaches 100. Failure events set that flag and show a WPF alert keyed
 * by the context, while restart events rerun Setup without the timer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.CodeDom.Compiler;
using System.ComponentModel;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.GUIComponents;

using System.Text;

namespace Velneto.PM.CommonForms
{
	/// <summary>
	/// Base form class for those forms that implement the IDialogProgress interface
	/// </summary>
	public class DialogProgressXL : Form, IDialogProgress
	{
		private TransparentLabel  messageLabel;
		private TransparentLabel StatusLabel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel  cancelButton;
		private ProgressBar ProgressBar;
		/// <summary>
		/// Set once Setup has hooked the controller events, so a restart does not subscribe them
		/// twice and Dispose unhooks them only if they were hooked.
		/// </summary>
		private bool ConnectedToProgressSource;
		private System.Windows.Forms.Timer DelayTimer;
		/// <summary>
		/// Set by a failure event, cleared by Setup, and passed to DoEnd so the controller learns
		/// whether the run failed.
		/// </summary>
		private bool bFailure;
		/// <summary>
		/// Prefix for the failure message key, read from the controller in each Setup.
		/// </summary>
		private string currentContext;
		private ImageBox BackGroundBox;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		private IMediaSupport _mm = MediaSupport.Instance;

		public DialogProgressXL()
		{
			ConnectedToProgressSource = false;

			InitializeComponent();
			this.Name = "VK_PROGRESS";

			// Make sure the dialog is on top of the screen
			this.BringToFront();

	        // Setup reads MyController here, so the override in a derived form already runs during
	        // this base constructor, before the derived constructor body.
	        KioskViewActivated();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                cancelButton.Click -= new EventHandler(this.cancelButton_Click);
                // The timer is null once ReadyToStart has fired, so it is torn down here only if
                // DoBegin has not yet been triggered.
                if (DelayTimer != null)
				{
					DelayTimer.Tick -= new EventHandler(ReadyToStart);
					DelayTimer.Stop();
					DelayTimer.Enabled = false;
					DelayTimer = null;
				}

				if(components != null)
				{
					components.Dispose();
				}

				if (ConnectedToProgressSource)
				{
					this.MyController.OnProgress -= new ProgressHandler(this.MyController_OnProgress);
					this.MyController.OnProgressFailure -= new ProgressFailureHandler(this.MyController_OnProgressFailure);
					this.MyController.OnProgressRestart -= new ProgressRestartHandler(this.MyController_OnProgressRestart);
					ConnectedToProgressSource = false;
				}

				if (this.ProgressBar != null)
				{
					this.ProgressBar.Dispose();
				}

				if (BackGroundBox != null) BackGroundBox.Dispose();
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
			this.ProgressBar = new System.Windows.Forms.ProgressBar();
			this.messageLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.StatusLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.BackGroundBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.cancelButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.SuspendLayout();
			// 
			// ProgressBar
			// 
			this.ProgressBar.Location = new System.Drawing.Point(190, 206);
			this.ProgressBar.Name = "ProgressBar";
			this.ProgressBar.Size = new System.Drawing.Size(950, 72);
			this.ProgressBar.TabIndex = 6;
			// 
			// messageLabel
			// 
			this.messageLabel.DatabaseKey = null;
			this.messageLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.messageLabel.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(7));
			this.messageLabel.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.messageLabel.IdentifierForControl = null;
			this.messageLabel.Location = new System.Drawing.Point(190, 27);
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.Size = new System.Drawing.Size(950, 176);
			this.messageLabel.StaticContentControl = true;
			this.messageLabel.TabIndex = 0;
			this.messageLabel.Text = "label";
			this.messageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.messageLabel.TextAlignLocked = false;
			this.messageLabel.TextColorKey = null;
			this.messageLabel.TextDatabaseKey = null;
			this.messageLabel.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(7));
			this.messageLabel.TextMargin = 0;
			this.messageLabel.TextOpacity = 255;
			this.messageLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.messageLabel.TextUseParentText = true;
			this.messageLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// StatusLabel
			// 
			this.StatusLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
			this.StatusLabel.DatabaseKey = null;
			this.StatusLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.StatusLabel.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(3));
			this.StatusLabel.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.StatusLabel.IdentifierForControl = null;
			this.StatusLabel.Location = new System.Drawing.Point(265, 206);
			this.StatusLabel.Name = "StatusLabel";
			this.StatusLabel.Size = new System.Drawing.Size(800, 40);
			this.StatusLabel.StaticContentControl = true;
			this.StatusLabel.TabIndex = 10;
			this.StatusLabel.Text = "label";
			this.StatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.StatusLabel.TextAlignLocked = false;
			this.StatusLabel.TextColorKey = null;
			this.StatusLabel.TextDatabaseKey = null;
			this.StatusLabel.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(3));
			this.StatusLabel.TextMargin = 0;
			this.StatusLabel.TextOpacity = 255;
			this.StatusLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.StatusLabel.TextUseParentText = true;
			this.StatusLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// BackGroundBox
			// 
			this.BackGroundBox.DatabaseKey = "Common.ProgressButtonBackground";
			this.BackGroundBox.Location = new System.Drawing.Point(0, 0);
			this.BackGroundBox.Name = "BackGroundBox";
			this.BackGroundBox.Size = new System.Drawing.Size(1330, 452);
			this.BackGroundBox.TabIndex = 12;
			// 
			// cancelButton
			// 
			this.cancelButton.BorderColor = System.Drawing.Color.Red;
			this.cancelButton.BorderVisible = false;
			this.cancelButton.BorderWidth = 1;
			this.cancelButton.ButtonClickTogglesHighlight = true;
			this.cancelButton.ButtonGfxMode = Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel.GraphicsStretchMethod.None;
			this.cancelButton.ButtonSize = new System.Drawing.Size(40, 50);
			this.cancelButton.Checked = false;
			this.cancelButton.DatabaseKey = "Common.Transfer.Cancel";
			this.cancelButton.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(7));
			this.cancelButton.Hilighted = false;
			this.cancelButton.IdentifierForControl = null;
			this.cancelButton.Location = new System.Drawing.Point(1112, 10);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.SecureLogging = false;
			this.cancelButton.Size = new System.Drawing.Size(207, 37);
			this.cancelButton.StaticContentControl = true;
			this.cancelButton.TabIndex = 7;
			this.cancelButton.Text = "cancelButton";
			this.cancelButton.TextAlignLocked = false;
			this.cancelButton.TextColorKey = null;
			this.cancelButton.TextDatabaseKey = "Common.Cancel";
			this.cancelButton.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(7));
			this.cancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			this.cancelButton.TextMargin = 6;
			this.cancelButton.TextOpacity = 255;
			this.cancelButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.cancelButton.TextUseParentText = false;
			this.cancelButton.Trimming = System.Drawing.StringTrimming.Word;
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// DialogProgress
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1330, 456);
			this.ControlBox = false;
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.ProgressBar);
			this.Controls.Add(this.StatusLabel);
			this.Controls.Add(this.messageLabel);
			this.Controls.Add(this.BackGroundBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DialogProgress";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "DialogProgress";
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion

		#region IDialogProgress Members



		/// <summary>
		/// The base returns null, yet Setup dereferences this, so a derived form must override it
		/// with a non-null controller.
		/// </summary>
		public virtual IDialogProgressController MyController 
		{ 
			get
			{
				return null;
			}
		}

		public void SetMessageLabel(string textID)
		{
			this.messageLabel.Text = _mm.GetTextString(textID);
		}

		public void SetStatusLabel(string textID)
		{
			this.StatusLabel.Text = _mm.GetTextString(textID);
		}

		/// <summary>
		/// Unlike the two labels, the button gets the database key itself rather than text resolved
		/// through the media support.
		/// </summary>
		public void SetDialogButtonLabel(string textID)
		{
			this.cancelButton.TextDatabaseKey = textID;
		}

        public void SetLabelFontCategory(TextCategory fontCategory)
        {
            this.messageLabel.TextFontCategory = fontCategory;
        }

        public void SetStatusLabelFontCategory(TextCategory fontCategory)
        {
            this.StatusLabel.TextFontCategory = fontCategory;
        }

		#endregion

        protected virtual void cancelButton_Click(object sender, EventArgs e)
        {
        }

        public void DisableProgressButton()
        {
            cancelButton.Visible = false;
        }

        public void EnableProgressButton()
        {
            cancelButton.Visible = true;
        }

        public void KioskViewActivated()
	    {
            Setup(true);

            #region Change colors of progress bar
            GuiUtils.SetProgressBarColors(ProgressBar, MediaSupport.Instance.GetColor("ProgressBar.Background", Color.White),
                MediaSupport.Instance.GetColor("ProgressBar.Foreground", Color.Yellow));
            #endregion
	    }

        protected virtual void Setup(bool bCallDoBegin)
		{
			this.ProgressBar.Minimum = 0;
			this.ProgressBar.Maximum = 100;
			this.ProgressBar.Value = 0;
			this.ProgressBar.Update();

			// Captured here so a restart picks up a changed context for later failure messages.
			currentContext = this.MyController.ProgressContext;
			bFailure = false;

			if (!ConnectedToProgressSource)
			{
				this.MyController.OnProgress += new ProgressHandler(this.MyController_OnProgress);
				this.MyController.OnProgressFailure += new ProgressFailureHandler(this.MyController_OnProgressFailure);
				this.MyController.OnProgressRestart += new ProgressRestartHandler(this.MyController_OnProgressRestart);
				ConnectedToProgressSource = true;
			}

			// Starting the controller from a short timer lets construction finish and the form
			// appear first, while a restart passes false and starts no timer.
			if (bCallDoBegin)
			{
				DelayTimer = new System.Windows.Forms.Timer();
				DelayTimer.Tick += new EventHandler(ReadyToStart);
				DelayTimer.Interval = 100;
				DelayTimer.Start();
			}
		}


		/// <summary>
		/// The finally block runs even after the catch returns, so DoBegin is called on this single
		/// tick whether or not the timer teardown throws.
		/// </summary>
		private void ReadyToStart(Object myObject, EventArgs myEventArgs)
		{
			try
            {
				DelayTimer.Tick -= new EventHandler(ReadyToStart);
				DelayTimer.Stop();
				DelayTimer.Enabled = false;
				DelayTimer = null;
			}
			catch (Exception)
            {
                return;
			}
			finally
			{
				this.MyController.DoBegin();
			}
		}


		/// <summary>
		/// update the progress bar
		/// </summary>
		/// <param name="controller">controller that triggered this update</param>
		/// <param name="progressInfo">progress information</param>
		public virtual void MyController_OnProgress(object controller, ProgressEventArgs progressInfo)
		{
			// Events may come from a worker thread, so the call is queued onto the form's UI
			// thread and this method runs again there.
			if (this.InvokeRequired)
			{
				ProgressHandler dlgt = new ProgressHandler(this.MyController_OnProgress);
				this.BeginInvoke(dlgt, new object[] { controller, progressInfo } );
				return;
			}

			// The bar range is 0 to 100, so ProgressBar throws for a value outside it.
			this.ProgressBar.Value = progressInfo.percentDone;
			this.ProgressBar.Update();
			
			// Each event at 100 or more calls DoEnd, so two such events end the run twice.
			if (progressInfo.percentDone >= 100)
			{
				ReadyToEnd();
			}
		}


		private void ReadyToEnd()
		{
			this.MyController.DoEnd(bFailure);
		}


		public virtual void MyController_OnProgressFailure(object controller, ProgressFailureArgs failureInfo)
		{	
			bFailure = true;

			// With context "Sync" and error "Timeout" the key is "Sync.Failure.Timeout", and with
			// an empty error it is "Sync.Failure".
			StringBuilder builder = new StringBuilder(currentContext);

			if (failureInfo.error.Length > 0)
			{
                builder.Append(".Failure.");
                builder.Append(failureInfo.error);
            }
			else
            {
                builder.Append(".Failure");
            }

            try
            {
            // The alert is queued on the WPF dispatcher and the handler returns at once, so the
            // failure shows while progress events keep arriving.
            WpfGuiUtils.ApplicationDispatcher.BeginInvoke(new Action(() =>
            {
                new KioskMessageWindowXL()
                {
                    TextColor = System.Drawing.Color.White,
                    LabelDatabaseKeys = "Common.OK",
                    ButtonDatabaseKeys = "Dialog.Button.OK",
                    MessageDatabaseKey = builder.ToString(),
                    BackgroundDatabaseKey = "Dialog.Background.Alert",
                    Topmost = true
                }.ShowDialog();
			}));
            }
            catch (System.IO.FileNotFoundException)   // the message window is WPF, which Mono has not: the failure goes unshown
            {
            }
		}


		/// <summary>
		/// Resets the bar, the failure flag and the context, and does not call DoBegin again.
		/// </summary>
		public virtual void MyController_OnProgressRestart(object controller, EventArgs nullArgs)
		{
			Setup(false);
		}

		////////////////////////////////////////////////////////////////////
		// IDialogProgress methods - Begin
		////////////////////////////////////////////////////////////////////

		DialogResult IDialogProgress.DialogResult
        {
			// Forwards to the form's own DialogResult, so setting it through the interface acts as
			// on the Form.
			get { return DialogResult; }
			set { DialogResult = value; }
		}

		void IDialogProgress.Update()
		{
			base.Update();
		}

		////////////////////////////////////////////////////////////////////
		// IDialogProgress methods - End
		////////////////////////////////////////////////////////////////////

	}
}
