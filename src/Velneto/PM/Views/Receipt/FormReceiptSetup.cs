/*
 * Implements a kiosk setup screen where the operator can switch receipt printing on or off, choose
 * whether the receipt prints before or after the password, enable double receipts and error
 * bypass, print a sample receipt, and open related setup screens. All settings are read and
 * written through the screen's controller, reached by casting the base Controller to IController;
 * the form keeps local copies of the flags and mirrors them into toggle buttons.
 * KioskViewActivated must run before the user works with the form: it loads the flags, sets which
 * optional controls are visible, applies the printer-dependent enabling and subscribes to
 * ReceiptError. Receipt errors from the controller are moved onto the UI thread with BeginInvoke
 * and shown in a message box offering Retry, optional help and continue. Every navigation button
 * saves all settings before leaving.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;

using Velneto.PM.Views.Keyboards;
using Velneto.PM.Views.Checkout;
using Velneto.PM.GUIComponents;


using Velneto.RetailPlatform.Media;
using Velneto.PM.AppObjects;
using Velneto.PM.Views.OnlineHelp;

namespace Velneto.PM.Views.Receipt
{
    /// <summary>
    /// FormReceiptSetup is the KioskForm to exhibit the ReceiptSetup user-interface.
    /// </summary>
    public class FormReceiptSetup : SetupKioskFormBase, IKioskViewTransition, INavigationPanelReflectionSettings
	{
        /// <summary>
        /// Has the same signature as ReceiptError, so the error tag can be passed through
        /// BeginInvoke to DisplayReceiptError.
        /// </summary>
        public delegate void DisplayReceiptErrorDelegate(string tag);
        /// <summary>
        /// Sentinel help code meaning no help exists. GetPopupHelpCode returns it when the alarm
        /// code is null or cannot be parsed as a number.
        /// </summary>
        private const int NO_ERROR = -999;
        private TextPictureBox widePlatform;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton enableReceiptBtn;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel enableReceiptLbl;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton printDoubleReceiptBtn;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel printDoubleReceiptLbl;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton bypassErrorReceiptBtn;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel bypassErrorReceiptLbl;
        private ImageButton barcodeInfoBtn;
        private TransparentLabel barcodeInfoLbl;
        private ImageButton customInfoBtn;
        private TransparentLabel customInfoLbl;
        private ImageButton testReceiptBtn;
        private TransparentLabel testReceiptLbl;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton beforePasswordBtn;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel beforePasswordLbl;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton afterPasswordBtn;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel afterPasswordLbl;
        private TransparentLabel storeInfoText;
        private TransparentLabel storeInfoTextLabel;
        private TransparentLabel customInfoText;
        private TransparentLabel customInfoTextLabel;
        
        /// <summary>
        /// Every handler calls through MyController without a null check, so the controller must
        /// implement this interface before the form is used.
        /// </summary>
        public interface IController
        {
            void PrintSampleReceipt();
            void NavigateToBarcodeSetup();
            void NavigateToCustomInfoSetup();
            bool SaveAllSettings();
            void EnteringForm();

            /// <summary>
            /// PromptForVerify returns this value directly, so leaving the form asks for
            /// confirmation only when it is true.
            /// </summary>
            bool ChangesMade { get; }
            bool PrinterEnabled { get; set; }
            bool BarcodeSetupEnabled { get; }
            bool PrintBeforePasswordEnabled { get; set; }
            bool DoubleReceiptEnabled { get; set; }
            bool BypassErrorEnabled { get; set; }

            /// <summary>
            /// This value is assigned as the DatabaseKey of the store info label, not shown as
            /// literal text.
            /// </summary>
            string RetailInfo { get; }

            string CustomText { get; }
            /// <summary>
            /// The form subscribes in KioskViewActivated. Its handler posts to the UI thread, so
            /// the event may be raised from another thread.
            /// </summary>
            event ReceiptError_Handler ReceiptError;
            
            bool WindowsPrinterEnabled { get; }
            void NavigateToWindowsPrinterSetup();

            bool CustomInfoOffsiteEnabled { get; }
            void NavigateToCustomInfoOffsiteSetup();
            bool CustomInfoOnsiteEnabled { get; }
            void NavigateToCustomInfoOnsiteSetup();
        }
        /// <summary>
        /// This interface is optional and is used only to get the help table name for receipt error
        /// dialogs.
        /// </summary>
        public interface IController2
        {
            string GetHelpTableName();
        }
        /// <summary>
        /// The as cast yields null when Controller does not implement IController.
        /// </summary>
        private IController MyController
        {
            get
            {
                return Controller as IController;
            }
        }
        /// <summary>
        /// This is null when the controller lacks IController2; DisplayReceiptError checks for that
        /// before using it.
        /// </summary>
        private IController2 MyController2
        {
            get
            {
                return Controller as IController2;
            }
        }
        ImageBox horizRule;
       
        ImageBox horizRule2;

        /// <summary>
        /// These fields are local copies of the controller flags. KioskViewActivated loads them,
        /// and each click handler updates one and writes it back.
        /// </summary>
        bool printerEnabled;
        /// <summary>
        /// Starts as true until KioskViewActivated loads the controller's value. The before button
        /// always shows this value and the after button its negation.
        /// </summary>
        bool printBeforePassword = true;
        bool doubleReceiptPrintingEnabled;
        bool bypassErrorEnabled;
        
        private ImageBox receiptTextBox1;
        private ImageBox receiptTextBox2;
        private Container components = null;
        private LoggingHelper _logger;
        private DummyController _dummy;
        private Velneto.RetailPlatform.Media.IMediaSupport _databaseAccessor = MediaSupport.Instance;

        private ImageButton setupWindowsPrinterBtn;
        private TransparentLabel windowsPrinterSetupLbl;
        private TransparentLabel offsiteCustomInfoLbl;
        private ImageButton offsiteCustomInfoBtn;
        private TransparentLabel onsiteCustomInfoLbl;
        private ImageButton onsiteCustomInfoBtn;
        
        /// <summary>
        /// Constructs a ReceiptSetup within the necessary ViewSettings.
        /// </summary>
        /// <param name="viewSettings">Context in which the KioskForm is displayed. 
        /// See ViewSettings class.</param>
        public FormReceiptSetup(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();

            _logger = new LoggingHelper( "FormReceiptSetup" );
        }
        /// <summary>
        /// Clean up any resources being used.
        /// <param name="disposing">True if disposing.</param>
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }
        /// <summary>
        /// The appearance of each control comes from its DatabaseKey and TextDatabaseKey lookups.
        /// The Windows printer button and label start hidden until KioskViewActivated sets them.
        /// Each SetChildIndex(..., 0) call moves one control to the front in turn, so the last one
        /// listed ends frontmost and widePlatform ends at the back.
        /// </summary>
        private void InitializeComponent()
        {
            widePlatform = new Velneto.RetailPlatform.Gui.WinForm.TextPictureBox();
            enableReceiptBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            enableReceiptLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            printDoubleReceiptBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            printDoubleReceiptLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            bypassErrorReceiptBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            bypassErrorReceiptLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            barcodeInfoBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            barcodeInfoLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            customInfoBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            customInfoLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            testReceiptBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            testReceiptLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            beforePasswordBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            beforePasswordLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            afterPasswordBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            afterPasswordLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            storeInfoText = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            storeInfoTextLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            customInfoText = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            customInfoTextLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            horizRule = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            horizRule2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            receiptTextBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            receiptTextBox2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            setupWindowsPrinterBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            windowsPrinterSetupLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            offsiteCustomInfoLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            offsiteCustomInfoBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            onsiteCustomInfoLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            onsiteCustomInfoBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            ((System.ComponentModel.ISupportInitialize)(this.widePlatform)).BeginInit();
            this.SuspendLayout();
            // 
            // widePlatform
            // 
            this.widePlatform.DatabaseKey = "Common.WidePlatform";
            this.widePlatform.Location = new System.Drawing.Point(5, 82);
            this.widePlatform.Name = "widePlatform";
            this.widePlatform.Size = new System.Drawing.Size(818, 677);
            this.widePlatform.TabIndex = 0;
            this.widePlatform.TabStop = false;
            // 
            // enableReceiptBtn
            // 
            this.enableReceiptBtn.Checked = false;
            this.enableReceiptBtn.DatabaseKey = "Setup.CheckboxSmall";
            this.enableReceiptBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Instruction;
            this.enableReceiptBtn.Hilighted = false;
            this.enableReceiptBtn.IdentifierForControl = ((string)(null));
            this.enableReceiptBtn.Location = new System.Drawing.Point(429, 113);
            this.enableReceiptBtn.Name = "enableReceiptBtn";
            this.enableReceiptBtn.SecureLogging = false;
            this.enableReceiptBtn.Size = new System.Drawing.Size(50, 50);
            this.enableReceiptBtn.StaticContentControl = true;
            this.enableReceiptBtn.TabIndex = 0;
            this.enableReceiptBtn.Text = "checkBoxButton";
            this.enableReceiptBtn.TextAlignLocked = false;
            this.enableReceiptBtn.TextColorKey = ((string)(null));
            this.enableReceiptBtn.TextDatabaseKey = ((string)(null));
            this.enableReceiptBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Instruction;
            this.enableReceiptBtn.TextMargin = 0;
            this.enableReceiptBtn.TextOpacity = ((byte)(255));
            this.enableReceiptBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enableReceiptBtn.TextUseParentText = false;
            this.enableReceiptBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.enableReceiptBtn.Click += new System.EventHandler(this.enableReceiptBtn_Click);
            // 
            // enableReceiptLbl
            // 
            this.enableReceiptLbl.DatabaseKey = "FormReceiptSetup.EnableReceiptLabel";
            this.enableReceiptLbl.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.enableReceiptLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationalButton;
            this.enableReceiptLbl.ForeColor = System.Drawing.Color.White;
            this.enableReceiptLbl.IdentifierForControl = ((string)(null));
            this.enableReceiptLbl.Location = new System.Drawing.Point(490, 118);
            this.enableReceiptLbl.Name = "enableReceiptLbl";
            this.enableReceiptLbl.Size = new System.Drawing.Size(319, 46);
            this.enableReceiptLbl.StaticContentControl = true;
            this.enableReceiptLbl.TabIndex = 0;
            this.enableReceiptLbl.Text = "enableReceiptLbl";
            this.enableReceiptLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.enableReceiptLbl.TextAlignLocked = false;
            this.enableReceiptLbl.TextColorKey = ((string)(null));
            this.enableReceiptLbl.TextDatabaseKey = "FormReceiptSetup.EnableReceiptLabel";
            this.enableReceiptLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationalButton;
            this.enableReceiptLbl.TextMargin = 0;
            this.enableReceiptLbl.TextOpacity = ((byte)(255));
            this.enableReceiptLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enableReceiptLbl.TextUseParentText = true;
            this.enableReceiptLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // printDoubleReceiptBtn
            // 
            this.printDoubleReceiptBtn.Checked = false;
            this.printDoubleReceiptBtn.DatabaseKey = "Setup.CheckboxSmall";
            this.printDoubleReceiptBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Instruction;
            this.printDoubleReceiptBtn.Hilighted = false;
            this.printDoubleReceiptBtn.IdentifierForControl = ((string)(null));
            this.printDoubleReceiptBtn.Location = new System.Drawing.Point(429, 323);
            this.printDoubleReceiptBtn.Name = "printDoubleReceiptBtn";
            this.printDoubleReceiptBtn.SecureLogging = false;
            this.printDoubleReceiptBtn.Size = new System.Drawing.Size(50, 50);
            this.printDoubleReceiptBtn.StaticContentControl = true;
            this.printDoubleReceiptBtn.TabIndex = 0;
            this.printDoubleReceiptBtn.Text = "checkBoxButton";
            this.printDoubleReceiptBtn.TextAlignLocked = false;
            this.printDoubleReceiptBtn.TextColorKey = ((string)(null));
            this.printDoubleReceiptBtn.TextDatabaseKey = ((string)(null));
            this.printDoubleReceiptBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Instruction;
            this.printDoubleReceiptBtn.TextMargin = 0;
            this.printDoubleReceiptBtn.TextOpacity = ((byte)(255));
            this.printDoubleReceiptBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.printDoubleReceiptBtn.TextUseParentText = false;
            this.printDoubleReceiptBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.printDoubleReceiptBtn.Click += new System.EventHandler(this.printDoubleReceiptBtn_Click);
            // 
            // printDoubleReceiptLbl
            // 
            this.printDoubleReceiptLbl.DatabaseKey = "FormReceiptSetup.PrintDoubleReceiptLabel";
            this.printDoubleReceiptLbl.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.printDoubleReceiptLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationalButton;
            this.printDoubleReceiptLbl.ForeColor = System.Drawing.Color.White;
            this.printDoubleReceiptLbl.IdentifierForControl = ((string)(null));
            this.printDoubleReceiptLbl.Location = new System.Drawing.Point(490, 328);
            this.printDoubleReceiptLbl.Name = "printDoubleReceiptLbl";
            this.printDoubleReceiptLbl.Size = new System.Drawing.Size(319, 46);
            this.printDoubleReceiptLbl.StaticContentControl = true;
            this.printDoubleReceiptLbl.TabIndex = 0;
            this.printDoubleReceiptLbl.Text = "printDoubleReceiptLbl";
            this.printDoubleReceiptLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.printDoubleReceiptLbl.TextAlignLocked = false;
            this.printDoubleReceiptLbl.TextColorKey = ((string)(null));
            this.printDoubleReceiptLbl.TextDatabaseKey = "FormReceiptSetup.PrintDoubleReceiptLabel";
            this.printDoubleReceiptLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationalButton;
            this.printDoubleReceiptLbl.TextMargin = 0;
            this.printDoubleReceiptLbl.TextOpacity = ((byte)(255));
            this.printDoubleReceiptLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.printDoubleReceiptLbl.TextUseParentText = true;
            this.printDoubleReceiptLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // bypassErrorReceiptBtn
            // 
            this.bypassErrorReceiptBtn.Checked = false;
            this.bypassErrorReceiptBtn.DatabaseKey = "Setup.CheckboxSmall";
            this.bypassErrorReceiptBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Instruction;
            this.bypassErrorReceiptBtn.Hilighted = false;
            this.bypassErrorReceiptBtn.IdentifierForControl = ((string)(null));
            this.bypassErrorReceiptBtn.Location = new System.Drawing.Point(429, 393);
            this.bypassErrorReceiptBtn.Name = "bypassErrorReceiptBtn";
            this.bypassErrorReceiptBtn.SecureLogging = false;
            this.bypassErrorReceiptBtn.Size = new System.Drawing.Size(50, 50);
            this.bypassErrorReceiptBtn.StaticContentControl = true;
            this.bypassErrorReceiptBtn.TabIndex = 0;
            this.bypassErrorReceiptBtn.Text = "checkBoxButton";
            this.bypassErrorReceiptBtn.TextAlignLocked = false;
            this.bypassErrorReceiptBtn.TextColorKey = ((string)(null));
            this.bypassErrorReceiptBtn.TextDatabaseKey = ((string)(null));
            this.bypassErrorReceiptBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Instruction;
            this.bypassErrorReceiptBtn.TextMargin = 0;
            this.bypassErrorReceiptBtn.TextOpacity = ((byte)(255));
            this.bypassErrorReceiptBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.bypassErrorReceiptBtn.TextUseParentText = false;
            this.bypassErrorReceiptBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.bypassErrorReceiptBtn.Click += new System.EventHandler(this.bypassErrorReceiptBtn_Click);
            // 
            // bypassErrorReceiptLbl
            // 
            this.bypassErrorReceiptLbl.DatabaseKey = "FormReceiptSetup.BypassErrorLabel";
            this.bypassErrorReceiptLbl.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.bypassErrorReceiptLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationalButton;
            this.bypassErrorReceiptLbl.ForeColor = System.Drawing.Color.White;
            this.bypassErrorReceiptLbl.IdentifierForControl = ((string)(null));
            this.bypassErrorReceiptLbl.Location = new System.Drawing.Point(490, 398);
            this.bypassErrorReceiptLbl.Name = "bypassErrorReceiptLbl";
            this.bypassErrorReceiptLbl.Size = new System.Drawing.Size(319, 46);
            this.bypassErrorReceiptLbl.StaticContentControl = true;
            this.bypassErrorReceiptLbl.TabIndex = 0;
            this.bypassErrorReceiptLbl.Text = "bypassErrorReceiptLbl";
            this.bypassErrorReceiptLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bypassErrorReceiptLbl.TextAlignLocked = false;
            this.bypassErrorReceiptLbl.TextColorKey = ((string)(null));
            this.bypassErrorReceiptLbl.TextDatabaseKey = "FormReceiptSetup.BypassErrorLabel";
            this.bypassErrorReceiptLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationalButton;
            this.bypassErrorReceiptLbl.TextMargin = 0;
            this.bypassErrorReceiptLbl.TextOpacity = ((byte)(255));
            this.bypassErrorReceiptLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.bypassErrorReceiptLbl.TextUseParentText = true;
            this.bypassErrorReceiptLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // barcodeInfoBtn
            // 
            this.barcodeInfoBtn.DatabaseKey = "FormReceiptSetup.BarcodeInfoBtn";
            this.barcodeInfoBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CheckoutInstruction;
            this.barcodeInfoBtn.Hilighted = false;
            this.barcodeInfoBtn.IdentifierForControl = ((string)(null));
            this.barcodeInfoBtn.Location = new System.Drawing.Point(450, 469);
            this.barcodeInfoBtn.Name = "barcodeInfoBtn";
            this.barcodeInfoBtn.SecureLogging = false;
            this.barcodeInfoBtn.Size = new System.Drawing.Size(79, 79);
            this.barcodeInfoBtn.StaticContentControl = true;
            this.barcodeInfoBtn.TabIndex = 5;
            this.barcodeInfoBtn.TabStop = false;
            this.barcodeInfoBtn.Text = null;
            this.barcodeInfoBtn.TextAlignLocked = false;
            this.barcodeInfoBtn.TextColorKey = ((string)(null));
            this.barcodeInfoBtn.TextDatabaseKey = ((string)(null));
            this.barcodeInfoBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CheckoutInstruction;
            this.barcodeInfoBtn.TextMargin = 0;
            this.barcodeInfoBtn.TextOpacity = ((byte)(255));
            this.barcodeInfoBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.barcodeInfoBtn.TextUseParentText = false;
            this.barcodeInfoBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.barcodeInfoBtn.Click += new System.EventHandler(this.barcodeInfoBtn_Click);
            // 
            // barcodeInfoLbl
            // 
            this.barcodeInfoLbl.DatabaseKey = "FormReceiptSetup.BarcodeInfoLabel";
            this.barcodeInfoLbl.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.barcodeInfoLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationalButton;
            this.barcodeInfoLbl.ForeColor = System.Drawing.Color.White;
            this.barcodeInfoLbl.IdentifierForControl = ((string)(null));
            this.barcodeInfoLbl.Location = new System.Drawing.Point(412, 546);
            this.barcodeInfoLbl.Name = "barcodeInfoLbl";
            this.barcodeInfoLbl.Size = new System.Drawing.Size(159, 58);
            this.barcodeInfoLbl.StaticContentControl = true;
            this.barcodeInfoLbl.TabIndex = 0;
            this.barcodeInfoLbl.Text = "barcodeInfoLbl";
            this.barcodeInfoLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.barcodeInfoLbl.TextAlignLocked = false;
            this.barcodeInfoLbl.TextColorKey = ((string)(null));
            this.barcodeInfoLbl.TextDatabaseKey = "FormReceiptSetup.BarcodeInfoLabel";
            this.barcodeInfoLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationalButton;
            this.barcodeInfoLbl.TextMargin = 0;
            this.barcodeInfoLbl.TextOpacity = ((byte)(255));
            this.barcodeInfoLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.barcodeInfoLbl.TextUseParentText = true;
            this.barcodeInfoLbl.Trimming = System.Drawing.StringTrimming.Word;
            //
            // customInfoBtn
            //
            this.customInfoBtn.DatabaseKey = "TED.Button";
            this.customInfoBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CheckoutInstruction;
            this.customInfoBtn.Hilighted = false;
            this.customInfoBtn.IdentifierForControl = ((string)(null));
            this.customInfoBtn.Location = new System.Drawing.Point(450, 613);
            this.customInfoBtn.Name = "customInfoBtn";
            this.customInfoBtn.SecureLogging = false;
            this.customInfoBtn.Size = new System.Drawing.Size(79, 79);
            this.customInfoBtn.StaticContentControl = true;
            this.customInfoBtn.TabIndex = 5;
            this.customInfoBtn.TabStop = false;
            this.customInfoBtn.Text = null;
            this.customInfoBtn.TextAlignLocked = false;
            this.customInfoBtn.TextColorKey = ((string)(null));
            this.customInfoBtn.TextDatabaseKey = ((string)(null));
            this.customInfoBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CheckoutInstruction;
            this.customInfoBtn.TextMargin = 0;
            this.customInfoBtn.TextOpacity = ((byte)(255));
            this.customInfoBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customInfoBtn.TextUseParentText = false;
            this.customInfoBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.customInfoBtn.Click += new System.EventHandler(this.customInfoBtn_Click);
            // 
            // customInfoLbl
            // 
            this.customInfoLbl.DatabaseKey = "FormReceiptSetup.CustomInfoLabel";
            this.customInfoLbl.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.customInfoLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationalButton;
            this.customInfoLbl.ForeColor = System.Drawing.Color.White;
            this.customInfoLbl.IdentifierForControl = ((string)(null));
            this.customInfoLbl.Location = new System.Drawing.Point(411, 689);
            this.customInfoLbl.Name = "customInfoLbl";
            this.customInfoLbl.Size = new System.Drawing.Size(159, 58);
            this.customInfoLbl.StaticContentControl = true;
            this.customInfoLbl.TabIndex = 0;
            this.customInfoLbl.Text = "customInfoLbl";
            this.customInfoLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.customInfoLbl.TextAlignLocked = false;
            this.customInfoLbl.TextColorKey = ((string)(null));
            this.customInfoLbl.TextDatabaseKey = "FormReceiptSetup.CustomInfoLabel";
            this.customInfoLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationalButton;
            this.customInfoLbl.TextMargin = 0;
            this.customInfoLbl.TextOpacity = ((byte)(255));
            this.customInfoLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customInfoLbl.TextUseParentText = true;
            this.customInfoLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // testReceiptBtn
            // 
            this.testReceiptBtn.DatabaseKey = "FormReceiptSetup.TestReceiptBtn";
            this.testReceiptBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CheckoutInstruction;
            this.testReceiptBtn.Hilighted = false;
            this.testReceiptBtn.IdentifierForControl = ((string)(null));
            this.testReceiptBtn.Location = new System.Drawing.Point(618, 469);
            this.testReceiptBtn.Name = "testReceiptBtn";
            this.testReceiptBtn.SecureLogging = false;
            this.testReceiptBtn.Size = new System.Drawing.Size(79, 79);
            this.testReceiptBtn.StaticContentControl = true;
            this.testReceiptBtn.TabIndex = 5;
            this.testReceiptBtn.TabStop = false;
            this.testReceiptBtn.Text = null;
            this.testReceiptBtn.TextAlignLocked = false;
            this.testReceiptBtn.TextColorKey = ((string)(null));
            this.testReceiptBtn.TextDatabaseKey = ((string)(null));
            this.testReceiptBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CheckoutInstruction;
            this.testReceiptBtn.TextMargin = 0;
            this.testReceiptBtn.TextOpacity = ((byte)(255));
            this.testReceiptBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.testReceiptBtn.TextUseParentText = false;
            this.testReceiptBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.testReceiptBtn.Click += new System.EventHandler(this.testReceiptBtn_Click);
            // 
            // testReceiptLbl
            // 
            this.testReceiptLbl.DatabaseKey = "FormReceiptSetup.TestReceiptLabel";
            this.testReceiptLbl.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.testReceiptLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationalButton;
            this.testReceiptLbl.ForeColor = System.Drawing.Color.White;
            this.testReceiptLbl.IdentifierForControl = ((string)(null));
            this.testReceiptLbl.Location = new System.Drawing.Point(578, 546);
            this.testReceiptLbl.Name = "testReceiptLbl";
            this.testReceiptLbl.Size = new System.Drawing.Size(159, 58);
            this.testReceiptLbl.StaticContentControl = true;
            this.testReceiptLbl.TabIndex = 0;
            this.testReceiptLbl.Text = "testReceiptLbl";
            this.testReceiptLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.testReceiptLbl.TextAlignLocked = false;
            this.testReceiptLbl.TextColorKey = ((string)(null));
            this.testReceiptLbl.TextDatabaseKey = "FormReceiptSetup.TestReceiptLabel";
            this.testReceiptLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationalButton;
            this.testReceiptLbl.TextMargin = 0;
            this.testReceiptLbl.TextOpacity = ((byte)(255));
            this.testReceiptLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.testReceiptLbl.TextUseParentText = true;
            this.testReceiptLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // beforePasswordBtn
            // 
            this.beforePasswordBtn.Checked = false;
            this.beforePasswordBtn.DatabaseKey = "Common.Radio";
            this.beforePasswordBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Instruction;
            this.beforePasswordBtn.Hilighted = false;
            this.beforePasswordBtn.IdentifierForControl = ((string)(null));
            this.beforePasswordBtn.Location = new System.Drawing.Point(447, 175);
            this.beforePasswordBtn.Name = "beforePasswordBtn";
            this.beforePasswordBtn.SecureLogging = false;
            this.beforePasswordBtn.Size = new System.Drawing.Size(62, 62);
            this.beforePasswordBtn.StaticContentControl = true;
            this.beforePasswordBtn.TabIndex = 0;
            this.beforePasswordBtn.Text = "checkBoxButton";
            this.beforePasswordBtn.TextAlignLocked = false;
            this.beforePasswordBtn.TextColorKey = ((string)(null));
            this.beforePasswordBtn.TextDatabaseKey = ((string)(null));
            this.beforePasswordBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Instruction;
            this.beforePasswordBtn.TextMargin = 0;
            this.beforePasswordBtn.TextOpacity = ((byte)(255));
            this.beforePasswordBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.beforePasswordBtn.TextUseParentText = false;
            this.beforePasswordBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.beforePasswordBtn.Click += new System.EventHandler(this.beforePasswordBtn_Click);
            // 
            // beforePasswordLbl
            // 
            this.beforePasswordLbl.DatabaseKey = "FormReceiptSetup.BeforePasswordLabel";
            this.beforePasswordLbl.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.beforePasswordLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationalButton;
            this.beforePasswordLbl.ForeColor = System.Drawing.Color.White;
            this.beforePasswordLbl.IdentifierForControl = ((string)(null));
            this.beforePasswordLbl.Location = new System.Drawing.Point(510, 183);
            this.beforePasswordLbl.Name = "beforePasswordLbl";
            this.beforePasswordLbl.Size = new System.Drawing.Size(299, 46);
            this.beforePasswordLbl.StaticContentControl = true;
            this.beforePasswordLbl.TabIndex = 0;
            this.beforePasswordLbl.Text = "beforePasswordLbl";
            this.beforePasswordLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.beforePasswordLbl.TextAlignLocked = false;
            this.beforePasswordLbl.TextColorKey = ((string)(null));
            this.beforePasswordLbl.TextDatabaseKey = "FormReceiptSetup.BeforePasswordLabel";
            this.beforePasswordLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationalButton;
            this.beforePasswordLbl.TextMargin = 0;
            this.beforePasswordLbl.TextOpacity = ((byte)(255));
            this.beforePasswordLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.beforePasswordLbl.TextUseParentText = true;
            this.beforePasswordLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // afterPasswordBtn
            // 
            this.afterPasswordBtn.Checked = false;
            this.afterPasswordBtn.DatabaseKey = "Common.Radio";
            this.afterPasswordBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Instruction;
            this.afterPasswordBtn.Hilighted = false;
            this.afterPasswordBtn.IdentifierForControl = ((string)(null));
            this.afterPasswordBtn.Location = new System.Drawing.Point(447, 240);
            this.afterPasswordBtn.Name = "afterPasswordBtn";
            this.afterPasswordBtn.SecureLogging = false;
            this.afterPasswordBtn.Size = new System.Drawing.Size(62, 62);
            this.afterPasswordBtn.StaticContentControl = true;
            this.afterPasswordBtn.TabIndex = 0;
            this.afterPasswordBtn.Text = "checkBoxButton";
            this.afterPasswordBtn.TextAlignLocked = false;
            this.afterPasswordBtn.TextColorKey = ((string)(null));
            this.afterPasswordBtn.TextDatabaseKey = ((string)(null));
            this.afterPasswordBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Instruction;
            this.afterPasswordBtn.TextMargin = 0;
            this.afterPasswordBtn.TextOpacity = ((byte)(255));
            this.afterPasswordBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.afterPasswordBtn.TextUseParentText = false;
            this.afterPasswordBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.afterPasswordBtn.Click += new System.EventHandler(this.afterPasswordBtn_Click);
            // 
            // afterPasswordLbl
            // 
            this.afterPasswordLbl.DatabaseKey = "FormReceiptSetup.AfterPasswordLabel";
            this.afterPasswordLbl.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.afterPasswordLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationalButton;
            this.afterPasswordLbl.ForeColor = System.Drawing.Color.White;
            this.afterPasswordLbl.IdentifierForControl = ((string)(null));
            this.afterPasswordLbl.Location = new System.Drawing.Point(510, 248);
            this.afterPasswordLbl.Name = "afterPasswordLbl";
            this.afterPasswordLbl.Size = new System.Drawing.Size(299, 46);
            this.afterPasswordLbl.StaticContentControl = true;
            this.afterPasswordLbl.TabIndex = 0;
            this.afterPasswordLbl.Text = "afterPasswordLbl";
            this.afterPasswordLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.afterPasswordLbl.TextAlignLocked = false;
            this.afterPasswordLbl.TextColorKey = ((string)(null));
            this.afterPasswordLbl.TextDatabaseKey = "FormReceiptSetup.AfterPasswordLabel";
            this.afterPasswordLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationalButton;
            this.afterPasswordLbl.TextMargin = 0;
            this.afterPasswordLbl.TextOpacity = ((byte)(255));
            this.afterPasswordLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.afterPasswordLbl.TextUseParentText = true;
            this.afterPasswordLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // storeInfoText
            // 
            this.storeInfoText.DatabaseKey = "";
            this.storeInfoText.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.storeInfoText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationalButton;
            this.storeInfoText.ForeColor = System.Drawing.Color.White;
            this.storeInfoText.IdentifierForControl = ((string)(null));
            this.storeInfoText.Location = new System.Drawing.Point(39, 157);
            this.storeInfoText.Name = "storeInfoText";
            this.storeInfoText.Size = new System.Drawing.Size(356, 245);
            this.storeInfoText.StaticContentControl = true;
            this.storeInfoText.TabIndex = 0;
            this.storeInfoText.Text = "storeInfoText";
            this.storeInfoText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.storeInfoText.TextAlignLocked = false;
            this.storeInfoText.TextColorKey = "FormReceiptSetup.InfomationText";
            this.storeInfoText.TextDatabaseKey = "";
            this.storeInfoText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationalButton;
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
            this.storeInfoTextLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationalButton;
            this.storeInfoTextLabel.ForeColor = System.Drawing.Color.White;
            this.storeInfoTextLabel.IdentifierForControl = ((string)(null));
            this.storeInfoTextLabel.Location = new System.Drawing.Point(39, 111);
            this.storeInfoTextLabel.Name = "storeInfoTextLabel";
            this.storeInfoTextLabel.Size = new System.Drawing.Size(356, 46);
            this.storeInfoTextLabel.StaticContentControl = true;
            this.storeInfoTextLabel.TabIndex = 0;
            this.storeInfoTextLabel.Text = "storeInfoTextLabel";
            this.storeInfoTextLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.storeInfoTextLabel.TextAlignLocked = false;
            this.storeInfoTextLabel.TextColorKey = "FormReceiptSetup.InfomationText";
            this.storeInfoTextLabel.TextDatabaseKey = "FormReceiptSetup.StoreInfoTextLabel";
            this.storeInfoTextLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationalButton;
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
            this.customInfoText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationalButton;
            this.customInfoText.ForeColor = System.Drawing.Color.White;
            this.customInfoText.IdentifierForControl = ((string)(null));
            this.customInfoText.Location = new System.Drawing.Point(39, 486);
            this.customInfoText.Name = "customInfoText";
            this.customInfoText.Size = new System.Drawing.Size(356, 245);
            this.customInfoText.StaticContentControl = true;
            this.customInfoText.TabIndex = 0;
            this.customInfoText.Text = "customInfoText";
            this.customInfoText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.customInfoText.TextAlignLocked = false;
            this.customInfoText.TextColorKey = "FormReceiptSetup.InfomationText";
            this.customInfoText.TextDatabaseKey = "";
            this.customInfoText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationalButton;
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
            this.customInfoTextLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationalButton;
            this.customInfoTextLabel.ForeColor = System.Drawing.Color.White;
            this.customInfoTextLabel.IdentifierForControl = ((string)(null));
            this.customInfoTextLabel.Location = new System.Drawing.Point(39, 440);
            this.customInfoTextLabel.Name = "customInfoTextLabel";
            this.customInfoTextLabel.Size = new System.Drawing.Size(356, 46);
            this.customInfoTextLabel.StaticContentControl = true;
            this.customInfoTextLabel.TabIndex = 0;
            this.customInfoTextLabel.Text = "customInfoTextLabel";
            this.customInfoTextLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.customInfoTextLabel.TextAlignLocked = false;
            this.customInfoTextLabel.TextColorKey = "FormReceiptSetup.InfomationText";
            this.customInfoTextLabel.TextDatabaseKey = "FormReceiptSetup.CustomInfoTextLabel";
            this.customInfoTextLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationalButton;
            this.customInfoTextLabel.TextMargin = 0;
            this.customInfoTextLabel.TextOpacity = ((byte)(255));
            this.customInfoTextLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customInfoTextLabel.TextUseParentText = true;
            this.customInfoTextLabel.Trimming = System.Drawing.StringTrimming.Word;
            //
            // horizRule
            //
            this.horizRule.DatabaseKey = "Setup.HorizontalLine";
            this.horizRule.Location = new System.Drawing.Point(425, 464);
            this.horizRule.Name = "horizRule";
            this.horizRule.Size = new System.Drawing.Size(377, 3);
            this.horizRule.TabIndex = 0;
            this.horizRule.TabStop = false;
            //
            // horizRule2
            //
            this.horizRule2.DatabaseKey = "Setup.HorizontalLine";
            this.horizRule2.Location = new System.Drawing.Point(425, 313);
            this.horizRule2.Name = "horizRule2";
            this.horizRule2.Size = new System.Drawing.Size(377, 3);
            this.horizRule2.TabIndex = 0;
            this.horizRule2.TabStop = false;
            //
            // receiptTextBox1
            //
            this.receiptTextBox1.DatabaseKey = "FormReceiptSetup.ReceiptTextBox";
            this.receiptTextBox1.Location = new System.Drawing.Point(18, 94);
            this.receiptTextBox1.Name = "receiptTextBox1";
            this.receiptTextBox1.Size = new System.Drawing.Size(395, 326);
            this.receiptTextBox1.TabIndex = 0;
            this.receiptTextBox1.TabStop = false;
            //
            // receiptTextBox2
            //
            this.receiptTextBox2.DatabaseKey = "FormReceiptSetup.ReceiptTextBox";
            this.receiptTextBox2.Location = new System.Drawing.Point(18, 422);
            this.receiptTextBox2.Name = "receiptTextBox2";
            this.receiptTextBox2.Size = new System.Drawing.Size(395, 326);
            this.receiptTextBox2.TabIndex = 0;
            this.receiptTextBox2.TabStop = false;
            //
            // setupWindowsPrinterBtn
            //
            this.setupWindowsPrinterBtn.DatabaseKey = "FormReceiptSetup.SetupWindowsReceiptBtn";
            this.setupWindowsPrinterBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CheckoutInstruction;
            this.setupWindowsPrinterBtn.Hilighted = false;
            this.setupWindowsPrinterBtn.IdentifierForControl = ((string)(null));
            this.setupWindowsPrinterBtn.Location = new System.Drawing.Point(785, 469);
            this.setupWindowsPrinterBtn.Name = "setupWindowsPrinterBtn";
            this.setupWindowsPrinterBtn.SecureLogging = false;
            this.setupWindowsPrinterBtn.Size = new System.Drawing.Size(79, 79);
            this.setupWindowsPrinterBtn.StaticContentControl = true;
            this.setupWindowsPrinterBtn.TabIndex = 7;
            this.setupWindowsPrinterBtn.TabStop = false;
            this.setupWindowsPrinterBtn.Text = null;
            this.setupWindowsPrinterBtn.TextAlignLocked = false;
            this.setupWindowsPrinterBtn.TextColorKey = ((string)(null));
            this.setupWindowsPrinterBtn.TextDatabaseKey = ((string)(null));
            this.setupWindowsPrinterBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CheckoutInstruction;
            this.setupWindowsPrinterBtn.TextMargin = 0;
            this.setupWindowsPrinterBtn.TextOpacity = ((byte)(255));
            this.setupWindowsPrinterBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.setupWindowsPrinterBtn.TextUseParentText = false;
            this.setupWindowsPrinterBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.setupWindowsPrinterBtn.Visible = false;
            this.setupWindowsPrinterBtn.Click += new System.EventHandler(this.setupWindowsPrinterBtn_Click);
            // 
            // windowsPrinterSetupLbl
            // 
            this.windowsPrinterSetupLbl.DatabaseKey = "FormReceiptSetup.WindowsPrinterSetupLabel";
            this.windowsPrinterSetupLbl.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.windowsPrinterSetupLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationalButton;
            this.windowsPrinterSetupLbl.ForeColor = System.Drawing.Color.White;
            this.windowsPrinterSetupLbl.IdentifierForControl = ((string)(null));
            this.windowsPrinterSetupLbl.Location = new System.Drawing.Point(744, 546);
            this.windowsPrinterSetupLbl.Name = "windowsPrinterSetupLbl";
            this.windowsPrinterSetupLbl.Size = new System.Drawing.Size(159, 58);
            this.windowsPrinterSetupLbl.StaticContentControl = true;
            this.windowsPrinterSetupLbl.TabIndex = 8;
            this.windowsPrinterSetupLbl.Text = "transparentLabel1";
            this.windowsPrinterSetupLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.windowsPrinterSetupLbl.TextAlignLocked = false;
            this.windowsPrinterSetupLbl.TextColorKey = ((string)(null));
            this.windowsPrinterSetupLbl.TextDatabaseKey = "FormReceiptSetup.WindowsPrinterSetupLabel";
            this.windowsPrinterSetupLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationalButton;
            this.windowsPrinterSetupLbl.TextMargin = 0;
            this.windowsPrinterSetupLbl.TextOpacity = ((byte)(255));
            this.windowsPrinterSetupLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.windowsPrinterSetupLbl.TextUseParentText = true;
            this.windowsPrinterSetupLbl.Trimming = System.Drawing.StringTrimming.Word;
            this.windowsPrinterSetupLbl.Visible = false;
            // 
            // offsiteCustomInfoLbl
            // 
            this.offsiteCustomInfoLbl.DatabaseKey = "FormReceiptSetup.CustomInfoOffsiteLabel";
            this.offsiteCustomInfoLbl.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.offsiteCustomInfoLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationalButton;
            this.offsiteCustomInfoLbl.ForeColor = System.Drawing.Color.White;
            this.offsiteCustomInfoLbl.IdentifierForControl = ((string)(null));
            this.offsiteCustomInfoLbl.Location = new System.Drawing.Point(574, 689);
            this.offsiteCustomInfoLbl.Name = "offsiteCustomInfoLbl";
            this.offsiteCustomInfoLbl.Size = new System.Drawing.Size(159, 58);
            this.offsiteCustomInfoLbl.StaticContentControl = true;
            this.offsiteCustomInfoLbl.TabIndex = 9;
            this.offsiteCustomInfoLbl.Text = "transparentLabel1";
            this.offsiteCustomInfoLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.offsiteCustomInfoLbl.TextAlignLocked = false;
            this.offsiteCustomInfoLbl.TextColorKey = ((string)(null));
            this.offsiteCustomInfoLbl.TextDatabaseKey = "FormReceiptSetup.CustomInfoOffsiteLabel";
            this.offsiteCustomInfoLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationalButton;
            this.offsiteCustomInfoLbl.TextMargin = 0;
            this.offsiteCustomInfoLbl.TextOpacity = ((byte)(255));
            this.offsiteCustomInfoLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.offsiteCustomInfoLbl.TextUseParentText = true;
            this.offsiteCustomInfoLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // offsiteCustomInfoBtn
            // 
            this.offsiteCustomInfoBtn.DatabaseKey = "TED.Button";
            this.offsiteCustomInfoBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CheckoutInstruction;
            this.offsiteCustomInfoBtn.Hilighted = false;
            this.offsiteCustomInfoBtn.IdentifierForControl = ((string)(null));
            this.offsiteCustomInfoBtn.Location = new System.Drawing.Point(615, 613);
            this.offsiteCustomInfoBtn.Name = "offsiteCustomInfoBtn";
            this.offsiteCustomInfoBtn.SecureLogging = false;
            this.offsiteCustomInfoBtn.Size = new System.Drawing.Size(79, 79);
            this.offsiteCustomInfoBtn.StaticContentControl = true;
            this.offsiteCustomInfoBtn.TabIndex = 10;
            this.offsiteCustomInfoBtn.TabStop = false;
            this.offsiteCustomInfoBtn.Text = null;
            this.offsiteCustomInfoBtn.TextAlignLocked = false;
            this.offsiteCustomInfoBtn.TextColorKey = ((string)(null));
            this.offsiteCustomInfoBtn.TextDatabaseKey = ((string)(null));
            this.offsiteCustomInfoBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CheckoutInstruction;
            this.offsiteCustomInfoBtn.TextMargin = 0;
            this.offsiteCustomInfoBtn.TextOpacity = ((byte)(255));
            this.offsiteCustomInfoBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.offsiteCustomInfoBtn.TextUseParentText = false;
            this.offsiteCustomInfoBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.offsiteCustomInfoBtn.Click += new System.EventHandler(this.offsiteCustomInfoBtn_Click);
            // 
            // onsiteCustomInfoLbl
            // 
            this.onsiteCustomInfoLbl.DatabaseKey = "FormReceiptSetup.CustomInfoOnsiteLabel";
            this.onsiteCustomInfoLbl.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.onsiteCustomInfoLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationalButton;
            this.onsiteCustomInfoLbl.ForeColor = System.Drawing.Color.White;
            this.onsiteCustomInfoLbl.IdentifierForControl = ((string)(null));
            this.onsiteCustomInfoLbl.Location = new System.Drawing.Point(744, 689);
            this.onsiteCustomInfoLbl.Name = "onsiteCustomInfoLbl";
            this.onsiteCustomInfoLbl.Size = new System.Drawing.Size(159, 58);
            this.onsiteCustomInfoLbl.StaticContentControl = true;
            this.onsiteCustomInfoLbl.TabIndex = 11;
            this.onsiteCustomInfoLbl.Text = "transparentLabel1";
            this.onsiteCustomInfoLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.onsiteCustomInfoLbl.TextAlignLocked = false;
            this.onsiteCustomInfoLbl.TextColorKey = ((string)(null));
            this.onsiteCustomInfoLbl.TextDatabaseKey = "FormReceiptSetup.CustomInfoOnsiteLabel";
            this.onsiteCustomInfoLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationalButton;
            this.onsiteCustomInfoLbl.TextMargin = 0;
            this.onsiteCustomInfoLbl.TextOpacity = ((byte)(255));
            this.onsiteCustomInfoLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.onsiteCustomInfoLbl.TextUseParentText = true;
            this.onsiteCustomInfoLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // onsiteCustomInfoBtn
            // 
            this.onsiteCustomInfoBtn.DatabaseKey = "TED.Button";
            this.onsiteCustomInfoBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CheckoutInstruction;
            this.onsiteCustomInfoBtn.Hilighted = false;
            this.onsiteCustomInfoBtn.IdentifierForControl = ((string)(null));
            this.onsiteCustomInfoBtn.Location = new System.Drawing.Point(785, 613);
            this.onsiteCustomInfoBtn.Name = "onsiteCustomInfoBtn";
            this.onsiteCustomInfoBtn.SecureLogging = false;
            this.onsiteCustomInfoBtn.Size = new System.Drawing.Size(79, 79);
            this.onsiteCustomInfoBtn.StaticContentControl = true;
            this.onsiteCustomInfoBtn.TabIndex = 12;
            this.onsiteCustomInfoBtn.TabStop = false;
            this.onsiteCustomInfoBtn.Text = null;
            this.onsiteCustomInfoBtn.TextAlignLocked = false;
            this.onsiteCustomInfoBtn.TextColorKey = ((string)(null));
            this.onsiteCustomInfoBtn.TextDatabaseKey = ((string)(null));
            this.onsiteCustomInfoBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CheckoutInstruction;
            this.onsiteCustomInfoBtn.TextMargin = 0;
            this.onsiteCustomInfoBtn.TextOpacity = ((byte)(255));
            this.onsiteCustomInfoBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.onsiteCustomInfoBtn.TextUseParentText = false;
            this.onsiteCustomInfoBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.onsiteCustomInfoBtn.Click += new System.EventHandler(this.onsiteCustomInfoBtn_Click);
            // 
            // FormReceiptSetup
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.onsiteCustomInfoLbl);
            this.Controls.Add(this.onsiteCustomInfoBtn);
            this.Controls.Add(this.offsiteCustomInfoLbl);
            this.Controls.Add(this.offsiteCustomInfoBtn);
            this.Controls.Add(this.windowsPrinterSetupLbl);
            this.Controls.Add(this.setupWindowsPrinterBtn);
            this.Controls.Add(this.customInfoText);
            this.Controls.Add(this.storeInfoText);
            this.Controls.Add(this.customInfoTextLabel);
            this.Controls.Add(this.storeInfoTextLabel);
            this.Controls.Add(this.afterPasswordLbl);
            this.Controls.Add(this.afterPasswordBtn);
            this.Controls.Add(this.beforePasswordLbl);
            this.Controls.Add(this.beforePasswordBtn);
            this.Controls.Add(this.testReceiptLbl);
            this.Controls.Add(this.testReceiptBtn);
            this.Controls.Add(this.customInfoLbl);
            this.Controls.Add(this.customInfoBtn);
            this.Controls.Add(this.barcodeInfoLbl);
            this.Controls.Add(this.barcodeInfoBtn);
            this.Controls.Add(this.bypassErrorReceiptLbl);
            this.Controls.Add(this.bypassErrorReceiptBtn);
            this.Controls.Add(this.printDoubleReceiptLbl);
            this.Controls.Add(this.printDoubleReceiptBtn);
            this.Controls.Add(this.enableReceiptLbl);
            this.Controls.Add(this.enableReceiptBtn);
            this.Controls.Add(this.receiptTextBox2);
            this.Controls.Add(this.receiptTextBox1);
            this.Controls.Add(this.horizRule2);
            this.Controls.Add(this.horizRule);
            this.Controls.Add(this.widePlatform);
            this.MessageTextKey = "FormReceiptSetup.Message";
            this.Name = "FormReceiptSetup";
            this.ShowInTaskbar = false;
            this.Text = "FormReceiptSetup";
            this.Controls.SetChildIndex(this.widePlatform, 0);
            this.Controls.SetChildIndex(this.horizRule, 0);
            this.Controls.SetChildIndex(this.horizRule2, 0);
            this.Controls.SetChildIndex(this.receiptTextBox1, 0);
            this.Controls.SetChildIndex(this.receiptTextBox2, 0);
            this.Controls.SetChildIndex(this.enableReceiptBtn, 0);
            this.Controls.SetChildIndex(this.enableReceiptLbl, 0);
            this.Controls.SetChildIndex(this.printDoubleReceiptBtn, 0);
            this.Controls.SetChildIndex(this.printDoubleReceiptLbl, 0);
            this.Controls.SetChildIndex(this.bypassErrorReceiptBtn, 0);
            this.Controls.SetChildIndex(this.bypassErrorReceiptLbl, 0);
            this.Controls.SetChildIndex(this.barcodeInfoBtn, 0);
            this.Controls.SetChildIndex(this.barcodeInfoLbl, 0);
            this.Controls.SetChildIndex(this.customInfoBtn, 0);
            this.Controls.SetChildIndex(this.customInfoLbl, 0);
            this.Controls.SetChildIndex(this.testReceiptBtn, 0);
            this.Controls.SetChildIndex(this.testReceiptLbl, 0);
            this.Controls.SetChildIndex(this.beforePasswordBtn, 0);
            this.Controls.SetChildIndex(this.beforePasswordLbl, 0);
            this.Controls.SetChildIndex(this.afterPasswordBtn, 0);
            this.Controls.SetChildIndex(this.afterPasswordLbl, 0);
            this.Controls.SetChildIndex(this.storeInfoTextLabel, 0);
            this.Controls.SetChildIndex(this.customInfoTextLabel, 0);
            this.Controls.SetChildIndex(this.storeInfoText, 0);
            this.Controls.SetChildIndex(this.customInfoText, 0);
            this.Controls.SetChildIndex(this.setupWindowsPrinterBtn, 0);
            this.Controls.SetChildIndex(this.windowsPrinterSetupLbl, 0);
            this.Controls.SetChildIndex(this.offsiteCustomInfoBtn, 0);
            this.Controls.SetChildIndex(this.offsiteCustomInfoLbl, 0);
            this.Controls.SetChildIndex(this.onsiteCustomInfoBtn, 0);
            this.Controls.SetChildIndex(this.onsiteCustomInfoLbl, 0);
            ((System.ComponentModel.ISupportInitialize)(this.widePlatform)).EndInit();
            this.ResumeLayout(false);

        }

        #region IKioskViewTransition Members

        public void KioskViewActivated()
        {
            // EnteringForm is called before any flag is read, so the controller can prepare its
            // state first.
            MyController.EnteringForm();
            printerEnabled = MyController.PrinterEnabled;
            printBeforePassword = this.MyController.PrintBeforePasswordEnabled;
            doubleReceiptPrintingEnabled = this.MyController.DoubleReceiptEnabled;
            bypassErrorEnabled = this.MyController.BypassErrorEnabled;
            
            // The controller supplies database keys, so the two labels load their text from those
            // keys.
            storeInfoText.DatabaseKey = this.MyController.RetailInfo;
            customInfoText.DatabaseKey = this.MyController.CustomText;

            this.enableReceiptBtn.Checked = printerEnabled;
            this.beforePasswordBtn.Checked = this.printBeforePassword;
            // The two radio buttons always hold opposite values: true selects before, false
            // selects after.
            this.afterPasswordBtn.Checked = !this.printBeforePassword;
            this.printDoubleReceiptBtn.Checked = this.doubleReceiptPrintingEnabled;
            this.bypassErrorReceiptBtn.Checked = this.bypassErrorEnabled;
            this.setupWindowsPrinterBtn.Visible = MyController.WindowsPrinterEnabled;
            this.windowsPrinterSetupLbl.Visible = MyController.WindowsPrinterEnabled;
            // Only the barcode label's visibility is set here; KioskViewUpdateActionEnabled sets
            // the barcode button's visibility.
            this.barcodeInfoLbl.Visible = MyController.BarcodeSetupEnabled;
            this.offsiteCustomInfoBtn.Visible = MyController.CustomInfoOffsiteEnabled;
            this.offsiteCustomInfoLbl.Visible = MyController.CustomInfoOffsiteEnabled;
            this.onsiteCustomInfoBtn.Visible = MyController.CustomInfoOnsiteEnabled;
            this.onsiteCustomInfoLbl.Visible = MyController.CustomInfoOnsiteEnabled;
            // This must follow the flag loading above, because the enabling it applies depends on
            // the printerEnabled value just read.
            setPrinterStateDependencies();
            // Removing the handler before adding it means repeated activations leave only one
            // subscription, so one error does not open several dialogs.
            MyController.ReceiptError -= new ReceiptError_Handler(this.ReceiptError);
            MyController.ReceiptError += new ReceiptError_Handler(this.ReceiptError);
        }
        #endregion

        #region KioskForm
        /// <summary>
        /// When actions are disabled, the custom info button is disabled, and the barcode button
        /// keeps whatever visibility it already had.
        /// </summary>
        public override void KioskViewUpdateActionEnabled()
        {
            base.KioskViewUpdateActionEnabled();
            if (this.ActionEnabled)
            {
                this.barcodeInfoBtn.Visible = MyController.BarcodeSetupEnabled;
                this.customInfoBtn.Enabled = true;
            }
            else
            {
                this.customInfoBtn.Enabled = false;
            }
        }
       
        /// <summary>
        /// Defines the action to be taken when navigating away from ReceiptSetup,
        /// toward MachineSetup.
        /// </summary>
        public override void HandleAction()
        {
            base.HandleAction();
        }
        /// <summary>
        /// Returns the OK button key while actions are enabled and a disabled-looking key
        /// otherwise.
        /// </summary>
        public override string PreviousBtnKey
        {
            get
            {
                if (ActionEnabled)
                    return "Dialog.Button.OK";
                else
                    return "CMS.DisabledSmallDone";
            }
        }
        public override string PreviousTextKey
        {
            get
            {
                return "Navigate.Done";
            }
        }
        /// <summary>
        /// Only when actions are enabled does this save and navigate back; otherwise the press does
        /// nothing.
        /// </summary>
        public override void HandlePrevious()
        {
            if (ActionEnabled)
            {
                // The bool returned by SaveAllSettings is not checked, so navigation back proceeds
                // whatever it returns.
                MyController.SaveAllSettings();
                
                base.HandlePrevious();
            }
        }
        public override bool HandleStartOver()
        {
            return base.HandleStartOver();
        }
        #endregion

        #region INavigationPanelReflectionSettings Members

        /// <summary>
        /// Key for the reflection in the previous panel.
        /// </summary>
        public string PreviousReflectionKey
        {
            get
            {
                return "Common.SmallYellowReflection";
            }
        }

        /// <summary>
        /// Key for the reflection/next button in the middle panel.
        /// </summary>
        public string ActionReflectionKey
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Key for the reflection in the start over panel.
        /// </summary>
        public string StartOverReflectionKey
        {
            get
            {
                return null;
            }
        }

        #endregion

        /// <summary>
        /// The base class calls this to decide whether to ask for verification; it returns true
        /// exactly when the controller reports changes.
        /// </summary>
        protected override bool PromptForVerify()
        {
            if (MyController.ChangesMade)
                return true;
            return false;
        }

        /// <summary>
        /// Posts DisplayReceiptError to the form's UI thread and returns at once, without waiting
        /// for the dialog to close.
        /// </summary>
        protected virtual void ReceiptError(string tag)
        {
            DisplayReceiptErrorDelegate del = new DisplayReceiptErrorDelegate(this.DisplayReceiptError);
            object[] oo = new object[1] { tag };
            this.BeginInvoke(del, oo);
        }

        protected void DisplayReceiptError(string tag)
        {
            KioskMessageBox box = new KioskMessageBox();


            // By default the dialog has two buttons: index 0 is Retry and index 1 is continue
            // without a receipt.
            box.ButtonDatabaseKeys = "CheckoutDialog.Button.Retry,Dialog.Button.OK";
            box.LabelDatabaseKeys = "Common.Retry,ReceiptErrorDialog.ContinueWithoutReceipt";
			box.AutoDismissButtonIndex = 0;
            box.AutoDismissSeconds = 0;
            // The error tag itself is used as the database key for the message.
            box.MessageDatabaseKey = tag;
            box.BackgroundDatabaseKey = "Dialog.Background.Alert";
            box.TopMost = true; // See Bug#2322
            bool isHelpShown = false;
            string helpTableName = "";
            object[] hargs = new object[] { null, NO_ERROR, null };
            bool isTableBased = false;
            // The tag is mapped to an alarm code, which is then converted to a numeric help code.
            // An unparsable code yields NO_ERROR.
            int errorCode = this.GetPopupHelpCode(ReceiptErrorAlarmMapper.MapToAlarm(tag, out isTableBased));
            // The help button is added only when an IController2 supplies a non-empty table name
            // and help exists for this code.
            if (MyController2 != null)
            {
                helpTableName = MyController2.GetHelpTableName();
                // Only show the Show me how button if the pop up help exists .
                if (!String.IsNullOrEmpty(helpTableName) && helpTableName.Length > 0 &&
                   HelpSupport.Instance.isHelpAvailable(helpTableName, errorCode))
                {
                    isHelpShown = true;
                    hargs[0] = helpTableName;
                    hargs[1] = errorCode;
                    // Inserting the help button at index 1 moves the continue button to index 2.
                    // The loop below depends on these index positions.
                    box.ButtonDatabaseKeys = "CheckoutDialog.Button.Retry,Common.SmallHelp,Dialog.Button.OK";
                    box.LabelDatabaseKeys = "Common.Retry,OmFed.ShowMeHow,ReceiptErrorDialog.ContinueWithoutReceipt";
                }
            }

            // After help is shown, isHelpShown stays true and the dialog reopens, so the user must
            // still choose Retry or continue. Any other choice ends the loop.
            do
            {
                // Shows the dialog again on each pass of the loop; the pressed button decides
                // whether the loop repeats.
                box.ShowDialog();
                //Retry
                if (box.ButtonPressed == 0)
                {
                    // Need to perform this on another thread to avoid a deadlock.  When this message
                    // box is displayed, the IServicesComponent is locked and the console hangs when
                    // attempting to print the sample receipt.
                    this.BeginInvoke(new EventHandler(this.testReceiptBtn_Click));
                    // The sample print is queued instead of run inline, and clearing the flag
                    // closes the loop after this single dialog pass.
                    isHelpShown = false;
                }
                else if (isHelpShown && box.ButtonPressed == 1)
                {
                    try
                    {
                        // The help window is modal and owned by the message box. If it throws, the
                        // failure is logged and the loop ends, leaving the error unresolved.
                        PopUpHelp popupHelp = new PopUpHelp(helpTableName == null ? "" : helpTableName, errorCode);
                        popupHelp.ShowDialog(box);
                        popupHelp.Dispose();
                        popupHelp = null;
                    }
                    catch (Exception excep)
                    {
                        _logger.LogDebug(string.Format("DisplayReceiptError : Unable to retreive popup help for {0}.", tag));
			isHelpShown = false;
                    }
                }
                else
                {
                    // Continue, or Retry while no help button exists, ends the loop and disposes
                    // the box.
                    isHelpShown = false;
                }
            }while(isHelpShown);
            box.Dispose();
        }

        /// <summary>
        /// Returns the popup help code for an alarm code. If the code contains a dash after its
        /// first character, the part after the first dash is converted; otherwise the whole code is.
        /// </summary>
        /// <param name="ec"> the alarm code</param>
        /// <returns> the help code, or NO_ERROR if the code is null or cannot be converted.</returns>
        private int GetPopupHelpCode(string ec)
        {
            // Examples: "E-42" has a dash at index 1, so "42" is parsed and 42 is returned. "-5"
            // has its dash at index 0, so the whole string parses to -5. "A-B-3" leaves "B-3",
            // which fails, so NO_ERROR is returned. An empty string also fails and yields
            // NO_ERROR.
            int errorCode = NO_ERROR;
            if (ec == null) return errorCode;
            try
            {
                if (ec != null && ec.Length > 0 && ec.IndexOf('-') > 0)
                {
                    string errcode = ec.Substring(ec.IndexOf("-") + 1);
                    // Convert.ToInt32 throws FormatException or OverflowException on bad text; the
                    // catch below turns either into NO_ERROR.
                    errorCode = Convert.ToInt32(errcode);
                }
                else //Get the whole poriton carrying the first number of the error code.
                {
                    errorCode = Convert.ToInt32(ec);
                }
            }
            catch (Exception excep)
            {
                errorCode = NO_ERROR;
                _logger.LogWarn("Exception getting help code for receipt printer device:(" + ec + ") Returning no help.:" + excep.ToString());
            }
            return errorCode;
        }

        /// <summary>
        /// Reads Checked as the toggle left it when Click fired. It updates the dependent controls
        /// before writing the new value to the controller.
        /// </summary>
        private void enableReceiptBtn_Click(object sender, System.EventArgs e)
        {
            _logger.LogInfo("FormReceiptSetup : enableReceiptBtn clicked.");
            printerEnabled = enableReceiptBtn.Checked;
            setPrinterStateDependencies();
            MyController.PrinterEnabled = printerEnabled;
        }

        private void printDoubleReceiptBtn_Click(object sender, System.EventArgs e)
        {
            _logger.LogInfo("FormReceiptSetup : printDoubleReceiptBtn clicked.");
            // The double-receipt flag is written straight to the controller; no other control
            // depends on it.
            doubleReceiptPrintingEnabled = printDoubleReceiptBtn.Checked;
            MyController.DoubleReceiptEnabled = doubleReceiptPrintingEnabled;
        }

        private void bypassErrorReceiptBtn_Click(object sender, System.EventArgs e)
        {
            _logger.LogInfo("FormReceiptSetup : bypassErrorReceiptBtn clicked.");
            bypassErrorEnabled = bypassErrorReceiptBtn.Checked;
            MyController.BypassErrorEnabled = bypassErrorEnabled;
        }

        private void barcodeInfoBtn_Click(object sender, System.EventArgs e)
        {
            _logger.LogInfo("FormReceiptSetup.BarcodeInfoBtn clicked.");
            // Saves before navigating so changes made on this screen persist when another setup
            // screen opens.
            MyController.SaveAllSettings();
            MyController.NavigateToBarcodeSetup();
        }

        private void customInfoBtn_Click(object sender, System.EventArgs e)
        {
            _logger.LogInfo("FormReceiptSetup.CustomInfoBtn clicked.");
            MyController.SaveAllSettings();
            MyController.NavigateToCustomInfoSetup();
        }

        /// <summary>
        /// Also queued by the Retry button in DisplayReceiptError; sender and e are not used.
        /// </summary>
        private void testReceiptBtn_Click(object sender, System.EventArgs e)
        {
            _logger.LogInfo("FormReceiptSetup :  testReceiptBtn clicked.");
            MyController.PrintSampleReceipt();
        }

        /// <summary>
        /// Makes the before and after toggles act as a radio pair. If before is already selected, a
        /// click that unchecks it is undone. Example: with after selected, clicking before sets
        /// printBeforePassword to true, unchecks after and tells the controller.
        /// </summary>
        private void beforePasswordBtn_Click(object sender, System.EventArgs e)
        {
            _logger.LogInfo("FormReceiptSetup : beforePasswordBtn clicked.");

            // If they clicked the button which was NOT checked,
            // re-check that button.
            if (printBeforePassword)
            {
                beforePasswordBtn.Checked = true;
                return;
            }
            printBeforePassword = beforePasswordBtn.Checked;
            beforePasswordBtn.Checked = printBeforePassword;
            afterPasswordBtn.Checked = !printBeforePassword;
            MyController.PrintBeforePasswordEnabled = printBeforePassword;
        }

        /// <summary>
        /// Mirrors beforePasswordBtn_Click. Clicking the already-selected after button re-checks
        /// it; otherwise printBeforePassword becomes the negation of after's new state.
        /// </summary>
        private void afterPasswordBtn_Click(object sender, System.EventArgs e)
        {
            _logger.LogInfo("FormReceiptSetup : afterPasswordBtn clicked.");

            // If they clicked the button which was NOT checked,
            // re-check that button.
            if (!printBeforePassword)
            {
                afterPasswordBtn.Checked = true;
                return;
            }
            printBeforePassword = !afterPasswordBtn.Checked;
            beforePasswordBtn.Checked = printBeforePassword;
            afterPasswordBtn.Checked = !printBeforePassword;
            MyController.PrintBeforePasswordEnabled = printBeforePassword;
        }

        /// <summary>
        /// Turning the printer off disables every dependent control. Turning it on re-enables them,
        /// with the barcode and Windows printer buttons depending on further conditions.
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
                // When actions are disabled, the barcode button keeps whatever Enabled state it
                // already had.
                if (ActionEnabled)
                    barcodeInfoBtn.Enabled = true;
                // Even with the printer on, this button is enabled only when the controller
                // reports Windows printer support.
                setupWindowsPrinterBtn.Enabled = MyController.WindowsPrinterEnabled;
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

        private void setupWindowsPrinterBtn_Click(object sender, System.EventArgs e)
        {
            _logger.LogInfo("FormReceiptSetup : setupWindowsPrinterBtn clicked.");
            // Saves before navigating, like the other setup navigation buttons.
            MyController.SaveAllSettings();
            MyController.NavigateToWindowsPrinterSetup();
        }

        private void offsiteCustomInfoBtn_Click(object sender, System.EventArgs e)
        {
            _logger.LogInfo("FormReceiptSetup.offsiteCustomInfoBtn clicked.");
            // Saves settings, then opens the offsite custom info setup; the button is visible only
            // when the controller enables that option.
            MyController.SaveAllSettings();
            MyController.NavigateToCustomInfoOffsiteSetup();
        }

        private void onsiteCustomInfoBtn_Click(object sender, System.EventArgs e)
        {
            _logger.LogInfo("FormReceiptSetup.onsiteCustomInfoBtn clicked.");
            // Saves settings, then opens the onsite custom info setup; the button is visible only
            // when the controller enables that option.
            MyController.SaveAllSettings();
            MyController.NavigateToCustomInfoOnsiteSetup();
        }
	}
}
