namespace Velneto.RetailPlatform.ProductSupport
{
    using Velneto.RetailPlatform.Config;
    using Velneto.RetailPlatform.DestinationSupport;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.BusinessObjects;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Diagnostics;
    using System.Globalization;
    using System.Text;
    using System.Text.RegularExpressions;

    /// <summary>
    /// One object implements all four product interfaces, and callers reach it only through Mgr
    /// because the constructor is private. Instance state is limited to the per-product caches, the
    /// rules object, the destination manager, the thermal media type list and the sorted list;
    /// TierToServiceLevel is static and shared.
    /// </summary>
    public class ProductSupportMgr : IProductSupportMgr, IBtcProducts, ISortedProducts2, ISortedProducts
    {   
        /// <summary>
        /// Created on the first read of Mgr and returned unchanged by every later read.
        /// </summary>
        private static ProductSupportMgr _mgr = null;
        /// <summary>
        /// Slack used by the tolerant size checks: a product dimension minus this value must not
        /// exceed the destination dimension, so a product 6.005 wide fits a destination 6.0 wide
        /// (6.005 - 0.006 = 5.999). BorderProductAspectRatioFilter also uses it as the half-width
        /// of the accepted aspect ratio band. The strict checks in the
        /// GetProductDestinationsAvailable family do not use it.
        /// </summary>
        private double _ProdSizeTolerance = 0.006;

        #region Private Members

        /// <summary>
        /// Logger tagged with the class name; every method here logs through it rather than
        /// throwing to its caller.
        /// </summary>
        private Velneto.RetailPlatform.Logging.LoggingHelper _log = null;
        /// <summary>
        /// GetProductAspectRatio stores only positive ratios here, so a product whose ratio can't
        /// be found is queried again on every call.
        /// </summary>
        private Hashtable productAspectRatios = new Hashtable();  // hash table of product IDs with their display aspect ratios
        /// <summary>
        /// GetProductPageSizeRequirements writes both size tables after every lookup, zeros
        /// included; ResetCachedMembers does not clear them.
        /// </summary>
        private Hashtable productPageWidths = new Hashtable();  // hash table of product IDs with their page widths
        private Hashtable productPageHeights = new Hashtable();  // hash table of product IDs with their page heights
        /// <summary>
        /// Attached and initialized by the Mgr getter. When it has rules to process, the filter
        /// string returned by ProcessRules is applied after the main filters in both GetProductsEx
        /// workers and in AnyProductAvailable.
        /// </summary>
        private ProductAvailabilityRules rules = null;
        /// <summary>
        /// Filled lazily by the DestinationMgr property; SetDestinationMgr may put another
        /// implementation here at any time.
        /// </summary>
        private IDestinationMgr mDestinationMgr = null;
        /// <summary>
        /// Comma list of media types searched first (or as fallback) by
        /// GetProductDestinationsAvailableByMediaSurface. Null means it is rebuilt from
        /// configuration on next use, which ResetCachedMembers forces.
        /// </summary>
        private string mThermalMediaTypes = null;
        /// <summary>
        /// List contains ProductSelectionItem for used in fulfillment
        /// </summary>
        private ProductSelectionList _sortedList = new ProductSelectionList();
        /// <summary>
        /// Guards _sortedList while GetSortedProductList rebuilds it and while
        /// GetItemFromSortedList searches it.
        /// </summary>
        private readonly object _sortedListLock = new object();
        /// <summary>
        /// Maps ProductDestination tier names to service levels; filled on the first populateList
        /// call and shared by every instance.
        /// </summary>
        private static Dictionary<string, int> TierToServiceLevel;

        #endregion Private Members
        
        #region Constructors

        /// <summary>
        /// Only the Mgr getter calls this. The rules object is attached there, not here, so the
        /// instance is ready only once Mgr has returned it.
        /// </summary>
        private ProductSupportMgr()
        {
            _log = new Velneto.RetailPlatform.Logging.LoggingHelper("ProductSupportMgr");
        }

        /// <summary>
        /// The first read builds the instance, creates the availability rules and runs their Init
        /// before handing the object out; later reads return the same object.
        /// </summary>
        public static ProductSupportMgr Mgr
        {
            get
            {
                if (_mgr == null)
                {
                    _mgr = new ProductSupportMgr();
                    _mgr.rules = new ProductAvailabilityRules();
                    _mgr.rules.Init();
                }

                return _mgr;
            }
        }
        #endregion Constructors

        #region Public Methods
        /// <summary>
        /// Requires enabled product/destination pairs and applies no preferred service level, so
        /// populateList keeps the first row met for each product.
        /// </summary>
        public ProductSelectionList GetProducts(string[] categoryNames, string productUsage, string imageHoleCountComparison,
                                              string imageCountComparison, int productFamily, string[] destinations, Hashtable destinationProperties, string[] productIds)
        {
            return GetProductsEx(categoryNames, productUsage, imageHoleCountComparison, imageCountComparison, productFamily, destinations, destinationProperties, productIds, true);
        }
        /// <summary>
        /// Passes preferred service level 0, which means no preference; the first row per product
        /// wins in populateList.
        /// </summary>
        public ProductSelectionList GetProducts(string[] categoryNames, string productUsage, string imageHoleCountComparison,
                                              string imageCountComparison, int productFamily, string[] destinations, Hashtable destinationProperties, string[] productIds, bool onlyEnabledProdDestPairs)
        {
            return GetProducts(categoryNames, productUsage, imageHoleCountComparison, imageCountComparison, productFamily, destinations, destinationProperties, productIds,
                onlyEnabledProdDestPairs, 0);
        }

        /// <summary>
        /// Get the set of products that is the intersection of what is possible of the products for those destinations
        /// and the category that may be specified.  If categoryName is null the intersection of all products for those 
        /// destinations is returned.  If "isEnabled" in the ProductDestination table is false for a given product and 
        /// destination the product is not included in the results.
        /// </summary>
        /// <param name="categoryNames">A string array of category names or null if unspecified</param>
        /// <param name="productUsage">Usage of product. A null or "" value for this parameter means don't filter by product type.</param>
        /// <param name="imageHoleCountComparison">Comparison operator to use with the ImageHoleCount integer. A null or "" value searches for all
        /// image hole counts. The hole count integer is currently compared to a constant of zero.</param>
        /// <param name="imageCountComparison">Comparison operator to use with the ImageCount integer. A null or "" value searches for all
        /// image counts. The count integer is currently compared to a constant of zero.</param>
        /// <param name="productFamily">Integer specifying the product family to search for. Zero means don't filter by the product family.
        /// The families are specified in the "ProductFamilyValues" table.  For each product family, there is a numeric value to use for each of these parameters.</param>
        /// <param name="destinations">The destinations that must support this product.</param>
        /// <param name="destinationProperties">This is a list of properties for a directory.</param>
        /// <param name="productIds">Results must be one of these product ids if not null and length > 0.</param>
        /// <param name="onlyEnabledProdDestPairs">only products that are currently enabled (ProductDestination table) are returned.</param>
        /// <param name="preferredServiceLevel">from Velneto.RetailPlatform.DestinationSupport.ServiceLevel 1,2,3, return products match this as the first priority</param>
        /// <returns></returns>
        public ProductSelectionList GetProducts(string[] categoryNames, string productUsage, string imageHoleCountComparison,
                                              string imageCountComparison, int productFamily, string[] destinations, Hashtable destinationProperties, string[] productIds, bool onlyEnabledProdDestPairs,
                                              int preferredServiceLevel)
        {
            // Forwards to the worker by way of the overload that adds a null factory.
            return GetProductsEx(categoryNames, productUsage, imageHoleCountComparison, imageCountComparison, productFamily, destinations, destinationProperties, productIds,
                onlyEnabledProdDestPairs, preferredServiceLevel);
        }

        /// <summary>
        /// Get the set of products that is the intersection of what is possible of the products for those destinations
        /// and the category that may be specified.  If categoryName is null the intersection of all products for those 
        /// destinations is returned.  If "isEnabled" in the ProductDestination table is false for a given product and 
        /// destination the product is not included in the results.
        /// </summary>
        /// <param name="categoryNames">A string array of category names or null if unspecified</param>
        /// <param name="productUsage">Usage of product. A null or "" value for this parameter means don't filter by product type.</param>
        /// <param name="imageHoleCountComparison">Comparison operator to use with the ImageHoleCount integer. A null or "" value searches for all
        /// image hole counts. The hole count integer is currently compared to a constant of zero.</param>
        /// <param name="imageCountComparison">Comparison operator to use with the ImageCount integer. A null or "" value searches for all
        /// image counts. The count integer is currently compared to a constant of zero.</param>
        /// <param name="productFamily">Integer specifying the product family to search for. Zero means don't filter by the product family.
        /// The families are specified in the "ProductFamilyValues" table.  For each product family, there is a numeric value to use for each of these parameters.</param>
        /// <param name="destinations">The destinations that must support this product.</param>
        /// <param name="destinationProperties">This is a list of properties for a directory.</param>
        /// <param name="productIds">Results must be one of these product ids if not null and length > 0.</param>
        /// <param name="onlyEnabledProdDestPairs">only products that are currently enabled (ProductDestination table)are returned.</param>
        /// <param name="preferredServiceLevel">from Velneto.RetailPlatform.DestinationSupport.ServiceLevel 1,2,3, return products match this as the first priority</param>
        /// <returns></returns>
        public ProductSelectionList GetProductsEx(string[] categoryNames, string productUsage, string imageHoleCountComparison,
                                              string imageCountComparison, int productFamily, string[] destinations, Hashtable destinationProperties, string[] productIds, bool onlyEnabledProdDestPairs,
                                              int preferredServiceLevel)
        {
            // A null factory makes the worker create a fresh BOFactory, so the default database
            // and slot apply.
            return GetProductsEx(categoryNames, productUsage, imageHoleCountComparison, imageCountComparison, productFamily, destinations, destinationProperties, productIds,
                onlyEnabledProdDestPairs, null, preferredServiceLevel);
        }

        /// <summary>
        /// Get the set of products that is the intersection of what is possible of the products for those destinations
        /// and the category that may be specified.  If categoryName is null the intersection of all products for those 
        /// destinations is returned.  If "isEnabled" in the ProductDestination table is false for a given product and 
        /// destination the product is not included in the results.
        /// </summary>
        /// <param name="categoryNames">A string array of category names or null if unspecified</param>
        /// <param name="productUsage">Usage of product. A null or "" value for this parameter means don't filter by product type.</param>
        /// <param name="imageHoleCountComparison">Comparison operator to use with the ImageHoleCount integer. A null or "" value searches for all
        /// image hole counts. The hole count integer is currently compared to a constant of zero.</param>
        /// <param name="imageCountComparison">Comparison operator to use with the ImageCount integer. A null or "" value searches for all
        /// image counts. The count integer is currently compared to a constant of zero.</param>
        /// <param name="productFamily">Integer specifying the product family to search for. Zero means don't filter by the product family.
        /// The families are specified in the "ProductFamilyValues" table.  For each product family, there is a numeric value to use for each of these parameters.</param>
        /// <param name="destinations">The destinations that must support this product.</param>
        /// <param name="destinationProperties">This is a list of properties for a directory.</param>
        /// <param name="onlyEnabledProdDestPairs">only products that are currently enabled (ProductDestination table) are returned.</param>
        /// <param name="productIds">Results must be one of these product ids if not null and length > 0.</param>
        /// <returns></returns>
        public ProductSelectionList GetProductsEx(string[] categoryNames, string productUsage, string imageHoleCountComparison,
                                              string imageCountComparison, int productFamily, string[] destinations, Hashtable destinationProperties, string[] productIds, bool onlyEnabledProdDestPairs)
        {
            // Same defaults as the overload above: no caller factory and no preferred service
            // level.
            return GetProductsEx(categoryNames, productUsage, imageHoleCountComparison, imageCountComparison,
                                  productFamily, destinations, destinationProperties, productIds,
                                  onlyEnabledProdDestPairs, null, 0);
        }

        /// <summary>
        /// Get the set of products that is the intersection of what is possible of the products for those destinations
        /// and the category that may be specified.  If categoryName is null the intersection of all products for those 
        /// destinations is returned.  If "isEnabled" in the ProductDestination table is false for a given product and 
        /// destination the product is not included in the results.
        /// </summary>
        /// <param name="categoryNames">A string array of category names or null if unspecified</param>
        /// <param name="productUsage">Usage of product. A null or "" value for this parameter means don't filter by product type.</param>
        /// <param name="imageHoleCountComparison">Comparison operator to use with the ImageHoleCount integer. A null or "" value searches for all
        /// image hole counts. The hole count integer is currently compared to a constant of zero.</param>
        /// <param name="imageCountComparison">Comparison operator to use with the ImageCount integer. A null or "" value searches for all
        /// image counts. The count integer is currently compared to a constant of zero.</param>
        /// <param name="productFamily">Integer specifying the product family to search for. Zero means don't filter by the product family.
        /// The families are specified in the "ProductFamilyValues" table.  For each product family, there is a numeric value to use for each of these parameters.</param>
        /// <param name="destinations">The destinations that must support this product.</param>
        /// <param name="destinationProperties">This is a list of properties for a directory.</param>
        /// <param name="productIds">Results must be one of these product ids if not null and length > 0.</param>
        /// <param name="onlyEnabledProdDestPairs">only products that are currently enabled (ProductDestination table) are returned.</param>
        /// <param name="aFactory">The business object factory.</param>
        /// <returns></returns>
        public ProductSelectionList GetProductsEx(string[] categoryNames, string productUsage, string imageHoleCountComparison,
                                              string imageCountComparison, int productFamily, string[] destinations, Hashtable destinationProperties, string[] productIds, bool onlyEnabledProdDestPairs,
                                              IBOFactory aFactory)
        {
            // Uses the caller's factory, whose SlotNumber controls the service-level narrowing in
            // the worker, and no preferred level.
            return GetProductsEx(categoryNames, productUsage, imageHoleCountComparison, imageCountComparison,
                                  productFamily, destinations, destinationProperties, productIds,
                                  onlyEnabledProdDestPairs, aFactory, 0);

        }

        /// <summary>
        /// Get the set of products that is the intersection of what is possible of the products for those destinations
        /// and the category that may be specified.  If categoryName is null the intersection of all products for those 
        /// destinations is returned.  If "isEnabled" in the ProductDestination table is false for a given product and 
        /// destination the product is not included in the results.
        /// </summary>
        /// <param name="categoryNames">A string array of category names or null if unspecified</param>
        /// <param name="productUsage">Usage of product. A null or "" value for this parameter means don't filter by product type.</param>
        /// <param name="imageHoleCountComparison">Comparison operator to use with the ImageHoleCount integer. A null or "" value searches for all
        /// image hole counts. The hole count integer is currently compared to a constant of zero.</param>
        /// <param name="imageCountComparison">Comparison operator to use with the ImageCount integer. A null or "" value searches for all
        /// image counts. The count integer is currently compared to a constant of zero.</param>
        /// <param name="productFamily">Integer specifying the product family to search for. Zero means don't filter by the product family.
        /// The families are specified in the "ProductFamilyValues" table.  For each product family, there is a numeric value to use for each of these parameters.</param>
        /// <param name="destinations">The destinations that must support this product.</param>
        /// <param name="destinationProperties">This is a list of properties for a directory.</param>
        /// <param name="productIds">Results must be one of these product ids if not null and length > 0.</param>
        /// <param name="onlyEnabledProdDestPairs">only products that are currently enabled (ProductDestination table) are returned.</param>
        /// <param name="aFactory">The business object factory.</param>
        /// <param name="preferredServiceLevel">from Velneto.RetailPlatform.DestinationSupport.ServiceLevel 1,2,3, return products match this as the first priority</param>
        /// <returns></returns>
        public ProductSelectionList GetProductsEx(string[] categoryNames, string productUsage, string imageHoleCountComparison,
                                          string imageCountComparison, int productFamily, string[] destinations, Hashtable destinationProperties, string[] productIds, bool onlyEnabledProdDestPairs,
                                          IBOFactory aFactory, int preferredServiceLevel)
        {
            // Works in four stages: narrow the destinations and record their media width and
            // height, build one filter for the joined product tables, exclude products that don't
            // fit or aren't supported at a printer destination, then apply the availability rules
            // and reduce the rows to one item per product. Any exception is logged as a warning
            // and gives null, the same value as no match; both row collections are disposed in the
            // finally block.
            IRowCollectionBase prodInfoCollection = null;
            IRowCollection productPropertiesColl = null;
            StringBuilder destinationsFilter = new StringBuilder();

            try
            {
                // A caller's factory decides which database and slot are queried; its SlotNumber
                // drives the service-level narrowing below.
                IBOFactory factory;
                if (aFactory == null)
                {
                    factory = new BOFactory();
                }
                else
                {
                    factory = aFactory;
                }

                // Maps each usable destination name to {width, height}. It stays empty when
                // enabled pairs are not required, which later means no destination clause in the
                // filter and no size check at all.
                Dictionary<string, double[]> destinationDimensions = new Dictionary<string, double[]>();
                string[] availableDestinations;
                double[] availableDestinationsWidth, availableDestinationsHeight;
                // Without enabled pairs the destinations are not checked for availability, but
                // destinations must not be null: its Length is read here, and the exception would
                // make the method return null.
                if (!onlyEnabledProdDestPairs)
                {
                    availableDestinations = destinations;
                    availableDestinationsWidth = new double[destinations.Length];
                    availableDestinationsHeight = new double[destinations.Length];
                }
                else
                {
                    // DestinationAvailable reports which requested destinations are usable
                    // together with their media width and height, index-aligned with
                    // availableDestinations.
                    bool available = DestinationMgr.DestinationAvailable(destinationProperties, destinations,
                        out availableDestinations, out availableDestinationsWidth, out availableDestinationsHeight, factory);

                    // When a destination name repeats, the first width and height recorded win.
                    for (int i = 0; i < availableDestinations.Length; ++i)
                    {
                        if (!destinationDimensions.ContainsKey(availableDestinations[i]))
                        {
                            destinationDimensions.Add(availableDestinations[i],
                                new double[] { availableDestinationsWidth[i], availableDestinationsHeight[i] });
                        }
                    }

                    // On a numbered slot other than DPSSlot, non-lab destinations are narrowed by
                    // service level: a behind-the-counter request keeps those offering any level
                    // above 1, any other request keeps those offering level 1. Example: a
                    // destination whose levels are {1} survives a normal request but is dropped
                    // when BehindTheCounter is "true".
                    if (available &&
                        availableDestinations != null && availableDestinations.Length > 0 &&
                        factory.SlotNumber > 0 && factory.SlotNumber != MultiheadHelper.MultiheadHelper.DPSSlot)
                    {
                        // The property must be present and equal the string "true"; a boxed
                        // boolean true stored under the key does not equal that string and counts
                        // as a normal request.
                        bool isBTCRequest = destinationProperties != null &&
                            destinationProperties.Contains(eDestinationProperty.BehindTheCounter) &&
                            destinationProperties[eDestinationProperty.BehindTheCounter].Equals("true");

                        ArrayList filteredDestinations = new ArrayList();
                        for (int i = 0; i < availableDestinations.Length; ++i)
                        {
                            string destination = availableDestinations[i];
                            // Lab and photo-gift destinations are kept without any service-level
                            // test.
                            bool keepDestination = DestinationMgr.IsLabDestination(destination) ||
                                DestinationMgr.IsPhotoGiftDestination(destination);

                            if (!keepDestination)
                            {
                                int[] serviceLevels = DestinationMgr.GetServiceLevelsForDestination(destination);
                                // A null level array keeps the loop from running, so such a
                                // destination is dropped.
                                for (int j = 0; serviceLevels != null && j < serviceLevels.Length; ++j)
                                {
                                    if ((isBTCRequest && serviceLevels[j] > 1) || (!isBTCRequest && serviceLevels[j] == 1))
                                    {
                                        keepDestination = true;
                                        break;
                                    }
                                }
                            }

                            if (keepDestination)
                            {
                                filteredDestinations.Add(destination);
                            }
                        }

                        // Keys are gathered first and removed in a second pass because a
                        // Dictionary can't be changed while its Keys are enumerated.
                        var destinationsToRemove = new List<string>();
                        foreach (string key in destinationDimensions.Keys)
                        {
                            if (!filteredDestinations.Contains(key))
                            {
                                destinationsToRemove.Add(key);
                            }
                        }

                        foreach (string dest in destinationsToRemove)
                        {
                            if (destinationDimensions.ContainsKey(dest))
                            {
                                destinationDimensions.Remove(dest);
                            }
                        }
                        // If every destination was dropped, the request counts as unavailable and
                        // returns null below.
                        available = destinationDimensions.Count > 0;
                    }

                    if (!available)
                    {
                        return null;
                    }
                }
 
                // Chooses which join joinTables builds: with categories the cross-reference table
                // joins in and its sort value orders the rows, so the CategoryName filter below
                // has a column to test.
                bool haveCategories = false;
                if (categoryNames != null && categoryNames.Length > 0)
                {
                    haveCategories = true;
                }

                // Product ids form one parenthesized OR group; e.g. {"A","B"} gives
                // ((ProductInfo.ProductIdentifier='A') OR (ProductInfo.ProductIdentifier='B')).
                // Being the first piece, it is added unwrapped.
                if (productIds != null && productIds.Length > 0)
                {
                    string productIdsFilter = "(";

                    for (int i = 0; i < productIds.Length; ++i)
                    {
                        if (i > 0)
                        {
                            productIdsFilter += " OR ";
                        }

                        productIdsFilter += "(ProductInfo.ProductIdentifier='" + EscapeFilterValue(productIds[i]) + "')";
                    }

                    productIdsFilter += ")";

                    addToFilterString(destinationsFilter, productIdsFilter);
                }

                // Category names form a similar OR group on CategoryName, e.g. {"Cards"} gives
                // ((CategoryName='Cards')).
                string categoryFilter = null;
                if (categoryNames != null && categoryNames.Length > 0)
                {
                    categoryFilter = "(";

                    for (int i = 0; i < categoryNames.Length; ++i)
                    {
                        if (i > 0)
                        {
                            categoryFilter += " OR ";
                        }

                        categoryFilter += "(CategoryName='" + EscapeFilterValue(categoryNames[i]) + "')";
                    }

                    categoryFilter += ")";

                    addToFilterString(destinationsFilter, categoryFilter);
                }

                // Picks the enable column: IsBTCEnabled when the BehindTheCounter property is the
                // string "true", isenabled for any other value or when the property is absent.
                StringBuilder destPairFilter = new StringBuilder();
                if (onlyEnabledProdDestPairs)
                {
                    if (destinationProperties != null && destinationProperties.Contains(eDestinationProperty.BehindTheCounter))
                    {
                        if (destinationProperties[eDestinationProperty.BehindTheCounter].Equals("true")) //BTC
                        {
                            destPairFilter.Append("ProductDestination.IsBTCEnabled=1");
                        }
                        else
                        {
                            destPairFilter.Append("ProductDestination.isenabled=1");
                        }
                    }
                    else
                    {
                        destPairFilter.Append("ProductDestination.isenabled=1");
                    }

                    addToFilterString(destinationsFilter, destPairFilter.ToString());
                }

                // Builds ( Destination='a' OR Destination='b' ) over the destinations still in the
                // map, so only rows for the narrowed destinations come back from the join.
                if (destinationDimensions.Count > 0)
                {
                    StringBuilder destinationsWidthHeightFilter = new StringBuilder();

                    destinationsWidthHeightFilter.Append(" (");

                    int i = 0;
                    foreach (string key in destinationDimensions.Keys)
                    {
                        if (i > 0)
                        {
                            destinationsWidthHeightFilter.Append(" OR ");
                        }

                        destinationsWidthHeightFilter.Append("Destination='");
                        destinationsWidthHeightFilter.Append(EscapeFilterValue(key));

                        destinationsWidthHeightFilter.Append("'");
                        ++i;
                    }

                    if (destinationDimensions.Count > 0)
                    {
                        destinationsWidthHeightFilter.Append(" )");
                    }

                    if (destinationsWidthHeightFilter.Length > 0)
                    {
                        addToFilterString(destinationsFilter, destinationsWidthHeightFilter.ToString());
                    }
                }

                // Each product-info condition ends with " AND "; the trailing five characters are
                // cut off before the group is added.
                StringBuilder productInfoFilter = new StringBuilder();

                if (productUsage != null && productUsage.Length > 0)
                {
                    // A null or empty usage adds nothing, so every usage is accepted.
                    productInfoFilter.Append("ProductUsage='" + EscapeFilterValue(productUsage) + "' AND ");
                }

                // The comparison string carries operator and operand together, e.g. "> 0" gives
                // ImageHoleCount > 0. A string checkComparisonOp rejects is left out silently
                // rather than failing the query.
                if (imageHoleCountComparison != null &&
                    checkComparisonOp(imageHoleCountComparison)
                    && imageHoleCountComparison.Length > 0)
                {
                    productInfoFilter.Append("ImageHoleCount " + imageHoleCountComparison + " AND ");
                }

                if (imageCountComparison != null &&
                    checkComparisonOp(imageCountComparison) &&
                    imageCountComparison.Length > 0)
                {
                    // Same rule for the image count: "= 2" gives ImageCount = 2.
                    productInfoFilter.Append("ImageCount " + imageCountComparison + " AND ");
                }

                // Zero or a negative family means no family filter; the number is compared as a
                // quoted string.
                if (productFamily > 0)
                {
                    productInfoFilter.Append("productFamily='" + productFamily.ToString() + "' AND ");
                }

                if (productInfoFilter.Length > 0)
                {
                    // Removes the final " AND ", which is five characters including its spaces.
                    productInfoFilter.Remove(productInfoFilter.Length - 5, 5);
                    addToFilterString(destinationsFilter, productInfoFilter.ToString());
                }

                // The filter logged here is the one the join receives; the exclusions and rules
                // applied later are not part of it.
                _log.LogDebug("GetProductsEx Filter = {0}", destinationsFilter.ToString());

                // The join returns one row per product and destination (and per category when
                // categories are given), already filtered and sorted.
                prodInfoCollection = joinTables(factory, destinationsFilter.ToString(), haveCategories);
                // The rows are read once here; the printer checks below work on this array while
                // the collection is filtered afterwards.
                IRow[] productPropertyRows = prodInfoCollection.GetRows(false);
                // The builder is emptied and reused to collect productIdentifier <> '...'
                // exclusions for products that fail the printer checks.
                destinationsFilter.Length = 0;
                HashSet<string> productsNotSupported = new HashSet<string>();

                // All PrinterSupportsProduct property rows are loaded once so GetProductProperty
                // can search them in memory for each joined row.
                productPropertiesColl = (IRowCollection)factory.GetBO("ProductPropertyCollection", true);
                productPropertiesColl.GetRows(true, "PropertyName='PrinterSupportsProduct'"); // SQL optimization

                foreach (IRow productPropertyRow in productPropertyRows)
                {
                    string destinationString = (string)productPropertyRow["Destination"];

                    // Only thermal, laser and inkjet rows get the size and support checks; rows at
                    // other destinations pass unchanged.
                    bool isPrinterDestination = DestinationMgr.IsThermalDestination(destinationString)
                        || DestinationMgr.IsLaserDestination(destinationString)
                        || DestinationMgr.IsInkJetDestination(destinationString);
                    if (isPrinterDestination)
                    {
                        // The checks need the recorded dimensions, which exist only when enabled
                        // pairs were requested.
                        if (onlyEnabledProdDestPairs)
                        {
                            foreach (string destination in destinationDimensions.Keys)
                            {
                                if (destinationString == destination)
                                {
                                    double destinationWidth = destinationDimensions[destination][0];
                                    double destinationHeight = destinationDimensions[destination][1];
                                    string productId = (string)productPropertyRow["productIdentifier"];
                                    double minProductWidth, minProductHeight;
                                    // May hit the database on a cache miss; both sizes are 0 when
                                    // the product has no ProductInfo record.
                                    GetProductPageSizeRequirements(productId, out minProductWidth, out minProductHeight);

                                    // The product fits if either orientation fits within the
                                    // tolerance. Example: a 4 x 6 product on media 6 wide and 4
                                    // high fails the first pair (6 - 0.006 = 5.994 > 4) but passes
                                    // the rotated pair (5.994 <= 6 and 3.994 <= 4).
                                    if (((minProductWidth - _ProdSizeTolerance <= destinationWidth) &&
                                         (minProductHeight - _ProdSizeTolerance <= destinationHeight)) ||
                                        ((minProductHeight - _ProdSizeTolerance <= destinationWidth) &&
                                         (minProductWidth - _ProdSizeTolerance <= destinationHeight)))
                                    {
                                        bool isSupported = true;

                                        // now check the product properties to see if the product destination pair should be removed (supports product should be = to false for values to be removed)
                                        try
                                        {
                                            // Exactly one PrinterSupportsProduct value decides.
                                            // None or several values leave the product supported,
                                            // and so does an exception in the lookup or
                                            // conversion, which is only logged.
                                            object[] prodPropValObjs = GetProductProperty(productId, destinationString, productPropertiesColl);

                                            if (prodPropValObjs.Length == 1)
                                            {
                                                isSupported = Convert.ToBoolean(prodPropValObjs[0]);
                                            }
                                            else
                                            {
                                                _log.LogDebug("ProductSupportMgr.GetProductsEx --> '{0}' propertyValues returned. Behaving as if printer supports product.\nproduct = '{1}', dest = '{2}', propertyValue = 'PrinterSupportsProduct'", prodPropValObjs.Length, productId, (string)productPropertyRow["Destination"]);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            _log.LogErr("ProductSupportMgr.GetProductsEx --> Caught an exception using GetProductProperty ('{0}', '{1}', 'PrinterSupportsProduct').\n{2}", productId, (string)productPropertyRow["Destination"], ex.ToString());
                                        }

                                        // An exclusion names only the product, so it removes that
                                        // product's rows for every destination in the result, not
                                        // just this printer; the HashSet keeps each product from
                                        // being excluded twice.
                                        if (!isSupported && !productsNotSupported.Contains(productId))
                                        {
                                            StringBuilder f = new StringBuilder("productIdentifier <> '");
                                            f.Append(EscapeFilterValue(productId));
                                            f.Append("'");
                                            addToFilterString(destinationsFilter, f.ToString());
                                            productsNotSupported.Add(productId);
                                        }
                                    }
                                    else
                                    {
                                        // A product too large for this printer's media is excluded
                                        // the same way.
                                        if (!productsNotSupported.Contains(productId))
                                        {
                                            StringBuilder f = new StringBuilder("productIdentifier <> '");
                                            f.Append(EscapeFilterValue(productId));
                                            f.Append("'");
                                            addToFilterString(destinationsFilter, f.ToString());
                                            productsNotSupported.Add(productId);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The exclusions, joined with AND by addToFilterString, are applied to the rows
                // already held in the collection.
                if (destinationsFilter != null && destinationsFilter.Length > 0)
                {
                    prodInfoCollection.FilterCollection(destinationsFilter.ToString(), true);
                }

                // Availability rules apply only when enabled pairs are requested.
                if (onlyEnabledProdDestPairs && rules.HaveRulesToProcess())
                {
                    string rulesFilter = rules.ProcessRules();
                    if (rulesFilter != null && rulesFilter.Length > 0)
                    {
                        prodInfoCollection.FilterCollection(rulesFilter, true);
                    }
                }

                // No surviving row gives null, the same value as an unavailable destination or an
                // error.
                if (prodInfoCollection.RowCount == 0)
                {
                    return null;
                }
                else
                {
                    // populateList collapses the rows to one item per product, using
                    // preferredServiceLevel to choose among several destinations' tiers.
                    return populateList(prodInfoCollection, preferredServiceLevel);
                }
            }
            catch (Exception e)
            {
                // The warning holds the full exception text; callers only see null.
                _log.LogWarn("Exception on GetProducts: " + e.ToString() + " :: " + e.StackTrace);

                return null;
            }
            finally
            {
                if (prodInfoCollection != null && !prodInfoCollection.Disposed)
                {
                    prodInfoCollection.Dispose();
                }
                if (productPropertiesColl != null && !productPropertiesColl.Disposed)
                {
                    productPropertiesColl.Dispose();
                }
            }
        }

        /// <summary>
        /// limits by destination and size
        /// </summary>
        /// <param name="destinations"></param>
        /// <param name="destinationProperties"></param>
        /// <param name="aFactory"></param>
        /// <returns></returns>
        public ProductSelectionList GetProductsEx(string[] destinations, Hashtable destinationProperties, IBOFactory aFactory)
        {
            // Filters on ProductDestination first, one destination at a time. Each destination
            // contributes the ids of its enabled, untiered products that fit its media, and the
            // union of those ids then filters the category-joined product info. Returns null when
            // no destination is available, no product qualifies, or an exception is logged; both
            // collections are disposed in the finally block.
            IRowCollectionBase collection = null;
            IRowCollection productPropertiesColl = null;
            bool isThermal = false;

            try
            {
                IBOFactory dbFactory;

                if (aFactory != null)
                {
                    dbFactory = aFactory;
                }
                else
                {
                    dbFactory = new BOFactory();
                }
                string[] availableDestinations;
                double[] availableDestinationsWidth, availableDestinationsHeigth;

                // The factory chosen above is passed on, so availability is judged for that
                // factory's database and slot.
                bool available = DestinationMgr.DestinationAvailable(destinationProperties, destinations,
                    out availableDestinations, out availableDestinationsWidth, out availableDestinationsHeigth, dbFactory);

                if (!available)
                {
                    return null;
                }

                // Created empty; each destination's GetRows below loads only that destination's
                // rows into it.
                productPropertiesColl = (IRowCollection)dbFactory.GetBONoRows("ProductDestinationCollection");
                StringBuilder destinationsFilter = new StringBuilder();

                for (int i = 0; i < availableDestinations.Length; ++i)
                {
                    string destination = availableDestinations[i];
                    // Only thermal and laser destinations are size-checked here; inkjet
                    // destinations keep every qualifying product.
                    isThermal = DestinationMgr.IsThermalDestination(destination) ||
                        DestinationMgr.IsLaserDestination(destination);

                    IRow[] rows = null;
                    string filter;

                    // Rows must be enabled for the chosen side (IsBTCEnabled when BehindTheCounter
                    // is "true", isenabled otherwise), have IsVelnetoInstalled >= 0 and no tier,
                    // so tiered rows never reach this list.
                    if (destinationProperties != null && destinationProperties.Contains(eDestinationProperty.BehindTheCounter))
                    {
                        if (destinationProperties[eDestinationProperty.BehindTheCounter].Equals("true"))
                        {
                            filter = "Destination='" + EscapeFilterValue(destination) + "' AND IsBTCEnabled=1 " +
                                "AND IsVelnetoInstalled >=0 " +
                                "AND tier IS NULL";
                            rows = productPropertiesColl.GetRows(true, filter);
                        }
                        else
                        {
                            filter = "Destination='" + EscapeFilterValue(destination) + "' AND isenabled=1 " +
                                "AND IsVelnetoInstalled >=0 " +
                                "AND tier IS NULL";
                            rows = productPropertiesColl.GetRows(false, filter);
                        }
                    }
                    else
                    {
                        filter = "Destination='" + EscapeFilterValue(destination) + "' AND isenabled=1 " +
                            "AND IsVelnetoInstalled >=0 " +
                            "AND tier IS NULL";
                        rows = productPropertiesColl.GetRows(false, filter);
                    }

                    if (rows != null && rows.Length > 0)
                    {
                        ArrayList productIdsList = new ArrayList();

                        foreach (IRow r in rows)
                        {
                            string productId = (string)r["ProductId"];
                            if (!isThermal)
                            {
                                productIdsList.Add(productId);
                            }
                            else
                            {
                                double destinationWidth = availableDestinationsWidth[i];
                                double destinationHeight = availableDestinationsHeigth[i];

                                double minProductWidth, minProductHeight;
                                GetProductPageSizeRequirements(productId, out minProductWidth, out minProductHeight);

                                // Same tolerant two-orientation fit as in the larger
                                // GetProductsEx, using this destination's media size from the
                                // aligned arrays.
                                if (((minProductWidth - _ProdSizeTolerance <= destinationWidth) &&
                                     (minProductHeight - _ProdSizeTolerance <= destinationHeight)) ||
                                    ((minProductHeight - _ProdSizeTolerance <= destinationWidth) &&
                                     (minProductWidth - _ProdSizeTolerance <= destinationHeight)))
                                {
                                    productIdsList.Add(productId);
                                }
                            }
                        }

                        if (productIdsList != null && productIdsList.Count > 0)
                        {
                            // The collection is narrowed to this destination's accepted ids, then
                            // BuildFilterFromCollection turns its ProductId values into a
                            // ProductIdentifier filter; each destination's piece is followed by "
                            // OR ".
                            string[] idList = new string[productIdsList.Count];
                            productIdsList.CopyTo(idList);
                            StringBuilder f = new StringBuilder(
                                "Destination='"
                                 + EscapeFilterValue(destination)
                                 + "' AND ("
                                 + productPropertiesColl.BuildFilterFromList("ProductId", idList)
                                 + " )");
                            productPropertiesColl.FilterCollection(f.ToString(), true);
                            destinationsFilter.Append(productPropertiesColl.BuildFilterFromCollection("ProductIdentifier", "ProductId") + " OR ");
                        }
                    }
                }

                // A length above 4 means at least one destination contributed; the last " OR " is
                // cut before the pieces are applied as one filter.
                if (destinationsFilter.Length > 4)
                {
                    if (destinationsFilter.Length - 4 > 0)
                    {
                        destinationsFilter.Remove(destinationsFilter.Length - 4, 4);
                    }
                    // The category join is inner, so a product with no category cross-reference
                    // row is never returned by this form.
                    collection = getProductInfoWithCategoryData(dbFactory, false);
                    collection.FilterCollection(destinationsFilter.ToString(), true);

                    // Rules are applied after the product filter and always, since this form has
                    // no enabled-pairs switch.
                    if (rules.HaveRulesToProcess())
                    {
                        string filter = rules.ProcessRules();
                        if (filter != null && filter.Length > 0)
                        {
                            collection.FilterCollection(filter, true);
                        }
                    }
                }
                else
                {
                    // No destination contributed a product, so there is nothing to list.
                    return null;
                }

                // Preferred service level 0 keeps the first row met for each product, and products
                // repeated across categories collapse to one item.
                return populateList(collection, 0);
            }
            catch (Exception ex)
            {
                // Logged at debug level only; the caller just sees null.
                _log.LogDebug("Exception on GetProducts: " + ex.ToString() + " :: " + ex.StackTrace);

                return null;
            }
            finally
            {
                if (collection != null && !collection.Disposed)
                {
                    collection.Dispose();
                }
                if (productPropertiesColl != null && !productPropertiesColl.Disposed)
                {
                    productPropertiesColl.Dispose();
                }
            }
        }

        public bool AnyProductAvailable(
            string[] categoryNames,
            string[] destinations,
            Hashtable destinationProperties,
            IBOFactory aFactory)
        {
            // Same destination narrowing and filter building as GetProductsEx, except that the
            // enable column is always required, the rules filter runs before the printer checks,
            // and the work stops once a makeable row is found. Any exception is logged and the
            // method returns whatever available held, normally false.
            bool available = false;
            IRowCollectionBase collection = null;
            IRowCollection productPropertiesColl = null;

            // for the label size check on destinations
            StringBuilder filterOnDestinationsWidthHeight = new StringBuilder();
            try
            {
                IBOFactory millersSeasonedfactory;

                if (aFactory != null)
                {
                    millersSeasonedfactory = aFactory;
                }
                else
                {
                    millersSeasonedfactory = new BOFactory();
                }

                Dictionary<string, double[]> destinationDimensions = new Dictionary<string, double[]>();

                string[] destinationsFilteredByDestinationsAvailability;
                double[] destinationsWidth, destinationsHeight;

                // The aligned name, width and height arrays feed the dimension map exactly as in
                // GetProductsEx.
                bool isDestinationsDimensionsValid = DestinationMgr.DestinationAvailable(destinationProperties, destinations,
                                                  out destinationsFilteredByDestinationsAvailability, out destinationsWidth, out destinationsHeight,
                                                  millersSeasonedfactory);


                for (int i = 0; i < destinationsFilteredByDestinationsAvailability.Length; ++i)
                {
                    if (!destinationDimensions.ContainsKey(destinationsFilteredByDestinationsAvailability[i]))
                    {
                        destinationDimensions.Add(destinationsFilteredByDestinationsAvailability[i],
                            new double[] { destinationsWidth[i], destinationsHeight[i] });
                    }
                }

                // Same slot rule as GetProductsEx: on a numbered slot other than DPSSlot, non-lab,
                // non-photo-gift destinations need a level above 1 for a behind-the-counter
                // request or level 1 otherwise.
                if (isDestinationsDimensionsValid && destinationsFilteredByDestinationsAvailability != null &&
                    destinationsFilteredByDestinationsAvailability.Length > 0 && millersSeasonedfactory.SlotNumber > 0 &&
                    millersSeasonedfactory.SlotNumber != MultiheadHelper.MultiheadHelper.DPSSlot)
                {
                    bool isBTCRequest = destinationProperties != null &&
                        destinationProperties.Contains(eDestinationProperty.BehindTheCounter) &&
                        destinationProperties[eDestinationProperty.BehindTheCounter].Equals("true");

                    ArrayList filteredDestinations = new ArrayList();
                    for (int i = 0; i < destinationsFilteredByDestinationsAvailability.Length; ++i)
                    {
                        string destination = destinationsFilteredByDestinationsAvailability[i];
                        bool keepDestination = DestinationMgr.IsLabDestination(destination) ||
                            DestinationMgr.IsPhotoGiftDestination(destination);

                        if (!keepDestination)
                        {
                            int[] serviceLevels = DestinationMgr.GetServiceLevelsForDestination(destination);
                            for (int j = 0; serviceLevels != null && j < serviceLevels.Length; ++j)
                            {
                                if ((isBTCRequest && serviceLevels[j] > 1) || (!isBTCRequest && serviceLevels[j] == 1))
                                {
                                    keepDestination = true;
                                    break;
                                }
                            }
                        }

                        if (keepDestination)
                        {
                            filteredDestinations.Add(destination);
                        }
                    }

                    List<string> destinationsToRemove = new List<string>();
                    foreach (string key in destinationDimensions.Keys)
                    {
                        if (!filteredDestinations.Contains(key))
                        {
                            destinationsToRemove.Add(key);
                        }
                    }

                    foreach (string dest in destinationsToRemove)
                    {
                        if (destinationDimensions.ContainsKey(dest))
                        {
                            destinationDimensions.Remove(dest);
                        }
                    }

                    isDestinationsDimensionsValid = destinationDimensions.Count > 0;
                }

                // With no usable destination the answer is false without any product query.
                if (!isDestinationsDimensionsValid)
                {
                    return available;
                }

                bool haveCategories = false;
                if (categoryNames != null && categoryNames.Length > 0)
                {
                    haveCategories = true;
                }

                // Category names become an OR group on CategoryName; the join includes that column
                // because haveCategories was set from the same test.
                string categoryFilter = null;
                if (categoryNames != null && categoryNames.Length > 0)
                {
                    categoryFilter = "(";

                    for (int i = 0; i < categoryNames.Length; ++i)
                    {
                        if (i > 0)
                        {
                            categoryFilter += " OR ";
                        }

                        categoryFilter += "(CategoryName='" + EscapeFilterValue(categoryNames[i]) + "')";
                    }

                    categoryFilter += ")";

                    addToFilterString(filterOnDestinationsWidthHeight, categoryFilter);
                }

                StringBuilder destPairFilter = new StringBuilder();
                // Picks IsBTCEnabled when BehindTheCounter is the string "true", isenabled
                // otherwise, and always adds it.
                if (destinationProperties != null && destinationProperties.Contains(eDestinationProperty.BehindTheCounter))
                {
                    if (destinationProperties[eDestinationProperty.BehindTheCounter].Equals("true")) //BTC
                    {
                        destPairFilter.Append("ProductDestination.IsBTCEnabled=1");
                    }
                    else
                    {
                        destPairFilter.Append("ProductDestination.isenabled=1");
                    }
                }
                else
                {
                    destPairFilter.Append("ProductDestination.isenabled=1");
                }

                addToFilterString(filterOnDestinationsWidthHeight, destPairFilter.ToString());

                // Restricts the join to the destinations left in the map, written as one
                // parenthesized OR group.
                if (destinationDimensions.Count > 0)
                {
                    StringBuilder destFilter = new StringBuilder();

                    destFilter.Append(" (");

                    int i = 0;
                    foreach (string key in destinationDimensions.Keys)
                    {
                        if (i > 0)
                        {
                            destFilter.Append(" OR ");
                        }

                        destFilter.Append("Destination='");
                        destFilter.Append(EscapeFilterValue(key));

                        destFilter.Append("'");
                        ++i;
                    }

                    if (destinationDimensions.Count > 0)
                    {
                        destFilter.Append(" )");
                    }

                    if (destFilter.Length > 0)
                    {
                        addToFilterString(filterOnDestinationsWidthHeight, destFilter.ToString());
                    }
                }

                _log.LogDebug("GetProductsEx Filter = {0}", filterOnDestinationsWidthHeight.ToString());

                collection = joinTables(millersSeasonedfactory, filterOnDestinationsWidthHeight.ToString(), haveCategories);

                // Rules filter the joined rows before they are read, so a product the rules remove
                // can't make the answer true.
                if (rules.HaveRulesToProcess())
                {
                    string rulesFilter = rules.ProcessRules();
                    if (rulesFilter != null && rulesFilter.Length > 0)
                    {
                        collection.FilterCollection(rulesFilter, true);
                    }
                }

                IRow[] prodInfos = collection.GetRows(false);

                // All PrinterSupportsProduct rows are loaded once and searched in memory by
                // GetProductProperty.
                productPropertiesColl = (IRowCollection)millersSeasonedfactory.GetBO("ProductPropertyCollection", true);
                productPropertiesColl.GetRows(true, "PropertyName='PrinterSupportsProduct'");

                foreach (IRow prodInfo in prodInfos)
                {
                    string destStr = (string)prodInfo["Destination"];

                    bool isPrinterDestination = DestinationMgr.IsThermalDestination(destStr)
                        || DestinationMgr.IsLaserDestination(destStr) || DestinationMgr.IsInkJetDestination(destStr);
                    // Any row at a non-printer destination is enough to answer true.
                    if (!isPrinterDestination)
                    {
                        available = true;
                        break;
                    }

                    foreach (string destination in destinationDimensions.Keys)
                    {
                        if (destStr == destination)
                        {
                            double destinationWidth = destinationDimensions[destination][0];
                            double destinationHeight = destinationDimensions[destination][1];
                            string productId = (string)prodInfo["productIdentifier"];
                            double minProductWidth, minProductHeight;
                            GetProductPageSizeRequirements(productId, out minProductWidth, out minProductHeight);

                            // Same tolerant two-orientation fit as in GetProductsEx.
                            if (((minProductWidth - _ProdSizeTolerance <= destinationWidth) &&
                                 (minProductHeight - _ProdSizeTolerance <= destinationHeight)) ||
                                ((minProductHeight - _ProdSizeTolerance <= destinationWidth) &&
                                 (minProductWidth - _ProdSizeTolerance <= destinationHeight)))
                            {
                                try
                                {
                                    object[] prodPropValObjs = GetProductProperty(productId, destStr, productPropertiesColl);

                                    // Only the first property value is read, and a missing value
                                    // counts as supported; an exception from the lookup or
                                    // conversion leaves this row unconfirmed and checking carries
                                    // on.
                                    if (prodPropValObjs.Length == 0 || Convert.ToBoolean(prodPropValObjs[0]))
                                    {
                                        available = true;
                                        break;
                                    }
                                }
                                catch { }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _log.LogErr("AnyProductAvailable: {0}", e.ToString());
            }

            return available;
        }

        private IRowCollectionBase getProductInfoWithCategoryData(IBOFactory iFactory, bool haveCategories)
        {
            // Inner join of the category cross-reference and ProductInfo with no filter, so every
            // product appears once per category it belongs to; rows are ordered by the category
            // sort value when categories matter, else by the product's own sort value. Callers
            // filter the returned collection themselves.
            string[] vNameSpace = { "CategoryToProductXRef", "ProductInfo" };
            string[] selectFields = 
                { "CategoryToProductXRef.productIdentifier", 
                  "CategoryToProductXRef.CategoryName", 
                  "ProductInfo.ProductFamily", 
                  "ProductInfo.ProductUsage", 
                  "ProductInfo.ImageCount", 
                  "ProductInfo.PageWidth", 
                  "ProductInfo.PageHeight", 
                  "ProductInfo.MainHoleWidth", 
                  "ProductInfo.MainHoleHeight", 
                  "CategoryToProductXRef.SortValue", 
                  "ProductInfo.SortValue" };     
            string[] fieldAliases = 
                { "productIdentifier", 
                  "CategoryName", 
                  "ProductFamily", 
                  "ProductUsage", 
                  "ImageCount", 
                  "PageWidth", 
                  "PageHeight", 
                  "MainHoleWidth", 
                  "MainHoleHeight", 
                  "CatSortValue", 
                  "ProductSortValue" };
            string [] joinFilter =
                { "CategoryToProductXRef.productIdentifier = ProductInfo.ProductIdentifier" };
            string sortStr = null;
            if (haveCategories)
            {
                sortStr = "CategoryToProductXRef.SortValue";
            }
            else
            {
                sortStr = "ProductInfo.SortValue";
            }
            IRowCollectionBase collection =
                    iFactory.BOJoin(JoinType.InnerJoin,
                    vNameSpace,
                    "Join",
                    selectFields,
                    fieldAliases,
                    joinFilter,
                    null,
                    sortStr);
            return collection;
        }

        private IRowCollectionBase joinTables(IBOFactory iFactory, string filter, bool haveCategories)
        {
            // Builds the product join used by GetProductsEx and AnyProductAvailable: ProductInfo
            // joined to ProductDestination, plus the category cross-reference when haveCategories.
            // Both shapes expose the Destination, Tier, isenabled and isBTCEnabled aliases that
            // the callers and populateList read, and the filter is passed straight to the join.
            string[] vNameSpace;
            string[] selectFields;
            string[] fieldAliases;
            string[] joinFilter;
            string sortStr = null;
            if (haveCategories)
            {
                vNameSpace = new string[] { "CategoryToProductXRef", "ProductInfo", "ProductDestination" };
                selectFields = new string[] { "CategoryToProductXRef.productIdentifier", "CategoryToProductXRef.CategoryName", "ProductInfo.ProductFamily", "ProductInfo.ProductUsage", "ProductInfo.ImageCount", "ProductInfo.PageWidth", "ProductInfo.PageHeight", "ProductInfo.MainHoleWidth", "ProductInfo.MainHoleHeight", "CategoryToProductXRef.SortValue", "ProductInfo.SortValue",
                   "ProductDestination.Destination", "ProductDestination.Tier", "ProductDestination.isenabled", "ProductDestination.isBTCEnabled" };
                fieldAliases = new string[] { "productIdentifier", "CategoryName", "ProductFamily", "ProductUsage", "ImageCount", "PageWidth", "PageHeight", "MainHoleWidth", "MainHoleHeight", "CatSortValue", "ProductSortValue", "Destination", "Tier", "isenabled", "isBTCEnabled" };
                joinFilter = new string[] { "CategoryToProductXRef.productIdentifier = ProductInfo.ProductIdentifier", "ProductInfo.ProductIdentifier = ProductDestination.ProductId" };
                sortStr = "CategoryToProductXRef.SortValue ASC";//old sql's work around for sort value in alias e.g CategoryToProductXRef.SortValue == CatSortValue
            }
            else
            {
                // Without categories no CategoryName column exists, so a filter naming
                // CategoryName must not reach this shape.
                vNameSpace = new string[] { "ProductInfo", "ProductDestination" };
                selectFields = new string[] { "ProductInfo.productIdentifier", "ProductInfo.ProductFamily", "ProductInfo.ProductUsage", "ProductInfo.ImageCount", "ProductInfo.PageWidth", "ProductInfo.PageHeight", "ProductInfo.MainHoleWidth", "ProductInfo.MainHoleHeight", "ProductInfo.SortValue",
                   "ProductDestination.Destination", "ProductDestination.Tier", "ProductDestination.isenabled", "ProductDestination.isBTCEnabled" };
                fieldAliases = new string[] { "productIdentifier", "ProductFamily", "ProductUsage", "ImageCount", "PageWidth", "PageHeight", "MainHoleWidth", "MainHoleHeight", "ProductSortValue", "Destination", "Tier", "isenabled", "isBTCEnabled" };
                joinFilter = new string[] { "ProductInfo.ProductIdentifier = ProductDestination.ProductId" };
                sortStr = "ProductInfo.SortValue";
            }
            IRowCollectionBase collection =
                     iFactory.BOJoin(JoinType.InnerJoin,
                     vNameSpace,
                     "Join",
                     selectFields,
                     fieldAliases,
                     joinFilter,
                     filter,
                     sortStr);
            return collection;
        }

        /// <summary>
        /// No already loaded ProductInfo values are supplied, so a cache miss goes to the database.
        /// </summary>
        public void GetProductPageSizeRequirements(string productId, out double pageWidth, out double pageHeight)
        {
            GetProductPageSizeRequirements(productId, out pageWidth, out pageHeight, null, null);
        }

        public void GetProductPageSizeRequirements(string productId, out double pageWidth, out double pageHeight,
            object productInfoPageWidth, object productInfoPageHeight)
        {
            // Sources in order: the cache when both cached values are positive, then the caller's
            // ProductInfo values when both are given, then a ProductInfo query. Whatever results,
            // zeros included, is written back to the cache, and a zero entry causes a fresh lookup
            // on the next call.
            pageWidth = 0;
            pageHeight = 0;

            if (this.productPageWidths.Contains(productId))
            {
                pageWidth = (double)this.productPageWidths[productId];
            }
            if (this.productPageHeights.Contains(productId))
            {
                pageHeight = (double)this.productPageHeights[productId];
            }

            if (pageWidth > 0 && pageHeight > 0)
            {
                return;
            }
            else if (productInfoPageWidth != null && productInfoPageHeight != null)
            {
                // The caller's values are unboxed as double, so they must be boxed doubles.
                pageWidth = (double)productInfoPageWidth;
                pageHeight = (double)productInfoPageHeight;
            }
            else
            {
                IRowCollection productCollection = null;

                try
                {
                    // A fresh default factory is used, so this lookup ignores any slot-specific
                    // factory the caller holds.
                    IBOFactory factory = new BOFactory();
                    IRow[] productRows = null;
                    productCollection = (IRowCollection)factory.GetBO("ProductInfoCollection", true);
                    productRows = productCollection.GetRows(true, "ProductIdentifier='" + EscapeFilterValue(productId) + "'");

                    // With no record both sizes stay 0, which the tolerant checks treat as fitting
                    // any destination with non-negative dimensions (0 - 0.006 is below every such
                    // size).
                    if (productRows == null || productRows.Length <= 0)
                    {
                        _log.LogErr("No ProductInfo record for {0} to determine product page requirements; exiting",
                            productId);
                    }
                    else
                    {
                        // When several records exist, only the first is used.
                        if (productRows.Length > 1)
                        {
                            _log.LogWarn("Multiple ProductInfo records for {0} in determining product page requirements;"+
                                         " using first one", productId);
                        }

                        // A missing size leaves 0 for that side.
                        if (productRows[0]["PageWidth"] != null)
                        {
                            pageWidth = (double) productRows[0]["PageWidth"];
                        }

                        if (productRows[0]["PageHeight"] != null)
                        {
                            pageHeight = (double) productRows[0]["PageHeight"];
                        }
                    }
                }
                catch (Exception ex)
                {
                    _log.LogErr("Exception trying to get product page size requirements from ProductInfoCollection: " + ex.ToString());
                }
                finally
                {
                    if (productCollection != null && !productCollection.Disposed)
                    {
                        productCollection.Dispose();
                    }
                }
            }

            // Cached even when lookup failed, so the cache never holds a missing key after a call.
            this.productPageWidths[productId] = pageWidth;
            this.productPageHeights[productId] = pageHeight;
        }

        public bool GetProductDestinations(string productId, string mediaTypeStr, out string[] destinations)
        {
            // Returns the product's ProductDestination destinations that DestinationEnabled
            // reports as enabled for the media type, each once; the product's own enable flags are
            // not consulted. False only when DestinationEnabled fails, and then destinations stays
            // null.
            bool ok = false;

            destinations = null;

            // The media type string is turned into the destination properties DestinationEnabled
            // understands.
            Hashtable properties = DestinationMgr.GetPropertiesForMediaType(mediaTypeStr);
            IBOFactory factory = new BOFactory();
            IRowCollection productCollection = (IRowCollection)factory.GetBONoRows("ProductDestinationCollection");
            IRow[] productRows = productCollection
                .GetRows(true, "ProductId='" + EscapeFilterValue(productId) + "'");
            string dest;
            StringCollection destStrs;
            List<string> lDestinations = new List<string>();

            if (DestinationMgr.DestinationEnabled(properties, out destStrs))
            {
                for (int i = 0; i < productRows.Length; ++i)
                {
                    dest = (string)productRows[i]["destination"];

                    // A name is kept only if it is enabled for the media type and not already
                    // collected, so duplicate rows collapse.
                    if (destStrs.Contains(dest) && !lDestinations.Contains(dest))
                    {
                        lDestinations.Add(dest);
                    }
                }
            }
            else
            {
                _log.LogErr("DestinationMgr.DestinationEnabled failed");
                if (productCollection != null && !productCollection.Disposed)
                {
                    productCollection.Dispose();
                }

                return false;
            }

            // An enabled media type with no matching rows gives an empty array and true.
            destinations = (string[])lDestinations.ToArray();

            if (productCollection != null && !productCollection.Disposed)
            {
                productCollection.Dispose();
            }

            ok = true;

            return ok;
        }

        /// <summary>
        /// Available destinations out of the media types (not with BTC slot)
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="mediaTypeStr"></param>
        /// <param name="destinations"></param>
        /// <returns></returns>
        public bool GetProductDestinationsAvailable(string productId, string mediaTypeStr, out string[] destinations)
        {
            // Delegates with behindTheCounter false, so front-of-counter enable flags decide.
            destinations = null;
            return GetProductDestinationsAvailable(productId, mediaTypeStr, false, out destinations);
        }

        /// <summary>
        /// Available destinations for the media types whose media size fits the product page size
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="mediaTypeStr"></param>
        /// <param name="behindTheCounter"></param>
        /// <param name="destinations"></param>
        /// <returns></returns>
        public bool GetProductDestinationsAvailableByMediaSize(string productId, string mediaTypeStr, bool behindTheCounter, out string[] destinations)
        {
            // Finds the product's destinations that are available for the media type (behind the
            // counter if asked), enabled for it, and whose media holds the product page in either
            // orientation with no tolerance. Returns false when availability or enablement can't
            // be determined, true with null destinations when nothing is available, else true with
            // a possibly empty array.
            destinations = null;
            Hashtable properties = DestinationMgr.GetPropertiesForMediaType(mediaTypeStr);

            if (behindTheCounter)
            {
                // The flag is added only for the availability query and removed again before
                // DestinationEnabled, which therefore sees the plain media type properties.
                properties.Add(eDestinationProperty.BehindTheCounter, true);
            }

            double[] destinationsWidth, destinationsHeight;
            string[] availableDests;

            // No explicit destination list is passed, so availability is judged from the media
            // type properties alone.
            bool ok = DestinationMgr.DestinationAvailable(properties, null, out availableDests, out destinationsWidth, out destinationsHeight);

            if (!ok)
                return ok;

            if (availableDests == null || (availableDests != null && availableDests.Length <= 0))
            {
                return true;
            }

            double productPageWidth = 0;
            double productPageHeight = 0;

            // Cached or queried page size; 0 x 0 when the product has no ProductInfo record, which
            // fits any media here.
            GetProductPageSizeRequirements(productId, out productPageWidth, out productPageHeight);

            IBOFactory factory = new BOFactory();
            IRowCollection productCollection = (IRowCollection)factory.GetBONoRows("ProductDestinationCollection");

            string dest, tempDest;
            double destWidth = 0, destHeight = 0;
            StringCollection destStrs;
            List<string> lDestinations = new List<string>();

            if (behindTheCounter)
            {
                properties.Remove(eDestinationProperty.BehindTheCounter);
            }

            if (DestinationMgr.DestinationEnabled(properties, out destStrs))
            {
                // The ProductDestination rows are read without an enable filter; only destination
                // membership and size decide.
                IRow[] productRows = productCollection
                    .GetRows(true, "ProductId='" + EscapeFilterValue(productId) + "'");

                for (int i = 0; i < productRows.Length; ++i)
                {
                    dest = (string)productRows[i]["destination"];
                    if (destStrs.Contains(dest) && !lDestinations.Contains(dest))
                    {
                        for (int j = 0; j < availableDests.Length; ++j)
                        {
                            tempDest = availableDests[j];

                            if (dest.Equals(tempDest))
                            {
                                destWidth = destinationsWidth[j];
                                destHeight = destinationsHeight[j];

                                // Example: a 4 x 6 page on media 6 wide and 4 high passes through
                                // the second pair (6 <= 6 and 4 <= 4); a page 4.001 wide on media
                                // 4 wide fails here, although the tolerant checks elsewhere would
                                // accept it.
                                if (((productPageWidth <= destWidth) && (productPageHeight <= destHeight)) ||
                                    ((productPageHeight <= destWidth) && (productPageWidth <= destHeight)))
                                {
                                    lDestinations.Add(dest);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                _log.LogErr("DestinationMgr.DestinationEnabled failed");
                if (productCollection != null && !productCollection.Disposed)
                {
                    productCollection.Dispose();
                }

                return false;
            }

            // Returns true from here on, even when the list is empty.
            destinations = lDestinations.ToArray();

            if (productCollection != null && !productCollection.Disposed)
            {
                productCollection.Dispose();
            }

            return true;
        }

        /// <summary>
        /// Available destinations out of mediatype with MediaType can be behindthecounter's flag
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="mediaTypeStr"></param>
        /// <param name="behindTheCounter"></param>
        /// <param name="destinations"></param>
        /// <returns></returns>
        public bool GetProductDestinationsAvailable(string productId, string mediaTypeStr, bool behindTheCounter, out string[] destinations)
        {
            // Walks the available destinations for the media type and keeps each one having a
            // ProductDestination row for the product enabled on the chosen side; thermal and laser
            // destinations must also hold the page in either orientation, without tolerance.
            // destinations stays null when nothing qualifies, and the method returns false only
            // when availability can't be determined.
            destinations = null;
            Hashtable properties = DestinationMgr.GetPropertiesForMediaType(mediaTypeStr);

            if (behindTheCounter)
            {
                properties.Add(eDestinationProperty.BehindTheCounter, true);
            }

            double[] destinationsWidth, destinationsHeight;
            string[] availableDestinations;
            bool ok = DestinationMgr.DestinationAvailable(properties, null, out availableDestinations, out destinationsWidth, out destinationsHeight);
            if (!ok)
                return ok;

            // Nothing available is a successful empty answer: true with destinations null.
            if (availableDestinations == null || (availableDestinations != null && availableDestinations.Length <= 0))
                return true;

            double productPageWidth = 0;
            double productPageHeight = 0;

            GetProductPageSizeRequirements(productId, out productPageWidth, out productPageHeight);

            double destinationWidth = 0;
            double destinationHeight = 0;

            IBOFactory factory = new BOFactory();
            IRowCollection productCollection = (IRowCollection)factory.GetBONoRows("ProductDestinationCollection");

            // All of the product's ProductDestination rows are loaded once; FindRows then searches
            // them per destination.
            productCollection.GetRows(true, "ProductId='" + EscapeFilterValue(productId) + "'");
            ArrayList destinationCombined = new ArrayList();

            for (int i = 0; i < availableDestinations.Length; ++i)
            {
                string sDestination = availableDestinations[i];

                IRow[] destRow = null;

                // Behind the counter the IsBTCEnabled flag decides, otherwise isenabled.
                if (behindTheCounter)
                {
                    destRow = productCollection.FindRows("Destination='" + EscapeFilterValue(sDestination) + "' AND IsBTCEnabled=1 ");
                }
                else
                {
                    destRow = productCollection.FindRows("Destination='" + EscapeFilterValue(sDestination) + "' AND isenabled=1 ");
                }

                // A destination passes when FindRows returns at least one row, or returns null.
                if (destRow == null || destRow.Length > 0)
                {
                    bool isPrinter = DestinationMgr.IsThermalDestination(sDestination) ||
                        DestinationMgr.IsLaserDestination(sDestination);
                    
                    // Inkjet and lab destinations skip the size test here; only thermal and laser
                    // media sizes are compared.
                    if (isPrinter)
                    {
                        destinationWidth = destinationsWidth[i];
                        destinationHeight = destinationsHeight[i];

                        if ((productPageWidth <= destinationWidth && productPageHeight <= destinationHeight) ||
                            (productPageHeight <= destinationWidth && productPageWidth <= destinationHeight))
                        {
                            destinationCombined.Add(sDestination);
                        }
                    }
                    else
                    {
                        destinationCombined.Add(sDestination);
                    }
                }
            }

            // Left null rather than an empty array when nothing qualified.
            if (destinationCombined.Count > 0)
            {
                destinations = new string[destinationCombined.Count];

                destinationCombined.CopyTo(destinations);
            }

            if (productCollection != null && !productCollection.Disposed)
            {
                productCollection.Dispose();
            }

            return true;
        }



        /// <summary>
        /// similar to GetProductDestinationsAvailable(product, mediatype, bool) but also checks for the
        /// service level the product is supported
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="serviceLevel"></param>
        /// <param name="networkOrder"></param>
        /// <param name="destinations"></param>
        /// <returns></returns>
        public bool GetProductDestinationsAvailable(string productId, int serviceLevel, bool networkOrder, out string[] destinations)
        {
            // Passes an unspecified surface, so only the fulfillment route chosen by configuration
            // applies, with no surface filtering.
            return GetProductDestinationsAvailableByMediaSurface(productId, serviceLevel, MediaSurface.NotSpecified, networkOrder, out destinations);
        }

        public bool GetProductDestinationsAvailableConsiderServiceLevel(string productId, string mediaTypeStr, bool behindTheCounter, out string[] destinations)
        {
            // Same walk as GetProductDestinationsAvailable with a behindTheCounter flag, with two
            // differences: lab destinations are matched on isenabled even behind the counter, and
            // every kept destination must pass DestinationSupportsCompatibleServiceLevel. Returns
            // false only when availability can't be determined.
            destinations = null;
            Hashtable properties = DestinationMgr.GetPropertiesForMediaType(mediaTypeStr);

            if (behindTheCounter)
            {
                properties.Add(eDestinationProperty.BehindTheCounter, true);
            }

            double[] destinationsWidth, destinationsHeight;
            string[] availableDestinations;

            bool ok = DestinationMgr.DestinationAvailable(properties, null, out availableDestinations, out destinationsWidth, out destinationsHeight);
            if (!ok)
                return ok;

            if (availableDestinations == null || (availableDestinations != null && availableDestinations.Length <= 0))
                return true;

            double productPageWidth = 0;
            double productPageHeight = 0;

            GetProductPageSizeRequirements(productId, out productPageWidth, out productPageHeight);

            double destinationWidth = 0;
            double destinationHeight = 0;

            IBOFactory factory = new BOFactory();
            IRowCollection productCollection = (IRowCollection)factory.GetBONoRows("ProductDestinationCollection");

            productCollection.GetRows(true, "ProductId='" + EscapeFilterValue(productId) + "'");
            ArrayList destinationCombined = new ArrayList();

            for (int i = 0; i < availableDestinations.Length; ++i)
            {
                string sDestination = availableDestinations[i];

                IRow[] destRow = null;

                // Behind the counter, only non-lab destinations are matched on IsBTCEnabled.
                if (behindTheCounter && !DestinationMgr.IsLabDestination(sDestination))
                {
                    destRow = productCollection.FindRows("Destination='" + EscapeFilterValue(sDestination) + "' AND IsBTCEnabled=1 ");
                }
                else
                {
                    destRow = productCollection.FindRows("Destination='" + EscapeFilterValue(sDestination) + "' AND isenabled=1 ");
                }

                if (destRow == null || destRow.Length > 0)
                {
                    if (DestinationMgr.IsThermalDestination(sDestination) || DestinationMgr.IsLaserDestination(sDestination))
                    {
                        destinationWidth = destinationsWidth[i];
                        destinationHeight = destinationsHeight[i];

                        // Thermal and laser destinations need both a strict size fit and a
                        // compatible enabled service level.
                        if (((productPageWidth <= destinationWidth && productPageHeight <= destinationHeight) ||
                             (productPageHeight <= destinationWidth && productPageWidth <= destinationHeight)) &&
                            DestinationSupportsCompatibleServiceLevel(factory, sDestination, behindTheCounter))
                        {
                            destinationCombined.Add(sDestination);
                        }
                    }
                    else
                    {
                        // Other destinations need only the service-level test; each test queries
                        // ServiceLevelCollection afresh.
                        if (DestinationSupportsCompatibleServiceLevel(factory, sDestination, behindTheCounter))
                        {
                            destinationCombined.Add(sDestination);
                        }
                    }
                }
            }

            if (destinationCombined.Count > 0)
            {
                destinations = new string[destinationCombined.Count];

                destinationCombined.CopyTo(destinations);
            }

            if (productCollection != null && !productCollection.Disposed)
            {
                productCollection.Dispose();
            }

            return true;
        }

        public bool GetProductDestinationsAvailableByMediaSurface(string productId, int serviceLevel, MediaSurface mediaSurface, bool networkOrder, out string[] destinations)
        {
            // Chooses a fulfillment route, then optionally narrows by media surface. With
            // FulfillmentPriority "lab" in any case, lab destinations that fit the page are tried
            // first (less offsite labs for network orders) and the thermal family is the fallback;
            // otherwise the thermal family is tried first and lab is the fallback, with offsite
            // labs removed from it for network orders.
            bool result = false;

            if (mThermalMediaTypes == null)
            {
                //added quick hack to support inkjet laser
                mThermalMediaTypes = "thermal";
                // With the default additions the list becomes "thermal,inkjet,laser,CD,DVD"; an
                // empty configured value leaves just "thermal". The result is kept until
                // ResetCachedMembers clears it.
                string sAddedThermalTypes = Cfg.GetString("CribService\\Private", "ThermalMediaTypeAdditions", "inkjet,laser,CD,DVD");
                if (sAddedThermalTypes.Length > 0)
                {
                    mThermalMediaTypes += "," + sAddedThermalTypes;
                }
            }

            // Read on every call, so a configuration change takes effect without a reset.
            string priority = Cfg.GetString("CribService\\Private", "FulfillmentPriority", "");

            if (priority.Length > 0 && priority.ToLower().Equals("lab"))
            {
                // Lab destinations must fit the page strictly; no behind-the-counter flag is used
                // on this route.
                result = GetProductDestinationsAvailableByMediaSize(productId, "lab", false,
                                                                    out destinations);

                bool haveAvailableForProduct = result && destinations != null && destinations.Length > 0;

                if (networkOrder)
                {
                    if (haveAvailableForProduct)
                    {
                        // Offsite labs are removed only for network orders and only when some lab
                        // was found; if none remain, the thermal family is tried next.
                        RemoveOffsiteLabDestinations(ref destinations);
                        haveAvailableForProduct = destinations != null && destinations.Length > 0;
                    }
                }

                if (!haveAvailableForProduct)
                {
                    // The fallback replaces destinations entirely, so the lab list is not merged
                    // with it.
                    result = GetProductDestinationsAvailableByMediaSize(productId, mThermalMediaTypes, false,
                                                                        out destinations);
                }
            }
            else
            {
                // The thermal route uses availability and enable flags with the strict size test
                // for thermal and laser destinations.
                result = GetProductDestinationsAvailable(productId, mThermalMediaTypes, out destinations);
                // A null or empty thermal answer falls through to lab; a false answer from the
                // thermal lookup is returned as is.
                if ((result && destinations == null) || (result && destinations.Length <= 0))
                {
                    result = GetProductDestinationsAvailable(productId, "lab", out destinations);

                    if (result)
                    {
                        if (networkOrder)
                        {
                            RemoveOffsiteLabDestinations(ref destinations);
                        }
                    }
                }
            }

            // Surface filtering runs only on a successful, non-empty result with a surface given;
            // if it fails, the unfiltered list is kept and false returned.
            if (result && destinations != null && destinations.Length > 0 && !mediaSurface.IsNotSpecified())
            {
                string[] destinationsFilteredByMediaSurface;
                result = GetProductDestinationsAvailableByMediaSurface(mediaSurface, serviceLevel, destinations, out destinationsFilteredByMediaSurface);
                if (result)
                {
                    destinations = destinationsFilteredByMediaSurface;
                }
            }

            return result;
        }

        /// <summary>
        /// The destinations of the product by media surface as the five-argument call finds them; with
        /// excludeDestinationsDisabledByEnablers, without the destinations that an enabler enables and no enabled
        /// enabler does (EnablerManager: the enabler's EnableDestination).
        /// </summary>
        public bool GetProductDestinationsAvailableByMediaSurface(string productId, int serviceLevel, MediaSurface mediaSurface, bool networkOrder, out string[] destinations, bool excludeDestinationsDisabledByEnablers)
        {
            // Runs the five-argument search, then drops destinations claimed only by disabled
            // enablers. Names compare in lower case; a destination tied to both an enabled and a
            // disabled enabler stays, and one tied to no enabler always stays. Example: enablers A
            // (enabled) to "LabX", B (disabled) to "LabX" and C (disabled) to "Kiosk" turn
            // {"LabX","Kiosk","Other"} into {"LabX","Other"}.
            bool result = GetProductDestinationsAvailableByMediaSurface(productId, serviceLevel, mediaSurface, networkOrder, out destinations);
            if (result && excludeDestinationsDisabledByEnablers && destinations != null)
            {
                List<string> enabled = new List<string>(Velneto.PM.EnablerManagement.EnablerManager.GetEnabledList());
                List<string> disabledDestinations = new List<string>();
                List<string> enabledDestinations = new List<string>();
                foreach (string enabler in Velneto.PM.EnablerManagement.EnablerManager.GetListOfEnablers())
                {
                    // Enablers with no destination name play no part.
                    string destination = Velneto.PM.EnablerManagement.EnablerManager.GetDestinationByEnabler(enabler);
                    if (!string.IsNullOrEmpty(destination))
                    {
                        (enabled.Contains(enabler) ? enabledDestinations : disabledDestinations).Add(destination.ToLower());
                    }
                }
                List<string> kept = new List<string>();
                foreach (string destination in destinations)
                {
                    // A null entry gives a null name, which neither list holds, so it is kept.
                    string name = destination == null ? null : destination.ToLower();
                    if (!disabledDestinations.Contains(name) || enabledDestinations.Contains(name))
                    {
                        kept.Add(destination);
                    }
                }
                destinations = kept.ToArray();
            }
            return result;
        }

        private void RemoveOffsiteLabDestinations(ref string[] destinations)
        {
            // Drops destinations that have a ProductDestinationProperty row LabType=Offsite for
            // any product. Names are compared ignoring case, and each match is removed from a copy
            // by the spelling stored in the property row. With no such rows the array is left
            // unchanged.
            if (destinations == null || destinations.Length == 0)
                return;

            IBOFactory factory = new BOFactory();
            IRowCollection dpPropsCollection = (IRowCollection)factory.GetBONoRows("ProductDestinationPropertyCollection");

            string filter = "PropertyName='LabType' AND PropertyValue='Offsite'";
            IRow[] offsitePropRows = dpPropsCollection.GetRows(true, filter);
            if (offsitePropRows == null || offsitePropRows.Length == 0)
                return;

            List<string> possibleOffsiteLabs = new List<string>(destinations);

            string tmpDestValue;
            foreach (string dest in destinations)
            {
                foreach (IRow r in offsitePropRows)
                {
                    tmpDestValue = (string)r["destination"];
                    if (String.Compare(dest, tmpDestValue, true) == 0)
                    {
                        possibleOffsiteLabs.Remove(tmpDestValue);

                        break;
                    }
                }
            }

            destinations = possibleOffsiteLabs.ToArray();
        }

        private bool GetProductDestinationsAvailableByMediaSurface(
            MediaSurface mediaSurface,
            int serviceLevel,
            string[] destinations,
            out string[] destinationsForMediaSurface)
        {
            // Keeps the destinations that have an enabled ServiceLevel row for serviceLevel and
            // whose finish flags allow the surface. The output array is always set, even after an
            // exception, but then the result is false; with no enabled rows for the level the
            // result is true with an empty array, which callers then use in place of their list.
            bool result = true;

            List<string> destinationsFiltered = new List<string>();

            IRowCollection destCollection = null;
            IRowCollection prodDestDestPropCollection = null;
            try
            {
                IBOFactory memphisSlimFactory = new BOFactory();
                StringBuilder filter = new StringBuilder();

                prodDestDestPropCollection = (IRowCollection)memphisSlimFactory.GetBONoRows("ProductDestinationPropertyCollection");
                // The TreatMatteAndSatinAsSameSurface property rows are loaded once for
                // TreatMatteAndSatinAsSameSurface to search.
                prodDestDestPropCollection.GetRows(true, "PropertyName='TreatMatteAndSatinAsSameSurface'"); // SQL optimization
                IRow[] destRows = null;

                destCollection = (IRowCollection)memphisSlimFactory.GetBO("ServiceLevelCollection", true);
                filter.Append("ServiceLevel='");
                filter.Append(serviceLevel);
                filter.Append("' AND IsEnabled=1");
                // The level is written quoted, e.g. ServiceLevel='2' AND IsEnabled=1; FindRows
                // below then searches these rows per destination.
                destRows = destCollection.GetRows(true, filter.ToString());

                if (destRows == null || destRows.Length <= 0)
                {
                    _log.LogInfo("No enabled destinations for service level {0}", serviceLevel.ToString());
                }
                else
                {
                    foreach (string dest in destinations)
                    {
                        IRow[] row = destCollection.FindRows("Destination='" + EscapeFilterValue(dest) + "'");
                        if (row.Length < 1)
                        {
                            _log.LogInfo("Found no enabled entries in the ServiceLevel table for ServiceLevel=\"{0}\" and Destination=\"{1}\"", serviceLevel, dest);
                        }
                        else
                        {
                            // With duplicate rows only the first row's finish flags count.
                            if (row.Length > 1)
                            {
                                _log.LogWarn("Found {0} entries in the ServiceLevel table for ServiceLevel=\"{1}\" and Destination=\"{2}\" (expected a maximum of 1)",
                                    row.Length.ToString(), serviceLevel, dest);
                            }

                            // Surface tests in order: unspecified accepts any row; glossy, matte
                            // and satin need their own finish flag; failing that, a destination
                            // flagged to treat matte and satin alike accepts a matte or satin
                            // request if it offers either finish. Example: a matte request at a
                            // destination with only SatinFinish set passes only through that last
                            // branch.
                            if (mediaSurface.IsNotSpecified())
                            {
                                destinationsFiltered.Add(dest);
                            }
                            else if (mediaSurface.IsGlossy() && (bool)row[0]["GlossyFinish"])
                            {
                                destinationsFiltered.Add(dest);
                            }
                            else if (mediaSurface.IsMatte() && (bool)row[0]["MatteFinish"])
                            {
                                destinationsFiltered.Add(dest);
                            }
                            else if (mediaSurface.IsSatin() && (bool)row[0]["SatinFinish"])
                            {
                                destinationsFiltered.Add(dest);
                            }
                            else if (TreatMatteAndSatinAsSameSurface(prodDestDestPropCollection, dest))
                            {
                                if (mediaSurface.IsMatte() || mediaSurface.IsSatin())
                                {
                                    if ((bool)(row[0]["MatteFinish"]) || (bool)(row[0]["SatinFinish"]))
                                    {
                                        destinationsFiltered.Add(dest);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Destinations accepted before the exception are still returned in the output
                // array.
                result = false;
                _log.LogErr("Exception trying to determine destinations available based on media surface: " + ex.ToString());
            }
            finally
            {
                if (destCollection != null && !destCollection.Disposed)
                {
                    destCollection.Dispose();
                }
                if (prodDestDestPropCollection != null && !prodDestDestPropCollection.Disposed)
                {
                    prodDestDestPropCollection.Dispose();
                }
            }

            destinationsForMediaSurface = new string[destinationsFiltered.Count];
            destinationsFiltered.CopyTo(destinationsForMediaSurface);

            return result;
        }


        private bool TreatMatteAndSatinAsSameSurface(IRowCollection prodDestPropCollection, string dest)
        {
            // True only when a row exists and its PropertyValue is "true" in any letter case; the
            // first row decides.
            IRow[] row = prodDestPropCollection.FindRows("Destination='" + EscapeFilterValue(dest) + "' AND PropertyName='TreatMatteAndSatinAsSameSurface'");

            if (row == null || row.Length < 1)
            {
                return false;
            }

            return String.Compare(row[0]["PropertyValue"].ToString(), "true", true) == 0;
        }

        /// <summary>
        /// if categoryNames is null no filtering by category, else all productIds that are only in those categories are returned enabled or not.
        /// The isEnabled field is set for each product item.
        /// </summary>
        /// <param name="categoryNames"></param>
        /// <param name="thermal"></param>
        /// <param name="photoId">true means look at photo id products else look at regular products for for the media type</param>
        /// <returns></returns>
        public ProductSelectionList GetProductsStatus(string[] categoryNames, bool thermal, bool photoId)
        {
            // Lists products with enable flags for the enabled thermal or lab destinations; null
            // when those destinations can't be listed. The destinations only feed the status step:
            // GetProductsEx receives onlyEnabledProdDestPairs false, so its query has no
            // destination clause.
            string[] enabledDestinations;
            if (thermal)
            {
                if (!DestinationMgr.GetEnabledThermalDestinations(out enabledDestinations))
                {
                    return null;
                }
            }
            else
            {
                if (!DestinationMgr.GetEnabledLabDestinations(out enabledDestinations))
                {
                    return null;
                }
            }

            string prodFamilyStr = null;
            if (photoId)
            {
                // This text goes into the productUsage argument of GetProductsEx, so it filters on
                // ProductUsage='ID Photos'.
                prodFamilyStr = "ID Photos";
            }

            ProductSelectionList psl = GetProductsEx(categoryNames, prodFamilyStr, null, null, 0,
                                                            enabledDestinations, null, null, false);

            // Sets Enabled and IsBtcEnabled per product from its rows at the enabled destinations;
            // a null list from GetProductsEx stays null.
            PopulateProductStatus(ref psl, enabledDestinations);

            return psl;
        }

        public ProductSelectionList GetProductsStatus(string[] categoryNames, StringCollection ofDestinations)
        {
            // A null or empty set gives null; otherwise the given destinations play the role the
            // enabled thermal or lab ones play above, with no usage filter.
            if (ofDestinations == null || ofDestinations.Count <= 0)
            {
                return null;
            }

            string[] destArray = new string[ofDestinations.Count];

            ofDestinations.CopyTo(destArray, 0);

            ProductSelectionList psl = GetProductsEx(categoryNames, null, null, null, 0,
                                                            destArray, null, null, false);

            PopulateProductStatus(ref psl, destArray);

            return psl;
        }

        public ProductSelectionList GetProductsWithProperty(string property)
        {
            return GetProductsWithProperty(property, null);
        }

        public ProductSelectionList GetProductsWithProperty(string property, string[] forDestinations)
        {
            // Returns one item per ProductProperty row with that name, optionally only for the
            // listed destinations; null for a missing name or on an exception, an empty list when
            // nothing matches.
            if (property == null || property.Length <= 0)
            {
                return null;
            }

            ProductSelectionList psList = new ProductSelectionList();

            IRowCollection productPropColl = null;

            try
            {
                IBOFactory memphisFactory = new BOFactory();

                productPropColl = (IRowCollection)memphisFactory.GetBO("ProductPropertyCollection", true);

                StringBuilder filterStr = new StringBuilder("PropertyName='" + EscapeFilterValue(property) + "'");

                if (forDestinations != null && forDestinations.Length > 0)
                {
                    // BuildFilterFromList supplies the destination alternatives, wrapped in
                    // parentheses and ANDed with the name condition.
                    string destFilter = productPropColl.BuildFilterFromList("destination", forDestinations);
                    filterStr.Append(" AND (" + destFilter + ")");
                }

                IRow[] rows = productPropColl.GetRows(true, filterStr.ToString());

                foreach (IRow r in rows)
                {
                    ProductSelectionItem item = new ProductSelectionItem();

                    item.ProductID = (string)r["productIdentifier"];
                    item.Destination = (string)r["Destination"];
                    item.PropertyName = property;
                    // PropertyValue is cast to string, so a non-string value throws and the method
                    // returns null.
                    item.PropertyValue = (string)r["PropertyValue"];

                    psList.Add(item);
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("GetProductsWithProperties exception retrieving data: " + ex.ToString());
                return null;
            }
            finally
            {
                if (productPropColl != null && !productPropColl.Disposed)
                {
                    productPropColl.Dispose();
                }
            }

            return psList;
        }

        public bool SetProductsWithProperty(ProductSelectionList list, string property)
        {
            // Writes each item's PropertyValue into the loaded rows matching its product and
            // destination; items for other properties are logged and skipped, and items without a
            // matching row change nothing. Any exception returns false, and this method does no
            // rollback of rows already updated in the call.
            IRowCollection productPropColl = null;

            try
            {
                IBOFactory memphisFactory = new BOFactory();

                productPropColl = (IRowCollection)memphisFactory.GetBO("ProductPropertyCollection", true);

                string filterStr = "PropertyName='" + EscapeFilterValue(property) + "'";

                productPropColl.GetRows(true, filterStr);

                // for each ProductSelectionItem find and update its row in the ProductPropertyCollection
                // with PropertyName = ProductSelectionItem.PropertyName and
                // Destination = ProductSelectionItem.Destination and
                // ProductIdentifier = ProductSelectionItem.ProductID and update with new value.

                foreach (ProductSelectionItem item in list)
                {
                    // safeguard against not all items being of the same property
                    if (!item.PropertyName.Equals(property))
                    {
                        _log.LogErr("SetProductsWithProperty: property not saved because property list is not for specified property");
                        continue;
                    }

                    // Several rows for the same product and destination all receive the new value.
                    IRow[] rows = productPropColl.FindRows("ProductIdentifier='" + EscapeFilterValue(item.ProductID) + "' AND Destination='" + EscapeFilterValue(item.Destination) + "'");

                    foreach (IRow r in rows)
                    {
                        r["PropertyValue"] = item.PropertyValue;
                        r.Update();
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (productPropColl != null && !productPropColl.Disposed)
                {
                    productPropColl.Dispose();
                }
            }
        }
        /// <summary>
        /// Asssume that any destinations in "list" are part of the destinations that are thermal, so can match
        /// by product id and the destination string does not matter.
        /// </summary>
        /// <param name="list"></param>
        /// <param name="thermal"></param>
        /// <returns></returns>
        public bool SetProductsStatus(ProductSelectionList list, bool thermal)
        {
            // true means the thermal media type and false the lab one; front-of-counter flags are
            // written.
            return SetProductsStatus(list, thermal ? eMediaType.thermal : eMediaType.lab, false);
        }

        public bool SetProductsStatus(ProductSelectionList list, eMediaType mediaType)
        {
            return SetProductsStatus(list, mediaType, false);
        }

        public bool SetProductsStatus(ProductSelectionList list, eMediaType mediaType, bool btc)
        {
            // An empty list is rejected with false; having no enabled destinations is not an error
            // and returns true with nothing written.
            if (list == null || list.Count <= 0)
            {
                return false;
            }

            string enableFieldName = "isenabled";

            string[] enabledDestinations = null;
            bool haveDestinations;

            // Behind the counter the destinations enabled on DPSSlot are used and isBTCEnabled is
            // written; otherwise the media type's enabled destinations and isenabled.
            if (btc)
            {
                enableFieldName = "isBTCEnabled";
                haveDestinations = DestinationMgr.GetEnabledDestinationsForMediaType(mediaType, (int)MultiheadHelper.MultiheadHelper.DPSSlot, out enabledDestinations);
            }
            else
            {
                haveDestinations = DestinationMgr.GetEnabledDestinationsForMediaType(mediaType, out enabledDestinations);
            }

            if (haveDestinations && enabledDestinations != null && enabledDestinations.Length > 0)
            {
                IRowCollection prodDestCollection = null;

                try
                {
                    IBOFactory memphisFactory = new BOFactory();

                    prodDestCollection = (IRowCollection)memphisFactory.GetBO("ProductDestinationCollection", true);
                    string destFilter = prodDestCollection.BuildFilterFromList("Destination", enabledDestinations);
                    prodDestCollection.FilterCollection(destFilter, true);

                    foreach (ProductSelectionItem psi in list)
                    {
                        // Every row of the product at any of those destinations receives the same
                        // value, which is why the items' destination strings don't matter.
                        IRow[] rows = prodDestCollection.FindRows("ProductId='" + EscapeFilterValue(psi.ProductID) + "'");

                        // The item's own flag for the chosen side decides; it is written as 1 or
                        // 0.
                        bool enabled = btc ? psi.IsBtcEnabled : psi.Enabled;
                        foreach (IRow r in rows)
                        {
                            if (enabled)
                                r[enableFieldName] = 1;
                            else
                                r[enableFieldName] = 0;

                            r.Update();
                        }
                    }

                    return true;
                }
                catch
                {
                    // Any exception gives false; rows updated before it keep their new values as
                    // far as this method is concerned.
                    return false;
                }
                finally
                {
                    if (prodDestCollection != null && !prodDestCollection.Disposed)
                    {
                        prodDestCollection.Dispose();
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Assume whichDestinations has a subset of the specified destinations in list that we want to enable/disable
        /// </summary>
        /// <param name="list"></param>
        /// <param name="whichDestinations"></param>
        /// <returns></returns>
        public bool SetProductsStatus(ProductSelectionList list, StringCollection whichDestinations)
        {
            return SetProductsStatus(list, whichDestinations, false);
        }

        public bool SetProductsStatus(ProductSelectionList list, StringCollection whichDestinations, bool btc)
        {
            // Returns false for an empty list or a null destination collection; an empty
            // collection still reaches BuildFilterFromList.
            if (list == null || list.Count <= 0)
            {
                return false;
            }

            if (whichDestinations == null)
            {
                return false;
            }

            string enableFieldName = "isenabled";
            if (btc)
            {
                enableFieldName = "isBTCEnabled";
            }

            string[] destArray = new string[whichDestinations.Count];

            whichDestinations.CopyTo(destArray, 0);

            IRowCollection prodDestCollection = null;

            try
            {
                IBOFactory memphisFactory = new BOFactory();

                prodDestCollection = (IRowCollection)memphisFactory.GetBO("ProductDestinationCollection", true);
                // Only the listed destinations' rows are kept, so products at other destinations
                // are untouched.
                string destFilter = prodDestCollection.BuildFilterFromList("Destination", destArray);
                prodDestCollection.FilterCollection(destFilter, true);

                foreach (ProductSelectionItem psi in list)
                {
                    IRow[] rows = prodDestCollection.FindRows("ProductId='" + EscapeFilterValue(psi.ProductID) + "'");

                    // Every row of the product at the listed destinations receives the item's flag
                    // for the chosen side, as 1 or 0.
                    bool enabled = btc ? psi.IsBtcEnabled : psi.Enabled;
                    foreach (IRow r in rows)
                    {
                        if (enabled)
                            r[enableFieldName] = 1;
                        else
                            r[enableFieldName] = 0;

                        r.Update();
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (prodDestCollection != null && !prodDestCollection.Disposed)
                {
                    prodDestCollection.Dispose();
                }
            }
        }

        /// <summary>
        /// Synchronize the product enablement for the local slot up with the host product enablement
        /// </summary>
        /// <returns></returns>
        public bool UpdateProductDestinationStatusFromHost(out StringCollection enabledDestinations)
        {
            // Uses the host slot as the source and service level 1 as the destination filter.
            return UpdateProductDestinationStatusFromSlot((int)MultiheadHelper.MultiheadHelper.HostSlot, 
                1, out enabledDestinations);
        }

        /// <summary>
        /// Synchronize the product enablement for the local slot up with the host product enablement
        /// </summary>
        /// <param name="slot">The slot to use as the source of the product enablement</param>
        /// <param name="serviceLevel">Only destinations of corresponding service level will be returned</param>
        /// <param name="enabledDestinations">Enabled destinations of the specified slot.</param>
        /// <returns></returns>
        public bool UpdateProductDestinationStatusFromSlot(int slot, int serviceLevel, out StringCollection enabledDestinations)
        {
            // Copies enable flags from the slot's database into the local ProductDestination rows.
            // enabledDestinations receives the locally enabled destinations whose service levels
            // on the slot include serviceLevel, and only those are synchronized. Any exception is
            // logged and returns false, but enabledDestinations keeps what was gathered.
            bool success = true;

            enabledDestinations = new StringCollection();

            try
            {
                // Get a list of locally enabled destinations that support the service level on the slot
                StringCollection localEnabledDestinations;
                success = DestinationMgr.DestinationEnabled(out localEnabledDestinations);

                if (success)
                {
                    foreach (String dest in localEnabledDestinations)
                    {
                        // A destination joins the list at most once, on the first matching level.
                        int[] serviceLevels = DestinationMgr.GetServiceLevelsForSlot((uint) slot, dest);
                        foreach (int level in serviceLevels)
                        {
                            if (level == serviceLevel)
                            {
                                enabledDestinations.Add(dest);
                                break;
                            }
                        }
                    }
                }

                // Go through all of the products and update product enablement for the product/destination
                // combinations where the product enablement doesn't agree with the product enablement from the
                // host/slot.
                IRow[] prodRows;
                // The slot number selects the database that the slot factory reads.
                string dbName = MultiheadHelper.MultiheadHelper.GetDatabaseName((uint)slot);
                IBOFactory slotFactory = new BOFactory(dbName);
                IRowCollection slotCollection = (IRowCollection)slotFactory.GetBO("ProductDestinationCollection", true);

                IBOFactory localFactory = new BOFactory();
                IRowCollection localCollection =
                    (IRowCollection)localFactory.GetBO("ProductDestinationCollection", true);

                ArrayList prodInfoArray = new ArrayList();
                IRowCollection prodInfoCollection = (IRowCollection)localFactory.GetBO("ProductInfoCollection", true);
                // Products of ProductFamily 28 are gathered so their local flags are never
                // overwritten.
                IRow[] prodInfoRows = prodInfoCollection.GetRows(true, "ProductFamily=28");
                foreach (IRow pr in prodInfoRows)
                {
                    prodInfoArray.Add(pr["ProductIdentifier"]);
                }

                foreach (string postDest in enabledDestinations)
                {
                    _log.LogInfo("UpdateProductDestinationStatusFromSlot: Update local product enablement for {0} from {1} ", postDest, dbName);

                    ArrayList hostEnabledProducts = new ArrayList();

                    //Get enable products from host
                    prodRows = slotCollection.GetRows(true, "Destination='" + EscapeFilterValue(postDest) + "' AND isenabled='1'");
                    foreach (IRow r in prodRows)
                    {
                        hostEnabledProducts.Add(r["ProductId"]);
                    }

                    prodRows = localCollection.GetRows(true, "Destination='" + EscapeFilterValue(postDest) + "'");
                    foreach (IRow r in prodRows)
                    {
                        // Rows of the family gathered above are skipped, so their local setting
                        // survives.
                        if (!prodInfoArray.Contains(r["ProductId"]))
                        {
                            if (hostEnabledProducts.Contains(r["ProductId"]))
                            {
                                r["isenabled"] = 1;
                            }
                            else
                            {
                                r["isenabled"] = 0;
                            }

                            r.Update();
                        }
                    }
                }

                _log.LogInfo("UpdateProductDestinationStatusFromSlot: Successfully updated local product enablement");
            }
            catch (Exception ex)
            {
                _log.LogErr("UpdateProductDestinationStatusFromSlot: Exception trying to update product enablement locally from host database." + ex.ToString());
                success = false;
            }

            return success;
        }

        /// <summary>
        /// this one is not for ui really since it does not affect disabled flag, just enabled flag
        /// </summary>
        /// <param name="product"></param>
        /// <param name="destination"></param>
        /// <param name="enable"></param>
        /// <returns></returns>
        public bool EnableProduct(string product, string destination, bool enable)
        {
            // Writes "true" or "false" into isenabled for every row matching the product and
            // destination, leaving the behind-the-counter flag alone. No matching row still
            // returns true; only an exception returns false.
            IRowCollection productCollection = null;

            try
            {
                IBOFactory memphisFactory = new BOFactory();
                productCollection = (IRowCollection)memphisFactory.GetBONoRows("ProductDestinationCollection");
                IRow[] productRows = productCollection
                        .GetRows(true, "Destination='" + EscapeFilterValue(destination) + "' AND ProductId='" + EscapeFilterValue(product) + "'");

                for (int i = 0; i < productRows.Length; ++i)
                {
                    if (enable)
                    {
                        productRows[i]["isenabled"] = "true";
                    }
                    else
                    {
                        productRows[i]["isenabled"] = "false";
                    }

                    productRows[i].Update();
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                if (productCollection != null && !productCollection.Disposed)
                {
                    productCollection.Dispose();
                }
            }

            return true;
        }

        #endregion Public Methods

        #region Internal Methods
        private IDestinationMgr DestinationMgr
        {
            // Resolves the shared destination manager on first use unless SetDestinationMgr
            // already supplied one.
            get
            {
                if (mDestinationMgr == null)
                {
                    mDestinationMgr = Velneto.RetailPlatform.DestinationSupport.DestinationMgr.Mgr;
                }

                return mDestinationMgr;
            }
        }

        // adds moreFilter to the baseFilter.  If there is already something in the baseFilter, adds with a AND around the moreFilter
        private void addToFilterString(StringBuilder baseFilter, string moreFilter)
        {
            // Example: an empty builder plus "A" gives "A"; adding "B" then gives "A AND (B)". The
            // first piece is not wrapped, so callers parenthesize OR groups themselves.
            if (baseFilter.Length <= 0)
            {
                baseFilter.Append(moreFilter);
            }
            else
            {
                baseFilter.Append(" AND (" + moreFilter + ")");
            }
        }

        // doubles single quotes so a value can be placed inside a quoted filter literal
        private static string EscapeFilterValue(string value)
        {
            // Example: Kid's becomes Kid''s, which a quoted filter literal reads back as one
            // quote. Null stays null, and concatenation then adds nothing.
            if (value == null)
            {
                return null;
            }

            return value.Replace("'", "''");
        }

        private bool PopulateProductStatus(ref ProductSelectionList list, string[] destinations)
        {
            // A product is Enabled if any of its rows at the given destinations has isenabled=1,
            // and IsBtcEnabled if any has isBTCenabled=1. The items are changed in place; returns
            // false for a null or empty list or on an exception.
            if (list == null || list.Count <= 0)
            {
                return false;
            }

            IRowCollection productCollection = null;

            try
            {
                IBOFactory memphisFactory = new BOFactory();

                productCollection = (IRowCollection)memphisFactory.GetBO("ProductDestinationCollection", true);

                // Narrows the loaded ProductDestination rows to the given destinations once, so
                // FindRows below searches only those.
                string destFilter = productCollection.BuildFilterFromList("Destination", destinations);
                
                productCollection.FilterCollection(destFilter, true);

                foreach (ProductSelectionItem psi in list)
                {
                    IRow[] rows = productCollection.FindRows("ProductId='" + EscapeFilterValue(psi.ProductID) + "' AND isenabled=1");

                    if (rows.Length > 0)
                    {
                        psi.Enabled = true;
                    }
                    else
                    {
                        psi.Enabled = false;
                    }

                    rows = productCollection.FindRows("ProductId='" + EscapeFilterValue(psi.ProductID) + "' AND isBTCenabled=1");
                    psi.IsBtcEnabled = rows.Length > 0;
                }

                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (productCollection != null && !productCollection.Disposed)
                {
                    productCollection.Dispose();
                }
            }
        }

        // Does the same thing wereas PopulateProductStatus, but also checks the destinations for each product
        public bool PopulateProductDestination(ProductSelectionList list, string[] destinations)
        {
            // Processes destinations in array order with a fresh collection each time. Destination
            // is overwritten whenever the product has a row at the current destination, but
            // Enabled and IsBtcEnabled are overwritten on every pass, so afterwards they reflect
            // the last destination. Example: destinations {D1, D2} and a product present and
            // enabled only at D1 end with Destination D1 and Enabled false.
            if (list == null || list.Count <= 0)
            {
                return false;
            }
            if (destinations == null || destinations.Length <= 0)
            {
                return false;
            }

            IRowCollection productCollection = null;

            try
            {
                for (int i = 0; i < destinations.Length; ++i)
                {
                    IBOFactory memphisFactory = new BOFactory();

                    productCollection = (IRowCollection)memphisFactory.GetBO("ProductDestinationCollection", true);

                    string[] destArray = new string[1];
                    destArray[0] = destinations[i];

                    string destFilter = productCollection.BuildFilterFromList("Destination", destArray);

                    productCollection.FilterCollection(destFilter, true);

                    foreach (ProductSelectionItem psi in list)
                    {
                        IRow[] rows = productCollection.FindRows("ProductId='" + EscapeFilterValue(psi.ProductID) + "'");

                        if (rows.Length > 0)
                        {
                            psi.Destination = destinations[i];
                        }

                        rows = productCollection.FindRows("ProductId='" + EscapeFilterValue(psi.ProductID) + "' AND isenabled=1");
                        if (rows.Length > 0)
                        {
                            psi.Enabled = true;
                        }
                        else
                        {
                            psi.Enabled = false;
                        }

                        rows = productCollection.FindRows("ProductId='" + EscapeFilterValue(psi.ProductID) + "' AND isBTCenabled=1");
                        psi.IsBtcEnabled = rows.Length > 0;
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (productCollection != null && !productCollection.Disposed)
                {
                    productCollection.Dispose();
                }
            }
        }

        private ProductSelectionList populateList(IRowCollectionBase prodInfoColl, int preferredServiceLevel)
        {
            // Tier names map to service levels 2, 3 and 5; rows with any other tier are dropped
            // below when a preferred level is given.
            if (TierToServiceLevel == null)
            {
                TierToServiceLevel = new Dictionary<string, int>();
                TierToServiceLevel["TierBTC2"] = 2;
                TierToServiceLevel["TierBTC"] = 3;
                TierToServiceLevel["TierBTC5"] = 5;
            }

            // Turns joined rows into one item per product. Rows arrive in the join's sort order
            // and the list keeps that order: a later row can only replace an item in its existing
            // position. ProductsToPsiMap holds the item currently kept for each product id.
            ProductSelectionList psList = new ProductSelectionList();
            ProductSelectionItem psItem = null;
            IBOFactory b = new BOFactory();
            IRowCollection destCollection = (IRowCollection)b.GetBO("ProductDestinationCollection");
            Dictionary<string, ProductSelectionItem> ProductsToPsiMap = new Dictionary<string, ProductSelectionItem>();
            for (int i = 0; i < prodInfoColl.RowCount; ++i)
            {
                StringBuilder message = new StringBuilder();
                psItem = new ProductSelectionItem();
                psItem.ProductID = (string)prodInfoColl[i]["productIdentifier"];
                message.Append(psItem.ProductID);
                // With a preferred level each row needs a service level: a mapped tier supplies
                // it, an unmapped tier drops the row, and a row with no tier keeps the item's
                // default ServiceLevel only if the destination offers that level.
                if (preferredServiceLevel > 0)
                {
                    object tier = prodInfoColl[i]["Tier"];
                    if (tier != null)
                    {
                        string tierName = (string)tier;
                        message.AppendFormat(" tier {0}", tierName);
                        if (TierToServiceLevel.ContainsKey(tierName))
                        {
                            psItem.ServiceLevel = TierToServiceLevel[tierName];
                        }
                        else if (tierName.IndexOf("ServicePrint") > 0)
                        {
                            message.Append(" ignored ");
                            _log.LogDebug(message.ToString());
                            continue;
                        }
                        else
                        {
                            // ignore band tiers
                            message.Append(" ignored ");
                            _log.LogDebug(message.ToString());
                            continue;
                        }
                    }

                    else
                    {
                        // The row survives only if the destination's service levels include the
                        // level the new item already holds, which comes from the
                        // ProductSelectionItem constructor; a destination with no levels drops the
                        // row.
                        string destStr = (string)prodInfoColl[i]["Destination"];
                        int[] levels = DestinationMgr.GetServiceLevelsForDestination(destStr);
                        List<int> servicelevels = null;
                        if (levels == null)
                            servicelevels = new List<int>();
                        else
                            servicelevels = new List<int>(levels);
                        if (!servicelevels.Contains(psItem.ServiceLevel))
                        {
                            message.Append(" null tier ignored ");
                            _log.LogDebug(message.ToString());
                            continue;
                        }
                    }
                    message.AppendFormat(" service level {0}", psItem.ServiceLevel);
                    if (ProductsToPsiMap.ContainsKey(psItem.ProductID))
                    {
                        ProductSelectionItem old = ProductsToPsiMap[psItem.ProductID];
                        // score products for the highest match for preferred servicelevel
                        int oldScore = old.ServiceLevel - preferredServiceLevel;
                        // Scores are distances from the preferred level. A new row replaces the
                        // kept one when the kept one isn't exact and either the kept one is below
                        // preference and the new one is higher, or the new one is at or above
                        // preference and closer. Example with preference 3: kept 2 (score -1)
                        // yields to 5 (score 2); kept 5 (score 2) yields to 3 (score 0); kept 3 is
                        // never replaced.
                        int newScore = psItem.ServiceLevel - preferredServiceLevel;
                        message.AppendFormat(" oldscore {0} newscore {1}", oldScore, newScore);
                        if (oldScore != 0 &&
                            ((oldScore < 0 && newScore > oldScore) ||
                              (newScore >= 0 && newScore < oldScore)))
                        {
                            for (int j = 0; j < psList.Count; ++j)
                            {
                                if (psList.Item(j).ProductID == psItem.ProductID)
                                {
                                    message.AppendFormat(" replacing {0} to {1} at {2}", psList.Item(j).ProductID, psList.Item(j).Destination, psList.Item(j).ServiceLevel);
                                    // Insert followed by Remove(j + 1) swaps the item in place, so
                                    // the product keeps the position of its first row.
                                    psList.Insert(j, psItem);
                                    psList.Remove(j + 1);
                                    ProductsToPsiMap[psItem.ProductID] = psItem;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        message.Append(" new item");
                        psList.Add(psItem);
                        ProductsToPsiMap[psItem.ProductID] = psItem;
                    }
                }
                else
                {
                    // Without a preferred level the first row per product wins and later rows are
                    // ignored.
                    if (!ProductsToPsiMap.ContainsKey(psItem.ProductID))
                    {
                        message.Append(" no preferred service level, adding to list");
                        psList.Add(psItem);
                        ProductsToPsiMap[psItem.ProductID] = psItem;
                    }
                }
                // One debug line per row records the decision taken for it.
                _log.LogDebug(message.ToString());
            }

            return psList;
        }

        private bool populateListWithUIname(out ProductSelectionList list, Hashtable ht,
                                            Hashtable spec, ArrayList rs)
        {
            // Builds items from creative rows: UIName and SpecFileName come from the lookup
            // tables, falling back to the product id; Enabled is the inverse of ishidden and
            // SortOrder comes from SortValue. An exception returns false with the items added so
            // far.
            list = new ProductSelectionList();

            try
            {
                ProductSelectionItem psItem = null;

                System.Collections.IEnumerator enumerator = rs.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    IRow r = enumerator.Current as IRow;
                    psItem = new ProductSelectionItem();
                    psItem.ProductID = (string)r["ProductIdentifier"];

                    if (ht.Contains(psItem.ProductID))
                    {
                        psItem.UIName = (string)ht[psItem.ProductID];
                    }
                    else
                    {
                        psItem.UIName = psItem.ProductID;
                    }

                    psItem.Enabled = !(bool)r["ishidden"];

                    if (spec.Contains(psItem.ProductID))
                    {
                        psItem.SpecFileName = (string)spec[psItem.ProductID];
                    }
                    else
                    {
                        psItem.SpecFileName = (string)r["ProductIdentifier"];
                    }

                    // SortValue is unboxed as int; any other type throws and ends the list with
                    // false.
                    psItem.SortOrder = (int)r["SortValue"];
                    list.Add(psItem);
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
                return false;
            }

            return true;
        }

        private bool checkComparisonOp(string comparisonStr)
        {
            // Accepts one comparison operator followed by an integer, with optional spaces, e.g.
            // "> 0", "<=-2" or " = 3 ". Anything else, such as "> 1.5" or "= abc", fails and the
            // caller leaves that condition out.
            if (comparisonStr == null)
            {
                return false;
            }

            return Regex.IsMatch(comparisonStr, @"^\s*(=|<>|!=|<=|>=|<|>)\s*-?\d+\s*$");
        }

        private static string FormatImageHoleCount(string imageHoleCount)
        {
            // Parses as an invariant-culture integer and writes it back, so " 02" becomes "2" and
            // "+3" becomes "3". Text that isn't an integer throws ArgumentException out of the
            // border queries.
            int count;
            if (!int.TryParse(imageHoleCount, NumberStyles.Integer, CultureInfo.InvariantCulture, out count))
            {
                throw new ArgumentException("Image hole count must be an integer.", "imageHoleCount");
            }

            return count.ToString(CultureInfo.InvariantCulture);
        }

        private object[] GetProductProperty(string productId, string destination, IRowCollection productPropertiesCollection)
        {
            // Searches the caller's already loaded collection in memory by product and/or
            // destination. No property name is filtered here, so the callers load only
            // PrinterSupportsProduct rows into it. Throws when both keys are empty; returns an
            // empty array for no match or a logged exception.
            if ((productId == null || productId.Length < 1) && (destination == null || destination.Length < 1))
            {
                throw new System.ArgumentException("At least one argument must not be null or an empty string.");
            }

            object[] objs = new object[] { };

            try
            {
                StringBuilder filter = new StringBuilder();
                if (productId != null && productId.Length > 0)
                {
                    addToFilterString(filter, string.Format("productIdentifier = '{0}'", EscapeFilterValue(productId)));
                }

                if (destination != null && destination.Length > 0)
                {
                    addToFilterString(filter, string.Format("destination = '{0}'", EscapeFilterValue(destination)));
                }

                IRow[] rows = productPropertiesCollection.FindRows(filter.ToString());
                if (rows.Length < 1)
                {
                    return objs;
                }

                ArrayList propVals = new ArrayList(rows.Length);

                foreach (IRow r in rows)
                {
                    propVals.Add(r["propertyValue"]);
                }

                // One value per matching row, in row order, so callers can tell none, one or
                // several apart.
                objs = (object[])propVals.ToArray(typeof(object));
            }
            catch (Exception ex)
            {
                _log.LogErr("ProductSupportMgr.GetProductProperty --> Caught an exception\n{0}", ex.Message);
            }

            return objs;
        }

        private bool DestinationSupportsCompatibleServiceLevel(IBOFactory factory, string destination, bool behindTheCounter)
        {
            // True when the destination has an enabled ServiceLevel row at a level the request can
            // use: above 1 behind the counter, any level above 0 for a lab destination otherwise,
            // exactly 1 for anything else. The collection is disposed on return but not if the
            // query throws.
            bool result = false;

            IRow[] serviceLevelRows = null;
            IRowCollection serviceLevelCollection =
                (IRowCollection)factory.GetBO("ServiceLevelCollection", true);
            StringBuilder filter = new StringBuilder();
            filter.Append("Destination='");
            filter.Append(EscapeFilterValue(destination));
            if (behindTheCounter)
            {
                filter.Append("' AND ServiceLevel>1 AND IsEnabled=1");
            }
            else if (!behindTheCounter && DestinationMgr.IsLabDestination(destination))
            {
                filter.Append("' AND ServiceLevel>0 AND IsEnabled=1");
            }
            else
            {
                filter.Append("' AND ServiceLevel=1 AND IsEnabled=1");
            }
            serviceLevelRows = serviceLevelCollection.GetRows(true, filter.ToString());

            if (serviceLevelRows != null && serviceLevelRows.Length > 0)
            {
                result = true;
            }

            if (serviceLevelCollection != null && !serviceLevelCollection.Disposed)
            {
                serviceLevelCollection.Dispose();
            }

            return result;
        }

        public string[] GetProducts(string[] fieldNames, object[] fieldValues, bool matchAllFields, string[] categoryNames)
        {
            // Reduces GetAllProducts to its distinct product ids, returning an empty array rather
            // than null.
            ProductSelectionList allProducts = GetAllProducts(fieldNames, fieldValues, matchAllFields, categoryNames);
            string[] uniqueIds = allProducts == null ? null : allProducts.getUniqueProductIDs();
            if (uniqueIds == null)
            {
                uniqueIds = new string[0];
            }
            return uniqueIds;
        }

        public ProductSelectionList GetAllProducts(string[] fieldNames, object[] fieldValues, bool matchAllFields, string[] categoryNames)
        {
            // Require that the number of field names equals the number of field values.
            if (fieldNames.Length != fieldValues.Length)
            {
                throw new System.InvalidOperationException("The names and values do not have the same number of elements.");
            }

            // Create the BO factory.
            IBOFactory boFactory = new BOFactory();

            // Get arrays of select fields and the aliases for the requested fields.
            ArrayList selectFields = new ArrayList();
            selectFields.Add("ProductDestination.ProductId");
            selectFields.Add("ProductDestination.Destination");
            ArrayList fieldAliases = new ArrayList();
            fieldAliases.Add("ProductId");
            fieldAliases.Add("Destination");
            // filterBtc turns on when an IsBTCEnabled field has a non-zero value;
            // filterBehindTheCounter starts on and turns off only when an isenabled field is 0.
            // They choose which capability sizes count for Destination fields below. Both values
            // are unboxed as int, so they must be boxed ints.
            bool filterBtc = false;
            bool filterBehindTheCounter = true;

            for (int i = 0; i < fieldNames.Length; ++i)
            {
                string fieldAlias = fieldNames[i];
                // Requested fields are selected from ProductDestination under their own names,
                // each once, next to ProductId and Destination.
                if (!fieldAliases.Contains(fieldAlias))
                {
                    fieldAliases.Add(fieldAlias);
                    selectFields.Add("ProductDestination." + fieldAlias);
                }
                if ("isbtcenabled".Equals(fieldAlias.ToLower()) && 
                    fieldValues[i] != null)
                {
                    filterBtc = 0 != (int)fieldValues[i];
                }

                if ("isenabled".Equals(fieldAlias.ToLower()) && 
                    fieldValues[i] != null)
                {
                    filterBehindTheCounter = 0 != (int)fieldValues[i];
                }
            }
            // Page sizes are always selected for the size limit applied at the end.
            fieldAliases.Add("PageWidth");
            selectFields.Add("ProductInfo.PageWidth");
            fieldAliases.Add("PageHeight");
            selectFields.Add("ProductInfo.PageHeight");

            // Convert the ArrayLists to arrays.
            string[] arrSelectFields = (string[])selectFields.ToArray(typeof(string));
            string[] arrFieldAliases = (string[])fieldAliases.ToArray(typeof(string));

            // Define which fields to use to perfom the join.
            string[] arrJoinFilters = { "ProductDestination.ProductId = ProductInfo.ProductIdentifier" };

            // Identify the which tables to combine.
            string[] vNameSpace = { "ProductDestination", "ProductInfo" };

            // Do the join.
            IRowCollectionBase collection = null;
            try
            {
                // A failed join leaves collection null; the method then still returns an empty
                // list.
                collection =
                        boFactory.BOJoin(JoinType.OuterJoin,
                        vNameSpace,
                        "Join",
                        arrSelectFields,
                        arrFieldAliases,
                        arrJoinFilters,
                        null,
                        null);
            }
            catch (Exception e)
            {
                _log.LogWarn("GetAllProducts --> Exception doing the ProductInfo / ProductDestination join.\n{0}", e.ToString());
            }

            // Get a list of all the possible products in the categories passed in, if any.
            StringBuilder categoryFilter = new StringBuilder();
            try
            {
                string prodIDs = null;
                // Category names become a ProductID filter via the cross-reference table; when no
                // product is in those categories, null is returned after both collections are
                // disposed.
                if (categoryNames != null && categoryNames.Length > 0)
                {
                    IRowCollection categoryCollection = (IRowCollection)boFactory.GetBO("CategoryToProductXrefCollection");
                    prodIDs = categoryCollection.BuildFilterFromList("CategoryName", categoryNames);
                    categoryCollection.GetRows(true, prodIDs);
                    prodIDs = categoryCollection.BuildFilterFromCollection("ProductID", "ProductIdentifier");

                    // If the category list is empty, return an empty result list.
                    if (prodIDs == null || prodIDs == "")
                    {
                        _log.LogInfo("GetProducts: No products implement the specified categories.");
                        if (collection != null && !collection.Disposed)
                        {
                            collection.Dispose();
                        }
                        if (categoryCollection != null && !categoryCollection.Disposed)
                        {
                            categoryCollection.Dispose();
                        }
                        return null;
                    }
                    // If there is anything to filter on, get the rows and do the filtering.
                    categoryCollection.Dispose();

                    categoryFilter.Append("( ");
                    categoryFilter.Append(prodIDs);
                    categoryFilter.Append(") ");
                }
            }
            catch (Exception e)
            {
                // A failure here leaves the category group out, so the query runs without category
                // restriction.
                e.ToString();
            }

            // Create a filter that will return any media size that will work with this category.
            double maxWidth = 0;
            double maxHeight = 0;
            double tempWidth = 0.0, tempHeight = 0.0;
            for (int i = 0; i < fieldNames.Length; ++i)
            {
                // Conditions are joined with AND when matchAllFields is true and OR otherwise, and
                // the same joiner follows the category group. Example: {isenabled=1,
                // Destination="K1"} with matchAllFields gives (isenabled=1) AND
                // (Destination='K1'); strings are quoted and escaped, other values written with
                // ToString.
                if (0 < categoryFilter.Length)
                {
                    if (matchAllFields)
                    {
                        categoryFilter.Append(" AND ");
                    }
                    else
                    {
                        categoryFilter.Append(" OR ");
                    }
                }

                string valuePart = "";
                if ((fieldValues[i] is System.String))
                {
                    valuePart = string.Format("'{0}'", EscapeFilterValue(fieldValues[i].ToString()));
                }
                else
                {
                    valuePart = string.Format("{0}", fieldValues[i].ToString());
                }
                categoryFilter.AppendFormat("({0}={1})", fieldNames[i], valuePart);

                // Each Destination field raises the limit to the largest width and largest height
                // reported for it, behind the counter and/or at the front as the two flags say.
                // Width and height are maximized separately, so the limit may pair one
                // destination's width with another's height.
                if ("destination".Equals(fieldNames[i].ToLower()))
                {
                    if (filterBtc)
                    {
                        _log.LogInfo("GetAllProducts -> '{0}' BTC.", fieldValues[i].ToString());
                        if (DestinationMgr.DestinationMaxCapabilites(fieldValues[i].ToString(), out tempWidth, out tempHeight, true))
                        {
                            maxWidth = Math.Max(maxWidth, tempWidth);
                            maxHeight = Math.Max(maxHeight, tempHeight);
                        }
                    }

                    if (filterBehindTheCounter)
                    {
                        _log.LogInfo("GetAllProducts -> '{0}' front of counter.", fieldValues[i].ToString());
                        if (DestinationMgr.DestinationMaxCapabilites(fieldValues[i].ToString(), out tempWidth, out tempHeight, false))
                        {
                            maxWidth = Math.Max(maxWidth, tempWidth);
                            maxHeight = Math.Max(maxHeight, tempHeight);
                        }
                    }
                }
            }

            // Create the list of products that meet the search criteria.
            ProductSelectionList productList = new ProductSelectionList();
            if (0 < maxWidth && 0 < maxHeight)
            {
                // The limit compares PageWidth and PageHeight directly, without rotation or
                // tolerance.
                categoryFilter.AppendFormat(" AND (PageWidth <= '{0}') AND (PageHeight <= '{1}')", maxWidth, maxHeight);
                if (collection != null)
                {
                    IRow[] rows = collection.GetRows(true, categoryFilter.ToString());
                    foreach (IRow r in rows)
                    {
                        ProductSelectionItem item = new ProductSelectionItem();
                        item.ProductID = (string)r["ProductId"];
                        item.Destination = (string)r["Destination"];
                        // Enable flags are copied only when those fields were selected, i.e.
                        // requested by the caller.
                        if (r.ContainsField("isenabled"))
                        {
                            item.Enabled = (bool)r["isenabled"];
                        }
                        if (r.ContainsField("IsBTCEnabled"))
                        {
                            item.IsBtcEnabled = (bool)r["IsBTCEnabled"];
                        }
                        productList.Add(item);
                    }
                }
            }

            // If the collection has been created, dispose of it.
            if (collection != null && !collection.Disposed)
            {
                collection.Dispose();
            }

            // Return the list of products.
            return productList;
        }

        public ArrayList getCreativeCategories()
        {
            // Holiday is not merged into Winter Holiday.
            return getCreativeCategories(false);
        }

        public ArrayList getCreativeCategories(bool combinedWinterHoliday)
        {
            // Query for the command line categories to filter out.  Any categories that have
            // been assigned to a group with the name of "BORDER" will be in the command
            // line categories.  All other categories will be from the product categories.
            IBOFactory iBoFactory = new BOFactory();
            // The filter built from the BORDER group rows is combined with IsEnabled='1' for the
            // category query; with no BORDER rows only the enabled condition remains.
            IRowCollection collection = (IRowCollection)iBoFactory.GetBO("CategoryGroupXRefCollection");
            IRow[] rows = collection.GetRows(true, " groupname='BORDER' ");
            string boStr = collection.BuildFilterFromCollection("CategoryName", "categoryname");
            collection.Dispose();

            // Query for the categories that are enabled.  Filter any categories that have
            // been assigned to the command line categories.
            collection = (IRowCollection)iBoFactory.GetBO("CategoryCollection");
            if (boStr.Length > 0)
            {
                boStr += " AND (IsEnabled='1')";
            }
            else
            {
                boStr = "IsEnabled='1'";
            }

            // Rows come back in sortvalue order, and the list keeps it.
            rows = collection.GetRows(true, boStr, "sortvalue ASC");

            ArrayList categories = new ArrayList();
            foreach (IRow r in rows)
            {
                string categoryName = (string)r["CategoryName"];
                // Each name is added once; with combinedWinterHoliday set, "Holiday" is never
                // added.
                if (!categories.Contains(categoryName))
                {
                    // category not already in the array list
                    if (!combinedWinterHoliday || !categoryName.Equals("Holiday"))
                    {
                        // Holiday category is combined with Winter Holiday
                        categories.Add(categoryName);
                    }
                }
            }
            if (collection != null && !collection.Disposed)
            {
                collection.Dispose();
            }
            return categories;
        }

        public string getCreativeCategoryName(string categoryName)
        {
            // Falls back to the given name unless exactly one category row matches and its UIName
            // is not null.
            string uiName = categoryName;

            // Query for the category with the given name.
            IBOFactory iBoFactory = new BOFactory();
            IRowCollection collection = (IRowCollection)iBoFactory.GetBO("CategoryCollection");
            IRow[] rows = collection.GetRows(true, "CategoryName='" + EscapeFilterValue(categoryName) + "' ");
            if (rows.Length == 1)
            {
                string tempName = (string)rows[0]["UIName"];
                if (tempName != null)
                {
                    uiName = tempName;
                }
            }
            if (collection != null && !collection.Disposed)
            {
                collection.Dispose();
            }

            return uiName;
        }

        public ProductSelectionItem GetBorderInfo(string productidentifier)
        {
            // Reads spec file, enabled flag and UI name from the first ProductInfo row. When the
            // query finds no row, indexing throws, the error is logged and the returned item
            // carries only ProductID; null comes back only when the failure happens before the
            // item is created.
            ProductSelectionItem productSelectionItem = null;
            IRowCollection productProductInfoCollection = null;

            try
            {
                IBOFactory iBoFactory = new BOFactory();

                productProductInfoCollection = (IRowCollection)iBoFactory.GetBO("ProductInfoCollection");

                IRow[] rows = productProductInfoCollection.GetRows(true, "[productidentifier]='" + EscapeFilterValue(productidentifier) + "'");
                productSelectionItem = new ProductSelectionItem();
                productSelectionItem.ProductID = productidentifier;
                productSelectionItem.SpecFileName = (string)rows[0]["specfilename"];
                productSelectionItem.Enabled = (bool)rows[0]["isenabled"];
                productSelectionItem.UIName = (string)rows[0]["uiname"];
            }
            catch (Exception ex)
            {
                _log.LogErr("GetBorderInfo({0}): {1}", productidentifier, ex.ToString());
            }
            finally
            {
                if (productProductInfoCollection != null && !productProductInfoCollection.Disposed)
                {
                    productProductInfoCollection.Dispose();
                }
            }

            return productSelectionItem;
        }

        private void GetProductAspectRatio(string productId, out double aspectRatio)
        {
            // Cached ratio first. Otherwise the short-to-long ratio of MainHoleWidth and
            // MainHoleHeight from the single ProductInfo record, overridden by the
            // RepresentedMainHoleWidth and RepresentedMainHoleHeight properties when they give a
            // positive ratio. Example: main hole 4 x 6 gives 0.667; represented 5 x 7 replaces it
            // with 0.714. Only a positive ratio is cached.
            aspectRatio = 0;

            if (this.productAspectRatios.Contains(productId))
            {
                aspectRatio = (double)this.productAspectRatios[productId];
                return;
            }

            IBOFactory iBoFactory = new BOFactory();
            IRowCollection productInfoColl = (IRowCollection)iBoFactory.GetBO("ProductInfoCollection", true);
            IRow[] productRows = productInfoColl.GetRows(true, "ProductIdentifier = '" + EscapeFilterValue(productId) + "' ");
            // Zero or several records leave the ratio 0 at this stage.
            if (productRows.Length == 1)
            {
                if (!getAspectRatio((double)productRows[0]["MainHoleWidth"], (double)productRows[0]["MainHoleHeight"], out aspectRatio))
                {
                    _log.LogErr("GetProductAspectRatio: Error getting " + productId + " aspect ratio from ProductInfo table.");
                }
            }
            else
            {
                _log.LogErr("GetProductAspectRatio: Could not get product aspect ratio from ProductInfo table.  Found " +
                    productRows.Length + " product records.");
            }
            productInfoColl.Dispose();

            // See if the product has a represented main hole aspect ratio property.  If it does, use that aspect
            // ratio instead.
            IRowCollection productPropertyColl = (IRowCollection)iBoFactory.GetBO("ProductPropertyCollection", true);
            // All of the product's properties are loaded; FindRows then picks the two represented
            // sizes among them, each used only if it appears exactly once.
            productRows = productPropertyColl.GetRows(true, "ProductIdentifier = '" + EscapeFilterValue(productId) + "' ");

            if (productRows.Length > 0)
            {
                double width = 0.0;
                double height = 0.0;
                double ratio = 0.0;

                productRows = productPropertyColl.FindRows("PropertyName = 'RepresentedMainHoleWidth'");
                if (productRows.Length == 1)
                {
                    try
                    {
                        width = Convert.ToDouble((string)productRows[0]["PropertyValue"]);
                    }
                    catch (InvalidCastException e)
                    {
                        _log.LogErr("Exception getting ProductProperty values for product aspect ratio for border selection. " + e.ToString());
                    }
                }
                productRows = productPropertyColl.FindRows("PropertyName = 'RepresentedMainHoleHeight'");
                if (productRows.Length == 1)
                {
                    try
                    {
                        height = Convert.ToDouble((string)productRows[0]["PropertyValue"]);
                    }
                    catch (InvalidCastException e)
                    {
                        _log.LogErr("Exception getting ProductProperty values for product aspect ratio for border selection. " + e.ToString());
                    }
                }
                if (!getAspectRatio(width, height, out ratio))
                {
                    _log.LogErr("GetProductAspectRatio: Error getting " + productId + " aspect ratio from ProductProperty table.");
                }
                // A missing represented size leaves 0, getAspectRatio then yields 0, and the
                // ProductInfo ratio stands. Example: represented width 0 and height 7 give 0 / 7 =
                // 0.
                if (ratio > 0)
                {
                    aspectRatio = ratio;
                }
            }
            productPropertyColl.Dispose();

            if (aspectRatio > 0)
            {
                this.productAspectRatios[productId] = aspectRatio;
            }
        }

        private string BorderProductAspectRatioFilter(string product)
        {
            // Turns the product's ratio into a condition accepting creatives whose
            // PageWidth/PageHeight or PageHeight/PageWidth lies within the tolerance of it; AND
            // binds tighter than OR, so the group reads as either orientation in range. Example:
            // ratio 0.667 accepts quotients 0.661 to 0.673, so a 4 x 6 creative matches by its 4/6
            // quotient. A null or empty product adds no condition.
            string productAspectRatioConstraint = "";
            if (product != null && !product.Equals(""))
            {
                double ratio;
                GetProductAspectRatio(product, out ratio);

                // When no ratio was found it is 0, and the band becomes -0.006 to 0.006.
                double minRatio = ratio - _ProdSizeTolerance;
                double maxRatio = ratio + _ProdSizeTolerance;

                productAspectRatioConstraint = " AND (PageWidth > 0) AND (PageHeight > 0)";
                // ISNULL(NULLIF(x, 0), 1) turns a zero divisor into 1 inside the quotient.
                productAspectRatioConstraint = productAspectRatioConstraint + " AND ( (ABS(PageWidth / ISNULL(NULLIF(PageHeight, 0), 1)) >= " + minRatio.ToString() +
                    ") AND (ABS(PageWidth / ISNULL(NULLIF(PageHeight, 0), 1)) <= " + maxRatio.ToString() + ") OR ";
                productAspectRatioConstraint = productAspectRatioConstraint + "(ABS(PageHeight / ISNULL(NULLIF(PageWidth, 0), 1)) >= " + minRatio.ToString() +
                    ") AND (ABS(PageHeight / ISNULL(NULLIF(PageWidth, 0), 1)) <= " + maxRatio.ToString() + ") )";
            }
            return productAspectRatioConstraint;
        }

        public ProductSelectionList GetBorderProductsFor(string product, string category, string language)
        {
            // No usage filter, no usage UI name and one image hole.
            return GetBorderProductsFor(product, category, language, null);
        }

        public ProductSelectionList GetBorderProductsFor(string product, string category, string language, string prodUsage)
        {
            // No usage UI name, which selects rows whose UsageUIName is null.
            return GetBorderProductsFor(product, category, language, prodUsage, null);
        }

        public ProductSelectionList GetBorderProductsFor(string product, string category, string language, string prodUsage, string usageName)
        {
            // The image hole count defaults to "1".
            return GetBorderProductsFor(product, category, language, prodUsage, usageName, "1");
        }

        public ProductSelectionList GetBorderProductsFor(string product, string category, string language, string prodUsage, string usageName, string imageHoleCount)
        {
            // Builds one filter over CreativeCollection: ProductFamily 28, not hidden, language
            // 'all' or the given one, the product's aspect ratio band, category, usage list, image
            // hole count and usage UI name (null when none is given). Rows come back by SortValue,
            // and those needing fonts unsupported for the language are dropped. Returns null when
            // nothing survives or the collection can't be opened.
            string productCategoryConstraint = "(ProductFamily = 28) AND (IsHidden = 0)";

            if (language != null && !language.Equals(""))
            {
                productCategoryConstraint = productCategoryConstraint + " AND ((Language = 'all') OR (Language = '" + EscapeFilterValue(language) + "'))";
            }

            productCategoryConstraint = productCategoryConstraint + BorderProductAspectRatioFilter(product);

            if (category != null && !category.Equals(""))
            {
                // special case for Creative Greeting Cards Winter Holiday category
                if (prodUsage != null && prodUsage.Equals("Greeting Cards") && category.Equals("Winter Holiday"))
                {
                    // For Greeting Cards, a Winter Holiday request also accepts rows in the
                    // Holiday category.
                    productCategoryConstraint = productCategoryConstraint + " AND ((CategoryName = '" + EscapeFilterValue(category) +
                        "') OR (CategoryName = 'Holiday'))";
                }
                else
                {
                    productCategoryConstraint = productCategoryConstraint + " AND (CategoryName = '" + EscapeFilterValue(category) + "')";
                }
            }

            if (prodUsage != null && !prodUsage.Equals(""))
            {
                // prodUsage may be comma separated; each entry becomes an OR alternative through
                // BuildFilterORString.
                productCategoryConstraint = productCategoryConstraint +
                    " AND (" + BuildFilterORString("ProductUsage", prodUsage) + ")";
            }

            if (imageHoleCount != null && !imageHoleCount.Equals(""))
            {
                // FormatImageHoleCount throws for non-integer text, and nothing here catches it,
                // so the caller receives the ArgumentException.
                productCategoryConstraint = productCategoryConstraint + " AND (ImageHoleCount = " + FormatImageHoleCount(imageHoleCount) + ")";
            }

            if (usageName != null && !usageName.Equals(""))
            {
                productCategoryConstraint = productCategoryConstraint + " AND (UsageUIName = '" + EscapeFilterValue(usageName) + "')";
            }
            else
            {
                productCategoryConstraint = productCategoryConstraint + " AND (UsageUIName is null)";
            }

            IBOFactory iBoFactory = new BOFactory();
            IRowCollectionBase productInfoColl = null;

            try
            {
                productInfoColl = (IRowCollectionBase)iBoFactory.GetBO("CreativeCollection", true);
            }
            catch (Exception e)
            {
                _log.LogErr("Exception using new CreativeCollection BO ' : Ex:{0}", e.ToString());
            }

            if (productInfoColl == null)
            {
                return null;
            }

            IRow[] rows = productInfoColl.GetRows(false, productCategoryConstraint, "SortValue");

            Hashtable uiNames = new Hashtable();
            Hashtable specs = new Hashtable();
            ArrayList productInfoRows = new ArrayList();
            foreach (IRow r in rows)
            {
                if (!ProductFontInformation.ProductUsesUnsupportedFonts(r, language))
                {
                    productInfoRows.Add(r);
                    // Lookup tables keyed by ProductIdentifier feed populateListWithUIname; a
                    // later row with the same id overwrites the earlier name and spec.
                    uiNames[r["ProductIdentifier"]] = r["uiname"];
                    specs[r["ProductIdentifier"]] = r["SpecFileName"];
                }
            }

            if (productInfoRows.Count <= 0)
            {
                _log.LogDebug("GetBorderProductsFor(): Log no creatives with products aspect ratio found. None returned. " +
                    "product {0} filter {1}", product, productCategoryConstraint);
                if (productInfoColl != null && !productInfoColl.Disposed)
                {
                    productInfoColl.Dispose();
                }
                return null;
            }

            ProductSelectionList productSelectionList;
            // A failed build is only logged; the partly filled list is still returned.
            if (!populateListWithUIname(out productSelectionList, uiNames, specs, productInfoRows))
            {
                _log.LogErr("Error populating creatives uiname.");
            }

            if (productInfoColl != null && !productInfoColl.Disposed)
            {
                productInfoColl.Dispose();
            }

            return productSelectionList;
        }

        public ArrayList GetCategoriesOfBorderProductsFor(string product)
        {
            // Distinct category names of visible family-28 creatives whose aspect ratio matches
            // the product, in SortValue order of first appearance. A null product gives an empty
            // list, a null collection gives null, and errors are logged with whatever was gathered
            // returned.
            ArrayList categories = new ArrayList();
            if (product == null)
            {
                return categories;
            }

            try
            {
                string productCategoryConstraint = "(ProductFamily = 28) AND (IsHidden = 0)";
                // An empty product adds no ratio condition, so every visible family-28 creative
                // counts.
                productCategoryConstraint = productCategoryConstraint + BorderProductAspectRatioFilter(product);

                IBOFactory iBoFactory = new BOFactory();
                IRowCollectionBase productInfoColl = null;

                try
                {
                    productInfoColl = (IRowCollectionBase)iBoFactory.GetBO("CreativeCollection", true);
                    if (productInfoColl == null)
                    {
                        return null;
                    }
                    IRow[] rows = productInfoColl.GetRows(false, productCategoryConstraint, "SortValue");
                    foreach (IRow r in rows)
                    {
                        if (categories != null)
                        {
                            if (!categories.Contains(r["CategoryName"]))
                            {
                                categories.Add(r["CategoryName"]);
                            }
                        }
                    }
                    if (productInfoColl != null && !productInfoColl.Disposed)
                    {
                        productInfoColl.Dispose();
                    }
                }
                catch (Exception e)
                {
                    _log.LogErr("Exception using new CreativeCollection BO ' : Ex:{0}", e.ToString());
                    if (productInfoColl != null && !productInfoColl.Disposed)
                    {
                        productInfoColl.Dispose();
                    }
                    return categories;
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception getting categories for specific products ' : Ex:{0}", e.ToString());
                return categories;
            }

            return categories;
        }

        public ArrayList GetBorderSetsFor(string product, string category, string language, string prodUsage, string usageName, string imageHoleCount)
        {
            // Same filter as GetBorderProductsFor, but rows are ordered by
            // VirtualProductIdentifier then SortValue and grouped: each run of consecutive rows
            // sharing a VirtualProductIdentifier becomes one ProductSelectionList. Example: rows
            // V1/a, V1/b, V2/c give two sets, {a, b} and {c}. A whole set is dropped if any member
            // uses fonts unsupported for the language; the result is an ArrayList of sets, or null
            // when none remain.
            string productCategoryConstraint = "(ProductFamily = 28) AND (IsHidden = 0)";

            if (language != null && !language.Equals(""))
            {
                productCategoryConstraint = productCategoryConstraint + " AND ((Language = 'all') OR (Language = '" + EscapeFilterValue(language) + "'))";
            }

            productCategoryConstraint = productCategoryConstraint + BorderProductAspectRatioFilter(product);

            if (category != null && !category.Equals(""))
            {
                // special case for Creative Greeting Cards Winter Holiday category
                if (prodUsage != null && prodUsage.Equals("Greeting Cards") && category.Equals("Winter Holiday"))
                {
                    productCategoryConstraint = productCategoryConstraint + " AND ((CategoryName = '" + EscapeFilterValue(category) +
                        "') OR (CategoryName = 'Holiday'))";
                }
                else
                {
                    productCategoryConstraint = productCategoryConstraint + " AND (CategoryName = '" + EscapeFilterValue(category) + "')";
                }
            }

            if (prodUsage != null && !prodUsage.Equals(""))
            {
                productCategoryConstraint = productCategoryConstraint +
                    " AND (" + BuildFilterORString("ProductUsage", prodUsage) + ")";
            }

            if (imageHoleCount != null && !imageHoleCount.Equals(""))
            {
                productCategoryConstraint = productCategoryConstraint + " AND (ImageHoleCount = " + FormatImageHoleCount(imageHoleCount) + ")";
            }

            if (usageName != null && !usageName.Equals(""))
            {
                productCategoryConstraint = productCategoryConstraint + " AND (UsageUIName = '" + EscapeFilterValue(usageName) + "')";
            }
            else
            {
                productCategoryConstraint = productCategoryConstraint + " AND (UsageUIName is null)";
            }

            IBOFactory iBoFactory = new BOFactory();
            IRowCollectionBase productInfoColl = null;

            try
            {
                productInfoColl = (IRowCollectionBase)iBoFactory.GetBO("CreativeCollection", true);
            }
            catch (Exception e)
            {
                _log.LogErr("Exception using new CreativeCollection BO ' : Ex:{0}", e.ToString());
            }

            if (productInfoColl == null)
            {
                return null;
            }

            IRow[] rows = productInfoColl.GetRows(true, productCategoryConstraint, "VirtualProductIdentifier, SortValue");

            ArrayList productsInSet = new ArrayList();

            Hashtable uiNames = new Hashtable();
            Hashtable specs = new Hashtable();

            ArrayList productInfoRows = new ArrayList();

            bool haveEntry = false;

            string currentProductId = null;

            bool noRestrictions;
            ProductSelectionList productSelectionSet;
            foreach (IRow r in rows)
            {
                // A change of VirtualProductIdentifier closes the set gathered so far; this row
                // then starts the next one.
                if (haveEntry && !currentProductId.Equals((string)r["VirtualProductIdentifier"]))
                {
                    // only create an item in the list if none of the products require unsupported fonts
                    noRestrictions = true;
                    foreach (IRow o in productInfoRows)
                    {
                        if (ProductFontInformation.ProductUsesUnsupportedFonts(o, language))
                        {
                            noRestrictions = false;
                            break;
                        }
                    }
                    if (noRestrictions)
                    {
                        if (!populateListWithUIname(out productSelectionSet, uiNames, specs, productInfoRows))
                        {
                            _log.LogErr("Error populating creatives uiname.");
                        }

                        productsInSet.Add(productSelectionSet);
                    }

                    // Fresh tables and row list for the next set, so names and specs never leak
                    // between sets.
                    uiNames = new Hashtable();
                    specs = new Hashtable();

                    productInfoRows = new ArrayList();

                    haveEntry = false;
                    currentProductId = null;
                }

                int sort = (int)r["SortValue"];

                productInfoRows.Add(r);

                uiNames[r["ProductIdentifier"]] = r["uiname"];
                specs[r["ProductIdentifier"]] = r["SpecFileName"];

                haveEntry = true;
                currentProductId = (string)r["VirtualProductIdentifier"];
            }
            // The last set has no following row to close it, so it is handled after the loop.
            if (haveEntry)
            {
                noRestrictions = true;
                foreach (IRow o in productInfoRows)
                {
                    if (ProductFontInformation.ProductUsesUnsupportedFonts(o, language))
                    {
                        noRestrictions = false;
                        break;
                    }
                }
                if (noRestrictions)
                {
                    if (!populateListWithUIname(out productSelectionSet, uiNames, specs, productInfoRows))
                    {
                        _log.LogErr("Error populating creatives uiname.");
                    }

                    productsInSet.Add(productSelectionSet);
                }
            }

            if (productInfoColl != null && !productInfoColl.Disposed)
            {
                productInfoColl.Dispose();
            }

            if (productsInSet.Count <= 0)
            {
                _log.LogInfo("GetBorderSetsFor(): Log no creatives with products aspect ratio found. None returned. " +
                    "product {0} filter {1}", product, productCategoryConstraint);
                return null;
            }

            return productsInSet;
        }

        private static bool getAspectRatio(double w, double h, out double ratio)
        {
            // Divides the shorter side by the longer one, so the ratio is at most 1 whichever way
            // round the sizes come: 4 x 6 and 6 x 4 both give 0.667. Zero sizes leave 0, and the
            // method returns true in every case.
            bool haveAspectRatio = false;
            ratio = 0;
            if (w > h)
            {
                if (w != 0)
                {
                    ratio = h / w;
                }
                haveAspectRatio = true;
            }
            else
            {
                if (h != 0)
                {
                    ratio = w / h;
                }
                haveAspectRatio = true;
            }

            return haveAspectRatio;
        }


        #endregion

        #region diagnostic info and tools

        private void printList(ProductSelectionList psl)
        {
            // Writes each product id to the console.
            foreach (ProductSelectionItem psi in psl)
            {
                Console.WriteLine("ProductID : " + psi.ProductID);
            }
        }

        private static string print(string[] array)
        {
            // Echoes the items to the console separated by spaces and returns "Array= " followed
            // by each item padded with a space on both sides.
            StringBuilder sb = new StringBuilder("Array= ");
            for (int i = 0; i < array.Length; i++)
            {
                Console.Write(array[i] + "{0}", i < array.Length - 1 ? " " : "");
                sb.Append(" " + array[i] + " ");
            }
            Console.WriteLine();
            return sb.ToString();
        }

        private static string print(Hashtable t)
        {
            // Echoes each key/value pair to the console and returns them joined by tabs.
            IDictionaryEnumerator iDE = t.GetEnumerator();
            StringBuilder sb = new StringBuilder();
            while (iDE.MoveNext())
            {
                Console.WriteLine("--> PropertyName='" + iDE.Key + "' AND PropertyValue='" + iDE.Value + "')");
                sb.Append("--> PropertyName='" + iDE.Key + "' AND PropertyValue='" + iDE.Value + "')\t");
            }

            return sb.ToString();
        }

        public void printGetProductsParameters(string[] categoryNames, string productUsage,
                                              string imageHoleCountComparison,
                                              string imageCountComparison, int productFamily, string[] destinations, Hashtable destinationProperties, string[] productIds)
        {
            // Logs categories, destinations, destination properties and product ids only; the
            // print helpers also echo them to the console.
            _log.LogDebug("ProductSupportMgr.GetProducts parameters are : "
                        + "Categories="
                        + (categoryNames != null ? ProductSupportMgr.print(categoryNames) : " ")
                        + (destinations != null ? ProductSupportMgr.print(destinations) : " ")
                        + (destinationProperties != null ? ProductSupportMgr.print(destinationProperties) : " ")
                        + (productIds != null ? ProductSupportMgr.print(productIds) : " "));
        }

        public void SetDestinationMgr(IDestinationMgr mgr)
        {
            // Replaces the manager the DestinationMgr property returns; every later destination
            // lookup on this instance uses it.
            this.mDestinationMgr = mgr;
        }

        public void ResetCachedMembers()
        {
            // Only the thermal media type list is cleared; the page size and aspect ratio caches
            // stay.
            this.mThermalMediaTypes = null;
        }

        private string BuildFilterFromRows(IRow[] rows, string keyname, string fieldname)
        {
            // Example: rows whose fieldname values are A and B give key='A' OR key='B'; no rows
            // give an empty string.
            StringBuilder filter = new StringBuilder();
            foreach (IRow row in rows)
            {
                string val = (string) row[fieldname];
                filter.Append(keyname + "='" + EscapeFilterValue(val) + "' OR ");
            }
            if (rows.Length > 0)
            {
                filter.Remove(filter.Length - 4, 4);//Take out the last "OR "
                return filter.ToString();
            }

            return "";
        }

        private string BuildFilterORString(string keyname, string fields)
        {
            // Splits on commas without trimming, so "Cards, Books" gives (k='Cards') OR (k='
            // Books'). A null key or list gives an empty string.
            StringBuilder filter = new StringBuilder();
            if (keyname == null || fields == null)
            {
                return "";
            }

            string[] values = fields.Split(',');

            for (int i = 0; i < values.Length; ++i)
            {
                filter.Append("(" + keyname + "='" + EscapeFilterValue(values[i]) + "') OR ");
            }


            // The last " OR " is four characters, so this leaves only the alternatives.
            filter.Remove(filter.Length - 4, 4);//Take out the last "OR "

            return filter.ToString();
        }

        public static bool BorderCheckCategory(string _CategoryName)
        {
            // True when a category with this name exists. With a null or empty name no query runs,
            // rows stays null, and the method reports true.
            bool Found = false;
            IRow[] rows = null;
            IRowCollection collection = null;
            IBOFactory memphisFactory = new BOFactory();
            if (_CategoryName != null && !_CategoryName.Equals(""))
            {
                collection = (IRowCollection)memphisFactory.GetBO("CategoryCollection");
                rows = collection.GetRows(true, "CategoryName='" + EscapeFilterValue(_CategoryName) + "'");
            }

            if (rows != null && rows.Length < 1)
            {
                Found = false;
            }
            else
            {
                Found = true;
            }

            if (collection != null && !collection.Disposed)
            {
                collection.Dispose();
            }

            return Found;
        }

        public static bool BorderAddCategory(string categoryName)
        {
            // Adds an enabled category with sort value 1 and links it to the BORDER group. Any
            // exception returns false, and rows already updated are not removed here.
            bool added = false;

            try
            {
                IBOFactory iBoFactory = new BOFactory();

                IRowCollection collection = (IRowCollection)iBoFactory.GetBO("CategoryCollection", true);
                IRow r1 = collection.AddRow();
                r1["CategoryName"] = categoryName;
                r1["IsVelnetoInstalled"] = true;
                r1["IsEnabled"] = true;
                r1["sortValue"] = 1;
                r1.Update();


                IRowCollection xrefcollection = (IRowCollection)iBoFactory.GetBO("CategoryGroupXrefCollection", true);
                IRow xreffield = xrefcollection.AddRow();
                xreffield["categoryname"] = categoryName;
                xreffield["groupname"] = "BORDER";

                r1.Update();
                xreffield.Update();
                added = true;
                if (collection != null && !collection.Disposed)
                {
                    collection.Dispose();
                }
                if (xrefcollection != null && !xrefcollection.Disposed)
                {
                    xrefcollection.Dispose();
                }
            }
            catch { }

            return added;
        }

        public static bool BorderCheckProductInfo(string _CreativeID)
        {
            // True when a ProductInfo row with this id and ProductFamily 28 exists; as in
            // BorderCheckCategory, a null or empty id skips the query and gives true.
            bool Found = false;
            int ProductFamily = 28;
            IRow[] rows = null;
            IRowCollection collection = null;
            IBOFactory memphisFactory = new BOFactory();
            if (_CreativeID != null && !_CreativeID.Equals(""))
            {
                collection = (IRowCollection)memphisFactory.GetBO("ProductInfoCollection");
                rows = collection.GetRows(true, "ProductIdentifier='" + EscapeFilterValue(_CreativeID) + "' AND ProductFamily=" + ProductFamily);
            }

            if (rows != null && rows.Length < 1)
            {

                Found = false;
            }
            else
            {
                Found = true;
            }

            if (collection != null && !collection.Disposed)
            {
                collection.Dispose();
            }

            return Found;
        }



        private static string ConvertLanguageToEnglishChar(string langString)
        {
            // Replaces each listed native-language name found anywhere in the string with the
            // English word the code pairs with it; other text passes unchanged, and a null
            // argument throws.
            string convString = langString;

            convString = convString.Replace("Español", "Spanish");
            convString = convString.Replace("Français", "French");
            convString = convString.Replace("Italiano", "Italian");
            convString = convString.Replace("Deutsch", "Dutch");
            convString = convString.Replace("Português", "Portugese");

            return convString;
        }

        #endregion diagnostic info and tools

        #region IBtcProducts Members

        public string[] GetBtcEnabledProductIds() {
            // Asks GetProducts for rows with IsBTCEnabled = 1, all fields matched and no category;
            // the boxed int 1 also turns on filterBtc in GetAllProducts.
            string[] fields = new string[] { "IsBTCEnabled" };
            return GetProducts(fields, new object[] { 1 }, true, null);
        }

        #endregion

        #region ISortedProducts Members

        /// <summary>
        /// This function is intended to replace all of the existing product functions that use destination,
        /// mediatype, or behindthecounter.  GetAllProducts is primarily used by productaccess.cs.
        /// </summary>
        /// <param name="categoryNames"></param>
        /// <param name="mediatype"></param>
        /// <param name="slot"></param>
        /// <returns></returns>
        public ProductSelectionList GetProductList(string[] categoryNames, eMediaType mediatype, int slot)
        {
            // Service level -1 skips the service-level check.
            return GetProductList(categoryNames, mediatype, slot, -1);
        }

        public ProductSelectionList GetProductList(string[] categoryNames, eMediaType mediatype, int slot, int serviceLevel)
        {
            _log.LogDebug("GetProductList(categoryNames={0}, mediatype={1}, slot={2}, serviceLevel={3})",
                (categoryNames == null ? "null" : String.Join(",", categoryNames)), mediatype, slot, serviceLevel);

            // Lists one item per product available at the enabled destinations of the media type,
            // optionally in the given categories, ordered by category sort value. Enable flags are
            // ORed across the product's destinations, and Destination comes from its first row.
            StringBuilder destinationsFilter = new StringBuilder();
            ProductSelectionList productList = new ProductSelectionList();

            string[] enabledDestinations = null;
            // With serviceLevel -1, the enabled destinations come for the whole media type (slot
            // -1) or for one slot. With a service level the slot is ignored, and a destination
            // stays only if GetFulfilledLocation finds a location for that level.
            if (serviceLevel == -1)
            {
                // bypass service level check
                if (slot == -1)
                    DestinationMgr.GetEnabledDestinationsForMediaType(mediatype, out enabledDestinations);
                else
                    DestinationMgr.GetEnabledDestinationsForMediaType(mediatype, slot, out enabledDestinations);
            }
            else
            {
                // check service level
                List<string> enabled = new List<string>();
                DestinationMgr.GetEnabledDestinationsForMediaType(mediatype, out enabledDestinations);
                for (int i = 0; enabledDestinations != null && i < enabledDestinations.Length; i++)
                {
                    if (DestinationMgr.GetFulfilledLocation(enabledDestinations[i], serviceLevel) != -1)
                        enabled.Add(enabledDestinations[i]);
                }
                enabledDestinations = enabled.ToArray();
            }

            // No destinations gives an empty list, never null.
            if (enabledDestinations == null)
            {
                return productList;
            }

            if (enabledDestinations.Length == 0)
            {
                return productList;
            }

            // When any of these destinations has RequiresIsVelnetoInstalled true, only products
            // whose first row has IsVelnetoInstalled true are listed.
            bool filterByProdInfoIsVelnetoInstall = RequiresIsVelnetoInstalled(enabledDestinations);
            // Example: destinations a, b and category c give (ProductDestination.Destination in
            // ('a','b') AND CategoryToProductXRef.CategoryName in ('c')); the final parenthesis
            // appended after the category part closes the one opened here.
            destinationsFilter.Append("(ProductDestination.Destination in (");

            for (int i = 0; i < enabledDestinations.Length; ++i)
            {
                destinationsFilter.Append("'" + EscapeFilterValue(enabledDestinations[i]) + "'");

                if (i < enabledDestinations.Length - 1)
                {
                    destinationsFilter.Append(",");
                }
            }
            destinationsFilter.Append(")");

            IBOFactory factory = new BOFactory();
            try
            {
                string categoryFilter = null;
                if (categoryNames != null && categoryNames.Length > 0)
                {
                    destinationsFilter.Append(" AND ");
                    StringBuilder catFilter = new StringBuilder("CategoryToProductXRef.CategoryName in (");

                    for (int i = 0; i < categoryNames.Length; ++i)
                    {
                        catFilter.Append("'" + EscapeFilterValue(categoryNames[i]) + "'");

                        if (i < categoryNames.Length - 1)
                        {
                            catFilter.Append(",");
                        }
                    }
                    catFilter.Append(")");

                    categoryFilter = catFilter.ToString();
                    destinationsFilter.Append(categoryFilter);
                }
            }
            catch (Exception e)
            {
                e.ToString();
            }
            destinationsFilter.Append(")");

            // The join is inner on the category cross-reference, so a product without a category
            // row is never listed, even when no category is asked for.
            string[] vNameSpace = { "CategoryToProductXRef", "ProductDestination" };
            string[] joinFields = { "ProductDestination.ProductId", 
                                    "ProductDestination.Destination",
                                    "ProductDestination.IsEnabled",
                                    "ProductDestination.IsBTCENabled",
                                    "ProductDestination.IsVelnetoInstalled",
                                    "CategoryToProductXRef.SortValue" };
            string[] joinAliases = { "ProductId", "Destination", "isenabled", "IsBTCEnabled", "IsVelnetoInstalled", "CatSortValue" };
            string[] joinFilter = { "CategoryToProductXRef.ProductIdentifier = ProductDestination.ProductId" };
            
            IRowCollectionBase prodInfoCollection =
                factory.BOJoin(JoinType.InnerJoin,
                vNameSpace,
                "Join",
                joinFields,
                joinAliases,
                joinFilter,
                destinationsFilter.ToString(),
                null);

            if (prodInfoCollection != null)
            {
                // Rows are read in CatSortValue order, which sets the order of the list.
                IRow[] prodInfoRows = prodInfoCollection.GetRows(true, null, "CatSortValue");
                ArrayList productIdsAdded = new ArrayList();
                foreach (IRow prodDest in prodInfoRows)
                {
                    if (!productIdsAdded.Contains((string)prodDest["ProductId"]))
                    {
                        productIdsAdded.Add((string)prodDest["ProductId"]);
                        ProductSelectionItem productSelectionItem = new ProductSelectionItem();

                        productSelectionItem.ProductID = (string)prodDest["ProductId"];
                        productSelectionItem.Destination = (string)prodDest["Destination"];
                        try
                        {
                            // A value that can't be unboxed as bool, a null for example, counts as
                            // enabled and is written back to the row as true.
                            productSelectionItem.Enabled = (bool)prodDest["isenabled"];
                        }
                        catch (Exception)
                        {
                            productSelectionItem.Enabled = true;
                            prodDest["isenabled"] = true;
                            prodDest.Update();
                        }

                        try
                        {
                            productSelectionItem.IsBtcEnabled = (bool)prodDest["IsBTCEnabled"];
                        }
                        catch (Exception)
                        {
                            productSelectionItem.IsBtcEnabled = true;
                            prodDest["IsBTCEnabled"] = true;
                            prodDest.Update();
                        }

                        // Only logs each product's category sort value.
                        try
                        {
                            int value = (int)prodDest["CatSortValue"];
                            _log.LogInfo("{0} - {1}", productSelectionItem.ProductID, value);
                        }
                        catch (Exception ex)
                        {
                            _log.LogErr(ex.ToString());
                        }

                        try
                        {
                            productSelectionItem.IsVelnetoInstalled = (bool)prodDest["IsVelnetoInstalled"];
                        }
                        catch (Exception ex)
                        {
                            _log.LogErr(ex.ToString());
                        }

                        // The first row decides whether the product is listed; if it is left out,
                        // later rows for that product find no item to update, because its id is
                        // already recorded.
                        if (!filterByProdInfoIsVelnetoInstall || (filterByProdInfoIsVelnetoInstall && productSelectionItem.IsVelnetoInstalled))
                            productList.Add(productSelectionItem);
                    }
                    else 
                    {
                        // Later rows only OR their flags into the listed item, so a product
                        // enabled at any of its destinations is enabled.
                        for (int matchIndex = 0; matchIndex < productList.Count; matchIndex++ )
                        {
                            ProductSelectionItem productSelectionItem = productList.Item(matchIndex);
                            if (productSelectionItem.ProductID == (string)prodDest["ProductId"])
                            {
                                try
                                {
                                    productSelectionItem.Enabled |= (bool)prodDest["isenabled"];
                                }
                                catch (Exception)
                                {
                                    productSelectionItem.Enabled = true;
                                    prodDest["isenabled"] = true;
                                    prodDest.Update();
                                }

                                try
                                {
                                    productSelectionItem.IsBtcEnabled |= (bool)prodDest["IsBTCEnabled"];
                                }
                                catch (Exception)
                                {
                                    productSelectionItem.IsBtcEnabled = true;
                                    prodDest["IsBTCEnabled"] = true;
                                    prodDest.Update();
                                }
                                break;
                            }
                        }
                    }
                }
            }

            if (prodInfoCollection != null && !prodInfoCollection.Disposed)
            {
                prodInfoCollection.Dispose();
            }

            return productList;
        }

        private bool RequiresIsVelnetoInstalled(string[] dests)
        {
            // True as soon as one destination's RequiresIsVelnetoInstalled property converts to
            // true; a missing or unconvertible value counts as false.
            bool bRequiresIsVelnetoInstalled = false;

            try
            {
                bool reqIsVelnetoInst;
                foreach (string dest in dests)
                {
                    reqIsVelnetoInst = false;

                    try
                    {
                        reqIsVelnetoInst = Convert.ToBoolean(DestinationMgr.GetPropertyForDestination(
                            dest, "RequiresIsVelnetoInstalled"));
                    }
                    catch 
                    {
                    }

                    if (reqIsVelnetoInst)
                    {
                        bRequiresIsVelnetoInstalled = true;

                        break;
                    }
                }
            }
            catch
            {
            }

            return bRequiresIsVelnetoInstalled;
        }
        
        public ProductSelectionList GetAllProductList(string[] categoryNames, eMediaType mediatype, bool isBehindTheCounter)
        {
            // Lab and digital print orders use all enabled destinations with no service-level
            // check. Other media types use the destinations on DPSSlot behind the counter, or
            // those fulfilling service level 1 otherwise.
            _log.LogDebug("GetAllProductList(categoryNames={0}, mediatype={1}, isBTC={2})",
                (categoryNames == null ? "null" : String.Join(",", categoryNames)), mediatype, isBehindTheCounter);

            switch (mediatype)
            {
                case eMediaType.lab:
                case eMediaType.DigitalPrintOrder:
                    return GetProductList(categoryNames, mediatype, -1, -1);
                default:
                    {
                        if (isBehindTheCounter)
                        {
                            return GetProductList(categoryNames, mediatype, (int)MultiheadHelper.MultiheadHelper.DPSSlot);
                        }
                        else
                        {
                            return GetProductList(categoryNames, mediatype, -1, 1);
                        }
                    }
            }
        }
        #endregion

        #region ISortedProducts Members

        /// <summary>
        /// This function is the public interface to be called from Fulfillment since it intentionally
        /// MatchAllFields for the criteria to be enabled.
        /// </summary>
        /// <param name="criteria"></param>
        /// <param name="categoryNames"></param>
        /// <returns></returns>
        public string[] GetSortedUniqueProductIds(ProductSortCriteria[] criteria, string[] categoryNames)
        {
            // Unique ids from the sorted list, with every criterion's fields required; an empty
            // array rather than null.
            ProductSelectionList psl = GetSortedProductList(criteria, categoryNames, true);
            string[] uniqueIds = psl.getUniqueProductIDs();
            if (uniqueIds == null)
            {
                uniqueIds = new string[0];
            }
            return uniqueIds;
        }

        /// <summary>
        /// This function should be used by the above function from Fulfillment and can be used by
        /// XCM services since we now are sure that we need to respect MatchAllFields on all calling client.
        /// </summary>
        /// <param name="criteria"></param>
        /// <param name="categoryNames"></param>
        /// <param name="unique"></param>
        /// <returns></returns>
        public ProductSelectionList GetSortedProductList(ProductSortCriteria[] criteria, string[] categoryNames, bool unique)
        {
            // Front-of-counter destinations are used.
            return GetSortedProductList(criteria, categoryNames, unique, false);
        }

        public ProductSelectionList GetSortedProductList(ProductSortCriteria[] criteria, 
            string[] categoryNames, bool unique, bool btc)
        {
            // The rebuild runs under the lock so GetItemFromSortedList never searches a half-built
            // list; each call replaces the list object with a new one.
            lock (_sortedListLock)
            {
                // Caches each media type's enabled destinations for this call; a media type whose
                // lookup gives null is not cached and is looked up again by the next criterion
                // using it.
                Hashtable enabledDestinationsDB = new Hashtable();

                // Note: list will be garbage collected once this function returns so don't worry about leaks
                _sortedList = new ProductSelectionList();

            foreach (ProductSortCriteria sortingBy in criteria)
            {
                string[] enabledDestinations = null;
                if (!enabledDestinationsDB.ContainsKey(sortingBy.MediaType))
                {
                    if (!btc)
                    {
                        DestinationMgr.GetEnabledDestinationsForMediaType(sortingBy.MediaType, out enabledDestinations);
                    }
                    else
                    {
                        DestinationMgr.GetEnabledDestinationsForMediaType(sortingBy.MediaType, 
                            (int) MultiheadHelper.MultiheadHelper.DPSSlot, out enabledDestinations);
                    }

                    if (enabledDestinations == null)
                    {
                        continue;
                    }
                    enabledDestinationsDB[sortingBy.MediaType] = enabledDestinations;
                }
                else
                {
                    enabledDestinations = (string[])enabledDestinationsDB[sortingBy.MediaType];
                }

                // The criterion's fields fill all but the last slot, which each destination pass
                // sets to Destination = that destination, so GetAllProducts always receives a
                // destination condition.
                string[] names = new string[sortingBy.Count + 1];
                object[] values = new object[sortingBy.Count + 1];
                for (int i = 0; i < sortingBy.Count; i++)
                {
                    names[i] = sortingBy[i].Name;
                    values[i] = sortingBy[i].Value;
                }

                for (int n = 0; n < enabledDestinations.Length; n++)
                {
                    string dest = enabledDestinations[n];
                    names[names.Length - 1] = "Destination";
                    values[values.Length - 1] = dest;

                    ProductSelectionList psl = GetAllProducts(names, values, sortingBy.MatchAllFields, categoryNames);
                    if (psl == null)
                    {
                        continue;
                    }

                    foreach (ProductSelectionItem item in psl)
                    {
                        // If the product is already in the list continue
                        bool alreadyExists = false;
                        // With unique, a product already listed by an earlier criterion or
                        // destination is skipped, so earlier criteria win.
                        if (unique)
                        {
                            for (int i = 0; i < _sortedList.Count; i++)
                            {
                                if (_sortedList.Item(i).ProductID.Equals(item.ProductID))
                                {
                                    alreadyExists = true;
                                }
                            }
                        }

                        if (alreadyExists == false)
                        {
                            // Service level starts at 1. Thermal items enabled only behind the
                            // counter become 2; lab, CD, DVD and the other listed media types
                            // become 2 on a behind-the-counter call.
                            item.ServiceLevel = 1;

                            switch (sortingBy.MediaType)
                            {
                                case eMediaType.thermal:
                                    {
                                        if (item.IsBtcEnabled)
                                        {
                                            if (item.Enabled)
                                            {
                                                _log.LogInfo("Product is available at the Kiosk and BTC, it is " +
                                                    "defaulted to service level 1.\nProduct ID: '{0}'\nDestination: '{1}'",
                                                     item.ProductID, item.Destination);
                                            }
                                            else
                                            {
                                                _log.LogInfo("Product is BTC, setting service level 2.\nProduct ID: '{0}'\nDestination: '{1}'",
                                                    item.ProductID, item.Destination);
                                                item.ServiceLevel = 2;
                                            }
                                        }
                                    }
                                    break;
                                case eMediaType.lab:
                                case eMediaType.Lab:
                                case eMediaType.InkJetCDDVD:
                                case eMediaType.CD:
                                case eMediaType.DVD:
                                case eMediaType.ThermalAndLaser:
                                case eMediaType.LaserCDDVD:
                                    if (btc)
                                    {
                                        item.ServiceLevel = 2;
                                    }
                                    break;
                            }
                            _sortedList.Add(item);
                        }
                    }
                }
            }
            return _sortedList;
        }
        }

        public ProductSelectionItem GetItemFromSortedList(string productId)
        {
            // Searches the list built by the last GetSortedProductList call, matching ids ignoring
            // case; null when no item matches.
            ProductSelectionItem resultItem;

            lock (_sortedListLock)
            {
                resultItem = null;
            if (_sortedList != null)
            {
                foreach (ProductSelectionItem item in _sortedList)
                {
                    if (item.ProductID != null && String.Compare(item.ProductID, productId, true) == 0)
                    {
                        resultItem = item;
                        break;
                    }
                }
            }
            }
            return resultItem;
        }
        #endregion
    
        // The product queries the screens and helpers call: a category's products, the preferred one of several destinations,
        // and the destinations by media surface for a media type or with the behind-the-counter ones.
        /// <summary>The products of category <paramref name="categoryName"/> (CategoryToProductXRef), in their sort order.</summary>
        public string[] GetProductsInCategory(string categoryName)
        {
            // Ids come in SortValue order, each once; empty ids are skipped, and no rows give an
            // empty array.
            IRowCollection xrefs = (IRowCollection)new BOFactory().GetBONoRows("CategoryToProductXRefCollection");
            IRow[] rows = xrefs.GetRows(true, "CategoryName='" + EscapeFilterValue(categoryName) + "'", "SortValue");
            List<string> products = new List<string>();
            foreach (IRow row in rows ?? new IRow[0])
            {
                string product = row["ProductIdentifier"] as string;
                if (!string.IsNullOrEmpty(product) && !products.Contains(product))
                    products.Add(product);
            }
            return products.ToArray();
        }

        /// <summary>
        /// Of several destinations of <paramref name="productId"/>, keeps the one the product prefers: the first by the sort
        /// order of its ProductDestination rows (the first given when none of them is listed there).
        /// </summary>
        public void FilterProductDestinations(string productId, ref string[] destinations)
        {
            // Fewer than two entries leave the array as it is. Matching ignores case, and the kept
            // entry takes the spelling from the ProductDestination row. Example: destinations
            // {"LabA", "kiosk1"} with rows sorted Kiosk1, LabA give {"Kiosk1"}.
            if (destinations == null || destinations.Length < 2)
                return;
            IRowCollection productDestinations = (IRowCollection)new BOFactory().GetBONoRows("ProductDestinationCollection");
            IRow[] rows = productDestinations.GetRows(true, "ProductId='" + EscapeFilterValue(productId) + "'", "SortValue");
            foreach (IRow row in rows ?? new IRow[0])
            {
                string destination = row["Destination"] as string;
                if (destination != null && Array.Exists(destinations, d => string.Equals(d, destination, StringComparison.OrdinalIgnoreCase)))
                {
                    destinations = new string[] { destination };
                    return;
                }
            }
            // No row names any of the candidates, so the first one given is kept.
            destinations = new string[] { destinations[0] };
        }

        /// <summary>
        /// The available destinations of <paramref name="productId"/> for the media types <paramref name="mediaTypeStr"/>
        /// (behind the counter or not) that print on <paramref name="mediaSurface"/> at <paramref name="serviceLevel"/>.
        /// </summary>
        public bool GetProductDestinationsAvailableByMediaSurface2(string productId, int serviceLevel, string mediaTypeStr, bool behindTheCounter,
            MediaSurface mediaSurface, out string[] destinations)
        {
            // There is no thermal/lab fallback or offsite removal here; the media types are used
            // as given, and the surface filter runs only on a non-empty successful result.
            bool result = GetProductDestinationsAvailable(productId, mediaTypeStr, behindTheCounter, out destinations);
            if (result && destinations != null && destinations.Length > 0 && !mediaSurface.IsNotSpecified())
            {
                string[] destinationsFilteredByMediaSurface;
                result = GetProductDestinationsAvailableByMediaSurface(mediaSurface, serviceLevel, destinations, out destinationsFilteredByMediaSurface);
                if (result)
                    destinations = destinationsFilteredByMediaSurface;
            }
            return result;
        }

        /// <summary>
        /// GetProductDestinationsAvailableByMediaSurface, with the product's behind-the-counter destinations for the same
        /// surface added when <paramref name="includeBehindTheCounter"/>.
        /// </summary>
        public bool GetProductDestinationsAvailableByMediaSurfaceAlt(string productId, int serviceLevel, MediaSurface mediaSurface, bool networkOrder,
            ref string[] destinations, bool includeBehindTheCounter)
        {
            string[] found;
            bool result = GetProductDestinationsAvailableByMediaSurface(productId, serviceLevel, mediaSurface, networkOrder, out found);
            // found may be null when nothing qualified; the union starts from it and, when asked,
            // adds the lab destinations found behind the counter for the same level and surface,
            // skipping exact duplicates.
            List<string> all = new List<string>(found ?? new string[0]);
            if (includeBehindTheCounter)
            {
                string[] btc;
                if (GetProductDestinationsAvailableByMediaSurface2(productId, serviceLevel, "lab", true, mediaSurface, out btc) && btc != null)
                {
                    foreach (string destination in btc)
                        if (!all.Contains(destination))
                            all.Add(destination);
                }
            }
            destinations = all.ToArray();
            // True when the main search succeeded or anything was found at all, so
            // behind-the-counter results can make the call succeed even when the main search
            // failed.
            return result || all.Count > 0;
        }
    }
}
