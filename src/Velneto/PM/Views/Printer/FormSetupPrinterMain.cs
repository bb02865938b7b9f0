/*
 * Runs a kiosk printer setup screen, with action buttons down the left and printer status rows on
 * the right. The form holds no printer logic: every action and every status value goes through the
 * controller, seen as the nested IController, and each entry point does nothing when no such
 * controller is attached. The constructor stores the printer model from the navigator attributes.
 * On activation the form hands that model to the controller, calls EnteringForm, and then fills
 * the status rows and sets which buttons are shown or enabled. The color adjust and disable
 * handlers first check the print queue and show an alert dialog instead of acting while it is
 * busy.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Printer
{
  public class FormSetupPrinterMain : GUIComponents.SetupKioskFormBase, IKioskViewTransition
  {     
    #region Designer fields
    private System.ComponentModel.Container components;
    private BorderPanel panelMain;
    private BorderPanel borderPanel;
    private ImageButton buttonColorAdjust;
    private ImageButton buttonTestPrint;
    private ImageButton buttonResetCalibration;
    private ImageButton buttonCalibration;
    private ImageButton buttonDisablePrinter;
    private TransparentLabel labelColorAdjust;
    private TransparentLabel labelTestPrint;
    private TransparentLabel labelResetCalibration;
    private TransparentLabel labelCalibration;
    private TransparentLabel labelDisablePrinter;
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
    #endregion

    /// <summary>
    /// Records each button press with the form name and the button name.
    /// </summary>
    private LoggingHelper _logger;

    public FormSetupPrinterMain(ViewSettings viewSettings)
      : base(viewSettings)
    {
      InitializeComponent();

      ButtonPlatformVisible = false;

      // Clears the designer placeholder text so the status rows stay blank until
      // KioskViewActivated fills them.
      labelSetupInfo1.Text = "";
      labelSetupInfo2.Text = "";
      labelSetupInfo3.Text = "";
      labelSetupInfo4.Text = "";
      labelSetupInfo5.Text = "";

      _logger = new LoggingHelper("FormSetupPrinterMain");

      // Defaults to an empty string when the attribute is absent. The title key built on
      // activation then gets nothing appended.
      _printerModel = viewSettings.Navigator.GetAttribute("PrinterModel", "");
    }

    #region Private members
    /// <summary>
    /// The as-cast yields null when the attached controller does not implement IController. This is
    /// why every caller checks for null.
    /// </summary>
    private IController MyController
    {
      get { return Controller as IController; }
    }
    #endregion

    #region IController
    /// <summary>
    /// Contract the controller must fulfil for this form. doDisablePrinter reports success as a
    /// bool, and the form then re-reads getPrinterEnabled to learn the resulting state rather than
    /// assuming it.
    /// </summary>
    public interface IController
    {
      void EnteringForm();      
      void doColorAdjust();
      void doTestPrint();
      void doResetCalibration();
      void doCalibration();
      bool doDisablePrinter();
	  void doSensorCalibration();
      string getSerialNumber();
      bool getPrinterEnabled();
      string getRibbonRemain();
      string getRibbonSize();
      String getCalibrationStateType();
      String getCalibrationState();
      String getCalibrationTime();
      bool isPrintQueueBusy();
      bool isOnlyHealthy();
      string PrinterModel { get; set; }
    }
    #endregion

    #region Windows Form Designer generated code
    /// <summary>
    /// Designer layout with two 128-pixel button columns left of the divider and title/info label
    /// pairs right of it. Each SetChildIndex(x, 0) moves x to the front, so after the sequence
    /// panelMain sits behind every other control and labelSetupInfo5 is frontmost.
    /// </summary>
    private void InitializeComponent()
    {
      this.panelMain = new BorderPanel();
      this.borderPanel = new BorderPanel();
      this.buttonColorAdjust = new ImageButton();
      this.buttonTestPrint = new ImageButton();
      this.buttonResetCalibration = new ImageButton();
      this.buttonCalibration = new ImageButton();
      this.labelColorAdjust = new TransparentLabel();
      this.labelTestPrint = new TransparentLabel();
      this.labelResetCalibration = new TransparentLabel();
      this.labelCalibration = new TransparentLabel();
      this.buttonDisablePrinter = new ImageButton();
      this.labelDisablePrinter = new TransparentLabel();
      this.labelSetupTitle0 = new TransparentLabel();
      this.labelSetupTitle1 = new TransparentLabel();
      this.labelSetupInfo1 = new TransparentLabel();
      this.labelSetupTitle2 = new TransparentLabel();
      this.labelSetupInfo2 = new TransparentLabel();
      this.labelSetupTitle3 = new TransparentLabel();
      this.labelSetupInfo3 = new TransparentLabel();
      this.labelSetupTitle4 = new TransparentLabel();
      this.labelSetupInfo4 = new TransparentLabel();
      this.labelSetupTitle5 = new TransparentLabel();
      this.labelSetupInfo5 = new TransparentLabel();
      this.SuspendLayout();
      // 
      // panelMain
      // 
      this.panelMain.DatabaseKey = "Common.WidePlatform";
      this.panelMain.Location = new Point(5, 82);
      this.panelMain.Name = "panelMain";
      this.panelMain.Size = new Size(818, 677);
      this.panelMain.TabIndex = 1;
      // 
      // borderPanel
      // 
      this.borderPanel.DatabaseKey = "Setup.VerticalLine";
      this.borderPanel.Location = new Point(442, 102);
      this.borderPanel.Name = "borderPanel";
      this.borderPanel.Size = new Size(3, 635);
      this.borderPanel.TabIndex = 2;
      // 
      // buttonColorAdjust
      // 
      this.buttonColorAdjust.DatabaseKey = "Common.PrinterColorAdjust";
      this.buttonColorAdjust.FontCategory = TextCategory.ButtonText;
      this.buttonColorAdjust.Hilighted = false;
      this.buttonColorAdjust.Location = new Point(50, 98);
      this.buttonColorAdjust.Name = "buttonColorAdjust";
      this.buttonColorAdjust.Size = new Size(128, 128);
      this.buttonColorAdjust.TabIndex = 3;
      this.buttonColorAdjust.Text = "buttonColorAdjust";
      this.buttonColorAdjust.TextAlignLocked = false;
      this.buttonColorAdjust.TextColorKey = null;
      this.buttonColorAdjust.TextDatabaseKey = null;
      this.buttonColorAdjust.TextFontCategory = TextCategory.ButtonText;
      this.buttonColorAdjust.TextMargin = 0;
      this.buttonColorAdjust.TextOpacity = 255;
      this.buttonColorAdjust.TextTrimming = StringTrimming.Word;
      this.buttonColorAdjust.TextUseParentText = false;
      this.buttonColorAdjust.Trimming = StringTrimming.Word;
      this.buttonColorAdjust.Click += new EventHandler(this.buttonColorAdjust_Click);
      // 
      // buttonTestPrint
      // 
      this.buttonTestPrint.DatabaseKey = "Common.MakeTestPrint";
      this.buttonTestPrint.FontCategory = TextCategory.ButtonText;
      this.buttonTestPrint.Hilighted = false;
      this.buttonTestPrint.Location = new Point(250, 98);
      this.buttonTestPrint.Name = "buttonTestPrint";
      this.buttonTestPrint.Size = new Size(128, 128);
      this.buttonTestPrint.TabIndex = 4;
      this.buttonTestPrint.Text = "buttonTestPrint";
      this.buttonTestPrint.TextAlignLocked = false;
      this.buttonTestPrint.TextColorKey = null;
      this.buttonTestPrint.TextDatabaseKey = null;
      this.buttonTestPrint.TextFontCategory = TextCategory.ButtonText;
      this.buttonTestPrint.TextMargin = 0;
      this.buttonTestPrint.TextOpacity = 255;
      this.buttonTestPrint.TextTrimming = StringTrimming.Word;
      this.buttonTestPrint.TextUseParentText = false;
      this.buttonTestPrint.Trimming = StringTrimming.Word;
      this.buttonTestPrint.Click += new EventHandler(this.buttonTestPrint_Click);
      // 
      // buttonResetCalibration
      // 
      this.buttonResetCalibration.DatabaseKey = "Common.Reset6XXX";
      this.buttonResetCalibration.FontCategory = TextCategory.ButtonText;
      this.buttonResetCalibration.Hilighted = false;
      this.buttonResetCalibration.Location = new Point(250, 295);
      this.buttonResetCalibration.Name = "buttonResetCalibration";
      this.buttonResetCalibration.Size = new Size(128, 128);
      this.buttonResetCalibration.TabIndex = 5;
      this.buttonResetCalibration.Text = "buttonResetCalibration";
      this.buttonResetCalibration.TextAlignLocked = false;
      this.buttonResetCalibration.TextColorKey = null;
      this.buttonResetCalibration.TextDatabaseKey = null;
      this.buttonResetCalibration.TextFontCategory = TextCategory.ButtonText;
      this.buttonResetCalibration.TextMargin = 0;
      this.buttonResetCalibration.TextOpacity = 255;
      this.buttonResetCalibration.TextTrimming = StringTrimming.Word;
      this.buttonResetCalibration.TextUseParentText = false;
      this.buttonResetCalibration.Trimming = StringTrimming.Word;
      this.buttonResetCalibration.Click += new EventHandler(this.buttonResetCalibration_Click);
      // 
      // buttonCalibration
      // 
      this.buttonCalibration.DatabaseKey = "Common.Calibrate6XXX";
      this.buttonCalibration.FontCategory = TextCategory.ButtonText;
      this.buttonCalibration.Hilighted = false;
      this.buttonCalibration.Location = new Point(50, 295);
      this.buttonCalibration.Name = "buttonCalibration";
      this.buttonCalibration.Size = new Size(128, 128);
      this.buttonCalibration.TabIndex = 6;
      this.buttonCalibration.Text = "buttonCalibration";
      this.buttonCalibration.TextAlignLocked = false;
      this.buttonCalibration.TextColorKey = null;
      this.buttonCalibration.TextDatabaseKey = null;
      this.buttonCalibration.TextFontCategory = TextCategory.ButtonText;
      this.buttonCalibration.TextMargin = 0;
      this.buttonCalibration.TextOpacity = 255;
      this.buttonCalibration.TextTrimming = StringTrimming.Word;
      this.buttonCalibration.TextUseParentText = false;
      this.buttonCalibration.Trimming = StringTrimming.Word;
      this.buttonCalibration.Click += new EventHandler(this.buttonCalibration_Click);
      // 
      // labelColorAdjust
      // 
      this.labelColorAdjust.DatabaseKey = "PrinterSetup.ButtonColorAdjust";
      this.labelColorAdjust.Font = new Font("Arial", 10F);
      this.labelColorAdjust.FontCategory = TextCategory.LabelText;
      this.labelColorAdjust.ForeColor = Color.White;
      this.labelColorAdjust.Location = new Point(19, 228);
      this.labelColorAdjust.Name = "labelColorAdjust";
      this.labelColorAdjust.Size = new Size(190, 68);
      this.labelColorAdjust.TabIndex = 7;
      this.labelColorAdjust.Text = "labelColorAdjust";
      this.labelColorAdjust.TextAlign = ContentAlignment.MiddleCenter;
      this.labelColorAdjust.TextAlignLocked = false;
      this.labelColorAdjust.TextColorKey = null;
      this.labelColorAdjust.TextDatabaseKey = "PrinterSetup.ButtonColorAdjust";
      this.labelColorAdjust.TextFontCategory = TextCategory.LabelText;
      this.labelColorAdjust.TextMargin = 0;
      this.labelColorAdjust.TextOpacity = 255;
      this.labelColorAdjust.TextTrimming = StringTrimming.Word;
      this.labelColorAdjust.TextUseParentText = true;
      this.labelColorAdjust.Trimming = StringTrimming.Word;
      // 
      // labelTestPrint
      // 
      this.labelTestPrint.DatabaseKey = "PrinterSetup.ButtonTestPrint";
      this.labelTestPrint.Font = new Font("Arial", 10F);
      this.labelTestPrint.FontCategory = TextCategory.LabelText;
      this.labelTestPrint.ForeColor = Color.White;
      this.labelTestPrint.Location = new Point(219, 228);
      this.labelTestPrint.Name = "labelTestPrint";
      this.labelTestPrint.Size = new Size(190, 68);
      this.labelTestPrint.TabIndex = 8;
      this.labelTestPrint.Text = "labelTestPrint";
      this.labelTestPrint.TextAlign = ContentAlignment.MiddleCenter;
      this.labelTestPrint.TextAlignLocked = false;
      this.labelTestPrint.TextColorKey = null;
      this.labelTestPrint.TextDatabaseKey = "PrinterSetup.ButtonTestPrint";
      this.labelTestPrint.TextFontCategory = TextCategory.LabelText;
      this.labelTestPrint.TextMargin = 0;
      this.labelTestPrint.TextOpacity = 255;
      this.labelTestPrint.TextTrimming = StringTrimming.Word;
      this.labelTestPrint.TextUseParentText = true;
      this.labelTestPrint.Trimming = StringTrimming.Word;
      // 
      // labelResetCalibration
      // 
      this.labelResetCalibration.DatabaseKey = "PrinterSetup.ButtonResetCalibration";
      this.labelResetCalibration.Font = new Font("Arial", 10F);
      this.labelResetCalibration.FontCategory = TextCategory.LabelText;
      this.labelResetCalibration.ForeColor = Color.White;
      this.labelResetCalibration.Location = new Point(219, 425);
      this.labelResetCalibration.Name = "labelResetCalibration";
      this.labelResetCalibration.Size = new Size(190, 68);
      this.labelResetCalibration.TabIndex = 9;
      this.labelResetCalibration.Text = "labelResetCalibration";
      this.labelResetCalibration.TextAlign = ContentAlignment.MiddleCenter;
      this.labelResetCalibration.TextAlignLocked = false;
      this.labelResetCalibration.TextColorKey = null;
      this.labelResetCalibration.TextDatabaseKey = "PrinterSetup.ButtonResetCalibration";
      this.labelResetCalibration.TextFontCategory = TextCategory.LabelText;
      this.labelResetCalibration.TextMargin = 0;
      this.labelResetCalibration.TextOpacity = 255;
      this.labelResetCalibration.TextTrimming = StringTrimming.Word;
      this.labelResetCalibration.TextUseParentText = true;
      this.labelResetCalibration.Trimming = StringTrimming.Word;
      // 
      // labelCalibration
      // 
      this.labelCalibration.DatabaseKey = "PrinterSetup.ButtonCalibratePrint";
      this.labelCalibration.Font = new Font("Arial", 10F);
      this.labelCalibration.FontCategory = TextCategory.LabelText;
      this.labelCalibration.ForeColor = Color.White;
      this.labelCalibration.Location = new Point(19, 425);
      this.labelCalibration.Name = "labelCalibration";
      this.labelCalibration.Size = new Size(190, 68);
      this.labelCalibration.TabIndex = 10;
      this.labelCalibration.Text = "labelCalibration";
      this.labelCalibration.TextAlign = ContentAlignment.MiddleCenter;
      this.labelCalibration.TextAlignLocked = false;
      this.labelCalibration.TextColorKey = null;
      this.labelCalibration.TextDatabaseKey = "PrinterSetup.ButtonCalibratePrint";
      this.labelCalibration.TextFontCategory = TextCategory.LabelText;
      this.labelCalibration.TextMargin = 0;
      this.labelCalibration.TextOpacity = 255;
      this.labelCalibration.TextTrimming = StringTrimming.Word;
      this.labelCalibration.TextUseParentText = true;
      this.labelCalibration.Trimming = StringTrimming.Word;
      // 
      // buttonDisablePrinter
      // 
      this.buttonDisablePrinter.DatabaseKey = "FormSetup6800Main.Disable6800";
      this.buttonDisablePrinter.FontCategory = TextCategory.ButtonText;
      this.buttonDisablePrinter.Hilighted = false;
      this.buttonDisablePrinter.Location = new Point(50, 493);
      this.buttonDisablePrinter.Name = "buttonDisablePrinter";
      this.buttonDisablePrinter.Size = new Size(128, 128);
      this.buttonDisablePrinter.TabIndex = 11;
      this.buttonDisablePrinter.Text = "buttonDisablePrinter";
      this.buttonDisablePrinter.TextAlignLocked = false;
      this.buttonDisablePrinter.TextColorKey = null;
      this.buttonDisablePrinter.TextDatabaseKey = null;
      this.buttonDisablePrinter.TextFontCategory = TextCategory.ButtonText;
      this.buttonDisablePrinter.TextMargin = 0;
      this.buttonDisablePrinter.TextOpacity = 255;
      this.buttonDisablePrinter.TextTrimming = StringTrimming.Word;
      this.buttonDisablePrinter.TextUseParentText = false;
      this.buttonDisablePrinter.Trimming = StringTrimming.Word;
      this.buttonDisablePrinter.Click += new EventHandler(this.buttonDisablePrinter_Click);
      // 
      // labelDisablePrinter
      // 
      this.labelDisablePrinter.DatabaseKey = "PrinterSetup.ButtonDisablePrinter";
      this.labelDisablePrinter.Font = new Font("Arial", 10F);
      this.labelDisablePrinter.FontCategory = TextCategory.LabelText;
      this.labelDisablePrinter.ForeColor = Color.White;
      this.labelDisablePrinter.Location = new Point(19, 623);
      this.labelDisablePrinter.Name = "labelDisablePrinter";
      this.labelDisablePrinter.Size = new Size(190, 68);
      this.labelDisablePrinter.TabIndex = 12;
      this.labelDisablePrinter.Text = "labelDisablePrinter";
      this.labelDisablePrinter.TextAlign = ContentAlignment.MiddleCenter;
      this.labelDisablePrinter.TextAlignLocked = false;
      this.labelDisablePrinter.TextColorKey = null;
      this.labelDisablePrinter.TextDatabaseKey = "PrinterSetup.ButtonDisablePrinter";
      this.labelDisablePrinter.TextFontCategory = TextCategory.LabelText;
      this.labelDisablePrinter.TextMargin = 0;
      this.labelDisablePrinter.TextOpacity = 255;
      this.labelDisablePrinter.TextTrimming = StringTrimming.Word;
      this.labelDisablePrinter.TextUseParentText = true;
      this.labelDisablePrinter.Trimming = StringTrimming.Word;
      // 
      // labelSetupTitle0
      // 
      this.labelSetupTitle0.DatabaseKey = "PrinterSetup.LabelPrinter";
      this.labelSetupTitle0.Font = new Font("Arial", 10F);
      this.labelSetupTitle0.FontCategory = TextCategory.LabelText;
      this.labelSetupTitle0.ForeColor = Color.White;
      this.labelSetupTitle0.Location = new Point(462, 116);
      this.labelSetupTitle0.Name = "labelSetupTitle0";
      this.labelSetupTitle0.Size = new Size(340, 44);
      this.labelSetupTitle0.TabIndex = 13;
      this.labelSetupTitle0.Text = "Printer-X";
      this.labelSetupTitle0.TextAlignLocked = false;
      this.labelSetupTitle0.TextColorKey = null;
      this.labelSetupTitle0.TextDatabaseKey = "PrinterSetup.LabelPrinter";
      this.labelSetupTitle0.TextFontCategory = TextCategory.LabelText;
      this.labelSetupTitle0.TextMargin = 0;
      this.labelSetupTitle0.TextOpacity = 255;
      this.labelSetupTitle0.TextTrimming = StringTrimming.Word;
      this.labelSetupTitle0.TextUseParentText = true;
      this.labelSetupTitle0.Trimming = StringTrimming.Word;
      // 
      // labelSetupTitle1
      // 
      this.labelSetupTitle1.DatabaseKey = "PrinterSetup.LabelSerialNumber";
      this.labelSetupTitle1.Font = new Font("Arial", 10F);
      this.labelSetupTitle1.FontCategory = TextCategory.LabelText;
      this.labelSetupTitle1.ForeColor = Color.White;
      this.labelSetupTitle1.Location = new Point(462, 186);
      this.labelSetupTitle1.Name = "labelSetupTitle1";
      this.labelSetupTitle1.Size = new Size(340, 28);
      this.labelSetupTitle1.TabIndex = 14;
      this.labelSetupTitle1.Text = "SerialNumber";
      this.labelSetupTitle1.TextAlignLocked = false;
      this.labelSetupTitle1.TextColorKey = null;
      this.labelSetupTitle1.TextDatabaseKey = "PrinterSetup.LabelSerialNumber";
      this.labelSetupTitle1.TextFontCategory = TextCategory.LabelText;
      this.labelSetupTitle1.TextMargin = 0;
      this.labelSetupTitle1.TextOpacity = 255;
      this.labelSetupTitle1.TextTrimming = StringTrimming.Word;
      this.labelSetupTitle1.TextUseParentText = true;
      this.labelSetupTitle1.Trimming = StringTrimming.Word;
      // 
      // labelSetupInfo1
      // 
      this.labelSetupInfo1.DatabaseKey = "";
      this.labelSetupInfo1.Font = new Font("Arial", 10F);
      this.labelSetupInfo1.FontCategory = TextCategory.LabelText;
      this.labelSetupInfo1.ForeColor = Color.White;
      this.labelSetupInfo1.Location = new Point(472, 224);
      this.labelSetupInfo1.Name = "labelSetupInfo1";
      this.labelSetupInfo1.Size = new Size(330, 28);
      this.labelSetupInfo1.TabIndex = 15;
      this.labelSetupInfo1.Text = "label";
      this.labelSetupInfo1.TextAlignLocked = false;
      this.labelSetupInfo1.TextColorKey = null;
      this.labelSetupInfo1.TextDatabaseKey = "";
      this.labelSetupInfo1.TextFontCategory = TextCategory.LabelText;
      this.labelSetupInfo1.TextMargin = 0;
      this.labelSetupInfo1.TextOpacity = 255;
      this.labelSetupInfo1.TextTrimming = StringTrimming.Word;
      this.labelSetupInfo1.TextUseParentText = true;
      this.labelSetupInfo1.Trimming = StringTrimming.Word;
      // 
      // labelSetupTitle2
      // 
      this.labelSetupTitle2.DatabaseKey = "PrinterSetup.LabelPrinterStatus";
      this.labelSetupTitle2.Font = new Font("Arial", 10F);
      this.labelSetupTitle2.FontCategory = TextCategory.LabelText;
      this.labelSetupTitle2.ForeColor = Color.White;
      this.labelSetupTitle2.Location = new Point(462, 260);
      this.labelSetupTitle2.Name = "labelSetupTitle2";
      this.labelSetupTitle2.Size = new Size(340, 42);
      this.labelSetupTitle2.TabIndex = 16;
      this.labelSetupTitle2.Text = "PrinterStatus";
      this.labelSetupTitle2.TextAlignLocked = false;
      this.labelSetupTitle2.TextColorKey = null;
      this.labelSetupTitle2.TextDatabaseKey = "PrinterSetup.LabelPrinterStatus";
      this.labelSetupTitle2.TextFontCategory = TextCategory.LabelText;
      this.labelSetupTitle2.TextMargin = 0;
      this.labelSetupTitle2.TextOpacity = 255;
      this.labelSetupTitle2.TextTrimming = StringTrimming.Word;
      this.labelSetupTitle2.TextUseParentText = true;
      this.labelSetupTitle2.Trimming = StringTrimming.Word;
      // 
      // labelSetupInfo2
      // 
      this.labelSetupInfo2.DatabaseKey = "";
      this.labelSetupInfo2.Font = new Font("Arial", 10F);
      this.labelSetupInfo2.FontCategory = TextCategory.LabelText;
      this.labelSetupInfo2.ForeColor = Color.White;
      this.labelSetupInfo2.Location = new Point(472, 309);
      this.labelSetupInfo2.Name = "labelSetupInfo2";
      this.labelSetupInfo2.Size = new Size(330, 67);
      this.labelSetupInfo2.TabIndex = 17;
      this.labelSetupInfo2.Text = "label";
      this.labelSetupInfo2.TextAlignLocked = false;
      this.labelSetupInfo2.TextColorKey = null;
      this.labelSetupInfo2.TextDatabaseKey = "";
      this.labelSetupInfo2.TextFontCategory = TextCategory.LabelText;
      this.labelSetupInfo2.TextMargin = 0;
      this.labelSetupInfo2.TextOpacity = 255;
      this.labelSetupInfo2.TextTrimming = StringTrimming.Word;
      this.labelSetupInfo2.TextUseParentText = true;
      this.labelSetupInfo2.Trimming = StringTrimming.Word;
      // 
      // labelSetupTitle3
      // 
      this.labelSetupTitle3.DatabaseKey = "PrinterSetup.LabelRibbonStatus";
      this.labelSetupTitle3.Font = new Font("Arial", 10F);
      this.labelSetupTitle3.FontCategory = TextCategory.LabelText;
      this.labelSetupTitle3.ForeColor = Color.White;
      this.labelSetupTitle3.Location = new Point(462, 384);
      this.labelSetupTitle3.Name = "labelSetupTitle3";
      this.labelSetupTitle3.Size = new Size(340, 28);
      this.labelSetupTitle3.TabIndex = 18;
      this.labelSetupTitle3.Text = "RibbonStatus";
      this.labelSetupTitle3.TextAlignLocked = false;
      this.labelSetupTitle3.TextColorKey = null;
      this.labelSetupTitle3.TextDatabaseKey = "PrinterSetup.LabelRibbonStatus";
      this.labelSetupTitle3.TextFontCategory = TextCategory.LabelText;
      this.labelSetupTitle3.TextMargin = 0;
      this.labelSetupTitle3.TextOpacity = 255;
      this.labelSetupTitle3.TextTrimming = StringTrimming.Word;
      this.labelSetupTitle3.TextUseParentText = true;
      this.labelSetupTitle3.Trimming = StringTrimming.Word;
      // 
      // labelSetupInfo3
      // 
      this.labelSetupInfo3.DatabaseKey = "";
      this.labelSetupInfo3.Font = new Font("Arial", 10F);
      this.labelSetupInfo3.FontCategory = TextCategory.LabelText;
      this.labelSetupInfo3.ForeColor = Color.White;
      this.labelSetupInfo3.Location = new Point(472, 424);
      this.labelSetupInfo3.Name = "labelSetupInfo3";
      this.labelSetupInfo3.Size = new Size(330, 88);
      this.labelSetupInfo3.TabIndex = 19;
      this.labelSetupInfo3.Text = "label";
      this.labelSetupInfo3.TextAlignLocked = false;
      this.labelSetupInfo3.TextColorKey = null;
      this.labelSetupInfo3.TextDatabaseKey = "";
      this.labelSetupInfo3.TextFontCategory = TextCategory.LabelText;
      this.labelSetupInfo3.TextMargin = 0;
      this.labelSetupInfo3.TextOpacity = 255;
      this.labelSetupInfo3.TextTrimming = StringTrimming.Word;
      this.labelSetupInfo3.TextUseParentText = true;
      this.labelSetupInfo3.Trimming = StringTrimming.Word;
      // 
      // labelSetupTitle4
      // 
      this.labelSetupTitle4.DatabaseKey = "PrinterSetup.LabelCalTime";
      this.labelSetupTitle4.Font = new Font("Arial", 10F);
      this.labelSetupTitle4.FontCategory = TextCategory.LabelText;
      this.labelSetupTitle4.ForeColor = Color.White;
      this.labelSetupTitle4.Location = new Point(462, 520);
      this.labelSetupTitle4.Name = "labelSetupTitle4";
      this.labelSetupTitle4.Size = new Size(340, 42);
      this.labelSetupTitle4.TabIndex = 20;
      this.labelSetupTitle4.Text = "CalibrationTime";
      this.labelSetupTitle4.TextAlignLocked = false;
      this.labelSetupTitle4.TextColorKey = null;
      this.labelSetupTitle4.TextDatabaseKey = "PrinterSetup.LabelCalTime";
      this.labelSetupTitle4.TextFontCategory = TextCategory.LabelText;
      this.labelSetupTitle4.TextMargin = 0;
      this.labelSetupTitle4.TextOpacity = 255;
      this.labelSetupTitle4.TextTrimming = StringTrimming.Word;
      this.labelSetupTitle4.TextUseParentText = true;
      this.labelSetupTitle4.Trimming = StringTrimming.Word;
      // 
      // labelSetupInfo4
      // 
      this.labelSetupInfo4.DatabaseKey = "";
      this.labelSetupInfo4.Font = new Font("Arial", 10F);
      this.labelSetupInfo4.FontCategory = TextCategory.LabelText;
      this.labelSetupInfo4.ForeColor = Color.White;
      this.labelSetupInfo4.Location = new Point(472, 576);
      this.labelSetupInfo4.Name = "labelSetupInfo4";
      this.labelSetupInfo4.Size = new Size(330, 40);
      this.labelSetupInfo4.TabIndex = 21;
      this.labelSetupInfo4.Text = "label";
      this.labelSetupInfo4.TextAlignLocked = false;
      this.labelSetupInfo4.TextColorKey = null;
      this.labelSetupInfo4.TextDatabaseKey = "";
      this.labelSetupInfo4.TextFontCategory = TextCategory.LabelText;
      this.labelSetupInfo4.TextMargin = 0;
      this.labelSetupInfo4.TextOpacity = 255;
      this.labelSetupInfo4.TextTrimming = StringTrimming.Word;
      this.labelSetupInfo4.TextUseParentText = true;
      this.labelSetupInfo4.Trimming = StringTrimming.Word;
      // 
      // labelSetupTitle5
      // 
      this.labelSetupTitle5.DatabaseKey = "PrinterSetup.LabelCalState";
      this.labelSetupTitle5.Font = new Font("Arial", 10F);
      this.labelSetupTitle5.FontCategory = TextCategory.LabelText;
      this.labelSetupTitle5.ForeColor = Color.White;
      this.labelSetupTitle5.Location = new Point(462, 626);
      this.labelSetupTitle5.Name = "labelSetupTitle5";
      this.labelSetupTitle5.Size = new Size(340, 28);
      this.labelSetupTitle5.TabIndex = 22;
      this.labelSetupTitle5.Text = "CalibrationState";
      this.labelSetupTitle5.TextAlignLocked = false;
      this.labelSetupTitle5.TextColorKey = null;
      this.labelSetupTitle5.TextDatabaseKey = "PrinterSetup.LabelCalState";
      this.labelSetupTitle5.TextFontCategory = TextCategory.LabelText;
      this.labelSetupTitle5.TextMargin = 0;
      this.labelSetupTitle5.TextOpacity = 255;
      this.labelSetupTitle5.TextTrimming = StringTrimming.Word;
      this.labelSetupTitle5.TextUseParentText = true;
      this.labelSetupTitle5.Trimming = StringTrimming.Word;
      // 
      // labelSetupInfo5
      // 
      this.labelSetupInfo5.DatabaseKey = "";
      this.labelSetupInfo5.Font = new Font("Arial", 10F);
      this.labelSetupInfo5.FontCategory = TextCategory.LabelText;
      this.labelSetupInfo5.ForeColor = Color.White;
      this.labelSetupInfo5.Location = new Point(472, 664);
      this.labelSetupInfo5.Name = "labelSetupInfo5";
      this.labelSetupInfo5.Size = new Size(330, 72);
      this.labelSetupInfo5.TabIndex = 23;
      this.labelSetupInfo5.Text = "label";
      this.labelSetupInfo5.TextAlignLocked = false;
      this.labelSetupInfo5.TextColorKey = null;
      this.labelSetupInfo5.TextDatabaseKey = "";
      this.labelSetupInfo5.TextFontCategory = TextCategory.LabelText;
      this.labelSetupInfo5.TextMargin = 0;
      this.labelSetupInfo5.TextOpacity = 255;
      this.labelSetupInfo5.TextTrimming = StringTrimming.Word;
      this.labelSetupInfo5.TextUseParentText = true;
      this.labelSetupInfo5.Trimming = StringTrimming.Word;
      // 
      // FormSetupPrinterMain
      // 
      this.AutoScaleBaseSize = new Size(5, 13);
      this.ClientSize = new Size(1024, 768);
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
      this.Controls.Add(this.buttonDisablePrinter);
      this.Controls.Add(this.labelDisablePrinter);
      this.Controls.Add(this.labelCalibration);
      this.Controls.Add(this.labelResetCalibration);
      this.Controls.Add(this.labelTestPrint);
      this.Controls.Add(this.labelColorAdjust);
      this.Controls.Add(this.buttonCalibration);
      this.Controls.Add(this.buttonResetCalibration);
      this.Controls.Add(this.buttonTestPrint);
      this.Controls.Add(this.buttonColorAdjust);
      this.Controls.Add(this.borderPanel);
      this.Controls.Add(this.panelMain);
      this.MessageTextKey = "PrinterSetup.FormMain";
      this.Name = "FormSetupPrinterMain";
      this.ShowInTaskbar = false;
      this.Text = "FormSetupPrinterMain";
      this.Controls.SetChildIndex(this.panelMain, 0);
      this.Controls.SetChildIndex(this.borderPanel, 0);
      this.Controls.SetChildIndex(this.buttonColorAdjust, 0);
      this.Controls.SetChildIndex(this.buttonTestPrint, 0);
      this.Controls.SetChildIndex(this.buttonResetCalibration, 0);
      this.Controls.SetChildIndex(this.buttonCalibration, 0);
      this.Controls.SetChildIndex(this.labelColorAdjust, 0);
      this.Controls.SetChildIndex(this.labelTestPrint, 0);
      this.Controls.SetChildIndex(this.labelResetCalibration, 0);
      this.Controls.SetChildIndex(this.labelCalibration, 0);
      this.Controls.SetChildIndex(this.labelDisablePrinter, 0);
      this.Controls.SetChildIndex(this.buttonDisablePrinter, 0);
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

    #region  IKioskViewTransition Implementation
    public void KioskViewActivated()
    {
      if (MyController != null)
      {
     
        // The model must be set before EnteringForm so that the controller's later answers refer
        // to that model.
        MyController.PrinterModel = _printerModel;
        MyController.EnteringForm();
        
		    // The disable/enable button is hidden only when isOnlyHealthy and the printer is
		    // enabled. Every other combination shows it.
		    if(MyController.isOnlyHealthy())
        {
          if (MyController.getPrinterEnabled())
          {
            buttonDisablePrinter.Hide();
            labelDisablePrinter.Hide();
          }
          else
          {
            buttonDisablePrinter.Show();
            labelDisablePrinter.Show();
          }
        }
        else
        {
          buttonDisablePrinter.Show();
          labelDisablePrinter.Show();
        }

        // A disabled printer greys out all four maintenance buttons. The same toggle button then
        // shows the enable caption, so it serves both directions.
        if (MyController.getPrinterEnabled())
        {
          buttonColorAdjust.Enabled = true;
          buttonTestPrint.Enabled = true;
          buttonResetCalibration.Enabled = true;
          buttonCalibration.Enabled = true;

          labelDisablePrinter.TextDatabaseKey = "PrinterSetup.ButtonDisablePrinter";
        }
        else
        {
          buttonColorAdjust.Enabled = false;
          buttonTestPrint.Enabled = false;
          buttonResetCalibration.Enabled = false;
          buttonCalibration.Enabled = false;

          labelDisablePrinter.TextDatabaseKey = "PrinterSetup.ButtonEnablePrinter";
        }

        // The model is appended to the key, so a model "A" gives "PrinterSetup.LabelPrinterA". The
        // looked-up text is then used as a format string, and the component number fills its {0}
        // placeholder.
        String titleKey = "PrinterSetup.LabelPrinter" + MyController.PrinterModel;
        labelSetupTitle0.TextDatabaseKey = String.Format(Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString(titleKey), Velneto.PM.AppObjects.PrinterSetupSettings.Instance.ComponentNumber);

        labelSetupInfo1.TextDatabaseKey = MyController.getSerialNumber();
        
        if (MyController.getPrinterEnabled())
        {
          labelSetupInfo2.TextDatabaseKey = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("PrinterSetup.LabelPrinterEnable");
        }
        else
        {
          labelSetupInfo2.TextDatabaseKey = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("PrinterSetup.LabelPrinterDisable");
        }
        // Remaining ribbon and ribbon size appear on two lines of one label.
        labelSetupInfo3.TextDatabaseKey = MyController.getRibbonRemain() + "\n" + MyController.getRibbonSize();

        // Only the default calibration state adds the state text under the time. Every other state
        // shows the time alone.
        if(MyController.getCalibrationStateType() == Velneto.PM.AppObjects.CalibrationState.Instance.CalStateDefault)
        {
          labelSetupInfo4.TextDatabaseKey = MyController.getCalibrationTime() + "\n" + MyController.getCalibrationState();
        }
        else
        {
          labelSetupInfo4.TextDatabaseKey = MyController.getCalibrationTime();
        }

        // Row 5 is hidden for the success, default and unknown states. For any other state type it
        // is shown with the state text, so a default state's text appears in row 4 and any other
        // reported state in row 5.
        if(MyController.getCalibrationStateType() == Velneto.PM.AppObjects.CalibrationState.Instance.CalStateSuccess ||
           MyController.getCalibrationStateType() == Velneto.PM.AppObjects.CalibrationState.Instance.CalStateDefault ||
           MyController.getCalibrationStateType() == Velneto.PM.AppObjects.CalibrationState.Instance.CalStateUnknown)
        {
          labelSetupTitle5.Hide();
          labelSetupInfo5.Hide();
        }
        else
        {
          labelSetupTitle5.Show();
          labelSetupInfo5.Show();
          labelSetupInfo5.TextDatabaseKey = MyController.getCalibrationState();
        }       
      }
    }
    #endregion

    #region Event Handlers
    #region Dispose
    /// <summary>
    /// Releases the designer component container only on an explicit dispose, then lets the base
    /// form clean up.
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
    #endregion
    private void buttonColorAdjust_Click (object sender, EventArgs e)
    {
      if (MyController != null)
      {
        _logger.LogInfo("Button Pressed in Form: {0} Button: {1}.", this.Name, buttonColorAdjust.Name);        

        // While the queue is busy, a modal OK alert blocks until it is dismissed. The handler then
        // returns without starting color adjustment.
        if(MyController.isPrintQueueBusy())
        {
          KioskMessageBox messageBox = new KioskMessageBox();
          messageBox.TextColor = Color.White;
          messageBox.LabelDatabaseKeys = "Common.OK";
          messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
          messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
          messageBox.MessageDatabaseKey = "PrinterSetup.MessageBusy";
          messageBox.ShowDialog();
          messageBox.Dispose();
          messageBox = null;

          return;
        }
        MyController.doColorAdjust();
      }
    }

    /// <summary>
    /// Unlike color adjust and disable, this handler does no print queue check before delegating.
    /// </summary>
    private void buttonTestPrint_Click (object sender, EventArgs e)
    {
      if (MyController != null)
      {
        _logger.LogInfo("Button Pressed in Form: {0} Button: {1}.", this.Name, buttonTestPrint.Name);
        MyController.doTestPrint();
      }
    }

    private void buttonResetCalibration_Click (object sender, EventArgs e)
    {
      if (MyController != null)
      {
        _logger.LogInfo("Button Pressed in Form: {0} Button: {1}.", this.Name, buttonResetCalibration.Name);
        MyController.doResetCalibration();
      }
    }

    private void buttonCalibration_Click (object sender, EventArgs e)
    {
      if (MyController != null)
      {
        _logger.LogInfo("Button Pressed in Form: {0} Button: {1}.", this.Name, buttonCalibration.Name);
        MyController.doCalibration();
      }
    }
    private void buttonDisablePrinter_Click(object sender, EventArgs e)
    {
      if (MyController != null)
      {
        _logger.LogInfo("Button Pressed in Form: {0} Button: {1}.", this.Name, buttonDisablePrinter.Name);
		    
        // Uses the same busy-queue guard as color adjust, so the printer state cannot be toggled
        // while jobs are queued.
        if(MyController.isPrintQueueBusy())
        {
          KioskMessageBox messageBox = new KioskMessageBox();
          messageBox.TextColor = Color.White;
          messageBox.LabelDatabaseKeys = "Common.OK";
          messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
          messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
          messageBox.MessageDatabaseKey = "PrinterSetup.MessageBusy";
          messageBox.ShowDialog();
          messageBox.Dispose();
          messageBox = null;

          return;
        }
		
        // On success the form reads the new enabled state and refreshes the buttons and status row
        // from it. On failure it shows the enable-fail alert and leaves the screen as it was.
        if (MyController.doDisablePrinter())
        {
          if(MyController.getPrinterEnabled())
          {
            buttonColorAdjust.Enabled = true;
			      buttonTestPrint.Enabled = true;
			      buttonResetCalibration.Enabled = true;
			      buttonCalibration.Enabled = true;
            
			      labelDisablePrinter.TextDatabaseKey = "PrinterSetup.ButtonDisablePrinter";
			      // After re-enabling, the toggle button follows isOnlyHealthy alone. In the
			      // disabled branch below its visibility is left unchanged, so it stays visible
			      // for re-enabling.
			      if(MyController.isOnlyHealthy())
			      {
			        buttonDisablePrinter.Hide();
			        labelDisablePrinter.Hide();
			      }
			      else
			      {
			        buttonDisablePrinter.Show();
			        labelDisablePrinter.Show();
			      }
          }
          else
          {
			      buttonColorAdjust.Enabled = false;
            buttonTestPrint.Enabled = false;
            buttonResetCalibration.Enabled = false;
            buttonCalibration.Enabled = false;

            labelDisablePrinter.TextDatabaseKey = "PrinterSetup.ButtonEnablePrinter";
          }

          // Refreshes the status row text the same way KioskViewActivated does.
          if (MyController.getPrinterEnabled())
          {
            labelSetupInfo2.TextDatabaseKey = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("PrinterSetup.LabelPrinterEnable");
          }
          else
          {
            labelSetupInfo2.TextDatabaseKey = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("PrinterSetup.LabelPrinterDisable");
          }
        }
        else
        {
          KioskMessageBox messageBox = new KioskMessageBox();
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
    #endregion

    #region Implementation
    /// <summary>
    /// Set once in the constructor and pushed to the controller each time the view is activated.
    /// </summary>
    private string _printerModel;
    #endregion
  }
}
