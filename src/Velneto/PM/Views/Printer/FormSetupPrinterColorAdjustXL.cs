/*
 * Presents a printer color-adjustment screen with up/down steppers for red, green, blue,
 * brightness and contrast, plus a reset button. It moves those values between the on-screen
 * controls and a controller that implements FormSetupPrinterColorAdjust.IController. On activation
 * it asks the controller to load its data, shows each value, and enables a stepper button only
 * while its value lies strictly inside the controller's min/max range. Each click reads the shown
 * number back from its text field, steps it by one within range, writes it to the controller and
 * sets the controller's ChangesMade flag. The save action pushes the values with setData, and the
 * verify prompt follows ChangesMade; in debug mode with no controller, a stub that returns zero
 * for every number stands in.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.PM.Views.Printer;
using Velneto.PM.Views.Calibration;

namespace Velneto.PM.Views.Printer
{
	/// <summary>
	/// FormSetupPrinterColorAdjust
	/// </summary>
	public class FormSetupPrinterColorAdjustXL : SetupKioskFormBaseXL, IKioskViewTransition, IKioskActionSettings
	{
        private System.ComponentModel.Container components;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel   borderPanel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel  labelRed;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel  labelGreen;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel  labelBlue;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel  labelContrast;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel  labelBright;
        /// <summary>
        /// Arrow buttons whose Enabled state tracks whether the matching value can still move up or
        /// down; the click handlers and KioskViewActivated keep that state in step with the limits.
        /// </summary>
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonUpRed;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonUpGreen;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonUpBlue;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonUpBright;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonUpContrast;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonDownRed;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonDownGreen;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonDownBlue;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonDownBright;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonDownContrast;
        /// <summary>
        /// Each text field's TextDatabaseKey holds its setting's current number as a decimal
        /// string. The click handlers parse this string and write it back, so for stepping purposes
        /// the shown text, not the controller, is where the current value is read from.
        /// </summary>
        private Velneto.RetailPlatform.Gui.WinForm.TextField    textValueRed;
        private Velneto.RetailPlatform.Gui.WinForm.TextField    textValueGreen;
        private Velneto.RetailPlatform.Gui.WinForm.TextField    textValueBlue;
        private Velneto.RetailPlatform.Gui.WinForm.TextField    textValueBright;
        private Velneto.RetailPlatform.Gui.WinForm.TextField    textValueContrast;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonReset;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel  labelReset;

        private LoggingHelper    _logger;
		/// <summary>
		/// Stub controller created on first need by MyController and kept, so repeated reads in
		/// debug mode return the same instance.
		/// </summary>
		private DummyController _dummy;
		
		/// <summary>
		/// Typed view of the base Controller, evaluated afresh on every read. Every caller checks
		/// the result for null before using it.
		/// </summary>
		private FormSetupPrinterColorAdjust.IController MyController
		{
			get
			{
				// Only when no controller is attached and DebugMode is on does the stub stand in;
				// outside debug mode a missing controller simply yields null.
				if( Controller == null && DebugMode )
				{
					if( _dummy == null ) _dummy = new DummyController(null);
					return _dummy;
				}
				// The 'as' cast yields null when the controller is missing or does not implement
				// the interface, rather than throwing.
				return Controller as FormSetupPrinterColorAdjust.IController;
			}
		}

		/// <summary>
		/// FormSetupPrinterColorAdjust public constructor.
		/// </summary>
		public FormSetupPrinterColorAdjustXL(ViewSettings viewSettings) :base (viewSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			_logger = new LoggingHelper( "FormSetupPrinterColorAdjustXL" );
		}

		/// <summary>
		/// Releases the designer container only on an explicit dispose, then always lets the base
		/// form release its own resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.borderPanel   = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.labelRed  = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonUpRed = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonDownRed = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.textValueRed    = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.labelGreen  = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonUpGreen = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonDownGreen = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.textValueGreen    = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.labelBlue  = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonUpBlue = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonDownBlue = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.textValueBlue    = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.labelBright  = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonUpBright = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonDownBright = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.textValueBright    = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.labelContrast  = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonUpContrast = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonDownContrast = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.textValueContrast    = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.buttonReset = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.labelReset = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // borderPanel
            // 
            this.borderPanel.DatabaseKey = "Setup.HorizontalLine";
            this.borderPanel.Location = new System.Drawing.Point(279, 412);
            this.borderPanel.Name = "borderPanel";
            this.borderPanel.Size = new System.Drawing.Size(649, 3);
            this.borderPanel.TabIndex = 3;
            // 
            // labelRed
            // 
            this.labelRed.DatabaseKey = "PrinterSetup.LabelRed";
            this.labelRed.Font = new System.Drawing.Font("Arial", 13F, (System.Drawing.FontStyle.Bold));
            this.labelRed.FontCategory = TextCategory.KioskLabel;
            this.labelRed.ForeColor = System.Drawing.Color.White;
            this.labelRed.IdentifierForControl = null;
            this.labelRed.Location = new System.Drawing.Point(298, 183);
            this.labelRed.Name = "labelRed";
            this.labelRed.Size = new System.Drawing.Size(170, 33);
            this.labelRed.StaticContentControl = true;
            this.labelRed.TabIndex = 4;
            this.labelRed.Text = "labelRed";
            this.labelRed.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.labelRed.TextAlignLocked = false;
            this.labelRed.TextColorKey = null;
            this.labelRed.TextDatabaseKey = "PrinterSetup.LabelRed";
            this.labelRed.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskLabel;
            this.labelRed.TextMargin = 0;
            this.labelRed.TextOpacity = 255;
            this.labelRed.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelRed.TextUseParentText = true;
            this.labelRed.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonUpRed
            // 
            this.buttonUpRed.DatabaseKey = "Common.SmallArrowUp";
            this.buttonUpRed.FontCategory = TextCategory.KioskPrimaryButton;
            this.buttonUpRed.Hilighted = false;
            this.buttonUpRed.IdentifierForControl = null;
            this.buttonUpRed.Location = new System.Drawing.Point(356, 222);
            this.buttonUpRed.Name = "buttonUpRed";
            this.buttonUpRed.SecureLogging = false;
            this.buttonUpRed.Size = new System.Drawing.Size(55, 46);
            this.buttonUpRed.StaticContentControl = true;
            this.buttonUpRed.TabIndex = 5;
            this.buttonUpRed.Text = null;
            this.buttonUpRed.TextAlignLocked = false;
            this.buttonUpRed.TextColorKey = null;
            this.buttonUpRed.TextDatabaseKey = null;
            this.buttonUpRed.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskPrimaryButton;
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
            this.buttonDownRed.FontCategory = TextCategory.KioskPrimaryButton;
            this.buttonDownRed.Hilighted = false;
            this.buttonDownRed.IdentifierForControl = null;
            this.buttonDownRed.Location = new System.Drawing.Point(356, 304);
            this.buttonDownRed.Name = "buttonDownRed";
            this.buttonDownRed.SecureLogging = false;
            this.buttonDownRed.Size = new System.Drawing.Size(55, 46);
            this.buttonDownRed.StaticContentControl = true;
            this.buttonDownRed.TabIndex = 6;
            this.buttonDownRed.Text = null;
            this.buttonDownRed.TextAlignLocked = false;
            this.buttonDownRed.TextColorKey = null;
            this.buttonDownRed.TextDatabaseKey = null;
            this.buttonDownRed.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskPrimaryButton;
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
            this.textValueRed.Location = new System.Drawing.Point(352, 269);
            this.textValueRed.Name = "textValueRed";
            this.textValueRed.Size = new System.Drawing.Size(63, 34);
            this.textValueRed.TabIndex = 7;
            this.textValueRed.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.textValueRed.TextAlignLocked = false;
            this.textValueRed.TextColorKey = null;
            this.textValueRed.TextDatabaseKey = "0";
            this.textValueRed.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskLabel;
            this.textValueRed.TextMargin = 5;
            this.textValueRed.TextOpacity = 255;
            this.textValueRed.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textValueRed.TextUseParentText = true;
            // 
            // labelGreen
            // 
            this.labelGreen.DatabaseKey = "PrinterSetup.LabelGreen";
            this.labelGreen.Font = new System.Drawing.Font("Arial", 13F, (System.Drawing.FontStyle.Bold));
            this.labelGreen.FontCategory = TextCategory.KioskLabel;
            this.labelGreen.ForeColor = System.Drawing.Color.White;
            this.labelGreen.IdentifierForControl = null;
            this.labelGreen.Location = new System.Drawing.Point(523, 183);
            this.labelGreen.Name = "labelGreen";
            this.labelGreen.Size = new System.Drawing.Size(163, 33);
            this.labelGreen.StaticContentControl = true;
            this.labelGreen.TabIndex = 8;
            this.labelGreen.Text = "labelGreen";
            this.labelGreen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.labelGreen.TextAlignLocked = false;
            this.labelGreen.TextColorKey = null;
            this.labelGreen.TextDatabaseKey = "PrinterSetup.LabelGreen";
            this.labelGreen.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskLabel;
            this.labelGreen.TextMargin = 0;
            this.labelGreen.TextOpacity = 255;
            this.labelGreen.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelGreen.TextUseParentText = true;
            this.labelGreen.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonUpGreen
            // 
            this.buttonUpGreen.DatabaseKey = "Common.SmallArrowUp";
            this.buttonUpGreen.FontCategory = TextCategory.KioskPrimaryButton;
            this.buttonUpGreen.Hilighted = false;
            this.buttonUpGreen.IdentifierForControl = null;
            this.buttonUpGreen.Location = new System.Drawing.Point(576, 222);
            this.buttonUpGreen.Name = "buttonUpGreen";
            this.buttonUpGreen.SecureLogging = false;
            this.buttonUpGreen.Size = new System.Drawing.Size(55, 46);
            this.buttonUpGreen.StaticContentControl = true;
            this.buttonUpGreen.TabIndex = 9;
            this.buttonUpGreen.Text = null;
            this.buttonUpGreen.TextAlignLocked = false;
            this.buttonUpGreen.TextColorKey = null;
            this.buttonUpGreen.TextDatabaseKey = null;
            this.buttonUpGreen.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskPrimaryButton;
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
            this.buttonDownGreen.FontCategory = TextCategory.KioskPrimaryButton;
            this.buttonDownGreen.Hilighted = false;
            this.buttonDownGreen.IdentifierForControl = null;
            this.buttonDownGreen.Location = new System.Drawing.Point(576, 304);
            this.buttonDownGreen.Name = "buttonDownGreen";
            this.buttonDownGreen.SecureLogging = false;
            this.buttonDownGreen.Size = new System.Drawing.Size(55, 46);
            this.buttonDownGreen.StaticContentControl = true;
            this.buttonDownGreen.TabIndex = 10;
            this.buttonDownGreen.Text = null;
            this.buttonDownGreen.TextAlignLocked = false;
            this.buttonDownGreen.TextColorKey = null;
            this.buttonDownGreen.TextDatabaseKey = null;
            this.buttonDownGreen.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskPrimaryButton;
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
            this.textValueGreen.Location = new System.Drawing.Point(572, 269);
            this.textValueGreen.Name = "textValueGreen";
            this.textValueGreen.Size = new System.Drawing.Size(63, 34);
            this.textValueGreen.TabIndex = 11;
            this.textValueGreen.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.textValueGreen.TextAlignLocked = false;
            this.textValueGreen.TextColorKey = null;
            this.textValueGreen.TextDatabaseKey = "0";
            this.textValueGreen.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskLabel;
            this.textValueGreen.TextMargin = 5;
            this.textValueGreen.TextOpacity = 255;
            this.textValueGreen.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textValueGreen.TextUseParentText = true;
            // 
            // labelBlue
            // 
            this.labelBlue.DatabaseKey = "PrinterSetup.LabelBlue";
            this.labelBlue.Font = new System.Drawing.Font("Arial", 13F, (System.Drawing.FontStyle.Bold));
            this.labelBlue.FontCategory = TextCategory.KioskLabel;
            this.labelBlue.ForeColor = System.Drawing.Color.White;
            this.labelBlue.IdentifierForControl = null;
            this.labelBlue.Location = new System.Drawing.Point(733, 183);
            this.labelBlue.Name = "labelBlue";
            this.labelBlue.Size = new System.Drawing.Size(177, 33);
            this.labelBlue.StaticContentControl = true;
            this.labelBlue.TabIndex = 12;
            this.labelBlue.Text = "labelBlue";
            this.labelBlue.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.labelBlue.TextAlignLocked = false;
            this.labelBlue.TextColorKey = null;
            this.labelBlue.TextDatabaseKey = "PrinterSetup.LabelBlue";
            this.labelBlue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskLabel;
            this.labelBlue.TextMargin = 0;
            this.labelBlue.TextOpacity = 255;
            this.labelBlue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelBlue.TextUseParentText = true;
            this.labelBlue.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonUpBlue
            // 
            this.buttonUpBlue.DatabaseKey = "Common.SmallArrowUp";
            this.buttonUpBlue.FontCategory = TextCategory.KioskPrimaryButton;
            this.buttonUpBlue.Hilighted = false;
            this.buttonUpBlue.IdentifierForControl = null;
            this.buttonUpBlue.Location = new System.Drawing.Point(795, 222);
            this.buttonUpBlue.Name = "buttonUpBlue";
            this.buttonUpBlue.SecureLogging = false;
            this.buttonUpBlue.Size = new System.Drawing.Size(55, 46);
            this.buttonUpBlue.StaticContentControl = true;
            this.buttonUpBlue.TabIndex = 13;
            this.buttonUpBlue.Text = null;
            this.buttonUpBlue.TextAlignLocked = false;
            this.buttonUpBlue.TextColorKey = null;
            this.buttonUpBlue.TextDatabaseKey = null;
            this.buttonUpBlue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskPrimaryButton;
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
            this.buttonDownBlue.FontCategory = TextCategory.KioskPrimaryButton;
            this.buttonDownBlue.Hilighted = false;
            this.buttonDownBlue.IdentifierForControl = null;
            this.buttonDownBlue.Location = new System.Drawing.Point(795, 304);
            this.buttonDownBlue.Name = "buttonDownBlue";
            this.buttonDownBlue.SecureLogging = false;
            this.buttonDownBlue.Size = new System.Drawing.Size(55, 46);
            this.buttonDownBlue.StaticContentControl = true;
            this.buttonDownBlue.TabIndex = 14;
            this.buttonDownBlue.Text = null;
            this.buttonDownBlue.TextAlignLocked = false;
            this.buttonDownBlue.TextColorKey = null;
            this.buttonDownBlue.TextDatabaseKey = null;
            this.buttonDownBlue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskPrimaryButton;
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
            this.textValueBlue.Location = new System.Drawing.Point(791, 269);
            this.textValueBlue.Name = "textValueBlue";
            this.textValueBlue.Size = new System.Drawing.Size(63, 34);
            this.textValueBlue.TabIndex = 15;
            this.textValueBlue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.textValueBlue.TextAlignLocked = false;
            this.textValueBlue.TextColorKey = null;
            this.textValueBlue.TextDatabaseKey = "0";
            this.textValueBlue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskLabel;
            this.textValueBlue.TextMargin = 5;
            this.textValueBlue.TextOpacity = 255;
            this.textValueBlue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textValueBlue.TextUseParentText = true;
            // 
            // labelBright
            // 
            this.labelBright.DatabaseKey = "PrinterSetup.LabelBrightness";
            this.labelBright.Font = new System.Drawing.Font("Arial", 13F, (System.Drawing.FontStyle.Bold));
            this.labelBright.FontCategory = TextCategory.KioskLabel;
            this.labelBright.ForeColor = System.Drawing.Color.White;
            this.labelBright.IdentifierForControl = null;
            this.labelBright.Location = new System.Drawing.Point(392, 496);
            this.labelBright.Name = "labelBright";
            this.labelBright.Size = new System.Drawing.Size(204, 33);
            this.labelBright.StaticContentControl = true;
            this.labelBright.TabIndex = 16;
            this.labelBright.Text = "labelBright";
            this.labelBright.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.labelBright.TextAlignLocked = false;
            this.labelBright.TextColorKey = null;
            this.labelBright.TextDatabaseKey = "PrinterSetup.LabelBrightness";
            this.labelBright.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskLabel;
            this.labelBright.TextMargin = 0;
            this.labelBright.TextOpacity = 255;
            this.labelBright.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelBright.TextUseParentText = true;
            this.labelBright.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonUpBright
            // 
            this.buttonUpBright.DatabaseKey = "Common.SmallArrowUp";
            this.buttonUpBright.FontCategory = TextCategory.KioskPrimaryButton;
            this.buttonUpBright.Hilighted = false;
            this.buttonUpBright.IdentifierForControl = null;
            this.buttonUpBright.Location = new System.Drawing.Point(466, 535);
            this.buttonUpBright.Name = "buttonUpBright";
            this.buttonUpBright.SecureLogging = false;
            this.buttonUpBright.Size = new System.Drawing.Size(55, 46);
            this.buttonUpBright.StaticContentControl = true;
            this.buttonUpBright.TabIndex = 17;
            this.buttonUpBright.Text = null;
            this.buttonUpBright.TextAlignLocked = false;
            this.buttonUpBright.TextColorKey = null;
            this.buttonUpBright.TextDatabaseKey = null;
            this.buttonUpBright.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskPrimaryButton;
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
            this.buttonDownBright.FontCategory = TextCategory.KioskPrimaryButton;
            this.buttonDownBright.Hilighted = false;
            this.buttonDownBright.IdentifierForControl = null;
            this.buttonDownBright.Location = new System.Drawing.Point(466, 617);
            this.buttonDownBright.Name = "buttonDownBright";
            this.buttonDownBright.SecureLogging = false;
            this.buttonDownBright.Size = new System.Drawing.Size(55, 46);
            this.buttonDownBright.StaticContentControl = true;
            this.buttonDownBright.TabIndex = 18;
            this.buttonDownBright.Text = null;
            this.buttonDownBright.TextAlignLocked = false;
            this.buttonDownBright.TextColorKey = null;
            this.buttonDownBright.TextDatabaseKey = null;
            this.buttonDownBright.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskPrimaryButton;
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
            this.textValueBright.Location = new System.Drawing.Point(462, 582);
            this.textValueBright.Name = "textValueBright";
            this.textValueBright.Size = new System.Drawing.Size(63, 34);
            this.textValueBright.TabIndex = 19;
            this.textValueBright.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.textValueBright.TextAlignLocked = false;
            this.textValueBright.TextColorKey = null;
            this.textValueBright.TextDatabaseKey = "0";
            this.textValueBright.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskLabel;
            this.textValueBright.TextMargin = 5;
            this.textValueBright.TextOpacity = 255;
            this.textValueBright.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textValueBright.TextUseParentText = true;
            // 
            // labelContrast
            // 
            this.labelContrast.DatabaseKey = "PrinterSetup.LabelContrast";
            this.labelContrast.Font = new System.Drawing.Font("Arial", 13F, (System.Drawing.FontStyle.Bold));
            this.labelContrast.FontCategory = TextCategory.KioskLabel;
            this.labelContrast.ForeColor = System.Drawing.Color.White;
            this.labelContrast.IdentifierForControl = null;
            this.labelContrast.Location = new System.Drawing.Point(625, 496);
            this.labelContrast.Name = "labelContrast";
            this.labelContrast.Size = new System.Drawing.Size(177, 33);
            this.labelContrast.StaticContentControl = true;
            this.labelContrast.TabIndex = 20;
            this.labelContrast.Text = "labelContrast";
            this.labelContrast.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.labelContrast.TextAlignLocked = false;
            this.labelContrast.TextColorKey = null;
            this.labelContrast.TextDatabaseKey = "PrinterSetup.LabelContrast";
            this.labelContrast.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskLabel;
            this.labelContrast.TextMargin = 0;
            this.labelContrast.TextOpacity = 255;
            this.labelContrast.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelContrast.TextUseParentText = true;
            this.labelContrast.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonUpContrast
            // 
            this.buttonUpContrast.DatabaseKey = "Common.SmallArrowUp";
            this.buttonUpContrast.FontCategory = TextCategory.KioskPrimaryButton;
            this.buttonUpContrast.Hilighted = false;
            this.buttonUpContrast.IdentifierForControl = null;
            this.buttonUpContrast.Location = new System.Drawing.Point(686, 535);
            this.buttonUpContrast.Name = "buttonUpContrast";
            this.buttonUpContrast.SecureLogging = false;
            this.buttonUpContrast.Size = new System.Drawing.Size(55, 46);
            this.buttonUpContrast.StaticContentControl = true;
            this.buttonUpContrast.TabIndex = 21;
            this.buttonUpContrast.Text = null;
            this.buttonUpContrast.TextAlignLocked = false;
            this.buttonUpContrast.TextColorKey = null;
            this.buttonUpContrast.TextDatabaseKey = null;
            this.buttonUpContrast.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskPrimaryButton;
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
            this.buttonDownContrast.FontCategory = TextCategory.KioskPrimaryButton;
            this.buttonDownContrast.Hilighted = false;
            this.buttonDownContrast.IdentifierForControl = null;
            this.buttonDownContrast.Location = new System.Drawing.Point(686, 617);
            this.buttonDownContrast.Name = "buttonDownContrast";
            this.buttonDownContrast.SecureLogging = false;
            this.buttonDownContrast.Size = new System.Drawing.Size(55, 46);
            this.buttonDownContrast.StaticContentControl = true;
            this.buttonDownContrast.TabIndex = 22;
            this.buttonDownContrast.Text = null;
            this.buttonDownContrast.TextAlignLocked = false;
            this.buttonDownContrast.TextColorKey = null;
            this.buttonDownContrast.TextDatabaseKey = null;
            this.buttonDownContrast.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskPrimaryButton;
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
            this.textValueContrast.Location = new System.Drawing.Point(682, 582);
            this.textValueContrast.Name = "textValueContrast";
            this.textValueContrast.Size = new System.Drawing.Size(63, 34);
            this.textValueContrast.TabIndex = 23;
            this.textValueContrast.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.textValueContrast.TextAlignLocked = false;
            this.textValueContrast.TextColorKey = null;
            this.textValueContrast.TextDatabaseKey = "0";
            this.textValueContrast.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskLabel;
            this.textValueContrast.TextMargin = 5;
            this.textValueContrast.TextOpacity = 255;
            this.textValueContrast.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textValueContrast.TextUseParentText = true;
            // 
            // buttonReset
            // 
            this.buttonReset.DatabaseKey = "Setup.ResetColor";
            this.buttonReset.FontCategory = TextCategory.KioskPrimaryButton;
            this.buttonReset.Hilighted = false;
            this.buttonReset.IdentifierForControl = null;
            this.buttonReset.Location = new System.Drawing.Point(1069, 345);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.SecureLogging = false;
            this.buttonReset.Size = new System.Drawing.Size(128, 128);
            this.buttonReset.StaticContentControl = true;
            this.buttonReset.TabIndex = 24;
            this.buttonReset.Text = "buttonReset";
            this.buttonReset.TextAlignLocked = false;
            this.buttonReset.TextColorKey = null;
            this.buttonReset.TextDatabaseKey = null;
            this.buttonReset.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskPrimaryButton;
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
            this.labelReset.Font = new System.Drawing.Font("Arial", 13F, (System.Drawing.FontStyle.Bold));
            this.labelReset.FontCategory = TextCategory.KioskSecondaryButton;
            this.labelReset.ForeColor = System.Drawing.Color.White;
            this.labelReset.IdentifierForControl = null;
            this.labelReset.Location = new System.Drawing.Point(1031, 476);
            this.labelReset.Name = "labelReset";
            this.labelReset.Size = new System.Drawing.Size(196, 61);
            this.labelReset.StaticContentControl = true;
            this.labelReset.TabIndex = 25;
            this.labelReset.Text = "Reset";
            this.labelReset.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelReset.TextAlignLocked = false;
            this.labelReset.TextColorKey = null;
            this.labelReset.TextDatabaseKey = "PrinterSetup.ButtonResetColor";
            this.labelReset.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskSecondaryButton;
            this.labelReset.TextMargin = 0;
            this.labelReset.TextOpacity = 255;
            this.labelReset.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelReset.TextUseParentText = true;
            this.labelReset.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormSetupPrinterColorAdjustXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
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
            this.MessageTextKey = "PrinterSetup.FormColorAdjust";
            this.Name = "FormSetupPrinterColorAdjustXL";
            this.ShowInTaskbar = false;
            this.Text = "FormSetupPrinterColorAdjustXL";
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
		#endregion

        #region IKioskView Members

        /// <summary>
        /// Refreshes the screen from the controller each time the view becomes active, so values
        /// changed elsewhere are shown again on re-entry. With no controller, nothing is updated
        /// and the fields keep whatever text they last had.
        /// </summary>
        public void KioskViewActivated()
        {
            if( MyController != null ) 
            {
                // EnteringForm and getData run before any value is read, so the adjust, min and
                // max properties used below reflect the freshly loaded data.
                MyController.EnteringForm();
                MyController.getData();

                // The value is stored as text in TextDatabaseKey; the click handlers parse this
                // same string back with Convert.ToInt32, so it must stay a plain integer.
                textValueRed.TextDatabaseKey = string.Format("{0}", MyController.adjustRed);
                // Up is enabled only while the value is strictly below the maximum and Down only
                // while strictly above the minimum. For example, adjustRed 5, minRed 0 and maxRed
                // 5 leave Up disabled and Down enabled. The same rule is applied to the other four
                // settings below.
                buttonUpRed.Enabled = ((MyController.adjustRed < MyController.maxRed)? true:false);
                buttonDownRed.Enabled = ((MyController.adjustRed > MyController.minRed)? true:false);

                textValueGreen.TextDatabaseKey = string.Format("{0}", MyController.adjustGreen);
                buttonUpGreen.Enabled = ((MyController.adjustGreen < MyController.maxGreen)? true:false);
                buttonDownGreen.Enabled = ((MyController.adjustGreen > MyController.minGreen)? true:false);

                textValueBlue.TextDatabaseKey = string.Format("{0}", MyController.adjustBlue);
                buttonUpBlue.Enabled = ((MyController.adjustBlue < MyController.maxBlue)? true:false);
                buttonDownBlue.Enabled = ((MyController.adjustBlue > MyController.minBlue)? true:false);

                textValueBright.TextDatabaseKey = string.Format("{0}", MyController.adjustBright);
                buttonUpBright.Enabled = ((MyController.adjustBright < MyController.maxBright)? true:false);
                buttonDownBright.Enabled = ((MyController.adjustBright > MyController.minBright)? true:false);

                textValueContrast.TextDatabaseKey = string.Format("{0}", MyController.adjustContrast);
                buttonUpContrast.Enabled = ((MyController.adjustContrast < MyController.maxContrast)? true:false);
                buttonDownContrast.Enabled = ((MyController.adjustContrast > MyController.minContrast)? true:false);
            }
        }


        #endregion

        #region IKioskActionSettings Members

        /// <summary>
        /// The action button is always shown on this screen.
        /// </summary>
        public bool ActionVisible
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Graphic and text keys for the action button, which is presented as a save.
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
        /// setData is called before base.HandleAction, so the edited values are handed to the
        /// controller before the base class handles the action. With no controller, only the base
        /// handling runs.
        /// </summary>
        public override void HandleAction()
        {
            if( MyController != null ) 
            {
                MyController.setData();
            }

            base.HandleAction();
        }

        /// <summary>
        /// Returns true only when the controller reports ChangesMade, which the click handlers set
        /// through modifyDirtyFlag. With no controller, no verification prompt is requested.
        /// </summary>
        protected override bool PromptForVerify()
        {
            if( MyController != null )
            {
                if( MyController.ChangesMade == true )
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Steps red up by one. The current value comes from the text field, so the field and
        /// adjustRed must agree. Convert.ToInt32 throws FormatException if the text is not an
        /// integer.
        /// </summary>
        private void buttonUpRed_Click(object sender, System.EventArgs e)
        {
            //Increment Red and Update Text
            if( MyController != null ) 
            {
                int newValue = Convert.ToInt32(textValueRed.TextDatabaseKey);
                // A value already at or beyond the maximum is pinned to maxRed, written back to
                // controller and field, and Up is disabled. This path returns before
                // modifyDirtyFlag, so ChangesMade is not set. With the stub controller, whose
                // limits are all 0, every press lands here.
                if (newValue >= MyController.maxRed)
                {
                    newValue = MyController.maxRed;
                    MyController.adjustRed = newValue;
                    textValueRed.TextDatabaseKey = string.Format("{0}", newValue);
                    buttonUpRed.Enabled = false;
                    return;
                }
                else if (newValue == MyController.minRed)
                {
                    buttonDownRed.Enabled = true;
                }
                newValue += 1;
                MyController.adjustRed = newValue;
                textValueRed.TextDatabaseKey = string.Format("{0}", newValue);
                // Example with minRed 0 and maxRed 10: a shown 9 becomes 10 and Up is disabled
                // here. A shown 0 re-enables Down above and becomes 1.
                if (newValue == MyController.maxRed)
                {
                    buttonUpRed.Enabled = false;
                }
                // Marks the controller as changed, so PromptForVerify will ask before leaving.
                modifyDirtyFlag();
            }
        }

        /// <summary>
        /// Mirror of the red increment. It pins a value at or below minRed to the minimum, disables
        /// Down and returns without marking changes. Otherwise it re-enables Up when leaving the
        /// maximum, subtracts one, and disables Down on reaching minRed.
        /// </summary>
        private void buttonDownRed_Click(object sender, System.EventArgs e)
        {
            //Decrement Red and Update Text
            if( MyController != null ) 
            {
                int newValue = Convert.ToInt32(textValueRed.TextDatabaseKey);
                // Uses at-or-below rather than equality, so a shown value that has somehow drifted
                // under the limit is pulled back to minRed instead of going lower.
                if (newValue <= MyController.minRed)
                {
                    newValue = MyController.minRed;
                    MyController.adjustRed = newValue;
                    textValueRed.TextDatabaseKey = string.Format("{0}", newValue);
                    buttonDownRed.Enabled = false;
                    return;
                }
                else if (newValue == MyController.maxRed)
                {
                    buttonUpRed.Enabled = true;
                }
                newValue -= 1;
                MyController.adjustRed = newValue;
                textValueRed.TextDatabaseKey = string.Format("{0}", newValue);
                // Example with minRed 0 and maxRed 10: a shown 1 becomes 0 and Down is disabled,
                // while Up stays enabled.
                if (newValue == MyController.minRed)
                {
                    buttonDownRed.Enabled = false;
                }
                modifyDirtyFlag();
            }
        }

        /// <summary>
        /// Same stepping rules as the red increment, applied to textValueGreen and the controller's
        /// adjustGreen, minGreen and maxGreen.
        /// </summary>
        private void buttonUpGreen_Click(object sender, System.EventArgs e)
        {
            //Increment Green and Update Text
            if( MyController != null ) 
            {
                int newValue = Convert.ToInt32(textValueGreen.TextDatabaseKey);
                if (newValue >= MyController.maxGreen)
                {
                    newValue = MyController.maxGreen;
                    MyController.adjustGreen = newValue;
                    textValueGreen.TextDatabaseKey = string.Format("{0}", newValue);
                    buttonUpGreen.Enabled = false;
                    return;
                }
                else if (newValue == MyController.minGreen)
                {
                    buttonDownGreen.Enabled = true;
                }
                newValue += 1;
                MyController.adjustGreen = newValue;
                textValueGreen.TextDatabaseKey = string.Format("{0}", newValue);
                if (newValue == MyController.maxGreen)
                {
                    buttonUpGreen.Enabled = false;
                }
                modifyDirtyFlag();
            }
        }

        /// <summary>
        /// Same stepping rules as the red decrement, applied to the green field and the green
        /// limits.
        /// </summary>
        private void buttonDownGreen_Click(object sender, System.EventArgs e)
        {
            //Decrement Green and Update Text
            if( MyController != null ) 
            {
                int newValue = Convert.ToInt32(textValueGreen.TextDatabaseKey);
                if (newValue <= MyController.minGreen)
                {
                    newValue = MyController.minGreen;
                    MyController.adjustGreen = newValue;
                    textValueGreen.TextDatabaseKey = string.Format("{0}", newValue);
                    buttonDownGreen.Enabled = false;
                    return;
                }
                else if (newValue == MyController.maxGreen)
                {
                    buttonUpGreen.Enabled = true;
                }
                newValue -= 1;
                MyController.adjustGreen = newValue;
                textValueGreen.TextDatabaseKey = string.Format("{0}", newValue);
                if (newValue == MyController.minGreen)
                {
                    buttonDownGreen.Enabled = false;
                }
                modifyDirtyFlag();
            }
        }

        /// <summary>
        /// Same stepping rules as the red increment, applied to textValueBlue and the blue limits.
        /// </summary>
        private void buttonUpBlue_Click(object sender, System.EventArgs e)
        {
            //Increment Blue and Update Text
            if( MyController != null ) 
            {
                int newValue = Convert.ToInt32(textValueBlue.TextDatabaseKey);
                if (newValue >= MyController.maxBlue)
                {
                    newValue = MyController.maxBlue;
                    MyController.adjustBlue = newValue;
                    textValueBlue.TextDatabaseKey = string.Format("{0}", newValue);
                    buttonUpBlue.Enabled = false;
                    return;
                }
                else if (newValue == MyController.minBlue)
                {
                    buttonDownBlue.Enabled = true;
                }
                newValue += 1;
                MyController.adjustBlue = newValue;
                textValueBlue.TextDatabaseKey = string.Format("{0}", newValue);
                if (newValue == MyController.maxBlue)
                {
                    buttonUpBlue.Enabled = false;
                }
                modifyDirtyFlag();
            }
        }

        /// <summary>
        /// Same stepping rules as the red decrement, applied to the blue field and the blue limits.
        /// </summary>
        private void buttonDownBlue_Click(object sender, System.EventArgs e)
        {
            //Decrement Blue and Update Text
            if( MyController != null ) 
            {
                int newValue = Convert.ToInt32(textValueBlue.TextDatabaseKey);
                if (newValue <= MyController.minBlue)
                {
                    newValue = MyController.minBlue;
                    MyController.adjustBlue = newValue;
                    textValueBlue.TextDatabaseKey = string.Format("{0}", newValue);
                    buttonDownBlue.Enabled = false;
                    return;
                }
                else if (newValue == MyController.maxBlue)
                {
                    buttonUpBlue.Enabled = true;
                }
                newValue -= 1;
                MyController.adjustBlue = newValue;
                textValueBlue.TextDatabaseKey = string.Format("{0}", newValue);
                if (newValue == MyController.minBlue)
                {
                    buttonDownBlue.Enabled = false;
                }
                modifyDirtyFlag();
            }
        }

        /// <summary>
        /// Same stepping rules as the red increment, applied to the brightness field and
        /// adjustBright, minBright and maxBright.
        /// </summary>
        private void buttonUpBright_Click(object sender, System.EventArgs e)
        {
            //Increment Brightness and Update Text
            if( MyController != null ) 
            {
                int newValue = Convert.ToInt32(textValueBright.TextDatabaseKey);
                if (newValue >= MyController.maxBright)
                {
                    newValue = MyController.maxBright;
                    MyController.adjustBright = newValue;
                    textValueBright.TextDatabaseKey = string.Format("{0}", newValue);
                    buttonUpBright.Enabled = false;
                    return;
                }
                else if (newValue == MyController.minBright)
                {
                    buttonDownBright.Enabled = true;
                }
                newValue += 1;
                MyController.adjustBright = newValue;
                textValueBright.TextDatabaseKey = string.Format("{0}", newValue);
                if (newValue == MyController.maxBright)
                {
                    buttonUpBright.Enabled = false;
                }
                modifyDirtyFlag();
            }
        }

        /// <summary>
        /// Same stepping rules as the red decrement, applied to the brightness field and the
        /// brightness limits.
        /// </summary>
        private void buttonDownBright_Click(object sender, System.EventArgs e)
        {
            //Decrement Brightness and Update Text
            if( MyController != null ) 
            {
                int newValue = Convert.ToInt32(textValueBright.TextDatabaseKey);
                if (newValue <= MyController.minBright)
                {
                    newValue = MyController.minBright;
                    MyController.adjustBright = newValue;
                    textValueBright.TextDatabaseKey = string.Format("{0}", newValue);
                    buttonDownBright.Enabled = false;
                    return;
                }
                else if (newValue == MyController.maxBright)
                {
                    buttonUpBright.Enabled = true;
                }
                newValue -= 1;
                MyController.adjustBright = newValue;
                textValueBright.TextDatabaseKey = string.Format("{0}", newValue);
                if (newValue == MyController.minBright)
                {
                    buttonDownBright.Enabled = false;
                }
                modifyDirtyFlag();
            }
        }

        /// <summary>
        /// Same stepping rules as the red increment, applied to the contrast field and
        /// adjustContrast, minContrast and maxContrast.
        /// </summary>
        private void buttonUpContrast_Click(object sender, System.EventArgs e)
        {
            //Increment Contrast and Update Text
            if( MyController != null ) 
            {
                int newValue = Convert.ToInt32(textValueContrast.TextDatabaseKey);
                if (newValue >= MyController.maxContrast)
                {
                    newValue = MyController.maxContrast;
                    MyController.adjustContrast = newValue;
                    textValueContrast.TextDatabaseKey = string.Format("{0}", newValue);
                    buttonUpContrast.Enabled = false;
                    return;
                }
                else if (newValue == MyController.minContrast)
                {
                    buttonDownContrast.Enabled = true;
                }
                newValue += 1;
                MyController.adjustContrast = newValue;
                textValueContrast.TextDatabaseKey = string.Format("{0}", newValue);
                if (newValue == MyController.maxContrast)
                {
                    buttonUpContrast.Enabled = false;
                }
                modifyDirtyFlag();
            }
        }

        /// <summary>
        /// Same stepping rules as the red decrement, applied to the contrast field and the contrast
        /// limits.
        /// </summary>
        private void buttonDownContrast_Click(object sender, System.EventArgs e)
        {
            //Decrement Contrast and Update Text
            if( MyController != null ) 
            {
                int newValue = Convert.ToInt32(textValueContrast.TextDatabaseKey);
                if (newValue <= MyController.minContrast)
                {
                    newValue = MyController.minContrast;
                    MyController.adjustContrast = newValue;
                    textValueContrast.TextDatabaseKey = string.Format("{0}", newValue);
                    buttonDownContrast.Enabled = false;
                    return;
                }
                else if (newValue == MyController.maxContrast)
                {
                    buttonUpContrast.Enabled = true;
                }
                newValue -= 1;
                MyController.adjustContrast = newValue;
                textValueContrast.TextDatabaseKey = string.Format("{0}", newValue);
                if (newValue == MyController.minContrast)
                {
                    buttonDownContrast.Enabled = false;
                }
                modifyDirtyFlag();
            }
        }

        /// <summary>
        /// Sets all five settings to the controller's defaults and enables both stepper buttons for
        /// each. The defaults are not compared against the limits.
        /// </summary>
        private void buttonReset_Click(object sender, System.EventArgs e)
        {
            //Reset all values to their defaults and Update Text
            if( MyController != null ) 
            {
                MyController.adjustRed = MyController.defRed;
                textValueRed.TextDatabaseKey = string.Format("{0}", MyController.defRed);
                // If a default equals a limit, the button toward that limit stays enabled until
                // pressed. That press takes the clamp path in its handler, which disables it. For
                // example, with defRed 10 and maxRed 10, one press of Up leaves red at 10 and
                // disables the button.
                buttonUpRed.Enabled = true;
                buttonDownRed.Enabled = true;
                MyController.adjustGreen = MyController.defGreen;
                textValueGreen.TextDatabaseKey = string.Format("{0}", MyController.defGreen);
                buttonUpGreen.Enabled = true;
                buttonDownGreen.Enabled = true;
                MyController.adjustBlue = MyController.defBlue;
                textValueBlue.TextDatabaseKey = string.Format("{0}", MyController.defBlue);
                buttonUpBlue.Enabled = true;
                buttonDownBlue.Enabled = true;
                MyController.adjustBright = MyController.defBright;
                textValueBright.TextDatabaseKey = string.Format("{0}", MyController.defBright);
                buttonUpBright.Enabled = true;
                buttonDownBright.Enabled = true;
                MyController.adjustContrast = MyController.defContrast;
                textValueContrast.TextDatabaseKey = string.Format("{0}", MyController.defContrast);
                buttonUpContrast.Enabled = true;
                buttonDownContrast.Enabled = true;
                // A reset counts as a change even when every value already matched its default.
                modifyDirtyFlag();
            }
        }

        /// <summary>
        /// Sets ChangesMade on the controller when one is present. Nothing in this class sets it
        /// back to false.
        /// </summary>
        private void modifyDirtyFlag()
        {
            if( MyController != null ) 
            {
                MyController.ChangesMade = true;
            }
        }

        /// <summary>
        /// DummyController
        /// </summary>
        public class DummyController : KioskFormController, FormSetupPrinterColorAdjust.IController
        {
            /// <summary>
            /// The stub passes a null navigator to the base controller; MyController only creates
            /// it in debug mode.
            /// </summary>
            public DummyController(Navigator navigator) : base (navigator)
            {
            }
            /// <summary>
            /// Entering the form does nothing in the stub.
            /// </summary>
            public void EnteringForm()
            {
            }

            /// <summary>
            /// Every default, limit and current value of the stub is 0. After activation all ten
            /// stepper buttons therefore start disabled, since 0 is neither below a maximum of 0
            /// nor above a minimum of 0.
            /// </summary>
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

            /// <summary>
            /// Setters discard the value and getters keep returning 0, so stepping in debug mode
            /// never changes what the stub reports; only the text field shows the result.
            /// </summary>
            public int adjustRed
            {
                get
                {
                    return 0;
                }
                set
                {
                }
            }

            public int adjustGreen
            {
                get
                {
                    return 0;
                }
                set
                {
                }
            }

            public int adjustBlue
            {
                get
                {
                    return 0;
                }
                set
                {
                }
            }

            public int adjustBright
            {
                get
                {
                    return 0;
                }
                set
                {
                }
            }

            public int adjustContrast
            {
                get
                {
                    return 0;
                }
                set
                {
                }
            }

            /// <summary>
            /// Loading and saving do nothing in the stub, so KioskViewActivated and HandleAction
            /// run without side effects on any stored settings.
            /// </summary>
            public void getData()
            {
            }

            public void setData()
            {
            }

            /// <summary>
            /// Always reports no changes and ignores writes, so PromptForVerify returns false while
            /// the stub is in use.
            /// </summary>
            public bool ChangesMade
            {
                get
                {
                    return false;
                }
                set
                {
                }
            }
        }
	}
}
