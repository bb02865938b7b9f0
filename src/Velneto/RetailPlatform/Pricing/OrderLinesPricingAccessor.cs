/*
 * A derived accessor calls ClearLines and then adds rows through AddProduct and AddCharge. Rows
 * with the same identifier and destination, plus the same service level for products, merge into
 * one line. The pricing calculator then reads the lines by index. Each line keeps the unique ids
 * of its rows and their copies in matching order, so revenue can be sent back row by row. Virtual
 * creatives, per-product charges, bundles and embedded prices never occur here: their counts are
 * 0, GetBundleObj returns null, and their getters throw IndexOutOfRangeException for any index.
 */
namespace Velneto.RetailPlatform.Pricing
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// What the order accessors of the kiosk (a shopping cart, an order in the database) give the pricing calculator:
	/// the order's products, those of one identifier, destination and service level making one priced product whose
	/// quantity is the sum of their copies, and its charges, priced from the database (or the POS). The order holds no
	/// prices of its own (no embedded prices).
	/// </summary>
	public abstract class OrderLinesPricingAccessor : IOrderPricingMechanism, IOrderPricingAccessor, IEmbeddedOrderPricingAccessor
	{
		/// <summary>
		/// One merged line, where UniqueIds[i] goes with Usage[i] and Quantity is the sum of Usage.
		/// </summary>
		private class PricedLine
		{
			public string Id;
			public string Destination;
			public int ServiceLevel;
			public int Quantity;
			public List<int> UniqueIds = new List<int>();
			public List<int> Usage = new List<int>();
		}

		/// <summary>
		/// The index the calculator passes is a position in these lists, in the order each line was
		/// first added.
		/// </summary>
		private List<PricedLine> mProductLines = new List<PricedLine>();
		private List<PricedLine> mChargeLines = new List<PricedLine>();

		/// <summary>Forgets the order's products and charges.</summary>
		protected void ClearLines()
		{
			// Must run before another order's rows are added, or those rows would merge into the
			// previous order's lines.
			mProductLines.Clear();
			mChargeLines.Clear();
		}

		/// <summary>Adds <paramref name="copies"/> copies of a product (<paramref name="uniqueId"/>: the product in the order).</summary>
		protected void AddProduct(string id, string destination, int serviceLevel, int uniqueId, int copies)
		{
			AddToLine(mProductLines, id, destination, serviceLevel, uniqueId, copies);
		}

		protected void AddCharge(string id, string destination, int uniqueId, int copies)
		{
			// Every charge gets service level 0, so charges merge by identifier and destination
			// alone.
			AddToLine(mChargeLines, id, destination, 0, uniqueId, copies);
		}

		private static void AddToLine(List<PricedLine> lines, string id, string destination, int serviceLevel, int uniqueId, int copies)
		{
			// Matching uses string ==, so two null identifiers match. Example: adding ("A", "S",
			// level 1, id 10, 2 copies) and then ("A", "S", level 1, id 11, 3 copies) gives one
			// line with Quantity 5, UniqueIds [10, 11] and Usage [2, 3]. The same row with level 2
			// would start a new line.
			PricedLine line = lines.Find(l => l.Id == id && l.Destination == destination && l.ServiceLevel == serviceLevel);
			if (line == null)
			{
				line = new PricedLine { Id = id, Destination = destination, ServiceLevel = serviceLevel };
				lines.Add(line);
			}
			line.Quantity += copies;
			line.UniqueIds.Add(uniqueId);
			line.Usage.Add(copies);
		}

		/// <summary>The order's products are priced from the database (or the POS).</summary>
		public tagOrderPricingMechanism OrderPricingMechanism
		{
			get { return tagOrderPricingMechanism.PRICESCOMEFrom_DBORPOS; }
		}

		#region IOrderPricingAccessor

		public virtual string[] InvoiceComments
		{
			get { return null; }
		}

		public int NumUniqueProducts
		{
			get { return mProductLines.Count; }
		}

		public int NumUniqueCharges
		{
			get { return mChargeLines.Count; }
		}

		public int NumUniqueVirtualCreatives
		{
			get { return 0; }
		}

		/// <summary>
		/// nIndex must lie between 0 and NumUniqueProducts - 1, or the list throws
		/// ArgumentOutOfRangeException. The arrays are new copies, so changing them leaves the line
		/// as it is.
		/// </summary>
		public int GetProductInfo(int nIndex, out string sProductId, out string sDestination, out string sTier, out string sCreativePriceGroup,
			out string sOverriddenPrice, out int nBundleGroupId, out object oUniqueIds, out object oUsageData, out int serviceLevel)
		{
			PricedLine line = mProductLines[nIndex];
			sProductId = line.Id;
			sDestination = line.Destination;
			sTier = null;
			sCreativePriceGroup = null;
			sOverriddenPrice = null;
			nBundleGroupId = -1;
			oUniqueIds = line.UniqueIds.ToArray();
			oUsageData = line.Usage.ToArray();
			serviceLevel = line.ServiceLevel;
			return line.Quantity;
		}

		public int GetProductInfo(int nIndex, out string sProductId, out string sDestination, out string sTier, out string sCreativePriceGroup,
			out string sOverriddenPrice, out int nBundleGroupId, out object oUniqueIds, out object oUsageData, out int serviceLevel,
			out int nNumProductCharges)
		{
			// Lines carry no per-product charges, so the count is 0, which agrees with
			// GetProductChargeInfo throwing for any index.
			nNumProductCharges = 0;
			return GetProductInfo(nIndex, out sProductId, out sDestination, out sTier, out sCreativePriceGroup, out sOverriddenPrice,
				out nBundleGroupId, out oUniqueIds, out oUsageData, out serviceLevel);
		}

		public object GetBundleObj(int nIndex)
		{
			return null;
		}

		public int GetVirtualCreativeInfo(int nIndex, out string sProductId, out string sCreativePriceGroup)
		{
			// NumUniqueVirtualCreatives is 0, so every index is out of range.
			throw new IndexOutOfRangeException();
		}

		/// <summary>
		/// Charges have no service and no finishing destination. An index outside the charge lines
		/// throws ArgumentOutOfRangeException.
		/// </summary>
		public int GetChargeInfo(int nIndex, out string sChargeId, out string sDestination, out string sService, out string sFinishingDestination)
		{
			PricedLine line = mChargeLines[nIndex];
			sChargeId = line.Id;
			sDestination = line.Destination;
			sService = null;
			sFinishingDestination = null;
			return line.Quantity;
		}

		public int GetChargeInfo(int nIndex, out string sChargeId, out string sDestination, out string sDescription, out string sOverriddenPrice,
			out string sUPC, out decimal value, out decimal rate, out OrderPricingChargeType chargeType, out string sName)
		{
			string service, finishingDestination;
			int quantity = GetChargeInfo(nIndex, out sChargeId, out sDestination, out service, out finishingDestination);
			sDescription = null;
			sOverriddenPrice = null;
			sUPC = null;
			value = 0;
			rate = 0;
			// Every charge is reported as a system service with value and rate 0, never as a
			// promotion.
			chargeType = OrderPricingChargeType.ORDER_PRICING_CHARGE_TYPE_SYSTEM_SERVICE;
			sName = null;
			return quantity;
		}

		public int GetProductChargeInfo(int nProductIndex, int nChargeIndex, out string sChargeId, out string sDestination, out string sDescription,
			out string sOverriddenPrice, out string sUPC, out decimal value, out decimal rate, out OrderPricingChargeType chargeType, out string sName)
		{
			throw new IndexOutOfRangeException();
		}

		#endregion

		#region IOrderPricingRWAccessor's readers (an accessor that takes back revenue declares it and writes the revenue)

		public int GetVirtualCreativeInfo(int nIndex, out string sProductId, out string sCreativePriceGroup, out object oUniqueIds, out object oUsageData)
		{
			throw new IndexOutOfRangeException();
		}

		public int GetChargeInfo(int nIndex, out string sChargeId, out string sDestination, out string sService, out string sFinishingDestination,
			out object oUniqueIds, out object oUsageData)
		{
			// The unique ids and copies are read before the delegated call, so a bad index throws
			// here. They let a writer spread a charge line's revenue back over its rows.
			oUniqueIds = mChargeLines[nIndex].UniqueIds.ToArray();
			oUsageData = mChargeLines[nIndex].Usage.ToArray();
			return GetChargeInfo(nIndex, out sChargeId, out sDestination, out sService, out sFinishingDestination);
		}

		public int GetChargeInfo(int nIndex, out string sChargeId, out string sDestination, out string sDescription, out string sOverriddenPrice,
			out string sUPC, out decimal value, out decimal rate, out OrderPricingChargeType chargeType, out string sName,
			out object oUniqueIds, out object oUsageData)
		{
			// Same as the shorter overload: the per-row ids and copies are added on top of the
			// ten-value charge reader.
			oUniqueIds = mChargeLines[nIndex].UniqueIds.ToArray();
			oUsageData = mChargeLines[nIndex].Usage.ToArray();
			return GetChargeInfo(nIndex, out sChargeId, out sDestination, out sDescription, out sOverriddenPrice, out sUPC, out value, out rate,
				out chargeType, out sName);
		}

		public int GetProductChargeInfo(int nProductIndex, int nChargeIndex, out string sChargeId, out string sDestination, out string sDescription,
			out string sOverriddenPrice, out string sUPC, out decimal value, out decimal rate, out OrderPricingChargeType chargeType, out string sName,
			out object oUniqueIds, out object oUsageData, out object arrApuUniqueIdToParent)
		{
			// No product ever has charges, so every pair of indexes is out of range.
			throw new IndexOutOfRangeException();
		}

		#endregion

		#region IEmbeddedOrderPricingAccessor (no prices of its own)

		/// <summary>
		/// The order carries no prices of its own, so each embedded amount and count is 0, and the
		/// embedded getters below throw for any index.
		/// </summary>
		public decimal EmbeddedNetAmount { get { return 0; } }
		public decimal EmbeddedAmountDue { get { return 0; } }
		public int NumEmbeddedProducts { get { return 0; } }
		public int NumEmbeddedCharges { get { return 0; } }
		public int NumEmbeddedOrderLevelPromotions { get { return 0; } }
		public int NumEmbeddedTaxes { get { return 0; } }

		public decimal GetEmbeddedProduct(int nIndex, out int nUniqueId, out string sName, out decimal solePrice, out int quantity, out string sUPC,
			out int nNumPromotions, out int nNumCharges, out int serviceLevel)
		{
			throw new IndexOutOfRangeException();
		}

		public decimal GetEmbeddedProductCharge(int nProductIndex, int nChargeIndex, out int nUniqueId, out string sName, out decimal solePrice,
			out int quantity, out string sUPC)
		{
			throw new IndexOutOfRangeException();
		}

		public decimal GetEmbeddedProductPromotion(int nProductIndex, int nPromotionIndex, out int nUniqueId, out string sName, out decimal solePrice,
			out int quantity, out string sUPC)
		{
			throw new IndexOutOfRangeException();
		}

		public decimal GetEmbeddedServiceCharge(int nIndex, out int nUniqueId, out string sName, out decimal solePrice, out int quantity, out string sUPC)
		{
			throw new IndexOutOfRangeException();
		}

		public decimal GetEmbeddedOrderLinePromotion(int nIndex, out int nUniqueId, out string sName, out decimal solePrice, out int quantity, out string sUPC)
		{
			throw new IndexOutOfRangeException();
		}

		public decimal GetEmbeddedTax(int nIndex, out int nUniqueId, out string sName, out decimal rate)
		{
			throw new IndexOutOfRangeException();
		}

		#endregion
	}
}
