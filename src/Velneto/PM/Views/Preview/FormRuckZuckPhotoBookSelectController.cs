using System;
using System.Collections;
using System.Collections.Generic;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using Velneto.PM.MIKEObjects;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Preview
{
    /// <summary>
    /// Summary description for FormRuckZuckPhotoBookSelectController.
    /// </summary>
    [CLSCompliant(false)]
    public class FormRuckZuckPhotoBookSelectController : FormPhotoBookSelectController,
        FormBatchSelectTN6.IController2, FormBatchSelectTN6.IController5, FormBatchSelectTN6.IController4,
        FormBatchSelectTN6.IController3, FormBatchSelectTN6.IController7, FormBatchSelectTN6.IController10
    {
        int _maxPages;
        bool addedInputs = false;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="navigator">our kiosk navigator object</param>
        public FormRuckZuckPhotoBookSelectController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormRuckZuckPhotoBookSelectController");
        }
        public override void EnteringForm()
        {
            base.EnteringForm();
            _maxPages = (int)State["maximum-print-count"];
            _currentNumberOfPagesInDuplexOffsiteBook = _maxPages;

            if (!State.Contains("ruckzuck-select-entry") || this.addedInputs)
            {
                // if we are doing a different media REselect, (from add more print)
                // we need to select all if we re-enter
                SelectAll();
                State["ruckzuck-select-entry"] = true;
            }

            //No changes on additionalpages
            AllowAdditionalPages = false;
        }

        public override void HandlePrevious()
        {
            State.Remove("ruckzuck-select-entry");
            _addFromDifferentMedia = false;
            base.HandlePrevious();
        }

        /// <summary>
        /// Flush any thumbnails that did not finish creation during the initial creation or cache process.
        /// Also mark all items selectable and select all
        /// </summary>
        public override void FlushFailedThumbnails()
        {
            this.StopCaching();
            for (int i = 0; _currentItemBatch != null && i < _currentItemBatch.Count; i++)
            {
                if (!_currentItemBatch.IsItemSelectable(i))
                {
                    this.FlushCacheImage(i);
                }
            }
            for (int i = 0; _currentItemBatch != null && i < _currentItemBatch.Count; i++)
            {
                _currentItemBatch.MarkItemSelectable(i);
            }
            this.StartCaching(1); // since any good ones have not yet been created, cache one and
                 // allow the proxy to determine the rest
            SelectAll();
        }

        /// <summary>
        /// Gets or sets whether we should allow additional pages.
        /// </summary>
        public override bool AllowAdditionalPages
        {
            get
            {
                return _allowAdditionalPages;
            }
            set
            {
                _allowAdditionalPages = value;
            }
        }

        /// <summary>
        /// Create a photobook product instance for us to use with the given product ID.
        /// The appropriate destination to be used for photobooks is determined and set here.
        /// </summary>
        /// <returns>the photo book product instance</returns>
        public override IProductInstance CreatePhotoBookProduct()
        {
            string destinationID = null;
            string[] printDestinations = null;
            string mediaType = State["media-type"].ToString();
            string destination = (string)State["Destination"];
            if (destination == null)
            {
                destination = "";
            }
            bool useThermal = false;
            if (destination.Equals("BehindTheCounterThermal"))
            {
                useThermal = true;
            }
            ProductSupportMgr.Mgr.GetProductDestinationsAvailable(_defaultProductID, mediaType,
                useThermal, out printDestinations);
            if (printDestinations != null && printDestinations.Length > 0)
            {
                destinationID = printDestinations[0];       // for offsite, first destination is the preferred one
            }

            IProductInstance newProduct = _mike.CreateProduct(_defaultProductID, destinationID, mediaType, State["application-name"].ToString());
            newProduct.Quantity = 1;
            _mike.AddProduct(newProduct);
            ProductInstanceIdentifier photobookID = newProduct.Identifier;
            State["PhotoBook-product-ID"] = photobookID;

            return newProduct;
        }

        /// <summary>
        /// Populate the photo book product instance with the selected items.
        /// We must create new product items and include them into a duplicate page of the
        /// photo book instance for purposes of editing.
        /// </summary>
        public override void PopulatePhotoBookProductInstance()
        {
            int page = 0;
            IMultiPageProductInstance4 mpPhotoBook = _PhotoBookProductInstance as IMultiPageProductInstance4;
            bool overwriteFirstPage = true;
            if (addedInputs)
            {
                overwriteFirstPage = false;
                page = mpPhotoBook.CurrentPageIndex + 1;
                addedInputs = false;
            }

            if (overwriteFirstPage)
            {
                // Add one page (+1) for the cover case.
                mpPhotoBook.SetMaxItems(_maxPages + 1);
            }

            try
            {
                //1. collect all the selected input and sort by date.
                List<object> sortedItems = new List<object>();
                for (int i = 0; i < _currentItemBatch.Count; i++)
                {
                    if (GetThumbnailQuantity(i) > 0)
                        sortedItems.Add(_currentItemBatch[i]);
                }
                sortedItems.Sort(new CompareObjects("date"));

                //2. for each input, add that input to the product
                int x = 0;
                foreach (object obj in sortedItems)
                {
                    int percentLoaded = (int)(((double)x / (double)sortedItems.Count) * 100);
                    x++;
                    this.FireSelectAllProgress(percentLoaded);

                    IProductItem item = CloneProductItem((IProductItem)obj);

                    double imageWidth = 0;
                    double imageHeight = 0;
                    ActiveUpsellHelper.GetWidthAndHeightFromImageChain((item.ItemDataSupplier as ProductEdits),
                        out imageWidth, out imageHeight);


                    if (overwriteFirstPage)
                    {
                        overwriteFirstPage = false;
                        mpPhotoBook.InsertCoverPage();
                        if (imageHeight > imageWidth)
                        {
                            MIKE.RotateItem(item, 90, true);
                        }
                        //When inserting a cover page, we must set the spec file name for this page.
                        string ctsFilename = SetupBookCoverData();
                        mpPhotoBook.SetSpecFileNameForPage(0, ctsFilename, /* single */false);
                        ((IAdditionalFilesForProduct)mpPhotoBook).AddAdditionalFileForProduct(ctsFilename);
                        mpPhotoBook.CurrentPageIndex = page;
                        mpPhotoBook.InsertProductItemIntoPage(page, 0, item);
                        mpPhotoBook.KeepImageRightSideUp = false;

                        IProductInfo9 item9 = mpPhotoBook.GetPage() as IProductInfo9;
                        item9.ApplyDefaultCrop(0);
                        page++;
                    }
                    else
                    {
                        mpPhotoBook.AddPage();
                        if (imageHeight > imageWidth)
                        {
                            MIKE.RotateItem(item, 90, true);
                        }
                        mpPhotoBook.CurrentPageIndex = page;
                        mpPhotoBook.InsertProductItemIntoPage(page, 0, item);
                        mpPhotoBook.KeepImageRightSideUp = false;
                        page++;
                    }

                    //still on the first page (because we have no additional yet)
                    if (page == 1)
                    {
                        mpPhotoBook.AddPage();
                        mpPhotoBook.CurrentPageIndex = page;
                        item = CloneProductItem((IProductItem)obj); //use a new clean item, don't reuse any that where previously inserted
                        if (imageHeight > imageWidth)
                        {
                            MIKE.RotateItem(item, 90, true);
                        }

                        mpPhotoBook.InsertProductItemIntoPage(page, 0, item);
                        mpPhotoBook.KeepImageRightSideUp = false;
                        page++;
                    }
                }

                mpPhotoBook.UpdateForCart();
                mpPhotoBook.Quantity = 1;

                ProductInstanceIdentifier photobookID = mpPhotoBook.Identifier;
                State["ruckzuck-product-ID"] = photobookID;
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception in PopulatePhotoBookProductInstance() = " + ex.ToString());
            }

            this.FireSelectAllProgress(100);

        }


        /// <summary>
        /// Remove all items on the photo book when going back from preview.
        /// </summary>
        protected override void RemoveItemsOnPrevious()
        {
            if (this._addFromDifferentMedia)
            {
                this.addedInputs = true;
                return;
            }
            IMultiPageProductInstance4 book = _PhotoBookProductInstance as IMultiPageProductInstance4;

            string[] additionalFiles = ((IAdditionalFilesForProduct)book).GetAdditionalFilesForProduct();
            if (additionalFiles.Length > 0)
            {
                for (int i = 0; i < additionalFiles.Length; i++)
                {
                    ((IAdditionalFilesForProduct)book).RemoveAdditionalFileForProduct(additionalFiles[i]);
                }
                book.SetSpecFileNameForPage(0, null, /* single */ false);
            }

            for (int i = 0; i < book.NumberofPagesInProduct; i++)
            {
                IProductItem[] itemsInPage = book.GetProductItemsForPage(i);
                if (itemsInPage.Length > 0)
                {
                    IProductItem item = itemsInPage[0];
                    book.RemoveProductItemFromPage(i, item);
                }
            }
            book.Trim();
        }

        public int RequiredMinimumQuantity
        {
            get
            {
                string currentProductID = (string)State["CURRENTPRODUCTID"];
                int pagesPerBook = PhotoBookHelper.Instance.Current_PagesPerDuplexProduct(currentProductID);
                return pagesPerBook;
            }
        }
        public override bool MinimumProductQuantitiesOrdered(out string failedDestination)
        {
            failedDestination = null;

            if (this.TotalImages >= this.RequiredMinimumQuantity)
            {
                return true;
            }
            return false;
        }
        protected override int ImagesAllowedIncludingAdditionalPages
        {
            get
            {
                try
                {
                    return _currentNumberOfPagesInDuplexOffsiteBook;
                }
                catch (Exception ex)
                {
                    _logger.LogErr("Exception caught: " + ex.Message);
                    _logger.LogErr("Stack:\r\n" + ex.StackTrace);
                    throw new Exception("Unrecoverable Exception");
                }
            }
        }

        /// <summary>
        /// returns if there has been an attempt to create less than the required
        /// minimum for the current book size
        /// </summary>
        public bool ShowBelowStandardNumPages
        {
            get
            {
                if (TotalImages < this.RequiredMinimumQuantity)
                    return true;
                return false;
            }

        }
        /// <summary>
        /// Get message to display when user has so many images selected that the
        /// max will be exceeded.
        /// </summary>
        /// <param name="maximum">Max prints for this size of book.</param>
        /// <returns>Message associated with exceeding print count</returns>
        public override string GetPrintsExceededMessage(int maximum)
        {
            int overMaximum = this.TotalImages - maximum;

            string[] values = { maximum.ToString(), overMaximum.ToString() };
            return MediaSupport.Instance.GetTextStringSubst("FormRuckZuckSelect.MaxMessage", values);
        }

        /// <summary>
        /// The order total is not shown for this product.
        /// </summary>
        public override bool ShowOrderTotal
        {
            get
            {
                return false;
            }

        }
        /// <summary>
        /// Get the total prints for the order including any additional prints.
        /// </summary>
        public override int TotalImages
        {
            get
            {
                int total = 0;

                for (int i = 0; i < _currentItemBatch.Count; i++)
                {
                    if (GetThumbnailQuantity(i) > 0)
                        total++;
                }

                IMultiPageProductInstance4 book = _PhotoBookProductInstance as IMultiPageProductInstance4;
                int numInBook = book.NumberOfItemsInProduct - 1;
                if (numInBook < 0) // should only be the case if the book is being populated or failed creation
                {
                    numInBook = 0;
                }
                return total + numInBook;
            }
        }
        #region IController Members

        public override void SelectAll()
        {
            for (int i = 0; i < _currentItemBatch.Count; i++)
            {
                IProductItem item = _currentItemBatch[i];

                //mark items whose image source is not healthy unselectable
                if ((item != null) && (item.InputSource.Source is ImageSource))
                {
                    IImageSourceHealthCheck ish = item.InputSource.Source as IImageSourceHealthCheck;
                    if (ish != null && !ish.IsOK)
                    {
                        _currentItemBatch.MarkItemUnselectable(i);

                    }
                }
                if (_currentItemBatch.IsItemSelectable(i))
                {
                    _currentItemBatch.SetProductQuantity(i, 1);
                    if (!State.Contains("PhotoBook-firstindex"))
                    {
                        State["PhotoBook-firstindex"] = i;
                    }
                }
            }
            this.FireSelectAllProgress(100);
        }

        public override void DeselectAll()
        {
            base.DeselectAll();
            this.FireSelectAllProgress(100);
        }

        public override bool NeedsSelectAllProgress
        {
            get
            {
                return true; /* because of health check we do it here*/
            }
        }

        public override bool Interface11Supported
        {
            get
            {
                return false;
            }
        }

        #endregion



        #region Setup CTS and front and back cover files for the book cover

        /// <summary>
        /// Collects the cover ids, preview files, back cover files and cts files
        /// for the covers of the current product and stores them in the state.
        /// Returns the first cts file.
        /// </summary>
        /// <returns></returns>
        private string SetupBookCoverData()
        {
            ArrayList tempCts = new ArrayList();
            ArrayList tempPreviews = new ArrayList();
            ArrayList tempBacks = new ArrayList();
            ArrayList tempIDs = new ArrayList();

            IBOFactory boFactory = new BOFactory();

            // Get the list of valid cover ID's for the selected product ID.
            IRowCollectionBase coverXRefList = (IRowCollectionBase)boFactory.GetBO("ProductBookCoverXRefCollection", true);
            IRow[] coverXRefs = coverXRefList.GetRows(true, "ProductIdentifier = '" + EscapeFilterValue(_defaultProductID) + "'");

            if (coverXRefs != null && coverXRefs.Length > 0)
            {
                // Find the info for the valid cover ID's.
                coverXRefList = (IRowCollectionBase)boFactory.GetBO("BookCoverCollection", true);

                foreach (IRow xRef in coverXRefs)
                {
                    string coverID = (string)xRef["BookCoverIdentifier"];

                    IRow[] covers = coverXRefList.GetRows(true, "Identifier = '" + EscapeFilterValue(coverID) + "'");

                    if (covers != null && covers.Length > 0)
                    {
                        tempIDs.Add((string)covers[0]["Identifier"]);
                        string path = null;
                        path = PathAccessor.Qualify((string)covers[0]["UIGlyphKey"]);
                        tempPreviews.Add(path);

                        path = PathAccessor.Qualify((string)covers[0]["CoverPageFileName"]);
                        tempCts.Add(path);

                        path = PathAccessor.Qualify((string)covers[0]["BackCoverPageFileName"]);
                        tempBacks.Add(path);
                    }
                }
            }

            State["rukzuk-coverids"] = tempIDs;
            State["rukzuk-previewfiles"] = tempPreviews;
            State["rukzuk-backcoverfiles"] = tempBacks;
            State["rukzuk-ctsfiles"] = tempCts;
            State["rukzuk-cover-index"] = 0;
            return (string)tempCts[0];
        }

        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion
        private IProductItem CloneProductItem(IProductItem oldProductItem)
        {
            try
            {
                string destination = (string)State["Destination"];
                string macroName = (string)State["application-name"] + "_clone";
                IProductItem newProductItem = oldProductItem.CreateNewItem("Write1toDisk", destination, macroName, new string[0]);
                return newProductItem; 
            }
            catch (Exception ex)
            {
                this._logger.LogErr("Exception occurred in CloneProductItem() : {0}.", ex.Message);
            }
            return null;
        }
    }
}
