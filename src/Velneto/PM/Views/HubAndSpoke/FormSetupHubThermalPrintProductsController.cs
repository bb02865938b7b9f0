/*
 * Lets a hub setup screen choose which thermal print products are enabled, extending the base
 * print-products controller with a poster category and a creative-poster category, which the index
 * switches below treat as indexes 9 and 10. The constructor fixes the category-name arrays and
 * media types. loadData appends the two extra labels, and loadSettings fills each category lazily
 * on first request. The getters and setters serve the form from parallel lists of product IDs and
 * enabled flags. saveData writes back only categories the user has shown: it rebuilds each product
 * list with the same filters used when loading and copies the flags across by index, so load, show
 * and save must happen in that order.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.Setup;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.HUBSettingsHelper;
using Velneto.RetailPlatform.ConfigMonitor;
using Velneto.PM.HubCatalogManagement;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Config;
using System.Collections.Generic;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.HubAndSpoke
{
    /// <summary>
    /// Each override first asks the base class and falls back to indexes 9 and 10 only when the
    /// base reports nothing (false, 0 or an empty string), so base categories always take
    /// precedence.
    /// </summary>
    public class FormSetupHubThermalPrintProductsController : FormSetupPrintProductsController, FormSetupPrintProducts.IController
    {
        /// <summary>
        /// Logger used by FilterOutProductsByCategory to record failures of the category lookup.
        /// </summary>
        private readonly Velneto.RetailPlatform.Logging.LoggingHelper _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormSetupHubThermalPrintProductsController");
        /// <summary>
        /// Category-name arrays passed to GetProductSelectionList or used as removal filters; the
        /// same array must be used at load and at save so both produce identically ordered product
        /// lists.
        /// </summary>
        protected string[] _posterCategories;
        protected string[] _creativePosterCategories;
        /// <summary>
        /// Photobook duplex categories whose products are stripped from the duplex list, although
        /// the same names also appear in _duplexCategories.
        /// </summary>
        protected string[] _duplexPhotoBookCategories;
        /// <summary>
        /// Categories whose products are stripped from the special list; every name here also
        /// appears in the duplex or creative-poster arrays, so removing them keeps those products
        /// out of the special list.
        /// </summary>
        protected string[] _duplicatedCreativeCategories;
        /// <summary>
        /// Parallel lists: entry i of a products list is a product ID and entry i of the matching
        /// selected list is its enabled flag; both are rebuilt together in the load methods.
        /// </summary>
        protected ArrayList posterPrintProductsList;
        protected ArrayList creativePosterPrintProductsList;
        protected ArrayList posterPrintProductsSelectedList;
        protected ArrayList creativePosterPrintProductsSelectedList;
        /// <summary>
        /// isLoaded flags cache the lazy load done by loadSettings; isShown flags decide which
        /// categories saveData writes back.
        /// </summary>
        protected Boolean isLoadedCategoryPoster;
        protected Boolean isLoadedCategoryCreativePoster;
        protected Boolean isShownCategoryPoster;
        protected Boolean isShownCategoryCreativePoster;

        public FormSetupHubThermalPrintProductsController(Navigator navigator)
            : base(navigator)
        {
            // Both regular and duplex products are looked up as thermal media on a hub.
            _mediaType = Velneto.RetailPlatform.DestinationSupport.eMediaType.thermal;
            _duplexMediaType = Velneto.RetailPlatform.DestinationSupport.eMediaType.thermal;

            _apsCategories = new String[]
                                { Enum.GetName(typeof(eCategory), eCategory.ProdCat_APSFilmProducts) };
            _miniCategories = new String[]
                                 { Enum.GetName(typeof(eCategory), eCategory.ProdCat_MiniPrintProducts) };
            _multiUpCategories = new String[]
                                    { Enum.GetName(typeof(eCategory), eCategory.ProdCat_MultiUpPrintProducts) };
            _packageCategories = new String[]
                                    { Enum.GetName(typeof(eCategory), eCategory.ProdCat_PackagePrintProducts) };
            _photoIdCategories = new String[]
                                    { Enum.GetName(typeof(eCategory), eCategory.ProdCat_PhotoIDPrintProducts) };
            _specialCategories = new String[]
                                    { 
                                          Enum.GetName(typeof(eCategory), eCategory.ProdCat_SpecialtyProducts)
                                    };
            // Duplex category names, given as literal strings rather than eCategory names.
            _duplexCategories = new String[] { 
                "ProdCat_CalendarDuplex_SpecialtyProducts",
                "ProdCat_CalendarDuplexThermal_SpecialityProducts",
                "ProdCat_Greeting_FlatPhoto",
                "ProdCat_Greeting_FoldedPhoto",
                "ProdCat_Greeting_FoldedStationery",
                "ProdCat_Greeting_FoldedWritable",
                "ProdCat_GreetingDuplex_SpecialtyProducts",
                "ProdCat_PhotobookDuplex_SpecialityProducts",
                "ProdCat_PhotobookDuplexRuckzuck_SpecialtyProducts",
                "ProdCat_PhotobookDuplexThermal_SpecialityProducts",
                "ProdCat_PhotobookDuplexThermalCCov_SpecialityProducts",
                "ProdCat_GreetingDuplexThermal_SpecialtyProducts",
                "ProdCat_MyGreetingsFlatWritable_SpecialtyProducts",
                "ProdCat_GreetingCard_Folded"
            };
            _duplexPhotoBookCategories = new String[] { 
                "ProdCat_PhotobookDuplexRuckzuck_SpecialtyProducts",
                "ProdCat_PhotobookDuplexThermal_SpecialityProducts",
                "ProdCat_PhotobookDuplexThermalCCov_SpecialityProducts"
            };
            // Products in these categories are removed from the special list at both load and save
            // time.
            _duplicatedCreativeCategories = new String[] { 
                "ProdCat_CalendarDuplex_SpecialtyProducts",
                "ProdCat_CalendarDuplexThermal_SpecialityProducts",
                "ProdCat_Greeting_FlatPhoto",
                "ProdCat_Greeting_FoldedPhoto",
                "ProdCat_Greeting_FoldedStationery",
                "ProdCat_Greeting_FoldedWritable",
                "ProdCat_GreetingDuplex_SpecialtyProducts",
                "ProdCat_PosterCalendar_SpecialtyProducts",
                "ProdCat_AFLNETContentProducts",
                "ProdCat_PosterCollages_SpecialtyProducts",
                "ProdCat_PosterAutoCollages_SpecialtyProducts",
                "ProdCat_GreetingDuplexThermal_SpecialtyProducts",
                "ProdCat_MyGreetingsFlatWritable_SpecialtyProducts",
                "ProdCat_GreetingCard_Folded",
                "ProdCat_PhotobookDuplex_SpecialityProducts"
            };
            _standardCategories = new String[]
                                     { Enum.GetName(typeof(eCategory), eCategory.ProdCat_StandardPrintProducts) };
            _posterCategories = new String[] { "ProdCat_PosterStandardPrintProducts" };
            _creativePosterCategories = new String[] { 
                "ProdCat_PosterCalendar_SpecialtyProducts",
                "ProdCat_AFLNETContentProducts",
                "ProdCat_PosterCollages_SpecialtyProducts",
                "ProdCat_PosterAutoCollages_SpecialtyProducts",
                "ProdCat_CollageBannerProducts"
            };
            _canvasCategories = new String[] { 
                "ProdCat_Canvas_SpecialtyProducts",
                "ProdCat_PosterCanvasFramedProducts",
                "ProdCat_PosterCanvasFauxProducts"
            };
            // Square-print settings are always offered on this controller.
            squarePrintProductsShowSettings = true;
        }

        protected override void loadData()
        {
            // The base loads its own categories first; the flags below then override whatever the
            // base set.
            base.loadData();
            printProductsShowFavoriteOther = false;
            printProductsShowBatchEnlargement = false;
            printProductsShowStandardCheckDialog = true;
            squarePrintProductsShowCheckDialog = true;
            printProductsShowPhotoIDCheckDialog = true;

            // These labels are appended after whatever the base added; loadSettings bounds-checks
            // category indexes against this list's count.
            printProductsCategoryList.Add(MediaSupport.Instance.GetTextString("FormSetupPrintProducts.LabelProductPoster"));
            printProductsCategoryList.Add(MediaSupport.Instance.GetTextString("FormSetupPrintProducts.LabelProductCreativePoster"));
            // Reset on every data load so posters and creative posters are fetched again on next
            // request and are not saved unless shown again.
            isLoadedCategoryPoster = false;
            isLoadedCategoryCreativePoster = false;
            isShownCategoryPoster = false;
            isShownCategoryCreativePoster = false;
        }

        protected override Boolean loadCategoryStandard()
        {
            // Hub-specific settings are read only if the base loaded the standard category
            // successfully.
            Boolean ret = base.loadCategoryStandard();
            if (ret)
            {
                printProductsStandardBatchEnlargementEnabled = HubSettings.Instance.PrintProductsStandardBatchEnlargementEnabled;
                printProductsStandardBatchEnlargement = HubSettings.Instance.PrintProductsStandardBatchEnlargement;

                // Keeps only hub default sizes that are also available standard products; for
                // example, hub defaults {"4x6","5x7","8x8"} with standard products "4x6" and "8x8"
                // give {"4x6","8x8"}.
                for (int i = 0; i < HubSettings.Instance.PrintProductsStandardSizeDefaultList.Length; i++)
                {
                    if (printProductsStandardProductList.Contains(HubSettings.Instance.PrintProductsStandardSizeDefaultList[i]))
                    {
                        printProductsStandardSizeDefaultList.Add(
                            HubSettings.Instance.PrintProductsStandardSizeDefaultList[i]);
                    }
                }

                // "None" is inserted first so the user can pick no square default; the hub list is
                // then filtered against the standard product list in the same way.
                squarePrintProductsSizeDefaultList.Add("None");
                for (int i = 0; i < HubSettings.Instance.SquarePrintProductsSizeDefaultList.Length; i++)
                {
                    if (printProductsStandardProductList.Contains(HubSettings.Instance.SquarePrintProductsSizeDefaultList[i]))
                    {
                        squarePrintProductsSizeDefaultList.Add(
                            HubSettings.Instance.SquarePrintProductsSizeDefaultList[i]);
                    }
                }

                printProductsStandardSizeDefault = HubSettings.Instance.PrintProductsStandardSizeDefault;
                printProductsStandardSizeFavorite1 = HubSettings.Instance.PrintProductsStandardSizeFavorite1;
                printProductsStandardSizeFavorite2 = HubSettings.Instance.PrintProductsStandardSizeFavorite2;

                // The square dialog is shown only when getSquarePrintProductsSizeDefaultCount
                // reports entries; the square default and favourites are read from HubSettings
                // only in that case.
                if (getSquarePrintProductsSizeDefaultCount() > 0)
                {
                    squarePrintProductsShowCheckDialog = true;

                    squarePrintProductsSizeDefault = HubSettings.Instance.SquarePrintProductsSizeDefault;
                    squarePrintProductsSizeFavorite1 = HubSettings.Instance.SquarePrintProductsSizeFavorite1;
                    squarePrintProductsSizeFavorite2 = HubSettings.Instance.SquarePrintProductsSizeFavorite2;
                }
                else
                {
                    squarePrintProductsShowCheckDialog = false;
                }
            }
            return ret;
        }

        protected override Boolean loadCategoryPhotoID()
        {
            // Photo ID hub settings are read only after a successful base load; the head-size list
            // is copied unfiltered.
            Boolean ret = base.loadCategoryPhotoID();
            if (ret)
            {
                printProductsPhotoIDPassportGuideEnabled = HubSettings.Instance.PrintProductsPhotoIDPassportGuideEnabled;
                for (int i = 0; i < HubSettings.Instance.PrintProductsPhotoIDHeadSizeList.Length; i++)
                {
                    printProductsPhotoIDHeadSizeList.Add(HubSettings.Instance.PrintProductsPhotoIDHeadSizeList[i]);
                }

                printProductsPhotoIDHeadSize = HubSettings.Instance.PrintProductsPhotoIDHeadSize;
                printProductsPhotoIDSizeDefault = HubSettings.Instance.PrintProductsPhotoIDSizeDefault;
            }

            return ret;
        }

        protected override Boolean saveData()
        {
            // Only categories marked shown are written, so a category the user never opened keeps
            // its stored state and its selection list, which may never have been built, is not
            // read.
            if (isShownCategoryCanvas)
            {
                SetProductSelectionList(printProductsCanvasProductSelectedList, _canvasCategories, _mediaType, null);
            }

            if (isShownCategoryDuplex)
            {
                // The duplex save passes the same photobook removal list that loadCategoryDuplex
                // applied, so indexes in the selection list match the rebuilt product list.
                SetProductSelectionList(printProductsDuplexProductSelectedList, _duplexCategories, _duplexMediaType, _duplexPhotoBookCategories);
            }

            if (isShownCategoryAPS)
            {
                SetProductSelectionList(printProductsAPSProductSelectedList, _apsCategories, _mediaType, null);
            }

            if (isShownCategoryMini)
            {
                SetProductSelectionList(printProductsMiniProductSelectedList, _miniCategories, _mediaType, null);
            }

            if (isShownCategoryMultiup)
            {
                SetProductSelectionList(printProductsMultiupProductSelectedList, _multiUpCategories, _mediaType, null);
            }

            if (isShownCategoryPackage)
            {
                SetProductSelectionList(printProductsPackageProductSelectedList, _packageCategories, _mediaType, null);
            }

            if (isShownCategoryPhotoID)
            {
                SetProductSelectionList(printProductsPhotoIDProductSelectedList, _photoIdCategories, _mediaType, null);

                // Photo ID hub settings are saved together with the photo ID product selection,
                // only when that category was shown.
                HubSettings.Instance.PrintProductsPhotoIDPassportGuideEnabled = printProductsPhotoIDPassportGuideEnabled;

                HubSettings.Instance.PrintProductsPhotoIDHeadSize = printProductsPhotoIDHeadSize;
                HubSettings.Instance.PrintProductsPhotoIDSizeDefault = printProductsPhotoIDSizeDefault;
            }

            if (isShownCategorySpecial)
            {
                // Special products are filtered by _duplicatedCreativeCategories, matching
                // loadCategorySpecial.
                SetProductSelectionList(printProductsSpecialProductSelectedList, _specialCategories, _mediaType, _duplicatedCreativeCategories);
            }

            if (isShownCategoryStandard)
            {
                SetProductSelectionList(printProductsStandardProductSelectedList, _standardCategories, _mediaType, null);

                HubSettings.Instance.PrintProductsStandardBatchEnlargementEnabled = printProductsStandardBatchEnlargementEnabled;
                HubSettings.Instance.PrintProductsStandardBatchEnlargement = printProductsStandardBatchEnlargement;
                HubSettings.Instance.PrintProductsStandardSizeDefault = printProductsStandardSizeDefault;

                // The square default is written only when the square default list has entries.
                if (getSquarePrintProductsSizeDefaultCount() > 0)
                {
                    HubSettings.Instance.SquarePrintProductsSizeDefault = squarePrintProductsSizeDefault;
                }
            }

            // Poster and creative-poster categories are saved without a category-removal filter,
            // matching loadCategoryPoster and loadCategoryCreativePoster.
            if (isShownCategoryPoster)
            {
                SetProductSelectionList(posterPrintProductsSelectedList, _posterCategories, _mediaType, null);
            }

            if (isShownCategoryCreativePoster)
            {
                SetProductSelectionList(creativePosterPrintProductsSelectedList, _creativePosterCategories, _mediaType, null);
            }

            // Favourites are written whenever favourites are shown, independent of whether the
            // standard category was shown.
            if (printProductsShowFavorite == true)
            {
                HubSettings.Instance.PrintProductsStandardSizeFavorite1 = printProductsStandardSizeFavorite1;
                HubSettings.Instance.PrintProductsStandardSizeFavorite2 = printProductsStandardSizeFavorite2;
            }

            if (getSquarePrintProductsSizeDefaultCount() > 0 && squarePrintProductsShowFavorite == true)
            {
                HubSettings.Instance.SquarePrintProductsSizeFavorite1 = squarePrintProductsSizeFavorite1;
                HubSettings.Instance.SquarePrintProductsSizeFavorite2 = squarePrintProductsSizeFavorite2;
            }

            // After writing, a configuration-changed notification is raised under the given name;
            // the method always reports success.
            SystemConfigurationMonitor config = new SystemConfigurationMonitor(false);
            config.NotifyConfigurationChanged("FormSetupPrintProductsController");

            return true;
        }

        /// <summary>
        /// Rebuilds the product list for the categories, applies the same filters as the loads,
        /// copies each flag from selections by position and pushes the statuses to
        /// ProductSupportMgr. selections must hold at least as many entries as the rebuilt list;
        /// otherwise the ArrayList indexer throws.
        /// </summary>
        protected virtual void SetProductSelectionList(ArrayList selections, String[] categories, Velneto.RetailPlatform.DestinationSupport.eMediaType media, String[] categoriesForProductRemoval)
        {
            ProductSelectionList productList = base.GetProductSelectionList(categories, media, false);

            //Filter product list
            FilterOutProductList(ref productList);

            //Filter product list by the category
            if (categoriesForProductRemoval != null && categoriesForProductRemoval.Length > 0)
            {
                // Removal runs only when a non-empty category list is given; callers pass null for
                // categories that need no removal.
                FilterOutProductsByCategory(ref productList, categoriesForProductRemoval);
            }

            // A null product list is treated as empty, so no flags are copied.
            int count = productList == null ? 0 : productList.Count;
            for (int i = 0; i < count; i++)
            {
                productList.Item(i).Enabled = (Boolean)selections[i];
            }

            ProductSupportMgr.Mgr.SetProductsStatus(productList, media, false);
        }

        /// <summary>
        /// Removes from productList every product that the CategoryToProductXRefCollection maps to
        /// one of the given categories; an empty or null list returns at once.
        /// </summary>
        protected virtual void FilterOutProductsByCategory(ref ProductSelectionList productList, String[] categories)
        {
            if (productList == null || productList.Count == 0)
                return;

            try
            {
                IBOFactory boFactory = new BOFactory();
                IRowCollection rCollection = (IRowCollection)boFactory.GetBO("CategoryToProductXRefCollection", true);
                if (categories != null && categories.Length > 0)
                {
                    IRow[] foundRows;
                    for (int row = 0; row < categories.Length; row++)
                    {
                        // Single quotes are doubled so a category name containing a quote does not
                        // break the row filter expression.
                        String categoryName = categories[row] == null ? null : categories[row].Replace("'", "''");
                        foundRows = rCollection.GetRows(true, "categoryname='" + categoryName + "'");
                        if (foundRows != null)
                        {
                            // Product IDs are re-read for each found row because every Remove
                            // shifts later indexes; for example, IDs [P0,P1,P2] with rows P1 and
                            // P2 become [P0,P2] and then [P0].
                            for (int k = 0; k < foundRows.Length; k++)
                            {
                                String[] productIDs = productList.getProductIDs();

                                for (int i = 0; i < productIDs.Length; i++)
                                {
                                    // Only the first product matching the row's identifier is
                                    // removed before moving to the next row.
                                    if ((String)foundRows[k]["ProductIdentifier"] == productIDs[i])
                                    {
                                        productList.Remove(i);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure is logged and swallowed, leaving the list as far as it had been
                // filtered.
                _logger.LogErr("Exception caught while FilterSquarePrints \n\n{0}", e.ToString());
            }
        }

        /// <summary>
        /// Builds fresh poster ID and flag lists from the thermal poster category after the general
        /// filter; it always returns true, even for an empty list.
        /// </summary>
        protected virtual Boolean loadCategoryPoster()
        {
            posterPrintProductsList = new ArrayList();
            posterPrintProductsSelectedList = new ArrayList();

            ProductSelectionList productList = base.GetProductSelectionList(_posterCategories, _mediaType, false);
            FilterOutProductList(ref productList);
            int count = productList == null ? 0 : productList.Count;
            for (int i = 0; i < count; i++)
            {
                posterPrintProductsList.Add(productList.Item(i).ProductID);
                posterPrintProductsSelectedList.Add(productList.Item(i).Enabled);
            }

            return true;
        }

        /// <summary>
        /// Same as loadCategoryPoster for the creative-poster categories, also without category
        /// removal.
        /// </summary>
        protected virtual Boolean loadCategoryCreativePoster()
        {
            creativePosterPrintProductsList = new ArrayList();
            creativePosterPrintProductsSelectedList = new ArrayList();

            ProductSelectionList productList = base.GetProductSelectionList(_creativePosterCategories, _mediaType, false);
            FilterOutProductList(ref productList);
            int count = productList == null ? 0 : productList.Count;
            for (int i = 0; i < count; i++)
            {
                creativePosterPrintProductsList.Add(productList.Item(i).ProductID);
                creativePosterPrintProductsSelectedList.Add(productList.Item(i).Enabled);
            }

            return true;
        }

        /// <summary>
        /// Replaces the base special load so that products in _duplicatedCreativeCategories are
        /// removed before the lists are built.
        /// </summary>
        protected override Boolean loadCategorySpecial()
        {
            printProductsSpecialProductList = new ArrayList();
            printProductsSpecialProductSelectedList = new ArrayList();

            ProductSelectionList productList = base.GetProductSelectionList(_specialCategories, _mediaType, false);
            FilterOutProductList(ref productList);
            FilterOutProductsByCategory(ref productList, _duplicatedCreativeCategories);

            int count = productList == null ? 0 : productList.Count;
            for (int i = 0; i < count; i++)
            {
                printProductsSpecialProductList.Add(productList.Item(i).ProductID);
                printProductsSpecialProductSelectedList.Add(productList.Item(i).Enabled);
            }

            return true;
        }

        /// <summary>
        /// Replaces the base duplex load: photobook duplex products are removed, and _btcProducts
        /// chooses whether each flag is the product's IsBtcEnabled or Enabled value.
        /// </summary>
        protected override Boolean loadCategoryDuplex()
        {
            printProductsDuplexProductList = new ArrayList();
            printProductsDuplexProductSelectedList = new ArrayList();

            ProductSelectionList productList = base.GetProductSelectionList(_duplexCategories, _duplexMediaType, _btcProducts);
            FilterOutProductList(ref productList);
            FilterOutProductsByCategory(ref productList, _duplexPhotoBookCategories);

            int count = productList == null ? 0 : productList.Count;
            for (int i = 0; i < count; i++)
            {
                printProductsDuplexProductList.Add(productList.Item(i).ProductID);
                printProductsDuplexProductSelectedList.Add(_btcProducts ? productList.Item(i).IsBtcEnabled : productList.Item(i).Enabled);
            }

            return true;
        }

        /// <summary>
        /// Defers to the base first; only when the base cannot load the index are the poster (9)
        /// and creative-poster (10) categories tried.
        /// </summary>
        public override Boolean loadSettings(int categoryIndex)
        {
            Boolean ret = base.loadSettings(categoryIndex);
            if (!ret)
            {
                // Indexes outside the category label list are rejected before the switch.
                if (categoryIndex < 0 || categoryIndex >= printProductsCategoryList.Count)
                {
                    return false;
                }

                switch (categoryIndex)
                {
                    case 9:
                        // Each extra category loads once; later calls return true from the cached
                        // flag until loadData resets it.
                        if (!isLoadedCategoryPoster)
                        {
                            if (!loadCategoryPoster()) return false;
                            isLoadedCategoryPoster = true;
                        }
                        return true;
                    case 10:
                        if (!isLoadedCategoryCreativePoster)
                        {
                            if (!loadCategoryCreativePoster()) return false;
                            isLoadedCategoryCreativePoster = true;
                        }
                        return true;
                    default:
                        // Any other index the base declined stays unloaded.
                        return false;
                }
            }

            return ret;
        }

        public override int getPrintProductsProductCount(int indexCategory)
        {
            // A base count of 0 falls through to the extra categories; other indexes still return
            // 0.
            int ret = base.getPrintProductsProductCount(indexCategory);
            if (ret == 0)
            {
                switch (indexCategory)
                {
                    case 9:
                        return posterPrintProductsList.Count;
                    case 10:
                        return creativePosterPrintProductsList.Count;
                }
            }
            return ret;
        }

        public override String getPrintProductsProductList(int indexCategory, int indexList)
        {
            String ret = base.getPrintProductsProductList(indexCategory, indexList);
            // An empty string from the base means not found there, so indexes 9 and 10 are looked
            // up here with their own bounds check.
            if (ret == "")
            {
                switch (indexCategory)
                {
                    case 9:
                        if (indexList < 0 || indexList >= posterPrintProductsList.Count)
                        {
                            return "";
                        }
                        else
                        {
                            return (String)posterPrintProductsList[indexList];
                        }
                    case 10:
                        if (indexList < 0 || indexList >= creativePosterPrintProductsList.Count)
                        {
                            return "";
                        }
                        else
                        {
                            return (String)creativePosterPrintProductsList[indexList];
                        }
                }
            }

            return ret;
        }

        public override Boolean getPrintProductsProductSelectedList(int indexCategory, int indexList)
        {
            // A false from the base falls through to indexes 9 and 10; the bound is the ID list's
            // count, which equals the flag list's count because both are filled together.
            Boolean ret = base.getPrintProductsProductSelectedList(indexCategory, indexList);
            if (ret == false)
            {
                switch (indexCategory)
                {
                    case 9:
                        if (indexList < 0 || indexList >= posterPrintProductsList.Count)
                        {
                            return false;
                        }
                        else
                        {
                            return (Boolean)posterPrintProductsSelectedList[indexList];
                        }
                    case 10:
                        if (indexList < 0 || indexList >= creativePosterPrintProductsList.Count)
                        {
                            return false;
                        }
                        else
                        {
                            return (Boolean)creativePosterPrintProductsSelectedList[indexList];
                        }
                }
            }

            return ret;
        }

        public override void setPrintProductsProductSelectedList(int indexCategory, int indexList, Boolean newVal)
        {
            // The base setter runs for every index, then the extra categories store the new flag
            // themselves; out-of-range positions are ignored.
            base.setPrintProductsProductSelectedList(indexCategory, indexList, newVal);
            switch (indexCategory)
            {
                case 9:
                    if (indexList < 0 || indexList >= posterPrintProductsList.Count)
                    {
                        return;
                    }
                    posterPrintProductsSelectedList[indexList] = newVal;
                    break;
                case 10:
                    if (indexList < 0 || indexList >= creativePosterPrintProductsList.Count)
                    {
                        return;
                    }
                    creativePosterPrintProductsSelectedList[indexList] = newVal;
                    break;
                default:
                    break;
            }
        }

        public override Boolean isCategoryLoaded(int categoryIndex)
        {
            // Reports the extra categories' lazy-load flags when the base says not loaded.
            Boolean ret = base.isCategoryLoaded(categoryIndex);
            if (!ret)
            {
                switch (categoryIndex)
                {
                    case 9:
                        return isLoadedCategoryPoster;
                    case 10:
                        return isLoadedCategoryCreativePoster;
                }
            }
            return ret;
        }

        public override void showCategory(int categoryIndex)
        {
            // Marking a category shown is what makes saveData write it back.
            base.showCategory(categoryIndex);
            switch (categoryIndex)
            {
                case 9:
                    isShownCategoryPoster = true;
                    break;
                case 10:
                    isShownCategoryCreativePoster = true;
                    break;
                default:
                    break;
            }
        }

        public override Boolean isCategoryShown(int categoryIndex)
        {
            // Reports the extra categories' shown flags when the base says not shown.
            Boolean ret = base.isCategoryShown(categoryIndex);
            if (!ret)
            {
                switch (categoryIndex)
                {
                    case 9:
                        return isShownCategoryPoster;
                    case 10:
                        return isShownCategoryCreativePoster;
                }
            }
            return ret;
        }

        /// <summary>
        /// Overrides the base construction with an empty body, so this controller builds no
        /// filter-out lists of its own.
        /// </summary>
        protected override void BuildFilterOutLists()
        {
            //do nothing
        }
    }
}
