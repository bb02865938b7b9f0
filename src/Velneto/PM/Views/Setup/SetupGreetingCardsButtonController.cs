/*
 * A setup button for greeting cards, available only when the AnyGreetingCardApplication enabler is
 * on.
 */
using Velneto.PM.Views.SelectionViews;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.Views.Setup
{
    public class SetupGreetingCardsButtonController : GenericWorkflowButtonController
    {
        public SetupGreetingCardsButtonController(Navigator navigator) : base(navigator)
        { }

        public override bool CanLaunchUIP()
        {
            // Unlike the canvas and remote activity buttons, this checks an application enabler
            // rather than a device enabler.
            bool canLaunch = EnablerManager.IsApplicationEnabled("AnyGreetingCardApplication");

            return canLaunch;
        }
    }
}
