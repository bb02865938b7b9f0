/*
 * Shows a WPF product selector inside a Windows Forms kiosk view. The constructor reads the
 * ProductType, Categories and MediaTypes attributes from the view settings. On activation the form
 * binds the controller as the container's data context, then pushes those three values into the
 * controller and calls EnteringForm. The container later reads ProductType from that data context
 * to choose which selector control to show.
 */
using System.ComponentModel;
using Velneto.PM.GUIComponentsXL;
using Microsoft.ApplicationBlocks.UIProcess;
using FormTypeEnum = Velneto.PM.GUIComponentsXL.FormTypeEnum;
using Velneto.PM.GUIComponents;
namespace Velneto.PM.WPF.Views.ProductsXL
{
    public class FormProductSelectionXL : KpkFormBaseXL, IKioskViewTransition
    {
        #region PRIVATE

        private string _productType;
        private string _categories;
        private string _mediaTypes;

        #endregion
        
        #region PRIVATE

        /// <summary>
        /// Null when the assigned controller does not implement this form's IController.
        /// </summary>
        private IController MyController { get { return Controller as IController; } }

        #endregion
 
        #region PUBLIC
        public interface IController
        {
            void EnteringForm();

            #region Product Selection XL Controller Abstract Property Implementations
            string ProductType { get; set; }

            string Categories { get; set; }

            string MediaTypes { get; set; }

            #endregion
        }
        #endregion

        #region Construction / Destruction

		/// <summary>
		/// Builds only the layout; the three filter fields stay null.
		/// </summary>
		public FormProductSelectionXL()
        {
            InitializeComponent();
		}

		/// <summary>
		/// A blank attribute is stored as null rather than as text, so Categories="  " leaves
		/// _categories null.
		/// </summary>
		public FormProductSelectionXL(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();

            var categories = viewSettings.Navigator.GetAttribute("Categories", "");
            if (string.IsNullOrWhiteSpace(categories))
            {
                _categories = null;
            }
            else
            {
                _categories = categories;
            }

            var mediaTypes = viewSettings.Navigator.GetAttribute("MediaTypes", "");
            if (string.IsNullOrWhiteSpace(mediaTypes))
            {
                _mediaTypes = null;
            }
            else
            {
                _mediaTypes = mediaTypes;
            }

            // Unlike the other two attributes, ProductType is kept as read even when empty.
            _productType = viewSettings.Navigator.GetAttribute("ProductType", "");
            
		}
        #endregion

        

        public override bool PreviousVisible
        {
            get { return false; }
        }

      

      
        
        public override void KioskViewActivated()
        {
            // Binding happens first; the copy below runs only when the controller implements
            // IController, so otherwise the filters and EnteringForm are skipped.
            _productSelectionXLContainer.DataContext = Controller as FormProductSelectionXLController;
            if (MyController != null)
            {

                // Values are copied before EnteringForm so the controller sees them when it
                // starts.
                MyController.ProductType = _productType;
                MyController.Categories = _categories;
                MyController.MediaTypes = _mediaTypes;
               
                MyController.EnteringForm();
            }
            
        }

        #region Implement IDispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// The host is placed 90 pixels down at 1920 by 990 and brought to the front with
        /// SetChildIndex 0.
        /// </summary>
        private void InitializeComponent()
        {
            this._elementHost = new System.Windows.Forms.Integration.ElementHost();
            _productSelectionXLContainer = new ProductSelectionXLContainer();

            this.SuspendLayout();

            // 
            // _elementHost
            // 
            this._elementHost.Location = new System.Drawing.Point(0, 90);
            this._elementHost.Name = "_elementHost";
            this._elementHost.Size = new System.Drawing.Size(1920, 990);
            this._elementHost.TabIndex = 8;
            this._elementHost.Text = "_elementHost";
            this._elementHost.Child = this._productSelectionXLContainer;
            // 
            // FormProductSelectionXL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1200, 768);
            this.Controls.Add(this._elementHost);
            this.Name = "FormProductSelectionXL";
            this.Text = "FormMultiPanelSelection";


            this.Controls.SetChildIndex(this._elementHost, 0);

            this.ResumeLayout(false);
        }

        #region PRIVATE MEMBERS
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Integration.ElementHost _elementHost;
        private ProductSelectionXLContainer _productSelectionXLContainer;
        #endregion
    }
}
