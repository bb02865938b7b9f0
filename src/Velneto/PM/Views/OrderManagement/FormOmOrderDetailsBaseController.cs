/*
 * Shows the products of one order, or of one of its component filters, as a paged, read-only
 * thumbnail grid. EnteringForm reads the order, the component index and the component-view flag
 * from the shared navigation State, picks the product list and subscribes to image-ready events.
 * PageChanged drives the thumbnail cache: page -1 stops caching and unsubscribes, and any other
 * page resizes the window and starts caching; arriving images are passed on only when they belong
 * to the current page. The ThumbnailCache property builds the cache lazily, and leaving the form
 * by previous, start-over or timeout disposes it and blocks it from being rebuilt until the next
 * EnteringForm. Most other IController members return fixed values that turn off selection,
 * enlargement, totals and video features.
 */
using System;
using System.Collections;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;


using Velneto.PM.Views.Preview;
using Velneto.PM.Views.OrderManagement;
using Velneto.PM.Views.Checkout;
using Velneto.PM.OrderManagementSupport;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;

using Bos = Velneto.RetailPlatform.BusinessObjects;
using Velneto.PM.Views.SelectionViews;

namespace Velneto.PM.Views.OrderManagement
{
    /// <summary>
    /// Every product lookup by index reads _products, so EnteringForm must have run with an order
    /// in State before thumbnails are requested.
    /// </summary>
    public class FormOmOrderDetailsBaseController : FormBatchSelectTN6Controller, FormOmOrderDetailsBase.IController
    {
        #region Members

        /// <summary>
        /// Shared monitor instance, read only through MyOrderCollection.
        /// </summary>
        protected OmOrderMonitor _omOrderMonitor;
        protected int _orderId;
        /// <summary>
        /// Set from State in EnteringForm. When not in component view, it also supplies the cache's
        /// renderables.
        /// </summary>
        protected OmOrderInfo _orderInfo;
        protected int _orderIndex;
        /// <summary>
        /// Position in the order's ProductFilterListAL. It defaults to 0 when State has no
        /// component index.
        /// </summary>
        protected int _componentIndex;
        protected bool _fromComponentView;
        /// <summary>
        /// Holds OmProductInfo items. The index accessors below check only index &lt; Count, so a
        /// negative index is not guarded.
        /// </summary>
        protected ArrayList _products;
        protected ThumbnailCache _cache;
        /// <summary>
        /// Set once the cache has been disposed, so the lazy getter stops creating a new one.
        /// EnteringForm clears it again.
        /// </summary>
        private bool _disposedCache;
        
        // Make Over Clean Up
        protected FormReviewOrderAdjustItems _adjQtyDialog;

        #endregion Members

        #region Constructors

        public FormOmOrderDetailsBaseController(Navigator navigator) : base(navigator)
        {
            // The order monitor is a singleton, so every controller instance shares the same
            // active-order collection.
            _logger = new LoggingHelper("FormOmOrderDetailsBaseController");
            _omOrderMonitor = OmOrderMonitor.Instance;
        }

        #endregion

        #region IController members

        #region unused implementations

        public virtual bool AreThumbnailsSelectable()
        {
            return false;
        }

        public virtual bool IsRemakeVisible()
        {
            return false;
        }

        public virtual bool IsProductsCompletedVisible()
        {
            return true;
        }
        public virtual bool RemakeOrder(bool checkQuantity)
        {
            return true;
        }

        #endregion unused implementations

        public override void EnteringForm()
        {
            // Missing fields keep their defaults (component index 0, not component view) rather
            // than carrying values over from a previous entry.
            _orderInfo = (OmOrderInfo)base.State["CURRENT-ORDER-OBJECT"];

            _componentIndex = 0;

            if (base.State.Contains("CURRENT-COMPONENT-INDX"))
            {
                _componentIndex = (int)base.State["CURRENT-COMPONENT-INDX"];
            }

            _fromComponentView = false;

            if (base.State.Contains("COMPONENT-VIEW"))
            {
                _fromComponentView = (bool)base.State["COMPONENT-VIEW"];
            }

            // With no order in State, _products and the event subscription are left as they were.
            if (null != _orderInfo)
            {
                // if we are viewing an order component...
                if (_fromComponentView)
                {
                    // because a component filter contains everything we need, and nothing else,
                    // we can actually treat it just like an order info (as far as this class is 
                    // concerned)...

                    // _products will contain the filter's product list...
                    OmFilterInfo tempFilterInfo = (OmFilterInfo)_orderInfo.ProductFilterListAL[_componentIndex];
                    // The same filter is returned by MyRenderablesSupplier, so the thumbnails and
                    // the product data line up index for index. An out-of-range _componentIndex
                    // throws here.
                    _products = tempFilterInfo.Products;
                }
                else
                {
                    _products = _orderInfo.Products;
                }
               

                // Must be cleared before the cache is next read, or the lazy getter would return
                // null after an earlier dispose.
                _disposedCache = false;
                // Paired with the unsubscribe in PageChanged(-1). Without it, rendered images
                // would never reach the view.
                ThumbnailCache.OnImageReady += new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);
            }
        }

        public override int NumberOfThumbnails
        {
            get
            {
                // Unlike TotalImages, this feeds the paging logic, but both count the same list.
                return _products.Count;
            }
        }

        public override void PageChanged(int newPageNumber)
        {
            // This might throw an exception.  
            // Redirect _currentPage to its old value if that's the case.
            int temp = _currentPage;

            // The value -1 is the signal for leaving the form. Caching is stopped before the
            // handler is removed, so no further images are delivered.
            if (-1 == newPageNumber)
            {
                // Exiting the form, I guess...

                // attempting to add anything that changes the call to 
                // if(ThumbnailCache != null)... will cause wild, unexplained 
                // exceptions...
                ThumbnailCache.StopCaching();
                ThumbnailCache.OnImageReady -= new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);

                return;
            }

            try
            {
                // Set before caching starts so images for the new page pass the _currentPage
                // filter in ThumbnailCache_OnImageReady.
                _currentPage = newPageNumber;
                ThumbnailCache.SetPageSize(
                    _thumbsPerPage, 
                    CacheFuturePagesCount, 
                    CachePastPagesCount, newPageNumber);
                ThumbnailCache.StartCaching();
            }
            catch (Exception e)
            {
                //Let the frm cmd window handle this exception
                _logger.LogErr("PageChanged: exception from ThumbnailCache\n{0}", e.ToString());
                // Logs the order and component details so a failing filter can be identified.
                _logger.LogErr("_fromComponentView={0}, _componentIndex={1}, _orderInfo.OrderID={2}",
                                    _fromComponentView, _componentIndex, _orderInfo.OrderID);
                // Sends an empty image for every slot of the page that failed, so the view clears
                // it. For example, page 2 with 6 thumbnails per page raises indexes 12 to 17.
                for (int i = 0; i < _thumbsPerPage; i++)
                {
                    RaiseThumbnailReady(_currentPage * _thumbsPerPage + i, null);
                }
                // Restores the previous page so later image events are matched against the page
                // that is still cached.
                _currentPage = temp;
            }
        }
        
        public override void SetThumbnailQuantity(int index, int quantity)
        {
            //These are not technically necessary because we aren't allowing adjustment 
            //    of quantity of individual images in the form FormOmOrderDetailsN32.
            //    If we were however we would want to update the OMProductInfo object 
            //    as well as the Product object in the OrderInfo or Filter depending 
            //    on where this method is called from, and also update the display to reflect
            //    the change of quantity in the corresponding output box.
        }

        public override void RotateThumbnailClicked(int index)
        {
            // not needed at the moment... this is more or less here for template completion,
            //  and to be more or less aware of something that could later change.
        }

        public override bool ShowWarningForThumbnail(int index)
        {
            // Marks a thumbnail when its product failed. Out-of-range indexes show no warning.
            return (index < _products.Count 
                && ((OmProductInfo)_products[index]).ProductStatus == CompletionStatus.Failed);
        }

        public override string GetThumbnailInfo(int index)
        {
            // Returns the product name as the caption, or an empty string past the end of the
            // list.
            if (index < _products.Count)
            {
                OmProductInfo tempProduct = (OmProductInfo)_products[index];
                return tempProduct.ProductName;
            }

            return "";
        }

        public override string GetThumbnailFilename(int index)
        {
            return "";
        }

        public override int GetThumbnailQuantity(int index)
        {
            // Returns 0 for indexes past the list rather than throwing.
            return index < _products.Count ? (((OmProductInfo)_products[index]).ProductQuantity)
                            : 0;
        }
        public virtual OmProductInfo GetProdInfo(int index)
        {
            // Returns null past the end of the list. ShowAdjustQtyDialog relies on this only
            // through its catch block.
            return index < _products.Count ? (OmProductInfo)_products[index] : null;
        }

        public virtual int ShowAdjustQtyDialog(int index)
        {
            // Stays -1 when the dialog is cancelled or anything throws, including a null product
            // from an out-of-range index, so callers can tell "no change" from a real quantity.
            int adjQty = -1;
            try
            {
                OmProductInfo prodInfo = GetProdInfo(index);
                // The dialog starts from the current makeover quantity, shows the one-based
                // position (index 0 is shown as "1") and caps input at MaximumPrintCount.
                _adjQtyDialog = new FormReviewOrderAdjustItems(prodInfo,
                    prodInfo.ProductMakeoverQuantity, (index + 1).ToString(),
                    prodInfo.ProductName, MaximumPrintCount);
                _adjQtyDialog.Update();

                DialogResult dr = _adjQtyDialog.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    // Writes the chosen quantity into the product and into the return value, and
                    // only on OK.
                    prodInfo.ProductMakeoverQuantity = adjQty = _adjQtyDialog.Quantity;
                }
                _adjQtyDialog.Dispose();
                _adjQtyDialog = null;
            }
            catch (Exception)
            {
            }
            return adjQty;
        }
 
        public override bool ShowQuickEnlargementButton()
        {
            return false;
        }

        public override bool MaxEnlargementsReachedForImage(int index)
        {
            return false;
        }

        public virtual bool QuickEnlargementButtonEnabled(int index)
        {
            return false;
        }

        public override int FavoriteEnlargementCount
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// This function should update any labels on the FormOmOrderDetailsN20 that show
        /// totals for quantity/price.
        /// </summary>
        public override void RefreshCartTotals()
        {
            // at the moment, the FormOmOrderDetailsN32 form does not implement any labels on the
            // form that are not implemented on the FormReviewN11 form, and those are disabled as
            // well (ProductsSelected, IntegerTotalProductQuantityLabel).
        }


        // note that these two tie in closely to what RefreshCartTotals updates...
        public override bool ShowOrderTotal
        {
            get
            {
                return false;
            }
        }

        public override string OrderTotal
        {
            get
            {
                return "";
            }
        }


        public override bool ShowEditsButton
        {
            get
            {
                return false;
            }
        }

        public override bool EnlargementsEnabled
        {
            get
            {
                return false;
            }
        }

        public override int WidePrintsOrdered
        {
            get
            {
                return 0;
            }

        }

        /// <summary>
        /// this function can only be called after the OmOrderInfo object has been
        /// constructed, since it adds up the products prints in the object...
        /// </summary>
        public override int PrintsOrdered
        {
            // Only products marked Countable are added. For example, quantities 2 (countable), 3
            // (not countable) and 4 (countable) give 6.
            get
            {
                int totalPrints = 0;
                for (int j = 0; j < _products.Count; j++)
                {
                    if (((OmProductInfo)_products[j]).Countable)
                    {
                        totalPrints += ((OmProductInfo)_products[j]).ProductQuantity;
                    }
                }
                return totalPrints;
            }
        }

        public virtual int ProductsCompleted
        {
            get
            {
                // Counts fulfilled units on countable products only, which matches PrintsOrdered
                // so the two can be compared as done versus ordered.
                int cnt = 0;
                for (int j = 0; j < _products.Count; j++)
                {
                    OmProductInfo m = (OmProductInfo)_products[j];
                    if (m.Countable)
                    {
                        cnt += ((OmProductInfo)_products[j]).ProductFulfilled;
                    }
                }
                return cnt;
            }
        }

        public override int TotalImages
        {
            get
            {
                return _products.Count;
            }
        }

        public override void SelectAll() { }
        public override void DeselectAll() { }

        public override void DoublePrints() { }

        public override string GetPrintsExceededMessage(int maximum)
        {
            return "";
        }

        public override int MaximumPrintCount
        {
            get
            {
                // A new settings object is created on each read, so the limit reflects the current
                // setting value.
                BasicSettings bs = new BasicSettings();
                return bs.MaxNumberPrintLimit;
            }
        }

        public override int MaximumWidePrintCount
        {
            get
            {
                return BtcSettings.Instance.WideFormatPrintLimitMaximum;
            }
        }

        public override int InitialDisplayImageIndex
        {
            get
            {
                return 0;
            }
        }

        public override void ChangeView6(int index) { }

        public override int AddFavoriteEnlargement(int index, string productID)
        {
            return 0;
        }

        public override bool EditableSource(int index)
        {
            return true;
        }

        public override bool PrintsExceededWarningDisplayed
        {
            get
            {
                // this function is getting called all over, even on forms for which it shouldn't
                // (e.g. FormOmOrderDetailsN32). We're going to short-circuit it for now since this
                // form does not support it, and to try and avoid problems.
                return false;
            }
            set
            {
            }
        }

        public override void HandleAction(int index) { }

        public override string GetFavoriteEnlargementProductID(int index)
        {
            return "";
        }

        public override void ChangeView20(int index) { }

        public override void EditThumbnailClicked(int index)
        {
        }

        public override string GetThumbnailID(int index)
        {
            // Turns the zero-based index into a one-based label: index 4 gives "5".
            return (index = (index +1)).ToString();
        }

        public override void ChangeView1(int index) { }

        // this function really does nothing, but is specifically called by the Review forms
        // with a value of false.
        public override string WhatToRender
        {
            set { }
        }



        public override void DeleteThumbnailCache(int size) { }

        public override bool ShowPrintsRemaining
        {
            get
            {
                return false;
            }
        }

        public override int NumberOfPrintsRemaining
        {
            get
            {
                return 0;
            }
        }

        public override bool RetailerCDAppUsed
        {
            get
            {
                return false;
            }
        }

        public override bool ShowMaxSelectable
        {
            get
            {
                return false;
            }
        }

        public override bool NeedsSelectAllProgress
        {
            get
            {
                return false;
            }
        }

        public override bool DoublePrintsEnabledinSetup
        {
            get
            {
                return true;
            }
        }

        public override bool QuickEnlargeEnabledinSetup
        {
            get
            {
                return true;
            }
        }

        public override bool ChangePrintSizeEnabledinSetup
        {
            get
            {
                return false;
            }
        }

        public override void ChangePrintLayout() { }

        public override bool MinimumProductQuantitiesOrdered(out string failedDestination)
        {
            failedDestination = null;
            // Logs a warning on every call, then reports success with no failed destination, so
            // checkout never stops here.
            _logger.LogWarn("MinimumProductQuantitiesOrdered is not fully implemented for FormOmOrderDetailsBaseController, returning true.");
            return true;
        }

        public override StringBuilder DirListing() { return null; }

        #endregion IController members

        #region Overriden IController functions

        public override void HandlePrevious()
        {
            // Assigning null disposes the cache and marks it disposed before the base class
            // navigates away.
            ThumbnailCache = null;

            base.HandlePrevious();
        }

        public override bool HandleStartOver()
        {
            // Assigning null disposes the cache before the base class handles start-over, the same
            // as HandlePrevious.
            ThumbnailCache = null;

            return base.HandleStartOver();
        }

        public override void HandleTimeout()
        {
            // Closes a quantity dialog that is still open before leaving on timeout, so it does
            // not outlive the form.
            if (null != _adjQtyDialog && _adjQtyDialog.Visible)
            {
                _adjQtyDialog.Close();
                _adjQtyDialog.Dispose();
                _adjQtyDialog = null;
            }

            ThumbnailCache = null;

            base.HandleTimeout();
        }


        #endregion

        #region Protected functions...

        protected virtual OmOrderCollection MyOrderCollection
        {
            get
            {
                // Overridable so a subclass can point the form at a different order set.
                return _omOrderMonitor.ActiveOrders;
            }
        }


        protected virtual ThumbnailCache.ISupplyRenderables MyRenderablesSupplier
        {
            get
            {
                // Uses the same choice between filter and order as EnteringForm, so the cached
                // images match the _products indexes.
                if (_fromComponentView)
                {
                    return (OmFilterInfo)_orderInfo.ProductFilterListAL[_componentIndex];
                }
                else
                {
                    return _orderInfo;
                }
            }
        }

        protected override ThumbnailCache ThumbnailCache
        {
            get
            {
                // Builds the cache only on first use and never after a dispose. Page size and
                // window come from the same overridable counts that PageChanged passes, and it
                // starts at page 0.
                if ((null == _cache) && !_disposedCache)
                {
                    //Initialize the storage of renderable items:
                    _cache = new ThumbnailCache(MyRenderablesSupplier, (uint)ThumbnailSize,
                                    _thumbsPerPage, CacheFuturePagesCount, CachePastPagesCount, 0, 1);
                    // for high resolution thumbnails
                    if (this.ThumbnailSize > 250)
                    {
                        // Thumbnails larger than 250 are rendered from the scan-size source so
                        // they keep their detail when shown large.
                        _cache.SourceRes = ImageSize.kScanSize;
                    }
                }

                return _cache;
            }
            set
            {
                // Null is the dispose request: the cache is flushed and disposed, and
                // _disposedCache stops the getter from recreating it.
                if (null == value)
                {
                    _cache.FlushCache();
                    _cache.Dispose();
                    _cache = null;
                    _disposedCache = true;
                    return;
                }

                _cache = value;
            }
        }

        protected override int CacheFuturePagesCount
        {
            get
            {
                // Sets how many pages ahead are pre-rendered. A one-up view looks 3 pages ahead
                // and a six-up view 5 pages ahead, while twenty-up and any other size look only 1
                // page ahead.
                switch (_thumbsPerPage)
                {
                    case 1: return 3;
                    case 6: return 5;
                    case 20: return 1;
                    default: return 1;
                }
            }
        }

        protected override int CachePastPagesCount
        {
            get
            {
                // The mirror of the look-ahead. With 6 per page, the cache holds the current page,
                // 5 pages ahead and 4 behind, so up to 60 thumbnails.
                switch (_thumbsPerPage)
                {
                    case 1: return 3;
                    case 6: return 4;
                    case 20: return 1;
                    default: return 1;
                }
            }
        }

        protected override void ThumbnailCache_OnImageReady(int pageIndex, int imageIndexWithinPage, int imageIndexOverall, Image img)
        {
            // Images finish for other pages in the window as well, and those must not overwrite
            // slots on the page being shown.
            if (pageIndex != _currentPage)
            {
                //May occur for non-last pages as the cache is still loading
                return;
            }

            // Passes the overall index, not the index within the page, so the view places the
            // image in the right slot.
            RaiseThumbnailReady(imageIndexOverall, img);
        }

        #endregion

        #region VideoPrint Methods
        public override bool IsVideoSource(int index)
        {
            // Order products are never treated as video, so every video member below reports no
            // support.
            return false;
        }

        public override bool IsVideoSelectable
        {
            get
            {
                return false;
            }
        }

        public override string VideoTime(int index)
        {
            string retVal = "";
            return retVal;
        }

        public override int NumberOfSelectableThumbnails
        {
            get
            {
                return 0;
            }
        }
        
        public override void ExtractVideoThumbnailClicked(int index)
        {
        }
        
        public override bool IsVideoFrameExtractionSupported(int index)
        {
            return false;
        }
        #endregion VideoPrint Methods
    }
}
