namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	/// <summary>
	/// Generic order instance.  This order contains references to orders in the
	/// external services' API's.
	/// </summary>
	public interface IOrderToExport : IExternalOrder
	{
		string VelnetoExportOrderId
		{
			get;
			set;
		}

		object VelnetoOrderId
		{
			get;
			set;
		}
	}
}
