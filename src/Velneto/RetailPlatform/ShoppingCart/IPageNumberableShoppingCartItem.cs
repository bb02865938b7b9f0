namespace Velneto.RetailPlatform.ShoppingCart
{
	/// <summary>
	/// Interface to be implemented by all shopping cart items that allow for
	/// page-numbering (page ordering).
	/// </summary>
	public interface IPageNumberableShoppingCartItem
	{
		bool? PageNumbersEnabledOverride { get; set; }
	}
}
