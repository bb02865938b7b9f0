using System;
using Velneto.PM.EnablerManagement;
using Velneto.PM.Views.SelectionViews;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.Admin.Tools
{
	/// <summary>
	/// Summary description for FormHostPMIOrderTrackerButtonController.
	/// </summary>
	internal class FormHostPMIOrderTrackerButtonController : GenericWorkflowButtonController
	{
		public FormHostPMIOrderTrackerButtonController( Navigator navigator )
			: base( navigator )
		{}

		public override bool CanLaunchUIP()
		{
			bool bCanEnter;
			try
			{
				bCanEnter = EnablerManager.IsDeviceEnabled( "TelroVioAustralia" );
			}
			catch(Exception e)
			{
				_log.LogErr("Exception occured while determining whether or not to display the PMI Order Tracker button. {0}", e.ToString());
				bCanEnter = false;
			}
			return bCanEnter;
		}

		private LoggingHelper _log = new LoggingHelper("FormHostPMIOrderTrackerButtonController");
	}
}
