/*
 * Shows a finished collage preview beside quantity controls and order totals, and gets all
 * product, pricing and navigation data through the nested IController. The constructor reads
 * navigator attributes. KioskViewActivated then calls EnteringForm, lays out the controls with
 * SetFormState, subscribes to PreviewReady and starts a short timer whose tick asks the controller
 * to render the preview. When PreviewReady arrives, possibly on another thread, the image is shown
 * and the busy flag is cleared. The up, down and keypad inputs change _curQuantity, push it to the
 * controller and refresh the totals, with a warning once per activation when prints exceed the
 * maximum. While the view is busy, start over, previous and done are all blocked.
 */
#region Namespace Inclusions

using System;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Gui;
using Velneto.RetailPlatform.Logging;

using Velneto.PM.Common.Session;
using Velneto.PM.GUIComponents;
using Velneto.PM.CommonForms;
using Velneto.PM.Views.Keyboards;

using Velneto.RetailPlatform.Media;

#endregion Namespace Inclusions

namespace Velneto.PM.Views.Preview
{
    /// <summary>
    /// Summary description for Collage.
    /// </summary>
    [CLSCompliant(false)]
    public class FormFinishedCollage : KioskFormBase, IKioskActionSettings, IKioskViewTransition
    {
        // logger
        private Velneto.RetailPlatform.Logging.LoggingHelper m_EventLogger;

        // Media services supported
        private IMediaSupport _mm = MediaSupport.Instance;

        /// <summary>
        /// Step used by the up and down buttons, taken from the controller's CopiesIncrement in
        /// SetFormState; for example, with a step of 2 a quantity of 4 goes to 6 or 2.
        /// </summary>
        protected int _copyInc = 1;
        /// <summary>
        /// Quantity shown on screen; every change is written back with SetProductQuantity, and
        /// VerifyPrevious compares it with the controller's saved quantity.
        /// </summary>
        protected int _curQuantity;
        /// <summary>
        /// Text and graphic keys for the action button, set to the Done keys in SetFormState and
        /// returned by ActionTextKey and ActionGraphicKey.
        /// </summary>
        protected string _actionText;
        protected string _actionKey;
        /// <summary>
        /// Database keys for the change-collage button and label, read from navigator attributes in
        /// the constructor and applied in SetFormState.
        /// </summary>
        protected string _changeText;
        protected string _changeKey;
        /// <summary>
        /// Limits the prints-exceeded warning to one showing; SetFormState clears it on each
        /// activation and ShowPrintsExceededWarning sets it.
        /// </summary>
        private bool _printsExceededWarningDisplayed;
        /// <summary>
        /// Both default to true and are turned off only by an attribute value of "false".
        /// </summary>
        protected bool _allowChangeCollage = true;
        protected bool _allowTextEdit      = true;

        /// <summary>
        /// Created lazily by MyController, and only in debug mode when no real controller is
        /// attached.
        /// </summary>
        private FormFinishedCollage.DummyController _dummy;

        private System.ComponentModel.IContainer components;
        private ImaViewer axImxViewer1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox previewBackground;
        protected OrderInformationFields orderFields;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButton changeCollage;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel changeCollageLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox buttonBkrd2;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButton addText;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel addTextLabel;
        /// <summary>
        /// One-shot timer created on each activation that starts the preview render; DisposeTimer
        /// stops it and clears the field.
        /// </summary>
        private System.Windows.Forms.Timer _delayRenderTimer;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabelPleaseWait;
        /// <summary>
        /// Backing field for PleaseWaitFlashTimer, which blinks the please-wait label while the
        /// render is pending.
        /// </summary>
        private System.Windows.Forms.Timer _pleaseWaitFlashTimer;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButton customQuantityButton;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel customQuantityLabel;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButton quantityUpBtn;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButton quantityDownBtn;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox quantityBkrd;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel quantityValue;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel quantityLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox buttonBkrd;

        #region Constructors and Destructor

        /// <summary>
        /// The navigator attributes are read before InitializeComponent, but they take effect on
        /// the controls only later, in SetFormState.
        /// </summary>
        public FormFinishedCollage( ViewSettings viewSettings ) : base( viewSettings )
        {
            // process "AllowChangeCollage" attribute if present
            string allowStr = viewSettings.Navigator.GetAttribute("AllowChangeCollage", "");
            // A case-insensitive "false" is the only value that hides the button; a missing
            // attribute, null or any other text leaves it visible.
            if( allowStr != null && allowStr.ToLower().Equals( "false" ) )
            {
                // Applied to the changeCollage button and its label in SetFormState.
                this._allowChangeCollage = false;
            }

            // process "AllowTextEdit" attribute if present
            allowStr = viewSettings.Navigator.GetAttribute("AllowTextEdit", "");
            // Uses the same rule as AllowChangeCollage: only "false" hides the add-text button and
            // its label.
            if( allowStr != null && allowStr.ToLower().Equals( "false" ) )
            {
                this._allowTextEdit = false;
            }

            // process the change collage button kry
            this._changeKey = viewSettings.Navigator.GetAttribute("ChangeCollageBtn", "");
            // process the change collaget text key
            this._changeText = viewSettings.Navigator.GetAttribute("ChangeCollageText", "");

            // This logger records exceptions caught in the timer tick and in SetFormState.
            m_EventLogger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormFinishedCollage");

            InitializeComponent();
        }

        /// <summary>
        /// Releases the designer components and the render-delay timer; DisposeTimer does nothing
        /// when the timer has already fired and been cleared.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                {
                    components.Dispose();
                }

                // This call covers the case where the form is disposed before the delay timer has
                // ticked.
                DisposeTimer();
            }

            base.Dispose( disposing );
        }

        #endregion Constructors and Destructor

        #region Windows Forms Designer generated code

        /// <summary>
        /// Builds the 1024x768 layout. The quantity value label sits exactly on top of its
        /// number-field background, and buttonBkrd2 overlaps buttonBkrd. Each SetChildIndex(…, 0)
        /// moves a control to the front in turn, so the last one moved, customQuantityLabel, ends
        /// up frontmost and previewBackground ends up behind the viewer.
        /// </summary>
        private void InitializeComponent()
        {
            this.axImxViewer1 = new ImaViewer();
            this.previewBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.changeCollage = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.changeCollageLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.quantityUpBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.quantityDownBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.quantityBkrd = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.quantityValue = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.quantityLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonBkrd = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.orderFields = new Velneto.PM.GUIComponents.OrderInformationFields();
            this.buttonBkrd2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.addText = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.addTextLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabelPleaseWait = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.customQuantityButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.customQuantityLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // axImxViewer1
            // 
            this.axImxViewer1.BackColor = System.Drawing.Color.SteelBlue;
            this.axImxViewer1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.axImxViewer1.ForeColor = System.Drawing.Color.White;
            this.axImxViewer1.Location = new System.Drawing.Point(30, 94);
            this.axImxViewer1.Name = "axImxViewer1";
            this.axImxViewer1.Size = new System.Drawing.Size(654, 654);
            this.axImxViewer1.TabIndex = 5;
            // 
            // previewBackground
            // 
            this.previewBackground.DatabaseKey = "FormEditZoomCrop.LargeViewerBackground";
            this.previewBackground.Location = new System.Drawing.Point(0, 81);
            this.previewBackground.Name = "previewBackground";
            this.previewBackground.Size = new System.Drawing.Size(702, 679);
            this.previewBackground.TabIndex = 6;
            // 
            // changeCollage
            // 
            this.changeCollage.DatabaseKey = "Collage.changeCollage";
            this.changeCollage.FontCategory = TextCategory.Button;
            this.changeCollage.Hilighted = false;
            this.changeCollage.IdentifierForControl = null;
            this.changeCollage.Location = new System.Drawing.Point(901, 399);
            this.changeCollage.Name = "changeCollage";
            this.changeCollage.Size = new System.Drawing.Size(79, 79);
            this.changeCollage.StaticContentControl = true;
            this.changeCollage.TabIndex = 7;
            this.changeCollage.Text = null;
            this.changeCollage.TextAlignLocked = false;
            this.changeCollage.TextColorKey = null;
            this.changeCollage.TextDatabaseKey = null;
            this.changeCollage.TextFontCategory = TextCategory.Button;
            this.changeCollage.TextMargin = 0;
            this.changeCollage.TextOpacity = 255;
            this.changeCollage.TextTrimming = System.Drawing.StringTrimming.Word;
            this.changeCollage.TextUseParentText = false;
            this.changeCollage.Trimming = System.Drawing.StringTrimming.Word;
            this.changeCollage.Click += new System.EventHandler(this.changeCollage_Click);
            // 
            // changeCollageLabel
            // 
            this.changeCollageLabel.DatabaseKey = "Collage.changeCollage";
            this.changeCollageLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.changeCollageLabel.FontCategory = TextCategory.ApplicationText;
            this.changeCollageLabel.ForeColor = System.Drawing.Color.White;
            this.changeCollageLabel.Location = new System.Drawing.Point(883, 479);
            this.changeCollageLabel.Name = "changeCollageLabel";
            this.changeCollageLabel.Size = new System.Drawing.Size(116, 45);
            this.changeCollageLabel.TabIndex = 10;
            this.changeCollageLabel.Text = "changeCollageLabel";
            this.changeCollageLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.changeCollageLabel.TextAlignLocked = false;
            this.changeCollageLabel.TextColorKey = null;
            this.changeCollageLabel.TextDatabaseKey = "Collage.changeCollage";
            this.changeCollageLabel.TextFontCategory = TextCategory.ApplicationText;
            this.changeCollageLabel.TextMargin = 0;
            this.changeCollageLabel.TextOpacity = 255;
            this.changeCollageLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.changeCollageLabel.TextUseParentText = true;
            this.changeCollageLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // quantityUpBtn
            // 
            this.quantityUpBtn.DatabaseKey = "FormBatchCustomSelect2.QuantityUp";
            this.quantityUpBtn.FontCategory = TextCategory.Button;
            this.quantityUpBtn.Hilighted = false;
            this.quantityUpBtn.IdentifierForControl = null;
            this.quantityUpBtn.Location = new System.Drawing.Point(737, 248);
            this.quantityUpBtn.Name = "quantityUpBtn";
            this.quantityUpBtn.Size = new System.Drawing.Size(75, 43);
            this.quantityUpBtn.StaticContentControl = true;
            this.quantityUpBtn.TabIndex = 17;
            this.quantityUpBtn.Text = null;
            this.quantityUpBtn.TextAlignLocked = false;
            this.quantityUpBtn.TextColorKey = null;
            this.quantityUpBtn.TextDatabaseKey = null;
            this.quantityUpBtn.TextFontCategory = TextCategory.Button;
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
            this.quantityDownBtn.FontCategory = TextCategory.Button; 
            this.quantityDownBtn.Hilighted = false;
            this.quantityDownBtn.IdentifierForControl = null;
            this.quantityDownBtn.Location = new System.Drawing.Point(737, 328);
            this.quantityDownBtn.Name = "quantityDownBtn";
            this.quantityDownBtn.Size = new System.Drawing.Size(75, 43);
            this.quantityDownBtn.StaticContentControl = true;
            this.quantityDownBtn.TabIndex = 18;
            this.quantityDownBtn.Text = null;
            this.quantityDownBtn.TextAlignLocked = false;
            this.quantityDownBtn.TextColorKey = null;
            this.quantityDownBtn.TextDatabaseKey = null;
            this.quantityDownBtn.TextFontCategory = TextCategory.Button;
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
            this.quantityBkrd.Location = new System.Drawing.Point(742, 293);
            this.quantityBkrd.Name = "quantityBkrd";
            this.quantityBkrd.Size = new System.Drawing.Size(63, 34);
            this.quantityBkrd.TabIndex = 19;
            // 
            // quantityValue
            // 
            this.quantityValue.DatabaseKey = null;
            this.quantityValue.Font = new System.Drawing.Font("Arial", 10F);
            this.quantityValue.FontCategory = TextCategory.NumericInput;
            this.quantityValue.ForeColor = System.Drawing.Color.Black;
            this.quantityValue.Location = new System.Drawing.Point(742, 293);
            this.quantityValue.Name = "quantityValue";
            this.quantityValue.Size = new System.Drawing.Size(63, 34);
            this.quantityValue.TabIndex = 20;
            this.quantityValue.Text = "9";
            this.quantityValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.quantityValue.TextAlignLocked = false;
            this.quantityValue.TextColorKey = null;
            this.quantityValue.TextDatabaseKey = null;
            this.quantityValue.TextFontCategory = TextCategory.NumericInput;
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
            this.quantityLabel.FontCategory = TextCategory.NumericInput;
            this.quantityLabel.ForeColor = System.Drawing.Color.White;
            this.quantityLabel.Location = new System.Drawing.Point(818, 287);
            this.quantityLabel.Name = "quantityLabel";
            this.quantityLabel.Size = new System.Drawing.Size(82, 47);
            this.quantityLabel.TabIndex = 49;
            this.quantityLabel.Text = "quantityLabel";
            this.quantityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.quantityLabel.TextAlignLocked = false;
            this.quantityLabel.TextColorKey = null;
            this.quantityLabel.TextDatabaseKey = "";
            this.quantityLabel.TextFontCategory = TextCategory.NumericInput;
            this.quantityLabel.TextMargin = 0;
            this.quantityLabel.TextOpacity = 255;
            this.quantityLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityLabel.TextUseParentText = true;
            this.quantityLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonBkrd
            // 
            this.buttonBkrd.DatabaseKey = "FormPrintScannerInstructions.buttonBackground1";
            this.buttonBkrd.Location = new System.Drawing.Point(704, 241);
            this.buttonBkrd.Name = "buttonBkrd";
            this.buttonBkrd.Size = new System.Drawing.Size(320, 310);
            this.buttonBkrd.TabIndex = 7;
            // 
            // orderFields
            // 
            this.orderFields.LocalizedCoordsLanguage = "";
            this.orderFields.Location = new System.Drawing.Point(748, 640);
            this.orderFields.MaxSelectable = "";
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
            this.orderFields.TabIndex = 50;
            this.orderFields.TotalPictures = "";
            this.orderFields.TotalPicturesVisible = true;
            // 
            // buttonBkrd2
            // 
            this.buttonBkrd2.DatabaseKey = "FormPrintScannerInstructions.buttonBackground2";
            this.buttonBkrd2.Location = new System.Drawing.Point(704, 241);
            this.buttonBkrd2.Name = "buttonBkrd2";
            this.buttonBkrd2.Size = new System.Drawing.Size(320, 147);
            this.buttonBkrd2.TabIndex = 51;
            // 
            // addText
            // 
            this.addText.DatabaseKey = "Edit.AddText";
            this.addText.FontCategory = TextCategory.Button;
            this.addText.Hilighted = false;
            this.addText.IdentifierForControl = null;
            this.addText.Location = new System.Drawing.Point(756, 399);
            this.addText.Name = "addText";
            this.addText.Size = new System.Drawing.Size(79, 79);
            this.addText.StaticContentControl = true;
            this.addText.TabIndex = 52;
            this.addText.Text = null;
            this.addText.TextAlignLocked = false;
            this.addText.TextColorKey = null;
            this.addText.TextDatabaseKey = null;
            this.addText.TextFontCategory = TextCategory.Button;
            this.addText.TextMargin = 0;
            this.addText.TextOpacity = 255;
            this.addText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.addText.TextUseParentText = false;
            this.addText.Trimming = System.Drawing.StringTrimming.Word;
            this.addText.Click += new System.EventHandler(this.addText_Click);
            // 
            // addTextLabel
            // 
            this.addTextLabel.DatabaseKey = "Edit.AddText";
            this.addTextLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.addTextLabel.FontCategory = TextCategory.ApplicationText;
            this.addTextLabel.ForeColor = System.Drawing.Color.White;
            this.addTextLabel.Location = new System.Drawing.Point(738, 479);
            this.addTextLabel.Name = "addTextLabel";
            this.addTextLabel.Size = new System.Drawing.Size(116, 45);
            this.addTextLabel.TabIndex = 53;
            this.addTextLabel.Text = "AddText";
            this.addTextLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.addTextLabel.TextAlignLocked = false;
            this.addTextLabel.TextColorKey = null;
            this.addTextLabel.TextDatabaseKey = "Edit.AddText";
            this.addTextLabel.TextFontCategory = TextCategory.ApplicationText;
            this.addTextLabel.TextMargin = 0;
            this.addTextLabel.TextOpacity = 255;
            this.addTextLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.addTextLabel.TextUseParentText = true;
            this.addTextLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabelPleaseWait
            // 
            this.transparentLabelPleaseWait.DatabaseKey = "TN6ImageCell.PleaseWait";
            this.transparentLabelPleaseWait.Font = new System.Drawing.Font("Arial", 14F);
            this.transparentLabelPleaseWait.FontCategory = TextCategory.HelpAndErrorText;
            this.transparentLabelPleaseWait.ForeColor = System.Drawing.Color.White;
            this.transparentLabelPleaseWait.Location = new System.Drawing.Point(224, 384);
            this.transparentLabelPleaseWait.Name = "transparentLabelPleaseWait";
            this.transparentLabelPleaseWait.Size = new System.Drawing.Size(264, 72);
            this.transparentLabelPleaseWait.TabIndex = 114;
            this.transparentLabelPleaseWait.Text = "transparentLabel1";
            this.transparentLabelPleaseWait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabelPleaseWait.TextAlignLocked = false;
            this.transparentLabelPleaseWait.TextColorKey = "ImageCell.PleaseWait";
            this.transparentLabelPleaseWait.TextDatabaseKey = "TN6ImageCell.PleaseWait";
            this.transparentLabelPleaseWait.TextFontCategory = TextCategory.HelpAndErrorText;
            this.transparentLabelPleaseWait.TextMargin = 0;
            this.transparentLabelPleaseWait.TextOpacity = 255;
            this.transparentLabelPleaseWait.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelPleaseWait.TextUseParentText = false;
            this.transparentLabelPleaseWait.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // customQuantityButton
            // 
            this.customQuantityButton.DatabaseKey = "Keypad.Button";
            this.customQuantityButton.FontCategory = TextCategory.Button;
            this.customQuantityButton.Hilighted = false;
            this.customQuantityButton.IdentifierForControl = null;
            this.customQuantityButton.Location = new System.Drawing.Point(909, 261);
            this.customQuantityButton.Name = "customQuantityButton";
            this.customQuantityButton.Size = new System.Drawing.Size(79, 79);
            this.customQuantityButton.StaticContentControl = true;
            this.customQuantityButton.TabIndex = 115;
            this.customQuantityButton.Text = null;
            this.customQuantityButton.TextAlignLocked = false;
            this.customQuantityButton.TextColorKey = null;
            this.customQuantityButton.TextDatabaseKey = null;
            this.customQuantityButton.TextFontCategory = TextCategory.Button;
            this.customQuantityButton.TextMargin = 0;
            this.customQuantityButton.TextOpacity = 255;
            this.customQuantityButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customQuantityButton.TextUseParentText = false;
            this.customQuantityButton.Trimming = System.Drawing.StringTrimming.Word;
            this.customQuantityButton.Click += new System.EventHandler(this.customQuantityButton_Click);
            // 
            // customQuantityLabel
            // 
            this.customQuantityLabel.DatabaseKey = "FormBatchCustomSelect2.QuantityButton";
            this.customQuantityLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.customQuantityLabel.FontCategory = TextCategory.ApplicationText;
            this.customQuantityLabel.ForeColor = System.Drawing.Color.White;
            this.customQuantityLabel.Location = new System.Drawing.Point(900, 343);
            this.customQuantityLabel.Name = "customQuantityLabel";
            this.customQuantityLabel.Size = new System.Drawing.Size(96, 36);
            this.customQuantityLabel.TabIndex = 116;
            this.customQuantityLabel.Text = "transparentLabel1";
            this.customQuantityLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.customQuantityLabel.TextAlignLocked = false;
            this.customQuantityLabel.TextColorKey = null;
            this.customQuantityLabel.TextDatabaseKey = "FormBatchCustomSelect2.QuantityButton";
            this.customQuantityLabel.TextFontCategory = TextCategory.ApplicationText;
            this.customQuantityLabel.TextMargin = 0;
            this.customQuantityLabel.TextOpacity = 255;
            this.customQuantityLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customQuantityLabel.TextUseParentText = true;
            this.customQuantityLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormFinishedCollage
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.customQuantityLabel);
            this.Controls.Add(this.customQuantityButton);
            this.Controls.Add(this.transparentLabelPleaseWait);
            this.Controls.Add(this.addTextLabel);
            this.Controls.Add(this.addText);
            this.Controls.Add(this.quantityValue);
            this.Controls.Add(this.quantityUpBtn);
            this.Controls.Add(this.quantityLabel);
            this.Controls.Add(this.quantityDownBtn);
            this.Controls.Add(this.quantityBkrd);
            this.Controls.Add(this.changeCollageLabel);
            this.Controls.Add(this.changeCollage);
            this.Controls.Add(this.buttonBkrd2);
            this.Controls.Add(this.buttonBkrd);
            this.Controls.Add(this.orderFields);
            this.Controls.Add(this.axImxViewer1);
            this.Controls.Add(this.previewBackground);
            this.Name = "FormFinishedCollage";
            this.Controls.SetChildIndex(this.previewBackground, 0);
            this.Controls.SetChildIndex(this.axImxViewer1, 0);
            this.Controls.SetChildIndex(this.orderFields, 0);
            this.Controls.SetChildIndex(this.buttonBkrd, 0);
            this.Controls.SetChildIndex(this.buttonBkrd2, 0);
            this.Controls.SetChildIndex(this.changeCollage, 0);
            this.Controls.SetChildIndex(this.changeCollageLabel, 0);
            this.Controls.SetChildIndex(this.quantityBkrd, 0);
            this.Controls.SetChildIndex(this.quantityDownBtn, 0);
            this.Controls.SetChildIndex(this.quantityLabel, 0);
            this.Controls.SetChildIndex(this.quantityUpBtn, 0);
            this.Controls.SetChildIndex(this.quantityValue, 0);
            this.Controls.SetChildIndex(this.addText, 0);
            this.Controls.SetChildIndex(this.addTextLabel, 0);
            this.Controls.SetChildIndex(this.transparentLabelPleaseWait, 0);
            this.Controls.SetChildIndex(this.customQuantityButton, 0);
            this.Controls.SetChildIndex(this.customQuantityLabel, 0);
            this.ResumeLayout(false);

        }
        #endregion Windows Forms Designer generated code

        #region Public & Internal Methods

        #region IKioskActionSettings & IKioskViewTransition Implementation

        /// <summary>
        /// The action button is always shown; its keys come from _actionKey and _actionText.
        /// </summary>
        public bool ActionVisible
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returns null until SetFormState has run on activation.
        /// </summary>
        public string ActionGraphicKey
        {
            get
            {
                return _actionKey;
            }
        }
        /// <summary>
        /// This key is also set in SetFormState, to "Common.Done".
        /// </summary>
        public string ActionTextKey
        {
            get
            {
                return _actionText;
            }
        }

        // Implementation of IKIOSKViewTransition
        public virtual void KioskViewActivated()
        {
            // hide the viewer until the photo appears to avoid flicker
            this.axImxViewer1.Visible = false;

            // Called before SetFormState because the controller may set an initial quantity here,
            // for example from the greeting card settings when the stored quantity is zero or
            // less, and SetFormState then reads that quantity.
            this.MyController.EnteringForm();

            // view will be busy until we receive the preview image
            this.ViewBusy = true;

            // read kiosk coniguration to setup the form
            SetFormState();

            // register to receive the PreviewReady event
            this.MyController.PreviewReady += new FormFinishedCollage.PreviewReadyHandler(this.MyController_PreviewReady);

            //initialize 'please wait' and timer
            this.transparentLabelPleaseWait.Location = axImxViewer1.Location;
            // The please-wait label is sized to cover the viewer but starts hidden; the flash
            // timer started in the first tick makes it blink.
            this.transparentLabelPleaseWait.Size = axImxViewer1.Size;
            this.transparentLabelPleaseWait.Visible = false;

            // The render request is made on this timer's first tick, about 100 ms after
            // activation, rather than inside the activation call itself.
            this._delayRenderTimer = new System.Windows.Forms.Timer();
            this._delayRenderTimer.Tick += new EventHandler(_delayRenderTimer_Tick);
            // A new timer is built on each activation, so DisposeTimer must have cleared the
            // previous one.
            this._delayRenderTimer.Interval = 100;
            this._delayRenderTimer.Start();
        }

        /// <summary>
        /// Runs once per activation: it disposes its own timer, asks for the preview at the
        /// viewer's longest side, and starts the please-wait blinking.
        /// </summary>
        private void _delayRenderTimer_Tick(object sender, EventArgs e)
        {
            // Ignores a tick that arrives after DisposeTimer has already cleared the field.
            if (this._delayRenderTimer == null)
            {
                return;
            }

            // stop the timer - we only need it once.
            this.DisposeTimer();

            // A failure here is logged and the busy flag is cleared, so the user can still leave
            // the form.
            try
            {
                // view will be busy until we receive the preview image
                this.ViewBusy = true;

                // determine dimenison of largest side of viewer to pass down so that 
                // controller to give us the image at the appropriate size for print scanners
                // when pt_checkprint is converted to mvc, we won't need to do this any
                // more - at that time we would just pass height.
                if (this.axImxViewer1.Height > this.axImxViewer1.Width)
                {
                    // The larger of the two viewer sides is passed as the maximum dimension; with
                    // the designer size of 654x654 the sides are equal, so the width branch is
                    // taken and 654 is passed.
                    this.MyController.AccessCurrentImage(this.axImxViewer1.Height);
                }
                else
                {
                    // The controller queues a render request with this size and later raises
                    // PreviewReady, passing null if queuing throws.
                    this.MyController.AccessCurrentImage(this.axImxViewer1.Width);
                }
            }
            catch (Exception exc)
            {
                // Only the exception message is logged; the event severity is Error.
                m_EventLogger.LogEvent(Velneto.RetailPlatform.Logging.EventSeverity.Error, Velneto.RetailPlatform.Logging.EventCategory.Undefined, exc.Message);
                // Clears the busy flag that was set just before the failed call.
                this.ViewBusy = false;
            }

            // Setting the property to null stops and disposes any earlier flash timer, so the
            // getter on the next line builds a fresh 750 ms timer.
            this.PleaseWaitFlashTimer = null;
            // The blinking continues until MyController_PreviewReady stops it.
            this.PleaseWaitFlashTimer.Start();
        }

        /// <summary>
        /// Shows the rendered preview and ends the busy state; the image is null when the render
        /// did not succeed.
        /// </summary>
        private void MyController_PreviewReady(System.Drawing.Image img)
        {
            // can be called from non-UI thread - re-invoke on UI thread
            if (this.InvokeRequired)
            {
                // BeginInvoke posts the same handler and image to the UI thread and returns at
                // once, so the rest of this method only ever runs on the UI thread.
                this.BeginInvoke(new FormFinishedCollage.PreviewReadyHandler(this.MyController_PreviewReady), new object[] { img });
                return;
            }
            // update status so that view is marked as not busy
            if (PleaseWaitFlashTimer != null)
            {
                // Stopping the timer and then setting the property to null also unhooks its Tick
                // handler and disposes it, so the label stops blinking.
                PleaseWaitFlashTimer.Stop();
                PleaseWaitFlashTimer = null;
            }
            // The label may have been visible at the moment the timer stopped, so it is hidden
            // explicitly.
            this.transparentLabelPleaseWait.Hide();
            // KioskViewActivated subscribes again on each activation, so unsubscribing here keeps
            // at most one handler per activation.
            this.MyController.PreviewReady -= new FormFinishedCollage.PreviewReadyHandler(this.MyController_PreviewReady);
            // show the viewer (it's hidden when formpreviewcollage is first loaded to avoid 'splash' of blank color
            this.axImxViewer1.PreRenderedImageSource = img;
            // The viewer was hidden on activation and is shown only once an image source, possibly
            // null, has been set.
            axImxViewer1.Show();
            PlayAudio();
            // From here on, start over, previous and done are accepted again.
            this.ViewBusy = false;
        }

        /// <summary>
        /// The getter creates the timer on first use; the setter acts only on null, stopping,
        /// unhooking and disposing the timer, and ignores any non-null value.
        /// </summary>
        private System.Windows.Forms.Timer PleaseWaitFlashTimer
        {
            get
            {
                // Creation and disposal share one lock on the form, so the get and set paths
                // cannot interleave on the field.
                lock (this)
                {
                    if (this._pleaseWaitFlashTimer == null)
                    {
                        this._pleaseWaitFlashTimer = new System.Windows.Forms.Timer();
                        // The label changes state every 750 ms, so a full on-off cycle takes 1.5
                        // seconds.
                        this._pleaseWaitFlashTimer.Interval = 750;
                        this._pleaseWaitFlashTimer.Tick += new System.EventHandler(this._pleaseWaitFlashTimer_Tick);

                    }
                    return this._pleaseWaitFlashTimer;
                }
            }
            set
            {
                lock (this)
                {
                    // A non-null assignment falls through and changes nothing.
                    if (value == null && this._pleaseWaitFlashTimer != null)
                    {
                        this._pleaseWaitFlashTimer.Stop();
                        this._pleaseWaitFlashTimer.Tick -= new System.EventHandler(this._pleaseWaitFlashTimer_Tick);
                        this._pleaseWaitFlashTimer.Dispose();
                        this._pleaseWaitFlashTimer = null;
                    }
                }
            }
        }

        /// <summary>
        /// Toggles the label's visibility on each tick, producing the blink.
        /// </summary>
        private void _pleaseWaitFlashTimer_Tick(object sender, System.EventArgs e)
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

        #endregion IKioskActionSettings Implementation

        #region KioskFormBase Overrides

        // Regulates the dismissal of this form.
        public override bool HandleStartOver()
        {
            // Don't allow start over while a command has this form in a busy state.
            if (this.ViewBusy)
            {
                // Refuses start over while the preview render is still pending.
                return false;
            }

            return base.HandleStartOver();
        }

        /// <summary>
        /// Allows going back only when the view is not busy and the quantity is unchanged, or when
        /// the user confirms discarding the change; the controller's HandlePrevious then restores
        /// the saved quantity.
        /// </summary>
        protected override bool VerifyPrevious()
        {
            // Don't allow previous while a command has this form in a busy state.
            if (this.ViewBusy)
            {
                // Same busy rule as start over and done.
                return false;
            }

            // If the user made changes and they don't wish to go back then do not attempt the next screen.
            if (this.MyController.QtyChanged(this._curQuantity) && !ShowDiscardChangesWarning())
            {
                // QtyChanged compares the displayed quantity with the quantity the controller
                // saved when it first read the product; answering No keeps the user on this form.
                return false;
            }

            // Otherwise we proceed
            return true;
        }

        /// <summary>
        /// Lets done proceed only when no limit applies (-1) or the cart's prints ordered are
        /// within the maximum; otherwise it shows the warning and stays on the form.
        /// </summary>
        public override void HandleAction()
        {
            // Don't allow done while a command has this form in a busy state.
            if (this.ViewBusy)
            {
                return;
            }

            // PrintsOrdered counts the whole cart through the pricing helper, not just this
            // collage's quantity.
            int ordered = this.MyController.PrintsOrdered;
            int allowed = this.MyController.MaximumPrintCount;

            // Example: with allowed 10, ordered 10 proceeds and ordered 11 shows the warning; with
            // allowed -1, any count proceeds.
            if (allowed == -1 || ordered <= allowed)
            {
                // The base action ends in the controller's ActionButtonClicked, which clears its
                // product and navigates to "continue".
                base.HandleAction();
            }
            else
            {
                // This call sets the warning flag, so a later MaximumPrintCountCheck in the same
                // activation shows no repeat warning.
                ShowPrintsExceededWarning(allowed);
            }
        }

        #endregion KioskFormBase Overrides

        #region Path Event Handlers

        /// <summary>
        /// The discard warning appears on every click, whether or not anything changed; only Yes
        /// lets the controller drop its product and navigate back to the collage choice.
        /// </summary>
        private void changeCollage_Click(object sender, System.EventArgs e)
        {
            if (ShowDiscardChangesWarning())
            {
                this.MyController.ChangeCollageClicked();
            }
        }

        /// <summary>
        /// The controller renders the product and goes to the modify-text or add-text screen,
        /// depending on whether the edit chain already holds text.
        /// </summary>
        private void addText_Click(object sender, System.EventArgs e)
        {
            this.MyController.AddTextClicked();
        }

        /// <summary>
        /// The button enabled states set in UpdateQuantityControl are the only guard on the step
        /// here; the new quantity is written to the product before the totals are recomputed.
        /// </summary>
        private void quantityUpBtn_Click(object sender, System.EventArgs e)
        {
            this._curQuantity += this._copyInc;
            this.MyController.SetProductQuantity(this._curQuantity);
            this.UpdateControls(true);
        }

        /// <summary>
        /// UpdateQuantityControl disables this button once another step would fall below
        /// MinimumPrintCount.
        /// </summary>
        private void quantityDownBtn_Click(object sender, System.EventArgs e)
        {
            this._curQuantity -= this._copyInc;
            this.MyController.SetProductQuantity(this._curQuantity);
            this.UpdateControls(true);
        }

        /// <summary>
        /// Updates the order totals
        /// </summary>
        /// <param name="checkMaxPrints">Set to true if a max print check should
        /// be perfomed, false if the updated totals should only be displayed.</param>
        protected void UpdateControls(bool checkMaxPrints)
        {
            // The totals must be refreshed first, because UpdateQuantityControl reads
            // PrintsOrdered to decide whether the up button is enabled.
            UpdateOrderTotals(checkMaxPrints);
            UpdateQuantityControl();
        }

        /// <summary>
        /// Updates the quantity display and the up/down buttons surrounding
        /// it based on the max print count.
        /// </summary>
        protected virtual void UpdateQuantityControl()
        {
            // Example: with a quantity of 1 the label reads singular "Sheet"; any other value, 0
            // included, uses "Sheets".
            quantityValue.Text = this._curQuantity.ToString();

            if (_curQuantity == 1)
                quantityLabel.DatabaseKey = "FormPreview.Sheet";
            else
                quantityLabel.DatabaseKey = "FormPreview.Sheets";

            // Example: with step 1 and minimum 1, a quantity of 2 keeps down enabled (2-1=1),
            // while a quantity of 1 disables it (1-1=0).
            if (this._curQuantity - this._copyInc < this.MyController.MinimumPrintCount)
                this.quantityDownBtn.Enabled = false;
            else
                this.quantityDownBtn.Enabled = true;

            // Example: with a maximum of 10 and step 2, prints ordered 9 disables up (9+2=11>10)
            // and 8 leaves it enabled; a maximum of -1 never disables it.
            if (this.MyController.MaximumPrintCount != -1 && this.MyController.PrintsOrdered + this._copyInc > this.MyController.MaximumPrintCount)
                this.quantityUpBtn.Enabled = false;
            else
                this.quantityUpBtn.Enabled = true;
            
        }

        #endregion Path Event Handlers

        #endregion Public & Internal Methods

        #region Private Methods

        /// <summary>
        /// Returns the attached controller as IController, or null when it does not implement the
        /// interface. Only in debug mode with no controller does it build and reuse a
        /// DummyController.
        /// </summary>
        private IController MyController
        {
            get
            {
                // if we re-design this so that the form does not get constructed with the 
                // mvc controller until after the form is designed, this hook will go away.

                if (this.Controller == null && this.DebugMode)
                {
                    if (this._dummy == null)
                    {
                        this._dummy = new FormFinishedCollage.DummyController(null);
                    }
                    return this._dummy;
                }

                return this.Controller as IController;
            }
        }

        /// <summary>
        /// configures the form sizes, order amounts and prices, labels, and buttons based on
        /// the application settings.
        /// </summary>
        protected virtual void SetFormState( )
        {
            // Any exception is logged and the steps after it are skipped, which leaves earlier
            // settings in place.
            try
            {
                // determine valutes buttons based on application settings.

                this.changeCollage.Visible = this._allowChangeCollage;
                // The keys come from the ChangeCollageBtn and ChangeCollageText attributes read in
                // the constructor.
                this.changeCollage.DatabaseKey = this._changeKey;
                this.changeCollageLabel.Visible = this._allowChangeCollage;
                this.changeCollageLabel.DatabaseKey = this._changeText;

                this.addText.Visible = this._allowTextEdit;
                this.addTextLabel.Visible = this._allowTextEdit;

                // Reset here so the prints-exceeded warning can appear once in each activation.
                this._printsExceededWarningDisplayed = false;

                // determine value of the order totals based on current order amounts

                this.orderFields.OrderTotalVisible = this.MyController.ShowOrderTotal;
                // Only the prints-ordered field always shows; the order total shows only when
                // pricing is enabled.
                this.orderFields.PrintsOrderedVisible = true;
                this.orderFields.TotalPicturesVisible = false;
                this.orderFields.PrintsRemainingVisible = false;
                this.orderFields.MaxSelectableVisible = false;

                // The keypad button and its label appear only when the controller enables custom
                // quantities, such as from the greeting card settings.
                Boolean customButtonState = this.MyController.ShowCustomQuantityButton;
                this.customQuantityButton.Visible = customButtonState;
                this.customQuantityLabel.Visible = customButtonState;

                // The quantity and step are read here and read again below before use.
                this._curQuantity = this.MyController.GetProductQuantity();

                this._copyInc = this.MyController.CopiesIncrement;

                // set other behaviors.

                this._actionKey = "Navigate.Action.Done";
                this._actionText = "Common.Done";

                this._curQuantity = this.MyController.GetProductQuantity();

                // Example: a stored quantity of 0 with a minimum of 1 becomes 1 and is written
                // back to the product.
                if (this._curQuantity < this.MyController.MinimumPrintCount)
                {
                    this._curQuantity = this.MyController.MinimumPrintCount;
                }

                MyController.SetProductQuantity(this._curQuantity);
                this._copyInc = MyController.CopiesIncrement;

                // Passes false so entering the form updates the totals and buttons without showing
                // the prints-exceeded warning.
                this.UpdateControls(false);

            }
            catch (Exception exc)
            {
                m_EventLogger.LogEvent(Velneto.RetailPlatform.Logging.EventSeverity.Error, Velneto.RetailPlatform.Logging.EventCategory.Undefined, exc.Message);
            }
        }

        /// <summary>
        /// Sets the quantity from the numeric keypad. Cancel, empty or non-numeric text and values
        /// below 1 leave the quantity unchanged without any message.
        /// </summary>
        private void customQuantityButton_Click(object sender, System.EventArgs e)
        {
            NumericKeyboard numeric = new NumericKeyboard();

            numeric.TitleDatabaseKey = "Keyboard.EnterQuantityPrompt";
            numeric.ShowDialog();

            if (numeric.DialogResult == System.Windows.Forms.DialogResult.Cancel)
                return;

            string val = numeric.GetPlainText();

            if (val != null && val.Length > 0)
            {
                int qty;
                // TryParse also rejects values outside the int range, so such input is simply
                // ignored.
                if (!int.TryParse(val, out qty))
                    return;
                
                if (qty < 1) 
                {
                    return;
                }

                // A maximum of -1 means there is no limit, as in the rest of this form.
                int max = MyController.MaximumPrintCount;
                
                //did we exceed it!!
                if (max != -1 && qty > max)
                {
                    // Example: with a maximum of 50 and an entry of 80, the message is filled with
                    // "50" and "80" and the quantity is clamped to 50.
                    KioskMessageBox alert = new KioskMessageBox();
                    alert.ButtonDatabaseKeys = "Dialog.Button.OK";
                    alert.LabelDatabaseKeys = "Common.OK";
                    alert.AutoDismissButtonIndex = 0;
                    alert.AutoDismissSeconds = 0;
                    string msg = MediaSupport.Instance.GetTextStringSubst("FormComboImage.TooManyPictures", new string[] { max.ToString(), qty.ToString() });

                    alert.MessageDatabaseKey = msg;
                    alert.Owner = this;
                    alert.BackgroundDatabaseKey = "Dialog.Background.Info";
                    alert.ShowDialog();
                    _curQuantity = max;
                }
                else
                {
                    // Values within the limit are taken as entered.
                    _curQuantity = qty;
                }
                // this will update Active Order, not the host - that is done by taskend commands
                MyController.SetProductQuantity(_curQuantity);
                // Passes true, so the totals check may still show the prints-exceeded warning,
                // because that check counts the whole cart.
                UpdateControls(true);
            }
        }

        /// <summary>
        /// Returns true only when the first button, labelled Yes, was pressed; any other result
        /// counts as No.
        /// </summary>
        private bool ShowDiscardChangesWarning()
        {
            KioskMessageBox alert = new KioskMessageBox();
            alert.ButtonDatabaseKeys = "Dialog.Button.OK,Common.SmallRedCancel";
            alert.LabelDatabaseKeys = "Common.Yes,Common.No";
            alert.AutoDismissButtonIndex = 0;
            alert.AutoDismissSeconds = 0;
            alert.MessageDatabaseKey = "FormComboLayout.LoseChangesWarning";
            alert.BackgroundDatabaseKey = "Dialog.Background.Alert";
            alert.Owner = this;
            alert.ShowDialog();
            // ButtonPressed is compared with the index of the Yes button.
            return alert.ButtonPressed == 0;
        }

        /// <summary>
        /// The message takes the maximum and the current cart count; afterwards the flag suppresses
        /// further automatic warnings until the next activation.
        /// </summary>
        void ShowPrintsExceededWarning(int maximum)
        {
            KioskMessageBox alert = new KioskMessageBox();
            alert.ButtonDatabaseKeys = "Dialog.Button.OK";
            alert.LabelDatabaseKeys = "Common.OK";
            alert.AutoDismissButtonIndex = 0;
            alert.AutoDismissSeconds = 0;
            string msg = MediaSupport.Instance.GetTextStringSubst("FormComboImage.TooManyPictures", new string[] { maximum.ToString(), this.MyController.PrintsOrdered.ToString() });

            alert.MessageDatabaseKey = msg;
            alert.Owner = this;
            alert.BackgroundDatabaseKey = "Dialog.Background.Info";
            alert.ShowDialog();
            this._printsExceededWarningDisplayed = true;
        }

        /// <summary>
        /// Updates the order total field and the prints ordered field.
        /// </summary>
        /// <param name="checkMaxPrints">Set to true if a max print check should
        /// be perfomed, false if the updated totals should only be displayed.</param>
        protected void UpdateOrderTotals(bool checkMaxPrints)
        {
            // The pricing cache is refreshed only when at least one of the two fields will display
            // a value.
            if (this.orderFields.OrderTotalVisible || this.orderFields.PrintsOrderedVisible)
            {
                this.MyController.RefreshCartTotals();
            }

            if (this.orderFields.OrderTotalVisible)
            {
                this.orderFields.OrderTotal = this.MyController.OrderTotal;
            }
            if (this.orderFields.PrintsOrderedVisible)
            {
                this.orderFields.PrintsOrdered = this.MyController.PrintsOrdered.ToString();
            }

            if (checkMaxPrints)
            {
                // Only user changes pass true; the call made on entry passes false.
                this.MaximumPrintCountCheck();
            }
        }

        /// <summary>
        /// Warns at most once per activation, and only when a limit applies and the cart's prints
        /// ordered are above it; exactly reaching the limit is allowed.
        /// </summary>
        private void MaximumPrintCountCheck()
        {
            int maximumPrintCount = this.MyController.MaximumPrintCount;

            // less than zero already would have been screened out previously
            if (maximumPrintCount == -1)
            {
                return;
            }

            int printsOrdered = this.MyController.PrintsOrdered;

            // if the prints ordered is still under the limit, nothing more to do
            if (printsOrdered <= maximumPrintCount)
            {
                return;
            }

            // if we've already displayed the warning, don't keep displaying
            if (this._printsExceededWarningDisplayed)
            {
                return;
            }

            ShowPrintsExceededWarning(maximumPrintCount);
        }

        /// <summary>
        /// Safe to call repeatedly: after the first call the field is null and the method returns
        /// at once.
        /// </summary>
        private void DisposeTimer()
        {
            if (this._delayRenderTimer == null)
            {
                return;
            }

            this._delayRenderTimer.Stop();
            // Unhooking before Dispose means a disposed timer keeps no reference back to this
            // form's handler.
            this._delayRenderTimer.Tick -= new EventHandler(_delayRenderTimer_Tick);
            this._delayRenderTimer.Dispose();
            this._delayRenderTimer = null;
        }

        #endregion Private Methods

        #region Private Classes

        // this dummy controller allows the form to be designed w/o having to
        // run kiosk.exe

        public class DummyController : KioskFormController, FormFinishedCollage.IController
        {
            public DummyController(Navigator navigator) : base(navigator) { }

            public void EnteringForm()
            {
            }

            public event PreviewReadyHandler PreviewReady;

            public void AccessCurrentImage(int maxDimension)
            {
            }
            public bool QtyChanged(int curQuantity)
            {
                return true;
            }
            public int PrintsOrdered
            {
                get { return 0; }
            }
            public int MaximumPrintCount
            {
                get { return 1; }
            }
            public int MinimumPrintCount
            {
                get { return 1; }
            }

            public void ChangeCollageClicked()
            {
            }
            public void AddTextClicked()
            {
            }
            public void SetProductQuantity(int n)
            {
            }
            public string GetProductInfo()
            {
                return "";
            }
            public bool ShowOrderTotal
            {
                get { return false; }
            }
            public string OrderTotal
            {
                get { return ""; }
            }
            public bool ShowCustomQuantityButton
            {
                get { return false; }
            }
            public int GetProductQuantity()
            {
                return 1;
            }

            public int CopiesIncrement { get { return 1; } }

            public void RefreshCartTotals()
            {
            }
        }
        #endregion Private Classes

        #region Controller Interface Definition

        /// <summary>
        /// Everything the form asks of its controller, which FormFinishedCollageController
        /// implements. PreviewReady is raised once a render requested through AccessCurrentImage
        /// finishes.
        /// </summary>
        public interface IController
        {
            void EnteringForm();

            event PreviewReadyHandler PreviewReady;

            void AccessCurrentImage(int maxDimension);

            bool QtyChanged(int curQuantity);

            int PrintsOrdered { get; }

            int MaximumPrintCount { get; }

            int MinimumPrintCount { get; }

            void ChangeCollageClicked();

            void AddTextClicked();

            void SetProductQuantity(int n);

            string GetProductInfo();

            bool ShowOrderTotal { get; }

            string OrderTotal { get; }

            bool ShowCustomQuantityButton { get; }

            int GetProductQuantity();

            int CopiesIncrement { get; }

            void RefreshCartTotals();
        }

        /// <summary>
        /// The image is null when the render did not succeed or the request could not be queued.
        /// </summary>
        public delegate void PreviewReadyHandler(System.Drawing.Image img);

        #endregion Controller Interface Definition
    }
}
