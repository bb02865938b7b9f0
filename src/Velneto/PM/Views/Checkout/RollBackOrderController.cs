/*
 * A pass-through step that rolls back the inputs and products of the current order, then at once
 * navigates onward. Because it never displays, a failed rollback is logged rather than shown.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Checkout
{
	public class RollBackOrderController: KioskMessageBoxControllerBase
	{
		LoggingHelper _logger;
		private MIKE _mike;

		public RollBackOrderController(Navigator navigator) : base(navigator)
		{
		}

		public override ViewChange ShouldShowView()
		{
			try
			{
				// The session is looked up by the task id of the current State.
				ISession session = SessionManager.Instance.GetTaskSession(this.State.TaskId);
		
				_mike = (MIKE) session.GetBusinessObject("mike");
				_mike.RollbackInputsAndProductsInOrder();
			}
			catch(Exception e)
			{
                Logger.LogWarn("RollBackOrderController:DoBegin - exception rolling back the order, exception = " + e.Message);
			}

            // Runs whether or not the rollback succeeded, so the flow always moves on.
            this.Navigate("continue");

            // Returning NoChange together with the navigation above means this view is never
            // displayed.
            return ViewChange.NoChange;
		}

		protected LoggingHelper Logger
		{
			get
			{
				if(_logger == null)
					_logger = new LoggingHelper("RollBackOrderController");
				return _logger;
			}
		}
	}
}
