/*
 * A value type holding one cart line's pricing data, along with the line type and subtype enums it
 * uses. Both constructors assign every field: strings to "", numbers to 0 and serviceLevel to
 * INVALID_SERVICE_LEVEL. By contrast, default(PricingLineItem) leaves the strings null and
 * serviceLevel at 0.
 */
using System;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Pricing;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// PricingLineItem holds the data for a single
	/// pricing line item.
	/// </summary>
	public struct PricingLineItem
	{
		#region Public Constants

		/// <summary>
		/// Marks a line with no service level. Only the constructors set it, since a defaulted
		/// struct holds 0 instead.
		/// </summary>
		public const int INVALID_SERVICE_LEVEL = -1;

		#endregion Public Constants

		#region Public Fields

		public LineType type;
		public string name;
		public string tag;
		public string identifier;
		public int quantity;
		public decimal amount;
		public string sku;
		public decimal bandPrice;
		public decimal solePrice;
		public int serviceLevel;
		public string destination;
		public SubLineType subType;
		// the priceable item (price group) of a product line: lines of one group are priced together
		public string priceableItemId;

		#endregion Public Fields

		#region Public Enums

		public enum LineType
		{
			Undefined		= 0,
			Product			= 1,
			Fee				= 2,
			Charge			= 3,
			Tax				= 4,
			InclusiveTax	= 5,
			// the spellings of the screens that read the cart's lines
			None = Undefined, PRINT = Product, ProductLine = Product, MerchandiseSKU = Product,
			LINE_TYPE_PHOTO_SIZE = Product
		}

		public enum SubLineType
		{
			Undefined		= 0,
			ProductProper	= 1,
			Promotion		= 2,
			Charge			= 3,
			Creative		= 4
		}

		#endregion Public Enums

		#region Construction

		public PricingLineItem(LineType _type)
		{
			type = _type;
			name = "";
			tag = "";
			identifier = "";
			quantity = 0;
			amount = 0;
			sku = "";
			bandPrice = 0;
			solePrice = 0;
			serviceLevel = INVALID_SERVICE_LEVEL;
			destination = "";
			subType = SubLineType.Undefined;
			priceableItemId = "";
		}

		/// <summary>
		/// Sets the nine given fields. serviceLevel, destination, subType and priceableItemId keep
		/// their "unset" values until the caller assigns them.
		/// </summary>
		public PricingLineItem(
			LineType _type,
			String	_name,
			String	_tag,
			String	_identifier,
			int     _quantity,
			decimal _amount,
			String	_sku,
			decimal _bandPrice,
			decimal _solePrice)
		{
			type = _type;
			name = _name;
			tag = _tag;
			identifier = _identifier;
			quantity = _quantity;
			amount   = _amount;
			sku      = _sku;
			bandPrice = _bandPrice;
			solePrice = _solePrice;
			serviceLevel = INVALID_SERVICE_LEVEL;
			destination = "";
			subType = SubLineType.Undefined;
			priceableItemId = "";
		}

		#endregion Construction

	};
}
