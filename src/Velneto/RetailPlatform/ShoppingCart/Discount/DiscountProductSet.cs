/*
 * Decides which shopping-cart items count toward a discount, using filter lists and minimums read
 * once from a configuration section. Configured destination media types and product categories are
 * resolved through business-object row lookups into destination tags and product identifiers. Each
 * cart item is then checked against those lists and the allowed input-device media types. Minimum
 * copy-count and minimum-amount rules can then empty the whole result. The surviving cart indexes
 * are wrapped in DiscountQualifiedProductInfo records, optionally priced through a late-bound
 * order accessor and pricing calculator, and sorted by price or by configured destination order.
 */
namespace Velneto.RetailPlatform.ShoppingCart.Discount
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Velneto.RetailPlatform.Config;
    using Velneto.RetailPlatform.BusinessObjects;
    using Velneto.RetailPlatform.ShoppingCart.Conversion;
    using Velneto.RetailPlatform.Imaging.ImageObjects;
    using Velneto.RetailPlatform.Input;
    using Velneto.RetailPlatform.RpCommonCode;

    /// <summary>
    /// 36587: Added logic to support new POR fields for DiscountProductSet XBOM.
    ///     Discount_XML:
    ///     <xbom name="DiscountProductSet">
    /// 	    <array name="DiscountProduct" element="DiscountProductSet" />
    ///     </xbom>
    ///
    ///
    ///  Config:
    ///  [DiscountXml\DiscountProductSet]						
    ///  ProductCategoryList = nalead,collage,poster,align					
    ///  ProductIdentifierList = print4x6,print5x7					
    ///  DestinationMediaTypeList = paper
    ///  Min = 4
    ///  [DiscountXml\DiscountProductSet\InputDevices]					
    ///  InputDeviceNames = NA
    /// 
    ///  
    /// </summary>    
    [Serializable()]
    internal class DiscountProductSet
    {
        private bool m_bInitialized;                // If IsInitialized

        // internal data
        private string[] mInputDevList;             // Product.InputDevices
        private string[] mProdIdList;                  // Product.IncludedProductIDs
        private string[] mProdCatList;              // Product.IncludedProductCategories
        private string[] mDestMediaTypeList;        // Product.IncludedMediaType
        /// <summary>
        /// Compared against the total NumberOfCopies of the qualifying items, not the number of
        /// cart lines; zero or less means no count rule.
        /// </summary>
        private int mMinCount;                      // Min product count in current cart
        /// <summary>
        /// Compared against the summed priced Amount of the qualifying items; zero or less means no
        /// amount rule.
        /// </summary>
        private double mMinAmountRequired;          // Minimum order amount to be eligible for the promo
        // end internal

        [NonSerialized]
        private ICartOrderSelectionForDiscounts mShoppingCartOrderAccessor = null;
        /// <summary>
        /// Both helper references are skipped by serialization, so after deserialization they are
        /// null and the lazy properties below create them again on first use.
        /// </summary>
        [NonSerialized]
        private IPricingCalculatorForDiscounts mPricingCalculator = null;

        /// <summary>
        /// Holds no configuration until Init is called; with all lists null and both minimums zero,
        /// every cart item with at least one copy would qualify.
        /// </summary>
        public DiscountProductSet()
        {
        }

        /// <summary>
        /// Loads the filters only; the order accessor and pricing calculator are created lazily by
        /// their properties when a price-based query first needs them.
        /// </summary>
        public bool Init(IConfigSet cfgSet, string sConfigPath)
        {
            return LoadProductFromConfig(cfgSet, sConfigPath);
        }

        /// <summary>
        /// Stores the supplied helpers before loading, so pricing uses these instances instead of
        /// late-bound ones; passing null leaves the lazy creation path in place.
        /// </summary>
        internal bool Init(IConfigSet cfgSet, string sConfigPath, ICartOrderSelectionForDiscounts orderAccessor, IPricingCalculatorForDiscounts pricingCalculator)
        {
            this.ShoppingCartOrderAccessor = orderAccessor;
            this.PricingCalculator = pricingCalculator;

            return LoadProductFromConfig(cfgSet, sConfigPath);
        }

        /// <summary>
        /// Uses destination sort without pricing, so this overload never calls the pricing
        /// calculator unless a minimum amount is configured.
        /// </summary>
        public List<int> GetQualifiedProductIndexes(IShoppingCart6 cart)
        {
            return GetQualifiedProductIndexes(cart, QualifiedProductSort.Destination, false);
        }

        /// <summary>
        /// Runs the full qualification and keeps only each record's CartIndex, in the order the
        /// records were sorted.
        /// </summary>
        public List<int> GetQualifiedProductIndexes(IShoppingCart6 cart, QualifiedProductSort sort, bool sortByDestinationIncludesPricing)
        {
            List<int> indexes = new List<int>();

            List<DiscountQualifiedProductInfo> productInfos = GetQualifiedProductInfo(cart, sort, sortByDestinationIncludesPricing);
            foreach (DiscountQualifiedProductInfo prodInfo in productInfos)
            {
                indexes.Add(prodInfo.CartIndex);
            }

            return indexes;
        }


        /// <summary>
        /// Builds the allowed destination and product-tag lists, filters the cart, applies the
        /// minimum rules, and then hands the surviving indexes to the private overload for pricing
        /// and sorting.
        /// </summary>
        public List<DiscountQualifiedProductInfo> GetQualifiedProductInfo(IShoppingCart6 cart, QualifiedProductSort sort, bool sortByDestinationIncludesPricing)
        {
            List<DiscountQualifiedProductInfo> qualifiedProds = new List<DiscountQualifiedProductInfo>();
            List<int> qualifiedProdIndexes = new List<int>();

            IBOFactory boFactory = new BOFactory();
            // The factory has just been constructed, so this early return only guards the lookups
            // that follow.
            if (null == boFactory)
            {
                return qualifiedProds;
            }

            // Updated filter logic
            List<string> destinationList = new List<string>();
            IRow[] filterRows = null;
            // Destination media types are not matched on the cart item directly; they are turned
            // into destination tags through product destination property rows whose MediaType
            // property has a listed value.
            if (null != this.mDestMediaTypeList && this.mDestMediaTypeList.Length > 0)
            {
                IRowCollectionBase pdpCollectionBase = boFactory.GetBO("ProductDestinationPropertyCollection") as IRowCollectionBase;
                string strFilter = "";

                for (int i = 0; i < this.mDestMediaTypeList.Length; i++)
                {
                    if (i == 0)
                    {
                        // Single quotes are doubled so a value can sit inside a quoted filter
                        // literal; "paper" gives PropertyName='MediaType' and
                        // PropertyValue='paper'.
                        strFilter = "PropertyName='MediaType' and PropertyValue='" + this.mDestMediaTypeList[i].Replace("'", "''") + "' ";
                    }
                    else
                    {
                        // Each later value adds an OR clause; since AND binds tighter than OR,
                        // every clause still pairs the MediaType name with one value.
                        strFilter += " OR PropertyName = 'MediaType' and PropertyValue = '" + this.mDestMediaTypeList[i].Replace("'", "''") + "' ";
                    }
                }

                // If no rows match, destinationList stays empty and the cart loop then applies no
                // destination filter at all.
                filterRows = pdpCollectionBase.GetRows(true, strFilter);
                foreach (IRow rows in filterRows)
                {
                    destinationList.Add((string)rows["Destination"]);
                }
            }

            DiscountCommon.Log.LogInfo("DiscountProductSet.GetQualifiedProducts - QualifiedDestination:{0}.", destinationList.ToReadableString());

            List<string> prodTagList = new List<string>();
            {
                // Categories expand into product identifiers through the category cross-reference
                // rows, and the result is merged with the explicit identifier list below.
                if (null != this.mProdCatList && this.mProdCatList.Length > 0)
                {
                    IRowCollectionBase filterCollectionBase = boFactory.GetBO("CategoryToProductXRefCollection") as IRowCollectionBase;
                    string strFilter = "";

                    for (int i = 0; i < this.mProdCatList.Length; i++)
                    {
                        if (i == 0)
                        {
                            strFilter = "CategoryName='" + this.mProdCatList[i].Replace("'", "''") + "' ";
                        }
                        else
                        {
                            strFilter += " OR CategoryName='" + this.mProdCatList[i].Replace("'", "''") + "' ";
                        }
                    }

                    filterRows = filterCollectionBase.GetRows(true, strFilter);
                    // The identifiers come from the collection's unique-value list for the
                    // ProductIdentifier field after the filtered GetRows call, not from
                    // filterRows.
                    object[] uniqueValues = filterCollectionBase.GetUniqueFieldList("ProductIdentifier");

                    foreach (object value in uniqueValues)
                    {
                        prodTagList.Add((string) value);
                    }
                }

                if (null != this.mProdIdList && this.mProdIdList.Length > 0)
                {
                    // Explicit identifiers are added only when not already present, compared
                    // case-insensitively, so "Print4x6" is not added again after "print4x6".
                    foreach (string prodId in this.mProdIdList)
                    {
                        if (!prodTagList.Contains(prodId, StringComparer.OrdinalIgnoreCase))
                        {
                            prodTagList.Add(prodId);
                        }
                    }
                }

                DiscountCommon.Log.LogInfo("DiscountProductSet.GetQualifiedProducts - QualifiedProductIdentifiers:{0}.", prodTagList.ToReadableString());
            }

            // Process: Product Destination
            for (int itemIndex = 0; itemIndex < cart.NumberOfProducts; itemIndex++)
            {
                // Items are visited by their cart position, and that position is what gets
                // recorded, so later cart changes would invalidate the stored indexes.
                IShoppingCartItem sItem = cart.GetItemAt(itemIndex);
                // Items with zero or negative copies never qualify and add nothing to the count
                // check.
                if (sItem.NumberOfCopies <= 0)
                {
                    continue;
                }

                // No Destination List - means Match ALL destinations
                if (destinationList.Count > 0 && !destinationList.Contains(sItem.ProductDestinationTag, StringComparer.OrdinalIgnoreCase))
                {
                    continue;
                }

                // As with destinations, an empty tag list means every product tag is accepted.
                if (prodTagList.Count > 0 && !prodTagList.Contains(sItem.ProductTag, StringComparer.OrdinalIgnoreCase))
                {
                    continue;
                }

                bool bQualified = true;
                // Check InputDevices list
                IProductInfo sProductInfo = sItem as IProductInfo;
                // The input-device rule applies only to items that expose IProductInfo; other
                // items pass this check automatically.
                if ((sProductInfo != null) && (this.mInputDevList != null) && (this.mInputDevList.Length > 0))
                {
                    int totalInputs = sProductInfo.CurrentNumberOfInputs;
                    // Every non-null input must have a media type on the device list; the first
                    // input that does not match disqualifies the whole item.
                    for (int i = 0, inputIndex = 0; i < totalInputs; i++)
                    {
                        IConvertProductInput input = sProductInfo[i];
                        if (null == input)
                        {
                            continue;
                        }
                        // Inputs can be wrapped in chains of image data suppliers, so the media
                        // type is read from the innermost source that GetSourceFromSupplier
                        // reaches.
                        ISource source = this.GetSourceFromSupplier(input);
                        bool bFound = false;
                        foreach (String devName in this.mInputDevList)
                        {
                            // The comparison ignores case, so "NA" in config matches a media type
                            // of "na".
                            if (string.Compare(source.MediaObj.MediaType, devName, true) == 0)
                            {
                                bFound = true;
                                break;
                            }
                        }
                        if (bFound)
                        {
                            inputIndex++;
                        }
                        else
                        {
                            bQualified = false;
                            break;
                        }
                    }
                }

                if (bQualified)
                {
                    // This is what we return to the caller
                    qualifiedProdIndexes.Add(itemIndex);
                }
            }

            #region Check Quantity requirements
            // The two minimum rules run in sequence, and either one clears the whole list, so a
            // discount applies to all qualifying items or to none.
            bool isProductCountRequirementConfigured = mMinCount > 0;
            bool isMinAmountRequirementConfigured = this.mMinAmountRequired > 0;

            // Only check count requirement if we actually have a requirement
            if (isProductCountRequirementConfigured)
            {
                int numQualifiedProducts = 0;
                foreach (int cartIndex in qualifiedProdIndexes)
                {
                    // Don't simply count the product's index into the cart, but instead the CartItems's NumberOfCopies,
                    // so that we correctly handle configurations like 4 x 4x6 prints (1 item that has 4 copies) 
                    IShoppingCartItem item = cart.GetItemAt(cartIndex);
                    // Example: with Min = 4, one 4x6 item with 4 copies gives 4 and qualifies,
                    // while items with 1 and 2 copies give 3 and the list is cleared.
                    numQualifiedProducts += item.NumberOfCopies;
                }

                if (this.mMinCount > numQualifiedProducts)
                {
                    DiscountCommon.Log.LogWarn("DiscountProductSet.GetQualifiedProducts - Product MinCount:{0} But TotalProdOrder:{1} which is not enough.", this.mMinCount, numQualifiedProducts);
                    qualifiedProdIndexes.Clear();
                }
            }

            if (isMinAmountRequirementConfigured)
            {
                // Pricing here runs over the list after the count rule, so if the count rule
                // already cleared it, the amount is 0.
                double totalOrderAmountForQualifiedProducts = GetQualifiedProductAmount(cart, qualifiedProdIndexes);
                // A pricing failure also yields an empty price list and an amount of 0, so any
                // positive minimum then clears the result.
                if (this.mMinAmountRequired > totalOrderAmountForQualifiedProducts)
                {
                    DiscountCommon.Log.LogWarn("DiscountProductSet.GetQualifiedProducts - Product MinAmountRequired:{0} But TotalProdAmount:{1} which is not enough.", this.mMinAmountRequired, totalOrderAmountForQualifiedProducts);
                    qualifiedProdIndexes.Clear();
                }
            }
            #endregion

            // destinationList is passed so that destination sorting follows the order of the
            // lookup rows; the logged indexes below are the unsorted qualification order.
            qualifiedProds = this.GetQualifiedProductInfo(cart, qualifiedProdIndexes, sort, destinationList, sortByDestinationIncludesPricing);
            
            DiscountCommon.Log.LogInfo("DiscountProductSet.GetQualifiedProducts - QualifiedProductIndexInCart:{0}.", qualifiedProdIndexes.ToReadableString());

            return qualifiedProds;
        }

        /// <summary>
        /// Loads configuration only once per instance; a second Init call returns true without
        /// rereading, even when given another path.
        /// </summary>
        private bool LoadProductFromConfig(IConfigSet cfgSet, string sConfigKey)
        {
            if (this.m_bInitialized)
            {
                return true;
            }
            if (null == sConfigKey)
            {
                return false;
            }

            // A missing section fails initialization and leaves m_bInitialized false, so a later
            // Init call will try again.
            if (!cfgSet.KeyExists(sConfigKey))
            {
                DiscountCommon.Log.LogErr("DiscountProductSet.LoadProductFromConfig - ConfigPath:{0} does not exist.", sConfigKey);
                return false;
            }
            // Read settings
            string sSection = sConfigKey + @"\InputDevices";
            if (cfgSet.ValueExists(sSection, "InputDeviceNames"))
            {
                string value = cfgSet.GetValue(sSection, "InputDeviceNames");
                // An absent or empty value leaves the list null, which the cart loop treats as no
                // input-device restriction.
                if ((null != value) && (value.Length > 0))
                {
                    // Entries are split on commas and trimmed, so "a, b" becomes "a" and "b";
                    // "a,,b" keeps an empty middle entry.
                    this.mInputDevList = value.Split(',');
                    for (int i = 0; i < mInputDevList.Length; i++)
                    {
                        mInputDevList[i] = (mInputDevList[i]).Trim();
                    }
                }
            }

            if (cfgSet.ValueExists(sConfigKey, "ProductIdentifierList"))
            {
                string value = cfgSet.GetValue(sConfigKey, "ProductIdentifierList");
                if ((null != value) && (value.Length > 0))
                {
                    this.mProdIdList = value.Split(',');
                    for (int i = 0; i < this.mProdIdList.Length; i++)
                    {
                        this.mProdIdList[i] = this.mProdIdList[i].Trim();
                    }
                }
            }
            if (cfgSet.ValueExists(sConfigKey, "ProductCategoryList"))
            {
                string value = cfgSet.GetValue(sConfigKey, "ProductCategoryList");
                if ((null != value) && (value.Length > 0))
                {
                    this.mProdCatList = value.Split(',');
                    for (int i = 0; i < this.mProdCatList.Length; i++)
                    {
                        this.mProdCatList[i] = this.mProdCatList[i].Trim();
                    }
                }
            }
            if (cfgSet.ValueExists(sConfigKey, "DestinationMediaTypeList"))
            {
                string value = cfgSet.GetValue(sConfigKey, "DestinationMediaTypeList");
                if ((null != value) && (value.Length > 0))
                {
                    this.mDestMediaTypeList = value.Split(',');
                    for (int i = 0; i < this.mDestMediaTypeList.Length; i++)
                    {
                        this.mDestMediaTypeList[i] = this.mDestMediaTypeList[i].Trim();
                    }
                }
            }
            if (cfgSet.ValueExists(sConfigKey, "Min"))
            {
                string value = cfgSet.GetValue(sConfigKey, "Min");
                // The string is converted by Discount.GetInt; the result is used only when it is
                // greater than zero.
                this.mMinCount = Discount.GetInt(value);
            }
            if (cfgSet.ValueExists(sConfigKey, "MinAmountRequired"))
            {
                string value = cfgSet.GetValue(sConfigKey, "MinAmountRequired");
                this.mMinAmountRequired = Discount.GetDouble(value);
            }

            // Set only after every present value has been read, which is what makes later Init
            // calls no-ops.
            this.m_bInitialized = true;

            return this.m_bInitialized;
        }

        /// <summary>
        /// Follows the Supplier chain recursively until it reaches an object that has no supplier,
        /// then returns that object as ISource, or null when it is not one.
        /// </summary>
        private ISource GetSourceFromSupplier(Object inputObj)
        {
            IImageDataSupplier supplier = inputObj as IImageDataSupplier;
            if (supplier == null)
            {
                return inputObj as ISource;
            }
            if (supplier.Supplier == null)
            {
                return supplier as ISource;
            }
            return this.GetSourceFromSupplier(supplier.Supplier);
        }

        /// <summary>
        /// Prices the given indexes through the private overload with pricing forced on, then adds
        /// up each line item's Amount; an empty or unpriceable list gives 0.
        /// </summary>
        internal double GetQualifiedProductAmount(IShoppingCart6 cart, List<int> qualifiedProdIndexList)
        {
            double qty = 0.0;

            List<DiscountQualifiedProductInfo> products = this.GetQualifiedProductInfo(cart, qualifiedProdIndexList, QualifiedProductSort.PricesAscending, null, true);
            foreach (DiscountQualifiedProductInfo product in products)
            {
                qty += (double)product.Amount;
            }

            return qty;
        }

        /// <summary>
        /// Same projection as the public overload, but it skips the filtering step and starts from
        /// indexes the caller has already qualified.
        /// </summary>
        private List<int> GetQualifiedProductIndexes(IShoppingCart6 cart, List<int> qualifiedProdIndexList, QualifiedProductSort sort, List<string> destinationList, bool sortByDestinationIncludesPrices)
        {
            List<int> indexes = new List<int>();

            List<DiscountQualifiedProductInfo> productInfos = GetQualifiedProductInfo(cart, qualifiedProdIndexList, sort, destinationList, sortByDestinationIncludesPrices);
            foreach (DiscountQualifiedProductInfo prodInfo in productInfos)
            {
                indexes.Add(prodInfo.CartIndex);
            }

           return indexes;
        }

        /// <summary>
        /// Turns already-qualified cart indexes into info records, pricing them when the sort needs
        /// prices, and then orders them.
        /// </summary>
        private List<DiscountQualifiedProductInfo> GetQualifiedProductInfo(IShoppingCart6 cart, List<int> qualifiedProdIndexList, QualifiedProductSort sort, List<string> destinationList, bool sortByDestinationIncludesPrices)
        {
            List<DiscountQualifiedProductInfo> prodInfoList = new List<DiscountQualifiedProductInfo>();

            if (null == cart)
            {
                return prodInfoList;
            }

            // Both a null list and an empty list return an empty result before any pricing work.
            if (null == qualifiedProdIndexList || qualifiedProdIndexList.Count == 0)
            {
                return prodInfoList;
            }

            foreach (int cartIndex in qualifiedProdIndexList)
            {
                // If any index is past the last cart product, the whole request returns empty
                // rather than a partial list.
                if (cartIndex > (cart.NumberOfProducts - 1))
                {
                    return prodInfoList;
                }
            }

            List<int> prodCartIndexArray = new List<int>();
            List<string> prodFulfilledTags = new List<string>();
            List<string> prodDestinations = new List<string>();
            List<int> numCopies = new List<int>();
            if (null != qualifiedProdIndexList)
            {
                // all things needed to fetch pricing need to be retrieved before orders get changed through CalculateAdjustments
                foreach (int qualifiedProdIndex in qualifiedProdIndexList)
                {
                    IShoppingCartItem sItem = cart.GetItemAt(qualifiedProdIndex);
                    prodCartIndexArray.Add(qualifiedProdIndex);
                    prodFulfilledTags.Add(sItem.FulfilledProductTag);
                    prodDestinations.Add(sItem.ProductDestinationTag);
                    numCopies.Add(sItem.NumberOfCopies);
                }
            }

            // Run the curent order through the PricingCalculator to get the price of the items that
            // qualified, findning which index in the original cart they occur, and add the prices
            // to the DiscountQualifiedProdInfo objects
            if (sort == QualifiedProductSort.PricesAscending ||
                sort == QualifiedProductSort.PricesDescending ||
                (sort == QualifiedProductSort.Destination && sortByDestinationIncludesPrices == true))             
            {
                // If either helper cannot be created or injected, price-based requests return an
                // empty list instead of unpriced records.
                if (null == ShoppingCartOrderAccessor)
                {
                    return prodInfoList;
                }
                if (null == PricingCalculator)
                {
                    return prodInfoList;
                }

                try
                {
                    // The predicate restricts the priced order to cart items whose fulfilled tag
                    // and destination appear in the captured lists, so unrelated items do not
                    // produce line items.
                    ShoppingCartOrderAccessor.InitFromOrder(cart, ProductGetsPricedPredicate(prodFulfilledTags, prodDestinations), null, false);
                    PricingCalculator.InitFromOrder(ShoppingCartOrderAccessor);

                    int numPriceLineItems = PricingCalculator.GetNumLineItemsForProducts();
                    // Each product line item is mapped back to a cart index; line items that match
                    // no captured item are dropped.
                    for (int liIndex = 0; liIndex < numPriceLineItems; liIndex++)
                    {
                        string productTag = "", productName = "", production = "", destination = "";
                        int qty = 0, billingCode = 0;
                        decimal amount = 0, tax = 0, unitPrice = 0;

                        PricingCalculator.GetLineItemForProducts(liIndex, out productTag, out productName, out production, out qty, out unitPrice, out amount, out tax, out billingCode, out destination);

                        // find the index of this item in the cart now by matching tag and destination
                        int cartIndex = FindQualifiedProductIndex(productTag, destination, prodCartIndexArray, prodFulfilledTags, prodDestinations);
                        if (cartIndex >= 0)
                        {
                            DiscountQualifiedProductInfo qInfo = new DiscountQualifiedProductInfo(productTag, destination, qty, amount, unitPrice, tax, cartIndex);
                            prodInfoList.Add(qInfo);
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Any exception from the external pricing components is logged, and an empty
                    // list is returned so the caller sees no qualifying products rather than an
                    // error.
                    DiscountCommon.Log.LogErr("GetQualifiedProductInfo - unexpected exception when using PricingCalculator...proceeding without sorting by price. Exception = {0}", ex.ToString());             // consumer exceptions need to be handled, log and no-op
                    prodInfoList.Clear();
                    return prodInfoList;
                }
            }
            else
            {
                // Without pricing, each record carries the copy count as its quantity, zero
                // amount, price and tax, and the original cart index, in input order.
                for (int i = 0; i < prodFulfilledTags.Count; i++)
                    prodInfoList.Add(new DiscountQualifiedProductInfo(prodFulfilledTags[i], prodDestinations[i], numCopies[i], 0, 0, 0, qualifiedProdIndexList[i]));
            }

            // Sort by price if requested, then sort list to destination order that was requested in config
            if (sort == QualifiedProductSort.PricesAscending)
            {
                // Uses DiscountQualifiedProductInfo's default comparison; the descending case
                // reverses that same ordering.
                prodInfoList.Sort();
            }
            else if (sort == QualifiedProductSort.PricesDescending)
            {
                prodInfoList.Sort();
                prodInfoList.Reverse();
            }
            else if (sort == QualifiedProductSort.Destination && destinationList != null && destinationList.Count > 0)
            {
                List<DiscountQualifiedProductInfo> orderedList = new List<DiscountQualifiedProductInfo>();
                foreach (string dest in destinationList)
                {
                    // Destination names repeated in the lookup rows are skipped here, so their
                    // records are not added twice.
                    if (orderedList.Exists(x => (string.Compare(x.Destination, dest, true) == 0)))
                    {
                        continue;
                    }
                    orderedList.AddRange(prodInfoList.FindAll(x => (string.Compare(x.Destination, dest, true) == 0)));
                }
                prodInfoList = orderedList;
            }

            return prodInfoList;
        }



        /// <summary>
        /// Searches the parallel lists captured before pricing; a null or length-mismatched set of
        /// lists returns -1, which the caller treats as no match.
        /// </summary>
        private int FindQualifiedProductIndex(string prodTag, string prodDestination, List<int> prodCartIndexes, List<string> prodTags, List<string> prodDestinations)
        {
            int cartIndex = -1;

            if (null == prodCartIndexes || null == prodTags || null == prodDestinations)
            {
                return cartIndex;
            }

            if (prodCartIndexes.Count != prodTags.Count || prodTags.Count != prodDestinations.Count)
            {
                return cartIndex;
            }

            for (int i = 0; i < prodTags.Count; i++)
            {
                // Both tag and destination must match, ignoring case, for a line item to map to a
                // cart index.
                if (string.Compare(prodTag, prodTags[i], true) == 0 && string.Compare(prodDestination, prodDestinations[i], true) == 0)
                {
                    cartIndex = prodCartIndexes[i];
                    break;
                }
            }

            return cartIndex;
        }

        /// <summary>
        /// Created by late binding from the pricing assembly on first use and cached; a failure is
        /// logged and returns null without caching, so the next access tries again.
        /// </summary>
        private ICartOrderSelectionForDiscounts ShoppingCartOrderAccessor
        {
            get
            {
                if (null == mShoppingCartOrderAccessor)
                {
                    // The type is looked up by assembly-qualified name, so this class needs no
                    // compile-time reference to the pricing assembly.
                    Type tmp = Type.GetType("Velneto.RetailPlatform.Pricing.ShoppingCartOrderAccessor, Velneto.RetailPlatform.Pricing.ShoppingCartOrderAccessor, Version=1.0.0.0,Culture=neutral,PublicKeyToken=null");
                    if (null == tmp)
                    {
                        DiscountCommon.Log.LogErr("Unable to GetType for ShoppingCartOrderAccessor");
                        return null;
                    }
                    mShoppingCartOrderAccessor = Activator.CreateInstance(tmp) as ICartOrderSelectionForDiscounts;
                    if (null == mShoppingCartOrderAccessor)
                    {
                        DiscountCommon.Log.LogErr("Unable to CreateInstance ShoppingCartOrderAccessor");
                        return null;
                    }
                }
                return mShoppingCartOrderAccessor;
            }

            // Used by the internal Init to inject an accessor; assigning null brings back lazy
            // creation on the next get.
            set
            {
                mShoppingCartOrderAccessor = value;
            }
        }

        /// <summary>
        /// Follows the same lazy, cached, late-bound pattern as the order accessor, and a null
        /// result makes price-based requests return empty.
        /// </summary>
        private IPricingCalculatorForDiscounts PricingCalculator
        {
            get
            {
                if (null == mPricingCalculator)
                {
                    Type tmp = Type.GetType("Velneto.RetailPlatform.Pricing.PricingCalculator, Velneto.RetailPlatform.Pricing.PricingCalculator, Version=1.0.0.0,Culture=neutral,PublicKeyToken=null");
                    if (null == tmp)
                    {
                        DiscountCommon.Log.LogErr("Unable to GetType for PricingCalculator");
                        return null;
                    }
                    mPricingCalculator = Activator.CreateInstance(tmp) as IPricingCalculatorForDiscounts;
                    if (null == mPricingCalculator)
                    {
                        DiscountCommon.Log.LogErr("Unable to CreateInstance PricingCalculator");
                        return null;
                    }
                }
                return mPricingCalculator;
            }

            set
            {
                mPricingCalculator = value;
            }
        }

        #region shopping cart predicates
        /// <summary>
        /// Predicate to match based on name
        /// </summary>
        /// <param name="prodTags"></param>
        /// <param name="prodDestinations"></param>
        /// <returns></returns>
        private Predicate<IShoppingCartItem> ProductGetsPricedPredicate(List<string> prodTags, List<string> prodDestinations)
        {
            // An item is priced only when both its tag check and its destination check pass.
            return delegate(IShoppingCartItem theCartItem) 
                        { return ProductGetsPricedFromTag(theCartItem, prodTags) && ProductGetsPricedFromDestination(theCartItem, prodDestinations); };
        }

        /// <summary>
        /// Do thes product names match?
        /// </summary>
        /// <param name="theCartItem"></param>
        /// <returns></returns>
        private bool ProductGetsPricedFromTag(IShoppingCartItem theCartItem, List<string> prodTags)
        {
            // cases for not pricing by name
            if (prodTags == null || prodTags.Count == 0)
            {
                // An empty tag list, or an item without a fulfilled tag, lets the item be priced,
                // so missing data widens the priced set instead of narrowing it.
                return true;
            }
            if (string.IsNullOrEmpty(theCartItem.FulfilledProductTag))
            {
                return true;
            }

            // if match to any name, then can get priced
            if (!string.IsNullOrEmpty(prodTags.Find(delegate(string prodName) { return ( string.Compare(prodName,theCartItem.FulfilledProductTag,true) == 0); })))
            {
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Do the destinations match?
        /// </summary>
        /// <param name="theCartItem"></param>
        /// <returns></returns>
        private bool ProductGetsPricedFromDestination(IShoppingCartItem theCartItem, List<string> prodDestinations)
        {
            // cases for not discriminating products evaluated for price
            if (prodDestinations == null || prodDestinations.Count == 0)                
            {
                // Same rule as the tag check: an empty list, or an item without a destination tag,
                // is priced.
                return true;
            }
            if (string.IsNullOrEmpty(theCartItem.ProductDestinationTag))
            {
                return true;
            }

            // if match to a desination, then can get priced
            if (!string.IsNullOrEmpty(prodDestinations.Find(delegate(string prodDest) { return (string.Compare(prodDest, theCartItem.ProductDestinationTag, true) == 0); })))
            {
                return true;
            }

            return false;
        }
        #endregion
    }
}
