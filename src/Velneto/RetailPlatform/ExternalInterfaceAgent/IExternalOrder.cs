using System;

namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	/// <summary>
	/// Generic order instance.  This order contains references to orders in the
	/// external services' API's.
	/// </summary>
	public interface IExternalOrder
	{
		/// <summary>
		/// This is the time the order was placed at the retail order.
		/// </summary>
		DateTime OrderDateTime { get; set; }

		/// <summary>
		/// The priority this order was given by the retailer or the customer.
		/// </summary>
		uint Priority { get; set; }

		/// <summary>
		/// This is an optional back reference that the calling client is able to use
		/// to reference its order.
		/// </summary>
		string ExternalReferenceID { get; set; }
	}
}
