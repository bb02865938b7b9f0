/*
 * Lets the 305 device setup workflow button start its UIP process only when the enabler manager
 * reports "305DeviceSetup" enabled, handing the navigator to the base controller.
 */
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.Views;
using Velneto.PM.Views.SelectionViews;



namespace Velneto.PM.Views.Setup305
{
    public class Setup305ButtonController : GenericWorkflowButtonController
    {
        public Setup305ButtonController(Navigator navigator)
            : base(navigator)
        {

        }

        /// <summary>
        /// The result comes straight from the enabler check, so the initial false never reaches the
        /// caller.
        /// </summary>
        public override bool CanLaunchUIP()
        {
            bool canLaunch = false;
            //Check for the presence of Enabler
            canLaunch = Velneto.PM.EnablerManagement.EnablerManager.IsApplicationEnabled("305DeviceSetup");
            return canLaunch;
        }

    }
}
