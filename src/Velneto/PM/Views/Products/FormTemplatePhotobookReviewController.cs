/*
 * Shows the photo book products that were already created and lets the user review them.
 * EnteringForm must run first: it reads the product array and count from State, sets the State key
 * for the cache table and takes the pricing helper from the task session. The class feeds its
 * products to a ThumbnailCache, one cache per thumbnail size, kept in a Hashtable in State. Ready
 * images for the current page are passed on through ThumbnailReady. Every way out of the form
 * stops caching and flushes the caches before the base controller navigates.
 */
using Velneto.PM.Views.ImageEdit;

using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using System;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.ShoppingCart;
using System.Drawing;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.MIKEObjects;

namespace Velneto.PM.Views.Products
{
    /// <summary>
    /// Controller for the photo book review form.
    /// </summary>
    /// 
    public class FormTemplatePhotoBookReviewController : KioskFormController, ThumbnailCache.ISupplyRenderables, FormTemplatePhotoBookReview.IController
    {
        /// <summary>
        /// Used only when LoadProducts fails.
        /// </summary>
        protected LoggingHelper _logger;

        // product list for selected category
        protected ArrayList _currentProductList;
        // handle to the current created products
        protected IProductInstance[] _products;
        /// <summary>
        /// Taken from State, not from the array length, and bounds every loop over _products as
        /// well as GetRenderableImage.
        /// </summary>
        protected int _numProducts;
        /// <summary>
        /// Given to a cache when it is created and again in StartCaching, so a change made while
        /// caching takes effect only at the next start.
        /// </summary>
        protected int _thumbsPerPage = 6;
        // list  of categories for this product list
        protected ArrayList _categories;
        /// <summary>
        /// The setter turns values of zero or less into 100, and sizes above 250 make the cache use
        /// low-resolution sources.
        /// </summary>
        int _thumbnailSize = 190;
        /// <summary>
        /// Ready images for any other page are dropped.
        /// </summary>
        int _currentPage;
        /// <summary>
        /// The State key that holds the cache table; it is set in EnteringForm, so cache access
        /// must come after that.
        /// </summary>
        string _cacheName;
        string _appName;
        string _MediaState;  // flag to determine if media is inserted in the printer.
        /// <summary>
        /// Set by ReviewMode and never cleared here; while false, UpdateQuantity does nothing.
        /// </summary>
        bool _reviewMode = false;
        /// <summary>
        /// When true, HandlePrevious also removes the product selection list from State.
        /// </summary>
        bool _haveSets = false;

        /// <summary>
        /// Supplies the order total, quantity refresh and line items for PrintsOrdered.
        /// </summary>
        PricingHelper _pricingHelper;

        /// <summary>
        /// Creates an instance of the FormTemplatePhotoBookReview 
        ///  and sets the controller's navigator.
        /// </summary>
        /// <param name="navigator">
        /// The navigator to be set as the 
        ///  controller's navigator.
        /// </param>
        public FormTemplatePhotoBookReviewController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormTemplatePhotoBookReviewController");
        }

        #region IController Members

        public virtual void EnteringForm()
        {
            _appName = State["application-name"] as string;

            // Loads the products before anything needs Count.
            LoadProducts();

            // Must be set before the ThumbnailCache property runs, because that property looks up
            // its table under this key.
            _cacheName = "borderSets-cache-table";

            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            _pricingHelper = (PricingHelper)session.GetBusinessObject("pricing-helper");

            // Reading ThumbnailCache here creates the cache for the current size if it does not
            // exist yet.
            ThumbnailCache.OnImageReady += new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);

        }

        /// <summary>
        /// whichList is ignored, so every list reports the same count.
        /// </summary>
        public int NumberOfCreatives(int whichList)
        {
            return _numProducts;
        }

        public void PageChanged(int newPageNumber)
        {
            _currentPage = newPageNumber;
            // Moves a running cache to the new page, or starts caching at that page.
            StartCaching(newPageNumber);
        }

        public void ReviewMode()
        {
            _reviewMode = true;
        }

        public void ThumbsPerPage(int num)
        {
            _thumbsPerPage = num;
        }

        public string FormattedOrderTotal
        {
            get
            {
                decimal total = _pricingHelper.Total;
                return PricingHelper.FormatAmount(total);
            }
        }

        public virtual int MaximumPrintCount
        {
            get
            {
                if (State.Contains("maximum-print-count"))
                {
                    return (int)State["maximum-print-count"];
                }
                else
                {
                    // -1 is returned whenever State has no maximum print count.
                    return -1;
                }
            }
        }

        /// <summary>
        /// Gives every product the same quantity, then refreshes pricing so the totals include the
        /// change.
        /// </summary>
        public void UpdateQuantity(int qty)
        {
            if (!_reviewMode)
                return;
            for (int i = 0; i < _numProducts; i++)
            {
                _products[i].Quantity = qty;
            }
            _pricingHelper.Refresh();
        }

        /// <summary>
        /// Adds up the quantities of product line items whose family is 1, then subtracts this
        /// book's own share, worked out as the product count times the first product's quantity.
        /// For example, line items totalling 10 with 3 products at quantity 2 give 10 - 6 = 4.
        /// Using the first product is consistent with UpdateQuantity, which sets all products to
        /// one quantity. Returns 0 when there is no pricing helper.
        /// </summary>
        public virtual int PrintsOrdered
        {
            get
            {
                int result = 0;
                if (_pricingHelper != null)
                {
                    int _totalPrintsInOrder = 0;
                    for (int i = 0; i < _pricingHelper.Count; i++)
                    {
                        PricingLineItem item = _pricingHelper[i];
                        if (item.type == PricingLineItem.LineType.Product)
                        {
                            int family = ProductInfo.GetDefinition(item.identifier).ProductFamily;
                            if (family == 1)
                            {
                                _totalPrintsInOrder += item.quantity;
                            }
                        }
                    }

                    result = _totalPrintsInOrder - _numProducts * _products[0].Quantity;
                }
                return result;
            }
        }
        #endregion

        #region ISupplyRenderables Members

        public int Count
        {
            get { return _numProducts; }
        }

        // Required for ISupplyRenderables
        public Velneto.RetailPlatform.Input.IRenderable GetRenderableImage(int index)
        {
            // Indexes at or past the count give null instead of a renderable.
            if (index >= _numProducts)
                return null;

            return _products[index].RenderProduct();
        }
        #endregion

        #region Thumbnail caching
        /// <summary>
        /// Creates caches lazily, one per thumbnail size, because the size is part of the key.
        /// Changing ThumbnailSize therefore picks up a different cache, while earlier caches stay
        /// in the table until FlushCaches.
        /// </summary>
        private ThumbnailCache ThumbnailCache
        {
            get
            {
                // PLTFM-2195, make it static until the memory leak can be plugged.
                Hashtable caches = ThumbnailCacheTable;
                string key = "calendar-creative-" + ThumbnailSize.ToString();
                if (caches.Contains(key))
                {
                    return (Velneto.RetailPlatform.Imaging.ImageObjects.ThumbnailCache)caches[key];
                }
                else
                {
                    // This controller is the source of renderables, and the page size and
                    // past/future page counts set how much is prefetched.
                    Velneto.RetailPlatform.Imaging.ImageObjects.ThumbnailCache cache = new ThumbnailCache(this, (uint)ThumbnailSize, _thumbsPerPage, CacheFuturePagesCount, CachePastPagesCount, 0, 1);
                    if (ThumbnailSize > 250)
                    {
                        cache.SourceRes = ImageSize.Low;
                    }
                    caches[key] = cache;
                    return cache;
                }
            }

        }

        private System.Collections.Hashtable ThumbnailCacheTable
        {
            get
            {
                // The table lives in State rather than in a field, so it outlives this controller
                // instance until FlushCaches removes it.
                if (State.Contains(_cacheName))
                {
                    return State[_cacheName] as Hashtable;
                }
                else
                {
                    Hashtable caches = new Hashtable();
                    State[_cacheName] = caches;
                    return caches;
                }
            }
        }

        public virtual int ThumbnailSize
        {
            get
            {
                return _thumbnailSize;
            }
            set
            {
                // Runs before the field changes, so it stops the cache for the old size.
                if (_thumbnailSize != value)
                {
                    StopCaching();
                }
                if (value <= 0)
                {
                    _thumbnailSize = 100;
                }
                else
                {
                    _thumbnailSize = value;
                }
            }
        }

        protected virtual int CacheFuturePagesCount
        {
            get
            {
                // One page ahead and one behind are cached unless a subclass overrides this.
                return 1;
            }
        }

        protected virtual int CachePastPagesCount
        {
            get
            {
                return 1;
            }
        }

        protected virtual void RaiseThumbnailReady(int index, System.Drawing.Image img)
        {
            if (ThumbnailReady != null)
            {
                ThumbnailReady(index, img);
            }
        }

        private void ThumbnailCache_OnImageReady(int pageIndex, int imageIndexWithinPage, int imageIndexOverall, System.Drawing.Image img)
        {
            // Images prefetched for neighbouring pages reach here too and are dropped, because
            // only the current page is shown.
            if (pageIndex != _currentPage)
                return;
            if (img != null)
            {
                // Reading Size checks that the image can still be used; an image that throws is
                // dropped silently, while null images are still passed on.
                try
                {
                    // this will throw an exception if the image is no longer valid. I have no
                    // idea why, but it is behaving badly.
                    Size s = img.Size;
                }
                catch
                {
                    return;
                }
            }
            // Passes the overall index, not the index within the page.
            RaiseThumbnailReady(imageIndexOverall, img);
        }

        #endregion Thumbnail caching

        public event FSSThumbNailReadyHandler ThumbnailReady;
        #region MediaState property

        public virtual string MediaState
        {
            get { return _MediaState; }
            set
            {
                if (value != null)
                    _MediaState = value;
            }
        }

        #endregion

        /// <summary>
        /// creativeIndex is not used; caching is stopped and flushed before the base action.
        /// </summary>
        public virtual void HandleAction(int creativeIndex)
        {
            StopCaching();
            FlushCaches();
            base.HandleAction();
        }

        public override bool HandleStartOver()
        {
            // Stopping comes before flushing, so no cache is still producing when it is disposed.
            StopCaching();
            FlushCaches();
            return base.HandleStartOver();
        }

        public override void HandlePrevious()
        {
            if (_haveSets)
            {
                // Clears the selection list so the previous form builds it again.
                State.Remove("product-selection-list");
            }

            StopCaching();
            FlushCaches();
            base.HandlePrevious();
        }

        //uninits all the caches add.
        private void FlushCaches()
        {

            //lets iterate for each cache.PLTFM-2195
            Hashtable caches = ThumbnailCacheTable;
            // Each cache is flushed and disposed, then the table is cleared and removed from
            // State, so the next access builds a new, empty table.
            ICollection keys = caches.Keys;
            foreach (string key in keys)
            {
                ThumbnailCache cache = (ThumbnailCache)caches[key];
                cache.FlushCache();
                // Added to fix SSOR-ALABL69F3N
                // USGV00038755 - Kiosk Crashed while returning back to the PhotoBook C...
                cache.Dispose();
                cache = null;

            }
            caches.Clear();

            if (State.Contains(_cacheName))
            {
                State.Remove(_cacheName);
            }

        }

        private void StopCaching()
        {
            // Reading ThumbnailCache here can create a cache. The handler is removed only when
            // that cache was caching.
            if (ThumbnailCache.IsCaching)
            {
                ThumbnailCache.StopCaching();
                ThumbnailCache.OnImageReady -= new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);
            }
        }

        private void StartCaching(int pageNumber)
        {
            if (ThumbnailCache.IsCaching)
            {
                ThumbnailCache.CurrentPage = pageNumber;
            }
            else if (NumberOfCreatives(0) > 0)
            {
                // Removing before adding keeps exactly one subscription, even though EnteringForm
                // has already added one.
                ThumbnailCache.OnImageReady -= new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);
                ThumbnailCache.OnImageReady += new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);

                // Applies the current page size and starting page before the cache starts.
                ThumbnailCache.SetPageSize(_thumbsPerPage, CacheFuturePagesCount, CachePastPagesCount, pageNumber);

                // Let's go for real!
                ThumbnailCache.StartCaching();
            }
        }

        private void LoadProducts()
        {
            try
            {
                // A missing count makes the int cast throw. The failure is logged, and the fields
                // keep their earlier values, which are null and 0 on first entry.
                _products = State["productInstance-array"] as IProductInstance[];
                _numProducts = (int)State["num-productInstance"];
            }
            catch (Exception e)
            {
                _logger.LogErr("FormCreativeViewsController:: error creating products " + e.ToString());
            }
        }

        private void LogDebugInfo(string debugMessage)
        {
        }
    }
}
