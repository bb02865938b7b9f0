using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;

using Velneto.PM.MIKEObjects;
using Velneto.PM.AppObjects;
using Velneto.PM.TaskEndManagement;

namespace Velneto.PM.Views.Preview {
	[System.CLSCompliant(false)]

	/// <summary>
	/// This class is a controller for the general case - use this controller to start with when deriving new controllers for different sizes of FormDisplay 
	/// </summary>
	public class FormBatchSelectThumbMultiController : KioskFormController, FormBatchSelectThumbMulti.IController, FormBatchSelectThumbMulti.IController2 {
		protected LoggingHelper _log;
		private int _thumbnailSize = 100;
		
		private int _thumbsPerPage;
		
		protected BatchInformation _currentBatch;
		protected ItemBatchInformation _currentItemBatch;
		
		private BatchConfigurationHelper _batchHelper;
		private UISettingsHelper _uiSettingsHelper = new UISettingsHelper();
		
		private int _currentPage;
		
		/// <summary>The index of the last thumbnail added to the sheet</summary>
		protected int _lastThumbnailAdded;
		
		private ThumbnailCache _sheetCache;
		private ThumbnailCache _thumbCache;
		
		protected string _defaultProductID;
		protected bool _showResolutionWarning = true;

		/// <summary>
		/// Constructor for the FormBatchSelectThumbMulti
		/// </summary>
		/// <param name="navigator"></param>
		public FormBatchSelectThumbMultiController(Navigator navigator) : base(navigator) {
			_log = new LoggingHelper("FormBatchSelectThumbMultiController");
		}

		/// <summary>
		/// Entering Form
		/// </summary>
		public virtual void EnteringForm() {
			// Startover - clear everything
			if (_currentBatch == null) {
				// Get the default product
				State["default-product"] = State["CURRENTPRODUCTID"];
				_defaultProductID = State["default-product"].ToString();
				_currentBatch = new BatchInformation(this.State, State["CURRENTPRODUCTID"].ToString());
				_currentItemBatch = new ItemBatchInformation(State);
			}
			else if (State["context-batch-info"] != null) {
				// The edited thumbnail needs to be refreshed - flush out the sheette render
				ItemBatchInformation contextBatch = State["context-batch-info"] as ItemBatchInformation;
				
				if (contextBatch != null) {
					IProductItem contextProdItem = contextBatch.GetProductItem(0, 0);
					int batchItemIndex = _currentItemBatch.FindItemIndex(contextProdItem);

					if (batchItemIndex != -1) {
						ThumbnailCache.FlushImage(batchItemIndex);
					}
				}
				State.Remove("context-batch-info");
				if(State.Contains("context-image-index")) {
					int contextImageIndex = (int)State["context-image-index"];
					FlushItemSheets(contextImageIndex);
				}
			}
			// else - Nothing has changed
			
			if (State["context-itembatch-info"] != null) {
	
				_currentItemBatch = State["itembatch-information"] as ItemBatchInformation;
				
				// Got an item batch in the state - multiple images were extracted.
				int startIndex = (int)State["context-image-index"];
				
				ItemBatchInformation itemBatch = State["context-itembatch-info"] as ItemBatchInformation;
				
				List<IProductItem> toAddItems = new List<IProductItem>();
				
				// Flush out the affected parts of the sheet render and get a list of items
				// that are to be added
				for (int count = 0; count < itemBatch.NumberOfProducts; count++) {
					IProductItem prodItem = itemBatch[count];

					int batchItemIndex = _currentItemBatch.FindItemIndex(prodItem);
					if (batchItemIndex == -1) {
						toAddItems.Add(prodItem);
					} 
					else {
						int thumbArrayStartIndex = Math.Max(batchItemIndex - 10, 0);
						ThumbnailCache.FlushImage(batchItemIndex);
					}
				}
				
				// Insert the new items in the current item batch
				_currentItemBatch.InsertNewProductItems(toAddItems, startIndex);

				// Figure out which indexes in the sheet cache to flush
				// and which of them belong to the current page
				ArrayList sheetIndexRanges = new ArrayList(toAddItems.Count);
				
				for (int count = 0; count < toAddItems.Count; count++) {
					sheetIndexRanges.Add(_currentItemBatch.FindItemIndex(toAddItems[count]));
				}
				sheetIndexRanges.Sort();
				
				// Now insert them in the caches in order from the first to the last
				for (int count = 0; count < sheetIndexRanges.Count; count++) {
					InsertCacheImage((int)sheetIndexRanges[count]);
				}
	
				// And mark the index of the currently selected item to display it
				// ensure that the index is on a new page
				IProductItem selected = itemBatch[itemBatch.SelectedIndex];
				startIndex = _currentItemBatch.FindItemIndex(selected);
				if (sheetIndexRanges.Count > 0) {
					startIndex++;	
				}
				State["context-image-index"] = startIndex;
	
				State.Remove("context-itembatch-info");
			}
			
			// Any time the user enters the screen - mark all the video sources as not-selectable
			MarkVideoSourceProductsUnSelectable();
			
			_showResolutionWarning = true;
			if (State.Contains("show-resolution-warning")) {
				string v = State["show-resolution-warning"].ToString();
				if (v.ToLower().Trim().Equals("false")) {
					_showResolutionWarning = false;
				}
			}
		}
		public virtual int NumberOfSelectableThumbnails {
			get {
				return _currentItemBatch.NumberOfSelectableProducts;
			}
		}

		protected virtual void MarkVideoSourceProductsUnSelectable() {
			//only the item batch is used for thumbnails
			for (int countItems = 0; countItems < _currentItemBatch.Count; countItems++) {
				IProductItem prodItem = _currentItemBatch.GetProductItem(countItems, 0);
				
				if (prodItem != null) {
					if (prodItem.ItemIsValidForOutput) {
						if (prodItem.InputSource.Source is VideoSource) {
							_currentItemBatch.MarkItemUnselectable(countItems);
						}
					}
				}
			}
		}
		
		public virtual bool IsVideoSource(int index) {
			bool isVideo = false;
			
			if(index < _currentItemBatch.Count) {
				IProductItem prodItem = _currentItemBatch.GetProductItem(index, 0);
				
				if (prodItem != null) {
					if (prodItem.InputSource.Source is VideoSource) {
						isVideo = true;
					}
				}
			}
			return isVideo;
		}
		
		public virtual bool IsVideoFrameExtractionSupported(int index) {
			bool frameExtractionSupported = false;
			
			if(index < _currentItemBatch.Count) {
				IProductItem prodItem = _currentItemBatch.GetProductItem(index, 0);
				
				if (prodItem != null) {
					if (prodItem.InputSource.Source is IVideoSource) {
						if ((prodItem.InputSource.Source as IVideoSource).FrameExtractionSupported) {
							frameExtractionSupported = true;
						}
					}
				}
			}
			return frameExtractionSupported;
		}
		
		/// <summary>
		/// Since video selection is a per-page operation in this form, the video thumbnails 
		/// are truly not-selectable
		/// </summary>
		public virtual bool IsVideoSelectable {
			get {
				return false;
			}
		}
		
		public virtual string VideoTime(int index) {
			string res = "";
			
			try {
				if(index < _currentItemBatch.Count) {
					IProductItem prodItem = _currentItemBatch.GetProductItem(index, 0);
									
					if (prodItem != null) {
						if (prodItem.InputSource.Source is IVideoSource) {
							if ((prodItem.InputSource.Source as IVideoSource).FrameExtractionSupported) {
								//extract the time and return it in hr:min:sec
								IVideoSource vSource = prodItem.InputSource.Source as IVideoSource;
								
								TimeSpan vDuration = vSource.Duration;
								string time = String.Format("{0:00}:{1:00}:{2:00}", vDuration.Hours, vDuration.Minutes, vDuration.Seconds);
								res = time;
							}
						}
					}
				}
			} catch(Exception e) {
				_log.LogErr("VideoTime - exception : {0}\n{1}", e.Message, e.StackTrace);
			}
			
			return res;
		}

		public int NumberOfThumbnails {
			get {
				if (_currentItemBatch == null)
					return 0;
				else return _currentItemBatch.Count;
			}
		}

		protected virtual string VideoFormat(int index){
			string code = "";
			
			try {
				if(index < _currentItemBatch.Count) {
					IProductItem prodItem = _currentItemBatch.GetProductItem(index, 0);
					
					if (prodItem != null) {
						if (prodItem.InputSource.Source is VideoSource) {
							IVideoSource vSource = prodItem.InputSource.Source as IVideoSource;
							if(vSource != null){
								code = vSource.Format;
							}
						}
					}
				}
			} catch (Exception e) {
				_log.LogErr("There was a problem setting the video format...return an empty string {0}",e.ToString());
			}
			
			return code;
		}
		
		protected virtual string VideoCodec(int index){
			string code = "";
			
			try {
				if(index < _currentItemBatch.Count) {
					IProductItem prodItem = _currentItemBatch.GetProductItem(index, 0);
					
					if (prodItem != null) {
						if (prodItem.InputSource.Source is VideoSource) {
							IVideoSource vSource = prodItem.InputSource.Source as IVideoSource;
							if(vSource != null){
								code = vSource.Codec;
							}
						}
					}
				}
			} catch (Exception e) {
				_log.LogErr("There was a problem setting the video codec...return an empty string {0}",e.ToString());
			}
			
			return code;
		}
		public virtual void ExtractVideoThumbnailClicked(int index) {
			if(!IsVideoFrameExtractionSupported(index)){
				string format = VideoFormat(index);
				string codec = VideoCodec(index);
				string err = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst("FormVideoExtraction.UnSupportedVideoFormat",new string[]{format,codec});
				
				_log.LogWarn("Video format is unsupported: format - "+format+", codec - "+codec+" .");

				KioskMessageBox msgBox = new KioskMessageBox();
				msgBox.TextColor = System.Drawing.Color.White;
				msgBox.LabelDatabaseKeys = "Common.OK";
				msgBox.ButtonDatabaseKeys = "Dialog.Button.OK";
				msgBox.MessageDatabaseKey = err;
				msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";

				msgBox.ShowDialog();
			} 
			else {
				// Save the current item batch in the state
				State["itembatch-information"] = _currentItemBatch;
	
				ItemBatchInformation contextItemBatchInfo = new ItemBatchInformation(State, _currentItemBatch[index]);
				// First one selected
				contextItemBatchInfo.SelectedIndex = 0;
				
				State["context-itembatch-info"] = contextItemBatchInfo;
				State["context-image-index"] = index;
				
				// Flush the two threads - we'll be returning here anyway
				StopCaching();
				
				// let any parent with state, know it should save
				RaiseLeavingForm();
	
				// Transition to the edit screen
				Navigate("extractVideo");
			}
		}
		
		/// <summary>
		/// Set the number of thumbnails per page
		/// </summary>
		public int PageSize {
			set {
				_thumbsPerPage = value;
			}
		}
		
		/// <summary>
		/// Notification of the page being changed
		/// </summary>
		/// <param name="newPageNumber"></param>
		public void PageChanged(int newPageNumber) {
			_currentPage = newPageNumber;
			StartCachingThumbnails(newPageNumber);
		}
		
		/// <summary>
		/// Size that the thumbnails should be displayed in
		/// </summary>
		public int ThumbnailSize {
			get { return _thumbnailSize; }
			set { 
				if (value <= 0) _thumbnailSize = 100;
				else _thumbnailSize = value;
			}
		}
		
		/// <summary>
		/// Initial image to display in the one-at-a-time set
		/// </summary>
		public int InitialDisplayImageIndex {
			get {
				if (State.Contains("context-image-index")) {
					return (int)State["context-image-index"];
				}
				return 0;
			}
		}

		/// <summary>
		/// Gets the thumbnail ID
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public string GetThumbnailID(int index) {
			return (index + 1).ToString();
		}
		
		/// <summary>
		/// Gets the thumbnail filename
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public string GetThumbnailFilename(int index) {
			// get the regular filename
			var filename = _currentItemBatch.GetItemFilename(index);

			try {
				// get the source
				IProductItem pItem = _currentItemBatch.GetProductItem(index, 0);
				String strSource = pItem.InputSource.Source.ToString();

				// see if it should be allowed
				if (!_uiSettingsHelper.ShowFilenameUIForSource(strSource)) {
					filename = "";
				}
			} catch(Exception e) {
				_log.LogWarn("Exception in GetThumbnailFilename, exception = " + e.ToString());
			}
			
			return filename;
		}
		
		/// <summary>
		/// Gets the thumbnail quantity
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public int GetThumbnailQuantity(int index) {
			return _currentItemBatch[index].NumberOfProductRefs(_defaultProductID);
		}
		
		/// <summary>
		/// Adds the thumbnail to the sheet
		/// sheet can in turn have more than one product
		/// Batch information(which holds an array of products) is defined in common to all forms
		/// Each product again holds an array of IProductSource items
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public int AddThumbnailToSheet(int index) {
			
			ActiveUpsellHelper.Instance.quantityChanged(index, 1);
			
			int actual = GetLastProductIndex();

			IProductInstance product = _currentBatch[actual];
			
			if (product.NumberOfItemsInProduct >= product.MaxItems) {
				// Gotta add a new sheet
				actual = _currentBatch.AddNewDefaultProduct(1);
				product = _currentBatch[actual];
				product.KeepImageRightSideUp = false;
				
				product.AddProductItem(_currentItemBatch[index]);
				
				// Add a (sheet) render cache object
				SheetCache.InsertImage(actual);
			}
			else {
				product.AddProductItem(_currentItemBatch[index]);
				SheetCache.InsertImage(actual);
			}
			
			_lastThumbnailAdded = index;
			
			return actual;
		}
		
		/// <summary>
		/// Gets the index of the last product if there are more than zero products
		/// else it creates a new product and adds it to the list and returns the index.
		/// This function would be used by the form FormBatchSelectThumbMulti to determine
		/// the last sheet that needs to be updated or that new items need to be added to
		/// </summary>
		/// <returns></returns>
		protected int GetLastProductIndex() {
			ThumbnailCache cache = SheetCache;
			
			if (_currentBatch.Count == 0) {
				// Add in a new batch and return index of the single element in the array
				int count = _currentBatch.AddNewDefaultProduct(1);
				_currentBatch[count].KeepImageRightSideUp = false;
				
				// Add a (sheet) render cache object
				SheetCache.InsertImage(count);
				return count;
			}
			
			return _currentBatch.Count - 1;
		}
		
		/// <summary>
		/// Gets whether the thumbnail can be selected for output or not
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public bool ShowWarningForThumbnail(int index) {
			if (!_showResolutionWarning) {
				return false;
			}
			
			return _currentItemBatch.GetProductResolutionWarning(index);
		}

		/// <summary>
		/// Gets the thumbnail info
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public string GetThumbnailInfo(int index) {
			return _defaultProductID;
		}

		/// <summary>
		/// Gets the default product id
		/// </summary>
		public string DefaultProductID {
			get { return _defaultProductID; }
		}
		
		// Public notification functions
		public event ThumbNailReadyHandler ThumbnailReady;
		public event EventHandler LeavingForm;
		
		/// <summary>
		/// Refreshes the cart totals
		/// </summary>
		public void RefreshCartTotals() {
			_currentBatch.PricingHelper.Refresh();
		}

		/// <summary>
		/// Returns number of prints ordered
		/// </summary>
		public int PrintsOrdered {
			get {
				int res = 0;
				for (int i = 0; i < _currentBatch.PricingHelper.Count; i++) {
					PricingLineItem item = _currentBatch.PricingHelper[i];
					if (item.type == PricingLineItem.LineType.PRINT) {
						res += item.quantity;
					}
				}
				return res;
			}
		}

		/// <summary>
		/// Returns the total number of image sources 
		/// including video and ufss images in this form
		/// </summary>
		public int TotalImages {
			get {
				return _currentItemBatch.NumberOfImageSources;
			}
		}
		
		/// <summary>
		/// Gets whether the pricing information should be displayed
		/// </summary>
		public bool ShowOrderTotal {
			get {
				return PricingHelper.PricingEnabled;
			}
		}
		
		/// <summary>
		/// Returns the order total
		/// </summary>
		public string OrderTotal {
			get {
				decimal total = _currentBatch.PricingHelper.Total;
				
				return PricingHelper.FormatAmount(total);
			}
		}
		
		/// <summary>
		/// Maximum print count to disallow more than a certain number of prints selected for output
		/// Use this to limit the customer to purchase max 100 prints even if there are more than 100 images
		/// </summary>
		public int MaximumPrintCount {
			get {
				if (State.Contains("maximum-print-count")) {
					return (int)State["maximum-print-count"];
				}
				return -1;
			}
		}
		
		/// <summary>
		/// Set and get whether the warning for the number of prints exceeded has been displayed in this task
		/// </summary>
		public virtual bool PrintsExceededWarningDisplayed {
			get {
				return State.Contains("prints-exceeded-warning-displayed");			
			}
			set {
				if (value) {
					State["prints-exceeded-warning-displayed"] = true;
				}
				else {
					State.Remove("prints-exceeded-warning-displayed");
				}
			}
		}
		
		/// <summary>
		/// Process an edit button click - dive into edit screen with the selected image
		/// </summary>
		/// <param name="index"></param>
		public virtual void EditThumbnailClicked(int index) {
			ItemBatchInformation contextItemBatchInfo = new ItemBatchInformation(State, _currentItemBatch[index]);
			// First one selected
			contextItemBatchInfo.SelectedIndex = 0;
			contextItemBatchInfo.Quantity = GetThumbnailQuantity(index);

			int seq = index + 1;
			contextItemBatchInfo.SequenceId = seq.ToString();
			
			State["context-batch-info"] = contextItemBatchInfo;
			State["context-image-index"] = index;
			
			// Flush the two threads - we'll be returning here anyway
			StopCaching();
			
			// let any parent with state, know it should save
			RaiseLeavingForm();

			// Transition to the edit screen
			Navigate("editImage");
		}
		
		/// <summary>
		/// Adds all images to the print batch
		/// </summary>
		/// <returns></returns>
		public virtual int AddAll() {
			StopCachingSheets();
			int val = 0;
			for (int i = 0; i < _currentItemBatch.Count; i++) {
				IProductItem item = _currentItemBatch[i];
				if(item.ItemIsValidForOutput)
					val = AddThumbnailToSheet(i);
			}
			return val;
		}
		
		/// <summary>
		/// Detect whether there are any thumbnails available for this session
		/// </summary>
		public bool AnyThumbNailsAvailable() {
			for (int i = 0; i < _currentItemBatch.Count; i++) {
				IProductItem item = _currentItemBatch[i];
				if (item.ItemIsValidForOutput)
					return true;
			}
			return false;
		}
		
		/// <summary>
		/// Handle behavior when coming back to this screen
		/// </summary>
		public override void HandlePrevious() {
			StopCaching();
			DeleteThumbnailCaches();
			
			State.Remove("context-image-index");
			
			_currentBatch = null;
			_currentItemBatch = null;

			// begin bug#700051625
			// Restore the session migrated from appmgrtasks
			Velneto.PM.Common.Session.SessionManager.Instance.RestoreSession(State.TaskId, "appmgr");
			// end bug#700051625

			// let any parent with state, know it should save
			RaiseLeavingForm();

			base.HandlePrevious ();
		}
		
		/// <summary>
		/// Handle behavior when the customer clicks on the 'Start Over' button
		/// </summary>
		public override bool HandleStartOver() {
			
			// Flush the two threads - we'll be returning here anyway
			StopCaching();
			DeleteThumbnailCaches();

			// let any parent with state, know it should save
			RaiseLeavingForm();

			// Default behavior
			return base.HandleStartOver ();
		}
		
		/// <summary>
		/// Remove all pictures from the batch
		/// </summary>
		public virtual void RemoveAll() {
			StopCachingSheets();
			
			// Set the current page to zero - since we might have more than one product
			// by the time someone tries to remove a page
			if (SheetCache.CurrentPage >= 0) SheetCache.CurrentPage = 0;	

			int productIndex;
			int count = _currentBatch.Count;
			
			for (productIndex = count - 1; productIndex >= 0; productIndex--) {
				SheetCache.RemoveImage(productIndex);				
			}
			
			_currentBatch.DeleteAllProducts();
		}
		
		/// <summary>
		/// Remove the last picture to the batch - work on the current product
		/// </summary>
		public int RemoveLastPicture() {
			int product = GetLastProductIndex();

			ActiveUpsellHelper.Instance.quantityChanged(product, 0);
			
			IProductInstance prod = _currentBatch[product];
			
			IProductItem[] items = prod.GetProductItems();
			
			if (items.Length > 0) {
				prod.RemoveProductItem(prod[items.Length - 1]);
			}
			
			items = prod.GetProductItems();
			if (items.Length == 0) {
				_currentBatch.DeleteProduct(product);
				
				// Remove the relevant entries from the cache
				if (SheetCache.CurrentPage > 0) SheetCache.CurrentPage--;

				SheetCache.RemoveImage(product);
				product--;
				
			}
			else {
				SheetCache.FlushImage(product);
			}

			return product;
		}
		
		/// <summary>
		/// Handles the action for the thumbnail at the given index
		/// </summary>
		/// <param name="index"></param>
		public void HandleAction(int index) {
			State["context-image-index"] = index;
			// Flush the two threads - we'll be returning here anyway
			StopCaching();
			
			// let any parent with state, know it should save
			RaiseLeavingForm();
			
			HandleAction();
		}

		// Sheet related interfaces
		
		/// <summary>
		/// Number of sheets to display in this page view
		/// </summary>
		/// <returns></returns>
		public int GetNumberOfSheets() {
			// Since this is a thumbnail with max 1 page for sheet, call this thumbnails per page
			// This is for all intents and purposes, the number of products in the batch
			return _currentBatch.Count;
		}
		
		
		public event ThumbNailReadyHandler SheetReady;
		
		/// <summary>
		/// Starts caching the sheets from the given index
		/// </summary>
		/// <param name="index"></param>
		public void ShowSheet(int index) {
			StartCachingSheets(index);
		}
		
		/// <summary>
		/// Returns the desired product id for the corresponding index
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public string GetSheetProductID(int index) {
			return _currentBatch.GetProductProductID(index);
		}
		
		/// <summary>
		/// Flush out all the pages of the sheet that the indicated item index belongs to
		/// </summary>
		/// <param name="index"></param>
		private void FlushItemSheets(int index) {
			IProductItem item = _currentItemBatch[index];

			for(int productConut = 0; productConut < _currentBatch.Count; productConut++) {
				IProductInstance prod = _currentBatch[productConut];
				
				foreach(IProductItem prodItem in prod.GetProductItems()) {
					if(prodItem == item) {
						SheetCache.FlushImage(productConut);
						break;
					}
				}
			}
		}
		
		/// <summary>
		/// Insert the bitmap specified by index into the correct page of the thumbnail cache
		/// Function is virtual for customization of current-page logic for location specific sizings
		/// </summary>
		/// <param name="index"></param>
		protected virtual void InsertCacheImage(int index) {
			ThumbnailCache.InsertImage(index);
		}

		/// <summary>
		/// Get the thumbnail cache handler for the thumbnails
		/// </summary>
		private ThumbnailCache ThumbnailCache {
			get {
				// create one if it does not exist
				if (_thumbCache == null) {
					// Construct the thumbnail cache
					// masterKey==0 since the obj is a session thumbnail cache
					_thumbCache = new ThumbnailCache(_currentItemBatch, (uint)(ThumbnailSize), _thumbsPerPage, ThumbnailCacheFuturePagesCount, ThumbnailCachePastPagesCount, 0, -1);

					// use the proper resolution for the thumbnail size. If we do not, then we load the high-res JPEG 
					// and consequently use more memory
					if (ThumbnailSize > 250)
						_thumbCache.SourceRes = ImageSize.Preview;
				}
				
				// Return the cache object
				return _thumbCache;
			}
		}
		
		/// <summary>
		/// Get the sheet cache handler for the sheets
		/// </summary>
		protected ThumbnailCache SheetCache {
			get {
				// create one if it does not exist
				if (_sheetCache == null) {
					// Construct the sheet cache
					// Use large numbers for render size for webpage rendering and higher resolution rendering
					// Present sheets in 1 per page for thumbnails
					_sheetCache = new ThumbnailCache(_currentBatch, 190, 1, SheetCacheFuturePagesCount, SheetCachePastPagesCount, 0, 1);
					_sheetCache.SourceRes = ImageSize.Thumbnail;
				}
				// Return the cache object
				return _sheetCache;
			}
		}
		
		/// <summary>
		/// Stops caching both thumbnails and sheets
		/// </summary>
		protected void StopCaching() {
			StopCachingThumbnails();
			StopCachingSheets();
		}
		
		/// <summary>
		/// Stops caching thumbnails
		/// </summary>
		private void StopCachingThumbnails() {
			ThumbnailCache.StopCaching();
			ThumbnailCache.OnImageReady -= new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);
		}
		
		/// <summary>
		/// Stops caching sheets
		/// </summary>
		private void StopCachingSheets() {
			SheetCache.StopCaching();
			SheetCache.OnImageReady -= new ThumbnailCache.ImageReadyHandler(SheetCache_OnImageReady);
		}
		
		/// <summary>
		/// Delete the current thumbnail caches
		/// </summary>
		protected void DeleteThumbnailCaches() {
			// Flush the two threads
			StopCaching();

			// Delete cache thumbnails
			SheetCache.FlushCache();
			SheetCache.Dispose();
			_sheetCache = null;
			
			ThumbnailCache.FlushCache();
			ThumbnailCache.Dispose();
			_thumbCache = null;
		}

		/// <summary>
		/// Request for caching thumbnails 
		/// </summary>
		/// <param name="pageNumber"></param>
		private void StartCachingThumbnails(int pageNumber) {
			if (ThumbnailCache.IsCaching) {
				ThumbnailCache.CurrentPage = pageNumber;
				return;
			} 
			
			ThumbnailCache.OnImageReady += new ThumbnailCache.ImageReadyHandler(this.ThumbnailCache_OnImageReady);
			ThumbnailCache.SetPageSize(_thumbsPerPage, ThumbnailCacheFuturePagesCount, ThumbnailCachePastPagesCount, pageNumber);

			ActiveUpsellHelper.Instance.startMonitoring(State);
			
			ThumbnailCache.StartCaching();
		}
		
		/// <summary>
		/// Request for caching sheets
		/// </summary>
		/// <param name="sheetIndex"></param>
		private void StartCachingSheets( int sheetIndex ) {
			
			SheetCache.CurrentPage = sheetIndex;

			if (!SheetCache.IsCaching) {
				SheetCache.OnImageReady += new ThumbnailCache.ImageReadyHandler(SheetCache_OnImageReady);
				SheetCache.StartCaching();
			}
		}
		
		public virtual bool PassportGuideEnabled {
			get { return false;	}
		}

		public virtual bool AllowMiddleButton {
			get { return true; }
		}

		public System.Text.StringBuilder DirListing() {
			DeviceHelper helper = new DeviceHelper();
			Velneto.RetailPlatform.Device.IFileCaptureDevice device = null;

			// Check if device is connected
			Velneto.PM.Common.Session.ISession session = Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(State.TaskId);
			Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");
			string deviceID = (string)sessionState["current-capture-device"];

			if ((deviceID != null) && (deviceID.Length > 0)) {
				try {
					string[] filters = new string[0];
						
					if (State.Contains("input-device-filter")) {
						string filterString = State["input-device-filter"] as string;
						if ((filterString != null) && (filterString.Length > 0)) {
							filters = filterString.Split(',');
						} 
					}

    				if (helper.DeviceAvailable(deviceID, filters).Length > 0) {
						device = (Velneto.RetailPlatform.Device.IFileCaptureDevice)Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice(deviceID);
    				}
    			}
    			catch(Exception) {}
			}

    		return helper.DirListing((Velneto.RetailPlatform.Device.ICaptureDevice)device);
		}

		private void SheetCache_OnImageReady( int pageIndex, int imageIndexWithinPage, int imageIndexOverall, System.Drawing.Image img) {

			// remove the image, if the caching has been stopped on this Thumbnail cache
			// this happens if the customer decides to remove pictures
			if (img != null) {
				try {
					System.Drawing.Size sz = img.Size;
				}
				catch {
					// This can happen when the ThumbnailCache image delete for this image file may 
					//  happen on its background thread
					// However this thread is supposed to be killed by now - so defer print until customer
					// clicks on the print icon.
					return;
				}
			}
			
			RaiseSheetReady(imageIndexOverall, img);
		}
		
		private void RaiseSheetReady(int index, System.Drawing.Image image) {
			if (this.SheetReady != null) SheetReady(index, image);
		}

		/// <summary>
		/// Raises the thumbnail ready for the pageNumber specified
		/// </summary>
		/// <param name="pageIndex"></param>
		/// <param name="imageIndexWithinPage"></param>
		/// <param name="imageIndexOverall"></param>
		/// <param name="img"></param>
		private void ThumbnailCache_OnImageReady(int pageIndex, int imageIndexWithinPage, int imageIndexOverall, Image img) {
			// remove the image, if the caching has been stopped on this Thumbnail cache
			// this happens if the customer decides to remove pictures
			if (img != null) {
				try {
					System.Drawing.Size sz = img.Size;
				}
				catch {
					// This can happen when the ThumbnailCache image delete for this image file may 
					//  happen on its background thread
					// However this thread is supposed to be killed by now - so defer print until customer
					// clicks on the print icon.
					return;
				}
			}
			
			// If the image is null, it means that this was an invalid image
			// In that case we mark that particular image as unselectable.
			if(img == null) {
				_currentItemBatch.MarkItemUnselectable(imageIndexOverall);
			}
						
			if (pageIndex != _currentPage) {
				return;
			}

			RaiseThumbnailReady(imageIndexOverall, img);
		}
		
		protected virtual void RaiseThumbnailReady(int index, System.Drawing.Image img) {
			if (this.ThumbnailReady != null) ThumbnailReady(index, img);
		}
		
		protected virtual void RaiseLeavingForm() {
			if (LeavingForm != null) LeavingForm(this, null);
		}

		/// <summary>
		/// Sheet cache behavior - total number of future pages to cache in the background
		/// </summary>
		protected virtual int SheetCacheFuturePagesCount {
			get {
				// Shouldn't be too large because these may not be future pages each may be a product
				return Velneto.RetailPlatform.Config.Cfg.GetInt(@"AppObjectsSettings\FormBatchSelectThumbMulti", "CacheFutureSheets", 5);
			}
		}

		/// <summary>
		/// Sheet cache behavior - total number of past pages to cache in the background
		/// </summary>
		protected virtual int SheetCachePastPagesCount {
			get {
				// Shouldn't be too large because these may not be future pages each may be a product
				return Velneto.RetailPlatform.Config.Cfg.GetInt(@"AppObjectsSettings\FormBatchSelectThumbMulti", "CachePastSheets", 5);
			}
		}

		/// <summary>
		/// Thumbnail cache behavior - total number of future pages to cache in the background
		/// </summary>
		protected virtual int ThumbnailCacheFuturePagesCount {
			get {
				switch (_thumbsPerPage) {
					case 1:
						return Velneto.RetailPlatform.Config.Cfg.GetInt(@"AppObjectsSettings\FormBatchSelectThumbMulti", "CacheFuturePages1Thumb", 3);
					case 6:
						return Velneto.RetailPlatform.Config.Cfg.GetInt(@"AppObjectsSettings\FormBatchSelectThumbMulti", "CacheFuturePages6Thumbs", 5);
					case 20:
						return Velneto.RetailPlatform.Config.Cfg.GetInt(@"AppObjectsSettings\FormBatchSelectThumbMulti", "CacheFuturePages20Thumbs", 1);
					default:
						return 1;
				}
			}
		}
		
		
		/// <summary>
		/// Thumbnail cache behavior - total number of past pages to cache in the background
		/// </summary>
		protected virtual int ThumbnailCachePastPagesCount {
			get {
				switch (_thumbsPerPage) {
					case 1:
						return Velneto.RetailPlatform.Config.Cfg.GetInt(@"AppObjectsSettings\FormBatchSelectThumbMulti", "CachePastPages1Thumb", 3);
					case 6:
						return Velneto.RetailPlatform.Config.Cfg.GetInt(@"AppObjectsSettings\FormBatchSelectThumbMulti", "CachePastPages6Thumbs", 5);
					case 20:
						return Velneto.RetailPlatform.Config.Cfg.GetInt(@"AppObjectsSettings\FormBatchSelectThumbMulti", "CachePastPages20Thumbs", 1);
					default:
						return 1;
				}
			}
		}
	}
}
