/*
 * Workflow button controller whose CanLaunchUIP override returns true unconditionally, so its
 * workflow launches without the Spoke device check used by the other hub-and-spoke buttons.
 */
using Velneto.PM.Views.SelectionViews;

namespace Velneto.PM.Views.HubAndSpoke
{
    /// <summary>
    /// Summary description for SetupHubAndSpokeCatalogConfigButtonController.
    /// </summary>
    public class SetupHubAndSpokeCatalogConfigButtonController : GenericWorkflowButtonController
    {
        public SetupHubAndSpokeCatalogConfigButtonController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator)
            : base(navigator)
        {
        }

        public override bool CanLaunchUIP()
        {
            bool canLaunchUIP = true;
            return canLaunchUIP;
        }
    }
}
