/*
 * Workflow button controller gated on the "Spoke" device: CanLaunchUIP passes through
 * EnablerManager's answer, and the constructor just hands the navigator to the base class.
 */
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.Views.HubAndSpoke
{
    /// <summary>
	/// Summary description for SetupHubAndSpokePosterButtonController.
	/// </summary>
	internal class SetupHubAndSpokePosterButtonController : GenericWorkflowButtonController
	{
        public SetupHubAndSpokePosterButtonController( Microsoft.ApplicationBlocks.UIProcess.Navigator navigator )
            : base( navigator )
        {
        }

        public override bool CanLaunchUIP()
        {
            // The device name must match the one used by the other Spoke-gated buttons.
            bool canLaunchUIP = EnablerManager.IsDeviceEnabled( "Spoke" );
            return canLaunchUIP;
        }
	}
}
