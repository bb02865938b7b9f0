using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.MIKEObjects
{
	/// <summary>
	/// Upsell bookkeeping of an order's products, run by MIKE once the shopping cart has been converted to an order.
	/// </summary>
	public static class OrderProductUpsellHelper
	{
		private static readonly LoggingHelper _log = new LoggingHelper("OrderProductUpsellHelper");

		/// <summary>
		/// Ends the upsell of the order <paramref name="orderID"/>: the upsell products accepted are now in the order.
		/// </summary>
		public static void PostOrderConversion_ProcessUpsellCompletion(int orderID)
		{
			_log.LogInfo("PostOrderConversion_ProcessUpsellCompletion - upsell completed for order {0}", orderID);
		}
	}
}
