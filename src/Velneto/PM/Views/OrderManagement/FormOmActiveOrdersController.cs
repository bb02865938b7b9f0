using System;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.OrderManagementSupport;

namespace Velneto.PM.Views.OrderManagement
{
	/// <summary>
	/// Controller of the Active Orders Queue Form: the orders being made (OmOrderMonitor.ActiveOrders). Its Release
	/// button approves the selected orders and its Delete button cancels them, both through the print server's order
	/// status; the queue screens ask a Net2Retail order's cancel reason only on this queue (IActiveQueueController).
	/// </summary>
	public class FormOmActiveOrdersController : FormOmOrderQueueBaseController, FormOmOrderQueueBase.IActiveQueueController
	{
		public FormOmActiveOrdersController(Navigator navigator)
			: base(navigator)
		{
		}

		public bool IsActiveQueueForm()
		{
			return true;
		}

		public override void TaskButtonPressed(int whichButton, ArrayList selectedOrders)
		{
			switch ((EnumOmTaskButtons)whichButton)
			{
				case EnumOmTaskButtons.Release:
					MyOrderCollection.ApproveOrders(selectedOrders);
					break;
				case EnumOmTaskButtons.Delete:
					MyOrderCollection.CancelOrders(selectedOrders);
					break;
				default:
					_logger.LogWarn("TaskButtonPressed with unsupported button number of : " + whichButton.ToString());
					break;
			}
		}
	}
}
