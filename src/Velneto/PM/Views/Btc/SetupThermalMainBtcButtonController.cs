/*
 * Decides whether the thermal setup button may start its workflow, based on the enabled thermal
 * destinations for the current DPS slot.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.PM.EnablerManagement;
using Velneto.PM.Views.SelectionViews;

namespace Velneto.PM.Views.Btc
{
	public class SetupThermalMainBtcButtonController : GenericWorkflowButtonController
	{
		#region Constructors
		public SetupThermalMainBtcButtonController( Navigator navigator )
			: base(navigator)
		{
		}
		#endregion

		/// <summary>
		/// Unlike the lab button there is no enabler fallback: a failed query, a null array or an
		/// empty array all give false.
		/// </summary>
		public override bool CanLaunchUIP()
		{
            bool launchUIP = false;
            string[] destinations;
            if (DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(eMediaType.thermal, MultiheadHelper.DPSSlot, out destinations))
            {
                if (destinations != null && destinations.Length > 0)
                {
                    launchUIP = true;
                }
            }
            return launchUIP;        
        }
	}
}
