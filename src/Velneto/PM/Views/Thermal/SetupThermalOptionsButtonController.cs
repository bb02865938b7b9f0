/*
 * Decides whether the thermal options setup button may launch its workflow, based only on
 * application and device enabler checks.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.EnablerManagement;


namespace Velneto.PM.Views.Thermal
{
    public class SetupThermalOptionsButtonController : GenericWorkflowButtonController
    {
        public SetupThermalOptionsButtonController(Navigator navigator)
            : base(navigator)
        { }

        public override bool CanLaunchUIP()
        {
            bool b_retVal = false;
            // Launch is allowed when PrintsInMinutesSetup is enabled and ApexOrderSummary is not,
            // or when either device enabler is on; for example, ApexOrderSummary enabled still
            // permits launch if "70XX" is enabled.
            b_retVal = (EnablerManager.IsApplicationEnabled("ApexOrderSummary") == false && EnablerManager.IsApplicationEnabled("PrintsInMinutesSetup"))
                || EnablerManager.IsDeviceEnabled("70XX")
                || EnablerManager.IsDeviceEnabled("AnyThermalPrinterSupportingWhiteborderLocal");
            return b_retVal;
        }
    }
}
