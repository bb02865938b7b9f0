/*
 * Enables the receipt setup workflow button only when the application enabler reports
 * "ReceiptSetup" as enabled; otherwise CanLaunchUIP returns false.
 */
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.Views.SelectionViews;

namespace Velneto.PM.Views.Receipt
{

	public class SetupReceiptButtonController : GenericWorkflowButtonController
	{

		#region Constructors

		public SetupReceiptButtonController(Navigator navigator)
			: base(navigator)
		{ }

		#endregion

		
		#region Overrides
		public override bool CanLaunchUIP()
		{
			bool enable = false;
			enable = EnablerManagement.EnablerManager.IsApplicationEnabled("ReceiptSetup");
			return enable;
		}
		#endregion
	}
}
