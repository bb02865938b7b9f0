/*
 * Builds and caches per-menu-item pricing options (IAdditionalAppOptions) that list, for each
 * product an app or menu can produce, its prices and service levels per destination. A shared
 * instance resolves a kiosk menu item from its settings through one of several paths: archive
 * media, fixed disk, service prints, document charges or general catalog apps. Each path prices
 * products through PricingHelper and destination service-level lookups, and the general path
 * merges front-of-counter and behind-the-counter results. Menus recurse into their children and
 * merge or tier the results, storing them in a string-keyed cache that later lookups and
 * GetProductServiceLevelOptions read and that ProductAvailabilityChanged empties. Nested classes
 * hold the option, price and band data and pick the lowest positive price as the starting price.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Media;
using Velneto.PM.AppObjects;
using Velneto.PM.EnablerManagement;
using Velneto.PM.KioskMenuManagement;
using Velneto.PM.ServicePrints;
using Velneto.PM.ApplicationControllers;

namespace Velneto.MITETEC.Helpers
{
    /// <summary>
    /// Normally reached through Instance, but the public constructor also allows separate
    /// instances, each with its own cache and config lists. All state is per instance: the options
    /// cache, the two lists read in the constructor and the lazily loaded product lists.
    /// </summary>
    public class AdditionalAppOptionsHelper
    {
        private static readonly decimal STARTING_PRICE_MAX = 99999;

        private readonly LoggingHelper _logger = new LoggingHelper("AdditionalAppOptionsHelper");
        /// <summary>
        /// Keys ending in a backslash name config sections and are joined to a sub-key, as in
        /// ServiceLevelHelperKey + PricingServiceLevelsKey; keys without one are passed as a
        /// separate section or value-name argument.
        /// </summary>
        private const string ServiceLevelHelperKey = "ServiceLevelHelperPrivate\\";
        private const string ServicePrintValuesKey = "ServicePrintValues\\";
        private const string PricingServiceLevelsKey = "PricingServiceLevels";
        private const string MountedPhotoPanelServiceLevelsKey = "MountedPhotoPanelServiceLevels";
        private const string PricingSettingsKey = "PricingSettingsValues\\";
        private const string ShowSlideInStartingPricesKey = "ShowSlideInMenuStartingPrices";
        private const string ShowUpsellXsellStartingPricesKey = "ShowUpsellXsellStartingPrices";
        private const string ShowSlideInMenuServiceLevelKey = "ShowSlideInMenuServiceLevel";
        private const string ShowPanelsSlideInMenuServiceLevelKey = "ShowPanelsSlideInMenuServiceLevel";
        private const string DocumentProductChargePrivate = "DocumentProductChargePrivate";
        /// <summary>
        /// Row filter for a product's BaseSizeID property. {0} is filled with the product id after
        /// EscapeFilterValue has doubled its single quotes, and destination must be null so only
        /// destination-independent rows match.
        /// </summary>
        private const string ProductPropertyFilter = "destination IS NULL AND propertyName = 'BaseSizeID' AND productIdentifier = '{0}'";
        private const string PanelsPrivateKey = "PanelsPrivate";
        private const string PricingPrivateValuesKey = "PricingSettingsPrivate\\";
        private const string MainMenuShowPriceBandsExcludedProductsKey = "MainMenuShowPriceBandsExcludedProducts";
        private const string GroupTieredPricingKey = "GroupTieredPricing";

        /// <summary>
        /// Options cache keyed by the menu item's string form or the application id. Null values
        /// are stored on purpose: a present key with a null value means the lookup already ran and
        /// found nothing, so the Get methods return that null from the cache instead of
        /// recomputing.
        /// </summary>
        private readonly IDictionary<string, IAdditionalAppOptions> _cache = new Dictionary<string, IAdditionalAppOptions>();
        
        /// <summary>
        /// A Lazy&lt;T&gt; built from a factory alone uses its thread-safe default mode, so the
        /// shared instance is created once, on first access of Instance, and its constructor then
        /// reads the two config lists.
        /// </summary>
        private static readonly Lazy<AdditionalAppOptionsHelper> _instance = new Lazy<AdditionalAppOptionsHelper>(() =>
        {
            return new AdditionalAppOptionsHelper();
        });

        /// <summary>
        /// Product ids collected from the app's categories when BaseSizeLookup is on. It is
        /// reassigned to a new empty list at the start of every private
        /// GetApplicationAdditionalAppOptions call, so it only holds ids for the app being
        /// resolved, and it is passed to GetProducts as an empty array when the setting is off.
        /// </summary>
        private List<string> _narrowedProductList = new List<string>();
        /// <summary>
        /// Both lists are filled on first use by the CyteraProducts and ContentProducts properties
        /// and then kept for the lifetime of the instance; ClearCache does not reset them.
        /// </summary>
        private List<string> _cyteraProducts;
        private List<string> _contentProducts;
        /// <summary>
        /// Substrings that mark an application id as a panel app in IsPanelApp; filled once in the
        /// constructor.
        /// </summary>
        private readonly List<string> _panelAppFilters = new List<string>();
        /// <summary>
        /// Product ids for which GetProductOptions never attaches price bands, even when the price
        /// is banded.
        /// </summary>
        private readonly List<string> _showPriceBandsExcludedProducts = new List<string>();

        /// <summary>
        /// Raised by ProductAvailabilityChanged after the cache has been emptied, with null event
        /// args.
        /// </summary>
        public event EventHandler ProductAvailabilityChangedHandler;

        /// <summary>
        /// Reads two comma-separated config values into lists. Entries are stored exactly as split,
        /// with no trimming or lowercasing, so "a,b" gives two entries and "a, b" gives "a" and "
        /// b". A blank or missing value leaves the list empty.
        /// </summary>
        public AdditionalAppOptionsHelper()
        {
            var panelAppFilters = Cfg.GetString(PanelsPrivateKey, "PanelAppsFilters");
            if (!string.IsNullOrWhiteSpace(panelAppFilters))
            {
                var filters = panelAppFilters.Split(',');
                foreach (var item in filters)
                {
                    _panelAppFilters.Add(item);
                }
            }

            var showPriceBandsExcludedProducts = Cfg.GetString(PricingPrivateValuesKey, MainMenuShowPriceBandsExcludedProductsKey);
            if (!string.IsNullOrWhiteSpace(showPriceBandsExcludedProducts))
            {
                var excludedList = showPriceBandsExcludedProducts.Split(',');
                foreach (var item in excludedList)
                {
                    _showPriceBandsExcludedProducts.Add(item);
                }
            }
        }

        public static AdditionalAppOptionsHelper Instance
        {
            get { return _instance.Value; }
        }

        public bool AnyValuesCached
        {
            // True even when every cached entry is null, because null results are cached too.
            get { return _cache.Count > 0; }
        }

        public bool IsCached(string key)
        {
            // Tests only whether the key is present; unlike the indexer, it tells a cached null
            // apart from a missing entry.
            return _cache.ContainsKey(key);
        }
        /// <summary>
        /// First write wins. A blank key is ignored, and an existing key is never overwritten, so a
        /// later and different result for the same item is dropped until ClearCache runs. Null
        /// values are accepted and mark the key as resolved.
        /// </summary>
        public void CacheAdditionalAppOptions(string key, IAdditionalAppOptions additionalAppOptions)
        {
            if (!string.IsNullOrWhiteSpace(key) && !_cache.ContainsKey(key))
            {
                _cache.Add(key, additionalAppOptions);
            }
        }
        public void ClearCache() { _cache.Clear(); }

        /// <summary>
        /// The cache is emptied before handlers are notified, so handlers that reload options
        /// through LoadAdditionalAppOptions find no stale entries and rebuild everything.
        /// </summary>
        public void ProductAvailabilityChanged()
        {
            ClearCache();

            if (ProductAvailabilityChangedHandler != null)
            {
                ProductAvailabilityChangedHandler(this, null);
            }
        }

        #region Settings
        /// <summary>
        /// Should the slide in menu show the starting price for the child slide in or app
        /// </summary>
        public bool ShowSlideInMenuStartingPrices
        {
            get
            {
                // Each display setting in this region is false while pricing is disabled. Because
                // && short-circuits, the config value is read only when
                // PricingHelper.PricingEnabled is true, and a missing config value counts as
                // false.
                return PricingHelper.PricingEnabled && Cfg.GetBool(PricingSettingsKey, ShowSlideInStartingPricesKey, false);
            }
        }

        /// <summary>
        /// Should the service level text of the child slide in or app be shown?
        /// </summary>
        public bool ShowSlideInMenuServiceLevel
        {
            get
            {
                return PricingHelper.PricingEnabled && Cfg.GetBool(PricingSettingsKey, ShowSlideInMenuServiceLevelKey, false);
            }
        }

        /// <summary>
        /// Should the service level text of the panel slide in be shown?
        /// </summary>
        public bool ShowPanelsSlideInMenuServiceLevel
        {
            get
            {
                return PricingHelper.PricingEnabled && Cfg.GetBool(PricingSettingsKey, ShowPanelsSlideInMenuServiceLevelKey, false);
            }
        }

        /// <summary>
        /// Should the starting prices for up sells and cross sells be shown?
        /// </summary>
        public bool ShowUpsellsStartingPrices
        {
            get
            {
                return PricingHelper.PricingEnabled && Cfg.GetBool(PricingSettingsKey, ShowUpsellXsellStartingPricesKey, false);
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns an IAdditionalAppOptions instance from the cache if available otherwise null.
        /// </summary>
        /// <param name="key">You can use the menu item id as the key.</param>
        /// <returns></returns>
        public IAdditionalAppOptions this[string key]
        {
            get
            {
                // Returns null both for a missing key and for a cached null result; use IsCached
                // to tell the two apart.
                if (!string.IsNullOrWhiteSpace(key) && _cache.ContainsKey(key))
                {
                    return _cache[key];
                }

                return null;
            }
        }

        /// <summary>
        /// Creates a new IAdditionalAppOptions instance with no products or prices.
        /// Useful when creating custom additional app options.
        /// </summary>
        /// <returns></returns>
        public IAdditionalAppOptions CreateNewAppOptions()
        {
            // The returned object is not cached; to make it findable by key, pass it to
            // CacheAdditionalAppOptions.
            return new AdditionalAppOptions();
        }

        /// <summary>
        /// Builds options from service-level info already computed per product. Entries with null
        /// info or no service levels are skipped. The result is neither cached nor null, so a null
        /// or empty dictionary yields an options object with an empty product list.
        /// </summary>
        public IAdditionalAppOptions GetAdditionalAppOptions(IDictionary<string, IDestinationServiceLevelInfo> productDestinationServiceLevelInfo)
        {
            IAdditionalAppOptions additionalAppOptions = new AdditionalAppOptions();

            if (productDestinationServiceLevelInfo != null)
            {
                foreach (var productId in productDestinationServiceLevelInfo.Keys)
                {
                    var destinationServiceLevelInfo = productDestinationServiceLevelInfo[productId];
                    if (destinationServiceLevelInfo != null && 
                        destinationServiceLevelInfo.ServiceLevelsForDestinations != null && 
                        destinationServiceLevelInfo.ServiceLevelsForDestinations.Count > 0)
                    {
                        var options = GetProductOptions(productId, destinationServiceLevelInfo);
                        if (options != null)
                        {
                            additionalAppOptions.ProductOptionsList.Add(options);
                        }
                    }
                }
            }

            return additionalAppOptions;
        }

        public void LoadAdditionalAppOptions(List<string> categories)
        {
            // A null or empty list does nothing; otherwise each category is loaded in list order
            // through the string overload.
            if (categories != null && categories.Count > 0)
            {
                foreach (var category in categories)
                {
                    LoadAdditionalAppOptions(category);
                }
            }
        }

        /// <summary>
        /// Loads all of the app options for the specified top level category and any menus or apps loaded from the menu.
        /// </summary>
        public void LoadAdditionalAppOptions(string categoryID)
        {
            // Resolves every item of the category's menu and caches each result under the item's
            // string form. Items that already have a cache entry keep it, because
            // CacheAdditionalAppOptions never overwrites. Child menus are resolved recursively by
            // GetMenuAdditionalAppOptions, which also caches its own children, so after this call
            // the indexer can serve lookups for every level below the category.
            if (!string.IsNullOrWhiteSpace(categoryID))
            {
                KioskMenu kioskMenu = KioskMenuManager.Mgr.MakeMenu(categoryID);
                if (kioskMenu != null && kioskMenu.Count > 0)
                {
                    // The try or catch branch assigns it on every iteration, so the finally block
                    // never caches a value left over from an earlier item.
                    IAdditionalAppOptions additionalAppOptions = null;
                    for (int i = 0; i < kioskMenu.Count; i++)
                    {
                        KioskMenuItem item = kioskMenu[i];

                        // Null and Empty item name check... (which shouldn't be possible).
                        if (item == null || string.IsNullOrWhiteSpace(item.Name))
                        {
                            continue;
                        }

                        try
                        {
                            // Menus roll up their children's options; any other item is treated as
                            // an application and resolved from its own settings.
                            if (item.IsMenu)
                            {
                                additionalAppOptions = GetMenuAdditionalAppOptions(item.ToString());
                            }
                            else
                            {
                                additionalAppOptions = GetApplicationAdditionalAppOptions(item.ToString());
                            }
                        }
                        catch (Exception e)
                        {
                            // An exception still ends in a cached null, so a failing item is not
                            // retried until the cache is cleared.
                            additionalAppOptions = null;
                            _logger.LogErr(string.Format("Error getting additional app options for item {0}: {1}",
                                item.Name,
                                e.ToString()));
                        }
                        finally
                        {
                            // Upon success or failure to get additional app options, cache the result.
                            CacheAdditionalAppOptions(item.ToString(), additionalAppOptions);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cascades though the menu and returns the preferred, per the expected gui setting, additional app options from each app.
        /// </summary>
        /// <param name="menuName">Menu to build</param>
        /// <returns></returns>
        public IAdditionalAppOptions GetMenuAdditionalAppOptions(string menuName)
        {
            // Walks the menu's items in order, recursing into child menus and resolving apps, and
            // merges their product options. A cached entry for menuName, including a cached null,
            // is returned without rebuilding. The menu's own result is not cached here; the caller
            // (LoadAdditionalAppOptions or a parent call of this method) stores it. Each child
            // item's entry is cached during the walk.
            if (string.IsNullOrWhiteSpace(menuName))
            {
                return null;
            }

            IAdditionalAppOptions additionalAppOptions = null;
            if (_cache.ContainsKey(menuName))
            {
                additionalAppOptions = _cache[menuName];
            }
            else
            {
                KioskMenu kioskMenu = KioskMenuManager.Mgr.MakeMenu(menuName);
                // Both menu flags are compared with "true" ignoring case, and a missing value
                // means false. RollupAppOptions changes how duplicate service levels merge;
                // TieredMenu replaces the merge with the clone-based pass that follows the loop.
                string rollupAppSetting = kioskMenu["RollupAppOptions"];
                bool rollupAppOptions = !string.IsNullOrWhiteSpace(rollupAppSetting) && rollupAppSetting.ToLower() == "true";

                string tieredMenuSetting = kioskMenu["TieredMenu"];
                bool tieredMenu = !string.IsNullOrWhiteSpace(tieredMenuSetting) && tieredMenuSetting.ToLower() == "true";

                for (int i = 0; i < kioskMenu.Count; i++)
                {
                    // Reset for each item, so a child that resolves to null does not reuse the
                    // previous child's options in the merge below.
                    IAdditionalAppOptions currentMenuAppOptions = null;
                    KioskMenuItem kiosk = kioskMenu[i];

                    // When this item setting is "true", the child's own options are cached under
                    // its key instead of the running merged options.
                    string specialMultiAppSettings = kiosk["SpecialMultiAppSlideIn"];

                    if (kiosk.IsMenu)
                    {
                        currentMenuAppOptions = GetMenuAdditionalAppOptions(kiosk.ToString());
                    }
                    else
                    {
                        bool isCytera = false;
                        // Read from the parent menu, not from the item, so the flag applies to
                        // every app directly inside this menu alike.
                        string tSetting = kioskMenu["CanHaveCyteraContent"];

                        if (!string.IsNullOrWhiteSpace(tSetting) && tSetting.ToLower().Equals("true"))
                        {
                            isCytera = true;
                        }

                        currentMenuAppOptions = GetApplicationAdditionalAppOptions(kiosk.ToString(), isCytera);

                    }

                    // Rollup merge. A product not yet present is added by reference. For a product
                    // already present, IsFavorite becomes true if either side has it, and every
                    // incoming service level is appended, even one with a value already present.
                    // Example: existing levels {1} and incoming {1, 2} give {1, 1, 2}.
                    if (!tieredMenu && additionalAppOptions != null && currentMenuAppOptions != null
                        && rollupAppOptions)
                    {
                        foreach (IProductOptions prodOpt in currentMenuAppOptions.ProductOptionsList)
                        {
                            IProductOptions currentOpt = additionalAppOptions.ProductOptionsList.Find(poItem => poItem.ProductID == prodOpt.ProductID);
                            if (currentOpt == null)
                            {
                                additionalAppOptions.ProductOptionsList.Add(prodOpt);
                            }
                            else
                            {
                                if (prodOpt.IsFavorite)
                                {
                                    currentOpt.IsFavorite = true;
                                }

                                foreach (var serviceLevel in prodOpt.ServiceLevelPriceInfoList)
                                {
                                    currentOpt.ServiceLevelPriceInfoList.Add(serviceLevel);
                                }
                            }
                        }
                    }
                    else if (!tieredMenu && additionalAppOptions != null && currentMenuAppOptions != null)
                    {
                        // Default merge, the same as the rollup branch except that an incoming
                        // level is appended only when no existing level has the same
                        // ServiceLevelValue, or when the first existing level with that value has
                        // a different OutputImmediacy. Example: existing {1 foc} and incoming {1
                        // foc, 2 btc} give {1 foc, 2 btc}.
                        foreach (IProductOptions prodOpt in currentMenuAppOptions.ProductOptionsList)
                        {
                            IProductOptions currentOpt =
                                additionalAppOptions.ProductOptionsList.Find(poItem => poItem.ProductID == prodOpt.ProductID);

                            if (currentOpt == null)
                            {
                                additionalAppOptions.ProductOptionsList.Add(prodOpt);
                            }
                            else
                            {
                                if (prodOpt.IsFavorite)
                                {
                                    currentOpt.IsFavorite = true;
                                }

                                foreach (IServiceLevelPriceInfo slpi in prodOpt.ServiceLevelPriceInfoList)
                                {
                                    IServiceLevelPriceInfo slpiExist = currentOpt.ServiceLevelPriceInfoList.Find(slItem => slItem.ServiceLevelValue == slpi.ServiceLevelValue);
                                    if (slpiExist == null || slpiExist.OutputImmediacy != slpi.OutputImmediacy)
                                    {
                                        currentOpt.ServiceLevelPriceInfoList.Add(slpi);
                                    }
                                }
                            }
                        }
                    }
                    else if (currentMenuAppOptions != null)
                    {
                        // Reached for the first non-null child of an untiered menu and for every
                        // non-null child of a tiered menu. The child object itself becomes the
                        // accumulator, so later merges change that object. In a tiered menu the
                        // accumulator is simply the latest non-null child result.
                        additionalAppOptions = currentMenuAppOptions;
                    }

                    // Without SpecialMultiAppSlideIn the child key is cached with the accumulator.
                    // In an untiered menu that accumulator is one shared object, so the keys of
                    // earlier children reference the same options and also show products merged in
                    // from later siblings.
                    if (!string.IsNullOrWhiteSpace(specialMultiAppSettings) && specialMultiAppSettings.ToLower() == "true")
                    {
                        CacheAdditionalAppOptions(kiosk.ToString(), currentMenuAppOptions);
                    }
                    else
                    {
                        CacheAdditionalAppOptions(kiosk.ToString(), additionalAppOptions);
                    }
                }

                // Tiered pass: rebuilds the menu result from the per-child cache entries instead
                // of the accumulator. The first non-null entry is cloned, and later entries are
                // merged into that clone as cloned products and service levels, so the cached
                // child objects stay unchanged. Duplicate service levels are always appended, as
                // in the rollup merge.
                if (tieredMenu)
                {
                    IAdditionalAppOptions tieredAdditionalAppOptions = null;
                    for (int i = 0; i < kioskMenu.Count; i++)
                    {
                        KioskMenuItem kiosk = kioskMenu[i];

                        // The loop above cached each child key unless an entry already existed, in
                        // which case that earlier entry is what gets merged here.
                        if (_cache.ContainsKey(kiosk.ToString()))
                        {
                            IAdditionalAppOptions currentOpt = _cache[kiosk.ToString()];
                            if (tieredAdditionalAppOptions == null)
                            {
                                if (currentOpt != null)
                                {
                                    tieredAdditionalAppOptions = currentOpt.Clone();
                                }
                            }
                            else if (currentOpt != null)
                            {
                                foreach (IProductOptions prodOpt in currentOpt.ProductOptionsList)
                                {
                                    // If this is a new product, new = cache and insert the whole app options into the options list.
                                    IProductOptions cOpt = tieredAdditionalAppOptions.ProductOptionsList.Find(poItem => poItem.ProductID == prodOpt.ProductID);

                                    if (cOpt == null)
                                    {
                                        tieredAdditionalAppOptions.ProductOptionsList.Add(prodOpt.Clone());
                                    }
                                    else
                                    {
                                        if (prodOpt.IsFavorite)
                                        {
                                            cOpt.IsFavorite = true;
                                        }

                                        // Insert more service levels if they apply
                                        foreach (IServiceLevelPriceInfo service in prodOpt.ServiceLevelPriceInfoList)
                                        {
                                            cOpt.ServiceLevelPriceInfoList.Add(service.Clone());
                                        }

                                    }
                                }
                            }
                        }
                    }

                    // When no child has a non-null cached entry, the tiered menu resolves to null.
                    additionalAppOptions = tieredAdditionalAppOptions;
                }
            }

            return additionalAppOptions;
        }

        public IAdditionalAppOptions GetApplicationAdditionalAppOptions(string applicationID, bool isCytera = false)
        {
            // Resolves an application's options from its menu-item settings, or returns the cached
            // entry (even a cached null) when one exists. The result is not cached here. A missing
            // media-type returns null. The branches are tried in order: archive media types, fixed
            // disk, service prints (any non-blank service-print setting), the two document apps by
            // application name, and then the general product path. Any exception is logged and
            // gives null.
            if (string.IsNullOrWhiteSpace(applicationID))
            {
                return null;
            }

            if (_cache.ContainsKey(applicationID))
            {
                return _cache[applicationID];
            }

            // A menu item built from the id alone supplies the settings read below through its
            // ISettingsSource indexer.
            KioskMenuItem kioskMenuItem = new KioskMenuItem(applicationID, null);
            ISettingsSource src = kioskMenuItem;
            if (src == null)
            {
                return null;
            }

            string mediaType = src["State\\media-type"];
            if (string.IsNullOrWhiteSpace(mediaType))
            {
                return null;
            }

            string servicePrintName = src["State\\service-print"];
            string destination = src["State\\Destination"];
            string appName = src["State\\application-name"];

            IAdditionalAppOptions additionalAppOptions = null;

            try
            {
                // Media type is tested before service-print and application name, so a CD item
                // that also has a service-print setting still takes the archive branch.
                if (mediaType == "DVD" || mediaType == "CD" || mediaType == "RemovableDisk")
                {
                    additionalAppOptions = GetArchiveMediaAdditionalAppOptions(src, mediaType, destination, applicationID);
                }
                else if (mediaType == "FixedDisk")
                {
                    additionalAppOptions = GetFixedDiskAdditionalAppOptions(src);
                }
                else if (!string.IsNullOrWhiteSpace(servicePrintName))
                {
                    additionalAppOptions = GetServicePrintAdditionalAppOptions(kioskMenuItem, applicationID);
                }
                else if (appName == "DocumentToPrint" ||
                    appName == "ScanDocumentToPrint")
                {
                    additionalAppOptions = GetDocumentChargeAdditionalAppOptions(src, mediaType, applicationID);
                }
                else
                {
                    additionalAppOptions = GetApplicationAdditionalAppOptions(applicationID, src, mediaType, isCytera);
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("Error GetApplicationAdditionalAppOptions: " + e.ToString());
            }

            return additionalAppOptions;
        }

        /// <summary>
        /// General path for apps that sell catalog products. Categories come from
        /// ProductCategories, else from State\categories, else the app has no options. Products are
        /// priced in up to two passes, front of counter and behind the counter, chosen from the
        /// APEX enabler and the app's output settings. The passes are merged, each service level is
        /// stamped with this app's id and output immediacy, and the favorite flag is cleared when
        /// only one product remains.
        /// </summary>
        private IAdditionalAppOptions GetApplicationAdditionalAppOptions(string applicationID, ISettingsSource src, string mediaType, bool isCytera = false)
        {
            string productCategories = src["ProductCategories"];
            string baseSizeLookup = src["BaseSizeLookup"];
            string showProductMaxItemsValue = src["ShowProductMaxItems"];
            string setCategories = src["State\\categories"];
            string[] categories = null;
            Dictionary<string, List<string>> productsByCategory = null;
            _narrowedProductList = new List<string>();

            if (!string.IsNullOrWhiteSpace(productCategories))
            {
                categories = productCategories.Split(',');
            }
            else if (!string.IsNullOrWhiteSpace(setCategories))
            {
                categories = setCategories.Split(',');
            }
            else
            {
                return null;
            }

            // With no enabled destination for the media type nothing can be priced, so null is
            // returned before any product lookup.
            List<string> destinations = GetDestinations(mediaType);
            if (destinations == null || destinations.Count == 0)
            {
                return null;
            }

            // With BaseSizeLookup on, category products go into _narrowedProductList, which
            // GetProducts uses to limit its search, and into productsByCategory, which later tags
            // each product with its category. A category name listed twice makes the dictionary
            // Add throw, and the public caller then logs the exception and returns null.
            if (!string.IsNullOrWhiteSpace(baseSizeLookup) && baseSizeLookup.ToLower() == "true")
            {
                productsByCategory = new Dictionary<string, List<string>>();
                // Get the list of narrow productIDs to call GetProducts with instead of passing it matching productIDs.
                foreach (string cat in categories)
                {
                    // In Cytera mode only products also listed in CyteraProducts enter the
                    // narrowed list, while productsByCategory still receives every product of the
                    // category. In both modes an id is added only once, even when it appears in
                    // several categories.
                    string[] categoryProducts = ProductSupportMgr.Mgr.GetProductsInCategory(cat);
                    // If Cytera mode, filter the list of cytera products before letting the entire list be the narrowed productID list
                    if (isCytera && CyteraProducts != null)
                    {
                        // Only concern ourselves with Cytera productIDs at this point.
                        foreach (string product in categoryProducts)
                        {
                            if (CyteraProducts.Contains(product) && !_narrowedProductList.Contains(product))
                            {
                                _narrowedProductList.Add(product);
                            }
                        }
                    }
                    else
                    {
                        foreach (string product in categoryProducts)
                        {
                            if (!_narrowedProductList.Contains(product))
                            {
                                _narrowedProductList.Add(product);
                            }
                        }
                    }

                    productsByCategory.Add(cat, new List<string>(categoryProducts)); 
                }
            }

            string outputImmediacy = src["State\\output-immediacy"];
            string destinationSetting = src["State\\Destination"];
            // isBtc is true when output-immediacy contains "btc" (case-sensitive) or the
            // destination setting equals BehindTheCounterThermal.
            bool isApex = EnablerManager.IsDeviceEnabled("APEX");
            bool isBtc = (!string.IsNullOrWhiteSpace(outputImmediacy) && outputImmediacy.Contains("btc")) ||
                (!string.IsNullOrWhiteSpace(destinationSetting) && destinationSetting == "BehindTheCounterThermal");
            
            ProductSelectionList products = null;
            IAdditionalAppOptions additionalAppOptionsFOC = null;
            IAdditionalAppOptions additionalAppOptionsBTC = null;

            // The front-of-counter pass runs when APEX is off, or when the app is not behind the
            // counter and AnyLocalPrinter is enabled; with APEX on and isBtc true it is skipped.
            // Example: with APEX on, immediacy and destination blank, and AnyLocalPrinter on, both
            // passes run and their results are merged below.
            if ((!isApex) || (!isBtc && EnablerManager.IsApplicationEnabled("AnyLocalPrinter")))
            {
                // Front of Counter items.
                products = ProductSupportMgr.Mgr.GetProducts(categories,
                    null,
                    null,
                    null,
                    0,
                    destinations.ToArray(),
                    null,
                    _narrowedProductList.ToArray(),
                    true);

                if (products != null)
                {
                    #region Favorite Product Testing Logic
                    // specificProductIDs is filled from every returned product further down.
                    // favoriteProductIds is chosen by testing the launch name in order and takes
                    // the default size and the two favorite sizes from lab or thermal settings; a
                    // favorite set to "none" in any case is skipped.
                    List<string> specificProductIDs = new List<string>();
                    List<string> favoriteProductIds = new List<string>();
                    string launchName = src["LaunchName"];
                    if (!string.IsNullOrWhiteSpace(launchName))
                    {
                        if (launchName.Contains("BatchPrintsEnlargementsAppXL") && !isApex)
                        {
                            // Only an exact, case-sensitive "lab" selects the lab settings; every
                            // other media type uses the thermal settings.
                            if (mediaType == "lab")
                            {
                                if (!string.IsNullOrWhiteSpace(LabSettings.Instance.PrintProductsStandardSizeDefault))
                                    favoriteProductIds.Add(LabSettings.Instance.PrintProductsStandardSizeDefault);

                                if (!string.IsNullOrWhiteSpace(LabSettings.Instance.PrintProductsStandardSizeFavorite1) && LabSettings.Instance.PrintProductsStandardSizeFavorite1.ToLower() != "none")
                                    favoriteProductIds.Add(LabSettings.Instance.PrintProductsStandardSizeFavorite1);

                                if (!string.IsNullOrWhiteSpace(LabSettings.Instance.PrintProductsStandardSizeFavorite2) && LabSettings.Instance.PrintProductsStandardSizeFavorite2.ToLower() != "none")
                                    favoriteProductIds.Add(LabSettings.Instance.PrintProductsStandardSizeFavorite2);
                            }
                            else
                            {
                                if (!string.IsNullOrWhiteSpace(ThermalSettings.Instance.PrintProductsStandardSizeDefault))
                                    favoriteProductIds.Add(ThermalSettings.Instance.PrintProductsStandardSizeDefault);

                                if (!string.IsNullOrWhiteSpace(ThermalSettings.Instance.PrintProductsStandardSizeFavorite1) && ThermalSettings.Instance.PrintProductsStandardSizeFavorite1.ToLower() != "none")
                                    favoriteProductIds.Add(ThermalSettings.Instance.PrintProductsStandardSizeFavorite1);

                                if (!string.IsNullOrWhiteSpace(ThermalSettings.Instance.PrintProductsStandardSizeFavorite2) && ThermalSettings.Instance.PrintProductsStandardSizeFavorite2.ToLower() != "none")
                                    favoriteProductIds.Add(ThermalSettings.Instance.PrintProductsStandardSizeFavorite2);
                            }
                        }
                        else if (launchName.Contains("BatchSquarePrintsEnlargementsAppXL") && !isApex)
                        {
                            if (!string.IsNullOrWhiteSpace(ThermalSettings.Instance.SquarePrintProductsSizeDefault))
                                favoriteProductIds.Add(ThermalSettings.Instance.SquarePrintProductsSizeDefault);

                            if (!string.IsNullOrWhiteSpace(ThermalSettings.Instance.SquarePrintProductsSizeFavorite1) && ThermalSettings.Instance.SquarePrintProductsSizeFavorite1.ToLower() != "none")
                                favoriteProductIds.Add(ThermalSettings.Instance.SquarePrintProductsSizeFavorite1);

                            if (!string.IsNullOrWhiteSpace(ThermalSettings.Instance.SquarePrintProductsSizeFavorite2) && ThermalSettings.Instance.SquarePrintProductsSizeFavorite2.ToLower() != "none")
                                favoriteProductIds.Add(ThermalSettings.Instance.SquarePrintProductsSizeFavorite2);

                        }
                        else if (launchName.Contains("PhotoMagnetPrintsApp") && !isApex)
                        {
                            if (!string.IsNullOrWhiteSpace(ThermalSettings.Instance.PrintProductsPhotoMagnetSizeDefault))
                                favoriteProductIds.Add(ThermalSettings.Instance.PrintProductsPhotoMagnetSizeDefault);

                            if (!string.IsNullOrWhiteSpace(ThermalSettings.Instance.PrintProductsPhotoMagnetSizeFavorite1) && ThermalSettings.Instance.PrintProductsPhotoMagnetSizeFavorite1.ToLower() != "none")
                                favoriteProductIds.Add(ThermalSettings.Instance.PrintProductsPhotoMagnetSizeFavorite1);

                            if (!string.IsNullOrWhiteSpace(ThermalSettings.Instance.PrintProductsPhotoMagnetSizeFavorite2) && ThermalSettings.Instance.PrintProductsPhotoMagnetSizeFavorite2.ToLower() != "none")
                                favoriteProductIds.Add(ThermalSettings.Instance.PrintProductsPhotoMagnetSizeFavorite2);

                        }
                        else if (launchName.Contains("PanoramicPrintsApp") && !isApex)
                        {
                            if (!string.IsNullOrWhiteSpace(ThermalSettings.Instance.PanoramicPrintProductsSizeDefault))
                                favoriteProductIds.Add(ThermalSettings.Instance.PanoramicPrintProductsSizeDefault);

                            if (!string.IsNullOrWhiteSpace(ThermalSettings.Instance.PanoramicPrintProductsSizeFavorite1) && ThermalSettings.Instance.PanoramicPrintProductsSizeFavorite1.ToLower() != "none")
                                favoriteProductIds.Add(ThermalSettings.Instance.PanoramicPrintProductsSizeFavorite1);

                            if (!string.IsNullOrWhiteSpace(ThermalSettings.Instance.PanoramicPrintProductsSizeFavorite2) && ThermalSettings.Instance.PanoramicPrintProductsSizeFavorite2.ToLower() != "none")
                                favoriteProductIds.Add(ThermalSettings.Instance.PanoramicPrintProductsSizeFavorite2);
                        }
                        else if (launchName.Contains("IDPhotoApp"))
                        {
                            // Only having the one product property makes sense here since it has to be the thermal btc.
                            if (!string.IsNullOrWhiteSpace(ThermalSettings.Instance.PrintProductsPhotoIDSizeDefault))
                                favoriteProductIds.Add(ThermalSettings.Instance.PrintProductsPhotoIDSizeDefault);
                        }
                        else if (launchName.Contains("PrintScanningAppXL") && !isApex)
                        {
                            if (mediaType == "lab")
                            {
                                if (!string.IsNullOrWhiteSpace(LabSettings.Instance.PrintProductsStandardSizeDefault))
                                    favoriteProductIds.Add(LabSettings.Instance.PrintProductsStandardSizeDefault);

                                if (!string.IsNullOrWhiteSpace(LabSettings.Instance.PrintProductsStandardSizeFavorite1) && LabSettings.Instance.PrintProductsStandardSizeFavorite1.ToLower() != "none")
                                    favoriteProductIds.Add(LabSettings.Instance.PrintProductsStandardSizeFavorite1);

                                if (!string.IsNullOrWhiteSpace(LabSettings.Instance.PrintProductsStandardSizeFavorite2) && LabSettings.Instance.PrintProductsStandardSizeFavorite2.ToLower() != "none")
                                    favoriteProductIds.Add(LabSettings.Instance.PrintProductsStandardSizeFavorite2);
                            }
                            else
                            {
                                if (!string.IsNullOrWhiteSpace(ThermalSettings.Instance.PrintProductsStandardSizeDefault))
                                    favoriteProductIds.Add(ThermalSettings.Instance.PrintProductsStandardSizeDefault);

                                if (!string.IsNullOrWhiteSpace(ThermalSettings.Instance.PrintProductsStandardSizeFavorite1) && ThermalSettings.Instance.PrintProductsStandardSizeFavorite1.ToLower() != "none")
                                    favoriteProductIds.Add(ThermalSettings.Instance.PrintProductsStandardSizeFavorite1);

                                if (!string.IsNullOrWhiteSpace(ThermalSettings.Instance.PrintProductsStandardSizeFavorite2) && ThermalSettings.Instance.PrintProductsStandardSizeFavorite2.ToLower() != "none")
                                    favoriteProductIds.Add(ThermalSettings.Instance.PrintProductsStandardSizeFavorite2);
                            }
                        }
                    }

                    if (specificProductIDs.Count == 0)
                    {
                        foreach (ProductSelectionItem item in products)
                        {
                            specificProductIDs.Add(item.ProductID);
                        }
                    }

                    // Front-of-counter options for every returned product; null when no product
                    // has a usable level-1 destination.
                    additionalAppOptionsFOC = GetFrontOfCounterAppOptions(specificProductIDs, destinations);

                    if (additionalAppOptionsFOC != null)
                    {
                        foreach (IProductOptions prod in additionalAppOptionsFOC.ProductOptionsList)
                        {
                            if (favoriteProductIds.Contains(prod.ProductID))
                            {
                                prod.IsFavorite = true;
                            }

                            // Each product takes the first category in productsByCategory that
                            // lists it, and its base size comes from the BaseSizeID property or
                            // else from its own id. productsByCategory is not null here, because
                            // it is built under the same BaseSizeLookup test.
                            if (!string.IsNullOrWhiteSpace(baseSizeLookup) && baseSizeLookup.ToLower() == "true")
                            {
                                foreach (string cat in productsByCategory.Keys)
                                {
                                    if (productsByCategory[cat].Contains(prod.ProductID))
                                    {
                                        prod.ProductCategory = cat;
                                        break;
                                    }
                                }

                                prod.BaseSizeID = LookupBaseSizePropertyValue(prod.ProductID);
                            }

                            // ProductMaxItems is looked up only when ShowProductMaxItems is
                            // "true"; otherwise it keeps its default.
                            if (!string.IsNullOrWhiteSpace(showProductMaxItemsValue) && showProductMaxItemsValue.ToLower() == "true")
                            {
                                prod.ProductMaxItems = GetProductMaxItems(prod.ProductID);
                            }
                        }
                    }

                    #endregion
                }
            }


            if (isApex)
            {
                // Behind the counter items only if apex.
                if (isBtc || (string.IsNullOrWhiteSpace(outputImmediacy) && string.IsNullOrWhiteSpace(destinationSetting)))
                {
                    // With APEX on, the behind-the-counter pass runs when the app is behind the
                    // counter or when output-immediacy and destination are both unset. For every
                    // non-lab media type, GetProducts is asked for SUPPORTS_MULTIAPEX
                    // destinations.
                    Hashtable searchParms = new Hashtable();
                    if (mediaType != "lab")
                        searchParms.Add(eDestinationProperty.SUPPORTS_MULTIAPEX, "true");

                    products = ProductSupportMgr.Mgr.GetProducts(categories,
                        null,
                        null,
                        null,
                        0,
                        destinations.ToArray(),
                        searchParms,
                        _narrowedProductList.ToArray(),
                        true);

                    if (products != null)
                    {
                        List<string> specificProductIDs = new List<string>();
                        List<string> favoriteProductIds = new List<string>();
                        string launchName = src["LaunchName"];
                        // Only the ID photo app gets a behind-the-counter favorite, taken from
                        // BtcSettings.
                        if (!string.IsNullOrWhiteSpace(launchName)
                            && launchName.Contains("IDPhotoApp") && !string.IsNullOrWhiteSpace(BtcSettings.Instance.ThermalPrintProductsPhotoIDSizeDefault))
                        {
                            favoriteProductIds.Add(BtcSettings.Instance.ThermalPrintProductsPhotoIDSizeDefault);
                        }

                        if (specificProductIDs.Count == 0)
                        {
                            foreach (ProductSelectionItem item in products)
                            {
                                specificProductIDs.Add(item.ProductID);
                            }
                        }

                        string apexUserMode = null;
                        int serviceType = 0;
                        bool serviceTypeParsed = false;
                        // With the multiple-service-level user mode on, the app may name a
                        // user-mode key and a service type. A service type that parses as an
                        // integer restricts each product to that level; a blank or non-numeric one
                        // leaves serviceTypeParsed false and turns the filter off.
                        bool allowMultipleServiceLevels = CachedUserModeSettings.IsEnabled("UM_ALLOW_MULTIPLE_APEX_SERVICE_LEVELS");
                        if (allowMultipleServiceLevels)
                        {
                            apexUserMode = src["State\\multi-btc-usermodes"];

                            string serviceTypeString = src["State\\service-type"];
                            if (!string.IsNullOrWhiteSpace(serviceTypeString))
                            {
                                serviceTypeParsed = int.TryParse(serviceTypeString, out serviceType);
                            }
                        }

                        bool filterByServiceType = allowMultipleServiceLevels && serviceTypeParsed;
                        additionalAppOptionsBTC = GetBTCAppOptions(specificProductIDs, destinations, apexUserMode);

                        if (additionalAppOptionsBTC != null)
                        {
                            List<IProductOptions> removeList = new List<IProductOptions>();

                            foreach (IProductOptions prod in additionalAppOptionsBTC.ProductOptionsList)
                            {
                                if (favoriteProductIds.Contains(prod.ProductID))
                                {
                                    prod.IsFavorite = true;
                                }

                                if (filterByServiceType)
                                {
                                    // Removes levels whose value differs from serviceType and
                                    // keeps levels with no value. Example: serviceType 3 and
                                    // levels {2, 3, null} leave {3, null}.
                                    prod.ServiceLevelPriceInfoList.RemoveAll(item => (item.ServiceLevelValue.HasValue && item.ServiceLevelValue.Value != serviceType));
                                }

                                // Products left without levels are collected here and removed
                                // after the loop, because removing from ProductOptionsList while
                                // the foreach enumerates it would throw InvalidOperationException.
                                if (prod.ServiceLevelPriceInfoList.Count == 0)
                                {
                                    removeList.Add(prod);
                                }
                                else
                                {
                                    if (!string.IsNullOrWhiteSpace(baseSizeLookup) && baseSizeLookup.ToLower() == "true")
                                    {
                                        foreach (string cat in productsByCategory.Keys)
                                        {
                                            if (productsByCategory[cat].Contains(prod.ProductID))
                                            {
                                                prod.ProductCategory = cat;
                                                break;
                                            }
                                        }

                                        prod.BaseSizeID = LookupBaseSizePropertyValue(prod.ProductID);
                                    }

                                    if (!string.IsNullOrWhiteSpace(showProductMaxItemsValue) && showProductMaxItemsValue.ToLower() == "true")
                                    {
                                        prod.ProductMaxItems = GetProductMaxItems(prod.ProductID);
                                    }
                                }
                            }

                            foreach (IProductOptions prodOptionsToRemove in removeList)
                            {
                                additionalAppOptionsBTC.ProductOptionsList.Remove(prodOptionsToRemove);
                            }
                        }
                    }
                }
            }

            // Merge the additional app options.
            IAdditionalAppOptions additionalAppOptions = null;
            // Merge rules: null when neither pass produced products; one side alone is returned as
            // it is; with both, the front-of-counter object is reused and behind-the-counter
            // products are added, or their levels appended when the product is already present.
            // Example: FOC {A: level 1} and BTC {A: level 2, B: level 3} give {A: levels 1 and 2,
            // B: level 3}.
            if ((additionalAppOptionsFOC == null || additionalAppOptionsFOC.ProductOptionsList.Count == 0) && additionalAppOptionsBTC == null)
            {
                // Return null if there are no FOC nor BTC products.
                return null;
            }
            else if (additionalAppOptionsFOC == null || additionalAppOptionsFOC.ProductOptionsList.Count == 0)
            {
                // Return BTC if there are not front of counter products.
                additionalAppOptions = additionalAppOptionsBTC;
            }
            else if (additionalAppOptionsBTC == null || additionalAppOptionsBTC.ProductOptionsList.Count == 0)
            {
                // Return front of counter if there are not btc products.
                additionalAppOptions = additionalAppOptionsFOC;
            }
            else
            {
                // Create a new instance using both front of counter and btc product options.
                additionalAppOptions = additionalAppOptionsFOC;
                foreach (IProductOptions prodOpt in additionalAppOptionsBTC.ProductOptionsList)
                {
                    IProductOptions foundOpt = additionalAppOptions.ProductOptionsList.Find(item => item.ProductID == prodOpt.ProductID);
                    if (foundOpt == null)
                    {
                        additionalAppOptions.ProductOptionsList.Add(prodOpt);
                    } // Merge levels utilizing both FOC and BTC service levels
                    else
                    {
                        foreach (IServiceLevelPriceInfo info in prodOpt.ServiceLevelPriceInfoList)
                        {
                            foundOpt.ServiceLevelPriceInfoList.Add(info);
                        }
                    }
                }
            }

            if (additionalAppOptions != null)
            {
                // Panel apps replace each level's value with MultiPanelHelper's starting-price
                // level for this media type, and its tag with the mounted panel text from config,
                // so every level shows the same service level.
                if (IsPanelApp(applicationID))
                {
                    foreach (IProductOptions option in additionalAppOptions.ProductOptionsList)
                    {
                        foreach (IServiceLevelPriceInfo slpi in option.ServiceLevelPriceInfoList)
                        {
                            slpi.MenuItemID = applicationID;
                            slpi.OutputImmediacy = outputImmediacy;
                            slpi.ServiceLevelValue = MultiPanelHelper.GetStartingPriceServiceLevel(mediaType);
                            slpi.ServiceLevelTag = GetMountedPhotoPanelServiceLevelString(MultiPanelHelper.GetStartingPriceServiceLevel(mediaType));
                        }
                    }
                }
                else if (applicationID.ToLower().Contains("biometric") || mediaType.ToLower().Contains("gifting"))
                {
                    // Ids containing "biometric" or media types containing "gifting", both
                    // ignoring case, have their service level value and tag removed, so their
                    // prices carry no service-level text.
                    foreach (IProductOptions option in additionalAppOptions.ProductOptionsList)
                    {
                        foreach (IServiceLevelPriceInfo slpi in option.ServiceLevelPriceInfoList)
                        {
                            slpi.MenuItemID = applicationID;
                            slpi.OutputImmediacy = outputImmediacy;
                            slpi.ServiceLevelValue = null;
                            slpi.ServiceLevelTag = null;
                        }
                    }
                }
                else
                {
                    // All other apps keep the levels computed per destination and only receive
                    // this app's id and output immediacy.
                    foreach (IProductOptions option in additionalAppOptions.ProductOptionsList)
                    {
                        foreach (IServiceLevelPriceInfo slpi in option.ServiceLevelPriceInfoList)
                        {
                            slpi.MenuItemID = applicationID;
                            slpi.OutputImmediacy = outputImmediacy;
                        }
                    }
                }

                // Clear the favorite options if there is only one product.
                if (additionalAppOptions.ProductOptionsList != null && additionalAppOptions.ProductOptionsList.Count == 1)
                {
                    additionalAppOptions.ProductOptionsList[0].IsFavorite = false;
                }
            }

            return additionalAppOptions;
        }

        /// <summary>
        /// Prices each product for front-of-counter service. Only destinations with an enabled
        /// level-1 service row qualify, and only level-1 tags survive except on lab destinations,
        /// which keep all their levels. Returns null when no product yields a price entry. One
        /// ServiceLevelCollection business object is loaded per call, shared by all products and
        /// disposed at the end.
        /// </summary>
        public IAdditionalAppOptions GetFrontOfCounterAppOptions(List<string> productIDs, List<string> destinations)
        {
            IAdditionalAppOptions additionalAppOptionsFOC = new AdditionalAppOptions();
            if (productIDs != null && destinations != null)
            {
                // Only modify this if the productIDs will actually have an impact.
                IRowCollection serviceLevelCollection = ((IBOFactory)new BOFactory()).GetBO("ServiceLevelCollection", true) as IRowCollection;

                foreach (string productID in productIDs)
                {
                    List<string> availableDestinations = GetAvailableDestinations(productID, destinations, false, serviceLevelCollection);

                    if (availableDestinations == null || availableDestinations.Count == 0)
                    {
                        continue;
                    }

                    IDestinationServiceLevelInfo ftcDestinationServiceLevelInfo = DestinationServiceLevelHelper.GetFrontOfCounterDestinationServiceLevelInfo(productID, availableDestinations.ToArray());
                    if (ftcDestinationServiceLevelInfo != null && ftcDestinationServiceLevelInfo.ServiceLevelsForDestinations != null)
                    {
                        foreach (var destination in ftcDestinationServiceLevelInfo.ServiceLevelsForDestinations.Keys)
                        {
                            // Iterates backwards so removing the current entry does not shift the
                            // indexes still to be visited.
                            for (int i = ftcDestinationServiceLevelInfo.ServiceLevelsForDestinations[destination].Count - 1; i >= 0; i--)
                            {
                                var serviceLevel = ftcDestinationServiceLevelInfo.ServiceLevelsForDestinations[destination][i];
                                // Non-lab destinations drop every level whose tag key is not 1,
                                // and lab destinations keep all their levels. Example: a thermal
                                // destination with keys {1, 2} keeps {1}.
                                if (serviceLevel.ServiceLevelTagMap.Key != 1 &&
                                    !DestinationMgr.Mgr.IsLabDestination(destination))
                                {
                                    ftcDestinationServiceLevelInfo.ServiceLevelsForDestinations[destination].Remove(serviceLevel);
                                }
                            }
                        }

                        IProductOptions productOptions = GetProductOptions(productID, ftcDestinationServiceLevelInfo);
                        if (productOptions != null)
                        {
                            additionalAppOptionsFOC.ProductOptionsList.Add(productOptions);
                        }
                    }
                }

                if (serviceLevelCollection != null && !serviceLevelCollection.Disposed)
                {
                    serviceLevelCollection.Dispose();
                }
            }

            if (additionalAppOptionsFOC.ProductOptionsList.Count > 0)
            {
                return additionalAppOptionsFOC;
            }

            return null;
        }

        /// <summary>
        /// Behind-the-counter counterpart of GetFrontOfCounterAppOptions. Destinations need an
        /// enabled row with a service level above 1, the user-mode key is passed on to the helper,
        /// and every level with tag key 1 is removed on all destinations. Returns null when no
        /// product yields a price entry.
        /// </summary>
        public IAdditionalAppOptions GetBTCAppOptions(List<string> productIDs, List<string> destinations, string appMultiBTCUserModeKey)
        {
            IAdditionalAppOptions additionalAppOptionsBTC = new AdditionalAppOptions();
            if (productIDs != null && destinations != null)
            {
                IRowCollection serviceLevelCollection = ((IBOFactory)new BOFactory()).GetBO("ServiceLevelCollection", true) as IRowCollection;

                foreach (string productID in productIDs)
                {
                    List<string> availableDestinations = GetAvailableDestinations(productID, destinations, true, serviceLevelCollection);
                    if (availableDestinations == null || availableDestinations.Count == 0)
                    {
                        continue;
                    }

                    IDestinationServiceLevelInfo btcDestinationServiceLevelInfo = DestinationServiceLevelHelper.GetBTCDestinationServiceLevelInfo(productID, availableDestinations.ToArray(), appMultiBTCUserModeKey);

                    if (btcDestinationServiceLevelInfo != null && btcDestinationServiceLevelInfo.ServiceLevelsForDestinations != null)
                    {
                        foreach (var destination in btcDestinationServiceLevelInfo.ServiceLevelsForDestinations.Keys)
                        {
                            for (int i = btcDestinationServiceLevelInfo.ServiceLevelsForDestinations[destination].Count - 1; i >= 0; i--)
                            {
                                var serviceLevel = btcDestinationServiceLevelInfo.ServiceLevelsForDestinations[destination][i];
                                if (serviceLevel.ServiceLevelTagMap.Key == 1)
                                {
                                    btcDestinationServiceLevelInfo.ServiceLevelsForDestinations[destination].Remove(serviceLevel);
                                }
                            }
                        }

                        IProductOptions productOptions = GetProductOptions(productID, btcDestinationServiceLevelInfo);

                        if (productOptions != null)
                        {
                            additionalAppOptionsBTC.ProductOptionsList.Add(productOptions);
                        }
                    }
                }

                if (serviceLevelCollection != null && !serviceLevelCollection.Disposed)
                {
                    serviceLevelCollection.Dispose();
                }
            }

            if (additionalAppOptionsBTC.ProductOptionsList.Count > 0)
            {
                return additionalAppOptionsBTC;
            }

            return null;
        }

        /// <summary>
        /// Prices a fixed list of archive products at one destination and tier, with one
        /// service-level entry per product carrying the app id and output immediacy. Price fields
        /// stay at their defaults when the unit price is not positive, and bands are added only for
        /// banded prices while pricing is enabled. A product whose pricing throws is logged and
        /// left out; null is returned when no product remains.
        /// </summary>
        public IAdditionalAppOptions GetArchiveMediaAdditionalAppOptions(List<string> products, string destination, string tier, string applicationID, string outputImmediacy)
        {
            IAdditionalAppOptions archiveMediaAdditionalAppOptions = new AdditionalAppOptions();

            if (products != null && destination != null)
            {
                // Get the available data, create the "campaign"
                foreach (string productID in products)
                {
                    IProductOptions productOptions = new ProductOptions();
                    try
                    {
                        productOptions.ProductID = productID;
                        string formattedPrice;
                        decimal priceValue;
                        bool isBandedPrice;
                        PricingHelper.GetUnitPriceWithValue(productID, destination, tier, out formattedPrice, out priceValue, out isBandedPrice);

                        IServiceLevelPriceInfo info = new ServiceLevelPriceInfo()
                        {
                            MenuItemID = applicationID,
                            OutputImmediacy = outputImmediacy,
                            Destination = destination
                        };

                        if (priceValue > 0.0M)
                        {
                            info.FormattedPrice = formattedPrice;
                            info.PriceValue = priceValue;
                            info.IsExactPrice = !isBandedPrice;
                        }

                        if (isBandedPrice && PricingHelper.PricingEnabled)
                        {
                            PriceableItem pi = PricingHelper.GetPriceableItem(productID, destination, tier);
                            info.PriceBands = GetPriceBands(pi);
                        }

                        productOptions.ServiceLevelPriceInfoList.Add(info);

                        archiveMediaAdditionalAppOptions.ProductOptionsList.Add(productOptions);
                    }
                    catch (Exception e)
                    {
                        _logger.LogErr("Error getting unit price: " + e.Message);
                    }
                }
            }

            if (archiveMediaAdditionalAppOptions.ProductOptionsList.Count > 0)
            {
                return archiveMediaAdditionalAppOptions;
            }

            return null;
        }

        /// <summary>
        /// Archive media path. The service level comes from State\service-type and defaults to 1; a
        /// non-numeric value becomes 0, because int.TryParse writes 0 on failure. CDs price the
        /// products named in the CD settings; DVDs and removable disks price every product of the
        /// app's categories at one destination and fall back to the default product.
        /// </summary>
        private IAdditionalAppOptions GetArchiveMediaAdditionalAppOptions(ISettingsSource src, string mediaType, string destination, string applicationID)
        {
            IAdditionalAppOptions archiveMediaAdditionalAppOptions = null;
            int serviceLevel = 1;
            string outputImmediacy = src["State\\output-immediacy"];
            string serviceTypeString = src["State\\service-type"];

            if (!string.IsNullOrWhiteSpace(serviceTypeString))
            {
                int.TryParse(serviceTypeString, out serviceLevel);
            }

            if (mediaType == "CD")
            {
                List<string> cdProducts = GetCDProducts(src);
                if (cdProducts != null && cdProducts.Count > 0)
                {
                    // Without a configured destination, the first ProductDestination row of the
                    // first CD product supplies one, or an empty string when there is none. The
                    // tier is taken from that first product and used for every CD product.
                    if (string.IsNullOrWhiteSpace(destination))
                    {
                        destination = GetProductDestination(cdProducts[0]);
                    }

                    string tier = PricingHelper.GetTier(cdProducts[0], destination, serviceLevel);
                    archiveMediaAdditionalAppOptions = GetArchiveMediaAdditionalAppOptions(cdProducts,
                        destination,
                        tier,
                        applicationID,
                        outputImmediacy);
                }
            }
            else
            {
                // To get the minimumQuantity (service level) since there is no user input to alter it.
                // Only the default productID for the menu item is used.
                string productID = src["State\\default-product"];
                
                // With no default product, removable disks fall back to ArchiveUSB and other
                // archive media to PictureDVDArchive2.
                if (string.IsNullOrWhiteSpace(productID))
                {
                    if (mediaType == "RemovableDisk")
                        productID = "ArchiveUSB";
                    else
                        productID = "PictureDVDArchive2";
                }

                // Get the product destinations.
                if (string.IsNullOrWhiteSpace(destination))
                {
                    destination = GetProductDestination(productID);
                }

                // Get the products in the category.
                string[] categories = GetApplicationCategories(src);
                List<string> products = new List<string>();

                if (categories != null && categories.Length > 0)
                {
                    List<string> destinations = new List<string>() { destination };
                    Hashtable searchParms = new Hashtable();
                    // SUPPORTS_MULTIAPEX is requested only above level 1. mediaType here is always
                    // an archive type, so the lab test never excludes it.
                    if (mediaType != "lab" && serviceLevel > 1)
                        searchParms.Add(eDestinationProperty.SUPPORTS_MULTIAPEX, "true");

                    ProductSelectionList productSelection = ProductSupportMgr.Mgr.GetProducts(categories,
                    null,
                    null,
                    null,
                    0,
                    destinations.ToArray(),
                    searchParms,
                    null,
                    true);

                    if (productSelection != null && productSelection.Count > 0)
                    {
                        foreach (ProductSelectionItem item in productSelection)
                        {
                            products.Add(item.ProductID);
                        }
                    }
                }

                // If no products found... just stick with the one passed in from the app.
                if (products.Count == 0)
                {
                    products.Add(productID);
                }

                // The tier is computed once from the default product and applied to every product
                // in the list.
                string tier = PricingHelper.GetTier(productID, destination, serviceLevel);
                archiveMediaAdditionalAppOptions = GetArchiveMediaAdditionalAppOptions(products,
                    destination,
                    tier,
                    applicationID,
                    outputImmediacy);
            }

            return archiveMediaAdditionalAppOptions;

        }

        /// <summary>
        /// Service-print path. The menu item's controller must be a
        /// BatchPrintsEnlargementsServicePrintsAppController, else null is returned. The current
        /// service print supplies the main product, its starting price, its service-level text and
        /// its level, and the product is priced at the first available destination. The other
        /// category products are priced at the same level, stripped of the main product and of
        /// matching configured service prints, relabelled with this print's tag and level, and
        /// merged in. Products in specificProductIDs become favorites; null is returned when
        /// nothing was priced.
        /// </summary>
        private IAdditionalAppOptions GetServicePrintAdditionalAppOptions(KioskMenuItem kioskMenuItem, string applicationID)
        {
            string unitPriceStr = null;
            decimal unitPriceValue = 0;
            string serviceLevelTextTag = null;
            string mediaType = null;
            string categories = null;
            string selectedCategories = null;
            string outputImmediacy = null;
            string destination = null;
            int serviceLevel = 1;
            IAdditionalAppOptions additionalAppOptions = new AdditionalAppOptions();
            IProductOptions productOptions = null;
            List<string> availableDestinations = null;
            List<ServicePrintDefinition> configDefinedServicePrintProdIDs = new List<ServicePrintDefinition>();
            ISettingsSource src = kioskMenuItem;
            bool getProductMaxItems = false;

            if (src != null)
            {
                mediaType = src["State\\media-type"];
                categories = src["ProductCategories"];
                selectedCategories = src["State\\categories"];
                outputImmediacy = src["State\\output-immediacy"];
                string showProductMaxItemsValue = src["ShowProductMaxItems"];
                if (!string.IsNullOrWhiteSpace(showProductMaxItemsValue) && showProductMaxItemsValue.ToLower() == "true")
                {
                    getProductMaxItems = true;
                }
            }

            string[] categoriesArray = null;
            if (!string.IsNullOrWhiteSpace(categories))
            {
                categoriesArray = categories.Split(',');
            }
            else if (!string.IsNullOrWhiteSpace(selectedCategories))
            {
                categoriesArray = selectedCategories.Split(',');
            }

            BatchPrintsEnlargementsServicePrintsAppController controller;
            if (kioskMenuItem.Controller is BatchPrintsEnlargementsServicePrintsAppController)
            {
                controller = kioskMenuItem.Controller as BatchPrintsEnlargementsServicePrintsAppController;
            }
            else
            {
                return null;
            }


            ServicePrint servicePrint = controller.GetCurrentServicePrint();

            if (servicePrint != null)
            {
                // Create the Product Options
                productOptions = new ProductOptions();

                // Setup startingPrice
                unitPriceValue = servicePrint.StartingPriceValue;
                // Initial price taken from the service print; replaced below when group tiered
                // pricing is on.
                unitPriceStr = PricingHelper.FormatAmount(unitPriceValue);

                if (servicePrint.UseCustomText)
                {
                    serviceLevelTextTag = servicePrint.CustomText;
                }
                else
                {
                    serviceLevelTextTag = servicePrint.DatabaseMenuTag;
                }

                // The delivery enum is cast to its integer value and used as the service level. In
                // the checks below, 1 means front of counter and values above 1 mean behind the
                // counter.
                serviceLevel = (int)servicePrint.MyDelivery;

                // Get the destinations...
                if (servicePrint.MyServicePrintDestination == ServicePrintDestination.Lab)
                {
                    // A lab service print overrides the item's media type, which switches
                    // destinations, favorites and the SUPPORTS_MULTIAPEX test to their lab forms.
                    mediaType = "lab";
                }

                if (!string.IsNullOrWhiteSpace(mediaType))
                {
                    availableDestinations = GetDestinations(mediaType);
                }

                productOptions.ProductID = servicePrint.ProductId;

                IServiceLevelPriceInfo priceInfo = new ServiceLevelPriceInfo()
                {
                    MenuItemID = applicationID,
                    OutputImmediacy = outputImmediacy,
                    ServiceLevelTag = serviceLevelTextTag,
                    ServiceLevelValue = serviceLevel
                };

                // A service level above 1 selects behind-the-counter destinations and, outside
                // lab, the SUPPORTS_MULTIAPEX product search.
                bool serviceLevelsSupported = serviceLevel > 1;
                // The service-level rows are only needed for this one product's destination check,
                // so the business object is disposed right after it.
                IRowCollection serviceLevelCollection = ((IBOFactory)new BOFactory()).GetBO("ServiceLevelCollection", true) as IRowCollection;
                List<string> available = GetAvailableDestinations(servicePrint.ProductId, availableDestinations, serviceLevelsSupported, serviceLevelCollection);
                if (serviceLevelCollection != null && !serviceLevelCollection.Disposed)
                {
                    serviceLevelCollection.Dispose();
                }

                if (available != null && available.Count > 0)
                {
                    Hashtable parms = new Hashtable();
                    if (mediaType != "lab" && serviceLevelsSupported)
                        parms.Add(eDestinationProperty.SUPPORTS_MULTIAPEX, "true");

                    // Confirms the main product is offered at the first available destination by
                    // searching for that product id alone; the price entry is added only when
                    // GetProducts returns it.
                    ProductSelectionList productSelection = ProductSupportMgr.Mgr.GetProducts(categoriesArray,
                    null,
                    null,
                    null,
                    0,
                    new string[] { available[0] },
                    parms,
                    new string[] { servicePrint.ProductId },
                    true);

                    if (productSelection != null && productSelection.Count > 0)
                    {
                        priceInfo.Destination = available[0];
                        // More than one pricing band marks the starting price as banded.
                        bool isBanded = servicePrint.NumPricingBands > 1;

                        // Should backwards compatibility with non-tiered printing exist, check the print here.
                        if (Cfg.GetBool(PricingPrivateValuesKey, GroupTieredPricingKey, false))
                        {
                            // With GroupTieredPricing on, the price, its formatted string and the
                            // banded flag are recomputed at the tier derived from the print's
                            // pricing modifier, replacing the service print's own starting price.
                            string thisTier = PricingHelper.GetTier(servicePrint.PricingModifier);
                            PricingHelper.GetUnitPriceWithValue(servicePrint.ProductId, priceInfo.Destination, thisTier, out unitPriceStr, out unitPriceValue, out isBanded);
                        }

                        if (unitPriceValue > 0)
                        {
                            priceInfo.FormattedPrice = unitPriceStr;
                            priceInfo.PriceValue = unitPriceValue;
                            priceInfo.IsExactPrice = !isBanded;
                        }

                        if (PricingHelper.PricingEnabled && isBanded)
                        {
                            // Bands use the modifier's tier when the print has one, otherwise the
                            // tier for the product, destination and level with the service-print
                            // flag set.
                            string priceModifier = null;
                            if (!string.IsNullOrWhiteSpace(servicePrint.PricingModifier))
                            {
                                priceModifier = PricingHelper.GetTier(servicePrint.PricingModifier);
                            }
                            else
                            {
                                priceModifier = PricingHelper.GetTier(servicePrint.ProductId, priceInfo.Destination, serviceLevel, true);
                            }

                            PriceableItem pi = PricingHelper.GetPriceableItem(servicePrint.ProductId, priceInfo.Destination, priceModifier);
                            priceInfo.PriceBands = GetPriceBands(pi);
                        }

                        productOptions.ServiceLevelPriceInfoList.Add(priceInfo);

                        additionalAppOptions.ProductOptionsList.Add(productOptions);
                    }
                }

                List<string> specificProductIDs = new List<string>();
                List<string> retrievedProductAvailability = new List<string>();
                IAdditionalAppOptions otherAppOptions = null;
                Hashtable searchParms = null;

                // The main product is listed as a favorite whenever it had an available
                // destination, whether or not it was priced above.
                if (available.Count > 0)
                {
                    specificProductIDs.Add(servicePrint.ProductId);
                }

                // At level 1, all category products at the item's destinations are priced front of
                // counter, and the thermal favorite sizes are added as favorites when the
                // controller reports them Available.
                if (serviceLevel == 1)
                {
                    foreach (ProductSelectionItem item in ProductSupportMgr.Mgr.GetProducts(categoriesArray,
                            null,
                            null,
                            null,
                            0,
                            availableDestinations.ToArray(),
                            searchParms,
                            null,
                            true))
                    {
                        retrievedProductAvailability.Add(item.ProductID);
                    }

                    if (!string.IsNullOrWhiteSpace(ThermalSettings.Instance.PrintProductsStandardSizeFavorite1) && ThermalSettings.Instance.PrintProductsStandardSizeFavorite1.ToLower() != "none" &&
                        controller.GetAvailabilityForProduct(src, ThermalSettings.Instance.PrintProductsStandardSizeFavorite1, "appOptions", false) == Availability.Available)
                    {
                        specificProductIDs.Add(ThermalSettings.Instance.PrintProductsStandardSizeFavorite1);
                    }

                    if (!string.IsNullOrWhiteSpace(ThermalSettings.Instance.PrintProductsStandardSizeFavorite2) && ThermalSettings.Instance.PrintProductsStandardSizeFavorite2.ToLower() != "none" &&
                        controller.GetAvailabilityForProduct(src, ThermalSettings.Instance.PrintProductsStandardSizeFavorite2, "appOptions", false) == Availability.Available)
                    {
                        specificProductIDs.Add(ThermalSettings.Instance.PrintProductsStandardSizeFavorite2);
                    }

                    // Every retrieved product is passed, not just the favorites, so
                    // otherAppOptions covers the whole category.
                    otherAppOptions = GetFrontOfCounterAppOptions(retrievedProductAvailability, availableDestinations);
                }
                else if (serviceLevel > 1)
                {
                    // Above level 1, products are searched with SUPPORTS_MULTIAPEX unless the
                    // print is lab. Favorites come from the lab settings or from the BTC thermal
                    // settings, and the latter use the controller's behind-the-counter
                    // availability check.
                    searchParms = new Hashtable();
                    if (mediaType != "lab")
                        searchParms.Add(eDestinationProperty.SUPPORTS_MULTIAPEX, "true");

                    foreach (ProductSelectionItem item in ProductSupportMgr.Mgr.GetProducts(categoriesArray,
                            null,
                            null,
                            null,
                            0,
                            availableDestinations.ToArray(),
                            searchParms,
                            null,
                            true))
                    {
                        retrievedProductAvailability.Add(item.ProductID);
                    }

                    if (mediaType == "lab")
                    {
                        if (!string.IsNullOrWhiteSpace(LabSettings.Instance.PrintProductsStandardSizeFavorite1) && LabSettings.Instance.PrintProductsStandardSizeFavorite1.ToLower() != "none" &&
                            controller.GetAvailabilityForProduct(src, LabSettings.Instance.PrintProductsStandardSizeFavorite1, "appOptions", false) == Availability.Available)
                        {
                            specificProductIDs.Add(LabSettings.Instance.PrintProductsStandardSizeFavorite1);
                        }

                        if (!string.IsNullOrWhiteSpace(LabSettings.Instance.PrintProductsStandardSizeFavorite2) && LabSettings.Instance.PrintProductsStandardSizeFavorite2.ToLower() != "none" &&
                            controller.GetAvailabilityForProduct(src, LabSettings.Instance.PrintProductsStandardSizeFavorite2, "appOptions", false) == Availability.Available)
                        {
                            specificProductIDs.Add(LabSettings.Instance.PrintProductsStandardSizeFavorite2);
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrWhiteSpace(BtcSettings.Instance.ThermalPrintProductsStandardSizeFavorite1) && BtcSettings.Instance.ThermalPrintProductsStandardSizeFavorite1.ToLower() != "none" &&
                            controller.GetAvailabilityForProduct(src, BtcSettings.Instance.ThermalPrintProductsStandardSizeFavorite1, "appOptions", true) == Availability.Available)
                        {
                            specificProductIDs.Add(BtcSettings.Instance.ThermalPrintProductsStandardSizeFavorite1);
                        }

                        if (!string.IsNullOrWhiteSpace(BtcSettings.Instance.ThermalPrintProductsStandardSizeFavorite2) && BtcSettings.Instance.ThermalPrintProductsStandardSizeFavorite2.ToLower() != "none" &&
                            controller.GetAvailabilityForProduct(src, BtcSettings.Instance.ThermalPrintProductsStandardSizeFavorite2, "appOptions", true) == Availability.Available)
                        {
                            specificProductIDs.Add(BtcSettings.Instance.ThermalPrintProductsStandardSizeFavorite2);
                        }
                    }

                    // Support configurable favorites...
                    foreach (string subKeyName in Cfg.GetSubKeyNames(ServicePrintValuesKey))
                    {
                        // Each sub-key of ServicePrintValues describes a configured service print.
                        // Enabled ones with a product id are recorded once per product and
                        // destination pair, and their products become favorites.
                        string prodID = Cfg.GetString(ServicePrintValuesKey + subKeyName, "ProductID");
                        string destinationEnum = Cfg.GetString(ServicePrintValuesKey + subKeyName, "ServicePrintDestination");
                        string isEnabled = Cfg.GetString(ServicePrintValuesKey + subKeyName, "IsEnabled").ToLower();

                        if (!string.IsNullOrWhiteSpace(prodID)
                            && isEnabled == "true")
                        {
                            if (configDefinedServicePrintProdIDs.FirstOrDefault(s => s.ProductID == prodID && s.Destination == destinationEnum) == null)
                            {
                                configDefinedServicePrintProdIDs.Add(new ServicePrintDefinition() { ProductID = prodID, Destination = destinationEnum });
                            }

                            if (!specificProductIDs.Contains(prodID))
                            {
                                specificProductIDs.Add(prodID);
                            }
                        }
                    }

                    // Behind-the-counter prices at this print's level and tag, with
                    // ProductMaxItems looked up when ShowProductMaxItems is "true".
                    otherAppOptions = GetServicePrintBTCAppOptions(retrievedProductAvailability,
                                availableDestinations,
                                serviceLevel,
                                serviceLevelTextTag,
                                getProductMaxItems);
                }


                if (otherAppOptions != null)
                {
                    // The main product is already priced above, so it is removed here, along with
                    // configured service prints that share this print's destination. Example: a
                    // definition with Destination "Lab" removes its product only when this print's
                    // destination enum prints as "Lab".
                    otherAppOptions.ProductOptionsList.RemoveAll(item => item.ProductID == servicePrint.ProductId);

                    foreach (ServicePrintDefinition definition in configDefinedServicePrintProdIDs)
                    {
                        otherAppOptions.ProductOptionsList.RemoveAll(item => item.ProductID == definition.ProductID && servicePrint.MyServicePrintDestination.ToString() == definition.Destination);
                    }

                    foreach (IProductOptions prodOption in otherAppOptions.ProductOptionsList)
                    {
                        foreach (IServiceLevelPriceInfo priceInfoItem in prodOption.ServiceLevelPriceInfoList)
                        {
                            // Every remaining level is relabelled to this print, so the other
                            // products show the print's service text and level rather than their
                            // own.
                            priceInfoItem.MenuItemID = applicationID;
                            priceInfoItem.OutputImmediacy = outputImmediacy;
                            priceInfoItem.ServiceLevelTag = serviceLevelTextTag;
                            priceInfoItem.ServiceLevelValue = serviceLevel;
                        }

                        additionalAppOptions.ProductOptionsList.Add(prodOption);
                    }
                }

                foreach (IProductOptions prodOption in additionalAppOptions.ProductOptionsList)
                {
                    // Favorites apply to the main product as well as to the other products.
                    if (specificProductIDs.Contains(prodOption.ProductID))
                    {
                        prodOption.IsFavorite = true;
                    }
                }
            }

            if (additionalAppOptions.ProductOptionsList.Count > 0)
            {
                return additionalAppOptions;
            }

            return null;
        }
        
        /// <summary>
        /// Works like GetBTCAppOptions, but service levels come from the service-print variant of
        /// the destination helper for the given level and tag, and products are priced with the
        /// service-print tier flag. Returns null when no product yields a price entry.
        /// </summary>
        public IAdditionalAppOptions GetServicePrintBTCAppOptions(List<string> productIDs,
            List<string> destinations, 
            int serviceLevel, 
            string serviceLevelTextTag,
            bool getProductMaxItems)
        {
            IAdditionalAppOptions additionalAppOptionsBTC = new AdditionalAppOptions();
            if (productIDs != null && destinations != null)
            {
                IRowCollection serviceLevelCollection = ((IBOFactory)new BOFactory()).GetBO("ServiceLevelCollection", true) as IRowCollection;

                foreach (string productID in productIDs)
                {
                    List<string> availableDestinations = GetAvailableDestinations(productID, destinations, true, serviceLevelCollection);
                    if (availableDestinations == null || availableDestinations.Count == 0)
                    {
                        continue;
                    }

                    IDestinationServiceLevelInfo btcDestinationServiceLevelInfo = DestinationServiceLevelHelper.GetServicePrintBTCDestinationServiceLevelInfo(productID, 
                        availableDestinations.ToArray(),
                        serviceLevel,
                        serviceLevelTextTag);

                    if (btcDestinationServiceLevelInfo != null && btcDestinationServiceLevelInfo.ServiceLevelsForDestinations != null)
                    {
                        foreach (var destination in btcDestinationServiceLevelInfo.ServiceLevelsForDestinations.Keys)
                        {
                            for (int i = btcDestinationServiceLevelInfo.ServiceLevelsForDestinations[destination].Count - 1; i >= 0; i--)
                            {
                                var serviceLevelInfo = btcDestinationServiceLevelInfo.ServiceLevelsForDestinations[destination][i];
                                if (serviceLevelInfo.ServiceLevelTagMap.Key == 1)
                                {
                                    btcDestinationServiceLevelInfo.ServiceLevelsForDestinations[destination].Remove(serviceLevelInfo);
                                }
                            }
                        }

                        // isServicePrint true makes GetProductOptions pass the service-print flag
                        // on to PricingHelper.GetTier.
                        IProductOptions productOptions = GetProductOptions(productID, btcDestinationServiceLevelInfo, getProductMaxItems, true);

                        if (productOptions != null)
                        {
                            additionalAppOptionsBTC.ProductOptionsList.Add(productOptions);
                        }
                    }
                }

                if (serviceLevelCollection != null && !serviceLevelCollection.Disposed)
                {
                    serviceLevelCollection.Dispose();
                }
            }

            if (additionalAppOptionsBTC.ProductOptionsList.Count > 0)
            {
                return additionalAppOptionsBTC;
            }

            return null;
        }

        /// <summary>
        /// Fixed-disk path: one product from OutputProduct, priced with no tier at the destination
        /// named by OutputDevices. Both settings must be non-blank, and a pricing exception is
        /// logged and gives null. The entry gets no app id, immediacy or service level.
        /// </summary>
        private IAdditionalAppOptions GetFixedDiskAdditionalAppOptions(ISettingsSource src)
        {
            IAdditionalAppOptions additionalAppOptions = new AdditionalAppOptions();

            string outputProduct = src["OutputProduct"];
            string outputDevices = src["OutputDevices"];

            if (!string.IsNullOrWhiteSpace(outputProduct)
                && !string.IsNullOrWhiteSpace(outputDevices))
            {
                // Get the available data, create the "campaign"
                try
                {
                    IProductOptions productOptions = new ProductOptions();
                    string formattedPrice;
                    decimal priceValue;
                    bool isBandedPrice;
                    PricingHelper.GetUnitPriceWithValue(outputProduct, outputDevices, null, out formattedPrice, out priceValue, out isBandedPrice);

                    productOptions.ProductID = outputProduct;
                    IServiceLevelPriceInfo info = new ServiceLevelPriceInfo();
                    if (priceValue > 0.0M)
                    {
                        info.FormattedPrice = formattedPrice;
                        info.PriceValue = priceValue;
                        info.IsExactPrice = !isBandedPrice;
                    }

                    info.Destination = outputDevices;

                    productOptions.ServiceLevelPriceInfoList.Add(info);

                    additionalAppOptions.ProductOptionsList.Add(productOptions);
                }
                catch (Exception e)
                {
                    _logger.LogErr("Error getting disk starting price: " + e.ToString());
                }
            }

            if (additionalAppOptions.ProductOptionsList.Count > 0)
            {
                return additionalAppOptions;
            }

            return null;
        }

        /// <summary>
        /// Document charge path for the two document apps. Each catalog product at an available
        /// destination is mapped to its charge product through the DocumentProductChargePrivate
        /// config section, keyed by the product id, and the charge product is priced for quantity 1
        /// at the first available destination. The entries carry the charge product id, not the
        /// catalog product id.
        /// </summary>
        private IAdditionalAppOptions GetDocumentChargeAdditionalAppOptions(ISettingsSource src, string mediaType, string applicationID)
        {
            string categories = src["ProductCategories"];
            string selectedCategories = src["State\\categories"];
            string[] categoriesArray = null;

            if (!string.IsNullOrWhiteSpace(categories))
            {
                categoriesArray = categories.Split(',');
            }
            else if (!string.IsNullOrWhiteSpace(selectedCategories))
            {
                categoriesArray = selectedCategories.Split(',');
            }
            else
            {
                return null;
            }

            List<string> destinations = GetDestinations(mediaType);
            if (destinations == null || destinations.Count == 0)
            {
                return null;
            }

            IAdditionalAppOptions additionalAppOptions = new AdditionalAppOptions();
            Hashtable searchParms = new Hashtable();
            string outputImmediacy = src["State\\output-immediacy"];
            // Here behind-the-counter depends only on output-immediacy containing "btc"; the APEX
            // enabler is not consulted. The flag also selects destinations with levels above 1
            // below.
            bool isBtc = !string.IsNullOrWhiteSpace(outputImmediacy) && outputImmediacy.Contains("btc");
            
            if (isBtc)
            {
                searchParms.Add(eDestinationProperty.SUPPORTS_MULTIAPEX, "true");
            }

            ProductSelectionList products = ProductSupportMgr.Mgr.GetProducts(categoriesArray,
                null,
                null,
                null,
                0,
                destinations.ToArray(),
                searchParms,
                null,
                true);

            if (products != null)
            {
                IRowCollection serviceLevelCollection = ((IBOFactory)new BOFactory()).GetBO("ServiceLevelCollection", true) as IRowCollection;

                foreach (ProductSelectionItem sItem in products)
                {
                    IProductOptions productOptions = new ProductOptions();

                    try
                    {
                        List<string> availableDestinations = GetAvailableDestinations(sItem.ProductID, destinations, isBtc, serviceLevelCollection);
                        if (availableDestinations == null || availableDestinations.Count == 0)
                        {
                            // continue inside the try moves on to the next product and discards
                            // the product options created above.
                            continue;
                        }

                        string chargeProduct = Cfg.GetString(DocumentProductChargePrivate, sItem.ProductID);
                        string formattedPrice;
                        decimal priceValue;
                        bool isBandedPrice;
                        PricingHelper.GetChargeUnitPriceWithValue(chargeProduct, availableDestinations[0], null, 1, out formattedPrice, out priceValue, out isBandedPrice);

                        productOptions.ProductID = chargeProduct;
                        IServiceLevelPriceInfo info = new ServiceLevelPriceInfo()
                        {
                            MenuItemID = applicationID,
                            OutputImmediacy = outputImmediacy,
                            Destination = availableDestinations[0]
                        };

                        if (priceValue > 0.0M)
                        {
                            info.FormattedPrice = formattedPrice;
                            info.PriceValue = priceValue;
                            info.IsExactPrice = !isBandedPrice;
                        }

                        productOptions.ServiceLevelPriceInfoList.Add(info);

                        additionalAppOptions.ProductOptionsList.Add(productOptions);
                    }
                    catch (Exception e)
                    {
                        _logger.LogErr("Error getting unit price: " + e.Message);
                    }
                }

                if (serviceLevelCollection != null && !serviceLevelCollection.Disposed)
                {
                    serviceLevelCollection.Dispose();
                }
            }

            if (additionalAppOptions.ProductOptionsList.Count > 0)
            {
                return additionalAppOptions;
            }
            return null;
        }

        /// <summary>
        /// The overloads funnel into the four-argument form, with getProductMaxItems and
        /// isServicePrint defaulting to false.
        /// </summary>
        public IProductOptions GetProductOptions(string productID, IDestinationServiceLevelInfo destinationServiceLevelInfo)
        {
            return GetProductOptions(productID, destinationServiceLevelInfo, false, false);
        }

        public IProductOptions GetProductOptions(string productID, IDestinationServiceLevelInfo destinationServiceLevelInfo, bool getProductMaxItems)
        {
            return GetProductOptions(productID, destinationServiceLevelInfo, getProductMaxItems, false);
        }

        public IProductOptions GetProductOptions(string product, string destination,
            string appMultiBTCUserModeKey, bool getProductMaxItems = false)
        {
            return GetProductOptions(product, destination, appMultiBTCUserModeKey, getProductMaxItems, false);
        }

        /// <summary>
        /// Looks up service-level info for a single destination and prices it; null when the helper
        /// returns no info.
        /// </summary>
        public IProductOptions GetProductOptions(string product, string destination, 
            string appMultiBTCUserModeKey, bool getProductMaxItems, bool isServicePrint)
        {
            IDestinationServiceLevelInfo destinationServiceLevelInfo = DestinationServiceLevelHelper.GetDestinationServiceLevelInfo(product,
                new string[] {destination},
                appMultiBTCUserModeKey);
            
            if (destinationServiceLevelInfo == null)
            {
                return null;
            }

            return GetProductOptions(product, destinationServiceLevelInfo, getProductMaxItems, isServicePrint);
        }
        
        /// <summary>
        /// Builds one price entry per destination and service level. Royalty products (listed in
        /// CyteraProducts) are priced at the RBC tier, and also at the normal tier when they have
        /// non-royalty content or allow textures; the lower positive price wins, and the entry
        /// becomes inexact when the two differ. Other products use the normal tier. An entry that
        /// throws is logged and skipped, and null is returned when no entry was produced. A blank
        /// productID or null info returns an empty ProductOptions with no id.
        /// </summary>
        public IProductOptions GetProductOptions(string productID, IDestinationServiceLevelInfo destinationServiceLevelInfo, bool getProductMaxItems, bool isServicePrint)
        {
            IProductOptions productOptions = new ProductOptions();
            if (!string.IsNullOrWhiteSpace(productID) &&
                destinationServiceLevelInfo != null)
                {
                bool isRoyaltyProduct = HasRoyaltyProducts(productID);
                bool hasContent = false;
                bool isAllowTextures = false;

                if (isRoyaltyProduct)
                {
                    hasContent = HasNonRoyaltyContent(productID);
                    isAllowTextures = AllowsTextures(productID);
                }

                // Destinations are taken from AvailableDestinations, and each one must also be a
                // key in ServiceLevelsForDestinations.
                foreach (string destination in destinationServiceLevelInfo.AvailableDestinations)
                {
                    foreach (IServiceLevelInfo serviceLevelInfo in destinationServiceLevelInfo.ServiceLevelsForDestinations[destination])
                    {
                        try
                        {
                            string formattedPrice = "";
                            decimal priceValue = 0.0M;
                            bool isExactPrice = true;
                            bool contentFeeBandedPrice = false;
                            bool contentFeeExists = false;
                            string rbcFormattedPrice = "";
                            decimal rbcPriceValue = 0.0M;

                            if (isRoyaltyProduct)
                            {
                                string tier = PricingHelper.GetRBCTier(productID, destination, serviceLevelInfo.ServiceLevelTagMap.Key);
                                PricingHelper.GetUnitPriceWithValue(productID, destination, tier, out rbcFormattedPrice, out rbcPriceValue, out contentFeeExists);

                                if (hasContent || isAllowTextures)
                                {
                                    tier = PricingHelper.GetTier(productID, destination, serviceLevelInfo.ServiceLevelTagMap.Key,isServicePrint);
                                    PricingHelper.GetUnitPriceWithValue(productID, destination, tier, out formattedPrice, out priceValue, out contentFeeBandedPrice);

                                    // Example: RBC 4.00 and normal 6.00 show 4.00 as inexact; RBC
                                    // 7.00 and normal 6.00 keep 6.00 but mark it inexact; equal
                                    // prices stay exact. When either price is zero, the normal
                                    // price is kept unchanged.
                                    if (rbcPriceValue > 0.0M && priceValue > 0.0M && rbcPriceValue < priceValue)
                                    {
                                        priceValue = rbcPriceValue;
                                        formattedPrice = rbcFormattedPrice;
                                        isExactPrice = false;
                                    }
                                    else if (rbcPriceValue > 0.0M && priceValue > 0.0M && rbcPriceValue > priceValue)
                                    {
                                        isExactPrice = false;
                                    }
                                }
                                else
                                {
                                    // Royalty-only product: the RBC price is used, exact unless
                                    // the RBC lookup reported it banded. contentFeeBandedPrice
                                    // stays false on this path, so no bands are attached.
                                    if (rbcPriceValue > 0.0M)
                                    {
                                        priceValue = rbcPriceValue;
                                        formattedPrice = rbcFormattedPrice;
                                        isExactPrice = !contentFeeExists;
                                    }
                                }
                            }
                            else
                            {
                                string tier = PricingHelper.GetTier(productID, destination, serviceLevelInfo.ServiceLevelTagMap.Key, isServicePrint);
                                PricingHelper.GetUnitPriceWithValue(productID, destination, tier, out formattedPrice, out priceValue, out contentFeeBandedPrice);
                                isExactPrice = !contentFeeBandedPrice;

                                // For greeting-card products at EIA in the UM_CLO_S2H_MODE user
                                // mode, the display string is re-priced for the configured initial
                                // quantity and wrapped in the Cards.Pricing-S2H text. priceValue
                                // still comes from the unit-price call above, so only the
                                // displayed text changes.
                                if (UserModeSettings.IsEnabled("UM_CLO_S2H_MODE") && destination == "EIA" && productID.ToLower().Contains("greeting"))
                                {
                                    int initialQuantity = GreetingCardsSettings.InitialQuantity;

                                    GetPrice(productID, destination, tier, initialQuantity, out formattedPrice, out contentFeeBandedPrice);
                                    formattedPrice = MediaSupport.Instance.GetTextStringSubst("Cards.Pricing-S2H", new string[] { initialQuantity.ToString(CultureInfo.CurrentCulture), formattedPrice }, Languages.Current);
                                }
                            }

                            productOptions.ProductID = productID;
                            IServiceLevelPriceInfo info = new ServiceLevelPriceInfo();

                            // Price fields are filled only for positive prices. Otherwise
                            // FormattedPrice stays null, PriceValue 0 and IsExactPrice false, and
                            // the starting-price helpers skip the entry.
                            if (priceValue > 0.0M)
                            {
                                info.FormattedPrice = formattedPrice;
                                info.PriceValue = priceValue;
                                info.IsExactPrice = isExactPrice;
                            }

                            if (rbcPriceValue > 0.0M)
                            {
                                info.RBCFormattedPrice = rbcFormattedPrice;
                                info.RBCPriceValue = rbcPriceValue;
                            }

                            info.ServiceLevelValue = serviceLevelInfo.ServiceLevelTagMap.Key;
                            info.ServiceLevelTag = GetServiceLevelString(serviceLevelInfo.ServiceLevelTagMap.Value);
                            info.Destination = destination;

                            // Bands are attached for banded prices while pricing is enabled,
                            // unless the product is in the excluded list read by the constructor.
                            // The tier is recomputed the same way as for the normal price.
                            if (contentFeeBandedPrice && PricingHelper.PricingEnabled && !_showPriceBandsExcludedProducts.Contains(productID))
                            {
                                string tier = PricingHelper.GetTier(productID, destination,
                                    serviceLevelInfo.ServiceLevelTagMap.Key,
                                    isServicePrint);

                                PriceableItem pi = PricingHelper.GetPriceableItem(productID, destination, tier);
                                info.PriceBands = GetPriceBands(pi);
                            }

                            productOptions.ServiceLevelPriceInfoList.Add(info);

                            // Looked up for every entry, and each lookup overwrites the
                            // product-level value with the same result.
                            if (getProductMaxItems)
                            {
                                productOptions.ProductMaxItems = GetProductMaxItems(productID);
                            }
                        }
                        catch (Exception e)
                        {
                            _logger.LogErr("Error getting unit price: " + e.Message);
                        }
                    }
                }

                if (productOptions.ServiceLevelPriceInfoList.Count == 0)
                {
                    return null;
                }
            }

            return productOptions;
        }

        /// <summary>
        /// Calls the overload below with no destination filter.
        /// </summary>
        public List<IServiceLevelPriceInfo> GetProductServiceLevelOptions(string productID, bool isBtc)
        {
            return GetProductServiceLevelOptions(productID, null, isBtc);
        }

        /// <summary>
        /// Reads cached options only and computes nothing. In each cached entry it finds the first
        /// product with this id; when a destination is given, that product's first level must be at
        /// it. Levels with value 1 count as front of counter, levels above 1 as behind the counter,
        /// and levels with no value match neither. The first cached entry that yields any level
        /// ends the search, so levels from different entries are never combined. Returns an empty
        /// list when nothing matches.
        /// </summary>
        public List<IServiceLevelPriceInfo> GetProductServiceLevelOptions(string productID, string destination, bool isBtc)
        {
            List<IServiceLevelPriceInfo> serviceLevelsForProduct = new List<IServiceLevelPriceInfo>();

            if (!string.IsNullOrEmpty(productID))
            {
                foreach (var item in _cache.Values)
                {
                    if (item != null && item.ProductOptionsList != null)
                    {
                        IProductOptions foundOption = item.ProductOptionsList.FirstOrDefault(p => p.ProductID == productID);
                        if (!string.IsNullOrEmpty(destination))
                        {
                            if (foundOption != null && foundOption.ServiceLevelPriceInfoList != null && foundOption.ServiceLevelPriceInfoList.Count > 0 &&
                                foundOption.ServiceLevelPriceInfoList[0].Destination == destination)
                            {
                                foreach (var level in foundOption.ServiceLevelPriceInfoList)
                                {
                                    if ((isBtc && level.ServiceLevelValue > 1) ||
                                        (!isBtc && level.ServiceLevelValue == 1))
                                    {
                                        serviceLevelsForProduct.Add(level);
                                    }
                                }

                                if (serviceLevelsForProduct.Count > 0)
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            if (foundOption != null && foundOption.ServiceLevelPriceInfoList != null && foundOption.ServiceLevelPriceInfoList.Count > 0)
                            {
                                foreach (var level in foundOption.ServiceLevelPriceInfoList)
                                {
                                    if ((isBtc && level.ServiceLevelValue > 1) ||
                                        (!isBtc && level.ServiceLevelValue == 1))
                                    {
                                        serviceLevelsForProduct.Add(level);
                                    }
                                }
                                if (serviceLevelsForProduct.Count > 0)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return serviceLevelsForProduct;
        }

        /// <summary>
        /// Groups products by their ProductCategory; see CategoryProductMap.
        /// </summary>
        public ICategoryProductMap GetCategoryProductMap(List<IProductOptions> products)
        {
            return new CategoryProductMap(products);
        }

        /// <summary>
        /// Same as the quantity overload with a minimum quantity of 1.
        /// </summary>
        public void GetPrice(string productID, string destination, string tier, out string price, out bool isBandedPrice)
        {
            GetPrice(productID, destination, tier, 1, out price, out isBandedPrice);
        }

        /// <summary>
        /// Display price for a product at a destination and level. Royalty products get the RBC
        /// price, plus the normal price if they have non-royalty content or allow textures; a
        /// non-positive price becomes an empty string. In Cytera mode the RBC string is returned as
        /// unbanded, even when it is empty. Otherwise, when both prices are positive, the lower one
        /// is shown and marked banded; an RBC price alone is shown, banded when the RBC lookup
        /// reported it. Any exception gives an empty, unbanded price.
        /// </summary>
        public void GetPrice(string productID, string destination, int serviceLevel, out string price, out bool isBandedPrice) 
        {
            try
            {
                price = "";
                isBandedPrice = false;
                decimal priceValue = 0.0M;
                bool contentFeeExists = false;
                string rbcFormattedPrice = "";
                decimal rbcPriceValue = 0.0M;

                if (HasRoyaltyProducts(productID))
                {
                    string tier = PricingHelper.GetRBCTier(productID, destination, serviceLevel);
                    PricingHelper.GetUnitPriceWithValue(productID, destination, tier, out rbcFormattedPrice, out rbcPriceValue, out contentFeeExists);
                    if (rbcPriceValue <= 0)
                    {
                        rbcFormattedPrice = "";
                    }

                    if (HasNonRoyaltyContent(productID) || AllowsTextures(productID))
                    {
                        tier = PricingHelper.GetTier(productID, destination, serviceLevel);
                        PricingHelper.GetUnitPriceWithValue(productID, destination, tier, out price, out priceValue, out isBandedPrice);

                        if (priceValue <= 0)
                        {
                            price = "";
                        }
                    }
                }
                else
                {
                    string tier = PricingHelper.GetTier(productID, destination, serviceLevel);
                    PricingHelper.GetUnitPriceWithValue(productID, destination, tier, out price, out priceValue, out isBandedPrice);

                    if (priceValue <= 0)
                    {
                        price = "";
                    }
                }

                // Example outside Cytera mode: RBC 3.00 and normal 5.00 return the RBC string as
                // banded; RBC 6.00 and normal 5.00 keep the normal string but mark it banded.
                if (IsCyteraMode)
                {
                    price = rbcFormattedPrice;
                    isBandedPrice = false;
                }
                else if (rbcPriceValue > 0.0M && priceValue > 0.0M && rbcPriceValue < priceValue)
                {
                    price = rbcFormattedPrice;
                    isBandedPrice = true;
                }
                else if (rbcPriceValue > 0.0M && priceValue > 0.0M && rbcPriceValue > priceValue)
                {
                    isBandedPrice = true;
                }
                else if (rbcPriceValue > 0.0M && priceValue <= 0.0M)
                {
                    price = rbcFormattedPrice;
                    isBandedPrice = contentFeeExists;
                }
            }
            catch (Exception e)
            {
                price = "";
                isBandedPrice = false;
                _logger.LogErr("Error getting unit price: " + e.Message);
            }
        }

        /// <summary>
        /// Unit price for a minimum quantity. The string is null when the price is not positive or
        /// when the lookup throws; the exception is logged.
        /// </summary>
        public void GetPrice(string productID, string destination, string tier, int minimumQuantity, out string unitPriceStr, out bool isBandedPrice)
        {
            unitPriceStr = null;
            decimal unitPriceValue = 0;
            isBandedPrice = false;

            try
            {
                PricingHelper.GetUnitPriceWithValue(productID, destination, tier, minimumQuantity, out unitPriceStr, out unitPriceValue, out isBandedPrice);

                if (unitPriceValue <= 0)
                {
                    unitPriceStr = null;
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("GetPrice error: " + e.Message);
                unitPriceStr = null;
                unitPriceValue = 0;
            }
        }

        /// <summary>
        /// Same contract as the minimum-quantity GetPrice, but it goes through PricingHelper's
        /// skip-banded lookup and returns no banded flag.
        /// </summary>
        public void GetPriceSkipBanded(string productID, string destination, string tier, int minimumQuantity, out string unitPriceStr)
        {
            unitPriceStr = null;
            decimal unitPriceValue = 0;

            try
            {
                PricingHelper.GetUnitPriceSkipBanded(productID, destination, tier, minimumQuantity, out unitPriceStr, out unitPriceValue);

                if (unitPriceValue <= 0)
                {
                    unitPriceStr = null;
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("GetPrice error: " + e.Message);
                unitPriceStr = null;
                unitPriceValue = 0;
            }
        }

        /// <summary>
        /// Lowest positive unit price among the products at one destination. The tier is derived
        /// from the first product and reused for every product. Prices of 99999 or more never beat
        /// the initial minimum and are ignored, and null is returned when no product has a usable
        /// price. A product whose lookup throws is logged and skipped.
        /// </summary>
        public string GetStartingPrice(List<string> productIDs, string destination, int serviceLevel)
        {
            string startingPriceString = null;
            decimal minPrice = 99999;

            if (productIDs != null && productIDs.Count > 0)
            {
                string tier = PricingHelper.GetTier(productIDs[0], destination, serviceLevel);

                foreach (string productID in productIDs)
                {
                    try
                    {
                        string unitPriceStr;
                        decimal unitPriceValue;
                        bool isBandedPrice;

                        PricingHelper.GetUnitPriceWithValue(productID, destination, tier, out unitPriceStr, out unitPriceValue, out isBandedPrice);

                        if (unitPriceValue > 0.0M && unitPriceValue < minPrice)
                        {
                            startingPriceString = unitPriceStr;
                            minPrice = unitPriceValue;
                        }
                    }
                    catch (Exception e)
                    {
                        _logger.LogErr("Error getting starting price: " + e.Message);
                    }
                }
            }

            return startingPriceString;
        }

        /// <summary>
        /// Same as above, except that each item derives its tier from its own destination and
        /// service level.
        /// </summary>
        public string GetStartingPrice(ProductSelectionList productList)
        {
            string startingPriceString = null;
            decimal minPrice = 99999;

            if (productList != null && productList.Count > 0)
            {
                foreach (ProductSelectionItem sItem in productList)
                {
                    try
                    {
                        string tier = PricingHelper.GetTier(sItem.ProductID, sItem.Destination, sItem.ServiceLevel);
                        string unitPriceStr;
                        decimal unitPriceValue;
                        bool isBandedPrice;

                        PricingHelper.GetUnitPriceWithValue(sItem.ProductID, sItem.Destination, tier, out unitPriceStr, out unitPriceValue, out isBandedPrice);

                        if (unitPriceValue > 0.0M && unitPriceValue < minPrice)
                        {
                            startingPriceString = unitPriceStr;
                            minPrice = unitPriceValue;
                        }
                    }
                    catch (Exception e)
                    {
                        _logger.LogErr("Error getting product starting price: " + e.Message);
                    }
                }
            }

            return startingPriceString;
        }

        /// <summary>
        /// Display starting price across product options. isHardBanded turns true once a minimum
        /// exists and any later product's starting price differs from it, including a product
        /// priced 0. The cheapest positive product is wrapped in Pricing.StartingAt when prices
        /// differ or its first level is inexact. Example: 0.39 then 0.49 give the StartingAt text
        /// with 0.39, and 0.39 twice with exact first levels give plain 0.39. Returns an empty
        /// string when no product has a positive price.
        /// </summary>
        public string GetStartingPrice(List<IProductOptions> productOptions)
        {
            string startingPrice = "";

            bool isHardBanded = false;
            decimal minPrice = 99999;
            IProductOptions temp = null;

            foreach (IProductOptions item in productOptions)
            {
                if (minPrice < 99999 && item.StartingPriceValue != minPrice)
                {
                    isHardBanded = true;
                }

                if (item.StartingPriceValue < minPrice && item.StartingPriceValue > 0)
                {
                    temp = item;
                    minPrice = item.StartingPriceValue;
                }
            }

            if (temp != null)
            {
                if (isHardBanded || !temp.ServiceLevelPriceInfoList[0].IsExactPrice)
                {
                    startingPrice = MediaSupport.Instance.GetTextStringSubst("Pricing.StartingAt", new string[] { temp.FormattedStartingPrice });
                }
                else
                {
                    startingPrice = temp.FormattedStartingPrice;
                }
            }

            return startingPrice;
        }

        /// <summary>
        /// Converts the priceable item's bands into band infos. A null item, or one with more bands
        /// than PriceBandsHelper's configurable maximum, yields an empty list, and bands whose info
        /// lookup returns false are skipped. The formatted price includes the fee: price 0.30 with
        /// fee 0.05 displays as 0.35.
        /// </summary>
        private List<IPriceBandInfo> GetPriceBands(PriceableItem pi)
        {
            List<IPriceBandInfo> list = new List<IPriceBandInfo>();

            if (pi != null && pi.NumPriceBands <= PriceBandsHelper.Instance.MaxConfigurablePriceBands)
            {
                for (int i = 0; i < pi.NumPriceBands; i++)
                {
                    decimal fee = 0;
                    int bandStart = 0; 
                    int bandEnd = 0; 
                    decimal price = 0;

                    if (pi.GetPriceBandInfo(i, ref bandStart, ref bandEnd, ref price, ref fee))
                    {
                        list.Add(new PriceBandInfo() { Minimum = bandStart, Maximum = bandEnd, PriceValue = price, FeeValue = fee, FormattedPrice = PricingHelper.FormatAmount(price + fee) });
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Collects enabled destinations for each comma-separated media type, without duplicates
        /// and in first-seen order. Names must match eMediaType exactly, case and spaces included.
        /// A name that is not defined reuses the previously parsed type, or the enum value 0 for
        /// the first name; for example, "A,B" with B undefined queries type A twice.
        /// </summary>
        private List<string> GetDestinations(string mediaType)
        {
            eMediaType mt = (eMediaType)0;
            string[] availableDestinations = null;
            List<string> destinations = new List<string>();

            // Callers pass only media types already checked as non-blank, so Split always has
            // input.
            string[] mediaList = mediaType.Split(',');
            for (int i = 0; i < mediaList.Length; i++)
            {
                if (Enum.IsDefined(typeof(eMediaType), mediaList[i]))
                {
                    mt = (eMediaType)Enum.Parse(typeof(eMediaType), mediaList[i]);
                }
                DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(mt, out availableDestinations);
                if (availableDestinations != null)
                {
                    foreach (string destination in availableDestinations)
                    {
                        if (!destinations.Contains(destination))
                        {
                            destinations.Add(destination);
                        }
                    }
                }
            }

            return destinations;
        }

        /// <summary>
        /// Keeps destinations where the product is priceable and an enabled service-level row of
        /// the right kind exists: level 1 for front of counter, above 1 for behind the counter. The
        /// first matching row decides: thermal, inkjet, laser and transfer destinations need a
        /// positive MaxPrintWidth and MaxPrintHeight, and any other kind qualifies. A destination
        /// whose checks throw is logged as a warning and skipped. When more than one survives,
        /// ProductSupportMgr narrows the list for the product.
        /// </summary>
        private List<string> GetAvailableDestinations(string productID, List<string> destinations, bool isBtc, IRowCollection serviceLevelCol)
        {
            List<string> availableDestinations = new List<string>();

            foreach (string destination in destinations)
            {
                try
                {
                    if (PricingHelper.GetPriceableItem(productID, destination) != null)
                    {
                        bool storeDestination = false;

                        // Quotes in the destination are doubled so the value cannot end the
                        // filter's string literal.
                        IRow[] rows = serviceLevelCol.GetRows(true, "[Destination]='" + EscapeFilterValue(destination) + "' and [IsEnabled]=1");

                        if (rows != null && rows.Length > 0)
                        {
                            foreach (IRow row in rows)
                            {
                                // The casts unbox the row values directly, so a column value of
                                // another type throws, is caught below, and skips the destination.
                                int serviceLevel = (int)row["ServiceLevel"];

                                if ((isBtc && serviceLevel > 1) ||
                                    (!isBtc && serviceLevel == 1))
                                {
                                    if (DestinationMgr.Mgr.IsThermalDestination(destination)
                                        || DestinationMgr.Mgr.IsInkJetDestination(destination)
                                        || DestinationMgr.Mgr.IsLaserDestination(destination)
                                        || DestinationMgr.Mgr.IsTransferDestination(destination))
                                    {
                                        double maxPrintWidth = (double)row["MaxPrintWidth"];
                                        double maxPrintHeight = (double)row["MaxPrintHeight"];

                                        // Example: a thermal row with width 4.0 and height 0.0
                                        // excludes the destination.
                                        storeDestination = ((maxPrintWidth > 0.0 && maxPrintHeight > 0.0) == true);
                                        // Only the first row of the requested kind is examined;
                                        // later rows for the same destination are not consulted.
                                        break;
                                    }
                                    else
                                    {
                                        storeDestination = true;
                                        break;
                                    }
                                }
                            }

                        }

                        if (storeDestination)
                            availableDestinations.Add(destination);
                    }
                }
                catch (Exception e)
                {
                    if (string.IsNullOrWhiteSpace(destination))
                    {
                        _logger.LogWarn("Error GetAvailableDestinations: invalid destination");
                    }
                    else
                    {
                        _logger.LogWarn("Error GetAvailableDestinations ID: " + productID + " Destination: " + destination + " " + e.Message);
                    }
                }
            }

            // Needs to be a disk check...
            if (availableDestinations.Count > 1)
            {
                // The filter works on an array passed by ref, so the list is converted to an array
                // and rebuilt from the narrowed result.
                string[] removingExcess = availableDestinations.ToArray();
                ProductSupportMgr.Mgr.FilterProductDestinations(productID, ref removingExcess);
                availableDestinations = removingExcess.ToList();
            }

            return availableDestinations;
        }

        /// <summary>
        /// Destination of the product's first ProductDestination row; an empty string when there is
        /// none.
        /// </summary>
        private string GetProductDestination(string productID)
        {
            string destination = "";

            IRowCollectionBase boProducts = ((IBOFactory)new BOFactory()).GetBONoRows("ProductDestinationCollection") as IRowCollectionBase;
            IRow[] rows = boProducts.GetRows(true, "ProductId = '" + EscapeFilterValue(productID) + "'");

            if (rows.Length > 0)
            {
                destination = rows[0]["Destination"].ToString();
            }

            boProducts.Dispose();

            return destination;
        }

        /// <summary>
        /// Collects up to two products from the CD settings and uses PictureCDArchive when neither
        /// is set. Errors are logged, and whatever was collected is returned.
        /// </summary>
        private List<string> GetCDProducts(ISettingsSource src)
        {
            List<string> cdProducts = new List<string>();

            try
            {
                string pictureCDProductNames = src["State\\picturecd-product"];
                string archiveCDProducts = src["State\\archivecd-product"];

                if (string.IsNullOrWhiteSpace(pictureCDProductNames)
                    && string.IsNullOrWhiteSpace(archiveCDProducts))
                {
                    cdProducts.Add("PictureCDArchive"); // fall back incase the keys do not exist.
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(pictureCDProductNames))
                    {
                        cdProducts.Add(pictureCDProductNames);
                    }

                    if (!string.IsNullOrWhiteSpace(archiveCDProducts))
                    {
                        cdProducts.Add(archiveCDProducts);
                    }
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("Error getting CD products: " + e.ToString());
            }

            return cdProducts;
        }

        /// <summary>
        /// Reads the product's destination-independent MaxNumInputsPerPage property. Exactly one
        /// row must match, otherwise the value stays 0. Collage products subtract one, so 5 becomes
        /// 4 and 0 becomes -1, and a negative result returns null. A blank id returns 0.
        /// </summary>
        private int? GetProductMaxItems(string productID)
        {
            int productMaxItems = 0;

            if (!string.IsNullOrWhiteSpace(productID))
            {
                IRowCollectionBase boProducts = ((IBOFactory)new BOFactory()).GetBONoRows("ProductPropertyCollection") as IRowCollectionBase;

                IRow[] rows = null;

                rows = boProducts.GetRows(false, string.Format("[ProductIdentifier] = '{0}' AND [Destination] IS NULL AND [PropertyName] = '{1}'",
                    EscapeFilterValue(productID),
                    "MaxNumInputsPerPage"));

                if (rows.Length == 1)
                {
                    // int.Parse throws on a non-numeric value, and the exception goes to the
                    // caller's handler.
                    productMaxItems = int.Parse((string)rows[0]["PropertyValue"]);
                    if (productID.ToLower().Contains("collage"))
                    {
                        productMaxItems--; // Because collages can't have the last image removed.
                    }
                }

                boProducts.Dispose();
            }

            if (productMaxItems >= 0)
            {
                return productMaxItems;
            }

            return null;
        }

        /// <summary>
        /// Exact, case-sensitive membership test against the CyteraProducts config list.
        /// </summary>
        private bool HasRoyaltyProducts(string productID)
        {
            if (!string.IsNullOrWhiteSpace(productID))
            {
                foreach (string item in CyteraProducts)
                {
                    if (productID.Equals(item))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The same membership test against ContentProducts.
        /// </summary>
        private bool HasNonRoyaltyContent(string productID)
        {
            if (!string.IsNullOrWhiteSpace(productID))
            {
                foreach (string item in ContentProducts)
                {
                    if (productID.Equals(item))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// True when the product has any destination-independent CommonThemeUniquifier property
        /// row.
        /// </summary>
        private bool AllowsTextures(string productID)
        {
            IRowCollectionBase boProducts = ((IBOFactory)new BOFactory()).GetBONoRows("ProductPropertyCollection") as IRowCollectionBase;

            bool allowTextures = boProducts.GetRows(false, string.Format("[ProductIdentifier] = '{0}' AND [Destination] IS NULL AND [PropertyName] = '{1}'",
                EscapeFilterValue(productID),
                "CommonThemeUniquifier")).Length > 0;

            boProducts.Dispose();

            return allowTextures;
        }

        /// <summary>
        /// Doubles single quotes for the row-filter strings, so Kid's becomes Kid''s; null passes
        /// through unchanged.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }


        /// <summary>
        /// Loaded from config on first use and then kept; the value is split on commas without
        /// trimming.
        /// </summary>
        private List<string> CyteraProducts
        {
            get
            {
                if (_cyteraProducts == null)
                {
                    _cyteraProducts = Cfg.GetString("ContentProductsPrivate\\CyteraProducts", "ProductIdentifiers", "").Split(',').ToList<string>();
                }
                return _cyteraProducts;
            }
        }

        private List<string> ContentProducts
        {
            get
            {
                if (_contentProducts == null)
                {
                    _contentProducts = Cfg.GetString("ContentProductsPrivate", "ProductIdentifiers", "").Split(',').ToList<string>();
                }

                return _contentProducts;
            }
        }

        /// <summary>
        /// The product's BaseSizeID property when one exists, otherwise the product id itself; null
        /// for a blank id.
        /// </summary>
        public string LookupBaseSizePropertyValue(string productID)
        {
            string propertyValue = null;

            if (!string.IsNullOrWhiteSpace(productID))
            {
                IRowCollection boProductProps = ((IBOFactory)new BOFactory()).GetBONoRows("ProductPropertyCollection") as IRowCollection;
                string baseSizeFilter = string.Format(ProductPropertyFilter, EscapeFilterValue(productID));
                IRow[] rows = boProductProps.GetRows(true, baseSizeFilter);

                if (rows.Length > 0)
                {
                    propertyValue = rows[0]["propertyValue"].ToString();
                }
                else
                {
                    propertyValue = productID;
                }

                boProductProps.Dispose();
            }

            return propertyValue;
        }

        /// <summary>
        /// Config text in the mounted photo panel section whose value name is the service level
        /// number, so level 2 reads the value named "2".
        /// </summary>
        public string GetMountedPhotoPanelServiceLevelString(int serviceLevel)
        {
            return Cfg.GetString(ServiceLevelHelperKey + MountedPhotoPanelServiceLevelsKey, serviceLevel.ToString());
        }

        /// <summary>
        /// Maps a service-level tag through the pricing service levels section; an unmapped tag is
        /// returned unchanged.
        /// </summary>
        private string GetServiceLevelString(string mappingString)
        {
            return Cfg.GetString(ServiceLevelHelperKey + PricingServiceLevelsKey, mappingString, mappingString);
        }

        /// <summary>
        /// Same category source rule as the product path, but returns an empty array instead of
        /// null when neither setting is present.
        /// </summary>
        private string[] GetApplicationCategories(ISettingsSource src)
        {
            string productCategories = src["ProductCategories"];
            string selectedCategories = src["State\\categories"];

            if (!string.IsNullOrWhiteSpace(productCategories))
            {
                return productCategories.Split(',');
            }
            else if (!string.IsNullOrWhiteSpace(selectedCategories))
            {
                return selectedCategories.Split(',');
            }

            return new string[0];
        }

        /// <summary>
        /// Read from config on every access, so a changed setting takes effect without clearing the
        /// cache; the nested AdditionalAppOptions has its own copy of this check.
        /// </summary>
        private bool IsCyteraMode
        {
            get
            {
                return Cfg.GetBool("MainMenuSettings\\", "CyteraMode", false);
            }
        }

        /// <summary>
        /// Only the id is lowercased, and each filter is tested as a substring of it, so only
        /// filters written in lower case can match.
        /// </summary>
        public bool IsPanelApp(string appID)
        {
            bool isPanelApp = false;
            if (!string.IsNullOrWhiteSpace(appID))
            {
                string baseAppName = appID.ToLower();
                foreach (string item in _panelAppFilters)
                {
                    if (baseAppName.Contains(item))
                    {
                        isPanelApp = true;
                        break;
                    }
                }
            }
            return isPanelApp;
        }
        #endregion

        /// <summary>
        /// Container for one menu item's product options. The starting-price properties delegate to
        /// the product with the lowest positive starting price and return default values when no
        /// price is positive.
        /// </summary>
        protected class AdditionalAppOptions : IAdditionalAppOptions
        {
            public AdditionalAppOptions()
            {
                ProductOptionsList = new List<IProductOptions>();
            }

            public List<IProductOptions> ProductOptionsList
            {
                get;
                set;
            }

            public string StartingPriceProductID
            {
                get
                {
                    // Each starting-price property rescans the list. When no product has a
                    // positive price, the fallback is an empty ProductOptions, so the property
                    // returns null or 0 rather than throwing.
                    return GetStartingPriceProductOptions().ProductID;
                }
            }

            public string FormattedStartingPrice
            {
                get
                {
                    return GetStartingPriceProductOptions().FormattedStartingPrice;
                }
            }

            public decimal StartingPriceValue
            {
                get
                {
                    return GetStartingPriceProductOptions().StartingPriceValue;
                }
            }

            public decimal RBCPriceValue
            {
                get
                {
                    return GetRBCStartingPriceProductOptions().RBCPriceValue;
                }
            }

            public string RBCFormattedPrice
            {
                get
                {
                    return GetRBCStartingPriceProductOptions().RBCFormattedPrice;
                }
            }

            public string StartingPriceServiceLevelTag
            {
                get
                {
                    return GetStartingPriceProductOptions().StartingPriceServiceLevelTag;
                }
            }

            public int? StartingPriceServiceLevelValue
            {
                get
                {
                    return GetStartingPriceProductOptions().StartingPriceServiceLevelValue;
                }
            }

            /// <summary>
            /// Decides whether one price can be shown without "starting at". A single product with
            /// a single level outside Cytera mode uses that level's flag, and the PictureCD and
            /// PictureArchiveCD starting products use the first level's flag. Otherwise the price
            /// is exact only when every level of every product has the same price (and, outside
            /// Cytera mode, is flagged exact) and every product has the same starting price. Cytera
            /// mode compares RBC values and ignores the flags. Example: levels 0.39 and 0.39, both
            /// exact, give true; 0.39 and 0.49 give false.
            /// </summary>
            public bool IsExactPrice
            {
                get
                {
                    bool isExactPrice = false;

                    if (ProductOptionsList.Count == 1 && ProductOptionsList[0].ServiceLevelPriceInfoList.Count == 1 && !IsCyteraMode)
                    {
                        isExactPrice = ProductOptionsList[0].ServiceLevelPriceInfoList[0].IsExactPrice;
                    }
                    else
                    {
                        if (!string.IsNullOrWhiteSpace(StartingPriceProductID))
                        {
                            if (StartingPriceProductID.Equals("PictureCD") || StartingPriceProductID.Equals("PictureArchiveCD"))
                            {
                                if (ProductOptionsList.Count >= 1 && ProductOptionsList[0].ServiceLevelPriceInfoList.Count >= 1)
                                {
                                    isExactPrice = ProductOptionsList[0].ServiceLevelPriceInfoList[0].IsExactPrice;
                                }

                                return isExactPrice;
                            }
                        }

                        // An empty list, or a first product without levels, counts as not exact.
                        if (ProductOptionsList.Count == 0 || ProductOptionsList[0].ServiceLevelPriceInfoList.Count == 0)
                        {
                            return isExactPrice;
                        }

                        if (IsCyteraMode)
                        {
                            decimal lastOption = ProductOptionsList[0].RBCPriceValue;
                            decimal lastServiceLevel = ProductOptionsList[0].ServiceLevelPriceInfoList[0].RBCPriceValue;

                            for (int j = 0; j < ProductOptionsList.Count; j++)
                            {
                                for (int k = 0; k < ProductOptionsList[j].ServiceLevelPriceInfoList.Count; k++)
                                {
                                    if (lastServiceLevel != ProductOptionsList[j].ServiceLevelPriceInfoList[k].RBCPriceValue)
                                    {
                                        return false;
                                    }

                                    lastServiceLevel = ProductOptionsList[j].ServiceLevelPriceInfoList[k].RBCPriceValue;
                                }

                                if (lastOption != ProductOptionsList[j].RBCPriceValue)
                                {
                                    return false;
                                }
                                lastOption = ProductOptionsList[j].RBCPriceValue;
                            }

                            isExactPrice = true; 
                        }
                        else
                        {
                            decimal lastOption = ProductOptionsList[0].StartingPriceValue;
                            decimal lastServiceLevel = ProductOptionsList[0].ServiceLevelPriceInfoList[0].PriceValue;

                            for (int j = 0; j < ProductOptionsList.Count; j++)
                            {
                                for (int k = 0; k < ProductOptionsList[j].ServiceLevelPriceInfoList.Count; k++)
                                {
                                    if (ProductOptionsList[j].ServiceLevelPriceInfoList[k].IsExactPrice == false
                                        || lastServiceLevel != ProductOptionsList[j].ServiceLevelPriceInfoList[k].PriceValue)
                                    {
                                        return false;
                                    }

                                    lastServiceLevel = ProductOptionsList[j].ServiceLevelPriceInfoList[k].PriceValue;
                                }

                                if (lastOption != ProductOptionsList[j].StartingPriceValue)
                                {
                                    return false;
                                }
                                lastOption = ProductOptionsList[j].StartingPriceValue;
                            }

                            isExactPrice = true;
                        }
                    }

                    return isExactPrice;
                }
            }

            private bool IsCyteraMode
            {
                get
                {
                    return Cfg.GetBool("MainMenuSettings\\", "CyteraMode", false);
                }
            }

            private IProductOptions GetStartingPriceProductOptions()
            {
                IProductOptions productOptions = null;
                // 999999 is the initial minimum, so a starting price at or above it is never
                // selected.
                decimal minPrice = 999999;

                foreach (IProductOptions item in ProductOptionsList)
                {
                    if (item.StartingPriceValue > 0.0M && item.StartingPriceValue < minPrice)
                    {
                        productOptions = item;
                        minPrice = item.StartingPriceValue;
                    }
                }

                if (productOptions == null)
                {
                    productOptions = new ProductOptions();
                }

                return productOptions;
            }

            /// <summary>
            /// Same selection over RBC prices, which may pick a different product than
            /// GetStartingPriceProductOptions.
            /// </summary>
            private IProductOptions GetRBCStartingPriceProductOptions()
            {
                IProductOptions productOptions = null;
                decimal minPrice = 999999;

                foreach (IProductOptions item in ProductOptionsList)
                {
                    if (item.RBCPriceValue > 0.0M && item.RBCPriceValue < minPrice)
                    {
                        productOptions = item;
                        minPrice = item.RBCPriceValue;
                    }
                }


                if (productOptions == null)
                {
                    productOptions = new ProductOptions();
                }

                return productOptions;
            }

            /// <summary>
            /// Deep copy: each product is cloned, which in turn clones its levels. The tiered menu
            /// merge relies on this to leave cached child options unaltered.
            /// </summary>
            public IAdditionalAppOptions Clone()
            {
                IAdditionalAppOptions clone = new AdditionalAppOptions();

                if (ProductOptionsList != null)
                {
                    clone.ProductOptionsList = new List<IProductOptions>();
                    foreach (IProductOptions item in ProductOptionsList)
                    {
                        clone.ProductOptionsList.Add(item.Clone());
                    }
                }

                return clone;
            }
        }

        /// <summary>
        /// Options for one product: its price entries per destination and service level, plus the
        /// favorite, category, base size and max-items data set by the builders.
        /// </summary>
        protected class ProductOptions : IProductOptions
        {
            public static readonly decimal STARTING_PRICE_MAX = 999999;

            public ProductOptions()
            {
                ServiceLevelPriceInfoList = new List<IServiceLevelPriceInfo>();
                IsFavorite = false;
            }

            public string ProductID { get; set; }
            public bool IsFavorite { get; set; }
            public string BaseSizeID { get; set; }
            public string ProductCategory { get; set; }

            public string FormattedStartingPrice
            {
                get
                {
                    return GetStartingServiceLevelPriceInfo().FormattedPrice;
                }
            }

            public decimal StartingPriceValue
            {
                get
                {
                    return GetStartingServiceLevelPriceInfo().PriceValue;
                }
            }

            public decimal RBCPriceValue
            {
                get
                {
                    return GetRBCStartingServiceLevelPriceInfo().RBCPriceValue;
                }
            }
            
            public string RBCFormattedPrice
            {
                get
                {
                    return GetRBCStartingServiceLevelPriceInfo().RBCFormattedPrice;
                }
            }

            public string StartingPriceServiceLevelTag
            {
                get
                {
                    return GetStartingServiceLevelPriceInfo().ServiceLevelTag;
                }
            }

            public int? StartingPriceServiceLevelValue
            {
                get
                {
                    return GetStartingServiceLevelPriceInfo().ServiceLevelValue;
                }
            }

            public int? ProductMaxItems { get; set; }

            public List<IServiceLevelPriceInfo> ServiceLevelPriceInfoList
            {
                get;
                set;
            }

            /// <summary>
            /// Level with the lowest positive PriceValue below 999999, or an empty
            /// ServiceLevelPriceInfo when none qualifies; the starting properties then return null,
            /// 0 or a null level value.
            /// </summary>
            private IServiceLevelPriceInfo GetStartingServiceLevelPriceInfo()
            {
                IServiceLevelPriceInfo serviceLevelPriceInfo = null;
                decimal minPrice = 999999;

                foreach (IServiceLevelPriceInfo item in ServiceLevelPriceInfoList)
                {
                    if (item.PriceValue > 0.0M && item.PriceValue < minPrice)
                    {
                        serviceLevelPriceInfo = item;
                        minPrice = item.PriceValue;
                    }
                }

                if (serviceLevelPriceInfo == null)
                {
                    serviceLevelPriceInfo = new ServiceLevelPriceInfo();
                }

                return serviceLevelPriceInfo;
            }

            /// <summary>
            /// Chosen independently of the normal price, so the RBC and normal starting values can
            /// come from different levels.
            /// </summary>
            private IServiceLevelPriceInfo GetRBCStartingServiceLevelPriceInfo()
            {
                IServiceLevelPriceInfo serviceLevelPriceInfo = null;
                decimal minPrice = 999999;

                foreach (IServiceLevelPriceInfo item in ServiceLevelPriceInfoList)
                {
                    if (item.RBCPriceValue > 0.0M && item.RBCPriceValue < minPrice)
                    {
                        serviceLevelPriceInfo = item;
                        minPrice = item.RBCPriceValue;
                    }
                }

                if (serviceLevelPriceInfo == null)
                {
                    serviceLevelPriceInfo = new ServiceLevelPriceInfo();
                }

                return serviceLevelPriceInfo;
            }

            /// <summary>
            /// Bands are exposed only when the product has exactly one level; with several levels
            /// there is no single band list, so an empty list is returned.
            /// </summary>
            public List<IPriceBandInfo> PriceBands
            {
                get
                {
                    if (ServiceLevelPriceInfoList != null && ServiceLevelPriceInfoList.Count == 1 && ServiceLevelPriceInfoList[0].PriceBands != null &&
                        ServiceLevelPriceInfoList[0].PriceBands.Count > 0)
                    {
                        return ServiceLevelPriceInfoList[0].PriceBands;
                    }

                    return new List<IPriceBandInfo>();
                }
            }

            /// <summary>
            /// Copies the scalar fields and clones each level into a level list that belongs to the
            /// clone.
            /// </summary>
            public IProductOptions Clone()
            {
                IProductOptions clone = new ProductOptions()
                {
                    BaseSizeID = this.BaseSizeID,
                    IsFavorite = this.IsFavorite,
                    ProductCategory = this.ProductCategory,
                    ProductID = this.ProductID,
                    ProductMaxItems = this.ProductMaxItems,
                    ServiceLevelPriceInfoList = new List<IServiceLevelPriceInfo>()
                };

                if (ServiceLevelPriceInfoList != null)
                {
                    foreach (IServiceLevelPriceInfo item in ServiceLevelPriceInfoList)
                    {
                        clone.ServiceLevelPriceInfoList.Add(item.Clone());
                    }
                }

                return clone;
            }
        }

        /// <summary>
        /// Price data for one destination and service level. ServiceLevelValue starts out null,
        /// meaning no service level.
        /// </summary>
        protected class ServiceLevelPriceInfo : IServiceLevelPriceInfo
        {
            public ServiceLevelPriceInfo()
            {
                ServiceLevelValue = null;
            }

            public string ServiceLevelTag { get; set; }
            public int? ServiceLevelValue { get; set; }
            public string FormattedPrice { get; set; }
            public decimal PriceValue { get; set; }
            public string RBCFormattedPrice { get; set; }
            public decimal RBCPriceValue { get; set; }
            public string MenuItemID { get; set; }
            public string OutputImmediacy { get; set; }
            public string Destination { get; set; }

            public bool IsExactPrice { get; set; }

            public string FormattedStartingPrice
            {
                get
                {
                    return GetStartingFormattedPrice();
                }
            }

            public List<IPriceBandInfo> PriceBands { get; set; }

            /// <summary>
            /// The band list is copied, but the copy holds the same PriceBandInfo objects, which
            /// have public setters, so a band change shows through both copies.
            /// </summary>
            public IServiceLevelPriceInfo Clone()
            {
                return new ServiceLevelPriceInfo()
                {
                    Destination = this.Destination,
                    FormattedPrice = this.FormattedPrice,
                    IsExactPrice = this.IsExactPrice,
                    MenuItemID = this.MenuItemID,
                    OutputImmediacy = this.OutputImmediacy,
                    PriceValue = this.PriceValue,
                    RBCFormattedPrice = this.RBCFormattedPrice,
                    RBCPriceValue = this.RBCPriceValue,
                    ServiceLevelTag = this.ServiceLevelTag,
                    ServiceLevelValue = this.ServiceLevelValue,
                    PriceBands = this.PriceBands == null ? null : new List<IPriceBandInfo>(this.PriceBands)
                };
            }

            /// <summary>
            /// Display text for this entry. An exact price shows the RBC price when it is positive,
            /// else the normal price. An inexact price shows the lower of the two positive prices
            /// inside the Pricing.StartingAt text, and a tie picks the normal price. Null when
            /// neither price is positive.
            /// </summary>
            private string GetStartingFormattedPrice()
            {
                string startingPrice = null;

                if (IsExactPrice)
                {
                    if (RBCPriceValue > 0.0M)
                    {
                        startingPrice = RBCFormattedPrice;
                    }
                    else if (PriceValue > 0.0M)
                    {
                        startingPrice = FormattedPrice;
                    }
                }
                else
                {
                    if (RBCPriceValue > 0.0M && PriceValue > 0.0M)
                    {
                        if (RBCPriceValue < PriceValue)
                        {
                            startingPrice = MediaSupport.Instance.GetTextStringSubst("Pricing.StartingAt", new string[] { RBCFormattedPrice });
                        }
                        else
                        {
                            startingPrice = MediaSupport.Instance.GetTextStringSubst("Pricing.StartingAt", new string[] { FormattedPrice });
                        }
                    }
                    else if (RBCPriceValue > 0.0M)
                    {
                        startingPrice = MediaSupport.Instance.GetTextStringSubst("Pricing.StartingAt", new string[] { RBCFormattedPrice });
                    }
                    else if (PriceValue > 0.0M)
                    {
                        startingPrice = MediaSupport.Instance.GetTextStringSubst("Pricing.StartingAt", new string[] { FormattedPrice });
                    }
                }

                return startingPrice;
            }
        }

        /// <summary>
        /// Quantity range and price of one band; GetPriceBands sets FormattedPrice to price plus
        /// fee.
        /// </summary>
        public class PriceBandInfo : IPriceBandInfo
        {
            public int Minimum { get; set; }
            public int Maximum { get; set; }
            public decimal PriceValue { get; set; }
            public decimal FeeValue { get; set; }
            public string FormattedPrice { get; set; }

            /// <summary>
            /// Example: 1 and 5 give "1-5", and 10 and 10 give "10"; a maximum of 0 or int.MaxValue
            /// marks an open band, so a minimum of 50 gives "50+".
            /// </summary>
            public string FormattedQuantityRange
            {
                get
                {
                    if (Maximum > 0 && Maximum < int.MaxValue)
                    {
                        if (Maximum > Minimum)
                        {
                            return string.Format("{0}-{1}", Minimum, Maximum);
                        }
                        else
                        {
                            return string.Format("{0}", Minimum);
                        }
                    }
                    else
                    {
                        return string.Format("{0}+", Minimum);
                    }
                }
            }
        }

        /// <summary>
        /// Groups product options by ProductCategory and leaves out products with a blank category.
        /// Distinct uses the items' default equality, and ProductOptions defines none, so only an
        /// object listed twice is dropped; two option objects for the same id both stay.
        /// </summary>
        protected class CategoryProductMap : ICategoryProductMap
        {
            private Dictionary<string, List<IProductOptions>> _categoryProducts = new Dictionary<string, List<IProductOptions>>();

            public CategoryProductMap(List<IProductOptions> productOptionsList)
            {
                MapCategoriesToProducts(productOptionsList);
            }

            private void MapCategoriesToProducts(List<IProductOptions> productOptionsList)
            {
                if (productOptionsList != null)
                {
                    List<string> categories = productOptionsList.Select(p => p.ProductCategory).Distinct().ToList();
                    if (categories.Count > 0)
                    {
                        foreach (string category in categories)
                        {
                            if (!string.IsNullOrWhiteSpace(category))
                            {
                                List<IProductOptions> productsInCategory = productOptionsList.Where(p => p.ProductCategory == category).Distinct().ToList();
                                _categoryProducts.Add(category, productsInCategory);
                            }
                        }
                    }
                }
            }

            public int NumberOfCategories
            {
                get
                {
                    return _categoryProducts.Count;
                }
            }

            public List<string> GetCategories()
            {
                return _categoryProducts.Keys.ToList();
            }

            /// <summary>
            /// Sums the list sizes across categories, so two option objects with the same product
            /// id are counted twice.
            /// </summary>
            public int NumberOfProducts
            {
                get
                {
                    int count = 0;
                    foreach (string key in _categoryProducts.Keys)
                    {
                        count = count + _categoryProducts[key].Count;
                    }

                    return count;
                }
            }

            /// <summary>
            /// Flattens every category's list, skipping null options and options without a product
            /// id.
            /// </summary>
            public List<IProductOptions> GetProducts()
            {
                List<IProductOptions> products = new List<IProductOptions>();
                foreach (string key in _categoryProducts.Keys)
                {
                    foreach (IProductOptions productOptions in _categoryProducts[key])
                    {
                        if (productOptions != null && !string.IsNullOrWhiteSpace(productOptions.ProductID))
                        {
                            products.Add(productOptions);
                        }
                    }
                }

                return products;
            }

            /// <summary>
            /// Like GetProducts, but returns each product id only once.
            /// </summary>
            public List<string> GetProductIDs()
            {
                List<string> productIDs = new List<string>();
                foreach (string key in _categoryProducts.Keys)
                {
                    foreach (IProductOptions productOptions in _categoryProducts[key])
                    {
                        if (productOptions != null &&
                            !string.IsNullOrWhiteSpace(productOptions.ProductID) &&
                            !productIDs.Contains(productOptions.ProductID))
                        {
                            productIDs.Add(productOptions.ProductID);
                        }
                    }
                }

                return productIDs;
            }

            /// <summary>
            /// Returns the internal list for the category, not a copy, so adding or removing items
            /// changes the map. A blank or unknown category gets a new empty list.
            /// </summary>
            public List<IProductOptions> GetProductsByCategory(string category)
            {
                if (string.IsNullOrWhiteSpace(category) ||
                    !_categoryProducts.ContainsKey(category))
                {
                    return new List<IProductOptions>();
                }

                return _categoryProducts[category];
            }
        }

        /// <summary>
        /// Identifies a configured service print; Destination holds the config string that is
        /// compared against ServicePrintDestination.ToString().
        /// </summary>
        private class ServicePrintDefinition
        {
            public string ProductID { get; set; }
            public string Destination { get; set; }
        }
    }
}
