using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Logging;



namespace Velneto.RetailPlatform.ProductSupport
{
    // Enumerations
    public enum eCategory
    {
        /// <summary>
        /// Standard Photo Print
        /// </summary>
        ProdCat_StandardPrintProducts = 1,
        ProdCat_PackagePrintProducts = 2,
        ProdCat_MiniPrint = 3,
        ProdCat_ComboPrintProducts = 4,
        ProdCat_APSPrintProducts = 5,
        ProdCat_PhotoId = 6,
        ProdCat_SpecialtyProducts = 7,
        ProdCat_PromotionalProducts = 8,
        ProdCat_CanvasProducts = 9,
        ProdCat_EnlargementStandardPrintProducts = 10,
        // the categories of the thermal print products setup (218 FormSetupThermalPrintProductsController; looked up by name)
        ProdCat_APSFilmProducts = 11,
        ProdCat_MiniPrintProducts = 12,
        ProdCat_MultiUpPrintProducts = 13,
        ProdCat_PhotoIDPrintProducts = 14,
        ProdCat_ThermalPhotoMagnets = 15,
        Category_SquarePrints = 16,    // the square prints of the BTC enlargement setup (184 FormSetupBtcEnlargementPrintProductsController; by name)
        CategoryPrint = 17,            // the print sizes a preview may change to (011 PreviewCommonControllerHelper; by name)
        Thermal = 18,                  // the thermal products the deals setup offers (208 ControllerSetupDeals; by name)
        SpecialProcess = 19,           // the hub's duplex special process and photo products (130 FormHubAndSpokeDuplexPrintProductsController; by name)
        Photos = 20,
        // the categories of the BTC thermal print products setup (184 FormSetupBtcThermalPrintProductsController; by name)
        APS = 21,
        Mini = 22,
        MultiUp = 23,
        Package = 24,
        PhotoID = 25,
        Standard = 26,
        PhotoMagnet = 27
    }


    public interface IProductSupportMgr : IBtcProducts, ISortedProducts2
    {
        ProductSelectionItem GetBorderInfo(string productidentifier);
        bool AnyProductAvailable(string[] categoryNames, string[] destinations, Hashtable destinationProperties, IBOFactory aFactory);
        /// <summary>
        /// Enables or disables a product for a destination
        /// </summary>
        /// <param name="product"></param>
        /// <param name="destination"></param>
        /// <param name="enable"></param>
        /// <returns></returns>
        bool EnableProduct(string product, string destination, bool enable);
        ProductSelectionList GetAllProductList(string[] categoryNames, eMediaType mediatype, bool isBehindTheCounter);
        /// <summary>
        /// Get all products
        /// </summary>
        /// <param name="fieldNames">Field names in the query</param>
        /// <param name="fieldValues">Match values for the fields, respectively</param>
        /// <param name="matchAllFields">Whether "The AND" relation between all field names is used, true for 'and' for false 'or' OR relation between fields is to be used</param>
        /// <param name="categoryNames">Optional category name to filter products which have a ProductCategoryXref Match</param>
        /// <returns>List of products</returns>
        ProductSelectionList GetAllProducts(string[] fieldNames, object[] fieldValues, bool matchAllFields, string[] categoryNames);
        ProductSelectionList GetBorderProductsFor(string product, string category, string language, string prodUsage, string usageName);
        ProductSelectionList GetBorderProductsFor(string product, string category, string language, string prodUsage);
        ProductSelectionList GetBorderProductsFor(string product, string category, string language);

        ProductSelectionList GetBorderProductsFor(string product, string category,
            string language, string prodUsage, string usageName, string imageHoleCount);
        ArrayList GetBorderSetsFor(string product, string category, string language,
            string prodUsage, string usageName, string imageHoleCount);

        ArrayList GetCategoriesOfBorderProductsFor(string product);
        ArrayList getCreativeCategories(bool combinedWinterHoliday);
        ArrayList getCreativeCategories();
        string getCreativeCategoryName(string categoryName);


        bool GetProductDestinations(string productId, string mediaTypeStr, out string[] destinations);


        /// <summary>
        /// Method to get the destination available for the product passed in
        /// Keeps in mind the Wormhole mode ie tells whether the we need to check the product is available only
        /// in behind the counter mode or not
        /// Does not matter whether database is populated from host or not. Returns only the destinations that are
        /// written into the database after validating
        /// </summary>
        /// <param name="productId">Id of the product whose destinations is to be found</param>
        /// <param name="mediaTypeStr">The media type of the slot/media type for behind the counter.</param>
        /// <param name="behindTheCounter">True if the product has to be checked available only in behind the productcounter mode. False otherwise</param>
        /// <param name="destinations">The array into which the destinations are copied</param>
        /// <returns>True if atleast one destination found, false if no destinations found</returns>
        bool GetProductDestinationsAvailable(string productId, string mediaTypeStr, bool behindTheCounter, out string[] destinations);

        /// <summary>
        /// Method to get the destination available for the product passed in
        /// Does not take into consideration behind the counter mode
        /// Does not matter whether database is populated from host or not. Returns only the destinations that are
        /// written into the database after validating
        /// </summary>
        /// <param name="productId">Product Identifier for which we need the Destination</param>
        /// <param name="mediaTypeStr">The media type of the slot/media type for behind the counter.</param>
        /// <param name="destinations">The array into which the destinations are copied</param>
        /// <returns>True if atleast one destination found, false if no destinations found</returns>        
        bool GetProductDestinationsAvailable(string productId, string mediaTypeStr, out string[] destinations);

        /// <summary>
        /// Method to get the destination available for the product passed in for a service level
        /// All destinations are returned by this method.
        /// Determines the fine print list for the product destinations - may be ignored by callers.
        /// Imports from the host if needed.
        /// </summary>
        /// <param name="productId">Product Identifier for which we need the Destination</param>
        /// <param name="serviceLevel"></param>
        /// <param name="networkOrder"></param>
        /// <param name="destinations">The array into which the destinations are copied</param>
        /// <returns>True if atleast one destination found, false if no destinations found</returns>
        bool GetProductDestinationsAvailable(string productId, int serviceLevel, bool networkOrder, out string[] destinations);
        bool GetProductDestinationsAvailableByMediaSurface(string productId, int serviceLevel,
            MediaSurface mediaSurface, bool networkOrder, out string[] destinations);
        bool GetProductDestinationsAvailableByMediaSurfaceAlt(string productId, int serviceLevel,
            MediaSurface mediaSurface, bool networkOrder, ref string[] destinations, bool includeBehindTheCounter);
        /// <summary>
        /// Method to get the product list, appropriate to a given slot - may load from host if needed 
        /// </summary>
        /// <param name="categoryNames"></param>
        /// <param name="mediatype"></param>
        /// <param name="slot"></param>
        /// <returns></returns>
        ProductSelectionList GetProductList(string[] categoryNames, eMediaType mediatype, int slot);
        void GetProductPageSizeRequirements(string productId, out double pageWidth, out double pageHeight);
        void GetProductPageSizeRequirements(string productId, out double pageWidth, out double pageHeight, object productInfoPageWidth, object productInfoPageHeight);

        /// <summary>
        /// Get a product list satisfying the given conditions on other fields
        /// </summary>
        /// <param name="fieldNames">Field names in the query</param>
        /// <param name="fieldValues">Match values for the fields, respectively</param>
        /// <param name="matchAllFields">Whether "The AND" relation between all field names is used, true for 'and' for false 'or' OR relation between fields is to be used</param>
        /// <param name="categoryNames">Optional category name to filter products which have a ProductCategoryXref Match</param>
        /// <returns></returns>
        string[] GetProducts(string[] fieldNames, object[] fieldValues, bool matchAllFields, string[] categoryNames);


        // New reliable interface, no side-effect at all.
        ProductSelectionList GetProducts(string[] categoryNames, string productUsage, string imageHoleCountComparison, string imageCountComparison,
            int productFamily, string[] destinations, Hashtable destinationProperties, string[] productIds, bool onlyEnabledProdDestPairs);

        // Same as above, but filters "enabled destinations only" by default
        ProductSelectionList GetProducts(string[] categoryNames, string productUsage, string imageHoleCountComparison, string imageCountComparison,
            int productFamily, string[] destinations, Hashtable destinationProperties, string[] productIds);

        ProductSelectionList GetProducts(string[] categoryNames, string productUsage, string imageHoleCountComparison, string imageCountComparison,
            int productFamily, string[] destinations, Hashtable destinationProperties, string[] productIds, bool onlyEnabledProdDestPairs, int preferredServiceLevel);

        // New Reliable Interface. Still "pure"
        ProductSelectionList GetProductsEx(string[] categoryNames, string productUsage, string imageHoleCountComparison, string imageCountComparison,
            int productFamily, string[] destinations, Hashtable destinationProperties, string[] productIds, bool onlyEnabledProdDestPairs);
        ProductSelectionList GetProductsEx(string[] destinations, Hashtable destinationProperties, IBOFactory aFactory);

        ProductSelectionList GetProductsEx(string[] categoryNames, string productUsage, string imageHoleCountComparison, string imageCountComparison,
            int productFamily, string[] destinations, Hashtable destinationProperties, string[] productIds,
            bool onlyEnabledProdDestPairs, int preferredServiceLevel);

        ProductSelectionList GetProductsEx(string[] categoryNames, string productUsage, string imageHoleCountComparison, string imageCountComparison,
            int productFamily, string[] destinations, Hashtable destinationProperties, string[] productIds, bool onlyEnabledProdDestPairs, IBOFactory aFactory,
            int preferredServiceLevel);

        ProductSelectionList GetProductsEx(string[] categoryNames, string productUsage, string imageHoleCountComparison, string imageCountComparison,
            int productFamily, string[] destinations, Hashtable destinationProperties, string[] productIds,
            bool onlyEnabledProdDestPairs, IBOFactory aFactory);
        ProductSelectionList GetProductsStatus(string[] categoryNames, StringCollection ofDestinations);
        ProductSelectionList GetProductsStatus(string[] categoryNames, bool thermal, bool photoId);
        ProductSelectionList GetProductsWithProperty(string property, string[] forDestinations);
        ProductSelectionList GetProductsWithProperty(string property);


        /// <summary>
        /// Populates the destinations of the products in the list
        /// </summary>
        /// <param name="list">The product list to populate</param>
        /// <param name="destinations">The destinations to use</param>
        /// <returns></returns>
        bool PopulateProductDestination(Velneto.RetailPlatform.ProductSupport.ProductSelectionList list, string[] destinations);

        /// <summary>
        /// Debug helper method - to show method parameters involving the list of destinations
        /// </summary>
        /// <param name="categoryNames"></param>
        /// <param name="productUsage"></param>
        /// <param name="imageHoleCountComparison"></param>
        /// <param name="imageCountComparison"></param>
        /// <param name="productFamily"></param>
        /// <param name="destinations"></param>
        /// <param name="destinationProperties"></param>
        /// <param name="productIds"></param>
        void printGetProductsParameters(string[] categoryNames, string productUsage, string imageHoleCountComparison, string imageCountComparison, int productFamily, string[] destinations, Hashtable destinationProperties, string[] productIds);

        bool SetProductsStatus(ProductSelectionList list, StringCollection whichDestinations, bool btc);
        bool SetProductsStatus(ProductSelectionList list, eMediaType mediaType);
        /// <summary>
        /// Sets the products status for the thermal and non-thermal product selection lists. Sets the "redy" attribute based upon "HasPhoto" and the setStatus values
        /// Modify rows in the product list to be "isready = true" or "false"
        /// </summary>
        /// <param name="thermal">True if we want to set the thermal ProductSelectionList rows as "redy" or not</param>
        /// <returns>True if success</returns>
        bool SetProductsStatus(ProductSelectionList list, bool thermal);
        bool SetProductsStatus(ProductSelectionList list, StringCollection whichDestinations);
        bool SetProductsStatus(ProductSelectionList list, eMediaType mediaType, bool btc);
        bool SetProductsWithProperty(ProductSelectionList list, string property);
        bool UpdateProductDestinationStatusFromHost(out StringCollection enabledDestinations);
        bool UpdateProductDestinationStatusFromSlot(int slot, int serviceLevel, out StringCollection enabledDestinations);
    }


    public interface IBtcProducts
    {
        string[] GetBtcEnabledProductIds();
    }

    /// <summary>
    /// This interface creats a precedent for how we want our accessor methods to be created
    /// that is to attempt to make the accessor methods side-effect free.
    /// </summary>
    public interface ISortedProducts
    {
        string[] GetSortedUniqueProductIds(ProductSortCriteria[] criteria, string[] categoryNames);

        /// <summary>
        /// Get a sorted list of all products, sorted according to the given criteria.
        /// Pass in empty/null criteria to obtain a generic list
        /// </summary>
        /// <param name="criteria">Sort criteria - most import ones first</param>
        /// <param name="categoryNames">Categories to filter by</param>
        /// <param name="unique">Show only unique products</param>
        /// <returns></returns>
        ProductSelectionList GetSortedProductList(ProductSortCriteria[] criteria, string[] categoryNames, bool unique);
        ProductSelectionItem GetItemFromSortedList(string productId);
    }

    public interface ISortedProducts2 : ISortedProducts
    {
        ProductSelectionList GetSortedProductList(ProductSortCriteria[] criteria, string[] categoryNames, bool unique, bool btc);
    }
}
