namespace Velneto.RetailPlatform.Pricing
{
	/// <summary> Defines the types of line items available (e.g. single items, taxes, charges, etc.</summary>
	public enum eLineType
	{
		LINE_ITEM_ALL			= 0,	///< All the line items
		LINE_ITEM_PRODUCT		= 1,    ///< A ProductOrderItem
		LINE_ITEM_FEE			= 2,    ///< A FeeOrderItem
		LINE_ITEM_CHARGE		= 3,	///< A charge
		LINE_ITEM_TAX			= 4,    ///< A tax
		LINE_ITEM_NET_AMT		= 5,	///< The net amount
		LINE_ITEM_TOTAL_TAX_AMT	= 6,	///< The total tax amount
		LINE_ITEM_AMT_DUE		= 7,	///< The amount due
		LINE_ITEM_ORDER_LEVEL_PROMOTION = 8, ///< A order level promotion (a.k.a order level discount)

		// the names the callers give the same line items
		PRODUCT = LINE_ITEM_PRODUCT,
		eLineTypeAccessory = LINE_ITEM_PRODUCT,
		Fee = LINE_ITEM_FEE,
		ORDER_FEE = LINE_ITEM_FEE,
		FEE = LINE_ITEM_FEE,
		CHARGE = LINE_ITEM_CHARGE,
		Charge = LINE_ITEM_CHARGE,
		OTHER = LINE_ITEM_CHARGE,
		GIFT_CARD = LINE_ITEM_ORDER_LEVEL_PROMOTION,
		Tax = LINE_ITEM_TAX,
		TAX = LINE_ITEM_TAX,
		ORDER_SUBTOTAL = LINE_ITEM_NET_AMT,
		SUBTOTAL = LINE_ITEM_NET_AMT,
		TOTAL = LINE_ITEM_AMT_DUE,
		DISCOUNT = LINE_ITEM_ORDER_LEVEL_PROMOTION,
		ORDER_TOTAL = LINE_ITEM_AMT_DUE,
		eLineTypeTotal = LINE_ITEM_AMT_DUE,
		// the DPS label printer's spellings
		Product = LINE_ITEM_PRODUCT,
		Promotion = LINE_ITEM_ORDER_LEVEL_PROMOTION,
		SubTotal = LINE_ITEM_NET_AMT,
		TotalTax = LINE_ITEM_TOTAL_TAX_AMT,
		Total = LINE_ITEM_AMT_DUE,
		Balance = LINE_ITEM_AMT_DUE,
		// the DPS preview's spellings
		ProductLine = LINE_ITEM_PRODUCT,
		ChargeLine = LINE_ITEM_CHARGE,
		ItemLine = LINE_ITEM_TAX,
		NetAmountLine = LINE_ITEM_NET_AMT,
		OrderPromotionLine = LINE_ITEM_ORDER_LEVEL_PROMOTION,
		TaxLine = LINE_ITEM_TOTAL_TAX_AMT,
		AfterLine = LINE_ITEM_AMT_DUE,
		// the summary print worker's spellings (303)
		ProductLineItemType = LINE_ITEM_PRODUCT,
		ChargeLineItemType = LINE_ITEM_CHARGE,
		FeeLineItemType = LINE_ITEM_FEE,
		ServiceLineItemType = LINE_ITEM_ORDER_LEVEL_PROMOTION,
		TaxLineItemType = LINE_ITEM_TAX,
		SubtotalLineItemType = LINE_ITEM_NET_AMT,
		TotalLineItemType = LINE_ITEM_AMT_DUE
	};

	/// <summary> 
	/// Defines additional category information for a graph of line items.  This is used
	/// if inner transform and the wholesale flag are set, and we want to give the UI
	/// information about Product Proper line item, Product promotions, charges, etc.
	/// </summary>
	public enum eLineItemSubType
	{
		LINE_ITEM_SUBTYPE_UNDEFINED = 0,		///< No subtype
		LINE_ITEM_SUBTYPE_PRODUCT_PROPER = 1,	///< The product line item chosen by the user (or default product line item)
		LINE_ITEM_SUBTYPE_PRODUCT_PROMOTION = 2, ///< A product promotion (e.g. -$5.00 for a promotion)
		LINE_ITEM_SUBTYPE_PRODUCT_CHARGE = 3,   ///< A product charge (e.g. +$5.00 for same service)
		LINE_ITEM_SUBTYPE_PRODUCT_CREATIVE = 4, ///< A product creative (free product)

		// the names the callers give the same subtypes
		eLINE_ITEM_SUBTYPE_MAIN_PRODUCT = LINE_ITEM_SUBTYPE_PRODUCT_PROPER,
		eLINE_ITEM_SUBTYPE_RELATED_FEE = LINE_ITEM_SUBTYPE_PRODUCT_CHARGE,
		eLINE_ITEM_SUBTYPE_MEDIA_FEE = LINE_ITEM_SUBTYPE_PRODUCT_CHARGE,
		ProductProper = LINE_ITEM_SUBTYPE_PRODUCT_PROPER	// the summary print worker's spelling (303)
	};

	public enum eSortType
	{
		SORT_NORMAL,			///< Sort by item id
		SORT_SERVICE_LEVEL		///< Sort by service level, independent of item id
	};

	public enum eValueType
	{
		PRICE,		///< Indicates the value we will be working with is a currency price
		RATE		///< Indicates the value we will be working with is a rate (percentage)
	}
}
