using Velneto.RetailPlatform.Config;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.Views.SelectionViews;

namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
	/// <summary>
	/// Represents a button that launches the old grouping setup.
	/// </summary>
    public class SetupOldGroupingButtonController : GenericWorkflowButtonController
    {
        public SetupOldGroupingButtonController(Navigator navigator) : base(navigator)
        {
        }

        public override bool CanLaunchUIP()
        {
            return !UserModeSettings.IsEnabled("UM_GROUPING_FORM_ENABLED");
        }
    }
} // namespace Velneto.PM.Views.Setup.MultiHeadSetup
