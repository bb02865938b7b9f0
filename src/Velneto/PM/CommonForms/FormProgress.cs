/*
 * Shows a kiosk progress screen whose text, background and optional cancel button are chosen by
 * database keys built from a progress context name, while an IProgressController does the actual
 * work. On activation the form resets a 0–100 bar, subscribes once to the controller's progress,
 * failure, restart and optional cancel events, and starts a 100 ms timer whose tick calls DoBegin.
 * Progress events may arrive on other threads and are re-posted to the UI thread. The first report
 * at or above 100 calls DoEnd, passing whether a failure was seen. Failures set that flag and may
 * show a modal message box, and Dispose detaches the controller events again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using System.Text;

namespace Velneto.PM.CommonForms
{
	/// <summary>
	/// Common form that handles generic progress extensibly by using
	/// progress handler delegates and displaying common artwork,
	/// including support for localized text. Designed to be usable
	/// from any project. User of form need only load the appropriate
	/// artwork and add delegate hookups to the instantiated FormProgress controller,
	/// as well as setting the ProgressContext attribute to
	/// the artwork name (i.e., FormSendingWhatever for formSendingWhatever.xml).
	/// If no artwork is provided, the default artwork is the background
	/// and progress bar with support for messages.
	/// </summary>
	public class FormProgress : KioskFormBase, IKioskActionSettings, IKioskViewTransition, IKioskQueueManagerButtonSettings
	{	
		private TransparentLabel ProgressText;		// display the current message, if any
		private ProgressBar ProgressBar;		// progress bar showing % done for current operation
		/// <summary>
		/// Background panel; its key, position and size change with bar visibility and with the
		/// cancel button.
		/// </summary>
		private BorderPanel ProgressBkgnd;

		/// <summary>
		/// True while the handlers are attached to the controller's events; Setup and Unhook test
		/// it so each handler is attached at most once and removed only if it was attached.
		/// </summary>
		private bool ConnectedToProgressSource;

		/// <summary>
		/// One-shot timer created by Setup(true) that defers DoBegin; ReadyToStart and Dispose stop
		/// it and clear the reference.
		/// </summary>
		private Timer	DelayTimer;

		/// <summary>
		/// Set by a failure event and cleared by Setup; passed to DoEnd so the controller knows
		/// whether this run failed.
		/// </summary>
		protected bool bFailure;
		/// <summary>
		/// Prefix for every database key this form builds, e.g. "FormSendingWhatever" gives
		/// "FormSendingWhatever.MessageTextKey"; taken from the view's ProgressContext attribute,
		/// else from the controller on activation.
		/// </summary>
		protected string currentContext;
		private ViewSettings mViewSettings;
		private bool _hideBeforeEnd=false;
		/// <summary>
		/// Latches on the first report at or above 100 so DoEnd is requested once per activation
		/// even if more completion reports arrive; cleared in KioskViewActivated.
		/// </summary>
		private bool _alreadyGot100=false;

		#region Controller Interface Definitions
		
		private TransparentLabel cancelButtonLabel;
		private ImageButton cancelButton;
		private System.ComponentModel.Container components = null;
		public FormProgress(ViewSettings viewSettings) : base(viewSettings)
		{
			ConnectedToProgressSource = false;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			ButtonPlatformVisible=false;

			// Do our custom init based on ViewSettings.
			Name = "VK_PROGRESS";
			mViewSettings = viewSettings;
			// An empty attribute is not an error here; KioskViewActivated falls back to the
			// controller's ProgressContext.
			currentContext = viewSettings.Navigator.GetAttribute("ProgressContext", "");
			string tmp = viewSettings.Navigator.GetAttribute("HideBeforeEnd", "");
			if (tmp != null && tmp.Length > 0)
			{
				// Only the exact strings "true" or "True" turn hiding on; "TRUE", "yes" or an
				// empty value leave it off.
				if (tmp.Equals("true") || tmp.Equals("True"))
				{
					HideBeforeEnd = true;
				}
			}
		}
		/// <summary>
		/// Detaches the cancel click, the pending timer and the controller events so no further
		/// events reach the disposed form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Removing with a freshly built delegate works because delegates compare equal by
				// target and method.
				cancelButton.Click -= new EventHandler(cancelButton_Click);
				if( DelayTimer != null ) 
				{
					DelayTimer.Tick-=new EventHandler( ReadyToStart );
					DelayTimer.Stop();
					DelayTimer.Enabled = false;
					DelayTimer = null;
				}
				if (components != null) 
				{
					components.Dispose();
				}
				Unhook();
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
			this.ProgressText = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.ProgressBar = new System.Windows.Forms.ProgressBar();
			this.ProgressBkgnd = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
			this.cancelButton = new ImageButton();
			this.cancelButtonLabel = new TransparentLabel();
			this.SuspendLayout();
			// 
			// ProgressText
			// 
			this.ProgressText.DatabaseKey = "VK_GENERIC_PROGRESS";
			this.ProgressText.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
			this.ProgressText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogLabel;
			this.ProgressText.ForeColor = System.Drawing.Color.Black;
			this.ProgressText.Location = new System.Drawing.Point(224, 291);
			this.ProgressText.Name = "ProgressText";
			this.ProgressText.Size = new System.Drawing.Size(580, 72);
			this.ProgressText.TabIndex = 5;
			this.ProgressText.Text = "ProgressText";
			this.ProgressText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.ProgressText.TextAlignLocked = false;
			this.ProgressText.TextColorKey = null;
			this.ProgressText.TextDatabaseKey = "VK_GENERIC_PROGRESS";
			this.ProgressText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogLabel;
			this.ProgressText.TextMargin = 0;
			this.ProgressText.TextOpacity = 255;
			this.ProgressText.TextTrimming = System.Drawing.StringTrimming.Word;
			this.ProgressText.TextUseParentText = true;
			this.ProgressText.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// ProgressBar
			// 
			this.ProgressBar.Location = new System.Drawing.Point(235, 444);
			this.ProgressBar.Name = "ProgressBar";
			this.ProgressBar.Size = new System.Drawing.Size(559, 52);
			this.ProgressBar.TabIndex = 6;
			this.ProgressBar.Visible = false;
			// 
			// ProgressBkgnd
			// 
			this.ProgressBkgnd.DatabaseKey = "Common.ProgressBackground";
			this.ProgressBkgnd.Location = new System.Drawing.Point(181, 180);
			this.ProgressBkgnd.Name = "ProgressBkgnd";
			this.ProgressBkgnd.Size = new System.Drawing.Size(666, 417);
			this.ProgressBkgnd.TabIndex = 7;
			// 
			// cancelButton
			// 
			this.cancelButton.DatabaseKey = "";
			this.cancelButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.cancelButton.Hilighted = false;
			this.cancelButton.Location = new System.Drawing.Point(477, 493);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(77, 77);
			this.cancelButton.TabIndex = 8;
			this.cancelButton.TextAlignLocked = false;
			this.cancelButton.TextColorKey = null;
			this.cancelButton.TextDatabaseKey = null;
			this.cancelButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.cancelButton.TextMargin = 0;
			this.cancelButton.TextOpacity = 255;
			this.cancelButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.cancelButton.TextUseParentText = false;
			this.cancelButton.Trimming = System.Drawing.StringTrimming.Word;
			this.cancelButton.Visible = false;
			this.cancelButton.Click += new EventHandler(cancelButton_Click);
			// 
			// cancelButtonLabel
			// 
			this.cancelButtonLabel.DatabaseKey = null;
			this.cancelButtonLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.cancelButtonLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.GeneralText;
			this.cancelButtonLabel.ForeColor = System.Drawing.Color.White;
			this.cancelButtonLabel.Location = new System.Drawing.Point(377, 572);
			this.cancelButtonLabel.Name = "cancelButtonLabel";
			this.cancelButtonLabel.Size = new System.Drawing.Size(277, 24);
			this.cancelButtonLabel.TabIndex = 9;
			this.cancelButtonLabel.Text = "cancel";
			this.cancelButtonLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.cancelButtonLabel.TextAlignLocked = false;
			this.cancelButtonLabel.TextColorKey = null;
			this.cancelButtonLabel.TextDatabaseKey = null;
			this.cancelButtonLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.GeneralText;
			this.cancelButtonLabel.TextMargin = 0;
			this.cancelButtonLabel.TextOpacity = 255;
			this.cancelButtonLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.cancelButtonLabel.TextUseParentText = true;
			this.cancelButtonLabel.Trimming = System.Drawing.StringTrimming.Word;
			this.cancelButtonLabel.Visible = false;
			// 
			// FormProgress
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.ProgressBar);
			this.Controls.Add(this.cancelButtonLabel);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.ProgressText);
			this.Controls.Add(this.ProgressBkgnd);
			this.Name = "FormProgress";
			this.Text = "FormProgress";
			this.Controls.SetChildIndex(this.ProgressBkgnd, 0);
			this.Controls.SetChildIndex(this.ProgressText, 0);
			this.Controls.SetChildIndex(this.cancelButton, 0);
			this.Controls.SetChildIndex(this.cancelButtonLabel, 0);
			this.Controls.SetChildIndex(this.ProgressBar, 0);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		#region OverridableFormBaseMethods
		private bool HideBeforeEnd
		{
			get {return _hideBeforeEnd;}
			set {_hideBeforeEnd = value;}
		}
		/// <summary>
		/// Hard cast: a controller that does not implement IProgressController throws
		/// InvalidCastException on first use, whereas MyDocController simply yields null.
		/// </summary>
		protected virtual IProgressController MyController 
		{
			get { return (IProgressController) base.Controller; }
		}

		protected virtual IProgressDocumentController MyDocController
		{
			get { return base.Controller as IProgressDocumentController; }
		}

		#endregion

		/// <summary>
		/// Hands the controller the view settings the form was built with before letting it decide
		/// the initial view change.
		/// </summary>
		public override ViewChange InitializeKioskFormView()
		{
			MyController.SetViewSettings(mViewSettings);
			return MyController.InitializeKioskFormView(); 
		}
   
		#region IKioskActionSettings Members

		/// <summary>
		/// The kiosk action button is hidden on this screen, so its graphic and text keys below are
		/// empty.
		/// </summary>
		public bool ActionVisible
		{
			get 
			{
				return false;
			}
		}

		public string ActionGraphicKey
		{
			get 
			{
				return "";
			}
		}

		public string ActionTextKey
		{
			get 
			{
				return "";
			}
		}
		#endregion

		#region IKioskViewTransition Members

		/// <summary>
		/// Runs each time the view is shown: resets visibility and the completion latch, picks keys
		/// from the context, optionally adds the cancel button, and calls Setup(true) to begin;
		/// layout is suspended so the moves and key changes are applied together.
		/// </summary>
		public void KioskViewActivated()
		{
			this.SuspendLayout();
			SetProgressBarVisibility(MyController.ShowProgressBar());
			ProgressText.Visible = MyController.ShowMessage();
			_alreadyGot100 = false;

			// now find the colors for the progress bar, and set
			GuiUtils.SetProgressBarColors( ProgressBar, MediaSupport.Instance.GetColor("ProgressBar.Background", Color.White), MediaSupport.Instance.GetColor("ProgressBar.Foreground", Color.Blue));

			if (currentContext == null || currentContext.Length <= 0)
			{	// then we don't know how to proceed
				currentContext = MyController.ProgressContext;
			}
			// Without a bar the alert background is used; AddCancelButton, run below, replaces
			// this key again when a cancel button is configured.
			if (MyController.ShowProgressBar() == false)
			{
				ProgressBkgnd.DatabaseKey = "Dialog.Background.Alert";
			}
			string cancelButtonKey=mViewSettings.Navigator.GetAttribute("CancelButtonDatabaseKey", "");
			string cancelTextKey=mViewSettings.Navigator.GetAttribute("CancelLabelDatabaseKey", "");
			// The cancel button appears only when the view names a button key; the label key may
			// be empty.
			if (cancelButtonKey != null && cancelButtonKey.Length > 0)
			{
				AddCancelButton(cancelButtonKey, cancelTextKey);
			}
			// set the messages
			// FormBase has a message setting... 
			StringBuilder tempMsg = new StringBuilder(currentContext);
			tempMsg.Append(".MessageTextKey");
			MessageTextKey = tempMsg.ToString();
			// set up the progress text
			StringBuilder tempProgress = new StringBuilder(currentContext);
			tempProgress.Append(".ProgressTextKey");
			// Document-checking controllers share one fixed progress text key instead of the
			// context-based one.
			if (MyDocController!=null && MyDocController.DocumentForm())
                ProgressText.DatabaseKey = "FormCheckForDocuments.ProgressTextKey";
			else
                ProgressText.DatabaseKey = tempProgress.ToString();

			Setup(true);

			this.ResumeLayout();
        }


		/// <summary>
		/// Resets the bar to 0 on a 0–100 scale and clears the failure flag, attaches handlers
		/// unless already attached, and only when bCallDoBegin is true arms a timer that starts the
		/// controller; a restart passes false, so it resets the display without calling DoBegin
		/// again.
		/// </summary>
		private void Setup( bool bCallDoBegin)
		{
			ProgressBar.Minimum = 0;
			ProgressBar.Maximum = 100;
			ProgressBar.Value = 0;
			// Repaints now so the reset bar is visible before any work begins.
			ProgressBar.Update();
			bFailure = false;

			if(!ConnectedToProgressSource)
			{
                MyController.OnProgress += new ProgressHandler(MyController_OnProgress);
                MyController.OnProgressFailure += new ProgressFailureHandler(MyController_OnProgressFailure);
				MyController.OnProgressRestart += new ProgressRestartHandler(MyController_OnProgressRestart);
				// Cancel notification is optional: only controllers implementing
				// IListenForCancelProgressController get the extra handler.
				IListenForCancelProgressController cancelController = MyController as IListenForCancelProgressController;
				if(cancelController != null)
				{
					cancelController.OnProgressCancel += new ProgressCancelHandler(MyController_OnProgressCancel);
				}
				ConnectedToProgressSource=true;
			}
			if(bCallDoBegin==true)
			{
				// A Windows Forms timer ticks on the UI thread after this call chain returns, so
				// DoBegin runs about 100 ms later, once activation and layout have finished.
				DelayTimer = new Timer();
				DelayTimer.Tick+=new EventHandler( ReadyToStart );
				DelayTimer.Interval=100;
				DelayTimer.Start();
			}
		}

        /// <summary>
        /// Stopping and dropping the timer makes it fire once; the finally block runs after either
        /// return, so DoBegin follows on every path.
        /// </summary>
        private void ReadyToStart(object myObject, EventArgs myEventArgs)
        {
            try
            {
                DelayTimer.Stop();
                DelayTimer.Enabled = false;
                DelayTimer = null;
                return;
            }
            catch (Exception)
            {
                //ignore
                return;
            }
            finally
            {
                //always try to start even if we failed to stop the timer
                MyController.DoBegin();
            }
        }

		/// <summary>
		/// Back and start-over buttons are hidden while progress runs.
		/// </summary>
		public override bool PreviousVisible
		{
			get 
			{
				return false;
			}
		}

		public override bool StartOverVisible
		{
			get 
			{
				return false;
			}
		}
 
        /// <summary>
        /// Off the UI thread the report is re-posted with BeginInvoke and this call returns at
        /// once; on the UI thread it refreshes visibility, moves the bar and, on the first report
        /// at or above 100, asks the controller to end, hiding the screen first if HideBeforeEnd is
        /// set.
        /// </summary>
        private void MyController_OnProgress(object controller, ProgressEventArgs progressInfo)
        {
            if (InvokeRequired)
            {
                var handler = new ProgressHandler(MyController_OnProgress);

                BeginInvoke(handler, controller, progressInfo);
                return;
            }
            SetProgressBarVisibility(MyController.ShowProgressBar());
            ProgressText.Visible = MyController.ShowMessage();		
            // Values outside 0–100 leave the bar where it is, but a value such as 120 still passes
            // the completion test below and ends the run.
            if (progressInfo.percentDone <= ProgressBar.Maximum && progressInfo.percentDone >= ProgressBar.Minimum)
            {
                ProgressBar.Value = progressInfo.percentDone;
            }
            ProgressBar.Update();		
            if (progressInfo.percentDone>=100 && _alreadyGot100==false)
            {	// we are complete, call DoEnd
                _alreadyGot100=true;
                if (HideBeforeEnd == true)
                {
                    HideFirst();
                }
                else
                    ReadyToEnd();
            }
        }

		/// <summary>
		/// Hides every element and calls Update so the blank screen is painted before DoEnd runs.
		/// </summary>
		private void HideFirst()
		{	// hide the progress bar and message text
			ProgressBkgnd.Visible = false;
			SetProgressBarVisibility(false);
			ProgressText.Visible = false;
			cancelButton.Visible = false;
			cancelButtonLabel.Visible = false;
			Update();
			ReadyToEnd();
		}

		/// <summary>
		/// Passes the failure flag recorded since the last Setup.
		/// </summary>
		private void ReadyToEnd()
		{
			MyController.DoEnd(bFailure);
		}

		/// <summary>
		/// Builds the message key from context and error, e.g. context "FormSendingWhatever" with
		/// error "Timeout" gives "FormSendingWhatever.Failure.Timeout", and an empty error gives
		/// "FormSendingWhatever.Failure"; virtual so derived forms can change this handling.
		/// </summary>
		protected virtual void MyController_OnProgressFailure(object controller, ProgressFailureArgs failureInfo)
		{	// the next time we see anything here is when the user clicks the OK button on the
			// dialog. We do not want to unhook until after the controller has been changed to the next state.
			// main shutdown and unhooking will be handled in the controller.
			// Then, all we are doing here is showing the dialog 
			if (InvokeRequired)
			{
                var handler = new ProgressFailureHandler(MyController_OnProgressFailure);
				BeginInvoke(handler, controller, failureInfo);
				return;
			}
			// Recorded even when ShowFailure returns false, so the later DoEnd still reports the
			// failure.
			bFailure = true;	// record the failure
			if (MyController.ShowFailure())
			{
				StringBuilder tempBldr = new StringBuilder(currentContext);
				if (failureInfo.error.Length > 0)
				{
					tempBldr.Append(".Failure.");
					tempBldr.Append(failureInfo.error);
				}
				else
				{
					tempBldr.Append(".Failure");
				}
				// With extra detail the key is first resolved to its localized text and arg0 is
				// appended on a new line; that combined text, not a key, is then given to the
				// dialog as its message.
				if (failureInfo.arg0 != null)
				{
					tempBldr =new StringBuilder(MediaSupport.Instance.GetTextString(tempBldr.ToString()));
					tempBldr.Append(Environment.NewLine);
                    tempBldr.Append(failureInfo.arg0);
				}
				KioskMessageBox dlg = new KioskMessageBox();
				dlg.TextColor = Color.White;
				dlg.LabelDatabaseKeys = "Common.OK";
				dlg.ButtonDatabaseKeys = "Dialog.Button.OK";
				dlg.MessageDatabaseKey = tempBldr.ToString();
				dlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
				dlg.ShowDialog();
			}
		}

		/// <summary>
		/// Resets the bar and failure flag for a retried run while keeping the existing
		/// subscriptions and without calling DoBegin.
		/// </summary>
		private void MyController_OnProgressRestart(object controller, EventArgs nullArgs)
		{	
			if (InvokeRequired)
			{
                var handler = new ProgressRestartHandler(MyController_OnProgressRestart);
				BeginInvoke(handler, controller, nullArgs);
				return;
			}
			Setup( false );
		}

		/// <summary>
		/// Ends the run when the controller reports a cancel, passing the current failure flag.
		/// </summary>
		private void MyController_OnProgressCancel(object controller, EventArgs nullArgs)
		{	
			if (InvokeRequired)
			{
                var handler = new ProgressCancelHandler(MyController_OnProgressCancel);
				BeginInvoke(handler, controller, nullArgs);
				return;
			}
			MyController.DoEnd(bFailure);
		}

		/// <summary>
		/// Detaches the handlers attached by Setup; the flag makes repeated calls harmless and lets
		/// a later Setup attach again.
		/// </summary>
		private void Unhook()
		{
			if (ConnectedToProgressSource == true)
			{
                MyController.OnProgress -= new ProgressHandler(MyController_OnProgress);
                MyController.OnProgressFailure -= new ProgressFailureHandler(MyController_OnProgressFailure);
				MyController.OnProgressRestart -= new ProgressRestartHandler( MyController_OnProgressRestart);
				IListenForCancelProgressController cancelController = MyController as IListenForCancelProgressController;
				if(cancelController != null)
				{
					cancelController.OnProgressCancel -= new ProgressCancelHandler(MyController_OnProgressCancel);
				}
				ConnectedToProgressSource = false;
			}
		}

		/// <summary>
		/// Does nothing unless the controller implements ICancelProgressController; otherwise the
		/// controller decides how cancelling ends the run.
		/// </summary>
		private void cancelButton_Click(object sender, EventArgs e)
		{
			ICancelProgressController cancelController = MyController as ICancelProgressController;
			if(cancelController != null)
			{
				cancelController.DoCancel();

			} 
		}

		/// <summary>
		/// BringToFront keeps the bar above the background panel in z-order whenever it is shown.
		/// </summary>
		private void SetProgressBarVisibility(bool visible)
		{
			if (visible == true)
			{
				ProgressBar.Visible = true;
				ProgressBar.BringToFront();
			}
			else
			{
				ProgressBar.Visible = false;
			}
		}

		/// <summary>
		/// Switches to a taller layout: the background moves from y=180 to 150 and grows from 417
		/// to 477 high, the text from 291 to 251, and the bar from 444 to 384 so it ends at 436,
		/// above the button at y=493.
		/// </summary>
		private void AddCancelButton(string buttonKey, string labelKey)
		{
			cancelButton.DatabaseKey=buttonKey;
			cancelButton.Visible=true;
			cancelButtonLabel.TextDatabaseKey=labelKey;
			cancelButtonLabel.Visible=true;
			ProgressBkgnd.DatabaseKey= MyController.ShowProgressBar() ? "Common.ProgressButtonBackground" : "Dialog.Background.AlertTall";
			ProgressBkgnd.Location=new Point(181, 150);
			ProgressBkgnd.Size=new Size(666, 477);
			ProgressText.Location=new Point(224, 251);
			ProgressBar.Location=new Point(235, 384);
		}

		#endregion
	}

	/// <summary>
	/// Percent complete reported to the form; values 0–100 move the bar and 100 or more ends the
	/// run.
	/// </summary>
	public class ProgressEventArgs : EventArgs
	{
		public readonly int percentDone;
		public ProgressEventArgs(int percentDone)
		{
			this.percentDone=percentDone;
		}
	}

	/// <summary>
	/// Progress report that carries the current and total image counts alongside the percent.
	/// </summary>
	public class PTPProgressEventArgs : EventArgs
	{
		public readonly int percentDone;
		public readonly int currentImageCount;
		public readonly int totalImageCount;
		public PTPProgressEventArgs(int percentDone, int currentImageCount, int totalImageCount)
		{
			this.percentDone = percentDone;
			this.currentImageCount = currentImageCount;
			this.totalImageCount = totalImageCount;
		}
	}

	/// <summary>
	/// Failure details: error selects the message key suffix, and arg0, when not null, is shown as
	/// an extra line under the localized message.
	/// </summary>
	public class ProgressFailureArgs : EventArgs
	{
		public readonly string error;
		public readonly string arg0;
		public ProgressFailureArgs(string error)
		{
			this.error=error;
			this.arg0=null;
		}		
		public ProgressFailureArgs(string error, string arg0)
		{
			this.error=error;
			this.arg0=arg0;
		}		
	}
}
