using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.Instructions;

namespace Velneto.PM.Views.WebApp
{
    /// <summary>
    /// Controller for the device instructions screen.
    /// </summary>
    public class PrintScanInputDeviceInstructionsController : Velneto.PM.Views.Instructions.PrintScanInputDeviceInstructionsController
    {
        /// <summary>
        /// Constructor. Stores the navigator.
        /// </summary>
        /// <param name="navigator"></param>
        public PrintScanInputDeviceInstructionsController(Navigator navigator) : base(navigator) { }

        /// <summary>
        /// This property gets the count of scanned items. Here it always returns 0.
        /// </summary>
        public override int NumberOfImages
        {
            get { return 0; }
        }

        /// <summary>
        /// Overridden to avoid creating thumbnails.
        /// </summary>
        /// <param name="page"></param>
        public override void GenerateThumbnail(int page)
        {
            // Do nothing
        }
    }
}
