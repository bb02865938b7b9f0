namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	/// <summary>
	/// Generic order instance.  This order contains references to orders in the
	/// external services' API's.
	/// </summary>
	public interface IOrder2 : IOrder
	{
		Fulfiller Fulfiller
		{
			get;
			set;
		}

		string PaymentMethod
		{
			get;
			set;
		}

		string OrderNumber
		{
			get;
			set;
		}

		bool ManifestAlreadyUploaded
		{
			get;
			set;
		}
	}
}
