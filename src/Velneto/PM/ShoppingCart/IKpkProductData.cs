namespace Velneto.PM.ShoppingCart
{
	/// <summary>
	/// The kiosk's (Kpk) name of the PM product data (creator, sorting of the cart): the same members as IBralarenProductData.
	/// </summary>
	public interface IKpkProductData : IBralarenProductData
	{
	}
}
