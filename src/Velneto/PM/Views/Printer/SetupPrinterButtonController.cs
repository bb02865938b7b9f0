using Velneto.PM.EnablerManagement;
using Velneto.PM.Views.SelectionViews;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Printer
{
    /// <summary>
    /// Summary description for SetupPrinterButtonController.
    /// </summary>
    public class SetupPrinterButtonController : GenericWorkflowButtonController
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="navigator"></param>
        public SetupPrinterButtonController(Navigator navigator) : base(navigator)
        {
        }
        /// <summary>
        /// Determine if the UIP is enabled
        /// </summary>
        /// <returns></returns>
        public override bool CanLaunchUIP()
        {
            bool enabled = false;
            enabled = EnablerManager.IsApplicationEnabled(_launchName);

            return enabled;
        }




    }
}
