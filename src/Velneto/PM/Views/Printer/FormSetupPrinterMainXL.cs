/*
 * A kiosk setup screen for one printer. It shows the model title, serial number, enabled state,
 * ribbon and calibration details, and passes color adjust, test print, calibration, reset, sensor
 * calibration and the enable/disable toggle to a controller. The constructor reads navigator
 * attributes to decide which buttons start visible and keeps the printer model. KioskViewActivated
 * gives that model to the controller, calls EnteringForm, and then rebuilds every label and button
 * state from the controller's getters. Click handlers do nothing while no controller is attached.
 * Color adjust and the toggle are refused with a modal alert while the print queue is busy.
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

namespace Velneto.PM.Views.Printer
{
    public class FormSetupPrinterMainXL : SetupKioskFormBaseXL, IKioskViewTransition
    {
        #region Component Designer generated code

        private Container components = null;

        #endregion
        /// <summary>
        /// The cast uses `as`, so this is null both when no controller is set and when it has
        /// another type. Every handler and KioskViewActivated then silently does nothing.
        /// </summary>
        public FormSetupPrinterMain.IController MyController
        {
            get { return base.Controller as FormSetupPrinterMain.IController; }
        }

        #region constructor & dispose

        public FormSetupPrinterMainXL(ViewSettings viewSettings)
            : base(viewSettings)
        {

            // This call is required by the Windows Form Designer.
            InitializeComponent();

            ButtonPlatformVisible = true;

            // Clears the designer placeholder text "label" so nothing misleading shows before
            // KioskViewActivated fills the info labels.
            this.labelSetupInfo1.Text = "";
            this.labelSetupInfo2.Text = "";
            this.labelSetupInfo3.Text = "";
            this.labelSetupInfo4.Text = "";
            this.labelSetupInfo5.Text = "";
            _logger = new LoggingHelper("FormSetupPrinterMainXL");
            // Kept for the life of the form and pushed into the controller on every activation. A
            // missing attribute gives "", which makes the title key plain
            // "PrinterSetup.LabelPrinter".
            _printerModel = viewSettings.Navigator.GetAttribute("PrinterModel", "");
            // Sensor calibration is opt-in: it stays hidden unless ShowSensorCal equals "true" in
            // any letter case. A missing attribute returns "" and keeps it hidden.
            this.buttonSensorCalibration.Visible = false;
            string temp = viewSettings.Navigator.GetAttribute("ShowSensorCal", "");
            if (temp != null && (temp.ToLower().CompareTo("true") == 0))
            {
                this.buttonSensorCalibration.Visible = true;
            }
            // The two calibration buttons are opt-out, the reverse rule: only a value equal to
            // "false" in any case hides them. Empty, missing or any other value leaves them shown.
            string show = viewSettings.Navigator.GetAttribute("ShowCalibrationButtons", "");
            if (show != null && 0 < show.Length && show.ToLower().CompareTo("false") == 0)
            {
                this.buttonCalibration.Visible = false;
                this.buttonResetCalibration.Visible = false;
            }
        }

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

        #endregion
        #region Windows Forms designer generated code
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private LoggingHelper _logger;
        /// <summary>
        /// Model name from the navigator attribute "PrinterModel", set once in the constructor.
        /// </summary>
        private string _printerModel;
        private BorderPanel borderPanel;
        private ImageButtonWithLabel buttonColorAdjust;
        private ImageButtonWithLabel buttonTestPrint;
        private ImageButtonWithLabel buttonResetCalibration;
        private ImageButtonWithLabel buttonCalibration;
        private ImageButtonWithLabel buttonDisablePrinter;
        private ImageButtonWithLabel buttonSensorCalibration;
        private TransparentLabel labelSetupTitle0;
        private TransparentLabel labelSetupTitle1;
        private TransparentLabel labelSetupInfo1;
        private TransparentLabel labelSetupTitle2;
        private TransparentLabel labelSetupInfo2;
        private TransparentLabel labelSetupTitle3;
        private TransparentLabel labelSetupInfo3;
        private TransparentLabel labelSetupTitle4;
        private TransparentLabel labelSetupInfo4;
        private TransparentLabel labelSetupTitle5;
        private TransparentLabel labelSetupInfo5;

        /// <summary>
        /// Lays out six 220x174 buttons in two columns (x 225 and 531) and three rows (y 252, 463,
        /// 674), a 3-pixel divider at x 899, and title/info label pairs at x 994/1004 on a
        /// 1920x1080 client area. The SetChildIndex(…, 0) calls run in sequence, so each control
        /// moves in front of the previous one and labelSetupInfo5 ends frontmost.
        /// </summary>
        private void InitializeComponent()
        {
            this.borderPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.buttonColorAdjust = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.buttonTestPrint = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.buttonResetCalibration = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.buttonCalibration = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.buttonDisablePrinter = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.buttonSensorCalibration = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.labelSetupTitle0 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelSetupTitle1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelSetupInfo1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelSetupTitle2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelSetupInfo2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelSetupTitle3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelSetupInfo3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelSetupTitle4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelSetupInfo4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelSetupTitle5 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelSetupInfo5 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // borderPanel
            // 
            this.borderPanel.DatabaseKey = "Setup.VerticalLine";
            this.borderPanel.Location = new System.Drawing.Point(899, 252);
            this.borderPanel.Name = "borderPanel";
            this.borderPanel.Size = new System.Drawing.Size(3, 635);
            this.borderPanel.TabIndex = 2;
            // 
            // buttonColorAdjust
            // 
            this.buttonColorAdjust.ButtonSize = new System.Drawing.Size(128, 128);
            this.buttonColorAdjust.Checked = false;
            this.buttonColorAdjust.DatabaseKey = "Common.PrinterColorAdjust";
            this.buttonColorAdjust.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonColorAdjust.Hilighted = false;
            this.buttonColorAdjust.IdentifierForControl = null;
            this.buttonColorAdjust.Location = new System.Drawing.Point(225, 252);
            this.buttonColorAdjust.Name = "buttonColorAdjust";
            this.buttonColorAdjust.SecureLogging = false;
            this.buttonColorAdjust.Size = new System.Drawing.Size(220, 174);
            this.buttonColorAdjust.StaticContentControl = true;
            this.buttonColorAdjust.TabIndex = 25;
            this.buttonColorAdjust.Text = "buttonColorAdjust";
            this.buttonColorAdjust.TextAlignLocked = false;
            this.buttonColorAdjust.TextColorKey = "Form.SmallButtonLabel";
            this.buttonColorAdjust.TextDatabaseKey = "PrinterSetup.ButtonColorAdjust";
            this.buttonColorAdjust.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonColorAdjust.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonColorAdjust.TextMargin = 0;
            this.buttonColorAdjust.TextOpacity = 255;
            this.buttonColorAdjust.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonColorAdjust.TextUseParentText = false;
            this.buttonColorAdjust.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonColorAdjust.UseVisualStyleBackColor = true;
            this.buttonColorAdjust.Click += new System.EventHandler(this.buttonColorAdjust_Click);
            // 
            // buttonTestPrint
            // 
            this.buttonTestPrint.ButtonSize = new System.Drawing.Size(128, 128);
            this.buttonTestPrint.Checked = false;
            this.buttonTestPrint.DatabaseKey = "Common.MakeTestPrint";
            this.buttonTestPrint.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonTestPrint.Hilighted = false;
            this.buttonTestPrint.IdentifierForControl = null;
            this.buttonTestPrint.Location = new System.Drawing.Point(531, 252);
            this.buttonTestPrint.Name = "buttonTestPrint";
            this.buttonTestPrint.SecureLogging = false;
            this.buttonTestPrint.Size = new System.Drawing.Size(220, 174);
            this.buttonTestPrint.StaticContentControl = true;
            this.buttonTestPrint.TabIndex = 25;
            this.buttonTestPrint.Text = "buttonTestPrint";
            this.buttonTestPrint.TextAlignLocked = false;
            this.buttonTestPrint.TextColorKey = "Form.SmallButtonLabel";
            this.buttonTestPrint.TextDatabaseKey = "PrinterSetup.ButtonTestPrint";
            this.buttonTestPrint.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonTestPrint.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonTestPrint.TextMargin = 0;
            this.buttonTestPrint.TextOpacity = 255;
            this.buttonTestPrint.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonTestPrint.TextUseParentText = false;
            this.buttonTestPrint.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonTestPrint.UseVisualStyleBackColor = true;
            this.buttonTestPrint.Click += new System.EventHandler(this.buttonTestPrint_Click);
            // 
            // buttonResetCalibration
            // 
            this.buttonResetCalibration.ButtonSize = new System.Drawing.Size(128, 128);
            this.buttonResetCalibration.Checked = false;
            this.buttonResetCalibration.DatabaseKey = "Common.Reset6XXX";
            this.buttonResetCalibration.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonResetCalibration.Hilighted = false;
            this.buttonResetCalibration.IdentifierForControl = null;
            this.buttonResetCalibration.Location = new System.Drawing.Point(531, 463);
            this.buttonResetCalibration.Name = "buttonResetCalibration";
            this.buttonResetCalibration.SecureLogging = false;
            this.buttonResetCalibration.Size = new System.Drawing.Size(220, 174);
            this.buttonResetCalibration.StaticContentControl = true;
            this.buttonResetCalibration.TabIndex = 25;
            this.buttonResetCalibration.Text = "buttonResetCalibration";
            this.buttonResetCalibration.TextAlignLocked = false;
            this.buttonResetCalibration.TextColorKey = "Form.SmallButtonLabel";
            this.buttonResetCalibration.TextDatabaseKey = "PrinterSetup.ButtonResetCalibration";
            this.buttonResetCalibration.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonResetCalibration.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonResetCalibration.TextMargin = 0;
            this.buttonResetCalibration.TextOpacity = 255;
            this.buttonResetCalibration.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonResetCalibration.TextUseParentText = false;
            this.buttonResetCalibration.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonResetCalibration.UseVisualStyleBackColor = true;
            this.buttonResetCalibration.Click += new System.EventHandler(this.buttonResetCalibration_Click);
            // 
            // buttonCalibration
            // 
            this.buttonCalibration.ButtonSize = new System.Drawing.Size(128, 128);
            this.buttonCalibration.Checked = false;
            this.buttonCalibration.DatabaseKey = "Common.Calibrate6XXX";
            this.buttonCalibration.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonCalibration.Hilighted = false;
            this.buttonCalibration.IdentifierForControl = null;
            this.buttonCalibration.Location = new System.Drawing.Point(225, 463);
            this.buttonCalibration.Name = "buttonCalibration";
            this.buttonCalibration.SecureLogging = false;
            this.buttonCalibration.Size = new System.Drawing.Size(220, 174);
            this.buttonCalibration.StaticContentControl = true;
            this.buttonCalibration.TabIndex = 25;
            this.buttonCalibration.Text = "buttonCalibration";
            this.buttonCalibration.TextAlignLocked = false;
            this.buttonCalibration.TextColorKey = "Form.SmallButtonLabel";
            this.buttonCalibration.TextDatabaseKey = "PrinterSetup.ButtonCalibratePrint";
            this.buttonCalibration.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonCalibration.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonCalibration.TextMargin = 0;
            this.buttonCalibration.TextOpacity = 255;
            this.buttonCalibration.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonCalibration.TextUseParentText = false;
            this.buttonCalibration.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonCalibration.UseVisualStyleBackColor = true;
            this.buttonCalibration.Click += new System.EventHandler(this.buttonCalibration_Click);
            // 
            // buttonDisablePrinter
            // 
            this.buttonDisablePrinter.ButtonSize = new System.Drawing.Size(128, 128);
            this.buttonDisablePrinter.Checked = false;
            this.buttonDisablePrinter.DatabaseKey = "FormSetup6800Main.Disable6800";
            this.buttonDisablePrinter.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonDisablePrinter.Hilighted = false;
            this.buttonDisablePrinter.IdentifierForControl = null;
            this.buttonDisablePrinter.Location = new System.Drawing.Point(225, 674);
            this.buttonDisablePrinter.Name = "buttonDisablePrinter";
            this.buttonDisablePrinter.SecureLogging = false;
            this.buttonDisablePrinter.Size = new System.Drawing.Size(220, 174);
            this.buttonDisablePrinter.StaticContentControl = true;
            this.buttonDisablePrinter.TabIndex = 25;
            this.buttonDisablePrinter.Text = "buttonDisablePrinter";
            this.buttonDisablePrinter.TextAlignLocked = false;
            this.buttonDisablePrinter.TextColorKey = "Form.SmallButtonLabel";
            this.buttonDisablePrinter.TextDatabaseKey = "PrinterSetup.ButtonDisablePrinter";
            this.buttonDisablePrinter.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonDisablePrinter.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonDisablePrinter.TextMargin = 0;
            this.buttonDisablePrinter.TextOpacity = 255;
            this.buttonDisablePrinter.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonDisablePrinter.TextUseParentText = false;
            this.buttonDisablePrinter.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonDisablePrinter.UseVisualStyleBackColor = true;
            this.buttonDisablePrinter.Click += new System.EventHandler(this.buttonDisablePrinter_Click);
            // 
            // buttonSensorCalibration
            // 
            this.buttonSensorCalibration.ButtonSize = new System.Drawing.Size(128, 128);
            this.buttonSensorCalibration.Checked = false;
            this.buttonSensorCalibration.DatabaseKey = "Common.CalibrateSensor8XXX";
            this.buttonSensorCalibration.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonSensorCalibration.Hilighted = false;
            this.buttonSensorCalibration.IdentifierForControl = null;
            this.buttonSensorCalibration.Location = new System.Drawing.Point(531, 674);
            this.buttonSensorCalibration.Name = "buttonSensorCalibration";
            this.buttonSensorCalibration.SecureLogging = false;
            this.buttonSensorCalibration.Size = new System.Drawing.Size(220, 174);
            this.buttonSensorCalibration.StaticContentControl = true;
            this.buttonSensorCalibration.TabIndex = 25;
            this.buttonSensorCalibration.Text = "buttonSensorCalibration";
            this.buttonSensorCalibration.TextAlignLocked = false;
            this.buttonSensorCalibration.TextColorKey = "Form.SmallButtonLabel";
            this.buttonSensorCalibration.TextDatabaseKey = "PrinterSetup.ButtonSensorCalibrate";
            this.buttonSensorCalibration.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonSensorCalibration.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonSensorCalibration.TextMargin = 0;
            this.buttonSensorCalibration.TextOpacity = 255;
            this.buttonSensorCalibration.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonSensorCalibration.TextUseParentText = false;
            this.buttonSensorCalibration.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonSensorCalibration.UseVisualStyleBackColor = true;
            this.buttonSensorCalibration.Click += new System.EventHandler(this.buttonSensorCalibration_Click);
            // 
            // labelSetupTitle0
            // 
            this.labelSetupTitle0.DatabaseKey = "PrinterSetup.LabelPrinter";
            this.labelSetupTitle0.Font = new System.Drawing.Font("Arial", 10F);
            this.labelSetupTitle0.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.labelSetupTitle0.ForeColor = System.Drawing.Color.White;
            this.labelSetupTitle0.IdentifierForControl = null;
            this.labelSetupTitle0.Location = new System.Drawing.Point(994, 252);
            this.labelSetupTitle0.Name = "labelSetupTitle0";
            this.labelSetupTitle0.Size = new System.Drawing.Size(437, 44);
            this.labelSetupTitle0.StaticContentControl = true;
            this.labelSetupTitle0.TabIndex = 13;
            this.labelSetupTitle0.Text = "Printer-X";
            this.labelSetupTitle0.TextAlignLocked = false;
            this.labelSetupTitle0.TextColorKey = null;
            this.labelSetupTitle0.TextDatabaseKey = "PrinterSetup.LabelPrinter";
            this.labelSetupTitle0.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.labelSetupTitle0.TextMargin = 0;
            this.labelSetupTitle0.TextOpacity = 255;
            this.labelSetupTitle0.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelSetupTitle0.TextUseParentText = true;
            this.labelSetupTitle0.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelSetupTitle1
            // 
            this.labelSetupTitle1.DatabaseKey = "PrinterSetup.LabelSerialNumber";
            this.labelSetupTitle1.Font = new System.Drawing.Font("Arial", 10F);
            this.labelSetupTitle1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.labelSetupTitle1.ForeColor = System.Drawing.Color.White;
            this.labelSetupTitle1.IdentifierForControl = null;
            this.labelSetupTitle1.Location = new System.Drawing.Point(994, 322);
            this.labelSetupTitle1.Name = "labelSetupTitle1";
            this.labelSetupTitle1.Size = new System.Drawing.Size(437, 28);
            this.labelSetupTitle1.StaticContentControl = true;
            this.labelSetupTitle1.TabIndex = 14;
            this.labelSetupTitle1.Text = "SerialNumber";
            this.labelSetupTitle1.TextAlignLocked = false;
            this.labelSetupTitle1.TextColorKey = null;
            this.labelSetupTitle1.TextDatabaseKey = "PrinterSetup.LabelSerialNumber";
            this.labelSetupTitle1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.labelSetupTitle1.TextMargin = 0;
            this.labelSetupTitle1.TextOpacity = 255;
            this.labelSetupTitle1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelSetupTitle1.TextUseParentText = true;
            this.labelSetupTitle1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelSetupInfo1
            // 
            this.labelSetupInfo1.DatabaseKey = "";
            this.labelSetupInfo1.Font = new System.Drawing.Font("Arial", 10F);
            this.labelSetupInfo1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.labelSetupInfo1.ForeColor = System.Drawing.Color.White;
            this.labelSetupInfo1.IdentifierForControl = null;
            this.labelSetupInfo1.Location = new System.Drawing.Point(1004, 360);
            this.labelSetupInfo1.Name = "labelSetupInfo1";
            this.labelSetupInfo1.Size = new System.Drawing.Size(427, 28);
            this.labelSetupInfo1.StaticContentControl = true;
            this.labelSetupInfo1.TabIndex = 15;
            this.labelSetupInfo1.Text = "label";
            this.labelSetupInfo1.TextAlignLocked = false;
            this.labelSetupInfo1.TextColorKey = null;
            this.labelSetupInfo1.TextDatabaseKey = "";
            this.labelSetupInfo1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.labelSetupInfo1.TextMargin = 0;
            this.labelSetupInfo1.TextOpacity = 255;
            this.labelSetupInfo1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelSetupInfo1.TextUseParentText = true;
            this.labelSetupInfo1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelSetupTitle2
            // 
            this.labelSetupTitle2.DatabaseKey = "PrinterSetup.LabelPrinterStatus";
            this.labelSetupTitle2.Font = new System.Drawing.Font("Arial", 10F);
            this.labelSetupTitle2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.labelSetupTitle2.ForeColor = System.Drawing.Color.White;
            this.labelSetupTitle2.IdentifierForControl = null;
            this.labelSetupTitle2.Location = new System.Drawing.Point(994, 396);
            this.labelSetupTitle2.Name = "labelSetupTitle2";
            this.labelSetupTitle2.Size = new System.Drawing.Size(437, 42);
            this.labelSetupTitle2.StaticContentControl = true;
            this.labelSetupTitle2.TabIndex = 16;
            this.labelSetupTitle2.Text = "PrinterStatus";
            this.labelSetupTitle2.TextAlignLocked = false;
            this.labelSetupTitle2.TextColorKey = null;
            this.labelSetupTitle2.TextDatabaseKey = "PrinterSetup.LabelPrinterStatus";
            this.labelSetupTitle2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.labelSetupTitle2.TextMargin = 0;
            this.labelSetupTitle2.TextOpacity = 255;
            this.labelSetupTitle2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelSetupTitle2.TextUseParentText = true;
            this.labelSetupTitle2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelSetupInfo2
            // 
            this.labelSetupInfo2.DatabaseKey = "";
            this.labelSetupInfo2.Font = new System.Drawing.Font("Arial", 10F);
            this.labelSetupInfo2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.labelSetupInfo2.ForeColor = System.Drawing.Color.White;
            this.labelSetupInfo2.IdentifierForControl = null;
            this.labelSetupInfo2.Location = new System.Drawing.Point(1004, 445);
            this.labelSetupInfo2.Name = "labelSetupInfo2";
            this.labelSetupInfo2.Size = new System.Drawing.Size(427, 67);
            this.labelSetupInfo2.StaticContentControl = true;
            this.labelSetupInfo2.TabIndex = 17;
            this.labelSetupInfo2.Text = "label";
            this.labelSetupInfo2.TextAlignLocked = false;
            this.labelSetupInfo2.TextColorKey = null;
            this.labelSetupInfo2.TextDatabaseKey = "";
            this.labelSetupInfo2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.labelSetupInfo2.TextMargin = 0;
            this.labelSetupInfo2.TextOpacity = 255;
            this.labelSetupInfo2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelSetupInfo2.TextUseParentText = true;
            this.labelSetupInfo2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelSetupTitle3
            // 
            this.labelSetupTitle3.DatabaseKey = "PrinterSetup.LabelRibbonStatus";
            this.labelSetupTitle3.Font = new System.Drawing.Font("Arial", 10F);
            this.labelSetupTitle3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.labelSetupTitle3.ForeColor = System.Drawing.Color.White;
            this.labelSetupTitle3.IdentifierForControl = null;
            this.labelSetupTitle3.Location = new System.Drawing.Point(994, 520);
            this.labelSetupTitle3.Name = "labelSetupTitle3";
            this.labelSetupTitle3.Size = new System.Drawing.Size(437, 28);
            this.labelSetupTitle3.StaticContentControl = true;
            this.labelSetupTitle3.TabIndex = 18;
            this.labelSetupTitle3.Text = "RibbonStatus";
            this.labelSetupTitle3.TextAlignLocked = false;
            this.labelSetupTitle3.TextColorKey = null;
            this.labelSetupTitle3.TextDatabaseKey = "PrinterSetup.LabelRibbonStatus";
            this.labelSetupTitle3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.labelSetupTitle3.TextMargin = 0;
            this.labelSetupTitle3.TextOpacity = 255;
            this.labelSetupTitle3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelSetupTitle3.TextUseParentText = true;
            this.labelSetupTitle3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelSetupInfo3
            // 
            this.labelSetupInfo3.DatabaseKey = "";
            this.labelSetupInfo3.Font = new System.Drawing.Font("Arial", 10F);
            this.labelSetupInfo3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.labelSetupInfo3.ForeColor = System.Drawing.Color.White;
            this.labelSetupInfo3.IdentifierForControl = null;
            this.labelSetupInfo3.Location = new System.Drawing.Point(1004, 560);
            this.labelSetupInfo3.Name = "labelSetupInfo3";
            this.labelSetupInfo3.Size = new System.Drawing.Size(427, 88);
            this.labelSetupInfo3.StaticContentControl = true;
            this.labelSetupInfo3.TabIndex = 19;
            this.labelSetupInfo3.Text = "label";
            this.labelSetupInfo3.TextAlignLocked = false;
            this.labelSetupInfo3.TextColorKey = null;
            this.labelSetupInfo3.TextDatabaseKey = "";
            this.labelSetupInfo3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.labelSetupInfo3.TextMargin = 0;
            this.labelSetupInfo3.TextOpacity = 255;
            this.labelSetupInfo3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelSetupInfo3.TextUseParentText = true;
            this.labelSetupInfo3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelSetupTitle4
            // 
            this.labelSetupTitle4.DatabaseKey = "PrinterSetup.LabelCalTime";
            this.labelSetupTitle4.Font = new System.Drawing.Font("Arial", 10F);
            this.labelSetupTitle4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.labelSetupTitle4.ForeColor = System.Drawing.Color.White;
            this.labelSetupTitle4.IdentifierForControl = null;
            this.labelSetupTitle4.Location = new System.Drawing.Point(994, 656);
            this.labelSetupTitle4.Name = "labelSetupTitle4";
            this.labelSetupTitle4.Size = new System.Drawing.Size(437, 42);
            this.labelSetupTitle4.StaticContentControl = true;
            this.labelSetupTitle4.TabIndex = 20;
            this.labelSetupTitle4.Text = "CalibrationTime";
            this.labelSetupTitle4.TextAlignLocked = false;
            this.labelSetupTitle4.TextColorKey = null;
            this.labelSetupTitle4.TextDatabaseKey = "PrinterSetup.LabelCalTime";
            this.labelSetupTitle4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.labelSetupTitle4.TextMargin = 0;
            this.labelSetupTitle4.TextOpacity = 255;
            this.labelSetupTitle4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelSetupTitle4.TextUseParentText = true;
            this.labelSetupTitle4.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelSetupInfo4
            // 
            this.labelSetupInfo4.DatabaseKey = "";
            this.labelSetupInfo4.Font = new System.Drawing.Font("Arial", 10F);
            this.labelSetupInfo4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.labelSetupInfo4.ForeColor = System.Drawing.Color.White;
            this.labelSetupInfo4.IdentifierForControl = null;
            this.labelSetupInfo4.Location = new System.Drawing.Point(1004, 694);
            this.labelSetupInfo4.Name = "labelSetupInfo4";
            this.labelSetupInfo4.Size = new System.Drawing.Size(427, 72);
            this.labelSetupInfo4.StaticContentControl = true;
            this.labelSetupInfo4.TabIndex = 21;
            this.labelSetupInfo4.Text = "label";
            this.labelSetupInfo4.TextAlignLocked = false;
            this.labelSetupInfo4.TextColorKey = null;
            this.labelSetupInfo4.TextDatabaseKey = "";
            this.labelSetupInfo4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.labelSetupInfo4.TextMargin = 0;
            this.labelSetupInfo4.TextOpacity = 255;
            this.labelSetupInfo4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelSetupInfo4.TextUseParentText = true;
            this.labelSetupInfo4.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelSetupTitle5
            // 
            this.labelSetupTitle5.DatabaseKey = "PrinterSetup.LabelCalState";
            this.labelSetupTitle5.Font = new System.Drawing.Font("Arial", 10F);
            this.labelSetupTitle5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.labelSetupTitle5.ForeColor = System.Drawing.Color.White;
            this.labelSetupTitle5.IdentifierForControl = null;
            this.labelSetupTitle5.Location = new System.Drawing.Point(994, 782);
            this.labelSetupTitle5.Name = "labelSetupTitle5";
            this.labelSetupTitle5.Size = new System.Drawing.Size(437, 28);
            this.labelSetupTitle5.StaticContentControl = true;
            this.labelSetupTitle5.TabIndex = 22;
            this.labelSetupTitle5.Text = "CalibrationState";
            this.labelSetupTitle5.TextAlignLocked = false;
            this.labelSetupTitle5.TextColorKey = null;
            this.labelSetupTitle5.TextDatabaseKey = "PrinterSetup.LabelCalState";
            this.labelSetupTitle5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.labelSetupTitle5.TextMargin = 0;
            this.labelSetupTitle5.TextOpacity = 255;
            this.labelSetupTitle5.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelSetupTitle5.TextUseParentText = true;
            this.labelSetupTitle5.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelSetupInfo5
            // 
            this.labelSetupInfo5.DatabaseKey = "";
            this.labelSetupInfo5.Font = new System.Drawing.Font("Arial", 10F);
            this.labelSetupInfo5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.labelSetupInfo5.ForeColor = System.Drawing.Color.White;
            this.labelSetupInfo5.IdentifierForControl = null;
            this.labelSetupInfo5.Location = new System.Drawing.Point(1004, 820);
            this.labelSetupInfo5.Name = "labelSetupInfo5";
            this.labelSetupInfo5.Size = new System.Drawing.Size(427, 72);
            this.labelSetupInfo5.StaticContentControl = true;
            this.labelSetupInfo5.TabIndex = 23;
            this.labelSetupInfo5.Text = "label";
            this.labelSetupInfo5.TextAlignLocked = false;
            this.labelSetupInfo5.TextColorKey = null;
            this.labelSetupInfo5.TextDatabaseKey = "";
            this.labelSetupInfo5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.labelSetupInfo5.TextMargin = 0;
            this.labelSetupInfo5.TextOpacity = 255;
            this.labelSetupInfo5.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelSetupInfo5.TextUseParentText = true;
            this.labelSetupInfo5.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormSetupPrinterMainXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.labelSetupInfo5);
            this.Controls.Add(this.labelSetupTitle5);
            this.Controls.Add(this.labelSetupInfo4);
            this.Controls.Add(this.labelSetupTitle4);
            this.Controls.Add(this.labelSetupInfo3);
            this.Controls.Add(this.labelSetupTitle3);
            this.Controls.Add(this.labelSetupInfo2);
            this.Controls.Add(this.labelSetupTitle2);
            this.Controls.Add(this.labelSetupInfo1);
            this.Controls.Add(this.labelSetupTitle1);
            this.Controls.Add(this.labelSetupTitle0);
            this.Controls.Add(this.buttonSensorCalibration);
            this.Controls.Add(this.buttonDisablePrinter);
            this.Controls.Add(this.buttonCalibration);
            this.Controls.Add(this.buttonResetCalibration);
            this.Controls.Add(this.buttonTestPrint);
            this.Controls.Add(this.buttonColorAdjust);
            this.Controls.Add(this.borderPanel);
            this.MessageTextKey = "PrinterSetup.FormMain";
            this.Name = "FormSetupPrinterMainXL";
            this.ShowInTaskbar = false;
            this.Text = "FormSetupPrinterMainXL";
            this.Controls.SetChildIndex(this.borderPanel, 0);
            this.Controls.SetChildIndex(this.buttonColorAdjust, 0);
            this.Controls.SetChildIndex(this.buttonTestPrint, 0);
            this.Controls.SetChildIndex(this.buttonResetCalibration, 0);
            this.Controls.SetChildIndex(this.buttonCalibration, 0);
            this.Controls.SetChildIndex(this.buttonDisablePrinter, 0);
            this.Controls.SetChildIndex(this.buttonSensorCalibration, 0);
            this.Controls.SetChildIndex(this.labelSetupTitle0, 0);
            this.Controls.SetChildIndex(this.labelSetupTitle1, 0);
            this.Controls.SetChildIndex(this.labelSetupInfo1, 0);
            this.Controls.SetChildIndex(this.labelSetupTitle2, 0);
            this.Controls.SetChildIndex(this.labelSetupInfo2, 0);
            this.Controls.SetChildIndex(this.labelSetupTitle3, 0);
            this.Controls.SetChildIndex(this.labelSetupInfo3, 0);
            this.Controls.SetChildIndex(this.labelSetupTitle4, 0);
            this.Controls.SetChildIndex(this.labelSetupInfo4, 0);
            this.Controls.SetChildIndex(this.labelSetupTitle5, 0);
            this.Controls.SetChildIndex(this.labelSetupInfo5, 0);
            this.ResumeLayout(false);
        }
        #endregion


        public void KioskViewActivated()
        {
            if (MyController != null)
            {
                // Update printer name and serial number after functions like color adjust, calibration etc
                MyController.PrinterModel = _printerModel;
                // The model is assigned before EnteringForm, and every getter below is read only
                // after both calls.
                MyController.EnteringForm();

                // Visibility cases: healthy-only and enabled hides the button; healthy-only and
                // disabled shows it, so it can re-enable the printer; not healthy-only always
                // shows it.
                if (MyController.isOnlyHealthy())
                {//this lets us hide the button - the intention is that this is accessed from the error recovery screen and that 
                    //screen is the appropriate place to disable the printer.
                    if (MyController.getPrinterEnabled())
                    {
                        this.buttonDisablePrinter.Hide();
                    }
                    else
                    {
                        this.buttonDisablePrinter.Show();
                    }
                }
                else
                {
                    this.buttonDisablePrinter.Show();
                }
                // While disabled, the four print-related buttons are greyed out and the toggle
                // switches to the enable text key. The sensor calibration button is never touched
                // here, so its state comes only from the constructor.
                if (MyController.getPrinterEnabled())
                {
                    this.buttonColorAdjust.Enabled = true;
                    this.buttonTestPrint.Enabled = true;
                    this.buttonResetCalibration.Enabled = true;
                    this.buttonCalibration.Enabled = true;
                    this.buttonDisablePrinter.TextDatabaseKey = "PrinterSetup.ButtonDisablePrinter";
                }
                else
                {
                    this.buttonColorAdjust.Enabled = false;
                    this.buttonTestPrint.Enabled = false;
                    this.buttonResetCalibration.Enabled = false;
                    this.buttonCalibration.Enabled = false;
                    this.buttonDisablePrinter.TextDatabaseKey = "PrinterSetup.ButtonEnablePrinter";
                }

                // The lookup key is built from the model, for example model "A" gives
                // "PrinterSetup.LabelPrinterA". The looked-up string is then used as a format
                // string, and ComponentNumber fills its {0}.
                string temp1 = "PrinterSetup.LabelPrinter" + MyController.PrinterModel;
                this.labelSetupTitle0.TextDatabaseKey = String.Format(MediaSupport.Instance.GetTextString(temp1), PrinterSetupSettings.Instance.ComponentNumber);

                this.labelSetupInfo1.TextDatabaseKey = MyController.getSerialNumber();
                if (MyController.getPrinterEnabled())
                {
                    this.labelSetupInfo2.TextDatabaseKey = MediaSupport.Instance.GetTextString("PrinterSetup.LabelPrinterEnable");
                }
                else
                {
                    this.labelSetupInfo2.TextDatabaseKey = MediaSupport.Instance.GetTextString("PrinterSetup.LabelPrinterDisable");
                }


                // Remaining ribbon and ribbon size are joined by a newline character, which is why
                // this label is taller (88 pixels).
                this.labelSetupInfo3.TextDatabaseKey = MyController.getRibbonRemain() + '\n' + MyController.getRibbonSize();

                // The state text appears in at most one place. With the default state type it is
                // appended under the time here; with success or unknown it is not shown at all;
                // any other type gets its own title/info pair below.
                if (MyController.getCalibrationStateType() == CalibrationState.Instance.CalStateDefault)
                {
                    this.labelSetupInfo4.TextDatabaseKey = MyController.getCalibrationTime() + '\n' + MyController.getCalibrationState();
                }
                else
                {
                    this.labelSetupInfo4.TextDatabaseKey = MyController.getCalibrationTime();
                }

                // Only state types other than success, default and unknown count as worth a
                // separate line, and the title label is shown or hidden together with its value.
                if (MyController.getCalibrationStateType() != CalibrationState.Instance.CalStateSuccess
                    && MyController.getCalibrationStateType() != CalibrationState.Instance.CalStateDefault
                    && MyController.getCalibrationStateType() != CalibrationState.Instance.CalStateUnknown)
                {
                    this.labelSetupTitle5.Show();
                    this.labelSetupInfo5.Show();
                    this.labelSetupInfo5.TextDatabaseKey = MyController.getCalibrationState();
                }
                else
                {
                    this.labelSetupTitle5.Hide();
                    this.labelSetupInfo5.Hide();
                }
            }
        }


        /// <summary>
        /// Checks for a busy queue before calling doColorAdjust. When the queue is busy, a modal
        /// alert with key PrinterSetup.MessageBusy blocks until OK and is disposed right after.
        /// </summary>
        private void buttonColorAdjust_Click(object sender, EventArgs e)
        {
            if (MyController != null)
            {
                _logger.LogInfo("Button Pressed in Form: {0} Button: {1}.", this.Name, this.buttonColorAdjust.Name);
                if (MyController.isPrintQueueBusy())
                {	// refuse
                    KioskMessageBoxXL messageBox = new KioskMessageBoxXL();
                    messageBox.TextColor = Color.White;
                    messageBox.LabelDatabaseKeys = "Common.OK";
                    messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                    messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    messageBox.MessageDatabaseKey = "PrinterSetup.MessageBusy";
                    messageBox.ShowDialog();
                    messageBox.Dispose();
                    messageBox = null;
                }
                else
                {
                    MyController.doColorAdjust();
                }
            }
        }

        /// <summary>
        /// Test print has no busy check and no label refresh, so the status labels change only on
        /// the next KioskViewActivated.
        /// </summary>
        private void buttonTestPrint_Click(object sender, EventArgs e)
        {
            if (MyController != null)
            {
                _logger.LogInfo("Button Pressed in Form: {0} Button: {1}.", this.Name, this.buttonTestPrint.Name);
                MyController.doTestPrint();
            }
        }

        /// <summary>
        /// Like test print, reset calibration forwards directly with no busy check or refresh.
        /// </summary>
        private void buttonResetCalibration_Click(object sender, EventArgs e)
        {
            if (MyController != null)
            {
                _logger.LogInfo("Button Pressed in Form: {0} Button: {1}.", this.Name, this.buttonResetCalibration.Name);
                MyController.doResetCalibration();
            }
        }

        private void buttonCalibration_Click(object sender, EventArgs e)
        {
            if (MyController != null)
            {
                _logger.LogInfo("Button Pressed in Form: {0} Button: {1}.", this.Name, this.buttonCalibration.Name);
                MyController.doCalibration();
            }
        }

        /// <summary>
        /// The enable/disable toggle: the controller's doDisablePrinter result decides between
        /// refreshing the buttons and showing a failure alert.
        /// </summary>
        private void buttonDisablePrinter_Click(object sender, EventArgs e)
        {
            if (MyController != null)
            {
                _logger.LogInfo("Button Pressed in Form: {0} Button: {1}.", this.Name, this.buttonDisablePrinter.Name);
                if (MyController.isPrintQueueBusy())
                {	// refuse
                    KioskMessageBoxXL messageBox = new KioskMessageBoxXL();
                    messageBox.TextColor = Color.White;
                    messageBox.LabelDatabaseKeys = "Common.OK";
                    messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                    messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    messageBox.MessageDatabaseKey = "PrinterSetup.MessageBusy";
                    messageBox.ShowDialog();
                    messageBox.Dispose();
                    messageBox = null;
                }
                else
                {
                    // On true, the new enabled state is read back and the button states are
                    // redone. On false, the alert with key PrinterSetup.MessageEnableFail shows
                    // and nothing on screen changes.
                    if (MyController.doDisablePrinter())
                    {
                        if (MyController.getPrinterEnabled())
                        {
                            this.buttonColorAdjust.Enabled = true;
                            this.buttonTestPrint.Enabled = true;
                            this.buttonResetCalibration.Enabled = true;
                            this.buttonCalibration.Enabled = true;
                            this.buttonDisablePrinter.TextDatabaseKey = "PrinterSetup.ButtonDisablePrinter";
                            // Unlike activation, visibility is only recomputed after enabling.
                            // Example: healthy-only with a disabled printer, the user presses the
                            // toggle, the printer becomes enabled and the button hides. After
                            // disabling, the button keeps its current visibility.
                            if (MyController.isOnlyHealthy())
                            {
                                this.buttonDisablePrinter.Hide();
                            }
                            else
                            {
                                this.buttonDisablePrinter.Show();
                            }
                        }
                        else
                        {
                            this.buttonColorAdjust.Enabled = false;
                            this.buttonTestPrint.Enabled = false;
                            this.buttonResetCalibration.Enabled = false;
                            this.buttonCalibration.Enabled = false;
                            this.buttonDisablePrinter.TextDatabaseKey = "PrinterSetup.ButtonEnablePrinter";
                        }
                        // Only the enabled-state label is refreshed here. Serial, ribbon and
                        // calibration labels keep their values until the next activation.
                        if (MyController.getPrinterEnabled())
                        {
                            this.labelSetupInfo2.TextDatabaseKey = MediaSupport.Instance.GetTextString("PrinterSetup.LabelPrinterEnable");
                        }
                        else
                        {
                            this.labelSetupInfo2.TextDatabaseKey = MediaSupport.Instance.GetTextString("PrinterSetup.LabelPrinterDisable");
                        }
                    }
                    else
                    {
                        KioskMessageBoxXL messageBox = new KioskMessageBoxXL();
                        messageBox.TextColor = Color.White;
                        messageBox.LabelDatabaseKeys = "Common.OK";
                        messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                        messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                        messageBox.MessageDatabaseKey = "PrinterSetup.MessageEnableFail";
                        messageBox.ShowDialog();
                        messageBox.Dispose();
                        messageBox = null;
                    }
                }
            }
        }

        /// <summary>
        /// Reachable only when the constructor made the button visible through ShowSensorCal.
        /// </summary>
        private void buttonSensorCalibration_Click(object sender, EventArgs e)
        {
            if (MyController != null)
            {
                _logger.LogInfo("Button Pressed in Form: {0} Button: {1}.", this.Name, this.buttonSensorCalibration.Name);
                MyController.doSensorCalibration();
            }
        }
    }
}
