/*
 * Decides whether the grouping setup workflow can be launched, based on a user mode setting.
 */
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.Views.SelectionViews;

//* Needed for Customer Pref's Button State Control
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.Setup.MultiHeadSetup
{

    public class SetupGroupingButtonController : GenericWorkflowButtonController
    {
        public SetupGroupingButtonController(Navigator navigator)
            : base(navigator)
        {
        }

        /// <summary>
        /// Launch is allowed only while the UM_GROUPING_FORM_ENABLED user mode is on.
        /// </summary>
        public override bool CanLaunchUIP()
        {
            return UserModeSettings.IsEnabled("UM_GROUPING_FORM_ENABLED");
        }

    }
}
