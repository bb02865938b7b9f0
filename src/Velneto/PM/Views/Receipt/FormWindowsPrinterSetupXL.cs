/*
 * Shows a kiosk setup screen where the operator turns Windows printing on or off, steps through
 * the available printers and tests the selected one. All printer state lives in the controller:
 * each button handler logs the click, changes controller state and then calls RefreshForm, which
 * redraws every control from the controller's current values. On activation the controller is told
 * the form is being entered before the first refresh, so the screen shows the loaded settings. The
 * action button saves through the controller, and PromptForVerify copies the on-screen choices
 * back into the controller before asking whether anything changed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Receipt
{
    /// <summary>
    /// Source file: Release/Client/Application/ReceiptXL/FormWindowsPrinterSetupXL.cs
    /// Serves as the Windows Printer Setup Screen.
    /// </summary>
    public class FormWindowsPrinterSetupXL : SetupKioskFormBaseXL, IKioskViewTransition, IKioskActionSettings
	{
        #region member variables
		/// <summary>
		/// Serves as the designer container.
		/// </summary>
        private Container components = null;

        /// <summary>
        /// Stores the Logger
        /// </summary>
        private LoggingHelper _logger;

        private ImageBox horizRule1;
        private TransparentLabel _printerNameLbl;
        /// <summary>
        /// Drawn as the frame behind the printer name label: its bounds (43,273, 418x43) enclose
        /// the label's (48,278, 408x32), so the label sits 5 pixels inside it.
        /// </summary>
        private TextField primaryField;
        private ImageButton _printerNameUpBtn;
        private TransparentLabel _lblAvailablePrinters;
        private ImageButtonWithLabel _testPrinterConnectionBtn;
        private ImageButtonWithLabel _enableWindowsPrinterBtn;
        private ImageButton _printerNameDownBtn;

        #endregion
        #region Controller
        /// <summary>
        /// Uses an "as" cast, so this is null when the base Controller is not a
        /// FormWindowsPrinterSetup.IController.
        /// </summary>
        private FormWindowsPrinterSetup.IController MyController
        {
            get { return Controller as FormWindowsPrinterSetup.IController; }
        }
        #endregion
		#region Constructor/Destructors

		/// <summary>
		/// Default Constructor.  Calls the default constructor of its base class and its local init functions.
		/// </summary>
		/// <param name="viewSettings">Contains configuration values for this view.</param>
        public FormWindowsPrinterSetupXL(ViewSettings viewSettings)
            : base(viewSettings)
		{
			InitializeComponent();
            // Created after InitializeComponent; the click handlers that use it can only fire once
            // the form is shown.
            _logger = new LoggingHelper("FormWindowsPrinterSetup");
        }

		/// <summary>
		/// Performs the cleanup for this instance of this class.
		/// </summary>
		/// <param name="disposing">Indicates whether or not we are disposing of all resources or not.</param>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit dispose; base.Dispose runs in both
			// cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion Constructor/Destructors

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            this.horizRule1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this._printerNameLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._printerNameUpBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this._printerNameDownBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.primaryField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this._lblAvailablePrinters = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._testPrinterConnectionBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this._enableWindowsPrinterBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.SuspendLayout();
            // 
            // horizRule1
            // 
            this.horizRule1.DatabaseKey = "Setup.HorizontalLine";
            this.horizRule1.IdentifierForControl = "Setup.HorizontalLine";
            this.horizRule1.Location = new System.Drawing.Point(33, 208);
            this.horizRule1.Name = "horizRule1";
            this.horizRule1.Size = new System.Drawing.Size(800, 3);
            this.horizRule1.StaticContentControl = false;
            this.horizRule1.TabIndex = 0;
            this.horizRule1.TabStop = false;
            // 
            // _printerNameLbl
            // 
            this._printerNameLbl.DatabaseKey = "FormWindowsPrinterSetup.NoPrinterConfigured";
            this._printerNameLbl.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this._printerNameLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SKUname;
            this._printerNameLbl.ForeColor = System.Drawing.Color.White;
            this._printerNameLbl.IdentifierForControl = null;
            this._printerNameLbl.Location = new System.Drawing.Point(48, 278);
            this._printerNameLbl.Name = "_printerNameLbl";
            this._printerNameLbl.Size = new System.Drawing.Size(408, 32);
            this._printerNameLbl.StaticContentControl = true;
            this._printerNameLbl.TabIndex = 8;
            this._printerNameLbl.Text = "label";
            this._printerNameLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._printerNameLbl.TextAlignLocked = false;
            this._printerNameLbl.TextColorKey = null;
            this._printerNameLbl.TextDatabaseKey = "FormWindowsPrinterSetup.NoPrinterConfigured";
            this._printerNameLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SKUname;
            this._printerNameLbl.TextMargin = 0;
            this._printerNameLbl.TextOpacity = 255;
            this._printerNameLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this._printerNameLbl.TextUseParentText = true;
            this._printerNameLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _printerNameUpBtn
            // 
            this._printerNameUpBtn.DatabaseKey = "Common.SmallArrowUp";
            this._printerNameUpBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrinterName;
            this._printerNameUpBtn.Hilighted = false;
            this._printerNameUpBtn.IdentifierForControl = null;
            this._printerNameUpBtn.Location = new System.Drawing.Point(469, 249);
            this._printerNameUpBtn.Name = "_printerNameUpBtn";
            this._printerNameUpBtn.SecureLogging = false;
            this._printerNameUpBtn.Size = new System.Drawing.Size(75, 43);
            this._printerNameUpBtn.StaticContentControl = true;
            this._printerNameUpBtn.TabIndex = 11;
            this._printerNameUpBtn.Text = "_printerNameUpBtn";
            this._printerNameUpBtn.TextAlignLocked = false;
            this._printerNameUpBtn.TextColorKey = null;
            this._printerNameUpBtn.TextDatabaseKey = null;
            this._printerNameUpBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrinterName;
            this._printerNameUpBtn.TextMargin = 0;
            this._printerNameUpBtn.TextOpacity = 255;
            this._printerNameUpBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this._printerNameUpBtn.TextUseParentText = false;
            this._printerNameUpBtn.Trimming = System.Drawing.StringTrimming.Word;
            this._printerNameUpBtn.Click += new System.EventHandler(this._printerNameUpBtn_Click);
            // 
            // _printerNameDownBtn
            // 
            this._printerNameDownBtn.DatabaseKey = "Common.SmallArrowDown";
            this._printerNameDownBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrinterName;
            this._printerNameDownBtn.Hilighted = false;
            this._printerNameDownBtn.IdentifierForControl = null;
            this._printerNameDownBtn.Location = new System.Drawing.Point(469, 294);
            this._printerNameDownBtn.Name = "_printerNameDownBtn";
            this._printerNameDownBtn.SecureLogging = false;
            this._printerNameDownBtn.Size = new System.Drawing.Size(75, 43);
            this._printerNameDownBtn.StaticContentControl = true;
            this._printerNameDownBtn.TabIndex = 12;
            this._printerNameDownBtn.Text = "_printerNameDownBtn";
            this._printerNameDownBtn.TextAlignLocked = false;
            this._printerNameDownBtn.TextColorKey = null;
            this._printerNameDownBtn.TextDatabaseKey = null;
            this._printerNameDownBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrinterName;
            this._printerNameDownBtn.TextMargin = 0;
            this._printerNameDownBtn.TextOpacity = 255;
            this._printerNameDownBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this._printerNameDownBtn.TextUseParentText = false;
            this._printerNameDownBtn.Trimming = System.Drawing.StringTrimming.Word;
            this._printerNameDownBtn.Click += new System.EventHandler(this._printerNameDownBtn_Click);
            // 
            // primaryField
            // 
            this.primaryField.DatabaseKey = "Pricing.FieldMedNotSelected";
            this.primaryField.ForeColor = System.Drawing.Color.White;
            this.primaryField.Location = new System.Drawing.Point(43, 273);
            this.primaryField.Name = "primaryField";
            this.primaryField.Size = new System.Drawing.Size(418, 43);
            this.primaryField.TabIndex = 31;
            this.primaryField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.primaryField.TextAlignLocked = true;
            this.primaryField.TextColorKey = null;
            this.primaryField.TextDatabaseKey = null;
            this.primaryField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SKUname;
            this.primaryField.TextMargin = 5;
            this.primaryField.TextOpacity = 255;
            this.primaryField.TextTrimming = System.Drawing.StringTrimming.Word;
            this.primaryField.TextUseParentText = true;
            // 
            // _lblAvailablePrinters
            // 
            this._lblAvailablePrinters.DatabaseKey = "FormWindowsPrinterSetup.AvailablePrinters";
            this._lblAvailablePrinters.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this._lblAvailablePrinters.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SKUname;
            this._lblAvailablePrinters.ForeColor = System.Drawing.Color.White;
            this._lblAvailablePrinters.IdentifierForControl = null;
            this._lblAvailablePrinters.Location = new System.Drawing.Point(42, 225);
            this._lblAvailablePrinters.Name = "_lblAvailablePrinters";
            this._lblAvailablePrinters.Size = new System.Drawing.Size(420, 44);
            this._lblAvailablePrinters.StaticContentControl = true;
            this._lblAvailablePrinters.TabIndex = 34;
            this._lblAvailablePrinters.Text = "label";
            this._lblAvailablePrinters.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this._lblAvailablePrinters.TextAlignLocked = false;
            this._lblAvailablePrinters.TextColorKey = null;
            this._lblAvailablePrinters.TextDatabaseKey = "FormWindowsPrinterSetup.AvailablePrinters";
            this._lblAvailablePrinters.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SKUname;
            this._lblAvailablePrinters.TextMargin = 0;
            this._lblAvailablePrinters.TextOpacity = 255;
            this._lblAvailablePrinters.TextTrimming = System.Drawing.StringTrimming.Word;
            this._lblAvailablePrinters.TextUseParentText = true;
            this._lblAvailablePrinters.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _testPrinterConnectionBtn
            // 
            this._testPrinterConnectionBtn.ButtonSize = new System.Drawing.Size(79, 79);
            this._testPrinterConnectionBtn.Checked = false;
            this._testPrinterConnectionBtn.DatabaseKey = "FormRemoteManagementSetup.BtnTestConnectionIcon";
            this._testPrinterConnectionBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SKUname;
            this._testPrinterConnectionBtn.Hilighted = false;
            this._testPrinterConnectionBtn.IdentifierForControl = null;
            this._testPrinterConnectionBtn.Location = new System.Drawing.Point(594, 249);
            this._testPrinterConnectionBtn.Name = "_testPrinterConnectionBtn";
            this._testPrinterConnectionBtn.SecureLogging = false;
            this._testPrinterConnectionBtn.Size = new System.Drawing.Size(150, 150);
            this._testPrinterConnectionBtn.StaticContentControl = true;
            this._testPrinterConnectionBtn.TabIndex = 35;
            this._testPrinterConnectionBtn.Text = "imageButtonWithLabel1";
            this._testPrinterConnectionBtn.TextAlignLocked = false;
            this._testPrinterConnectionBtn.TextColorKey = null;
            this._testPrinterConnectionBtn.TextDatabaseKey = "FormWindowsPrinterSetup.TestPrinterLabel";
            this._testPrinterConnectionBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SKUname;
            this._testPrinterConnectionBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._testPrinterConnectionBtn.TextMargin = 0;
            this._testPrinterConnectionBtn.TextOpacity = 255;
            this._testPrinterConnectionBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this._testPrinterConnectionBtn.TextUseParentText = false;
            this._testPrinterConnectionBtn.Trimming = System.Drawing.StringTrimming.Word;
            this._testPrinterConnectionBtn.UseVisualStyleBackColor = true;
            this._testPrinterConnectionBtn.Click += new System.EventHandler(this._testPrinterConnectionBtn_Click);
            // 
            // _enableWindowsPrinterBtn
            // 
            this._enableWindowsPrinterBtn.ButtonClickTogglesHighlight = true;
            this._enableWindowsPrinterBtn.ButtonSize = new System.Drawing.Size(61, 61);
            this._enableWindowsPrinterBtn.Checked = false;
            this._enableWindowsPrinterBtn.DatabaseKey = "Common.Checkbox";
            this._enableWindowsPrinterBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SKUname;
            this._enableWindowsPrinterBtn.Hilighted = false;
            this._enableWindowsPrinterBtn.IdentifierForControl = null;
            this._enableWindowsPrinterBtn.Location = new System.Drawing.Point(33, 123);
            this._enableWindowsPrinterBtn.Name = "_enableWindowsPrinterBtn";
            this._enableWindowsPrinterBtn.SecureLogging = false;
            this._enableWindowsPrinterBtn.Size = new System.Drawing.Size(407, 50);
            this._enableWindowsPrinterBtn.StaticContentControl = true;
            this._enableWindowsPrinterBtn.TabIndex = 36;
            this._enableWindowsPrinterBtn.Text = "imageButtonWithLabel1";
            this._enableWindowsPrinterBtn.TextAlignLocked = false;
            this._enableWindowsPrinterBtn.TextColorKey = null;
            this._enableWindowsPrinterBtn.TextDatabaseKey = "FormWindowsPrinterSetup.EnableWindowsPrinter";
            this._enableWindowsPrinterBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SKUname;
            this._enableWindowsPrinterBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._enableWindowsPrinterBtn.TextMargin = 0;
            this._enableWindowsPrinterBtn.TextOpacity = 255;
            this._enableWindowsPrinterBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this._enableWindowsPrinterBtn.TextUseParentText = false;
            this._enableWindowsPrinterBtn.Trimming = System.Drawing.StringTrimming.Word;
            this._enableWindowsPrinterBtn.UseVisualStyleBackColor = true;
            this._enableWindowsPrinterBtn.Click += new System.EventHandler(this._enableWindowsPrinterBtn_Click);
            // 
            // FormWindowsPrinterSetupXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this._enableWindowsPrinterBtn);
            this.Controls.Add(this._testPrinterConnectionBtn);
            this.Controls.Add(this._lblAvailablePrinters);
            this.Controls.Add(this._printerNameLbl);
            this.Controls.Add(this.primaryField);
            this.Controls.Add(this._printerNameDownBtn);
            this.Controls.Add(this._printerNameUpBtn);
            this.Controls.Add(this.horizRule1);
            this.MessageTextKey = "FormWindowsPrinterSetup.Message";
            this.Name = "FormWindowsPrinterSetupXL";
            this.ShowInTaskbar = false;
            this.Text = "FormReceiptBarcodeSetup";
            this.Controls.SetChildIndex(this.horizRule1, 0);
            this.Controls.SetChildIndex(this._printerNameUpBtn, 0);
            this.Controls.SetChildIndex(this._printerNameDownBtn, 0);
            this.Controls.SetChildIndex(this.primaryField, 0);
            this.Controls.SetChildIndex(this._printerNameLbl, 0);
            this.Controls.SetChildIndex(this._lblAvailablePrinters, 0);
            this.Controls.SetChildIndex(this._testPrinterConnectionBtn, 0);
            this.Controls.SetChildIndex(this._enableWindowsPrinterBtn, 0);
            this.ResumeLayout(false);

        }
        #endregion Windows Form Designer generated code

        #region IKioskViewTransition Implementation
        public void KioskViewActivated()
        {
            // EnteringForm comes first so RefreshForm reads the controller's values for this visit
            // rather than stale ones.
            MyController.EnteringForm();
            RefreshForm();
        }
        #endregion

        #region IKioskActionSettings Implementation
        /// <summary>
        /// The action button is always visible and shows the Done graphic with the Save caption.
        /// </summary>
        public bool ActionVisible
        {
            get { return true; }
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
        #endregion

        public override void HandleAction()
        {
            if (MyController != null)
            {
                // Settings are saved before the base handler runs; with no matching controller
                // only the base handling happens.
                MyController.SaveAllSettings();
            }

            base.HandleAction();
        }

        protected override bool PromptForVerify()
        {
            if (MyController != null)
            {
                MyController.IsWindowsPrinterEnabled = this._enableWindowsPrinterBtn.Checked;
                // A null or empty label leaves SelectedPrinter unchanged, so the "no printer"
                // state that RefreshForm sets by clearing the label never overwrites a stored
                // printer.
                if (this._printerNameLbl.Text != null && this._printerNameLbl.Text != string.Empty)
                {
                    MyController.SelectedPrinter = this._printerNameLbl.Text;
                }

                // The result comes from the controller's own change tracking after the two values
                // above are written.
                return MyController.ChangesMade;
            }

            return false;
        }

        public override void HandlePrevious()
        {
            base.HandlePrevious();
        }

        public override bool HandleStartOver()
        {
            return base.HandleStartOver();
        }

        private void RefreshForm()
        {
            string printer = MyController.SelectedPrinter;
            // With no printer, the label text is cleared and its database key supplies the "no
            // printer configured" message; the key is removed again once a name is shown.
            if (printer == null || string.Empty == printer)
            {
                _printerNameLbl.Text = null;
                _printerNameLbl.DatabaseKey = "FormWindowsPrinterSetup.NoPrinterConfigured";
                _testPrinterConnectionBtn.Enabled = false;
            }
            else
            {
                _printerNameLbl.Text = printer;
                _printerNameLbl.DatabaseKey = null;
                _testPrinterConnectionBtn.Enabled = true;
            }

            bool isEnabled = MyController.IsWindowsPrinterEnabled;
            _enableWindowsPrinterBtn.Checked = isEnabled;
            // This block runs after the printer block, so turning printing off disables the test
            // button even when a printer is selected.
            if(!isEnabled)
            {
                _printerNameLbl.Enabled = false;
                _printerNameUpBtn.Enabled = false;
                _printerNameDownBtn.Enabled = false;
                _testPrinterConnectionBtn.Enabled = false;
            }
            else 
            {
                // When printing is on, the arrows follow the controller, which decides whether an
                // earlier or later printer exists.
                _printerNameUpBtn.Enabled = MyController.IsPrinterUpButtonEnabled;
                _printerNameDownBtn.Enabled = MyController.IsPrinterDownButtonEnabled;
            }
          
        }

        private void _enableWindowsPrinterBtn_Click(object sender, EventArgs e)
        {
            _logger.LogInfo("FormWindowsPrinterSetup : enableWindowsPrinterBtn Clicked.");
            // The button's Checked value at click time becomes the controller's setting, and the
            // refresh then enables or disables the printer controls to match.
            MyController.IsWindowsPrinterEnabled = this._enableWindowsPrinterBtn.Checked;
            RefreshForm();
        }

        private void _printerNameUpBtn_Click(object sender, EventArgs e)
        {
            _logger.LogInfo("FormWindowsPrinterSetup : _printerNameUpBtn Clicked.");
            // The controller flag is checked again here, so a click moves the selection only when
            // the controller allows it.
            if (MyController.IsPrinterUpButtonEnabled)
            {
                MyController.PreviousPrinter();
                RefreshForm();
            }
        }

        private void _printerNameDownBtn_Click(object sender, EventArgs e)
        {
            _logger.LogInfo("FormWindowsPrinterSetup : _printerNameDownBtn Clicked.");
            if (MyController.IsPrinterDownButtonEnabled)
            {
                MyController.NextPrinter();
                RefreshForm();
            }
        }

        private void _testPrinterConnectionBtn_Click(object sender, EventArgs e)
        {
            _logger.LogInfo("FormWindowsPrinterSetup : _testPrinterConnectionBtn Clicked.");
            string leftButtonKey = null;
            string leftButtonLabelKey = null;
            string messageKey = null;

            // Only the controller's readiness decides which button key, label key and message key
            // the dialog is given.
            if (MyController.IsPrinterReady)
            {
                leftButtonKey = "Dialog.Button.OK";
                leftButtonLabelKey = "Common.OK";
                messageKey = "FormWindowsPrinterSetup.TestConnectionOK";
            }
            else 
            {
                leftButtonKey = "Dialog.Button.Cancel";
                leftButtonLabelKey = "Comon.Cancel";
                messageKey = "FormWindowsPrinterSetup.TestConnectionFailed";
            }
            KioskMessageBoxXL box = new KioskMessageBoxXL();
            box.ButtonDatabaseKeys = leftButtonKey;
            box.LabelDatabaseKeys = leftButtonLabelKey;
            box.MessageDatabaseKey = messageKey;
            // The dialog is shown modally, so the handler returns only after the operator closes
            // it.
            box.ShowDialog();
        }
	}
}
