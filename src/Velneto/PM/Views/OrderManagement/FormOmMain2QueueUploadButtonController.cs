/*
 * Allows the upload-queue button to launch only when EnablerManager reports UploadQueueEnabled,
 * the same test FormOmMainController uses, without its catch that returns false.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.EnablerManagement;


namespace Velneto.PM.Views.OrderManagement
{
	public class FormOmMain2QueueUploadButtonController : GenericWorkflowButtonController
	{



		public FormOmMain2QueueUploadButtonController(Navigator navigator)
			: base(navigator)
		{
		}


		public override bool CanLaunchUIP()
		{
            bool bEnabled = EnablerManager.IsDeviceEnabled("UploadQueueEnabled");

			return bEnabled;
		}



	}
}
