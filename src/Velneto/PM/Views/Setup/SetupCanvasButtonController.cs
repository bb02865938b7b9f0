/*
 * A setup button that is offered only when the APEXCanvas device is enabled. Launch behaviour
 * comes from the base class.
 */
using Velneto.PM.Views.SelectionViews;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using System.Windows.Forms;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.ProductSupport;


namespace Velneto.PM.Views.Setup
{
    public class SetupCanvasButtonController : GenericWorkflowButtonController
    {
        public SetupCanvasButtonController(Navigator navigator)
            : base(navigator) { }

        public override bool CanLaunchUIP()
        {
            bool result = false;
            // Availability comes from this single device enabler. No application enabler is
            // consulted.
            result = EnablerManager.IsDeviceEnabled("APEXCanvas");
            return result;
        }
    }
}
