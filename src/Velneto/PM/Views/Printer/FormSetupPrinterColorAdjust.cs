/*
 * Provides a kiosk setup screen where five printer settings (red, green, blue, brightness and
 * contrast) are stepped up or down by one within limits that a controller supplies. On activation
 * the form has the controller load its data, then copies each current value into a text field and
 * enables or disables the arrow buttons against that setting's min and max. Each arrow click
 * parses the value shown in the field, either clamps it or steps it, and writes the result both to
 * the controller and back to the field. The reset button restores the controller's defaults. The
 * Save action calls setData before the base handling. The dirty flag set by the clicks decides
 * whether PromptForVerify asks for confirmation.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.GenericPrinter;
using Velneto.RetailPlatform.Logging;


namespace Velneto.PM.Views.Printer
{
    public partial class FormSetupPrinterColorAdjust : SetupKioskFormBase, IKioskViewTransition, IKioskActionSettings
    {
	    private System.ComponentModel.Container components = null;
		private BorderPanel panelMain;
		private BorderPanel panelExtra;
		private BorderPanel borderPanel;
		private TransparentLabel labelRed;
		private TransparentLabel labelGreen;
		private TransparentLabel labelBlue;
		private TransparentLabel labelContrast;
		private TransparentLabel labelBright;
		private ImageButton buttonUpRed;
		private ImageButton buttonUpGreen;
		private ImageButton buttonUpBlue;
		private ImageButton buttonUpBright;
		private ImageButton buttonUpContrast;
		private ImageButton buttonDownRed;
		private ImageButton buttonDownGreen;
		private ImageButton buttonDownBlue;
		private ImageButton buttonDownBright;
		private ImageButton buttonDownContrast;
		private TextField textValueRed;
		private TextField textValueGreen;
		private TextField textValueBlue;
		private TextField textValueBright;
		private TextField textValueContrast;
		private ImageButton buttonReset;
		private TransparentLabel labelReset;
	    
		private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
		/// <summary>
		/// Created lazily by MyController and then reused, so every call in debug mode without a
		/// real controller gets the same zero-valued instance.
		/// </summary>
		private DummyController _dummy;
        
        /// <summary>
        /// Every handler reads this instead of Controller. The "as" cast yields null when the
        /// attached controller does not implement IController, and each caller checks for null
        /// first, so in that case the form silently does nothing.
        /// </summary>
        IController MyController
        {
            get
            {
                if (Controller == null && DebugMode)
                {
                    if (_dummy == null)
                    {
                        _dummy = new DummyController(null);
                    }
                    return _dummy;
                }
                
                return Controller as IController;
            }
        }
        public FormSetupPrinterColorAdjust(ViewSettings viewSettings) : base(viewSettings)
		{
		// Builds and wires all controls; nothing below may touch a control before this has run.
		InitializeComponent();
		_logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormSetupPrinterColorAdjust");
		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
		    // When disposing is false (finalizer path), managed components must not be touched, so
		    // only the base call runs.
		    if( disposing && components != null )
		    {
			    components.Dispose();
		    }
		    base.Dispose( disposing );
		}

		/// <summary>
		/// Lays out three panels, five groups of label, up arrow, value field and down arrow, plus
		/// the reset button and its label, and hooks each button's Click. Each value field starts
		/// with TextDatabaseKey "0", which is what the click handlers parse until
		/// KioskViewActivated overwrites it. The SetChildIndex(x, 0) calls each move a control to
		/// the front in turn, so panelMain ends up at the back and labelReset at the front.
		/// </summary>
		private void InitializeComponent()
		{
            this.panelMain = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.panelExtra = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.borderPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.labelRed = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonUpRed = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonDownRed = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.textValueRed = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.labelGreen = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonUpGreen = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonDownGreen = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.textValueGreen = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.labelBlue = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonUpBlue = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonDownBlue = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.textValueBlue = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.labelBright = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonUpBright = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonDownBright = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.textValueBright = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.labelContrast = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonUpContrast = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonDownContrast = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.textValueContrast = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.buttonReset = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.labelReset = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.DatabaseKey = "Setup.Panel";
            this.panelMain.Location = new System.Drawing.Point(0, 81);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(704, 679);
            this.panelMain.TabIndex = 1;
            // 
            // panelExtra
            // 
            this.panelExtra.DatabaseKey = "Setup.OneButtonPlatform2";
            this.panelExtra.Location = new System.Drawing.Point(704, 241);
            this.panelExtra.Name = "panelExtra";
            this.panelExtra.Size = new System.Drawing.Size(320, 310);
            this.panelExtra.TabIndex = 2;
            // 
            // borderPanel
            // 
            this.borderPanel.DatabaseKey = "Setup.HorizontalLine";
            this.borderPanel.Location = new System.Drawing.Point(32, 378);
            this.borderPanel.Name = "borderPanel";
            this.borderPanel.Size = new System.Drawing.Size(649, 3);
            this.borderPanel.TabIndex = 3;
            // 
            // labelRed
            // 
            this.labelRed.DatabaseKey = "PrinterSetup.LabelRed";
            this.labelRed.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelRed.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HighlightTextData;
            this.labelRed.ForeColor = System.Drawing.Color.White;
            this.labelRed.Location = new System.Drawing.Point(72, 149);
            this.labelRed.Name = "labelRed";
            this.labelRed.Size = new System.Drawing.Size(130, 33);
            this.labelRed.TabIndex = 4;
            this.labelRed.Text = "labelRed";
            this.labelRed.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.labelRed.TextAlignLocked = false;
            this.labelRed.TextColorKey = null;
            this.labelRed.TextDatabaseKey = "PrinterSetup.LabelRed";
            this.labelRed.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HighlightTextData;
            this.labelRed.TextMargin = 0;
            this.labelRed.TextOpacity = 255;
            this.labelRed.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelRed.TextUseParentText = true;
            this.labelRed.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonUpRed
            // 
            this.buttonUpRed.DatabaseKey = "Common.SmallArrowUp";
            this.buttonUpRed.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryAction;
            this.buttonUpRed.Hilighted = false;
            this.buttonUpRed.Location = new System.Drawing.Point(99, 188);
            this.buttonUpRed.Name = "buttonUpRed";
            this.buttonUpRed.Size = new System.Drawing.Size(75, 42);
            this.buttonUpRed.TabIndex = 5;
            this.buttonUpRed.TextAlignLocked = false;
            this.buttonUpRed.TextColorKey = null;
            this.buttonUpRed.TextDatabaseKey = null;
            this.buttonUpRed.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryAction;
            this.buttonUpRed.TextMargin = 0;
            this.buttonUpRed.TextOpacity = 255;
            this.buttonUpRed.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonUpRed.TextUseParentText = false;
            this.buttonUpRed.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonUpRed.Click += new System.EventHandler(this.buttonUpRed_Click);
            // 
            // buttonDownRed
            // 
            this.buttonDownRed.DatabaseKey = "Common.SmallArrowDown";
            this.buttonDownRed.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryAction;
            this.buttonDownRed.Hilighted = false;
            this.buttonDownRed.Location = new System.Drawing.Point(99, 270);
            this.buttonDownRed.Name = "buttonDownRed";
            this.buttonDownRed.Size = new System.Drawing.Size(75, 42);
            this.buttonDownRed.TabIndex = 6;
            this.buttonDownRed.TextAlignLocked = false;
            this.buttonDownRed.TextColorKey = null;
            this.buttonDownRed.TextDatabaseKey = null;
            this.buttonDownRed.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryAction;
            this.buttonDownRed.TextMargin = 0;
            this.buttonDownRed.TextOpacity = 255;
            this.buttonDownRed.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonDownRed.TextUseParentText = false;
            this.buttonDownRed.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonDownRed.Click += new System.EventHandler(this.buttonDownRed_Click);
            // 
            // textValueRed
            // 
            this.textValueRed.DatabaseKey = "Setup.SingleNumberField";
            this.textValueRed.ForeColor = System.Drawing.Color.White;
            this.textValueRed.Location = new System.Drawing.Point(105, 235);
            this.textValueRed.Name = "textValueRed";
            this.textValueRed.Size = new System.Drawing.Size(63, 34);
            this.textValueRed.TabIndex = 7;
            this.textValueRed.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.textValueRed.TextAlignLocked = false;
            this.textValueRed.TextColorKey = null;
            this.textValueRed.TextDatabaseKey = "0";
            this.textValueRed.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Data;
            this.textValueRed.TextMargin = 5;
            this.textValueRed.TextOpacity = 255;
            this.textValueRed.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textValueRed.TextUseParentText = true;
            // 
            // labelGreen
            // 
            this.labelGreen.DatabaseKey = "PrinterSetup.LabelGreen";
            this.labelGreen.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelGreen.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HighlightTextData;
            this.labelGreen.ForeColor = System.Drawing.Color.White;
            this.labelGreen.Location = new System.Drawing.Point(292, 149);
            this.labelGreen.Name = "labelGreen";
            this.labelGreen.Size = new System.Drawing.Size(130, 33);
            this.labelGreen.TabIndex = 8;
            this.labelGreen.Text = "labelGreen";
            this.labelGreen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.labelGreen.TextAlignLocked = false;
            this.labelGreen.TextColorKey = null;
            this.labelGreen.TextDatabaseKey = "PrinterSetup.LabelGreen";
            this.labelGreen.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HighlightTextData;
            this.labelGreen.TextMargin = 0;
            this.labelGreen.TextOpacity = 255;
            this.labelGreen.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelGreen.TextUseParentText = true;
            this.labelGreen.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonUpGreen
            // 
            this.buttonUpGreen.DatabaseKey = "Common.SmallArrowUp";
            this.buttonUpGreen.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryAction;
            this.buttonUpGreen.Hilighted = false;
            this.buttonUpGreen.Location = new System.Drawing.Point(319, 188);
            this.buttonUpGreen.Name = "buttonUpGreen";
            this.buttonUpGreen.Size = new System.Drawing.Size(75, 42);
            this.buttonUpGreen.TabIndex = 9;
            this.buttonUpGreen.TextAlignLocked = false;
            this.buttonUpGreen.TextColorKey = null;
            this.buttonUpGreen.TextDatabaseKey = null;
            this.buttonUpGreen.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryAction;
            this.buttonUpGreen.TextMargin = 0;
            this.buttonUpGreen.TextOpacity = 255;
            this.buttonUpGreen.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonUpGreen.TextUseParentText = false;
            this.buttonUpGreen.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonUpGreen.Click += new System.EventHandler(this.buttonUpGreen_Click);
            // 
            // buttonDownGreen
            // 
            this.buttonDownGreen.DatabaseKey = "Common.SmallArrowDown";
            this.buttonDownGreen.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryAction;
            this.buttonDownGreen.Hilighted = false;
            this.buttonDownGreen.Location = new System.Drawing.Point(319, 270);
            this.buttonDownGreen.Name = "buttonDownGreen";
            this.buttonDownGreen.Size = new System.Drawing.Size(75, 42);
            this.buttonDownGreen.TabIndex = 10;
            this.buttonDownGreen.TextAlignLocked = false;
            this.buttonDownGreen.TextColorKey = null;
            this.buttonDownGreen.TextDatabaseKey = null;
            this.buttonDownGreen.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryAction;
            this.buttonDownGreen.TextMargin = 0;
            this.buttonDownGreen.TextOpacity = 255;
            this.buttonDownGreen.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonDownGreen.TextUseParentText = false;
            this.buttonDownGreen.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonDownGreen.Click += new System.EventHandler(this.buttonDownGreen_Click);
            // 
            // textValueGreen
            // 
            this.textValueGreen.DatabaseKey = "Setup.SingleNumberField";
            this.textValueGreen.ForeColor = System.Drawing.Color.White;
            this.textValueGreen.Location = new System.Drawing.Point(325, 235);
            this.textValueGreen.Name = "textValueGreen";
            this.textValueGreen.Size = new System.Drawing.Size(63, 34);
            this.textValueGreen.TabIndex = 11;
            this.textValueGreen.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.textValueGreen.TextAlignLocked = false;
            this.textValueGreen.TextColorKey = null;
            this.textValueGreen.TextDatabaseKey = "0";
            this.textValueGreen.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Data;
            this.textValueGreen.TextMargin = 5;
            this.textValueGreen.TextOpacity = 255;
            this.textValueGreen.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textValueGreen.TextUseParentText = true;
            // 
            // labelBlue
            // 
            this.labelBlue.DatabaseKey = "PrinterSetup.LabelBlue";
            this.labelBlue.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelBlue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HighlightTextData;
            this.labelBlue.ForeColor = System.Drawing.Color.White;
            this.labelBlue.Location = new System.Drawing.Point(511, 149);
            this.labelBlue.Name = "labelBlue";
            this.labelBlue.Size = new System.Drawing.Size(130, 33);
            this.labelBlue.TabIndex = 12;
            this.labelBlue.Text = "labelBlue";
            this.labelBlue.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.labelBlue.TextAlignLocked = false;
            this.labelBlue.TextColorKey = null;
            this.labelBlue.TextDatabaseKey = "PrinterSetup.LabelBlue";
            this.labelBlue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HighlightTextData;
            this.labelBlue.TextMargin = 0;
            this.labelBlue.TextOpacity = 255;
            this.labelBlue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelBlue.TextUseParentText = true;
            this.labelBlue.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonUpBlue
            // 
            this.buttonUpBlue.DatabaseKey = "Common.SmallArrowUp";
            this.buttonUpBlue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryAction;
            this.buttonUpBlue.Hilighted = false;
            this.buttonUpBlue.Location = new System.Drawing.Point(538, 188);
            this.buttonUpBlue.Name = "buttonUpBlue";
            this.buttonUpBlue.Size = new System.Drawing.Size(75, 42);
            this.buttonUpBlue.TabIndex = 13;
            this.buttonUpBlue.TextAlignLocked = false;
            this.buttonUpBlue.TextColorKey = null;
            this.buttonUpBlue.TextDatabaseKey = null;
            this.buttonUpBlue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryAction;
            this.buttonUpBlue.TextMargin = 0;
            this.buttonUpBlue.TextOpacity = 255;
            this.buttonUpBlue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonUpBlue.TextUseParentText = false;
            this.buttonUpBlue.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonUpBlue.Click += new System.EventHandler(this.buttonUpBlue_Click);
            // 
            // buttonDownBlue
            // 
            this.buttonDownBlue.DatabaseKey = "Common.SmallArrowDown";
            this.buttonDownBlue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryAction;
            this.buttonDownBlue.Hilighted = false;
            this.buttonDownBlue.Location = new System.Drawing.Point(538, 270);
            this.buttonDownBlue.Name = "buttonDownBlue";
            this.buttonDownBlue.Size = new System.Drawing.Size(75, 42);
            this.buttonDownBlue.TabIndex = 14;
            this.buttonDownBlue.TextAlignLocked = false;
            this.buttonDownBlue.TextColorKey = null;
            this.buttonDownBlue.TextDatabaseKey = null;
            this.buttonDownBlue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryAction;
            this.buttonDownBlue.TextMargin = 0;
            this.buttonDownBlue.TextOpacity = 255;
            this.buttonDownBlue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonDownBlue.TextUseParentText = false;
            this.buttonDownBlue.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonDownBlue.Click += new System.EventHandler(this.buttonDownBlue_Click);
            // 
            // textValueBlue
            // 
            this.textValueBlue.DatabaseKey = "Setup.SingleNumberField";
            this.textValueBlue.ForeColor = System.Drawing.Color.White;
            this.textValueBlue.Location = new System.Drawing.Point(544, 235);
            this.textValueBlue.Name = "textValueBlue";
            this.textValueBlue.Size = new System.Drawing.Size(63, 34);
            this.textValueBlue.TabIndex = 15;
            this.textValueBlue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.textValueBlue.TextAlignLocked = false;
            this.textValueBlue.TextColorKey = null;
            this.textValueBlue.TextDatabaseKey = "0";
            this.textValueBlue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Data;
            this.textValueBlue.TextMargin = 5;
            this.textValueBlue.TextOpacity = 255;
            this.textValueBlue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textValueBlue.TextUseParentText = true;
            // 
            // labelBright
            // 
            this.labelBright.DatabaseKey = "PrinterSetup.LabelBrightness";
            this.labelBright.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelBright.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HighlightTextData;
            this.labelBright.ForeColor = System.Drawing.Color.White;
            this.labelBright.Location = new System.Drawing.Point(183, 462);
            this.labelBright.Name = "labelBright";
            this.labelBright.Size = new System.Drawing.Size(130, 33);
            this.labelBright.TabIndex = 16;
            this.labelBright.Text = "labelBright";
            this.labelBright.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.labelBright.TextAlignLocked = false;
            this.labelBright.TextColorKey = null;
            this.labelBright.TextDatabaseKey = "PrinterSetup.LabelBrightness";
            this.labelBright.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HighlightTextData;
            this.labelBright.TextMargin = 0;
            this.labelBright.TextOpacity = 255;
            this.labelBright.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelBright.TextUseParentText = true;
            this.labelBright.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonUpBright
            // 
            this.buttonUpBright.DatabaseKey = "Common.SmallArrowUp";
            this.buttonUpBright.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryAction;
            this.buttonUpBright.Hilighted = false;
            this.buttonUpBright.Location = new System.Drawing.Point(210, 501);
            this.buttonUpBright.Name = "buttonUpBright";
            this.buttonUpBright.Size = new System.Drawing.Size(75, 42);
            this.buttonUpBright.TabIndex = 17;
            this.buttonUpBright.TextAlignLocked = false;
            this.buttonUpBright.TextColorKey = null;
            this.buttonUpBright.TextDatabaseKey = null;
            this.buttonUpBright.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryAction;
            this.buttonUpBright.TextMargin = 0;
            this.buttonUpBright.TextOpacity = 255;
            this.buttonUpBright.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonUpBright.TextUseParentText = false;
            this.buttonUpBright.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonUpBright.Click += new System.EventHandler(this.buttonUpBright_Click);
            // 
            // buttonDownBright
            // 
            this.buttonDownBright.DatabaseKey = "Common.SmallArrowDown";
            this.buttonDownBright.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryAction;
            this.buttonDownBright.Hilighted = false;
            this.buttonDownBright.Location = new System.Drawing.Point(210, 583);
            this.buttonDownBright.Name = "buttonDownBright";
            this.buttonDownBright.Size = new System.Drawing.Size(75, 42);
            this.buttonDownBright.TabIndex = 18;
            this.buttonDownBright.TextAlignLocked = false;
            this.buttonDownBright.TextColorKey = null;
            this.buttonDownBright.TextDatabaseKey = null;
            this.buttonDownBright.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryAction;
            this.buttonDownBright.TextMargin = 0;
            this.buttonDownBright.TextOpacity = 255;
            this.buttonDownBright.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonDownBright.TextUseParentText = false;
            this.buttonDownBright.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonDownBright.Click += new System.EventHandler(this.buttonDownBright_Click);
            // 
            // textValueBright
            // 
            this.textValueBright.DatabaseKey = "Setup.SingleNumberField";
            this.textValueBright.ForeColor = System.Drawing.Color.White;
            this.textValueBright.Location = new System.Drawing.Point(215, 548);
            this.textValueBright.Name = "textValueBright";
            this.textValueBright.Size = new System.Drawing.Size(63, 34);
            this.textValueBright.TabIndex = 19;
            this.textValueBright.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.textValueBright.TextAlignLocked = false;
            this.textValueBright.TextColorKey = null;
            this.textValueBright.TextDatabaseKey = "0";
            this.textValueBright.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Data;
            this.textValueBright.TextMargin = 5;
            this.textValueBright.TextOpacity = 255;
            this.textValueBright.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textValueBright.TextUseParentText = true;
            // 
            // labelContrast
            // 
            this.labelContrast.DatabaseKey = "PrinterSetup.LabelContrast";
            this.labelContrast.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelContrast.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HighlightTextData;
            this.labelContrast.ForeColor = System.Drawing.Color.White;
            this.labelContrast.Location = new System.Drawing.Point(402, 462);
            this.labelContrast.Name = "labelContrast";
            this.labelContrast.Size = new System.Drawing.Size(130, 33);
            this.labelContrast.TabIndex = 20;
            this.labelContrast.Text = "labelContrast";
            this.labelContrast.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.labelContrast.TextAlignLocked = false;
            this.labelContrast.TextColorKey = null;
            this.labelContrast.TextDatabaseKey = "PrinterSetup.LabelContrast";
            this.labelContrast.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HighlightTextData;
            this.labelContrast.TextMargin = 0;
            this.labelContrast.TextOpacity = 255;
            this.labelContrast.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelContrast.TextUseParentText = true;
            this.labelContrast.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonUpContrast
            // 
            this.buttonUpContrast.DatabaseKey = "Common.SmallArrowUp";
            this.buttonUpContrast.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryAction;
            this.buttonUpContrast.Hilighted = false;
            this.buttonUpContrast.Location = new System.Drawing.Point(429, 501);
            this.buttonUpContrast.Name = "buttonUpContrast";
            this.buttonUpContrast.Size = new System.Drawing.Size(75, 42);
            this.buttonUpContrast.TabIndex = 21;
            this.buttonUpContrast.TextAlignLocked = false;
            this.buttonUpContrast.TextColorKey = null;
            this.buttonUpContrast.TextDatabaseKey = null;
            this.buttonUpContrast.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryAction;
            this.buttonUpContrast.TextMargin = 0;
            this.buttonUpContrast.TextOpacity = 255;
            this.buttonUpContrast.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonUpContrast.TextUseParentText = false;
            this.buttonUpContrast.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonUpContrast.Click += new System.EventHandler(this.buttonUpContrast_Click);
            // 
            // buttonDownContrast
            // 
            this.buttonDownContrast.DatabaseKey = "Common.SmallArrowDown";
            this.buttonDownContrast.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryAction;
            this.buttonDownContrast.Hilighted = false;
            this.buttonDownContrast.Location = new System.Drawing.Point(429, 583);
            this.buttonDownContrast.Name = "buttonDownContrast";
            this.buttonDownContrast.Size = new System.Drawing.Size(75, 42);
            this.buttonDownContrast.TabIndex = 22;
            this.buttonDownContrast.TextAlignLocked = false;
            this.buttonDownContrast.TextColorKey = null;
            this.buttonDownContrast.TextDatabaseKey = null;
            this.buttonDownContrast.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryAction;
            this.buttonDownContrast.TextMargin = 0;
            this.buttonDownContrast.TextOpacity = 255;
            this.buttonDownContrast.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonDownContrast.TextUseParentText = false;
            this.buttonDownContrast.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonDownContrast.Click += new System.EventHandler(this.buttonDownContrast_Click);
            // 
            // textValueContrast
            // 
            this.textValueContrast.DatabaseKey = "Setup.SingleNumberField";
            this.textValueContrast.ForeColor = System.Drawing.Color.White;
            this.textValueContrast.Location = new System.Drawing.Point(435, 548);
            this.textValueContrast.Name = "textValueContrast";
            this.textValueContrast.Size = new System.Drawing.Size(63, 34);
            this.textValueContrast.TabIndex = 23;
            this.textValueContrast.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.textValueContrast.TextAlignLocked = false;
            this.textValueContrast.TextColorKey = null;
            this.textValueContrast.TextDatabaseKey = "0";
            this.textValueContrast.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Data;
            this.textValueContrast.TextMargin = 5;
            this.textValueContrast.TextOpacity = 255;
            this.textValueContrast.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textValueContrast.TextUseParentText = true;
            // 
            // buttonReset
            // 
            this.buttonReset.DatabaseKey = "Setup.ResetColor";
            this.buttonReset.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryAction;
            this.buttonReset.Hilighted = false;
            this.buttonReset.Location = new System.Drawing.Point(804, 256);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(128, 128);
            this.buttonReset.TabIndex = 24;
            this.buttonReset.Text = "buttonReset";
            this.buttonReset.TextAlignLocked = false;
            this.buttonReset.TextColorKey = null;
            this.buttonReset.TextDatabaseKey = null;
            this.buttonReset.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryAction;
            this.buttonReset.TextMargin = 0;
            this.buttonReset.TextOpacity = 255;
            this.buttonReset.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonReset.TextUseParentText = false;
            this.buttonReset.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // labelReset
            // 
            this.labelReset.DatabaseKey = "PrinterSetup.ButtonResetColor";
            this.labelReset.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelReset.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Data;
            this.labelReset.ForeColor = System.Drawing.Color.White;
            this.labelReset.Location = new System.Drawing.Point(770, 387);
            this.labelReset.Name = "labelReset";
            this.labelReset.Size = new System.Drawing.Size(196, 61);
            this.labelReset.TabIndex = 25;
            this.labelReset.Text = "Reset";
            this.labelReset.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelReset.TextAlignLocked = false;
            this.labelReset.TextColorKey = null;
            this.labelReset.TextDatabaseKey = "PrinterSetup.ButtonResetColor";
            this.labelReset.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Data;
            this.labelReset.TextMargin = 0;
            this.labelReset.TextOpacity = 255;
            this.labelReset.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelReset.TextUseParentText = true;
            this.labelReset.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormSetupPrinterColorAdjust
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.labelReset);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.textValueContrast);
            this.Controls.Add(this.buttonDownContrast);
            this.Controls.Add(this.buttonUpContrast);
            this.Controls.Add(this.labelContrast);
            this.Controls.Add(this.textValueBright);
            this.Controls.Add(this.buttonDownBright);
            this.Controls.Add(this.buttonUpBright);
            this.Controls.Add(this.labelBright);
            this.Controls.Add(this.textValueBlue);
            this.Controls.Add(this.buttonDownBlue);
            this.Controls.Add(this.buttonUpBlue);
            this.Controls.Add(this.labelBlue);
            this.Controls.Add(this.textValueGreen);
            this.Controls.Add(this.buttonDownGreen);
            this.Controls.Add(this.buttonUpGreen);
            this.Controls.Add(this.labelGreen);
            this.Controls.Add(this.textValueRed);
            this.Controls.Add(this.buttonDownRed);
            this.Controls.Add(this.buttonUpRed);
            this.Controls.Add(this.labelRed);
            this.Controls.Add(this.borderPanel);
            this.Controls.Add(this.panelExtra);
            this.Controls.Add(this.panelMain);
            this.MessageTextKey = "PrinterSetup.FormColorAdjust";
            this.Name = "FormSetupPrinterColorAdjust";
            this.ShowInTaskbar = false;
            this.Text = "FormSetupPrinterColorAdjust";
            this.Controls.SetChildIndex(this.panelMain, 0);
            this.Controls.SetChildIndex(this.panelExtra, 0);
            this.Controls.SetChildIndex(this.borderPanel, 0);
            this.Controls.SetChildIndex(this.labelRed, 0);
            this.Controls.SetChildIndex(this.buttonUpRed, 0);
            this.Controls.SetChildIndex(this.buttonDownRed, 0);
            this.Controls.SetChildIndex(this.textValueRed, 0);
            this.Controls.SetChildIndex(this.labelGreen, 0);
            this.Controls.SetChildIndex(this.buttonUpGreen, 0);
            this.Controls.SetChildIndex(this.buttonDownGreen, 0);
            this.Controls.SetChildIndex(this.textValueGreen, 0);
            this.Controls.SetChildIndex(this.labelBlue, 0);
            this.Controls.SetChildIndex(this.buttonUpBlue, 0);
            this.Controls.SetChildIndex(this.buttonDownBlue, 0);
            this.Controls.SetChildIndex(this.textValueBlue, 0);
            this.Controls.SetChildIndex(this.labelBright, 0);
            this.Controls.SetChildIndex(this.buttonUpBright, 0);
            this.Controls.SetChildIndex(this.buttonDownBright, 0);
            this.Controls.SetChildIndex(this.textValueBright, 0);
            this.Controls.SetChildIndex(this.labelContrast, 0);
            this.Controls.SetChildIndex(this.buttonUpContrast, 0);
            this.Controls.SetChildIndex(this.buttonDownContrast, 0);
            this.Controls.SetChildIndex(this.textValueContrast, 0);
            this.Controls.SetChildIndex(this.buttonReset, 0);
            this.Controls.SetChildIndex(this.labelReset, 0);
            this.ResumeLayout(false);

		}
	    
        /// <summary>
        /// Runs each time the view is shown. EnteringForm and getData must come before the adjust
        /// values are read, so that the fields show freshly loaded data. The value is written as
        /// decimal text, because the click handlers parse it back with Convert.ToInt32.
        /// </summary>
        public void KioskViewActivated()
        {
            if (MyController != null)
            {
                MyController.EnteringForm();
                MyController.getData();

                // update red textfield
                textValueRed.TextDatabaseKey = "" + MyController.adjustRed;
                // Up is disabled at or above max and down at or below min. For example, with
                // adjustRed 5, minRed -5 and maxRed 5, up is disabled and down stays enabled.
                buttonUpRed.Enabled = (MyController.adjustRed >= MyController.maxRed ? false : true);
                buttonDownRed.Enabled = (MyController.adjustRed <= MyController.minRed ? false : true);

                // update green textfield
                textValueGreen.TextDatabaseKey = "" + MyController.adjustGreen;
                buttonUpGreen.Enabled = (MyController.adjustGreen >= MyController.maxGreen ? false : true);
                buttonDownGreen.Enabled = (MyController.adjustGreen <= MyController.minGreen ? false : true);

                // update blue textfield
                textValueBlue.TextDatabaseKey = "" + MyController.adjustBlue;
                buttonUpBlue.Enabled = (MyController.adjustBlue >= MyController.maxBlue ? false : true);
                buttonDownBlue.Enabled = (MyController.adjustBlue <= MyController.minBlue ? false : true);

                // update bright textfield
                textValueBright.TextDatabaseKey = "" + MyController.adjustBright;
                buttonUpBright.Enabled = (MyController.adjustBright >= MyController.maxBright ? false : true);
                buttonDownBright.Enabled = (MyController.adjustBright <= MyController.minBright ? false : true);

                // update contrast textfield
                textValueContrast.TextDatabaseKey = "" + MyController.adjustContrast;
                buttonUpContrast.Enabled = (MyController.adjustContrast >= MyController.maxContrast ? false : true);
                buttonDownContrast.Enabled = (MyController.adjustContrast <= MyController.minContrast ? false : true);
            }
        }

        public bool ActionVisible
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Resource keys for the graphic and text of the action button whose press reaches
        /// HandleAction.
        /// </summary>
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

        /// <summary>
        /// Pushes the edited values to the controller with setData before the base action runs, so
        /// whatever the base does happens after the save.
        /// </summary>
        public override void HandleAction()
        {
            if (MyController != null)
            {
                MyController.setData();
            }
            base.HandleAction();
        }

        /// <summary>
        /// Returns the controller's ChangesMade, which modifyDirtyFlag sets. Without a controller
        /// there is nothing to verify, so it returns false.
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
            else
            {
                return false;
            }

        }
        #region DummyController

        public class DummyController : KioskFormController, IController
        {
            public DummyController(Navigator navigator)
                : base(navigator)
            { }

            public void EnteringForm() { }

            public int defRed
            {
                get
                {
                    return 0;
                }
            }
            public int defGreen
            {
                get
                {
                    return 0;
                }
            }
            public int defBlue
            {
                get
                {
                    return 0;
                }
            }
            public int defBright
            {
                get
                {
                    return 0;
                }
            }
            public int defContrast
            {
                get
                {
                    return 0;
                }
            }
            public int maxRed
            {
                get
                {
                    return 0;
                }
            }
            public int minRed
            {
                get
                {
                    return 0;
                }
            }
            public int maxGreen
            {
                get
                {
                    return 0;
                }
            }
            public int minGreen
            {
                get
                {
                    return 0;
                }
            }
            public int maxBlue
            {
                get
                {
                    return 0;
                }
            }
            public int minBlue
            {
                get
                {
                    return 0;
                }
            }
            public int maxBright
            {
                get
                {
                    return 0;
                }
            }
            public int minBright
            {
                get
                {
                    return 0;
                }
            }
            public int maxContrast
            {
                get
                {
                    return 0;
                }
            }
            public int minContrast
            {
                get
                {
                    return 0;
                }
            }
            public int adjustRed
            {
                get
                {
                    return 0;
                }
                set { }
            }

            public int adjustGreen
            {
                get
                {
                    return 0;
                }
                set { }
            }

            public int adjustBlue
            {
                get
                {
                    return 0;
                }
                set { }
            }

            public int adjustBright
            {
                get
                {
                    return 0;
                }
                set { }
            }

            public int adjustContrast
            {
                get
                {
                    return 0;
                }
                set { }
            }
            public void getData() { }
            public void setData() { }

            public bool ChangesMade
            {
                get { return false;}
                set {}
            }
        }

        #endregion DummyController

        /// <summary>
        /// Steps red up by one, taking the current value from the field text rather than the
        /// controller, so the field is the working copy. Convert.ToInt32 throws FormatException on
        /// non-numeric text. Example: with min -3, max 3 and the field at 2, the value becomes 3,
        /// is stored, up is disabled and the form is marked changed.
        /// </summary>
        private void buttonUpRed_Click(object sender, System.EventArgs e)
        {
			if (MyController != null)
			{
				int iVal = Convert.ToInt32(textValueRed.TextDatabaseKey);

				// At or beyond max, the value is pulled back to max and up is disabled, but the
				// dirty flag is not set because no step happened.
				if(iVal >= MyController.maxRed)
				{
					iVal = MyController.maxRed;
					MyController.adjustRed = iVal;
					textValueRed.TextDatabaseKey = "" + iVal;

					buttonUpRed.Enabled = false;
				}
				else
				{
					// Leaving the minimum means a step down is possible again.
					if(iVal == MyController.minRed)
					{
						buttonDownRed.Enabled = true;
					}

					iVal = iVal + 1;
					MyController.adjustRed = iVal;
					textValueRed.TextDatabaseKey = "" + iVal;

					// Disabled here on reaching max, so the clamp branch is normally reached only
					// when the field already held the max.
					if (iVal == MyController.maxRed)
					{
						buttonUpRed.Enabled = false;
					}

                    // Marked only on a real step, so clamped clicks do not trigger a save prompt.
                    modifyDirtyFlag();
				}
			}
        }

        /// <summary>
        /// Mirror of the up handler. Example: with min -3 and the field at -2, the value becomes
        /// -3, is stored, down is disabled and the form is marked changed; a further click only
        /// clamps.
        /// </summary>
        private void buttonDownRed_Click(object sender, System.EventArgs e)
        {
			if (MyController != null)
			{
				int iVal = Convert.ToInt32(textValueRed.TextDatabaseKey);			

				if(iVal <= MyController.minRed)
				{
					iVal = MyController.minRed;
					MyController.adjustRed = iVal;
					textValueRed.TextDatabaseKey = "" + iVal;

					buttonDownRed.Enabled = false;
				}
				else
				{
					// Leaving the maximum means a step up is possible again.
					if(iVal == MyController.maxRed)
					{
						buttonUpRed.Enabled = true;
					}

					iVal = iVal - 1;
					MyController.adjustRed = iVal;
					textValueRed.TextDatabaseKey = "" + iVal;
					
					if (iVal == MyController.minRed)
					{
						buttonDownRed.Enabled = false;
					}

                    modifyDirtyFlag();
				}
			}
        }

        /// <summary>
        /// Same stepping rules as the red up handler, applied to green's field, limits and arrows.
        /// </summary>
        private void buttonUpGreen_Click(object sender, System.EventArgs e)
        {
			if (MyController != null)
			{
				int iVal = Convert.ToInt32(textValueGreen.TextDatabaseKey);			

				if(iVal >= MyController.maxGreen)
				{
					iVal = MyController.maxGreen;
					MyController.adjustGreen = iVal;
					textValueGreen.TextDatabaseKey = "" + iVal;

					buttonUpGreen.Enabled = false;
				}
				else
				{
					if(iVal == MyController.minGreen)
					{
						buttonDownGreen.Enabled = true;
					}

					iVal = iVal + 1;
					MyController.adjustGreen = iVal;
					textValueGreen.TextDatabaseKey = "" + iVal;

					if (iVal == MyController.maxGreen)
					{
						buttonUpGreen.Enabled = false;
					}

                    modifyDirtyFlag();
				}
			}
        }

        /// <summary>
        /// Same stepping rules as the red down handler, for green.
        /// </summary>
        private void buttonDownGreen_Click(object sender, System.EventArgs e)
        {
			if (MyController != null)
			{
				int iVal = Convert.ToInt32(textValueGreen.TextDatabaseKey);			

				if(iVal <= MyController.minGreen)
				{
					iVal = MyController.minGreen;
					MyController.adjustGreen = iVal;
					textValueGreen.TextDatabaseKey = "" + iVal;

					buttonDownGreen.Enabled = false;
				}
				else
				{
					if(iVal == MyController.maxGreen)
					{
						buttonUpGreen.Enabled = true;	
					}

					iVal = iVal - 1;
					MyController.adjustGreen = iVal;
					textValueGreen.TextDatabaseKey = "" + iVal;
					
					if (iVal == MyController.minGreen)
					{
						buttonDownGreen.Enabled = false;
					}

                    modifyDirtyFlag();
				}
			}
        }

        /// <summary>
        /// Same stepping rules as the red up handler, for blue.
        /// </summary>
        private void buttonUpBlue_Click(object sender, System.EventArgs e)
        {
			if (MyController != null)
			{
				int iVal = Convert.ToInt32(textValueBlue.TextDatabaseKey);			

				if(iVal >= MyController.maxBlue)
				{
					iVal = MyController.maxBlue;
					MyController.adjustBlue = iVal;
					textValueBlue.TextDatabaseKey = "" + iVal;

					buttonUpBlue.Enabled = false;
				}
				else
				{
					if(iVal == MyController.minBlue)
					{
						buttonDownBlue.Enabled = true;
					}

					iVal = iVal + 1;
					MyController.adjustBlue = iVal;
					textValueBlue.TextDatabaseKey = "" + iVal;

					if (iVal == MyController.maxBlue)
					{
						buttonUpBlue.Enabled = false;
					}

                    modifyDirtyFlag();
				}
			}
        }

        /// <summary>
        /// Same stepping rules as the red down handler, for blue.
        /// </summary>
        private void buttonDownBlue_Click(object sender, System.EventArgs e)
        {
			if (MyController != null)
			{
				int iVal = Convert.ToInt32(textValueBlue.TextDatabaseKey);			

				if(iVal <= MyController.minBlue)
				{
					iVal = MyController.minBlue;
					MyController.adjustBlue = iVal;
					textValueBlue.TextDatabaseKey = "" + iVal;

					buttonDownBlue.Enabled = false;
				}
				else
				{
					if(iVal == MyController.maxBlue)
					{
						buttonUpBlue.Enabled = true;
					}

					iVal = iVal - 1;
					MyController.adjustBlue = iVal;
					textValueBlue.TextDatabaseKey = "" + iVal;
					
					if (iVal == MyController.minBlue)
					{
						buttonDownBlue.Enabled = false;
					}

                    modifyDirtyFlag();
				}
			}
        }

        /// <summary>
        /// Same stepping rules as the red up handler, for brightness.
        /// </summary>
        private void buttonUpBright_Click(object sender, System.EventArgs e)
        {
			if (MyController != null)
			{
				int iVal = Convert.ToInt32(textValueBright.TextDatabaseKey);			

				if(iVal >= MyController.maxBright)
				{
					iVal = MyController.maxBright;
					MyController.adjustBright = iVal;
					textValueBright.TextDatabaseKey = "" + iVal;

					buttonUpBright.Enabled = false;
				}
				else
				{
					if(iVal == MyController.minBright)
					{
						buttonDownBright.Enabled = true;
					}

					iVal = iVal + 1;
					MyController.adjustBright = iVal;
					textValueBright.TextDatabaseKey = "" + iVal;

					if (iVal == MyController.maxBright)
					{
						buttonUpBright.Enabled = false;
					}

                    modifyDirtyFlag();
				}
			}
        }

        /// <summary>
        /// Same stepping rules as the red down handler, for brightness.
        /// </summary>
        private void buttonDownBright_Click(object sender, System.EventArgs e)
        {
			if (MyController != null)
			{
				int iVal = Convert.ToInt32(textValueBright.TextDatabaseKey);			

				if(iVal <= MyController.minBright)
				{
					iVal = MyController.minBright;
					MyController.adjustBright = iVal;
					textValueBright.TextDatabaseKey = "" + iVal;

					buttonDownBright.Enabled = false;
				}
				else
				{
					if(iVal == MyController.maxBright)
					{
						buttonUpBright.Enabled = true;
					}

					iVal = iVal - 1;
					MyController.adjustBright = iVal;
					textValueBright.TextDatabaseKey = "" + iVal;
					
					if (iVal == MyController.minBright)
					{
						buttonDownBright.Enabled = false;
					}

                    modifyDirtyFlag();
				}
			}
        }

        /// <summary>
        /// Same stepping rules as the red up handler, for contrast.
        /// </summary>
        private void buttonUpContrast_Click(object sender, System.EventArgs e)
        {
			if (MyController != null)
			{
				int iVal = Convert.ToInt32(textValueContrast.TextDatabaseKey);			

				if(iVal >= MyController.maxContrast)
				{
					iVal = MyController.maxContrast;
					MyController.adjustContrast = iVal;
					textValueContrast.TextDatabaseKey = "" + iVal;

					buttonUpContrast.Enabled = false;
				}
				else
				{
					if(iVal == MyController.minContrast)
					{
						buttonDownContrast.Enabled = true;
					}

					iVal = iVal + 1;
					MyController.adjustContrast = iVal;
					textValueContrast.TextDatabaseKey = "" + iVal;

					if (iVal == MyController.maxContrast)
					{
						buttonUpContrast.Enabled = false;
					}

                    modifyDirtyFlag();
				}
			}
        }

        /// <summary>
        /// Same stepping rules as the red down handler, for contrast.
        /// </summary>
        private void buttonDownContrast_Click(object sender, System.EventArgs e)
        {
			if (MyController != null)
			{
				int iVal = Convert.ToInt32(textValueContrast.TextDatabaseKey);			

				if(iVal <= MyController.minContrast)
				{
					iVal = MyController.minContrast;
					MyController.adjustContrast = iVal;
					textValueContrast.TextDatabaseKey = "" + iVal;

					buttonDownContrast.Enabled = false;
				}
				else
				{
					if(iVal == MyController.maxContrast)
					{
						buttonUpContrast.Enabled = true;	
					}

					iVal = iVal - 1;
					MyController.adjustContrast = iVal;
					textValueContrast.TextDatabaseKey = "" + iVal;
					
					if (iVal == MyController.minContrast)
					{
						buttonDownContrast.Enabled = false;
					}

                    modifyDirtyFlag();
				}
			}
        }

        /// <summary>
        /// Restores every setting to the controller's default in both the controller and the field,
        /// and enables both arrows whatever the default is. If a default sits on a limit, the next
        /// click on that side takes the clamp branch, which disables that arrow without marking
        /// changes. The dirty flag is set even when the values already equalled the defaults.
        /// </summary>
        private void buttonReset_Click(object sender, System.EventArgs e)
        {
          
            // reset red
			if( MyController != null)
			{
				// The controller is updated before the field, so the two agree before any further
				// click reads the field.
				MyController.adjustRed = MyController.defRed;
				textValueRed.TextDatabaseKey = "" + MyController.defRed;
				buttonUpRed.Enabled = true;
				buttonDownRed.Enabled = true;

                // reset green
				MyController.adjustGreen = MyController.defGreen;
				textValueGreen.TextDatabaseKey = "" + MyController.defGreen;
				buttonUpGreen.Enabled = true;
				buttonDownGreen.Enabled = true;

                // reset blue
				MyController.adjustBlue = MyController.defBlue;
				textValueBlue.TextDatabaseKey = "" + MyController.defBlue;
				buttonUpBlue.Enabled = true;
				buttonDownBlue.Enabled = true;

                // reset bright
				MyController.adjustBright = MyController.defBright;
				textValueBright.TextDatabaseKey = "" + MyController.defBright;
				buttonUpBright.Enabled = true;
				buttonDownBright.Enabled = true;

                // reset contrast
				MyController.adjustContrast = MyController.defContrast;
				textValueContrast.TextDatabaseKey = "" + MyController.defContrast;
				buttonUpContrast.Enabled = true;
				buttonDownContrast.Enabled = true;

                modifyDirtyFlag();
			}

        }

        /// <summary>
        /// Sets ChangesMade, which PromptForVerify later reads. Callers run this only after a real
        /// step or a reset, never after a clamped click.
        /// </summary>
        private void modifyDirtyFlag()
        {
			if( MyController != null)
			{
				MyController.ChangesMade = true;
			}
        }
    }
}
