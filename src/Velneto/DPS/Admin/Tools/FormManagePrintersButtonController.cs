using System;
using Velneto.PM.Views.SelectionViews;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.Admin.Tools
{
	/// <summary>
	/// Summary description for FormManagePrintersButtonController.
	/// </summary>
	public class FormManagePrintersButtonController : GenericWorkflowButtonController
	{
		public FormManagePrintersButtonController( Navigator navigator ) : base( navigator )	
		{}

		/// <summary>
		/// Returns true if the destination is available
		/// </summary>
		public override bool CanLaunchUIP()
		{
			try
			{
				return DestinationMgr.Mgr.ThermalA6DestinationAvailable();
			}
			catch(Exception e)
			{
				_log.LogErr("Exception occurred while determining the availability of the small format printers. {0}", e.ToString());
			}
			return false;
		}

		private LoggingHelper _log = new LoggingHelper("FormManagePrintersButtonController");
	}
}
