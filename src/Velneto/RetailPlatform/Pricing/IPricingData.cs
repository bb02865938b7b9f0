/*
 * Declares the vocabulary and contract for reading and editing retail pricing. It holds flag
 * values for which fields an edit touches, item types, rounding rules and currency modes, plus an
 * interface over priceable items with quantity bands, fees, taxes, products, charges and
 * categories. Items are addressed by string id or by integer index. The setters take an int
 * bitMask whose bits match eParamMask.
 */
namespace Velneto.RetailPlatform.Pricing
{
	/// <summary>
	/// Each flag is a single bit, so flags can be OR-ed into one mask: NAME_CHANGE | AMOUNT_CHANGE
	/// gives 0x0009. ALL is zero and sets no bit, so (mask &amp; ALL) != 0 is never true. Without a
	/// Flags attribute, ToString on 0x0009 prints the number rather than the names.
	/// </summary>
	public enum eParamMask
	{  	
		ALL = 0,
		NAME_CHANGE		 	= 0x0001,
		RATE_CHANGE 	 	= 0x0002, 
		ROUND_RULE_CHANGE	= 0x0004, 
		AMOUNT_CHANGE	 	= 0x0008, 
		MIN_QTY_CHANGE		= 0x0010, 
		BAND_PRICE_IN_UNITS_CHANGE 	 

		= 0x0020, 
		BAND_PRICE_IN_MOOLAH_CHANGE  = 0x0040, 
		SOLE_PRICE_IN_UNITS_CHANGE 	 = 0x0080, 
		SOLE_PRICE_IN_MOOLAH_CHANGE  = 0x0100, 
		UPC_OVERRIDE_CHANGE			 = 0x0200
	}

	/// <summary>
	/// Values start at 1 (FEE 2, CHARGE 3, TAX 4), so the default value 0 matches no member.
	/// Product and Charge share values with PRODUCT and CHARGE, so ToString may return either name.
	/// </summary>
	public enum ePriceableItemType
	{	PRICEABLE_ITEM_PRODUCT = 1,
		PRICEABLE_ITEM_FEE,
		PRICEABLE_ITEM_CHARGE,
		PRICEABLE_ITEM_TAX,

		// the names the callers give the same types
		Product = PRICEABLE_ITEM_PRODUCT,
		Charge = PRICEABLE_ITEM_CHARGE
	}

	/// <summary>
	/// Values run 0 to 3 in declaration order, so ROUND_UP is the default for an unset field of
	/// this type.
	/// </summary>
	public enum eRoundRuleType
	{	ROUND_UP = 0,
		ROUND_OFF_UP_ON_5,
		ROUND_OFF_UP_ON_5_EVEN,
		ROUND_OFF_UP_ON_5_ODD
	}

	/// <summary>
	/// There are only two distinct values, 1 and 2, and every other name aliases one of them. A
	/// switch can have one case per value, and the default 0 matches no mode.
	/// </summary>
	public enum eCurrencyMode
	{	UNITS_CURRENCY_MODE = 1,
		MOOLAH_CURRENCY_MODE,

		// the names the callers give the same modes (a user's selection: prices in money, the pricing data's default)
		Units = UNITS_CURRENCY_MODE,
		UNITS = UNITS_CURRENCY_MODE,
		Currency = MOOLAH_CURRENCY_MODE,
		Monetary = MOOLAH_CURRENCY_MODE,
		eCurrencyModeUserSelection = MOOLAH_CURRENCY_MODE,
		MODE_CURRENCY_BILLING = MOOLAH_CURRENCY_MODE,
		DollarsCents = MOOLAH_CURRENCY_MODE,
		Unit = UNITS_CURRENCY_MODE,
		UnitsAsCents = UNITS_CURRENCY_MODE // 199 FormOmCompletedQueueN2RDetails (prices in units, untaxed)
	}

	/// <summary>
	/// Keeps the interface out of COM type library export even when the assembly is COM-visible.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public interface IPricingData
	{
		eCurrencyMode CurrencyMode{ get; set;}

		int DecimalPlaces{ get; set; }

		bool TaxEverything{ get; set; }

		bool PricesIncludeTax{ get; set; }

		int NumberOfPricingCategories{ get;}

		void GetBandData(string sPriceableItemId, int nIndex, out int nMinQty, out decimal bandPrice, out decimal solePrice);

		void GetBandData(string sPriceableItemId, int nIndex, out int nMinQty, out decimal bandPrice, out decimal solePrice, out string sUPCOverride);

		void GetDataForQty(string sPriceableItemId, int quantity, out decimal solePrice, out decimal bandPrice);

		void GetDataForQty(string sPriceableItemId, int quantity, out decimal solePrice, out decimal bandPrice, out string UPC);

		string GetUPC(string sPriceableItemId);

		void GetDataAndPriceableItemForProd(string sProductId, string sProductDest, string sTier, string sCreativePriceGroup, out string sProductName, out string sPriceableItemId, out int nProductSortValue);

		void GetDataAndPriceableItemForCharge(string sChargeId, string sDest, string sTier, out string sChargeName, out string sPriceableItemId, out int nSortValue);
		
		/// <summary>
		/// bitMask is an int, not eParamMask, so combined flags must be cast. SetBandData targets a
		/// band by index, while AddBandData takes none.
		/// </summary>
		void SetBandData(string sPriceableItemId, int nBandIndex, int mMin, decimal bandPriceInUnits, decimal solePriceInUnits, decimal bandPriceInMoolah, decimal solePriceInMoolah, string sUPCOverride, int bitMask);

		void AddBandData(string sPriceableItemId, int mMin, decimal bandPriceInUnits, decimal solePriceInUnits, decimal bandPriceInMoolah, decimal solePriceInMoolah,
						 string sUPCOverride, int bitMask);

		void AddBandData(string sPriceableItemId, int mMin, decimal bandPriceInUnits, decimal solePriceInUnits, decimal bandPriceInMoolah, decimal solePriceInMoolah, 
												int bitMask);

		void DeleteBandData(string sPriceableItemId);

		void GetFeeData(int nIndex, out string sPriceableItemId, out string sName, out string sUPC, out decimal amount);

		void GetCreativePriceGroup(string creativeProductIdentifier, out string creativePriceGroup, out string virtualCreative);

		void SetChargeData(string sPriceableItemId, string sName, int bitMask);

		string GetProductName ( string sProductId );

		string GetPriceableItemName ( string sPriceableItemId );

		void SetProductData(string sPriceableItemId, string sName, int bitMask);

		void SetFeeData(int nIndex, string sName, decimal amount, int bitMask);

		void SetFeeData(string sPriceableItemId, string sName, decimal amount, int bitMask);

		void SetProductPriceableItemData(int nIndex, string sName, int bitMask);

		void SetChargePriceableItemData(int nIndex, string sName, int bitMask);

		void SetTaxData(int nIndex, string sName, decimal rate, eRoundRuleType eRoundRule, int bitMask);

		void SetTaxData(string sTaxItemId, string sName, decimal rate, eRoundRuleType eRoundRule, int bitMask);

		void GetCategoryData(int nIndex, out string sName, out int nPriceableItems);

		void GetPriceableItemDataForCategory(int nCatgIndex, int nPriceableItemIndex, out string sPriceableItemId, out string sName, out int nBands);

		void GetPriceableItemIdData(string sPriceableItemId, out string sName, out string sUPC);

		int GetNumberOfBandsForItem(string sPriceableItemId);

		int GetNumberOfPriceableItems(ePriceableItemType eType);

		/// <summary>
		/// This overload also returns the rounding rule and two string arrays, while the id-based
		/// overload returns only name and rate.
		/// </summary>
		void GetTaxData(int nIndex, out string sTaxItemId, out string sName, out decimal rate, out eRoundRuleType eRoundRule, out string[] arrPriceableItemsIdsTaxed, out string[] arrTaxIdsTaxed);

		void GetTaxData(string sTaxItemId, out string sName, out decimal rate);

		void GetChargePriceableItem(int nIndex, out string sPriceableItemId, out string sName, out string sUPC);

		void GetProductPriceableItem(int nIndex, out string sPriceableItemId, out string sName, out string sUPC);

		/// <summary>
		/// Refresh and RefreshSmartly each have a parameterless overload and one taking
		/// refreshUPCs.
		/// </summary>
		void Refresh ( bool refreshUPCs );

		void Refresh ();

		void RefreshSmartly ();

		void RefreshSmartly ( bool refreshUPCs );

		string GetTier(System.Collections.ArrayList modifiers);

	}
}
