using System.Collections;

namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	/// <summary>
	/// OrderLineItem - Represents a line time within an order. Quantity indicates how much of a particular item
	/// is being ordered and the total/subtotal indicate cost to the purchaser. After quantity, an optional
	/// name/value pair list exists to further define the product. For example, a line item for a print might be
	/// Quantity=1 name=Size value=10x12, name=Finish value=Poster. AssetIndice indicate which image within this
	/// order this line time is ordering quantity of.
	/// </summary>
	public interface IOrderLineItem
	{
		uint[] AssetIndicies
		{
			get;
			set;
		}

		string Code
		{
			get;
			set;
		}

		string Description
		{
			get;
			set;
		}

		ArrayList ProductAttributesList
		{
			get;
			set;
		}

		uint Quantity
		{
			get;
			set;
		}

		// optional - for items that reference another line item
		uint[] ReferenceOrderLineItemIndicies
		{
			get;
			set;
		}

		string SKU
		{
			get;
			set;
		}

		decimal Subtotal
		{
			get;
			set;
		}

		IOrderTax[] Taxes
		{
			get;
			set;
		}

		decimal Total
		{
			get;
			set;
		}

		OrderLineItemType Type
		{
			get;
			set;
		}

		decimal UnitPrice
		{
			get;
			set;
		}

		IOrderTax[] UnitTaxes
		{
			get;
			set;
		}

		decimal UnitTotal
		{
			get;
			set;
		}
	}
}
