using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.DPS.AppObjects
{
	/// <summary>The order station's view of the orders' production status in the DLX database.</summary>
	public class OrderStatusHelper
	{
		private static OrderStatusHelper _instance;
		private LoggingHelper _log = new LoggingHelper("OrderStatusHelper");

		public static OrderStatusHelper Instance
		{
			get
			{
				if (_instance == null)
					_instance = new OrderStatusHelper();
				return _instance;
			}
		}

		/// <summary>At start-up: the orders left paused (not purged from the work in progress) go back into process.</summary>
		public void CheckResumePausedOrders()
		{
			IBOFactory factory = new BOFactory();
			IOrderCollection orders = (IOrderCollection)factory.GetBO("OrderCollection");
			string constraints = "status='" + Convert.ToInt32(OrderStatus.PAUSED) + "' AND (purgedfromwip IS NULL OR purgedfromwip = '0')";
			foreach (IRow order in orders.GetDistributedRows(true, constraints))
			{
				order["status"] = (int)OrderStatus.INPROCESS;
				order.Update();
				_log.LogInfo("Paused order {0} resumed.", order["orderNumber"]);
				order.Dispose();
			}
		}

		/// <summary>Whether an order is still in production here (created, in process or paused, not purged from the work in progress).</summary>
		public bool AnyActiveOrders()
		{
			return CountOrders("(status='" + Convert.ToInt32(OrderStatus.CREATED) + "' OR status='" + Convert.ToInt32(OrderStatus.INPROCESS)
				+ "' OR status='" + Convert.ToInt32(OrderStatus.PAUSED) + "')") > 0;
		}

		/// <summary>The completed orders that wait to be picked up.</summary>
		public int AnyPickupOrders()
		{
			return CountOrders("status='" + Convert.ToInt32(OrderStatus.COMPLETE) + "' AND PickUpStatus='" + Convert.ToInt32(PickUpStatus.NEEDS_PICKUP) + "'");
		}

		/// <summary>The order numbers of the completed orders that wait to be picked up.</summary>
		public List<int> GetPickupOrderCollection()
		{
			IOrderCollection orders = (IOrderCollection)new BOFactory().GetBO("OrderCollection");
			List<int> orderNumbers = new List<int>();
			foreach (IRow order in orders.GetDistributedRows(true, "status='" + Convert.ToInt32(OrderStatus.COMPLETE) + "' AND PickUpStatus='"
				+ Convert.ToInt32(PickUpStatus.NEEDS_PICKUP) + "' AND (purgedfromwip IS NULL OR purgedfromwip = '0')"))
			{
				orderNumbers.Add(Convert.ToInt32(order["orderNumber"]));
				order.Dispose();
			}
			return orderNumbers;
		}

		/// <summary>The status a network order shows: on hold while it waits for the network, in error when sending it failed.</summary>
		public string GetNetworkOrderStatusString(BravoNex.CribState state)
		{
			switch (state)
			{
				case BravoNex.CribState.CribStateNetworkRequired:
					return MediaSupport.Instance.GetTextString("FormManageOrders.StatusNetworkHold");
				case BravoNex.CribState.CribStateNetworkFailed:
					return MediaSupport.Instance.GetTextString("FormManageOrders.StatusNetworkError");
				default:
					return "";
			}
		}

		private int CountOrders(string constraints)
		{
			IOrderCollection orders = (IOrderCollection)new BOFactory().GetBO("OrderCollection");
			IRow[] rows = orders.GetDistributedRows(true, constraints + " AND (purgedfromwip IS NULL OR purgedfromwip = '0')");
			foreach (IRow row in rows)
				row.Dispose();
			return rows.Length;
		}
	}
}
