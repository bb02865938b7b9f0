/*
 * Drives a kiosk setup screen for claim-ticket printing and print release. On activation the
 * controller's stored values are read into the private flag and string fields and mirrored onto
 * the check boxes, the location radio buttons and the completion-text selector. Each click handler
 * marks the controller's ChangesMade and updates both the control and its matching field. The Save
 * action, and any advanced button that the user lets proceed, hands those fields back to the
 * controller. When the printer location differs from the value read on entry, each enabled
 * destination's print-count exclusion is also rewritten.
 */
#region Using

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Text;

using System.Windows.Forms;
using System.Collections.Specialized;

using Microsoft.Win32;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.Network;

using Velneto.PM.GUIComponents;

#endregion Using

namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
    /// <summary>
    /// Summary description for FormPrintReleaseSetup.
    /// </summary>
    public class FormPrintReleaseSetupXL : Velneto.PM.GUIComponents.SetupKioskFormBaseXL, IKioskViewTransition, IKioskActionSettings
    {
        #region Constant definition

        /// <summary>
        /// Radio indices for the printer-location group; underneath and separate match positions 0
        /// and 1 in radioPrinterLocBtns.
        /// </summary>
        private const int radioUnderneath = 0;      // in Printer Location section
        private const int radioSeperate = 1;
        private const int radioPrinterLocNum = 2;

        /// <summary>
        /// Radio indices for the claim-ticket group; radioPrintTypeNum gives the count of this
        /// group.
        /// </summary>
        private const int radioNotPrint = 0;        // in Claim Ticket Section
        private const int radioPrint = 1;
        private const int radioPrintReceipt = 2;
        private const int radioPrintTypeNum = 3;

        #endregion
        #region Member Variables

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel barButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel ApexBarButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel statusButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel trayButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel separateButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel underneathButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel printReceiptButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel printButton;

        /// <summary>
        /// Working copies of the check-box settings; they are filled by DisplayConfigInfo, changed
        /// by the click handlers and passed to SaveConfigInfo in this order.
        /// </summary>
        private bool bTraySensorsinUse = false;
        private bool bStatusDisplayinUse = false;
        private bool bBarCodeScannerinUse = false;
        /// <summary>
        /// Whether the Apex Barcode Scanner is active, 
        /// </summary>
        private bool bApexBarcodeScannerInUse = false;
        /// <summary>
        /// Position in the controller's list of completion texts that the up and down arrows move
        /// through.
        /// </summary>
        private int iCompletionTextIndex = 0;
        /// <summary>
        /// Number of completion texts reported by the controller; InvalidateTextUpDownBtn uses it
        /// to bound iCompletionTextIndex.
        /// </summary>
        private int iCmpletionTextCounts = 0;

        /// <summary>
        /// Printer location as read on entry. It is set only in DisplayConfigInfo, so every save
        /// during one visit compares against the entry value.
        /// </summary>
        private string oldPrinterLocation;

        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel printerLocationLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox horzLine;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel sameCabinetButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel customButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton orderTextUp;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton orderTextDown;

        private Velneto.RetailPlatform.Gui.WinForm.TextField textOrderCompletion;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel OrderCompletionLabel;

        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox2;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel releaseOptionsLabel;

        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel releaseAdvancedButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel locationAdvancedButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel gateAdvancedButton;
        #endregion Member Variables

        /// <summary>
        /// Null when the base Controller is not a FormPrintReleaseSetup.IController. Every handler
        /// dereferences it without a check, except PromptForVerify.
        /// </summary>
        FormPrintReleaseSetup.IController MyController
        {
            get { return Controller as FormPrintReleaseSetup.IController; }
        }
        
        /// <summary>
        /// Printer-location radio buttons in index order, filled once by InitRadioButtonArray.
        /// </summary>
        private ArrayList radioPrinterLocBtns = new ArrayList();
        private ArrayList radioPrintTypeBtns = new ArrayList();

        /// <summary>
        /// Claim-ticket mode as one of the strings handled in CheckPrintClaimTicketBtn, and printer
        /// location as one of the strings in CheckPrinterLocationRadioBtn; both are saved as text.
        /// </summary>
        private string stringPrintClaimTicke = "";
        private string stringPrinterLocation = "";

        #region Constructor

        /// <summary>
        /// Builds the controls, then sets the default check states; the real values arrive later,
        /// when KioskViewActivated runs.
        /// </summary>
        public FormPrintReleaseSetupXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            ButtonPlatformVisible = false;
            // Runs after InitializeComponent, so this key replaces the
            // "FormPrintReleaseSetup.Message" key set there.
            MessageTextKey = "FormPrintReleaseSetup.Instructions";
            
            // InitForm must follow InitializeComponent because it fills the radio list with the
            // buttons created there.
            InitForm();
        }

        #endregion Constructor

        /// <summary>
        /// Disposes the designer container when called from Dispose; the base class then releases
        /// the form itself.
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
            this.barButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.statusButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.trayButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.separateButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.underneathButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.printReceiptButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.printButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.printerLocationLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.horzLine = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.sameCabinetButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.customButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.orderTextUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.orderTextDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.textOrderCompletion = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.OrderCompletionLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageBox2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.ApexBarButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.releaseOptionsLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.releaseAdvancedButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.locationAdvancedButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.gateAdvancedButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.SuspendLayout();
            // 
            // barButton
            // 
            this.barButton.ButtonClickTogglesHighlight = true;
            this.barButton.ButtonSize = new System.Drawing.Size(32, 32);
            this.barButton.Checked = false;
            this.barButton.DatabaseKey = "Setup.CheckboxSmall";
            this.barButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Setup;
            this.barButton.Hilighted = false;
            this.barButton.IdentifierForControl = null;
            this.barButton.Location = new System.Drawing.Point(21, 271);
            this.barButton.Name = "barButton";
            this.barButton.SecureLogging = false;
            this.barButton.Size = new System.Drawing.Size(430, 55);
            this.barButton.StaticContentControl = true;
            this.barButton.TabIndex = 24;
            this.barButton.Text = "Bar Code Scanner in Use";
            this.barButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.barButton.TextAlignLocked = false;
            this.barButton.TextColorKey = null;
            this.barButton.TextDatabaseKey = "FormPrintReleaseSetup.BarCodeScannerInUse";
            this.barButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Setup;
            this.barButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.barButton.TextMargin = 0;
            this.barButton.TextOpacity = 255;
            this.barButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.barButton.TextUseParentText = true;
            this.barButton.Trimming = System.Drawing.StringTrimming.Word;
            this.barButton.Click += new System.EventHandler(this.barButton_Click);
            // 
            // statusButton
            // 
            this.statusButton.ButtonClickTogglesHighlight = true;
            this.statusButton.ButtonSize = new System.Drawing.Size(32, 32);
            this.statusButton.Checked = false;
            this.statusButton.DatabaseKey = "Setup.CheckboxSmall";
            this.statusButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Setup;
            this.statusButton.Hilighted = false;
            this.statusButton.IdentifierForControl = null;
            this.statusButton.Location = new System.Drawing.Point(21, 202);
            this.statusButton.Name = "statusButton";
            this.statusButton.SecureLogging = false;
            this.statusButton.Size = new System.Drawing.Size(430, 55);
            this.statusButton.StaticContentControl = true;
            this.statusButton.TabIndex = 23;
            this.statusButton.Text = "Status Display in Use";
            this.statusButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.statusButton.TextAlignLocked = false;
            this.statusButton.TextColorKey = null;
            this.statusButton.TextDatabaseKey = "FormPrintReleaseSetup.StatusDisplayInUse";
            this.statusButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Setup;
            this.statusButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.statusButton.TextMargin = 0;
            this.statusButton.TextOpacity = 255;
            this.statusButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.statusButton.TextUseParentText = true;
            this.statusButton.Trimming = System.Drawing.StringTrimming.Word;
            this.statusButton.Click += new System.EventHandler(this.statusButton_Click);
            // 
            // trayButton
            // 
            this.trayButton.ButtonClickTogglesHighlight = true;
            this.trayButton.ButtonSize = new System.Drawing.Size(32, 32);
            this.trayButton.Checked = false;
            this.trayButton.DatabaseKey = "Setup.CheckboxSmall";
            this.trayButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Setup;
            this.trayButton.Hilighted = false;
            this.trayButton.IdentifierForControl = null;
            this.trayButton.Location = new System.Drawing.Point(21, 133);
            this.trayButton.Name = "trayButton";
            this.trayButton.SecureLogging = false;
            this.trayButton.Size = new System.Drawing.Size(430, 55);
            this.trayButton.StaticContentControl = true;
            this.trayButton.TabIndex = 22;
            this.trayButton.Text = "Tray Sensors in Use";
            this.trayButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.trayButton.TextAlignLocked = false;
            this.trayButton.TextColorKey = null;
            this.trayButton.TextDatabaseKey = "FormPrintReleaseSetup.TraySensorsInUse";
            this.trayButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Setup;
            this.trayButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.trayButton.TextMargin = 0;
            this.trayButton.TextOpacity = 255;
            this.trayButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.trayButton.TextUseParentText = true;
            this.trayButton.Trimming = System.Drawing.StringTrimming.Word;
            this.trayButton.Click += new System.EventHandler(this.trayButton_Click);
            // 
            // separateButton
            // 
            this.separateButton.ButtonClickTogglesHighlight = true;
            this.separateButton.ButtonSize = new System.Drawing.Size(65, 65);
            this.separateButton.Checked = false;
            this.separateButton.DatabaseKey = "Common.Radio";
            this.separateButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Setup;
            this.separateButton.Hilighted = false;
            this.separateButton.IdentifierForControl = null;
            this.separateButton.Location = new System.Drawing.Point(21, 509);
            this.separateButton.Name = "separateButton";
            this.separateButton.SecureLogging = false;
            this.separateButton.Size = new System.Drawing.Size(390, 62);
            this.separateButton.StaticContentControl = true;
            this.separateButton.TabIndex = 29;
            this.separateButton.Text = "separate Print Tower";
            this.separateButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.separateButton.TextAlignLocked = false;
            this.separateButton.TextColorKey = null;
            this.separateButton.TextDatabaseKey = "FormPrintReleaseSetup.SeparatePrintTower";
            this.separateButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Setup;
            this.separateButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.separateButton.TextMargin = 0;
            this.separateButton.TextOpacity = 255;
            this.separateButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.separateButton.TextUseParentText = true;
            this.separateButton.Trimming = System.Drawing.StringTrimming.Word;
            this.separateButton.Click += new System.EventHandler(this.separateButton_Click);
            // 
            // underneathButton
            // 
            this.underneathButton.ButtonClickTogglesHighlight = true;
            this.underneathButton.ButtonSize = new System.Drawing.Size(65, 65);
            this.underneathButton.Checked = false;
            this.underneathButton.DatabaseKey = "Common.Radio";
            this.underneathButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Setup;
            this.underneathButton.Hilighted = false;
            this.underneathButton.IdentifierForControl = null;
            this.underneathButton.Location = new System.Drawing.Point(21, 439);
            this.underneathButton.Name = "underneathButton";
            this.underneathButton.SecureLogging = false;
            this.underneathButton.Size = new System.Drawing.Size(390, 62);
            this.underneathButton.StaticContentControl = true;
            this.underneathButton.TabIndex = 28;
            this.underneathButton.Text = "Underneath";
            this.underneathButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.underneathButton.TextAlignLocked = false;
            this.underneathButton.TextColorKey = null;
            this.underneathButton.TextDatabaseKey = "FormPrintReleaseSetup.Underneath";
            this.underneathButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Setup;
            this.underneathButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.underneathButton.TextMargin = 0;
            this.underneathButton.TextOpacity = 255;
            this.underneathButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.underneathButton.TextUseParentText = true;
            this.underneathButton.Trimming = System.Drawing.StringTrimming.Word;
            this.underneathButton.Click += new System.EventHandler(this.underneathButton_Click);
            // 
            // printReceiptButton
            // 
            this.printReceiptButton.ButtonClickTogglesHighlight = true;
            this.printReceiptButton.ButtonSize = new System.Drawing.Size(32, 32);
            this.printReceiptButton.Checked = false;
            this.printReceiptButton.DatabaseKey = "Setup.CheckboxSmall";
            this.printReceiptButton.Enabled = false;
            this.printReceiptButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Setup;
            this.printReceiptButton.Hilighted = false;
            this.printReceiptButton.IdentifierForControl = null;
            this.printReceiptButton.Location = new System.Drawing.Point(93, 768);
            this.printReceiptButton.Name = "printReceiptButton";
            this.printReceiptButton.SecureLogging = false;
            this.printReceiptButton.Size = new System.Drawing.Size(318, 62);
            this.printReceiptButton.StaticContentControl = true;
            this.printReceiptButton.TabIndex = 35;
            this.printReceiptButton.Text = "Print Claim Ticket On Receipt";
            this.printReceiptButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.printReceiptButton.TextAlignLocked = false;
            this.printReceiptButton.TextColorKey = null;
            this.printReceiptButton.TextDatabaseKey = "FormPrintReleaseSetup.PrintClaimTicketOnReceipt";
            this.printReceiptButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Setup;
            this.printReceiptButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.printReceiptButton.TextMargin = 0;
            this.printReceiptButton.TextOpacity = 255;
            this.printReceiptButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.printReceiptButton.TextUseParentText = true;
            this.printReceiptButton.Trimming = System.Drawing.StringTrimming.Word;
            this.printReceiptButton.Click += new System.EventHandler(this.printReceiptButton_Click);
            // 
            // printButton
            // 
            this.printButton.ButtonClickTogglesHighlight = true;
            this.printButton.ButtonSize = new System.Drawing.Size(32, 32);
            this.printButton.Checked = false;
            this.printButton.DatabaseKey = "Setup.CheckboxSmall";
            this.printButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Setup;
            this.printButton.Hilighted = false;
            this.printButton.IdentifierForControl = null;
            this.printButton.Location = new System.Drawing.Point(21, 696);
            this.printButton.Name = "printButton";
            this.printButton.SecureLogging = false;
            this.printButton.Size = new System.Drawing.Size(390, 62);
            this.printButton.StaticContentControl = true;
            this.printButton.TabIndex = 34;
            this.printButton.Text = "Print Claim Ticket";
            this.printButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.printButton.TextAlignLocked = false;
            this.printButton.TextColorKey = null;
            this.printButton.TextDatabaseKey = "FormPrintReleaseSetup.PrintClaimTicket";
            this.printButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Setup;
            this.printButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.printButton.TextMargin = 0;
            this.printButton.TextOpacity = 255;
            this.printButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.printButton.TextUseParentText = true;
            this.printButton.Trimming = System.Drawing.StringTrimming.Word;
            this.printButton.Click += new System.EventHandler(this.printButton_Click);
            // 
            // printerLocationLabel
            // 
            this.printerLocationLabel.DatabaseKey = "FormPrintReleaseSetup.PrinterLocation";
            this.printerLocationLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.printerLocationLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Setup;
            this.printerLocationLabel.ForeColor = System.Drawing.Color.White;
            this.printerLocationLabel.IdentifierForControl = null;
            this.printerLocationLabel.Location = new System.Drawing.Point(32, 401);
            this.printerLocationLabel.Name = "printerLocationLabel";
            this.printerLocationLabel.Size = new System.Drawing.Size(375, 40);
            this.printerLocationLabel.StaticContentControl = true;
            this.printerLocationLabel.TabIndex = 25;
            this.printerLocationLabel.Text = "Printer Location";
            this.printerLocationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.printerLocationLabel.TextAlignLocked = false;
            this.printerLocationLabel.TextColorKey = null;
            this.printerLocationLabel.TextDatabaseKey = "FormPrintReleaseSetup.PrinterLocation";
            this.printerLocationLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Setup;
            this.printerLocationLabel.TextMargin = 0;
            this.printerLocationLabel.TextOpacity = 255;
            this.printerLocationLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.printerLocationLabel.TextUseParentText = true;
            this.printerLocationLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // horzLine
            // 
            this.horzLine.DatabaseKey = "Common.HorizontalLineLong";
            this.horzLine.IdentifierForControl = "Common.HorizontalLineLong";
            this.horzLine.Location = new System.Drawing.Point(93, 365);
            this.horzLine.Name = "horzLine";
            this.horzLine.Size = new System.Drawing.Size(1004, 1);
            this.horzLine.StaticContentControl = false;
            this.horzLine.TabIndex = 67;
            // 
            // imageBox1
            // 
            this.imageBox1.DatabaseKey = "Common.HorizontalLineLong";
            this.imageBox1.IdentifierForControl = "Common.HorizontalLineLong";
            this.imageBox1.Location = new System.Drawing.Point(93, 642);
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.Size = new System.Drawing.Size(1004, 1);
            this.imageBox1.StaticContentControl = false;
            this.imageBox1.TabIndex = 68;
            // 
            // sameCabinetButton
            // 
            this.sameCabinetButton.ButtonClickTogglesHighlight = true;
            this.sameCabinetButton.ButtonSize = new System.Drawing.Size(65, 65);
            this.sameCabinetButton.Checked = false;
            this.sameCabinetButton.DatabaseKey = "Common.Radio";
            this.sameCabinetButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Setup;
            this.sameCabinetButton.Hilighted = false;
            this.sameCabinetButton.IdentifierForControl = null;
            this.sameCabinetButton.Location = new System.Drawing.Point(436, 439);
            this.sameCabinetButton.Name = "sameCabinetButton";
            this.sameCabinetButton.SecureLogging = false;
            this.sameCabinetButton.Size = new System.Drawing.Size(390, 62);
            this.sameCabinetButton.StaticContentControl = true;
            this.sameCabinetButton.TabIndex = 69;
            this.sameCabinetButton.Text = "Underneath";
            this.sameCabinetButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.sameCabinetButton.TextAlignLocked = false;
            this.sameCabinetButton.TextColorKey = null;
            this.sameCabinetButton.TextDatabaseKey = "FormPrintReleaseSetup.SameCabinet";
            this.sameCabinetButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Setup;
            this.sameCabinetButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.sameCabinetButton.TextMargin = 0;
            this.sameCabinetButton.TextOpacity = 255;
            this.sameCabinetButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.sameCabinetButton.TextUseParentText = true;
            this.sameCabinetButton.Trimming = System.Drawing.StringTrimming.Word;
            this.sameCabinetButton.Click += new System.EventHandler(this.sameCabinetButton_Click);
            // 
            // customButton
            // 
            this.customButton.ButtonClickTogglesHighlight = true;
            this.customButton.ButtonSize = new System.Drawing.Size(65, 65);
            this.customButton.Checked = false;
            this.customButton.DatabaseKey = "Common.Radio";
            this.customButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Setup;
            this.customButton.Hilighted = false;
            this.customButton.IdentifierForControl = null;
            this.customButton.Location = new System.Drawing.Point(436, 509);
            this.customButton.Name = "customButton";
            this.customButton.SecureLogging = false;
            this.customButton.Size = new System.Drawing.Size(390, 62);
            this.customButton.StaticContentControl = true;
            this.customButton.TabIndex = 70;
            this.customButton.Text = "Underneath";
            this.customButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.customButton.TextAlignLocked = false;
            this.customButton.TextColorKey = null;
            this.customButton.TextDatabaseKey = "FormPrintReleaseSetup.Custom";
            this.customButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Setup;
            this.customButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.customButton.TextMargin = 0;
            this.customButton.TextOpacity = 255;
            this.customButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customButton.TextUseParentText = true;
            this.customButton.Trimming = System.Drawing.StringTrimming.Word;
            this.customButton.Click += new System.EventHandler(this.customButton_Click);
            // 
            // orderTextUp
            // 
            this.orderTextUp.DatabaseKey = "Common.SmallArrowUp";
            this.orderTextUp.Enabled = false;
            this.orderTextUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Wizard1;
            this.orderTextUp.Hilighted = false;
            this.orderTextUp.IdentifierForControl = null;
            this.orderTextUp.Location = new System.Drawing.Point(1115, 770);
            this.orderTextUp.Name = "orderTextUp";
            this.orderTextUp.SecureLogging = false;
            this.orderTextUp.Size = new System.Drawing.Size(75, 43);
            this.orderTextUp.StaticContentControl = true;
            this.orderTextUp.TabIndex = 76;
            this.orderTextUp.Text = null;
            this.orderTextUp.TextAlignLocked = false;
            this.orderTextUp.TextColorKey = null;
            this.orderTextUp.TextDatabaseKey = null;
            this.orderTextUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Wizard1;
            this.orderTextUp.TextMargin = 0;
            this.orderTextUp.TextOpacity = 255;
            this.orderTextUp.TextTrimming = System.Drawing.StringTrimming.Word;
            this.orderTextUp.TextUseParentText = false;
            this.orderTextUp.Trimming = System.Drawing.StringTrimming.Word;
            this.orderTextUp.Click += new System.EventHandler(this.orderTextUp_Click);
            // 
            // orderTextDown
            // 
            this.orderTextDown.DatabaseKey = "Common.SmallArrowDown";
            this.orderTextDown.Enabled = false;
            this.orderTextDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Wizard1;
            this.orderTextDown.Hilighted = false;
            this.orderTextDown.IdentifierForControl = null;
            this.orderTextDown.Location = new System.Drawing.Point(1115, 816);
            this.orderTextDown.Name = "orderTextDown";
            this.orderTextDown.SecureLogging = false;
            this.orderTextDown.Size = new System.Drawing.Size(75, 43);
            this.orderTextDown.StaticContentControl = true;
            this.orderTextDown.TabIndex = 75;
            this.orderTextDown.Text = null;
            this.orderTextDown.TextAlignLocked = false;
            this.orderTextDown.TextColorKey = null;
            this.orderTextDown.TextDatabaseKey = null;
            this.orderTextDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Wizard1;
            this.orderTextDown.TextMargin = 0;
            this.orderTextDown.TextOpacity = 255;
            this.orderTextDown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.orderTextDown.TextUseParentText = false;
            this.orderTextDown.Trimming = System.Drawing.StringTrimming.Word;
            this.orderTextDown.Click += new System.EventHandler(this.orderTextDown_Click);
            // 
            // textOrderCompletion
            // 
            this.textOrderCompletion.DatabaseKey = "FormMultiHeadSetup.LargeTextField";
            this.textOrderCompletion.ForeColor = System.Drawing.Color.Black;
            this.textOrderCompletion.Location = new System.Drawing.Point(652, 735);
            this.textOrderCompletion.Name = "textOrderCompletion";
            this.textOrderCompletion.Size = new System.Drawing.Size(457, 157);
            this.textOrderCompletion.TabIndex = 74;
            this.textOrderCompletion.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.textOrderCompletion.TextAlignLocked = false;
            this.textOrderCompletion.TextColorKey = "Common.Color.Black";
            this.textOrderCompletion.TextDatabaseKey = null;
            this.textOrderCompletion.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Setup;
            this.textOrderCompletion.TextMargin = 10;
            this.textOrderCompletion.TextOpacity = 255;
            this.textOrderCompletion.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textOrderCompletion.TextUseParentText = false;
            // 
            // OrderCompletionLabel
            // 
            this.OrderCompletionLabel.DatabaseKey = "FormMultiHeadSetup.OrderCompletionLabel";
            this.OrderCompletionLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.OrderCompletionLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Setup;
            this.OrderCompletionLabel.ForeColor = System.Drawing.Color.White;
            this.OrderCompletionLabel.IdentifierForControl = null;
            this.OrderCompletionLabel.Location = new System.Drawing.Point(648, 675);
            this.OrderCompletionLabel.Name = "OrderCompletionLabel";
            this.OrderCompletionLabel.Size = new System.Drawing.Size(375, 40);
            this.OrderCompletionLabel.StaticContentControl = true;
            this.OrderCompletionLabel.TabIndex = 73;
            this.OrderCompletionLabel.Text = "Order Completion Text";
            this.OrderCompletionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.OrderCompletionLabel.TextAlignLocked = false;
            this.OrderCompletionLabel.TextColorKey = null;
            this.OrderCompletionLabel.TextDatabaseKey = "FormMultiHeadSetup.OrderCompletionLabel";
            this.OrderCompletionLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Setup;
            this.OrderCompletionLabel.TextMargin = 0;
            this.OrderCompletionLabel.TextOpacity = 255;
            this.OrderCompletionLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.OrderCompletionLabel.TextUseParentText = true;
            this.OrderCompletionLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageBox2
            // 
            this.imageBox2.DatabaseKey = "Setup.VerticalLine";
            this.imageBox2.IdentifierForControl = "Setup.VerticalLine";
            this.imageBox2.Location = new System.Drawing.Point(550, 675);
            this.imageBox2.Name = "imageBox2";
            this.imageBox2.Size = new System.Drawing.Size(2, 217);
            this.imageBox2.StaticContentControl = false;
            this.imageBox2.TabIndex = 77;
            // 
            // ApexBarButton
            // 
            this.ApexBarButton.ButtonClickTogglesHighlight = true;
            this.ApexBarButton.ButtonSize = new System.Drawing.Size(32, 32);
            this.ApexBarButton.Checked = false;
            this.ApexBarButton.DatabaseKey = "Setup.CheckboxSmall";
            this.ApexBarButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Setup;
            this.ApexBarButton.Hilighted = false;
            this.ApexBarButton.IdentifierForControl = null;
            this.ApexBarButton.Location = new System.Drawing.Point(93, 837);
            this.ApexBarButton.Name = "ApexBarButton";
            this.ApexBarButton.SecureLogging = false;
            this.ApexBarButton.Size = new System.Drawing.Size(318, 55);
            this.ApexBarButton.StaticContentControl = true;
            this.ApexBarButton.TabIndex = 78;
            this.ApexBarButton.Text = "Bar Code Scanner in Use";
            this.ApexBarButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ApexBarButton.TextAlignLocked = false;
            this.ApexBarButton.TextColorKey = null;
            this.ApexBarButton.TextDatabaseKey = "FormPrintReleaseSetup.PrintAPEXClaimTicket";
            this.ApexBarButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Setup;
            this.ApexBarButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ApexBarButton.TextMargin = 0;
            this.ApexBarButton.TextOpacity = 255;
            this.ApexBarButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ApexBarButton.TextUseParentText = true;
            this.ApexBarButton.Trimming = System.Drawing.StringTrimming.Word;
            this.ApexBarButton.Click += new System.EventHandler(this.ApexBarButton_Click);
            // 
            // releaseOptionsLabel
            // 
            this.releaseOptionsLabel.DatabaseKey = "FormPrintReleaseSetup.ReleaseOptions";
            this.releaseOptionsLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.releaseOptionsLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Setup;
            this.releaseOptionsLabel.ForeColor = System.Drawing.Color.White;
            this.releaseOptionsLabel.IdentifierForControl = null;
            this.releaseOptionsLabel.Location = new System.Drawing.Point(30, 95);
            this.releaseOptionsLabel.Name = "releaseOptionsLabel";
            this.releaseOptionsLabel.Size = new System.Drawing.Size(375, 40);
            this.releaseOptionsLabel.StaticContentControl = true;
            this.releaseOptionsLabel.TabIndex = 80;
            this.releaseOptionsLabel.Text = "Printer Location";
            this.releaseOptionsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.releaseOptionsLabel.TextAlignLocked = false;
            this.releaseOptionsLabel.TextColorKey = null;
            this.releaseOptionsLabel.TextDatabaseKey = "FormPrintReleaseSetup.ReleaseOptions";
            this.releaseOptionsLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Setup;
            this.releaseOptionsLabel.TextMargin = 0;
            this.releaseOptionsLabel.TextOpacity = 255;
            this.releaseOptionsLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.releaseOptionsLabel.TextUseParentText = true;
            this.releaseOptionsLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // releaseAdvancedButton
            // 
            this.releaseAdvancedButton.ButtonSize = new System.Drawing.Size(79, 79);
            this.releaseAdvancedButton.Checked = false;
            this.releaseAdvancedButton.DatabaseKey = "FormPrintReleaseSetup.AdvancedOptions";
            this.releaseAdvancedButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Setup;
            this.releaseAdvancedButton.Hilighted = false;
            this.releaseAdvancedButton.IdentifierForControl = null;
            this.releaseAdvancedButton.Location = new System.Drawing.Point(483, 125);
            this.releaseAdvancedButton.Name = "releaseAdvancedButton";
            this.releaseAdvancedButton.SecureLogging = false;
            this.releaseAdvancedButton.Size = new System.Drawing.Size(389, 79);
            this.releaseAdvancedButton.StaticContentControl = true;
            this.releaseAdvancedButton.TabIndex = 81;
            this.releaseAdvancedButton.Text = "Underneath";
            this.releaseAdvancedButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.releaseAdvancedButton.TextAlignLocked = false;
            this.releaseAdvancedButton.TextColorKey = null;
            this.releaseAdvancedButton.TextDatabaseKey = "FormPrintReleaseSetup.PrintHolding";
            this.releaseAdvancedButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Setup;
            this.releaseAdvancedButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.releaseAdvancedButton.TextMargin = 0;
            this.releaseAdvancedButton.TextOpacity = 255;
            this.releaseAdvancedButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.releaseAdvancedButton.TextUseParentText = true;
            this.releaseAdvancedButton.Trimming = System.Drawing.StringTrimming.Word;
            this.releaseAdvancedButton.UseVisualStyleBackColor = true;
            this.releaseAdvancedButton.Click += new System.EventHandler(this.releaseAdvancedButton_Click);
            // 
            // locationAdvancedButton
            // 
            this.locationAdvancedButton.ButtonSize = new System.Drawing.Size(79, 79);
            this.locationAdvancedButton.Checked = false;
            this.locationAdvancedButton.DatabaseKey = "FormPrintReleaseSetup.AdvancedOptions";
            this.locationAdvancedButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Miscellaneous;
            this.locationAdvancedButton.Hilighted = false;
            this.locationAdvancedButton.IdentifierForControl = null;
            this.locationAdvancedButton.Location = new System.Drawing.Point(901, 431);
            this.locationAdvancedButton.Name = "locationAdvancedButton";
            this.locationAdvancedButton.SecureLogging = false;
            this.locationAdvancedButton.Size = new System.Drawing.Size(390, 79);
            this.locationAdvancedButton.StaticContentControl = true;
            this.locationAdvancedButton.TabIndex = 83;
            this.locationAdvancedButton.Text = "Underneath";
            this.locationAdvancedButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.locationAdvancedButton.TextAlignLocked = false;
            this.locationAdvancedButton.TextColorKey = null;
            this.locationAdvancedButton.TextDatabaseKey = "FormPrintReleaseSetup.PrintCounting";
            this.locationAdvancedButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Miscellaneous;
            this.locationAdvancedButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.locationAdvancedButton.TextMargin = 0;
            this.locationAdvancedButton.TextOpacity = 255;
            this.locationAdvancedButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.locationAdvancedButton.TextUseParentText = true;
            this.locationAdvancedButton.Trimming = System.Drawing.StringTrimming.Word;
            this.locationAdvancedButton.UseVisualStyleBackColor = true;
            this.locationAdvancedButton.Click += new System.EventHandler(this.locationAdvancedButton_Click);
            // 
            // gateAdvancedButton
            // 
            this.gateAdvancedButton.ButtonSize = new System.Drawing.Size(79, 79);
            this.gateAdvancedButton.Checked = false;
            this.gateAdvancedButton.DatabaseKey = "FormPrintReleaseSetup.AdvancedOptions";
            this.gateAdvancedButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Miscellaneous;
            this.gateAdvancedButton.Hilighted = false;
            this.gateAdvancedButton.IdentifierForControl = null;
            this.gateAdvancedButton.Location = new System.Drawing.Point(483, 247);
            this.gateAdvancedButton.Name = "gateAdvancedButton";
            this.gateAdvancedButton.SecureLogging = false;
            this.gateAdvancedButton.Size = new System.Drawing.Size(389, 79);
            this.gateAdvancedButton.StaticContentControl = true;
            this.gateAdvancedButton.TabIndex = 85;
            this.gateAdvancedButton.Text = "Underneath";
            this.gateAdvancedButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.gateAdvancedButton.TextAlignLocked = false;
            this.gateAdvancedButton.TextColorKey = null;
            this.gateAdvancedButton.TextDatabaseKey = "FormPrintReleaseSetup.PrinterBank";
            this.gateAdvancedButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Miscellaneous;
            this.gateAdvancedButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.gateAdvancedButton.TextMargin = 0;
            this.gateAdvancedButton.TextOpacity = 255;
            this.gateAdvancedButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.gateAdvancedButton.TextUseParentText = true;
            this.gateAdvancedButton.Trimming = System.Drawing.StringTrimming.Word;
            this.gateAdvancedButton.UseVisualStyleBackColor = true;
            this.gateAdvancedButton.Click += new System.EventHandler(this.gateAdvancedButton_Click);
            // 
            // FormPrintReleaseSetupXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.gateAdvancedButton);
            this.Controls.Add(this.imageBox2);
            this.Controls.Add(this.imageBox1);
            this.Controls.Add(this.horzLine);
            this.Controls.Add(this.locationAdvancedButton);
            this.Controls.Add(this.releaseAdvancedButton);
            this.Controls.Add(this.releaseOptionsLabel);
            this.Controls.Add(this.ApexBarButton);
            this.Controls.Add(this.orderTextUp);
            this.Controls.Add(this.orderTextDown);
            this.Controls.Add(this.textOrderCompletion);
            this.Controls.Add(this.OrderCompletionLabel);
            this.Controls.Add(this.customButton);
            this.Controls.Add(this.sameCabinetButton);
            this.Controls.Add(this.printerLocationLabel);
            this.Controls.Add(this.printReceiptButton);
            this.Controls.Add(this.printButton);
            this.Controls.Add(this.separateButton);
            this.Controls.Add(this.underneathButton);
            this.Controls.Add(this.barButton);
            this.Controls.Add(this.statusButton);
            this.Controls.Add(this.trayButton);
            this.MessageTextKey = "FormPrintReleaseSetup.Message";
            this.Name = "FormPrintReleaseSetupXL";
            this.ShowInTaskbar = false;
            this.Text = "FormPrintReleaseSetup";
            this.Controls.SetChildIndex(this.trayButton, 0);
            this.Controls.SetChildIndex(this.statusButton, 0);
            this.Controls.SetChildIndex(this.barButton, 0);
            this.Controls.SetChildIndex(this.underneathButton, 0);
            this.Controls.SetChildIndex(this.separateButton, 0);
            this.Controls.SetChildIndex(this.printButton, 0);
            this.Controls.SetChildIndex(this.printReceiptButton, 0);
            this.Controls.SetChildIndex(this.printerLocationLabel, 0);
            this.Controls.SetChildIndex(this.sameCabinetButton, 0);
            this.Controls.SetChildIndex(this.customButton, 0);
            this.Controls.SetChildIndex(this.OrderCompletionLabel, 0);
            this.Controls.SetChildIndex(this.textOrderCompletion, 0);
            this.Controls.SetChildIndex(this.orderTextDown, 0);
            this.Controls.SetChildIndex(this.orderTextUp, 0);
            this.Controls.SetChildIndex(this.ApexBarButton, 0);
            this.Controls.SetChildIndex(this.releaseOptionsLabel, 0);
            this.Controls.SetChildIndex(this.releaseAdvancedButton, 0);
            this.Controls.SetChildIndex(this.locationAdvancedButton, 0);
            this.Controls.SetChildIndex(this.horzLine, 0);
            this.Controls.SetChildIndex(this.imageBox1, 0);
            this.Controls.SetChildIndex(this.imageBox2, 0);
            this.Controls.SetChildIndex(this.gateAdvancedButton, 0);
            this.ResumeLayout(false);
        }
        #endregion Windows Form Designer generated code

        #region Implementation of IKioskViewTransition

        // this method is called when the view has been activated and the view becomes visible.
        public void KioskViewActivated()
        {
            // The controller prepares first, so that DisplayConfigInfo reads the values for this
            // visit.
            MyController.EnteringForm();
            DisplayConfigInfo();
        }
        #endregion

        #region Implementation of IKioskActionVisible

        /// <summary>
        /// Keeps the three advanced buttons in step with the base ActionEnabled state.
        /// </summary>
        public override void KioskViewUpdateActionEnabled()
        {
            base.KioskViewUpdateActionEnabled();
            if (ActionEnabled)
            {
               // The release (hold) options also need the bar code scanner box checked;
               // barButton_Click keeps this in step while the screen is shown.
               releaseAdvancedButton.Enabled = barButton.Checked;
               locationAdvancedButton.Enabled = true;
               gateAdvancedButton.Enabled = true;
            }
            else
            {
                releaseAdvancedButton.Enabled = false;
                locationAdvancedButton.Enabled = false;
                gateAdvancedButton.Enabled = false;
            }
        }
        #endregion

        #region Implementation of IKioskActionSettings

        /// <summary>
        /// Sets if the button is enabled.
        /// </summary>
        public bool ActionVisible   // IKioskActionSettings interface
        {
            // The action button is always shown, with the Done graphic and the Save text key.
            get { return true; }
        }
        // Returns the graphic key for the database
        public string ActionGraphicKey    // IKioskActionSettings interface
        {
            get { return "Navigate.Action.Done"; }
        }
        // Returns the text key for the dataase.
        public string ActionTextKey     // IKioskActionSettings interface
        {
            get { return "Navigate.Save"; }
        }

        /// <summary>
        /// Indicates whether or not to enable the previous button.
        /// </summary>
        public override bool PreviousVisible    // IKioskActionSettings interface
        {
            get { return true; }
        }

        /// <summary>
        /// Indicates whether or not to enable the start over button.
        /// </summary>
        public override bool StartOverVisible     // IKioskActionSettings interface
        {
            get { return true; }
        }
        #endregion

        #region Implementation of IKioskFormController

        /// <summary>
        /// The base action, which moves on from the screen, runs only after a successful save; on
        /// failure the user sees an alert and stays here.
        /// </summary>
        public override void HandleAction()
        {
            if (SaveSettings())
                base.HandleAction();
            else
            {
                KioskMessageBoxXL MessageBox = new KioskMessageBoxXL();
                MessageBox.MessageDatabaseKey = "Setup.FailedToSave";
                MessageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                MessageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                MessageBox.LabelDatabaseKeys = "Common.OK";
                // ShowDialog blocks until the user presses OK, then the box is disposed.
                MessageBox.ShowDialog();
                MessageBox.Dispose();
                MessageBox = null;
            }
        }

        /// <summary>
        /// Response to the timeout.
        /// </summary>
        public override void HandleTimeout()
        {
            // No work here beyond the base timeout handling.
            base.HandleTimeout();
        }

        #endregion 

        /// <summary>
        /// Asks for confirmation only when the controller reports unsaved changes; with no
        /// controller there is nothing to verify.
        /// </summary>
        protected override bool PromptForVerify()
        {
            if (MyController != null)
            {
                 if (MyController.ChangesMade)
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        #region Property
        /// <summary>
        /// Creates the logger on first use and reuses it after that.
        /// </summary>
        private Velneto.RetailPlatform.Logging.LoggingHelper Logger
        {
            get
            {
                if (_logger == null)
                {
                    _logger = new LoggingHelper("FormPrintReleaseSetup");
                }
                return _logger;
            }
        }

        #endregion Property

        /// <summary>
        /// Sets the default state shown before any config is read: all boxes clear and Underneath
        /// chosen as the printer location.
        /// </summary>
        private void InitForm()
        {
            InitRadioButtonArray();
            trayButton.Checked = false;
            statusButton.Checked = false ;
            barButton.Checked = false;
            separateButton.Checked = false;
            underneathButton.Checked = true ;
            sameCabinetButton.Checked = false;
            customButton.Checked = false;
            printButton.Checked = false; ;
            printReceiptButton.Checked = false;
            ApexBarButton.Checked = false;

            // Repaints the toggled buttons at once, so their new checked images appear.
            UpdateForm();
        }
        /// <summary>
        /// updates the form
        /// </summary>
        private void UpdateForm()
        {
            // Control.Update paints any invalidated area right away instead of waiting for the
            // message loop.
            trayButton.Update();
            statusButton.Update();
            barButton.Update();

            separateButton.Update();
            underneathButton.Update();
            sameCabinetButton.Update();
            customButton.Update();
            printButton.Update();
            printReceiptButton.Update();
            ApexBarButton.Update();
        }

        /// <summary>
        /// The order of Add sets each button's index: underneath 0, separate 1, same cabinet 2,
        /// custom 3. It runs once from the constructor; a second call would add duplicate entries.
        /// </summary>
        private void InitRadioButtonArray()
        {
            radioPrinterLocBtns.Add(underneathButton);
            radioPrinterLocBtns.Add(separateButton);
            radioPrinterLocBtns.Add(sameCabinetButton);
            radioPrinterLocBtns.Add(customButton);
        }
        /// <summary>
        /// Checks the button at btnIndex and clears the others among the first radioButtonNum
        /// entries, repainting each one. It returns btnIndex, or 0 after logging when an entry is
        /// missing or is not an ImageToggleButton.
        /// </summary>
        private int CheckRadioButton(int btnIndex, ArrayList radioButtons, int radioButtonNum)
        {
            try
            {
                for (int index = 0; index < radioButtonNum; index++)
                {
                    if (index != btnIndex)
                    {
                        ((Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton)radioButtons[index]).Checked = false;
                    }
                    else
                    {
                        ((Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton)radioButtons[index]).Checked = true;
                    }
                    ((Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton)radioButtons[index]).Update();
                }
                return btnIndex;
            }
            catch (Exception exp)
            {
                Logger.LogInfo("FormPrintReleaseSetup - {0}", "CheckRadioButton", exp.Message);
                return 0;
            }
        }

        /// <summary>
        /// Saves the settings to the configuration
        /// </summary>
        private bool SaveSettings()
        {
            // Stays true unless SaveConfigInfo or the destination lookups throw. A failure on one
            // destination is logged inside the loop and does not change the result.
            bool booleanReturn = true;
            
            try
            {
                // Argument order must match the controller's signature; the completion text is
                // saved as the database key now shown in the text field.
                MyController.SaveConfigInfo(bTraySensorsinUse, bStatusDisplayinUse, bBarCodeScannerinUse, bApexBarcodeScannerInUse, stringPrintClaimTicke, stringPrinterLocation, GetCompletionTextTag());

                // the printer location has been changed.  let's clear the DontCountPrints field per SRFS
                if (stringPrinterLocation != oldPrinterLocation)
                {
                    // Runs only when the location differs from the value read on entry, so a save
                    // that keeps the location leaves every destination's PRINTCOUNTEXCLUDE
                    // untouched.
                    Logger.LogInfo("SaveSettings: resetting DontCountPrints per SRFS");
                    StringBuilder logMsg = new StringBuilder();
                    logMsg.AppendFormat("Printer Location = {0}\n", stringPrinterLocation);
                    // Two one-entry tables keyed by the PRINTCOUNTEXCLUDE property name; each
                    // destination gets one of them, chosen by isExcluded.
                    string propStr = eDestinationProperty.PRINTCOUNTEXCLUDE.ToString();
                    Hashtable setTrue = new Hashtable();
                    Hashtable setFalse = new Hashtable();
                    setTrue.Add(propStr, true);
                    setFalse.Add(propStr, false);
                    // get all enabled destinations 
                    StringCollection enabledDestNames = null;
                    DestinationMgr.Mgr.DestinationEnabled(out enabledDestNames);
                    // get the destinations that are "seen" from the current customer (cabinet) location (so it can consider the 'underneath' choice)
                    string[] enabledThermalDestNames = null;
                    DestinationMgr.Mgr.GetEnabledThermalLocalDestinations(out enabledThermalDestNames);
                    foreach (string destName in enabledDestNames)
                    {
                        // Each destination has its own try, so one failure is logged and the loop
                        // continues with the next name.
                        try
                        {
                            bool isExcluded = false;
                            // Separate tower marks none as excluded. Same cabinet excludes every
                            // thermal destination. Underneath excludes only those in the local
                            // thermal list. Custom skips local ones and marks the rest as not
                            // excluded.
                            if (stringPrinterLocation == "Separate Print Tower")
                                isExcluded = false;
                            else if (stringPrinterLocation == "Same Cabinet")
                                isExcluded = DestinationMgr.Mgr.IsThermalDestination(destName);
                            else if (stringPrinterLocation == "Underneath")
                                isExcluded = (Array.IndexOf(enabledThermalDestNames, destName) >= 0);
                            else if (stringPrinterLocation == "Custom")
                            {
                                // all of the destinations that are seen by this customer are already serviced at this location (in case the Printer Sharing configuration was changed
                                // without going through this code), so skip them
                                if (Array.IndexOf(enabledThermalDestNames, destName) >= 0)
                                    continue;
                                // Example: with local thermal destination A and remote destination
                                // B, A is skipped with no update and B is logged "B -> True" and
                                // given setTrue.
                                isExcluded = false;
                            }
                            else
                            {
                                // An unknown location string changes no destination; it is only
                                // logged.
                                Logger.LogErr("SaveSettings: unexpected stringPrinterLocation '{0}'", stringPrinterLocation);
                                continue;
                            }
                            // Logs the negation of isExcluded. Example: a thermal destination
                            // under Same Cabinet has isExcluded true, is logged "name -> False"
                            // and receives setFalse.
                            logMsg.AppendFormat("{0} -> {1}\n", destName, !isExcluded);
                            DestinationMgr.Mgr.UpdateServiceLevel(new int[] { 1 }, destName, isExcluded ? setFalse : setTrue);
                        }
                        catch (Exception e)
                        {
                            Logger.LogErr("SaveSettings: exception updating DontCountPrints field for destination {0}: {1}", destName, e.ToString());
                        }
                    }
                    // One combined log entry lists the location and the value chosen for each
                    // destination.
                    Logger.LogInfo("SaveSettings:\n{0}", logMsg.ToString());
                }
            }
            catch (Exception exp)
            {
                // Any failure outside the per-destination try ends the save with false, and
                // HandleAction then shows the failure box.
                Logger.LogErr("Failed SaveSettings: {0}", exp.Message);
                booleanReturn = false;
            }
            return booleanReturn;
        }

        /// <summary>
        /// Displays specific config info from XML config or specified backup
        /// </summary>
        private void DisplayConfigInfo()
        {
            // Reads every setting through ref parameters, then pushes them onto the controls; it
            // ends by recording the entry location for SaveSettings.
            string strOrderComlete = "";
            
            MyController.ReadConfigInfo(ref bTraySensorsinUse, ref bStatusDisplayinUse, ref bBarCodeScannerinUse, ref bApexBarcodeScannerInUse, ref stringPrintClaimTicke, ref stringPrinterLocation);
            
            trayButton.Checked = bTraySensorsinUse;
            statusButton.Checked = bStatusDisplayinUse;
            barButton.Checked = bBarCodeScannerinUse;
            ApexBarButton.Checked = bApexBarcodeScannerInUse;
            
            CheckPrintClaimTicketBtn(stringPrintClaimTicke);
            CheckPrinterLocationRadioBtn(stringPrinterLocation);   
            // CheckPrintClaimTicketBtn has already set this from IsReceiptPrintTurnOn. For "Do Not
            // Print Claim Ticket" it stays false, and for an unknown string it keeps its prior
            // state.
            printReceiptButton.Enabled = printReceiptButton.Enabled && MyController.IsReceiptPrintTurnOn();
            // The Apex scanner option is usable only when printing on the receipt is usable.
            ApexBarButton.Enabled = printReceiptButton.Enabled ;
            
            iCmpletionTextCounts = MyController.GetCompletionTextCounts();
            // The start index comes from the controller, and the text key for that index fills the
            // field; ShowOrderCompletionTextTag also sets the arrows.
            iCompletionTextIndex = MyController.GetOrgCompletionTextIndex();
            strOrderComlete = MyController.GetCompletionText(iCompletionTextIndex);
            ShowOrderCompletionTextTag(strOrderComlete); 

            // The same rule as in KioskViewUpdateActionEnabled, but applied here without checking
            // ActionEnabled.
            releaseAdvancedButton.Enabled = barButton.Checked;
            // Stored after the read, so a location change made on this screen is what triggers the
            // destination loop in SaveSettings.
            oldPrinterLocation = stringPrinterLocation;
            
            UpdateForm();
        }

        /// <summary>
        /// Sets the print, receipt and Apex boxes from the stored mode string. An unmatched string
        /// has no default case and leaves all three as they were.
        /// </summary>
        private void CheckPrintClaimTicketBtn(string strPrintClaimTicke)
        {
            switch (strPrintClaimTicke)
            { 
                case "Print Claim Ticket":
                    printButton.Checked = true;
                    printReceiptButton.Checked = false;
                    printReceiptButton.Enabled = MyController.IsReceiptPrintTurnOn();
                    ApexBarButton.Enabled = printReceiptButton.Enabled ;
                    // Apex stays checked only if it is usable and the stored flag says it is in
                    // use.
                    ApexBarButton.Checked = ApexBarButton.Enabled && bApexBarcodeScannerInUse;
                    break;
                case "Print Claim Ticket On Receipt":
                    printButton.Checked = true;
                    printReceiptButton.Checked = true;
                    printReceiptButton.Enabled = MyController.IsReceiptPrintTurnOn();
                    ApexBarButton.Enabled = printReceiptButton.Enabled;
                    ApexBarButton.Checked = ApexBarButton.Enabled && bApexBarcodeScannerInUse;
                    break;
                case "Do Not Print Claim Ticket":
                    printButton.Checked = false;
                    printReceiptButton.Checked = false;
                    printReceiptButton.Enabled = false;
                    ApexBarButton.Checked = false;
                    ApexBarButton.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// Turns the current print and receipt check states into the mode string and refreshes
        /// whether the receipt and Apex boxes can be used. Example: print checked with receipt
        /// unchecked gives "Print Claim Ticket".
        /// </summary>
        private string PrintButtonToConfigValue()
        {
            string strConfigFlag = "Do Not Print Claim Ticket";
            if (printButton.Checked)
            {
                 printReceiptButton.Enabled = MyController.IsReceiptPrintTurnOn();
                 if (printReceiptButton.Checked)
                     strConfigFlag = "Print Claim Ticket On Receipt";
                 else
                     strConfigFlag = "Print Claim Ticket";
                 ApexBarButton.Enabled = printReceiptButton.Enabled ;
            }
            else
            {
                // Unchecking print disables the dependent boxes but does not clear their checks;
                // printButton_Click clears them before calling here.
                printReceiptButton.Enabled = false;
                ApexBarButton.Enabled = false;
            }
            return strConfigFlag;
        }

        /// <summary>
        /// Shows exactly one location radio as checked. Any unknown string falls back to Underneath
        /// on screen, but stringPrinterLocation keeps the unknown value.
        /// </summary>
        private void CheckPrinterLocationRadioBtn(string strPrinterLocation)
        {
            switch (strPrinterLocation)
            { 
                case "Underneath":
                    underneathButton.Checked = true;
                    separateButton.Checked = false;
                    sameCabinetButton.Checked = false;
                    customButton.Checked = false;
                    break ;
                case "Separate Print Tower":
                    underneathButton.Checked = false;
                    separateButton.Checked = true;
                    sameCabinetButton.Checked = false;
                    customButton.Checked = false;
                    break ;
                case "Same Cabinet": 
                    underneathButton.Checked = false;
                    separateButton.Checked = false;
                    sameCabinetButton.Checked = true;
                    customButton.Checked = false;
                    break ;
                case "Custom":
                    underneathButton.Checked = false;
                    separateButton.Checked = false;
                    sameCabinetButton.Checked = false;
                    customButton.Checked = true;
                    break ;
                default:
                    underneathButton.Checked = true;
                    separateButton.Checked = false;
                    sameCabinetButton.Checked = false;
                    customButton.Checked = false;
                    break ;
            }
        }
        
        /// <summary>
        /// Each location radio shows the advanced-options warning first and waits for OK, then
        /// selects itself and sets the string that SaveSettings compares.
        /// </summary>
        private void underneathButton_Click(object sender, System.EventArgs e)
        {
            AdvancedOptionsWarning();
            MyController.ChangesMade = true;
            underneathButton.Checked = true;
            separateButton.Checked = false;
            sameCabinetButton.Checked = false;
            customButton.Checked = false;
            stringPrinterLocation = "Underneath";
        }

        private void separateButton_Click(object sender, System.EventArgs e)
        {
            AdvancedOptionsWarning();
            MyController.ChangesMade = true;
            underneathButton.Checked = false ;
            separateButton.Checked = true;
            sameCabinetButton.Checked = false;
            customButton.Checked = false;
            stringPrinterLocation = "Separate Print Tower";
        }

        private void sameCabinetButton_Click(object sender, System.EventArgs e)
        {
            AdvancedOptionsWarning();
            MyController.ChangesMade = true;
            underneathButton.Checked = false;
            separateButton.Checked = false;
            sameCabinetButton.Checked = true;
            customButton.Checked = false;
            stringPrinterLocation = "Same Cabinet";
        }

        private void customButton_Click(object sender, System.EventArgs e)
        {
            AdvancedOptionsWarning();
            MyController.ChangesMade = true;
            underneathButton.Checked = false ;
            separateButton.Checked = false;
            sameCabinetButton.Checked = false;
            customButton.Checked = true;
            // After the field is set, the custom dialog opens modally; its result is not read
            // here.
            stringPrinterLocation = "Custom";
            
            FormPrintReleaseSetupCustomDialogXL printReleaseSetupCustomDialog = new FormPrintReleaseSetupCustomDialogXL();
            printReleaseSetupCustomDialog.ShowDialog();
        }

        /// <summary>
        /// Clears receipt and Apex before the mode is recomputed, so toggling print always restarts
        /// in plain print mode.
        /// </summary>
        private void printButton_Click(object sender, System.EventArgs e)
        {
            MyController.ChangesMade = true;
            printReceiptButton.Checked = false;
            ApexBarButton.Checked = false;
            stringPrintClaimTicke = PrintButtonToConfigValue();
        }

        /// <summary>
        /// The receipt button toggles its own check before this runs, so the recomputed mode
        /// reflects the new state.
        /// </summary>
        private void printReceiptButton_Click(object sender, System.EventArgs e)
        {
            MyController.ChangesMade = true;
            stringPrintClaimTicke = PrintButtonToConfigValue();
        }

        /// <summary>
        /// The check boxes toggle themselves on click (ButtonClickTogglesHighlight), so each
        /// handler copies the new Checked state into its flag.
        /// </summary>
        private void trayButton_Click(object sender, System.EventArgs e)
        {
            MyController.ChangesMade = true;
            bTraySensorsinUse = trayButton.Checked;
        }

        private void ApexBarButton_Click(object sender, EventArgs e)
        {
            MyController.ChangesMade = true;
            bApexBarcodeScannerInUse = ApexBarButton.Checked;
        }

        private void statusButton_Click(object sender, System.EventArgs e)
        {
            MyController.ChangesMade = true;
            bStatusDisplayinUse = statusButton.Checked;
        }

        /// <summary>
        /// Turning on the scanner forces claim-ticket printing on. It calls printButton_Click to
        /// reset the receipt and Apex boxes and store "Print Claim Ticket".
        /// </summary>
        private void barButton_Click(object sender, System.EventArgs e)
        {
            MyController.ChangesMade = true;
            bBarCodeScannerinUse = barButton.Checked;

            // make sure print is selected if barcode is checked
            if (bBarCodeScannerinUse && !printButton.Checked)
            {
                printButton.Checked = true;
                printButton_Click(null, e);
            }
            // The release-hold button follows the scanner box only while the action is enabled;
            // otherwise KioskViewUpdateActionEnabled keeps it disabled.
            if (ActionEnabled)
            {
                releaseAdvancedButton.Enabled = barButton.Checked;
            }
        }

        /// <summary>
        /// The index changes before the lookup. If GetCompletionText throws, the new index is kept
        /// and the error is only logged.
        /// </summary>
        private void orderTextUp_Click(object sender, System.EventArgs e)
        {
            MyController.ChangesMade = true;
            try
            {
                iCompletionTextIndex++;
                string completionTag = MyController.GetCompletionText(iCompletionTextIndex);
                ShowOrderCompletionTextTag(completionTag);
            }
            catch (Exception exp)
            {
                Logger.LogEvent(EventSeverity.Informational, EventCategory.ControlFlow, exp.Message);
            }
        }

        private void orderTextDown_Click(object sender, System.EventArgs e)
        {
            MyController.ChangesMade = true;
            try
            {
                iCompletionTextIndex--;
                string completionTag = MyController.GetCompletionText(iCompletionTextIndex);
                ShowOrderCompletionTextTag(completionTag);
            }
            catch (Exception exp)
            {
                Logger.LogEvent(EventSeverity.Informational, EventCategory.ControlFlow, exp.Message);
            }
        }

        /// <summary>
        /// Clears the literal text and stores the tag as the field's database key;
        /// GetCompletionTextTag reads this key back for saving. Errors are logged and rethrown to
        /// the arrow handlers.
        /// </summary>
        private void ShowOrderCompletionTextTag(string CompletionTextTag)
        {
            try
            {
                textOrderCompletion.Text = "";
                textOrderCompletion.TextDatabaseKey = CompletionTextTag;
                textOrderCompletion.Invalidate();
                InvalidateTextUpDownBtn();
            }
            catch (Exception exp)
            {
                Logger.LogInfo("FormPrintRelease - {0}", "ShowOrderCompletionTextTag", exp.Message);
                throw exp;
            }
        }
        private string GetCompletionTextTag()
        {
            try
            {
                return textOrderCompletion.TextDatabaseKey;
            }
            catch (Exception exp)
            {
                Logger.LogInfo("FormPrintRelease - {0}", "GetCompletionTextTag", exp.Message);
                throw exp;
            }
        }
        /// <summary>
        /// Enables the arrows from the index and the count. Example: with 3 texts, index 0 enables
        /// only up, 1 enables both, and 2 enables only down; with no texts both are disabled.
        /// </summary>
        private void InvalidateTextUpDownBtn()
        {
            if (iCmpletionTextCounts == 0)
            {
                orderTextUp.Enabled = false;
                orderTextDown.Enabled = false;
                return;
            }
            else if (iCompletionTextIndex <= 0)
            {
                orderTextUp.Enabled = true;
                orderTextDown.Enabled = false;
                return;
            }
            else if (iCompletionTextIndex >= (iCmpletionTextCounts - 1))//the second is 0 based
            {
                orderTextUp.Enabled = false;
                orderTextDown.Enabled = true;
                return;
            }
            else
            {
                orderTextUp.Enabled = true;
                orderTextDown.Enabled = true;
                return;
            }
        }

        /// <summary>
        /// Unsaved changes must be confirmed and saved before the hold-behavior screen opens.
        /// Choosing No cancels the launch and keeps the changes unsaved.
        /// </summary>
        private void releaseAdvancedButton_Click(object sender, EventArgs e)
        {
            bool proceed = true;
            if (MyController.ChangesMade)
            {
                proceed = VerifyUnaskedSave();
                if (proceed)
                {
                    SaveSettings();
                }
            }

            if (proceed)
            {
                MyController.LaunchDeviceBehaviorHold();
            }
        }

        /// <summary>
        /// Follows the same confirm, save and launch order as the release button, but opens the
        /// count-behavior screen.
        /// </summary>
        private void locationAdvancedButton_Click(object sender, EventArgs e)
        {
            bool proceed = true;
            if (MyController.ChangesMade)
            {
                proceed = VerifyUnaskedSave();
                if (proceed)
                {
                    SaveSettings();
                }
            }

            if (proceed)
            {
                MyController.LaunchDeviceBehaviorCount();
            }
            
        }

        /// <summary>
        /// Returns true only when the left (Continue/Yes) button was pressed; ButtonPressed is read
        /// after Dispose.
        /// </summary>
        private bool VerifyUnaskedSave()
        {
            KioskMessageBoxXL MessageBox = new KioskMessageBoxXL();
            MessageBox.TextColor = Color.White;
            MessageBox.LabelDatabaseKeys = "Common.Yes,Common.No";
            MessageBox.ButtonDatabaseKeys = "Dialog.Button.Continue,Dialog.Button.Cancel";
            MessageBox.MessageDatabaseKey = "FormPrintReleaseSetup.VerifyUnaskedSave";
            MessageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            MessageBox.ShowDialog();
            MessageBox.Dispose();
            return (MessageBox.ButtonPressed == (int)KioskMessageBox.ButtonPresses.ButtonLeft);
        }

        /// <summary>
        /// Modal notice with only an OK button, shown before every printer-location change is
        /// applied.
        /// </summary>
        private void AdvancedOptionsWarning()
        {
            KioskMessageBoxXL MessageBox = new KioskMessageBoxXL();
            MessageBox.TextColor = Color.White;
            MessageBox.LabelDatabaseKeys = "Common.OK";
            MessageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
            MessageBox.MessageDatabaseKey = "FormPrintReleaseSetup.AdvancedWarning";
            MessageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            MessageBox.ShowDialog();
            MessageBox.Dispose();
        }

        /// <summary>
        /// Follows the same confirm, save and launch order, but opens the gate-behavior screen.
        /// </summary>
        private void gateAdvancedButton_Click(object sender, EventArgs e)
        {
            bool proceed = true;
            if (MyController.ChangesMade)
            {
                proceed = VerifyUnaskedSave();
                if (proceed)
                {
                    SaveSettings();
                }
            }

            if (proceed)
            {
                MyController.LaunchDeviceBehaviorGate();
            }
        }
    }
}
