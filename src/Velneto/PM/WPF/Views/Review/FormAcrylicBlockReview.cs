/*
 * Runs the acrylic block review screen: each activation binds the review container to the
 * controller, hooks view-model and image-render events, and hides the product info area.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows;

namespace Velneto.PM.WPF.Views.Review
{
    public class FormAcrylicBlockReview : FormReviewMultiPanelProductXL
    {
        #region Constructor/Destructor
        public FormAcrylicBlockReview(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
            _logger = new RetailPlatform.Logging.LoggingHelper("FormAcrylicBlockReview");
        }
        #endregion

        #region Protected Members
        protected ReviewMultipanelProductContainer hostedComponent1;
        #endregion

        #region IKioskViewTransition Members
        public override void KioskViewActivated()
        {
            // If the controller is some other type, the cast gives null and the container is left
            // with no data context.
            _reviewContainer.DataContext = this.Controller as AcrylicBlockReviewController;
            _reviewContainer.AttachToViewModelEvents();

            // The image-render subscription is made only when MyController2 resolves to a
            // controller.
            if (MyController2 != null)
            {
                MyController2.ImageRendered += new RenderDoneHandler(ImageRenderedEvent);
            }
            
            MyController.EnteringForm();
            MyController.ProductInfoVisibility = Visibility.Collapsed;
            

        }
        #endregion
    }
}
