/*
 * Lets the active-queue button launch unconditionally: CanLaunchUIP always returns true, matching
 * the main menu's treatment of the active queue as always available.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.EnablerManagement;


namespace Velneto.PM.Views.OrderManagement
{
	public class FormOmMain2QueueActiveButtonController : GenericWorkflowButtonController
	{


		public FormOmMain2QueueActiveButtonController(Navigator navigator)
			: base(navigator)
		{

		}


		public override bool CanLaunchUIP()
		{

			bool bShow = true;

			return bShow;
		}

	}
}
