/*
 * Workflow button controller for hub-and-spoke setup that hands its navigator to the generic base
 * class and never blocks launching the UIP.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.SelectionViews;

namespace Velneto.PM.Views.HubAndSpoke
{
    public class SetupHubAndSpokeButtonController : GenericWorkflowButtonController
    {
        public SetupHubAndSpokeButtonController(Navigator navigator) : base(navigator)
        {
        }

        public override bool CanLaunchUIP()
        {
            bool blCanLuanch = true;

            return blCanLuanch;
        }

    }
}
