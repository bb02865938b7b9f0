using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.Config;
using Velneto.PM.Views.SelectionViews;

namespace Velneto.PM.Views.Btc
{
    /// <summary>
    /// Used to evaluate if the DPS is to be used for the btc disk routing rather than the custom routing controls.
    /// This is a temporary solution to working around the issue of the management tool always on enabler and an invalid user mode which should always start configuration
    /// </summary>
    public class SetupDiskRoutingButtonController : GenericWorkflowButtonController
    {
        public SetupDiskRoutingButtonController(Navigator navigator)
            : base(navigator)
        {
        }

        public override bool CanLaunchUIP()
        {
            bool canLaunch = EnablerManager.IsApplicationEnabled("SetupBTCButton") &&
                                             !UserModeSettings.IsEnabled("UM_ROUTING_FORM_ENABLED");
            return canLaunch;
        }

    }
}
