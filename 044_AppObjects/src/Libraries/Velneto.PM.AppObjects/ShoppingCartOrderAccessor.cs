namespace Velneto.RetailPlatform.Pricing
{
    using System;
    using System.Collections.Generic;
    using Velneto.RetailPlatform.ShoppingCart;
    using Velneto.RetailPlatform.ShoppingCart.Discount;

    /// <summary>
    /// Gives the pricing calculator the order that stands in a shopping cart: the cart's products, filtered by a
    /// list of product identifiers (ProductTag) included or excluded as eFilterType says, or by a predicate (the
    /// discounts), and its charges. The products of one identifier, destination and service level make one
    /// priced product, its quantity the sum of their copies; the prices come from the database (or the POS).
    /// </summary>
    public class ShoppingCartOrderAccessor : IOrderPricingMechanism, IOrderPricingAccessor, IEmbeddedOrderPricingAccessor, ICartOrderSelectionForDiscounts
    {
        private class PricedLine
        {
            public string Id;
            public string Destination;
            public int ServiceLevel;
            public int Quantity;
            public List<int> UniqueIds = new List<int>();
            public List<int> Usage = new List<int>();
        }

        private IShoppingCart mShoppingCart = null;
        private List<PricedLine> mProductLines = new List<PricedLine>();
        private List<PricedLine> mChargeLines = new List<PricedLine>();

        public void InitFromOrder(IShoppingCart shoppingCart)
        {
            InitFromOrder(shoppingCart, eFilterType.None, null);
        }

        public void InitFromOrder(IShoppingCart shoppingCart, eFilterType filterMode, List<string> productFilter)
        {
            InitFromOrder(shoppingCart, product =>
            {
                bool inFilter = productFilter != null && productFilter.Contains(((IProductInfo)product).ProductTag);
                return filterMode == eFilterType.Include ? inFilter : filterMode != eFilterType.Exclude || !inFilter;
            }, null, false);
        }

        public void InitFromOrder(IShoppingCart shoppingCart, Predicate<IShoppingCartItem> productGetsPricedPredicate,
            Predicate<Charge> chargeGetsPricedPredicate, bool updateDiscounts)
        {
            mShoppingCart = shoppingCart;
            mProductLines.Clear();
            mChargeLines.Clear();
            for (int i = 0; i < shoppingCart.NumberOfProducts; i++)
            {
                IProductInfo product = shoppingCart[i];
                if (product == null || (productGetsPricedPredicate != null && !productGetsPricedPredicate(product)))
                    continue;
                object level = product.GetAttribute("ServiceLevel");
                AddToLine(mProductLines, product.ProductTag, product.ProductDestinationTag, level == null ? 0 : Convert.ToInt32(level), i, product.NumberOfCopies);
            }
            for (int i = 0; i < shoppingCart.NumberOfCharges; i++)
            {
                Charge charge = shoppingCart.Charges[i];
                if (chargeGetsPricedPredicate == null || chargeGetsPricedPredicate(charge))
                    AddToLine(mChargeLines, charge.ChargeTag, charge.ChargeDestinationTag, 0, i, charge.NumberOfCopies);
            }
        }

        private static void AddToLine(List<PricedLine> lines, string id, string destination, int serviceLevel, int uniqueId, int copies)
        {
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

        /// <summary>The cart's products are priced from the database (or the POS).</summary>
        public tagOrderPricingMechanism OrderPricingMechanism
        {
            get { return tagOrderPricingMechanism.PRICESCOMEFrom_DBORPOS; }
        }

        #region IOrderPricingAccessor

        public string[] InvoiceComments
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
            throw new IndexOutOfRangeException();
        }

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

        #region IEmbeddedOrderPricingAccessor (a cart holds no prices of its own)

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
