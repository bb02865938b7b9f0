/*
 * Shows a progress screen that a progress controller drives. On activation the form reads its
 * context and options from the view settings and the controller, builds text keys from the
 * context, subscribes to the controller's progress, failure, restart and (where offered) cancel
 * events, and starts the controller's work through a short one-shot timer. Progress events, which
 * may arrive on other threads, are passed back to the UI thread and move the bar; the first report
 * of 100 percent hands control back through DoEnd with the failure flag. A failure event sets that
 * flag and can show one alert. For PTP capture devices, found through the task session, a second
 * progress event also shows image counts, and Dispose detaches everything.
 */
using System;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Analytics;
using Velneto.RetailPlatform.FileCaptureDevice;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Gui.WPF;

using Velneto.PM.GUIComponentsXL;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.CommonForms
{
	/// <summary>
	/// Controller is hard-cast to IProgressController for all core progress work; the document,
	/// cancel-listening and cancel interfaces are optional and checked with is or as before use.
	/// </summary>
	public class FormProgressXL : KioskFormBaseXL, IKioskActionSettings, IKioskViewTransition, IKioskQueueManagerButtonSettings
	{
		// Controls
		private TransparentLabel ProgressText;
		private System.Windows.Forms.ProgressBar ProgressBar;
		private BorderPanel ProgressBkgnd;

		/// <summary>
		/// True while the core handlers (and the cancel handler, where offered) are attached; Setup
		/// runs again on every restart, and this flag keeps it from attaching them twice and tells
		/// Unhook whether to detach.
		/// </summary>
		private bool ConnectedToProgressSource = false;

		/// <summary>
		/// Same role for the PTP handler, which can be attached later than the others because
		/// SubscribeToPTPEvents is retried on each progress event.
		/// </summary>
		private bool ConnectedToPTPProgressSource = false;

		/// <summary>
		/// One-shot timer that delays DoBegin by 100 ms; null when no start is pending.
		/// </summary>
		private System.Windows.Forms.Timer DelayTimer = null;

		/// <summary>
		/// Set by a failure event and cleared by Setup; passed to DoEnd so the controller learns
		/// how the run ended.
		/// </summary>
		protected bool bFailure;

		/// <summary>
		/// Prefix for every text key, e.g. a context Ctx gives Ctx.MessageTextKey,
		/// Ctx.ProgressTextKey and Ctx.Failure.&lt;error&gt;; taken from the view's ProgressContext
		/// attribute, else from the controller on activation.
		/// </summary>
		protected string currentContext = null;

		private ViewSettings mViewSettings = null;

		private bool _hideBeforeEnd = false;
		/// <summary>
		/// Makes sure the end of a run is handled once even if several events report 100 or more;
		/// cleared on activation but not on restart.
		/// </summary>
		private bool _alreadyGot100 = false;

		private ImageButtonWithLabel cancelButton;

		// Constants
		private const string PTP_PROGRESS_KEY = "FormCheckForImages.PTPProgressTextKey";

		// Flags
		private bool displayedErrorMessage = false;
		private bool _forceStartOver = false;   // start over with no "are you sure" (the document is not compatible)

		private System.ComponentModel.Container components = null;

		public FormProgressXL(ViewSettings viewSettings)
			: base(viewSettings)
		{
			InitializeComponent();

			// Don't show cancel button for non-transfer progress controllers
			cancelButton.Visible = false;

			//Hide the Platform control buttons
			this.ButtonPlatformVisible = false;

			this.Name = "VK_PROGRESS";

			mViewSettings = viewSettings;

			// Empty when the attribute is absent; KioskViewActivated then asks the controller for
			// the context.
			currentContext = viewSettings.Navigator.GetAttribute("ProgressContext", "");

			String s = viewSettings.Navigator.GetAttribute("HideBeforeEnd", "");
			if (s != null && s.Length > 0)
			{
				// Only the exact strings "true" and "True" turn hiding on; any other value leaves
				// it off.
				if (s.Equals("true") || s.Equals("True"))
				{
					HideBeforeEnd = true;
				}
			}

			Cursor.Show();

		}

		protected override void Dispose(bool disposing)
		{
			// Detaches the cancel click, drops a pending start timer so it cannot call DoBegin
			// after disposal, and detaches from the controller while it is still reachable.
			if (disposing)
			{
				cancelButton.Click -= cancelButton_Click;
				if (DelayTimer != null)
				{
					DelayTimer.Tick -= ReadyToStart;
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
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.ProgressText = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.ProgressBar = new System.Windows.Forms.ProgressBar();
			this.ProgressBkgnd = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
			this.cancelButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.SuspendLayout();
			// 
			// ProgressText
			// 
			this.ProgressText.DatabaseKey = "VK_GENERIC_PROGRESS";
			this.ProgressText.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
			this.ProgressText.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(((Velneto.RetailPlatform.Media.TextCategory.Titles_Optional | Velneto.RetailPlatform.Media.TextCategory.Titles_Required) 
			| Velneto.RetailPlatform.Media.TextCategory.Body_Optional)));
			this.ProgressText.ForeColor = System.Drawing.Color.Black;
			this.ProgressText.IdentifierForControl = null;
			this.ProgressText.Location = new System.Drawing.Point(485, 307);
			this.ProgressText.Name = "ProgressText";
			this.ProgressText.Size = new System.Drawing.Size(950, 163);
			this.ProgressText.StaticContentControl = true;
			this.ProgressText.TabIndex = 5;
			this.ProgressText.Text = "ProgressText";
			this.ProgressText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ProgressText.TextAlignLocked = false;
			this.ProgressText.TextColorKey = null;
			this.ProgressText.TextDatabaseKey = "VK_GENERIC_PROGRESS";
			this.ProgressText.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(((Velneto.RetailPlatform.Media.TextCategory.Titles_Optional | Velneto.RetailPlatform.Media.TextCategory.Titles_Required) 
			| Velneto.RetailPlatform.Media.TextCategory.Body_Optional)));
			this.ProgressText.TextMargin = 0;
			this.ProgressText.TextOpacity = byte.MaxValue;
			this.ProgressText.TextTrimming = System.Drawing.StringTrimming.Word;
			this.ProgressText.TextUseParentText = true;
			this.ProgressText.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// ProgressBar
			// 
			this.ProgressBar.Location = new System.Drawing.Point(485, 473);
			this.ProgressBar.Name = "ProgressBar";
			this.ProgressBar.Size = new System.Drawing.Size(950, 72);
			this.ProgressBar.TabIndex = 6;
			this.ProgressBar.Visible = false;
			// 
			// ProgressBkgnd
			// 
			this.ProgressBkgnd.DatabaseKey = "Common.ProgressBackground";
			this.ProgressBkgnd.Location = new System.Drawing.Point(295, 267);
			this.ProgressBkgnd.Name = "ProgressBkgnd";
			this.ProgressBkgnd.Size = new System.Drawing.Size(1330, 452);
			this.ProgressBkgnd.TabIndex = 7;
			// 
			// cancelButton
			// 
			this.cancelButton.BorderColor = System.Drawing.Color.Red;
			this.cancelButton.BorderVisible = false;
			this.cancelButton.BorderWidth = 1;
			this.cancelButton.ButtonClickTogglesHighlight = true;
			this.cancelButton.ButtonGfxMode = Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel.GraphicsStretchMethod.AnimorphicScale;
			this.cancelButton.ButtonSize = new System.Drawing.Size(40, 50);
			this.cancelButton.Checked = false;
			this.cancelButton.DatabaseKey = "Common.Transfer.Cancel";
			this.cancelButton.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(((Velneto.RetailPlatform.Media.TextCategory.Titles_Optional | Velneto.RetailPlatform.Media.TextCategory.Titles_Required) 
			| Velneto.RetailPlatform.Media.TextCategory.Body_Optional)));
			this.cancelButton.Hilighted = false;
			this.cancelButton.IdentifierForControl = null;
			this.cancelButton.Location = new System.Drawing.Point(1407, 279);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.SecureLogging = false;
			this.cancelButton.Size = new System.Drawing.Size(207, 37);
			this.cancelButton.StaticContentControl = true;
			this.cancelButton.TabIndex = 7;
			this.cancelButton.Text = "cancelButton";
			this.cancelButton.TextAlignLocked = false;
			this.cancelButton.TextColorKey = null;
			this.cancelButton.TextDatabaseKey = "Common.Cancel";
			this.cancelButton.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(((Velneto.RetailPlatform.Media.TextCategory.Titles_Optional | Velneto.RetailPlatform.Media.TextCategory.Titles_Required) 
			| Velneto.RetailPlatform.Media.TextCategory.Body_Optional)));
			this.cancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			this.cancelButton.TextMargin = 6;
			this.cancelButton.TextOpacity = byte.MaxValue;
			this.cancelButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.cancelButton.TextUseParentText = false;
			this.cancelButton.Trimming = System.Drawing.StringTrimming.Word;
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// FormProgress
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			//Hide the Platform control buttons
			this.ButtonPlatformVisible = false;
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.ProgressBar);
			this.Controls.Add(this.ProgressText);
			this.Controls.Add(this.ProgressBkgnd);
			this.Name = "FormProgress";
			this.Text = "FormProgress";
			this.Controls.SetChildIndex(this.ProgressBkgnd, 0);
			this.Controls.SetChildIndex(this.ProgressText, 0);
			this.Controls.SetChildIndex(this.ProgressBar, 0);
			this.Controls.SetChildIndex(this.cancelButton, 0);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// The bar lies over the background panel, so it is brought to the front whenever it is
		/// shown.
		/// </summary>
		private void SetProgressBarVisibility(bool visible)
		{
			if (visible)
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
		/// The constructor hides the cancel button, so it appears only when the view names a
		/// CancelLabelDatabaseKey, with that key as its text.
		/// </summary>
		private void AddCancelButton(string labelKey)
		{
			cancelButton.TextDatabaseKey = labelKey;
			cancelButton.Visible = true;
		}


		private bool HideBeforeEnd
		{
			get { return _hideBeforeEnd; }
			set { _hideBeforeEnd = value; }
		}


		#region Properties

		/// <summary>
		/// Hard cast, so a controller without IProgressController fails here with an
		/// InvalidCastException.
		/// </summary>
		protected virtual IProgressController MyController
		{
			get { return (IProgressController)Controller; }
		}

		protected virtual IPTPProgressController MyPTPController
		{
			get { return (IPTPProgressController)Controller; }
		}

		/// <summary>
		/// Soft cast: null when the controller has no document support, which every caller checks.
		/// </summary>
		protected virtual IProgressDocumentController MyDocController
		{
			get { return Controller as IProgressDocumentController; }
		}

		#endregion Properties

		#region IKioskFormView Members

		public override ViewChange InitializeKioskFormView()
		{
			// Workaround for the Controller receiving a null
			// ViewSettings when it inits in the KioskForm's base
			MyController.SetViewSettings(mViewSettings);

			return MyController.InitializeKioskFormView();
		}

		public override bool CartEnabled
		{
			get { return false; }
		}

		public override bool HasTips
		{
			get { return false; }
		}

		public bool ActionVisible
		{
			get { return false; }
		}

		public string ActionGraphicKey
		{
			get { return ""; }
		}

		public string ActionTextKey
		{
			get { return ""; }
		}

		/// <summary>
		/// Runs each time the view becomes active. It sets visibility and colours and works out the
		/// text keys. It then starts the run or, for an incompatible document, starts over without
		/// asking.
		/// </summary>
		public void KioskViewActivated()
		{
			// To avoid flickering
			this.SuspendLayout();

			SetProgressBarVisibility(MyController.ShowProgressBar());
			ProgressText.Visible = MyController.ShowMessage();

			// Cleared so that the new run can end again.
			_alreadyGot100 = false;

			GuiUtils.SetProgressBarColors(ProgressBar,
			MediaSupport.Instance.GetColor("ProgressBar.Background", Color.White),
			MediaSupport.Instance.GetColor("ProgressBar.Foreground", Color.Blue));

			if (currentContext == null || currentContext.Length <= 0)
			{
				currentContext = MyController.ProgressContext;
			}

			// Without a bar, the panel switches to the alert background.
			if (!MyController.ShowProgressBar())
			{
				ProgressBkgnd.DatabaseKey = "Dialog.Background.Alert";
			}

			// Right now we only have 1 progress view and it's
			// possible for it to have either the "Cancel" button or
			// the "Transfer Cancel" button for the transfer device
			// progress screens

			String s = mViewSettings.Navigator.GetAttribute("CancelLabelDatabaseKey", "");
			if (s != null && s.Length > 0)
			{
				AddCancelButton(s);
			}

			// E.g. context Ctx gives MessageTextKey Ctx.MessageTextKey and a progress key of
			// Ctx.ProgressTextKey.
			StringBuilder sb = new StringBuilder(currentContext);
			sb.Append(".MessageTextKey");
			MessageTextKey = sb.ToString();

			StringBuilder sbProgress = new StringBuilder(currentContext);
			sbProgress.Append(".ProgressTextKey");

			// If the controller supports IProgressDocumentController,
			// then use it to determine the document specific text
			bool docCompat = true;

			// The document key is used only for document forms whose text key is no longer the
			// generic one set in InitializeComponent; on first activation the key still holds
			// VK_GENERIC_PROGRESS, so the context key is set instead.
			if (MyDocController != null &&
				MyDocController.DocumentForm() &&
				ProgressText.DatabaseKey != "VK_GENERIC_PROGRESS") //not generic progress
			{
				ProgressText.DatabaseKey = @"FormCheckForDocuments.ProgressTextKey";
			}
			else
			{
				ProgressText.DatabaseKey = sbProgress.ToString();
			}

			// An incompatible document forces a start over, and docCompat skips Setup so no run
			// begins.
			if (MyDocController != null && !MyDocController.DocumentCompatible())
			{
				docCompat = false;
				_forceStartOver = true;
				HandleStartOver();
			}

			if (docCompat)
			{
				Setup(true);
				this.ResumeLayout();
			}
		}

		/// <summary>
		/// Resets the bar to 0..100 at 0, clears the failure flag and attaches handlers;
		/// bCallDoBegin is true on activation and false on restart, so a restart does not schedule
		/// another start from here.
		/// </summary>
		private void Setup(bool bCallDoBegin)
		{
			ProgressBar.Minimum = 0;
			ProgressBar.Maximum = 100;
			ProgressBar.Value = 0;
			ProgressBar.Update();

			bFailure = false;

			// Don't double sign-up with the progress controller
			if (!ConnectedToProgressSource)
			{
				MyController.OnProgress += MyController_OnProgress;
				MyController.OnProgressFailure += MyController_OnProgressFailure;
				MyController.OnProgressRestart += MyController_OnProgressRestart;

				// Special case for transfer device progress forms which use the PTP progress interface
				if (MyController is IListenForCancelProgressController)
				{
					((IListenForCancelProgressController)MyController).OnProgressCancel += MyController_OnProgressCancel;
				}

				ConnectedToProgressSource = true;
			}

			SubscribeToPTPEvents();

			// Only call MyController.DoBegin() during initialization as it
			// will be called from in MyController_OnProgressRestart()
			if (bCallDoBegin)
			{
				// Wait a few ms before calling DoBegin() to allow events to propogate
				DelayTimer = new System.Windows.Forms.Timer();
				// ReadyToStart stops and drops the timer on its first tick, so DoBegin runs once
				// for each Setup(true).
				DelayTimer.Tick += ReadyToStart;
				DelayTimer.Interval = 100;
				DelayTimer.Start();
			}
		}

		private void SubscribeToPTPEvents()
		{
			// Retried from each progress event until it succeeds; it attaches only when the
			// session's current device is PTP and the controller offers PTP progress.
			if (!ConnectedToPTPProgressSource && isPTP() && MyController is IPTPProgressController)
			{
				MyPTPController.OnPTPProgress += MyController_OnPTPProgress;

				ConnectedToPTPProgressSource = true;
			}
		}

		/// <summary>
		/// The finally block makes DoBegin run even if clearing the timer throws.
		/// </summary>
		private void ReadyToStart(Object myObject, EventArgs myEventArgs)
		{
			try
			{
				DelayTimer.Stop();
				DelayTimer.Enabled = false;
				DelayTimer = null;
			}
			catch (Exception)
			{
				// Nothing to do
			}
			finally
			{
				MyController.DoBegin();
			}
		}

		public override bool PreviousVisible
		{
			get { return false; }
		}

		protected override bool VerifyStartOver()
		{
			// A forced start over skips the base confirmation.
			return _forceStartOver || base.VerifyStartOver();
		}

		public override bool StartOverVisible
		{
			get { return false; }
		}

		private void MyController_OnProgress(Object controller, ProgressEventArgs progressInfo)
		{
			// Controller events may be raised off the UI thread; the handler posts itself back
			// with BeginInvoke and returns, so the controls are only touched on the UI thread.
			if (InvokeRequired)
			{
				ProgressHandler ph = new ProgressHandler(MyController_OnProgress);
				this.BeginInvoke(ph, new object[] { controller, progressInfo });
				return;
			}

			SubscribeToPTPEvents();

			SetProgressBarVisibility(MyController.ShowProgressBar());

			ProgressText.Visible = MyController.ShowMessage();

			// Values outside 0..100 leave the bar where it is, but a value over 100 still ends the
			// run below, e.g. 120 keeps the last bar value and then calls DoEnd.
			if (progressInfo.percentDone <= ProgressBar.Maximum &&
				progressInfo.percentDone >= ProgressBar.Minimum)
			{
				ProgressBar.Value = progressInfo.percentDone;
			}
			ProgressBar.Update();

			if (progressInfo.percentDone >= 100 &&
				!_alreadyGot100)
			{
				_alreadyGot100 = true;

				// With HideBeforeEnd the controls are hidden and repainted before DoEnd is called.
				if (HideBeforeEnd)
				{
					HideFirst();
				}
				else
				{
					ReadyToEnd();
				}
			}
		}


		private void MyController_OnPTPProgress(Object controller, PTPProgressEventArgs progressInfo)
		{
			if (InvokeRequired)
			{
				PTPProgressHandler ph = new PTPProgressHandler(MyController_OnPTPProgress);
				this.BeginInvoke(ph, new object[] { controller, progressInfo });
				return;
			}

			// PTP progress always shows the bar, whatever ShowProgressBar returns.
			SetProgressBarVisibility(true);

			ProgressText.Visible = MyController.ShowMessage();

			if (progressInfo.percentDone <= ProgressBar.Maximum &&
				progressInfo.percentDone >= ProgressBar.Minimum)
			{
				ProgressBar.Value = progressInfo.percentDone;
			}

			// With a known total, e.g. image 3 of 12, the text key is substituted with "3" and
			// "12", using the document or the PTP key, and the resulting string is stored in
			// DatabaseKey.
			if (isPTP() && progressInfo.totalImageCount > 0)
			{
				String[] parms = {progressInfo.currentImageCount.ToString(),
                              progressInfo.totalImageCount.ToString()};

				if (MyDocController != null && MyDocController.DocumentForm())
				{
					ProgressText.DatabaseKey = MediaSupport.Instance.GetTextStringSubst("FormCheckForDocuments.PTPProgressTextKey", parms);
				}
				else
				{
					ProgressText.DatabaseKey = MediaSupport.Instance.GetTextStringSubst(PTP_PROGRESS_KEY, parms);
				}
				ProgressText.Refresh();
			}

			ProgressBar.Update();

			if (progressInfo.percentDone >= 100 &&
				!_alreadyGot100)
			{
				_alreadyGot100 = true;

				if (HideBeforeEnd)
				{
					HideFirst();
				}
				else
				{
					ReadyToEnd();
				}
			}
		}

		private Boolean isPTP()
		{
			String currDevice = "";

			// Reads the task session's "session-state" table; no session, a missing entry or any
			// error counts as not PTP, and a device counts as PTP when its name contains "PTP"
			// (case-sensitive).
			Velneto.PM.Common.Session.ISession state = Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(Navigator.CurrentState.TaskId);
			if (state == null)
			{
				return false;
			}
			System.Collections.Hashtable htProductSession = (System.Collections.Hashtable)state.GetBusinessObject("session-state");

			try
			{
				currDevice = htProductSession["current-capture-device"].ToString();
				if (currDevice != null && currDevice.Contains("PTP"))
				{
					return true;
				}
			}
			catch (Exception)
			{
				return false;
			}
			return false;
		}

		/// <summary>
		/// Hides every control and repaints at once, then ends the run.
		/// </summary>
		private void HideFirst()
		{
			ProgressBkgnd.Visible = false;
			SetProgressBarVisibility(false);
			ProgressText.Visible = false;
			cancelButton.Visible = false;
			this.Update();

			ReadyToEnd();
		}

		private void ReadyToEnd()
		{
			MyController.DoEnd(bFailure);
		}

		/// <summary>
		/// Marks failure for the later DoEnd. When the controller wants failures shown, it builds
		/// the key from the context: e.g. context Ctx and error Io give Ctx.Failure.Io, and an
		/// empty error gives Ctx.Failure.
		/// </summary>
		protected virtual void MyController_OnProgressFailure(Object controller, ProgressFailureArgs failureInfo)
		{
			if (InvokeRequired)
			{
				ProgressFailureHandler pfh = new ProgressFailureHandler(MyController_OnProgressFailure);
				this.BeginInvoke(pfh, new object[] { controller, failureInfo });
				return;
			}

			bFailure = true;

			if (MyController.ShowFailure())
			{
				StringBuilder sb = new StringBuilder(currentContext);
				if (failureInfo.error.Length > 0)
				{
					sb.Append(".Failure.");
					sb.Append(failureInfo.error);
				}
				else
				{
					sb.Append(".Failure");
				}

				// With an extra argument the key is turned into its text here and the argument is
				// added on a new line, so MessageDatabaseKey then holds ready text rather than a
				// key.
				if (failureInfo.arg0 != null)
				{
					sb = new StringBuilder(MediaSupport.Instance.GetTextString(sb.ToString()));
					sb.Append(Environment.NewLine);
					sb.Append(failureInfo.arg0);
				}

				// Only the first failure on this form instance shows a window, since the flag is
				// never cleared; ShowDialog blocks the UI thread until OK is pressed.
				if (!displayedErrorMessage)
				{
					displayedErrorMessage = true;
					KioskMessageWindowXL krw = new KioskMessageWindowXL
					{
						TextColor = Color.White,
						LabelDatabaseKeys = "Common.OK",
						ButtonDatabaseKeys = "Dialog.Button.OK",
						MessageDatabaseKey = sb.ToString(),
						BackgroundDatabaseKey = "Dialog.Background.Alert"
					};
					krw.ShowDialog();
				}
			}
		}

		/// <summary>
		/// A restart rebuilds the run state with Setup(false): the bar goes to 0, the failure flag
		/// is cleared, handlers stay attached and no start timer is made.
		/// </summary>
		private void MyController_OnProgressRestart(Object controller, EventArgs nullArgs)
		{
			if (InvokeRequired)
			{
				ProgressRestartHandler prh = new ProgressRestartHandler(MyController_OnProgressRestart);
				this.BeginInvoke(prh, new object[] { controller, nullArgs });
				return;
			}

			Setup(false);
		}

		/// <summary>
		/// A cancel raised by the controller ends the run at once with the current failure flag.
		/// </summary>
		private void MyController_OnProgressCancel(Object controller, EventArgs nullArgs)
		{
			if (InvokeRequired)
			{
				ProgressRestartHandler prh = new ProgressRestartHandler(MyController_OnProgressCancel);
				this.BeginInvoke(prh, new object[] { controller, nullArgs });
				return;
			}

			MyController.DoEnd(bFailure);
		}

		#endregion IKioskFormView Members

		/// <summary>
		/// Detaches only what the flags mark as attached; the PTP detach repeats the session check,
		/// so it is skipped when the session no longer reports a PTP device.
		/// </summary>
		private void Unhook()
		{
			if (ConnectedToProgressSource)
			{
				MyController.OnProgress -= MyController_OnProgress;
				MyController.OnProgressFailure -= MyController_OnProgressFailure;
				MyController.OnProgressRestart -= MyController_OnProgressRestart;

				// Special case for transfer device progress forms which use the PTP progress interface
				if (MyController is IListenForCancelProgressController)
				{
					((IListenForCancelProgressController)MyController).OnProgressCancel -= MyController_OnProgressCancel;
				}

				ConnectedToProgressSource = false;
			}

			if (ConnectedToPTPProgressSource && isPTP() && MyController is IPTPProgressController)
			{
				MyPTPController.OnPTPProgress -= MyController_OnPTPProgress;

				ConnectedToPTPProgressSource = false;
			}
		}


		/// <summary>
		/// Only a controller implementing ICancelProgressController can be cancelled; for any other
		/// the click does nothing.
		/// </summary>
		private void cancelButton_Click(object sender, EventArgs e)
		{
			ICancelProgressController cpc = MyController as ICancelProgressController;
			if (cpc != null)
			{
				cpc.DoCancel();
			}
		}

	}
}
