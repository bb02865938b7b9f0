/*
 * Drives the photo book selection form for a book whose page count is fixed by product properties,
 * with extra pages turned off. EnteringForm sets the duplex, premium and offsite flags, then
 * reuses a matching product instance from the MIKE object or creates one with
 * CreatePhotoBookProduct. It then builds or merges the item batch kept in State and reads page
 * counts from PhotoBookHelper. InitializeProperties derives the page and photo limits from the
 * product's AbsoluteMaxNumPages and MaxNumInputsPerPage. The page, image and warning properties
 * read those limits, so until it runs they see zeros. CreatePhotoBookProduct stores the new
 * instance's identifier under "PhotoBook-product-ID", and a later EnteringForm uses that key to
 * pick the same instance again.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.RetailPlatform.Media;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;

namespace Velneto.PM.Views.Preview
{
    /// <summary>
    /// DefaultNumPages and MaxNumPages both return fixedNumberOfPages, so the book never grows past
    /// its fixed size, and the photo caps come from product properties instead of from added pages.
    /// </summary>
    [CLSCompliant(false)]
    public class FormSCovPhotoBookSelectController : FormPhotoBookSelectController, FormBatchSelectTN6.IController2, FormBatchSelectTN6.IController12
    {
        /// <summary>
        /// Set from the product's AbsoluteMaxNumPages by InitializeProperties; stays 0 until a
        /// parse succeeds.
        /// </summary>
        private int fixedNumberOfPages;
        /// <summary>
        /// fixedNumberOfPages minus 4, compared against TotalImages by ShowBelowRequiredPages and
        /// BelowRequiredPagesMessage.
        /// </summary>
        private int minPhotosAllowed;
        /// <summary>
        /// minPhotosAllowed times maxPhotosPerPage; the cap used by NumImagesPastStandard and
        /// ImagesAllowedIncludingAdditionalPages.
        /// </summary>
        private int maxPhotosAllowed;
        private int maxPhotosPerPage; //this coming from MaxNumInputsPerPage
        public FormSCovPhotoBookSelectController(Navigator navigator) : base(navigator)
        {
            //overwrite the logger instance with new type instance.
            _logger = new LoggingHelper("FormSCovPhotoBookSelectController");
        }

        #region IController2 Members

        /// <summary>
        /// Called immediately when navigating to Form.  Initialize content of Form from state variables.
        /// </summary>
        public override void EnteringForm()
        {

            // _mike is taken from the task session with an as-cast, so it is null if the "mike"
            // object is not a MIKE.
            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            _mike = session.GetBusinessObject("mike") as MIKE;
            State["default-product"] = GetDisplayID;
            _defaultProductID = State["CURRENTPRODUCTID"].ToString();
            IProductInstance[] products;

            try
            {
                // For Hub media the flags come from the product's feature type. All three are
                // reset first, so a type not listed in the switch leaves them all false. The
                // premium variants also set duplex.
                if (State["media-type"].ToString() == "Hub")
                {
                    _isDuplex = _isPremium = _isOffsite = false;
                    switch (PhotoBookHelper.Instance.GetPhotobookFeatureType(_defaultProductID))
                    {
                        case PhotoBookHelper.PhotobookFeatureType.Duplex:
                            _isDuplex = true;
                            break;
                        case PhotoBookHelper.PhotobookFeatureType.Premium:
                        case PhotoBookHelper.PhotobookFeatureType.PremiumCoverbook:
                        case PhotoBookHelper.PhotobookFeatureType.PremiumCoverbookYearbook:
                            _isDuplex = true;
                            _isPremium = true;
                            break;
                        case PhotoBookHelper.PhotobookFeatureType.Offsite:
                            _isOffsite = true;
                            break;

                    }
                }
                else
                {
                    // For any other media type the flags come from the IsProduct helpers instead
                    // of the feature type.
                    _isDuplex = IsProductDuplex();
                    _isPremium = IsProductPremium();
                    _isOffsite = IsProductOffsite();
                }


            }
            catch (Exception x)
            {
                // Failures are only logged. The flags keep whatever was set before the exception
                // and entry carries on.
                _logger.LogErr("EnteringForm GetPhotobookFeatureType error: {0}", x.Message);
            }

            // Looks for products already held by the MIKE object for this product ID and
            // application name. If any are found, an existing instance is reused instead of
            // creating a new one.
            products = _mike.GetProducts(_defaultProductID, State["application-name"].ToString());

            _logger.LogInfo("EneringForm: _defaultProductID=" + _defaultProductID);
            if (products.Length != 0)
            {
                // Written by CreatePhotoBookProduct on an earlier entry. If it is absent while
                // products exist, a new product is created anyway.
                ProductInstanceIdentifier theID = State["PhotoBook-product-ID"] as ProductInstanceIdentifier;
                if (theID != null)
                {
                    _logger.LogInfo("EnteringForm: theID=" + theID.InstanceID);

                    // normal case
                    if (products.Length == 1)
                    {
                        // With exactly one product it is taken without comparing its identifier to
                        // theID.
                        _PhotoBookProductInstance = products[0];
                        _logger.LogInfo("EnteringForm, one product found");
                        // Make sure it's not null
                        if (_PhotoBookProductInstance == null)
                        {
                            _logger.LogWarn("_PhotoBookProductInstance was null");
                        }
                        else
                        {
                            _logger.LogInfo("_PhotoBookProductInstance.Identifier=" + _PhotoBookProductInstance.Identifier.InstanceID + "\r\n" +
                                "_PhotoBookProductInstance.Type=" + _PhotoBookProductInstance.GetType().ToString() + "\r\n" +
                                "_PhotoBookProductInstance.ProductID=" + _PhotoBookProductInstance.ProductID + "\r\n" +
                                "_PhotoBookProductInstance.NumberOfItemsInProduct=" + _PhotoBookProductInstance.NumberOfItemsInProduct + "\r\n" +
                                "_PhotoBookProductInstance.WorkflowName=" + _PhotoBookProductInstance.WorkflowName);

                            // The limits are only initialized when the single instance is
                            // non-null, so a null product leaves the fields at their previous
                            // values.
                            InitializeProperties(_defaultProductID, _PhotoBookProductInstance.ProductDestination);
                        }
                    }
                    // This is the hack
                    else
                    {
                        // With several products, each whose Identifier equals theID is assigned in
                        // turn, so the last match wins. If none match, _PhotoBookProductInstance
                        // keeps the value it had before.
                        _logger.LogWarn("Entering Form, " + products.Length.ToString() + " products found");
                        // Just choose the one that matches the identifier
                        foreach (IProductInstance aPI in products)
                        {
                            // Make sure it's not null
                            if (aPI == null)
                            {
                                _logger.LogWarn("aPI was null");
                            }
                            else
                            {
                                _logger.LogInfo("aPI.Identifier=" + aPI.Identifier.InstanceID + "\r\n" +
                                           "aPI.Type=" + aPI.GetType().ToString() + "\r\n" +
                                           "aPI.ProductID=" + aPI.ProductID + "\r\n" +
                                           "aPI.NumberOfItemsInProduct=" + aPI.NumberOfItemsInProduct + "\r\n" +
                                           "aPI.WorkflowName=" + aPI.WorkflowName);
                            }

                            if (aPI != null && aPI.Identifier.Equals(theID))
                            {
                                _PhotoBookProductInstance = aPI;
                                InitializeProperties(_defaultProductID, _PhotoBookProductInstance.ProductDestination);
                            }
                        }
                    }
                }
                else
                {
                    _logger.LogWarn("EnteringForm: Product(s) where found but had no instanceID to match!");
                    // Creates and adds another product alongside the ones found, because there is
                    // no stored ID to match against.
                    _PhotoBookProductInstance = CreatePhotoBookProduct();
                    // Make sure it's not null
                    if (_PhotoBookProductInstance == null)
                    {
                        _logger.LogWarn("_PhotoBookProductInstance was null");
                    }
                    else
                    {
                        _logger.LogInfo("_PhotoBookProductInstance.Identifier=" + _PhotoBookProductInstance.Identifier.InstanceID + "\r\n" +
                            "_PhotoBookProductInstance.Type=" + _PhotoBookProductInstance.GetType().ToString() + "\r\n" +
                            "_PhotoBookProductInstance.ProductID=" + _PhotoBookProductInstance.ProductID + "\r\n" +
                            "_PhotoBookProductInstance.NumberOfItemsInProduct=" + _PhotoBookProductInstance.NumberOfItemsInProduct + "\r\n" +
                            "_PhotoBookProductInstance.WorkflowName=" + _PhotoBookProductInstance.WorkflowName);
                    }
                }
            }
            else
            {
                _logger.LogInfo("EnteringForm: Normal first time creation");
                // No products exist yet, so the product is created, added to the MIKE object and
                // its ID stored in State.
                _PhotoBookProductInstance = CreatePhotoBookProduct();
                // Make sure it's not null
                if (_PhotoBookProductInstance == null)
                {
                    _logger.LogWarn("_PhotoBookProductInstance was null");
                }
                else
                {
                    _logger.LogInfo("_PhotoBookProductInstance.Identifier=" + _PhotoBookProductInstance.Identifier.InstanceID + "\r\n" +
                        "_PhotoBookProductInstance.Type=" + _PhotoBookProductInstance.GetType().ToString() + "\r\n" +
                        "_PhotoBookProductInstance.ProductID=" + _PhotoBookProductInstance.ProductID + "\r\n" +
                        "_PhotoBookProductInstance.NumberOfItemsInProduct=" + _PhotoBookProductInstance.NumberOfItemsInProduct + "\r\n" +
                        "_PhotoBookProductInstance.WorkflowName=" + _PhotoBookProductInstance.WorkflowName);
                }
            }
            // On first entry the batch is built from State. If it has no products, a message box
            // is shown and the form goes back. The return skips the rest of the method, so the
            // flags' follow-up steps and the page counts below are not refreshed on that path.
            if (!State.Contains("itembatch-information"))
            {
                _currentItemBatch = new ItemBatchInformation(State);
                if (_currentItemBatch.NumberOfProducts < 1)
                {
                    _logger.LogWarn("ItemBatchInformation contains no valid images - backing up");
                    _currentItemBatch = null;
                    State.Remove("context-image-index"); // check
                    KioskMessageBox pmsMsgBox = new KioskMessageBox();
                    pmsMsgBox.TextColor = Color.White;
                    pmsMsgBox.LabelDatabaseKeys = "Common.OK";
                    pmsMsgBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                    pmsMsgBox.MessageDatabaseKey = "FormCheckForImages.Failure.NoImagesFound";
                    pmsMsgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    pmsMsgBox.ShowDialog();
                    int hitButton = pmsMsgBox.ButtonPressed;
                    pmsMsgBox.Dispose();
                    pmsMsgBox = null;
                    HandlePrevious(); //go back to internal or mylib
                    return;
                }
                // Stored so that later entries take the else branch and reuse this batch instead
                // of rebuilding it.
                State["itembatch-information"] = _currentItemBatch;
                State.Remove("context-image-index"); // just in case it's hanging around
            }
            else
            {
                _currentItemBatch = State["itembatch-information"] as ItemBatchInformation;

                // Weird Thumbnail Image hack
                if (State["context-batch-info"] != null)
                {
                    ItemBatchInformation thumbBatch = State["context-batch-info"] as ItemBatchInformation;
                    if (thumbBatch != null)
                    {
                        IProductItem thumbItem = thumbBatch.GetProductItem(0, 0);
                        int thumbIndex = _currentItemBatch.FindItemIndex(thumbItem);
                        if (thumbIndex != -1)
                        {
                            ThumbnailCache.FlushImage(thumbIndex);
                        }
                    }
                    State.Remove("context-batch-info");
                }

                // Merges another batch into the current one. Items not yet present are collected
                // and inserted at context-image-index, and items already present have their
                // thumbnails flushed.
                if (State["context-itembatch-info"] != null)
                {

                    // Clear the previous context
                    int imageIndex = (int)State["context-image-index"];

                    // Combine the images
                    ItemBatchInformation thumbBatch = State["context-itembatch-info"] as ItemBatchInformation;
                    List<IProductItem> addImages = new List<IProductItem>();
                    int flushStartIndex = 0;

                    for (int i = 0; i < thumbBatch.NumberOfProducts; i++)
                    {
                        IProductItem pi = thumbBatch[i];
                        int thumbIndex = _currentItemBatch.FindItemIndex(pi);
                        if (thumbIndex == -1)
                        {
                            addImages.Add(pi);
                        }
                        else
                        {
                            flushStartIndex = Math.Max(thumbIndex - 10, 0);
                            ThumbnailCache.FlushImage(thumbIndex);
                        }
                    }

                    _currentItemBatch.InsertNewProductItems(addImages, imageIndex);

                    // The positions of the newly inserted items are looked up after insertion and
                    // sorted, so InsertCacheImage is called from the lowest index to the highest.
                    ArrayList indexList = new ArrayList(addImages.Count);
                    for (int i = 0; i < addImages.Count; i++)
                    {
                        indexList.Add(_currentItemBatch.FindItemIndex(addImages[i]));
                    }
                    indexList.Sort();
                    for (int i = 0; i < indexList.Count; i++)
                    {
                        InsertCacheImage((int)indexList[i]);
                    }

                    // The new context index is the merged position of thumbBatch's selected item,
                    // plus one when any item was added. For example, if it lands at 5 after two
                    // inserts, 6 is stored.
                    IProductItem pitem = thumbBatch[thumbBatch.SelectedIndex];
                    imageIndex = _currentItemBatch.FindItemIndex(pitem);
                    if (indexList.Count > 0)
                    {
                        imageIndex++;
                    }

                    State["context-image-index"] = imageIndex;
                    State.Remove("context-itembatch-info");
                }
            }

            // Only an instance that already holds items goes through RemoveItemsOnPrevious.
            if (_PhotoBookProductInstance != null && _PhotoBookProductInstance.NumberOfItemsInProduct > 0)
            {
                RemoveItemsOnPrevious();
            }

            MarkVideoSourceProductsUnSelectable(); //to make ShowVideo Service available

            _showResolutionWarning = false;

            // Page counts are reloaded from PhotoBookHelper on every entry that gets this far.
            _currentNumberOfPagesInBook = PhotoBookHelper.Instance.Current_PagesPerSingleBook;
            _currentNumberOfPagesInDuplexBook = PhotoBookHelper.Instance.Current_PagesPerDuplexBook;
            _currentNumberOfPagesInDuplexPremBook = PhotoBookHelper.Instance.Current_PagesPerPremiumBook;
            _currentNumberOfPagesInDuplexOffsiteBook = PhotoBookHelper.Instance.Current_PagesPerDuplexOffsiteBook;

            // The overridden setter stores false whatever is passed, so this assignment leaves
            // additional pages off.
            AllowAdditionalPages = true;
            AddFromDifferentMedia = false;
        }

        /// <summary>
        /// Both properties go through int.Parse, so a missing or non-numeric value throws, gets
        /// logged, and leaves later fields unchanged. If only the second parse fails,
        /// fixedNumberOfPages is still updated. Example: 24 pages and 3 per page give
        /// minPhotosAllowed 20 and maxPhotosAllowed 60. A page count below 4 gives a negative
        /// minimum.
        /// </summary>
        private void InitializeProperties(string productId, string destination)
        {
            try
            {
                fixedNumberOfPages = int.Parse(PhotoBookHelper.Instance.GetProductProperty(productId, "AbsoluteMaxNumPages"));
                maxPhotosPerPage = int.Parse(PhotoBookHelper.Instance.GetProductProperty(productId, "MaxNumInputsPerPage"));
                //minus 4 pages for covers
                minPhotosAllowed = fixedNumberOfPages - 4;
                maxPhotosAllowed = maxPhotosPerPage * (minPhotosAllowed);
            }
            catch (Exception x)
            {
                _logger.LogErr("Something went wrong with InitializeProperties: " + x.ToString());
            }
        }

        /// <summary>
        /// Create a MIKE product.
        /// </summary>
        /// <returns>A new MIKE product.</returns>
        public override IProductInstance CreatePhotoBookProduct()
        {
            // Picks a destination, sets the shared background options, then creates, configures
            // and registers the product. It returns the product and records its ID in State.
            string _preferredDestination = null;
            string[] _destinations = null;
            string _productType = State["media-type"].ToString();

            // A missing Destination is treated as an empty string. Only "BehindTheCounterThermal"
            // turns on the behind-counter lookup.
            string _scannerType = (string)State["Destination"];
            if (_scannerType == null)
            {
                _scannerType = "";
            }
            bool isBehindCounter = false;
            if (_scannerType.Equals("BehindTheCounterThermal"))
            {
                isBehindCounter = true;
            }
            // The first destination returned is taken as preferred. If none come back, null is
            // passed to CreateProduct.
            ProductSupportMgr.Mgr.GetProductDestinationsAvailable(_defaultProductID, _productType, isBehindCounter, out _destinations);
            if (_destinations != null && _destinations.Length != 0)
                _preferredDestination = _destinations[0]; // first one in sequence is the preferred.

            // Hack veto because retail platform api is bad. turned on for MyPictures later.
            if (State.Contains("my-pictures-theme-choice"))
            {
                PhotoBookHelper.Instance.UseUserImageAsBackground = true;
                switch ((MyPicturesThemeChoice)State["my-pictures-theme-choice"])
                {
                    case MyPicturesThemeChoice.BlackAndWhite:
                        PhotoBookHelper.Instance.BackgroundColorEffect = Velneto.RetailPlatform.SpecialtyProduct.Common.ColorEffectType.BlackAndWhite;
                        break;
                    case MyPicturesThemeChoice.Sepia:
                        PhotoBookHelper.Instance.BackgroundColorEffect = Velneto.RetailPlatform.SpecialtyProduct.Common.ColorEffectType.Sepia;
                        break;
                    case MyPicturesThemeChoice.SoftColor:
                        PhotoBookHelper.Instance.BackgroundColorEffect = Velneto.RetailPlatform.SpecialtyProduct.Common.ColorEffectType.SoftColor;
                        break;
                    case MyPicturesThemeChoice.NotSelected:
                        PhotoBookHelper.Instance.UseUserImageAsBackground = false;
                        PhotoBookHelper.Instance.BackgroundColorEffect = Velneto.RetailPlatform.SpecialtyProduct.Common.ColorEffectType.None;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                PhotoBookHelper.Instance.UseUserImageAsBackground = false;
            }
            IProductInstance product = _mike.CreateProduct(_defaultProductID, _preferredDestination, _productType, State["application-name"].ToString());
            // Setup for photo books only. The book is created and the limits are initialized. Page
            // numbering is written only when the helper disables it. The cover and service level
            // are applied only if their State keys exist.
            if (product is IPhotoBookProductInstance)
            {
                IPhotoBookProductInstance pbp = product as PhotoBookProductInstance;
                pbp.CreatePhotobook();
                InitializeProperties(_defaultProductID, _preferredDestination);
                if (!PhotoBookHelper.Instance.PrintPageNumbers)
                {
                    pbp.PrintPageNumber = PhotoBookHelper.Instance.PrintPageNumbers;
                }

                if (State.Contains("CCOV-BOOK-COVER-ID"))
                {
                    string bookCoverId = (string)State["CCOV-BOOK-COVER-ID"];
                    pbp.SetBookCover(bookCoverId);
                }

                if (State.Contains("CurrentProductServiceLevel"))
                {
                    ((IMultiPageProductInstance2)pbp).SetGlobalAttribute("serviceLevel", (int)State["CurrentProductServiceLevel"]);
                }
            }
            // Every created product starts with a quantity of 1.
            product.Quantity = 1;

            if (_productType.Equals("lab"))
            {
                // For lab products the media surface is read from the PrintFinish-to-MediaSurface
                // config using the product's print finish, then set as an attribute.
                int mediaSurface = Cfg.GetInt("ProductSetup\\PrintFinish-to-MediaSurface", PhotoBookHelper.Instance.GetPrintFinish(_defaultProductID));
                product.SetAttribute("mediasurface", mediaSurface);
            }
            // Registering the product and storing its identifier is what lets a later EnteringForm
            // find it through GetProducts and match it by ID.
            _mike.AddProduct(product);
            ProductInstanceIdentifier id = product.Identifier;
            State["PhotoBook-product-ID"] = id;
            return product;
        }

        public override int DefaultNumPages
        {
            get
            {
                return fixedNumberOfPages;
            }
        }

        /// <summary>
        /// Reads false always; the setter ignores its value and stores false.
        /// </summary>
        public override bool AllowAdditionalPages
        {
            get
            {
                return false;
            }
            set
            {
                _allowAdditionalPages = false;
            }
        }

        public override int MaxNumPages
        {
            get
            {
                return fixedNumberOfPages;
            }
        }

        /// <summary>
        /// Counts the images over maxPhotosAllowed, for example 65 images against a cap of 60 gives
        /// 5, and gives 0 at or under the cap.
        /// </summary>
        public override int NumImagesPastStandard
        {
            get
            {
                int numImages = 0;
                int totalImages = TotalImages;

                int defaultNumPages = DefaultNumPages - (HasTitlePage ? 1 : 0); // total number in book minus title page

                int imagesAllowed = maxPhotosAllowed;

                if (totalImages > imagesAllowed)
                {
                    numImages = totalImages - imagesAllowed;
                }

                return numImages;
            }
        }

        /// <summary>
        /// Compute the number of pages beyond the standard needed for optimal coverage (ImagesPerPage on all imaging pages).
        /// </summary>
        public override int NumPagesPastStandardOptimal
        {
            get
            {
                int numImages = 0;
                int totalImages = TotalImages;

                // Requires _PhotoBookProductInstance to be a non-null IPhotoBookProductInstance.
                // Trace: ideal 2 per page, 24 pages and a title page give 46 images; 51 images
                // leave 5, so ceil(2.5) = 3 pages. Because DefaultNumPages and MaxNumPages both
                // return fixedNumberOfPages here, 3 + 24 > 24, and any positive count is cut back
                // to 0.
                int idealNumPerPage = ((IPhotoBookProductInstance)_PhotoBookProductInstance).IdealNumInputsPerPage;
                int defaultNumPages = DefaultNumPages;
                int maxImages = (defaultNumPages - (HasTitlePage ? 1 : 0)) * idealNumPerPage;
                int allowedPages;
                // Calculate number of images here
                if (totalImages > maxImages)
                {
                    int remainingImages = totalImages - maxImages;
                    double computedNumPages = (double)((double)remainingImages / (double)idealNumPerPage);
                    numImages = (int)Math.Ceiling(computedNumPages);
                }

                // Limit it to the maximum here
                allowedPages = MaxNumPages;
                if ((numImages + defaultNumPages) > allowedPages)
                {
                    numImages = allowedPages - defaultNumPages;
                }

                return numImages;

            }
        }

        /// <summary>
        /// Always records that no extra pages are needed.
        /// </summary>
        public override int OptimalAdditionalPagesNeeded
        {
            set
            {
                // The assigned value is ignored and 0 is always stored.
                State["optimal-extra-pages-needed"] = 0;
            }
        }

        protected override int ImagesAllowedIncludingAdditionalPages
        {
            get
            {
                /* as of todate there is no sceno for additional page required, which will impact the max photo allowed
                since additional pages required never happeded, we will hard-code max photo allowed for easier estimation */

                return maxPhotosAllowed;
            }

        }

        public bool ShowBelowRequiredPages
        {
            get
            {
                // True while the image count is under minPhotosAllowed, for example 17 images
                // against 20 gives true.
                if(TotalImages < minPhotosAllowed)
                {
                    return true;
                }
                else
                {

                    return false;
                }
            }
        }

        public string BelowRequiredPagesMessage
        {
            get
            {
                // The shortfall is substituted into the text, so 20 required and 17 selected shows
                // 3. At or above the minimum the number would be zero or negative, so this is read
                // alongside ShowBelowRequiredPages.
                int numOfPhotoRequired = minPhotosAllowed - TotalImages;
                string[] substitutions = { numOfPhotoRequired.ToString() };
                return MediaSupport.Instance.GetTextStringSubst("FormPhotoBookBatchSelect.BelowRequiredPagesMessage", substitutions);

            }

        }

        #endregion
    }
}
