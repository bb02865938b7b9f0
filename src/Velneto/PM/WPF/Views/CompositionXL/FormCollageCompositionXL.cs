using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The collage composition screen. Its page (the collage editor and its trays) and its controller are not in the
    /// tree: written here is what the composition pages' trays ask of its controller, the collage's background helper
    /// that the background tray (BottomBackgroundTrayContent) shows.
    /// </summary>
    public class FormCollageCompositionXL : WpfKpkFormBaseXL
    {
        /// <summary>
        /// An interface for our controller.
        /// </summary>
        public interface IController
        {
            ICollageBackgroundHelper BackgroundHelper { get; }
        }

        public FormCollageCompositionXL()
        {
        }

        public FormCollageCompositionXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
        }

        /// <summary>
        /// No page is hosted yet.
        /// </summary>
        protected override void DisposeElementHostControls()
        {
        }
    }
}
