using System.Collections.Generic;
using System.Runtime.InteropServices;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.Pricing
{
	/// <summary>
	/// The interface for the pricing calculator COM object
	/// </summary>
	[Guid("8B9ED23F-4A67-45ce-842D-38306C422F83")]
	public interface IPricingCalculator
	{
		/// <summary>
		/// Get or set the number of decimal places to report prices
		/// </summary>
		int DecimalPlaces { get;set;}

		/// <summary>
		/// Get or set whther the prices are reported in Normal Currency or Unit Currency mode
		/// </summary>
		/// <remarks>The currency mode determines whether prices are reported in normal money mode, 
		/// where costs are reported in the credit value of a unit, or they are reported in unit 
		/// currency mode, where costs are reported in the number of units required.
		/// eg. If a unit is worth $5, then a product costing $10 will be reported as $10 in normal 
		/// money mode and as 2 in unit currency mode.</remarks>
		eCurrencyMode CurrencyMode {get;set;}

		/// <summary>
		///  Determine whether taxes are applied when the currency mode is units
		/// </summary>
		bool DoNotTaxWhenCurrencyModeIsUnits  { get;set;}

		/// <summary>
		///  Get or set whether the prices include tax
		/// </summary>
		bool PricesIncludeTax {get;set;}

		/// <summary>
		///  Determines whether taxes may be applied to an order
		/// </summary>
		bool TaxEverything {get;set;}


		/// <summary>
		/// This should be called after the object is created to do a one-time setup.  
		/// Internally, it will create pricing info classes and calculate the order pricing.
		/// </summary>
		/// <param name="pOrderPricingAccessor">An object which supports the  IOrderPricingAccessor interface</param>
		/// <returns>integer indicating success or failure.  See PricingCalcErrors.cs for a list of return ids</returns> 
		int InitFromOrder([MarshalAs(UnmanagedType.IUnknown)] object pOrderPricingAccessor);


		/// <summary>
		/// Get the number of line items in the order.  For example, if you have a 6x4 print and a 8x10 print 
		/// in the order, there are 2 line items in the order.  See PricingCalcErrors.cs for a list of return ids.
		/// </summary>
		/// <param name="type">The type of line items we want to count.  eg. eLineType.LINE_ITEM_PRODUCT 
		/// indicates we want to count the number of product line items in the order.</param> 
		/// <returns>The number of line items</returns>
		int GetNumLineItems( eLineType type );

		/// <summary>
		/// Gets information about a line item in the order.
		/// </summary>
		/// <param name="type">The type of line item we want to count</param> 
		/// <param name="nIndex">The index, in the 0 length array of line items, of the line item we want information about.
		/// For fee or product line items, this index is the index in the order of the line iten.
		/// For charges or taxes, we've placed them into an array.  This index is the index into the array.</param>
		/// <param name="sItemId">the non-unique identifier of the product/fee the line item is associated with.  
		/// There may be multiple line items associated with an Item Id.  For example, if someone ordered 5 8x10's, 
		/// the item id would be 8X10.</param>
		/// <param name="sName">The name of the item</param>
		/// <param name="sUPC">The UPC of the item (not always set)</param>		
		/// <param name="quantity">The quantity associated with the line item.</param>
		/// <param name="solePrice">The price of a single product (e.g. 1 print)</param>
		/// <param name="bandPrice">The banding price of a single product; this is nonzero iff the pricer was configured to look for bands to apply</param>
		/// <param name="amount">The amount (cost) for the line item.  That is, sole price x quantity + tax x quantity</param>		
		/// <remarks>Typically, you'd call this method on each index in the range [0, NumLineItems - 1].  You would do this for each type of line item.</remarks>
		void GetLineItem( eLineType type, int nIndex, out string sItemId, out string sName, out string sUPC, out int quantity, 
			out decimal solePrice, out decimal bandPrice, out decimal amount );

		/// <summary>
		/// This method gets the string (not decimal) representation of the pricing info.
		/// </summary>
		/// <param name="type">The type of line item we want to get information about</param>
		/// <param name="nIndex">The index, in the 0 length array of line items, of the line item we want information about.
		/// For fee or product line items, this index is the index in the order of the line iten.
		/// For charges or taxes, we've placed them into an array.  This index is the index into the array.</param>
		/// <param name="sItemId">the non-unique identifier of the product/fee the line item is associated with.  
		/// There may be multiple line items associated with an Item Id.  For example, if someone ordered 5 8x10's, 
		/// the item id would be 8X10.</param>
		/// <param name="sName">The name of the item</param>
		/// <param name="sUPC">The UPC of the item (not always set)</param>
		/// <param name="quantity">The quantity associated with the line item.</param>
		/// <param name="ssolePrice">The price of a single product (e.g. 1 print)</param>
		/// <param name="sbandPrice">The banding price of a single product; this is nonzero iff the pricer was configured to look for bands to apply</param>
		/// <param name="samount">The amount (cost) for the line item.  That is, sole price x quantity + tax x quantity</param>		
		void GetLineItem( eLineType type, int nIndex, out string sItemId, out string sName, out string sUPC, out int quantity, 
			out string ssolePrice, out string sbandPrice, out string samount );

		/// <summary>
		/// Recalculates the pricing for the order.  This should be called if quantities, etc have changed
		/// and you want to recalculate the pricing.
		/// </summary>
		void Refresh();

	}


	/// <summary>
	/// Pricing calculator interface with additional GetLineItem method for returning bundle information
	/// in the retail channel.
	/// </summary>
	[Guid("32319683-BFC9-481b-A387-947FAE56612F")]
	public interface IPricingCalculator2 : IPricingCalculator
	{
		void GetLineItem( eLineType type, int nIndex, out string sItemId, out string sName, out string sUPC, out int quantity, 
					   out decimal solePrice, out decimal bandPrice, out decimal amount, out object bundleObj );

		void GetLineItem( eLineType type, int nIndex, out string sItemId, out string sName, out string sUPC, out int quantity, 
							out string ssolePrice, out string sbandPrice, out string samount, out object bundleObj );
	}


	/// <summary>
	/// Pricing calculator interface with an additional property for returning InvoiceComments.
	/// </summary>
	[Guid("3EE13633-D8F3-43b0-AE33-4EF32AB180EE")]
	public interface IPricingCalculator3 : IPricingCalculator2
	{
		string[] InvoiceComments {get;}
	}

	
	/// <summary>
	/// Pricing calculator interface with an additional property for returning bundle information in 
	/// the retail channel.
	/// </summary>
	[Guid("98C76B66-7507-4182-9143-1E70B21A1DFB")]
	public interface IBundlePricingInfo
	{
		/// <summary>
		/// Property to return the number of parts that make up the defined bundle product.
		/// </summary>
		int NumBundleParts { get; }

		/// <summary>
		/// Method to return information associated with a bundle part product that is based on index.
		/// </summary>
		/// <param name="nIndex">Index of the bundle part in a collection.</param>
		/// <param name="sProductIdentifier">Product identifier of the bundle part product.</param>
		/// <param name="sName">Display name of the bundle part product.</param>
		/// <param name="quantityOrdered">Quantity of this bundle part ordered.</param>
		/// <param name="quantityDefinedForBundle">Quantity of this part that is defined for the bundle.</param>
		void GetBundlePartLineItem( int nIndex, out string sProductIdentifier, out string sName, out int quantityOrdered, out int quantityDefinedForBundle );
	}


	/// <summary>
	/// A non-COM pricing interface that is the same as the COM pricing interface, 
	/// but uses .NET constructs instead of automation constructs.
	/// </summary>
	[ComVisible(false)]
	public interface INonCOMPricingCalculator
	{
		bool CalcDetailedLineItems {get; set;}

		
		/// <summary>
		/// Give for a product in the order, return information about the pricing for that product.
		/// Needed for exporting out pricing by product.
		/// </summary>
		/// <param name="nUniqueProdId">The product for which you wanteed to get pricing</param>
		/// <param name="unitPrice">The unit price of 1 print in the order (combined)</param>
		/// <param name="lineItemPrice">The line item price of all prints in the order, excluding tax (combined)</param>
		/// <param name="unitTaxTotal">The total unit tax for all printsin the order (combined)</param>
		/// <param name="arrSpecificTaxInfo">array containing additional information about the taxes that
		/// were applied to get unitTaxTotal.</param>
		void GetProductPricing( int nUniqueProdId, out decimal unitPrice, out decimal lineItemPrice, out decimal unitTaxTotal, out List<SpecificTaxInfo> arrSpecificTaxInfo );
	}


	/// <summary>
	/// Returns the total quantity of product copies sold on the order
	/// </summary>
	[Guid("ABFA4176-D7FB-4F7F-9C21-EC9A1D2B40AC")]
	public interface IPricingCalculator4 : IPricingCalculator3
	{
		int TotalNumberOfProductCopiesSold { get; }
	}


	/// <summary>
	///  Interface to return service level and destination information about a product that is configured for 
	///  split shipment.  Also return priceable item id for inner-transform and wholesale mode.
	/// </summary>
	[Guid("1E1C5C98-E572-4465-849A-F12D52CA4267")]
	public interface IPricingCalculator5 : IPricingCalculator4
	{
		void GetLineItem( eLineType type, int nIndex, out string sItemId, out string sName, out string sUPC, out int quantity, 
						  out decimal solePrice, out decimal bandPrice, out decimal amount, out eLineItemSubType subtype );

		void GetLineItem( eLineType type, int nIndex, out string sItemId, out string sName, out string sUPC, out int quantity, 
			out decimal solePrice, out decimal bandPrice, out decimal amount, out int serviceLevel, out string sDestination);

		void GetLineItem( eLineType type, int nIndex, out string sItemId, out string sName, out string sUPC, out int quantity, 
			out decimal solePrice, out decimal bandPrice, out decimal amount, out int serviceLevel, out string sDestination,
			out eLineItemSubType subtype );


		void GetLineItem( eLineType type, int nIndex, out string sItemId, out string sName, out string sUPC, out int quantity, 
			out decimal solePrice, out decimal bandPrice, out decimal amount, 
			out object bundleObj, out int serviceLevel, out string sDestination, out eLineItemSubType subtype, 
			out List<UsageInfo> usageInfos,
			out string priceableitemid );
	}
}
