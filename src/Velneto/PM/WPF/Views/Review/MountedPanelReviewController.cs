using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.WPF.Views.Review
{
    /// <summary>
    /// Review controller of the mounted panel products (the single mounted panel review, SinglePanelReviewController,
    /// builds on it): the multi-panel review of the product the task's state holds.
    /// </summary>
    public class MountedPanelReviewController : FormReviewMultiPanelProductXLController
    {
        public MountedPanelReviewController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("MountedPanelReviewController");
        }
    }
}
