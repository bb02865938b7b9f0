/*
 * Lets the BTC setup button launch its workflow only when one application enabler check passes.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.SelectionViews;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.EnablerManagement;


namespace Velneto.PM.Views.Btc
{
    public class SetupBtcButtonController : GenericWorkflowButtonController
    {

        #region Constructors
        public SetupBtcButtonController( Navigator navigator )
            : base(navigator)
        {
        }
        #endregion

        public override bool CanLaunchUIP()
        {
            // No other condition is checked, so the result follows the enabler alone.
            bool canLaunchUIP = EnablerManager.IsApplicationEnabled("SetupBTCButton");

            return canLaunchUIP;
        }
    }
}
