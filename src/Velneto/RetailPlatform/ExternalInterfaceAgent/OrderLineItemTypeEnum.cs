namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	/// <summary>
	/// OrderLineItemType - Defines whether an IOrderLineItem represents a real purhasable product or a charge.
	/// Charges are costs to the customer that do not typically make physical product. Examples of charges
	/// include rush fees, delivery fees, etc. Generally product fulfillment engines are not really designed to
	/// render/create product from charges, but manufacturing centers must had some way to account for *all* costs
	/// associated whith a customer order.
	/// </summary>
	public enum OrderLineItemType
	{
		Product = PRODUCT,	// the EIA rendition editor (238)
		PRODUCT = 0, CHARGE,
		ADMIN, Shipping	// an administrative charge (a service) and a shipping charge (the SOLRINEX agent, 097)
	};
}
