/*
 * Kiosk setup screen where the operator picks one of two printers or swaps them, with each
 * printer's serial number and ribbon size shown under its button. The constructor reads the
 * printer model from the navigator, and that value is handed to the controller before it decides
 * whether to show the form (InitializeKioskFormView) and again when the form becomes active
 * (KioskViewActivated). On activation the controller preselects printer 1 and supplies the label
 * values. Each button first asks the controller whether the print queue is busy; if it is, a modal
 * alert is shown and nothing else happens. Otherwise the printer buttons select that printer and
 * continue, and the swap button swaps the printers and refreshes the labels without leaving the
 * form. All controller access goes through MyController, which substitutes a DummyController in
 * debug mode when no controller is attached.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;

#endregion

namespace Velneto.PM.Views.Printer
{
    /// <summary>
    /// Summary description for FormSetupPrinterSelectPrinter.
    /// </summary>
    public class FormSetupPrinterSelectPrinter : SetupKioskFormBase, IKioskViewTransition, IButtonPlatform
    {
        #region Member Variables

        private System.ComponentModel.Container components;
        private BorderPanel panelMain;
        private BorderPanel panelExtra;
        private ImageButton buttonPrinter1;
        private ImageButton buttonPrinter2;
        private TransparentLabel labelPrinter11;
        private TransparentLabel labelPrinter12;
        private TransparentLabel labelPrinter21;
        private TransparentLabel labelPrinter22;
        private ImageButton buttonSwap;
        private TransparentLabel labelSwap;
        /// <summary>
        /// Used only by the click handlers, each of which logs the form name and the name of the
        /// button that was pressed.
        /// </summary>
        private LoggingHelper _logger;
        /// <summary>
        /// Read once in the constructor and assigned to the controller before ShouldShowForm and
        /// before EnteringForm, so the controller has the model before either call.
        /// </summary>
        private string _printerModel;

        #endregion

        #region Constructor
        //********************************************************************
        //  FormSetupPrinterSelectPrinter
        //********************************************************************
        /// <summary>
        /// Initializes a new instance of the FormSetupPrinterSelectPrinter class.
        /// </summary>
        /// <param name="viewSettings"></param>
        public FormSetupPrinterSelectPrinter(ViewSettings viewSettings) : base(viewSettings)
        {
            //
            // Required for Windows Form Designer support.
            //
            InitializeComponent();

            // Set to true for those Forms that use the OneButtonPlatform
            this.ButtonPlatformVisible = true;
            _logger = new LoggingHelper("FormSetupPrinterSelectPrinter");

            // The second argument is the fallback passed to GetAttribute; the result is stored
            // unchanged and is not validated here.
            _printerModel = viewSettings.Navigator.GetAttribute("PrinterModel", "");
        }
        #endregion

        #region Dispose
        //********************************************************************
        //  Dispose
        //********************************************************************
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit dispose, but base.Dispose runs on
            // both paths so the base form can release its own resources.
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

        #region InitializeComponent
        //********************************************************************
        //  InitializeComponent
        //********************************************************************
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelMain = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.panelExtra = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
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
            this.panelExtra.DatabaseKey = "Setup.OneButtonPlatform";
            this.panelExtra.Location = new System.Drawing.Point(712, 241);
            this.panelExtra.Name = "panelExtra";
            this.panelExtra.Size = new System.Drawing.Size(312, 229);
            this.panelExtra.TabIndex = 2;
            // 
            // buttonPrinter1
            // 
            this.buttonPrinter1.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Button;
            this.buttonPrinter1.DatabaseKey = "Setup.BigPrinter1";
            this.buttonPrinter1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.GeneralButton;
            this.buttonPrinter1.Hilighted = false;
            this.buttonPrinter1.Location = new System.Drawing.Point(50, 135);
            this.buttonPrinter1.Name = "buttonPrinter1";
            this.buttonPrinter1.Size = new System.Drawing.Size(282, 345);
            this.buttonPrinter1.TabIndex = 3;
            this.buttonPrinter1.Text = "buttonPrinter1";
            this.buttonPrinter1.TextAlignLocked = false;
            this.buttonPrinter1.TextColorKey = null;
            this.buttonPrinter1.TextDatabaseKey = null;
            this.buttonPrinter1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.GeneralButton;
            this.buttonPrinter1.TextMargin = 0;
            this.buttonPrinter1.TextOpacity = 255;
            this.buttonPrinter1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPrinter1.TextUseParentText = false;
            this.buttonPrinter1.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPrinter1.Click += new System.EventHandler(this.buttonPrinter1_Click);
            // 
            // buttonPrinter2
            // 
            this.buttonPrinter2.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Button;
            this.buttonPrinter2.DatabaseKey = "Setup.BigPrinter2";
            this.buttonPrinter2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.GeneralButton;
            this.buttonPrinter2.Hilighted = false;
            this.buttonPrinter2.Location = new System.Drawing.Point(374, 135);
            this.buttonPrinter2.Name = "buttonPrinter2";
            this.buttonPrinter2.Size = new System.Drawing.Size(282, 345);
            this.buttonPrinter2.TabIndex = 4;
            this.buttonPrinter2.Text = "buttonPrinter2";
            this.buttonPrinter2.TextAlignLocked = false;
            this.buttonPrinter2.TextColorKey = null;
            this.buttonPrinter2.TextDatabaseKey = null;
            this.buttonPrinter2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.GeneralButton;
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
            this.labelPrinter11.FontCategory = Velneto.RetailPlatform.Media.TextCategory.GeneralLabel;
            this.labelPrinter11.ForeColor = System.Drawing.Color.White;
            this.labelPrinter11.Location = new System.Drawing.Point(50, 500);
            this.labelPrinter11.Name = "labelPrinter11";
            this.labelPrinter11.Size = new System.Drawing.Size(288, 39);
            this.labelPrinter11.TabIndex = 5;
            this.labelPrinter11.Text = "label";
            this.labelPrinter11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelPrinter11.TextAlignLocked = false;
            this.labelPrinter11.TextColorKey = null;
            this.labelPrinter11.TextDatabaseKey = "PrinterSetup.LabelSerialNumber";
            this.labelPrinter11.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.GeneralLabel;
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
            this.labelPrinter12.FontCategory = Velneto.RetailPlatform.Media.TextCategory.GeneralLabel;
            this.labelPrinter12.ForeColor = System.Drawing.Color.White;
            this.labelPrinter12.Location = new System.Drawing.Point(50, 560);
            this.labelPrinter12.Name = "labelPrinter12";
            this.labelPrinter12.Size = new System.Drawing.Size(288, 39);
            this.labelPrinter12.TabIndex = 6;
            this.labelPrinter12.Text = "label";
            this.labelPrinter12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelPrinter12.TextAlignLocked = false;
            this.labelPrinter12.TextColorKey = null;
            this.labelPrinter12.TextDatabaseKey = "PrinterSetup.LabelRibbonSize";
            this.labelPrinter12.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.GeneralLabel;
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
            this.labelPrinter21.FontCategory = Velneto.RetailPlatform.Media.TextCategory.GeneralLabel;
            this.labelPrinter21.ForeColor = System.Drawing.Color.White;
            this.labelPrinter21.Location = new System.Drawing.Point(374, 500);
            this.labelPrinter21.Name = "labelPrinter21";
            this.labelPrinter21.Size = new System.Drawing.Size(288, 39);
            this.labelPrinter21.TabIndex = 7;
            this.labelPrinter21.Text = "label";
            this.labelPrinter21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelPrinter21.TextAlignLocked = false;
            this.labelPrinter21.TextColorKey = null;
            this.labelPrinter21.TextDatabaseKey = "PrinterSetup.LabelSerialNumber";
            this.labelPrinter21.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.GeneralLabel;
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
            this.labelPrinter22.FontCategory = Velneto.RetailPlatform.Media.TextCategory.GeneralLabel;
            this.labelPrinter22.ForeColor = System.Drawing.Color.White;
            this.labelPrinter22.Location = new System.Drawing.Point(374, 560);
            this.labelPrinter22.Name = "labelPrinter22";
            this.labelPrinter22.Size = new System.Drawing.Size(288, 39);
            this.labelPrinter22.TabIndex = 8;
            this.labelPrinter22.Text = "label";
            this.labelPrinter22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelPrinter22.TextAlignLocked = false;
            this.labelPrinter22.TextColorKey = null;
            this.labelPrinter22.TextDatabaseKey = "PrinterSetup.LabelRibbonSize";
            this.labelPrinter22.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.GeneralLabel;
            this.labelPrinter22.TextMargin = 0;
            this.labelPrinter22.TextOpacity = 255;
            this.labelPrinter22.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelPrinter22.TextUseParentText = true;
            this.labelPrinter22.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonSwap
            // 
            this.buttonSwap.DatabaseKey = "Setup.SwitchPrinter";
            this.buttonSwap.FontCategory = Velneto.RetailPlatform.Media.TextCategory.GeneralButton;
            this.buttonSwap.Hilighted = false;
            this.buttonSwap.Location = new System.Drawing.Point(804, 256);
            this.buttonSwap.Name = "buttonSwap";
            this.buttonSwap.Size = new System.Drawing.Size(128, 128);
            this.buttonSwap.TabIndex = 9;
            this.buttonSwap.Text = "buttonSwap";
            this.buttonSwap.TextAlignLocked = false;
            this.buttonSwap.TextColorKey = null;
            this.buttonSwap.TextDatabaseKey = null;
            this.buttonSwap.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.GeneralButton;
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
            this.labelSwap.FontCategory = Velneto.RetailPlatform.Media.TextCategory.GeneralButtonLabel;
            this.labelSwap.ForeColor = System.Drawing.Color.White;
            this.labelSwap.Location = new System.Drawing.Point(770, 387);
            this.labelSwap.Name = "labelSwap";
            this.labelSwap.Size = new System.Drawing.Size(196, 61);
            this.labelSwap.TabIndex = 10;
            this.labelSwap.Text = "Switch";
            this.labelSwap.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelSwap.TextAlignLocked = false;
            this.labelSwap.TextColorKey = "";
            this.labelSwap.TextDatabaseKey = "PrinterSetup.ButtonSwitchPrinter";
            this.labelSwap.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.GeneralButtonLabel;
            this.labelSwap.TextMargin = 0;
            this.labelSwap.TextOpacity = 255;
            this.labelSwap.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelSwap.TextUseParentText = true;
            this.labelSwap.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormSetupPrinterSelectPrinter
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.labelSwap);
            this.Controls.Add(this.buttonSwap);
            this.Controls.Add(this.labelPrinter22);
            this.Controls.Add(this.labelPrinter21);
            this.Controls.Add(this.labelPrinter12);
            this.Controls.Add(this.labelPrinter11);
            this.Controls.Add(this.buttonPrinter2);
            this.Controls.Add(this.buttonPrinter1);
            this.Controls.Add(this.panelExtra);
            this.Controls.Add(this.panelMain);
            this.MessageTextKey = "PrinterSetup.FormSelectPrinter";
            this.Name = "FormSetupPrinterSelectPrinter";
            this.ShowInTaskbar = false;
            this.Text = "FormSetupPrinterSelectPrinter";
            this.Controls.SetChildIndex(this.panelMain, 0);
            this.Controls.SetChildIndex(this.panelExtra, 0);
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

        #region IKioskFormView methods.   Add mappings to IController if you add items here
        /// <summary>
        /// This method is invoked on all forms before this method is called.
        /// This method provides a mechanism to allow Forms to initialize themselves based
        /// on CustomerDataStore changes made during form initialization.
        /// </summary>
        /// <returns>
        /// ViewChange.ShowForm if this form should be displayed the following navigation
        /// event could be Back or Forward
        /// Anything else will cause the form to be skipped entirely and navigated 
        /// immediately according to ViewChange value: Back or Forward.
        /// </returns>
        public override ViewChange InitializeKioskFormView()
        {
            // With no usable controller the form is skipped backwards; in debug mode MyController
            // returns the dummy instead of null, and the dummy answers ShowForm.
            if (MyController != null)
            {
                // The model is assigned first so ShouldShowForm can take it into account.
                MyController.PrinterModel = this._printerModel;
                return MyController.ShouldShowForm();
            }
            return ViewChange.Back;
        }
        #endregion
        #region IKioskViewTransition methods
        /// <summary>
        /// This method is invoked on this form after it is dispayed
        /// after all synchronous animations have been completed.
        /// Override this method to asynchronously start an animation after
        /// all synchronous animations on this form are completed
        /// </summary>
        public void KioskViewActivated()
        {
            if (MyController != null)
            {
                // Order matters here: the model is set, EnteringForm runs, and printer 1 is
                // preselected before any label values are read.
                MyController.PrinterModel = this._printerModel;
                MyController.EnteringForm();
                MyController.selectPrinter(1);
                // The property is given a finished display string rather than a key: the localized
                // caption, a space, then the controller's value. For example, a caption "Serial"
                // and a serial "A1" give "Serial A1". Index 1 feeds the labels at x=50 under
                // buttonPrinter1, and index 2 feeds those at x=374 under buttonPrinter2.
                labelPrinter11.TextDatabaseKey = MediaSupport.Instance.GetTextString("PrinterSetup.LabelSerialNumber") + " " + MyController.getSerialNumber(1);
                labelPrinter12.TextDatabaseKey = MediaSupport.Instance.GetTextString("PrinterSetup.LabelRibbonSize") + " " + MyController.getRibbonSize(1);
                labelPrinter21.TextDatabaseKey = MediaSupport.Instance.GetTextString("PrinterSetup.LabelSerialNumber") + " " + MyController.getSerialNumber(2);
                labelPrinter22.TextDatabaseKey = MediaSupport.Instance.GetTextString("PrinterSetup.LabelRibbonSize") + " " + MyController.getRibbonSize(2);
            }
        }
        #endregion
        #region IKioskFormView Button Sets
        /// <summary>
        /// This method is invoked to get the default button settings
        /// for this form.   May be overriden to define the preferred displayed button set.
        /// If true is returned, THREE Button will be shown if possible.
        /// </summary>
        /// <returns></returns>
        public bool AlwaysUseWideButtonPlatform
        {
            get
            {
                // Fixed at true, so this form always asks for the wide button platform.
                return true;
            }
        }
        #endregion


        /// <summary>
        /// Chooses the left printer (index 1) and moves on to the next step.
        /// </summary>
        private void buttonPrinter1_Click(object sender, EventArgs e)
        {
            if (MyController != null)
            {
                _logger.LogInfo("Button Pressed in Form: {0} Button: {1}.", this.Name, this.buttonPrinter1.Name);
                // A busy queue blocks the choice. ShowDialog waits until the operator dismisses
                // the OK alert, then the box is disposed and the handler returns without selecting
                // or continuing.
                if (MyController.isPrintQueueBusy())
                {
                    KioskMessageBox kioskMessageBox = new KioskMessageBox();

                    kioskMessageBox.TextColor = Color.White;
                    kioskMessageBox.LabelDatabaseKeys = "Common.OK";
                    kioskMessageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                    kioskMessageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    kioskMessageBox.MessageDatabaseKey = "PrinterSetup.MessageBusy";
                    kioskMessageBox.ShowDialog();
                    kioskMessageBox.Dispose();
                    kioskMessageBox = null;
                    return;
                }

                // The selection is made before Continue so the controller already holds the chosen
                // printer when it navigates.
                MyController.selectPrinter(1);
                MyController.Continue();
            }
        }

        /// <summary>
        /// Same flow as buttonPrinter1_Click, but selects printer index 2.
        /// </summary>
        private void buttonPrinter2_Click(object sender, EventArgs e)
        {
            if (MyController != null)
            {
                _logger.LogInfo("Button Pressed in Form: {0} Button: {1}.", this.Name, this.buttonPrinter2.Name);
                if (MyController.isPrintQueueBusy())
                {
                    KioskMessageBox kioskMessageBox = new KioskMessageBox();

                    kioskMessageBox.TextColor = Color.White;
                    kioskMessageBox.LabelDatabaseKeys = "Common.OK";
                    kioskMessageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                    kioskMessageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    kioskMessageBox.MessageDatabaseKey = "PrinterSetup.MessageBusy";
                    kioskMessageBox.ShowDialog();
                    kioskMessageBox.Dispose();
                    kioskMessageBox = null;
                    return;
                }

                MyController.selectPrinter(2);
                MyController.Continue();
            }
        }
         #region IButtonPlatformClickable Members
        /// <summary>
        /// Swaps the printers in the controller and stays on this form; the same busy check applies
        /// first.
        /// </summary>
        private void buttonSwap_Click(object sender, EventArgs e)
        {
            if (MyController != null)
            {
                _logger.LogInfo("Button Pressed in Form: {0} Button: {1}.", this.Name, this.buttonSwap.Name);
                if (MyController.isPrintQueueBusy())
                {
                    KioskMessageBox kioskMessageBox = new KioskMessageBox();

                    kioskMessageBox.TextColor = Color.White;
                    kioskMessageBox.LabelDatabaseKeys = "Common.OK";
                    kioskMessageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                    kioskMessageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    kioskMessageBox.MessageDatabaseKey = "PrinterSetup.MessageBusy";
                    kioskMessageBox.ShowDialog();
                    kioskMessageBox.Dispose();
                    kioskMessageBox = null;
                    return;
                }

                // After the swap, all four labels are rebuilt from the controller, so the text
                // under each button shows whatever getSerialNumber and getRibbonSize now return
                // for indexes 1 and 2.
                MyController.swapPrinters();
                labelPrinter11.TextDatabaseKey = MediaSupport.Instance.GetTextString("PrinterSetup.LabelSerialNumber") + " " + MyController.getSerialNumber(1);
                labelPrinter12.TextDatabaseKey = MediaSupport.Instance.GetTextString("PrinterSetup.LabelRibbonSize") + " " + MyController.getRibbonSize(1);
                labelPrinter21.TextDatabaseKey = MediaSupport.Instance.GetTextString("PrinterSetup.LabelSerialNumber") + " " + MyController.getSerialNumber(2);
                labelPrinter22.TextDatabaseKey = MediaSupport.Instance.GetTextString("PrinterSetup.LabelRibbonSize") + " " + MyController.getRibbonSize(2);
            }
        }
        #endregion 

        #region IButtonPlatform Members

        //********************************************************************
        //  MyController
        //********************************************************************
        /// <summary>
        /// Read-Only Property. Get MyController.
        /// </summary>
        private IController MyController
        {
            get
            {
                // The debug fallback applies only when no controller is attached and DebugMode is
                // set. The dummy is created on first use and cached in _dummy, so later calls get
                // the same instance.
                if ((Controller == null) && DebugMode)
                {
                    if (_dummy == null)
                    {
                        _dummy = new DummyController(null);
                    }
                    return _dummy;
                }

                // The as cast yields null when the attached controller does not implement
                // IController, which is why every caller checks MyController for null.
                return Controller as IController;
            }
        }
        /// <summary>
        /// Holds the lazily created debug controller; it stays null outside the debug fallback.
        /// </summary>
        DummyController _dummy;
        #endregion


        #region DummyController
        /// <summary>
        /// Default Controller implementation for this form.
        /// This Controller name and controller mapping are put into the
        /// App.config.
        /// Use this default controller or use you own external controller.
        /// The dummy controller is not specified in the App.config.
        /// </summary>
        public class DummyController : KioskFormController, IController
        {
            /// <summary>
            /// The form always passes a null navigator when it creates this controller.
            /// </summary>
            public DummyController(Navigator navigator)
                : base(navigator)
            {
            }

            public void EnteringForm() { }
            /// <summary>
            /// Returns empty text, so in debug the labels show only their captions followed by a
            /// space.
            /// </summary>
            public string getSerialNumber(int printerNumber)  {  return "";   }
            public string getRibbonSize(int printerNumber)  {  return "";  }
            public void swapPrinters() { }
            public void selectPrinter(int printerNumber) { }
            /// <summary>
            /// Always reports busy, so with the dummy every button press shows the busy alert and
            /// never selects, swaps or continues.
            /// </summary>
            public bool isPrintQueueBusy() { return true; }            
            public void Continue() { }
            public ViewChange ShouldShowForm()
            {
                // Always ShowForm, so the dummy never causes the form to be skipped.
                return ViewChange.ShowForm;
            }
            /// <summary>
            /// The setter discards the value and the getter always returns null, so the model
            /// assigned by the form is not kept.
            /// </summary>
            public string PrinterModel { get { return null; } set { } }
        }
        #endregion

        #region Interface IController
        //********************************************************************
        //  Interface IController
        //********************************************************************
        /// <summary>
        /// Interface decoupling the view from its controller.
        /// Facilitates replacing the controller with a dummy controller for testing.
        /// </summary>
        public interface IController
        {
            /// <summary>
            /// This form calls EnteringForm on activation, after PrinterModel has been assigned.
            /// </summary>
            void EnteringForm();
            /// <summary>
            /// The form passes only 1 or 2 as printerNumber, matching the left and right printer
            /// buttons.
            /// </summary>
            string getSerialNumber(int printerNumber);
            string getRibbonSize(int printerNumber);
            void swapPrinters();
            /// <summary>
            /// The form calls this with 1 on activation and with 1 or 2 just before Continue.
            /// </summary>
            void selectPrinter(int printerNumber);
            /// <summary>
            /// Checked before every button action; true blocks that action.
            /// </summary>
            bool isPrintQueueBusy();
            void Continue();
            ViewChange ShouldShowForm();
            string PrinterModel { get; set; }
        }
        #endregion
    }
}
