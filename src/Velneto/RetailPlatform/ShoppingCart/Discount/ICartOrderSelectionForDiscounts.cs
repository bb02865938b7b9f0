using System;

namespace Velneto.RetailPlatform.ShoppingCart.Discount
{
	public enum QualifiedProductSort
	{
		Destination = 0,
		PricesDescending,
		PricesAscending
	}

	/// <summary>
	/// An interface for objects that implement
	/// the functionality of
	/// initializing themselves from a shopping cart object.
	/// </summary>
	/// <remarks>Instead of accessing the cart object directly, or passing a 
	/// reference to themselves to the order, the implementing object
	/// configures itself from the cart object.</remarks>
	public interface ICartOrderSelectionForDiscounts
	{
		/// <summary>Configures the implementing object using the given
		/// shopping cart object.</summary>
		/// <param name="shoppingCart">Cart whose products (and possibly charges) are used to setup the 
		/// implementing object.</param>
		/// <param name="productGetsPricedPredicate">Predicate that determines whether a given product
		/// is to get priced (getting the method to return <see langword="true" />),
		/// or not priced (<see langword="false" />).</param>
		/// <param name="chargeGetsPricedPredicate">Predicate that determines whether a given charge
		/// is to get priced (getting the method to return <see langword="true" />),
		/// or not priced (<see langword="false" />).</param>
		/// <param name="updateDiscounts">If <see langword="true" />, tells the
		/// cart object to update its discounts to apply.</param>
		void InitFromOrder(IShoppingCart shoppingCart, 
		                   Predicate<IShoppingCartItem> productGetsPricedPredicate,
		                   Predicate<Charge> chargeGetsPricedPredicate,
		                   bool updateDiscounts);
	}
}
