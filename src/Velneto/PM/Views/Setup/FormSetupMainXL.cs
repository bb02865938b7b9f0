/*
 * A 1920x1080 setup screen built on a generic workflow form that lays out selections as a grid of
 * buttons. It shows Previous and Start Over, disables the cart and the action button, and ignores
 * timeouts. On activation it calls EnteringForm on the controller, if the controller implements
 * the setup interface, before the base activation runs.
 */
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Setup
{
    public class FormSetupMainXL : Velneto.PM.Views.SelectionViews.FormGenericWorkflow2XL, IKioskViewTransition, IKioskActionSettings
    {
        private System.ComponentModel.Container components;

        /// <summary>
        /// Sets no grid values, so the base class's layout values stay in effect.
        /// </summary>
        public FormSetupMainXL()
        {
            InitializeComponent();
        }

        public FormSetupMainXL(ViewSettings settings) : base(settings)
        {
            InitializeComponent();

            // Set the default values for the buttons etc. for a grid display of
            // selections.
            ButtonWidth = 270;
            ButtonHeight = 225;
            FirstButtonX = 200;
            FirstButtonY = 150;
            // Four per row with a limit of sixteen gives four rows per page; the last row starts
            // at 150 + 3 × 225 = 825.
            ButtonsPerRow = 4;
            MaxButtonsPerPage = 16;
            // A 295 spacing with 270-wide buttons leaves a 25-pixel gap between columns, while
            // vertical spacing equals button height.
            HorizButtonSpacing = 295;
            VerticalButtonSpacing = 225;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private FormSetupMain.IController MyController
        {
            // The 'as' cast yields null when the controller lacks the setup interface, which is
            // why activation checks for null.
            get { return Controller as FormSetupMain.IController; }
        }

        /// <summary>
        /// Its EnteringForm does nothing.
        /// </summary>
        public class DummyController : KioskFormController, FormSetupMain.IController
        {
            public DummyController(Navigator navigator) : base(navigator)
            {
            }
            public void EnteringForm()
            {
            }
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FormSetupMainXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Name = "FormSetupMainXL";
            this.Text = "FormSetupMainXL";
            this.ResumeLayout(false);

        }
        #endregion

        #region IView Members

        public override bool PreviousVisible
        {
            get { return true; }
        }

        public override bool StartOverVisible
        {
            get { return true; }
        }

        public override bool CartEnabled
        {
            get { return false; }
        }

        #endregion

        #region IKioskActionSettings Members
        public bool ActionVisible
        {
            get { return false; } // No action button on this screen
        }

        public string ActionGraphicKey
        {
            get { return ""; }
        }

        public string ActionTextKey
        {
            get { return ""; }
        }
        #endregion IKioskActionSettings Members

        #region IKioskViewTransition Members

        public override void KioskViewActivated()
        {
            if (MyController != null)
			{
                MyController.EnteringForm();
            }
            // The base runs after the controller has been notified.
            base.KioskViewActivated();
        }

        protected override bool VerifyStartOver()
        {
            // Always approves, replacing whatever check the base would make.
            return true;
        }

        /// <summary>
        /// Don't want any timeout behavior on this screen
        /// </summary>
        public override void HandleTimeout()
        {
            // ignore
        }
        #endregion
    }
}
