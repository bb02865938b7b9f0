/*
 * Decides whether the lab setup button may start its workflow, using the enabled lab destinations
 * for the current DPS slot and a device enabler as fallback.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.PM.EnablerManagement;
using Velneto.PM.Views.SelectionViews;

namespace Velneto.PM.Views.Btc
{
	public class SetupLabMainBtcButtonController : GenericWorkflowButtonController
	{
		#region Constructors
		public SetupLabMainBtcButtonController( Navigator navigator )
			: base(navigator)
		{
		}
		#endregion

        /// <summary>
        /// When the destination query succeeds, the result is true only if it found at least one
        /// destination, with no fallback; the AnyLabBTC device enabler is consulted only when the
        /// query itself returns false.
        /// </summary>
        public override bool CanLaunchUIP()
        {
            bool launchUIP = false;
            string[] destinations;
            if (DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(eMediaType.lab, MultiheadHelper.DPSSlot, out destinations))
            {
                if (destinations != null && destinations.Length > 0)
                {
                    launchUIP = true;
                }
            }
            else
            {
                if (EnablerManager.IsDeviceEnabled("AnyLabBTC"))
                {
                    launchUIP = true;
                }
            }
            return launchUIP;
        }
    }
}
