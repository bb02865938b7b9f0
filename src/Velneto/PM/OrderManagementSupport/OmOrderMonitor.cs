using System;
using System.Collections;
using System.Threading;
using EPXORDERSTATUSLib;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.PermanentServices;

namespace Velneto.PM.OrderManagementSupport
{
	/// <summary>
	/// Follows the kiosk's orders for order management and the checkout screens: the orders being made
	/// (ActiveOrders), the done ones (CompletedOrders) and those being canceled (CancelingOrders). It reads them
	/// from the print server's order status (the permanent service EpxOrderStatus) when one runs, else from the
	/// database, looks at them again every few seconds, moves each order to the list of its new state and tells
	/// OrderStatusUpdated.
	/// </summary>
	public class OmOrderMonitor
	{
		public delegate void OrderStatusUpdatedEvent(int orderid, OrderStatus status);

		/// <summary>An order changed its state.</summary>
		public event OrderStatusUpdatedEvent OrderStatusUpdated;
		/// <summary>An order is being fulfilled.</summary>
		public event MonitorFulfillmentHandler MonitorFulfillment;

		private const int PollMilliseconds = 3000;
		private static readonly object _lock = new object();
		private static OmOrderMonitor _instance;

		private readonly OmOrderCollection _activeOrders = new OmOrderCollection();
		private readonly OmOrderCollection _completedOrders = new OmOrderCollection();
		private readonly OmOrderCollection _cancelingOrders = new OmOrderCollection();
		private readonly IEpxOrderStatusCollection _orderStatus;
		private readonly LoggingHelper _log = new LoggingHelper("OmOrderMonitor");
		private Timer _timer;
		private bool _loadCompletedOrdersOnDemand = true;
		private bool _cachedCompletedOrdersLoaded;

		public static OmOrderMonitor Instance
		{
			get
			{
				lock (_lock)
				{
					if (_instance == null)
					{
						_instance = new OmOrderMonitor();
						_instance.Start();
					}
					return _instance;
				}
			}
		}

		private OmOrderMonitor()
		{
			try
			{
				_orderStatus = PermanentServices.GetService("EpxOrderStatus") as IEpxOrderStatusCollection;
			}
			catch (Exception ex)
			{
				_log.LogWarn("No order status service: {0}", ex.Message);
			}
			_activeOrders.OrderStatusCtrl = _orderStatus;
			_completedOrders.OrderStatusCtrl = _orderStatus;
			_cancelingOrders.OrderStatusCtrl = _orderStatus;
		}

		#region properties

		public OmOrderCollection ActiveOrders { get { return _activeOrders; } }
		public OmOrderCollection CompletedOrders { get { return _completedOrders; } }
		public OmOrderCollection CancelingOrders { get { return _cancelingOrders; } }

		/// <summary>The active, completed and canceling orders in one collection.</summary>
		public OmOrderCollection AllOrders
		{
			get
			{
				OmOrderCollection all = new OmOrderCollection();
				lock (_lock)
				{
					foreach (OmOrderCollection orders in new OmOrderCollection[] { _activeOrders, _completedOrders, _cancelingOrders })
					{
						for (int i = 0; i < orders.Count; i++)
							all.Add(orders[i]);
					}
				}
				return all;
			}
		}

		/// <summary>The print server's order status; null when none runs.</summary>
		public IEpxOrderStatusCollection OrderStatusControl { get { return _orderStatus; } }

		/// <summary>The number of orders being printed.</summary>
		public int NumInProgressOrders
		{
			get
			{
				int count = 0;
				lock (_lock)
				{
					for (int i = 0; i < _activeOrders.Count; i++)
					{
						if (_activeOrders[i].OrderState == OrderStatus.Printing)
							count++;
					}
				}
				return count;
			}
		}

		/// <summary>True when the completed orders are read only while the completed orders screen shows them.</summary>
		public bool IsLoadCompletedOrdersOnDemand
		{
			get { return _loadCompletedOrdersOnDemand; }
			set { _loadCompletedOrdersOnDemand = value; }
		}

		#endregion

		#region methods

		/// <summary>Pauses every order being printed.</summary>
		public void PauseActiveOrders()
		{
			lock (_lock)
			{
				for (int i = 0; i < _activeOrders.Count; i++)
				{
					if (_activeOrders[i].OrderState == OrderStatus.Printing)
						_activeOrders[i].PauseOrder();
				}
			}
		}

		/// <summary>Reads the completed orders of the kept days (the clean-up's retention) from the database.</summary>
		public void LoadCachedCompletedOrders()
		{
			lock (_lock)
			{
				if (_cachedCompletedOrdersLoaded)
					return;
				_completedOrders.Clear();
				ArrayList appsToIgnore = new ArrayList();
				string apps = OrderManagementSettings.AppsToIgnore;
				if (!string.IsNullOrEmpty(apps))
				{
					foreach (string app in apps.Split(','))
					{
						if (app.Trim().Length > 0)
							appsToIgnore.Add(app.Trim());
					}
				}
				int loaded = _completedOrders.LoadOrders(OrderStatus.COMPLETE, Math.Max(1, OrderManagementSettings.CurrentKeepDoneOrders),
					"completionTime", OrderManagementSettings.MaxCacheDoneOrderThumbs, appsToIgnore);
				_cachedCompletedOrdersLoaded = true;
				_log.LogInfo("LoadCachedCompletedOrders: {0} order(s)", loaded);
			}
		}

		/// <summary>Lets the completed orders go again when they are read on demand.</summary>
		public void RemoveCachedCompletedOrders()
		{
			if (!_loadCompletedOrdersOnDemand)
				return;
			lock (_lock)
			{
				_completedOrders.Clear();
				_cachedCompletedOrdersLoaded = false;
			}
		}

		/// <summary>Tells MonitorFulfillment that an order is being fulfilled.</summary>
		internal void RaiseMonitorFulfillment(int orderId)
		{
			if (MonitorFulfillment != null)
				MonitorFulfillment(orderId);
		}

		private void Start()
		{
			lock (_lock)
			{
				if (_orderStatus != null)
					_activeOrders.LoadActiveOrders(OrderManagementSettings.MaxCacheDoneOrderThumbs);
			}
			if (!_loadCompletedOrdersOnDemand)
				LoadCachedCompletedOrders();
			Poll();
			_timer = new Timer(delegate { Poll(); }, null, PollMilliseconds, PollMilliseconds);
		}

		/// <summary>
		/// Looks at the orders again: new orders of the database join the active ones, and each active order
		/// whose state changed goes to the list of its state, with OrderStatusUpdated.
		/// </summary>
		internal void Poll()
		{
			ArrayList changed = new ArrayList();
			try
			{
				lock (_lock)
				{
					foreach (int orderId in ActiveOrderIdsInDatabase())
					{
						if (!_activeOrders.Contains(orderId) && !_completedOrders.Contains(orderId) && !_cancelingOrders.Contains(orderId))
						{
							_activeOrders.CreateOrder(orderId, OrderManagementSettings.CacheNewOrderThumb);
							OmOrderInfo order = _activeOrders.GetOrderObj(orderId);
							if (order != null)
								changed.Add(order);
						}
					}
					for (int i = _activeOrders.Count - 1; i >= 0; i--)
					{
						OmOrderInfo order = _activeOrders[i];
						OrderStatus before = order.OrderState;
						if (!order.UpdateOrderInfo() || order.OrderState == before)
							continue;
						if (order.OrderState == OrderStatus.Completed)
							_completedOrders.MoveOrder(_activeOrders, order.OrderID);
						else if (order.OrderState == OrderStatus.Canceling)
							_cancelingOrders.MoveOrder(_activeOrders, order.OrderID);
						changed.Add(order);
					}
				}
			}
			catch (Exception ex)
			{
				_log.LogErr("Poll: {0}", ex.ToString());
			}

			foreach (OmOrderInfo order in changed)
			{
				_log.LogInfo("Order {0}: {1}", order.OrderID, order.OrderState);
				if (order.OrderState == OrderStatus.Printing && MonitorFulfillment != null)
					MonitorFulfillment(order.OrderID);
				if (OrderStatusUpdated != null)
					OrderStatusUpdated(order.OrderID, order.OrderState);
			}
		}

		/// <summary>The orders of the database that are created, being made or paused, and not purged.</summary>
		private ArrayList ActiveOrderIdsInDatabase()
		{
			ArrayList ids = new ArrayList();
			IOrderCollection orders = null;
			try
			{
				orders = (IOrderCollection)new BOFactory().GetBONoRows("OrderCollection");
				string filter = "status IN (" + (int)OrderStatus.CREATED + "," + (int)OrderStatus.INPROCESS + "," + (int)OrderStatus.PAUSED +
					") AND (purgedfromwip IS NULL OR purgedfromwip = '0')";
				foreach (IRow row in orders.GetRows(true, filter))
					ids.Add(Convert.ToInt32(row.Id));
			}
			finally
			{
				if (orders != null)
					orders.Dispose();
			}
			return ids;
		}

		#endregion
	}
}
