using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.ShoppingCart.Discount
{
	/// <summary>Interface to be implemented by classes
	/// that handle computing discount prices and the interactions
	/// with pricing-related objects (e.g. carts and orders).</summary>
	public interface IPricingCalculatorForDiscounts
	{
		/// <summary>Initializes the implementing object using
		/// the given order pricing accessor object.</summary>
		/// <param name="pOrderPricingAccessor">Order pricing accessor to use.</param>
		[PreserveSig]
		int InitFromOrder([In,MarshalAs(UnmanagedType.IUnknown)] object pOrderPricingAccessor);

		/// <summary>Gets the number of line items for goods in an order.</summary>
		int GetNumLineItemsForProducts();

		/// <summary>Gets the line item for goods in an order corresponding to the index.</summary>
		void GetLineItemForProducts(int nIndex, out string sItemId, out string sName, out string sUPC, out int quantity, out decimal solePrice, out decimal bandPrice, out decimal amount, out int serviceLevel, out string sDestination);

		/// <summary>Gets the number of line items for charges in an order.</summary>
		int GetNumLineItemsForCharges();

		/// <summary>Gets the line item for charges in an order corresponding to the index.</summary>
		void GetLineItemForCharges(int nIndex, out string sItemId, out string sName, out string sUPC, out int quantity, out decimal solePrice, out decimal bandPrice, out decimal amount);
	}
}
