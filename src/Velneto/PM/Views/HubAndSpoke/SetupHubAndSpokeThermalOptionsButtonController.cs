using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.AppObjects;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.Views.HubAndSpoke
{
    class SetupHubAndSpokeThermalOptionsButtonController : GenericWorkflowButtonController
    {
        public SetupHubAndSpokeThermalOptionsButtonController(Navigator navigator)
            : base(navigator)
        {
        }

        public override bool CanLaunchUIP()
        {

            //check if thermal printer is present
            if (EnablerManager.IsDeviceEnabled("Spoke")) //thermal devicetype
            {   // Thermal printer is present, so check if any option is enabled 
                //to show the UIP 
                if (HubSettings.Instance.ShowPrintFinish
                    || HubSettings.Instance.ShowWhiteBorders)
                {   //One option is enabled, display the UIP
                    return true;
                }
            }

            //One or both of the options is not present for thermal printer
            return false;
        }
    }
}
