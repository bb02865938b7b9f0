/*
 * Main hub-and-spoke setup button controller that forwards its navigator to the generic workflow
 * base class.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.AppObjects;
using Velneto.PM.EnablerManagement;
namespace Velneto.PM.Views.HubAndSpoke
{
    public class SetupHubAndSpokeMainButtonController : GenericWorkflowButtonController
    {
        public SetupHubAndSpokeMainButtonController(Navigator navigator) : base(navigator)
        {
        }



        /// <summary>
        /// No condition is checked here, so the UIP can always be launched.
        /// </summary>
        public override bool CanLaunchUIP()
        {
            bool blCanLuanch = true;

            return blCanLuanch;
        }

    }
}
