/*
 * Controls the order release workflow button, letting its UI process launch only while the enabler
 * manager reports the KioskMarketplace device as enabled.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.Views.SelectionViews;

namespace Velneto.SOLROTIA.KioskMarketplace
{
    public class OrderReleaseButtonController : GenericWorkflowButtonController
    {
        public OrderReleaseButtonController(Navigator navigator)
            : base(navigator)
        {

        }
        
        public override bool CanLaunchUIP()
        {
            return EnablerManager.IsDeviceEnabled("KioskMarketplace");
        }
    }
}
