/*
 * Reads one discount rule from a config section and applies it to a shopping cart as negative
 * promotion charges. Init stores the shared map of named product sets and loads the rule fields
 * once. IsQualified and ApplyDiscount first require that every product set listed for
 * qualification matches at least one cart product. ApplyDiscount then either adds one charge to
 * the cart's own charges (order level) or walks the discounted product set and adds per-item
 * charges, limited by a quantity cap and an amount cap. Order-level rules with a charge prefix
 * total existing charge lines through an order accessor and pricing calculator, which are created
 * by reflection on first use unless Init supplies them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.BusinessObjects;

using RP = Velneto.RetailPlatform;
using Velneto.RetailPlatform.RpCommonCode;

namespace Velneto.RetailPlatform.ShoppingCart.Discount
{
    /// <summary>
    /// One parsed discount rule. All fields except the two service references are serialized, so a
    /// restored copy keeps its config but rebuilds the accessor and calculator the first time they
    /// are needed.
    /// </summary>
    [Serializable]
    class DiscountItem
    {
        /// <summary>
        /// Set only at the end of a config load that found the key. After that, later Init calls
        /// return true without rereading config.
        /// </summary>
        private bool m_bInitialized = false;
        /// <summary>
        /// Exactly one of this and m_bApplyToProduct must be true. ApplyDiscount logs an error and
        /// adds nothing when both are true or both are false.
        /// </summary>
        private bool m_bApplyToOrder = false;
        private bool m_bApplyToProduct = false;
        /// <summary>
        /// Tri-state sort choice for the discounted products: null keeps destination order, true
        /// sorts by price descending, false by price ascending. It is left null when the config
        /// value is empty.
        /// </summary>
        private bool? m_bApplyToProductPricesHigh = null;
        /// <summary>
        /// True only when DiscountType equals "Percent", ignoring case. Any other value makes the
        /// rule a fixed amount.
        /// </summary>
        private bool m_bIsPercentageType = false;
        /// <summary>
        /// Every use takes Math.Abs, so the configured sign has no effect. Percentage values above
        /// 100 are refused, not clipped.
        /// </summary>
        private double mDiscountValue = 0d;
        /// <summary>
        /// Zero means no amount cap. ApplyDiscount compares against its absolute value.
        /// </summary>
        private double mMaxAmountToDiscount = 0d;
        /// <summary>
        /// Zero or negative means no limit on how many units are discounted.
        /// </summary>
        private int mMaxProductToDiscount = 0;
        /// <summary>
        /// Prepended to the caller's identifier to form each ChargeTag. When non-empty, order-level
        /// discounts are based on matching existing charge lines instead of product amounts.
        /// </summary>
        private string mChargeIdPrefix = ""; // identifier for discount type - ex: CumulusPicture-1
        /// <summary>
        /// Single key into mProductItemMap naming the set of products that receive the discount.
        /// </summary>
        private string mDiscountProductItem = null; // Product to discount - name of product in config table   
        /// <summary>
        /// After loading, this holds trimmed keys; every one must match for the rule to qualify.
        /// </summary>
        private string[] mQualificationProductItems = null; // Comma separated list of product names in config table
        /// <summary>
        /// Shared map handed in by Init; each Init call replaces it.
        /// </summary>
        private Dictionary<string, DiscountProductSet> mProductItemMap;

        /// <summary>
        /// Neither service is serialized. Each stays null until Init sets it or its property
        /// creates it on demand.
        /// </summary>
        [NonSerialized] private ICartOrderSelectionForDiscounts mShoppingCartOrderAccessor = null;
        [NonSerialized] private IPricingCalculatorForDiscounts mPricingCalculator = null;
        #region Constructors
        /// <summary>
        /// Leaves every field at its default. Until Init loads config, both product lists come back
        /// empty, so the item never qualifies.
        /// </summary>
        public DiscountItem()
        {
        }
        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Leaves the accessor and calculator to be created by reflection when GetChargeTotal first
        /// needs them. The map is replaced even when config was already loaded.
        /// </summary>
        public bool Init(IConfigSet cfgSet, string sConfigKey, Dictionary<string, DiscountProductSet> productItemMap)
        {
            mProductItemMap = productItemMap;
            return LoadDiscountItemFromConfig(cfgSet, sConfigKey);
        }
        /// <summary>
        /// Sets the services before loading config. A repeated call still replaces the map and
        /// services, although the config itself is not reread.
        /// </summary>
        public bool Init(IConfigSet cfgSet, string sConfigKey, Dictionary<string, DiscountProductSet> productItemMap, ICartOrderSelectionForDiscounts orderAccessor, IPricingCalculatorForDiscounts pricingCalculator)
        {
            mProductItemMap = productItemMap;
            this.ShoppingCartOrderAccessor = orderAccessor;
            this.PricingCalculator = pricingCalculator;
            return LoadDiscountItemFromConfig(cfgSet, sConfigKey);
        }
        /// <summary>
        /// Qualified means GetQualificationProductList is non-empty. With no qualification keys
        /// configured, the list is empty and the result is false.
        /// </summary>
        public bool IsQualified(IShoppingCart6 cart)
        {
            bool qualified = false;
            List<DiscountQualifiedProductInfo> qualifiedList = GetQualificationProductList(cart);
            if (qualifiedList != null && qualifiedList.Count > 0)
            {
                qualified = true;
            }
            return qualified;
        }

        // productIdentifiers are the identifiers of the "allowed" rolls/cd/dvd/... 
        // if a discount is to be applied as a cumulus discount
        public double CumulusShippingDiscountPercentage(IShoppingCart6 cart
                                                      , params string[] productIdentifiers)
        {
            // Each guard returns 0. A result needs a cart, at least one identifier, and an
            // order-level percentage rule whose prefix equals "Shipping." (ignoring case).
            if (cart == null)
            {
                return 0.0;
            }

            if (productIdentifiers == null || productIdentifiers.Length == 0)
            {
                return 0.0;
            }

            if (m_bApplyToOrder == false)
            {
                return 0.0;
            }


            if (m_bIsPercentageType == false)
            {
                return 0.0;
            }

            if (string.Compare(mChargeIdPrefix, "Shipping.", true) != 0)
            {
                return 0.0;
            }

            // The rule must qualify and must have at least one product to discount before the
            // identifiers are checked.
            List<DiscountQualifiedProductInfo> qualifiedList = GetQualificationProductList(cart);
            if (qualifiedList == null || qualifiedList.Count == 0)
            {
                return 0.0;
            }

            List<DiscountQualifiedProductInfo> productInfoList = GetProductIdentifierList(cart);
            if (productInfoList == null || productInfoList.Count == 0)
            {
                return 0.0;
            }

            // make sure each allowed is inside the qualified list
            // otherwise, no discount is to be applied ...
            foreach (string identifier in productIdentifiers)
            {
                // Every passed identifier must match the Tag of some discounted product, ignoring
                // case. Example: identifiers "A" and "B" against products tagged "a" and "C" gives
                // 0, because "B" has no match.
                if (productInfoList.FirstOrDefault(x => (string.Compare(x.Tag, identifier, true) == 0)) == null)
                {
                    return 0.0;
                }
            }

            // return the percentage which is the absolute value of the mDiscountValue
            return Math.Abs(mDiscountValue);
        }

        // return the number of discounts applied
        public int ApplyDiscount(IShoppingCart6 cart
                               , string sChargeName
                               , string sChargeIdentifier        // This is the config key name of the product. ex all in sample.cfg for discounts:Name3, Name9, Name10
                               , string sBarcode)
        {
            // The order path adds at most one. The product path counts each product that reaches
            // the final branch, even when its computed quantity is zero and no charge is added.
            int discountsApplied = 0;
            // Example: prefix "Shipping." and identifier "Name3" give the tag "Shipping.Name3".
            // GetChargeTotal matches prefix plus product Tag, not this identifier.
            string sDiscountAppliedTag = mChargeIdPrefix + sChargeIdentifier;

            // When the rule does not qualify, the method returns 0 and the cart is unchanged.
            List<DiscountQualifiedProductInfo> products = GetQualificationProductList(cart);
            if (products != null && products.Count > 0)
            {
                if (m_bApplyToOrder == m_bApplyToProduct)
                {
                    DiscountCommon.Log.LogErr("DiscountItem.ApplyDiscount - ApplyToOrder setting can not be the same as ApplyToProduct.");
                    return discountsApplied;
                }

                // Converted from double to decimal so that all later charge arithmetic is decimal.
                decimal discountValueAbs = (decimal)Math.Abs(mDiscountValue);
                decimal maxAmountToDiscountAbs = (decimal)Math.Abs(mMaxAmountToDiscount);

                if (m_bApplyToOrder)
                {
                    // Starts as the configured type. It flips to false when a percentage has been
                    // turned into a fixed amount.
                    bool bIsPercent = m_bIsPercentageType;
                    decimal discountAmount = discountValueAbs;
                    bool bApplyDiscount = true;

                    if (m_bIsPercentageType)
                    {
                        // A percentage above 100 is refused outright for the order.
                        if (discountValueAbs > 100)
                        {
                            DiscountCommon.Log.LogErr("DiscountItem.ApplyDiscount - absolute DiscountValue:{0} exceeds 100 percent...discount not applied to order.", discountValueAbs);
                            bApplyDiscount = false;
                        }
                        else if (!StringExtensions.IsNullOrEmpty(mChargeIdPrefix))
                        {
                            decimal chargeTotal, chargeQty;
                            // A percentage with a prefix applies to the sum of existing charge
                            // lines tagged with prefix plus product Tag, not to product prices.
                            GetChargeTotal(cart, out chargeTotal, out chargeQty);
                            if (chargeTotal > 0)
                            {
                                // Example: matching charges totaling 20.00 at 15 percent give
                                // 3.00. With a cap of 2.50, the amount becomes 2.50.
                                discountAmount = chargeTotal * (discountValueAbs / 100);
                                if (maxAmountToDiscountAbs > 0 && discountAmount > maxAmountToDiscountAbs)
                                {
                                    DiscountCommon.Log.LogWarn("DiscountItem.ApplyDiscount - Computed discount amount:{0} exceeds maximum amount to discount:{1}...using maximum amount.", discountAmount, maxAmountToDiscountAbs);
                                    discountAmount = maxAmountToDiscountAbs;
                                }
                                // The computed money amount is charged as a fixed value, so the
                                // charge does not apply the percentage a second time.
                                bIsPercent = false; // apply actual discountAmount instead for charges
                            }
                            else
                            {
                                // No matching charge lines means there is nothing to discount.
                                bApplyDiscount = false; // dont apply discount when amount is zero
                            }
                        }
                        else if (maxAmountToDiscountAbs > 0)
                        {
                            // A percentage without a prefix is checked only when a cap exists.
                            // Example: product amounts of 80 at 10 percent give 8; with a cap of
                            // 5, a fixed 5 is charged instead. Otherwise the charge stays a
                            // percentage.
                            List<DiscountQualifiedProductInfo> productInfoList = GetProductIdentifierList(cart);
                            decimal amount = GetOrderTotalProductAmount(productInfoList);
                            decimal computedDiscountAmount = (amount * discountValueAbs) / 100;
                            if (computedDiscountAmount > maxAmountToDiscountAbs)
                            {
                                DiscountCommon.Log.LogWarn("DiscountItem.ApplyDiscount - Computed discount amount:{0} exceeds maximum amount to discount:{1}...using maximum amount.", computedDiscountAmount, maxAmountToDiscountAbs);
                                bIsPercent = false; // apply actual discountAmount instead
                                discountAmount = maxAmountToDiscountAbs;
                            }
                        }
                    }
                    else if (maxAmountToDiscountAbs > 0 && discountValueAbs > maxAmountToDiscountAbs)
                    {
                        // A fixed value larger than the cap is treated as bad configuration and
                        // refused, not clipped.
                        DiscountCommon.Log.LogErr("DiscountItem.ApplyDiscount - absolute DiscountValue:{0} exceeds MaxAmountAllowed:{1}...incorrect configuration, discount not applied", discountValueAbs, maxAmountToDiscountAbs);
                        bApplyDiscount = false;
                    }
                    else if (!StringExtensions.IsNullOrEmpty(mChargeIdPrefix))
                    {
                        decimal chargeTotal, chargeQty;
                        GetChargeTotal(cart, out chargeTotal, out chargeQty);
                        if (chargeTotal > 0)
                        {
                            // A fixed value with a prefix is multiplied by the charge quantity and
                            // clipped to the charge total. Example: 1.00 with quantity 3 and total
                            // 2.50 gives 3.00, clipped to 2.50.
                            discountAmount = discountAmount * chargeQty;
                            discountAmount = (discountAmount > chargeTotal) ? chargeTotal : discountAmount;
                        }
                        else
                        {
                            bApplyDiscount = false; // dont apply discount when amount is zero
                        }
                    }
                    else
                    {
                        // A fixed value without a prefix is refused, not clipped, when it exceeds
                        // the summed product amounts.
                        List<DiscountQualifiedProductInfo> productInfoList = GetProductIdentifierList(cart);
                        decimal amount = GetOrderTotalProductAmount(productInfoList);
                        if (discountValueAbs > amount)
                        {
                            DiscountCommon.Log.LogWarn("DiscountItem.ApplyDiscount - absolute DiscountValue:{0} exceeds total product amount:{1}...discount not applied.", discountValueAbs, amount);
                            bApplyDiscount = false;
                        }
                    }

                    if (bApplyDiscount)
                    {
                        // Builds one order-level promotion charge with a single copy.
                        Charge itemCharge = new Charge();
                        itemCharge.Name = sChargeName;
                        itemCharge.ChargeType = ChargeType.Promotion;
                        itemCharge.ChargeTag = sDiscountAppliedTag;
                        itemCharge.UPC = sBarcode;
                        itemCharge.ChargeDestinationTag = "";

                        itemCharge.NumberOfCopies = 1;
                        if (bIsPercent)
                        {
                            // Stored as a negative fraction: 15 becomes -0.15.
                            itemCharge.Percentage = (-discountAmount / 100);
                        }
                        else
                        {
                            // The fixed amount is used as-is here, while AddProductCharge rounds
                            // to cents.
                            itemCharge.UnitPrice = -discountAmount;
                            itemCharge.TotalPrice = -discountAmount;
                        }
                        // The charge goes on the cart itself. The Dirty flag is set only when the
                        // cart supports persistence.
                        cart.Charges.AddCharge(itemCharge);
                        if (cart is IPersistentObject)
                        {
                            ((IPersistentObject)cart).Dirty = true;
                        }
                        discountsApplied++;
                    }
                }
                else if (m_bApplyToProduct)
                {
                    // Running totals across products, used to enforce both caps.
                    int totalProdQtyDiscounted = 0;
                    decimal totalValueDiscounted = 0;
                    // The order set by m_bApplyToProductPricesHigh decides which products get the
                    // discount first when a cap runs out.
                    List<DiscountQualifiedProductInfo> productInfoList = GetProductIdentifierList(cart);

                    foreach (DiscountQualifiedProductInfo productInfo in productInfoList)
                    {
                        if (productInfo != null)
                        {
                            // Processing stops once either cap is reached. A zero cap never stops
                            // it.
                            if ((mMaxProductToDiscount > 0 && totalProdQtyDiscounted >= mMaxProductToDiscount)
                                || (maxAmountToDiscountAbs > 0 && totalValueDiscounted >= maxAmountToDiscountAbs))
                            {
                                break;
                            }

                            decimal productUnitPriceAbs = 0;
                            if (productInfo.Qty > 0)
                            {
                                // Band price spread over the quantity, plus the sole price.
                                // Example: BandPrice 6.00, Qty 3 and SolePrice 0.50 give 2.50. A
                                // zero Qty leaves 0, and that product is skipped with a warning.
                                productUnitPriceAbs = productInfo.BandPrice / (decimal)productInfo.Qty + productInfo.SolePrice;
                            }

                            if (productUnitPriceAbs <= 0)
                            {
                                DiscountCommon.Log.LogWarn("DiscountItem.ApplyDiscount - Product unitPrice:{0} is <= 0 for product:{1}...discount:{2} not applied."
                                                         , productUnitPriceAbs
                                                         , productInfo.Tag
                                                         , mDiscountValue);
                            }
                            else if (m_bIsPercentageType && discountValueAbs > 100)
                            {
                                // Each product logs this warning again and gets no charge.
                                DiscountCommon.Log.LogWarn("DiscountItem.ApplyDiscount - absolute DiscountValue:{0} exceeds 100 percent for product:{1}...discount not applied."
                                                         , mDiscountValue
                                                         , productInfo.Tag);
                            }
                            else
                            {
                                decimal leftoverPriceValue = 0;
                                decimal prodQtyPriceValue = 0;
                                decimal prodQtyDiscountValue = 0;
                                int iProductQtyToApplyDiscountOn = productInfo.Qty;

                                // determine how many products to apply discount on depending on whether it exceeds the max qty
                                int maxQtyPossible = productInfo.Qty;
                                // Counts down from Qty until the running count fits under the
                                // quantity cap. Example: cap 5 with 3 already discounted and Qty 4
                                // tries 4, then 3, and stops at 2. Without a cap, the count stays
                                // at Qty.
                                for (; maxQtyPossible > 0 && mMaxProductToDiscount > 0; --maxQtyPossible)
                                {
                                    if (totalProdQtyDiscounted + maxQtyPossible <= mMaxProductToDiscount)
                                    {
                                        break; ; // found the max possible qty to discount
                                    }
                                }

                                // determine qty and value to discount depending if it exceeds the max allowed amount
                                int maxQtyPossibleAmount = productInfo.Qty;
                                // Counts down under the amount cap, with a per-unit discount that
                                // is a percentage of the unit price or the fixed value. Example:
                                // cap 10, none used, fixed 4, Qty 3. Three units make 12, which is
                                // over 10; 12 minus 4 is 8, which is below 10. So 2 units are
                                // charged and a leftover of 2 is kept.
                                for (; maxQtyPossibleAmount > 0 && mMaxAmountToDiscount != 0; --maxQtyPossibleAmount)
                                {
                                    if (m_bIsPercentageType)
                                    {
                                        prodQtyDiscountValue = (productUnitPriceAbs * discountValueAbs) / 100;
                                    }
                                    else
                                    {
                                        prodQtyDiscountValue = discountValueAbs;
                                    }
                                    prodQtyPriceValue = maxQtyPossibleAmount * prodQtyDiscountValue;
                                    if (totalValueDiscounted + prodQtyPriceValue <= maxAmountToDiscountAbs)
                                    {
                                        break; // found qty to process that falls below the max value to discount
                                    }
                                    else if (totalValueDiscounted + prodQtyPriceValue - prodQtyDiscountValue < maxAmountToDiscountAbs)
                                    {
                                        // The leftover is the room still left under the cap after
                                        // the smaller quantity, such as 10 - 0 - 8 = 2 in the
                                        // example above.
                                        leftoverPriceValue = maxAmountToDiscountAbs - totalValueDiscounted - (prodQtyPriceValue - prodQtyDiscountValue);
                                        // process smaller qty and get leftover amount
                                        maxQtyPossibleAmount--;
                                        break;
                                    }
                                }

                                // Now apply discount to found qty at the top of the loop ...
                                iProductQtyToApplyDiscountOn = maxQtyPossibleAmount < maxQtyPossible ? maxQtyPossibleAmount : maxQtyPossible;
                                // A leftover is kept only when the amount cap, not the quantity
                                // cap, was the tighter limit.
                                leftoverPriceValue = maxQtyPossibleAmount < maxQtyPossible ? leftoverPriceValue : 0;
                                if (iProductQtyToApplyDiscountOn > 0)
                                {
                                    // Main charge for the chosen quantity, as a percentage or as a
                                    // fixed amount per copy.
                                    AddProductCharge(cart
                                                   , productInfo.CartIndex
                                                   , sChargeName
                                                   , sDiscountAppliedTag
                                                   , sBarcode
                                                   , discountValueAbs
                                                   , iProductQtyToApplyDiscountOn
                                                   , m_bIsPercentageType);
                                }

                                // if configured for an additional amount to be charged...
                                if (leftoverPriceValue > 0)
                                {
                                    // The leftover becomes a single fixed one-copy charge. The
                                    // "_2" suffix keeps its tag distinct when a main charge was
                                    // also added to the same item.
                                    AddProductCharge(cart
                                                   , productInfo.CartIndex
                                                   , sChargeName
                                                   , sDiscountAppliedTag + (iProductQtyToApplyDiscountOn > 0 ? "_2" : "")
                                                   , sBarcode
                                                   , leftoverPriceValue
                                                   , 1
                                                   , false);
                                }
                                // Adds the value from the last pass of the amount loop (12 in the
                                // example above) and the quantity actually charged. Without an
                                // amount cap, the value stays 0.
                                totalValueDiscounted += prodQtyPriceValue;
                                totalProdQtyDiscounted += iProductQtyToApplyDiscountOn;
                                discountsApplied++;
                            }
                        }
                    }
                }
            }
            return discountsApplied;
        }

        // get the total dollar amount for charges(i.e CumulusPrint-1-, CumulusPicture-1-, CumulusMixed-1-)
        private void GetChargeTotal(IShoppingCart6 cart, out decimal chargeTotal, out decimal chargeQty)
        {
            // The outputs are zeroed so that callers see 0 when no charge line matches.
            chargeTotal = 0;
            chargeQty = 0;

            // Both services are reloaded from this cart on every call. Either property may create
            // its instance by reflection before use.
            ShoppingCartOrderAccessor.InitFromOrder(cart, null, null, false);
            PricingCalculator.InitFromOrder(ShoppingCartOrderAccessor);
            string sLabProductID;
            string sProductName;
            string sProductType;
            int iQty;
            decimal fnormalUnitPrice;
            decimal fpromoUnitPrice;
            decimal ftotalPrice;

            // For each discounted product, sums every charge line whose lab product id equals
            // prefix plus product Tag, ignoring case. Totals accumulate across products, so two
            // products with the same Tag count the same lines twice.
            List<DiscountQualifiedProductInfo> productInfoList = GetProductIdentifierList(cart);
            foreach (DiscountQualifiedProductInfo productInfo in productInfoList)
            {
                string sDiscountAppliedTag = mChargeIdPrefix + productInfo.Tag;

                // Get number of charges
                int iCharges = PricingCalculator.GetNumLineItemsForCharges();

                // If charges exist, find the one that matches the Charge ID Prefix + Product Tag
                if (iCharges > 0)
                {
                    // Loop through all the charges looking for my custom tags
                    for (int iCnt = 0; iCnt < iCharges; iCnt++)
                    {
                        PricingCalculator.GetLineItemForCharges(iCnt,
                                out sLabProductID,
                                out sProductName,
                                out sProductType,
                                out iQty,
                                out fnormalUnitPrice,
                                out fpromoUnitPrice,
                                out ftotalPrice);

                        if (string.Compare(sLabProductID, sDiscountAppliedTag, true) == 0)
                        {
                            chargeTotal = chargeTotal + ftotalPrice;
                            chargeQty = chargeQty + (decimal)iQty;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Attaches a promotion charge to the cart item at cartIndex rather than to the cart.
        /// </summary>
        private void AddProductCharge(IShoppingCart6 cart
                                    , int cartIndex
                                    , string sDiscountName
                                    , string sChargeIdentifier   // Name3 - or Name9,Name3 from config
                                    , string sBarcode
                                    , decimal discountValueAbs
                                    , int prodQty
                                    , bool isPercentType)
        {
            Charge itemCharge = new Charge();
            itemCharge.Name = sDiscountName;
            itemCharge.ChargeType = ChargeType.Promotion;
            itemCharge.ChargeTag = sChargeIdentifier;
            itemCharge.UPC = sBarcode;
            itemCharge.ChargeDestinationTag = "";

            // The copy count carries the quantity, so a percentage or unit price applies per
            // discounted unit.
            itemCharge.NumberOfCopies = prodQty;
            if (isPercentType)
            {
                itemCharge.Percentage = (-discountValueAbs / 100);
            }
            else
            {
                // Both values are rounded to cents away from zero, and the total is rounded from
                // the unrounded product. Example: 0.125 across 3 copies gives a unit price of
                // -0.13 and a total of -0.38.
                itemCharge.UnitPrice = -Math.Round(discountValueAbs, 2, MidpointRounding.AwayFromZero);
                itemCharge.TotalPrice = -Math.Round(discountValueAbs * prodQty, 2, MidpointRounding.AwayFromZero);
            }
            ChargeCollection charges = cart.GetItemAt(cartIndex).Charges;
            charges.AddCharge(itemCharge);

            // The Dirty flag is set on the item, not on the cart.
            if (cart.GetItemAt(cartIndex) is IPersistentObject)
            {
                ((IPersistentObject)cart.GetItemAt(cartIndex)).Dirty = true;
            }
        }

        /// <summary>
        /// AND logic: every configured key must map to a set, and each set must return at least one
        /// cart product. Any miss clears the result. Matches are merged without duplicates by
        /// List.Contains, which uses the item type's equality.
        /// </summary>
        private List<DiscountQualifiedProductInfo> GetQualificationProductList(IShoppingCart6 cart)
        {
            List<DiscountQualifiedProductInfo> qualifiedProductList = new List<DiscountQualifiedProductInfo>();

            if (mQualificationProductItems != null && mQualificationProductItems.Length > 0 && mProductItemMap != null && mProductItemMap.Count > 0)
            {
                foreach (string key in mQualificationProductItems)
                {
                    DiscountProductSet productSet;
                    mProductItemMap.TryGetValue(key, out productSet);
                    // TryGetValue leaves productSet null for a missing key, and this check treats
                    // that as a failed match.
                    if (productSet == null)
                    {
                        qualifiedProductList.Clear();
                        break; // one of them failed - therefore all failed
                    }
                    List<DiscountQualifiedProductInfo> productList = productSet.GetQualifiedProductInfo(cart
                                                                                                      , QualifiedProductSort.Destination
                                                                                                      , false);
                    if (productList.Count <= 0)
                    {
                        qualifiedProductList.Clear();
                        break; // this one failed - no match - all fail 
                    }

                    foreach (DiscountQualifiedProductInfo qualified in productList)
                    {
                        // One product can satisfy several qualification sets but appears only once
                        // in the merged list.
                        if (!qualifiedProductList.Contains(qualified))
                        {
                            qualifiedProductList.Add(qualified);
                        }
                    }
                }
            }
            return qualifiedProductList;
        }

        /// <summary>
        /// Returns the products that receive the discount. The result is an empty list, never null,
        /// when no product key is set, the key is missing, or nothing in the cart matches.
        /// </summary>
        private List<DiscountQualifiedProductInfo> GetProductIdentifierList(IShoppingCart6 cart)
        {
            List<DiscountQualifiedProductInfo> productInfoList = new List<DiscountQualifiedProductInfo>();

            if (mDiscountProductItem != null && mDiscountProductItem.Length > 0 && mProductItemMap != null && mProductItemMap.Count > 0)
            {
                DiscountProductSet productSet;
                mProductItemMap.TryGetValue(mDiscountProductItem, out productSet);
                if (productSet != null)
                {
                    // Destination order unless a price direction was configured; true means
                    // descending and false means ascending.
                    QualifiedProductSort sortBy = m_bApplyToProductPricesHigh.HasValue ? ((m_bApplyToProductPricesHigh.GetValueOrDefault() && m_bApplyToProductPricesHigh.HasValue) ? QualifiedProductSort.PricesDescending : QualifiedProductSort.PricesAscending) : QualifiedProductSort.Destination;
                    List<DiscountQualifiedProductInfo> productList = productSet.GetQualifiedProductInfo(cart, sortBy, true);
                    if (productList.Count > 0)
                    {
                        productInfoList = productList;
                    }
                }
            }

            return productInfoList;
        }

        /// <summary>
        /// Sums Amount over the given products and skips null entries. An empty list gives 0.
        /// </summary>
        private decimal GetOrderTotalProductAmount(List<DiscountQualifiedProductInfo> productIdentifierList)
        {
            decimal orderTotalAmount = (decimal)0.0;
            foreach (DiscountQualifiedProductInfo productInfo in productIdentifierList)
            {
                if (productInfo != null)
                {
                    orderTotalAmount += productInfo.Amount;
                }
            }
            return orderTotalAmount;
        }
        /// <summary>
        /// Loads once. A null key, or a key absent from cfgSet, returns false without marking the
        /// item initialized, so a later Init can try again.
        /// </summary>
        private bool LoadDiscountItemFromConfig(IConfigSet cfgSet, string sConfigKey)
        {
            if (m_bInitialized == true)
            {
                return m_bInitialized;
            }
            if (sConfigKey == null)
            {
                return m_bInitialized;
            }

            // Each value is optional. An absent value keeps the field default, so for example a
            // missing DiscountType means a fixed amount.
            if (m_bInitialized == false && cfgSet.KeyExists(sConfigKey))
            {
                if (cfgSet.ValueExists(sConfigKey, "ChargeIdPrefix"))
                {
                    mChargeIdPrefix = cfgSet.GetValue(sConfigKey, "ChargeIdPrefix");
                }
                if (cfgSet.ValueExists(sConfigKey, "ApplyToOrder"))
                {
                    string sApplyToOrder = cfgSet.GetValue(sConfigKey, "ApplyToOrder");
                    m_bApplyToOrder = Discount.GetBool(sApplyToOrder);
                }
                if (cfgSet.ValueExists(sConfigKey, "ApplyToProduct"))
                {
                    string sApplyToProduct = cfgSet.GetValue(sConfigKey, "ApplyToProduct");
                    m_bApplyToProduct = Discount.GetBool(sApplyToProduct);
                }
                if (cfgSet.ValueExists(sConfigKey, "ApplyToProductPricesHigh"))
                {
                    string sApplyToProductPricesHigh = cfgSet.GetValue(sConfigKey, "ApplyToProductPricesHigh");
                    if (!StringExtensions.IsNullOrEmpty(sApplyToProductPricesHigh))
                    {
                        m_bApplyToProductPricesHigh = Discount.GetBool(sApplyToProductPricesHigh);
                    }
                }
                if (cfgSet.ValueExists(sConfigKey, "DiscountType"))
                {
                    string sDiscountType = cfgSet.GetValue(sConfigKey, "DiscountType");
                    m_bIsPercentageType = (string.Compare(sDiscountType, "Percent", true) == 0);
                }
                if (cfgSet.ValueExists(sConfigKey, "DiscountValue"))
                {
                    string sDiscountValue = cfgSet.GetValue(sConfigKey, "DiscountValue");
                    mDiscountValue = Discount.GetDouble(sDiscountValue);
                }
                if (cfgSet.ValueExists(sConfigKey, "MaxAmountToDiscount"))
                {
                    string sMaxAmountToDiscount = cfgSet.GetValue(sConfigKey, "MaxAmountToDiscount");
                    mMaxAmountToDiscount = Discount.GetDouble(sMaxAmountToDiscount);
                }
                if (cfgSet.ValueExists(sConfigKey, "MaxProductToDiscount"))
                {
                    string sType = cfgSet.GetValue(sConfigKey, "MaxProductToDiscount");
                    mMaxProductToDiscount = Discount.GetInt(sType);
                }
                if (cfgSet.ValueExists(sConfigKey, "ProductToDiscount"))
                {
                    mDiscountProductItem = cfgSet.GetValue(sConfigKey, "ProductToDiscount");
                }
                if (cfgSet.ValueExists(sConfigKey, "QualificationProductList"))
                {
                    string sKeyList = cfgSet.GetValue(sConfigKey, "QualificationProductList");
                    if (sKeyList != null && sKeyList.Length > 0)
                    {
                        // Splits on commas and trims each entry, so "Name9, Name3" yields two
                        // lookup keys.
                        mQualificationProductItems = sKeyList.Split(',');
                        for (int i = 0; i < mQualificationProductItems.Length; ++i)
                        {
                            mQualificationProductItems[i] = mQualificationProductItems[i].Trim();
                        }
                    }
                }
                // Set even when no values were found under the key, which still counts as a
                // successful load.
                m_bInitialized = true;
            }

            return m_bInitialized;
        }
        #endregion // Public Methods

        /// <summary>
        /// Loads the type by assembly-qualified name through reflection. On failure it logs and
        /// returns null without caching, so the next access tries again.
        /// </summary>
        private ICartOrderSelectionForDiscounts ShoppingCartOrderAccessor
        {
            get
            {
                if (mShoppingCartOrderAccessor == null)
                {
                    Type type = Type.GetType("Velneto.RetailPlatform.Pricing.ShoppingCartOrderAccessor, Velneto.RetailPlatform.Pricing.ShoppingCartOrderAccessor, Version=1.0.0.0,Culture=neutral,PublicKeyToken=null");
                    if (type == null)
                    {
                        DiscountCommon.Log.LogErr("Unable to GetType for ShoppingCartOrderAccessor");
                        return null;
                    }

                    mShoppingCartOrderAccessor = Activator.CreateInstance(type) as ICartOrderSelectionForDiscounts;
                    if (mShoppingCartOrderAccessor == null)
                    {
                        DiscountCommon.Log.LogErr("Unable to CreateInstance ShoppingCartOrderAccessor");
                        return null;
                    }
                }
                return mShoppingCartOrderAccessor;
            }
            set { mShoppingCartOrderAccessor = value; }
        }

        /// <summary>
        /// Same lazy reflection creation as the accessor. A null return is not cached, so each
        /// access retries.
        /// </summary>
        private IPricingCalculatorForDiscounts PricingCalculator
        {
            get
            {
                if (mPricingCalculator == null)
                {
                    Type type = Type.GetType("Velneto.RetailPlatform.Pricing.PricingCalculator, Velneto.RetailPlatform.Pricing.PricingCalculator, Version=1.0.0.0,Culture=neutral,PublicKeyToken=null");
                    if (type == null)
                    {
                        DiscountCommon.Log.LogErr("Unable to GetType for PricingCalculator");
                        return null;
                    }

                    mPricingCalculator = Activator.CreateInstance(type) as IPricingCalculatorForDiscounts;
                    if (mPricingCalculator == null)
                    {
                        DiscountCommon.Log.LogErr("Unable to CreateInstance PricingCalculator");
                        return null;
                    }
                }
                return mPricingCalculator;
            }
            set { mPricingCalculator = value; }
        }
    }

}
