/*
 * Shows the calibration screen that tells the user how to scan the printed calibration page, with
 * an instruction image drawn over a bordered panel. When the view is activated, the form first has
 * its controller prepare its state through the nested IController interface, then asks it to
 * confirm the input device. If that check fails, it shows a DialogCalibrationDone dialog and hands
 * off to the controller's Fail. Otherwise it swaps in the controller's message and image keys. The
 * action button's text key also comes from the controller. In debug mode with no controller
 * attached, a DummyController that returns empty keys stands in.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;

using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.PrintScanner;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

using Velneto.RetailPlatform.Logging;


namespace Velneto.PM.Views.Calibration
{
    /// <summary>
    /// This Screen shows the instructions for scanning
    /// the printed calibration page.
    /// </summary>
    public class FormCalibrationScanInstruction : SetupKioskFormBase, IKioskViewTransition, IKioskActionSettings
    {
        private System.ComponentModel.Container components = null;
        private BorderPanel panelMain;
        private ImageBox imageInstruction;
        private IMediaSupport _mm = MediaSupport.Instance;
        private LoggingHelper _logger = null;
        private DummyController _dummy;

        /// <summary>
        /// Return the controller for this form 
        /// </summary>
        private IController MyController
        {
            get
            {
                // The dummy is used only when no controller is attached and DebugMode is on.
                // Otherwise the as-cast yields null for a controller that does not implement
                // IController, and KioskViewActivated checks for that null.
                if ((Controller == null) && this.DebugMode)
                {
                    if (_dummy == null) _dummy = new DummyController(null);
                    return _dummy;
                }

                return Controller as IController;
            }
        }

        /// <summary>
        /// Controller interface definition
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            string getInstructionsText();
            string getInstructionsAudio();
            string getInstructionsImage();
            string getActionText();
            bool validateInputDevice();
            void Fail();
        }

        /// <summary>
        /// Dummy controller for form
        /// </summary>
        public class DummyController : KioskFormController, IController
        {
            public DummyController(Navigator navigator)
                : base(navigator)
            {
            }
            public void EnteringForm()
            {
            }
            public string getInstructionsText() { return ""; }
            public string getActionText() { return ""; }
            public string getInstructionsAudio() { return ""; }
            public string getInstructionsImage() { return ""; }
            public bool validateInputDevice() { return true; }
            public void Fail() { }
        }

        /// <summary>
        /// Form constructor
        /// </summary>
        public FormCalibrationScanInstruction(ViewSettings viewSettings) : base(viewSettings)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            this.ButtonPlatformVisible = false;
            _logger = new LoggingHelper("FormCalibrationScanInstruction");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose, not on the finalizer
            // path where disposing is false.
            if (disposing)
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
            this.panelMain = new BorderPanel();
            this.imageInstruction = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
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
            //imageInstruction
            //
            this.imageInstruction.DatabaseKey = "FormCalibrationScanInstruction.PS10Large";
            this.imageInstruction.Location = new System.Drawing.Point(61, 136);
            this.imageInstruction.Name = "imageInstruction";
            this.imageInstruction.Size = new System.Drawing.Size(590, 353);
            this.imageInstruction.TabIndex = 2;
            // 
            // FormCalibrationScanInstruction
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.imageInstruction);
            this.Controls.Add(this.panelMain);
            this.MessageTextKey = "PrinterSetup.FormScanInstruction";
            this.Name = "FormCalibrationScanInstruction";
            this.ShowInTaskbar = false;
            this.Text = "FormCalibrationScanInstruction";
            this.Controls.SetChildIndex(this.panelMain, 0);
            this.Controls.SetChildIndex(this.imageInstruction, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region IViewTransition Members
        public void KioskViewActivated()
        {
            if (MyController != null)
            {
                // EnteringForm must run first because it fixes the duplex flag and page side that
                // the text and image keys below are built from.
                MyController.EnteringForm();

                // Make sure it is an input device that matters on this screen
                if (false == MyController.validateInputDevice())
                {
                    _logger.LogInfo("Device is not a scan input device.");

                    // ShowDialog blocks until the dialog closes, so the user sees it before Fail
                    // navigates away. The return then skips loading keys for a screen that is
                    // being left.
                    DialogCalibrationDone dlg = new DialogCalibrationDone(5, "");
                    dlg.ShowDialog();
                    MyController.Fail();
                    return;
                }

                // Replaces the designer defaults for message text and image. In debug mode the
                // dummy returns empty keys here.
                this.MessageTextKey = MyController.getInstructionsText();
                this.imageInstruction.DatabaseKey = MyController.getInstructionsImage();
            }

        }

        #endregion

        #region IKioskActionSettings 接口实现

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
                // A fixed key; unlike the action text key, it does not change between single-sided
                // and duplex runs.
                return "FormPrintScannerInstructions.ColorScan";
            }
        }

        public string ActionTextKey
        {
            get {
                // The text follows the controller's duplex flag, which EnteringForm sets. While
                // that flag is still false the result is "PrinterSetup.ButtonCalibrate".
                return MyController.getActionText();
             }
        }
        #endregion


    }

}
