/*
 * Runs the DVD thumbnail selection view. On entry it reuses or creates a DVD product through the
 * task's "mike" business object, then restores or builds the item batch kept in State, merging
 * items that come back from the edit and video-extraction screens. Each quantity change goes
 * through SetThumbnailQuantity, which asks the DVD product whether the item fits and either adds
 * it or reverts the quantity to zero and fires a message; SelectAll and DeselectAll are loops over
 * it. On Next, HandleAction stops caching and copies selected image items into movie and slideshow
 * inputs before base handling. The screens share State keys "itembatch-information",
 * "context-batch-info", "context-itembatch-info" and "context-image-index".
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;

using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ProductSupport;

namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// A concrete controller for the Select Files view.  Will control flow based on actions
	/// taken by the user when in this view.
	/// </summary>
    [CLSCompliant(false)]
	public class FormDVDSelectTN6Controller : FormBatchSelectTN6Controller, FormBatchSelectTN6.IController8
	{
        /// <summary>
        /// State keys whose string values are parsed with bool.Parse by IncludeMovie and
        /// IncludeSlideshow; a missing key counts as false.
        /// </summary>
        protected const string IncludeMovieKey = "IncludeMovie";
        protected const string IncludeSlideshowKey = "IncludeSlideshow";
        /// <summary>
        /// Thumbnails shown by this view, stored in State["itembatch-information"] so it survives
        /// navigation to the edit and extraction screens; HandlePrevious sets it to null.
        /// </summary>
        protected ItemBatchInformation _currentItemBatch;
        /// <summary>
        /// Product that selected items are added to and removed from; set in EnteringForm, either
        /// the first existing product or a newly created one.
        /// </summary>
        protected IDVDProductInstance _DVDProductInstance;
        protected MIKEObjects.MIKE _mike;
		protected string _defaultProductID;
        protected IDVDHelper _dvdHelper;
        /// <summary>
        /// Set by AbortSelectAll or by SetThumbnailQuantity on MaxDVDsExceeded; SelectAll clears it
        /// at its start and end and stops its loop when it is set.
        /// </summary>
        private bool _abortSelectAll = false;

        /// <summary>
        /// Null means the State value has not been read yet; after the first read the cached value
        /// is used for the rest of this controller's life.
        /// </summary>
        private bool? _includeMovie = null;
        private bool? _includeSlideshow = null;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="navigator"></param>
		public FormDVDSelectTN6Controller(Navigator navigator) : base(navigator)
		{
			// Both lookups use "as", so each field stays null when the stored object is of another
			// type.
			ISession taskSession = SessionManager.Instance.GetTaskSession(State.TaskId);
			_mike = taskSession.GetBusinessObject("mike") as MIKEObjects.MIKE;
            _dvdHelper = State["dvd-helper"] as IDVDHelper;
        }

        /// <summary>
        /// Called when this form is about to be shown.  Gives a controller the
        /// opportunity to 'fix up' its state, update the UI, or initiate some
        /// action needed before the form is shown.
        /// </summary>
        public override void EnteringForm()
		{
            // Reusing the first existing product for this product ID and application name means
            // coming back to the form keeps the same DVD product instead of registering a second
            // one.
            _defaultProductID = State["default-product"].ToString();
            IProductInstance[] products = _mike.GetProducts(_defaultProductID, State["application-name"].ToString());
			if (products.Length > 0)
			{
                _DVDProductInstance = products[0] as IDVDProductInstance;
			}
			else
			{
                _DVDProductInstance = CreateDVDProduct();
			}

            // Movie and slideshow support are optional capabilities: each cast yields null when
            // the product lacks it, and the steps that use it below are skipped.
            IProductInstance pi = _DVDProductInstance as IProductInstance;
            ICustomMovieSupport movieDVD = _DVDProductInstance as ICustomMovieSupport;
            ISlideshowSupport slideshowDVD = _DVDProductInstance as ISlideshowSupport;
            if (movieDVD != null)
            {
                // Movie inputs are capped at the same limit the base class uses for prints.
                movieDVD.MaxInputsAllowedInMovie = MaximumPrintCount;
            }

            // First entry: no batch is stored yet, so one is built from State and stored, and any
            // stale context index is dropped.
            if (!State.Contains("itembatch-information"))
            {
                _currentItemBatch = new ItemBatchInformation(State);
                f.LogInfo("ItemBatchInformation contains " + _currentItemBatch.Count + " items.");
                State["itembatch-information"] = _currentItemBatch;
                State.Remove("context-image-index");
            }
            else
            {
                // Returning entry: the stored batch is reused, then any results from the edit or
                // extraction screens are merged in.
                _currentItemBatch = State["itembatch-information"] as ItemBatchInformation;
                // Back from the custom edit screen: EditThumbnailClicked stored a one-item batch
                // here; its item is located in the current batch and the cached thumbnail at that
                // position is flushed so the edited image renders again.
                if (State["context-batch-info"] != null)
                {
                    ItemBatchInformation oldStateBatch = State["context-batch-info"] as ItemBatchInformation;
                    if (oldStateBatch != null)
                    {
                        IProductItem item = oldStateBatch.GetProductItem(0, 0);
                        int index = _currentItemBatch.FindItemIndex(item);
                        if (index != -1)
                        {
                            ThumbnailCache.FlushImage(index);
                        }
                    }
                    State.Remove("context-batch-info");
                }

                // Back from video extraction: the index saved by ExtractVideoThumbnailClicked is
                // cast to int, so that key must hold an int. Items already in the batch only get
                // their thumbnails flushed; the rest are inserted together at that index.
                if (State["context-itembatch-info"] != null)
                {
                    int insertionIndex = (int)State["context-image-index"];
                    ItemBatchInformation newStateBatch = State["context-itembatch-info"] as ItemBatchInformation;
                    List<IProductItem> newItems = new List<IProductItem>();
                    for (int i = 0; i < newStateBatch.NumberOfProducts; ++i)
                    {
                        IProductItem newItem = newStateBatch[i];
                        int curitem = _currentItemBatch.FindItemIndex(newItem);
                        if (curitem != -1)
                        {
                            ThumbnailCache.FlushImage(curitem);
                            continue;
                        }
                        newItems.Add(newItem);
                    }
                    _currentItemBatch.InsertNewProductItems(newItems, insertionIndex);
                    // Final positions of the inserted items are looked up again and sorted
                    // ascending, so cache slots are added from the lowest position upward; for
                    // example items landing at 5 and 3 give InsertCacheImage(3), then
                    // InsertCacheImage(5).
                    ArrayList addedIndices = new ArrayList(newItems.Count);
                    for (int i = 0; i < newItems.Count; ++i)
                    {
                        addedIndices.Add(_currentItemBatch.FindItemIndex(newItems[i]));
                    }
                    addedIndices.Sort();
                    for (int j = 0; j < addedIndices.Count; ++j)
                    {
                        InsertCacheImage((int)addedIndices[j]);
                    }

                    // The item that was selected in the extraction batch is found again; if any
                    // items were added the index is bumped by one, so an item found at 4 with two
                    // frames added gives a context index of 5.
                    IProductItem oldSelectedItem = newStateBatch[newStateBatch.SelectedIndex];
                    insertionIndex = _currentItemBatch.FindItemIndex(oldSelectedItem);
                    //	if new items were added, increment our index so it points at the edited image
                    if (addedIndices.Count > 0)
                    {
                        insertionIndex++;
                    }
                    State["context-image-index"] = insertionIndex;

                    State.Remove("context-itembatch-info");
                }
            }

			// init from existing selections
            IProductItem[] prodItems = pi.GetProductItems();
            // Brings the DVD product in line with the batch: each item with quantity above zero is
            // added when no product item has the same Identifier, then removed from movie and
            // slideshow inputs, which PopulateDVDProductInstance rebuilds on Next.
            for (int i = 0; i < _currentItemBatch.Count; i++)
            {
                int qty = GetThumbnailQuantity(i);
                if (qty > 0)
                {
                    bool item_found = false;
                    // Linear scan of the product's items for each selected thumbnail.
                    for (int j = 0; j < prodItems.Length; j++)
                    {
                        if (_currentItemBatch[i].Identifier == prodItems[j].Identifier)
                        {
                            item_found = true;
                            break;
                        }
                    }

                    if (!item_found)
                    {
                        pi.AddProductItem(_currentItemBatch[i]);
                    }

                    // Removal is only tried when the product reports existing inputs, and any
                    // exception from it is swallowed so one item cannot stop the rest of the loop.
                    if (movieDVD != null && movieDVD.CurrentNumberOfMovieInputs > 0)
                    {
                        try
                        {
                            movieDVD.RemoveMovieInput(_currentItemBatch[i]);
                        }
                        catch
                        {
                        }
                    }
                    if (slideshowDVD != null && slideshowDVD.CurrentNumberOfSlideshowInputs > 0)
                    {
                        try
                        {
                            slideshowDVD.RemoveSlideshowInput(_currentItemBatch[i]);
                        }
                        catch
                        {
                        }
                    }
                }
            }

            // Mark video source products as unselectable if they are not supported in this form
            if (!IsVideoSelectable)
            {
                // Runs on every entry, after the batch may have been rebuilt or had items
                // inserted.
                MarkVideoSourceProductsUnSelectable();
            }

			_showResolutionWarning = false;
		}

		/// <summary>
		/// Called to determine whether to show a warning for given thumbnail index.
		/// </summary>
		/// <param name="index">index of the thumbnail in the thumbnail collection</param>
		/// <returns><b>false</b> Always</returns>
		public override bool ShowWarningForThumbnail(int index)
		{
			return false;
		}

		/// <summary>
		/// Implementation of FormPrintSelectTN6.IController2. 
		/// </summary>
		/// <returns><b>false</b> Always</returns>
		public override bool ShowQuickEnlargementButton() { return false; }

		/// <summary>
		/// Implementation of FormPrintSelectTN6.IController2. 
		/// </summary>
		public override int FavoriteEnlargementCount { get { return 0; } }

		/// <summary>
		/// Implementation of FormPrintSelectTN6.IController2. 
		/// </summary>
		public override bool EnlargementsEnabled { get { return false; } }

        /// <summary>
        /// Picks the first destination available for the default product and media type, or null
        /// when none is returned. The bypass flag is passed only when State["Destination"] equals
        /// "BehindTheCounterThermal"; a failed cast of that value is caught and leaves the flag
        /// false. The product gets quantity 1 and is registered with the "mike" object before being
        /// returned.
        /// </summary>
        private IDVDProductInstance CreateDVDProduct()
		{
			string destination = null;
			string[] dest = null;
            string mediaType = State["media-type"].ToString();
            bool bypassThermalDest = false;
            string fromWhatScreen;
            try
            {
                fromWhatScreen = (string)State["Destination"];
                if (fromWhatScreen != null && fromWhatScreen.Equals("BehindTheCounterThermal"))
                {
                    bypassThermalDest = true;
                }
            }
            catch { }

            ProductSupportMgr.Mgr.GetProductDestinationsAvailable(_defaultProductID, mediaType, bypassThermalDest, out dest);
			if (dest != null && dest.Length > 0)
			{
				destination = dest[0];
			}

            IProductInstance pi = _mike.CreateProduct(_defaultProductID,
                destination,
                mediaType,
                State["application-name"].ToString());
			pi.Quantity = 1;
			_mike.AddProduct(pi);
            return pi as IDVDProductInstance; ;
        }

		/// <summary>
		/// Implementation of FormPrintSelectTN6.IController2.
		/// Directs MIKE to open the DXCrop form for the given thumbnail.
		/// </summary>
		/// <param name="index">index of the selected thumbnail</param>
		public override void EditThumbnailClicked(int index)
		{
            // Wraps the item in a one-item batch carrying its quantity and its index as
            // SequenceId, stores it as "context-batch-info" for EnteringForm to use on return,
            // stops caching and navigates to "custom". Any exception is logged and not rethrown.
            try
            {
                if (_currentItemBatch[index].ItemDataSupplier == null)
                {
                    _currentItemBatch[index].CreateProductEdits();
                }
                ItemBatchInformation batchInfo = new ItemBatchInformation(State, _currentItemBatch[index]);
                batchInfo.SelectedIndex = 0;
                batchInfo.Quantity = GetThumbnailQuantity(index);
                batchInfo.SequenceId = index.ToString();

                State["context-batch-info"] = batchInfo;
                State["context-image-index"] = index;
                StopCaching();
                Navigate("custom");
            }
            catch (Exception ex)
            {
                f.LogErr("EditThumbnailClicked: exception: {0}", ex.ToString());
            }
            // Setting 0 then 1 gets past SetThumbnailQuantity's same-value early return, so the
            // item is removed from the product and then checked and added again; the quantity ends
            // at 1 whatever it was before.
            SetThumbnailQuantity(index, 0);
            SetThumbnailQuantity(index, 1);
        }

        /// <summary>
        /// RotateThumbnailClicked
        /// </summary>
        /// <param name="index"></param>
        public override void RotateThumbnailClicked(int index)
        {
            try
            {
                // Edits are created before the 90-degree rotation is applied, and the cached
                // thumbnail is flushed so the rotated image renders.
                _currentItemBatch[index].CreateProductEdits();
                MIKEObjects.MIKE.RotateItem(_currentItemBatch[index], 90, true);
                FlushCacheImage(index);
            }
            catch (Exception e)
            {
                f.LogErr("Exception when applying rotation to current item, exception = " + e.ToString());
            }
            // Give all thumbnails a chance once again to render
            SetThumbnailQuantity(index, 0);
            SetThumbnailQuantity(index, 1);
        }

        /// <summary>
        /// RefreshCartTotals
        /// </summary>
        public override void RefreshCartTotals()
        {
            _currentItemBatch.PricingHelper.Refresh();
        }

        /// <summary>
        /// Gets the filename for the thumbnail.
        /// </summary>
        /// <param name="index">index of the thumbnail to return the filename of</param>
        /// <returns>filename of thumbnail at <i>index</i></returns>
        public override string GetThumbnailFilename(int index)
        {
            // Starts from the batch filename and blanks it when the UI settings hide filenames for
            // the item's source; if that check throws, the warning is logged and the unblanked
            // name is returned.
            string fb = _currentItemBatch.GetItemFilename(index);
            try
            {
                IProductItem item = _currentItemBatch.GetProductItem(index, 0);
                String identifier = item.InputSource.Source.ToString();                
                if(!_uiSettingsHelper.ShowFilenameUIForSource(identifier))
				{
					fb = "";
				}
            }
            catch (Exception ex)
            {
                f.LogWarn("Exception in GetThumbnailFilename, exception = " + ex.ToString());
            }
            return fb;
        }

        /// <summary>
        /// Gets the current quantity for the thumbnail.
        /// </summary>
        /// <param name="index">index of the thumbnail to get the quantity for</param>
        /// <returns>the quantity for the thumbnail at <i>index</i></returns>
        public override int GetThumbnailQuantity(int index)
        {
            return _currentItemBatch.GetProductQuantity(index);
        }

        /// <summary>
        /// Sets the thumbnail quantity to qty, updates the price and populates the itembatch information
        /// </summary>
        /// <param name="index">index of the thumbnail to set</param>
        /// <param name="quantity">quantity to set this thumbnail to.</param>
        public override void SetThumbnailQuantity(int index, int quantity)
        {
            // An unchanged quantity returns at once, with no upsell notice and no add or remove on
            // the product.
            int oldValue = _currentItemBatch.GetProductQuantity(index);
            if (oldValue == quantity)
            {
                return;
            }

            _currentItemBatch.SetProductQuantity(index, quantity);
            ActiveUpsellHelper.Instance.quantityChanged(index, quantity);

            IProductItem aProductItem = _currentItemBatch[index];

            if (quantity >= 1)
            {
                // Quantity 1 or more asks the product whether the item fits; on success it is
                // added and progress is fired as index over count, so index 5 of 20 reports 25 and
                // the last of 20 reports 95.
                CanItemBeAddedToDVDResult resultCode = _DVDProductInstance.CanItemBeAdded(aProductItem);

                if (resultCode == CanItemBeAddedToDVDResult.Success) 
                {
                    ((IProductInstance)_DVDProductInstance).AddProductItem(aProductItem);
                    int percentDone = (int)(((double)index / (double)_currentItemBatch.Count * 100.0));
                    FireSelectAllProgress(percentDone);
                }
                else
                {
                    // On refusal the quantity goes back to 0 and the upsell helper is told,
                    // keeping batch and product in step. TooLarge names the file; MaxDVDsExceeded
                    // reports the span limit, 1 unless the helper is a SetupArchiveDVD, sets a
                    // State flag and sets the abort flag so SelectAll stops. Other codes fire an
                    // empty message.
                    _currentItemBatch.SetProductQuantity(index, 0);
                    ActiveUpsellHelper.Instance.quantityChanged(index, 0);

                    string message = "";
                    if (resultCode == CanItemBeAddedToDVDResult.TooLarge) 
                    {
                        string fn = aProductItem.InputSource.Source.OriginalFileName;
                        message = MediaSupport.Instance.GetTextStringSubst("FormDVDSelectFiles.FileTooBig", new string[] { fn });
                    }
                    else 
                    {
                        if (resultCode == CanItemBeAddedToDVDResult.MaxDVDsExceeded)
                        {
                            int max = 1;
                            SetupArchiveDVD archiveHelper = State["dvd-helper"] as SetupArchiveDVD;
                            if (archiveHelper != null)
                            {
                                max = archiveHelper.MaxDVDsToSpan;
                            }
                            message = MediaSupport.Instance.GetTextStringSubst("FormDVDSelectFiles.MaxDVDsExceeded", new string[] { max.ToString() });
                            State["FormAddPicturesFromAnotherMedia.Bypass"] = "true";
                            _abortSelectAll = true;
                        }
                    }

                    FireSelectionResult(message);
                }
            }
            else
            {
                ((IProductInstance)_DVDProductInstance).RemoveProductItem(aProductItem);
            }
        }

        public override string GetThumbnailInfo(int index)
        {
            // The same single space is returned for every thumbnail.
            return " ";
        }

        /// <summary>
        /// required by IController2
        /// </summary>
        /// <param name="index">index of the product item to retrieve the ID for.</param>
        /// <returns>index+1</returns>
        public override string GetThumbnailID(int index)
        {
            // One-based label: index 0 gives "1".
            return (index + 1).ToString();
        }

        /// <summary>
        /// Sets the quantity for all thumbnails to 1, used by IController3
        /// </summary>
        public override void SelectAll()
        {
            // Only selectable items are set. An exception is rethrown unless the abort flag was
            // set, and the loop breaks as soon as the flag is set, for example after a
            // MaxDVDsExceeded refusal.
            _abortSelectAll = false;
            for (int i = 0; i < _currentItemBatch.Count; ++i)
            {
                try 
                {
                    if (_currentItemBatch.IsItemSelectable(i))
                    {
                        SetThumbnailQuantity(i, 1);
                    }
                }
                catch (Exception ex)
                {
                    if (!_abortSelectAll)
                    {
                        throw ex;
                    }
                }
                if (_abortSelectAll)
                {
                    break;
                }
            }
            _abortSelectAll = false;
        }

        /// <summary>
        /// AbortSelectAll
        /// </summary>
        public void AbortSelectAll()
        {
            // Takes effect at the next flag check inside the SelectAll loop.
            _abortSelectAll = true;
        }


		/// <summary>
		/// Tells whether this form controller needs to periodically report progress when
        /// the SelectAll method is called.  Since the SelectAll functionality for DVD
        /// selection is time-consuming (due to video frame grabbing work), we want to
        /// periodically tell one of the buttons on our form to update its text so the 
        /// user can see that something is happening.
		/// </summary>
		public override bool NeedsSelectAllProgress
		{
			get
			{
				return true;
			}
		}

        /// <summary>
        /// Sets the quantity for all thumbnails to 0, used by IController3
        /// </summary>
        public override void DeselectAll()
        {
            // Covers every item, selectable or not; items already at 0 hit the early return, the
            // rest are removed from the product.
            for (int i = 0; i < _currentItemBatch.Count; ++i)
            {
                SetThumbnailQuantity(i, 0);
            }
        }

        ///<summary>
        /// Sets the state["context-image-index"] to index and then proceeds with the action as
        /// configured in config.xml.
        ///</summary>
        ///<param name="index">index of the thumbnail to handle</param>
        public override void HandleAction(int index)
        {
            // The index is stored before delegating so the configured action can find the chosen
            // thumbnail.
            State["context-image-index"] = index;
            HandleAction();
        }

        public override void HandlePrevious()
        {
            // Removing the stored batch makes the next EnteringForm build a fresh one rather than
            // reuse this one.
            State.Remove("itembatch-information");
            this._currentItemBatch = null;
            base.HandlePrevious();
        }

        /// <summary>
        /// Called after user presses the Next button.  This function can set up some
        /// historical state variables, stop the zoom controller cache threads, and then
        /// proceeds with the action as configured.
        /// </summary>
        public override void HandleAction()
        {
            // Caching stops and the product inputs are filled before base handling moves on to the
            // next screen.
            this.StopCaching();
            PopulateDVDProductInstance();
            base.HandleAction();
        }

        /// <summary>
        /// Enables movie and slideshow per the State flags and fills their inputs from selected
        /// image items. When a movie is included and supported, _dvdHelper is cast to
        /// SetupPictureDVD, so it must be one for the subsampling sizes to be read.
        /// </summary>
        private void PopulateDVDProductInstance()
        {
            // Reset on each population attempt

            ICustomMovieSupport DVD = null;
            ISlideshowSupport slideDVD = null;
            IProductInstance pi = _DVDProductInstance as IProductInstance;
            // Limits of 0 or below mean no limit in the loop below.
            int maxPictures = 0;
            int maxVideos = 0;
            int pictsAdded = 0;
            int vidsAdded = 0;

            // Options

            if (IncludeMovie)
            {
                DVD = _DVDProductInstance as ICustomMovieSupport;
                if (DVD != null)
                {
                    DVD.IncludeMovieOnDVD = true;
                    DVD.LongestDimensionForSubsampledImageInPixels = ((SetupPictureDVD)_dvdHelper).LongDimensionInPixels;
                    DVD.MinLongestDimensionForSubsampledImageInPixels = ((SetupPictureDVD)_dvdHelper).MinLongDimensionInPixels;
                }
                maxVideos = _dvdHelper.MaxPictures;
            }

            if (IncludeSlideshow)
            {
                slideDVD = _DVDProductInstance as ISlideshowSupport;
                if (slideDVD != null)
                {
                    slideDVD.IncludeSlideshowOnDVD = true;
                    slideDVD.MaxInputsAllowedInSlideshow = _dvdHelper.MaxPicturesSlide;
                    object fm = DVDFormat.NTSC;
                    // The format is PAL when the helper's format equals "PAL" ignoring case,
                    // otherwise NTSC; the aspect ratio is always Standard.
                    if (_dvdHelper.DVDFormat.ToUpper() == "PAL")
                    {
                        fm = DVDFormat.PAL;
                    }
                    pi.SetAttribute("format", fm);
                    pi.SetAttribute("aspectRatio", DVDAspectRatio.Standard);
                }

                maxPictures = _dvdHelper.MaxPicturesSlide;
            }

            // Pictures/Videos

            for (int i = 0; i < _currentItemBatch.Count; ++i)
            {
                // Only selected items from an image source become inputs, in batch order; with
                // maxPictures 3 and five selected images, the first three go into the slideshow
                // and the last two are skipped.
                if (GetThumbnailQuantity(i) > 0)
                {
                    if ((IncludeMovie) && (DVD != null))
                    {
                        if ((vidsAdded < maxVideos) || (0 >= maxVideos))
                        {
                            if (IsImageSource(i))
                            {
                                DVD.AddMovieInput(_currentItemBatch[i]);
                                vidsAdded++;
                            }
                        }
                    }
                    if ((IncludeSlideshow) && (slideDVD != null))
                    {
                        if ((pictsAdded < maxPictures) || (0 >= maxPictures))
                        {
                            if (IsImageSource(i))
                            {
                                slideDVD.AddSlideshowInput(_currentItemBatch[i]);
                                pictsAdded++;
                            }
                        }
                    }
                }
            }

            // Make sure archive DVD's are called.

            if (_DVDProductInstance is ArchiveDVDProductInstance)
            {
                // Archive DVD products also get PrepareForOrderCreation before the order moves on.
                pi.PrepareForOrderCreation();
            }
        }

		/// <summary>
		/// Implementation of FormPrintSelectTN6.IController3.
		/// </summary>
		/// <returns><b>true</b> This form should show the order total</returns>
		public override bool ShowOrderTotal { get { return true; } }

		/// <summary>
		/// Implementation of FormBatchSelectTN6.IController3.
		/// </summary>
		public override string OrderTotal
		{
			get
			{
                // The total comes from the batch's pricing helper and is formatted for display.
                decimal amt = _currentItemBatch.PricingHelper.Total;
				return PricingHelper.FormatAmount(amt);
			}
		}

		/// <summary>
		/// Implementation of FormPrintSelectTN6.IController3.
		/// </summary>
		/// <returns><b>true</b> if a maximum print count is set</returns>
		public override bool ShowMaxSelectable { get { return MaximumPrintCount > 0; } }

		/// <summary>
		/// Implementation of FormPrintSelectTN6.IController3.
		/// </summary>
		/// <returns>the total number of selected images</returns>
		public override int TotalImages
        {
			get
			{
                // Counts thumbnails with quantity above zero, plus the product's movie inputs when
                // it supports movies, else its slideshow inputs; four selected and four movie
                // inputs give 8.
                int slideInputsFromPkg = 0;
                ICustomMovieSupport movieSupport = _DVDProductInstance as ICustomMovieSupport;
                ISlideshowSupport slideshowSupport;
                if (movieSupport != null)
                {
                    slideInputsFromPkg = movieSupport.CurrentNumberOfMovieInputs;
                }
                else 
                {
                    slideshowSupport = _DVDProductInstance as ISlideshowSupport;
                    if (slideshowSupport != null)
                    {
                        slideInputsFromPkg = slideshowSupport.CurrentNumberOfSlideshowInputs;
                    }
                    else
                    {
                        slideInputsFromPkg = 0;
                    }
                }
                int count = 0;
                for (int i = 0; i < _currentItemBatch.Count; ++i)
                {
                    if (GetThumbnailQuantity(i) > 0)
                    {
                        count++;
                    }
                }
                return count + slideInputsFromPkg;
			}
		}

		/// <summary>
		/// Implementation of FormPrintSelectTN6.IController3.
		/// </summary>
		/// <returns>the total number of prints on order</returns>
		public override int PrintsOrdered
		{
			get
			{
				// For DVDs the prints count is the same as TotalImages.
				return TotalImages;
			}
		}

		/// <summary>
		/// Implementation of FormPrintSelectTN6.IController3.
		/// </summary>
		/// <returns>the total number of wide prints on order</returns>
		public override int WidePrintsOrdered
		{
			get
			{
                return 0;
            }
		}

        /// <summary>
        /// Gets the number of thumbnails in the current collection
        /// </summary>
        public override int NumberOfThumbnails
        {
            // Null-safe because HandlePrevious clears the batch.
            get { return _currentItemBatch == null ? 0 : _currentItemBatch.Count; }
        }

        protected override ThumbnailCache ThumbnailCache
        {
            get
            {
                // One cache per thumbnail size, kept in the shared table under the size as a
                // string. A new cache renders from the current batch, and sizes above 250 set its
                // source resolution to LESS_THAN_4K; later calls for that size return the stored
                // cache.
                Hashtable cache = ThumbnailCacheTable;
                String key = ThumbnailSize.ToString();
                if (cache.Contains(key))
                {
                    return (ThumbnailCache)cache[key];
                }
                ThumbnailCache thm = new ThumbnailCache((ThumbnailCache.ISupplyRenderables)_currentItemBatch, (uint)ThumbnailSize, _thumbsPerPage, this.CacheFuturePagesCount, this.CachePastPagesCount, 0, -1);
                if (ThumbnailSize > 250)
                {
                    thm.SourceRes = Velneto.RetailPlatform.Imaging.Common.ImageSize.LESS_THAN_4K;
                }

                cache[key] = thm;
                return thm;
            }
        }

        protected override void ThumbnailCache_OnImageReady(int pageIndex, int imageIndexWithinPage, int imageIndexOverall, Image img)
        {
            if (img != null)
            {
                // If reading the image's Size throws, the callback is dropped: no item is marked
                // and no event is raised.
                try
                {
                    Size imageSize = img.Size;
                }
                catch
                {
                    return;
                }
            }
            if (img == null)
            {
                // A null image marks the item unselectable; FlushFailedThumbnails later flushes
                // such items.
                _currentItemBatch.MarkItemUnselectable(imageIndexOverall);
            }
            // Only images on the page being shown are passed to the view.
            if (pageIndex == _currentPage)
            {
                RaiseThumbnailReady(imageIndexOverall, img);
            }
        }

        public override bool MinimumProductQuantitiesOrdered(out string failedDestination)
        {
            // DVD selection has no minimum quantities, so the check always passes with a null
            // destination.
            failedDestination = null;
            return true;
        }

        public override int NumberOfSelectableThumbnails
        {
            get
            {
                return _currentItemBatch.NumberOfSelectableProducts;
            }
        }

        /// <summary>
        /// Mark Product Items of Video source unselectable
        /// </summary>
        protected override void MarkVideoSourceProductsUnSelectable()
        {
            // Only items valid for output whose source is a VideoSource are marked.
            for (int index = 0; index < _currentItemBatch.Count; index++)
            {
                IProductItem item = _currentItemBatch.GetProductItem(index, 0);                
                if ((item != null) &&
                     item.ItemIsValidForOutput &&
                     (item.InputSource.Source is VideoSource))
                {
                    _currentItemBatch.MarkItemUnselectable(index);
                }
            }
        }

        public override bool EditableSource(int index)
        {
            // Defaults to editable, including for an index past the end or an item not valid for
            // output; audio and generic files are never editable, and video only when frame
            // extraction is supported.
            bool editable = true;
            if (index < _currentItemBatch.Count)
            {
                IProductItem prod = _currentItemBatch.GetProductItem(index, 0);
                if (prod != null && prod.ItemIsValidForOutput)
                {
                    if (prod.InputSource.Source is AudioSource ||
                        prod.InputSource.Source is GenericFileSource)
                    {
                        editable = false;
                    }
                    else if (prod.InputSource.Source is VideoSource &&
                             !IsVideoFrameExtractionSupported(index))
                    {
                        editable = false;
                    }
                }
            }
            return editable;
        }

        public override bool IsVideoSource(int index)
        {
            bool isVideo = false;
            if (index < _currentItemBatch.Count)
            {
                IProductItem prod = _currentItemBatch.GetProductItem(index, 0);
                if (prod != null)
                {
                    isVideo = prod.InputSource.Source is VideoSource;
                }
            }
            return isVideo;
        }

        public virtual bool IsImageSource(int index)
        {
            bool isImage = false;
            // Items at an index past the end count as non-image; PopulateDVDProductInstance uses
            // this to keep non-image items out of movie and slideshow inputs.
            if (index < _currentItemBatch.Count)
            {
                IProductItem prod = _currentItemBatch.GetProductItem(index, 0);
                if (prod != null)
                {
                    isImage = prod.InputSource.Source is ImageSource;
                }
            }
            return isImage;
        }

        public override bool IsVideoFrameExtractionSupported(int index)
        {
            // True only for a source that is an IVideoSource reporting FrameExtractionSupported.
            bool supported = false;
            if (index < _currentItemBatch.Count)
            {
                IProductItem prod = _currentItemBatch.GetProductItem(index, 0);
                if (prod != null)
                {
                    IVideoSource src = prod.InputSource.Source as IVideoSource;
                    if (src != null && src.FrameExtractionSupported)
                    {
                        supported = true;
                    }
                }
            }
            return supported;
        }

        protected override string VideoFormat(int index)
        {
            // Returns an empty string for non-video items, an index past the end, or any
            // exception, which is logged.
            string fmt = "";
            try
            {
                if (index < _currentItemBatch.Count)
                {
                    IProductItem prod = _currentItemBatch.GetProductItem(index, 0);
                    if (prod != null && 
                        prod.InputSource.Source is VideoSource)
                    {
                        IVideoSource src = prod.InputSource.Source as IVideoSource;
                        if (src != null)
                        {
                            fmt = src.Format;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                f.LogErr("There was a problem setting the video format...return an empty string {0}", ex.ToString());
            }
            return fmt;
        }

        protected override string VideoCodec(int index)
        {
            // Same rules as VideoFormat, returning the codec instead.
            string codec = "";
            try
            {
                if (index < _currentItemBatch.Count)
                {
                    IProductItem prod = _currentItemBatch.GetProductItem(index, 0);
                    if (prod != null && 
                        prod.InputSource.Source is VideoSource)
                    {
                        IVideoSource src = prod.InputSource.Source as IVideoSource;
                        if (src != null)
                        {
                            codec = src.Codec;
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

        public override string VideoTime(int index)
        {
            // Only video with frame extraction gets a time, written as hours, minutes and seconds
            // from the TimeSpan parts, so 1 h 5 min 9 s gives "01:05:09"; other items and
            // exceptions give an empty string.
            string strTime = "";
            try
            {
                if (index < _currentItemBatch.Count)
                {
                    IProductItem prod = _currentItemBatch.GetProductItem(index, 0);
                    if (prod != null)
                    {
                        IVideoSource src = prod.InputSource.Source as IVideoSource;
                        if (src != null && src.FrameExtractionSupported)
                        {
                            TimeSpan dur = src.Duration;
                            string gettime = string.Format("{0:00}:{1:00}:{2:00}", dur.Hours, dur.Minutes, dur.Seconds);
                            strTime = gettime;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                f.LogErr("VideoTime - exception : {0}\n{1}", ex.Message, ex.StackTrace);
            }
            return strTime;
        }

        public override void ExtractVideoThumbnailClicked(int index)
        {
            // Unsupported video gets a modal message naming its format and codec, and no
            // navigation happens.
            if (!IsVideoFrameExtractionSupported(index))
            {
                string format = VideoFormat(index);
                string codec = VideoCodec(index);
                string msg = MediaSupport.Instance.GetTextStringSubst("FormVideoExtraction.UnSupportedVideoFormat", new string[] { format, codec });
                f.LogWarn("Video format is unsupported: format - " + format + ", codec - " + codec + " .");
                KioskMessageBox msgbox = new KioskMessageBox();
                msgbox.TextColor = Color.White;
                msgbox.LabelDatabaseKeys = "Common.OK";
                msgbox.ButtonDatabaseKeys = "Dialog.Button.OK";
                msgbox.MessageDatabaseKey = msg;
                ((DialogBaseForm)msgbox).BackgroundDatabaseKey = "Dialog.Background.Alert";
                msgbox.ShowDialog();        
                return;
            }

            // save selected item batch in the state
            State["itembatch-information"] = _currentItemBatch;

            // The one-item batch stored as "context-itembatch-info" is what EnteringForm merges
            // back in, at the index stored beside it, on return.
            ItemBatchInformation batchInfo = new ItemBatchInformation(State, _currentItemBatch[index]);
            batchInfo.SelectedIndex = 0;
                        
            State["context-itembatch-info"] = batchInfo;
            State["context-image-index"] = index;
            StopCaching();
            Navigate("extractVideo");
        }

        protected bool IncludeMovie
        {
            get
            {
                if (!_includeMovie.HasValue)
                {
                    // A missing key gives false; a present value must be a string that bool.Parse
                    // accepts, or the getter throws.
                    _includeMovie = State.Contains(IncludeMovieKey) && bool.Parse((string)State[IncludeMovieKey]);
                }
                return _includeMovie.Value;
            }
        }

        protected bool IncludeSlideshow
        {
            get
            {
                if (!_includeSlideshow.HasValue)
                {
                    // Same rule as IncludeMovie, for the slideshow key.
                    _includeSlideshow = State.Contains(IncludeSlideshowKey) && bool.Parse((string)State[IncludeSlideshowKey]);
                }
                return _includeSlideshow.Value;
            }
        }

        public override void FlushFailedThumbnails()
        {
            // Caching stops first, then every unselectable item has its cached thumbnail flushed;
            // a null batch skips the loop.
            StopCaching();
            for (int i = 0; _currentItemBatch != null && i < _currentItemBatch.Count; ++i)
            {
                if (!_currentItemBatch.IsItemSelectable(i))
                {
                    FlushCacheImage(i);
                }
            }
        }

      }
}
