using System;
using System.Collections;
using System.Collections.Generic;
using FormCreatives = Velneto.PM.Views.SelectionViews;

using mike= Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using IImageObjects=Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.DestinationSupport;
using System.Drawing;
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.Views.ImageEdit;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ContentServiceClient;
using System.Collections.Concurrent;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Products
{
	using Input = Velneto.RetailPlatform.Input;

	/// <summary>
	/// Form controller for the Creatives form
	/// </summary>
	public class FormCreativesController : Microsoft.ApplicationBlocks.UIProcess.KioskFormController, FormCreatives.IController, ThumbnailCache.ISupplyRenderables
	{
		#region Properties
		protected LoggingHelper _logger;
		/// <summary>
        /// The products to be displayed in each tab
        /// </summary>
        protected ProductSelectionList[] _currentProductList;
        /// <summary>
        /// The list of categories to be displayed in the various tabs
        /// </summary>
        protected ArrayList _categories;

        protected string _MediaState;
        
        /// <summary>
        /// The currently selected product ID
        /// </summary>
        protected string mCurrentProductID;
        protected string _productSuffixFilter;
        protected string _appName;
        protected bool _createdItem;

        protected mike.IProductItem _productItem;
        protected IEditImage mImage;
        //Paging
        /// <summary>
        /// The page of selections to diplay - over all tabs
        /// </summary>
        protected int _currentPage;       
        protected int _activeTab;
		protected mike.MIKE _mike;

		protected string _dest;

        #endregion
        
        #region Initialization
        public FormCreativesController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator) :
            base(navigator)
        {
            _logger = new LoggingHelper("FormCreativesController");
        }

        public virtual void EnteringForm()
        {
            _appName = (string)State["application-name"];

            if (_dupProductItemDict == null)
            {
                _dupProductItemDict = new ConcurrentDictionary<string, mike.IProductItem>();
            }

            if (_dupImageDict == null)
            {
                _dupImageDict = new ConcurrentDictionary<string, IEditImage>();
            }
            // Perhaps we came to this form with either a product that had connected
            // product support for the selection of the border or with no selection (and we
            // need to create the product AND select the first border).  Check out what came in.
            try
            {
                // Filter results to contain a certain sufix
                this._productSuffixFilter = State["productSuffixFilter"] as string;

                // context-item-id-selected is the incoming state parameter (from across processes)
                // containing the product ID of the connected product.  If it doesn't exist, we
                // just check items-to-edit (which is the incoming state parameter from the same
                // process that spanwed this one. It contains the IProductItem that's been designed
                // from another form
                if (State["context-item-id-selected"] != null)
                {
                    mike.ProductItemIdentifier pid = (mike.ProductItemIdentifier)State["context-item-id-selected"];

                    try
                    {
                        Velneto.PM.Common.Session.ISession session = Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(State.TaskId);

                        mike.IConvertIDToObject mike = session.GetBusinessObject("mike") as mike.IConvertIDToObject;

                        _productItem = mike.ConvertProductItemID(pid);
                    }
                    catch (Exception e)
                    {
                        throw new Exception("FormComboImageController - Exception converting a product ID to an IProductItem object",
                            e);
                    }


                }
                else if (State["item-to-edit"] != null)
                {
                    _productItem = (mike.IProductItem)State["item-to-edit"];
                }

                if (_productItem == null)
                // didn't get anything...so maybe we'll need to create one
                {
                    CreateProductItem();
                }

                if (_productItem != null)
                {
                    // Grab a handle to _productItem's data supplier.  We'll be using it exclusively.
                    mImage = _productItem.ItemDataSupplier as IEditImage;

                    State["item-to-edit"] = _productItem;
                    State["image-to-edit"] = mImage;
                }
                else
                {
                    throw new Exception("FormCreativesController - no product item to work with");
                }
            }
            catch
            {//nothing to do
                ;
            }

            try
            {
                _firstTime = (bool)State["FirstVisitFormCreatives"];
            }
            catch
            {
                _firstTime = true;
                State["FirstVisitFormCreatives"] = true;
            }

            Velneto.PM.Common.Session.ISession session2 = Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(State.TaskId);

			_mike = session2.GetBusinessObject("mike") as mike.MIKE;
            InitCreatives();
            // Let's start to cache pages
            StartCaching(0);
        }

        /// <summary>
        /// Returns the number of creatives present in a certain tab
        /// </summary>
        /// <param name="index">Tab index</param>
         public virtual int NumberOfCreativesInTab(int index)
         {
             if (_currentProductList != null && _currentProductList.Length >= index)
             {
                 return (_currentProductList[index] != null ? _currentProductList[index].Count : 0);
             }
             else
                 return 0;
         }
         public virtual string GetCreativeID(int tab, int index)
         {
             if (_currentProductList == null || _currentProductList.Length < tab || _currentProductList[tab].Count < index)
                 return null;
             return _currentProductList[tab].Item(index).UIName;
         }

         public virtual string GetProductID(int tab, int index)
         {
             if (_currentProductList == null || _currentProductList.Length < tab || _currentProductList[tab].Count < index)
                 return null;
             return _currentProductList[tab].Item(index).ProductID;
         }
   
         public virtual bool IsDuplexGreeting()
         {
             string productID = (string)State["CURRENTPRODUCTID"];
             // GreetingCardsDuplexSquare.3x4
             if (productID.ToLower().IndexOf("duplexgreeting")>=0)
                 return true;

             return false;
         }

         /// <summary>
        /// Returns the number of tabs
        /// </summary>
        /// <returns>Number of tabs</returns>
        public virtual int NumberOfTabs()
        {
            if (_categories == null)
                return 0;

            return _categories.Count;
        }

        /// <summary>
        /// Returns the path to the creative at the specified indices
        /// </summary>
        /// <param name="tab"></param>
        /// <param name="index"></param>
        public virtual string GetCreativePath(int tab, int index)
        {
            if (_currentProductList == null || _currentProductList[tab].Count < index)
                return null;
            
            string path = null;
            // This path must be qualified and ".101" must be appended to
            // the specfile name....  Ugh.
            try
            {
                path = _currentProductList[tab].Item(index).SpecFileName;
                path = PathAccessor.Qualify(path);
                path = path.Substring(0, path.LastIndexOf(".")) + ".101";
            }
            catch (Exception)
            {
                return path;
            }

            return path;
        }

        /// <summary>
        /// Returns the name of the tab at the specified index.
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns>The category name at the specified index</returns>
        public virtual string NameOfTabs(int index)
        {
            if (_categories == null)
                return null;

            return ProductSupportMgr.Mgr.getCreativeCategoryName((string)_categories[index]);
        }

        /// <summary>
        /// Notify the view model of a page-changing event
        /// </summary>
        /// <param name="newPageNumber">Number of the new page</param>
        public void PageChanged(int newPageNumber)
        {
            //It is very important to dispose these 
            DupProductCleanup();
            _currentPage = newPageNumber;
            StartCaching(newPageNumber);
        }

        /// <summary>
        /// Gets or sets the currently active tab
        /// </summary>
        public int ActiveTab
        {
            get
            {
                return _activeTab;
            }
            set
            {
                StopCaching();
                _activeTab = value;
                DupProductCleanup();
                _currentPage = 0;               
            }
        }

        /// <summary>
        /// The number of creatives available in the current tab
        /// </summary>
        public int Count
        {
            get
            {
                return (_currentProductList[ActiveTab] != null ? _currentProductList[ActiveTab].Count : 0);
            }
        }

        /// <summary>
        /// Return a renderable at the specific index to be applied to a 
        /// clone of mImage.
        /// </summary>
        /// <param name="index"></param>
        public Input.IRenderable GetRenderableImage(int index)
        {
            return GetRenderableImage(ActiveTab, index);
        }

        public Input.IRenderable GetRenderableImage(int tab, int index)
        {
            if (_currentProductList == null || _currentProductList.Length < tab || _currentProductList[tab].Count < index)
                return null;

            // do we already have a product for this tab.
            ProductSelectionList currentProductsForTab = _currentProductList[tab];

            ProductSelectionItem thisProduct = currentProductsForTab.Item(index);

            string productId = thisProduct.ProductID;

            if (_dest == null)
                _dest= SelectOutputDestination((string)State["CURRENTPRODUCTID"], (string)State[MediaState]);

            mike.IProductInstance product = _mike.CreateProduct(productId, _dest, (string)State["media-type"], (string)State["application-name"]);

            Input.IRenderable renderable = product.RenderProduct();

            IProductInfo14 info14 = renderable as IProductInfo14;
            if (info14 != null)
            {
                PerpetualCalendarHelper calendarHelper = new PerpetualCalendarHelper();
                int year = 0;
                string first_month = (string)State["CALENDARFIRSTMONTH"];
                if ((first_month != null) && (first_month.Length >= 4))
                {
                    Int32.TryParse(first_month.Substring(0, 4), out year);
                }
                calendarHelper.bSetCalendarMonthInfo(info14, 1, year);
                PerpetualCalendars.SetCoverYearString(info14, (year * 100) + 1, (year * 100) + 12);
            }
            return new TemplatePreviewSupplier(renderable as IProductInfo,
                MediaSupport.Instance.CurrentLanguage);
        }
        #endregion Initialization

        #region Caching

        /// <summary>
        /// A thumbnail cache that contains the framework for the data source
        /// of an entire process flow.
        /// </summary>
        private ThumbnailCache ThumbnailCache
        {
            get
            {
                Hashtable Tab = ThumbnailCacheTable;

                // The cahched renderables are creative page specific, so the keys for the
                // cache hashtable have to be specific enough.
                string thumbId = "creative" + ActiveTab.ToString();

                // has the thumbnails cached previously
                if (Tab.Contains(thumbId))
                    return (ThumbnailCache)Tab[thumbId];

                // Here we initialize the ThumbnailCache Object based on what we want.
                ThumbnailCache t = new ThumbnailCache(this,
                    (uint)ThumbnailSize,
                    _thumbsPerPage,
                    CacheFuturePagesCount,
                    CachePastPagesCount, 
                    0,
                    1);

                if (ThumbnailSize > 250)
                {
                    t.SourceRes = ImageSize.Input_4MByte;
                }

                if (_haveImages)
                {
                    t.SourceRes = ImageSize.ThumbnailSized;
                }

                Tab[thumbId] = t;

                return t;
            }
        }

        private Hashtable ThumbnailCacheTable
        {
            get
            {
                if (State.Contains("creative-cache-table"))
                    return State["creative-cache-table"] as Hashtable;
                else
                {
                    Hashtable Tab = new Hashtable();
                    State["creative-cache-table"] = Tab;
                    return Tab;
                }
            }
        }

        public virtual int ThumbnailSize
        {
            get { return _thumbnailSize; }
            set 
            {
                if (value <= 0)
                    _thumbnailSize = 100;
                else
                    _thumbnailSize = value; 
            }
        }


        /// <summary>
        /// How many pages should be cache ahead
        /// </summary>
        protected virtual int CacheFuturePagesCount
        {
            get { return 1; }
        }

        /// <summary>
        /// How many pages should be cache behind
        /// </summary>
        protected virtual int CachePastPagesCount
        {
            get { return 1; }
        }
        #endregion Caching

        #region Rendering

        // Event handler for thumbnail readyness notification
        public event ThumbNailReadyHandler ThumbnailReady;

        protected virtual void RaiseThumbnailReady(int index, System.Drawing.Image img)
        {
            if (ThumbnailReady != null)
                ThumbnailReady(index, img);
        }

        /// <summary>
        /// A callback that determines whether there is a cache hit. 
        /// </summary>
        private void ThumbnailCache_OnImageReady(int pageIndex, int imageIndexWithinPage,
            int imageIndexOverall, System.Drawing.Image img)
        {
            if (pageIndex != _currentPage)
                // When a 'page changed' event occurred between the rendering start 
                // and the image retrieval.
                return;

            if (img != null)
            {
                try
                {
                    if (img.Size == null) { }
                }
                catch
                {
                    return;
                }

            }

            // A cache hit.
            RaiseThumbnailReady(imageIndexOverall, img);
        }

        #endregion

        #region Implementation members
        public virtual string MediaState
        {
            get { return _MediaState; }
            set 
            { 
                if(value != null)
                    _MediaState = value; 
            }
        }

        /// <summary>
        /// </summary>
        /// <param name="tabIndex">Index of the tab where action was performed</param>
        /// <param name="creativeIndex">Index within the tab where the action was performed</param>
        public virtual void HandleAction(int tabIndex, int creativeIndex)
        {
            string productId = _currentProductList[tabIndex].Item(creativeIndex).ProductID;

            State["Creative-ProductID"] = productId;
            if (_productSuffixFilter != null)
            {
                State["Creative-ProductID-inside"] = productId + _productSuffixFilter;
            }
            _logger.LogInfo("Creative selected - " + productId);
            // Stop caching as we're about to go to a new page
            StopCaching();

            if (_haveImages == true)
            {
                foreach (KeyValuePair<string, IEditImage> pair in _dupImageDict)
                {
                    if (pair.Value != null)
                        pair.Value.EndEdit(false);
                }
                
                // Update the creative here before we move forward
                if (mImage.EditIsInChain(EditNames.ProductInputCropName))
                {
                    mImage.BeginEdit(EditNames.ProductInputCropName, false);
                    mImage.RemoveEdit(EditNames.ProductInputCropName);
                    mImage.EndEdit(true);
                }

                IEditFormHelper[] editHelpers =
                    mImage.BeginEdits(EditNames.CreativeComposeName + "," + EditNames.CropName, false, null);

                CreativeCompositionHelper helper = (CreativeCompositionHelper)editHelpers[0];

                helper.ProductIdentifier = productId;

                mImage.EndEdit(true);

                // FOR WHATEVER REASON, the data provider is getting a new composite....so we need to
                // drag it back in here.....
                State["image-to-edit"] = _productItem.ItemDataSupplier;
            }

            if (_firstTime)
            {
                State["FirstVisitFormCreatives"] = false;
            }

            FlushCaches();

            base.HandleAction();
        }

        public override bool HandleStartOver()
        {
            // Complete the image edit and exit the process
            StopCaching();

            if (_haveImages == true)
            {
                foreach (KeyValuePair<string, IEditImage> pair in _dupImageDict)
                {
                    if (pair.Value != null)
                        pair.Value.EndEdit(true);
                }
            }
            FlushCaches();
            return base.HandleStartOver();
        }

        public override void HandlePrevious()
        {
            // Stop caching as we'll then flush caches and go back
            StopCaching();

            if (_haveImages == true)
            {
                foreach (KeyValuePair<string, IEditImage> pair in _dupImageDict)
                {
                    if (pair.Value != null)
                        pair.Value.EndEdit(true);
                }
            }
            if (_createdItem==true)
            {
                try
                {
                    Velneto.PM.Common.Session.ISession session = Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(State.TaskId);

                    mike.MIKE mk = session.GetBusinessObject("mike") as mike.MIKE;

                    mk.DeleteItem(_productItem);
                }
                catch (Exception e1)
                {
                    _logger.LogErr("FormCreativesController:: problem removing product" + e1.ToString());
                }
                finally
                {
                    _productItem = null;
                    mImage = null;
                    _createdItem = false;
                    State.Remove("item-to-edit");
                    State.Remove("image-to-edit");
                }
            }
            else
            {
                State["FirstVisitFormCreatives"] = true;
            }

            FlushCaches();
            base.HandlePrevious();
        }
        #endregion Implementation

        #region Helper methods

        /// <summary>
        /// Evacuate all the cache that's been held
        /// </summary>
        protected virtual void FlushCaches()
        {
            {
                // We'll go through all the stuff that's stored in the cache and
                // flush it all away
                Hashtable thumbTable = ThumbnailCacheTable;

                var keys = thumbTable.Keys;

                foreach (string key in keys)
                {
                    ThumbnailCache t = (ThumbnailCache)thumbTable[key];
                    t.FlushCache();
                    t.Dispose();
                    t = null;
                }
                thumbTable.Clear();

                if (State.Contains("creative-cache-table"))
                    State.Remove("creative-cache-table");
            }

            DupProductCleanup();
        }

        private void DupProductCleanup()
        {
            foreach (KeyValuePair<string, IEditImage> pair in _dupImageDict)
            {
                if (pair.Value != null)
                {
                    pair.Value.EndEdit(true);
                    pair.Value.FlushCache();
                    if (pair.Value is System.IDisposable)
                    {
                        IDisposable dispose = pair.Value as IDisposable;
                        dispose.Dispose();
                    }
                }
            }

            //Clean up Dup mike item.
            foreach (KeyValuePair<string, mike.IProductItem> pair in _dupProductItemDict)
            {
                if (pair.Value != null)
                {
                    Velneto.PM.Common.Session.ISession session = Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(State.TaskId);

                    mike.MIKE mk = session.GetBusinessObject("mike") as mike.MIKE;

                    mk.DeleteItem(pair.Value);

                    if (pair.Value is System.IDisposable)
                    {
                        IDisposable dispose = pair.Value as IDisposable;

                        dispose.Dispose();
                    }
                }
            }
            _dupProductItemDict.Clear();
            _dupImageDict.Clear();
        }
        public void StopCaching()
        {
            if (ThumbnailCache.IsCaching)
            {
                ThumbnailCache.StopCaching();
                ThumbnailCache.OnImageReady -= new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);
                ThumbnailCache.WaitForNextRenderToComplete();
            }
        }

        /// <summary>
        /// Start cache thumbnail
        /// </summary>
        /// <param name="pageNumber">The page number within the active tab</param>
        protected virtual void StartCaching(int pageNumber)
        {
            // If it's already caching, then let it go on.  Just notify the ThumbnailCache
            // of the page number change.  The original implementation of Thumbnail didn't
            // require this because it, practically, wasn't a FORMAL dependency.
            if (ThumbnailCache.IsCaching)
            {
                ThumbnailCache.CurrentPage = pageNumber;
                return;
            }
            
            if (NumberOfCreativesInTab(ActiveTab) > 0)
            {
                ThumbnailCache.OnImageReady -= new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);
                ThumbnailCache.OnImageReady += new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);

                // Actually it's unnececessary to reset the pagesize, as it's been instantiated 
                // with these three numbers.  We may change these numbers later though, so it's no
                // harm to set them here.
                ThumbnailCache.SetPageSize(_thumbsPerPage, CacheFuturePagesCount, CachePastPagesCount, pageNumber);
                ThumbnailCache.StartCaching();
            }
        }

        /// <summary>
        /// Various info defined in the xml will get into the states of State.  For example, "ProductUsage"
        /// defined in xml will get to State["ProductUsage"]
        /// All the info will be combined to query the categories this function will use
        /// </summary>
        protected virtual void InitCreatives()
        {
            string mediaType = (string)State[MediaState];

            string productId = (string)State["CURRENTPRODUCTID"];

            if (productId == null)
                productId = _productItem.ProductID;

            // Get the tba categories

            string productUsage = "Border Print";
            try
            {
                productUsage = (string)State["ProductUsage"];
            }
            catch { ;}

            if (productUsage == null)
                productUsage = "Border Print";

            // Some product was configured to carry over auto suggested category names.
            // see frmselectcompactborder for usage
            string productCategoryNames = (string)State["creative-categories"];
            if (productCategoryNames == null || productCategoryNames.Equals(""))
            {
                LogDebugInfo("Get Creative Categories....");
                _categories = ProductSupportMgr.Mgr.getCreativeCategories(productUsage.Equals("Greeting Cards"));
                LogDebugInfo("          Got Creative Categories.");
            }
            else
            {
                _categories = new ArrayList();
                _categories.Add("");
            }

            _currentProductList = new ProductSelectionList[_categories.Count];

            string promo = null;

            try
            {
                promo = (string)State["PromotionBorder"];
            }
            catch { ;}

            string holeCount = "1";

            try 
            { 
                holeCount = (string)State["image-hole-count"]; 
            } 
            catch { ;}

            ArrayList list = null;
            ProductSelectionList productList = null;
            ProductSelectionItem productItem = null;

            for (int i = 0; i < _categories.Count; i++)
            {

                ProductSelectionList productsToUse = null;

                ProductSelectionList borderProductsForCategory = new ProductSelectionList();

                _currentProductList[i] = null;

                // get the border products that match the product identification
                // for multi-page use
                LogDebugInfo("Get Borders for " + productId + " "
                    + _categories[i].ToString());

                if (_appName.Contains("GreetingCardsDuplex"))
                {
                    list = ProductSupportMgr.Mgr.GetBorderSetsFor(productId, _categories[i].ToString(), Languages.Current,
                        productUsage, promo, holeCount);
                    
                    if (list != null && list.Count>0)
                    {
                        for (int j = 0; j < list.Count; j++)
                        {
                            productList = (ProductSelectionList)list[j];
                            productItem = productList.Item(0);
                            borderProductsForCategory.Add(productItem);
                        }

                        productsToUse = borderProductsForCategory;
                    }
                }
                else
                    productsToUse=ProductSupportMgr.Mgr.GetBorderProductsFor(productId, (string)_categories[i],
                        Languages.Current, productUsage, promo, holeCount);

                //the category has the product
                if (productsToUse != null)
                {
                    // in case of gallery printhero. that's the only diff gallery and reg art print
                    if (this._productSuffixFilter != null)
                    {
                        _currentProductList[i] = new ProductSelectionList();
                        foreach (ProductSelectionItem product in productsToUse)
                        {
                            if (!product.ProductID.EndsWith(this._productSuffixFilter))
                            {
                                _currentProductList[i].Add(product);
                            }
                        }
                    }
                    else
                    {
                        _currentProductList[i] = productsToUse;
                    }
                }
                else//remove categories which don't have the products
                {
                    _categories.RemoveAt(i);
                    i--;
                }
               
                LogDebugInfo("     Got Borders");
            }
        }

        private void CreateProductItem()
        {
            try
            {
                //if productItem is null...we have to create one if we're loading from a connected product file
                mCurrentProductID = (string)State["CURRENTPRODUCTID"];

                string dest = SelectOutputDestination(mCurrentProductID, (string)State[MediaState]);

                Velneto.PM.Common.Session.ISession session = Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(State.TaskId);

                mike.MIKE mk = session.GetBusinessObject("mike") as mike.MIKE;

                mike.IInputSource inpSource = State["context-image-selected"] as mike.IInputSource;

                if (inpSource == null)
                {
                    _haveImages = false;
                    return;
                    // Client had not set whether this is a Picture project vs Typing project prior to this form event, and
                    // we'll assume that they intend to make a picture project since they will need to have an image to 
                    // create a PHP project, so here it shouldn't be possible to bring the image argument to NULL
                }

                _productItem = mk.CreateItem((Velneto.PM.MIKEObjects.IProductItem)null, inpSource, mCurrentProductID, dest,
                    _appName, null);

                mImage = _productItem.ItemDataSupplier as IEditImage;

                _createdItem = true;
            }
            catch (Exception e)
            {
                _logger.LogErr("FormCreativesController:: error creating products " + e.ToString());
            }
        }

		private string SelectOutputDestination(string product, string genericDestination)
		{
			string[] availableDestinations = null;
            string bestDestination = "";

            string prototypeName = (string) State["Destination"];
            if (prototypeName == null)
                prototypeName = "";
            bool dualCX = false;

            if (prototypeName.Equals("BehindTheCounterThermal"))
            {
                dualCX = true;
            }

			ProductSupportMgr.Mgr.GetProductDestinationsAvailable(product, genericDestination, dualCX, out availableDestinations);

			if ((availableDestinations != null) && (availableDestinations.Length != 0))
			{
				bestDestination = availableDestinations[0];
			}

			return bestDestination;
		}

		private void LogDebugInfo(string debugMessage)
		{

		}

        #endregion Helper methods

        private ConcurrentDictionary<string, IEditImage> _dupImageDict = new ConcurrentDictionary<string, IEditImage>();

        private ConcurrentDictionary<string, mike.IProductItem> _dupProductItemDict = new ConcurrentDictionary<string, mike.IProductItem>();

        private static readonly object _locker = new object();

        protected bool _firstTime = true;

        protected int _thumbsPerPage=6;
        protected int _thumbnailSize =190;

        protected void ThumbnailRenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
        {
            MyRenderRequest myRequest = req as MyRenderRequest;

            if (myRequest == null) return;

            System.Drawing.Image resizedImg;
            if (renderInfo.Status == RenderRequest.RenderState.Success)
                resizedImg = renderInfo.RenderedImage;
            else
                resizedImg = null;

            RaiseThumbnailReady(myRequest.Index, resizedImg);
        }

        protected bool _haveImages = true;
    }
    class MyRenderRequest : RenderRequest
    {
        public MyRenderRequest(string _appName, Input.IRenderable renderable, RenderDoneHandler doneHandler, uint maxSize)
            : base(_appName, renderable, doneHandler, maxSize)
        {
        }

        int _index;

        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }
    }
}
