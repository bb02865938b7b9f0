/*
 * A setup button whose launch action runs SystemModuleHelper.Install without calling the base
 * launch. Whether the button is available is left to the base class.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.SelectionViews;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Setup
{
    public class InstallSoftwareButtonController : GenericWorkflowButtonController
	{
        public InstallSoftwareButtonController(Navigator navigator) : base(navigator)
        {
        }

        public override void LaunchUIP()
        {
            SystemModuleHelper.Install();
        }
    }
}
