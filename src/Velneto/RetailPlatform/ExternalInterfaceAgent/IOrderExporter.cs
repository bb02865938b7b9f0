namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	/// <summary>
	/// IOrderExporter - a set of methods to export orders, query for status, and manage an order event handler delegate.
	/// </summary>
	public interface IOrderExporter
	{
		event ExportStatusHandler ExportOrderStatusChange;

		void ExportOrder(IOrderToExport order);

		void ExportOrder(object persistentOrderHandle);

		ExportOrderStatus GetOrderStatus(string velnetoExportOrderId);

		ExportOrderSupportedFeatures SupportedFeatures
		{
			get;
		}
	}
}
