/*
 * A kiosk setup screen for the receipt printer that mirrors printer settings held by the
 * controller into checkbox and radio buttons and writes each toggle straight back to it. On
 * activation it pulls every setting from the controller, sets the buttons and enables or disables
 * the controls that depend on the printer being on. Buttons that open sub-screens save all
 * settings before asking the controller to navigate, and Done saves only while the action is
 * enabled. Receipt errors raised through the controller are posted to the form's thread and shown
 * in a dialog offering retry, optional help and continuing without a receipt. The cached flags are
 * shared by activation, the click handlers and setPrinterStateDependencies, which reads
 * printerEnabled.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.Views.Checkout;
using Velneto.PM.Views.OnlineHelp;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.Receipt
{
    /// <summary>
    /// Setup screen for the receipt printer.
    /// </summary>
    public class FormReceiptSetupXL : SetupKioskFormBaseXL, IKioskViewTransition, INavigationPanelReflectionSettings
    {
        #region Private Data Members

        /// <summary>
        /// Sentinel help slide number returned by GetPopupHelpCode when no code can be read.
        /// </summary>
        private const int NO_ERROR = -999;

        private TransparentLabel storeInfoText;
        private TransparentLabel storeInfoTextLabel;
        private TransparentLabel customInfoText;
        private TransparentLabel customInfoTextLabel;
        private ImageBox horizRule;
        private ImageBox horizRule2;
        private ImageBox receiptTextBox1;
        private ImageBox receiptTextBox2;
        /// <summary>
        /// Local copies of the controller's settings, refreshed in KioskViewActivated and updated
        /// by the click handlers. printBeforePassword starts true until the first activation reads
        /// the real value.
        /// </summary>
        private bool printerEnabled;
        private bool printBeforePassword = true;
        private bool doubleReceiptPrintingEnabled;
        private bool bypassErrorEnabled;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        
        private RetailPlatform.Logging.LoggingHelper _logger = null;

        private ImageButtonWithLabel barcodeInfoBtn;
        private ImageButtonWithLabel testReceiptBtn;
        private ImageButtonWithLabel setupWindowsPrinterBtn;
        private ImageButtonWithLabel customInfoBtn;
        private ImageButtonWithLabel offsiteCustomInfoBtn;
        private ImageButtonWithLabel onsiteCustomInfoBtn;
        private ImageButtonWithLabel enableReceiptBtn;
        private ImageButtonWithLabel beforePasswordBtn;
        private ImageButtonWithLabel afterPasswordBtn;
        private ImageButtonWithLabel printDoubleReceiptBtn;
        private ImageButtonWithLabel bypassErrorReceiptBtn;

        private IMediaSupport _databaseAccessor = MediaSupport.Instance;
        
        #endregion

        #region Delegates
        /// <summary>
        /// Signature used to post DisplayReceiptError to the form's thread from ReceiptError.
        /// </summary>
        public delegate void DisplayReceiptErrorDelegate( string tag );
        #endregion

        #region Controller Properties
        /// <summary>
        /// Null when the injected controller does not implement IController; every handler uses it
        /// without a null check.
        /// </summary>
        private FormReceiptSetup.IController MyController
        {
            get {return this.Controller as FormReceiptSetup.IController;}
        }

        /// <summary>
        /// Concats the MyController (injected as type IController) to include the new added
        /// methods associated to the IController2 interface...
        /// </summary>
        private FormReceiptSetup.IController2 MyController2
        {
            // Unlike MyController, this one is checked for null before use in DisplayReceiptError.
            get { return this.Controller as FormReceiptSetup.IController2; }
        }
        #endregion

        #region Constructor

        public FormReceiptSetupXL( ViewSettings viewSettings ) : base( viewSettings )
        {
            // Required for Win Form Designer support
            InitializeComponent();

            // The logger is created after the designer setup, so the designer code cannot log
            // through it.
            _logger = new LoggingHelper("FormReceiptSetup");
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

        #region Designer Code
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
            this.storeInfoText = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.storeInfoTextLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.customInfoText = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.customInfoTextLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.horizRule = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.horizRule2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.receiptTextBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.receiptTextBox2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.barcodeInfoBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.testReceiptBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.setupWindowsPrinterBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.customInfoBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.offsiteCustomInfoBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.onsiteCustomInfoBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.enableReceiptBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.beforePasswordBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.afterPasswordBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.printDoubleReceiptBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.bypassErrorReceiptBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.SuspendLayout();
            // 
            // storeInfoText
            // 
            this.storeInfoText.DatabaseKey = "";
            this.storeInfoText.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.storeInfoText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.INFORMATION;
            this.storeInfoText.ForeColor = System.Drawing.Color.White;
            this.storeInfoText.IdentifierForControl = null;
            this.storeInfoText.Location = new System.Drawing.Point(127, 207);
            this.storeInfoText.Name = "storeInfoText";
            this.storeInfoText.Size = new System.Drawing.Size(356, 195);
            this.storeInfoText.StaticContentControl = true;
            this.storeInfoText.TabIndex = 0;
            this.storeInfoText.Text = "storeInfoText";
            this.storeInfoText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.storeInfoText.TextAlignLocked = false;
            this.storeInfoText.TextColorKey = "FormReceiptSetup.InfomationText";
            this.storeInfoText.TextDatabaseKey = "";
            this.storeInfoText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.INFORMATION;
            this.storeInfoText.TextMargin = 0;
            this.storeInfoText.TextOpacity = ((byte)(255));
            this.storeInfoText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.storeInfoText.TextUseParentText = true;
            this.storeInfoText.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // storeInfoTextLabel
            // 
            this.storeInfoTextLabel.DatabaseKey = "FormReceiptSetup.StoreInfoTextLabel";
            this.storeInfoTextLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.storeInfoTextLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.INFORMATION;
            this.storeInfoTextLabel.ForeColor = System.Drawing.Color.White;
            this.storeInfoTextLabel.IdentifierForControl = null;
            this.storeInfoTextLabel.Location = new System.Drawing.Point(127, 111);
            this.storeInfoTextLabel.Name = "storeInfoTextLabel";
            this.storeInfoTextLabel.Size = new System.Drawing.Size(356, 84);
            this.storeInfoTextLabel.StaticContentControl = true;
            this.storeInfoTextLabel.TabIndex = 0;
            this.storeInfoTextLabel.Text = "storeInfoTextLabel";
            this.storeInfoTextLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.storeInfoTextLabel.TextAlignLocked = false;
            this.storeInfoTextLabel.TextColorKey = "FormReceiptSetup.InfomationText";
            this.storeInfoTextLabel.TextDatabaseKey = "FormReceiptSetup.StoreInfoTextLabel";
            this.storeInfoTextLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.INFORMATION;
            this.storeInfoTextLabel.TextMargin = 0;
            this.storeInfoTextLabel.TextOpacity = ((byte)(255));
            this.storeInfoTextLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.storeInfoTextLabel.TextUseParentText = true;
            this.storeInfoTextLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // customInfoText
            // 
            this.customInfoText.DatabaseKey = "";
            this.customInfoText.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.customInfoText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.INFORMATION;
            this.customInfoText.ForeColor = System.Drawing.Color.White;
            this.customInfoText.IdentifierForControl = null;
            this.customInfoText.Location = new System.Drawing.Point(127, 604);
            this.customInfoText.Name = "customInfoText";
            this.customInfoText.Size = new System.Drawing.Size(356, 195);
            this.customInfoText.StaticContentControl = true;
            this.customInfoText.TabIndex = 0;
            this.customInfoText.Text = "customInfoText";
            this.customInfoText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.customInfoText.TextAlignLocked = false;
            this.customInfoText.TextColorKey = "FormReceiptSetup.InfomationText";
            this.customInfoText.TextDatabaseKey = "";
            this.customInfoText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.INFORMATION;
            this.customInfoText.TextMargin = 0;
            this.customInfoText.TextOpacity = ((byte)(255));
            this.customInfoText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customInfoText.TextUseParentText = true;
            this.customInfoText.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // customInfoTextLabel
            // 
            this.customInfoTextLabel.DatabaseKey = "FormReceiptSetup.CustomInfoTextLabel";
            this.customInfoTextLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.customInfoTextLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.INFORMATION;
            this.customInfoTextLabel.ForeColor = System.Drawing.Color.White;
            this.customInfoTextLabel.IdentifierForControl = null;
            this.customInfoTextLabel.Location = new System.Drawing.Point(127, 508);
            this.customInfoTextLabel.Name = "customInfoTextLabel";
            this.customInfoTextLabel.Size = new System.Drawing.Size(356, 84);
            this.customInfoTextLabel.StaticContentControl = true;
            this.customInfoTextLabel.TabIndex = 0;
            this.customInfoTextLabel.Text = "customInfoTextLabel";
            this.customInfoTextLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.customInfoTextLabel.TextAlignLocked = false;
            this.customInfoTextLabel.TextColorKey = "FormReceiptSetup.InfomationText";
            this.customInfoTextLabel.TextDatabaseKey = "FormReceiptSetup.CustomInfoTextLabel";
            this.customInfoTextLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.INFORMATION;
            this.customInfoTextLabel.TextMargin = 0;
            this.customInfoTextLabel.TextOpacity = ((byte)(255));
            this.customInfoTextLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customInfoTextLabel.TextUseParentText = true;
            this.customInfoTextLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // horizRule
            // 
            this.horizRule.DatabaseKey = "Setup.HorizontalLine";
            this.horizRule.IdentifierForControl = "Setup.HorizontalLine";
            this.horizRule.Location = new System.Drawing.Point(574, 464);
            this.horizRule.Name = "horizRule";
            this.horizRule.Size = new System.Drawing.Size(600, 3);
            this.horizRule.StaticContentControl = false;
            this.horizRule.TabIndex = 0;
            this.horizRule.TabStop = false;
            // 
            // horizRule2
            // 
            this.horizRule2.DatabaseKey = "Setup.HorizontalLine";
            this.horizRule2.IdentifierForControl = "Setup.HorizontalLine";
            this.horizRule2.Location = new System.Drawing.Point(574, 313);
            this.horizRule2.Name = "horizRule2";
            this.horizRule2.Size = new System.Drawing.Size(600, 3);
            this.horizRule2.StaticContentControl = false;
            this.horizRule2.TabIndex = 0;
            this.horizRule2.TabStop = false;
            // 
            // receiptTextBox1
            // 
            this.receiptTextBox1.DatabaseKey = "FormReceiptSetup.ReceiptTextBox";
            this.receiptTextBox1.IdentifierForControl = "FormReceiptSetup.ReceiptTextBox";
            this.receiptTextBox1.Location = new System.Drawing.Point(106, 94);
            this.receiptTextBox1.Name = "receiptTextBox1";
            this.receiptTextBox1.Size = new System.Drawing.Size(395, 326);
            this.receiptTextBox1.StaticContentControl = false;
            this.receiptTextBox1.TabIndex = 0;
            this.receiptTextBox1.TabStop = false;
            // 
            // receiptTextBox2
            // 
            this.receiptTextBox2.DatabaseKey = "FormReceiptSetup.ReceiptTextBox";
            this.receiptTextBox2.IdentifierForControl = "FormReceiptSetup.ReceiptTextBox";
            this.receiptTextBox2.Location = new System.Drawing.Point(106, 490);
            this.receiptTextBox2.Name = "receiptTextBox2";
            this.receiptTextBox2.Size = new System.Drawing.Size(395, 326);
            this.receiptTextBox2.StaticContentControl = false;
            this.receiptTextBox2.TabIndex = 0;
            this.receiptTextBox2.TabStop = false;
            // 
            // barcodeInfoBtn
            // 
            this.barcodeInfoBtn.ButtonSize = new System.Drawing.Size(79, 79);
            this.barcodeInfoBtn.Checked = false;
            this.barcodeInfoBtn.DatabaseKey = "FormReceiptSetup.BarcodeInfoBtn";
            this.barcodeInfoBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.INFORMATION;
            this.barcodeInfoBtn.Hilighted = false;
            this.barcodeInfoBtn.IdentifierForControl = null;
            this.barcodeInfoBtn.Location = new System.Drawing.Point(578, 490);
            this.barcodeInfoBtn.Name = "barcodeInfoBtn";
            this.barcodeInfoBtn.SecureLogging = false;
            this.barcodeInfoBtn.Size = new System.Drawing.Size(170, 150);
            this.barcodeInfoBtn.StaticContentControl = true;
            this.barcodeInfoBtn.TabIndex = 13;
            this.barcodeInfoBtn.Text = "imageButtonWithLabel1";
            this.barcodeInfoBtn.TextAlignLocked = false;
            this.barcodeInfoBtn.TextColorKey = null;
            this.barcodeInfoBtn.TextDatabaseKey = "FormReceiptSetup.BarcodeInfoLabel";
            this.barcodeInfoBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.INFORMATION;
            this.barcodeInfoBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.barcodeInfoBtn.TextMargin = 0;
            this.barcodeInfoBtn.TextOpacity = ((byte)(255));
            this.barcodeInfoBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.barcodeInfoBtn.TextUseParentText = false;
            this.barcodeInfoBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.barcodeInfoBtn.UseVisualStyleBackColor = true;
            this.barcodeInfoBtn.Click += new System.EventHandler(this.barcodeInfoBtn_Click);
            // 
            // testReceiptBtn
            // 
            this.testReceiptBtn.ButtonSize = new System.Drawing.Size(79, 79);
            this.testReceiptBtn.Checked = false;
            this.testReceiptBtn.DatabaseKey = "FormReceiptSetup.TestReceiptBtn";
            this.testReceiptBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.INFORMATION;
            this.testReceiptBtn.Hilighted = false;
            this.testReceiptBtn.IdentifierForControl = null;
            this.testReceiptBtn.Location = new System.Drawing.Point(785, 490);
            this.testReceiptBtn.Name = "testReceiptBtn";
            this.testReceiptBtn.SecureLogging = false;
            this.testReceiptBtn.Size = new System.Drawing.Size(170, 150);
            this.testReceiptBtn.StaticContentControl = true;
            this.testReceiptBtn.TabIndex = 14;
            this.testReceiptBtn.Text = "imageButtonWithLabel1";
            this.testReceiptBtn.TextAlignLocked = false;
            this.testReceiptBtn.TextColorKey = null;
            this.testReceiptBtn.TextDatabaseKey = "FormReceiptSetup.TestReceiptLabel";
            this.testReceiptBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.INFORMATION;
            this.testReceiptBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.testReceiptBtn.TextMargin = 0;
            this.testReceiptBtn.TextOpacity = ((byte)(255));
            this.testReceiptBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.testReceiptBtn.TextUseParentText = false;
            this.testReceiptBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.testReceiptBtn.UseVisualStyleBackColor = true;
            this.testReceiptBtn.Click += new System.EventHandler(this.testReceiptBtn_Click);
            // 
            // setupWindowsPrinterBtn
            // 
            this.setupWindowsPrinterBtn.ButtonSize = new System.Drawing.Size(79, 79);
            this.setupWindowsPrinterBtn.Checked = false;
            this.setupWindowsPrinterBtn.DatabaseKey = "FormReceiptSetup.SetupWindowsReceiptBtn";
            this.setupWindowsPrinterBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.INFORMATION;
            this.setupWindowsPrinterBtn.Hilighted = false;
            this.setupWindowsPrinterBtn.IdentifierForControl = null;
            this.setupWindowsPrinterBtn.Location = new System.Drawing.Point(992, 490);
            this.setupWindowsPrinterBtn.Name = "setupWindowsPrinterBtn";
            this.setupWindowsPrinterBtn.SecureLogging = false;
            this.setupWindowsPrinterBtn.Size = new System.Drawing.Size(170, 150);
            this.setupWindowsPrinterBtn.StaticContentControl = true;
            this.setupWindowsPrinterBtn.TabIndex = 15;
            this.setupWindowsPrinterBtn.Text = "imageButtonWithLabel1";
            this.setupWindowsPrinterBtn.TextAlignLocked = false;
            this.setupWindowsPrinterBtn.TextColorKey = null;
            this.setupWindowsPrinterBtn.TextDatabaseKey = "FormReceiptSetup.WindowsPrinterSetupLabel";
            this.setupWindowsPrinterBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.INFORMATION;
            this.setupWindowsPrinterBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.setupWindowsPrinterBtn.TextMargin = 0;
            this.setupWindowsPrinterBtn.TextOpacity = ((byte)(255));
            this.setupWindowsPrinterBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.setupWindowsPrinterBtn.TextUseParentText = false;
            this.setupWindowsPrinterBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.setupWindowsPrinterBtn.UseVisualStyleBackColor = true;
            this.setupWindowsPrinterBtn.Click += new System.EventHandler(this.setupWindowsPrinterBtn_Click);
            // 
            // customInfoBtn
            // 
            this.customInfoBtn.ButtonSize = new System.Drawing.Size(79, 79);
            this.customInfoBtn.Checked = false;
            this.customInfoBtn.DatabaseKey = "TED.Button";
            this.customInfoBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.INFORMATION;
            this.customInfoBtn.Hilighted = false;
            this.customInfoBtn.IdentifierForControl = null;
            this.customInfoBtn.Location = new System.Drawing.Point(578, 686);
            this.customInfoBtn.Name = "customInfoBtn";
            this.customInfoBtn.SecureLogging = false;
            this.customInfoBtn.Size = new System.Drawing.Size(170, 150);
            this.customInfoBtn.StaticContentControl = true;
            this.customInfoBtn.TabIndex = 16;
            this.customInfoBtn.Text = "imageButtonWithLabel1";
            this.customInfoBtn.TextAlignLocked = false;
            this.customInfoBtn.TextColorKey = null;
            this.customInfoBtn.TextDatabaseKey = "FormReceiptSetup.CustomInfoLabel";
            this.customInfoBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.INFORMATION;
            this.customInfoBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.customInfoBtn.TextMargin = 0;
            this.customInfoBtn.TextOpacity = ((byte)(255));
            this.customInfoBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customInfoBtn.TextUseParentText = false;
            this.customInfoBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.customInfoBtn.UseVisualStyleBackColor = true;
            this.customInfoBtn.Click += new System.EventHandler(this.customInfoBtn_Click);
            // 
            // offsiteCustomInfoBtn
            // 
            this.offsiteCustomInfoBtn.ButtonSize = new System.Drawing.Size(79, 79);
            this.offsiteCustomInfoBtn.Checked = false;
            this.offsiteCustomInfoBtn.DatabaseKey = "TED.Button";
            this.offsiteCustomInfoBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.INFORMATION;
            this.offsiteCustomInfoBtn.Hilighted = false;
            this.offsiteCustomInfoBtn.IdentifierForControl = null;
            this.offsiteCustomInfoBtn.Location = new System.Drawing.Point(785, 686);
            this.offsiteCustomInfoBtn.Name = "offsiteCustomInfoBtn";
            this.offsiteCustomInfoBtn.SecureLogging = false;
            this.offsiteCustomInfoBtn.Size = new System.Drawing.Size(170, 150);
            this.offsiteCustomInfoBtn.StaticContentControl = true;
            this.offsiteCustomInfoBtn.TabIndex = 17;
            this.offsiteCustomInfoBtn.Text = "imageButtonWithLabel1";
            this.offsiteCustomInfoBtn.TextAlignLocked = false;
            this.offsiteCustomInfoBtn.TextColorKey = null;
            this.offsiteCustomInfoBtn.TextDatabaseKey = "FormReceiptSetup.CustomInfoOffsiteLabel";
            this.offsiteCustomInfoBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.INFORMATION;
            this.offsiteCustomInfoBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.offsiteCustomInfoBtn.TextMargin = 0;
            this.offsiteCustomInfoBtn.TextOpacity = ((byte)(255));
            this.offsiteCustomInfoBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.offsiteCustomInfoBtn.TextUseParentText = false;
            this.offsiteCustomInfoBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.offsiteCustomInfoBtn.UseVisualStyleBackColor = true;
            this.offsiteCustomInfoBtn.Click += new System.EventHandler(this.offsiteCustomInfoBtn_Click);
            // 
            // onsiteCustomInfoBtn
            // 
            this.onsiteCustomInfoBtn.ButtonSize = new System.Drawing.Size(79, 79);
            this.onsiteCustomInfoBtn.Checked = false;
            this.onsiteCustomInfoBtn.DatabaseKey = "TED.Button";
            this.onsiteCustomInfoBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.INFORMATION;
            this.onsiteCustomInfoBtn.Hilighted = false;
            this.onsiteCustomInfoBtn.IdentifierForControl = null;
            this.onsiteCustomInfoBtn.Location = new System.Drawing.Point(992, 686);
            this.onsiteCustomInfoBtn.Name = "onsiteCustomInfoBtn";
            this.onsiteCustomInfoBtn.SecureLogging = false;
            this.onsiteCustomInfoBtn.Size = new System.Drawing.Size(170, 150);
            this.onsiteCustomInfoBtn.StaticContentControl = true;
            this.onsiteCustomInfoBtn.TabIndex = 18;
            this.onsiteCustomInfoBtn.Text = "imageButtonWithLabel1";
            this.onsiteCustomInfoBtn.TextAlignLocked = false;
            this.onsiteCustomInfoBtn.TextColorKey = null;
            this.onsiteCustomInfoBtn.TextDatabaseKey = "FormReceiptSetup.CustomInfoOnsiteLabel";
            this.onsiteCustomInfoBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.INFORMATION;
            this.onsiteCustomInfoBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.onsiteCustomInfoBtn.TextMargin = 0;
            this.onsiteCustomInfoBtn.TextOpacity = ((byte)(255));
            this.onsiteCustomInfoBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.onsiteCustomInfoBtn.TextUseParentText = false;
            this.onsiteCustomInfoBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.onsiteCustomInfoBtn.UseVisualStyleBackColor = true;
            this.onsiteCustomInfoBtn.Click += new System.EventHandler(this.onsiteCustomInfoBtn_Click);
            // 
            // enableReceiptBtn
            // 
            this.enableReceiptBtn.ButtonClickTogglesHighlight = true;
            this.enableReceiptBtn.ButtonSize = new System.Drawing.Size(61, 61);
            this.enableReceiptBtn.Checked = false;
            this.enableReceiptBtn.DatabaseKey = "Common.Checkbox";
            this.enableReceiptBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.INFORMATION;
            this.enableReceiptBtn.Hilighted = false;
            this.enableReceiptBtn.IdentifierForControl = null;
            this.enableReceiptBtn.Location = new System.Drawing.Point(574, 96);
            this.enableReceiptBtn.Name = "enableReceiptBtn";
            this.enableReceiptBtn.SecureLogging = false;
            this.enableReceiptBtn.Size = new System.Drawing.Size(407, 50);
            this.enableReceiptBtn.StaticContentControl = true;
            this.enableReceiptBtn.TabIndex = 19;
            this.enableReceiptBtn.Text = "imageButtonWithLabel1";
            this.enableReceiptBtn.TextAlignLocked = false;
            this.enableReceiptBtn.TextColorKey = null;
            this.enableReceiptBtn.TextDatabaseKey = "FormReceiptSetup.EnableReceiptLabel";
            this.enableReceiptBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.INFORMATION;
            this.enableReceiptBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.enableReceiptBtn.TextMargin = 0;
            this.enableReceiptBtn.TextOpacity = ((byte)(255));
            this.enableReceiptBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enableReceiptBtn.TextUseParentText = false;
            this.enableReceiptBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.enableReceiptBtn.UseVisualStyleBackColor = true;
            this.enableReceiptBtn.Click += new System.EventHandler(this.enableReceiptBtn_Click);
            // 
            // beforePasswordBtn
            // 
            this.beforePasswordBtn.ButtonClickTogglesHighlight = true;
            this.beforePasswordBtn.ButtonSize = new System.Drawing.Size(65, 65);
            this.beforePasswordBtn.Checked = false;
            this.beforePasswordBtn.DatabaseKey = "Common.Radio";
            this.beforePasswordBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.INFORMATION;
            this.beforePasswordBtn.Hilighted = false;
            this.beforePasswordBtn.IdentifierForControl = null;
            this.beforePasswordBtn.Location = new System.Drawing.Point(633, 164);
            this.beforePasswordBtn.Name = "beforePasswordBtn";
            this.beforePasswordBtn.SecureLogging = false;
            this.beforePasswordBtn.Size = new System.Drawing.Size(407, 50);
            this.beforePasswordBtn.StaticContentControl = true;
            this.beforePasswordBtn.TabIndex = 20;
            this.beforePasswordBtn.Text = "imageButtonWithLabel1";
            this.beforePasswordBtn.TextAlignLocked = false;
            this.beforePasswordBtn.TextColorKey = null;
            this.beforePasswordBtn.TextDatabaseKey = "FormReceiptSetup.BeforePasswordLabel";
            this.beforePasswordBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.INFORMATION;
            this.beforePasswordBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.beforePasswordBtn.TextMargin = 0;
            this.beforePasswordBtn.TextOpacity = ((byte)(255));
            this.beforePasswordBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.beforePasswordBtn.TextUseParentText = false;
            this.beforePasswordBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.beforePasswordBtn.UseVisualStyleBackColor = true;
            this.beforePasswordBtn.Click += new System.EventHandler(this.beforePasswordBtn_Click);
            // 
            // afterPasswordBtn
            // 
            this.afterPasswordBtn.ButtonClickTogglesHighlight = true;
            this.afterPasswordBtn.ButtonSize = new System.Drawing.Size(65, 65);
            this.afterPasswordBtn.Checked = false;
            this.afterPasswordBtn.DatabaseKey = "Common.Radio";
            this.afterPasswordBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.INFORMATION;
            this.afterPasswordBtn.Hilighted = false;
            this.afterPasswordBtn.IdentifierForControl = null;
            this.afterPasswordBtn.Location = new System.Drawing.Point(633, 237);
            this.afterPasswordBtn.Name = "afterPasswordBtn";
            this.afterPasswordBtn.SecureLogging = false;
            this.afterPasswordBtn.Size = new System.Drawing.Size(407, 50);
            this.afterPasswordBtn.StaticContentControl = true;
            this.afterPasswordBtn.TabIndex = 21;
            this.afterPasswordBtn.Text = "imageButtonWithLabel1";
            this.afterPasswordBtn.TextAlignLocked = false;
            this.afterPasswordBtn.TextColorKey = null;
            this.afterPasswordBtn.TextDatabaseKey = "FormReceiptSetup.AfterPasswordLabel";
            this.afterPasswordBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.INFORMATION;
            this.afterPasswordBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.afterPasswordBtn.TextMargin = 0;
            this.afterPasswordBtn.TextOpacity = ((byte)(255));
            this.afterPasswordBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.afterPasswordBtn.TextUseParentText = false;
            this.afterPasswordBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.afterPasswordBtn.UseVisualStyleBackColor = true;
            this.afterPasswordBtn.Click += new System.EventHandler(this.afterPasswordBtn_Click);
            // 
            // printDoubleReceiptBtn
            // 
            this.printDoubleReceiptBtn.ButtonClickTogglesHighlight = true;
            this.printDoubleReceiptBtn.ButtonSize = new System.Drawing.Size(61, 61);
            this.printDoubleReceiptBtn.Checked = false;
            this.printDoubleReceiptBtn.DatabaseKey = "Common.Checkbox";
            this.printDoubleReceiptBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.INFORMATION;
            this.printDoubleReceiptBtn.Hilighted = false;
            this.printDoubleReceiptBtn.IdentifierForControl = null;
            this.printDoubleReceiptBtn.Location = new System.Drawing.Point(578, 322);
            this.printDoubleReceiptBtn.Name = "printDoubleReceiptBtn";
            this.printDoubleReceiptBtn.SecureLogging = false;
            this.printDoubleReceiptBtn.Size = new System.Drawing.Size(407, 50);
            this.printDoubleReceiptBtn.StaticContentControl = true;
            this.printDoubleReceiptBtn.TabIndex = 22;
            this.printDoubleReceiptBtn.Text = "imageButtonWithLabel1";
            this.printDoubleReceiptBtn.TextAlignLocked = false;
            this.printDoubleReceiptBtn.TextColorKey = null;
            this.printDoubleReceiptBtn.TextDatabaseKey = "FormReceiptSetup.PrintDoubleReceiptLabel";
            this.printDoubleReceiptBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.INFORMATION;
            this.printDoubleReceiptBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.printDoubleReceiptBtn.TextMargin = 0;
            this.printDoubleReceiptBtn.TextOpacity = ((byte)(255));
            this.printDoubleReceiptBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.printDoubleReceiptBtn.TextUseParentText = false;
            this.printDoubleReceiptBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.printDoubleReceiptBtn.UseVisualStyleBackColor = true;
            this.printDoubleReceiptBtn.Click += new System.EventHandler(this.printDoubleReceiptBtn_Click);
            // 
            // bypassErrorReceiptBtn
            // 
            this.bypassErrorReceiptBtn.ButtonClickTogglesHighlight = true;
            this.bypassErrorReceiptBtn.ButtonSize = new System.Drawing.Size(61, 61);
            this.bypassErrorReceiptBtn.Checked = false;
            this.bypassErrorReceiptBtn.DatabaseKey = "Common.Checkbox";
            this.bypassErrorReceiptBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.INFORMATION;
            this.bypassErrorReceiptBtn.Hilighted = false;
            this.bypassErrorReceiptBtn.IdentifierForControl = null;
            this.bypassErrorReceiptBtn.Location = new System.Drawing.Point(578, 398);
            this.bypassErrorReceiptBtn.Name = "bypassErrorReceiptBtn";
            this.bypassErrorReceiptBtn.SecureLogging = false;
            this.bypassErrorReceiptBtn.Size = new System.Drawing.Size(407, 50);
            this.bypassErrorReceiptBtn.StaticContentControl = true;
            this.bypassErrorReceiptBtn.TabIndex = 23;
            this.bypassErrorReceiptBtn.Text = "imageButtonWithLabel1";
            this.bypassErrorReceiptBtn.TextAlignLocked = false;
            this.bypassErrorReceiptBtn.TextColorKey = null;
            this.bypassErrorReceiptBtn.TextDatabaseKey = "FormReceiptSetup.BypassErrorLabel";
            this.bypassErrorReceiptBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.INFORMATION;
            this.bypassErrorReceiptBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.bypassErrorReceiptBtn.TextMargin = 0;
            this.bypassErrorReceiptBtn.TextOpacity = ((byte)(255));
            this.bypassErrorReceiptBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.bypassErrorReceiptBtn.TextUseParentText = false;
            this.bypassErrorReceiptBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.bypassErrorReceiptBtn.UseVisualStyleBackColor = true;
            this.bypassErrorReceiptBtn.Click += new System.EventHandler(this.bypassErrorReceiptBtn_Click);
            // 
            // FormReceiptSetupXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.bypassErrorReceiptBtn);
            this.Controls.Add(this.printDoubleReceiptBtn);
            this.Controls.Add(this.afterPasswordBtn);
            this.Controls.Add(this.beforePasswordBtn);
            this.Controls.Add(this.enableReceiptBtn);
            this.Controls.Add(this.onsiteCustomInfoBtn);
            this.Controls.Add(this.offsiteCustomInfoBtn);
            this.Controls.Add(this.customInfoBtn);
            this.Controls.Add(this.setupWindowsPrinterBtn);
            this.Controls.Add(this.testReceiptBtn);
            this.Controls.Add(this.barcodeInfoBtn);
            this.Controls.Add(this.customInfoText);
            this.Controls.Add(this.storeInfoText);
            this.Controls.Add(this.customInfoTextLabel);
            this.Controls.Add(this.storeInfoTextLabel);
            this.Controls.Add(this.receiptTextBox2);
            this.Controls.Add(this.receiptTextBox1);
            this.Controls.Add(this.horizRule2);
            this.Controls.Add(this.horizRule);
            this.Controls.SetChildIndex(this.horizRule, 0);
            this.Controls.SetChildIndex(this.horizRule2, 0);
            this.Controls.SetChildIndex(this.receiptTextBox1, 0);
            this.Controls.SetChildIndex(this.receiptTextBox2, 0);
            this.Controls.SetChildIndex(this.storeInfoTextLabel, 0);
            this.Controls.SetChildIndex(this.customInfoTextLabel, 0);
            this.Controls.SetChildIndex(this.storeInfoText, 0);
            this.Controls.SetChildIndex(this.customInfoText, 0);
            this.Controls.SetChildIndex(this.barcodeInfoBtn, 0);
            this.Controls.SetChildIndex(this.testReceiptBtn, 0);
            this.Controls.SetChildIndex(this.setupWindowsPrinterBtn, 0);
            this.Controls.SetChildIndex(this.customInfoBtn, 0);
            this.Controls.SetChildIndex(this.offsiteCustomInfoBtn, 0);
            this.Controls.SetChildIndex(this.onsiteCustomInfoBtn, 0);
            this.Controls.SetChildIndex(this.enableReceiptBtn, 0);
            this.Controls.SetChildIndex(this.beforePasswordBtn, 0);
            this.Controls.SetChildIndex(this.afterPasswordBtn, 0);
            this.Controls.SetChildIndex(this.printDoubleReceiptBtn, 0);
            this.Controls.SetChildIndex(this.bypassErrorReceiptBtn, 0);
            this.MessageTextKey = "FormReceiptSetup.Message";
            this.Name = "FormReceiptSetupXL";
            this.ShowInTaskbar = false;
            this.Text = "FormReceiptSetup";
            this.ResumeLayout(false);

        }

        #endregion
        #endregion Designer Code

        #region IKioskViewTransition Implementation

        /// <summary>
        /// EnteringForm runs before any setting is read, then the flags are copied from the
        /// controller and pushed into the buttons.
        /// </summary>
        public void KioskViewActivated()
        {
            this.MyController.EnteringForm();

            printerEnabled = this.MyController.PrinterEnabled;
            printBeforePassword = this.MyController.PrintBeforePasswordEnabled;
            doubleReceiptPrintingEnabled = this.MyController.DoubleReceiptEnabled;
            bypassErrorEnabled = this.MyController.BypassErrorEnabled;
            // The two info labels show content looked up by key, so the controller's values are
            // assigned as keys rather than as literal text.
            storeInfoText.DatabaseKey = this.MyController.RetailInfo;
            customInfoText.DatabaseKey = this.MyController.CustomText;
            enableReceiptBtn.Checked = printerEnabled;
            beforePasswordBtn.Checked = printBeforePassword;
            // The before and after password buttons are always set as opposites, so exactly one of
            // the pair shows as selected.
            afterPasswordBtn.Checked = !printBeforePassword;
            printDoubleReceiptBtn.Checked = doubleReceiptPrintingEnabled;
            bypassErrorReceiptBtn.Checked = bypassErrorEnabled;

            // Windows sub-menu button visibilty
            setupWindowsPrinterBtn.Visible = this.MyController.WindowsPrinterEnabled;
            offsiteCustomInfoBtn.Visible = this.MyController.CustomInfoOffsiteEnabled;
            onsiteCustomInfoBtn.Visible = this.MyController.CustomInfoOnsiteEnabled;
            // This call must follow the assignment of printerEnabled above, because it reads that
            // field.
            setPrinterStateDependencies();
            
            // The handler is removed before it is added so that repeated activations leave a
            // single subscription. Removing a delegate that is not subscribed does nothing.
            this.MyController.ReceiptError -= new ReceiptError_Handler(ReceiptError);
            this.MyController.ReceiptError += new ReceiptError_Handler(ReceiptError);
        }

        #endregion

        #region KioskFormBase Implementation

        /// <summary>
        /// When the action becomes enabled, the barcode button's visibility is refreshed and custom
        /// info is enabled. When it is disabled, only custom info is disabled, and barcode
        /// visibility stays as it was.
        /// </summary>
        public override void KioskViewUpdateActionEnabled()
        {
            base.KioskViewUpdateActionEnabled();
            
            if ( ActionEnabled )
            {
                this.barcodeInfoBtn.Visible = this.MyController.BarcodeSetupEnabled;
                this.customInfoBtn.Enabled = true;
            }
            else
            {
                this.customInfoBtn.Enabled = false;
            }
        }

        public override void HandleAction()
        {
            base.HandleAction();
        }
        
        /// <summary>
        /// Picks the image key for the Done button, so it shows a disabled look while the action is
        /// off.
        /// </summary>
        public override string PreviousBtnKey
        {
            get 
            {
                if ( ActionEnabled )
                    return "Dialog.Button.OK";
                else
                    return "CMS.DisabledSmallDone";
            }
        }

        public override string PreviousTextKey
        {
            get {return "Navigate.Done";}
        }

        /// <summary>
        /// Settings are saved only when Done is usable, and the base navigation follows the save.
        /// </summary>
        public override void HandlePrevious()
        {
            if (this.ActionEnabled)
            {
                this.MyController.SaveAllSettings();
            
                base.HandlePrevious();
            }
            // no else, ignore clicks if button stil disabled...
        }

        public override bool HandleStartOver()
        {
            return base.HandleStartOver();
        }

        public string PreviousReflectionKey
        {
            get {return "Common.SmallYellowReflection";}
        }
        
        public string ActionReflectionKey
        {
            get {return null;}
        }

        public string StartOverReflectionKey
        {
            get {return null;}
        }

        /// <summary>
        /// Asks for verification exactly when the controller reports unsaved changes.
        /// </summary>
        protected override bool PromptForVerify()
        {
            if (this.MyController.ChangesMade)
                return true;
            else
                return false;
        }

        /// <summary>
        /// BeginInvoke posts DisplayReceiptError to the thread that owns the form and returns
        /// without waiting, so the error source is not blocked by the modal dialog.
        /// </summary>
        protected virtual void ReceiptError( string tag )
        {
            DisplayReceiptErrorDelegate func = new DisplayReceiptErrorDelegate(DisplayReceiptError);
            this.BeginInvoke(func, new object[] {tag});

        }

        /// <summary>
        /// Button indexes matter here. By default Retry is 0 and continue is 1. When help exists
        /// for the error, a help button is inserted at 1 and continue moves to 2. The loop shows
        /// the dialog again only after the help popup has been shown.
        /// </summary>
        protected void DisplayReceiptError( string tag )
        {
            KioskMessageBoxXL dlg = new KioskMessageBoxXL();

            dlg.ButtonDatabaseKeys = "CheckoutDialog.Button.Retry,Dialog.Button.OK";
            dlg.LabelDatabaseKeys = "Common.Retry,ReceiptErrorDialog.ContinueWithoutReceipt";
            dlg.AutoDismissButtonIndex = 0;
            dlg.AutoDismissSeconds = 0;
            dlg.MessageDatabaseKey = tag;
            dlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
            dlg.TopMost = true;
            bool bshowHelp = false;
            string modulename = "";
            object[] parms = new object[3] { null, NO_ERROR, null };
            bool finalresult = false;
            // The error tag is mapped to an alarm string, which is then parsed into a help slide
            // number. A parse failure yields NO_ERROR.
            int helpSlideNumber = GetPopupHelpCode(Velneto.PM.Views.Checkout.ReceiptErrorAlarmMapper.MapToAlarm(tag, out finalresult));

            // look up the help table name and check whether help exists for this error
            if (this.MyController2 != null)
            {
                modulename = this.MyController2.GetHelpTableName();
                // The help button is added only when a help table name exists and HelpSupport
                // reports help for that slide.
                if (!string.IsNullOrEmpty(modulename) && modulename.Length > 0 && HelpSupport.Instance.isHelpAvailable(modulename, helpSlideNumber))
                {
                    bshowHelp = true;
                    parms[0] = modulename;
                    parms[1] = helpSlideNumber;

                    dlg.ButtonDatabaseKeys = "CheckoutDialog.Button.Retry,Common.SmallHelp,Dialog.Button.OK";
                    dlg.LabelDatabaseKeys = "Common.Retry,OmFed.ShowMeHow,ReceiptErrorDialog.ContinueWithoutReceipt";
                }
            }
            do
            {
                dlg.ShowDialog();
                if (dlg.ButtonPressed == 0)
                {
                    // Retry queues a sample print on the UI thread. For an EventHandler,
                    // BeginInvoke supplies the control and EventArgs.Empty. Clearing bshowHelp
                    // makes the while test fail, so continue ends the loop.
                    this.BeginInvoke(new EventHandler(testReceiptBtn_Click));
                    bshowHelp = false;
                    continue;
                }
                else
                {
                    // Index 1 means help only when the help button was added. Without it, index 1
                    // is continue, which ends the loop.
                    if (bshowHelp && dlg.ButtonPressed == 1)
                    {
                        try
                        {
                            PopUpHelpXL helpView = new PopUpHelpXL(modulename != null ? modulename : "", helpSlideNumber, new string[0]);
                            // The popup is owned by the still-open dialog. After the popup closes,
                            // the loop shows the dialog again.
                            helpView.ShowDialog(dlg);
                            helpView.Dispose();
                            helpView = null;
                        }
                        catch (Exception ex)
                        {
                            _logger.LogDebug(string.Format("DisplayReceiptError : Unable to retreive popup help for {0}.", tag));
                            bshowHelp = false;
                        }
                    }
                    else
                    {
                        bshowHelp = false;
                    }
                }
            } while (bshowHelp);

            dlg.Dispose();
        }

        /// <summary>
        /// Get the popup help code from the backend as a string, convert it and
        /// return the integer equivalent of the error code.
        /// </summary>
        private int GetPopupHelpCode(string ec)
        {
            // Examples: "E-12" has a dash at index 1, so "12" is converted to 12. "42" becomes 42.
            // "-5" has its dash at index 0, so the whole string converts to -5. "", "abc" and
            // "A-1-2" throw in the conversion and give NO_ERROR with a warning. Null gives
            // NO_ERROR without logging.
            int retVal = NO_ERROR;
            if (ec == null)
            {
                return retVal;
            }
            try
            {
                if ((ec != null) && (ec.Length > 0) && ec.IndexOf('-') > 0)
                {
                    
                    //parse string for error code
                    string helpcode = ec.Substring(ec.IndexOf("-") + 1);
                    retVal = System.Convert.ToInt32(helpcode);
                }
                else
                {
                    retVal = System.Convert.ToInt32(ec);
                }
            }
            catch (Exception e)
            {
                retVal = NO_ERROR;
                _logger.LogWarn("Exception getting help code for receipt printer device:(" + ec +
                                ") Returning no help.:" + e.ToString());
            }
            return retVal;
        }

        #endregion

        #region Utility Methods

        /// <summary>
        /// The button's Checked state becomes the new setting. Dependent controls are updated
        /// before the controller is told.
        /// </summary>
        private void enableReceiptBtn_Click(object sender, System.EventArgs e)
        {
            _logger.LogInfo("FormReceiptSetup : enableReceiptBtn clicked.");
            printerEnabled = enableReceiptBtn.Checked;
            setPrinterStateDependencies();
            this.MyController.PrinterEnabled = printerEnabled;
        }

        /// <summary>
        /// Stores the checkbox state locally and on the controller. It has no dependent controls.
        /// </summary>
        private void printDoubleReceiptBtn_Click(object sender, System.EventArgs e)
        {
            _logger.LogInfo("FormReceiptSetup : printDoubleReceiptBtn clicked.");
            doubleReceiptPrintingEnabled = printDoubleReceiptBtn.Checked;
            this.MyController.DoubleReceiptEnabled = doubleReceiptPrintingEnabled;
        }

        /// <summary>
        /// Same pattern as the double receipt checkbox.
        /// </summary>
        private void bypassErrorReceiptBtn_Click(object sender, System.EventArgs e)
        {
            _logger.LogInfo("FormReceiptSetup : bypassErrorReceiptBtn clicked.");
            bypassErrorEnabled = bypassErrorReceiptBtn.Checked;
            this.MyController.BypassErrorEnabled = bypassErrorEnabled;
        }

        /// <summary>
        /// Saves first, so pending changes are kept when the controller moves to another screen.
        /// </summary>
        private void barcodeInfoBtn_Click(object sender, System.EventArgs e)
        {
            _logger.LogInfo("FormReceiptSetup.BarcodeInfoBtn clicked.");
            this.MyController.SaveAllSettings();
            this.MyController.NavigateToBarcodeSetup();
        }

        private void customInfoBtn_Click(object sender, System.EventArgs e)
        {
            _logger.LogInfo("FormReceiptSetup.CustomInfoBtn clicked.");
            this.MyController.SaveAllSettings();
            this.MyController.NavigateToCustomInfoSetup();
        }

        /// <summary>
        /// Also reached through Retry in DisplayReceiptError.
        /// </summary>
        private void testReceiptBtn_Click(object sender, System.EventArgs e)
        {
            _logger.LogInfo("FormReceiptSetup :  testReceiptBtn clicked.");
            this.MyController.PrintSampleReceipt();
        }

        /// <summary>
        /// If before-password is already the choice, the button is forced back to checked and
        /// nothing else changes, so the pair cannot end up with neither selected. Otherwise the new
        /// state is taken from this button and the partner is set to its opposite.
        /// </summary>
        private void beforePasswordBtn_Click(object sender, System.EventArgs e)
        {
            _logger.LogInfo("FormReceiptSetup : beforePasswordBtn clicked.");
            if (printBeforePassword)
            {
                beforePasswordBtn.Checked = true;  // re-select the button
                return;
            }
            else
            {
                printBeforePassword = beforePasswordBtn.Checked;
                beforePasswordBtn.Checked = printBeforePassword;
                afterPasswordBtn.Checked = !printBeforePassword;
                this.MyController.PrintBeforePasswordEnabled = printBeforePassword;
            }
        }
        
        /// <summary>
        /// Mirror of beforePasswordBtn_Click: the setting is stored as the negation of this
        /// button's state.
        /// </summary>
        private void afterPasswordBtn_Click(object sender, System.EventArgs e)
        {
            _logger.LogInfo("FormReceiptSetup : afterPasswordBtn clicked.");
            if (!printBeforePassword)
            {
                afterPasswordBtn.Checked = true;  // re-select the button
                return;
            }
            else
            {
                printBeforePassword = !afterPasswordBtn.Checked;
                beforePasswordBtn.Checked = printBeforePassword;
                afterPasswordBtn.Checked = !printBeforePassword;
                this.MyController.PrintBeforePasswordEnabled = printBeforePassword;
            }
        }

        /// <summary>
        /// When the printer is off, every printer-dependent control is disabled. When it is on,
        /// they are enabled, except that barcode setup also needs ActionEnabled and the Windows
        /// printer button follows the controller flag. The custom info buttons are not touched
        /// here.
        /// </summary>
        private void setPrinterStateDependencies()
        {
            if (printerEnabled)
            {
                beforePasswordBtn.Enabled = true;
                afterPasswordBtn.Enabled = true;
                testReceiptBtn.Enabled = true;
                printDoubleReceiptBtn.Enabled = true;
                bypassErrorReceiptBtn.Enabled = true;

                if (this.ActionEnabled)
                    barcodeInfoBtn.Enabled = true;

                setupWindowsPrinterBtn.Enabled = this.MyController.WindowsPrinterEnabled;
            }
            else
            {
                beforePasswordBtn.Enabled = false;
                afterPasswordBtn.Enabled = false;
                testReceiptBtn.Enabled = false;
                printDoubleReceiptBtn.Enabled = false;
                bypassErrorReceiptBtn.Enabled = false;
                barcodeInfoBtn.Enabled = false;
                setupWindowsPrinterBtn.Enabled = false;
            }
        }

        /// <summary>
        /// The same save-then-navigate order is used by the two custom info handlers below.
        /// </summary>
        private void setupWindowsPrinterBtn_Click(object sender, System.EventArgs e)
        {
            _logger.LogInfo("FormReceiptSetup : setupWindowsPrinterBtn clicked.");
            this.MyController.SaveAllSettings();
            this.MyController.NavigateToWindowsPrinterSetup();
        }

        private void offsiteCustomInfoBtn_Click(object sender, System.EventArgs e)
        {
            _logger.LogInfo("FormReceiptSetup.offsiteCustomInfoBtn clicked.");
            this.MyController.SaveAllSettings();
            this.MyController.NavigateToCustomInfoOffsiteSetup();
        }

        private void onsiteCustomInfoBtn_Click(object sender, System.EventArgs e)
        {
            _logger.LogInfo("FormReceiptSetup.onsiteCustomInfoBtn clicked.");
            this.MyController.SaveAllSettings();
            this.MyController.NavigateToCustomInfoOnsiteSetup();
        }
        #endregion  
    }
}
