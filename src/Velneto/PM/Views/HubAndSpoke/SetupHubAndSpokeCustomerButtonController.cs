/*
 * Workflow button controller whose launch is gated on the Spoke device. CanLaunchUIP allows
 * launching only when EnablerManager reports "Spoke" as enabled, and the constructor only forwards
 * the navigator.
 */
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.Views.HubAndSpoke
{
    /// <summary>
	/// Summary description for SetupHubAndSpokeCustomerButtonController.
	/// </summary>
	internal class SetupHubAndSpokeCustomerButtonController : GenericWorkflowButtonController
	{
        public SetupHubAndSpokeCustomerButtonController( Microsoft.ApplicationBlocks.UIProcess.Navigator navigator )
            : base( navigator )
        {
        }

        public override bool CanLaunchUIP()
        {
            // The result depends entirely on the enabler state at the time of the call.
            bool canLaunchUIP = EnablerManager.IsDeviceEnabled( "Spoke" );
            return canLaunchUIP;
        }
	}
}
