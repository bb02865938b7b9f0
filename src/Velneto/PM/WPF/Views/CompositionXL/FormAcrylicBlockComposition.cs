/*
 * View for acrylic block composition. On activation it binds its container to the controller, runs
 * the shared setup, then hides the multi-panel elements and sets the step image keys.
 */
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    public class FormAcrylicBlockComposition : FormMultiPanelProductCompositionXL
    {
        public FormAcrylicBlockComposition(ViewSettings viewSettings)
                : base(viewSettings)
        {
            InitializeComponent();
            ConfigureEditButtons(viewSettings);
            _logger = new LoggingHelper("FormAcrylicBlockComposition");
        }

        public override void KioskViewActivated()
        {
            _viewActive = true;
            // If Controller is not an AcrylicBlockCompositionController, `as` yields null and the
            // container gets no data context.
            _container.DataContext = Controller as AcrylicBlockCompositionController;
            MoreActivatedSetup();
            // These values are set after MoreActivatedSetup, so they are the values left in place
            // for this activation.
            MyController.MultiPanelStuffVisible = Visibility.Hidden;
            MyController.CroppedImageLook = "AcrylicBlockProduct.StepTwo";
            MyController.PreviewImageLook = "AcrylicBlockProduct.StepThree";
        }
    }
}
