/*
 * Shows scan instructions before calibration scanning. On activation it has the controller check
 * the input device; if the check fails, it shows dialog 5 and calls Fail. Otherwise it replaces
 * the designer's message key and instruction image key with keys supplied by the controller. The
 * action button is always visible, with a fixed graphic key and text taken from the controller.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;


using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Calibration
{
    public class FormCalibrationScanInstructionXL : SetupKioskFormBaseXL, IKioskViewTransition, IKioskActionSettings 
    {
        // Presentation Controller

        private FormCalibrationScanInstruction.IController MyController
        {
            get
            {
                return Controller as FormCalibrationScanInstruction.IController;
            }
        }

        private System.ComponentModel.Container components = null;
        private ImageBox imageInstruction;
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
        private Velneto.RetailPlatform.Media.IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;

        public FormCalibrationScanInstructionXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormCalibrationScanInstructionXL");
            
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.imageInstruction = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // imageInstruction
            // 
            this.imageInstruction.DatabaseKey = "FormCalibrationScanInstruction.PS10Large";
            this.imageInstruction.IdentifierForControl = "FormCalibrationScanInstruction.PS10Large";
            this.imageInstruction.Location = new System.Drawing.Point(437, 350);
            this.imageInstruction.Name = "imageInstruction";
            this.imageInstruction.Size = new System.Drawing.Size(590, 353);
            this.imageInstruction.StaticContentControl = false;
            this.imageInstruction.TabIndex = 2;
            // 
            // FormCalibrationScanInstructionXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.imageInstruction);
            this.MessageTextKey = "PrinterSetup.FormScanInstruction";

            this.Name = "FormCalibrationScanInstructionXL";

            this.ShowInTaskbar = false;
            this.Text = "FormCalibrationScanInstructionXL";
            this.Controls.SetChildIndex(this.imageInstruction, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region IKioskViewTransition Members

        /// <summary>
        /// Does nothing when no controller of this interface is assigned, leaving the designer's
        /// text and image in place.
        /// </summary>
        public void KioskViewActivated()
        {
            if( MyController != null)
            {
                MyController.EnteringForm();
                if (!MyController.validateInputDevice())
                {
                    _logger.LogInfo("Device is not a scan input device.");
                    DialogCalibrationDoneXL errorDlg = new DialogCalibrationDoneXL(5, "");
                    errorDlg.ShowDialog();
                    MyController.Fail();
                    return;
                }
                // These replace the defaults set in InitializeComponent, which are shown until
                // activation succeeds.
                this.MessageTextKey = MyController.getInstructionsText();
                imageInstruction.DatabaseKey = MyController.getInstructionsImage();
            }
        }
        #endregion

        #region IKioskActionSettings Members

        /// <summary>
        /// The action button is visible in every state.
        /// </summary>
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
                return "FormPrintScannerInstructions.ColorScan";
            }
        }

        /// <summary>
        /// Reads MyController without a null check, so a controller implementing this interface
        /// must be assigned whenever this property is read.
        /// </summary>
        public string ActionTextKey
        {
            get
            {
                return MyController.getActionText();
            }
        }

        #endregion
    }
}
