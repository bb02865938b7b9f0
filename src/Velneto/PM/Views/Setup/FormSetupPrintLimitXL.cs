/*
 * Kiosk setup screen for editing a print limit and, when a user-mode setting allows it, up to six
 * print thresholds, one per service level. Activation loads the limit and its maximum from the
 * controller, then shows only the service levels whose thresholds are enabled in the static
 * threshold config. Keypad buttons open number-entry dialogs that write into the text boxes and
 * set formUpdated, which drives the verify prompt. Save checks the limit against 1..max and every
 * visible threshold, then stores the limit through the controller and the thresholds through the
 * config before handing off to the base class.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.GUIComponents;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

using Velneto.PM.AppObjects;


namespace Velneto.PM.Views.Setup
{	
	public class FormSetupPrintLimitXL : SetupKioskFormBaseXL, IKioskViewTransition, IKioskActionSettings
	{
        /// <summary>
        /// Uses an as-cast, so this is null when the base controller does not implement
        /// FormSetupPrintLimit.IController; activation and save both check for null before calling
        /// it.
        /// </summary>
        private FormSetupPrintLimit.IController MyController
        {
            get { return base.Controller as FormSetupPrintLimit.IController; }
        }
        private Container components;


        
        private TransparentLabel printLimitLabel;
        private TextBox printLimitValue;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton popupKeyboardButton;
	    private IMediaSupport _mm = MediaSupport.Instance;
        /// <summary>
        /// Single-element substitution argument for the max-range text; slot 0 holds the
        /// controller's maximum as a string.
        /// </summary>
        private string[] printLimitString = new string[1];
        private LoggingHelper _logger;
        /// <summary>
        /// Set only when a keypad dialog returns OK and reset on each activation, so typing
        /// straight into a text box does not mark the form as changed.
        /// </summary>
        private bool formUpdated = false;
        private TransparentLabel ThresholdsBySLTitleLabel;
        private TransparentLabel SL1Label;
        private TransparentLabel SL3Label;
        private TransparentLabel SL5Label;
        private TransparentLabel SL2Label;
        private TransparentLabel SL4Label;
        private TransparentLabel SL6Label;
        private TextBox SL1TextBox;
        private TextBox SL3TextBox;
        private TextBox SL5TextBox;
        private TextBox SL2TextBox;
        private TextBox SL4TextBox;
        private TextBox SL6TextBox;
        private ImageButton SL1KeyPadBtn;
        private ImageButton SL2KeyPadBtn;
        private ImageButton SL3KeyPadBtn;
        private ImageButton SL5KeyPadBtn;
        private ImageButton SL4KeyPadBtn;
        private ImageButton SL6KeyPadBtn;

        /// <summary>
        /// Length of the three parallel control arrays; index i stands for service level i + 1.
        /// </summary>
        protected const int MAX_SL_BTNS = 6;
        /// <summary>
        /// This instance is used only for the UMIsEnabledAndVisible check; thresholds are read and
        /// written through the static PrintThresholdByServiceLevel.Config.
        /// </summary>
        private PrintThresholdByServiceLevel PTSL = new PrintThresholdByServiceLevel(); 
        private string _maxRangeText;
        /// <summary>
        /// The arrays stay null until KioskViewActivated fills them in service-level order, so
        /// handlers that index them need activation to have run first.
        /// </summary>
        private TextBox[] PTSL_TextBox_ctrls;
        private TransparentLabel[] PTSL_Label_ctrls;
        private ImageButton[] PTSL_KeyPad_ctrls;

        public FormSetupPrintLimitXL(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings): base(viewSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

	        _logger = new LoggingHelper("FormSetupPrintLimit");

            // Max Print Text key can now be passed in thru the navigation file
            _maxRangeText = viewSettings.Navigator.GetAttribute("MaxPrintTextKey", "");

            // If key is not specified, use originally defined key
            if (_maxRangeText == "")
                _maxRangeText = "FormSetupPrintLimit.MaxPrint";

            PTSL = new PrintThresholdByServiceLevel();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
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
            this.printLimitLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.printLimitValue = new System.Windows.Forms.TextBox();
            this.popupKeyboardButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.ThresholdsBySLTitleLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SL1Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SL3Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SL5Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SL2Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SL4Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SL6Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SL1TextBox = new System.Windows.Forms.TextBox();
            this.SL3TextBox = new System.Windows.Forms.TextBox();
            this.SL5TextBox = new System.Windows.Forms.TextBox();
            this.SL2TextBox = new System.Windows.Forms.TextBox();
            this.SL4TextBox = new System.Windows.Forms.TextBox();
            this.SL6TextBox = new System.Windows.Forms.TextBox();
            this.SL1KeyPadBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.SL2KeyPadBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.SL3KeyPadBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.SL5KeyPadBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.SL4KeyPadBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.SL6KeyPadBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.SuspendLayout();
            // 
            // printLimitLabel
            // 
            this.printLimitLabel.DatabaseKey = "";
            this.printLimitLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.printLimitLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OtherGraphics;
            this.printLimitLabel.ForeColor = System.Drawing.Color.White;
            this.printLimitLabel.IdentifierForControl = null;
            this.printLimitLabel.Location = new System.Drawing.Point(344, 254);
            this.printLimitLabel.Name = "printLimitLabel";
            this.printLimitLabel.Size = new System.Drawing.Size(612, 32);
            this.printLimitLabel.StaticContentControl = true;
            this.printLimitLabel.TabIndex = 2;
            this.printLimitLabel.Text = "textlabel";
            this.printLimitLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.printLimitLabel.TextAlignLocked = false;
            this.printLimitLabel.TextColorKey = null;
            this.printLimitLabel.TextDatabaseKey = "";
            this.printLimitLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OtherGraphics;
            this.printLimitLabel.TextMargin = 0;
            this.printLimitLabel.TextOpacity = ((byte)(255));
            this.printLimitLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.printLimitLabel.TextUseParentText = true;
            this.printLimitLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // printLimitValue
            // 
            this.printLimitValue.Enabled = false;
            this.printLimitValue.Font = new System.Drawing.Font("Arial Unicode MS", 18F, System.Drawing.FontStyle.Bold);
            this.printLimitValue.ForeColor = System.Drawing.Color.Black;
            this.printLimitValue.Location = new System.Drawing.Point(361, 326);
            this.printLimitValue.Name = "printLimitValue";
            this.printLimitValue.Size = new System.Drawing.Size(136, 40);
            this.printLimitValue.TabIndex = 3;
            this.printLimitValue.Text = "transparentLabel1";
            this.printLimitValue.Enter += new System.EventHandler(this.printLimitValue_Enter);
            this.printLimitValue.Leave += new System.EventHandler(this.printLimitValue_Leave);
            // 
            // popupKeyboardButton
            // 
            this.popupKeyboardButton.DatabaseKey = "Keypad.Button";
            this.popupKeyboardButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OtherGraphics;
            this.popupKeyboardButton.Hilighted = false;
            this.popupKeyboardButton.IdentifierForControl = null;
            this.popupKeyboardButton.Location = new System.Drawing.Point(581, 311);
            this.popupKeyboardButton.Name = "popupKeyboardButton";
            this.popupKeyboardButton.SecureLogging = false;
            this.popupKeyboardButton.Size = new System.Drawing.Size(79, 79);
            this.popupKeyboardButton.StaticContentControl = true;
            this.popupKeyboardButton.TabIndex = 4;
            this.popupKeyboardButton.Text = "popupKeyboard";
            this.popupKeyboardButton.TextAlignLocked = false;
            this.popupKeyboardButton.TextColorKey = null;
            this.popupKeyboardButton.TextDatabaseKey = null;
            this.popupKeyboardButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OtherGraphics;
            this.popupKeyboardButton.TextMargin = 0;
            this.popupKeyboardButton.TextOpacity = ((byte)(255));
            this.popupKeyboardButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.popupKeyboardButton.TextUseParentText = false;
            this.popupKeyboardButton.Trimming = System.Drawing.StringTrimming.Word;
            this.popupKeyboardButton.Click += new System.EventHandler(this.popupKeyboardButton_Click);
            // 
            // ThresholdsBySLTitleLabel
            // 
            this.ThresholdsBySLTitleLabel.DatabaseKey = "FormSetupPrintLimit.ThresholdsBySLTitle";
            this.ThresholdsBySLTitleLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.ThresholdsBySLTitleLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OtherGraphics;
            this.ThresholdsBySLTitleLabel.ForeColor = System.Drawing.Color.White;
            this.ThresholdsBySLTitleLabel.IdentifierForControl = null;
            this.ThresholdsBySLTitleLabel.Location = new System.Drawing.Point(344, 473);
            this.ThresholdsBySLTitleLabel.Name = "ThresholdsBySLTitleLabel";
            this.ThresholdsBySLTitleLabel.Size = new System.Drawing.Size(612, 34);
            this.ThresholdsBySLTitleLabel.StaticContentControl = true;
            this.ThresholdsBySLTitleLabel.TabIndex = 8;
            this.ThresholdsBySLTitleLabel.Text = "textlabel";
            this.ThresholdsBySLTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ThresholdsBySLTitleLabel.TextAlignLocked = false;
            this.ThresholdsBySLTitleLabel.TextColorKey = null;
            this.ThresholdsBySLTitleLabel.TextDatabaseKey = "FormSetupPrintLimit.ThresholdsBySLTitle";
            this.ThresholdsBySLTitleLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OtherGraphics;
            this.ThresholdsBySLTitleLabel.TextMargin = 0;
            this.ThresholdsBySLTitleLabel.TextOpacity = ((byte)(255));
            this.ThresholdsBySLTitleLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ThresholdsBySLTitleLabel.TextUseParentText = true;
            this.ThresholdsBySLTitleLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // SL1Label
            // 
            this.SL1Label.DatabaseKey = "";
            this.SL1Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.SL1Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OtherGraphics;
            this.SL1Label.ForeColor = System.Drawing.Color.White;
            this.SL1Label.IdentifierForControl = null;
            this.SL1Label.Location = new System.Drawing.Point(357, 543);
            this.SL1Label.Name = "SL1Label";
            this.SL1Label.Size = new System.Drawing.Size(136, 22);
            this.SL1Label.StaticContentControl = true;
            this.SL1Label.TabIndex = 9;
            this.SL1Label.Text = "1";
            this.SL1Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.SL1Label.TextAlignLocked = false;
            this.SL1Label.TextColorKey = null;
            this.SL1Label.TextDatabaseKey = "";
            this.SL1Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OtherGraphics;
            this.SL1Label.TextMargin = 0;
            this.SL1Label.TextOpacity = ((byte)(255));
            this.SL1Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.SL1Label.TextUseParentText = true;
            this.SL1Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // SL3Label
            // 
            this.SL3Label.DatabaseKey = "";
            this.SL3Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.SL3Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OtherGraphics;
            this.SL3Label.ForeColor = System.Drawing.Color.White;
            this.SL3Label.IdentifierForControl = null;
            this.SL3Label.Location = new System.Drawing.Point(357, 659);
            this.SL3Label.Name = "SL3Label";
            this.SL3Label.Size = new System.Drawing.Size(136, 22);
            this.SL3Label.StaticContentControl = true;
            this.SL3Label.TabIndex = 10;
            this.SL3Label.Text = "3";
            this.SL3Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.SL3Label.TextAlignLocked = false;
            this.SL3Label.TextColorKey = null;
            this.SL3Label.TextDatabaseKey = "";
            this.SL3Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OtherGraphics;
            this.SL3Label.TextMargin = 0;
            this.SL3Label.TextOpacity = ((byte)(255));
            this.SL3Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.SL3Label.TextUseParentText = true;
            this.SL3Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // SL5Label
            // 
            this.SL5Label.DatabaseKey = "";
            this.SL5Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.SL5Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OtherGraphics;
            this.SL5Label.ForeColor = System.Drawing.Color.White;
            this.SL5Label.IdentifierForControl = null;
            this.SL5Label.Location = new System.Drawing.Point(357, 784);
            this.SL5Label.Name = "SL5Label";
            this.SL5Label.Size = new System.Drawing.Size(136, 22);
            this.SL5Label.StaticContentControl = true;
            this.SL5Label.TabIndex = 11;
            this.SL5Label.Text = "5";
            this.SL5Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.SL5Label.TextAlignLocked = false;
            this.SL5Label.TextColorKey = null;
            this.SL5Label.TextDatabaseKey = "";
            this.SL5Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OtherGraphics;
            this.SL5Label.TextMargin = 0;
            this.SL5Label.TextOpacity = ((byte)(255));
            this.SL5Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.SL5Label.TextUseParentText = true;
            this.SL5Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // SL2Label
            // 
            this.SL2Label.DatabaseKey = "";
            this.SL2Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.SL2Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OtherGraphics;
            this.SL2Label.ForeColor = System.Drawing.Color.White;
            this.SL2Label.IdentifierForControl = null;
            this.SL2Label.Location = new System.Drawing.Point(829, 543);
            this.SL2Label.Name = "SL2Label";
            this.SL2Label.Size = new System.Drawing.Size(136, 22);
            this.SL2Label.StaticContentControl = true;
            this.SL2Label.TabIndex = 12;
            this.SL2Label.Text = "2";
            this.SL2Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.SL2Label.TextAlignLocked = false;
            this.SL2Label.TextColorKey = null;
            this.SL2Label.TextDatabaseKey = "";
            this.SL2Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OtherGraphics;
            this.SL2Label.TextMargin = 0;
            this.SL2Label.TextOpacity = ((byte)(255));
            this.SL2Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.SL2Label.TextUseParentText = true;
            this.SL2Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // SL4Label
            // 
            this.SL4Label.DatabaseKey = "";
            this.SL4Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.SL4Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OtherGraphics;
            this.SL4Label.ForeColor = System.Drawing.Color.White;
            this.SL4Label.IdentifierForControl = null;
            this.SL4Label.Location = new System.Drawing.Point(829, 659);
            this.SL4Label.Name = "SL4Label";
            this.SL4Label.Size = new System.Drawing.Size(136, 22);
            this.SL4Label.StaticContentControl = true;
            this.SL4Label.TabIndex = 13;
            this.SL4Label.Text = "4";
            this.SL4Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.SL4Label.TextAlignLocked = false;
            this.SL4Label.TextColorKey = null;
            this.SL4Label.TextDatabaseKey = "";
            this.SL4Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OtherGraphics;
            this.SL4Label.TextMargin = 0;
            this.SL4Label.TextOpacity = ((byte)(255));
            this.SL4Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.SL4Label.TextUseParentText = true;
            this.SL4Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // SL6Label
            // 
            this.SL6Label.DatabaseKey = "";
            this.SL6Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.SL6Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OtherGraphics;
            this.SL6Label.ForeColor = System.Drawing.Color.White;
            this.SL6Label.IdentifierForControl = null;
            this.SL6Label.Location = new System.Drawing.Point(829, 773);
            this.SL6Label.Name = "SL6Label";
            this.SL6Label.Size = new System.Drawing.Size(136, 22);
            this.SL6Label.StaticContentControl = true;
            this.SL6Label.TabIndex = 14;
            this.SL6Label.Text = "6";
            this.SL6Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.SL6Label.TextAlignLocked = false;
            this.SL6Label.TextColorKey = null;
            this.SL6Label.TextDatabaseKey = "";
            this.SL6Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OtherGraphics;
            this.SL6Label.TextMargin = 0;
            this.SL6Label.TextOpacity = ((byte)(255));
            this.SL6Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.SL6Label.TextUseParentText = true;
            this.SL6Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // SL1TextBox
            // 
            this.SL1TextBox.Font = new System.Drawing.Font("Arial Unicode MS", 18F, System.Drawing.FontStyle.Bold);
            this.SL1TextBox.ForeColor = System.Drawing.Color.Black;
            this.SL1TextBox.Location = new System.Drawing.Point(361, 579);
            this.SL1TextBox.Name = "SL1TextBox";
            this.SL1TextBox.Size = new System.Drawing.Size(136, 40);
            this.SL1TextBox.TabIndex = 15;
            this.SL1TextBox.Text = "transparentLabel1";
            // 
            // SL3TextBox
            // 
            this.SL3TextBox.Font = new System.Drawing.Font("Arial Unicode MS", 18F, System.Drawing.FontStyle.Bold);
            this.SL3TextBox.ForeColor = System.Drawing.Color.Black;
            this.SL3TextBox.Location = new System.Drawing.Point(361, 688);
            this.SL3TextBox.Name = "SL3TextBox";
            this.SL3TextBox.Size = new System.Drawing.Size(136, 40);
            this.SL3TextBox.TabIndex = 16;
            this.SL3TextBox.Text = "transparentLabel1";
            // 
            // SL5TextBox
            // 
            this.SL5TextBox.Font = new System.Drawing.Font("Arial Unicode MS", 18F, System.Drawing.FontStyle.Bold);
            this.SL5TextBox.ForeColor = System.Drawing.Color.Black;
            this.SL5TextBox.Location = new System.Drawing.Point(361, 809);
            this.SL5TextBox.Name = "SL5TextBox";
            this.SL5TextBox.Size = new System.Drawing.Size(136, 40);
            this.SL5TextBox.TabIndex = 17;
            this.SL5TextBox.Text = "transparentLabel1";
            // 
            // SL2TextBox
            // 
            this.SL2TextBox.Font = new System.Drawing.Font("Arial Unicode MS", 18F, System.Drawing.FontStyle.Bold);
            this.SL2TextBox.ForeColor = System.Drawing.Color.Black;
            this.SL2TextBox.Location = new System.Drawing.Point(829, 569);
            this.SL2TextBox.Name = "SL2TextBox";
            this.SL2TextBox.Size = new System.Drawing.Size(136, 40);
            this.SL2TextBox.TabIndex = 18;
            this.SL2TextBox.Text = "transparentLabel1";
            // 
            // SL4TextBox
            // 
            this.SL4TextBox.Font = new System.Drawing.Font("Arial Unicode MS", 18F, System.Drawing.FontStyle.Bold);
            this.SL4TextBox.ForeColor = System.Drawing.Color.Black;
            this.SL4TextBox.Location = new System.Drawing.Point(829, 688);
            this.SL4TextBox.Name = "SL4TextBox";
            this.SL4TextBox.Size = new System.Drawing.Size(136, 40);
            this.SL4TextBox.TabIndex = 19;
            this.SL4TextBox.Text = "transparentLabel1";
            // 
            // SL6TextBox
            // 
            this.SL6TextBox.Font = new System.Drawing.Font("Arial Unicode MS", 18F, System.Drawing.FontStyle.Bold);
            this.SL6TextBox.ForeColor = System.Drawing.Color.Black;
            this.SL6TextBox.Location = new System.Drawing.Point(833, 799);
            this.SL6TextBox.Name = "SL6TextBox";
            this.SL6TextBox.Size = new System.Drawing.Size(136, 40);
            this.SL6TextBox.TabIndex = 20;
            this.SL6TextBox.Text = "transparentLabel1";
            // 
            // SL1KeyPadBtn
            // 
            this.SL1KeyPadBtn.DatabaseKey = "Keypad.Button";
            this.SL1KeyPadBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OtherGraphics;
            this.SL1KeyPadBtn.Hilighted = false;
            this.SL1KeyPadBtn.IdentifierForControl = null;
            this.SL1KeyPadBtn.Location = new System.Drawing.Point(563, 554);
            this.SL1KeyPadBtn.Name = "SL1KeyPadBtn";
            this.SL1KeyPadBtn.SecureLogging = false;
            this.SL1KeyPadBtn.Size = new System.Drawing.Size(79, 79);
            this.SL1KeyPadBtn.StaticContentControl = true;
            this.SL1KeyPadBtn.TabIndex = 21;
            this.SL1KeyPadBtn.Tag = "0";
            this.SL1KeyPadBtn.Text = "popupKeyboard";
            this.SL1KeyPadBtn.TextAlignLocked = false;
            this.SL1KeyPadBtn.TextColorKey = null;
            this.SL1KeyPadBtn.TextDatabaseKey = null;
            this.SL1KeyPadBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OtherGraphics;
            this.SL1KeyPadBtn.TextMargin = 0;
            this.SL1KeyPadBtn.TextOpacity = ((byte)(255));
            this.SL1KeyPadBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.SL1KeyPadBtn.TextUseParentText = false;
            this.SL1KeyPadBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.SL1KeyPadBtn.Click += new System.EventHandler(this.SLKeyPadBtn_Click);
            // 
            // SL2KeyPadBtn
            // 
            this.SL2KeyPadBtn.DatabaseKey = "Keypad.Button";
            this.SL2KeyPadBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OtherGraphics;
            this.SL2KeyPadBtn.Hilighted = false;
            this.SL2KeyPadBtn.IdentifierForControl = null;
            this.SL2KeyPadBtn.Location = new System.Drawing.Point(1037, 554);
            this.SL2KeyPadBtn.Name = "SL2KeyPadBtn";
            this.SL2KeyPadBtn.SecureLogging = false;
            this.SL2KeyPadBtn.Size = new System.Drawing.Size(79, 79);
            this.SL2KeyPadBtn.StaticContentControl = true;
            this.SL2KeyPadBtn.TabIndex = 22;
            this.SL2KeyPadBtn.Tag = "1";
            this.SL2KeyPadBtn.Text = "popupKeyboard";
            this.SL2KeyPadBtn.TextAlignLocked = false;
            this.SL2KeyPadBtn.TextColorKey = null;
            this.SL2KeyPadBtn.TextDatabaseKey = null;
            this.SL2KeyPadBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OtherGraphics;
            this.SL2KeyPadBtn.TextMargin = 0;
            this.SL2KeyPadBtn.TextOpacity = ((byte)(255));
            this.SL2KeyPadBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.SL2KeyPadBtn.TextUseParentText = false;
            this.SL2KeyPadBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.SL2KeyPadBtn.Click += new System.EventHandler(this.SLKeyPadBtn_Click);
            // 
            // SL3KeyPadBtn
            // 
            this.SL3KeyPadBtn.DatabaseKey = "Keypad.Button";
            this.SL3KeyPadBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OtherGraphics;
            this.SL3KeyPadBtn.Hilighted = false;
            this.SL3KeyPadBtn.IdentifierForControl = null;
            this.SL3KeyPadBtn.Location = new System.Drawing.Point(563, 673);
            this.SL3KeyPadBtn.Name = "SL3KeyPadBtn";
            this.SL3KeyPadBtn.SecureLogging = false;
            this.SL3KeyPadBtn.Size = new System.Drawing.Size(79, 79);
            this.SL3KeyPadBtn.StaticContentControl = true;
            this.SL3KeyPadBtn.TabIndex = 23;
            this.SL3KeyPadBtn.Tag = "2";
            this.SL3KeyPadBtn.Text = "popupKeyboard";
            this.SL3KeyPadBtn.TextAlignLocked = false;
            this.SL3KeyPadBtn.TextColorKey = null;
            this.SL3KeyPadBtn.TextDatabaseKey = null;
            this.SL3KeyPadBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OtherGraphics;
            this.SL3KeyPadBtn.TextMargin = 0;
            this.SL3KeyPadBtn.TextOpacity = ((byte)(255));
            this.SL3KeyPadBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.SL3KeyPadBtn.TextUseParentText = false;
            this.SL3KeyPadBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.SL3KeyPadBtn.Click += new System.EventHandler(this.SLKeyPadBtn_Click);
            // 
            // SL5KeyPadBtn
            // 
            this.SL5KeyPadBtn.DatabaseKey = "Keypad.Button";
            this.SL5KeyPadBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OtherGraphics;
            this.SL5KeyPadBtn.Hilighted = false;
            this.SL5KeyPadBtn.IdentifierForControl = null;
            this.SL5KeyPadBtn.Location = new System.Drawing.Point(563, 784);
            this.SL5KeyPadBtn.Name = "SL5KeyPadBtn";
            this.SL5KeyPadBtn.SecureLogging = false;
            this.SL5KeyPadBtn.Size = new System.Drawing.Size(79, 79);
            this.SL5KeyPadBtn.StaticContentControl = true;
            this.SL5KeyPadBtn.TabIndex = 24;
            this.SL5KeyPadBtn.Tag = "4";
            this.SL5KeyPadBtn.Text = "popupKeyboard";
            this.SL5KeyPadBtn.TextAlignLocked = false;
            this.SL5KeyPadBtn.TextColorKey = null;
            this.SL5KeyPadBtn.TextDatabaseKey = null;
            this.SL5KeyPadBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OtherGraphics;
            this.SL5KeyPadBtn.TextMargin = 0;
            this.SL5KeyPadBtn.TextOpacity = ((byte)(255));
            this.SL5KeyPadBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.SL5KeyPadBtn.TextUseParentText = false;
            this.SL5KeyPadBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.SL5KeyPadBtn.Click += new System.EventHandler(this.SLKeyPadBtn_Click);
            // 
            // SL4KeyPadBtn
            // 
            this.SL4KeyPadBtn.DatabaseKey = "Keypad.Button";
            this.SL4KeyPadBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OtherGraphics;
            this.SL4KeyPadBtn.Hilighted = false;
            this.SL4KeyPadBtn.IdentifierForControl = null;
            this.SL4KeyPadBtn.Location = new System.Drawing.Point(1037, 673);
            this.SL4KeyPadBtn.Name = "SL4KeyPadBtn";
            this.SL4KeyPadBtn.SecureLogging = false;
            this.SL4KeyPadBtn.Size = new System.Drawing.Size(79, 79);
            this.SL4KeyPadBtn.StaticContentControl = true;
            this.SL4KeyPadBtn.TabIndex = 25;
            this.SL4KeyPadBtn.Tag = "3";
            this.SL4KeyPadBtn.Text = "popupKeyboard";
            this.SL4KeyPadBtn.TextAlignLocked = false;
            this.SL4KeyPadBtn.TextColorKey = null;
            this.SL4KeyPadBtn.TextDatabaseKey = null;
            this.SL4KeyPadBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OtherGraphics;
            this.SL4KeyPadBtn.TextMargin = 0;
            this.SL4KeyPadBtn.TextOpacity = ((byte)(255));
            this.SL4KeyPadBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.SL4KeyPadBtn.TextUseParentText = false;
            this.SL4KeyPadBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.SL4KeyPadBtn.Click += new System.EventHandler(this.SLKeyPadBtn_Click);
            // 
            // SL6KeyPadBtn
            // 
            this.SL6KeyPadBtn.DatabaseKey = "Keypad.Button";
            this.SL6KeyPadBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OtherGraphics;
            this.SL6KeyPadBtn.Hilighted = false;
            this.SL6KeyPadBtn.IdentifierForControl = null;
            this.SL6KeyPadBtn.Location = new System.Drawing.Point(1037, 784);
            this.SL6KeyPadBtn.Name = "SL6KeyPadBtn";
            this.SL6KeyPadBtn.SecureLogging = false;
            this.SL6KeyPadBtn.Size = new System.Drawing.Size(79, 79);
            this.SL6KeyPadBtn.StaticContentControl = true;
            this.SL6KeyPadBtn.TabIndex = 26;
            this.SL6KeyPadBtn.Tag = "5";
            this.SL6KeyPadBtn.Text = "popupKeyboard";
            this.SL6KeyPadBtn.TextAlignLocked = false;
            this.SL6KeyPadBtn.TextColorKey = null;
            this.SL6KeyPadBtn.TextDatabaseKey = null;
            this.SL6KeyPadBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OtherGraphics;
            this.SL6KeyPadBtn.TextMargin = 0;
            this.SL6KeyPadBtn.TextOpacity = ((byte)(255));
            this.SL6KeyPadBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.SL6KeyPadBtn.TextUseParentText = false;
            this.SL6KeyPadBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.SL6KeyPadBtn.Click += new System.EventHandler(this.SLKeyPadBtn_Click);
            // 
            // FormSetupPrintLimitXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.SL6KeyPadBtn);
            this.Controls.Add(this.SL4KeyPadBtn);
            this.Controls.Add(this.SL5KeyPadBtn);
            this.Controls.Add(this.SL3KeyPadBtn);
            this.Controls.Add(this.SL2KeyPadBtn);
            this.Controls.Add(this.SL1KeyPadBtn);
            this.Controls.Add(this.SL6TextBox);
            this.Controls.Add(this.SL4TextBox);
            this.Controls.Add(this.SL2TextBox);
            this.Controls.Add(this.SL5TextBox);
            this.Controls.Add(this.SL3TextBox);
            this.Controls.Add(this.SL1TextBox);
            this.Controls.Add(this.SL6Label);
            this.Controls.Add(this.SL4Label);
            this.Controls.Add(this.SL2Label);
            this.Controls.Add(this.SL5Label);
            this.Controls.Add(this.SL3Label);
            this.Controls.Add(this.SL1Label);
            this.Controls.Add(this.ThresholdsBySLTitleLabel);
            this.Controls.Add(this.popupKeyboardButton);
            this.Controls.Add(this.printLimitValue);
            this.Controls.Add(this.printLimitLabel);
            this.Name = "FormSetupPrintLimitXL";
            this.Text = "FormSetupLabsPrintLimit";
            this.Controls.SetChildIndex(this.printLimitLabel, 0);
            this.Controls.SetChildIndex(this.printLimitValue, 0);
            this.Controls.SetChildIndex(this.popupKeyboardButton, 0);
            this.Controls.SetChildIndex(this.ThresholdsBySLTitleLabel, 0);
            this.Controls.SetChildIndex(this.SL1Label, 0);
            this.Controls.SetChildIndex(this.SL3Label, 0);
            this.Controls.SetChildIndex(this.SL5Label, 0);
            this.Controls.SetChildIndex(this.SL2Label, 0);
            this.Controls.SetChildIndex(this.SL4Label, 0);
            this.Controls.SetChildIndex(this.SL6Label, 0);
            this.Controls.SetChildIndex(this.SL1TextBox, 0);
            this.Controls.SetChildIndex(this.SL3TextBox, 0);
            this.Controls.SetChildIndex(this.SL5TextBox, 0);
            this.Controls.SetChildIndex(this.SL2TextBox, 0);
            this.Controls.SetChildIndex(this.SL4TextBox, 0);
            this.Controls.SetChildIndex(this.SL6TextBox, 0);
            this.Controls.SetChildIndex(this.SL1KeyPadBtn, 0);
            this.Controls.SetChildIndex(this.SL2KeyPadBtn, 0);
            this.Controls.SetChildIndex(this.SL3KeyPadBtn, 0);
            this.Controls.SetChildIndex(this.SL5KeyPadBtn, 0);
            this.Controls.SetChildIndex(this.SL4KeyPadBtn, 0);
            this.Controls.SetChildIndex(this.SL6KeyPadBtn, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        public void KioskViewActivated()
        {
            PTSL_Label_ctrls = new TransparentLabel[MAX_SL_BTNS] { SL1Label, SL2Label, SL3Label, SL4Label, SL5Label, SL6Label };
            PTSL_TextBox_ctrls = new TextBox[MAX_SL_BTNS] { SL1TextBox, SL2TextBox, SL3TextBox, SL4TextBox, SL5TextBox, SL6TextBox };
            PTSL_KeyPad_ctrls = new ImageButton[MAX_SL_BTNS] { SL1KeyPadBtn, SL2KeyPadBtn, SL3KeyPadBtn, SL4KeyPadBtn, SL5KeyPadBtn, SL6KeyPadBtn };

            // Starts at "0" so the text stays parseable even when there is no controller to supply
            // a real limit.
            printLimitValue.Text = "0";
            formUpdated = false;

            if (MyController != null)
            {
                // Called before the limit getters, which follow it in this method.
                MyController.EnteringForm();

                printLimitValue.Text = MyController.GetPrintLimit().ToString();
                printLimitString[0] = MyController.GetMaxPrintLimit().ToString();
                // Inserts the maximum into the localized range text; with a maximum of 50, slot 0
                // holds "50".
                printLimitLabel.Text = _mm.GetTextStringSubst(_maxRangeText, printLimitString);

                // Also initialize dynamic printing threshold per service level
                // If the UM setting is enabled, display the controls that allow thresholds to be set per service level
                // otherwise hide this UI
                if (PTSL.UMIsEnabledAndVisible())
                {
                    // Must run after the three arrays above are built, because it indexes them.
                    DisplayPrintThresholdLimitInfo();
                }
                else
                {
                    HideAllPrintThresholdLimitInfo();
                }
            }
        }
        /// <summary>
        /// These three properties make the action button visible and use the Done graphic with the
        /// Save text.
        /// </summary>
        public bool ActionVisible { get { return true; } }
        public string ActionGraphicKey { get { return "Navigate.Action.Done"; } }
        public string ActionTextKey { get { return "Navigate.Save"; } }
        public override void HandleAction()
        {
            if (MyController != null)
            {
                int max = MyController.GetMaxPrintLimit();

                // An empty limit becomes 0, which then fails the lower bound below and brings up
                // the range error instead of saving.
                if (printLimitValue.Text == null || printLimitValue.Text.ToString().Equals(""))
                {
                    printLimitValue.Text = "0";
                }
                int val = Convert.ToInt32(printLimitValue.Text);
                
                // With a maximum of 50, values 0 and 51 are rejected and 1 through 50 pass; a
                // rejection returns before base.HandleAction, so the screen stays open.
                if (val > max || val < 1)
                {
                    ErrorRangeDialog();
                    return;
                }
                
                // The limit is stored before any threshold is checked, so a later threshold error
                // returns with the new limit already saved.
                MyController.SetPrintLimit(val);
               
                // Gated by UserModeSettings.IsEnabled, a separate check from the
                // PTSL.UMIsEnabledAndVisible call made during activation.
                if(UserModeSettings.IsEnabled("UM_ALLOW_PRINT_THRESHOLD_BY_SERVICE_LEVEL"))
                {
                    // Check to see that all values are valid thresholds
                    bool outOfRange = false;

                    for (int i = 0; i < MAX_SL_BTNS; i++)
                    {
                        // Label visibility marks a service level that
                        // DisplayPrintThresholdLimitInfo found enabled; hidden levels are neither
                        // checked nor saved.
                        if (PTSL_Label_ctrls[i].Visible)
                        {
                            string strVal = PTSL_TextBox_ctrls[i].Text;
                            int thresholdVal;
                            // TryParse makes non-numeric text count as out of range instead of
                            // throwing.
                            if (!Int32.TryParse(strVal, out thresholdVal) || !PrintThresholdByServiceLevel.Config.validThresholdValue(thresholdVal))
                            {
                                outOfRange = true;
                            }
                        }
                    }

                    if (outOfRange)
                    {
                        // Passes the new print limit as the upper bound in the message, so a limit
                        // of 20 shows a range of 1 to 20.
                        ErrorRangeDialog("FormSetupPrintLimit.PLThresholdsOutOfRange", val);
                        return;
                    }

                    // Values are valid .. so set all thresholds for displayed service levels
                    for (int i = 0; i < MAX_SL_BTNS; i++)
                    {
                        if (PTSL_Label_ctrls[i].Visible)
                        {
                            string strVal = PTSL_TextBox_ctrls[i].Text;
                            // Writes happen only after the first pass accepts every visible value,
                            // so this Int32.Parse sees text that already parsed; the config takes
                            // service level i + 1.
                            PrintThresholdByServiceLevel.Config.SetServiceLevelThreshold(i + 1, Int32.Parse(strVal));
                        }
                    }
                }
            }
            // Reached only when all checks pass, or when there is no controller.
            base.HandleAction();
        }

        /// <summary>
        /// Asks for confirmation only if a keypad dialog changed a value since activation.
        /// </summary>
        protected override bool PromptForVerify()
        {
            if (!formUpdated) return false;

            return true;
        }

		/// <summary>
		/// A cancelled dialog leaves both the text and formUpdated unchanged.
		/// </summary>
		private void popupKeyboardButton_Click(object sender, System.EventArgs e)
		{
			DialogSetupPrintLimitEnterNumberXL formSetupDayColorLab = new DialogSetupPrintLimitEnterNumberXL();
            DialogResult result = formSetupDayColorLab.ShowDialog();
            if (result != DialogResult.OK)
            { 
                _logger.LogInfo("Lab print limit number input canceled by user!");
                return;
            }

            printLimitValue.Text = formSetupDayColorLab.limitNumber.ToString();
            formUpdated = true;
        }

        /// <summary>
        /// Enter and Leave swap the dark and white colors so the focused box shows inverted.
        /// </summary>
        private void printLimitValue_Enter(object sender, EventArgs e)
        {
            ((TextBox)sender).BackColor = Color.FromArgb(72, 72, 72);
            ((TextBox)sender).ForeColor = Color.White;
        }

        private void printLimitValue_Leave(object sender, EventArgs e)
        {
            ((TextBox)sender).BackColor = Color.White;
            ((TextBox)sender).ForeColor = Color.FromArgb(72, 72, 72);
        }

        /// <summary>
        /// Calls MyController without a null check; its only caller runs inside HandleAction's null
        /// guard.
        /// </summary>
        private void ErrorRangeDialog()
        {
            // Default form message
            ErrorRangeDialog("FormOmsetupMain.KeepDoneOrdersOutOfRange", MyController.GetMaxPrintLimit());
        }

        private void ErrorRangeDialog(String textTag, int max)
        {
            KioskMessageBoxXL msgBox = new KioskMessageBoxXL();
            msgBox.LabelDatabaseKeys = "Common.OK";
            msgBox.ButtonDatabaseKeys = "Dialog.Button.OK";
            String message = "";
            // The message's {0} placeholder gets "1" and {1} gets max, so max 50 gives a range of
            // 1 to 50.
            message = string.Format(_mm.GetTextString(textTag), "1", max.ToString());
            msgBox.MessageDatabaseKey = message;
            msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            msgBox.ShowDialog();
            msgBox.Dispose();
            msgBox = null;

            return;
        }
        /// <summary>
        /// Returns null on cancel, otherwise the entered number as text; the current print limit
        /// goes to the dialog's constructor.
        /// </summary>
        private string GetThresholdValue()
        {
            int val = Convert.ToInt32(printLimitValue.Text);
            DialogSetupPrintThresholdEnterNumberXL formGetThreshold = new DialogSetupPrintThresholdEnterNumberXL(val);
            DialogResult result = formGetThreshold.ShowDialog();
            if (result != DialogResult.OK)
            {
                _logger.LogInfo("Threshold input canceled by user!");
                return null;
            }

            return formGetThreshold.limitNumber.ToString();
        }

        private void SLKeyPadBtn_Click(object sender, EventArgs e)
        {
            // Each keypad button's Tag holds its array index 0..5. SL4 uses "3" and SL5 uses "4",
            // so the index matches service level minus one whatever the designer order.
            String idx_str = (string)((ImageButton)sender).Tag;
            int idx = Int32.Parse(idx_str);

            string strVal = GetThresholdValue();
            if (strVal != null)
            {
                PTSL_TextBox_ctrls[idx].Text = strVal;
                formUpdated = true;
            }
        }
        /// <summary>
        /// Hides all eighteen service-level controls and the title, which is the state used when
        /// per-level thresholds are off.
        /// </summary>
        private void HideAllPrintThresholdLimitInfo()
        {
            SL1TextBox.Visible = false;
            SL1KeyPadBtn.Visible = false;
            SL1Label.Visible = false;
            SL2TextBox.Visible = false;
            SL2KeyPadBtn.Visible = false;
            SL2Label.Visible = false;
            SL3TextBox.Visible = false;
            SL3KeyPadBtn.Visible = false;
            SL3Label.Visible = false;
            SL4TextBox.Visible = false;
            SL4KeyPadBtn.Visible = false;
            SL4Label.Visible = false;
            SL5TextBox.Visible = false;
            SL5KeyPadBtn.Visible = false;
            SL5Label.Visible = false;
            SL6TextBox.Visible = false;
            SL6KeyPadBtn.Visible = false;
            SL6Label.Visible = false;

            ThresholdsBySLTitleLabel.Visible = false;
        }
        private void DisplayPrintThresholdLimitInfo()
        {
            // Initialize all controls to be hidden
            HideAllPrintThresholdLimitInfo();

            // The title shows even if no service level turns out to be enabled.
            ThresholdsBySLTitleLabel.Visible = true;    // Always show this label

            for (int i = 0; i < MAX_SL_BTNS; i++)
            {
                // Check to see of service level is enabled
                if (PrintThresholdByServiceLevel.Config.GetServiceLevelThresholdEnabled(i + 1))
                {
                    PTSL_TextBox_ctrls[i].Visible = true;
                    PTSL_KeyPad_ctrls[i].Visible = true;
                    PTSL_Label_ctrls[i].Visible = true;
                    // The label text key comes from the config for service level i + 1.
                    PTSL_Label_ctrls[i].TextDatabaseKey = PrintThresholdByServiceLevel.Config.GetServiceLevelThresholdLabel(i + 1);

                    // Initialize text box value with current threshold stored in config store
                    int ival = PrintThresholdByServiceLevel.Config.GetServiceLevelThreshold(i + 1, Convert.ToInt32(printLimitValue.Text));
                    // The threshold is read for service level i + 1, with the print limit just
                    // loaded from the controller as the second argument.
                    PTSL_TextBox_ctrls[i].Text = ival.ToString();
                }
            }

        }

    }
}
