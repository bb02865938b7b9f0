/*
 * Workflow button controller that lets its workflow launch only while the "Spoke" device is
 * enabled; the constructor adds no setup of its own.
 */
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.Views.HubAndSpoke
{
    /// <summary>
	/// Summary description for SetupHubAndSpokeDeliveryOptionsButtonController.
	/// </summary>
	public class SetupHubAndSpokeDeliveryOptionsButtonController : GenericWorkflowButtonController
	{
        public SetupHubAndSpokeDeliveryOptionsButtonController( Microsoft.ApplicationBlocks.UIProcess.Navigator navigator )
            : base( navigator )
        {
        }

        public override bool CanLaunchUIP()
        {
            // If the enabler reports "Spoke" as disabled, CanLaunchUIP returns false.
            bool canLaunchUIP = EnablerManager.IsDeviceEnabled( "Spoke" );
            return canLaunchUIP;
        }
	}
}
