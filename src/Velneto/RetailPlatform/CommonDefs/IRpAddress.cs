namespace Velneto.RetailPlatform.CommonDefs
{
	/// <summary>
	/// A customer's address (billing, shipping...) as the shopping cart keeps it
	/// (IShoppingCart.AddCustomerAddress / GetCustomerAddresses / RemoveCustomerAddress).
	/// </summary>
	public interface IRpAddress
	{
	}
}
