/*
 * Shows the BTC enlargement setup button only when at least one of three enlargement device
 * enablers is on.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.EnablerManagement;
using Velneto.PM.Views.SelectionViews;

namespace Velneto.PM.Views.Btc
{
    public class SetupEnlargementBtcButtonController : GenericWorkflowButtonController
    {
        public SetupEnlargementBtcButtonController(Navigator navigator) : base(navigator)
        {
        }

        public override bool CanLaunchUIP()
        {
            // Checked in order and stops at the first enabled device; if all three are off, the
            // button cannot launch.
            bool canLaunch = EnablerManager.IsDeviceEnabled("APEXEnlargementLP") ||
                             EnablerManager.IsDeviceEnabled("APEXLustreEnlargementLP") ||
                             EnablerManager.IsDeviceEnabled("APEXMatteEnlargementLP");
            return canLaunch;
        }
        
    }
}
