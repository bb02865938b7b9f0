/*
 * Presents a kiosk setup screen for print-release options (tray sensors, status display, bar code
 * scanners, claim-ticket printing, printer location and order completion text) and moves those
 * settings between the on-screen controls and an IController supplied through the base form. On
 * activation the form has the controller read the configuration into working fields, mirrors them
 * onto toggle buttons and remembers the printer location as read. Click handlers update the
 * working fields and set ChangesMade. The Save action passes the fields to SaveConfigInfo and,
 * when the printer location differs from the one read, rewrites the DontCountPrints property of
 * each enabled destination. The three advanced-option buttons offer to save pending changes before
 * asking the controller to open a device-behavior screen.
 */
using System;
using System.Text;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Specialized;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.DestinationSupport;
using Logging = Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
	/// <summary>
	/// Summary description for FormPrintReleaseSetup.
	/// </summary>
    public class FormPrintReleaseSetup : SetupKioskFormBase, IKioskViewTransition, IKioskActionSettings
	{
        /// <summary>
        /// Contract the form relies on: configuration is read into ref parameters and written back
        /// as plain values, completion texts are addressed by a zero-based index, and ChangesMade
        /// is the shared dirty flag that the click handlers set and PromptForVerify and the
        /// advanced-option handlers read.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            /// <summary>
            /// Each ref argument is overwritten with the stored value; DisplayConfigInfo passes the
            /// form's working fields so they hold the current configuration afterwards.
            /// </summary>
            void ReadConfigInfo(ref bool bTraySensorsinUse, ref bool bStatusDisplayinUse, ref bool bBarCodeScannerinUse, ref bool bApexBarcodeScannerInUse,
                                ref string strPrintClaimTicket, ref string strPrinterLoccation);
            /// <summary>
            /// Receives the working fields plus the completion text database key currently shown in
            /// textOrderCompletion.
            /// </summary>
            void SaveConfigInfo(bool bTraySensorsinUse, bool bStatusDisplayinUse, bool bBarCodeScannerinUse, bool bApexBarcodeScannerInUse,
                                string strPrintClaimTicket, string strPrinterLoccation, string completionTextTag);
            bool IsReceiptPrintTurnOn();
            int GetCompletionTextCounts();
            int GetOrgCompletionTextIndex();
            string GetCompletionText(int iCompletionTextIndex);

            bool ChangesMade { get; set; }

            void LaunchDeviceBehaviorHold();
            void LaunchDeviceBehaviorCount();
            void LaunchDeviceBehaviorGate();
        }
		
		#region member
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Because of the "as" cast this is null when the base form's Controller does not implement
        /// IController; PromptForVerify checks for that case, while the other callers use the
        /// result directly.
        /// </summary>
        private new IController MyController
        {
            get { return Controller as IController; }
        }

        /// <summary>
        /// Holds the four printer-location toggle buttons in the order underneath, separate, same
        /// cabinet, custom, so a list index selects one location for CheckRadioButton.
        /// </summary>
        ArrayList radioPrinterLocBtns = new ArrayList();
        ArrayList radioPrintTypeBtns = new ArrayList();

        /// <summary>
        /// Indices into radioPrinterLocBtns: 0 is underneath and 1 is separate.
        /// </summary>
        const int radioUnderneath          = 0;
        const int radioSeperate            = 1;
        const int radioPrinterLocNum       = 2;

        /// <summary>
        /// Named indices for the claim-ticket choices: not printed, printed, printed on receipt.
        /// </summary>
        const int radioNotPrint            = 0;
        const int radioPrint               = 1;
        const int radioPrintReceipt        = 2;
        const int radioPrintTypeNum        = 3;

        private Logging.LoggingHelper _logger;
        private ImageToggleButton barButton;
        private ImageToggleButton ApexBarButton;
        private ImageToggleButton statusButton;
        private ImageToggleButton trayButton;
        private ImageToggleButton separateButton;
        private ImageToggleButton underneathButton;
        private ImageToggleButton printReceiptButton;
        private ImageToggleButton printButton;

        private TransparentLabel TraySensorsInUseLabel;
        private TransparentLabel printerLocationLabel;
        private TransparentLabel separatePrintTowerLabel;
        private TransparentLabel underneathLabel;
        private TransparentLabel statusDisplayInUseLabel;
        private TransparentLabel barCodeScannerInUseLabel;
        private TransparentLabel printClaimTicketOnReceiptLabel;
        private TransparentLabel printClaimTicketLabel;
        private ImageBox setupPanal;
        private ImageBox imageBox1;
        private ImageBox horzLine;

        /// <summary>
        /// Working copy of the settings: ReadConfigInfo fills these, click handlers change them,
        /// and SaveSettings hands them to SaveConfigInfo unchanged.
        /// </summary>
        bool bTraySensorsinUse;
        bool bStatusDisplayinUse;
        bool bBarCodeScannerinUse;
        bool bApexBarcodeScannerInUse;
        /// <summary>
        /// Holds one of "Do Not Print Claim Ticket", "Print Claim Ticket" or "Print Claim Ticket On
        /// Receipt", the strings that CheckPrintClaimTicketBtn and PrintButtonToConfigValue use.
        /// </summary>
        string stringPrintClaimTicke = "";
        /// <summary>
        /// Holds "Underneath", "Separate Print Tower", "Same Cabinet" or "Custom"; the same
        /// literals are compared in SaveSettings and CheckPrinterLocationRadioBtn, so all three
        /// places must change together.
        /// </summary>
        string stringPrinterLocation = "";

        private ImageToggleButton sameCabinetButton;
        private ImageToggleButton customButton;
        private TransparentLabel sameCabinetLabel;
        private TransparentLabel customLabel;

        private ImageButton orderTextUp;
        private ImageButton orderTextDown;
        private TextField textOrderCompletion;
        private TransparentLabel OrderCompletionLabel;

        /// <summary>
        /// Zero-based position of the displayed completion text; iCmpletionTextCounts is the number
        /// of texts the controller reports, and InvalidateTextUpDownBtn compares the two.
        /// </summary>
        private int iCompletionTextIndex;
        private int iCmpletionTextCounts;
        private ImageBox imageBox2;
        private TransparentLabel transparentLabel1;

        /// <summary>
        /// Printer location as read in DisplayConfigInfo; SaveSettings only rewrites destination
        /// counting when stringPrinterLocation no longer equals it.
        /// </summary>
        private string oldPrinterLocation;

        private TransparentLabel releaseOptionsLabel;
        private ImageButton releaseAdvancedButton;
        private TransparentLabel releaseAdvancedLabel;

        private TransparentLabel locationAdvancedLabel;
        private ImageButton locationAdvancedButton;
        private TransparentLabel gateAdvancedLabel;
        private ImageButton gateAdvancedButton;
        #endregion

        #region construcor
        /// <summary>
        /// InitializeComponent must run before InitForm, because InitForm sets and repaints the
        /// controls it creates.
        /// </summary>
        public FormPrintReleaseSetup(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings) : base(viewSettings)
		{
			//
			// Required for Windows Form Designer support
			//

			InitializeComponent();            
			ButtonPlatformVisible = false;
            MessageTextKey = "FormPrintReleaseSetup.Instructions";
             
            InitForm();

		}
		#endregion

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are disposed only on an explicit Dispose, not when called from a
			// finalizer.
			if( disposing )
			{
                if (components != null)
                {
                    components.Dispose();
                }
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
            this.barButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.statusButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.trayButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.separateButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.underneathButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.printReceiptButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.printButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.TraySensorsInUseLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.printerLocationLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.separatePrintTowerLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.underneathLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.printClaimTicketOnReceiptLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.printClaimTicketLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.statusDisplayInUseLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.barCodeScannerInUseLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.setupPanal = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.horzLine = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.sameCabinetButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.customButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.sameCabinetLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.customLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.orderTextUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.orderTextDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.textOrderCompletion = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.OrderCompletionLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageBox2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.ApexBarButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.releaseOptionsLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.releaseAdvancedButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.releaseAdvancedLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.locationAdvancedLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.locationAdvancedButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.gateAdvancedLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.gateAdvancedButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.SuspendLayout();
            // 
            // barButton
            // 
            this.barButton.Checked = false;
            this.barButton.DatabaseKey = "Setup.CheckboxSmall";
            this.barButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.barButton.Hilighted = false;
            this.barButton.IdentifierForControl = null;
            this.barButton.Location = new System.Drawing.Point(23, 263);
            this.barButton.Name = "barButton";
            this.barButton.SecureLogging = false;
            this.barButton.Size = new System.Drawing.Size(55, 55);
            this.barButton.StaticContentControl = true;
            this.barButton.TabIndex = 24;
            this.barButton.Text = null;
            this.barButton.TextAlignLocked = false;
            this.barButton.TextColorKey = null;
            this.barButton.TextDatabaseKey = null;
            this.barButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.barButton.TextMargin = 0;
            this.barButton.TextOpacity = 255;
            this.barButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.barButton.TextUseParentText = false;
            this.barButton.Trimming = System.Drawing.StringTrimming.Word;
            this.barButton.Click += new System.EventHandler(this.barButton_Click);
            // 
            // statusButton
            // 
            this.statusButton.Checked = false;
            this.statusButton.DatabaseKey = "Setup.CheckboxSmall";
            this.statusButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.statusButton.Hilighted = false;
            this.statusButton.IdentifierForControl = null;
            this.statusButton.Location = new System.Drawing.Point(23, 194);
            this.statusButton.Name = "statusButton";
            this.statusButton.SecureLogging = false;
            this.statusButton.Size = new System.Drawing.Size(55, 55);
            this.statusButton.StaticContentControl = true;
            this.statusButton.TabIndex = 23;
            this.statusButton.Text = null;
            this.statusButton.TextAlignLocked = false;
            this.statusButton.TextColorKey = null;
            this.statusButton.TextDatabaseKey = null;
            this.statusButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.statusButton.TextMargin = 0;
            this.statusButton.TextOpacity = 255;
            this.statusButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.statusButton.TextUseParentText = false;
            this.statusButton.Trimming = System.Drawing.StringTrimming.Word;
            this.statusButton.Click += new System.EventHandler(this.statusButton_Click);
            // 
            // trayButton
            // 
            this.trayButton.Checked = false;
            this.trayButton.DatabaseKey = "Setup.CheckboxSmall";
            this.trayButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.trayButton.Hilighted = false;
            this.trayButton.IdentifierForControl = null;
            this.trayButton.Location = new System.Drawing.Point(23, 125);
            this.trayButton.Name = "trayButton";
            this.trayButton.SecureLogging = false;
            this.trayButton.Size = new System.Drawing.Size(55, 55);
            this.trayButton.StaticContentControl = true;
            this.trayButton.TabIndex = 22;
            this.trayButton.Text = null;
            this.trayButton.TextAlignLocked = false;
            this.trayButton.TextColorKey = null;
            this.trayButton.TextDatabaseKey = null;
            this.trayButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.trayButton.TextMargin = 0;
            this.trayButton.TextOpacity = 255;
            this.trayButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.trayButton.TextUseParentText = false;
            this.trayButton.Trimming = System.Drawing.StringTrimming.Word;
            this.trayButton.Click += new System.EventHandler(this.trayButton_Click);
            // 
            // separateButton
            // 
            this.separateButton.Checked = false;
            this.separateButton.DatabaseKey = "Common.Radio";
            this.separateButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.separateButton.Hilighted = false;
            this.separateButton.IdentifierForControl = null;
            this.separateButton.Location = new System.Drawing.Point(21, 449);
            this.separateButton.Name = "separateButton";
            this.separateButton.SecureLogging = false;
            this.separateButton.Size = new System.Drawing.Size(62, 62);
            this.separateButton.StaticContentControl = true;
            this.separateButton.TabIndex = 29;
            this.separateButton.Text = null;
            this.separateButton.TextAlignLocked = false;
            this.separateButton.TextColorKey = null;
            this.separateButton.TextDatabaseKey = null;
            this.separateButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.separateButton.TextMargin = 0;
            this.separateButton.TextOpacity = 255;
            this.separateButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.separateButton.TextUseParentText = false;
            this.separateButton.Trimming = System.Drawing.StringTrimming.Word;
            this.separateButton.Click += new System.EventHandler(this.separateButton_Click);
            // 
            // underneathButton
            // 
            this.underneathButton.Checked = false;
            this.underneathButton.DatabaseKey = "Common.Radio";
            this.underneathButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.underneathButton.Hilighted = false;
            this.underneathButton.IdentifierForControl = null;
            this.underneathButton.Location = new System.Drawing.Point(21, 379);
            this.underneathButton.Name = "underneathButton";
            this.underneathButton.SecureLogging = false;
            this.underneathButton.Size = new System.Drawing.Size(62, 62);
            this.underneathButton.StaticContentControl = true;
            this.underneathButton.TabIndex = 28;
            this.underneathButton.Text = null;
            this.underneathButton.TextAlignLocked = false;
            this.underneathButton.TextColorKey = null;
            this.underneathButton.TextDatabaseKey = null;
            this.underneathButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.underneathButton.TextMargin = 0;
            this.underneathButton.TextOpacity = 255;
            this.underneathButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.underneathButton.TextUseParentText = false;
            this.underneathButton.Trimming = System.Drawing.StringTrimming.Word;
            this.underneathButton.Click += new System.EventHandler(this.underneathButton_Click);
            // 
            // printReceiptButton
            // 
            this.printReceiptButton.Checked = false;
            this.printReceiptButton.DatabaseKey = "Setup.CheckboxSmall";
            this.printReceiptButton.Enabled = false;
            this.printReceiptButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.printReceiptButton.Hilighted = false;
            this.printReceiptButton.IdentifierForControl = null;
            this.printReceiptButton.Location = new System.Drawing.Point(95, 609);
            this.printReceiptButton.Name = "printReceiptButton";
            this.printReceiptButton.SecureLogging = false;
            this.printReceiptButton.Size = new System.Drawing.Size(62, 62);
            this.printReceiptButton.StaticContentControl = true;
            this.printReceiptButton.TabIndex = 35;
            this.printReceiptButton.Text = null;
            this.printReceiptButton.TextAlignLocked = false;
            this.printReceiptButton.TextColorKey = null;
            this.printReceiptButton.TextDatabaseKey = null;
            this.printReceiptButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.printReceiptButton.TextMargin = 0;
            this.printReceiptButton.TextOpacity = 255;
            this.printReceiptButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.printReceiptButton.TextUseParentText = false;
            this.printReceiptButton.Trimming = System.Drawing.StringTrimming.Word;
            this.printReceiptButton.Click += new System.EventHandler(this.printReceiptButton_Click);
            // 
            // printButton
            // 
            this.printButton.Checked = false;
            this.printButton.DatabaseKey = "Setup.CheckboxSmall";
            this.printButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.printButton.Hilighted = false;
            this.printButton.IdentifierForControl = null;
            this.printButton.Location = new System.Drawing.Point(23, 537);
            this.printButton.Name = "printButton";
            this.printButton.SecureLogging = false;
            this.printButton.Size = new System.Drawing.Size(62, 62);
            this.printButton.StaticContentControl = true;
            this.printButton.TabIndex = 34;
            this.printButton.Text = null;
            this.printButton.TextAlignLocked = false;
            this.printButton.TextColorKey = null;
            this.printButton.TextDatabaseKey = null;
            this.printButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.printButton.TextMargin = 0;
            this.printButton.TextOpacity = 255;
            this.printButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.printButton.TextUseParentText = false;
            this.printButton.Trimming = System.Drawing.StringTrimming.Word;
            this.printButton.Click += new System.EventHandler(this.printButton_Click);
            // 
            // TraySensorsInUseLabel
            // 
            this.TraySensorsInUseLabel.DatabaseKey = "FormPrintReleaseSetup.TraySensorsInUse";
            this.TraySensorsInUseLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.TraySensorsInUseLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
            this.TraySensorsInUseLabel.ForeColor = System.Drawing.Color.White;
            this.TraySensorsInUseLabel.IdentifierForControl = null;
            this.TraySensorsInUseLabel.Location = new System.Drawing.Point(103, 135);
            this.TraySensorsInUseLabel.Name = "TraySensorsInUseLabel";
            this.TraySensorsInUseLabel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.TraySensorsInUseLabel.Size = new System.Drawing.Size(375, 40);
            this.TraySensorsInUseLabel.StaticContentControl = true;
            this.TraySensorsInUseLabel.TabIndex = 19;
            this.TraySensorsInUseLabel.Text = "Tray Sensors in Use";
            this.TraySensorsInUseLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.TraySensorsInUseLabel.TextAlignLocked = false;
            this.TraySensorsInUseLabel.TextColorKey = null;
            this.TraySensorsInUseLabel.TextDatabaseKey = "FormPrintReleaseSetup.TraySensorsInUse";
            this.TraySensorsInUseLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
            this.TraySensorsInUseLabel.TextMargin = 0;
            this.TraySensorsInUseLabel.TextOpacity = 255;
            this.TraySensorsInUseLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.TraySensorsInUseLabel.TextUseParentText = true;
            this.TraySensorsInUseLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // printerLocationLabel
            // 
            this.printerLocationLabel.DatabaseKey = "FormPrintReleaseSetup.PrinterLocation";
            this.printerLocationLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.printerLocationLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.printerLocationLabel.ForeColor = System.Drawing.Color.White;
            this.printerLocationLabel.IdentifierForControl = null;
            this.printerLocationLabel.Location = new System.Drawing.Point(32, 341);
            this.printerLocationLabel.Name = "printerLocationLabel";
            this.printerLocationLabel.Size = new System.Drawing.Size(375, 40);
            this.printerLocationLabel.StaticContentControl = true;
            this.printerLocationLabel.TabIndex = 25;
            this.printerLocationLabel.Text = "Printer Location";
            this.printerLocationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.printerLocationLabel.TextAlignLocked = false;
            this.printerLocationLabel.TextColorKey = null;
            this.printerLocationLabel.TextDatabaseKey = "FormPrintReleaseSetup.PrinterLocation";
            this.printerLocationLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.printerLocationLabel.TextMargin = 0;
            this.printerLocationLabel.TextOpacity = 255;
            this.printerLocationLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.printerLocationLabel.TextUseParentText = true;
            this.printerLocationLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // separatePrintTowerLabel
            // 
            this.separatePrintTowerLabel.DatabaseKey = "FormPrintReleaseSetup.SeparatePrintTower";
            this.separatePrintTowerLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.separatePrintTowerLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
            this.separatePrintTowerLabel.ForeColor = System.Drawing.Color.White;
            this.separatePrintTowerLabel.IdentifierForControl = null;
            this.separatePrintTowerLabel.Location = new System.Drawing.Point(103, 460);
            this.separatePrintTowerLabel.Name = "separatePrintTowerLabel";
            this.separatePrintTowerLabel.Size = new System.Drawing.Size(310, 40);
            this.separatePrintTowerLabel.StaticContentControl = true;
            this.separatePrintTowerLabel.TabIndex = 27;
            this.separatePrintTowerLabel.Text = "separate Print Tower";
            this.separatePrintTowerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.separatePrintTowerLabel.TextAlignLocked = false;
            this.separatePrintTowerLabel.TextColorKey = null;
            this.separatePrintTowerLabel.TextDatabaseKey = "FormPrintReleaseSetup.SeparatePrintTower";
            this.separatePrintTowerLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
            this.separatePrintTowerLabel.TextMargin = 0;
            this.separatePrintTowerLabel.TextOpacity = 255;
            this.separatePrintTowerLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.separatePrintTowerLabel.TextUseParentText = true;
            this.separatePrintTowerLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // underneathLabel
            // 
            this.underneathLabel.DatabaseKey = "FormPrintReleaseSetup.Underneath";
            this.underneathLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.underneathLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
            this.underneathLabel.ForeColor = System.Drawing.Color.White;
            this.underneathLabel.IdentifierForControl = null;
            this.underneathLabel.Location = new System.Drawing.Point(103, 390);
            this.underneathLabel.Name = "underneathLabel";
            this.underneathLabel.Size = new System.Drawing.Size(310, 40);
            this.underneathLabel.StaticContentControl = true;
            this.underneathLabel.TabIndex = 26;
            this.underneathLabel.Text = "Underneath";
            this.underneathLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.underneathLabel.TextAlignLocked = false;
            this.underneathLabel.TextColorKey = null;
            this.underneathLabel.TextDatabaseKey = "FormPrintReleaseSetup.Underneath";
            this.underneathLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
            this.underneathLabel.TextMargin = 0;
            this.underneathLabel.TextOpacity = 255;
            this.underneathLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.underneathLabel.TextUseParentText = true;
            this.underneathLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // printClaimTicketOnReceiptLabel
            // 
            this.printClaimTicketOnReceiptLabel.DatabaseKey = "FormPrintReleaseSetup.PrintClaimTicketOnReceipt";
            this.printClaimTicketOnReceiptLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.printClaimTicketOnReceiptLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
            this.printClaimTicketOnReceiptLabel.ForeColor = System.Drawing.Color.White;
            this.printClaimTicketOnReceiptLabel.IdentifierForControl = null;
            this.printClaimTicketOnReceiptLabel.Location = new System.Drawing.Point(176, 619);
            this.printClaimTicketOnReceiptLabel.Name = "printClaimTicketOnReceiptLabel";
            this.printClaimTicketOnReceiptLabel.Size = new System.Drawing.Size(280, 40);
            this.printClaimTicketOnReceiptLabel.StaticContentControl = true;
            this.printClaimTicketOnReceiptLabel.TabIndex = 32;
            this.printClaimTicketOnReceiptLabel.Text = "Print Claim Ticket On Receipt";
            this.printClaimTicketOnReceiptLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.printClaimTicketOnReceiptLabel.TextAlignLocked = false;
            this.printClaimTicketOnReceiptLabel.TextColorKey = null;
            this.printClaimTicketOnReceiptLabel.TextDatabaseKey = "FormPrintReleaseSetup.PrintClaimTicketOnReceipt";
            this.printClaimTicketOnReceiptLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
            this.printClaimTicketOnReceiptLabel.TextMargin = 0;
            this.printClaimTicketOnReceiptLabel.TextOpacity = 255;
            this.printClaimTicketOnReceiptLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.printClaimTicketOnReceiptLabel.TextUseParentText = true;
            this.printClaimTicketOnReceiptLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // printClaimTicketLabel
            // 
            this.printClaimTicketLabel.DatabaseKey = "FormPrintReleaseSetup.PrintClaimTicket";
            this.printClaimTicketLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.printClaimTicketLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.printClaimTicketLabel.ForeColor = System.Drawing.Color.White;
            this.printClaimTicketLabel.IdentifierForControl = null;
            this.printClaimTicketLabel.Location = new System.Drawing.Point(103, 546);
            this.printClaimTicketLabel.Name = "printClaimTicketLabel";
            this.printClaimTicketLabel.Size = new System.Drawing.Size(375, 40);
            this.printClaimTicketLabel.StaticContentControl = true;
            this.printClaimTicketLabel.TabIndex = 31;
            this.printClaimTicketLabel.Text = "Print Claim Ticket";
            this.printClaimTicketLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.printClaimTicketLabel.TextAlignLocked = false;
            this.printClaimTicketLabel.TextColorKey = null;
            this.printClaimTicketLabel.TextDatabaseKey = "FormPrintReleaseSetup.PrintClaimTicket";
            this.printClaimTicketLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.printClaimTicketLabel.TextMargin = 0;
            this.printClaimTicketLabel.TextOpacity = 255;
            this.printClaimTicketLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.printClaimTicketLabel.TextUseParentText = true;
            this.printClaimTicketLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // statusDisplayInUseLabel
            // 
            this.statusDisplayInUseLabel.DatabaseKey = "FormPrintReleaseSetup.StatusDisplayInUse";
            this.statusDisplayInUseLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.statusDisplayInUseLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
            this.statusDisplayInUseLabel.ForeColor = System.Drawing.Color.White;
            this.statusDisplayInUseLabel.IdentifierForControl = null;
            this.statusDisplayInUseLabel.Location = new System.Drawing.Point(103, 205);
            this.statusDisplayInUseLabel.Name = "statusDisplayInUseLabel";
            this.statusDisplayInUseLabel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.statusDisplayInUseLabel.Size = new System.Drawing.Size(375, 40);
            this.statusDisplayInUseLabel.StaticContentControl = true;
            this.statusDisplayInUseLabel.TabIndex = 36;
            this.statusDisplayInUseLabel.Text = "Status Display in Use";
            this.statusDisplayInUseLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.statusDisplayInUseLabel.TextAlignLocked = false;
            this.statusDisplayInUseLabel.TextColorKey = null;
            this.statusDisplayInUseLabel.TextDatabaseKey = "FormPrintReleaseSetup.StatusDisplayInUse";
            this.statusDisplayInUseLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
            this.statusDisplayInUseLabel.TextMargin = 0;
            this.statusDisplayInUseLabel.TextOpacity = 255;
            this.statusDisplayInUseLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.statusDisplayInUseLabel.TextUseParentText = true;
            this.statusDisplayInUseLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // barCodeScannerInUseLabel
            // 
            this.barCodeScannerInUseLabel.DatabaseKey = "FormPrintReleaseSetup.BarCodeScannerInUse";
            this.barCodeScannerInUseLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.barCodeScannerInUseLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
            this.barCodeScannerInUseLabel.ForeColor = System.Drawing.Color.White;
            this.barCodeScannerInUseLabel.IdentifierForControl = null;
            this.barCodeScannerInUseLabel.Location = new System.Drawing.Point(103, 272);
            this.barCodeScannerInUseLabel.Name = "barCodeScannerInUseLabel";
            this.barCodeScannerInUseLabel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.barCodeScannerInUseLabel.Size = new System.Drawing.Size(375, 40);
            this.barCodeScannerInUseLabel.StaticContentControl = true;
            this.barCodeScannerInUseLabel.TabIndex = 37;
            this.barCodeScannerInUseLabel.Text = "Bar Code Scanner in Use";
            this.barCodeScannerInUseLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.barCodeScannerInUseLabel.TextAlignLocked = false;
            this.barCodeScannerInUseLabel.TextColorKey = null;
            this.barCodeScannerInUseLabel.TextDatabaseKey = "FormPrintReleaseSetup.BarCodeScannerInUse";
            this.barCodeScannerInUseLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
            this.barCodeScannerInUseLabel.TextMargin = 0;
            this.barCodeScannerInUseLabel.TextOpacity = 255;
            this.barCodeScannerInUseLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.barCodeScannerInUseLabel.TextUseParentText = true;
            this.barCodeScannerInUseLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // setupPanal
            // 
            this.setupPanal.DatabaseKey = "Setup.Panel";
            this.setupPanal.Location = new System.Drawing.Point(0, 81);
            this.setupPanal.Name = "setupPanal";
            this.setupPanal.Size = new System.Drawing.Size(704, 679);
            this.setupPanal.TabIndex = 66;
            // 
            // horzLine
            // 
            this.horzLine.DatabaseKey = "Common.HorizontalLineLong";
            this.horzLine.Location = new System.Drawing.Point(10, 334);
            this.horzLine.Name = "horzLine";
            this.horzLine.Size = new System.Drawing.Size(1004, 1);
            this.horzLine.TabIndex = 67;
            // 
            // imageBox1
            // 
            this.imageBox1.DatabaseKey = "Common.HorizontalLineLong";
            this.imageBox1.Location = new System.Drawing.Point(10, 524);
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.Size = new System.Drawing.Size(1004, 1);
            this.imageBox1.TabIndex = 68;
            // 
            // sameCabinetButton
            // 
            this.sameCabinetButton.Checked = false;
            this.sameCabinetButton.DatabaseKey = "Common.Radio";
            this.sameCabinetButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.sameCabinetButton.Hilighted = false;
            this.sameCabinetButton.IdentifierForControl = null;
            this.sameCabinetButton.Location = new System.Drawing.Point(436, 379);
            this.sameCabinetButton.Name = "sameCabinetButton";
            this.sameCabinetButton.SecureLogging = false;
            this.sameCabinetButton.Size = new System.Drawing.Size(62, 62);
            this.sameCabinetButton.StaticContentControl = true;
            this.sameCabinetButton.TabIndex = 69;
            this.sameCabinetButton.Text = null;
            this.sameCabinetButton.TextAlignLocked = false;
            this.sameCabinetButton.TextColorKey = null;
            this.sameCabinetButton.TextDatabaseKey = null;
            this.sameCabinetButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.sameCabinetButton.TextMargin = 0;
            this.sameCabinetButton.TextOpacity = 255;
            this.sameCabinetButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.sameCabinetButton.TextUseParentText = false;
            this.sameCabinetButton.Trimming = System.Drawing.StringTrimming.Word;
            this.sameCabinetButton.Click += new System.EventHandler(this.sameCabinetButton_Click);
            // 
            // customButton
            // 
            this.customButton.Checked = false;
            this.customButton.DatabaseKey = "Common.Radio";
            this.customButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.customButton.Hilighted = false;
            this.customButton.IdentifierForControl = null;
            this.customButton.Location = new System.Drawing.Point(436, 449);
            this.customButton.Name = "customButton";
            this.customButton.SecureLogging = false;
            this.customButton.Size = new System.Drawing.Size(62, 62);
            this.customButton.StaticContentControl = true;
            this.customButton.TabIndex = 70;
            this.customButton.Text = null;
            this.customButton.TextAlignLocked = false;
            this.customButton.TextColorKey = null;
            this.customButton.TextDatabaseKey = null;
            this.customButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.customButton.TextMargin = 0;
            this.customButton.TextOpacity = 255;
            this.customButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customButton.TextUseParentText = false;
            this.customButton.Trimming = System.Drawing.StringTrimming.Word;
            this.customButton.Click += new System.EventHandler(this.customButton_Click);
            // 
            // sameCabinetLabel
            // 
            this.sameCabinetLabel.DatabaseKey = "FormPrintReleaseSetup.SameCabinet";
            this.sameCabinetLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.sameCabinetLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
            this.sameCabinetLabel.ForeColor = System.Drawing.Color.White;
            this.sameCabinetLabel.IdentifierForControl = null;
            this.sameCabinetLabel.Location = new System.Drawing.Point(518, 390);
            this.sameCabinetLabel.Name = "sameCabinetLabel";
            this.sameCabinetLabel.Size = new System.Drawing.Size(310, 40);
            this.sameCabinetLabel.StaticContentControl = true;
            this.sameCabinetLabel.TabIndex = 71;
            this.sameCabinetLabel.Text = "Underneath";
            this.sameCabinetLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.sameCabinetLabel.TextAlignLocked = false;
            this.sameCabinetLabel.TextColorKey = null;
            this.sameCabinetLabel.TextDatabaseKey = "FormPrintReleaseSetup.SameCabinet";
            this.sameCabinetLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
            this.sameCabinetLabel.TextMargin = 0;
            this.sameCabinetLabel.TextOpacity = 255;
            this.sameCabinetLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.sameCabinetLabel.TextUseParentText = true;
            this.sameCabinetLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // customLabel
            // 
            this.customLabel.DatabaseKey = "FormPrintReleaseSetup.Custom";
            this.customLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.customLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
            this.customLabel.ForeColor = System.Drawing.Color.White;
            this.customLabel.IdentifierForControl = null;
            this.customLabel.Location = new System.Drawing.Point(518, 460);
            this.customLabel.Name = "customLabel";
            this.customLabel.Size = new System.Drawing.Size(310, 40);
            this.customLabel.StaticContentControl = true;
            this.customLabel.TabIndex = 72;
            this.customLabel.Text = "Underneath";
            this.customLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.customLabel.TextAlignLocked = false;
            this.customLabel.TextColorKey = null;
            this.customLabel.TextDatabaseKey = "FormPrintReleaseSetup.Custom";
            this.customLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
            this.customLabel.TextMargin = 0;
            this.customLabel.TextOpacity = 255;
            this.customLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customLabel.TextUseParentText = true;
            this.customLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // orderTextUp
            // 
            this.orderTextUp.DatabaseKey = "Common.SmallArrowUp";
            this.orderTextUp.Enabled = false;
            this.orderTextUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.orderTextUp.Hilighted = false;
            this.orderTextUp.IdentifierForControl = null;
            this.orderTextUp.Location = new System.Drawing.Point(935, 627);
            this.orderTextUp.Name = "orderTextUp";
            this.orderTextUp.SecureLogging = false;
            this.orderTextUp.Size = new System.Drawing.Size(75, 43);
            this.orderTextUp.StaticContentControl = true;
            this.orderTextUp.TabIndex = 76;
            this.orderTextUp.Text = null;
            this.orderTextUp.TextAlignLocked = false;
            this.orderTextUp.TextColorKey = null;
            this.orderTextUp.TextDatabaseKey = null;
            this.orderTextUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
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
            this.orderTextDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.orderTextDown.Hilighted = false;
            this.orderTextDown.IdentifierForControl = null;
            this.orderTextDown.Location = new System.Drawing.Point(935, 673);
            this.orderTextDown.Name = "orderTextDown";
            this.orderTextDown.SecureLogging = false;
            this.orderTextDown.Size = new System.Drawing.Size(75, 43);
            this.orderTextDown.StaticContentControl = true;
            this.orderTextDown.TabIndex = 75;
            this.orderTextDown.Text = null;
            this.orderTextDown.TextAlignLocked = false;
            this.orderTextDown.TextColorKey = null;
            this.orderTextDown.TextDatabaseKey = null;
            this.orderTextDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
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
            this.textOrderCompletion.ForeColor = System.Drawing.Color.White;
            this.textOrderCompletion.Location = new System.Drawing.Point(522, 592);
            this.textOrderCompletion.Name = "textOrderCompletion";
            this.textOrderCompletion.Size = new System.Drawing.Size(407, 157);
            this.textOrderCompletion.TabIndex = 74;
            this.textOrderCompletion.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.textOrderCompletion.TextAlignLocked = false;
            this.textOrderCompletion.TextColorKey = null;
            this.textOrderCompletion.TextDatabaseKey = null;
            this.textOrderCompletion.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.textOrderCompletion.TextMargin = 10;
            this.textOrderCompletion.TextOpacity = 255;
            this.textOrderCompletion.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textOrderCompletion.TextUseParentText = false;
            // 
            // OrderCompletionLabel
            // 
            this.OrderCompletionLabel.DatabaseKey = "FormMultiHeadSetup.OrderCompletionLabel";
            this.OrderCompletionLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.OrderCompletionLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.OrderCompletionLabel.ForeColor = System.Drawing.Color.White;
            this.OrderCompletionLabel.IdentifierForControl = null;
            this.OrderCompletionLabel.Location = new System.Drawing.Point(522, 546);
            this.OrderCompletionLabel.Name = "OrderCompletionLabel";
            this.OrderCompletionLabel.Size = new System.Drawing.Size(375, 40);
            this.OrderCompletionLabel.StaticContentControl = true;
            this.OrderCompletionLabel.TabIndex = 73;
            this.OrderCompletionLabel.Text = "Order Completion Text";
            this.OrderCompletionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.OrderCompletionLabel.TextAlignLocked = false;
            this.OrderCompletionLabel.TextColorKey = null;
            this.OrderCompletionLabel.TextDatabaseKey = "FormMultiHeadSetup.OrderCompletionLabel";
            this.OrderCompletionLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.OrderCompletionLabel.TextMargin = 0;
            this.OrderCompletionLabel.TextOpacity = 255;
            this.OrderCompletionLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.OrderCompletionLabel.TextUseParentText = true;
            this.OrderCompletionLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageBox2
            // 
            this.imageBox2.DatabaseKey = "Setup.VerticalLine";
            this.imageBox2.Location = new System.Drawing.Point(485, 538);
            this.imageBox2.Name = "imageBox2";
            this.imageBox2.Size = new System.Drawing.Size(2, 217);
            this.imageBox2.TabIndex = 77;
            // 
            // ApexBarButton
            // 
            this.ApexBarButton.Checked = false;
            this.ApexBarButton.DatabaseKey = "Setup.CheckboxSmall";
            this.ApexBarButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.ApexBarButton.Hilighted = false;
            this.ApexBarButton.IdentifierForControl = null;
            this.ApexBarButton.Location = new System.Drawing.Point(95, 678);
            this.ApexBarButton.Name = "ApexBarButton";
            this.ApexBarButton.SecureLogging = false;
            this.ApexBarButton.Size = new System.Drawing.Size(55, 55);
            this.ApexBarButton.StaticContentControl = true;
            this.ApexBarButton.TabIndex = 78;
            this.ApexBarButton.Text = null;
            this.ApexBarButton.TextAlignLocked = false;
            this.ApexBarButton.TextColorKey = null;
            this.ApexBarButton.TextDatabaseKey = null;
            this.ApexBarButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.ApexBarButton.TextMargin = 0;
            this.ApexBarButton.TextOpacity = 255;
            this.ApexBarButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ApexBarButton.TextUseParentText = false;
            this.ApexBarButton.Trimming = System.Drawing.StringTrimming.Word;
            this.ApexBarButton.Click += new System.EventHandler(this.ApexBarButton_Click);
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "FormPrintReleaseSetup.PrintAPEXClaimTicket";
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
            this.transparentLabel1.ForeColor = System.Drawing.Color.White;
            this.transparentLabel1.IdentifierForControl = null;
            this.transparentLabel1.Location = new System.Drawing.Point(176, 687);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.transparentLabel1.Size = new System.Drawing.Size(280, 40);
            this.transparentLabel1.StaticContentControl = true;
            this.transparentLabel1.TabIndex = 79;
            this.transparentLabel1.Text = "Bar Code Scanner in Use";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = null;
            this.transparentLabel1.TextDatabaseKey = "FormPrintReleaseSetup.PrintAPEXClaimTicket";
            this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = 255;
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // releaseOptionsLabel
            // 
            this.releaseOptionsLabel.DatabaseKey = "FormPrintReleaseSetup.ReleaseOptions";
            this.releaseOptionsLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.releaseOptionsLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.releaseOptionsLabel.ForeColor = System.Drawing.Color.White;
            this.releaseOptionsLabel.IdentifierForControl = null;
            this.releaseOptionsLabel.Location = new System.Drawing.Point(32, 87);
            this.releaseOptionsLabel.Name = "releaseOptionsLabel";
            this.releaseOptionsLabel.Size = new System.Drawing.Size(375, 40);
            this.releaseOptionsLabel.StaticContentControl = true;
            this.releaseOptionsLabel.TabIndex = 80;
            this.releaseOptionsLabel.Text = "Printer Location";
            this.releaseOptionsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.releaseOptionsLabel.TextAlignLocked = false;
            this.releaseOptionsLabel.TextColorKey = null;
            this.releaseOptionsLabel.TextDatabaseKey = "FormPrintReleaseSetup.ReleaseOptions";
            this.releaseOptionsLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.releaseOptionsLabel.TextMargin = 0;
            this.releaseOptionsLabel.TextOpacity = 255;
            this.releaseOptionsLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.releaseOptionsLabel.TextUseParentText = true;
            this.releaseOptionsLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // releaseAdvancedButton
            // 
            this.releaseAdvancedButton.DatabaseKey = "FormPrintReleaseSetup.AdvancedOptions";
            this.releaseAdvancedButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.releaseAdvancedButton.Hilighted = false;
            this.releaseAdvancedButton.IdentifierForControl = null;
            this.releaseAdvancedButton.Location = new System.Drawing.Point(485, 117);
            this.releaseAdvancedButton.Name = "releaseAdvancedButton";
            this.releaseAdvancedButton.SecureLogging = false;
            this.releaseAdvancedButton.Size = new System.Drawing.Size(79, 79);
            this.releaseAdvancedButton.StaticContentControl = true;
            this.releaseAdvancedButton.TabIndex = 81;
            this.releaseAdvancedButton.Text = "imageButton1";
            this.releaseAdvancedButton.TextAlignLocked = false;
            this.releaseAdvancedButton.TextColorKey = null;
            this.releaseAdvancedButton.TextDatabaseKey = null;
            this.releaseAdvancedButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.releaseAdvancedButton.TextMargin = 0;
            this.releaseAdvancedButton.TextOpacity = 255;
            this.releaseAdvancedButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.releaseAdvancedButton.TextUseParentText = false;
            this.releaseAdvancedButton.Trimming = System.Drawing.StringTrimming.Word;
            this.releaseAdvancedButton.UseVisualStyleBackColor = true;
            this.releaseAdvancedButton.Click += new System.EventHandler(this.releaseAdvancedButton_Click);
            // 
            // releaseAdvancedLabel
            // 
            this.releaseAdvancedLabel.DatabaseKey = "FormPrintReleaseSetup.PrintHolding";
            this.releaseAdvancedLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.releaseAdvancedLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.releaseAdvancedLabel.ForeColor = System.Drawing.Color.White;
            this.releaseAdvancedLabel.IdentifierForControl = null;
            this.releaseAdvancedLabel.Location = new System.Drawing.Point(570, 121);
            this.releaseAdvancedLabel.Name = "releaseAdvancedLabel";
            this.releaseAdvancedLabel.Size = new System.Drawing.Size(134, 85);
            this.releaseAdvancedLabel.StaticContentControl = true;
            this.releaseAdvancedLabel.TabIndex = 82;
            this.releaseAdvancedLabel.Text = "Underneath";
            this.releaseAdvancedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.releaseAdvancedLabel.TextAlignLocked = false;
            this.releaseAdvancedLabel.TextColorKey = null;
            this.releaseAdvancedLabel.TextDatabaseKey = "FormPrintReleaseSetup.PrintHolding";
            this.releaseAdvancedLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.releaseAdvancedLabel.TextMargin = 0;
            this.releaseAdvancedLabel.TextOpacity = 255;
            this.releaseAdvancedLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.releaseAdvancedLabel.TextUseParentText = true;
            this.releaseAdvancedLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // locationAdvancedLabel
            // 
            this.locationAdvancedLabel.DatabaseKey = "FormPrintReleaseSetup.PrintCounting";
            this.locationAdvancedLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.locationAdvancedLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.locationAdvancedLabel.ForeColor = System.Drawing.Color.White;
            this.locationAdvancedLabel.IdentifierForControl = null;
            this.locationAdvancedLabel.Location = new System.Drawing.Point(849, 375);
            this.locationAdvancedLabel.Name = "locationAdvancedLabel";
            this.locationAdvancedLabel.Size = new System.Drawing.Size(125, 85);
            this.locationAdvancedLabel.StaticContentControl = true;
            this.locationAdvancedLabel.TabIndex = 84;
            this.locationAdvancedLabel.Text = "Underneath";
            this.locationAdvancedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.locationAdvancedLabel.TextAlignLocked = false;
            this.locationAdvancedLabel.TextColorKey = null;
            this.locationAdvancedLabel.TextDatabaseKey = "FormPrintReleaseSetup.PrintCounting";
            this.locationAdvancedLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.locationAdvancedLabel.TextMargin = 0;
            this.locationAdvancedLabel.TextOpacity = 255;
            this.locationAdvancedLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.locationAdvancedLabel.TextUseParentText = true;
            this.locationAdvancedLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // locationAdvancedButton
            // 
            this.locationAdvancedButton.DatabaseKey = "FormPrintReleaseSetup.AdvancedOptions";
            this.locationAdvancedButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.locationAdvancedButton.Hilighted = false;
            this.locationAdvancedButton.IdentifierForControl = null;
            this.locationAdvancedButton.Location = new System.Drawing.Point(764, 371);
            this.locationAdvancedButton.Name = "locationAdvancedButton";
            this.locationAdvancedButton.SecureLogging = false;
            this.locationAdvancedButton.Size = new System.Drawing.Size(79, 79);
            this.locationAdvancedButton.StaticContentControl = true;
            this.locationAdvancedButton.TabIndex = 83;
            this.locationAdvancedButton.Text = "imageButton1";
            this.locationAdvancedButton.TextAlignLocked = false;
            this.locationAdvancedButton.TextColorKey = null;
            this.locationAdvancedButton.TextDatabaseKey = null;
            this.locationAdvancedButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.locationAdvancedButton.TextMargin = 0;
            this.locationAdvancedButton.TextOpacity = 255;
            this.locationAdvancedButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.locationAdvancedButton.TextUseParentText = false;
            this.locationAdvancedButton.Trimming = System.Drawing.StringTrimming.Word;
            this.locationAdvancedButton.UseVisualStyleBackColor = true;
            this.locationAdvancedButton.Click += new System.EventHandler(this.locationAdvancedButton_Click);
            // 
            // gateAdvancedLabel
            // 
            this.gateAdvancedLabel.DatabaseKey = "FormPrintReleaseSetup.PrinterBank";
            this.gateAdvancedLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.gateAdvancedLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.gateAdvancedLabel.ForeColor = System.Drawing.Color.White;
            this.gateAdvancedLabel.IdentifierForControl = null;
            this.gateAdvancedLabel.Location = new System.Drawing.Point(570, 243);
            this.gateAdvancedLabel.Name = "gateAdvancedLabel";
            this.gateAdvancedLabel.Size = new System.Drawing.Size(134, 85);
            this.gateAdvancedLabel.StaticContentControl = true;
            this.gateAdvancedLabel.TabIndex = 86;
            this.gateAdvancedLabel.Text = "Underneath";
            this.gateAdvancedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.gateAdvancedLabel.TextAlignLocked = false;
            this.gateAdvancedLabel.TextColorKey = null;
            this.gateAdvancedLabel.TextDatabaseKey = "FormPrintReleaseSetup.PrinterBank";
            this.gateAdvancedLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.gateAdvancedLabel.TextMargin = 0;
            this.gateAdvancedLabel.TextOpacity = 255;
            this.gateAdvancedLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.gateAdvancedLabel.TextUseParentText = true;
            this.gateAdvancedLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // gateAdvancedButton
            // 
            this.gateAdvancedButton.DatabaseKey = "FormPrintReleaseSetup.AdvancedOptions";
            this.gateAdvancedButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.gateAdvancedButton.Hilighted = false;
            this.gateAdvancedButton.IdentifierForControl = null;
            this.gateAdvancedButton.Location = new System.Drawing.Point(485, 239);
            this.gateAdvancedButton.Name = "gateAdvancedButton";
            this.gateAdvancedButton.SecureLogging = false;
            this.gateAdvancedButton.Size = new System.Drawing.Size(79, 79);
            this.gateAdvancedButton.StaticContentControl = true;
            this.gateAdvancedButton.TabIndex = 85;
            this.gateAdvancedButton.Text = "imageButton1";
            this.gateAdvancedButton.TextAlignLocked = false;
            this.gateAdvancedButton.TextColorKey = null;
            this.gateAdvancedButton.TextDatabaseKey = null;
            this.gateAdvancedButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtext;
            this.gateAdvancedButton.TextMargin = 0;
            this.gateAdvancedButton.TextOpacity = 255;
            this.gateAdvancedButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.gateAdvancedButton.TextUseParentText = false;
            this.gateAdvancedButton.Trimming = System.Drawing.StringTrimming.Word;
            this.gateAdvancedButton.UseVisualStyleBackColor = true;
            this.gateAdvancedButton.Click += new System.EventHandler(this.gateAdvancedButton_Click);
            // 
            // FormPrintReleaseSetup
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.gateAdvancedLabel);
            this.Controls.Add(this.gateAdvancedButton);
            this.Controls.Add(this.imageBox2);
            this.Controls.Add(this.imageBox1);
            this.Controls.Add(this.horzLine);
            this.Controls.Add(this.locationAdvancedLabel);
            this.Controls.Add(this.locationAdvancedButton);
            this.Controls.Add(this.releaseAdvancedLabel);
            this.Controls.Add(this.releaseAdvancedButton);
            this.Controls.Add(this.releaseOptionsLabel);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.ApexBarButton);
            this.Controls.Add(this.orderTextUp);
            this.Controls.Add(this.orderTextDown);
            this.Controls.Add(this.textOrderCompletion);
            this.Controls.Add(this.OrderCompletionLabel);
            this.Controls.Add(this.customLabel);
            this.Controls.Add(this.sameCabinetLabel);
            this.Controls.Add(this.customButton);
            this.Controls.Add(this.sameCabinetButton);
            this.Controls.Add(this.barCodeScannerInUseLabel);
            this.Controls.Add(this.statusDisplayInUseLabel);
            this.Controls.Add(this.printClaimTicketOnReceiptLabel);
            this.Controls.Add(this.printClaimTicketLabel);
            this.Controls.Add(this.separatePrintTowerLabel);
            this.Controls.Add(this.underneathLabel);
            this.Controls.Add(this.printerLocationLabel);
            this.Controls.Add(this.TraySensorsInUseLabel);
            this.Controls.Add(this.printReceiptButton);
            this.Controls.Add(this.printButton);
            this.Controls.Add(this.separateButton);
            this.Controls.Add(this.underneathButton);
            this.Controls.Add(this.barButton);
            this.Controls.Add(this.statusButton);
            this.Controls.Add(this.trayButton);
            this.Controls.Add(this.setupPanal);
            this.MessageTextKey = "FormPrintReleaseSetup.Message";
            this.Name = "FormPrintReleaseSetup";
            this.ShowInTaskbar = false;
            this.Text = "FormPrintReleaseSetup";
            this.Controls.SetChildIndex(this.setupPanal, 0);
            this.Controls.SetChildIndex(this.trayButton, 0);
            this.Controls.SetChildIndex(this.statusButton, 0);
            this.Controls.SetChildIndex(this.barButton, 0);
            this.Controls.SetChildIndex(this.underneathButton, 0);
            this.Controls.SetChildIndex(this.separateButton, 0);
            this.Controls.SetChildIndex(this.printButton, 0);
            this.Controls.SetChildIndex(this.printReceiptButton, 0);
            this.Controls.SetChildIndex(this.TraySensorsInUseLabel, 0);
            this.Controls.SetChildIndex(this.printerLocationLabel, 0);
            this.Controls.SetChildIndex(this.underneathLabel, 0);
            this.Controls.SetChildIndex(this.separatePrintTowerLabel, 0);
            this.Controls.SetChildIndex(this.printClaimTicketLabel, 0);
            this.Controls.SetChildIndex(this.printClaimTicketOnReceiptLabel, 0);
            this.Controls.SetChildIndex(this.statusDisplayInUseLabel, 0);
            this.Controls.SetChildIndex(this.barCodeScannerInUseLabel, 0);
            this.Controls.SetChildIndex(this.sameCabinetButton, 0);
            this.Controls.SetChildIndex(this.customButton, 0);
            this.Controls.SetChildIndex(this.sameCabinetLabel, 0);
            this.Controls.SetChildIndex(this.customLabel, 0);
            this.Controls.SetChildIndex(this.OrderCompletionLabel, 0);
            this.Controls.SetChildIndex(this.textOrderCompletion, 0);
            this.Controls.SetChildIndex(this.orderTextDown, 0);
            this.Controls.SetChildIndex(this.orderTextUp, 0);
            this.Controls.SetChildIndex(this.ApexBarButton, 0);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            this.Controls.SetChildIndex(this.releaseOptionsLabel, 0);
            this.Controls.SetChildIndex(this.releaseAdvancedButton, 0);
            this.Controls.SetChildIndex(this.releaseAdvancedLabel, 0);
            this.Controls.SetChildIndex(this.locationAdvancedButton, 0);
            this.Controls.SetChildIndex(this.locationAdvancedLabel, 0);
            this.Controls.SetChildIndex(this.horzLine, 0);
            this.Controls.SetChildIndex(this.imageBox1, 0);
            this.Controls.SetChildIndex(this.imageBox2, 0);
            this.Controls.SetChildIndex(this.gateAdvancedButton, 0);
            this.Controls.SetChildIndex(this.gateAdvancedLabel, 0);
            this.ResumeLayout(false);

        }
		#endregion

        #region IKioskViewTransition Members
        /// <summary>
        /// EnteringForm runs before DisplayConfigInfo so the controller is prepared before any
        /// configuration is read and shown.
        /// </summary>
        public void KioskViewActivated()
        {
            MyController.EnteringForm();
            DisplayConfigInfo();
        }
        #endregion IKioskViewTransition Members

        #region IKioskActionSettings Members

        /// <summary>
        /// After the base class decides whether the action is enabled, the advanced buttons follow
        /// it; the hold-behavior button is additionally limited to when the bar code scanner box is
        /// checked.
        /// </summary>
        public override void KioskViewUpdateActionEnabled()
        {
            base.KioskViewUpdateActionEnabled();
            if (ActionEnabled)
            {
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

        public bool ActionVisible
        {
            get
            {
                return true;
            }
        }

        public string ActionGraphicKey
        {
            get
            {
                return "Navigate.Action.Done";
            }
        }

        public string ActionTextKey
        {
            get
            {
                return "Navigate.Save";
            }
        }
        public override bool PreviousVisible
        {
            get
            {
                return true;
            }
        } 
        public override bool StartOverVisible
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// A failed save shows an alert and skips base.HandleAction, so the screen stays open with
        /// the unsaved values still in place.
        /// </summary>
        public override void HandleAction()
        {
            if (SaveSettings())
            {
                base.HandleAction();
            }
            else
            {
                KioskMessageBox messageBox = new KioskMessageBox();
                messageBox.MessageDatabaseKey = "Setup.FailedToSave";
                messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                messageBox.LabelDatabaseKeys = "Common.OK";
                // ShowDialog blocks until the operator presses OK; the box is disposed straight
                // after.
                messageBox.ShowDialog();
                messageBox.Dispose();
                messageBox = null;
            }
        }

        public override void HandleTimeout()
        {
            base.HandleTimeout();
        }


        #endregion

        /// <summary>
        /// Reports that a verify prompt is needed only when a controller is present and some
        /// handler has set ChangesMade.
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

        /// <summary>
        /// Creates the logging helper on first use and reuses it afterwards.
        /// </summary>
        Logging.LoggingHelper Logger
        {
            get
            {
                if (null == _logger)
                {
                    _logger = new Logging.LoggingHelper("FormPrintReleaseSetup");
                }
                return _logger;
            }
        }
        /// <summary>
        /// Defaults with only Underneath selected; these are shown until KioskViewActivated
        /// overwrites them with the stored configuration.
        /// </summary>
        private void InitForm()
        {
            InitRadioButtonArray();

            trayButton.Checked           =      false;
            statusButton.Checked         =      false;
            barButton.Checked            =      false;
            separateButton.Checked       =      false;
            underneathButton.Checked     =      true;
            sameCabinetButton.Checked    =      false;
            customButton.Checked         =      false;
            printButton.Checked          =      false;
            printReceiptButton.Checked   =      false;
            ApexBarButton.Checked        =      false;

            UpdateForm();

        }
        /// <summary>
        /// Repaints every toggle button so a change to Checked made in code shows immediately.
        /// </summary>
        private void UpdateForm()
        {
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
        private void InitRadioButtonArray()
        {
            radioPrinterLocBtns.Add(underneathButton);
            radioPrinterLocBtns.Add(separateButton);
            radioPrinterLocBtns.Add(sameCabinetButton);
            radioPrinterLocBtns.Add(customButton);
        }
        /// <summary>
        /// Walks the first radioButtonNum entries, checking the one at btnIndex and clearing the
        /// rest, then repaints each; for btnIndex 1 and radioButtonNum 2, entry 0 is cleared and
        /// entry 1 checked. Any exception is logged and 0 is returned instead of btnIndex.
        /// </summary>
        private int CheckRadioButton(int btnIndex, ArrayList radioButtons, int radioButtonNum)
        {

            try
            {
                for (int i = 0; i < radioButtonNum; i++)
                {
                    if (i != btnIndex)
                    {
                        ((ImageToggleButton)radioButtons[i]).Checked = false;
                    }
                    else
                    {
                        ((ImageToggleButton)radioButtons[i]).Checked = true;
                    }

                    ((ImageToggleButton)radioButtons[i]).Update();
                }

                return btnIndex;
            }
            catch (System.Exception ex)
            {
                _logger.LogInfo("FormPrintReleaseSetup - {0}", "CheckRadioButton", ex.Message);
                return 0;
            }
        }
        /// <summary>
        /// Returns false only when SaveConfigInfo or the destination enumeration throws; a failure
        /// on a single destination is logged inside the loop and does not change the result.
        /// </summary>
        bool SaveSettings()
        {
            bool ret = true;
            try 
            {
                MyController.SaveConfigInfo(bTraySensorsinUse, bStatusDisplayinUse, bBarCodeScannerinUse, bApexBarcodeScannerInUse,
                                            stringPrintClaimTicke, stringPrinterLocation, GetCompletionTextTag());

                // SDOO-6835: Clear per-printer DontCountPrints field when printer location changes
                if (stringPrinterLocation != oldPrinterLocation)
                {
                    Logger.LogInfo("SaveSettings: resetting DontCountPrints per SRFS");
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat("Printer Location = {0}\n", stringPrinterLocation);
                    // Both tables hold one entry keyed by the DontCountPrints property name, true
                    // in one and false in the other, so each destination update just picks a
                    // table.
                    string updatedField = eDestinationProperty.DontCountPrints.ToString();

                    Hashtable htNotCounted = new Hashtable();
                    Hashtable htCounted = new Hashtable();
                    htNotCounted.Add(updatedField, true);
                    htCounted.Add(updatedField, false);

                    StringCollection destinations;
                    // destinations lists the enabled destinations that are walked;
                    // underneathDestinations lists enabled thermal local destinations and is only
                    // used for membership tests.
                    DestinationMgr.Mgr.DestinationEnabled(out destinations);
                    string[] underneathDestinations;
                    DestinationMgr.Mgr.GetEnabledThermalLocalDestinations(out underneathDestinations);

                    // Example with the location changed to "Same Cabinet": each thermal
                    // destination gets htNotCounted and each other destination gets htCounted.
                    foreach (string destination in destinations)
                    {
                        // A per-destination try keeps one failing update from stopping the
                        // remaining destinations.
                        try
                        {
                            bool isNotCounted = false;

                            // (Separate Print Tower) @ everything is not-counted
                            // (Same Cabinet) @ thermal printers are not counted
                            // (Underneath) @ underneath thermal printers are not counted
                            // (Custom) @ dialog designates not counted; everything else is counted
                            if (stringPrinterLocation.Equals("Separate Print Tower"))
                            {
                                isNotCounted = true;
                            }
                            else if (stringPrinterLocation.Equals("Same Cabinet"))
                            {
                                isNotCounted = DestinationMgr.Mgr.IsThermalDestination(destination);
                            }
                            else if (stringPrinterLocation.Equals("Underneath"))
                            {
                                isNotCounted = (Array.IndexOf(underneathDestinations, destination) >= 0);
                            }
                            else if (stringPrinterLocation.Equals("Custom"))
                            {
                                // In the Custom case only destinations outside the underneath list
                                // are forced to counted; those inside it are skipped here.
                                if (Array.IndexOf(underneathDestinations, destination) >= 0)
                                {
                                    // SDOO-7660: keep previous value
                                    continue;
                                }
                                isNotCounted = false;
                            }
                            else
                            {
                                // A location outside the four known strings changes no
                                // destination.
                                Logger.LogErr("SaveSettings: unexpected stringPrinterLocation '{0}'",
                                              stringPrinterLocation);
                                continue;
                            }

                            // The log records the counted state, the inverse of isNotCounted, so
                            // "true" means prints are counted.
                            sb.AppendFormat("{0} -> {1}\n", destination, !isNotCounted);
                            // Each update is applied at the Basic service level for that
                            // destination alone.
                            DestinationMgr.Mgr.UpdateServiceLevel(
                                    new int[] { (int)DestinationMgr.EServiceLevel.Basic },
                                    destination, (isNotCounted ? htNotCounted : htCounted));
                        }
                        catch (Exception ee)
                        {
                            Logger.LogErr("SaveSettings: exception updating DontCountPrints field for destination {0}: {1}",
                                          destination, ee.ToString());
                        }
                    }

                    // The summary is logged once after all destinations, with one line per
                    // destination that was updated.
                    Logger.LogInfo("SaveSettings:\n{0}", sb.ToString());
                }
            }
            catch (System.Exception ex)
            {
                Logger.LogErr("Failed SaveSettings: {0}", ex.Message);
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Order matters: the claim-ticket state is applied before the receipt-print check, and
        /// oldPrinterLocation is captured only after ReadConfigInfo has filled
        /// stringPrinterLocation.
        /// </summary>
        void DisplayConfigInfo()
        {
            string itemName = "";

            MyController.ReadConfigInfo(ref bTraySensorsinUse, ref bStatusDisplayinUse, ref bBarCodeScannerinUse, ref bApexBarcodeScannerInUse, 
                                        ref stringPrintClaimTicke, ref stringPrinterLocation);

            trayButton.Checked= bTraySensorsinUse;
            statusButton.Checked = bStatusDisplayinUse;
            barButton.Checked = bBarCodeScannerinUse;
            // CheckPrintClaimTicketBtn, called next, sets ApexBarButton again from the
            // claim-ticket string, so this value survives only when that string matches none of
            // its cases.
            ApexBarButton.Checked = bApexBarcodeScannerInUse;            
            
            CheckPrintClaimTicketBtn(stringPrintClaimTicke);
            // For an unrecognised or empty string the radios show Underneath, while
            // stringPrinterLocation keeps the value as read until a location button is clicked.
            CheckPrinterLocationRadioBtn(stringPrinterLocation);
            

            //Graying Out "Print Claim Ticket on Receipt button" if receipt printing is off...
            printReceiptButton.Enabled = printReceiptButton.Enabled && MyController.IsReceiptPrintTurnOn();
            // The Apex scanner box is only usable when the receipt box is.
            ApexBarButton.Enabled = printReceiptButton.Enabled;


            //Text Completion Tag
            iCmpletionTextCounts = MyController.GetCompletionTextCounts();
            // The index comes from the controller and the visible text is fetched for it, so the
            // arrows and the shown text start in step.
            iCompletionTextIndex = MyController.GetOrgCompletionTextIndex();
            itemName = MyController.GetCompletionText(iCompletionTextIndex);
            ShowOrderCompletionTextTag(itemName);
            
            // The hold-behavior button depends on the bar code scanner setting.
            releaseAdvancedButton.Enabled = barButton.Checked;

            // Taken after ReadConfigInfo so a save changes destinations only if the operator
            // picked a different location.
            oldPrinterLocation = stringPrinterLocation;
            UpdateForm();
        }

        /// <summary>
        /// Sets the print and receipt boxes from the stored string; the receipt and Apex boxes are
        /// enabled only when the controller reports receipt printing on, and Apex is checked only
        /// if it is enabled and bApexBarcodeScannerInUse is set. Any other string leaves the
        /// controls untouched.
        /// </summary>
        private void CheckPrintClaimTicketBtn(string strPrintClaimTicke)
        {
            switch (strPrintClaimTicke)
            {
                case "Do Not Print Claim Ticket":
                    printButton.Checked = false;
                    printReceiptButton.Checked = false;
                    printReceiptButton.Enabled = false;

                    ApexBarButton.Checked = false;
                    ApexBarButton.Enabled = false;
                    break;                  
                case "Print Claim Ticket":
                    printButton.Checked = true;
                    printReceiptButton.Checked = false;
                    printReceiptButton.Enabled = MyController.IsReceiptPrintTurnOn();

                    
                    ApexBarButton.Enabled = printReceiptButton.Enabled;
                    ApexBarButton.Checked = ApexBarButton.Enabled&&bApexBarcodeScannerInUse;

                    break;                    
                case "Print Claim Ticket On Receipt":
                    printButton.Checked = true;
                    printReceiptButton.Checked = true;                    
                    printReceiptButton.Enabled = MyController.IsReceiptPrintTurnOn();
                    
                    
                    ApexBarButton.Enabled = printReceiptButton.Enabled;
                    ApexBarButton.Checked = ApexBarButton.Enabled && bApexBarcodeScannerInUse;
                    break;
            }
        }


        /// <summary>
        /// Reads the check boxes back into the stored string and also refreshes which dependent
        /// boxes are enabled. Example: print checked and receipt unchecked gives "Print Claim
        /// Ticket", with the receipt box enabled only if receipt printing is on.
        /// </summary>
        private string PrintButtonToConfigValue()
        {
            string retVal = "Do Not Print Claim Ticket";

            if (printButton.Checked)
            {                
                printReceiptButton.Enabled = MyController.IsReceiptPrintTurnOn();                

                if (printReceiptButton.Checked)
                {
                    retVal = "Print Claim Ticket On Receipt";
                }
                else //not print on receipt
                {
                    retVal = "Print Claim Ticket";
                }

                ApexBarButton.Enabled = printReceiptButton.Enabled;
            }
            else  //Do not print
            {
                // With printing off both dependent boxes are disabled but keep their Checked
                // state; printButton_Click clears those before calling here.
                printReceiptButton.Enabled = false;
                ApexBarButton.Enabled = false;
            }

            return retVal;
        }

        /// <summary>
        /// Shows exactly one location radio as checked; any string outside the four cases selects
        /// Underneath.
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
                    break;
                case "Separate Print Tower":
                    underneathButton.Checked = false;
                    separateButton.Checked = true;
                    sameCabinetButton.Checked = false;
                    customButton.Checked = false;
                    break;
                case "Same Cabinet":
                    underneathButton.Checked = false;
                    separateButton.Checked = false;
                    sameCabinetButton.Checked = true;
                    customButton.Checked = false;
                    break;
                case "Custom":
                    underneathButton.Checked = false;
                    separateButton.Checked = false;
                    sameCabinetButton.Checked = false;
                    customButton.Checked = true;
                    break;
                default:
                    underneathButton.Checked = true;
                    separateButton.Checked = false;
                    sameCabinetButton.Checked = false;
                    customButton.Checked = false;
                    break;
            }
        }

        /// <summary>
        /// Each location handler shows the advanced-options warning first, then marks the form
        /// changed, selects its radio and sets the location string that SaveSettings compares.
        /// </summary>
        private void underneathButton_Click(object sender, EventArgs e)
        {
            AdvancedOptionsWarning();

            MyController.ChangesMade = true;
            underneathButton.Checked = true;
            separateButton.Checked = false;
            sameCabinetButton.Checked = false;
            customButton.Checked = false;
            stringPrinterLocation = "Underneath";
        }

        private void separateButton_Click(object sender, EventArgs e)
        {
            AdvancedOptionsWarning();
            
            MyController.ChangesMade = true;
            underneathButton.Checked = false;
            separateButton.Checked = true;
            sameCabinetButton.Checked = false;
            customButton.Checked = false;
            stringPrinterLocation = "Separate Print Tower";
        }

        void sameCabinetButton_Click(object sender, EventArgs e)
        {
            AdvancedOptionsWarning();

            MyController.ChangesMade = true;
            underneathButton.Checked = false;
            separateButton.Checked = false;
            sameCabinetButton.Checked = true;
            customButton.Checked = false;
            stringPrinterLocation = "Same Cabinet";
        }

        void customButton_Click(object sender, EventArgs e)
        {
            AdvancedOptionsWarning();

            MyController.ChangesMade = true;
            underneathButton.Checked = false;
            separateButton.Checked = false;
            sameCabinetButton.Checked = false;
            customButton.Checked = true;
            stringPrinterLocation = "Custom";

            // The dialog is modal, so the location handler does not finish until it is closed.
            FormPrintReleaseSetupCustomDialog formCustomDialog = new FormPrintReleaseSetupCustomDialog();
            formCustomDialog.ShowDialog();
        }

        /// <summary>
        /// Clearing the receipt and Apex boxes first means checking print always yields "Print
        /// Claim Ticket", and unchecking it yields "Do Not Print Claim Ticket".
        /// bApexBarcodeScannerInUse is left as it was.
        /// </summary>
        private void printButton_Click(object sender, EventArgs e)
        {
            MyController.ChangesMade = true;
            printReceiptButton.Checked = false;
            ApexBarButton.Checked = false;
            stringPrintClaimTicke = PrintButtonToConfigValue();
        }

        private void printReceiptButton_Click(object sender, EventArgs e)
        {
            MyController.ChangesMade = true;
            stringPrintClaimTicke = PrintButtonToConfigValue();
        }

        /// <summary>
        /// These check-box handlers run after the toggle has flipped, so Checked already holds the
        /// new state to copy into the working field.
        /// </summary>
        private void trayButton_Click(object sender, EventArgs e)
        {
            MyController.ChangesMade = true;            
            bTraySensorsinUse = trayButton.Checked;
        }

        private void ApexBarButton_Click(object sender, EventArgs e)
        {
            MyController.ChangesMade = true;
            bApexBarcodeScannerInUse = ApexBarButton.Checked;
        }

        private void statusButton_Click(object sender, EventArgs e)
        {
            MyController.ChangesMade = true;
            bStatusDisplayinUse = statusButton.Checked;
        }

        private void barButton_Click(object sender, EventArgs e)
        {
            MyController.ChangesMade = true;
            bBarCodeScannerinUse = barButton.Checked;
            // Turning the scanner on forces claim-ticket printing on; the handler is called
            // directly so the stored string and dependent boxes update as if print were clicked.
            if (bBarCodeScannerinUse && !printButton.Checked)
            {
                printButton.Checked = true;
                printButton_Click(null, e);
            }
            // Only adjusts the hold-behavior button when the action is enabled, matching
            // KioskViewUpdateActionEnabled.
            if (ActionEnabled)
            {
                releaseAdvancedButton.Enabled = barButton.Checked;
            }
        }

        /// <summary>
        /// The index moves before the lookup; InvalidateTextUpDownBtn then disables an arrow at
        /// either end, which keeps later clicks within 0 to count minus 1. Lookup errors are logged
        /// and not rethrown.
        /// </summary>
        private void orderTextUp_Click(object sender, EventArgs e)
        {
            MyController.ChangesMade = true;

            try
            {
                iCompletionTextIndex++;
                ShowOrderCompletionTextTag(MyController.GetCompletionText(iCompletionTextIndex));
            }
            catch(Exception ex)
            {
                _logger.LogEvent(Logging.EventSeverity.Error, Logging.EventCategory.ControlFlow, 
                    ex.Message);
            }
        }

        private void orderTextDown_Click(object sender, EventArgs e)
        {
            MyController.ChangesMade = true;

            try
            {
                iCompletionTextIndex--;
                ShowOrderCompletionTextTag(MyController.GetCompletionText(iCompletionTextIndex));
            }
            catch (Exception ex)
            {
                _logger.LogEvent(Logging.EventSeverity.Error, Logging.EventCategory.ControlFlow,
                    ex.Message);
            }
        }

        /// <summary>
        /// show the text field with the tag
        /// </summary>
        /// <param name="CompletionTextTag"></param>
        private void ShowOrderCompletionTextTag(string CompletionTextTag)
        {
            try
            {
                // Clearing Text and setting TextDatabaseKey makes the field show the text for that
                // key; GetCompletionTextTag reads the same key back when saving.
                textOrderCompletion.Text = "";
                textOrderCompletion.TextDatabaseKey = CompletionTextTag;
                textOrderCompletion.Invalidate();
                InvalidateTextUpDownBtn();
            }
            catch (System.Exception ex)
            {
                _logger.LogInfo("FormPrintRelease - {0}", "ShowOrderCompletionTextTag", ex.Message);
                // Rethrows after logging, so the arrow handlers' own catch receives the error.
                throw ex;
            }
        }

        /// <summary>
        /// Returns the database key, not the visible text, and SaveSettings passes it to
        /// SaveConfigInfo as the completion text tag.
        /// </summary>
        private string GetCompletionTextTag()
        {
            try
            {
                return textOrderCompletion.TextDatabaseKey;
            }
            catch (System.Exception ex)
            {
                _logger.LogInfo("FormPrintRelease - {0}", "GetCompletionTextTag", ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Enable or disable the Text Up/Down button
        /// according to the current index of text
        /// </summary>
        private void InvalidateTextUpDownBtn()
        {
            // Example with three texts: index 0 enables only up, index 2 enables only down, index
            // 1 enables both; with no texts both arrows are off.
            if (iCmpletionTextCounts == 0)
            {
                orderTextUp.Enabled = false;
                orderTextDown.Enabled = false;
            }
            else if (iCompletionTextIndex <= 0)
            {
                orderTextUp.Enabled = true;
                orderTextDown.Enabled = false; 
            }
            else if (iCompletionTextIndex >= (iCmpletionTextCounts - 1))
            {
                orderTextUp.Enabled = false;
                orderTextDown.Enabled = true;
            }
            else
            {
                orderTextUp.Enabled = true;
                orderTextDown.Enabled = true;
            }
        }

        /// <summary>
        /// Unsaved changes are offered for saving first; choosing Continue saves and then opens the
        /// hold-behavior screen, choosing Cancel opens nothing and keeps the edits.
        /// </summary>
        private void releaseAdvancedButton_Click(object sender, EventArgs e)
        {
            bool bResult = true;

            if (MyController.ChangesMade)
            {
                bResult = VerifyUnaskedSave();
                if (bResult)
                {
                    SaveSettings();
                }
            }

            if (bResult)
            {
                MyController.LaunchDeviceBehaviorHold();
            }
        }

        private void locationAdvancedButton_Click(object sender, EventArgs e)
        {
            bool result = true;

            if (MyController.ChangesMade)
            {
                result = VerifyUnaskedSave();
                if (result)
                {
                    SaveSettings();
                }
            }

            if (result)
            {
                MyController.LaunchDeviceBehaviorCount();
            }
        }

        /// <summary>
        /// Returns true when the first button, Continue, is pressed; ButtonPressed is read after
        /// Dispose.
        /// </summary>
        private bool VerifyUnaskedSave()
        {
            KioskMessageBox messageBox = new KioskMessageBox();
            messageBox.TextColor = Color.White;
            messageBox.LabelDatabaseKeys = "Common.Yes,Common.No";
            messageBox.ButtonDatabaseKeys = "Dialog.Button.Continue,Dialog.Button.Cancel";
            messageBox.MessageDatabaseKey = "FormPrintReleaseSetup.VerifyUnaskedSave";
            messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            messageBox.ShowDialog();
            messageBox.Dispose();
            return (messageBox.ButtonPressed == 0);
        }

        /// <summary>
        /// Informational only: the operator can only acknowledge, and the calling location handler
        /// always goes on to change the selection.
        /// </summary>
        private void AdvancedOptionsWarning()
        {
            KioskMessageBox messageBox = new KioskMessageBox();
            messageBox.TextColor = Color.White;
            messageBox.LabelDatabaseKeys = "Common.OK";
            messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
            messageBox.MessageDatabaseKey = "FormPrintReleaseSetup.AdvancedWarning";
            messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            messageBox.ShowDialog();
            messageBox.Dispose();
        }

        /// <summary>
        /// Follows the same confirm-then-save pattern as the other advanced buttons before opening
        /// the gate-behavior screen.
        /// </summary>
        private void gateAdvancedButton_Click(object sender, EventArgs e)
        {
            bool result = true;

            if (MyController.ChangesMade)
            {
                result = VerifyUnaskedSave();
                if (result)
                {
                    SaveSettings();
                }
            }

            if (result)
            {
                MyController.LaunchDeviceBehaviorGate();
            }
        }

	}
}
