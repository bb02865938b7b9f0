/*
 * Shows a rendered greeting preview beside a quantity picker and order totals, with a controller
 * (MyController) supplying the image, the quantities and the limits. KioskViewActivated hides and
 * places the viewer, loads the form state from the controller and starts a one-shot 100 ms timer.
 * That timer's tick requests the image and starts a blinking please-wait label, which runs until
 * the controller's PreviewReady event hands the image back on the UI thread. While _reDrawing is
 * set, between activation and that hand-off or a failed request, the form refuses start over, back
 * and the main action. Quantity changes from the plus, minus and keypad buttons are pushed to the
 * controller, and then the totals and button states are refreshed; MaximumPrintCountCheck shows
 * the over-limit warning at most once per activation.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Preview
{
    /// <summary>
    /// Summary description for FormGreetingReviewXL.
    /// </summary>
    [System.CLSCompliant(false)]
    public class FormGreetingReviewXL : Velneto.PM.GUIComponents.KioskFormBaseXL, Microsoft.ApplicationBlocks.UIProcess.IKioskActionSettings, Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition
    {
        /// <summary>
        /// Holds the pre-rendered preview; KioskViewActivated hides it and
        /// MyController_PreviewReady shows it again once an image arrives.
        /// </summary>
        protected Velneto.RetailPlatform.Gui.WinForm.ImaViewer axImxViewer1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButton quantityUpBtn;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButton quantityDownBtn;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageBox quantityBkrd;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel quantityValue;
        IMediaSupport _mm = MediaSupport.Instance;
        /// <summary>
        /// Set together with _actionKey in SetFormState, so both stay null until the first
        /// activation.
        /// </summary>
        private string _actionText;
        private string _actionKey;
        /// <summary>
        /// Quantity shown in quantityValue and sent to the controller with SetProductQuantity;
        /// raised to MinimumPrintCount on activation, and the minus button never takes it below
        /// zero.
        /// </summary>
        private int _curQuantity;
        /// <summary>
        /// Stub created on first use and reused by MyController when there is no controller and
        /// DebugMode is on.
        /// </summary>
        private DummyController _dummy;
        /// <summary>
        /// Cleared on each activation and set after the over-limit dialog closes, so
        /// MaximumPrintCountCheck does not show that dialog again.
        /// </summary>
        private bool _printsExceededWarningDisplayed;
        private LoggingHelper m_EventLogger;
        /// <summary>
        /// One-shot timer: created by StartRenderTimer and released by DisposeTimer on its first
        /// tick or in Dispose; null means no image request is pending.
        /// </summary>
        private System.Windows.Forms.Timer _delayRenderTimer;
        private TransparentLabel transparentLabelPleaseWait;
        /// <summary>
        /// Backing field for PleaseWaitFlashTimer; go through that property, which creates the
        /// timer on demand and tears it down when set to null.
        /// </summary>
        private System.Windows.Forms.Timer _pleaseWaitFlashTimer;
        protected TransparentLabel quantityLabel;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel customQuantityButton;
        protected Velneto.PM.GUIComponents.OrderInformationFieldsXL orderFields;
        protected System.Windows.Forms.PictureBox panelLine1;
        private ImageBox imageBoxBorderLessCardBackground;
        /// <summary>
        /// Step used by the plus and minus buttons; it is 1 until SetFormState reads
        /// CopiesIncrement from the controller.
        /// </summary>
        private int _copyInc = 1;

        /// <summary>
        /// True from activation until the preview arrives or the image request throws;
        /// HandleStartOver, VerifyPrevious and HandleAction check it.
        /// </summary>
        private bool _reDrawing;

        public FormGreetingReviewXL()
        {
           
            m_EventLogger = new LoggingHelper("FormGreetingReview");

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        public FormGreetingReviewXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            m_EventLogger = new LoggingHelper("FormGreetingReview");

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // Stops and releases a still-pending render timer, so its Tick cannot request an
                // image for a form that is being disposed.
                DisposeTimer();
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
            this.axImxViewer1 = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.quantityUpBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.quantityDownBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.quantityBkrd = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.quantityValue = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabelPleaseWait = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.quantityLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.customQuantityButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.orderFields = new Velneto.PM.GUIComponents.OrderInformationFieldsXL();
            this.panelLine1 = new System.Windows.Forms.PictureBox();
            this.imageBoxBorderLessCardBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            ((System.ComponentModel.ISupportInitialize)(this.panelLine1)).BeginInit();
            this.SuspendLayout();
            // 
            // axImxViewer1
            // 
            this.axImxViewer1.BackColor = System.Drawing.Color.Black;
            this.axImxViewer1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.axImxViewer1.ForeColor = System.Drawing.Color.Black;
            this.axImxViewer1.Location = new System.Drawing.Point(383, 218);
            this.axImxViewer1.Name = "axImxViewer1";
            this.axImxViewer1.Size = new System.Drawing.Size(707, 707);
            this.axImxViewer1.TabIndex = 5;
            // 
            // quantityUpBtn
            // 
            this.quantityUpBtn.DatabaseKey = "Common.SmallArrowUp";
            this.quantityUpBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormOrderSummaryQuantity;
            this.quantityUpBtn.Hilighted = false;
            this.quantityUpBtn.IdentifierForControl = null;
            this.quantityUpBtn.Location = new System.Drawing.Point(1677, 360);
            this.quantityUpBtn.Name = "quantityUpBtn";
            this.quantityUpBtn.SecureLogging = false;
            this.quantityUpBtn.Size = new System.Drawing.Size(55, 46);
            this.quantityUpBtn.StaticContentControl = true;
            this.quantityUpBtn.TabIndex = 17;
            this.quantityUpBtn.Text = null;
            this.quantityUpBtn.TextAlignLocked = false;
            this.quantityUpBtn.TextColorKey = null;
            this.quantityUpBtn.TextDatabaseKey = null;
            this.quantityUpBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormOrderSummaryQuantity;
            this.quantityUpBtn.TextMargin = 0;
            this.quantityUpBtn.TextOpacity = 255;
            this.quantityUpBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityUpBtn.TextUseParentText = false;
            this.quantityUpBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.quantityUpBtn.Click += new System.EventHandler(this.quantityUpBtn_Click);
            // 
            // quantityDownBtn
            // 
            this.quantityDownBtn.DatabaseKey = "Common.SmallArrowDown";
            this.quantityDownBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormOrderSummaryQuantity;
            this.quantityDownBtn.Hilighted = false;
            this.quantityDownBtn.IdentifierForControl = null;
            this.quantityDownBtn.Location = new System.Drawing.Point(1677, 440);
            this.quantityDownBtn.Name = "quantityDownBtn";
            this.quantityDownBtn.SecureLogging = false;
            this.quantityDownBtn.Size = new System.Drawing.Size(55, 46);
            this.quantityDownBtn.StaticContentControl = true;
            this.quantityDownBtn.TabIndex = 18;
            this.quantityDownBtn.Text = null;
            this.quantityDownBtn.TextAlignLocked = false;
            this.quantityDownBtn.TextColorKey = null;
            this.quantityDownBtn.TextDatabaseKey = null;
            this.quantityDownBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormOrderSummaryQuantity;
            this.quantityDownBtn.TextMargin = 0;
            this.quantityDownBtn.TextOpacity = 255;
            this.quantityDownBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityDownBtn.TextUseParentText = false;
            this.quantityDownBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.quantityDownBtn.Click += new System.EventHandler(this.quantityDownBtn_Click);
            // 
            // quantityBkrd
            // 
            this.quantityBkrd.DatabaseKey = "TN8ImageCellXL.QuantityFieldBackground";
            this.quantityBkrd.IdentifierForControl = "TN8ImageCellXL.QuantityFieldBackground";
            this.quantityBkrd.Location = new System.Drawing.Point(1679, 412);
            this.quantityBkrd.Name = "quantityBkrd";
            this.quantityBkrd.Size = new System.Drawing.Size(53, 26);
            this.quantityBkrd.StaticContentControl = false;
            this.quantityBkrd.TabIndex = 19;
            // 
            // quantityValue
            // 
            this.quantityValue.DatabaseKey = "";
            this.quantityValue.Font = new System.Drawing.Font("Arial", 10F);
            this.quantityValue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TN8ImageCellXLText;
            this.quantityValue.ForeColor = System.Drawing.Color.Black;
            this.quantityValue.IdentifierForControl = null;
            this.quantityValue.Location = new System.Drawing.Point(1679, 412);
            this.quantityValue.Name = "quantityValue";
            this.quantityValue.Size = new System.Drawing.Size(53, 26);
            this.quantityValue.StaticContentControl = true;
            this.quantityValue.TabIndex = 20;
            this.quantityValue.Text = "9";
            this.quantityValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.quantityValue.TextAlignLocked = false;
            this.quantityValue.TextColorKey = "Common.Color.Blue";
            this.quantityValue.TextDatabaseKey = "";
            this.quantityValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TN8ImageCellXLText;
            this.quantityValue.TextMargin = 0;
            this.quantityValue.TextOpacity = 255;
            this.quantityValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityValue.TextUseParentText = true;
            this.quantityValue.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabelPleaseWait
            // 
            this.transparentLabelPleaseWait.DatabaseKey = "TN6ImageCell.PleaseWait";
            this.transparentLabelPleaseWait.Font = new System.Drawing.Font("Arial", 14F);
            this.transparentLabelPleaseWait.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PleaseWaitMessage;
            this.transparentLabelPleaseWait.ForeColor = System.Drawing.Color.White;
            this.transparentLabelPleaseWait.IdentifierForControl = null;
            this.transparentLabelPleaseWait.Location = new System.Drawing.Point(595, 530);
            this.transparentLabelPleaseWait.Name = "transparentLabelPleaseWait";
            this.transparentLabelPleaseWait.Size = new System.Drawing.Size(264, 72);
            this.transparentLabelPleaseWait.StaticContentControl = true;
            this.transparentLabelPleaseWait.TabIndex = 114;
            this.transparentLabelPleaseWait.Text = "transparentLabel1";
            this.transparentLabelPleaseWait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabelPleaseWait.TextAlignLocked = false;
            this.transparentLabelPleaseWait.TextColorKey = "ImageCell.PleaseWait";
            this.transparentLabelPleaseWait.TextDatabaseKey = "TN6ImageCell.PleaseWait";
            this.transparentLabelPleaseWait.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PleaseWaitMessage;
            this.transparentLabelPleaseWait.TextMargin = 0;
            this.transparentLabelPleaseWait.TextOpacity = 255;
            this.transparentLabelPleaseWait.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelPleaseWait.TextUseParentText = false;
            this.transparentLabelPleaseWait.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // quantityLabel
            // 
            this.quantityLabel.DatabaseKey = "";
            this.quantityLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.quantityLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TN8ImageCellXLText;
            this.quantityLabel.ForeColor = System.Drawing.Color.White;
            this.quantityLabel.IdentifierForControl = null;
            this.quantityLabel.Location = new System.Drawing.Point(1752, 388);
            this.quantityLabel.Name = "quantityLabel";
            this.quantityLabel.Size = new System.Drawing.Size(138, 69);
            this.quantityLabel.StaticContentControl = true;
            this.quantityLabel.TabIndex = 121;
            this.quantityLabel.Text = "quantityLabel";
            this.quantityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.quantityLabel.TextAlignLocked = false;
            this.quantityLabel.TextColorKey = "Dialog.ButtonText";
            this.quantityLabel.TextDatabaseKey = "";
            this.quantityLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TN8ImageCellXLText;
            this.quantityLabel.TextMargin = 0;
            this.quantityLabel.TextOpacity = 255;
            this.quantityLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityLabel.TextUseParentText = true;
            this.quantityLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // customQuantityButton
            // 
            this.customQuantityButton.ButtonSize = new System.Drawing.Size(111, 91);
            this.customQuantityButton.Checked = false;
            this.customQuantityButton.DatabaseKey = "Keypad.Button";
            this.customQuantityButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TN8ImageCellXLText;
            this.customQuantityButton.Hilighted = false;
            this.customQuantityButton.IdentifierForControl = null;
            this.customQuantityButton.Location = new System.Drawing.Point(1609, 525);
            this.customQuantityButton.Name = "customQuantityButton";
            this.customQuantityButton.SecureLogging = false;
            this.customQuantityButton.Size = new System.Drawing.Size(191, 153);
            this.customQuantityButton.StaticContentControl = true;
            this.customQuantityButton.TabIndex = 136;
            this.customQuantityButton.Text = "customQuantityButton";
            this.customQuantityButton.TextAlignLocked = false;
            this.customQuantityButton.TextColorKey = "Dialog.ButtonText";
            this.customQuantityButton.TextDatabaseKey = "FormBatchCustomSelect2.QuantityButton";
            this.customQuantityButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TN8ImageCellXLText;
            this.customQuantityButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.customQuantityButton.TextMargin = 0;
            this.customQuantityButton.TextOpacity = 255;
            this.customQuantityButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customQuantityButton.TextUseParentText = true;
            this.customQuantityButton.Trimming = System.Drawing.StringTrimming.Word;
            this.customQuantityButton.UseVisualStyleBackColor = true;
            this.customQuantityButton.Click += new System.EventHandler(this.customQuantityButton_Click);
            // 
            // orderFields
            // 
            this.orderFields.IdentifierForControl = null;
            this.orderFields.LocalizedCoordsLanguage = "";
            this.orderFields.Location = new System.Drawing.Point(1491, 890);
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
            this.orderFields.Size = new System.Drawing.Size(421, 175);
            this.orderFields.StaticContentControl = true;
            this.orderFields.TabIndex = 137;
            this.orderFields.TotalPictures = "";
            this.orderFields.TotalPicturesVisible = true;
            // 
            // panelLine1
            // 
            this.panelLine1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
            this.panelLine1.Location = new System.Drawing.Point(1489, 770);
            this.panelLine1.Name = "panelLine1";
            this.panelLine1.Size = new System.Drawing.Size(421, 1);
            this.panelLine1.TabIndex = 138;
            this.panelLine1.TabStop = false;
            // 
            // imageBoxBorderLessCardBackground
            // 
            this.imageBoxBorderLessCardBackground.DatabaseKey = "FormEditAddTextMyGreetingsComposition.BorderlessCardBackground";
            this.imageBoxBorderLessCardBackground.IdentifierForControl = "FormEditAddTextMyGreetingsComposition.BorderlessCardBackground";
            this.imageBoxBorderLessCardBackground.Location = new System.Drawing.Point(262, 100);
            this.imageBoxBorderLessCardBackground.Name = "imageBoxBorderLessCardBackground";
            this.imageBoxBorderLessCardBackground.Size = new System.Drawing.Size(950, 950);
            this.imageBoxBorderLessCardBackground.StaticContentControl = false;
            this.imageBoxBorderLessCardBackground.TabIndex = 139;
            // 
            // FormGreetingReviewXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.customQuantityButton);
            this.Controls.Add(this.quantityLabel);
            this.Controls.Add(this.quantityDownBtn);
            this.Controls.Add(this.quantityValue);
            this.Controls.Add(this.quantityUpBtn);
            this.Controls.Add(this.panelLine1);
            this.Controls.Add(this.orderFields);
            this.Controls.Add(this.transparentLabelPleaseWait);
            this.Controls.Add(this.quantityBkrd);
            this.Controls.Add(this.axImxViewer1);
            this.Controls.Add(this.imageBoxBorderLessCardBackground);
            this.Name = "FormGreetingReviewXL";
            this.Controls.SetChildIndex(this.imageBoxBorderLessCardBackground, 0);
            this.Controls.SetChildIndex(this.axImxViewer1, 0);
            this.Controls.SetChildIndex(this.quantityBkrd, 0);
            this.Controls.SetChildIndex(this.transparentLabelPleaseWait, 0);
            this.Controls.SetChildIndex(this.orderFields, 0);
            this.Controls.SetChildIndex(this.panelLine1, 0);
            this.Controls.SetChildIndex(this.quantityUpBtn, 0);
            this.Controls.SetChildIndex(this.quantityValue, 0);
            this.Controls.SetChildIndex(this.quantityDownBtn, 0);
            this.Controls.SetChildIndex(this.quantityLabel, 0);
            this.Controls.SetChildIndex(this.customQuantityButton, 0);
            ((System.ComponentModel.ISupportInitialize)(this.panelLine1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region IKioskActionSettings Members

        /*
         * Methods for performing the action...
         */
        public bool ActionVisible
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returns null until SetFormState sets it to the Done navigation key.
        /// </summary>
        public string ActionGraphicKey
        {
            get
            {
                return _actionKey;
            }
        }

        public string ActionTextKey
        {
            get
            {
                return _actionText;
           }
        }

        #endregion
        #region IKioskViewTransition Members

        public void KioskViewActivated()
        {

            // Hidden so no earlier image shows before the new preview is delivered.
            axImxViewer1.Visible = false;

            // ViewerLocation and ViewerSize are virtual; the base getters return the viewer's own
            // values, so only an override actually moves or resizes it.
            axImxViewer1.Location = ViewerLocation;
            axImxViewer1.Size = ViewerSize;

            // EnteringForm is called before SetFormState, which then reads the product quantity
            // and limits from the controller.
            MyController.EnteringForm();

            // Set before any other work, so navigation is blocked for the whole load.
            _reDrawing = true;

            SetFormState();
            
            // The please-wait label takes the viewer's bounds and starts hidden; the flash timer
            // later toggles it.
            transparentLabelPleaseWait.Location = ViewerLocation;
            transparentLabelPleaseWait.Size = ViewerSize;
            transparentLabelPleaseWait.Visible = false;

            StartRenderTimer();
        }
        /// <summary>
        /// Need to start a timer for form loading to avoid bug 13779.
        /// </summary>
        protected void StartRenderTimer()
        {
            // Subscribing before the timer requests the image means an image raised during or
            // after AccessCurrentImage reaches MyController_PreviewReady.
            MyController.PreviewReady += new FormGreetingReview.PreviewReadyHandler(MyController_PreviewReady);
            _delayRenderTimer = new System.Windows.Forms.Timer();
            _delayRenderTimer.Tick += new EventHandler(_delayRenderTimer_Tick);
            // The 100 ms delay lets queued UI messages run before the tick asks for the image.
            _delayRenderTimer.Interval = 100;
            _delayRenderTimer.Start();

          
        }

        /// <summary>
        /// Access the preview image after the form is loaded to avoid bug 13779.
        /// </summary>

        private void _delayRenderTimer_Tick(object sender, EventArgs e)
        {
            // Returns if the timer was already released, so one StartRenderTimer call requests the
            // image at most once.
            if (_delayRenderTimer == null)
                return;

            // Releasing the timer first makes this tick one-shot.
            DisposeTimer();

            // Create a big image to fill the entire whole.  When we
            // count the full image not all of it will be visible
            // but we know it covers the space we need...
            try
            {
                // Example: a 707x707 viewer passes 707; a 600x800 viewer would pass 800.
                MyController.AccessCurrentImage(
                    axImxViewer1.Height > axImxViewer1.Width ? axImxViewer1.Height : axImxViewer1.Width);
            }
            catch (Exception ex)
            {
                // On failure, the handler is unsubscribed and _reDrawing is cleared so navigation
                // works again; the viewer stays hidden and no blinking starts.
                m_EventLogger.LogEvent(EventSeverity.Error, EventCategory.Undefined, ex.Message);
                MyController.PreviewReady -= new FormGreetingReview.PreviewReadyHandler(MyController_PreviewReady);
                _reDrawing = false;
                return;
            }

            PleaseWaitFlashTimer = null;// make sure there is no timer already running
            // The getter builds a fresh 750 ms timer, so blinking starts only after the image
            // request returned without throwing.
            PleaseWaitFlashTimer.Start();
        }


        private void MyController_PreviewReady(System.Drawing.Image img)
        {
            // The event may be raised off the UI thread; the handler re-posts itself with
            // BeginInvoke and returns, so controls are touched only on the UI thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(
                    new FormGreetingReview.PreviewReadyHandler(MyController_PreviewReady), 
                    new object[] { img });
                return;
            }

            // Reading the property creates a timer if none exists, so this branch runs each time;
            // the null assignment stops and disposes the timer.
            if (PleaseWaitFlashTimer != null)
            {
                PleaseWaitFlashTimer.Stop(); 
                PleaseWaitFlashTimer = null;
            }
            // Hidden explicitly because the last tick may have left the label visible.
            transparentLabelPleaseWait.Hide();

            // A new delegate with the same target and method removes the earlier subscription, so
            // each activation's handler runs once.
            MyController.PreviewReady -= new FormGreetingReview.PreviewReadyHandler(MyController_PreviewReady);
            axImxViewer1.PreRenderedImageSource = img;
            axImxViewer1.Show();

            PlayAudio();

            _reDrawing = false;
        }

        /// <summary>
        /// Timer that makes the please wait label flash while
        /// the preview is being generated.
        /// </summary>
        private Timer PleaseWaitFlashTimer
        {
            get
            {
                // The lock covers lazy creation here and teardown in the setter; the getter never
                // returns null.
                lock (this)
                {
                    if (_pleaseWaitFlashTimer == null)
                    {
                        _pleaseWaitFlashTimer = new Timer();
                        _pleaseWaitFlashTimer.Interval = 750;
                        _pleaseWaitFlashTimer.Tick +=
                            new EventHandler(_pleaseWaitFlashTimer_Tick);
                    }
                    return _pleaseWaitFlashTimer;
                }
            }
            set
            {
                lock (this)
                {
                    // Only null has an effect: it stops the timer, unhooks Tick and disposes it.
                    // Non-null values are ignored.
                    if (value == null && _pleaseWaitFlashTimer != null)
                    {
                        _pleaseWaitFlashTimer.Stop();
                        _pleaseWaitFlashTimer.Tick -=
                            new EventHandler(_pleaseWaitFlashTimer_Tick);
                        _pleaseWaitFlashTimer.Dispose();
                        _pleaseWaitFlashTimer = null;
                    }
                }
            }
        }

        /// <summary>
        /// Each 750 ms tick flips visibility, so the label blinks on a 1.5 s cycle.
        /// </summary>
        private void _pleaseWaitFlashTimer_Tick(object sender, EventArgs e)
        {
            if (transparentLabelPleaseWait.Visible)
            {
                transparentLabelPleaseWait.Hide();
            }
            else
            {
                transparentLabelPleaseWait.Show();
            }
        }

        public override bool HandleStartOver()
        {
            //do not let the user go anywhere if this form is loading.
            // should be kind of brute, but it's the quick fix
            if (_reDrawing)
            {
                // Returning false declines start over while the preview is still loading.
                return false;
            }

            return base.HandleStartOver();
        }

        protected override bool VerifyPrevious()
        {
            //do not let the user go anywhere if this form is loading.
            // should be kind of brute, but it's the quick fix
            if (_reDrawing)
            {
                return false;
            }

            bool goingBack = true;
            // The controller compares the quantity with its own baseline; only a change asks for
            // confirmation, and pressing OK lets the back navigation go ahead.
            if (MyController.QtyChanged(_curQuantity) == true)
            {
                goingBack = ShowDiscardChangesWarning();
            }
            return goingBack;
        }

        public override void HandleAction()
        {
            //do not let the user go anywhere if this form is loading.
            // should be kind of brute, but it's the quick fix
            if (_reDrawing)
            {
                return;
            }

            // A maximum of -1 means no limit. Example: with a maximum of 50, 60 ordered shows the
            // warning and stays on this form, while 50 ordered proceeds.
            int curQty = MyController.PrintsOrdered;
            int maxQty = MyController.MaximumPrintCount;

            if (maxQty == -1 || curQty <= maxQty)
            {
                base.HandleAction();
            }
            else
            {
                // Called directly rather than through MaximumPrintCountCheck, so the warning
                // appears on every action press while over the limit.
                this.ShowPrintsExceededWarning(maxQty);
            }
        }

        /// <summary>
        /// Plus button handler 
        /// </summary>

        private void quantityUpBtn_Click(object sender, System.EventArgs e)
        {
          
             // No upper bound here; UpdateQuantityControl disables the plus button when another
             // step would pass the maximum.
             _curQuantity += _copyInc;
             MyController.SetProductQuantity(_curQuantity);
             UpdateControls(true);
        }

        /// <summary>
        /// Minus button handler
        /// </summary>

        private void quantityDownBtn_Click(object sender, System.EventArgs e)
        {
            
             _curQuantity -= _copyInc;
            // Clamps to zero, not to MinimumPrintCount; the minus button is disabled before a step
            // would go below the minimum.
            _curQuantity = _curQuantity < 0 ? 0 : _curQuantity;
            MyController.SetProductQuantity(_curQuantity);
            UpdateControls(true);
        }


        /// <summary>
        /// Update quantity display and amount
        /// </summary>

        protected virtual void UpdateControls(Boolean checkMaxPrints)
        {
            // Totals are updated first, so any RefreshCartTotals happens before
            // UpdateQuantityControl reads PrintsOrdered.
            UpdateOrderTotals(checkMaxPrints);
           UpdateQuantityControl();
        }

        private void UpdateQuantityControl()
        {
            quantityValue.Text = _curQuantity.ToString();
            // The key comes from the virtual GetQuantityLabelKey, and the base version ignores the
            // quantity.
            quantityLabel.DatabaseKey = GetQuantityLabelKey(_curQuantity);

            // Example: with minimum 1 and step 1, a quantity of 2 leaves minus enabled (2-1 is not
            // below 1), and a quantity of 1 disables it.
            if (_curQuantity - _copyInc < MyController.MinimumPrintCount)
            {
                quantityDownBtn.Enabled = false;
            }
            else
            {
                quantityDownBtn.Enabled = true;
            }

            // Checks the cart-wide PrintsOrdered, not _curQuantity. Example: maximum 10, 9
            // ordered, step 2 gives 11 > 10, so plus is disabled; -1 always leaves it enabled.
            if (MyController.MaximumPrintCount != -1 && MyController.PrintsOrdered + _copyInc > MyController.MaximumPrintCount)
            {
                quantityUpBtn.Enabled = false;
            }
            else
            {
                quantityUpBtn.Enabled = true;
            }
        }

        /// <summary>
        /// return the target of the current Controller for the layout/view
        /// </summary>
        private FormGreetingReview.IController MyController
        {
            get
            {
                // The stub is used only when there is no controller and DebugMode is on; otherwise
                // the as-cast yields null for a controller of another type.
                if (Controller == null && DebugMode)
                {
                    if (_dummy == null)
                    {
                        _dummy = new DummyController();
                    }
                    return _dummy;
                }
                return Controller as FormGreetingReview.IController;
            }
        }

        /// <summary>
        /// Setup display for form controls
        /// </summary>

        private void SetFormState()
        {
            try
            {
                // Reset per activation, so a new visit can warn again.
                _printsExceededWarningDisplayed = false;

                orderFields.OrderTotalVisible = MyController.ShowOrderTotal;
                orderFields.PrintsOrderedVisible = MyController.ShowPrintsOrdered;
                orderFields.TotalPicturesVisible = false;
                orderFields.PrintsRemainingVisible = false;
                orderFields.MaxSelectableVisible = false;

                _actionKey = "Navigate.Action.Done";
                _actionText = "Common.Done";


                // Read, raised to the minimum, then written back, so the controller holds the same
                // value the form shows.
                _curQuantity = MyController.GetProductQuantity();

                // ensure current value is not below the minimum value
                if (_curQuantity < MyController.MinimumPrintCount)
                    _curQuantity = MyController.MinimumPrintCount;

                MyController.SetProductQuantity(_curQuantity);

                // Read before UpdateControls, because the button enablement uses the step.
                _copyInc = MyController.CopiesIncrement;

                // false skips the maximum check, so activation alone never pops the over-limit
                // dialog.
                UpdateControls(false);

                //set the visibility of the CustomQuantityButton  
                bool showCustomQuantityButton = MyController.ShowCustomQuantityButton;
                this.customQuantityButton.Visible = showCustomQuantityButton;

            }
            catch (Exception ex)
            {
                m_EventLogger.LogEvent(EventSeverity.Error, EventCategory.Undefined, ex.Message);
            }
        }

       


        /// <summary>
        /// warn customer they are about to lose changes
        /// </summary>

        private bool ShowDiscardChangesWarning()
        {
            KioskMessageBoxXL smb = new KioskMessageBoxXL();

            smb.ButtonDatabaseKeys = "Dialog.Button.OK,Common.SmallRedCancel";
            smb.LabelDatabaseKeys = "FormBatchSelectTN.BackupYes,FormBatchSelectTN.BackupNo";
            smb.AutoDismissButtonIndex = 0;
            smb.AutoDismissSeconds = 0;
            smb.MessageDatabaseKey = "FormBatchSelectTN.LoseChangesWarning";
            smb.BackgroundDatabaseKey = "Dialog.Background.Alert";
            smb.Owner = this;

            smb.ShowDialog();

            // True only when the first (OK) button was pressed.
            return smb.ButtonPressed == 0;
        }


        private void ShowPrintsExceededWarning(int maximum)
        {

            KioskMessageBoxXL smb = new KioskMessageBoxXL();

            smb.ButtonDatabaseKeys = "Dialog.Button.OK";
            smb.LabelDatabaseKeys = "Common.OK";
            smb.AutoDismissButtonIndex = 0;
            smb.AutoDismissSeconds = 0;
            // The text resource is filled with the maximum and the current PrintsOrdered, and the
            // resulting text is what MessageDatabaseKey receives.
            string message = MediaSupport.Instance.GetTextStringSubst(
                "FormComboImage.TooManyPictures",
                new string[2] { maximum.ToString(), MyController.PrintsOrdered.ToString() });
            smb.MessageDatabaseKey = message;
            smb.Owner = this;

            smb.BackgroundDatabaseKey = "Dialog.Background.Info";
            smb.ShowDialog();

            // Set only after the modal dialog closes.
            _printsExceededWarningDisplayed = true;
        }


        /// <summary>
        /// update the order total and prints ordered display
        /// </summary>
        /// <param name="checkMaxPrints">Whether to check the maximum print count</param>

        protected void UpdateOrderTotals(Boolean checkMaxPrints)
        {

            // The cart totals are refreshed once if either field is shown; nothing is recalculated
            // when both are hidden.
            if ((orderFields.OrderTotalVisible == true) || (orderFields.PrintsOrderedVisible == true))
            {
                MyController.RefreshCartTotals();
            }

            if (orderFields.OrderTotalVisible == true)
            {
                orderFields.OrderTotal = MyController.OrderTotal;
            }

            if (orderFields.PrintsOrderedVisible == true)
            {
                orderFields.PrintsOrdered = MyController.PrintsOrdered.ToString();
            }

            if (checkMaxPrints == true)
            {
                MaximumPrintCountCheck();
            }
        }

        private void MaximumPrintCountCheck()
        {

            // Leaves early, in order, when there is no limit (-1), when the count is within the
            // limit, or when the warning was already shown.
            int maxPrintCount = MyController.MaximumPrintCount;
            if (maxPrintCount == -1)
            {
                return;
            }

            if (MyController.PrintsOrdered <= maxPrintCount)
            {
                return;    // not an issue
            }

            if (_printsExceededWarningDisplayed == true)
            {
                return;    // already warned
            }

            this.ShowPrintsExceededWarning(maxPrintCount);
        }

        private void DisposeTimer()
        {
            // A null check keeps repeat calls harmless; Tick is unhooked before disposal.
            if (_delayRenderTimer == null)
                return;

            _delayRenderTimer.Stop();
            _delayRenderTimer.Tick -= new EventHandler(_delayRenderTimer_Tick);
            _delayRenderTimer.Dispose();
            _delayRenderTimer = null;
        }

        protected virtual String GetQuantityLabelKey(int quantity)
        {
            return "FormOrderSummary.QuantityLabel";
        }

        /// <summary>
        /// Virtual hook read by KioskViewActivated to place the viewer and the please-wait label;
        /// the base version simply wraps the viewer's own size.
        /// </summary>
        protected virtual Size ViewerSize
        {
            get
            {
                return this.axImxViewer1.Size;
            }
            set
            {
                this.axImxViewer1.Size = value;
            }
        }

        protected virtual Point ViewerLocation
        {
            get
            {
                return this.axImxViewer1.Location;
            }
            set
            {
                this.axImxViewer1.Location = value;
            }
        }

        private void customQuantityButton_Click(object sender, EventArgs e)
        {
            Velneto.PM.Views.Keyboards.NumericKeyboardXL nkb = new Velneto.PM.Views.Keyboards.NumericKeyboardXL();
            nkb.TitleDatabaseKey = "Keyboard.EnterQuantityPrompt";
            // Modal keypad; cancel leaves the quantity untouched.
            nkb.ShowDialog();
            if (nkb.DialogResult == DialogResult.Cancel)
            {
                return;// cancelled.. so no change
            }
            // Null or empty input leaves tempInt at 0 and falls into the no-change branch; input
            // that does not parse returns without any update.
            String quantity = nkb.GetPlainText();
            int tempInt = 0;

            if (quantity != null && quantity != "")
            {
                if (!int.TryParse(quantity, out tempInt))
                    return;
            }
            // check the MaximumPrintCount
            int maxPrintCount = MyController.MaximumPrintCount;
            // Example: maximum 20 and input 35 shows the warning with 20 and 35, then sets the
            // quantity to 20.
            if (maxPrintCount != -1 && tempInt > maxPrintCount)
            {
                KioskMessageBoxXL smb = new KioskMessageBoxXL();

                smb.ButtonDatabaseKeys = "Dialog.Button.OK";
                smb.LabelDatabaseKeys = "Common.OK";
                smb.AutoDismissButtonIndex = 0;
                smb.AutoDismissSeconds = 0;
                string message = MediaSupport.Instance.GetTextStringSubst(
                    "FormComboImage.TooManyPictures",
                    new string[2] { maxPrintCount.ToString(), tempInt.ToString() });
                smb.MessageDatabaseKey = message;
                smb.Owner = this;

                smb.BackgroundDatabaseKey = "Dialog.Background.Info";
                smb.ShowDialog();

                _curQuantity = maxPrintCount;
                // max out user if set to higher than max
            }
            else if (tempInt == 0)
            {
                //don't let user set to zero
            }
            else
            {
                _curQuantity = tempInt;
            }
            // Each path that did not return pushes the quantity to the controller and refreshes
            // with the maximum check.
            MyController.SetProductQuantity(_curQuantity);
            UpdateControls(true);
        }

        #endregion

        #region DummyController
        /// <summary>
        /// Dummy controller used when the form runs in debug mode
        /// without a real controller.
        /// </summary>
        private class DummyController : FormGreetingReview.IController
        {
            public void EnteringForm() { }
            public void AccessCurrentImage(int maxDim) { }
            public void RefreshCartTotals() { }

            public bool QtyChanged(int curQuantity)
            {
                return false;
            }
            public void SetProductQuantity(int n) { }
            public int GetProductQuantity()
            {
                return 1;
            }


            public int PrintsOrdered
            {
                get
                {
                    return 1;
                }
            }
            public int MaximumPrintCount
            {
                get
                {
                    return 100;
                }
            }
            public int MinimumPrintCount
            {
                get
                {
                    return 1;
                }
            }
            public int CopiesIncrement
            {
                get
                {
                    return 1;
                }
            }
            public string OrderTotal
            {
                get
                {
                    return "100";
                }
            }
            public bool ShowOrderTotal
            {
                get
                {
                    return true;
                }
            }
            public bool ShowPrintsOrdered
            {
                get
                {
                    return false;
                }
            }
            public bool ShowCustomQuantityButton
            {
                get
                {
                    return false;
                }
            }
            public event FormGreetingReview.PreviewReadyHandler PreviewReady;
        }
        #endregion

      
    }
}
