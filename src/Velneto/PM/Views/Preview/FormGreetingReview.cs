/*
 * Shows a large preview of one greeting-card image beside a quantity selector and order totals,
 * with all order data read and written through the nested IController (or a fixed-value
 * DummyController in debug mode with no controller). On activation the form sets its state from
 * the controller, then a one-shot 100 ms timer asks the controller to render the image while a
 * "please wait" label blinks over the viewer. The controller's PreviewReady event carries the
 * image back, stops the blinking and shows the viewer. The _reDrawing flag, set on activation and
 * cleared when the preview arrives or rendering fails, makes start-over, previous and the action
 * button do nothing in between. Quantity changes from the up/down buttons or the numeric keypad
 * are pushed to the controller at once, then totals, button states and the maximum-print warning
 * are refreshed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// This form is used to view the larger version of the image that the user clicked on.
	/// </summary>
	[System.CLSCompliant(false)]
	public class FormGreetingReview : KioskFormBase , IKioskActionSettings, IKioskViewTransition
	{
        private ImaViewer axImxViewer1;
		private IContainer components;
        protected  ImageBox			previewBackground;
        private ImageButton       quantityUpBtn;
        private ImageButton       quantityDownBtn;
        private ImageBox         quantityBkrd;
        private TransparentLabel quantityValue;
        private TransparentLabel quantityLabel;
        
        /// <summary>
        /// Action button text and graphic keys; both are set in SetFormState and returned by
        /// ActionTextKey and ActionGraphicKey.
        /// </summary>
        private string _actionText;
        private string _actionKey;
        /// <summary>
        /// Quantity shown for the current product; it is kept in step with the controller through
        /// SetProductQuantity after every change.
        /// </summary>
        private int _curQuantity;
        
        private IMediaSupport _mm = MediaSupport.Instance;
        /// <summary>
        /// Created lazily by MyController, and only when no controller is attached and DebugMode is
        /// on.
        /// </summary>
        private DummyController _dummy;
        /// <summary>
        /// Stops MaximumPrintCountCheck from showing the exceeded warning more than once per
        /// activation; SetFormState resets it.
        /// </summary>
        private bool _printsExceededWarningDisplayed;
        /// <summary>
        /// Step applied by the up and down buttons; replaced by the controller's CopiesIncrement in
        /// SetFormState.
        /// </summary>
        private int _copyInc = 1;

        protected OrderInformationFields orderFields;
        private LoggingHelper m_EventLogger = new LoggingHelper("FormGreetingReview");
        private ImageBox buttonBkrd2;

        /// <summary>
        /// One-shot render delay timer; non-null only between StartRenderTimer and its first tick
        /// or disposal.
        /// </summary>
        private System.Windows.Forms.Timer _delayRenderTimer;

        // 3165: create please wait label
        private TransparentLabel transparentLabelPleaseWait;
        private System.Windows.Forms.Timer _pleaseWaitFlashTimer;
        private TransparentLabel customQuantityLabel;
        private ImageButton customQuantityButton;
        /// <summary>
        /// True from activation until the preview is shown or rendering fails; while true,
        /// navigation and the action are ignored.
        /// </summary>
        private bool _reDrawing;

		// Constructors and Disposal
		public FormGreetingReview()
		{
			InitializeComponent();
            ButtonPlatformVisible = false;
		}

		public FormGreetingReview(ViewSettings viewSettings) : base(viewSettings)
		{
			InitializeComponent();
            ButtonPlatformVisible = false;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
                // Stops and releases the render delay timer if it has not fired yet, so it cannot
                // tick on a disposed form.
                DisposeTimer();
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.axImxViewer1 = new ImaViewer();
            this.previewBackground = new ImageBox();
            this.quantityUpBtn = new ImageButton();
            this.quantityDownBtn = new ImageButton();
            this.quantityBkrd = new ImageBox();
            this.quantityValue = new TransparentLabel();
            this.quantityLabel = new TransparentLabel();
            this.orderFields = new OrderInformationFields();
            this.buttonBkrd2 = new ImageBox();
            this.transparentLabelPleaseWait = new TransparentLabel();
            this.customQuantityLabel = new TransparentLabel();
            this.customQuantityButton = new ImageButton();
            this.SuspendLayout();
            // 
            // axImxViewer1
            // 
            this.axImxViewer1.BackColor = System.Drawing.Color.SteelBlue;
            this.axImxViewer1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.axImxViewer1.ForeColor = System.Drawing.Color.White;
            this.axImxViewer1.Location = new System.Drawing.Point(30, 94);
            this.axImxViewer1.Name = "axImxViewer1";
            this.axImxViewer1.Size = new System.Drawing.Size(654, 654);
            this.axImxViewer1.TabIndex = 5;
            // 
            // previewBackground
            // 
            this.previewBackground.DatabaseKey = "FormGreetingReview.PreviewBackground";
            this.previewBackground.IdentifierForControl = "FormGreetingReview.PreviewBackground";
            this.previewBackground.Location = new System.Drawing.Point(0, 81);
            this.previewBackground.Name = "previewBackground";
            this.previewBackground.Size = new System.Drawing.Size(702, 679);
            this.previewBackground.StaticContentControl = false;
            this.previewBackground.TabIndex = 6;
            // 
            // quantityUpBtn
            // 
            this.quantityUpBtn.DatabaseKey = "FormBatchCustomSelect2.QuantityUp";
            this.quantityUpBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.quantityUpBtn.Hilighted = false;
            this.quantityUpBtn.IdentifierForControl = null;
            this.quantityUpBtn.Location = new System.Drawing.Point(737, 248);
            this.quantityUpBtn.Name = "quantityUpBtn";
            this.quantityUpBtn.SecureLogging = false;
            this.quantityUpBtn.Size = new System.Drawing.Size(75, 43);
            this.quantityUpBtn.StaticContentControl = true;
            this.quantityUpBtn.TabIndex = 17;
            this.quantityUpBtn.Text = null;
            this.quantityUpBtn.TextAlignLocked = false;
            this.quantityUpBtn.TextColorKey = null;
            this.quantityUpBtn.TextDatabaseKey = null;
            this.quantityUpBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.quantityUpBtn.TextMargin = 0;
            this.quantityUpBtn.TextOpacity = 255;
            this.quantityUpBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityUpBtn.TextUseParentText = false;
            this.quantityUpBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.quantityUpBtn.Click += new System.EventHandler(this.quantityUpBtn_Click);
            // 
            // quantityDownBtn
            // 
            this.quantityDownBtn.DatabaseKey = "FormBatchCustomSelect2.QuantityDown";
            this.quantityDownBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.quantityDownBtn.Hilighted = false;
            this.quantityDownBtn.IdentifierForControl = null;
            this.quantityDownBtn.Location = new System.Drawing.Point(737, 328);
            this.quantityDownBtn.Name = "quantityDownBtn";
            this.quantityDownBtn.SecureLogging = false;
            this.quantityDownBtn.Size = new System.Drawing.Size(75, 43);
            this.quantityDownBtn.StaticContentControl = true;
            this.quantityDownBtn.TabIndex = 18;
            this.quantityDownBtn.Text = null;
            this.quantityDownBtn.TextAlignLocked = false;
            this.quantityDownBtn.TextColorKey = null;
            this.quantityDownBtn.TextDatabaseKey = null;
            this.quantityDownBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.quantityDownBtn.TextMargin = 0;
            this.quantityDownBtn.TextOpacity = 255;
            this.quantityDownBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityDownBtn.TextUseParentText = false;
            this.quantityDownBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.quantityDownBtn.Click += new System.EventHandler(this.quantityDownBtn_Click);
            // 
            // quantityBkrd
            // 
            this.quantityBkrd.DatabaseKey = "Setup.SingleNumberField";
            this.quantityBkrd.IdentifierForControl = "Setup.SingleNumberField";
            this.quantityBkrd.Location = new System.Drawing.Point(742, 293);
            this.quantityBkrd.Name = "quantityBkrd";
            this.quantityBkrd.Size = new System.Drawing.Size(63, 34);
            this.quantityBkrd.StaticContentControl = false;
            this.quantityBkrd.TabIndex = 19;
            // 
            // quantityValue
            // 
            this.quantityValue.DatabaseKey = null;
            this.quantityValue.Font = new System.Drawing.Font("Arial", 10F);
            this.quantityValue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel1;
            this.quantityValue.ForeColor = System.Drawing.Color.Black;
            this.quantityValue.IdentifierForControl = null;
            this.quantityValue.Location = new System.Drawing.Point(742, 293);
            this.quantityValue.Name = "quantityValue";
            this.quantityValue.Size = new System.Drawing.Size(63, 34);
            this.quantityValue.StaticContentControl = true;
            this.quantityValue.TabIndex = 20;
            this.quantityValue.Text = "9";
            this.quantityValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.quantityValue.TextAlignLocked = false;
            this.quantityValue.TextColorKey = null;
            this.quantityValue.TextDatabaseKey = null;
            this.quantityValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel1;
            this.quantityValue.TextMargin = 0;
            this.quantityValue.TextOpacity = 255;
            this.quantityValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityValue.TextUseParentText = true;
            this.quantityValue.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // quantityLabel
            // 
            this.quantityLabel.DatabaseKey = "";
            this.quantityLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.quantityLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel1;
            this.quantityLabel.ForeColor = System.Drawing.Color.White;
            this.quantityLabel.IdentifierForControl = null;
            this.quantityLabel.Location = new System.Drawing.Point(821, 283);
            this.quantityLabel.Name = "quantityLabel";
            this.quantityLabel.Size = new System.Drawing.Size(180, 54);
            this.quantityLabel.StaticContentControl = true;
            this.quantityLabel.TabIndex = 49;
            this.quantityLabel.Text = "quantityLabel";
            this.quantityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.quantityLabel.TextAlignLocked = false;
            this.quantityLabel.TextColorKey = null;
            this.quantityLabel.TextDatabaseKey = "";
            this.quantityLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel1;
            this.quantityLabel.TextMargin = 0;
            this.quantityLabel.TextOpacity = 255;
            this.quantityLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityLabel.TextUseParentText = true;
            this.quantityLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // orderFields
            // 
            this.orderFields.IdentifierForControl = null;
            this.orderFields.LocalizedCoordsLanguage = "";
            this.orderFields.Location = new System.Drawing.Point(748, 640);
            this.orderFields.MaxSelectable = "";
            this.orderFields.MaxSelectableLabelKey = "OrderInformation.MaxSelectable";
            this.orderFields.MaxSelectableVisible = false;
            this.orderFields.Name = "orderFields";
            this.orderFields.OrderTotal = "";
            this.orderFields.OrderTotalVisible = true;
            this.orderFields.PrintsOrdered = "";
            this.orderFields.PrintsOrderedVisible = true;
            this.orderFields.PrintsRemaining = "";
            this.orderFields.PrintsRemainingVisible = false;
            this.orderFields.setPrintsOrderedLabel = "OrderInformation.PrintsOrdered";
            this.orderFields.setTotalPicturesLabel = "OrderInformation.TotalPictures";
            this.orderFields.Size = new System.Drawing.Size(276, 128);
            this.orderFields.StaticContentControl = true;
            this.orderFields.TabIndex = 50;
            this.orderFields.TotalPictures = "";
            this.orderFields.TotalPicturesVisible = true;
            // 
            // buttonBkrd2
            // 
            this.buttonBkrd2.DatabaseKey = "FormPrintScannerInstructions.buttonBackground2";
            this.buttonBkrd2.IdentifierForControl = "FormPrintScannerInstructions.buttonBackground2";
            this.buttonBkrd2.Location = new System.Drawing.Point(704, 241);
            this.buttonBkrd2.Name = "buttonBkrd2";
            this.buttonBkrd2.Size = new System.Drawing.Size(320, 147);
            this.buttonBkrd2.StaticContentControl = false;
            this.buttonBkrd2.TabIndex = 51;
            // 
            // transparentLabelPleaseWait
            // 
            this.transparentLabelPleaseWait.DatabaseKey = "TN6ImageCell.PleaseWait";
            this.transparentLabelPleaseWait.Font = new System.Drawing.Font("Arial", 14F);
            this.transparentLabelPleaseWait.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Thumbnail1;
            this.transparentLabelPleaseWait.ForeColor = System.Drawing.Color.White;
            this.transparentLabelPleaseWait.IdentifierForControl = null;
            this.transparentLabelPleaseWait.Location = new System.Drawing.Point(224, 384);
            this.transparentLabelPleaseWait.Name = "transparentLabelPleaseWait";
            this.transparentLabelPleaseWait.Size = new System.Drawing.Size(264, 72);
            this.transparentLabelPleaseWait.StaticContentControl = true;
            this.transparentLabelPleaseWait.TabIndex = 114;
            this.transparentLabelPleaseWait.Text = "transparentLabel1";
            this.transparentLabelPleaseWait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabelPleaseWait.TextAlignLocked = false;
            this.transparentLabelPleaseWait.TextColorKey = "ImageCell.PleaseWait";
            this.transparentLabelPleaseWait.TextDatabaseKey = "TN6ImageCell.PleaseWait";
            this.transparentLabelPleaseWait.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Thumbnail1;
            this.transparentLabelPleaseWait.TextMargin = 0;
            this.transparentLabelPleaseWait.TextOpacity = 255;
            this.transparentLabelPleaseWait.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelPleaseWait.TextUseParentText = false;
            this.transparentLabelPleaseWait.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // customQuantityLabel
            // 
            this.customQuantityLabel.DatabaseKey = "FormBatchCustomSelect2.QuantityButton";
            this.customQuantityLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.customQuantityLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button1;
            this.customQuantityLabel.ForeColor = System.Drawing.Color.White;
            this.customQuantityLabel.IdentifierForControl = null;
            this.customQuantityLabel.Location = new System.Drawing.Point(732, 494);
            this.customQuantityLabel.Name = "customQuantityLabel";
            this.customQuantityLabel.Size = new System.Drawing.Size(96, 36);
            this.customQuantityLabel.StaticContentControl = true;
            this.customQuantityLabel.TabIndex = 116;
            this.customQuantityLabel.Text = "transparentLabel1";
            this.customQuantityLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.customQuantityLabel.TextAlignLocked = false;
            this.customQuantityLabel.TextColorKey = null;
            this.customQuantityLabel.TextDatabaseKey = "FormBatchCustomSelect2.QuantityButton";
            this.customQuantityLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button1;
            this.customQuantityLabel.TextMargin = 0;
            this.customQuantityLabel.TextOpacity = 255;
            this.customQuantityLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customQuantityLabel.TextUseParentText = true;
            this.customQuantityLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // customQuantityButton
            // 
            this.customQuantityButton.DatabaseKey = "Keypad.Button";
            this.customQuantityButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.customQuantityButton.Hilighted = false;
            this.customQuantityButton.IdentifierForControl = null;
            this.customQuantityButton.Location = new System.Drawing.Point(737, 413);
            this.customQuantityButton.Name = "customQuantityButton";
            this.customQuantityButton.SecureLogging = false;
            this.customQuantityButton.Size = new System.Drawing.Size(79, 79);
            this.customQuantityButton.StaticContentControl = true;
            this.customQuantityButton.TabIndex = 115;
            this.customQuantityButton.Text = null;
            this.customQuantityButton.TextAlignLocked = false;
            this.customQuantityButton.TextColorKey = null;
            this.customQuantityButton.TextDatabaseKey = null;
            this.customQuantityButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.customQuantityButton.TextMargin = 0;
            this.customQuantityButton.TextOpacity = 255;
            this.customQuantityButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customQuantityButton.TextUseParentText = false;
            this.customQuantityButton.Trimming = System.Drawing.StringTrimming.Word;
            this.customQuantityButton.Click += new System.EventHandler(this.customQuantityButton_Click);
            // 
            // FormGreetingReview
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.customQuantityLabel);
            this.Controls.Add(this.customQuantityButton);
            this.Controls.Add(this.transparentLabelPleaseWait);
            this.Controls.Add(this.quantityValue);
            this.Controls.Add(this.quantityUpBtn);
            this.Controls.Add(this.quantityLabel);
            this.Controls.Add(this.quantityDownBtn);
            this.Controls.Add(this.quantityBkrd);
            this.Controls.Add(this.buttonBkrd2);
            this.Controls.Add(this.orderFields);
            this.Controls.Add(this.axImxViewer1);
            this.Controls.Add(this.previewBackground);
            this.Name = "FormGreetingReview";
            this.Controls.SetChildIndex(this.previewBackground, 0);
            this.Controls.SetChildIndex(this.axImxViewer1, 0);
            this.Controls.SetChildIndex(this.orderFields, 0);
            this.Controls.SetChildIndex(this.buttonBkrd2, 0);
            this.Controls.SetChildIndex(this.quantityBkrd, 0);
            this.Controls.SetChildIndex(this.quantityDownBtn, 0);
            this.Controls.SetChildIndex(this.quantityLabel, 0);
            this.Controls.SetChildIndex(this.quantityUpBtn, 0);
            this.Controls.SetChildIndex(this.quantityValue, 0);
            this.Controls.SetChildIndex(this.transparentLabelPleaseWait, 0);
            this.Controls.SetChildIndex(this.customQuantityButton, 0);
            this.Controls.SetChildIndex(this.customQuantityLabel, 0);
            this.ResumeLayout(false);

		}
		#endregion
		#region KioskFormBase overrides

        /// <summary>
        /// The action button is visible in this form. 
        /// </summary>
        public bool ActionVisible
        {
            get
            { 
                // Always true, so the action button is shown whatever the form's state.
                return true;
            }
        }

        /// <summary>
        /// The action button key for this form
        /// </summary>
        public string ActionGraphicKey
		{
			get
			{
                return _actionKey;
			}
		}

        /// <summary>
        /// The text that appears on the action button
        /// </summary>
		public string ActionTextKey
		{
			get
			{
                return _actionText;
			}
		}

        /// <summary>
        /// Runs each time the view becomes active; the viewer stays hidden until
        /// MyController_PreviewReady shows it, so the old image and quantity are not seen while
        /// they update.
        /// </summary>
        public void KioskViewActivated()
        {
            //CHG-7991 prevent quantity count display flicker
            axImxViewer1.Visible = false;
            // Re-applies ViewerLocation and ViewerSize, which derived forms may override to place
            // the viewer elsewhere.
            axImxViewer1.Location = this.ViewerLocation;
            axImxViewer1.Size = this.ViewerSize;
            
            MyController.EnteringForm();
            // Set before SetFormState and the render timer so that nothing can navigate away while
            // the preview is being prepared.
            _reDrawing = true;
            SetFormState();

            // CHG-7991 part 1 
            transparentLabelPleaseWait.Location = this.ViewerLocation;
            // The please-wait label is placed over the viewer area but starts hidden; the flash
            // timer makes it visible on its first tick.
            transparentLabelPleaseWait.Size = this.ViewerSize;
            transparentLabelPleaseWait.Visible = false;
            StartRenderTimer();
        }

        /// <summary>
        ///  3165  - create render delay timer
        /// </summary>
        protected void StartRenderTimer()
        {
            // Subscribed before the timer starts so a PreviewReady raised during
            // AccessCurrentImage is not missed.
            MyController.PreviewReady += new PreviewReadyHandler(MyController_PreviewReady);
            _delayRenderTimer = new Timer();
            _delayRenderTimer.Tick += new EventHandler(_delayRenderTimer_Tick);
            // The 100 ms delay lets the activated form paint before the image is requested.
            _delayRenderTimer.Interval = 100;
            _delayRenderTimer.Start();
        }

        // 3165 - after timer completed, perform the rendering and start PleaseWaitFlashTimer
        private void _delayRenderTimer_Tick(object sender, EventArgs e)
        {
            // Guards against a tick that arrives after the timer was already disposed.
            if (_delayRenderTimer == null) { return; }
            // Disposing on the first tick makes the timer fire only once.
            DisposeTimer();
            try
            {
                // Passes the larger viewer dimension as the maximum size; for the designer's 654 x
                // 654 viewer this is 654.
                MyController.AccessCurrentImage(axImxViewer1.Height > axImxViewer1.Width ? axImxViewer1.Height : axImxViewer1.Width);
            }
            catch (Exception ex)
            {
                m_EventLogger.LogEvent(EventSeverity.Error, EventCategory.Undefined, ex.Message);
                // On failure no preview will arrive, so the handler is removed and _reDrawing
                // cleared to let the user navigate again.
                MyController.PreviewReady -= new PreviewReadyHandler(MyController_PreviewReady);
                _reDrawing = false;
                return;
            }
            // Assigning null stops and disposes any earlier flash timer; the getter on the next
            // line then builds a fresh 750 ms timer to start.
            PleaseWaitFlashTimer = null;
            PleaseWaitFlashTimer.Start();
        }

        private void MyController_PreviewReady(Image img)
        {
            // PreviewReady may be raised off the UI thread, so the call is re-posted to the form's
            // thread before any control is touched.
            if (this.InvokeRequired == true)
            {
                this.BeginInvoke(new PreviewReadyHandler(MyController_PreviewReady), img);
                return;
            }

            // 3165 - stop PleaseWaitFlashTimer
            if (this.PleaseWaitFlashTimer != null)
            {
                this.PleaseWaitFlashTimer.Stop();   
                this.PleaseWaitFlashTimer = null;
            }
            // Hidden explicitly because the last flash tick may have left the label visible.
            this.transparentLabelPleaseWait.Hide();

            // 3165 - remove event from list
            MyController.PreviewReady -= new PreviewReadyHandler(MyController_PreviewReady);

            // Only now is the viewer given the image and shown; audio plays and _reDrawing is
            // cleared, re-enabling navigation and the action.
            axImxViewer1.PreRenderedImageSource = img;
            axImxViewer1.Show();
            PlayAudio();
            _reDrawing = false;
        }

        /// <summary>
        /// create/start/stop blinking label
        /// </summary>
        private Timer PleaseWaitFlashTimer
        {
            get
            {
                // Getter creates the timer lazily with a 750 ms interval, so each tick toggles the
                // label and one blink cycle lasts 1.5 s.
                lock (this)
                {
                    if (_pleaseWaitFlashTimer == null)
                    {
                        _pleaseWaitFlashTimer = new Timer();
                        _pleaseWaitFlashTimer.Interval = 750;
                        _pleaseWaitFlashTimer.Tick += new EventHandler(_pleaseWaitFlashTimer_Tick);
                    }
                    return _pleaseWaitFlashTimer;
                }
            }
            set
            {
                lock (this)
                {
                    // Only a null assignment has an effect, tearing the timer down; a non-null
                    // value is ignored.
                    if(value == null && _pleaseWaitFlashTimer != null)
                    {
                        _pleaseWaitFlashTimer.Stop();
                        _pleaseWaitFlashTimer.Tick -= new EventHandler(_pleaseWaitFlashTimer_Tick);
                        _pleaseWaitFlashTimer.Dispose();
                        _pleaseWaitFlashTimer = null;
                    }
                }
            }
        }

        private void _pleaseWaitFlashTimer_Tick(object sender, EventArgs e)
        {
            if (this.transparentLabelPleaseWait.Visible)
            {
                this.transparentLabelPleaseWait.Hide();
            }
            else
            {
                this.transparentLabelPleaseWait.Show();
            }
        }

        public override bool HandleStartOver()
        {
            // Start-over is refused while the preview is still being prepared.
            if (_reDrawing) { return false; }
            return base.HandleStartOver();
        }
        
        protected override bool VerifyPrevious()
		{
            // CHG-7845 
            // The reDrawing check prevents clicking previous at a fast pace from
            // causing the form to navigate away.  Do nothing has the right behavior.
            if (_reDrawing) { return false; }

			// If the controller reports a changed quantity the user must confirm discarding it; an
			// unchanged quantity navigates back with no prompt.
			if( MyController.QtyChanged(_curQuantity) && ShowDiscardChangesWarning() == false )
			{
				return false;	
			}
			return true;
		}

        public override void HandleAction()
        {
            if (_reDrawing) { return; }

            int printsOrdered = MyController.PrintsOrdered;
            int max = MyController.MaximumPrintCount;
            // A maximum of -1 means no limit; otherwise the action only proceeds when the cart's
            // prints ordered is within the maximum, e.g. 12 ordered against 10 shows the warning
            // instead.
            if (max == -1 || printsOrdered <= max)
            {
                base.HandleAction();
            }
            else
            {
                ShowPrintsExceededWarning(max);
                return;
            }
        }
        #endregion KioskFormBase overrides

        private void quantityUpBtn_Click(object sender, System.EventArgs e)
        {
            // No upper check here; UpdateQuantityControl disables this button when the next step
            // would pass the maximum.
            _curQuantity += _copyInc;
            MyController.SetProductQuantity(_curQuantity);
            UpdateControls(true);
        }

        private void quantityDownBtn_Click(object sender, System.EventArgs e)
        {
            _curQuantity -= _copyInc;
            // Clamped at zero so repeated clicks cannot make the quantity negative.
            _curQuantity = _curQuantity < 0 ? 0 : _curQuantity; // allow 0
            MyController.SetProductQuantity(_curQuantity);
            UpdateControls(true);
        }

        protected virtual void UpdateControls(bool checkMaxPrints)
        {
            // Totals are refreshed before the button states because UpdateQuantityControl reads
            // the controller's PrintsOrdered.
            UpdateOrderTotals(checkMaxPrints);
            UpdateQuantityControl(); 
        }

        private void UpdateQuantityControl()
        {
            quantityValue.Text = _curQuantity.ToString();
            quantityLabel.DatabaseKey = GetQuantityLabelKey(_curQuantity);
            // Down is disabled when one more step would go below the minimum, e.g. minimum 1, step
            // 1, quantity 1 gives 0 < 1.
            if (_curQuantity - _copyInc < MyController.MinimumPrintCount) // 3165
            {
                quantityDownBtn.Enabled = false;
            }
            else
            {
                quantityDownBtn.Enabled = true;
            }

            // Compare MaximumPrintCount against the current numbered ordered including the incremental amount that will be applied 
            // when the more button is clicked.  If the num ordered with the incemental amount is greater than MaximumPrintCount 
            // we want to disable the more button
            if (MyController.MaximumPrintCount != -1 && MyController.PrintsOrdered + _copyInc > MyController.MaximumPrintCount) // 3165
            {
                quantityUpBtn.Enabled = false;
            }
            else
            {
                quantityUpBtn.Enabled = true;
            }
        }

        private IController MyController
        {
            get
            {
                // With no controller and DebugMode on, a shared DummyController is returned;
                // otherwise the attached controller is cast with as, giving null if it is not an
                // IController.
                if (this.Controller == null && DebugMode == true)
                {
                    if (_dummy == null)
                    {
                        _dummy = new DummyController();
                    }
                    return _dummy;
                }
                return this.Controller as IController;
            }
        }

        private void SetFormState()
        {
            try
            {
                // Reset so that the exceeded warning can show again once in this activation.
                _printsExceededWarningDisplayed = false;

                orderFields.OrderTotalVisible = MyController.ShowOrderTotal;
                orderFields.PrintsOrderedVisible = MyController.ShowPrintsOrdered;
                orderFields.TotalPicturesVisible = false;
                orderFields.PrintsRemainingVisible = false;
                orderFields.MaxSelectableVisible = false;

                _actionKey = "Navigate.Action.Done";
                _actionText = "Common.Done";
                
                // A stored quantity below the controller's minimum is raised to the minimum and
                // written back, so the controller and the display agree.
                _curQuantity = MyController.GetProductQuantity();


                // 3165 - Quantity numeric / button states to be picked up from the controller.
                // select minimal if current not set
                if (_curQuantity < MyController.MinimumPrintCount)
                {
                    _curQuantity = MyController.MinimumPrintCount;
                }

                MyController.SetProductQuantity(_curQuantity);
                // Read before UpdateControls so the button states use this product's increment
                // rather than the previous one.
                _copyInc = MyController.CopiesIncrement;

                // False here so entering the form never pops up the maximum-prints warning.
                UpdateControls(false);

                bool showCustom = this.MyController.ShowCustomQuantityButton;
                customQuantityButton.Visible = showCustom;
                customQuantityLabel.Visible = showCustom;
            }
            catch (Exception ex)
            {
                // Any failure is only logged; controls already set keep their values and the rest
                // keep those from the last activation.
                m_EventLogger.LogEvent(EventSeverity.Error, EventCategory.Undefined, ex.Message);
            }
        }

        /// <summary>
        /// Shows the "No Edit Changes Will Be Lost" message box.  Keys off the 
        /// FormBatchSelectTN.LoseChangesWarning db key.
        /// </summary>
        /// <returns>true if changes are to be discarded</returns>
        private bool ShowDiscardChangesWarning()
        {

            KioskMessageBox discardMessageBox = new KioskMessageBox();
            discardMessageBox.ButtonDatabaseKeys = "Dialog.Button.OK,Common.SmallRedCancel";
            discardMessageBox.LabelDatabaseKeys = "FormBatchSelectTN.BackupYes,FormBatchSelectTN.BackupNo";
            discardMessageBox.AutoDismissButtonIndex = 0;
            discardMessageBox.AutoDismissSeconds = 0;
            discardMessageBox.MessageDatabaseKey = "FormBatchSelectTN.LoseChangesWarning";
            discardMessageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            discardMessageBox.Owner = this;
            discardMessageBox.ShowDialog();

            // Button index 0 (OK) means discard; any other index, including the cancel button,
            // keeps the user on the form.
            bool discardChanges = discardMessageBox.ButtonPressed == 0;
            return (discardChanges);

        }

        private void ShowPrintsExceededWarning(int maximum)
        {
            KioskMessageBox printsExceededMsgBox = new KioskMessageBox();
            printsExceededMsgBox.ButtonDatabaseKeys = "Dialog.Button.OK";
            printsExceededMsgBox.LabelDatabaseKeys = "Common.OK";
            printsExceededMsgBox.AutoDismissButtonIndex = 0;
            printsExceededMsgBox.AutoDismissSeconds = 0;
            // The text is built with the maximum and the current prints ordered substituted in,
            // and the finished string is assigned as the message key.
            string strPrintsExceededMsgBoxMsg = _mm.GetTextStringSubst("FormComboImage.TooManyPictures", new string[] { maximum.ToString(), MyController.PrintsOrdered.ToString() });
            printsExceededMsgBox.MessageDatabaseKey = strPrintsExceededMsgBoxMsg;
            printsExceededMsgBox.Owner = this;
            printsExceededMsgBox.BackgroundDatabaseKey = "Dialog.Background.Info";
            printsExceededMsgBox.ShowDialog();
            // Set after showing so MaximumPrintCountCheck skips later warnings; HandleAction shows
            // its warning regardless of this flag.
            _printsExceededWarningDisplayed = true;
        }

        protected void UpdateOrderTotals(bool checkMaxPrints)
        {
            // Cart totals are refreshed only when at least one of the two fields that show them is
            // visible.
            if (orderFields.OrderTotalVisible || orderFields.PrintsOrderedVisible)
            {
                MyController.RefreshCartTotals();
            }

            if (orderFields.OrderTotalVisible)
            {
                orderFields.OrderTotal = MyController.OrderTotal;
            }

            if (orderFields.PrintsOrderedVisible)
            {
                orderFields.PrintsOrdered = MyController.PrintsOrdered.ToString();
            }
            
            if (checkMaxPrints == true)
            {
                MaximumPrintCountCheck();
            }
        }

        /// <summary>
        /// Shows the exceeded warning only when a limit exists, the cart is over it, and it has not
        /// already been shown in this activation.
        /// </summary>
        private void MaximumPrintCountCheck()
        {
            int maxPrint = MyController.MaximumPrintCount;
            if (maxPrint == -1)
                return;

            if (MyController.PrintsOrdered <= maxPrint)
                return;

            if (_printsExceededWarningDisplayed)
                return;

            ShowPrintsExceededWarning(maxPrint);
        }

        private void DisposeTimer()
        {
            // Safe to call repeatedly; after the first call the field is null and later calls
            // return at once.
            if (_delayRenderTimer == null) { return; }
            _delayRenderTimer.Stop();
            _delayRenderTimer.Tick -= new EventHandler(_delayRenderTimer_Tick);
            _delayRenderTimer.Dispose();
            _delayRenderTimer = null;
        }

        protected virtual string GetQuantityLabelKey(int quantity)
        {
            // Returns the singular label key only for exactly 1; 0 and every other count use the
            // plural key.
            if (quantity == 1)
            {
                return "FormGreetingReview.Card";
            }
            else
            {
                return "FormGreetingReview.Cards";
            }
        }

        /// <summary>
        /// Virtual so derived forms can change the viewer's size and position, which
        /// KioskViewActivated applies on each activation.
        /// </summary>
        protected virtual Size ViewerSize
        {
            get { return axImxViewer1.Size; }
            set { axImxViewer1.Size = value; }
        }

        protected virtual Point ViewerLocation
        {
            get { return axImxViewer1.Location; }
            set { axImxViewer1.Location = value; }
        }

        private void customQuantityButton_Click(object sender, EventArgs e)
        {
            Velneto.PM.Views.Keyboards.NumericKeyboard keypad = new Velneto.PM.Views.Keyboards.NumericKeyboard();
            keypad.TitleDatabaseKey = "Keyboard.EnterQuantityPrompt";
            keypad.ShowDialog();

            // Cancelling the keypad leaves the quantity and the controller untouched.
            if (keypad.DialogResult == DialogResult.Cancel)
            {
                return;
            }

            string quantity = keypad.GetPlainText();

            int quantityNumeric = 0;

            // Empty input leaves quantityNumeric at 0, which keeps the current quantity;
            // non-numeric text returns with no change.
            if (quantity != null && quantity != "")
            {
                if (!int.TryParse(quantity, out quantityNumeric))
                    return;
            }

            int maxSelectable = MyController.MaximumPrintCount;

            // Over the limit, e.g. maximum 100 and input 150, the warning shows 100 and 150 and
            // the quantity is set to 100.
            if (maxSelectable != -1 && quantityNumeric > maxSelectable)
            {
                KioskMessageBox printsExceededMsgBox = new KioskMessageBox();
                printsExceededMsgBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                printsExceededMsgBox.LabelDatabaseKeys = "Common.OK";
                printsExceededMsgBox.AutoDismissButtonIndex = 0;
                printsExceededMsgBox.AutoDismissSeconds = 0;
                string strPrintsExceededMsgBoxMsg = _mm.GetTextStringSubst("FormComboImage.TooManyPictures", new string[] { maxSelectable.ToString(), quantityNumeric.ToString() });
                printsExceededMsgBox.MessageDatabaseKey = strPrintsExceededMsgBoxMsg;
                printsExceededMsgBox.Owner = this;
                printsExceededMsgBox.BackgroundDatabaseKey = "Dialog.Background.Info";
                printsExceededMsgBox.ShowDialog();
                _curQuantity = maxSelectable;
            }
            else if(quantityNumeric != 0)
            {
                _curQuantity = quantityNumeric;
            }

           // Runs for every path that did not return, even when the quantity did not change, so
           // totals and button states are refreshed.
           MyController.SetProductQuantity(_curQuantity);
            UpdateControls(true);
        }
    	#region Dummy Controller
		/// <summary>
		/// Fixed-value controller for running the form with no real controller: quantity 1, minimum
		/// 1, step 1, maximum 100, order total "100".
		/// </summary>
		private class DummyController : IController 
		{
			public void EnteringForm() { }
			public void AccessCurrentImage(int maxDim) { }
			public void RefreshCartTotals(){}
			public bool QtyChanged(int curQuantity){return false;}
			public void SetProductQuantity(int n){}
			public int  GetProductQuantity(){return 1;}
		    public int PrintsOrdered{get{return 1;}}
		    public int MaximumPrintCount{get{return 100;}}
		    public int MinimumPrintCount { get { return 1; } }
		    public int CopiesIncrement { get { return 1; } }
		    public string OrderTotal{get{return "100";}}
		    public bool ShowOrderTotal{get{return true;}}
		    public bool ShowPrintsOrdered{get{return false;}}
            public bool ShowCustomQuantityButton { get { return false; } }
            public event PreviewReadyHandler PreviewReady;
        }
		#endregion
        #region IController
        /// <summary>
        /// Everything the form needs from its controller: image rendering, quantity read and write,
        /// cart totals, print limits and visibility flags.
        /// </summary>
        public interface IController
        {
            void AccessCurrentImage(int maxDim);
            void RefreshCartTotals();
            bool QtyChanged(int curQuantity);
            void SetProductQuantity(int n);
            int GetProductQuantity();
            int PrintsOrdered { get; }
            string OrderTotal { get; }
            int MaximumPrintCount { get; }
            int MinimumPrintCount { get; }
            int CopiesIncrement { get; }
            bool ShowOrderTotal { get; }
            bool ShowPrintsOrdered { get; }
            bool ShowCustomQuantityButton { get; }
            event PreviewReadyHandler PreviewReady;

            void EnteringForm();
        }
        #endregion
        /// <summary>
        /// Signature of the PreviewReady event; the image passed is shown directly in the viewer.
        /// </summary>
        public delegate void PreviewReadyHandler(System.Drawing.Image img);
    }


}
