using System;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.AppObjects
{
	/// <summary>What the order station shows of an order of the DLX database beside its production status.</summary>
	public static class OrderInfoHelper
	{
		private static LoggingHelper _log = new LoggingHelper("OrderInfoHelper");

		/// <summary>Where the order came from: the client that made it (the Order's originatingClient: a kiosk, the station,
		/// a web site), "" when it names none or the order cannot be read.</summary>
		public static string OrderSource(int orderId)
		{
			try
			{
				IRow order = (IRow)new BOFactory().GetBO("Order", orderId, false);
				try
				{
					object source = order["originatingClient"];
					return source == null || source is DBNull ? "" : source.ToString().Trim();
				}
				finally
				{
					order.Dispose();
				}
			}
			catch (Exception e)
			{
				_log.LogErr("Couldn't read the source of order {0}. {1}", orderId, e.ToString());
				return "";
			}
		}
	}
}
