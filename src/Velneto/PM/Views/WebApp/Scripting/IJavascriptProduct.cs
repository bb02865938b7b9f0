using System.Collections.Generic;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.PM.Views.WebApp.Scripting
{
	/// <summary>
	/// The IJavascriptProduct interface is a simple object model representing a ProductInfo to the javascript
	/// used in the web app.
	/// </summary>
	public interface IJavascriptProduct
	{
		/// <summary>
		/// Gets the ID for the product.
		/// </summary>
		int ID { get; }

		/// <summary>
		/// Gets or sets the output ID for the product.
		/// </summary>
		string OutputID { get; set; }

		/// <summary>
		/// Gets or sets the quantity.
		/// </summary>
		int Quantity { get; set; }

		/// <summary>
		/// Gets or sets the URL for the product.
		/// </summary>
		string Url { get; set; }

		/// <summary>
		/// Gets the underlying product.
		/// </summary>
		ProductInfo Product { get; }

		/// <summary>
		/// Add this product to the order.
		/// </summary>
		/// <param name="order">The order to add the product to.</param>
		void AddToOrder(IBusinessObj order);

		/// <summary>
		/// (Re)initialize the product given the passed order and data.
		/// </summary>
		/// <param name="order">The order containing this product.</param>
		/// <param name="obj">The data to update the product with.</param>
		void Update(IBusinessObj order, Dictionary<string, object> obj);
	}
}
