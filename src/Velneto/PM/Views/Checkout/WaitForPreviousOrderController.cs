/*
 * Waits until no order on the print server is actively printing, then moves on. On initialization
 * it loads the order status collection; if that collection is null or no order is printing, it
 * navigates "continue" and never shows. Otherwise it subscribes to order monitor status updates.
 * Each update rechecks all orders and raises OnProgress at 100 once none prints. DoEnd and
 * DoCancel unsubscribe, then navigate "continue" or "cancel".
 */
using EPXORDERSTATUSLib;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.CommonForms;
using Velneto.PM.OrderManagementSupport;
using Velneto.RetailPlatform.BusinessObjects;



namespace Velneto.PM.Views.Checkout
{
	/// <summary>
	/// This is the controller for the form dialog that waits until no previous order
	/// is actively printing.
	/// </summary>
	public partial class WaitForPreviousOrderController : KioskFormController, ICancelProgressController
	{
		public WaitForPreviousOrderController(Navigator navigator) : base(navigator) {}

#region ICancelProgressController Members

		public event ProgressHandler				OnProgress;
		public event ProgressFailureHandler			OnProgressFailure;
		public event ProgressRestartHandler			OnProgressRestart;

		public bool ShowProgressBar()
		{
			return false;
		}

		public bool ShowMessage()
		{
			return true;
		}

		public bool ShowFailure()
		{
			return true;
		}

		public void SetViewSettings(ViewSettings settings)
		{
		}

#endregion

#region IProgressController Members

		public string ProgressContext
		{
			get
			{
				return "WaitForPreviousOrderDialog";
			}
		}

		public void DoBegin()
		{
		}

		public void DoEnd(bool bFailure)
		{
			// Unsubscribe before leaving so later status updates no longer raise progress on this
			// controller.
			unhook();
			Navigate("continue");
		}

		public void DoCancel()
		{
			unhook();
			Navigate("cancel");
		}
#endregion

		void ShutupCompiler()
		{
			// eliminate warning CS0067: the event 'xx' is never used
			OnProgressFailure.GetHashCode();
			OnProgressRestart.GetHashCode();
		}

	    LoggingHelper _logger;

		protected LoggingHelper Logger
		{
			get
			{
				if (_logger == null)
				{
					_logger = new LoggingHelper("WaitForPreviousOrderController");
				}
				return _logger;
			}
		}

	    /// <summary>
	    /// Returns at the first entry whose order is actively printing; an empty collection gives
	    /// false. A failed lookup is swallowed and leaves the flag false, so that entry counts as
	    /// not printing.
	    /// </summary>
	    private bool AnyOrdersMakingThermalPrints()
		{
			bool b = false;

			foreach(IEpxOrderStatusEntry entry in _orderStatus)
			{
				try
				{
					b = OrderManagementSupport.OmOrderMonitor.Instance.AllOrders.GetOrderObj(entry.orderid).IsActivelyPrinting;
					if (b)
						break;
				}
				catch
				{
				}
			}

			return b;
		}

		private void _orderStatus_OnOrderUpdated(int orderid)
		{
			if (!AnyOrdersMakingThermalPrints()) 
			{
				// OnProgress is null when nothing subscribed, so check before raising.
				if (OnProgress != null)
					OnProgress(this, new ProgressEventArgs (100)); // 100% complete -> will go to next page
			}
		}
		
		// shown only while a previous order makes thermal prints (the print server's order status tells)
		public ViewChange InitializeKioskFormView()
		{
			// The collection is cached here because every later recheck in the update handler
			// reads it.
			_orderStatus = OmOrderMonitor.Instance.OrderStatusControl;
			if (_orderStatus == null || !AnyOrdersMakingThermalPrints())
			{
				Logger.LogInfo("No previous order is printing, not waiting");
				Navigate("continue");
				return ViewChange.DontShow;
			}

			// Must be removed in unhook. Removing with a new delegate works because delegates
			// compare by target and method.
			OmOrderMonitor.Instance.OrderStatusUpdated += new OmOrderMonitor.OrderStatusUpdatedEvent(OrderMonitor_OrderStatusUpdated);
			return ViewChange.Show;
		}

		private void OrderMonitor_OrderStatusUpdated(int orderid, OrderStatus status)
		{
			_orderStatus_OnOrderUpdated(orderid);
		}

		private void unhook()
		{
			OmOrderMonitor.Instance.OrderStatusUpdated -= new OmOrderMonitor.OrderStatusUpdatedEvent(OrderMonitor_OrderStatusUpdated);
		}

		EPXORDERSTATUSLib.IEpxOrderStatusCollection _orderStatus;
	}

}
