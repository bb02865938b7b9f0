/*
 * Allows the completed-queue button to launch only when the ViewDoneOrders setting is true, the
 * same setting FormOmMainController reads, but an exception here is not caught.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.EnablerManagement;


namespace Velneto.PM.Views.OrderManagement
{
	public class FormOmMain2QueueCompletedButtonController : GenericWorkflowButtonController
	{



		public FormOmMain2QueueCompletedButtonController(Navigator navigator)
			: base(navigator)
		{
		}


		public override bool CanLaunchUIP()
		{
            bool bEnabled = Velneto.PM.AppObjects.OrderManagementSettings.ViewDoneOrders;

			return bEnabled;
		}



	}
}
