/*
 * Gates this workflow button on the Spoke device: CanLaunchUIP returns whatever
 * EnablerManager.IsDeviceEnabled("Spoke") reports, and the constructor only forwards the navigator
 * to GenericWorkflowButtonController.
 */
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.Views.HubAndSpoke
{
    /// <summary>
    /// Summary description for SetupHubAndSpokeDL2100ButtonController.
    /// </summary>
    public class SetupHubAndSpokeDL2100ButtonController : GenericWorkflowButtonController
    {
        public SetupHubAndSpokeDL2100ButtonController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator)
            : base(navigator)
        {
        }

        public override bool CanLaunchUIP()
        {
            // This is the same check the other Spoke-gated buttons in this namespace use.
            bool canLaunchUIP = EnablerManager.IsDeviceEnabled("Spoke");
            return canLaunchUIP;
        }
    }
}
