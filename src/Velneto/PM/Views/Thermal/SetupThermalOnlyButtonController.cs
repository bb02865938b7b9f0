using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.Views.Thermal
{
    /// <summary>
    /// This just check --> Service Startup --> PrintsInMinutesSetup enabler.
    /// It will not check if there are extra printers installed in the kiosk.
    /// </summary>
    internal class SetupThermalOnlyButtonController : GenericWorkflowButtonController
    {
        public SetupThermalOnlyButtonController(Navigator navigator)
            : base(navigator)
        { 
        }

        public override bool CanLaunchUIP()
        {
            bool b_retVal = false;
            b_retVal = EnablerManager.IsApplicationEnabled("PrintsInMinutesSetup");
            return b_retVal;
        }
    }
}
