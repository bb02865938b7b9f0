/*
 * A Windows Forms kiosk form that hosts the WPF paper selection container in an ElementHost. The
 * kiosk framework first asks InitializeKioskFormView whether to show the form, and that method
 * defers to the controller. On activation the container's DataContext is set to the controller
 * before the controller's EnteringForm is called.
 */
using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.WPF.Views.ProductsXL
{
    /// <summary>
    /// The XL paper selection screen (the view of FormPaperSelectionXLController and its panel and canvas kinds): a
    /// kiosk form hosting the WPF PaperSelectionXLContainer, whose data context is the controller. Before the view is
    /// shown the controller decides whether it is (ShouldShowForm); when shown, the controller loads its papers.
    /// </summary>
    public class FormPaperSelectionXL : KpkFormBaseXL, IKioskViewTransition
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Integration.ElementHost _elementHost;
        private PaperSelectionXLContainer _paperSelectionXLContainer;

        public FormPaperSelectionXL()
        {
            InitializeComponent();
        }

        public FormPaperSelectionXL(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();
        }

        private FormPaperSelectionXLController MyController
        {
            get { return Controller as FormPaperSelectionXLController; }
        }

        public override ViewChange InitializeKioskFormView()
        {
            // With no paper selection controller, the form is shown.
            return MyController != null ? MyController.ShouldShowForm() : ViewChange.AcceptShow;
        }

        public override void KioskViewActivated()
        {
            // Set before EnteringForm so the container is already bound when the load starts
            // changing properties.
            _paperSelectionXLContainer.DataContext = MyController;
            if (MyController != null)
            {
                MyController.EnteringForm();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The host sits 90 pixels down and fills the rest of the 1920 by 1080 form, and
        /// SetChildIndex 0 brings it to the front.
        /// </summary>
        private void InitializeComponent()
        {
            this._elementHost = new System.Windows.Forms.Integration.ElementHost();
            this._paperSelectionXLContainer = new PaperSelectionXLContainer();
            this.SuspendLayout();
            // 
            // _elementHost
            // 
            this._elementHost.Location = new System.Drawing.Point(0, 90);
            this._elementHost.Name = "_elementHost";
            this._elementHost.Size = new System.Drawing.Size(1920, 990);
            this._elementHost.TabIndex = 8;
            this._elementHost.Text = "_elementHost";
            this._elementHost.Child = this._paperSelectionXLContainer;
            // 
            // FormPaperSelectionXL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this._elementHost);
            this.Name = "FormPaperSelectionXL";
            this.Text = "FormPaperSelectionXL";
            this.Controls.SetChildIndex(this._elementHost, 0);
            this.ResumeLayout(false);
        }
    }
}
