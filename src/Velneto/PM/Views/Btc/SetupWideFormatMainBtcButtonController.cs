/*
 * Lets the wide-format BTC setup workflow launch only when the poster device enabler is on.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.PM.EnablerManagement;
using Velneto.PM.Views.SelectionViews;

namespace Velneto.PM.Views.Btc
{
	public class SetupWideFormatMainBtcButtonController : GenericWorkflowButtonController
	{
		#region Constructors
		public SetupWideFormatMainBtcButtonController( Navigator navigator )
			: base(navigator)
		{
		}
		#endregion

		private const string APEXPOSTERLP = "APEXPosterLP";

        /// <summary>
        /// This checks a device enabler, unlike the BTC and offsite buttons, which check
        /// application enablers.
        /// </summary>
        public override bool CanLaunchUIP()
        {
            bool launchUIP = false;

            // If the APEX Poster LP is installed
            if (EnablerManager.IsDeviceEnabled(APEXPOSTERLP))
            {
                launchUIP = true;
            }

            return launchUIP;
        }
    }
}
