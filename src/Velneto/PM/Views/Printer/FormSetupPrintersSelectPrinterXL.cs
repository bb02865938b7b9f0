/*
 * A kiosk setup screen lets the operator choose one of two printers or swap their order, while the
 * controller holds all printer state. The printer model is read when the form is built. It is
 * pushed into the controller before both InitializeKioskFormView, which decides whether to show or
 * skip the screen, and KioskViewActivated, which preselects printer 1, fills the serial and ribbon
 * labels, and loads model-specific button graphics. Each button handler first asks the controller
 * whether the print queue is busy. If it is, the handler shows a modal alert and does nothing
 * else.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using IController = Velneto.PM.Views.Printer.FormSetupPrinterSelectPrinter.IController;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Printer
{
    /// <summary>
    /// Setup form for selecting one of two printers.
    /// </summary>
    public class FormSetupPrinterSelectPrinterXL : Velneto.PM.GUIComponents.SetupKioskFormBaseXL, IKioskViewTransition
    {
        private System.ComponentModel.Container components; // required by Windows.Forms Designer
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonPrinter1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonPrinter2;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelPrinter11;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelPrinter12;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelPrinter21;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelPrinter22;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonSwap;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelSwap;

        /// <summary>
        /// Logs each button press with the form's Name and the pressed button's Name.
        /// </summary>
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;

        /// <summary>
        /// Read once in the constructor and never reassigned. It is pasted into graphic keys: for a
        /// model value M, the keys become "Setup.BigM-1", "Setup.BigM-2" and
        /// "Setup.SwitchPrinterM".
        /// </summary>
        private string _printerModel;
        /// <summary>
        /// Define a simple data object with some methods, to 
        /// provide a dummy controller. 
        /// </summary>
        private DummyController _dummy;

        /// <summary>
        /// Falls back to the dummy only when no controller is attached and DebugMode is true. If a
        /// controller is attached but does not implement IController, the "as" cast yields null, so
        /// every caller below does nothing and the form is skipped.
        /// </summary>
        private IController MyController
        {
            get
            {
                if (Controller == null && DebugMode == true)
                {
                    // Created lazily once and reused on later reads, with a null navigator.
                    if (_dummy == null)
                        _dummy = new DummyController(null);
                    return _dummy;
                }
                else
                    return Controller as IController;
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="viewSettings">For Navigator and logging.</param>
        public FormSetupPrinterSelectPrinterXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
            ButtonPlatformVisible = true;

            _logger = new LoggingHelper("FormSetupPrinterSelectPrinterXL");

            // The attribute is read only here, so later changes to it are not seen by this form.
            _printerModel = viewSettings.Navigator.GetAttribute("PrinterModel", "");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();
            // Runs whether or not disposing is true, so the base class always gets its cleanup
            // call.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonPrinter1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonPrinter2 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.labelPrinter11 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelPrinter12 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelPrinter21 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelPrinter22 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonSwap = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.labelSwap = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // buttonPrinter1
            // 
            this.buttonPrinter1.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Buttons;
            this.buttonPrinter1.DatabaseKey = "Setup.BigPrinter1";
            this.buttonPrinter1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.buttonPrinter1.Hilighted = false;
            this.buttonPrinter1.IdentifierForControl = null;
            this.buttonPrinter1.Location = new System.Drawing.Point(189, 237);
            this.buttonPrinter1.Name = "buttonPrinter1";
            this.buttonPrinter1.SecureLogging = false;
            this.buttonPrinter1.Size = new System.Drawing.Size(282, 345);
            this.buttonPrinter1.StaticContentControl = true;
            this.buttonPrinter1.TabIndex = 3;
            this.buttonPrinter1.Text = "buttonPrinter1";
            this.buttonPrinter1.TextAlignLocked = false;
            this.buttonPrinter1.TextColorKey = null;
            this.buttonPrinter1.TextDatabaseKey = null;
            this.buttonPrinter1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.buttonPrinter1.TextMargin = 0;
            this.buttonPrinter1.TextOpacity = 255;
            this.buttonPrinter1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPrinter1.TextUseParentText = false;
            this.buttonPrinter1.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPrinter1.Click += new System.EventHandler(this.buttonPrinter1_Click);
            // 
            // buttonPrinter2
            // 
            this.buttonPrinter2.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Buttons;
            this.buttonPrinter2.DatabaseKey = "Setup.BigPrinter2";
            this.buttonPrinter2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.buttonPrinter2.Hilighted = false;
            this.buttonPrinter2.IdentifierForControl = null;
            this.buttonPrinter2.Location = new System.Drawing.Point(654, 237);
            this.buttonPrinter2.Name = "buttonPrinter2";
            this.buttonPrinter2.SecureLogging = false;
            this.buttonPrinter2.Size = new System.Drawing.Size(282, 345);
            this.buttonPrinter2.StaticContentControl = true;
            this.buttonPrinter2.TabIndex = 4;
            this.buttonPrinter2.Text = "buttonPrinter2";
            this.buttonPrinter2.TextAlignLocked = false;
            this.buttonPrinter2.TextColorKey = null;
            this.buttonPrinter2.TextDatabaseKey = null;
            this.buttonPrinter2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.buttonPrinter2.TextMargin = 0;
            this.buttonPrinter2.TextOpacity = 255;
            this.buttonPrinter2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPrinter2.TextUseParentText = false;
            this.buttonPrinter2.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPrinter2.Click += new System.EventHandler(this.buttonPrinter2_Click);
            // 
            // labelPrinter11
            // 
            this.labelPrinter11.DatabaseKey = "PrinterSetup.LabelSerialNumber";
            this.labelPrinter11.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelPrinter11.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Regular;
            this.labelPrinter11.ForeColor = System.Drawing.Color.White;
            this.labelPrinter11.IdentifierForControl = null;
            this.labelPrinter11.Location = new System.Drawing.Point(196, 619);
            this.labelPrinter11.Name = "labelPrinter11";
            this.labelPrinter11.Size = new System.Drawing.Size(339, 39);
            this.labelPrinter11.StaticContentControl = true;
            this.labelPrinter11.TabIndex = 5;
            this.labelPrinter11.Text = "label";
            this.labelPrinter11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelPrinter11.TextAlignLocked = false;
            this.labelPrinter11.TextColorKey = null;
            this.labelPrinter11.TextDatabaseKey = "PrinterSetup.LabelSerialNumber";
            this.labelPrinter11.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Regular;
            this.labelPrinter11.TextMargin = 0;
            this.labelPrinter11.TextOpacity = 255;
            this.labelPrinter11.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelPrinter11.TextUseParentText = true;
            this.labelPrinter11.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelPrinter12
            // 
            this.labelPrinter12.DatabaseKey = "PrinterSetup.LabelRibbonSize";
            this.labelPrinter12.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelPrinter12.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Regular;
            this.labelPrinter12.ForeColor = System.Drawing.Color.White;
            this.labelPrinter12.IdentifierForControl = null;
            this.labelPrinter12.Location = new System.Drawing.Point(196, 679);
            this.labelPrinter12.Name = "labelPrinter12";
            this.labelPrinter12.Size = new System.Drawing.Size(339, 39);
            this.labelPrinter12.StaticContentControl = true;
            this.labelPrinter12.TabIndex = 6;
            this.labelPrinter12.Text = "label";
            this.labelPrinter12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelPrinter12.TextAlignLocked = false;
            this.labelPrinter12.TextColorKey = null;
            this.labelPrinter12.TextDatabaseKey = "PrinterSetup.LabelRibbonSize";
            this.labelPrinter12.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Regular;
            this.labelPrinter12.TextMargin = 0;
            this.labelPrinter12.TextOpacity = 255;
            this.labelPrinter12.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelPrinter12.TextUseParentText = true;
            this.labelPrinter12.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelPrinter21
            // 
            this.labelPrinter21.DatabaseKey = "PrinterSetup.LabelSerialNumber";
            this.labelPrinter21.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelPrinter21.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Regular;
            this.labelPrinter21.ForeColor = System.Drawing.Color.White;
            this.labelPrinter21.IdentifierForControl = null;
            this.labelPrinter21.Location = new System.Drawing.Point(657, 619);
            this.labelPrinter21.Name = "labelPrinter21";
            this.labelPrinter21.Size = new System.Drawing.Size(351, 39);
            this.labelPrinter21.StaticContentControl = true;
            this.labelPrinter21.TabIndex = 7;
            this.labelPrinter21.Text = "label";
            this.labelPrinter21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelPrinter21.TextAlignLocked = false;
            this.labelPrinter21.TextColorKey = null;
            this.labelPrinter21.TextDatabaseKey = "PrinterSetup.LabelSerialNumber";
            this.labelPrinter21.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Regular;
            this.labelPrinter21.TextMargin = 0;
            this.labelPrinter21.TextOpacity = 255;
            this.labelPrinter21.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelPrinter21.TextUseParentText = true;
            this.labelPrinter21.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelPrinter22
            // 
            this.labelPrinter22.DatabaseKey = "PrinterSetup.LabelRibbonSize";
            this.labelPrinter22.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelPrinter22.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Regular;
            this.labelPrinter22.ForeColor = System.Drawing.Color.White;
            this.labelPrinter22.IdentifierForControl = null;
            this.labelPrinter22.Location = new System.Drawing.Point(657, 679);
            this.labelPrinter22.Name = "labelPrinter22";
            this.labelPrinter22.Size = new System.Drawing.Size(351, 39);
            this.labelPrinter22.StaticContentControl = true;
            this.labelPrinter22.TabIndex = 8;
            this.labelPrinter22.Text = "label";
            this.labelPrinter22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelPrinter22.TextAlignLocked = false;
            this.labelPrinter22.TextColorKey = null;
            this.labelPrinter22.TextDatabaseKey = "PrinterSetup.LabelRibbonSize";
            this.labelPrinter22.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Regular;
            this.labelPrinter22.TextMargin = 0;
            this.labelPrinter22.TextOpacity = 255;
            this.labelPrinter22.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelPrinter22.TextUseParentText = true;
            this.labelPrinter22.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonSwap
            // 
            this.buttonSwap.DatabaseKey = "Setup.SwitchPrinter";
            this.buttonSwap.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.buttonSwap.Hilighted = false;
            this.buttonSwap.IdentifierForControl = null;
            this.buttonSwap.Location = new System.Drawing.Point(1069, 345);
            this.buttonSwap.Name = "buttonSwap";
            this.buttonSwap.SecureLogging = false;
            this.buttonSwap.Size = new System.Drawing.Size(128, 128);
            this.buttonSwap.StaticContentControl = true;
            this.buttonSwap.TabIndex = 9;
            this.buttonSwap.Text = "buttonSwap";
            this.buttonSwap.TextAlignLocked = false;
            this.buttonSwap.TextColorKey = null;
            this.buttonSwap.TextDatabaseKey = null;
            this.buttonSwap.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.buttonSwap.TextMargin = 0;
            this.buttonSwap.TextOpacity = 255;
            this.buttonSwap.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonSwap.TextUseParentText = false;
            this.buttonSwap.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonSwap.Click += new System.EventHandler(this.buttonSwap_Click);
            // 
            // labelSwap
            // 
            this.labelSwap.DatabaseKey = "PrinterSetup.ButtonSwitchPrinter";
            this.labelSwap.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelSwap.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2Text;
            this.labelSwap.ForeColor = System.Drawing.Color.White;
            this.labelSwap.IdentifierForControl = null;
            this.labelSwap.Location = new System.Drawing.Point(1013, 477);
            this.labelSwap.Name = "labelSwap";
            this.labelSwap.Size = new System.Drawing.Size(241, 73);
            this.labelSwap.StaticContentControl = true;
            this.labelSwap.TabIndex = 10;
            this.labelSwap.Text = "Switch";
            this.labelSwap.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelSwap.TextAlignLocked = false;
            this.labelSwap.TextColorKey = "";
            this.labelSwap.TextDatabaseKey = "PrinterSetup.ButtonSwitchPrinter";
            this.labelSwap.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2Text;
            this.labelSwap.TextMargin = 0;
            this.labelSwap.TextOpacity = 255;
            this.labelSwap.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelSwap.TextUseParentText = true;
            this.labelSwap.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormSetupPrinterSelectPrinterXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.labelSwap);
            this.Controls.Add(this.buttonSwap);
            this.Controls.Add(this.labelPrinter22);
            this.Controls.Add(this.labelPrinter21);
            this.Controls.Add(this.labelPrinter12);
            this.Controls.Add(this.labelPrinter11);
            this.Controls.Add(this.buttonPrinter2);
            this.Controls.Add(this.buttonPrinter1);
            this.MessageTextKey = "PrinterSetup.FormSelectPrinter";
            this.Name = "FormSetupPrinterSelectPrinterXL";
            this.ShowInTaskbar = false;
            this.Text = "FormSetupPrinterSelectPrinterXL";
            this.Controls.SetChildIndex(this.buttonPrinter1, 0);
            this.Controls.SetChildIndex(this.buttonPrinter2, 0);
            this.Controls.SetChildIndex(this.labelPrinter11, 0);
            this.Controls.SetChildIndex(this.labelPrinter12, 0);
            this.Controls.SetChildIndex(this.labelPrinter21, 0);
            this.Controls.SetChildIndex(this.labelPrinter22, 0);
            this.Controls.SetChildIndex(this.buttonSwap, 0);
            this.Controls.SetChildIndex(this.labelSwap, 0);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// "Called" by the controller. It tells the view to do whatever it needs to do.
        /// </summary>
        public override ViewChange InitializeKioskFormView()
        {
            // The model has to be set before ShouldShowForm so the controller decides with it.
            // With no controller, the screen is skipped.
            if (MyController != null)
            {
                MyController.PrinterModel = _printerModel;
                return MyController.ShouldShowForm(); // whether we should show the form or skip it
            }
            return ViewChange.SkipView;
        }

        /// <summary>
        /// What is to be done when this form is displayed. This fills in the printer labels
        /// and looks up the model specific button graphics.
        /// </summary>
        public void KioskViewActivated()
        {
            if (MyController != null)
            {
                MyController.PrinterModel = _printerModel;
                // EnteringForm is called only after PrinterModel is assigned, so the controller
                // sees the model when entering.
                MyController.EnteringForm();
                // Printer 1 is preselected on every activation. Leaving without pressing a printer
                // button therefore leaves printer 1 selected.
                MyController.selectPrinter(1);

                // Each label gets the localized caption, one space, then the controller's value
                // for that slot. It is written into TextDatabaseKey, not Text. An empty value, as
                // the dummy returns, leaves the caption followed by a trailing space.
                labelPrinter11.TextDatabaseKey = MediaSupport.Instance.GetTextString("PrinterSetup.LabelSerialNumber") + " " + MyController.getSerialNumber(1);
                labelPrinter12.TextDatabaseKey = MediaSupport.Instance.GetTextString("PrinterSetup.LabelRibbonSize") + " " + MyController.getRibbonSize(1);
                labelPrinter21.TextDatabaseKey = MediaSupport.Instance.GetTextString("PrinterSetup.LabelSerialNumber") + " " + MyController.getSerialNumber(2);
                labelPrinter22.TextDatabaseKey = MediaSupport.Instance.GetTextString("PrinterSetup.LabelRibbonSize") + " " + MyController.getRibbonSize(2);

                // The model-specific graphic replaces the designer key "Setup.BigPrinter1" only
                // when the enabled-state button path is non-empty. Otherwise the generic graphic
                // stays.
                string sBaseName = "Setup.Big" + _printerModel + "-1";
                if (MediaSupport.Instance.GetButtonPath(sBaseName, ButtonGraphicType.Enabled) != "")
                    buttonPrinter1.DatabaseKey = sBaseName;

                sBaseName = "Setup.Big" + _printerModel + "-2";
                if (MediaSupport.Instance.GetButtonPath(sBaseName, ButtonGraphicType.Enabled) != "")
                    buttonPrinter2.DatabaseKey = sBaseName;

                // Unlike the printer buttons, this key has no "Setup.Big" prefix and no "-n"
                // suffix.
                sBaseName = "Setup.SwitchPrinter" + _printerModel;
                if (MediaSupport.Instance.GetButtonPath(sBaseName, ButtonGraphicType.Enabled) != "")
                    buttonSwap.DatabaseKey = sBaseName;
            }
        }

        /// <summary>
        /// Picks printer 1 and moves on through Continue, unless the queue is busy.
        /// </summary>
        private void buttonPrinter1_Click(object sender, EventArgs e)
        {
            if (MyController != null)
            {
                _logger.LogInfo("Button Pressed in Form: {0} Button: {1}.", Name, buttonPrinter1.Name);
                if (MyController.isPrintQueueBusy())
                {
                    // ShowDialog blocks until the operator dismisses the alert, and the box is
                    // disposed right after. No selection is made, so the operator has to press
                    // again once the queue is free.
                    KioskMessageBoxXL foo = new KioskMessageBoxXL();
                    foo.TextColor = Color.White;
                    foo.LabelDatabaseKeys = "Common.OK";
                    foo.ButtonDatabaseKeys = "Dialog.Button.OK";
                    foo.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    foo.MessageDatabaseKey = "PrinterSetup.MessageBusy";
                    foo.ShowDialog();
                    foo.Dispose();
                    foo = null;
                }
                else
                {
                    MyController.selectPrinter(1);
                    MyController.Continue();
                }
            }
        }

        /// <summary>
        /// Same flow as the printer 1 handler, but it selects printer 2.
        /// </summary>
        private void buttonPrinter2_Click(object sender, EventArgs e)
        {
            if (MyController != null)
            {
                _logger.LogInfo("Button Pressed in Form: {0} Button: {1}.", Name, buttonPrinter2.Name);
                if (MyController.isPrintQueueBusy())
                {
                    KioskMessageBoxXL foo = new KioskMessageBoxXL();
                    foo.TextColor = Color.White;
                    foo.LabelDatabaseKeys = "Common.OK";
                    foo.ButtonDatabaseKeys = "Dialog.Button.OK";
                    foo.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    foo.MessageDatabaseKey = "PrinterSetup.MessageBusy";
                    foo.ShowDialog();
                    foo.Dispose();
                    foo = null;
                }
                else
                {
                    MyController.selectPrinter(2);
                    MyController.Continue();
                }
            }
        }

        /// <summary>
        /// Swaps the two printer slots and stays on this screen, because Continue is not called.
        /// </summary>
        private void buttonSwap_Click(object sender, EventArgs e)
        {
            if (MyController != null)
            {
                _logger.LogInfo("Button Pressed in Form: {0} Button: {1}.", Name, buttonSwap.Name);
                if (MyController.isPrintQueueBusy())
                {
                    KioskMessageBoxXL foo = new KioskMessageBoxXL();
                    foo.TextColor = Color.White;
                    foo.LabelDatabaseKeys = "Common.OK";
                    foo.ButtonDatabaseKeys = "Dialog.Button.OK";
                    foo.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    foo.MessageDatabaseKey = "PrinterSetup.MessageBusy";
                    foo.ShowDialog();
                    foo.Dispose();
                    foo = null;
                }
                else
                {
                    // The labels are re-read after the swap because slots 1 and 2 now refer to the
                    // other printers. The button graphics are not reloaded.
                    MyController.swapPrinters();
                    labelPrinter11.TextDatabaseKey = MediaSupport.Instance.GetTextString("PrinterSetup.LabelSerialNumber") + " " + MyController.getSerialNumber(1);
                    labelPrinter12.TextDatabaseKey = MediaSupport.Instance.GetTextString("PrinterSetup.LabelRibbonSize") + " " + MyController.getRibbonSize(1);
                    labelPrinter21.TextDatabaseKey = MediaSupport.Instance.GetTextString("PrinterSetup.LabelSerialNumber") + " " + MyController.getSerialNumber(2);
                    labelPrinter22.TextDatabaseKey = MediaSupport.Instance.GetTextString("PrinterSetup.LabelRibbonSize") + " " + MyController.getRibbonSize(2);
                }
            }
        }

        /// <summary>
        /// Define a simple data object with some methods, to 
        /// provide a dummy controller. 
        /// This is used only when the view is hosted in the 
        /// Forms Designer, and there's no "real" controller. 
        /// </summary>
        public class DummyController : KioskFormController, IController
        {
            /// <summary>
            /// Constructor for this class, called because this class extends KioskFormController.
            /// </summary>
            /// <param name="navigator">Navigator for navigating around the app.</param>
            public DummyController(Navigator navigator)
                : base(navigator)
            {
            }

            #region IController Members

            /// <summary>
            /// Every IController member below is a no-op or returns a fixed value, so no printer
            /// data reaches the form.
            /// </summary>
            public void EnteringForm()
            {
            }

            /// <summary>
            /// Empty, so the serial and ribbon labels show only their captions.
            /// </summary>
            public string getSerialNumber(int printerNumber)
            {
                return "";
            }
            public string getRibbonSize(int printerNumber)
            {
                return "";
            }
            public void swapPrinters()
            {
            }
            public void selectPrinter(int printerNumber)
            {
            }
            public bool isPrintQueueBusy()
            {
                // Always busy, so with this dummy every printer or swap press only opens the busy
                // alert.
                return true;
            }
            public void Continue()
            {
            }
            /// <summary>
            /// NextView makes InitializeKioskFormView show the form rather than skip it.
            /// </summary>
            public ViewChange ShouldShowForm() { return ViewChange.NextView; }
            /// <summary>
            /// The setter discards the model that the form pushes in, and the getter always returns
            /// null.
            /// </summary>
            public string PrinterModel { get { return null; } set { } }

            #endregion
        }

    }
}
