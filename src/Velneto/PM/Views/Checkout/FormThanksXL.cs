/*
 * Runs the kiosk screen shown after an order is placed: it shows print progress pushed by the
 * controller and decides when to navigate away. KioskViewActivated subscribes to the controller's
 * progress and completion events and starts a short misc timer. The event handlers move to the UI
 * thread, update the counters and call LeaveIfDone. LeaveIfDone is the single exit gate: it leaves
 * when the start-new-order flag is set, or when the misc timer has expired, the dismissal
 * condition holds and the view is not suspended; otherwise it may start a dismissal timer. When
 * both SingleKaasAppHelper flags are set, a hosted ThankYouVideo covers the designer labels and
 * receives the counts.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Config;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.PM.Common.Session;
using System.Xml;
using ALARMOBJECTSLib;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Checkout
{
	/// <summary>
	/// Displays a user form from which she should leave her order. It also displays
	/// progress on the order and has control to update progress.
	/// </summary>
	public class FormThanksXL : KioskFormBaseXL, IKioskViewTransition, IKioskViewTransition2, IKioskViewTransition3, IKioskActionSettings, IKioskVersionLabelSettings
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Members
		/// <summary>
		/// Temporary logging solution
		/// </summary>
		private Velneto.RetailPlatform.Logging.LoggingHelper _logger = null;

		/// <summary>
		/// Started by StartDismissalTimer once the order is complete; its tick marks the dismissal
		/// as expired and re-runs LeaveIfDone. CleanupTimers disposes and nulls it, which is why
		/// every use checks for null.
		/// </summary>
		private Timer dismissalTimer = new Timer();
		/// <summary>
		/// One half of DismissalTimerExpired; the other half is order complete plus claim ticket
		/// printed.
		/// </summary>
		private bool _dismissalTimerExpired;
		/// <summary>
		/// True while dismissalTimer_Tick is attached; LeaveIfDone reads it to choose between
		/// starting the timer and re-enabling it, and StopDismissalTimer acts only when it is set.
		/// </summary>
		private bool _dismissalTimerRunning;
		/// <summary>
		/// Converted to milliseconds for the timer interval, e.g. 20 becomes 20000.
		/// </summary>
		protected int AutoDismissalTimeoutSeconds = 20;
		/// <summary>
		/// Interval source for MiscTimer: 10 seconds gives 10000 ms.
		/// </summary>
		protected int MiscTimeoutSeconds = 10;
		/// <summary>
		/// Reached through the MiscTimer property; unless start-new-order was pressed, this timer
		/// must expire before the form can leave.
		/// </summary>
		private System.Windows.Forms.Timer _miscTimer = new Timer();
		/// <summary>
		/// Set true whenever MiscTimer is assigned null: on its tick, on suspend and in
		/// CleanupTimers.
		/// </summary>
		private bool _miscTimerExpired;
		/// <summary>
		/// Set by HandleAction; once true, LeaveIfDone leaves without checking any timer, and the
		/// progress handlers stop updating the screen.
		/// </summary>
		private bool _startNewOrder;

		/// <summary>
		/// A flag that is set when the print job is complete. After the print job is complete, the screen no
		/// longer displays the estimated completion time and displays a message indicating that it is
		/// removing the Order Number. After this completion hiccup, the screen will return to the PhotoCart screen
		/// or, if there are no more pictures to select, it will return to the Start screen.
		/// This flag is also set to true if the user is prevented from continuing due to a Printer or Media Combo Alarm condition.
        /// This is required because currently the alarm message box has an OK button which is preventing the user from going forward.
        /// Hopefully this will be removed permanently when the printer management software is redesigned.
		/// </summary>
		private bool _isOrderComplete;
		protected int _orderStatus;
		/// <summary>
		/// Backs Suspended; true from KioskViewSuspended until KioskViewReActivatedImpl. While set
		/// it blocks leaving and blocks starting the dismissal timer.
		/// </summary>
		private bool _suspended = false;

		/// <summary>
		/// Captures the state of whether the movie thread is running and handling ready for playback events, or
		/// whether it has exited because the ready for playback event was fired too early.  If the thread has exited
		/// due to the ready for playback even firing too early, we need to recreate the thread when we resume.
		/// Currently, this class doesn't have a true terminating condition unless the user clicks Okay to Leave which
		/// may not happen through user inaction.
		/// </summary>
		private bool _moviePlayerRunning = false;
		/// <summary>
		/// Result of MyController.HookedUp(this); unhook calls MyController.Unhook only while this
		/// is true and then clears it, so Unhook runs once per successful hookup.
		/// </summary>
		private bool _hookedup = false;
		/// <summary>
		/// Once true, LeaveIfDone returns at once and HandleAction ignores presses, so the leave
		/// sequence runs once.
		/// </summary>
		private bool _alreadyLeft = false;

		private bool _prefsReady = false;

		/// <summary>
		/// Delegate for startAllMovies, posted with BeginInvoke after a successful hookup.
		/// </summary>
		private FormThanks.DatalessEventHandler _movieStarter = null;
		/// <summary>
		/// True while KioskViewActivated runs; KioskViewSuspended re-posts itself while it is set,
		/// and KioskViewReActivatedImpl skips LeaveIfDone.
		/// </summary>
		private bool _inKioskViewActivated = false;
		/// <summary>
		/// True while KioskViewSuspended is pending or running; KioskViewReActivatedImpl re-posts
		/// itself until it clears.
		/// </summary>
		private bool _inKioskViewSuspended = false;
        /// <summary>
        /// Created only in the constructor when both kiosk flags are set and null otherwise, so
        /// every call on it is guarded by the same two flags.
        /// </summary>
        private ThankYouVideo       _ThankYouVideo;
		#endregion Members

		#region Controls
		private TransparentLabel progressText;
		private TextField printsRequestedText;
		private TextField printsCompletedText;
		private TransparentLabel bottomAreaText;
		private TransparentLabel completionText;
		private TransparentLabel printsRequestedLabel;
		private ImageBox imageBox1;
        protected TransparentLabel videoAreaText;
		private ImageBox imageBox2;
        private TransparentLabel thankyouText;
        private RpElementHost   elementHost1;
        private TransparentLabel printsCompletedLabel;
		#endregion

		/// <summary>
		/// Hides the reference to the MyController cast from our Controller property.
		/// </summary>
		private FormThanks.IController MyController
		{
			// Yields null when the Controller does not implement FormThanks.IController; every
			// member that uses it assumes that it does.
			get {return this.Controller as FormThanks.IController;}
		}

		#region Constructing and Disposing

		/// <summary>
		/// InitializeComponent must run before the flag branch below, because that branch changes
		/// the visibility of the controls it creates.
		/// </summary>
		public FormThanksXL(ViewSettings viewSettings)
			: base(viewSettings)
		{
			//
			// Required for Windows Form Designer support

			InitializeComponent();
			this._logger = new LoggingHelper("FormThanksXL");

			// With both flags set, the designer labels and the version label are hidden and a
			// full-screen host carrying ThankYouVideo is laid on top.
			if (SingleKaasAppHelper.Instance.IsSingleKaasKiosk && SingleKaasAppHelper.Instance.IsLittlePixApp)
			{
				_versionLabelVisible = false;     // don't show version number on thank you screen

				this.imageBox1.Visible = false;
				this.videoAreaText.Visible = false;
				this.bottomAreaText.Visible = false;
				this.progressText.Visible = false;
				this.completionText.Visible = false;
				this.thankyouText.Visible = false;

				this.progressText.Visible = false;
				this.videoAreaText.Visible = false;
				this.printsRequestedLabel.Visible = false;
				this.printsRequestedText.Visible = false;
				this.printsCompletedLabel.Visible = false;
				this.printsCompletedText.Visible = false;

				// The 1920x1080 size matches ClientSize, so the host covers the whole form; child
				// index 0 plus BringToFront place it above every designer control.
				elementHost1 = new RpElementHost();
				elementHost1.Location = new System.Drawing.Point(0, 0);
				elementHost1.Name = "elementHost1";
				elementHost1.Size = new System.Drawing.Size(1920, 1080);
				elementHost1.TabIndex = 32;
				elementHost1.Text = "elementHost1";

				this._ThankYouVideo = new ThankYouVideo();
				// Removed again in Dispose; the video's request to start a new order takes the
				// same path as the action button.
				this._ThankYouVideo.StartNewOrder += new FormThanks.DatalessEventHandler(this.ThankYouVideo_StartNewOrder);

				elementHost1.Child = this._ThankYouVideo;

				this.Controls.Add(this.elementHost1);
				this.Controls.SetChildIndex(this.elementHost1, 0);
				this.elementHost1.BringToFront();
			}
		}

		/// <summary>
		/// Treats the video's start-new-order event as a press of the action button, so the
		/// AlreadyLeft guard and the deferred LeaveIfDone apply to it as well.
		/// </summary>
		private void ThankYouVideo_StartNewOrder()
		{
			this.HandleAction();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing) 
			{
				if (components != null) 
				{
					components.Dispose();
				}

				// The video event is detached before the host that carries the video is disposed.
				if (this._ThankYouVideo != null)
				{
					this._ThankYouVideo.StartNewOrder -= new FormThanks.DatalessEventHandler(this.ThankYouVideo_StartNewOrder);
				}

				this.videoAreaText.Dispose();
				this.progressText.Dispose();
				this.printsRequestedText.Dispose();
				this.printsCompletedText.Dispose();
				this.bottomAreaText.Dispose();
				this.completionText.Dispose();
				this.printsRequestedLabel.Dispose();
				this.printsCompletedLabel.Dispose();
				this.thankyouText.Dispose();

				if (this.elementHost1 != null)
				{
					this.elementHost1.Dispose();
				}
				// Nulled so that later checks against the host and the video see them as gone.
				this.elementHost1 = null;
				this._ThankYouVideo = null;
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
			this.progressText = new TransparentLabel();
			this.printsRequestedText = new TextField();
			this.printsCompletedText = new TextField();
			this.bottomAreaText = new TransparentLabel();
			this.completionText = new TransparentLabel();
			this.printsRequestedLabel = new TransparentLabel();
			this.printsCompletedLabel = new TransparentLabel();
			this.imageBox1 = new ImageBox();
			this.videoAreaText = new TransparentLabel();
			this.imageBox2 = new ImageBox();
			this.thankyouText = new TransparentLabel();
			this.SuspendLayout();
			// 
			// progressText
			// 
			this.progressText.DatabaseKey = "FormThanks.OrderProcessing";
			this.progressText.Font = new System.Drawing.Font("Arial", 10F);
			this.progressText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_ButtonLabel;
			this.progressText.ForeColor = System.Drawing.Color.White;
			this.progressText.IdentifierForControl = null;
			this.progressText.Location = new System.Drawing.Point(221, 1011);
			this.progressText.Name = "progressText";
			this.progressText.Size = new System.Drawing.Size(1023, 45);
			this.progressText.StaticContentControl = true;
			this.progressText.TabIndex = 11;
			this.progressText.Text = "progressText";
			this.progressText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.progressText.TextAlignLocked = false;
			this.progressText.TextColorKey = null;
			this.progressText.TextDatabaseKey = "FormThanks.OrderProcessing";
			this.progressText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_ButtonLabel;
			this.progressText.TextMargin = 0;
			this.progressText.TextOpacity = ((System.Byte)(255));
			this.progressText.TextTrimming = System.Drawing.StringTrimming.Word;
			this.progressText.TextUseParentText = true;
			this.progressText.Trimming = System.Drawing.StringTrimming.Word;
			this.progressText.UseMnemonic = false;
			this.progressText.Visible = false;
			// 
			// printsRequestedText
			// 
			this.printsRequestedText.CaretBackgroundColor = System.Drawing.Color.White;
			this.printsRequestedText.CaretColor = System.Drawing.Color.Black;
			this.printsRequestedText.CaretHeight = 20;
			this.printsRequestedText.CaretPosition = 0;
			this.printsRequestedText.CaretWidth = 2;
			this.printsRequestedText.DatabaseKey = "Common.OrderBoxLarge";
			this.printsRequestedText.ForeColor = System.Drawing.Color.White;
			this.printsRequestedText.Location = new System.Drawing.Point(1517, 927);
			this.printsRequestedText.Name = "printsRequestedText";
			this.printsRequestedText.Size = new System.Drawing.Size(134, 27);
			this.printsRequestedText.SpaceWidth = 6;
			this.printsRequestedText.TabIndex = 14;
			this.printsRequestedText.TabStop = false;
			this.printsRequestedText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.printsRequestedText.TextAlignLocked = false;
			this.printsRequestedText.TextColorKey = "Common.Color.Blue";
			this.printsRequestedText.TextDatabaseKey = "";
			this.printsRequestedText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageText;
			this.printsRequestedText.TextMargin = 1;
			this.printsRequestedText.TextOpacity = ((System.Byte)(255));
			this.printsRequestedText.TextTrimming = System.Drawing.StringTrimming.Word;
			this.printsRequestedText.TextUseParentText = true;
			this.printsRequestedText.Visible = false;
			// 
			// printsCompletedText
			// 
			this.printsCompletedText.CaretBackgroundColor = System.Drawing.Color.White;
			this.printsCompletedText.CaretColor = System.Drawing.Color.Black;
			this.printsCompletedText.CaretHeight = 20;
			this.printsCompletedText.CaretPosition = 0;
			this.printsCompletedText.CaretWidth = 2;
			this.printsCompletedText.DatabaseKey = "Common.OrderBoxLarge";
			this.printsCompletedText.ForeColor = System.Drawing.Color.White;
			this.printsCompletedText.Location = new System.Drawing.Point(1517, 1016);
			this.printsCompletedText.Name = "printsCompletedText";
			this.printsCompletedText.Size = new System.Drawing.Size(134, 27);
			this.printsCompletedText.SpaceWidth = 6;
			this.printsCompletedText.TabIndex = 15;
			this.printsCompletedText.TabStop = false;
			this.printsCompletedText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.printsCompletedText.TextAlignLocked = false;
			this.printsCompletedText.TextColorKey = "Common.Color.Blue";
			this.printsCompletedText.TextDatabaseKey = "";
			this.printsCompletedText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageText;
			this.printsCompletedText.TextMargin = 1;
			this.printsCompletedText.TextOpacity = ((System.Byte)(255));
			this.printsCompletedText.TextTrimming = System.Drawing.StringTrimming.Word;
			this.printsCompletedText.TextUseParentText = true;
			this.printsCompletedText.Visible = false;
			// 
			// bottomAreaText
			// 
			this.bottomAreaText.DatabaseKey = null;
			this.bottomAreaText.Font = new System.Drawing.Font("Arial", 10F);
			this.bottomAreaText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_ButtonLabel;
			this.bottomAreaText.ForeColor = System.Drawing.Color.White;
			this.bottomAreaText.IdentifierForControl = null;
			this.bottomAreaText.Location = new System.Drawing.Point(155, 911);
			this.bottomAreaText.Name = "bottomAreaText";
			this.bottomAreaText.Size = new System.Drawing.Size(1161, 30);
			this.bottomAreaText.StaticContentControl = true;
			this.bottomAreaText.TabIndex = 17;
			this.bottomAreaText.Text = "label";
			this.bottomAreaText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.bottomAreaText.TextAlignLocked = false;
			this.bottomAreaText.TextColorKey = null;
			this.bottomAreaText.TextDatabaseKey = null;
			this.bottomAreaText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_ButtonLabel;
			this.bottomAreaText.TextMargin = 5;
			this.bottomAreaText.TextOpacity = ((System.Byte)(255));
			this.bottomAreaText.TextTrimming = System.Drawing.StringTrimming.Word;
			this.bottomAreaText.TextUseParentText = true;
			this.bottomAreaText.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// completionText
			// 
			this.completionText.DatabaseKey = null;
			this.completionText.Font = new System.Drawing.Font("Arial", 10F);
			this.completionText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_Text;
			this.completionText.ForeColor = System.Drawing.Color.White;
			this.completionText.IdentifierForControl = null;
			this.completionText.Location = new System.Drawing.Point(1361, 415);
			this.completionText.Name = "completionText";
			this.completionText.Size = new System.Drawing.Size(422, 406);
			this.completionText.StaticContentControl = true;
			this.completionText.TabIndex = 18;
			this.completionText.Text = "completionText";
			this.completionText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.completionText.TextAlignLocked = false;
			this.completionText.TextColorKey = null;
			this.completionText.TextDatabaseKey = null;
			this.completionText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_Text;
			this.completionText.TextMargin = 0;
			this.completionText.TextOpacity = ((System.Byte)(255));
			this.completionText.TextTrimming = System.Drawing.StringTrimming.Word;
			this.completionText.TextUseParentText = true;
			this.completionText.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// printsRequestedLabel
			// 
			this.printsRequestedLabel.DatabaseKey = "FormThanks.PrintsRequested";
			this.printsRequestedLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.printsRequestedLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_SmallButtonLabel;
			this.printsRequestedLabel.ForeColor = System.Drawing.Color.White;
			this.printsRequestedLabel.IdentifierForControl = null;
			this.printsRequestedLabel.Location = new System.Drawing.Point(1487, 869);
			this.printsRequestedLabel.Name = "printsRequestedLabel";
			this.printsRequestedLabel.Size = new System.Drawing.Size(194, 55);
			this.printsRequestedLabel.StaticContentControl = true;
			this.printsRequestedLabel.TabIndex = 20;
			this.printsRequestedLabel.Text = "transparentLabel1";
			this.printsRequestedLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.printsRequestedLabel.TextAlignLocked = false;
			this.printsRequestedLabel.TextColorKey = "Form.SmallButtonLabel";
			this.printsRequestedLabel.TextDatabaseKey = "FormThanks.PrintsRequested";
			this.printsRequestedLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_SmallButtonLabel;
			this.printsRequestedLabel.TextMargin = 0;
			this.printsRequestedLabel.TextOpacity = ((System.Byte)(255));
			this.printsRequestedLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.printsRequestedLabel.TextUseParentText = true;
			this.printsRequestedLabel.Trimming = System.Drawing.StringTrimming.Word;
			this.printsRequestedLabel.Visible = false;
			// 
			// printsCompletedLabel
			// 
			this.printsCompletedLabel.DatabaseKey = "FormThanks.PrintsCompleted";
			this.printsCompletedLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.printsCompletedLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_SmallButtonLabel;
			this.printsCompletedLabel.ForeColor = System.Drawing.Color.White;
			this.printsCompletedLabel.IdentifierForControl = null;
			this.printsCompletedLabel.Location = new System.Drawing.Point(1487, 958);
			this.printsCompletedLabel.Name = "printsCompletedLabel";
			this.printsCompletedLabel.Size = new System.Drawing.Size(194, 55);
			this.printsCompletedLabel.StaticContentControl = true;
			this.printsCompletedLabel.TabIndex = 21;
			this.printsCompletedLabel.Text = "transparentLabel1";
			this.printsCompletedLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.printsCompletedLabel.TextAlignLocked = false;
			this.printsCompletedLabel.TextColorKey = "Form.SmallButtonLabel";
			this.printsCompletedLabel.TextDatabaseKey = "FormThanks.PrintsCompleted";
			this.printsCompletedLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_SmallButtonLabel;
			this.printsCompletedLabel.TextMargin = 0;
			this.printsCompletedLabel.TextOpacity = ((System.Byte)(255));
			this.printsCompletedLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.printsCompletedLabel.TextUseParentText = true;
			this.printsCompletedLabel.Trimming = System.Drawing.StringTrimming.Word;
			this.printsCompletedLabel.Visible = false;
			// 
			// imageBox1
			// 
			this.imageBox1.DatabaseKey = "FormThanks.Platform";
			this.imageBox1.IdentifierForControl = null;
			this.imageBox1.ImageFilePath = null;
			this.imageBox1.Location = new System.Drawing.Point(224, 110);
			this.imageBox1.Name = "imageBox1";
			this.imageBox1.Size = new System.Drawing.Size(1023, 795);
			this.imageBox1.StaticContentControl = false;
			this.imageBox1.TabIndex = 28;
			// 
			// videoAreaText
			// 
			this.videoAreaText.DatabaseKey = null;
			this.videoAreaText.Font = new System.Drawing.Font("Arial", 10F);
			this.videoAreaText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_StaticInfo;
			this.videoAreaText.ForeColor = System.Drawing.Color.White;
			this.videoAreaText.IdentifierForControl = null;
			this.videoAreaText.Location = new System.Drawing.Point(276, 154);
			this.videoAreaText.Name = "videoAreaText";
			this.videoAreaText.Size = new System.Drawing.Size(929, 706);
			this.videoAreaText.StaticContentControl = true;
			this.videoAreaText.TabIndex = 9;
			this.videoAreaText.Text = "videoAreaText";
			this.videoAreaText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.videoAreaText.TextAlignLocked = false;
			this.videoAreaText.TextColorKey = null;
			this.videoAreaText.TextDatabaseKey = null;
			this.videoAreaText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_StaticInfo;
			this.videoAreaText.TextMargin = 0;
			this.videoAreaText.TextOpacity = ((System.Byte)(255));
			this.videoAreaText.TextTrimming = System.Drawing.StringTrimming.Word;
			this.videoAreaText.TextUseParentText = true;
			this.videoAreaText.Trimming = System.Drawing.StringTrimming.Word;
			this.videoAreaText.UseMnemonic = false;
			this.videoAreaText.Visible = false;
			// 
			// imageBox2
			// 
			this.imageBox2.AutoScroll = true;
			this.imageBox2.DatabaseKey = "FormThanks.introThankyou";
			this.imageBox2.IdentifierForControl = null;
			this.imageBox2.ImageFilePath = null;
			this.imageBox2.Location = new System.Drawing.Point(276, 154);
			this.imageBox2.Name = "imageBox2";
			this.imageBox2.Size = new System.Drawing.Size(929, 706);
			this.imageBox2.StaticContentControl = false;
			this.imageBox2.TabIndex = 30;
			// 
			// thankyouText
			// 
			this.thankyouText.DatabaseKey = "FormThanks.ThankYouText";
			this.thankyouText.Font = new System.Drawing.Font("Arial", 10F);
			this.thankyouText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Platform_Instructions;
			this.thankyouText.ForeColor = System.Drawing.Color.White;
			this.thankyouText.IdentifierForControl = null;
			this.thankyouText.Location = new System.Drawing.Point(1361, 187);
			this.thankyouText.Name = "thankyouText";
			this.thankyouText.Size = new System.Drawing.Size(422, 200);
			this.thankyouText.StaticContentControl = true;
			this.thankyouText.TabIndex = 31;
			this.thankyouText.Text = "thankyouText";
			this.thankyouText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.thankyouText.TextAlignLocked = false;
			this.thankyouText.TextColorKey = null;
			this.thankyouText.TextDatabaseKey = "FormThanks.ThankYouText";
			this.thankyouText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Platform_Instructions;
			this.thankyouText.TextMargin = 0;
			this.thankyouText.TextOpacity = ((System.Byte)(255));
			this.thankyouText.TextTrimming = System.Drawing.StringTrimming.Word;
			this.thankyouText.TextUseParentText = true;
			this.thankyouText.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// FormThanksXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.thankyouText);
			this.Controls.Add(this.videoAreaText);	
			this.Controls.Add(this.imageBox2);
			this.Controls.Add(this.imageBox1);
			this.Controls.Add(this.completionText);
			this.Controls.Add(this.printsCompletedLabel);
			this.Controls.Add(this.printsRequestedLabel);
			this.Controls.Add(this.bottomAreaText);
			this.Controls.Add(this.printsCompletedText);
			this.Controls.Add(this.printsRequestedText);
			this.Controls.Add(this.progressText);
			this.MessageTextKey = "";
			this.Name = "FormThanksXL";
			this.ShowInTaskbar = false;
			this.Text = "";
			this.Controls.SetChildIndex(this.progressText, 0);
			this.Controls.SetChildIndex(this.printsRequestedText, 0);
			this.Controls.SetChildIndex(this.printsCompletedText, 0);
			this.Controls.SetChildIndex(this.bottomAreaText, 0);
			this.Controls.SetChildIndex(this.printsRequestedLabel, 0);
			this.Controls.SetChildIndex(this.printsCompletedLabel, 0);
			this.Controls.SetChildIndex(this.completionText, 0);
			this.Controls.SetChildIndex(this.imageBox1, 0);
			this.Controls.SetChildIndex(this.imageBox2, 0);
			this.Controls.SetChildIndex(this.videoAreaText, 0);
			this.Controls.SetChildIndex(this.thankyouText, 0);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion

		#region IKioskViewTransition implementation

		/// <summary>
		/// Sets up the screen on entry. It fills the texts from the controller, attaches the four
		/// controller event handlers before HookedUp is called, posts startAllMovies when hookup
		/// succeeds, and starts the misc timer. Any exception is logged and rethrown.
		/// </summary>
		public void KioskViewActivated()
		{
			try
			{
				this._inKioskViewActivated = true;
				_logger.LogWarn("init movie process");

				MyController.EnteringForm();

				bottomAreaText.Text = MyController.GetInputReminderText();
				progressText.Text = MyController.GetProgressText();
				// An empty progress text from the controller is replaced with the media string for
				// FormThanks.OrderProcessing.
				if (progressText.Text.Length == 0)
				{
					// if order not complete, print that message text
					progressText.Text = MediaSupport.Instance.GetTextString("FormThanks.OrderProcessing");
				}

				if (SingleKaasAppHelper.Instance.IsSingleKaasKiosk)
				{
					this.progressText.Visible = false;		// don't want this cluttering the screen!
				}
				this.progressText.BringToFront();     // this has kept disappearing

				// The completion label is overwritten only when _NeedShowInstructions allows it;
				// otherwise it keeps its current text.
				string instructText = MyController.GetCompletionText();
				if (_NeedShowInstructions(instructText))
				{
					completionText.Text = instructText;
				}

				if (SingleKaasAppHelper.Instance.IsSingleKaasKiosk)
				{
					this.imageBox1.Visible = false;		// don't want this cluttering the screen!
					this.imageBox2.Visible = false;
				}
				this.imageBox2.BringToFront();     // this has NOT kept disappearing

				MyController.PrintsRequestedChanged += new FormThanks.UpdateNumberEventHandler(OnPrintsRequestedChanged);
				MyController.PrintsCompletedChanged += new FormThanks.UpdateNumberEventHandler(OnPrintsCompletedChanged);
				MyController.OrderStartingToPrint   += new FormThanks.DatalessEventHandler(OnOrderStartingToPrint);
				MyController.OrderComplete          += new FormThanks.OrderCompleteEventHandler(OnOrderComplete);
				// The handlers above are already attached, whether or not hookup succeeds; unhook
				// removes them either way.
				_hookedup = MyController.HookedUp(this);
				if (_hookedup)
				{
					_movieStarter = new FormThanks.DatalessEventHandler(this.startAllMovies);
					this.BeginInvoke(this._movieStarter);                    // Do not wait for this call to return.
				}

				// Cleared before the misc timer starts; reading MiscTimer sets its interval,
				// attaches the tick handler and enables it.
				this._inKioskViewActivated = false;
				// set pickup timer anyway in case pickup started while we were backgrounded (while printing debit card)
				this.MiscTimer.Start();
			}
			catch (Exception e)
			{
				_logger.LogErr("KioskViewActivated exception {0}", e.ToString());
				throw e;
			}
			
		}

		/// <summary>
		/// The name is stupid. Basically, this method is like the HandleWindowSuspend except that it's called
		/// from the transition manager. It was supposed to be the same as suspending, but becomes nothing but a
		/// minor headache in applications that launch external processes. To handle this, KioskViewSuspended was
		/// introduced. Alas.
		/// </summary>
		public void KioskViewSuspended()
		{
			// Set before the deferral check, so a pending KioskViewReActivatedImpl keeps waiting
			// even while this call re-posts itself.
			this._inKioskViewSuspended = true;

			if (this._inKioskViewActivated)
			{
				// Transition view has a bug: it could start suspending view before activated was completed!
				// hack314 allow it to complete, then do the suspend code.
				FormThanks.DatalessEventHandler SusEv = new FormThanks.DatalessEventHandler(this.KioskViewSuspended);
				// The re-posted call runs from the UI message loop after the current activation
				// returns.
				this.BeginInvoke(SusEv);
				return;
			}

			try
			{
				// Disabling dismissalTimer does not detach its handler, so LeaveIfDone can later
				// re-enable it; assigning MiscTimer null disposes it and marks it expired.
				Suspended = true;
				if (dismissalTimer != null)
				{
					dismissalTimer.Enabled= false;
				}
				this.MiscTimer = null;
				this.stopAllMovies();
			}
			catch (Exception e)
			{
				_logger.LogErr("KioskViewSuspended exception {0}", e.ToString());
			}
			// Cleared even after an exception, because the catch only logs.
			this._inKioskViewSuspended = false;
		}

		/// <summary>
		/// This method is stupid too, but for another reason. In terms of definition, this is exactly the same as
		/// what Activated does. At one time, KioskViewActivated tried to handle two different transition types, which
		/// it shouldn't. This existed so that those that handled this form from "suspended" could still get restored
		/// as expected. This method is now only here to handle activation from suspended methods. Still stupid.
		/// </summary>
		/// 
		public void KioskViewReActivated()
		{
			// KioskViewReActivatedImpl is always posted rather than called, so it runs after any
			// suspend already queued.
			FormThanks.DatalessEventHandler Revived = new FormThanks.DatalessEventHandler(this.KioskViewReActivatedImpl);
			this.BeginInvoke(Revived);
		}

		protected void KioskViewReActivatedImpl()
		{
			// While a suspend is pending, re-posts itself until KioskViewSuspended finishes.
			if( this._inKioskViewSuspended)
			{
				FormThanks.DatalessEventHandler Revived = new FormThanks.DatalessEventHandler(this.KioskViewReActivatedImpl);
				this.BeginInvoke(Revived);
				return;
			}

			try
			{
				Suspended = false;
				// Clears the suspend block and turns off KioskIdleTimeout, then re-evaluates
				// leaving unless an activation is in progress.
				KioskIdleTimeout.Enabled = false;
				if (!this._inKioskViewActivated)
					LeaveIfDone();
			}
			catch (Exception e)
			{
				_logger.LogErr("KioskViewReActivated exception {0}", e.ToString());
			}
		}

		public void KioskViewRemoved()
		{
			try	
			{
				// Only stops playback and restores volume; the controller handlers stay attached
				// here.
				this.stopAllMovies();
			}
			catch (Exception e)
			{
				_logger.LogErr("KioskViewRemoved exception {0}", e.ToString());
			}
		}

		#endregion

		private void StartMovie()
		{
		}

		private void StopMovie()
		{
		}

		/// <summary>
		/// Opens the preferences file, writes the thank-you movie settings and saves it. Failures
		/// are logged, not thrown.
		/// </summary>
		protected void PreparePrefs()
		{
			XmlDocument doc = PreferencesHelper.OpenPreferencesFile();

			if (doc == null)
			{
				_logger.LogErr("Error opening preferences file");
			}
			else
			{
				// Stays 0, so the duration written is the string "0".
				double durationSeconds = 0d;
				try
				{
					PreferencesHelper.SetLanguageForThankYouMovie(doc);
					PreferencesHelper.SetKPTFlagForThankYouMovie(doc);
					PreferencesHelper.SetDebugFlag(doc);
					PreferencesHelper.SetThermalFlagForThankYouMovie(doc);
					//new for unified config
					PreferencesHelper.SetBarcodeForThankYouMovie(doc, false);
					PreferencesHelper.SetSlidesForThankYouMovie(doc, false);
					PreferencesHelper.SetDurationForThankYouMovie(doc, durationSeconds.ToString());

					PreferencesHelper.SavePreferencesFile(doc);
					_logger.LogWarn("preferences file set okay");
				}
				catch (Exception e)
				{
					_logger.LogErr("Exception using PreferencesHelper: " + e.ToString());
				}
			}
			// Set on every path, including when the file could not be opened or an exception was
			// caught.
			_prefsReady = true;
		}

		/// <summary>
		/// Only writes a debug line when a logger exists.
		/// </summary>
		public void startAllMovies()
		{
			if (this._logger != null)
			{
                this._logger.LogDebug("Entering startAllMovies Debug - Flash support removed");
			}
		}

		/// <summary>
		/// As advertised, starts just the progress movie
		/// </summary>
		public void startProgressMovie()
		{
			// Marshals to the UI thread with a synchronous Invoke, then runs StartMovie there.
			if (this.InvokeRequired)
			{
				this.Invoke(new FormThanks.DatalessEventHandler(this.startProgressMovie));
				return;
			}
			else
			{
				this.StartMovie();
			}
		}

		/// <summary>
		/// As advertised, kills both movies. Does nothing more.
		/// </summary>
		public void stopAllMovies()
		{
			// Clearing this flag lets LeaveIfDone's order-not-complete branch call startAllMovies
			// again; volume is restored even when StopMovie throws.
			_moviePlayerRunning = false;
			try
			{
				StopMovie();
			}
			catch (Exception e)
			{
				_logger.LogErr("stopAllMovies: " + e.ToString());
			}
			RestoreNormalVolume();
		}

		/// <summary>
		/// Reacts to the user's pressing of the Ready to Leave button.
		/// </summary>
		/// 
		public override void HandleAction()
		{
			// Ignored once the form has left; otherwise the flag is set first, so the posted
			// LeaveIfDone leaves no matter which timers are still running. Exceptions are
			// swallowed.
			try
			{
				if (!AlreadyLeft)
				{
					StartNewOrderButtonPressed = true;
					this.BeginInvoke( new FormThanks.DatalessEventHandler(this.LeaveIfDone));
				}
			}
			catch (Exception)
			{
			}
		}

		public override void HandleTimeout()
		{
			// The idle timeout leaves the form only after the order is complete; before that it
			// only logs.
			if (OrderIsComplete == false)
			{
				_logger.LogInfo("OrderComplete is not Complete leaving HandleTimeout");
				return;
			}
			else
			{
				_logger.LogInfo("OrderComplete IS Complete, calling base.HandleTimeout");
				base.HandleTimeout();
			}
		}

		/// <summary>
		/// Unhooks any event handlers attached in KioskViewActivated.
		/// </summary>
		/// 
		private void unhook()
		{
			// Called both from the leave path and from LeaveIfDone's order-complete branch, so it
			// can run more than once; _hookedup limits MyController.Unhook to one call per hookup.
			try
			{
				MyController.PrintsRequestedChanged -= new FormThanks.UpdateNumberEventHandler(OnPrintsRequestedChanged);
				MyController.PrintsCompletedChanged -= new FormThanks.UpdateNumberEventHandler(OnPrintsCompletedChanged);
				MyController.OrderStartingToPrint -= new FormThanks.DatalessEventHandler(OnOrderStartingToPrint);
				MyController.OrderComplete -= new FormThanks.OrderCompleteEventHandler(OnOrderComplete);
				if (_hookedup == true)
				{
					MyController.Unhook();
					_hookedup=false;
				}
			}
			catch (Exception e)
			{
				_logger.LogErr("unhook exception {0}", e.ToString());
			}

		}

		/// <summary>
		/// May be raised off the UI thread: it returns early after start-new-order, re-invokes
		/// itself synchronously on the UI thread, then shows the count and forwards it to the video
		/// when present.
		/// </summary>
		private void OnPrintsRequestedChanged(int nprints)
		{
            if (StartNewOrderButtonPressed)
			{
				return;
			}

			if (InvokeRequired)
			{
				FormThanks.UpdateNumberEventHandler del = new FormThanks.UpdateNumberEventHandler(this.OnPrintsRequestedChanged);
				Invoke(del, new object[] {nprints});

				return;
			}

			printsRequestedText.Text = nprints.ToString();

			if (SingleKaasAppHelper.Instance.IsSingleKaasKiosk && SingleKaasAppHelper.Instance.IsLittlePixApp)
			{
				_ThankYouVideo.OnPrintsRequestedChanged(nprints);
			}
		}

		/// <summary>
		/// Mirrors OnPrintsRequestedChanged for the completed count.
		/// </summary>
		private void OnPrintsCompletedChanged(int nprints)
		{
            if (StartNewOrderButtonPressed)
			{
				return;
			}

			if (InvokeRequired)
			{
				FormThanks.UpdateNumberEventHandler del
					= new FormThanks.UpdateNumberEventHandler(this.OnPrintsCompletedChanged);
				Invoke(del, new object[] {nprints});

				return;
			}

			printsCompletedText.Text = nprints.ToString();

			if (SingleKaasAppHelper.Instance.IsSingleKaasKiosk && SingleKaasAppHelper.Instance.IsLittlePixApp)
			{
				_ThankYouVideo.OnPrintsCompletedChanged(nprints);
			}
		}

		/// <summary>
		/// Shows the four progress controls only when IsSingleKaasKiosk is false; in the other case
		/// the screen is left as it is.
		/// </summary>
		private void OnOrderStartingToPrint()
		{
            //
            // if a start new order has occurred, we are in the process of leaving the screen
            // no point in adjusting the screen image 
            //
            if (StartNewOrderButtonPressed)
            {
                return;
            }

			if (InvokeRequired)
			{
				FormThanks.DatalessEventHandler del
					= new FormThanks.DatalessEventHandler(this.OnOrderStartingToPrint);
				Invoke(del, new object[] {});

				return;
			}

			if (!SingleKaasAppHelper.Instance.IsSingleKaasKiosk)
			{
				printsRequestedLabel.Visible = true;    	
				printsRequestedLabel.BringToFront();
				printsRequestedText.Visible = true;
				printsRequestedText.BringToFront();
				printsCompletedLabel.Visible = true; 
				printsCompletedLabel.BringToFront();
				printsCompletedText.Visible = true; 
				printsCompletedText.BringToFront();
			}

		}

		/// <summary>
		/// Sets OrderIsComplete before marshaling, so the flag is already true on the calling
		/// thread. The first try block only retargets the video-area text key, and LeaveIfDone runs
		/// even if that block throws.
		/// </summary>
		private void OnOrderComplete(int status)
		{
            //
            // we've got an order complete event--set that flag first
            //
            this.OrderIsComplete = true;

			if (InvokeRequired)
			{
				FormThanks.OrderCompleteEventHandler del = new FormThanks.OrderCompleteEventHandler(this.OnOrderComplete);
				Invoke(del, new object[] { status });
				return;
			}

			try
			{
				string Content;

				Content = MyController.GetLabThankYouText();
				// A status of 2 selects the canceled text key; any other value takes the
				// controller's output reminder key.
				if (status == 2)
				{
					this.videoAreaText.DatabaseKey = "FormThanks.OrderCanceled";
				}
				else
				{
					this.videoAreaText.DatabaseKey = MyController.GetOutputReminderText();
				}
				 
				// The video-area label stays hidden whichever key was chosen.
				this.videoAreaText.Visible = false;		// don't want this cluttering the screen!
				this.videoAreaText.BringToFront();         

				
			}
			catch (Exception e)
			{
				_logger.LogErr("OnOrderComplete exception, continuing to LeaveIfDone() {0}", e.ToString());
			}

			try
			{
				LeaveIfDone();
			}
			catch (Exception e)
			{
				_logger.LogErr("OnOrderComplete LeaveIfDone() threw exception {0}", e.ToString());
			}
		}

		/// <summary>
		/// The timer is stopped first so that it cannot tick again; then the expiry is recorded and
		/// leaving is re-evaluated.
		/// </summary>
		private void dismissalTimer_Tick(Object sender, EventArgs e)
		{
			StopDismissalTimer();
			DismissalTimerExpired = true;
			LeaveIfDone();
		}

		protected void RestoreNormalVolume()
		{
	 		AudioHelper.RestoreSystemVolume();
		}

		private void addRollButton_Click(object sender, System.EventArgs e)
		{

		}

		protected bool Suspended
		{
			get {return _suspended;}
			set {_suspended = value;}
		}

		protected bool OrderIsComplete
		{
			get {return _isOrderComplete;}
			set {_isOrderComplete = value;}
		}

		protected bool StartNewOrderButtonPressed
		{
			get {return _startNewOrder;}
			set {_startNewOrder = value;}
		}
		/// <summary>
		/// True when the dismissal timer fired, or when the order is complete and a claim ticket
		/// was printed; in the second case leaving waits only for the misc timer.
		/// </summary>
		protected bool DismissalTimerExpired
		{
			get {return _dismissalTimerExpired || (OrderIsComplete && MyController.ClaimTicketPrinted);}
			set {_dismissalTimerExpired = value;}
		}
		protected bool AlreadyLeft
		{
			get {return _alreadyLeft;}
			set { _alreadyLeft = value;}
		}

		/// <summary>
		/// Decides whether to leave. Example with no ticket: the order completes at 5 s, the misc
		/// timer has not expired, so the complete branch starts the 20 s dismissal timer. At 10 s
		/// the misc tick finds dismissal still pending and stays. At 25 s the dismissal tick finds
		/// every condition met and leaves.
		/// </summary>
		protected void LeaveIfDone()
		{
			try
			{
				if (this._logger != null)
				{
                    this._logger.LogDebug("Entering LeaveIfDone Debug");
				}
				if (AlreadyLeft)
				{
					if (this._logger != null)
					{
                        this._logger.LogDebug("Leaving LeaveIfDone Debug 1");
					}
					return;
				}

				// Marshals synchronously only after the AlreadyLeft check, so calls that come
				// after leaving never cross threads.
				if (this.InvokeRequired)
				{
					FormThanks.DatalessEventHandler del = new FormThanks.DatalessEventHandler(this.LeaveIfDone);
					Invoke(del, new object[] { });
					return;
				}

				bool goingaway = true;

				if (StartNewOrderButtonPressed == false)
				{
					// Without a start-new-order press, leaving needs the misc timer expired, the
					// dismissal condition true, and no suspension.
					if ((_miscTimerExpired == false) || (this.DismissalTimerExpired == false) || (Suspended == true))
					{
						goingaway = false;
					}
				}

				if (goingaway == true)
				{
					_logger.LogDebug("Leaving LeaveIfDone Debug 2 , leaving form");
					this.CleanupTimers();
					unhook();
					this.stopAllMovies();
					// Set before LeavingForm and before posting the navigation, so any call to
					// LeaveIfDone made meanwhile returns at once.
					AlreadyLeft = true;
					MyController.LeavingForm();
					NavDelegate newDel = new NavDelegate(DoTheNav);
					// Navigation is posted instead of called directly; see DoTheNav.
					this.BeginInvoke(newDel, (object[])null);
				}
				else
				{
					// Reached when the misc timer has not yet expired or the view is suspended; it
					// only logs.
					if (this.DismissalTimerExpired == true)
					{
						_logger.LogWarn("LeaveIfDone: not leaving, but DismissalTimerExpired (?)."+
							" Suspended={0} MiscTimerExpired={1}", this.Suspended, this._miscTimerExpired);
					}
					else if (OrderIsComplete == true)
					{
						_logger.LogDebug("LeaveIfDone Debug 3: order is complete, ClaimTicketPrinted={0}",
							this.MyController.ClaimTicketPrinted);
						this.unhook();
						this.stopAllMovies();
						if (!this.Suspended)
						{
							// don't set dismissal timer if Ticket exists - let patron pickup ticket
							if (this.dismissalTimer != null && 
								!this.MyController.ClaimTicketPrinted)
							{
								// A timer that is already running but disabled, for example by a
								// suspend, is re-enabled instead of getting a second Tick handler.
								if (!this._dismissalTimerRunning)
									this.StartDismissalTimer();
								else if (this.dismissalTimer.Enabled == false)
									this.dismissalTimer.Enabled = true;
							}
						}
					}
					else
					{
						if (!this.Suspended)
						{
							_logger.LogDebug("LeaveIfDone Debug 4: not suspended, moviePlayerRunning: {0}", 
								this._moviePlayerRunning);
							// Order not complete and not suspended: movies restart when the flag
							// is clear, such as after stopAllMovies.
							if (this._moviePlayerRunning == false)
							{
								this.startAllMovies();
							}
						}
					}
				}
			}
			catch (Exception)
			{
				// Exceptions are logged at debug level and not rethrown.
				_logger.LogDebug("LeaveIfDone Debug 5, exception thrown");
			}
			_logger.LogDebug("Leaving LeaveIfDone Debug 6");
		}

		/// <summary>
		/// Does nothing once CleanupTimers has nulled the timer; otherwise it attaches the Tick
		/// handler and marks the timer running.
		/// </summary>
		protected void StartDismissalTimer()
		{
			if (this.dismissalTimer != null)
			{
				this.dismissalTimer.Interval = this.AutoDismissalTimeoutSeconds * 1000;
				this.dismissalTimer.Tick += new EventHandler(this.dismissalTimer_Tick);
				this._dismissalTimerRunning = true;
				this.dismissalTimer.Enabled = true;
			}
		}

		/// <summary>
		/// Detaches the handler only when it was marked running, so a later StartDismissalTimer
		/// attaches it once.
		/// </summary>
		protected void StopDismissalTimer()
		{
			if (this.dismissalTimer != null && this._dismissalTimerRunning)
			{
				this.dismissalTimer.Enabled = false;
				this._dismissalTimerRunning = false;
				this.dismissalTimer.Tick -= new EventHandler(this.dismissalTimer_Tick);
			}
		}

		private void CleanupTimers()
		{
			if (this.dismissalTimer != null)
			{
				this.dismissalTimer.Stop();
				this.dismissalTimer.Enabled = false;
				this.dismissalTimer.Tick -= new EventHandler(this.dismissalTimer_Tick);
				// After disposal the field is nulled, so StartDismissalTimer and every null check
				// in LeaveIfDone become no-ops.
				this.dismissalTimer.Dispose();
				this.dismissalTimer = null;
				this._dismissalTimerRunning = false;
			}
			this.MiscTimer= null;
		}

		/// <summary>
		/// Every read recreates the timer if needed, sets the interval, attaches MiscTimer_Tick and
		/// enables the timer, so a read also starts it.
		/// </summary>
		private System.Windows.Forms.Timer MiscTimer
		{
			get
			{
				if (this._miscTimer == null)
				{
					this._miscTimer = new Timer();
				}
				this._miscTimer.Interval = this.MiscTimeoutSeconds * 1000;
				this._miscTimer.Tick += new EventHandler(this.MiscTimer_Tick);
				this._miscTimer.Enabled = true;
				return this._miscTimer;
			}
			set
			{
				// Only null is acted on; any other assigned value is ignored. Null marks the misc
				// timer expired even when no timer exists.
				if (value == null)
				{
					this._miscTimerExpired = true;
					if (this._miscTimer != null)
					{
						this._miscTimer.Stop();
						this._miscTimer.Enabled = false;
						this._miscTimer.Tick -= new EventHandler(this.MiscTimer_Tick);
						this._miscTimer.Dispose();
						this._miscTimer = null;
					}
				}
			}
		}

		private void MiscTimer_Tick(Object sender, EventArgs e)
		{
			// Nulling first disposes the timer and records its expiry before LeaveIfDone checks
			// it.
			this.MiscTimer = null;
			LeaveIfDone();
		}

		// This function calls through to the base class to actually
		// perform the navigation requested.
		// It has to do this since the handleAction() has side effects.
		// The side effect means that LeaveForm()'s call to HandleAction() should be
		// routed eventually call handleAction.
		// Under the first scenario - handleAction would get called again.
		// This method is called via the BeginInvoke and avoids that condition.
		// Note: in .NET infrastructure is calls to:
		//		public delegate void NavDelegate();  and
		//      private void DoTheNav();
		//
		private void DoTheNav()
		{
			try 
			{
				// Errors from the base navigation are logged, not rethrown.
				base.HandleAction();
			}
			catch (Exception e) 
			{
				_logger.LogErr("DoTheNav exception {0}", e.ToString());
			}
		}

		/// <summary>
		/// When config PrintReleaseSettings/SuppressDuplicatePickupInstructions is true (default
		/// false), the first text is stored under SHOWN_THANK_YOU_TEXT in the task session and
		/// shown. Example: the first "A" is stored and shown; a later "A" returns false; "B"
		/// returns true, but the stored value stays "A".
		/// </summary>
		private bool _NeedShowInstructions(string instructionsText)
		{
            bool showInstructionsText = true;

            if (Cfg.GetBool(
                "PrintReleaseSettings",
                "SuppressDuplicatePickupInstructions",
                false))
            {
		        // Assumes the task session holds a Hashtable under "session-state"; another type
		        // makes the cast throw.
		        Hashtable sessionState = (Hashtable)SessionManager.Instance.GetTaskSession(this.TaskId).GetBusinessObject("session-state");
		        if (sessionState.ContainsKey("SHOWN_THANK_YOU_TEXT") == true)
		        {
			        showInstructionsText = (instructionsText != (string)sessionState["SHOWN_THANK_YOU_TEXT"]);
		        }
		        else
		        {
			        sessionState["SHOWN_THANK_YOU_TEXT"]  = instructionsText;
		        }
            }

            return showInstructionsText;
        }



		/// <summary>
		/// Should the Previous button be visible?
		/// </summary>
		public override bool PreviousVisible {get {return false;}}

		/// <summary>
		/// Should the Start Over button be visible?
		/// </summary>
		public override bool StartOverVisible {get {return false;}}

		#region IKioskActionSettings Members

		/// <summary>
		/// The action graphic (has priority over display text).
		/// </summary>
		public string ActionGraphicKey { get {return null;} }

		/// <summary>
		/// The action text.
		/// </summary>
		public string ActionTextKey	{ get {return "FormThanks.StartNewOrder";} }

		/// <summary>
		/// Should the Next button be visible?
		/// </summary>
		public bool ActionVisible
		{
			get	
			{
				// Hidden when both flags are set; ThankYouVideo's own StartNewOrder event takes
				// the place of the button.
				if (SingleKaasAppHelper.Instance.IsSingleKaasKiosk && SingleKaasAppHelper.Instance.IsLittlePixApp)	// KS-12439
				{
					return false;
				}
				else
				{
					return true; 
				}
			}
		}

		/// <summary>
		/// Should the Cart button be visible?
		/// </summary>
		public override bool CartVisible {get {return false;}}

		#endregion

		#region IKioskVersionLabelSettings Members

		/// <summary>
		/// Cleared in the constructor when both kiosk flags are set.
		/// </summary>
		private bool _versionLabelVisible = true;
		public bool VersionLabelVisible { get {return this._versionLabelVisible;} }
		#endregion

		/// <summary>
		/// Used by LeaveIfDone to post DoTheNav through BeginInvoke.
		/// </summary>
		public delegate void NavDelegate();
	}
}
