/*
 * Fills the Collages photo-book flow from the barcode scanner. On entry it reads the scanned
 * barcode, category and product ID, then InitPackages writes a fixed set of State keys for thermal
 * batch collage printing and builds destination filters. It asks the product manager for products
 * and for the border sets of the scanned product. It stores the set whose first item matches the
 * scanned inner product ID as the product selection list, along with a calendar month range, and
 * then navigates on with "continue". SortSet orders a set so that items whose SortOrder is a
 * multiple of 100 come first, and PareDisabledBorders uses it to rebuild each border set.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.MultiheadHelper;

namespace Velneto.PM.Views.Products
{
    /// <summary>
    /// Forms controller for Formtemplateselect.  Displays a "gallery" view where
    ///  users can select items and view samples relevant to the selected items
    /// </summary>
    public class FormTemplatePhotoBookSelectController : KioskFormController, FormTemplatePhotoBookSelect.IController
    {
        /// <summary>
        /// Result of ProductSupportMgr.GetProducts in InitPackages; it is replaced by an empty list
        /// when the call returns null.
        /// </summary>
        private ProductSelectionList _currentProductList;
        /// <summary>
        /// Holds one ProductSelectionList per border set, as returned by GetBorderSetsFor;
        /// PareDisabledBorders rewrites it in place.
        /// </summary>
        private ArrayList _currentProductListArray;
        private string[] _categories;
        private ArrayList _categoriesArray;
        private string[] _products;
        private string _MediaState;
        private string _catString;
        private LoggingHelper _logger;

        /// <summary>
        /// These three fields are filled from the scanner in EnteringForm and stay empty strings
        /// when no scanner device is found.
        /// </summary>
        private string _Barcodecode = "";
        private string _CurrentProductCat = "";
        private string _CurrentID = "";

        /// <summary>
        /// Default controller constructor
        /// </summary>
        /// <param name="navigator"></param>
        public FormTemplatePhotoBookSelectController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormTemplatePhotoBookSelectController");
            // Default State key for the media type; the MediaState setter can replace it.
            _MediaState = "State\\media-type";
        }

        /// <summary>
        /// Categories to display on this form.
        /// </summary>
        public virtual string[] Categories
        {
            get { return _categories; }
            set { _categories = value; }
        }

        /// <summary>
        /// The Key in State that should be looked at when determining
        /// the MediaType setting used by this form.
        /// Default is State\media-type
        /// </summary>
        public virtual string MediaState
        {
            get { return _MediaState; }
            // A null assignment is ignored, so the key always keeps a non-null value.
            set { if (value != null) { _MediaState = value; } }
        }

        /// <summary>
        /// Controller method exposed for use by this form.
        /// The mediator should call the method when the form is about to display.
        /// </summary>
        public virtual void EnteringForm()
        {
            // The device is looked up by name; a null result leaves the barcode fields at their
            // previous values.
            IBarcodeScannerDevice _Scanner = (IBarcodeScannerDevice)DeviceManager.Instance.GetDevice("BARCODESCANNERDEVICE");
            if (null != _Scanner)
            {
                _Barcodecode = _Scanner.GetCurrentBarcode();
                _CurrentProductCat = _Scanner.GetCurrentProductCat();
                _CurrentID = _Scanner.GetCurrentProductID();
            }
            // InitPackages ends by navigating, so entering this form moves straight on to the next
            // one.
            InitPackages();
        }

        /// <summary>
        /// Not used - This is old.  Ignore this.
        /// </summary>
        /// <returns></returns>
        public virtual ViewChange ShouldShowForm()
        {
            // Always returns ShouldShowView.
            return ViewChange.ShouldShowView;
        }

        /// <summary>
        /// Gets the label of the navigation button that should go to the next form.
        /// </summary>
        protected override string ActionNavigateValue
        {
            get
            {
                // Matches the "continue" target that InitPackages navigates to.
                return "continue";
            }
        }

        /// <summary>
        /// Auto selects highest priority product
        /// </summary>
        private void InitPackages()
        {
            string _CurrentProdString;

            // The product category comes from the scanned barcode, not from the Categories
            // property.
            State["categories"] = _CurrentProductCat;
            State["ProductUsage"] = "Collages";
            State["media-type"] = "thermal";
            State["output-immediacy"] = "seconds";
            State["application-name"] = "CollagePrintsThermal";
            State["input-device-filter"] = "DigitalSet,WirelessSet";
            State["show-resolution-warning"] = true;
            State["show-border-edit"] = false;
            State["needs-text"] = false;
            State["creative-categories"] = "Collages";
            State["application-mode"] = "batch";
            State["image-edit-filter"] = "UM_EDIT_ZOOMCROP_ENABLED,UM_EDIT_ADD_BORDER_ENABLED";
            State["maximum-print-count"] = 99;

            // Smart MediaSelect
            string mediastate = (string)State[_MediaState];
            mediastate = "thermal";
            Hashtable filters = new Hashtable(1);
            if (null != mediastate)
                filters.Add(eDestinationProperty.MediaType, mediastate);

            // A missing Destination is treated as an empty string, so the switch statements below
            // fall to their default paths.
            string s = (string)State["Destination"];
            if (s == null)
                s = "";

            switch (s)
            {
                // Only this destination adds the behind-the-counter filter on top of the
                // media-type filter.
                case "BehindTheCounterThermal":
                    filters.Add(eDestinationProperty.BehindTheCounter, "true");
                    break;
            }

            // When "Products" is absent, Split on null throws, the catch runs, and _products is
            // left null.
            try
            {
                // Get the list of contextaware products
                _CurrentProdString = (string)State["Products"];
                _logger.LogInfo("using specified products - " + _CurrentProdString);
                _products = _CurrentProdString.Split(',');
            }
            catch
            {
                _products = null;
            }

            //get the usage type tag
            String _ProdUsage = (string)State["ProductUsage"];

            string _Dest = s;

            switch (_Dest)
            {
                case "BehindTheCounterThermal":
                    // For behind-the-counter orders, the product query is limited to the
                    // destinations that are enabled for lab media on the DPS slot.
                    string[] DPSNames = null;
                    DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(eMediaType.lab,
                        (int)MultiheadHelper.DPSSlot, out DPSNames);
                    _currentProductList = ProductSupportMgr.Mgr.GetProducts(_categories, _ProdUsage, null, null, 0, DPSNames, filters, _products, true);
                    break;
                default:
                    _currentProductList = ProductSupportMgr.Mgr.GetProducts(_categories, _ProdUsage, null, null, 0, null, filters, _products, true);
                    break;
            }


            // Replacing null with an empty list lets the search loop below run zero times instead
            // of throwing.
            if (null == _currentProductList)
                _currentProductList = new ProductSelectionList();

            // find the current product on the scanned product list.
            ProductSelectionItem item = null;
            for (int i = 0; i < _currentProductList.Count; i++)
            {
                item = _currentProductList.Item(i);
                if (item.ProductID.CompareTo(_CurrentID) == 0)
                {
                    // Setting i to Count ends the loop, so item holds the matching entry, or the
                    // last entry when nothing matches, and stays null only for an empty list.
                    i = _currentProductList.Count;
                }
            }

            string _TempStr = (null != item) ? item.ProductID : "";

            //Find the product in the list that is currently selected by scanning the barcodecode and identifying the product
            int itemsoundsindex = -1;            

            IBarcodeScannerDevice _Scanner = (IBarcodeScannerDevice)DeviceManager.Instance.GetDevice("BARCODESCANNERDEVICE");
            if (null != _Scanner)
            {
                string _CurrentProductID = _Scanner.GetCurrentProductID();
                String _Creative_ProductID = _Scanner.GetCurrentInnerProductID();

                // The scanner's outer product ID also becomes default-product, and its inner ID is
                // matched against the border sets below.
                State["CURRENTPRODUCTID"] = _CurrentProductID;
                State["Creative-ProductID"] = _Creative_ProductID;
                _logger.LogInfo("item.ProductID - " + ((null != item) ? item.ProductID : ""));

                String _appCurProdId = (String)State["CURRENTPRODUCTID"];
                State["default-product"] = State["CURRENTPRODUCTID"];

                String _creativeCat = (String)State["creative-categories"];
                _logger.LogInfo("creativeCat - " + _creativeCat);
                // InitPackages sets creative-categories to Collages above, so the single-category
                // branch is taken here.
                if ((_creativeCat == null) || (_creativeCat.Equals("")))
                {
                    _categoriesArray = ProductSupportMgr.Mgr.getCreativeCategories();
                }
                else
                {
                    _categoriesArray = new ArrayList();
                    _categoriesArray.Add(_creativeCat);
                }


                
                String _prodUsage = null;
                try
                {
                    _prodUsage = (string)State["ProductUsage"];                    
                    _logger.LogInfo("prodUsage - " + _prodUsage);
                }
                catch
                {
                    _prodUsage = "Border Print";
                }

                try
                {
                    string _prodPromoUsage = (string)State["PromotionBorder"];
                }
                catch
                {
                }

                _logger.LogInfo("_categoriesArray.Count - " + Convert.ToString(_categoriesArray.Count));
                for (int i = 0; i < _categoriesArray.Count; i++)
                {
                   _currentProductListArray 
                        = ProductSupportMgr.Mgr.GetBorderSetsFor(
                            _CurrentProductID, "Collages", Languages.Current, "Collages" ,null, null);
                }



                // Scans every border set without stopping early, so itemsoundsindex ends at the
                // last set whose first item's ProductID equals Creative-ProductID.
                for (int i = 0; i < _currentProductListArray.Count; i++)
                {
                    ProductSelectionList _inModel = (ProductSelectionList)_currentProductListArray[i];
                    try
                    {
                        
                        // An empty set makes Item(0) throw; the catch skips that set.
                        if (_inModel.Item(0).ProductID.CompareTo((String)State["Creative-ProductID"]) == 0)
                        {
                            itemsoundsindex = i;                                                  
                        }   
                    }
                    catch (Exception)
                    {
                    }                    
                }

            }

            // Runs only when a scanner was present and a matching set was found; otherwise nothing
            // is stored and navigation still happens.
            if (-1 != itemsoundsindex)
            {
                ProductSelectionList _inModel = (ProductSelectionList)_currentProductListArray[itemsoundsindex];
                State["product-selection-list"] = _inModel;
                State["coversheet-use"] = "no";
                State["cover-sheet-added"] = "no";

                String cal_FirstMont = "0";
                State["CALENDARFIRSTMONTH"] = cal_FirstMont;
                // The month range runs from index 0 to Count-1, so a 12-item set gives
                // CALENDARFIRSTMONTH "0" and CALENDARLASTMONTH "11".
                String cal_LastMonth = Convert.ToString(_inModel.Count - 1);
                State["CALENDARLASTMONTH"] = cal_LastMonth;

                String cal_Funct = State["application-name"] as String;
                _logger.LogInfo("_appName - " + cal_Funct);
            }

            Navigator.Navigate("continue");
        }

        /// <summary>
        /// Rebuilds each border set as a head item followed by its enabled members. A set is kept
        /// only if it ends up with at least one member besides the head.
        /// </summary>
        private void PareDisabledBorders()
        {
            int i = 0;
            while (i < _currentProductListArray.Count)
            {
                // SortSet puts items whose SortOrder is a multiple of 100 before all others, so
                // head items are handled first.
                ProductSelectionItem[] psl = SortSet((ProductSelectionList)_currentProductListArray[i]);
                ProductSelectionList tempPsl = new ProductSelectionList();

                for (int j = 0; j < psl.Length; j++)
                {
                    // A second head replaces the first. For example, after [h1], the next head h2
                    // leaves [h2].
                    if (psl[j].SortOrder % 100 == 0)
                    {
                        if (tempPsl.Count > 0)
                            tempPsl.RemoveAt(0);
                        tempPsl.Add(psl[j]);
                        continue;
                    }
                    else
                    {
                        // A set with no head gets a disabled placeholder item at index 0, so the
                        // members still start at index 1.
                        if (tempPsl.Count == 0)
                        {
                            ProductSelectionItem psi = new ProductSelectionItem();
                            psi.Enabled = false;
                            tempPsl.Add(psi);
                        }
                        if (psl[j].Enabled)
                            tempPsl.Add(psl[j]);
                    }

                }
                // i is advanced only when a set is kept, so removing a set does not skip the one
                // that moves into its slot.
                if (tempPsl.Count > 1)
                {
                    _currentProductListArray[i++] = tempPsl;
                }
                else
                {
                    _currentProductListArray.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Use the end of the sort value to determine the relative order of products in a set because
        /// products can be in more than 1 set
        /// </summary>
        private ProductSelectionItem[] SortSet(ProductSelectionList inSet)
        {
            // Returns null for a null or empty set, and also when sorting throws, after logging
            // the error.
            ProductSelectionItem[] newList = null;
            try
            {

                if (null == inSet || inSet.Count == 0)
                    return null;

                newList = new ProductSelectionItem[inSet.Count];
                int[] sortValues = new int[inSet.Count];
                int i = 0;
                foreach (ProductSelectionItem psi in inSet)
                {
                    newList.SetValue(psi, i);
                    // Head items get a key lowered by 200000, so SortOrder 1300 sorts as -198700,
                    // ahead of a member at 1305, which keeps its own value.
                    if (psi.SortOrder % 100 == 0)
                        sortValues.SetValue(psi.SortOrder - 200000, i);
                    else
                        sortValues.SetValue(psi.SortOrder, i);
                    i++;
                }
                // Sorts the keys and reorders newList in step with them, so the items end up in
                // key order.
                Array.Sort(sortValues, newList);
            }
            catch (Exception ex)
            {
                _logger.LogErr("Could not sort the calendars. \n" + ex.Message);
                newList = null;
            }
            return newList;
        }
    }

}
