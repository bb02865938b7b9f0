/*
 * Borderless, topmost progress dialog whose bar is driven by events from a progress controller.
 * The constructor calls KioskViewActivated, which calls Setup: it resets the bar to 0–100, reads
 * the controller's context, attaches the three handlers once and starts a one-shot timer whose
 * tick calls DoBegin. Progress events move the bar, and at 100 DoEnd gets the failure flag.
 * Failure events set that flag and show a message keyed from the context. A restart reruns Setup
 * without calling DoBegin again. MyController returns null here and Setup dereferences it during
 * construction, so only a subclass that overrides it gets a working dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Text;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.CommonForms
{
	public class DialogProgress : System.Windows.Forms.Form, IDialogProgress
	{
		private TransparentLabel label1;
		private TransparentLabel StatusLable;
		private TransparentLabel cancelButtonLabel;
		private ProgressBar ProgressBar;
		/// <summary>
		/// Makes Setup attach handlers only once, and makes Dispose detach them only when they were
		/// attached.
		/// </summary>
		private bool ConnectedToProgressSource = false;
		private Timer DelayTimer;
		/// <summary>
		/// Cleared by each Setup, set by any failure event, and passed to DoEnd once progress
		/// reaches 100.
		/// </summary>
		private bool bFailure;
		/// <summary>
		/// Copied from the controller in Setup; used as the prefix of failure message keys.
		/// </summary>
		private string currentContext;
		private ImageButton cancelButton;
        private ImageBox BackGroundBox;
		private System.ComponentModel.Container components = null;
        private IMediaSupport _mm = MediaSupport.Instance;

		public DialogProgress()
		{
			ConnectedToProgressSource = false;
			InitializeComponent();
			Name = "VK_PROGRESS";
			BringToFront();
			KioskViewActivated();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Removing with a new delegate works because delegates on the same target and
				// method compare equal.
				cancelButton.Click -= new System.EventHandler(this.cancelButton_Click);

				if ( DelayTimer != null )
				{
					DelayTimer.Tick -= new EventHandler(this.ReadyToStart);
					DelayTimer.Stop();
					DelayTimer.Enabled = false;
					DelayTimer = null;
				}

				if (components != null) 
				{
					components.Dispose();
				}

				if (ConnectedToProgressSource)
				{
					// Detaching stops the controller's events from holding a reference to this
					// form after disposal.
					MyController.OnProgress -= new ProgressHandler(this.MyController_OnProgress);
					MyController.OnProgressFailure -= new ProgressFailureHandler(this.MyController_OnProgressFailure);
					MyController.OnProgressRestart -= new ProgressRestartHandler(this.MyController_OnProgressRestart);
					ConnectedToProgressSource = false;
				}

				if ( ProgressBar != null )
				{
					ProgressBar.Dispose();
				}

                if(BackGroundBox != null)
                    BackGroundBox.Dispose();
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
            this.label1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.cancelButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.StatusLable = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.cancelButtonLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.BackGroundBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // ProgressBar
            // 
            this.ProgressBar.Location = new System.Drawing.Point(55, 240);
            this.ProgressBar.Name = "ProgressBar";
            this.ProgressBar.Size = new System.Drawing.Size(559, 52);
            this.ProgressBar.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.DatabaseKey = null;
            this.label1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.label1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormTitle;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.IdentifierForControl = null;
            this.label1.Location = new System.Drawing.Point(34, 96);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(600, 72);
            this.label1.StaticContentControl = true;
            this.label1.TabIndex = 0;
            this.label1.Text = "label";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label1.TextAlignLocked = false;
            this.label1.TextColorKey = null;
            this.label1.TextDatabaseKey = null;
            this.label1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormTitle;
            this.label1.TextMargin = 0;
            this.label1.TextOpacity = 255;
            this.label1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label1.TextUseParentText = true;
            this.label1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // cancelButton
            // 
            this.cancelButton.DatabaseKey = "Common.SmallRedCancel";
            this.cancelButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Dialog;
            this.cancelButton.Hilighted = false;
            this.cancelButton.IdentifierForControl = null;
            this.cancelButton.Location = new System.Drawing.Point(296, 360);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(77, 77);
            this.cancelButton.StaticContentControl = true;
            this.cancelButton.TabIndex = 9;
            this.cancelButton.Text = "cancelButton";
            this.cancelButton.TextAlignLocked = false;
            this.cancelButton.TextColorKey = null;
            this.cancelButton.TextDatabaseKey = null;
            this.cancelButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Dialog;
            this.cancelButton.TextMargin = 0;
            this.cancelButton.TextOpacity = 255;
            this.cancelButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.cancelButton.TextUseParentText = false;
            this.cancelButton.Trimming = System.Drawing.StringTrimming.Word;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // StatusLable
            // 
            this.StatusLable.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.StatusLable.DatabaseKey = null;
            this.StatusLable.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.StatusLable.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormTitle;
            this.StatusLable.ForeColor = System.Drawing.Color.White;
            this.StatusLable.IdentifierForControl = null;
            this.StatusLable.Location = new System.Drawing.Point(55, 240);
            this.StatusLable.Name = "StatusLable";
            this.StatusLable.Size = new System.Drawing.Size(559, 52);
            this.StatusLable.StaticContentControl = true;
            this.StatusLable.TabIndex = 10;
            this.StatusLable.Text = "label";
            this.StatusLable.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.StatusLable.TextAlignLocked = false;
            this.StatusLable.TextColorKey = null;
            this.StatusLable.TextDatabaseKey = null;
            this.StatusLable.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormTitle;
            this.StatusLable.TextMargin = 0;
            this.StatusLable.TextOpacity = 255;
            this.StatusLable.TextTrimming = System.Drawing.StringTrimming.Word;
            this.StatusLable.TextUseParentText = true;
            this.StatusLable.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // cancelButtonLabel
            // 
            this.cancelButtonLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cancelButtonLabel.DatabaseKey = null;
            this.cancelButtonLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.cancelButtonLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormTitle;
            this.cancelButtonLabel.ForeColor = System.Drawing.Color.White;
            this.cancelButtonLabel.IdentifierForControl = null;
            this.cancelButtonLabel.Location = new System.Drawing.Point(286, 432);
            this.cancelButtonLabel.Name = "cancelButtonLabel";
            this.cancelButtonLabel.Size = new System.Drawing.Size(96, 32);
            this.cancelButtonLabel.StaticContentControl = true;
            this.cancelButtonLabel.TabIndex = 11;
            this.cancelButtonLabel.Text = "label";
            this.cancelButtonLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cancelButtonLabel.TextAlignLocked = false;
            this.cancelButtonLabel.TextColorKey = null;
            this.cancelButtonLabel.TextDatabaseKey = null;
            this.cancelButtonLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormTitle;
            this.cancelButtonLabel.TextMargin = 0;
            this.cancelButtonLabel.TextOpacity = 255;
            this.cancelButtonLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.cancelButtonLabel.TextUseParentText = true;
            this.cancelButtonLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // BackGroundBox
            // 
            this.BackGroundBox.DatabaseKey = "Common.ProgressButtonBackground";
            this.BackGroundBox.Location = new System.Drawing.Point(0, 0);
            this.BackGroundBox.Name = "BackGroundBox";
            this.BackGroundBox.Size = new System.Drawing.Size(666, 477);
            this.BackGroundBox.TabIndex = 12;
            // 
            // DialogProgress
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(666, 477);
            this.ControlBox = false;
            this.Controls.Add(this.ProgressBar);
            this.Controls.Add(this.cancelButtonLabel);
            this.Controls.Add(this.StatusLable);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cancelButton);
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

		#region Controller Interface Methods

		public virtual IDialogProgressController MyController
		{
			get
			{
				return null;
			}
		}

		#endregion

		#region IDialogProgress Members

		/// <summary>
		/// The argument is a media text key resolved through GetTextString, not the text that is
		/// shown; the same applies to the two setters below.
		/// </summary>
		public void SetMessageLabel(string textID)
		{
			label1.Text= _mm.GetTextString(textID);
		}

		public void SetStatusLabel(string textID)
		{
            StatusLable.Text = _mm.GetTextString(textID);
		}

		public void SetDialogButtonLabel(string textID)
		{
			cancelButtonLabel.Text = _mm.GetTextString(textID);
		}

		public void SetLabelFontCategory(TextCategory fontCategory)
		{
			label1.TextFontCategory=fontCategory;
		}

		public void SetStatusLabelFontCategory(TextCategory fontCategory)
		{
			StatusLable.TextFontCategory=fontCategory;
		}

		/// <summary>
		/// Does nothing here; the cancel button has an effect only if a subclass overrides this
		/// handler.
		/// </summary>
		protected virtual void cancelButton_Click(object sender, System.EventArgs e)
		{
		}

		public void DisableProgressButton()
		{
			cancelButtonLabel.Visible = false;
			cancelButton.Visible = false;
		}

		public void EnableProgressButton()
		{
			cancelButtonLabel.Visible = true;
			cancelButton.Visible = true;
		}

		#endregion

		public void KioskViewActivated()
		{
			Setup(true);
			// White and Yellow are passed as the fallback colors for the bar's background and
			// foreground keys.
			GuiUtils.SetProgressBarColors( this.ProgressBar, MediaSupport.Instance.GetColor("ProgressBar.Background", Color.White ), MediaSupport.Instance.GetColor("ProgressBar.Foreground", Color.Yellow)  );
		}

		protected virtual void Setup(bool bCallDoBegin)
		{
			ProgressBar.Minimum=0;
			ProgressBar.Maximum=100;
			ProgressBar.Value=0;
			ProgressBar.Update();
			// Read again on every Setup, so a restart picks up the controller's current context.
			currentContext=MyController.ProgressContext;

			bFailure=false;

			if (!ConnectedToProgressSource)
			{
				MyController.OnProgress += new ProgressHandler(this.MyController_OnProgress);
				MyController.OnProgressFailure += new ProgressFailureHandler(this.MyController_OnProgressFailure);
				MyController.OnProgressRestart += new ProgressRestartHandler(this.MyController_OnProgressRestart);
				ConnectedToProgressSource = true;
			}
			if (bCallDoBegin)
			{
				// DoBegin is deferred to the first tick of a 100 ms WinForms timer, so it runs
				// from the UI message loop after the constructor returns rather than inside it.
				DelayTimer = new System.Windows.Forms.Timer();
				DelayTimer.Tick += new EventHandler(this.ReadyToStart);
				DelayTimer.Interval = 100;
				DelayTimer.Start();
			}
		}

		private void ReadyToStart(object myObject, EventArgs myEventArgs)
		{
			try
			{
				// Unhooking and dropping the timer makes the tick fire once; the finally ensures
				// DoBegin still runs if this cleanup throws.
				DelayTimer.Tick -= new EventHandler(this.ReadyToStart);
				DelayTimer.Stop();
				DelayTimer.Enabled = false;
				DelayTimer = null;
			}
			catch (Exception)
			{
			}
			finally
			{
				MyController.DoBegin();
			}
		}

		public virtual void MyController_OnProgress(object controller, ProgressEventArgs progressInfo)
		{
			// Events raised off the UI thread are re-posted with BeginInvoke, and the handler runs
			// again on the form's thread before touching the bar.
			if (this.InvokeRequired == true)
			{
				ProgressHandler del = new ProgressHandler(MyController_OnProgress);
				BeginInvoke(del, new object[] {controller, progressInfo});
				return;
			}
			// percentDone is assigned directly, so values outside 0–100 make ProgressBar throw;
			// each event at 100 or more calls ReadyToEnd.
			ProgressBar.Value=progressInfo.percentDone;
			ProgressBar.Update();
			if ( progressInfo.percentDone >= 100 )
			{
				ReadyToEnd();
			}
		}

		private void ReadyToEnd()
		{
			// Tells the controller whether any failure was reported since the last Setup.
			MyController.DoEnd(bFailure);
		}

		public virtual void MyController_OnProgressFailure(object controller, ProgressFailureArgs failureInfo)
		{
			bFailure=true;
			// Builds a media key: context "Upload" with error "Timeout" gives
			// "Upload.Failure.Timeout", and an empty error gives "Upload.Failure".
			StringBuilder errorMessage=new StringBuilder(currentContext);
			if (failureInfo.error.Length>0)
			{
				errorMessage.Append(".Failure.");
				errorMessage.Append(failureInfo.error);
			}
			else
			{
				errorMessage.Append(".Failure");
			}

            KioskMessageBox customBox = new KioskMessageBox();
            customBox.TextColor = Color.White;
            customBox.LabelDatabaseKeys = "Common.OK";
            customBox.ButtonDatabaseKeys = "Dialog.Button.OK";
            customBox.MessageDatabaseKey = errorMessage.ToString();
            customBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            customBox.TopMost = true;
            // Modal, so this handler blocks until the OK button is pressed.
            customBox.ShowDialog();
		}

		public virtual void MyController_OnProgressRestart(object controller, EventArgs nullArgs)
		{
			// Passing false resets the bar and the failure flag without starting a new timer, and
			// the handlers already attached stay as they are.
			Setup(false);
		}
		#region IDialogProgress Members

		/// <summary>
		/// Forwards to Form.DialogResult so callers using the interface can read and set it.
		/// </summary>
		DialogResult IDialogProgress.DialogResult
		{
			set
			{
				DialogResult = value;
			}
			get
			{
				return DialogResult;
			}
		}

		void IDialogProgress.Update()
		{
			Update();
		}

		#endregion
	}
}
