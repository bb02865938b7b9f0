/*
 * Defines a full-screen order-management kiosk form that lays out its workflow buttons in a fixed
 * grid, hides the cart, action, start-over and queue-manager buttons, and shows a Done button in
 * the previous slot. Its controller is reached through the base form's Controller property. On
 * activation the form notifies that controller, and when the view is initialized it asks the
 * controller for a ViewChange based on the number of buttons displayed. Timeout and previous both
 * lead to start over.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.GUIComponents;
using Velneto.PM.Views.SelectionViews;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.OrderManagement
{
    public class FormOmMain2XL : FormGenericWorkflow2XL, IKioskActionSettings, INavigationPanelReflectionSettings
    {
        private System.ComponentModel.Container components = null;

        public interface IController
        {
            void EnteringForm();
            ViewChange ShouldShowForm(int numVisibleButtons);
        }

        /// <summary>
        /// Sets no button geometry, so the grid values are whatever the base form provides.
        /// </summary>
        public FormOmMain2XL()
        {
            InitializeComponent();
        }

        public FormOmMain2XL(ViewSettings settings) : 
            base(settings)
        {
            InitializeComponent();

            // With 4 per row and 16 per page, a page holds four rows. Columns begin at X 200 and
            // rows at Y 150. The 295 horizontal spacing leaves 25 pixels between 270-wide buttons,
            // while the vertical spacing equals the button height.
            ButtonWidth = 270;
            ButtonHeight = 225;
            FirstButtonX = 200;
            FirstButtonY = 150;    
            ButtonsPerRow = 4;
            MaxButtonsPerPage = 16;
            HorizButtonSpacing = 295;
            VerticalButtonSpacing = 225;
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// The as cast yields null when Controller does not implement FormOmMain2.IController.
        /// </summary>
        private FormOmMain2.IController MyController
        {
            get { return Controller as FormOmMain2.IController; }
        }

        #region Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);

            this.ButtonPlatformVisible = true;

            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.MessageTextKey = "FormOmMain.Message";
            this.MinimumSize = new System.Drawing.Size(1918, 1038);
            this.Name = "FormOmMain2XL";
            this.Text = "FormOmMain2";

            this.ResumeLayout(false);
        }
        #endregion

        #region IKioskActionSettings Members

        public override bool CartVisible
        {
            get { return false; }
        }

        public bool ActionVisible
        {
            get { return false; }
        }

        public string ActionGraphicKey
        {
            get { return ""; }
        }

        public string ActionTextKey
        {
            get { return ""; }
        }

        public override bool PreviousVisible
        {
            get { return true; }
        }

        public override string PreviousBtnKey
        {
            get { return "Common.SmallDone"; }
        }

        public override string PreviousTextKey
        {
            get { return "Common.Done"; }
        }

        public override bool StartOverVisible
        {
            get { return false; }
        }

        /// <summary>
        /// The controller is told about entry before the base activation runs, and it is skipped
        /// when MyController is null.
        /// </summary>
        public override void KioskViewActivated()
        {
            if (MyController != null)
            {
                MyController.EnteringForm();           
            }
            base.KioskViewActivated();
        }

        public override ViewChange InitializeKioskFormView()
        {
            // Unlike KioskViewActivated, this call is not guarded against a null MyController.
            ViewChange changes = MyController.ShouldShowForm(NumButtonsDisplay);

            return changes;
        }

        #endregion

        #region INavigationPanelReflectionSettings Members

        public string PreviousReflectionKey
        {
            get { return "Common.SmallYellowReflection"; }
        }

        public string ActionReflectionKey
        {
            // Action and start-over get no reflection, which matches their hidden buttons.
            get { return null; }
        }

        public string StartOverReflectionKey
        {
            get { return null; }
        }

        #endregion

        #region GenericWorkflowBaseForm overrides

        public override bool QueueManagerButtonVisible
        {
            get { return false; }
        }

        public override bool QueueManagerButtonVisibleWhenIdle
        {
            get { return false; }
        }

        /// <summary>
        /// Always returns true, so this form never blocks start over at this check.
        /// </summary>
        protected override bool VerifyStartOver()
        {
            return true;
        }

        #endregion

        public override void HandleTimeout()
        {
            HandleStartOver();
        }

        /// <summary>
        /// Done sits in the previous slot, so pressing it returns the kiosk to the start.
        /// </summary>
        public override void HandlePrevious()
        {
            // There is no previous for this view
            HandleStartOver();
        }
    }
}
