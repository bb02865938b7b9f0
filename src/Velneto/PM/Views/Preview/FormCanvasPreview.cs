using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;

namespace Velneto.PM.Views.Preview
{
    /// <summary>
    /// Form view for Canvas Preview
    /// </summary>
    public class FormCanvasPreview : FormComboImage, IKioskViewTransition
    {
        private System.ComponentModel.IContainer components;

        private DummyController _dummy;

        // Create an instance of the canvasHelper object to support operations on the canvas
        Velneto.PM.AppObjects.CanvasHelper canvasHelper = new Velneto.PM.AppObjects.CanvasHelper();


        /// <summary>
        /// Constructor of FormCanvasPreview
        /// </summary>
        /// <param name="viewSettings">Collection of view settings</param>
        public FormCanvasPreview(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();

        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FormCanvasPreview
            // 
            // 
            
    
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region CanvasProduct

        // Properties for retrieving the canvas border size and wrap size
        public double wrapSize
        {
            get { return CanvasPrintsSettings.galleryWrap; }
        }

        public double borderSize
        {
            get { return CanvasPrintsSettings.borderSize; }
        }

        public override void HandleAction()
        {
            CanvasPreviewController.handleAction = true;

            // Create canvas product before going to the cart page
            CanvasPreviewController.CreateCanvasProduct();

            axImxViewer1.Visible = false;
            CanvasPreviewController.handleAction = false;

            base.HandleAction();
        }

        protected override void createCanvasProduct()
        {
            CanvasPreviewController.CreateCanvasProduct();
        }

        public override void HandlePrevious()
        {
            // Remove the canvas product we created from the cart
            CanvasPreviewController.RemoveCanvasProduct();

            base.HandlePrevious();
        }

        void IKioskViewTransition.KioskViewActivated()
        {
            base.KioskViewActivated();
        }
        #endregion

        protected IController CanvasPreviewController
        {
            get
            {

                if (this.Controller == null && this.DebugMode)
                {
                    if (_dummy == null)
                    {
                        _dummy = new DummyController(null);
                    }
                    return _dummy;
                }
                else
                {
                    return this.Controller as IController;
                }
            }
        }

        // Internal class to provide default values for retrieving all the values
        // right now have just retrieving the border and wrap thickness
        public class DummyController : KioskFormController, IController
        {
            public DummyController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator) : base(navigator)
            {
            }

            public double borderSize()
            {
                return 1;
            }

            public double wrapSize()
            {
                return 1;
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

            public void GetProductPageSize(out double canvasWidth, out double canvasHeight)
            {
                canvasWidth = 0;
                canvasHeight = 0;
            }


            public void GetProductMainHoleSize(out double imageWidth, out double imageHeight)
            {
                imageWidth = 0;
                imageHeight = 0;
            }
        }


        // Interface defining the operations provided by the FormCanvasPreview
        public interface IController
        {
            double borderSize();
            double wrapSize();
            bool borderApp();
            bool wrapApp();
            void CreateCanvasProduct();
            bool handleAction { get; set; }
            void RemoveCanvasProduct();
            void SetCTSInProduct(string filename);
            OrientationEnum ProductOrientation(Image img);
            void GetProductPageSize(out double canvasWidth, out double canvasHeight);
            void GetProductMainHoleSize(out double imageWidth, out double imageHeight);
        }
    }
}
