/*
 * Runs a kiosk setup screen for receipt barcode printing: an on/off switch, one of four barcode
 * formats, a retailer prefix for two of those formats, a choice of barcode content, and a summary
 * format. KioskViewActivated copies the controller's stored values into the controls. After every
 * click, setBarcodeStateDependencies works out again which controls are enabled or visible, and it
 * rebuilds the summary format list. UpdateController copies the control states back into the
 * controller. HandleAction then checks the prefix, warns about pricing and saves. The selected
 * indexes, the PS_QR and PS_CODE128 positions and the FirstTime flag are shared between these
 * methods.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Velneto.PM.Views.Keyboards;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ReceiptPrinting;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.Receipt
{
    public class FormReceiptBarcodeSetupXL : SetupKioskFormBaseXL, Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition, Microsoft.ApplicationBlocks.UIProcess.IKioskActionSettings
    {
        private System.ComponentModel.Container components = null;
        // used for logging
        private LoggingHelper _logger = null;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel retailerPrefixLbl;

        /// <summary>
        /// Uses an "as" cast, so it yields null when Controller is a different type. Only
        /// HandleAction and PromptForVerify check for null; the other methods call through it
        /// directly.
        /// </summary>
        private FormReceiptBarcodeSetup.IController MyController
        {
            get
            {
                return Controller as FormReceiptBarcodeSetup.IController;
            }
        }

        private Velneto.RetailPlatform.Gui.WinForm.ImageButton keypadButton;
        private System.Windows.Forms.TextBox retailerPrefixText;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel enableBarcodeBtn;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel BarcodeAPEXBtn;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel lineItemsButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel orderTotalButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton formatNext;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton formatPrev;
        private System.Windows.Forms.TextBox formatBox;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel productSummaryButton;
        private System.Windows.Forms.TextBox summaryFormatBox;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton summaryNext;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton summaryPrev;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel externalOrderReleaseButton;

        /// <summary>
        /// Filled in KioskViewActivated; its order matches the BF_ constants, so
        /// SelectedFormatIndex indexes it directly.
        /// </summary>
        private string[] Formats;
        /// <summary>
        /// Rebuilt on every setBarcodeStateDependencies call, so both its length and the meaning of
        /// each index can change when the barcode format changes.
        /// </summary>
        private string[] SummaryFormats;
        private int SelectedFormatIndex;
        private int SelectedSummaryFormatIndex;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel IncludeTaxesButton;
        private RadioGroup BarcodeOptions;

        /// <summary>
        /// Positions of each format in Formats; UpdateController, HandleAction and the keypad
        /// handler compare SelectedFormatIndex against these.
        /// </summary>
        private const int BF_UPCA = 0;
        private const int BF_EAN13 = 1;
        private int BF_UCC128 = 2;
        private int BF_ITF = 3;

        /// <summary>
        /// Positions of the QR and Code 128 entries in SummaryFormats, or -1 when that entry is not
        /// listed. Both start at 0 until the first recompute sets them.
        /// </summary>
        private int PS_QR;
        private int PS_CODE128;
        /// <summary>
        /// Stays true through the first setBarcodeStateDependencies call of KioskViewActivated, so
        /// that pass takes the summary choice from the controller rather than from positions not
        /// yet computed.
        /// </summary>
        private bool FirstTime = true;

        public FormReceiptBarcodeSetupXL(ViewSettings viewSettings) : base(viewSettings)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            _logger = new LoggingHelper("FormReceiptBarcodeSetup");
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
            this.retailerPrefixLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.keypadButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.retailerPrefixText = new System.Windows.Forms.TextBox();
            this.enableBarcodeBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.BarcodeAPEXBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.IncludeTaxesButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.lineItemsButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.orderTotalButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.formatNext = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.formatPrev = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.formatBox = new System.Windows.Forms.TextBox();
            this.productSummaryButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.summaryFormatBox = new System.Windows.Forms.TextBox();
            this.summaryNext = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.summaryPrev = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.externalOrderReleaseButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.SuspendLayout();
            // 
            // retailerPrefixLbl
            // 
            this.retailerPrefixLbl.DatabaseKey = "Prefix";
            this.retailerPrefixLbl.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.retailerPrefixLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMain;
            this.retailerPrefixLbl.ForeColor = System.Drawing.Color.White;
            this.retailerPrefixLbl.IdentifierForControl = null;
            this.retailerPrefixLbl.Location = new System.Drawing.Point(595, 172);
            this.retailerPrefixLbl.Name = "retailerPrefixLbl";
            this.retailerPrefixLbl.Size = new System.Drawing.Size(151, 53);
            this.retailerPrefixLbl.StaticContentControl = true;
            this.retailerPrefixLbl.TabIndex = 0;
            this.retailerPrefixLbl.Text = "code128RetailerPrefixLbl";
            this.retailerPrefixLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.retailerPrefixLbl.TextAlignLocked = false;
            this.retailerPrefixLbl.TextColorKey = null;
            this.retailerPrefixLbl.TextDatabaseKey = "Prefix";
            this.retailerPrefixLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMain;
            this.retailerPrefixLbl.TextMargin = 0;
            this.retailerPrefixLbl.TextOpacity = 255;
            this.retailerPrefixLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.retailerPrefixLbl.TextUseParentText = true;
            this.retailerPrefixLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // keypadButton
            // 
            this.keypadButton.DatabaseKey = "Keypad.Button";
            this.keypadButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonTeal;
            this.keypadButton.Hilighted = false;
            this.keypadButton.IdentifierForControl = null;
            this.keypadButton.Location = new System.Drawing.Point(871, 160);
            this.keypadButton.Name = "keypadButton";
            this.keypadButton.SecureLogging = false;
            this.keypadButton.Size = new System.Drawing.Size(89, 79);
            this.keypadButton.StaticContentControl = true;
            this.keypadButton.TabIndex = 5;
            this.keypadButton.TabStop = false;
            this.keypadButton.Text = null;
            this.keypadButton.TextAlignLocked = false;
            this.keypadButton.TextColorKey = null;
            this.keypadButton.TextDatabaseKey = null;
            this.keypadButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonTeal;
            this.keypadButton.TextMargin = 0;
            this.keypadButton.TextOpacity = 255;
            this.keypadButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.keypadButton.TextUseParentText = false;
            this.keypadButton.Trimming = System.Drawing.StringTrimming.Word;
            this.keypadButton.Click += new System.EventHandler(this.keypadButton_Click);
            // 
            // retailerPrefixText
            // 
            this.retailerPrefixText.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.retailerPrefixText.Location = new System.Drawing.Point(764, 186);
            this.retailerPrefixText.Name = "retailerPrefixText";
            this.retailerPrefixText.ReadOnly = true;
            this.retailerPrefixText.Size = new System.Drawing.Size(87, 27);
            this.retailerPrefixText.TabIndex = 0;
            this.retailerPrefixText.Text = "9815";
            // 
            // enableBarcodeBtn
            // 
            this.enableBarcodeBtn.ButtonClickTogglesHighlight = true;
            this.enableBarcodeBtn.ButtonSize = new System.Drawing.Size(61, 61);
            this.enableBarcodeBtn.Checked = false;
            this.enableBarcodeBtn.DatabaseKey = "Common.Checkbox";
            this.enableBarcodeBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMain;
            this.enableBarcodeBtn.Hilighted = false;
            this.enableBarcodeBtn.IdentifierForControl = null;
            this.enableBarcodeBtn.Location = new System.Drawing.Point(131, 89);
            this.enableBarcodeBtn.Name = "enableBarcodeBtn";
            this.enableBarcodeBtn.SecureLogging = false;
            this.enableBarcodeBtn.Size = new System.Drawing.Size(1047, 50);
            this.enableBarcodeBtn.StaticContentControl = true;
            this.enableBarcodeBtn.TabIndex = 24;
            this.enableBarcodeBtn.Text = "imageButtonWithLabel1";
            this.enableBarcodeBtn.TextAlignLocked = false;
            this.enableBarcodeBtn.TextColorKey = null;
            this.enableBarcodeBtn.TextDatabaseKey = "FormReceiptBarcodeSetup.EnableBarcodeLabel";
            this.enableBarcodeBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMain;
            this.enableBarcodeBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.enableBarcodeBtn.TextMargin = 0;
            this.enableBarcodeBtn.TextOpacity = 255;
            this.enableBarcodeBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enableBarcodeBtn.TextUseParentText = false;
            this.enableBarcodeBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.enableBarcodeBtn.UseVisualStyleBackColor = true;
            this.enableBarcodeBtn.Click += new System.EventHandler(this.enableBarcodeBtn_Click);
            // 
            // BarcodeAPEXBtn
            // 
            this.BarcodeAPEXBtn.ButtonClickTogglesHighlight = true;
            this.BarcodeAPEXBtn.ButtonSize = new System.Drawing.Size(61, 61);
            this.BarcodeAPEXBtn.Checked = false;
            this.BarcodeAPEXBtn.DatabaseKey = "Common.Checkbox";
            this.BarcodeAPEXBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMain;
            this.BarcodeAPEXBtn.Hilighted = false;
            this.BarcodeAPEXBtn.IdentifierForControl = null;
            this.BarcodeAPEXBtn.Location = new System.Drawing.Point(195, 402);
            this.BarcodeAPEXBtn.Name = "BarcodeAPEXBtn";
            this.BarcodeAPEXBtn.SecureLogging = false;
            this.BarcodeAPEXBtn.Size = new System.Drawing.Size(983, 80);
            this.BarcodeAPEXBtn.StaticContentControl = true;
            this.BarcodeAPEXBtn.TabIndex = 25;
            this.BarcodeAPEXBtn.Text = "imageButtonWithLabel1";
            this.BarcodeAPEXBtn.TextAlignLocked = false;
            this.BarcodeAPEXBtn.TextColorKey = null;
            this.BarcodeAPEXBtn.TextDatabaseKey = "FormReceiptBarcodeSetupXL.IncludeAPEXItems";
            this.BarcodeAPEXBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMain;
            this.BarcodeAPEXBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.BarcodeAPEXBtn.TextMargin = 0;
            this.BarcodeAPEXBtn.TextOpacity = 255;
            this.BarcodeAPEXBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.BarcodeAPEXBtn.TextUseParentText = false;
            this.BarcodeAPEXBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.BarcodeAPEXBtn.UseVisualStyleBackColor = true;
            // 
            // IncludeTaxesButton
            // 
            this.IncludeTaxesButton.ButtonClickTogglesHighlight = true;
            this.IncludeTaxesButton.ButtonSize = new System.Drawing.Size(61, 61);
            this.IncludeTaxesButton.Checked = false;
            this.IncludeTaxesButton.DatabaseKey = "Common.Checkbox";
            this.IncludeTaxesButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMain;
            this.IncludeTaxesButton.Hilighted = false;
            this.IncludeTaxesButton.IdentifierForControl = null;
            this.IncludeTaxesButton.Location = new System.Drawing.Point(195, 585);
            this.IncludeTaxesButton.Name = "IncludeTaxesButton";
            this.IncludeTaxesButton.SecureLogging = false;
            this.IncludeTaxesButton.Size = new System.Drawing.Size(983, 80);
            this.IncludeTaxesButton.StaticContentControl = true;
            this.IncludeTaxesButton.TabIndex = 26;
            this.IncludeTaxesButton.Text = "imageButtonWithLabel1";
            this.IncludeTaxesButton.TextAlignLocked = false;
            this.IncludeTaxesButton.TextColorKey = null;
            this.IncludeTaxesButton.TextDatabaseKey = "FormReceiptBarcodeSetupXL.IncludeTaxes";
            this.IncludeTaxesButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMain;
            this.IncludeTaxesButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.IncludeTaxesButton.TextMargin = 0;
            this.IncludeTaxesButton.TextOpacity = 255;
            this.IncludeTaxesButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.IncludeTaxesButton.TextUseParentText = false;
            this.IncludeTaxesButton.Trimming = System.Drawing.StringTrimming.Word;
            this.IncludeTaxesButton.UseVisualStyleBackColor = true;
            // 
            // lineItemsButton
            // 
            this.lineItemsButton.ButtonClickTogglesHighlight = true;
            this.lineItemsButton.ButtonSize = new System.Drawing.Size(65, 65);
            this.lineItemsButton.Checked = false;
            this.lineItemsButton.DatabaseKey = "Common.Radio";
            this.lineItemsButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMain;
            this.lineItemsButton.Hilighted = false;
            this.lineItemsButton.IdentifierForControl = null;
            this.lineItemsButton.Location = new System.Drawing.Point(131, 325);
            this.lineItemsButton.Name = "lineItemsButton";
            this.lineItemsButton.SecureLogging = false;
            this.lineItemsButton.Size = new System.Drawing.Size(1047, 50);
            this.lineItemsButton.StaticContentControl = true;
            this.lineItemsButton.TabIndex = 27;
            this.lineItemsButton.Text = "imageButtonWithLabel1";
            this.lineItemsButton.TextAlignLocked = false;
            this.lineItemsButton.TextColorKey = null;
            this.lineItemsButton.TextDatabaseKey = "FormReceiptBarcodeSetupXL.LineItems";
            this.lineItemsButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMain;
            this.lineItemsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.lineItemsButton.TextMargin = 0;
            this.lineItemsButton.TextOpacity = 255;
            this.lineItemsButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lineItemsButton.TextUseParentText = false;
            this.lineItemsButton.Trimming = System.Drawing.StringTrimming.Word;
            this.lineItemsButton.UseVisualStyleBackColor = true;
            // 
            // orderTotalButton
            // 
            this.orderTotalButton.ButtonClickTogglesHighlight = true;
            this.orderTotalButton.ButtonSize = new System.Drawing.Size(65, 65);
            this.orderTotalButton.Checked = false;
            this.orderTotalButton.DatabaseKey = "Common.Radio";
            this.orderTotalButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMain;
            this.orderTotalButton.Hilighted = false;
            this.orderTotalButton.IdentifierForControl = null;
            this.orderTotalButton.Location = new System.Drawing.Point(131, 515);
            this.orderTotalButton.Name = "orderTotalButton";
            this.orderTotalButton.SecureLogging = false;
            this.orderTotalButton.Size = new System.Drawing.Size(1047, 50);
            this.orderTotalButton.StaticContentControl = true;
            this.orderTotalButton.TabIndex = 31;
            this.orderTotalButton.Text = "imageButtonWithLabel1";
            this.orderTotalButton.TextAlignLocked = false;
            this.orderTotalButton.TextColorKey = null;
            this.orderTotalButton.TextDatabaseKey = "FormReceiptBarcodeSetupXL.OrderTotal";
            this.orderTotalButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMain;
            this.orderTotalButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.orderTotalButton.TextMargin = 0;
            this.orderTotalButton.TextOpacity = 255;
            this.orderTotalButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.orderTotalButton.TextUseParentText = false;
            this.orderTotalButton.Trimming = System.Drawing.StringTrimming.Word;
            this.orderTotalButton.UseVisualStyleBackColor = true;
            // 
            // formatNext
            // 
            this.formatNext.DatabaseKey = "Common.SmallArrowDown";
            this.formatNext.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonTeal;
            this.formatNext.Hilighted = false;
            this.formatNext.IdentifierForControl = null;
            this.formatNext.Location = new System.Drawing.Point(195, 202);
            this.formatNext.Name = "formatNext";
            this.formatNext.SecureLogging = false;
            this.formatNext.Size = new System.Drawing.Size(75, 43);
            this.formatNext.StaticContentControl = true;
            this.formatNext.TabIndex = 38;
            this.formatNext.Text = null;
            this.formatNext.TextAlignLocked = false;
            this.formatNext.TextColorKey = null;
            this.formatNext.TextDatabaseKey = null;
            this.formatNext.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonTeal;
            this.formatNext.TextMargin = 0;
            this.formatNext.TextOpacity = 255;
            this.formatNext.TextTrimming = System.Drawing.StringTrimming.Word;
            this.formatNext.TextUseParentText = false;
            this.formatNext.Trimming = System.Drawing.StringTrimming.Word;
            this.formatNext.Click += new System.EventHandler(this.formatNext_Click);
            // 
            // formatPrev
            // 
            this.formatPrev.DatabaseKey = "Common.SmallArrowUp";
            this.formatPrev.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonTeal;
            this.formatPrev.Hilighted = false;
            this.formatPrev.IdentifierForControl = null;
            this.formatPrev.Location = new System.Drawing.Point(195, 153);
            this.formatPrev.Name = "formatPrev";
            this.formatPrev.SecureLogging = false;
            this.formatPrev.Size = new System.Drawing.Size(75, 43);
            this.formatPrev.StaticContentControl = true;
            this.formatPrev.TabIndex = 39;
            this.formatPrev.Text = "imageButton1";
            this.formatPrev.TextAlignLocked = false;
            this.formatPrev.TextColorKey = null;
            this.formatPrev.TextDatabaseKey = null;
            this.formatPrev.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonTeal;
            this.formatPrev.TextMargin = 0;
            this.formatPrev.TextOpacity = 255;
            this.formatPrev.TextTrimming = System.Drawing.StringTrimming.Word;
            this.formatPrev.TextUseParentText = false;
            this.formatPrev.Trimming = System.Drawing.StringTrimming.Word;
            this.formatPrev.Click += new System.EventHandler(this.formatPrev_Click);
            // 
            // formatBox
            // 
            this.formatBox.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.formatBox.Location = new System.Drawing.Point(296, 186);
            this.formatBox.Name = "formatBox";
            this.formatBox.ReadOnly = true;
            this.formatBox.Size = new System.Drawing.Size(242, 27);
            this.formatBox.TabIndex = 40;
            this.formatBox.Text = "UPC-A";
            // 
            // productSummaryButton
            // 
            this.productSummaryButton.ButtonClickTogglesHighlight = true;
            this.productSummaryButton.ButtonSize = new System.Drawing.Size(65, 65);
            this.productSummaryButton.Checked = false;
            this.productSummaryButton.DatabaseKey = "Common.Radio";
            this.productSummaryButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMain;
            this.productSummaryButton.Hilighted = false;
            this.productSummaryButton.IdentifierForControl = null;
            this.productSummaryButton.Location = new System.Drawing.Point(131, 700);
            this.productSummaryButton.Name = "productSummaryButton";
            this.productSummaryButton.SecureLogging = false;
            this.productSummaryButton.Size = new System.Drawing.Size(1047, 50);
            this.productSummaryButton.StaticContentControl = true;
            this.productSummaryButton.TabIndex = 41;
            this.productSummaryButton.Text = "imageButtonWithLabel1";
            this.productSummaryButton.TextAlignLocked = false;
            this.productSummaryButton.TextColorKey = null;
            this.productSummaryButton.TextDatabaseKey = "FormReceiptBarcodeSetupXL.ProductSummary";
            this.productSummaryButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMain;
            this.productSummaryButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.productSummaryButton.TextMargin = 0;
            this.productSummaryButton.TextOpacity = 255;
            this.productSummaryButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.productSummaryButton.TextUseParentText = false;
            this.productSummaryButton.Trimming = System.Drawing.StringTrimming.Word;
            this.productSummaryButton.UseVisualStyleBackColor = true;
            // 
            // summaryFormatBox
            // 
            this.summaryFormatBox.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.summaryFormatBox.Location = new System.Drawing.Point(296, 799);
            this.summaryFormatBox.Name = "summaryFormatBox";
            this.summaryFormatBox.ReadOnly = true;
            this.summaryFormatBox.Size = new System.Drawing.Size(242, 27);
            this.summaryFormatBox.TabIndex = 44;
            this.summaryFormatBox.Text = "Code 128";
            // 
            // summaryNext
            // 
            this.summaryNext.DatabaseKey = "Common.SmallArrowDown";
            this.summaryNext.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonTeal;
            this.summaryNext.Hilighted = false;
            this.summaryNext.IdentifierForControl = null;
            this.summaryNext.Location = new System.Drawing.Point(195, 815);
            this.summaryNext.Name = "summaryNext";
            this.summaryNext.SecureLogging = false;
            this.summaryNext.Size = new System.Drawing.Size(75, 43);
            this.summaryNext.StaticContentControl = true;
            this.summaryNext.TabIndex = 42;
            this.summaryNext.Text = null;
            this.summaryNext.TextAlignLocked = false;
            this.summaryNext.TextColorKey = null;
            this.summaryNext.TextDatabaseKey = null;
            this.summaryNext.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonTeal;
            this.summaryNext.TextMargin = 0;
            this.summaryNext.TextOpacity = 255;
            this.summaryNext.TextTrimming = System.Drawing.StringTrimming.Word;
            this.summaryNext.TextUseParentText = false;
            this.summaryNext.Trimming = System.Drawing.StringTrimming.Word;
            this.summaryNext.Click += new System.EventHandler(this.summaryNext_Click);
            // 
            // summaryPrev
            // 
            this.summaryPrev.DatabaseKey = "Common.SmallArrowUp";
            this.summaryPrev.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonTeal;
            this.summaryPrev.Hilighted = false;
            this.summaryPrev.IdentifierForControl = null;
            this.summaryPrev.Location = new System.Drawing.Point(195, 766);
            this.summaryPrev.Name = "summaryPrev";
            this.summaryPrev.SecureLogging = false;
            this.summaryPrev.Size = new System.Drawing.Size(75, 43);
            this.summaryPrev.StaticContentControl = true;
            this.summaryPrev.TabIndex = 43;
            this.summaryPrev.Text = "imageButton1";
            this.summaryPrev.TextAlignLocked = false;
            this.summaryPrev.TextColorKey = null;
            this.summaryPrev.TextDatabaseKey = null;
            this.summaryPrev.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonTeal;
            this.summaryPrev.TextMargin = 0;
            this.summaryPrev.TextOpacity = 255;
            this.summaryPrev.TextTrimming = System.Drawing.StringTrimming.Word;
            this.summaryPrev.TextUseParentText = false;
            this.summaryPrev.Trimming = System.Drawing.StringTrimming.Word;
            this.summaryPrev.Click += new System.EventHandler(this.summaryPrev_Click);
            // 
            // externalOrderReleaseButton
            // 
            this.externalOrderReleaseButton.ButtonClickTogglesHighlight = true;
            this.externalOrderReleaseButton.ButtonSize = new System.Drawing.Size(65, 65);
            this.externalOrderReleaseButton.Checked = false;
            this.externalOrderReleaseButton.DatabaseKey = "Common.Radio";
            this.externalOrderReleaseButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMain;
            this.externalOrderReleaseButton.Hilighted = false;
            this.externalOrderReleaseButton.IdentifierForControl = null;
            this.externalOrderReleaseButton.Location = new System.Drawing.Point(131, 885);
            this.externalOrderReleaseButton.Name = "externalOrderReleaseButton";
            this.externalOrderReleaseButton.SecureLogging = false;
            this.externalOrderReleaseButton.Size = new System.Drawing.Size(1047, 50);
            this.externalOrderReleaseButton.StaticContentControl = true;
            this.externalOrderReleaseButton.TabIndex = 45;
            this.externalOrderReleaseButton.Text = "imageButtonWithLabel2";
            this.externalOrderReleaseButton.TextAlignLocked = false;
            this.externalOrderReleaseButton.TextColorKey = null;
            this.externalOrderReleaseButton.TextDatabaseKey = "FormReceiptBarcodeSetupXL.ExternalOrderRelease";
            this.externalOrderReleaseButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMain;
            this.externalOrderReleaseButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.externalOrderReleaseButton.TextMargin = 0;
            this.externalOrderReleaseButton.TextOpacity = 255;
            this.externalOrderReleaseButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.externalOrderReleaseButton.TextUseParentText = false;
            this.externalOrderReleaseButton.Trimming = System.Drawing.StringTrimming.Word;
            this.externalOrderReleaseButton.UseVisualStyleBackColor = true;
            // 
            // FormReceiptBarcodeSetupXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.externalOrderReleaseButton);
            this.Controls.Add(this.summaryFormatBox);
            this.Controls.Add(this.summaryNext);
            this.Controls.Add(this.summaryPrev);
            this.Controls.Add(this.productSummaryButton);
            this.Controls.Add(this.formatBox);
            this.Controls.Add(this.formatNext);
            this.Controls.Add(this.formatPrev);
            this.Controls.Add(this.orderTotalButton);
            this.Controls.Add(this.lineItemsButton);
            this.Controls.Add(this.IncludeTaxesButton);
            this.Controls.Add(this.BarcodeAPEXBtn);
            this.Controls.Add(this.enableBarcodeBtn);
            this.Controls.Add(this.retailerPrefixText);
            this.Controls.Add(this.keypadButton);
            this.Controls.Add(this.retailerPrefixLbl);
            this.MessageTextKey = "FormReceiptBarcodeSetup.Message";
            this.Name = "FormReceiptBarcodeSetupXL";
            this.ShowInTaskbar = false;
            this.Text = "FormReceiptBarcodeSetup";
            this.Controls.SetChildIndex(this.retailerPrefixLbl, 0);
            this.Controls.SetChildIndex(this.keypadButton, 0);
            this.Controls.SetChildIndex(this.retailerPrefixText, 0);
            this.Controls.SetChildIndex(this.enableBarcodeBtn, 0);
            this.Controls.SetChildIndex(this.BarcodeAPEXBtn, 0);
            this.Controls.SetChildIndex(this.IncludeTaxesButton, 0);
            this.Controls.SetChildIndex(this.lineItemsButton, 0);
            this.Controls.SetChildIndex(this.orderTotalButton, 0);
            this.Controls.SetChildIndex(this.formatPrev, 0);
            this.Controls.SetChildIndex(this.formatNext, 0);
            this.Controls.SetChildIndex(this.formatBox, 0);
            this.Controls.SetChildIndex(this.productSummaryButton, 0);
            this.Controls.SetChildIndex(this.summaryPrev, 0);
            this.Controls.SetChildIndex(this.summaryNext, 0);
            this.Controls.SetChildIndex(this.summaryFormatBox, 0);
            this.Controls.SetChildIndex(this.externalOrderReleaseButton, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region IKioskViewTransition Members

        public void KioskViewActivated()
        {
            // The controller is told first, before any of its getters below are read.
            this.MyController.EnteringForm();

            // Formats must exist before setBarcodeStateDependencies runs, because that method
            // reads Formats.Length to bound the arrow buttons.
            Formats = new string[] { MediaSupport.Instance.GetTextString("FormReceiptBarcodeSetup.enableUPCLabel"),
                MediaSupport.Instance.GetTextString("FormReceiptBarcodeSetup.enableEAN13Label"),
                MediaSupport.Instance.GetTextString("FormReceiptBarcodeSetup.enableCode128Label"),
                MediaSupport.Instance.GetTextString("FormReceiptBarcodeSetup.enableITFLabel")};

            enableBarcodeBtn.Checked = MyController.getBarcodePrintEnabled();
            // A new group is made on each activation; the Checked values below are assigned before
            // SelectionChanged is subscribed and Initialize is called.
            BarcodeOptions = new RadioGroup(lineItemsButton, orderTotalButton, productSummaryButton, externalOrderReleaseButton);

            externalOrderReleaseButton.Visible = MyController.ShowExternalOrderReleaseButton;
            // Release can only start checked when the controller shows the button.
            externalOrderReleaseButton.Checked = externalOrderReleaseButton.Visible && MyController.ExternalOrderRelease;
            // One radio covers both summary options, so either stored flag checks it.
            productSummaryButton.Checked = this.MyController.Code128SummaryEnabled || this.MyController.QRLineItemsEnabled;
            orderTotalButton.Checked = MyController.getOrderTotalEnabled();
            lineItemsButton.Checked = MyController.getLineItemEnabled();
            BarcodeOptions.SelectionChanged += new EventHandler(BarcodeOptions_SelectionChanged);
            BarcodeOptions.Initialize();

            BarcodeLineAttributes.BarcodeFormat bf = MyController.getBarcodeFormat();

            // CODE128 and UCC128 both map to index 2, so a stored CODE128 is later saved back as
            // UCC128 by UpdateController. Any other format falls back to UPC-A.
            switch (bf)
            {
                case BarcodeLineAttributes.BarcodeFormat.CODE128:
                case BarcodeLineAttributes.BarcodeFormat.UCC128:
                    SelectedFormatIndex = BF_UCC128;
                    break;
                case BarcodeLineAttributes.BarcodeFormat.EAN13:
                    SelectedFormatIndex = BF_EAN13;
                    break;
                case BarcodeLineAttributes.BarcodeFormat.upcA:
                    SelectedFormatIndex = BF_UPCA;
                    break;
                case BarcodeLineAttributes.BarcodeFormat.ITF:
                    SelectedFormatIndex = BF_ITF;
                    break;
                default:
                    SelectedFormatIndex = BF_UPCA;
                    break;
            }
            formatBox.Text = Formats[SelectedFormatIndex];

            // One text box serves both prefixes; the ITF prefix is shown when ITF is enabled, and
            // the UCC128 prefix otherwise.
            if (this.MyController.getITFEnabled())
                retailerPrefixText.Text = MyController.getITFPrefix();
            else
                retailerPrefixText.Text = MyController.getUCC128Prefix();

            BarcodeAPEXBtn.Checked = MyController.getAPEXBarcodeEnabled();
            IncludeTaxesButton.Checked = MyController.getIncludeTaxes();

            // Runs while FirstTime is still true, so the summary selection comes from the
            // controller's flags.
            setBarcodeStateDependencies();
            FirstTime = false;
        }

        private void BarcodeOptions_SelectionChanged(object sender, EventArgs e)
        {
            this.setBarcodeStateDependencies();
        }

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
            get { return "Navigate.Save"; }
        }

        /// <summary>
        /// Copies the screen into the controller before validating, because the validate calls
        /// check the controller's values, not the text box. A bad prefix shows a dialog and returns
        /// before saving and before base.HandleAction. Pricing warnings only inform; saving still
        /// goes ahead.
        /// </summary>
        public override void HandleAction()
        {
            if (this.MyController != null)
            {
                //Do validation checking here
                this.UpdateController();
                MyController.ChangesMadeVerify();

                if (this.SelectedFormatIndex == BF_UCC128)
                {
                    //Test to make sure the prefix is good
                    if (false == MyController.validateUCC128Prefix())
                    {
                        _logger.LogErr("UCC128 barcode prefix is not correct format: " + retailerPrefixText.Text);
                        this.PopUpErrorDialog("FormReceiptBarcodeSetup.InvalidCode128PrefixErrorMessage");
                        return;
                    }
                }
                else if (SelectedFormatIndex == BF_ITF)
                {
                    //Test to make sure the prefix is good
                    if (false == MyController.validateITFPrefix())
                    {
                        _logger.LogErr("UITF barcode prefix is not correct format: " + retailerPrefixText.Text);
                        this.PopUpErrorDialog("FormReceiptBarcodeSetup.InvalidITFPrefixErrorMessage");
                        return;
                    }
                }

                //Check to see if pricing is enabled
                if (this.MyController.IsPricingEnabled() == false && this.SelectedFormatIndex == BF_UCC128)
                {
                    _logger.LogWarn("UCC128 barcode contains pricing information.  Warn user to enable pricing.");
                    this.PopUpErrorDialog("FormReceiptBarcodeSetup.EnablePricingWarnMessage");
                }

                if (this.MyController.IsPricingEnabled() == false && this.SelectedFormatIndex == BF_ITF)
                {
                    if (this.lineItemsButton.Checked == true)
                    {
                        _logger.LogWarn("ITF barcode contains pricing information.  Warn user to enable pricing.");
                        this.PopUpErrorDialog("FormReceiptBarcodeSetup.EnablePricingWarnMessage");
                    }
                }

                this.MyController.SaveAllSettings();
            }
            base.HandleAction();
        }

        /// <summary>
        /// Pushes the current control states first, so edits not yet saved count when deciding
        /// whether to prompt. Returns false when there is no controller.
        /// </summary>
        protected override bool PromptForVerify()
        {
            if (this.MyController != null)
            {
                //Do validation checking here
                this.UpdateController();
                this.MyController.ChangesMadeVerify();
                if (this.MyController.ChangesMade)
                    return true;
                return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// A prefix is written only for the format that uses it, so switching to UPC-A leaves the
        /// stored UCC128 and ITF prefixes as they were. The summary flags compare the selected
        /// index with the current positions. Example: QR at 0, Code 128 at 1, selected 1 and
        /// summary checked gives Code128SummaryEnabled true and QRLineItemsEnabled false.
        /// </summary>
        protected void UpdateController()
        {

            MyController.setBarcodePrintEnabled(enableBarcodeBtn.Checked);
            if (SelectedFormatIndex == BF_UPCA)
                MyController.setBarcodeFormat(BarcodeLineAttributes.BarcodeFormat.upcA);
            else if (SelectedFormatIndex == BF_EAN13)
                MyController.setBarcodeFormat(BarcodeLineAttributes.BarcodeFormat.EAN13);
            else if (SelectedFormatIndex == BF_UCC128)
            {
                MyController.setBarcodeFormat(BarcodeLineAttributes.BarcodeFormat.UCC128);
                MyController.setUCC128Prefix(this.retailerPrefixText.Text);
            }
            else if (SelectedFormatIndex == BF_ITF)
            {
                MyController.setBarcodeFormat(BarcodeLineAttributes.BarcodeFormat.ITF);
                MyController.setITFPrefix(this.retailerPrefixText.Text);
            }

            MyController.setLineItemEnabled(lineItemsButton.Checked);
            MyController.setOrderTotalEnabled(orderTotalButton.Checked);
            MyController.ExternalOrderRelease = externalOrderReleaseButton.Checked;
            this.MyController.Code128SummaryEnabled = this.productSummaryButton.Checked && this.SelectedSummaryFormatIndex == PS_CODE128;
            this.MyController.QRLineItemsEnabled = this.productSummaryButton.Checked && this.SelectedSummaryFormatIndex == PS_QR;
            MyController.setAPEXBarcodeEnabled(this.BarcodeAPEXBtn.Checked);
            MyController.setIncludeTaxes(this.IncludeTaxesButton.Checked);
        }

        public override void HandlePrevious()
        {
            base.HandlePrevious ();
        }

        public override bool HandleStartOver()
        {
            return base.HandleStartOver ();
        }

        /// <summary>
        /// Opens a keypad only for UCC128 or ITF; for other formats keypad stays null and nothing
        /// happens. The ITF case passes an extra 2. The text box changes only when the dialog
        /// returns OK.
        /// </summary>
        private void keypadButton_Click(object sender, EventArgs e)
        {
            BarcodePrefixKeyboardXL keypad = null;

            if (this.SelectedFormatIndex == BF_UCC128)
            {
                keypad = new BarcodePrefixKeyboardXL(retailerPrefixText.Text);
            }
            else if (this.SelectedFormatIndex == BF_ITF)
            {
                keypad = new BarcodePrefixKeyboardXL(retailerPrefixText.Text, 2);
            }

            if ((null != keypad) && (System.Windows.Forms.DialogResult.OK == keypad.ShowDialog()))
            {
                retailerPrefixText.Text = keypad.GetPlainText();
                retailerPrefixText.Update();
            }
        }

        /// <summary>
        /// Every control depends on the enable switch. The arrows are disabled at the ends of the
        /// list, which is what keeps the ++ and -- in the click handlers inside Formats.
        /// </summary>
        private void setBarcodeStateDependencies()
        {
            lineItemsButton.Enabled = enableBarcodeBtn.Checked;
            orderTotalButton.Enabled = enableBarcodeBtn.Checked;
            externalOrderReleaseButton.Enabled = enableBarcodeBtn.Checked;
            formatBox.Enabled = enableBarcodeBtn.Checked;
            formatNext.Enabled = enableBarcodeBtn.Checked && SelectedFormatIndex < this.Formats.Length - 1;
            formatPrev.Enabled = enableBarcodeBtn.Checked && SelectedFormatIndex > 0;

            // The prefix label, box and keypad appear together, only for UCC128 or ITF.
            retailerPrefixText.Visible = enableBarcodeBtn.Checked && (SelectedFormatIndex == BF_UCC128 || SelectedFormatIndex == BF_ITF);
            retailerPrefixLbl.Visible = retailerPrefixText.Visible;
            keypadButton.Visible = retailerPrefixText.Visible;
            keypadButton.Enabled = retailerPrefixText.Visible;

            //Enforce ITF prefix length
            if(retailerPrefixText.Visible && SelectedFormatIndex == BF_ITF && retailerPrefixText.Text.Length > 2)
                retailerPrefixText.Text = retailerPrefixText.Text.Substring(0,2);

            List<string> _summaryFormats = new List<string>();
            // Reads the old selection before the positions are reset. Example: with Code 128
            // previously at 1 and selected index 1, PS_CODE128Setting is true.
            bool PS_CODE128Setting = this.FirstTime ? this.MyController.Code128SummaryEnabled : (this.SelectedSummaryFormatIndex == this.PS_CODE128) && (this.PS_CODE128 >= 0);
            bool PS_QRSetting = this.FirstTime ? this.MyController.QRLineItemsEnabled : (this.SelectedSummaryFormatIndex == this.PS_QR) && (this.PS_QR >= 0);
            // Both positions are cleared so that an entry not added below stays -1.
            this.PS_QR = this.PS_CODE128 = -1;

            // QR is listed first when the controller allows it; Code 128 is added only for UCC128.
            // Example: both allowed with UCC128 gives QR=0 and Code 128=1; moving to EAN-13 leaves
            // only QR=0.
            if (this.MyController.ShowQRLineItemsButton)
            {
                this.PS_QR = _summaryFormats.Count;
                _summaryFormats.Add(MediaSupport.Instance.GetTextString("FormReceiptBarcodeSetup.enableQRLineItemsLabel"));
            }
            if (this.MyController.ShowCode128SummaryButton && (SelectedFormatIndex == BF_UCC128))
            {
                this.PS_CODE128 = _summaryFormats.Count;
                _summaryFormats.Add(MediaSupport.Instance.GetTextString("FormReceiptBarcodeSetup.enableCode128SummaryLabel"));
            }
            this.SummaryFormats = _summaryFormats.ToArray();

            // Code 128 is kept if it is still listed and was chosen; otherwise the QR position is
            // used if QR was chosen, else 0. Example: Code 128 was chosen and the format moves to
            // ITF, so PS_CODE128 is -1; QR was not chosen, so the index becomes 0.
            this.SelectedSummaryFormatIndex =
                (this.SelectedFormatIndex == BF_UCC128) && PS_CODE128Setting && (this.PS_CODE128 > -1) ? this.PS_CODE128 :
                    PS_QRSetting ? this.PS_QR : 0;

            // With an empty list the box keeps its previous text.
            if (this.SummaryFormats.Length > 0 && this.SelectedSummaryFormatIndex >= 0)
            {
                summaryFormatBox.Text = this.SummaryFormats[this.SelectedSummaryFormatIndex];
            }
            // With no summary formats the whole summary row is hidden.
            productSummaryButton.Enabled = enableBarcodeBtn.Checked && this.SummaryFormats.Length > 0;
            productSummaryButton.Visible = this.SummaryFormats.Length > 0;

            this.summaryFormatBox.Visible = productSummaryButton.Visible;
            this.summaryNext.Visible = productSummaryButton.Visible;
            this.summaryPrev.Visible = productSummaryButton.Visible;
            // The summary arrows need the summary radio checked, and they stop at the list ends so
            // that the summary click handlers stay in range.
            this.summaryNext.Enabled = enableBarcodeBtn.Checked && productSummaryButton.Checked && SelectedSummaryFormatIndex < this.SummaryFormats.Length - 1;
            this.summaryPrev.Enabled = enableBarcodeBtn.Checked && productSummaryButton.Checked && SelectedSummaryFormatIndex > 0;
            // APEX items go with line items and taxes with the order total; each is disabled when
            // its radio is not chosen.
            BarcodeAPEXBtn.Enabled = enableBarcodeBtn.Checked && lineItemsButton.Checked;
            IncludeTaxesButton.Enabled = enableBarcodeBtn.Checked && orderTotalButton.Checked;
        }

        /// <summary>
        /// Displays the given message in a modal form to allow the user
        ///     to acknowledge it.
        /// </summary>
        /// <param name="errMessage">Contains the resource name of the message to
        ///     display i.e. "Server.ConnectionError"</param>
        private void PopUpErrorDialog(string errMessage)
        {
            // Blocks until the user acknowledges; errMessage is a resource key, not display text.
            KioskMessageBoxXL messageBox = new KioskMessageBoxXL();
            messageBox.TextColor = Color.White;
            messageBox.LabelDatabaseKeys = "Common.OK";
            messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
            messageBox.MessageDatabaseKey = errMessage;
            messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            messageBox.ShowDialog();
        }

        #endregion

        /// <summary>
        /// The button toggles its own highlight; this only recomputes the dependent controls.
        /// </summary>
        private void enableBarcodeBtn_Click(object sender, System.EventArgs e)
        {
            setBarcodeStateDependencies();
        }

        /// <summary>
        /// Changing the format rebuilds the summary list, because Code 128 is offered only for
        /// UCC128.
        /// </summary>
        private void formatNext_Click(object sender, System.EventArgs e)
        {
            formatBox.Text = Formats[++SelectedFormatIndex];
            setBarcodeStateDependencies();
        }

        private void formatPrev_Click(object sender, System.EventArgs e)
        {
            formatBox.Text = Formats[--SelectedFormatIndex];
            setBarcodeStateDependencies();
        }

        /// <summary>
        /// Stays in bounds because summaryNext is enabled only below the last index; the recompute
        /// that follows may move the index again.
        /// </summary>
        private void summaryNext_Click(object sender, System.EventArgs e)
        {

            summaryFormatBox.Text = this.SummaryFormats[++SelectedSummaryFormatIndex];
            setBarcodeStateDependencies();
        }

        private void summaryPrev_Click(object sender, System.EventArgs e)
        {
            summaryFormatBox.Text = this.SummaryFormats[--SelectedSummaryFormatIndex];
            setBarcodeStateDependencies();
        }
    }
}
