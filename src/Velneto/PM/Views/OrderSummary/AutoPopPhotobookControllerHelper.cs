/*
 * Builds an auto-populated photobook upsell product from the customer's selected images, renders
 * its page previews on request, and prepares that product for editing, for ordering or for
 * removal. The constructor takes the task session and its "mike" business object.
 * MakeAutoPopProduct then creates the product instance and rejects it if the selection exceeds the
 * book's capacity. The capacity check also sets _numpages, which the page-count file written next
 * depends on, and only after that are the pages filled. Most other members use
 * _PhotoBookProductInstance, so they need a successful MakeAutoPopProduct first. Preview results
 * come back through RenderThread and reach callers through the single handler field h.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;
using System.Text;

using IMXPRODUCTCTSCTRLLib;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

using Velneto.PM.Common.Session;

using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.Preview;

using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Gui.WinForm;
using static Velneto.PM.Views.Preview.ActiveUpsellHelper;
using Velneto.RetailPlatform.PhotoBook;

namespace Velneto.PM.Views.OrderSummary
{
    /// <summary>
    /// Operations an order-summary upsell screen uses to create, preview, edit, finalize and remove
    /// one auto-populated product.
    /// </summary>
    [CLSCompliant(false)]
    public interface IAutoPopControllerHelper
    {
        bool MakeAutoPopProduct(string upsellID);
        void GetAutoPopPreviewImage(FormOrderSummaryUpsell.PreviewReadyHandler myEvent);
        /// <summary>
        /// Same as the single-argument overload, but first selects which page to render.
        /// </summary>
        void GetAutoPopPreviewImage(FormOrderSummaryUpsell.PreviewReadyHandler myEvent, int pageIndex);
        /// <summary>
        /// Write-only way to replace the preview callback without going through an event
        /// subscription.
        /// </summary>
        Object PreviewReadyHandler { set; }
        void RemoveAutoPopProduct();
        void PrepProductForEdit();
        void FinalizeForOrder();
        int AutoPopProductPage { get; set; }
        bool IsMultiPage { get; }
        int NumPages { get; }
        string GetSong(int index);
        string GetSongDBKey(int index);
        int Quantity { get; set; }
    }

    /// <summary>
    /// Rectangle given by its four edge coordinates rather than by origin and size.
    /// </summary>
    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    /// <summary>
    /// Photobook version of the auto-pop helper; one instance manages at most one product at a time
    /// through _PhotoBookProductInstance.
    /// </summary>
    public class AutoPopPhotobookControllerHelper : IAutoPopControllerHelper
    {
        private const string ConfigKey = "PhotoBookPrivateSettings";
        private const int PAGE_PPI = 300;
        /// <summary>
        /// Rectangle with double-precision position and size.
        /// </summary>
        public struct ImageRectangle
        {
            public Double X;
            public Double Y;
            public Double Height;
            public Double Width;
        }
        /// <summary>
        /// Backing delegate for PreviewReady; GetAutoPopPreviewImage and the PreviewReadyHandler
        /// setter assign it directly, which replaces every existing subscriber.
        /// </summary>
        private FormOrderSummaryUpsell.PreviewReadyHandler h;
        private State _state;
        private ISession _session;
        private MIKE _mike = null;
        private ActiveUpsellHelper _auh;
        private LoggingHelper _logger;
        private IPhotoBookProductInstance _PhotoBookProductInstance;
        private string _upsellProductID;
        private int _originOffset = 0;
        /// <summary>
        /// Product's main hole size with the longer side stored as Width; set by GetProductSize in
        /// MakeAutoPopProduct and used for background cropping and render size.
        /// </summary>
        private SizeF _pageSize = new SizeF();
        /// <summary>
        /// Page index used for the next preview render and for the names of the files written from
        /// it.
        /// </summary>
        private int _currentPage;
        private string _mediaType;
        private string _appName;
        private string _dest;
        /// <summary>
        /// Page count chosen in getMaxImages from the book type; stays 0 until that method
        /// succeeds.
        /// </summary>
        private int _numpages;
        private string _autopopUpsellID = null;
        /// <summary>
        /// Both accessors use a compare-and-swap retry loop, so concurrent subscribers can't
        /// overwrite each other's combined delegate without taking a lock.
        /// </summary>
        public event FormOrderSummaryUpsell.PreviewReadyHandler PreviewReady
        {
            add
            {
                FormOrderSummaryUpsell.PreviewReadyHandler prevDele, newDele;
                while (true)
                {
                    prevDele = h;
                    newDele = (FormOrderSummaryUpsell.PreviewReadyHandler)System.Delegate.Combine(prevDele, value);
                    // If another thread changed h after it was read, the swap fails and the loop
                    // rebuilds the delegate from the new value.
                    if (System.Threading.Interlocked.CompareExchange(ref h, newDele, prevDele) == prevDele)
                        break;
                }
            }
            remove
            {
                FormOrderSummaryUpsell.PreviewReadyHandler prevDele, newDele;
                while (true)
                {
                    prevDele = h;
                    newDele = (FormOrderSummaryUpsell.PreviewReadyHandler)System.Delegate.Remove(prevDele, value);
                    if (System.Threading.Interlocked.CompareExchange(ref h, newDele, prevDele) == prevDele)
                        break;
                }
            }
        }
        /// <summary>
        /// When the task has no session, _mike stays null and any later call that reaches _mike or
        /// _session throws.
        /// </summary>
        public AutoPopPhotobookControllerHelper(State theState)
        {
            _state = theState;
            _session = SessionManager.Instance.GetTaskSession(theState.TaskId);
            if (_session != null)
            {
                _mike = _session.GetBusinessObject("mike") as MIKE;
            }
            _logger = new LoggingHelper(typeof(AutoPopPhotobookControllerHelper).Name);
            _auh = Velneto.PM.Views.Preview.ActiveUpsellHelper.Instance;
        }

        /// <summary>
        /// Returns false when the selection is too large for the book or when any step throws; in
        /// the throwing case the partly built product is torn down first.
        /// </summary>
        public bool MakeAutoPopProduct(string autopopUpsellID)
        {
            bool success = true;
            _autopopUpsellID = autopopUpsellID;
            _upsellProductID = _auh.upsellAutoPopProduct(_autopopUpsellID);
            _appName = _auh.upsellStateAppName(_autopopUpsellID);
            _pageSize = GetProductSize();
            _logger.LogInfo("making the autopop Photobook");

            try
            {
                _PhotoBookProductInstance = (IPhotoBookProductInstance)ActiveUpsellHelper.Instance.CreateAutoPopProduct(_state, _upsellProductID, _appName, out _mediaType, out _dest);
                // getMaxImages returns 0 if it fails, so then any non-empty selection is rejected.
                // With 3 items per page and 20 pages, capacity is 3 * 19 + 1 = 58 images.
                if (ActiveUpsellHelper.Instance.getTotalImagesSelected() > getMaxImages())
                {
                    _PhotoBookProductInstance.RemoveProductFromOrder();
                    _PhotoBookProductInstance = null;
                    return false;
                }
                // Must run after getMaxImages, which sets the _numpages value written here.
                WriteAnimationInterfaceFiles();
                PopulatePhotoBookProductInstance();
                _logger.LogInfo("Photobook pages created");
            }
            catch (Exception ex)
            {
                _logger.LogErr("in MakeAutoPopProduct: " + ex.ToString());
                // Removes whatever part of the product was already registered so that no
                // half-built book stays in the order.
                RemoveAutoPopProduct();
                success = false;
            }
            return success;
        }

        public int AutoPopProductPage { get { return _currentPage; } set { _currentPage = value; } }
        public bool IsMultiPage { get { return true; } }
        /// <summary>
        /// Throws if no product has been made or it was removed, because the instance is then null.
        /// </summary>
        public int NumPages { get { return _PhotoBookProductInstance.NumberofPagesInProduct; } }
        public int Quantity
        {
            get
            {
                return _PhotoBookProductInstance.Quantity;
            }
            set
            {
                _PhotoBookProductInstance.Quantity = value;
            }
        }

        /// <summary>
        /// Always returns null; no song data is held for a photobook.
        /// </summary>
        public string GetSong(int index)
        {
            return null;
        }
        public string GetSongDBKey(int index)
        {
            return null;
        }

        /// <summary>
        /// Does nothing without a product. The two try blocks are separate, so a failure while
        /// deleting extra files still lets the product itself be removed. The instance is cleared
        /// in every case.
        /// </summary>
        public void RemoveAutoPopProduct()
        {
            if (_PhotoBookProductInstance != null)
            {
                _logger.LogInfo("doing RemoveAutoPopProduct...");
                try
                {
                    string[] names = _PhotoBookProductInstance.GetAdditionalFilesForProduct();
                    for (int i = 0; i < names.Length; i++)
                    {
                        _PhotoBookProductInstance.RemoveAdditionalFileForProduct(names[i]);
                        // Each file is unregistered from the product and then deleted from disk;
                        // the page backgrounds from CreateConsumerBackground are among these
                        // files.
                        File.Delete(names[i]);
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogWarn("exception removing additional Photobook files from Mike: " + ex.ToString());
                }
                try
                {
                    IProductItem[] items = _PhotoBookProductInstance.GetProductItems();
                    foreach (IProductItem item in items)
                    {
                        _PhotoBookProductInstance.RemoveProductItemFromBook(item, false);
                    }
                    // The order matters: items come off the book first, then the product leaves
                    // the order, and only then is it removed and deleted from MIKE.
                    _PhotoBookProductInstance.RemoveProductFromOrder();
                    _mike.RemoveProduct(_PhotoBookProductInstance);
                    _mike.DeleteProduct(_PhotoBookProductInstance);
                }
                catch (Exception ex)
                {
                    _logger.LogWarn("exception removing autopop product from Mike: " + ex.ToString());
                }
                _PhotoBookProductInstance = null;
            }
        }

        /// <summary>
        /// Gathers everything the edit flow needs into a dictionary and places it in the session's
        /// "session-state" table under "upselledit-state-setup". Quantity is reset to 1 for
        /// editing.
        /// </summary>
        public void PrepProductForEdit()
        {
            _PhotoBookProductInstance.Quantity = 1;

            IBatchInformation theIBatchInformation = (IBatchInformation)_state["batch-information"];
            // Falls back to the item-batch entry when the state has no "batch-information".
            if (theIBatchInformation == null)
                theIBatchInformation = (IBatchInformation)_state["itembatch-information"];
            Hashtable theSessionState = (Hashtable)_session.GetBusinessObject("session-state");
            //create pb upselledit-state-setup
            Dictionary<string, Object> theUpsellState = new Dictionary<string, Object>();
            theUpsellState.Add("CURRENTPRODUCTID", _upsellProductID);
            theUpsellState.Add("media-type", _mediaType);
            theUpsellState.Add("product-selection-list", _state["product-selection-list"]);
            theUpsellState.Add("PBneedsBalance", "true");
            theUpsellState.Add("PBtitleDone", "true");
            theUpsellState.Add("PBupselledit", "true");
            theUpsellState.Add("autopop-itembatch", theIBatchInformation);
            theUpsellState.Add("autopop-appname", _appName);
            ProductInstanceIdentifier pii = _PhotoBookProductInstance.Identifier;
            theUpsellState.Add("PhotoBook-product-ID", pii);
            IProductItem[] pItems = _PhotoBookProductInstance.GetProductItemsForPage(0);
            // The first item on page 0 is saved as the title page item, but only when page 0 has
            // any items.
            if (pItems != null && pItems.Length > 0)
                theUpsellState.Add("savedTitlePage", pItems[0]);
            object servType = null;
            // Page 0 is made current before "serviceLevel" is read; the entry is added only when
            // that attribute is non-null.
            _PhotoBookProductInstance.CurrentPageIndex = 0;
            if ((servType = _PhotoBookProductInstance.GetAttribute("serviceLevel")) != null)
                theUpsellState.Add("service-type", servType);
            theUpsellState.Add("my-pictures-theme-choice", MyPicturesThemeChoice.RETAIN_THEME);

            theSessionState["upselledit-state-setup"] = theUpsellState;
        }

        /// <summary>
        /// Resets quantity to 1 and clears the working attributes at product level. The two
        /// picture-box attributes are also cleared on every page.
        /// </summary>
        public void FinalizeForOrder()
        {
            _PhotoBookProductInstance.Quantity = 1;
            // clean up PhotoBook attributes
            string[] attrs = new string[] { 
                "thePItems", "backgroundIndex",
                "pictureBoxes", "pictureBoxSizes"
            };
            for (int i = 0; i < attrs.Length; i++)
            {
                if (attrs[i] != null)
                {
                    _PhotoBookProductInstance.SetAttribute(attrs[i], null);
                    if (attrs[i].Equals("pictureBoxes") || attrs[i].Equals("pictureBoxSizes"))
                    {
                        for (int p = 0; p < NumPages; p++)
                        {
                            _PhotoBookProductInstance.SetAttributeAtPage(p, attrs[i], null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces h with theEvent, then queues a 200-pixel-wide preview of _currentPage. If
        /// anything throws, the handler receives null at once. If the page is null, nothing is
        /// queued and no callback happens.
        /// </summary>
        public void GetAutoPopPreviewImage(FormOrderSummaryUpsell.PreviewReadyHandler theEvent)
        {
            h = theEvent;
            IRenderable renderable = null;
            int width = 200;
            try
            {
                _PhotoBookProductInstance.CurrentPageIndex = _currentPage;
                // Drops pending requests with this tag so that a quick series of page changes
                // renders only the newest page.
                RenderThread.Queue.Delete("AutoPopPhotobookUpsellController");

                IPhotoBookPage page = _PhotoBookProductInstance.GetPhotoBookPage(_currentPage);
                renderable = page;
                if (renderable != null)
                {
                    RenderRequest rr = new RenderRequest("AutoPopPhotobookUpsellController", renderable, new RenderRequest.RenderDoneHandler(PreviewRenderDone), (uint)width);
                    // Renders from preview-resolution input rather than full-resolution input.
                    rr.InputRes = Velneto.RetailPlatform.Imaging.Common.ImageSize.Preview;
                    Velneto.RetailPlatform.Imaging.ImageObjects.RenderThread.Queue.Add(rr);
                }
            }
            catch
            {
                RaisePreviewReady(null);
            }
        }

        public void GetAutoPopPreviewImage(FormOrderSummaryUpsell.PreviewReadyHandler theEvent, int pageNumber)
        {
            _currentPage = pageNumber;
            GetAutoPopPreviewImage(theEvent);
        }

        /// <summary>
        /// A null request is ignored and raises nothing. A completed render is saved through
        /// writeAsJpeg as "Page&lt;index&gt;.jpg", for example "Page3.jpg" for page 3, and passed
        /// to the handler. Any other status sends null.
        /// </summary>
        protected void PreviewRenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
        {
            if (req == null)
                return;
            Image img = null;
            if (renderInfo.Status == RenderRequest.RenderState.Completed)
            {
                img = renderInfo.RenderedImage;
                String fname = "Page" + _currentPage.ToString() + ".jpg";
                ImageWrapper Image2write = new ImageWrapper(img, fname, "", 0);
                _auh.writeAsJpeg(Image2write);
            }
            RaisePreviewReady(img);
        }

        public Object PreviewReadyHandler
        {
            set
            {
                // A value that is not a PreviewReadyHandler throws InvalidCastException.
                h = (FormOrderSummaryUpsell.PreviewReadyHandler)value;
            }
        }

        /// <summary>
        /// Writes the text "&amp;totalPages=N" into NumPages.txt in the upsell image folder, for
        /// example "&amp;totalPages=20", creating the folder if needed and overwriting any earlier
        /// file.
        /// </summary>
        private void WriteAnimationInterfaceFiles()
        {
            String numPages = "&totalPages=" + _numpages.ToString();
            if (!System.IO.Directory.Exists(_auh.ImagePath))
            {
                System.IO.Directory.CreateDirectory(_auh.ImagePath);
            }
            File.WriteAllText(Path.Combine(_auh.ImagePath, "NumPages.txt"), numPages);
        }

        #region PhotoBookWrapper Methods

        /// <summary>
        /// Registers the product with MIKE and sets pricing attributes. Items are added in date
        /// order, with the first one kept for the title page, and then balanced across pages. For
        /// CD or DVD media, service-type is swapped for the upsell's own level during this work and
        /// put back afterwards, also when an exception escapes.
        /// </summary>
        private void PopulatePhotoBookProductInstance()
        {
            IProductItem duplicateProductItem = null;
            _mike.AddProduct(_PhotoBookProductInstance);

            // need to set price style
            int mediasurface;
            if (_mediaType.Equals("lab"))
            {
                // For lab media the media surface comes from the print-finish-to-media-surface
                // setting, based on this product's print finish.
                mediasurface = Cfg.GetInt("ProductSetup\\PrintFinish-to-MediaSurface", PhotoBookHelper.Instance.GetPrintFinish(_upsellProductID));
                _PhotoBookProductInstance.SetAttribute("mediasurface", mediasurface);
            }
            bool resetServiceType = false;
            string javaServiceType = "1";
            string mediaType = null;
            if (_state.Contains("media-type"))
            {
                mediaType = _state["media-type"].ToString();
            }
            if (mediaType != null)
            {
                // This test is case-insensitive and substring-based, so values such as "cd" or
                // "DVD-R" match.
                if (mediaType.ToLower().Contains("cd") || mediaType.ToLower().Contains("dvd"))
                {
                    //FT defect 2701
                    if (_state.Contains("service-type"))
                    {
                        // Keeps the caller's service type so it can be restored; when none is set,
                        // "1" is restored instead.
                        javaServiceType = _state["service-type"].ToString();
                    }
                    _state["service-type"] = ActiveUpsellHelper.SetServiceLevel(_auh.upsellStateOutputImmediacy(_autopopUpsellID),
                        _auh.upsellStateMediaType(_autopopUpsellID));
                    resetServiceType = true;
                }
            }
            IProductItem[] pi = _auh.GetAutopopProductItems();
            // The sort works on the array in place, so pi[0] below is the first item in that
            // order.
            CompareMikeObjects.SortByDate(ref pi);
            IProductItem previousItem = null;
            try
            {
                bool mainItemIsDone = false;
                for (int i = 0; i < pi.Length; i++)
                {
                    if (_state.Contains("media-type"))
                    {
                        // This test is exact and case-sensitive, unlike the one above, so only
                        // "CD" or "DVD" get cloned items; any other value uses the original item.
                        if (_state["media-type"].Equals("CD") || _state["media-type"].Equals("DVD"))
                        {
                            duplicateProductItem = CloneProductItem(pi[i]);
                        }
                        else
                        {
                            duplicateProductItem = pi[i];
                        }
                    }
                    else
                    {
                        duplicateProductItem = pi[i];
                    }
                    // The first pass builds a new main item from pi[0] instead of adding it, and
                    // every later pass adds its item to the book. With five items that gives one
                    // main item plus four added.
                    if (!mainItemIsDone)
                    {
                        IProductItem item = _mike.CreateItem(pi[0], pi[0].InputSource, "Write1toDisk", _dest, _appName, null);
                        previousItem = item;
                        mainItemIsDone = true;
                    }
                    else
                    {
                        _PhotoBookProductInstance.AddProductItem(duplicateProductItem);
                    }
                }
                _PhotoBookProductInstance.SortImages("date");

                // With an empty selection no main item exists, so the title page step is skipped.
                if (mainItemIsDone)
                {
                    // The main item goes onto page 0 only when the parameterless GetPhotoBookPage
                    // has no holes or its first hole has no input, so an existing title image is
                    // never replaced.
                    if (_PhotoBookProductInstance.GetPhotoBookPage().Holes.Count == 0 ||
                        (_PhotoBookProductInstance.GetPhotoBookPage().Holes.Count > 0 && _PhotoBookProductInstance.GetPhotoBookPage().Holes[0].Input == null))
                    { // The title page is still empty, so the first item goes on it.
                        _PhotoBookProductInstance.AddProductItemToPage(0, previousItem);
                    }
                }
                _logger.LogInfo("calling BalanceProductsOnPages ");
                _PhotoBookProductInstance.BalanceProductsOnPages();
                _logger.LogInfo("returned from BalanceProductsOnPages ");
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception in PopulatePhotoBookProductInstance() = " + ex.ToString());
                if (resetServiceType)
                {
                    _state["service-type"] = javaServiceType;
                }
                // Rethrows after restoring state so that MakeAutoPopProduct can log the error and
                // remove the product.
                throw;
            }
            if (resetServiceType)
            {
                _state["service-type"] = javaServiceType;
                resetServiceType = false;
            }
        }

        /// <summary>
        /// clones the given product item and sets its dest and app
        /// to the dest and app passed in
        /// </summary>
        /// <param name="oldProductItem">ProductItem to create a duplicate of</param>
        /// <returns>a duplicate of oldProductItem with the dest and app set to 
        /// the dest and app passed in</returns>
        private IProductItem CloneProductItem(IProductItem oldProductItem)
        {
            try
            {
                // On failure the error is logged and null is returned, so callers get null rather
                // than an exception.
                IProductItem clonePi = oldProductItem.CreateNewItem(_upsellProductID, _dest, _appName, new string[0]);
                return clonePi;
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception occurred in CloneProductItem() : {0}.", ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Moves to the next page when the current one is full, adding a page only when already on
        /// the last one. The item is added only while the book holds fewer than MaxItems - 1 items;
        /// with MaxItems 80, adding stops once 79 items are in.
        /// </summary>
        private void AddProductItem(IProductItem item)
        {
            IMultiPageProductInstance PBmultiPageProductInstance = (IMultiPageProductInstance)_PhotoBookProductInstance;
            // if the product item won't fit on the current page then add a new
            // page and add it to that page
            if (PBmultiPageProductInstance.IsPageFull == true)
            {
                if (PBmultiPageProductInstance.CurrentPageIndex >= PBmultiPageProductInstance.NumberofPagesInProduct - 1)
                    PBmultiPageProductInstance.AddPage();

                PBmultiPageProductInstance.CurrentPageIndex++;
            }

            if (_PhotoBookProductInstance.NumberOfItemsInProduct < _PhotoBookProductInstance.MaxItems - 1)
                _PhotoBookProductInstance.AddProductItem(item);
        }

        #endregion

        /// <summary>
        /// Handler is null until a preview request or the setter assigns one; without it the image
        /// is dropped.
        /// </summary>
        private void RaisePreviewReady(Image img)
        {
            if (h != null)
                h(img);
        }

        #region Adorn Image

        /// <summary>
        /// Chooses the page count for premium, duplex or single books and computes capacity,
        /// counting one image for the title page plus MaxItemsPerPage for each other page. Returns
        /// 0 after logging if anything throws.
        /// </summary>
        private int getMaxImages()
        {
            int maxImages = 0;
            try
            {
                bool isDuplex = ActiveUpsellHelper.Instance.isPhotobookDuplex(_state, _upsellProductID, _appName);
                bool isPremium = ActiveUpsellHelper.Instance.isPhotobookPremium(_state, _upsellProductID, _appName);
                if (isDuplex)
                {
                    if (isPremium)
                    {
                        _numpages = PhotoBookHelper.Instance.Current_PagesPerPremiumBook;
                    }
                    else
                    {
                        _numpages = PhotoBookHelper.Instance.Current_PagesPerDuplexBook;
                    }
                }
                else
                {
                    _numpages = PhotoBookHelper.Instance.Current_PagesPerSingleBook;
                }
                maxImages = (int)_PhotoBookProductInstance.MaxItemsPerPage * (_numpages - 1) + 1;
            }
            catch (System.Exception ex)
            {
                _logger.LogErr("in getMaxImages:\r\n" + ex.StackTrace);
            }
            return maxImages;
        }

        /// <summary>
        /// Fits the image inside the page and centres it. Example: page 100 high by 200 wide and
        /// image 400 by 200 take the first branch, scale = min(100/400, 200/200) = 0.25, giving a
        /// 100x50 box at X 50, Y 25.
        /// </summary>
        private static void FullPageImage(short pageHeight, short pageWidth, Size imageSize, ref System.Drawing.Rectangle box)
        {
            double scale;
            // This if: if page and image are same orientation, scale to smaller width,
            // then portion off height.
            if (imageSize.Width > imageSize.Height && pageWidth > pageHeight || imageSize.Width < imageSize.Height && pageWidth < pageHeight)
            {
                scale = Math.Min((double)pageHeight / (double)imageSize.Width, (double)pageWidth / (double)imageSize.Height);
            }
            else
            {
                scale = Math.Min((double)pageHeight / (double)imageSize.Height, (double)pageWidth / (double)imageSize.Width);
            }
            box.Width = (int)(scale * imageSize.Width);
            box.Height = (int)(scale * imageSize.Height);
            box.X = (pageWidth - box.Width) / 2;
            box.Y = (pageHeight - box.Height) / 2;
        }

        /// <summary>
        /// Returns the main hole size with width and height swapped when needed so that width is
        /// the longer side; for example 8 wide by 11 high becomes 11 by 8. Returns 0x0 when the
        /// lookup throws and an empty size when no definition comes back.
        /// </summary>
        private SizeF GetProductSize()
        {
            ProductInfo.ProductDefinition pinfo = null;
            try
            {
                pinfo = ProductInfo.GetDefinition(_upsellProductID);
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception occurred in GetProductSize() : {0}. " + e.ToString());
                return new SizeF(0, 0);
            }
            SizeF theSize = new SizeF();
            if (pinfo != null)
            {
                theSize.Width = (float)pinfo.MainHoleWidth;
                theSize.Height = (float)pinfo.MainHoleHeight;
                if (theSize.Height > theSize.Width)
                {
                    theSize.Width = (float)pinfo.MainHoleHeight;
                    theSize.Height = (float)pinfo.MainHoleWidth;
                }
            }
            return theSize;
        }

        /// <summary>
        /// Picks the first item on the current page whose shape matches the page: width at least
        /// height for a landscape page, height at least width otherwise. It falls back to the first
        /// item. Returns null when _dest is null or creating the background fails, and that
        /// includes an empty page, where nextItem stays null.
        /// </summary>
        private String getBGFileName()
        {
            // Selects an image on the current page for the background and builds
            // a file name with page, order number and id combined in the name.
            // The file goes into the Customer Assets/Order_OrderNumber/ folder.
            IProductItem nextItem = null;
            double width = 0;
            double height = 0;
            IPhotoBookProductInstance PBProd = _PhotoBookProductInstance;
            IProductItem[] onPage = PBProd.GetProductItemsForCurrentPage();
            if (_pageSize.Width > _pageSize.Height)
            {
                for (int i = 0; i < onPage.Length; i++)
                {
                    GetWidthAndHeightFromImageChain(onPage[i].ItemDataSupplier as ProductEdits, out width, out height);
                    if (Math.Max(width, height) == width)
                    {
                        nextItem = onPage[i];
                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < onPage.Length; i++)
                {
                    GetWidthAndHeightFromImageChain(onPage[i].ItemDataSupplier as ProductEdits, out width, out height);
                    if (Math.Max(width, height) == height)
                    {
                        nextItem = onPage[i];
                        break;
                    }
                }
            }
            if (nextItem == null && onPage.Length > 0)
            {
                nextItem = onPage[0];
            }
            String fileName = null;
            if (_dest != null)
            {
                IProductItem disposableProdItem = null;
                try
                {
                    // A temporary item built from the same input source is used only to render the
                    // background and is then deleted, leaving the book's own item as it was.
                    disposableProdItem = _mike.CreateItem((IProductItem)null, nextItem.InputSource, _PhotoBookProductInstance.ProductID, _dest, _appName, null);
                    fileName = CreateConsumerBackground(disposableProdItem, _currentPage);
                    _mike.DeleteItem(disposableProdItem);
                }
                catch (Exception ex)
                {
                    _logger.LogErr("exception trying to get create background, ex= " + ex.ToString());
                }
            }
            return fileName;
        }

        /// <summary>
        /// Crops the item to the page's aspect ratio, removes any black-and-white or sepia edit,
        /// and renders at 150 pixels per page unit. It washes the result with half-transparent
        /// white and saves it as a quality-95 JPEG under the order's asset folder. Returns the
        /// saved path, or an empty string if the render produced no image.
        /// </summary>
        private String CreateConsumerBackground(IProductItem newItem, int pageIndex)
        {
            StringBuilder sb = new StringBuilder();
            ProductEdits imageChain = null;
            Roi oldROI = null;
            Roi newROI;
            Double picWidth, picHeight;                     //for Centered Pan and Zoom
            Double cpzxoffset = 0.0, cpzyoffset = 0.0;      //for Centered Pan and Zoom
            Double adjustedWidth = 0.0, adjustedHeight = 0.0;   //for Centered Pan and Zoom
            Double newPicRatio = 0.0;                             //for Centered Pan and Zoom
            oldROI = newItem.ItemDataSupplier.RegionOfInterest;
            imageChain = newItem.ItemDataSupplier as ProductEdits;

            //----------------------------------Centered Pan and Zoom-----------------------------------------
            GetWidthAndHeightFromImageChain(imageChain, out picWidth, out picHeight);
            // Example: a 12x8 page gives ratio 1.5; for a 3000x3000 picture the adjusted height is
            // 2000, x offset 0, y offset (3000-2000)/6 ≈ 167, so the crop starts about 5.6% down.
            newPicRatio = (double)_pageSize.Width / _pageSize.Height;
            adjustedWidth = picWidth;
            adjustedHeight = picWidth / newPicRatio;
            // Applies when the picture is wider in shape than the page; then the full height is
            // kept and the width is trimmed instead, which gives a horizontal offset.
            if (adjustedHeight > picHeight)
            {
                // We must pan & zoom horizontally instead of vertically.
                adjustedHeight = picHeight;
                adjustedWidth = picHeight * newPicRatio;
            }
            cpzxoffset = (picWidth - adjustedWidth) / 2;
            cpzyoffset = (picHeight - adjustedHeight) / 6; // If divide by 2, top edge not seen.
            newROI = imageChain.RegionOfInterest;
            // Offsets and sizes are applied as fractions of the existing region of interest, so
            // any crop already present is narrowed further rather than replaced.
            newROI.XLoc = newROI.XLoc + (cpzxoffset / picWidth) * newROI.Width;
            newROI.YLoc = newROI.YLoc + (cpzyoffset / picHeight) * newROI.Height;
            newROI.Width = (adjustedWidth / picWidth) * newROI.Width;
            newROI.Height = (adjustedHeight / picHeight) * newROI.Height;
            imageChain.RegionOfInterest = newROI;

            //---------------------Remove BW sepia if it's part of the image chain--------------
            IEditImage editImage = newItem.ItemDataSupplier as IEditImage;
            if (editImage.EditIsInChain(EditNames.BWSepiaName))
            {
                editImage.BeginEdit(EditNames.BWSepiaName, false);
                editImage.RemoveEdit(EditNames.BWSepiaName);
                editImage.EndEdit(true);
            }
            //------------------------HI RESOLUTION--(Raise resolution to 150 DPI)-----------------------------------
            double max = Math.Max(_pageSize.Height, _pageSize.Width);
            // Longest page side times 150, for example 12 gives a render 1800 pixels on its long
            // side.
            max *= 150;
            IRenderable renderable = newItem.RenderProductItem();
            RenderRequest rr = new RenderRequest("FormPhotoBookCompositionController::CreateConsumerBackground", renderable, null, (uint)max, ImageSize.HighResPreview);
            Image renInfo = null;
            RenderThread.Queue.AddAndWait(rr, out renInfo);

            if (renInfo != null)
            {
                Graphics g = Graphics.FromImage(renInfo);
                // Alpha 128 makes the white overlay about half opaque, which lightens the picture
                // so it works as a background.
                Color halfClear = Color.FromArgb(128, Color.White);
                g.FillRectangle(new SolidBrush(halfClear), 0, 0, renInfo.Width, renInfo.Height);

                //JPG Encoder parameter block.
                ImageCodecInfo myImageCodecInfo = null;
                ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
                int encoderCount = encoders.GetLength(0);
                for (int i = 0; i < encoderCount; i++)
                {
                    string mimeStr = encoders[i].MimeType.ToLower().Trim();
                    if (mimeStr == "image/jpeg")
                    {
                        myImageCodecInfo = encoders[i];
                        break;
                    }
                }
                EncoderParameters ep = null;
                ep = new EncoderParameters(1);
                long qualLong = 95L;
                EncoderParameter param = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, qualLong);
                ep.Param[0] = param;

                // Path has the form <customer-assets-root>\Order_<order
                // id>\PageBackground_<page>_<instance id>.jpg; the order folder is created before
                // the file name is appended.
                sb.Append(PathAccessor.Qualify("{customer-assets-root}"));
                sb.Append("\\Order_");
                IOrderAccessor orderAccessor = (IOrderAccessor)_session.GetBusinessObject("order-accessor");
                sb.Append(((int)orderAccessor.Order.Id).ToString());
                if (!System.IO.Directory.Exists(sb.ToString()))
                {
                    System.IO.Directory.CreateDirectory(sb.ToString());
                }
                sb.Append("\\PageBackground_");
                sb.Append(pageIndex.ToString());
                sb.Append("_");
                sb.Append(_PhotoBookProductInstance.Identifier.InstanceID.ToString());
                sb.Append(".jpg");
                renInfo.Save(sb.ToString(), myImageCodecInfo, ep);
                try
                {
                    // Registering the file lets RemoveAutoPopProduct delete it later; a failure
                    // here is only logged and the file stays on disk.
                    _PhotoBookProductInstance.AddAdditionalFileForProduct(sb.ToString());
                }
                catch (Exception e)
                {
                    _logger.LogWarn(e.ToString());
                }

                param.Dispose();
                ep.Dispose();
                g.Dispose();
                renInfo.Dispose();
            }
            // Restores the original region of interest so the crop change above does not stay on
            // the item.
            newItem.ItemDataSupplier.RegionOfInterest = oldROI;
            return sb.ToString();
        }

        /// <summary>
        /// Reads pixel size from the item's sRGB 8-bit image chain through the imaging COM
        /// transform. The transform is released in every case, and errors, including a null
        /// prodEdits, are logged and rethrown.
        /// </summary>
        private void GetWidthAndHeightFromImageChain(ProductEdits prodEdits, out Double width, out Double height)
        {
            ITransform thisTransform = null;
            width = 0;
            height = 0;
            try
            {
                thisTransform = prodEdits.GetChain(ColorSpaceNames.Srgb8, ImageSize.ImageChain, null);
                IMXPRODUCTCTSCTRLLib.IImxTransform _IImxTransform = thisTransform.Xform as IMXPRODUCTCTSCTRLLib.IImxTransform;
                width = _IImxTransform.GetWidth(0);
                height = _IImxTransform.GetHeight(0);
            }
            catch (Exception e)
            {
                _logger.LogErr("GetWidthAndHeightFromImageChain() error: " + e.ToString());
                throw e;
            }
            finally
            {
                if (thisTransform != null)
                {
                    thisTransform.Release();
                }
            }
        }
        #endregion
    }
}
