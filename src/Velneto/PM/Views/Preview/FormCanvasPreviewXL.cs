/*
 * Shows the canvas print preview screen and passes its Next and Previous actions to a controller,
 * which adds or removes the canvas product. Every action goes through CanvasPreviewController.
 * That property returns the navigator's controller, or, in debug mode with no controller, a
 * DummyController of fixed values that is created once and reused. HandleAction sets the
 * controller's handleAction flag to true only while CreateCanvasProduct runs from that path.
 * Product creation through createCanvasProduct leaves the flag as it is.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Velneto.RetailPlatform.ShoppingCart;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.AppObjects;

using Velneto.PM.GUIComponentsXL;
using Velneto.PM.GUIComponents;

using Velneto.RetailPlatform.Media;


namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// Summary description for FormCanvasPreviewXL.
	/// </summary>
	public class FormCanvasPreviewXL : FormComboImageXL, IKioskViewTransition
	{
		private System.ComponentModel.IContainer components = null;
        private Velneto.PM.AppObjects.CanvasHelper canvasHelper = new Velneto.PM.AppObjects.CanvasHelper();

		public FormCanvasPreviewXL( ViewSettings viewSettings )
            : base(viewSettings)
        {
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();

            this.ResumeLayout(false);
            this.PerformLayout();
        }
		#endregion

        /// <summary>
        /// Reads the shared gallery-wrap value straight from CanvasPrintsSettings, not from the
        /// controller, so DummyController's fixed sizes never affect it.
        /// </summary>
        public double wrapSize
        {
            get
            {
                return CanvasPrintsSettings.galleryWrap;
            }
        }

        public double borderSize
        {
            get
            {
                return CanvasPrintsSettings.borderSize;
            }
        }

        /// <summary>
        /// The flag is set before the product is created and cleared before base.HandleAction runs,
        /// so only this CreateCanvasProduct call sees it true. The viewer is hidden before the base
        /// class moves on.
        /// </summary>
        public override void HandleAction()
        {
            CanvasPreviewController.handleAction = true;
            CanvasPreviewController.CreateCanvasProduct();
            this.axImxViewer1.Visible = false;
            CanvasPreviewController.handleAction = false;
            base.HandleAction();
        }

        protected override void createCanvasProduct()
        {
            CanvasPreviewController.CreateCanvasProduct();
        }

        /// <summary>
        /// Removes the product added on the way forward before the base class navigates back.
        /// </summary>
        public override void HandlePrevious()
        {
            CanvasPreviewController.RemoveCanvasProduct();
            base.HandlePrevious();
        }

        #region IKioskViewTransition Members

        /// <summary>
        /// Explicit interface member that does nothing but forward to the base class.
        /// </summary>
        void IKioskViewTransition.KioskViewActivated()
        {
            base.KioskViewActivated();
        }

		#endregion


		/// <summary>
		/// Easy access to the model object
		/// </summary>
		protected new FormCanvasPreview.IController CanvasPreviewController
		{
			// The cast uses as, so a real controller that does not implement
			// FormCanvasPreview.IController yields null here.
			get
			{
				if ( Controller == null && DebugMode )
				{
					if ( _dummy == null )
					{
						_dummy = new DummyController( null );
					}
					return _dummy;
				}
				else
				{
					return Controller as FormCanvasPreview.IController;
				}
			}
		}
		private FormCanvasPreviewXL.DummyController _dummy;

		public class DummyController : KioskFormController, FormCanvasPreview.IController
		{

			public DummyController( Navigator navigator )
				: base( navigator )
			{
			}

            public double borderSize()
            {
                return 1.0;
            }

            public double wrapSize()
            {
                return 1.0;
            }

            public bool borderApp()
            {
                return false;
            }

            public bool wrapApp()
            {
                return false;
            }

            public void CreateCanvasProduct()
            {
            }

            public bool handleAction
            {
                get;
                set;
            }

			public void RemoveCanvasProduct()
			{
			}

            public void SetCTSInProduct(string filename)
            {
            }

            public OrientationEnum ProductOrientation(Image img)
            {
                return OrientationEnum.Landscape;
            }
			
			public void GetProductPageSize( out double canvasWidth, out double canvasHeight )
			{
				canvasWidth = 0;
				canvasHeight = 0;
			}
			
			public void GetProductMainHoleSize( out double imageWidth, out double imageHeight )
			{
				imageWidth = 0;
				imageHeight = 0;
			}
		}
	}
}
