/*
 * Allows the import-queue button to launch only when the ViewImportQueue setting is true, the same
 * setting FormOmMainController reads, but an exception here is not caught.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.EnablerManagement;


namespace Velneto.PM.Views.OrderManagement
{
	public class FormOmMain2QueueImportButtonController : GenericWorkflowButtonController
	{



		public FormOmMain2QueueImportButtonController(Navigator navigator)
			: base(navigator)
		{
		}


		public override bool CanLaunchUIP()
		{
            bool bEnabled = Velneto.PM.AppObjects.OrderManagementSettings.ViewImportQueue;

			return bEnabled;
		}



	}
}
