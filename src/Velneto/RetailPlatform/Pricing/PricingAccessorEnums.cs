namespace Velneto.RetailPlatform.Pricing
{
	/// <summary> How an order accessor applies its product filter (list of product ids).</summary>
	public enum eFilterType
	{
		None,		///< No filter: every product of the order
		Include,	///< Only the products in the filter
		Exclude,	///< Every product except those in the filter

		// the names the callers give the same filters
		eFilterTypeInclude = Include,
		Unfilteredbyselectbyvalues = Include,
		eFilterTypeExclude = Exclude
	};

	/// <summary> The stage a product of an order must have reached to be read by an order accessor.</summary>
	public enum eProductStage
	{
		ShoppingCart,	///< Still in the shopping cart
		PlacedOrder,	///< The order is placed
		Ordered,		///< Ordered (billed when ordered)
		Production,		///< In production
		Fulfilled,		///< Fulfilled (billed when fulfilled)
		AnyFinal,		///< Any final stage

		eProductStageComplete = Fulfilled	///< the name the callers give a completed (fulfilled) product
	};

	/// <summary> Where the prices of an order come from.</summary>
	public enum tagOrderPricingMechanism
	{
		ORDER_PRICING_MECHANISM_OBJECTS,	///< Priced from the priceable item objects of the order
		PRICESCOMEFrom_DBORPOS,				///< Prices come from the database or the POS
		IndividualLists						///< Prices come from individual price lists
	};

	/// <summary> What an order accessor's charge is to the pricing calculator.</summary>
	public enum OrderPricingChargeType
	{
		ORDER_PRICING_CHARGE_TYPE_SYSTEM_SERVICE,	///< A service charged by the system (e.g. a service level)
		ORDER_PRICING_CHARGE_TYPE_PROMOTION			///< A promotion (a discount)
	};
}
