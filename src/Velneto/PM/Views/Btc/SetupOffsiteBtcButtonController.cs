/*
 * Lets the offsite BTC setup button launch its workflow when either of two application enablers is
 * on.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.SelectionViews;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.Views.Btc
{
	public class SetupOffsiteBtcButtonController : GenericWorkflowButtonController
	{
		#region Constructors
		public SetupOffsiteBtcButtonController( Navigator navigator )
			: base(navigator)
		{
		}
		#endregion

		public override bool CanLaunchUIP()
		{
			bool canLaunchUIP = false;

            // The result is false only when both offsite setup applications are disabled.
            canLaunchUIP = (EnablerManager.IsApplicationEnabled("APEXOffsiteSetup") || EnablerManager.IsApplicationEnabled("APEXRuckZuckSetup"));

			return canLaunchUIP;
		}
	}
}
