using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.EnablerManagement;


namespace Velneto.PM.Views.Thermal
{
    /// <summary>
    /// This is the thermal adaptation of the PrintForPay Calsetup button.
    /// The UIPID is hardcoded (refers to Thermal UIP).
    /// CanLaunchUIP's enable manager state value is hardcoded (refers to Thermal Setup Enable Manager state).
    /// </summary>
    public class SetupThermalButtonController : GenericWorkflowButtonController
    {
        public SetupThermalButtonController(Navigator navigator)
            : base(navigator)
        {
        }

        public override bool CanLaunchUIP()
        {
            bool b_retVal = false;
            b_retVal = EnablerManager.IsApplicationEnabled("PrintsInMinutesSetup") ||
                EnablerManager.IsDeviceEnabled("KODAKDL2100PRINTER");
            return b_retVal;
        }
    }
}
