using System;

namespace Velneto.RetailPlatform.BusinessObjects
{
	/// <summary>
	/// An order's business objects as the rendition editors and fulfiller workers read them: the order row, its products
	/// (with their ProductInfo rows), customer and fulfiller, and the outgoing product map (see RpBOOrderHelper).
	/// </summary>
	public interface IRpBOOrderHelper : IDisposable
	{
		/// <summary>Loads order <paramref name="orderId"/>; false when there is no such order.</summary>
		bool Init(int orderId);

		int OrderId { get; }
		IRow Order { get; }
		IProductCollection ProductColl { get; }
		/// <summary>The order's customer; null when it has none.</summary>
		IRow Customer { get; }
		IRowCollection OutgoingProductMapColl { get; }

		IRow GetProduct(int productId);
		/// <summary>The ProductInfo row of the product's product identifier; null when there is none.</summary>
		IRow GetProductInfo(int productId);
		/// <summary>The products of order <paramref name="orderId"/> that the fulfiller worker <paramref name="workerName"/> looks at.</summary>
		IProductCollection GetProductFulfillCollection(IBOFactory factory, int orderId, string workerName);
	}

	public interface IRpBOOrderHelper2 : IRpBOOrderHelper
	{
		/// <summary>The order's fulfiller; null when it has none.</summary>
		IRow Fulfiller { get; }
	}

	public interface IRpBOOrderHelper4 : IRpBOOrderHelper2
	{
		/// <summary>The value of the order attribute <paramref name="name"/>; null when the order has none.</summary>
		string GetOrderAttribute(string name);

		/// <summary>
		/// The property <paramref name="propertyName"/> of product <paramref name="productIdentifier"/> at <paramref name="destination"/>
		/// (ProductDestinationProperty); with <paramref name="fallBackToProduct"/>, or with no destination, the product's own
		/// (ProductProperty) when the destination has none. Null when neither has it.
		/// </summary>
		string GetProductProperty(string productIdentifier, string destination, string propertyName, bool fallBackToProduct);
	}
}
