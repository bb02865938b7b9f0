/*
 * Shows a timed yes/no question window once the kiosk view is activated, then hands the answer to
 * the controller and moves the flow on. KioskViewActivated queues ShowKKCDialog, which blocks on
 * the modal window until a button is pressed or the timeout passes. A timeout leads to
 * "timeout-exit" with nothing saved. A button press saves whether Yes was chosen and leads to
 * "continue". The Previous and StartOver properties are always false for this view.
 */
using System;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.MainScreen
{
    public class FormKKCDialogXL : KioskFormBaseXL, IKioskViewTransition
    {
        private System.ComponentModel.IContainer components;
        private ViewSettings _vs;
        /// <summary>
        /// Seconds before the window dismisses itself, passed to AutoDismissSeconds.
        /// </summary>
        private readonly int KKC_DLG_TIMEOUT = 120;

        #region Form Designer Code

        public FormKKCDialogXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            _vs = viewSettings;
            InitializeComponent();
        }

        public void KioskViewActivated()
        {
            // BeginInvoke posts the call to the form's message queue, so the blocking ShowDialog
            // runs after KioskViewActivated has returned.
            this.BeginInvoke(new System.EventHandler(this.ShowKKCDialog), new object[] { this, null });
        }

        public void ShowKKCDialog(object sender, System.EventArgs args)
        {
            Velneto.RetailPlatform.Gui.WPF.KioskMessageWindowXL kioskMessageWindow =
                new Velneto.RetailPlatform.Gui.WPF.KioskMessageWindowXL();

            kioskMessageWindow.BackgroundDatabaseKey = "Dialog.Background.Question";
            // Yes is listed second (index 1), which matches the ButtonPressed == 1 test below.
            kioskMessageWindow.LabelDatabaseKeys = "Common.No,Common.Yes";
            kioskMessageWindow.ButtonDatabaseKeys = "Dialog.Button.No,Dialog.Button.Yes";

            kioskMessageWindow.MessageDatabaseKey = "FormKKCDialog.Message";
            kioskMessageWindow.AutoDismissSeconds = KKC_DLG_TIMEOUT;

            kioskMessageWindow.ShowDialog();
            // A timeout is reported as AutoDismissButtonIndex rather than as a real button.
            if (kioskMessageWindow.ButtonPressed == kioskMessageWindow.AutoDismissButtonIndex)
            {
                this.MyController.FlowToWhere("timeout-exit");
            }
            else
            {
                // Saves true only for index 1; any other button press saves false.
                this.MyController.SaveResults(kioskMessageWindow.ButtonPressed == 1);
                this.MyController.FlowToWhere("continue");
            }

            kioskMessageWindow = null;
        }

        public override ViewChange InitializeKioskFormView()
        {
            return MyController.InitializeKioskFormView();
        }

        #endregion

        #region Properties

        private FormKKCDialog.IController MyController
        {
            get
            {
                // This direct cast throws InvalidCastException if the controller does not
                // implement FormKKCDialog.IController.
                return (FormKKCDialog.IController)this.Controller;
            }
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (null != components)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FormKKCDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.MessageText = "";
            this.Name = "FormKKCDialogXL";
            this.ResumeLayout(false);

        }
        #endregion

        #region Override Properties
        public override bool PreviousVisible
        {
            get
            {
                return false;
            }
        }

        public override bool StartOverVisible
        {
            get
            {
                return false;
            }
        }
        #endregion
    }
}
