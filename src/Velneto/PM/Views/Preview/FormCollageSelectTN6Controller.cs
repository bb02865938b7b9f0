/*
 * Drives the screen where the customer picks pictures for an auto collage, keeping a per-picture
 * batch of quantities alongside one collage product instance held by the session's MIKE object.
 * EnteringForm finds or creates that collage product and loads or restores the batch through the
 * task State bag, merging results returned by the edit and video-extraction screens. Selection
 * methods record the first chosen picture under "autocollage-firstindex" so that
 * PopulateCollageProductInstance can place it ahead of the others when HandleAction commits the
 * choice. HandlePrevious tears the collage product down again, and the thumbnail cache is kept per
 * thumbnail size in a shared table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

using Velneto.PM.AppObjects;
using MetadataSupport = Velneto.RetailPlatform.Media;
using MediaSupport = Velneto.RetailPlatform.Media.MediaSupport;
using SessionManager = Velneto.PM.Common.Session.SessionManager;

using Velneto.PM.GUIComponents;
using Velneto.PM.Common.Session;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.PM.Views.Preview
{
    /// <summary>
    /// Controller for selecting the pictures of an auto collage.
    /// </summary>
    [CLSCompliant(false)]
    public class FormCollageSelectTN6Controller :
        FormBatchSelectTN6Controller,
        FormBatchSelectTN6.IController2,
        FormBatchSelectTN6.IController5,
        FormBatchSelectTN6.IController4,
        FormBatchSelectTN6.IController3
    {
        private string _defaultProductID;       // the default product ID from the shopping cart
        /// <summary>
        /// The working batch of candidate pictures; a product quantity above zero marks a picture
        /// as chosen, and the same object is stored in State under "itembatch-information" so it
        /// survives navigation to other screens.
        /// </summary>
        protected ItemBatchInformation _currentItemBatch;
        protected IProductInstance _collageProductInstance;		        // the collage instance from mike...the batch info points to the products in this object
        /// <summary>
        /// Session business object that creates, holds, removes and deletes product instances;
        /// fetched from the task session on every EnteringForm.
        /// </summary>
        protected MIKE _mike;

        /// <summary>
        /// Starts true but EnteringForm always sets it to false, so HandleAction only navigates to
        /// "moreimages" after something sets it back to true.
        /// </summary>
        protected bool _addFromDifferentMedia = true;

        public FormCollageSelectTN6Controller(Navigator navigator)
            : base(navigator)
        {
        }

        /// <summary>
        /// Runs on each arrival at the form: it resolves the collage product, then builds the batch
        /// on first entry or restores it and merges state left by other screens, then strips
        /// already-selected pictures from the collage and disables video sources.
        /// </summary>
        public override void EnteringForm()
        {
            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);

            _mike = session.GetBusinessObject("mike") as MIKE;
            // Copies the display product ID into "default-product"; the value used for MIKE
            // lookups below is "CURRENTPRODUCTID" instead.
            State["default-product"] = State["TNDisplayProductID"].ToString();
            _defaultProductID = State["CURRENTPRODUCTID"].ToString();

            // obtain the initial collage object from MIKE
            IProductInstance[] collageProducts = _mike.GetProducts(_defaultProductID, State["application-name"].ToString());
            if (collageProducts.Length > 0)
            {
                // The identifier saved by CreateAutoCollageProduct on an earlier entry; without it
                // any existing products are ignored and a new collage is created.
                Velneto.PM.MIKEObjects.ProductInstanceIdentifier id = State["collage-product-ID"] as ProductInstanceIdentifier;
                if (id != null)
                {
                    //looping thru to find the product instance with the same id as "collage-product-ID"
                    if (collageProducts.Length == 1) //special treatment if there is only one, because retail printing 
                    {                                //doesn't set the product ID in the product instance when checkout 
                        _collageProductInstance = collageProducts[0];
                    }
                    else
                    {
                        int i;
                        // The loop variable is declared outside the loop so the check after it can
                        // tell a break from running off the end.
                        for (i = 0; i < collageProducts.Length; i++)
                        {
                            IProductInstance tmp = collageProducts[i];
                            if (tmp.Identifier.Equals(id))
                            {
                                _collageProductInstance = tmp;
                                break;
                            }
                        }
                        // Reaching the length means no break happened, so no product matched; e.g.
                        // three products and no match leaves i at 3 and a fresh collage is
                        // created.
                        if (i == collageProducts.Length)
                        {
                            _collageProductInstance = CreateAutoCollageProduct();
                        }
                    }
                }
                else
                {
                    _collageProductInstance = CreateAutoCollageProduct();
                }
            }
            else
            {
                _collageProductInstance = CreateAutoCollageProduct();
            }

            // No stored batch means a first entry (or one after HandlePrevious), so every picture
            // starts at quantity zero and any stale highlight index is dropped.
            if (!State.Contains("itembatch-information"))
            {
                _currentItemBatch = new ItemBatchInformation(State);
                for (int i = 0; i < _currentItemBatch.Count; i++)
                {
                    _currentItemBatch.SetProductQuantity(i, 0);
                }

                State["itembatch-information"] = _currentItemBatch;
                State.Remove("context-image-index");
            }
            else
            {
                _currentItemBatch = State["itembatch-information"] as ItemBatchInformation;

                // need to update the selection highlight
                int selectionHilightedImageIndex = 0;

                try
                {
                    // Unboxing throws if the key is absent or not an int, and the empty catch then
                    // keeps the default of 0.
                    selectionHilightedImageIndex = (int)State["context-image-index"];
                }
                catch { }	// index not defined in state.  set to default of "0", already done
              

                // check if coming back from enlarge
                if (State["context-batch-info"] != null)
                {
                    // User was in EnlargeImage mode, which uses the State item "context-batch-info" to filter
                    // the current image being enlarged.

                    // We must pass this information back into the itembatch-info, so that per-image enlargement
                    // settings can continue to be maintained.
                    
                    ItemBatchInformation batchInfo = State["context-batch-info"] as ItemBatchInformation;
                    if (batchInfo != null)
                    {
                        // The context batch built by EditThumbnailClicked holds a single picture,
                        // so its first product item identifies which thumbnail in the main batch
                        // to flush and regenerate.
                        IProductItem productItem = batchInfo.GetProductItem(0, 0);
                        int itemIndex = _currentItemBatch.FindItemIndex(productItem);
                        if (itemIndex != -1)
                        {
                            ThumbnailCache.FlushImage(itemIndex);
                        }
                    }
                    // Done updating itembatch based on single image info, so remove the context item.
                    State.Remove("context-batch-info");
                }

                // coming back from checkout (with additional photos)
                if (State["context-itembatch-info"] != null)
                {
                    // Set by ExtractVideoThumbnailClicked; each entry is matched against the
                    // current batch, known pictures have their thumbnails flushed and unknown ones
                    // are gathered for insertion.
                    ItemBatchInformation batchInfo = State["context-itembatch-info"] as ItemBatchInformation;
                    
                    List<IProductItem> newProductItems = new List<IProductItem>();

                    for (int batchNum = 0; batchNum < batchInfo.NumberOfProducts; batchNum++)
                    {
                        // Contains 1 productItem with 1 product
                        IProductItem newItem = batchInfo[batchNum];

                        // if the item is already in our list, then update the quantity
                        int foundIndex = _currentItemBatch.FindItemIndex(newItem);
                        if (foundIndex == -1)
                        {
                            newProductItems.Add(newItem);
                            continue; //continue to the next iteration of the loop. All new images will be inserted later
                        }

                        ThumbnailCache.FlushImage(foundIndex);
                    }

                    // New pictures go in at the highlighted index, which shifts later entries, so
                    // their final positions are looked up only after insertion rather than
                    // computed beforehand.
                    _currentItemBatch.InsertNewProductItems(newProductItems, selectionHilightedImageIndex);

                    ArrayList insertedIndexes = new ArrayList(newProductItems.Count);
                    for (int i=0; i<newProductItems.Count; i++)
                    {
                        insertedIndexes.Add(_currentItemBatch.FindItemIndex(newProductItems[i]));
                    }
                    for (int i = 0; i < insertedIndexes.Count; i++)
                    {
                        // Each newly inserted picture gets a cache slot at its post-insertion
                        // index.
                        InsertCacheImage((int)insertedIndexes[i]);
                    }

                    // update the selection highlight
                    IProductItem selectedItem = batchInfo[batchInfo.SelectedIndex];
                    // The highlight follows the item the returned batch had selected; when
                    // anything was inserted the index is moved one further, e.g. a found index of
                    // 4 with two inserts becomes 5.
                    selectionHilightedImageIndex = _currentItemBatch.FindItemIndex(selectedItem);
                    if (insertedIndexes.Count > 0)
                    {
                        selectionHilightedImageIndex++;
                    }

                    State["context-image-index"] = selectionHilightedImageIndex;

                    // done updating value in itembatchinformation, so clear it
                    State.Remove("context-itembatch-info");
                }
            }

            // Any picture that is selected in the batch and also present in the collage (matched
            // by reference) is taken out of the collage, so after this loop a selected picture
            // sits only in the batch and is not counted twice by TotalImages.
            if (_collageProductInstance.NumberOfItemsInProduct > 0)
            {
                for (int i = 0; i < _currentItemBatch.Count; i ++)
                {
                    if (GetThumbnailQuantity(i) > 0)
                    {
                        // Fetched again for each selected picture so the array reflects removals
                        // made on earlier iterations.
                        IProductItem[] products = _collageProductInstance.GetProductItems();
                        foreach (IProductItem i1 in products)
                        {
                            if (i1 == _currentItemBatch[i])
                            {
                                _collageProductInstance.RemoveProductItem(i1);  
                                break;
                            }
                        }
                    }
                }
            }

            MarkVideoSourceProductsUnSelectable();

            this._showResolutionWarning = false;
            this.AddFromDifferentMedia = false;	/* because no columns until after user chooses "Add From Different Media" from this form. */
        }

        /// <summary>
        /// Builds a new collage product for the current product ID and media type, registers it
        /// with MIKE, and records its identifier in "collage-product-ID" so a later EnteringForm
        /// can find the same instance again.
        /// </summary>
        private IProductInstance CreateAutoCollageProduct()
        {
            string productClass = null;
            string[] productClasses = null;
            string mediaType = State["media-type"].ToString();
            string destination = (string)State["Destination"];
            if (destination == null)
            {
                // A missing destination becomes empty so the string comparison below cannot fail
                // on null.
                destination = "";
            }
            bool isDigitalMinilab = false;
            if (destination.Equals("BehindTheCounterThermal"))
                isDigitalMinilab = true;
            // The thermal behind-the-counter destination is the only one that sets the minilab
            // flag; the first product class returned is used, or null when none are available.
            ProductSupportMgr.Mgr.GetProductDestinationsAvailable(_defaultProductID, mediaType, isDigitalMinilab, out productClasses);
            if (productClasses != null && productClasses.Length != 0)
                productClass = productClasses[0];

            IProductInstance productInstance = _mike.CreateProduct(_defaultProductID, productClass, mediaType, State["application-name"].ToString());
            if (State.Contains("CurrentProductServiceLevel"))
            {
                // The service level is copied only when the State holds one; the cast requires it
                // to be stored as an int.
                productInstance.SetAttribute("serviceLevel", (int)State["CurrentProductServiceLevel"]);
            }
            productInstance.Quantity = 1;

            _mike.AddProduct(productInstance);

            ProductInstanceIdentifier id = productInstance.Identifier;
            State["collage-product-ID"] = id;

            return productInstance;
        }

        

        /// <summary>
        /// Selects every picture that is valid for output at quantity 1 and notifies the upsell
        /// helper for each; the first index selected becomes the collage's first picture unless one
        /// is already recorded.
        /// </summary>
        public override void SelectAll()
        {
            for (int i = 0; i < _currentItemBatch.Count; i++)
            {
                IProductItem tmpItem = _currentItemBatch[i];
                if (tmpItem != null && tmpItem.InputSource.Source is ImageSource)
                {
                    // Image sources that fail their health check cannot be selected
                    IImageSourceHealthCheck healthCheck = tmpItem.InputSource.Source as IImageSourceHealthCheck;
                    // A picture whose source fails its health check is marked unselectable before
                    // the validity test below.
                    if (healthCheck != null && !healthCheck.IsOK)
                    {
                        _currentItemBatch.MarkItemUnselectable(i);
                    }
                }
                if (_currentItemBatch[i].ItemIsValidForOutput)
                {
                    _currentItemBatch.SetProductQuantity(i, 1);
                    ActiveUpsellHelper.Instance.quantityChanged(i, 1);

                    if (!State.Contains("autocollage-firstindex"))
                    {
                        State["autocollage-firstindex"] = i;
                    }
                }
            }
        }

        /// <summary>
        /// Clears the recorded first picture along with every quantity, so the next selection
        /// starts the ordering afresh.
        /// </summary>
        public override void DeselectAll()
        {
            State.Remove("autocollage-firstindex");
            for (int i = 0; i < _currentItemBatch.Count; i++)
            {
                _currentItemBatch.SetProductQuantity(i, 0);
            }
        }

        /// <summary>
        /// Tracks which picture was chosen first: e.g. selecting 3 then 5 records 3; clearing 3
        /// drops the record, and the next non-zero quantity set (say on 7) becomes the new first,
        /// even though 5 is still selected.
        /// </summary>
        public override void SetThumbnailQuantity(int index, int quantity)
        {
            // set collage index
            if (!State.Contains("autocollage-firstindex"))
            {
                if (quantity != 0)
                {
                    State["autocollage-firstindex"] = index;
                }
            }
            else 
            {
                if (quantity == 0 && index == (int)State["autocollage-firstindex"])
                {
                    State.Remove("autocollage-firstindex");
                }
            }

            _currentItemBatch.SetProductQuantity(index, quantity);
            ActiveUpsellHelper.Instance.quantityChanged(index, quantity);
        }

        /// <summary>
        /// Counts pictures rather than prints, so it equals TotalImages.
        /// </summary>
        public override int PrintsOrdered
        {
            get
            {
                return TotalImages;
            }
        }

        public override int WidePrintsOrdered
        {
            get
            {
                return _currentItemBatch.PricingHelper.PrintsOrdered(true);
            }
        }


        /// <summary>
        /// Selected batch pictures plus items already in the collage product; e.g. 4 selected and 2
        /// already in the collage gives 6.
        /// </summary>
        public override int TotalImages
        {
            get
            {
                int selectedCount = 0;
                for (int i=0; i<_currentItemBatch.Count; i++)
                {
                    if (this.GetThumbnailQuantity(i) > 0)
                    {
                        selectedCount++;
                    }
                }
                int collageCount = _collageProductInstance.NumberOfItemsInProduct;
                return selectedCount + collageCount;
            }
        }

        public override Boolean ShowMaxSelectable
        {
            get
            {
                return true;
            }
        }

        public override string TotalPicturesLabel
        {
            get
            {
                return "OrderInformation.PicturesSelected";
            }
        }

        /// <summary>
        /// Passes whenever at least one picture is counted; no destination is ever reported as
        /// failing.
        /// </summary>
        public override bool MinimumProductQuantitiesOrdered(out string failedDestination)
        {
            failedDestination = null;
            return this.TotalImages > 0;
        }

        /// <summary>
        /// Stores the chosen index for the next screen before committing.
        /// </summary>
        public override void HandleAction(int index)
        {
            State["context-image-index"] = index;
            HandleAction();
        }

        /// <summary>
        /// Commits the selection into the collage product, then either leaves to add pictures from
        /// other media or continues through the base flow.
        /// </summary>
        public override void HandleAction()
        {
            State["itembatch-information"] = _currentItemBatch;
            PopulateCollageProductInstance();

            if (this.AddFromDifferentMedia)
            {
                // make them all off
                if (State.Contains("batch-information"))
                {
                    State.Remove("batch-information");
                }
                if (State.Contains("itembatch-information"))
                {
                    State.Remove("itembatch-information");
                }
                if (State.Contains("thumbnail-cache-table"))
                {
                    State.Remove("thumbnail-cache-table");
                }
                if (State.Contains("grouping-thumbnail-cache-table"))
                {
                    State.Remove("grouping-thumbnail-cache-table");
                }

                // in previous TN5 version we remembered the grouping state who that user could go back,
                // but we don't do it any more, because it's not compatible with the new 'manual grouping' feature
                if (State.Contains("FormSelectInputByGroupChoices2"))
                {
                    State.Remove("FormSelectInputByGroupChoices2");
                }
                if (State.Contains("grouping-active-tab-index"))
                {
                    State.Remove("grouping-active-tab-index");
                }
                if (State.Contains("grouping-active-group-index"))
                {
                    State.Remove("grouping-active-group-index");
                }

                // Marks that the same-media form should be bypassed on the way to picking more
                // pictures.
                if (!State.Contains("FormUseSameMedia.Bypass"))
                {
                    State.Add("FormUseSameMedia.Bypass", "true");
                }
                
                this.Navigate("moreimages");
            }
            else
            {
                base.HandleAction();
            }
        }

        /// <summary>
        /// Appends the selection after the collage's existing items: e.g. a collage with 2 items,
        /// first index 4 and pictures 1, 4 and 6 selected fills slots 2, 3 and 4 with pictures 4, 1
        /// and 6.
        /// </summary>
        private void PopulateCollageProductInstance()
        {
            int offset = _collageProductInstance.NumberOfItemsInProduct;
            int firstIndex = -1;
            try
            {
                // add the first collage thumbnail
                if (State.Contains("autocollage-firstindex"))
                {
                    firstIndex = (int)State["autocollage-firstindex"];
                    _collageProductInstance[offset++] = _currentItemBatch[firstIndex];
                    // The first-index record is consumed here, so the next selection round starts
                    // a new ordering.
                    State.Remove("autocollage-firstindex");
                }

                // add the remaining collage thumbnails
                for (int i = 0; i < _currentItemBatch.Count; i++)
                {
                    if (this.GetThumbnailQuantity(i) > 0 && i != firstIndex)
                    {
                        _collageProductInstance[offset++] = _currentItemBatch[i];
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops further appends but leaves items already written in the
                // collage; it is only logged.
                f.LogErr("Exception in PopulateCollageProductInstance() = " + ex.ToString());
            }

        }

        /// <summary>
        /// Leaving backwards discards the batch, the first-index record and the collage: its items
        /// are removed, then the product is removed from and deleted in MIKE, and failures there
        /// are only logged as warnings.
        /// </summary>
        public override void HandlePrevious()
        {
            // make ourselves do it all again
            State.Remove("itembatch-information");
            _currentItemBatch = null;

            State.Remove("autocollage-firstindex");
            State.Remove("collage-product-ID");
            try
            {
                IProductItem[] products = _collageProductInstance.GetProductItems();
                foreach (IProductItem i in products)
                {
                    _collageProductInstance.RemoveProductItem(i);
                }
                _mike.RemoveProduct(_collageProductInstance);
                _mike.DeleteProduct(_collageProductInstance);
            }
            catch (Exception e)
            {
                f.LogWarn(" removing current autocollage product from Mike: " + e.ToString());
            }
            _collageProductInstance = null;
            
            // fall thru and exit the controller
            base.HandlePrevious();
        }

        protected override void RestoreSessionCheckpoint()
        {
            // nothing to do, order uses thumbnails in workingdirectory
        }

        #region IController5 members


        public override string OrderTotal
        {
            get
            {
                // The pricing helper's total is formatted for display.
                decimal total = _currentItemBatch.PricingHelper.Total;
                return PricingHelper.FormatAmount(total);
            }
        }

        public override int NumberOfSelectableThumbnails
        {
            get
            {
                return _currentItemBatch.NumberOfSelectableProducts;
            }
        }

        /// <summary>
        /// Video pictures that are otherwise valid for output are disabled so they cannot be placed
        /// in the collage directly.
        /// </summary>
        protected override void MarkVideoSourceProductsUnSelectable()
        {
            //Mark the product unselectable here if it's a video source
            for (int i = 0; i < _currentItemBatch.Count; i++)
            {
                IProductItem tmpItem = _currentItemBatch.GetProductItem(i,0);
                if (tmpItem != null && tmpItem.ItemIsValidForOutput && tmpItem.InputSource.Source is VideoSource)
                {
                    _currentItemBatch.MarkItemUnselectable(i);
                }
            }
        }

        public override bool IsVideoSource(int index)
        {
            bool result = false;
            // Indexes at or beyond the batch count give false instead of reaching the batch.
            if (index < _currentItemBatch.Count)
            {
                IProductItem product = _currentItemBatch.GetProductItem(index, 0);
                if (product != null)
                    result = (product.InputSource.Source is VideoSource);
            }
            return result;
        }

        public override bool IsVideoFrameExtractionSupported(int index)
        {
            bool result = false;
            if (index < _currentItemBatch.Count)
            {
                IProductItem product = _currentItemBatch.GetProductItem(index, 0);
                if (product != null)
                {
                    IVideoSource tsrc = product.InputSource.Source as IVideoSource;
                    if (tsrc != null && tsrc.FrameExtractionSupported)
                        result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the video length as hours, minutes and seconds, e.g. 1 h 5 min 9 s becomes
        /// "01:05:09"; it stays empty when frame extraction is unsupported or anything throws.
        /// </summary>
        public override string VideoTime(int index)
        {
            string videoTime = "";
            try
            {
                if (index < _currentItemBatch.Count)
                {
                    IProductItem product = _currentItemBatch.GetProductItem(index, 0);
                    if (product != null)
                    {
                        // get number of frames in the video source and set total value
                        IVideoSource tsrc = product.InputSource.Source as IVideoSource;
                        if (tsrc != null && tsrc.FrameExtractionSupported)
                        {
                            TimeSpan ts = tsrc.Duration;
                            string s = string.Format("{0:00}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds);
                            videoTime = s;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                f.LogErr("VideoTime - exception : {0}\n{1}", ex.Message, ex.StackTrace);
            }
            return videoTime;
        }
        #endregion


        #region IController4 Members

        public override int NumberOfThumbnails
        {
            get
            {
                // Guards the null batch left by HandlePrevious.
                if (_currentItemBatch == null)
                {
                    return 0;
                }
                return _currentItemBatch.Count;
            }
        }

        /// <summary>
        /// Both the VideoSource type check and the IVideoSource cast must pass before the format is
        /// read; any failure returns an empty string.
        /// </summary>
        protected override string VideoFormat(int index)
        {
            string format = "";
            try
            {
                if (index < _currentItemBatch.Count)
                {
                    IProductItem product = _currentItemBatch.GetProductItem(index, 0);
                    if (product != null && product.InputSource.Source is VideoSource)
                    {
                        IVideoSource tsrc = product.InputSource.Source as IVideoSource;
                        if (tsrc != null)
                        {
                            format = tsrc.Format;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                f.LogErr("There was a problem setting the video format...return an empty string {0}", ex.ToString());
            }
            return format;
        }

        /// <summary>
        /// Mirrors VideoFormat, returning the codec or an empty string.
        /// </summary>
        protected override string VideoCodec(int index)
        {
            string codec = "";
            try
            {
                if (index < _currentItemBatch.Count)
                {
                    IProductItem product = _currentItemBatch.GetProductItem(index, 0);
                    if (product != null && product.InputSource.Source is VideoSource)
                    {
                        IVideoSource tsrc = product.InputSource.Source as IVideoSource;
                        if (tsrc != null)
                        {
                            codec = tsrc.Codec;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                f.LogErr("There was a problem setting the video codec...return an empty string {0}", ex.ToString());
            }
            return codec;
        }

        /// <summary>
        /// Unsupported videos get a message box naming their format and codec; supported ones are
        /// wrapped in a one-picture batch and handed to the extraction screen, whose results
        /// EnteringForm merges on return via "context-itembatch-info".
        /// </summary>
        public override void ExtractVideoThumbnailClicked(int index)
        {
            if (!IsVideoFrameExtractionSupported(index))
            {
                string videoFormat = VideoFormat(index);
                string codec = VideoCodec(index);
                string unsupportedVideoMessage = MediaSupport.Instance.GetTextStringSubst("FormVideoExtraction.UnSupportedVideoFormat", new string[] { videoFormat, codec });

                f.LogWarn("Video format is unsupported: format - " + videoFormat + ", codec - " + codec + " .");

                //Display the dislog to notify the customer
                KioskMessageBox messageBox = new KioskMessageBox();
                messageBox.TextColor = System.Drawing.Color.White;
                messageBox.LabelDatabaseKeys = "Common.OK";
                messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                messageBox.MessageDatabaseKey = unsupportedVideoMessage;
                ((DialogBaseForm)messageBox).BackgroundDatabaseKey = "Dialog.Background.Alert";
                messageBox.ShowDialog();
                return;
            }

            // The main batch is stored first so EnteringForm restores it instead of rebuilding it
            // on return.
            State["itembatch-information"] = _currentItemBatch;
            ItemBatchInformation batchInformation = new ItemBatchInformation(State, _currentItemBatch[index]);
            batchInformation.SelectedIndex = 0;

            State["context-itembatch-info"] = batchInformation;
            State["context-image-index"] = index;

            // stop caching
            this.StopCaching();

            this.Navigate("extractVideo");
        }
        #endregion 



        #region IController3 Members

        public override int MaximumPrintCount
        {
            get
            {
                // One less than the collage product's MaxItems, e.g. a MaxItems of 10 allows 9.
                return _collageProductInstance.MaxItems - 1;
            }
        }

        public override string GetPrintsExceededMessage(int maximum)
        {
            // E.g. 12 total images against a maximum of 9 substitutes "9" and "3" into the text.
            int imagesOver = TotalImages - maximum;
            string[] sArray = new string[] { maximum.ToString(), imagesOver.ToString() };
            return MediaSupport.Instance.GetTextStringSubst("FormCollageSelect.TooManyImages", sArray);
        }

        /// <summary>
        /// Packages one picture with its current quantity and 1-based sequence ID into
        /// "context-batch-info" for the "custom" screen; on return EnteringForm flushes that
        /// picture's thumbnail.
        /// </summary>
        public override void EditThumbnailClicked(int index)
        {
            // save everything off
            ItemBatchInformation thumbnailProduct = new ItemBatchInformation(State, _currentItemBatch[index]);
            thumbnailProduct.SelectedIndex = 0;

            int quantity = GetThumbnailQuantity(index);
            thumbnailProduct.Quantity = quantity;
            thumbnailProduct.SetProductQuantity(0, quantity);
            thumbnailProduct.SequenceId = GetThumbnailID(index);
            
            State["context-batch-info"] = thumbnailProduct;
            State["context-image-index"] = index;

            // stop caching
            this.StopCaching();

            this.Navigate("custom");
        }

        protected override void StopCaching()
        {
            if (ThumbnailCache != null)
            {
                ThumbnailCache.StopCaching();
                // A new delegate for the same method and target removes the matching subscription,
                // so the handler is no longer invoked.
                ThumbnailCache.OnImageReady -= new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);
            }
        }

        /// <summary>
        /// The rotation is applied to the batch item itself, and its cached thumbnail is flushed so
        /// it is redrawn rotated; failures are only logged.
        /// </summary>
        public override void RotateThumbnailClicked(int index)
        {
            try
            {
                // relative rotation of the image by 90 degrees clockwise about the center of the image, don't change it's physical size
                MIKE.RotateItem(_currentItemBatch[index], 90, true);
                
                FlushCacheImage(index);
            }
            catch (Exception ex)
            {
                f.LogErr("Exception when applying rotation to current item, exception = " + ex.ToString());
            }
        }

        public override void RefreshCartTotals()
        {
            _currentItemBatch.PricingHelper.Refresh();
        }

        public override string GetThumbnailFilename(int index)
        {
            string filename = _currentItemBatch.GetItemFilename(index);
            // check to see if should show this filename
            try
            {
                IProductItem tmpItem = _currentItemBatch.GetProductItem(index, 0);
                string imgSource = tmpItem.InputSource.Source.ToString();
                // The filename is blanked when the UI settings hide filenames for this source
                // type; if the check throws, the unfiltered filename is returned.
                if (!this._uiSettingsHelper.ShowFilenameUIForSource(imgSource))
                {
                    filename = "";
                }
            }
            catch (Exception e)
            {
                f.LogWarn("Exception in GetThumbnailFilename, exception = " + e.ToString());
            }
            return filename;

        }

        public override int GetThumbnailQuantity(int index)
        {
            return _currentItemBatch.GetProductQuantity(index);
        }

        public override string GetThumbnailInfo(int index)
        {
            return " ";
        }

        /// <summary>
        /// Thumbnail IDs are 1-based, e.g. index 0 gives "1".
        /// </summary>
        public override string GetThumbnailID(int index)
        {
            return (index + 1).ToString();
        }

        public override void ChangeView1(int index)
        {
            base.ChangeView1(index);
        }

        public override void ChangeView20(int index)
        {
            base.ChangeView20(index);

        }

        public override bool ShowWarningForThumbnail(int index)
        {
            return false;
        }

        public override bool ShowQuickEnlargementButton()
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

        public override bool EnlargementsEnabled
        {
            get
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Looks up a cache keyed by the current thumbnail size in the shared cache table and
        /// creates and stores one on a miss, so each size keeps its own cache; construction errors
        /// are logged and null is returned, which StopCaching tolerates.
        /// </summary>
        protected override ThumbnailCache ThumbnailCache
        {
            get
            {
                // use thumbnail size in lookup so can we support multiple cache configurations
                try
                {
                    Hashtable tc = this.ThumbnailCacheTable;
                    string key = this.ThumbnailSize.ToString();
                    if (tc.Contains(key))
                    {
                        return (ThumbnailCache)tc[key];
                    }

                    ThumbnailCache imgCache = new ThumbnailCache(_currentItemBatch, (uint)this.ThumbnailSize, this._thumbsPerPage, this.CacheFuturePagesCount, this.CachePastPagesCount);

                    // for now, PM does not support higher resolution thumbnails.  
                    // can generate 300X300 renderables that have been resized down.
                    // at 300 DPI, this is a problem.
                    if (this.ThumbnailSize > 250)      // ie TN6, not TN5
                    {
                        imgCache.SourceRes = Velneto.RetailPlatform.Imaging.Common.ImageSize.High;
                    }

                    tc[key] = imgCache;

                    return imgCache;
                }
                catch (Exception ex)
                {
                    f.LogErr("Exception trying to construct thumbnail cache; " + ex.ToString());
                    return null;
                }
            }
        }

        /// <summary>
        /// Handles images produced by the cache: an image whose size cannot be read is dropped, a
        /// null image disables that picture, and only images for the page on screen are passed on.
        /// </summary>
        protected override void ThumbnailCache_OnImageReady(int pageIndex, int imageIndexWithinPage, int imageIndexOverall, System.Drawing.Image img)
        {

            if (img != null)
            {
                try
                {
                    // Reading the size is a probe; if it throws, the event is ignored entirely.
                    System.Drawing.Size s = img.Size;
                }
                catch
                {
                    return;
                }
            }

            if (img == null)
            {
                // disable on failed image generation
                _currentItemBatch.MarkItemUnselectable(imageIndexOverall);
            }

            // Images for other pages are cached but not raised, though a null image has already
            // marked its picture unselectable above.
            if (pageIndex != _currentPage)
                return;

            RaiseThumbnailReady(imageIndexOverall, img);
        }

        public virtual bool ExceededNumPages
        {
            get
            {
                return false;
            }
        }

        public virtual string PagesExceededMessage
        {
            get
            {
                return "";
            }
        }

        public bool AllowAdditionalPages
        {
            get
            {
                return false;
            }
            set
            {
                /* doesn't need to do anything, only kept for backward compatibility */
            }
        }

        public bool ShowBelowStandardNumPages
        {
            get
            {
                return false;
            }
        }

        public string BelowStandardPagesMessageKey
        {
            get
            {
                return "";
            }
        }

        public bool AddFromDifferentMedia
        {
            get 
            { 
                return _addFromDifferentMedia; 
            }
            set 
            {
                _addFromDifferentMedia = value; 
            }
        }

        /// <summary>
        /// Counts selectable pictures whose quantity is exactly 1, so a picture with quantity 2 is
        /// not counted.
        /// </summary>
        public int NumberOfSelectedThumbnails
        {
            get
            {
                int count = 0;
                for (int i = 0; i < _currentItemBatch.Count; i++)
                {
                    if (_currentItemBatch.IsItemSelectable(i) &&
                         _currentItemBatch.GetProductQuantity(i) == 1)
                    {
                        count++;
                    }
                }
                return count;
            }
        }
	}
}
