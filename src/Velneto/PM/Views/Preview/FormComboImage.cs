/*
 * Shows one image preview on a kiosk screen as a combo picker, a product preview or an editable
 * preview, chosen by three attributes read in the constructor. KioskViewActivated calls
 * SetFormState to set the buttons, title and quantity controls from the controller, then starts a
 * 100 ms timer whose single tick renders the current image into the crop viewer. The quantity
 * buttons and the keypad change _curQuantity, push it to the controller, then refresh the order
 * totals and the up/down enable state. HandleAction and MaximumPrintCountCheck compare
 * PrintsOrdered with MaximumPrintCount, where -1 means no limit, and show a warning dialog when
 * the limit is passed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.Views.Keyboards;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// The form talks to the app only through the FormComboImageController returned by
	/// MyController, and it reports errors through m_EventLogger.
	/// </summary>
	[System.CLSCompliant(false)]
	public class FormComboImage : KioskFormBase, IKioskActionSettings, IKioskViewTransition
	{

		#region Variables
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton moreEdits;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox previewBackground;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton autoEnhanceButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton zoomCrop;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel zoomCropLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel moreEditsLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel autoEnhanceLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel titleLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton doneButton;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel doneLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton quantityUpBtn;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton quantityDownBtn;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox quantityBkrd;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel quantityValue;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel quantityLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox buttonBkrd;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton customQuantityButton;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel customQuantityLabel;
        protected Velneto.RetailPlatform.Gui.WinForm.ImaCropViewer axImxViewer1;
		
        /// <summary>
        /// This is the logger source name set in the constructor; it stays empty when ComboMode is
        /// false, AllowEdit is true and ShowProduct is false.
        /// </summary>
        private String _name = "";
        private IMediaSupport _mm = MediaSupport.Instance;

        /// <summary>
        /// This is the step used by the up/down buttons and their enable checks; it starts at 1 and
        /// takes the controller's CopiesIncrement in non-combo mode.
        /// </summary>
        int _copyInc = 1;
        /// <summary>
        /// This is the form's copy of the product quantity, loaded from the controller in non-combo
        /// mode; every change is sent back through SetProductQuantity.
        /// </summary>
        int _curQuantity;
        /// <summary>
        /// Set in SetFormState and exposed through ActionTextKey and ActionGraphicKey; both stay
        /// null until the form is first activated.
        /// </summary>
        string _actionText;
        string _actionKey;
        /// <summary>
        /// The constructor overwrites all three defaults, so each ends up true only when its
        /// attribute compares equal to "true".
        /// </summary>
        private Boolean _ComboMode = true;
        private Boolean _AllowEdit = true;
        private Boolean _ShowProduct = true;

        /// <summary>
        /// Stops MaximumPrintCountCheck from showing the warning more than once per activation;
        /// HandleAction ignores it and warns every time.
        /// </summary>
        private Boolean _printsExceededWarningDisplayed = false;
        private System.ComponentModel.IContainer components;
		protected Velneto.PM.GUIComponents.OrderInformationFields orderFields;
        Velneto.RetailPlatform.Logging.LoggingHelper m_EventLogger;
        #endregion

        #region Constructor

        public FormComboImage(ViewSettings viewSettings)
			: base(viewSettings)
		{

            // CompareTo returns 0 only on an equal string, so a missing attribute (empty default),
            // "True" or "1" all give false.
            _ComboMode = viewSettings.Navigator.GetAttribute("ComboMode", "").CompareTo("true") == 0;
            _AllowEdit = viewSettings.Navigator.GetAttribute("AllowEdit", "").CompareTo("true") == 0;
            _ShowProduct = viewSettings.Navigator.GetAttribute("ShowProduct", "").CompareTo("true") == 0;
            // Combo mode takes priority: ComboMode false with AllowEdit false gives
            // "FormProductPreview" whatever ShowProduct holds.
            if (_ComboMode == true) { _name = "FormComboImage"; }
            else if (_AllowEdit == false) { _name = "FormProductPreview"; }
            else
            {
                if (_ShowProduct == true) _name = "FormPreview";
            }
            // The logger is created before InitializeComponent, so it exists before any handler
            // can run.
            m_EventLogger = new LoggingHelper(_name);

            InitializeComponent();
		} // end Constructor

        /// <summary>
        /// This constructor creates no controls and no logger, so any member that touches a control
        /// or m_EventLogger needs the ViewSettings constructor.
        /// </summary>
        public FormComboImage()
        { } // end Constructor


        /// <summary>
        /// The timer is released here too, so a render tick cannot fire against a disposed form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                } // end if

                DisposeTimer();
            } // end if

            base.Dispose(disposing);
        } // end method Dispose


        #endregion

        #region Windows Forms Designer generated code
        /// <summary>
        /// Each SetChildIndex(x, 0) moves x to the front, so the last one called, axImxViewer1,
        /// ends up topmost and previewBackground ends up at the back.
        /// </summary>
        private void InitializeComponent()
        {
            this.moreEdits = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.previewBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.zoomCrop = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.autoEnhanceButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.moreEditsLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.autoEnhanceLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.titleLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.doneButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.doneLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.quantityUpBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.quantityDownBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.quantityBkrd = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.quantityValue = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.quantityLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonBkrd = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.orderFields = new Velneto.PM.GUIComponents.OrderInformationFields();
            this.customQuantityButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.customQuantityLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.axImxViewer1 = new Velneto.RetailPlatform.Gui.WinForm.ImaCropViewer();
            this.zoomCropLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // moreEdits
            // 
            this.moreEdits.DatabaseKey = "FormBatchCustomSelect2.MoreEdits";
            this.moreEdits.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.moreEdits.Hilighted = false;
            this.moreEdits.IdentifierForControl = null;
            this.moreEdits.Location = new System.Drawing.Point(901, 248);
            this.moreEdits.Name = "moreEdits";
            this.moreEdits.Size = new System.Drawing.Size(79, 79);
            this.moreEdits.StaticContentControl = true;
            this.moreEdits.TabIndex = 4;
            this.moreEdits.Text = "moreEdits";
            this.moreEdits.TextAlignLocked = false;
            this.moreEdits.TextColorKey = null;
            this.moreEdits.TextDatabaseKey = null;
            this.moreEdits.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.moreEdits.TextMargin = 0;
            this.moreEdits.TextOpacity = ((byte)(255));
            this.moreEdits.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moreEdits.TextUseParentText = false;
            this.moreEdits.Trimming = System.Drawing.StringTrimming.Word;
            this.moreEdits.Click += new System.EventHandler(this.moreEdits_Click);
            // 
            // previewBackground
            // 
            this.previewBackground.DatabaseKey = "FormEditZoomCrop.LargeViewerBackground";
            this.previewBackground.Location = new System.Drawing.Point(0, 81);
            this.previewBackground.Name = "previewBackground";
            this.previewBackground.Size = new System.Drawing.Size(702, 679);
            this.previewBackground.TabIndex = 6;
            // 
            // zoomCrop
            // 
            this.zoomCrop.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Auto;
            this.zoomCrop.DatabaseKey = "Edit.ZoomCrop";
            this.zoomCrop.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.zoomCrop.Hilighted = false;
            this.zoomCrop.IdentifierForControl = null;
            this.zoomCrop.Location = new System.Drawing.Point(756, 248);
            this.zoomCrop.Name = "zoomCrop";
            this.zoomCrop.Size = new System.Drawing.Size(79, 79);
            this.zoomCrop.StaticContentControl = true;
            this.zoomCrop.TabIndex = 7;
            this.zoomCrop.Text = null;
            this.zoomCrop.TextAlignLocked = false;
            this.zoomCrop.TextColorKey = null;
            this.zoomCrop.TextDatabaseKey = null;
            this.zoomCrop.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.zoomCrop.TextMargin = 0;
            this.zoomCrop.TextOpacity = ((byte)(255));
            this.zoomCrop.TextTrimming = System.Drawing.StringTrimming.Word;
            this.zoomCrop.TextUseParentText = false;
            this.zoomCrop.Trimming = System.Drawing.StringTrimming.Word;
            this.zoomCrop.Click += new System.EventHandler(this.zoomCrop_Click);
            // 
            // autoEnhanceButton
            // 
            this.autoEnhanceButton.DatabaseKey = "Edit.Enhancement";
            this.autoEnhanceButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.autoEnhanceButton.Hilighted = false;
            this.autoEnhanceButton.IdentifierForControl = null;
            this.autoEnhanceButton.Location = new System.Drawing.Point(756, 376);
            this.autoEnhanceButton.Name = "autoEnhanceButton";
            this.autoEnhanceButton.Size = new System.Drawing.Size(79, 79);
            this.autoEnhanceButton.StaticContentControl = true;
            this.autoEnhanceButton.TabIndex = 8;
            this.autoEnhanceButton.Text = null;
            this.autoEnhanceButton.TextAlignLocked = false;
            this.autoEnhanceButton.TextColorKey = null;
            this.autoEnhanceButton.TextDatabaseKey = null;
            this.autoEnhanceButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.autoEnhanceButton.TextMargin = 0;
            this.autoEnhanceButton.TextOpacity = ((byte)(255));
            this.autoEnhanceButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.autoEnhanceButton.TextUseParentText = false;
            this.autoEnhanceButton.Trimming = System.Drawing.StringTrimming.Word;
            this.autoEnhanceButton.Click += new System.EventHandler(this.autoEnhanceButton_Click);
            // 
            // moreEditsLabel
            // 
            this.moreEditsLabel.DatabaseKey = "FormBatchCustomSelect2.MoreEditsButton";
            this.moreEditsLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.moreEditsLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMsg;
            this.moreEditsLabel.ForeColor = System.Drawing.Color.White;
            this.moreEditsLabel.IdentifierForControl = null;
            this.moreEditsLabel.Location = new System.Drawing.Point(872, 329);
            this.moreEditsLabel.Name = "moreEditsLabel";
            this.moreEditsLabel.Size = new System.Drawing.Size(140, 44);
            this.moreEditsLabel.StaticContentControl = true;
            this.moreEditsLabel.TabIndex = 9;
            this.moreEditsLabel.Text = "moreEditsLabel";
            this.moreEditsLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.moreEditsLabel.TextAlignLocked = false;
            this.moreEditsLabel.TextColorKey = null;
            this.moreEditsLabel.TextDatabaseKey = "FormBatchCustomSelect2.MoreEditsButton";
            this.moreEditsLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMsg;
            this.moreEditsLabel.TextMargin = 0;
            this.moreEditsLabel.TextOpacity = ((byte)(255));
            this.moreEditsLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moreEditsLabel.TextUseParentText = true;
            this.moreEditsLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // autoEnhanceLabel
            // 
            this.autoEnhanceLabel.DatabaseKey = "FormBatchCustomSelect2.EnhancementButton";
            this.autoEnhanceLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.autoEnhanceLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMsg;
            this.autoEnhanceLabel.ForeColor = System.Drawing.Color.White;
            this.autoEnhanceLabel.IdentifierForControl = null;
            this.autoEnhanceLabel.Location = new System.Drawing.Point(725, 457);
            this.autoEnhanceLabel.Name = "autoEnhanceLabel";
            this.autoEnhanceLabel.Size = new System.Drawing.Size(138, 50);
            this.autoEnhanceLabel.StaticContentControl = true;
            this.autoEnhanceLabel.TabIndex = 11;
            this.autoEnhanceLabel.Text = "autoEnhanceLabel";
            this.autoEnhanceLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.autoEnhanceLabel.TextAlignLocked = false;
            this.autoEnhanceLabel.TextColorKey = null;
            this.autoEnhanceLabel.TextDatabaseKey = "FormBatchCustomSelect2.EnhancementButton";
            this.autoEnhanceLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMsg;
            this.autoEnhanceLabel.TextMargin = 0;
            this.autoEnhanceLabel.TextOpacity = ((byte)(255));
            this.autoEnhanceLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.autoEnhanceLabel.TextUseParentText = true;
            this.autoEnhanceLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // titleLabel
            // 
            this.titleLabel.DatabaseKey = "";
            this.titleLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.titleLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Message;
            this.titleLabel.ForeColor = System.Drawing.Color.White;
            this.titleLabel.IdentifierForControl = null;
            this.titleLabel.Location = new System.Drawing.Point(47, 90);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(618, 28);
            this.titleLabel.StaticContentControl = true;
            this.titleLabel.TabIndex = 14;
            this.titleLabel.Text = "titleLabel";
            this.titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.titleLabel.TextAlignLocked = false;
            this.titleLabel.TextColorKey = null;
            this.titleLabel.TextDatabaseKey = "";
            this.titleLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Message;
            this.titleLabel.TextMargin = 0;
            this.titleLabel.TextOpacity = ((byte)(255));
            this.titleLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.titleLabel.TextUseParentText = true;
            this.titleLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // doneButton
            // 
            this.doneButton.DatabaseKey = null;
            this.doneButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.doneButton.Hilighted = false;
            this.doneButton.IdentifierForControl = null;
            this.doneButton.Location = new System.Drawing.Point(829, 512);
            this.doneButton.Name = "doneButton";
            this.doneButton.Size = new System.Drawing.Size(77, 77);
            this.doneButton.StaticContentControl = true;
            this.doneButton.TabIndex = 12;
            this.doneButton.Text = null;
            this.doneButton.TextAlignLocked = false;
            this.doneButton.TextColorKey = null;
            this.doneButton.TextDatabaseKey = null;
            this.doneButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.doneButton.TextMargin = 0;
            this.doneButton.TextOpacity = ((byte)(255));
            this.doneButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.doneButton.TextUseParentText = false;
            this.doneButton.Trimming = System.Drawing.StringTrimming.Word;
            this.doneButton.Click += new System.EventHandler(this.doneButton_Click);
            // 
            // doneLabel
            // 
            this.doneLabel.DatabaseKey = null;
            this.doneLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.doneLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMsg;
            this.doneLabel.ForeColor = System.Drawing.Color.White;
            this.doneLabel.IdentifierForControl = null;
            this.doneLabel.Location = new System.Drawing.Point(823, 593);
            this.doneLabel.Name = "doneLabel";
            this.doneLabel.Size = new System.Drawing.Size(90, 36);
            this.doneLabel.StaticContentControl = true;
            this.doneLabel.TabIndex = 13;
            this.doneLabel.Text = "doneLabel";
            this.doneLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.doneLabel.TextAlignLocked = false;
            this.doneLabel.TextColorKey = null;
            this.doneLabel.TextDatabaseKey = null;
            this.doneLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMsg;
            this.doneLabel.TextMargin = 0;
            this.doneLabel.TextOpacity = ((byte)(255));
            this.doneLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.doneLabel.TextUseParentText = true;
            this.doneLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // quantityUpBtn
            // 
            this.quantityUpBtn.DatabaseKey = "FormBatchCustomSelect2.QuantityUp";
            this.quantityUpBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.quantityUpBtn.Hilighted = false;
            this.quantityUpBtn.IdentifierForControl = null;
            this.quantityUpBtn.Location = new System.Drawing.Point(737, 510);
            this.quantityUpBtn.Name = "quantityUpBtn";
            this.quantityUpBtn.Size = new System.Drawing.Size(75, 43);
            this.quantityUpBtn.StaticContentControl = true;
            this.quantityUpBtn.TabIndex = 17;
            this.quantityUpBtn.Text = null;
            this.quantityUpBtn.TextAlignLocked = false;
            this.quantityUpBtn.TextColorKey = null;
            this.quantityUpBtn.TextDatabaseKey = null;
            this.quantityUpBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.quantityUpBtn.TextMargin = 0;
            this.quantityUpBtn.TextOpacity = ((byte)(255));
            this.quantityUpBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityUpBtn.TextUseParentText = false;
            this.quantityUpBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.quantityUpBtn.Click += new System.EventHandler(this.quantityUpBtn_Click);
            // 
            // quantityDownBtn
            // 
            this.quantityDownBtn.DatabaseKey = "FormBatchCustomSelect2.QuantityDown";
            this.quantityDownBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.quantityDownBtn.Hilighted = false;
            this.quantityDownBtn.IdentifierForControl = null;
            this.quantityDownBtn.Location = new System.Drawing.Point(737, 590);
            this.quantityDownBtn.Name = "quantityDownBtn";
            this.quantityDownBtn.Size = new System.Drawing.Size(75, 43);
            this.quantityDownBtn.StaticContentControl = true;
            this.quantityDownBtn.TabIndex = 18;
            this.quantityDownBtn.Text = null;
            this.quantityDownBtn.TextAlignLocked = false;
            this.quantityDownBtn.TextColorKey = null;
            this.quantityDownBtn.TextDatabaseKey = null;
            this.quantityDownBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.quantityDownBtn.TextMargin = 0;
            this.quantityDownBtn.TextOpacity = ((byte)(255));
            this.quantityDownBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityDownBtn.TextUseParentText = false;
            this.quantityDownBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.quantityDownBtn.Click += new System.EventHandler(this.quantityDownBtn_Click);
            // 
            // quantityBkrd
            // 
            this.quantityBkrd.DatabaseKey = "Setup.SingleNumberField";
            this.quantityBkrd.Location = new System.Drawing.Point(742, 555);
            this.quantityBkrd.Name = "quantityBkrd";
            this.quantityBkrd.Size = new System.Drawing.Size(63, 34);
            this.quantityBkrd.TabIndex = 19;
            // 
            // quantityValue
            // 
            this.quantityValue.DatabaseKey = null;
            this.quantityValue.Font = new System.Drawing.Font("Arial", 10F);
            this.quantityValue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Message;
            this.quantityValue.ForeColor = System.Drawing.Color.Black;
            this.quantityValue.IdentifierForControl = null;
            this.quantityValue.Location = new System.Drawing.Point(746, 555);
            this.quantityValue.Name = "quantityValue";
            this.quantityValue.Size = new System.Drawing.Size(58, 34);
            this.quantityValue.StaticContentControl = true;
            this.quantityValue.TabIndex = 20;
            this.quantityValue.Text = "9";
            this.quantityValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.quantityValue.TextAlignLocked = false;
            this.quantityValue.TextColorKey = null;
            this.quantityValue.TextDatabaseKey = null;
            this.quantityValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Message;
            this.quantityValue.TextMargin = 0;
            this.quantityValue.TextOpacity = ((byte)(255));
            this.quantityValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityValue.TextUseParentText = true;
            this.quantityValue.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // quantityLabel
            // 
            this.quantityLabel.DatabaseKey = "";
            this.quantityLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.quantityLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Message;
            this.quantityLabel.ForeColor = System.Drawing.Color.White;
            this.quantityLabel.IdentifierForControl = null;
            this.quantityLabel.Location = new System.Drawing.Point(821, 563);
            this.quantityLabel.Name = "quantityLabel";
            this.quantityLabel.Size = new System.Drawing.Size(191, 20);
            this.quantityLabel.StaticContentControl = true;
            this.quantityLabel.TabIndex = 49;
            this.quantityLabel.Text = "quantityLabel";
            this.quantityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.quantityLabel.TextAlignLocked = false;
            this.quantityLabel.TextColorKey = null;
            this.quantityLabel.TextDatabaseKey = "";
            this.quantityLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Message;
            this.quantityLabel.TextMargin = 0;
            this.quantityLabel.TextOpacity = ((byte)(255));
            this.quantityLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityLabel.TextUseParentText = true;
            this.quantityLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonBkrd
            // 
            this.buttonBkrd.DatabaseKey = "FormBatchSelectTN.4ButtonPlatform";
            this.buttonBkrd.Location = new System.Drawing.Point(712, 241);
            this.buttonBkrd.Name = "buttonBkrd";
            this.buttonBkrd.Size = new System.Drawing.Size(312, 277);
            this.buttonBkrd.TabIndex = 7;
            // 
            // orderFields
            // 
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
            this.orderFields.TabIndex = 50;
            this.orderFields.TotalPictures = "";
            this.orderFields.TotalPicturesVisible = true;
            // 
            // customQuantityButton
            // 
            this.customQuantityButton.DatabaseKey = "Keypad.Button";
            this.customQuantityButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.customQuantityButton.Hilighted = false;
            this.customQuantityButton.IdentifierForControl = null;
            this.customQuantityButton.Location = new System.Drawing.Point(0, 0);
            this.customQuantityButton.Name = "customQuantityButton";
            this.customQuantityButton.Size = new System.Drawing.Size(75, 23);
            this.customQuantityButton.StaticContentControl = true;
            this.customQuantityButton.TabIndex = 51;
            this.customQuantityButton.Text = null;
            this.customQuantityButton.TextAlignLocked = false;
            this.customQuantityButton.TextColorKey = null;
            this.customQuantityButton.TextDatabaseKey = null;
            this.customQuantityButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.customQuantityButton.TextMargin = 0;
            this.customQuantityButton.TextOpacity = ((byte)(255));
            this.customQuantityButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customQuantityButton.TextUseParentText = false;
            this.customQuantityButton.Trimming = System.Drawing.StringTrimming.Word;
            this.customQuantityButton.Click += new System.EventHandler(this.customQuantityButton_Click);
            // 
            // customQuantityLabel
            // 
            this.customQuantityLabel.DatabaseKey = "FormBatchCustomSelect2.QuantityButton";
            this.customQuantityLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.customQuantityLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMsg;
            this.customQuantityLabel.ForeColor = System.Drawing.Color.White;
            this.customQuantityLabel.IdentifierForControl = null;
            this.customQuantityLabel.Location = new System.Drawing.Point(896, 457);
            this.customQuantityLabel.Name = "customQuantityLabel";
            this.customQuantityLabel.Size = new System.Drawing.Size(96, 36);
            this.customQuantityLabel.StaticContentControl = true;
            this.customQuantityLabel.TabIndex = 52;
            this.customQuantityLabel.Text = "transparentLabel1";
            this.customQuantityLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.customQuantityLabel.TextAlignLocked = false;
            this.customQuantityLabel.TextColorKey = null;
            this.customQuantityLabel.TextDatabaseKey = "FormBatchCustomSelect2.QuantityButton";
            this.customQuantityLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMsg;
            this.customQuantityLabel.TextMargin = 0;
            this.customQuantityLabel.TextOpacity = ((byte)(255));
            this.customQuantityLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customQuantityLabel.TextUseParentText = true;
            this.customQuantityLabel.Trimming = System.Drawing.StringTrimming.Word;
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
            this.axImxViewer1.CropMinHeight = 0;
            this.axImxViewer1.CropMinWidth = 0;
            this.axImxViewer1.CropWidth = 1;
            this.axImxViewer1.CropX = 0;
            this.axImxViewer1.CropY = 0;
            this.axImxViewer1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.axImxViewer1.ForeColor = System.Drawing.Color.Red;
            this.axImxViewer1.Location = new System.Drawing.Point(47, 124);
            this.axImxViewer1.MaintainAspectRatio = true;
            this.axImxViewer1.Name = "axImxViewer1";
            this.axImxViewer1.ProcessMouseClicks = false;
            this.axImxViewer1.ShadeAlpha = 150;
            this.axImxViewer1.ShadeColor = System.Drawing.Color.Gray;
            this.axImxViewer1.ShowCropBox = false;
            this.axImxViewer1.Size = new System.Drawing.Size(618, 618);
            this.axImxViewer1.TabIndex = 53;
            this.axImxViewer1.Visible = false;
            // 
            // zoomCropLabel
            // 
            this.zoomCropLabel.DatabaseKey = "FormBatchCustomSelect2.ZoomCropButton";
            this.zoomCropLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.zoomCropLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMsg;
            this.zoomCropLabel.ForeColor = System.Drawing.Color.White;
            this.zoomCropLabel.IdentifierForControl = null;
            this.zoomCropLabel.Location = new System.Drawing.Point(737, 329);
            this.zoomCropLabel.Name = "zoomCropLabel";
            this.zoomCropLabel.Size = new System.Drawing.Size(115, 44);
            this.zoomCropLabel.StaticContentControl = true;
            this.zoomCropLabel.TabIndex = 10;
            this.zoomCropLabel.Text = "zoomCropLabel";
            this.zoomCropLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.zoomCropLabel.TextAlignLocked = false;
            this.zoomCropLabel.TextColorKey = null;
            this.zoomCropLabel.TextDatabaseKey = "FormBatchCustomSelect2.ZoomCropButton";
            this.zoomCropLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMsg;
            this.zoomCropLabel.TextMargin = 0;
            this.zoomCropLabel.TextOpacity = ((byte)(255));
            this.zoomCropLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.zoomCropLabel.TextUseParentText = true;
            this.zoomCropLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormComboImage
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.axImxViewer1);
            this.Controls.Add(this.customQuantityLabel);
            this.Controls.Add(this.customQuantityButton);
            this.Controls.Add(this.orderFields);
            this.Controls.Add(this.doneLabel);
            this.Controls.Add(this.doneButton);
            this.Controls.Add(this.moreEditsLabel);
            this.Controls.Add(this.moreEdits);
            this.Controls.Add(this.autoEnhanceLabel);
            this.Controls.Add(this.autoEnhanceButton);
            this.Controls.Add(this.zoomCropLabel);
            this.Controls.Add(this.zoomCrop);
            this.Controls.Add(this.quantityLabel);
            this.Controls.Add(this.quantityValue);
            this.Controls.Add(this.quantityBkrd);
            this.Controls.Add(this.quantityDownBtn);
            this.Controls.Add(this.quantityUpBtn);
            this.Controls.Add(this.buttonBkrd);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.previewBackground);
            this.Name = "FormComboImage";
            this.Controls.SetChildIndex(this.previewBackground, 0);
            this.Controls.SetChildIndex(this.titleLabel, 0);
            this.Controls.SetChildIndex(this.buttonBkrd, 0);
            this.Controls.SetChildIndex(this.quantityUpBtn, 0);
            this.Controls.SetChildIndex(this.quantityDownBtn, 0);
            this.Controls.SetChildIndex(this.quantityBkrd, 0);
            this.Controls.SetChildIndex(this.quantityValue, 0);
            this.Controls.SetChildIndex(this.quantityLabel, 0);
            this.Controls.SetChildIndex(this.zoomCrop, 0);
            this.Controls.SetChildIndex(this.zoomCropLabel, 0);
            this.Controls.SetChildIndex(this.autoEnhanceButton, 0);
            this.Controls.SetChildIndex(this.autoEnhanceLabel, 0);
            this.Controls.SetChildIndex(this.moreEdits, 0);
            this.Controls.SetChildIndex(this.moreEditsLabel, 0);
            this.Controls.SetChildIndex(this.doneButton, 0);
            this.Controls.SetChildIndex(this.doneLabel, 0);
            this.Controls.SetChildIndex(this.orderFields, 0);
            this.Controls.SetChildIndex(this.customQuantityButton, 0);
            this.Controls.SetChildIndex(this.customQuantityLabel, 0);
            this.Controls.SetChildIndex(this.axImxViewer1, 0);
            this.ResumeLayout(false);

        } // end InitializeComponent
        #endregion

        #region Public Members

        /// <summary>
        /// The viewer stays hidden from here until the timer tick has rendered into it, so the user
        /// never sees the previous image.
        /// </summary>
        public virtual void KioskViewActivated()
        {
            axImxViewer1.Visible = false;
            MyController.EnteringForm();

            // Initialize UI elements.
            SetFormState();

            // Start the timer to do all image rendering and delays.
            _delayRenderTimer = new System.Windows.Forms.Timer();
            // A new timer is made on every activation, and the tick handler disposes it.
            _delayRenderTimer.Tick += new EventHandler(_delayRenderTimer_Tick);
            // The delay lets the form finish painting before the possibly slow image render runs.
            _delayRenderTimer.Interval = 100;  // Set for 0.1 seconds
            _delayRenderTimer.Start();  // Start the timer...

            // Play audio.
            string audioKey = MyController.AudioKey;
            // The controller's audio key replaces the form's key only when it is non-null;
            // otherwise the existing AudioKey is played.
            if (audioKey != null)
            {
                AudioKey = audioKey;
            }
            PlayAudio();
        } // end KioskViewActivated

        public override void HandlePrevious()
        {
            base.HandlePrevious();
        }
        #endregion

        /// <summary>
        /// Null means no render is pending; the tick handler and Dispose both test it.
        /// </summary>
        private System.Windows.Forms.Timer _delayRenderTimer;

        #region Timer Methods
        /// <summary>
        /// _delayRenderTimer_Tick - This handles the rendering and delay process
        /// by allowing the form to initialize and display while the timer counts
        /// down and then updates the image.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _delayRenderTimer_Tick(object sender, EventArgs e)
        {
            // A tick that is already queued can arrive after DisposeTimer has set the field to
            // null, so this guard makes it do nothing.
            if (_delayRenderTimer == null)
            {
                return;     // If the timer is cancelled, just get out.
            }
            
            // Stop and cancel the timer since if we are here we are
            // ready to render the main image.
            DisposeTimer();

            try
            {
                // This is a hook for subclasses; it is empty in this class.
                createCanvasProduct();
                IRenderable iren = MyController.AccessCurrentImage();
                axImxViewer1.Render("FormComboImage", iren, ImageSize.Default, null);
                // When only the image is shown and the controller is in fit mode, the controller's
                // region of interest is copied onto the viewer's crop box before
                // EnablePrintFullImage.
                if (_ShowProduct == false && MyController.FitMode == true)
                {
                    Roi crop = MyController.RegionOfInterest;
                    axImxViewer1.CropHeight = crop.Height;
                    axImxViewer1.CropWidth = crop.Width;
                    axImxViewer1.CropX = crop.XLoc;
                    axImxViewer1.CropY = crop.YLoc;
                    axImxViewer1.EnablePrintFullImage(MyController.ProductID);
                }
                // The viewer is shown only after a successful render; any exception leaves it
                // hidden and logs only the message.
                axImxViewer1.Visible = true;
            }
            catch (Exception exp)
            {
                m_EventLogger.LogEvent(EventSeverity.Error, EventCategory.Undefined, exp.Message);
            }
        } // end _delayRenderTimer_Tick

        /// <summary>
        /// SetupCanvas and SetupViewer below are empty virtual hooks that this class never calls;
        /// only createCanvasProduct is used, from the timer tick.
        /// </summary>
        virtual protected void createCanvasProduct() { }

        virtual protected void SetupCanvas() { }
        virtual protected void SetupViewer() { }

        #endregion

        #region Public Properties
        public bool ActionVisible
        {
            get { return true; }
        }

        public string ActionGraphicKey
        {
            get { return _actionKey; }
        }

        public string ActionTextKey
        {
            get { return _actionText; }
        }
        #endregion

        #region Overridden KioskFormBase Methods
        /// <summary>
        /// In combo mode the action always goes ahead; otherwise it is blocked while the order is
        /// over the limit.
        /// </summary>
        public override void HandleAction()
        {
            if (_ComboMode == true)
            {
                base.HandleAction();
                return;
            }
            
            int myOrderCount = MyController.PrintsOrdered;
            int myMaximum = MyController.MaximumPrintCount;
            
            // Example: with a maximum of 10, an order of 10 goes ahead, while 12 shows the warning
            // and base.HandleAction is not called.
            if (myMaximum == -1 || myOrderCount <= myMaximum)
            {
                base.HandleAction();
                return;
            }

            ShowPrintsExceededWarning (myMaximum);
        } // end HandleAction

        #endregion

        #region Private Helper Methods
        private void moreEdits_Click(object sender, System.EventArgs e)
        {
            MyController.EditButtonClicked();
        }

        /// <summary>
        /// The viewer is hidden before the controller handles the crop request; it is shown again
        /// only by the render in the next activation.
        /// </summary>
        private void zoomCrop_Click(object sender, System.EventArgs e)
        {
            axImxViewer1.Visible = false;

            MyController.CropButtonClicked();
        }

        private void autoEnhanceButton_Click(object sender, System.EventArgs e)
        {
            MyController.EnhanceButtonClicked();
        }

        private void customQuantityButton_Click(object sender, System.EventArgs e)
        {
            NumericKeyboard numKeyPad = new NumericKeyboard();
            numKeyPad.TitleDatabaseKey = "Keyboard.EnterQuantityPrompt";
            numKeyPad.ShowDialog();
            // A cancelled keypad leaves the quantity and controller unchanged.
            if (numKeyPad.DialogResult == DialogResult.Cancel)
            {
                return;
            }
            String quantity = numKeyPad.GetPlainText();

            int q;
            // Non-numeric or out-of-range text leaves the quantity unchanged.
            if (!Int32.TryParse(quantity, out q))
            {
                return;
            }
            int maximum = MyController.MaximumPrintCount;
            // Entries over the limit are clamped: with a maximum of 50 and an entry of 80, the
            // message gets "50" and "80" and the quantity becomes 50.
            if (maximum != -1 && q > maximum)
            {
                KioskMessageBox msg = new KioskMessageBox();
                msg.ButtonDatabaseKeys = "Dialog.Button.OK";
                msg.LabelDatabaseKeys = "Common.OK";
                msg.AutoDismissButtonIndex = 0;
                msg.AutoDismissSeconds = 0;
                string tmpMessageText = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst("FormComboImage.TooManyPictures", new string[] {maximum.ToString(),q.ToString()});
                msg.MessageDatabaseKey = tmpMessageText;
                msg.Owner = this;
                msg.BackgroundDatabaseKey = "Dialog.Background.Info";
                msg.ShowDialog();
                _curQuantity = maximum;
            }
            else
            {
                _curQuantity = q;
            }

            // The quantity is stored before UpdateControls(true), so the totals and the limit
            // check read the new value.
            MyController.SetProductQuantity (_curQuantity);
            UpdateControls(true);

        }

        private void doneButton_Click(object sender, System.EventArgs e)
        {
            MyController.DoneButtonClicked();
        }

        /// <summary>
        /// No bound is checked here; UpdateQuantityControl disables this button once another step
        /// would pass the maximum.
        /// </summary>
        private void quantityUpBtn_Click(object sender, System.EventArgs e)
        {
            _curQuantity += _copyInc;

            MyController.SetProductQuantity(_curQuantity);

            UpdateControls(true);
        }

        private void quantityDownBtn_Click(object sender, System.EventArgs e)
        {
            _curQuantity -= _copyInc;

            MyController.SetProductQuantity(_curQuantity);

            UpdateControls(true);
        }

        /// <summary>
        /// Totals are refreshed before the quantity controls, and a true argument may raise the
        /// over-limit warning.
        /// </summary>
        private void UpdateControls(bool checkMaxPrints)
        {
            UpdateOrderTotals(checkMaxPrints);
            UpdateQuantityControl();
        }

        private void UpdateQuantityControl()
        {
            // Show product quantity information
            quantityValue.Text = _curQuantity.ToString();
            quantityLabel.DatabaseKey = MyController.QuantityLabelDatabaseKey;

            // Example: with a minimum of 1, a step of 1 and a current quantity of 1, 0 < 1, so the
            // down button is disabled.
            if ((_curQuantity - _copyInc) < MyController.MinimumPrintCount)
            {
                quantityDownBtn.Enabled = false;
            }
            else
            {
                quantityDownBtn.Enabled = true;
            }

            // Example: with a maximum of 20, a step of 5 and a current quantity of 16, 21 > 20, so
            // the up button is disabled; -1 never disables it.
            if (MyController.MaximumPrintCount != -1 && (_curQuantity + _copyInc) > MyController.MaximumPrintCount)
            {
                quantityUpBtn.Enabled = false;
            }
            else
            {
                quantityUpBtn.Enabled = true;
            }
        }

        /// <summary>
        /// A direct cast, so a Controller of any other type throws InvalidCastException.
        /// </summary>
        private FormComboImageController MyController
        {
            get { return (FormComboImageController)Controller; }
        }

        private void SetFormState()
        {
            try
            {
                // Resetting here lets the over-limit warning appear again once after each
                // activation.
                _printsExceededWarningDisplayed = false;

                orderFields.OrderTotalVisible = MyController.ShowOrderTotal;

                orderFields.TotalPicturesVisible = false;
                orderFields.PrintsOrderedVisible = true;

                // The mode flags are copied to the controller before any of the Show... queries
                // below.
                MyController.AllowEdit = _AllowEdit;
                MyController.ShowProduct = _ShowProduct;
                MyController.ComboMode = _ComboMode;

                // These starting values are always overwritten by the out parameters of
                // ShowAddMoreImagesButton.
                int projectIndex = 1;
                int maxReady = 1;
                //
                bool moreImagesButton = MyController.ShowAddMoreImagesButton(out projectIndex, out maxReady);
                // In combo mode with more images available, the main action fetches more images
                // and a separate Done button is shown; otherwise the main action is Done.
                if ((_ComboMode == true) && (moreImagesButton == true))
                {
                    _actionKey = "FormCombo.Action.More";
                    _actionText = "FormCombo.GetMore";
                    
                    doneButton.DatabaseKey = "Common.SmallDone";
                    doneLabel.DatabaseKey = "Common.Done";
                    doneLabel.Visible = true;
                    doneButton.Visible = true;
                    MessageText = _mm.GetTextString("FormCombo.Instructions1");
                }
                else
                {
                    _actionKey = "Navigate.Action.Done";
                    _actionText = "Common.Done";
                    doneLabel.Visible = false;
                    doneButton.Visible = false;

                    if (_ComboMode == true)
                    {
                        MessageText = _mm.GetTextString("FormCombo.Instructions2");
                    }
                    else
                    {
                        MessageText = _mm.GetTextString("FormPreview.Instructions");
                    }
                }

                // Title
                String titleText;
                
                if (_ComboMode == true)
                {
                    // The title gets the project index and the ready count, formatted for the
                    // current culture.
                    titleText = _mm.GetTextStringSubst("FormCombo.Title", new string[]{
						projectIndex.ToString(
							CultureInfo.CurrentCulture), 
						maxReady.ToString(
							CultureInfo.CurrentCulture)});


                    // Change forced newline in title to regular space (trim on the GUI was
                    // breaking the word-wrapping)
                    titleText = titleText.Replace("\n", " ");

                    titleLabel.Text = titleText;
                    
                    // Make quantity controls invisible
                    quantityBkrd.Visible = false;
                    // Combo mode has no per-product quantity, so the quantity controls and the
                    // prints-ordered field are hidden.
                    quantityDownBtn.Visible = false;
                    quantityLabel.Visible = false;
                    quantityUpBtn.Visible = false;
                    quantityValue.Visible = false;
                    orderFields.PrintsOrderedVisible = false;
                }
                else
                {
                    // The product info key is first mapped to its metric or English variant, then
                    // resolved to display text.
                    titleText = _mm.GetTextString(_mm.GetMetricOrEnglishKey(MyController.GetProductInfo()));


                    // Change forced newline in title to regular space (trim on the GUI was
                    // breaking the word-wrapping)
                    titleText = titleText.Replace("\n", " ");

                    titleLabel.Text = titleText;


                    // Old count
                    _curQuantity = MyController.GetProductQuantity();
                    // The step is read here, so a new increment takes effect on the next
                    // activation.
                    _copyInc = MyController.CopiesIncrement;
                    quantityValue.Text = _curQuantity.ToString();
                }

                // With editing off, every edit button and its label is hidden, including the
                // custom quantity keypad.
                if (_AllowEdit == false)
                {
                    zoomCrop.Visible = false;
                    zoomCropLabel.Visible = false;
                    autoEnhanceButton.Visible = false;
                    autoEnhanceLabel.Visible = false;
                    moreEdits.Visible = false;
                    moreEditsLabel.Visible = false;
                    customQuantityButton.Visible = false;
                    customQuantityLabel.Visible = false;
                }
                else
                {
                    Boolean vis = MyController.ShowZoomCropButton;
                    zoomCrop.Visible = vis;
                    zoomCropLabel.Visible = vis;

                    vis = MyController.ShowEnhancementButton;
                    // The enhancement label's text key is set even when the button is hidden.
                    autoEnhanceLabel.TextDatabaseKey = MyController.GetEnhancementText;
                    autoEnhanceButton.Visible = vis;
                    autoEnhanceLabel.Visible = vis;

                    vis = MyController.ShowMoreEditsButton;
                    moreEdits.Visible = vis;
                    moreEditsLabel.Visible = vis;

                    vis = MyController.ShowCustomQuantityButton;
                    customQuantityButton.Visible = vis;
                    customQuantityLabel.Visible = vis;
                }

                // False skips the over-limit check, so form setup never pops a dialog.
                UpdateControls(false);
            }
            catch (Exception exp)
            {
                m_EventLogger.LogEvent(EventSeverity.Error, EventCategory.Undefined, exp.Message);
            }
        }

        /// <summary>
        /// Wide products get the poster wording of the message; both variants receive the maximum
        /// and the current prints ordered.
        /// </summary>
        private void ShowPrintsExceededWarning (int maximum)
        {
            KioskMessageBox msg = new KioskMessageBox();
            msg.ButtonDatabaseKeys = "Dialog.Button.OK";
            msg.LabelDatabaseKeys = "Common.OK";
            msg.AutoDismissButtonIndex = 0;
            msg.AutoDismissSeconds = 0;
            string messageText = null;
            if (MyController.IsWide() == true)
            {
                messageText =  Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst
                    ("FormBatchSelectTN.TooManyPosters", new string[] { maximum.ToString(), MyController.PrintsOrdered.ToString() });
            }
            else
            {
                messageText = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst
                    ("FormComboImage.TooManyPictures", new string[] { maximum.ToString(), MyController.PrintsOrdered.ToString() });
            }
            msg.MessageDatabaseKey = messageText;
            msg.Owner = this;
            msg.BackgroundDatabaseKey = "Dialog.Background.Info";
            msg.ShowDialog();
            _printsExceededWarningDisplayed = true;
        }

        protected void UpdateOrderTotals(bool checkMaxPrints)
        {
            // Cart totals are recomputed only when at least one total field is visible.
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
        /// It warns only when a limit exists, the order exceeds it, and no warning has been shown
        /// since activation.
        /// </summary>
        private void MaximumPrintCountCheck()
        {
            int maximum = MyController.MaximumPrintCount;
            if (maximum == -1)
            {
                return;
            }
            if (MyController.PrintsOrdered <= maximum)
            {
                return;
            }
            if (_printsExceededWarningDisplayed == true)
            {
                return;
            }

            ShowPrintsExceededWarning(maximum);
        }

        #endregion

        //
        // Stops and releases the render delay timer.
        //
        private void DisposeTimer()
        {
            if (_delayRenderTimer == null)
            {
                return;
            }
            _delayRenderTimer.Stop();
            // The handler is detached before Dispose so the released timer holds no reference to
            // this form.
            _delayRenderTimer.Tick -= new EventHandler (_delayRenderTimer_Tick);
            _delayRenderTimer.Dispose();
            // Null marks that no render is pending; the tick guard and later calls depend on it.
            _delayRenderTimer = null;
        } // end DisposeTimer
    }
}
