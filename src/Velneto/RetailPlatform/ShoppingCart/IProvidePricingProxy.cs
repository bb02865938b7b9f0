/*
 * Lets an object hand out an IShoppingCartItem to price in its place.
 */
namespace Velneto.RetailPlatform.ShoppingCart
{
	public interface IProvidePricingProxy
	{
		IShoppingCartItem GetPricingProxy();
	}
}
