namespace Velneto.RetailPlatform.Pricing
{
	/// <summary>
	/// Says where the prices of an order come from; every order accessor given to the pricing calculator implements it.
	/// </summary>
	public interface IOrderPricingMechanism
	{
		tagOrderPricingMechanism OrderPricingMechanism { get; }
	}

	/// <summary>
	/// Tells the pricing calculator what was ordered: the order's products, virtual creatives and charges, each
	/// kind counted once per identity (product, destination, tier, creative price group), with the unique ids of
	/// the objects that make it up and the quantity of each (usage data), as arrays of int.
	/// </summary>
	public interface IOrderPricingAccessor
	{
		/// <summary>Comments to print on the invoice (may be null).</summary>
		string[] InvoiceComments { get; }

		int NumUniqueProducts { get; }

		int NumUniqueCharges { get; }

		int NumUniqueVirtualCreatives { get; }

		/// <summary>The product at <paramref name="nIndex"/>; returns its quantity. <paramref name="sOverriddenPrice"/> is null unless
		/// the order sets the price (in hundredths); <paramref name="nBundleGroupId"/> is -1 unless it belongs to a bundle.</summary>
		int GetProductInfo(int nIndex, out string sProductId, out string sDestination, out string sTier, out string sCreativePriceGroup,
			out string sOverriddenPrice, out int nBundleGroupId, out object oUniqueIds, out object oUsageData, out int serviceLevel);

		/// <summary>As above, with the number of the product's own charges.</summary>
		int GetProductInfo(int nIndex, out string sProductId, out string sDestination, out string sTier, out string sCreativePriceGroup,
			out string sOverriddenPrice, out int nBundleGroupId, out object oUniqueIds, out object oUsageData, out int serviceLevel,
			out int nNumProductCharges);

		/// <summary>The ordered bundle (an <see cref="IBundleOrderedInfo"/>) the product at <paramref name="nIndex"/> belongs to.</summary>
		object GetBundleObj(int nIndex);

		/// <summary>The virtual creative at <paramref name="nIndex"/>; returns its quantity.</summary>
		int GetVirtualCreativeInfo(int nIndex, out string sProductId, out string sCreativePriceGroup);

		/// <summary>The order-level charge at <paramref name="nIndex"/> (its service and finishing destination); returns its quantity.</summary>
		int GetChargeInfo(int nIndex, out string sChargeId, out string sDestination, out string sService, out string sFinishingDestination);

		/// <summary>The order-level charge at <paramref name="nIndex"/> with what it costs; returns its quantity.</summary>
		int GetChargeInfo(int nIndex, out string sChargeId, out string sDestination, out string sDescription, out string sOverriddenPrice,
			out string sUPC, out decimal value, out decimal rate, out OrderPricingChargeType chargeType, out string sName);

		/// <summary>The charge <paramref name="nChargeIndex"/> of the product <paramref name="nProductIndex"/>; returns its quantity.</summary>
		int GetProductChargeInfo(int nProductIndex, int nChargeIndex, out string sChargeId, out string sDestination, out string sDescription,
			out string sOverriddenPrice, out string sUPC, out decimal value, out decimal rate, out OrderPricingChargeType chargeType, out string sName);
	}

	/// <summary>
	/// An order accessor that also hands the unique ids of the ordered objects and takes back the revenue (in hundredths)
	/// the pricing calculator assigns to each.
	/// </summary>
	public interface IOrderPricingRWAccessor : IOrderPricingAccessor
	{
		void SetProductPricingData(int nUniqueId, int nRevenue, string sPriceableItemId);

		void SetChargePricingData(int nUniqueId, int nRevenue, string sPriceableItemId);

		void AddCreativePricingData(int nUniqueId, int nRevenue, string sPriceableItemId);

		int GetVirtualCreativeInfo(int nIndex, out string sProductId, out string sCreativePriceGroup, out object oUniqueIds, out object oUsageData);

		int GetChargeInfo(int nIndex, out string sChargeId, out string sDestination, out string sService, out string sFinishingDestination,
			out object oUniqueIds, out object oUsageData);

		int GetChargeInfo(int nIndex, out string sChargeId, out string sDestination, out string sDescription, out string sOverriddenPrice,
			out string sUPC, out decimal value, out decimal rate, out OrderPricingChargeType chargeType, out string sName,
			out object oUniqueIds, out object oUsageData);

		/// <summary><paramref name="arrApuUniqueIdToParent"/>: DictionaryEntry[] of charge unique id to the unique id of its product.</summary>
		int GetProductChargeInfo(int nProductIndex, int nChargeIndex, out string sChargeId, out string sDestination, out string sDescription,
			out string sOverriddenPrice, out string sUPC, out decimal value, out decimal rate, out OrderPricingChargeType chargeType, out string sName,
			out object oUniqueIds, out object oUsageData, out object arrApuUniqueIdToParent);
	}

	/// <summary>
	/// An order whose prices were set when it was made (e.g. by a device) and come with it: the pricing calculator
	/// reads them back instead of looking them up.
	/// </summary>
	public interface IEmbeddedOrderPricingAccessor
	{
		decimal EmbeddedNetAmount { get; }

		decimal EmbeddedAmountDue { get; }

		int NumEmbeddedProducts { get; }

		int NumEmbeddedCharges { get; }

		int NumEmbeddedOrderLevelPromotions { get; }

		int NumEmbeddedTaxes { get; }

		/// <summary>Returns the product's amount; a unique id of -1 means the device gave none.</summary>
		decimal GetEmbeddedProduct(int nIndex, out int nUniqueId, out string sName, out decimal solePrice, out int quantity, out string sUPC,
			out int nNumPromotions, out int nNumCharges, out int serviceLevel);

		decimal GetEmbeddedProductCharge(int nProductIndex, int nChargeIndex, out int nUniqueId, out string sName, out decimal solePrice,
			out int quantity, out string sUPC);

		decimal GetEmbeddedProductPromotion(int nProductIndex, int nPromotionIndex, out int nUniqueId, out string sName, out decimal solePrice,
			out int quantity, out string sUPC);

		decimal GetEmbeddedServiceCharge(int nIndex, out int nUniqueId, out string sName, out decimal solePrice, out int quantity, out string sUPC);

		decimal GetEmbeddedOrderLinePromotion(int nIndex, out int nUniqueId, out string sName, out decimal solePrice, out int quantity, out string sUPC);

		decimal GetEmbeddedTax(int nIndex, out int nUniqueId, out string sName, out decimal rate);
	}

	/// <summary>
	/// A bundle as ordered: the products that fill its parts.
	/// </summary>
	public interface IBundleOrderedInfo
	{
		int NumProducts { get; }

		/// <summary>The product at <paramref name="nIndex"/>; returns its quantity.</summary>
		int GetProductInfo(int nIndex, ref string sProductId, ref string sDestination, ref string sTier, ref string sCreativePriceGroup);
	}
}
