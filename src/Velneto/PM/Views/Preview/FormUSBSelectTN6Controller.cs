/*
 * Drives the USB-archive picture selection screen. On entry it finds or creates the single USB
 * product instance in the MIKE session object, builds or restores the item batch kept in State
 * under "itembatch-information", and adds any selected items back into that product. Every
 * quantity change goes through SetThumbnailQuantity, which asks the USB product whether the item
 * fits, adds or removes it, and raises progress or error events. SelectAll runs that same path for
 * each selectable item on a worker thread, sharing counters such as _runningIndex,
 * _newTotalSizeProgress and _abortSelectAll with it. Sizes are converted from bytes to gigabytes
 * (divided by 1024³) before they are compared with the USB capacity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.WifiCaptureDevice;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// This is The Reference implementation for selecting Piqtures
	/// using The New USB Piqtures Tab.
	/// </summary>
	[CLSCompliant(false)]
	public class FormUSBSelectTN6Controller: FormBatchSelectTN6Controller, FormBatchSelectTN6.IController8, FormBatchSelectTN6.IController13
	{
		private static readonly LoggingHelper Log = new LoggingHelper("FormUSBSelectTN6Controller");
		// ----------------------------------------------------
		// Protected Member Variables
        protected ItemBatchInformation _currentItemBatch = null;                   // Object used to keep track of our images
        /// <summary>
        /// The one product that selected items are added to. It is found or created in EnteringForm
        /// and cast to IUSBProductInstance for capacity and fit checks, so it must be set before
        /// Capacity, TotalSizeProgress or SetThumbnailQuantity run.
        /// </summary>
        protected IProductInstance _USBProductInstance;
		protected MIKE _mike;
		protected string _defaultProductID;
		/// <summary>
		/// Read from State in the constructor; MaxProducts reads the same "usb-helper" key again as
		/// a SetupArchiveUSB.
		/// </summary>
		protected IUSBHelper _usbHelper;

        /// <summary>
        /// Set by SetThumbnailQuantity, by AbortSelectAll or by a caught exception to stop the
        /// DoSelectAll loop after the current item; cleared at the start and end of each run.
        /// </summary>
        private bool _abortSelectAll = false;
        private bool _exceededOneFlag = false;
        /// <summary>
        /// Write1 and Write2 are set from outside through their properties and choose which size
        /// figures SetThumbnailQuantity reports and how an ExceededOne or ExceededMaxUSBs result
        /// ends a selection.
        /// </summary>
        private bool _write1 = false;
        private bool _write2 = false;
        private bool _goback = false;
        /// <summary>
        /// Page holding the item where selection last stopped, computed as index / _thumbsPerPage.
        /// </summary>
        private int _goToPageNumber = 0;
        /// <summary>
        /// Sum in gigabytes of all positive file sizes in the batch, set by DoAllInputPictureSize.
        /// </summary>
        private double _allInputPictureSize = 0;
        /// <summary>
        /// Running total in bytes, not gigabytes, of items added since SelectAll last reset it;
        /// converted to gigabytes only when reported.
        /// </summary>
        private double _newTotalSizeProgress = 0;
        /// <summary>
        /// Gigabytes of already selected items passed over by GetTotalFileNumber; subtracted from
        /// AllInputPictureSize to cap the remaining size that is reported.
        /// </summary>
        private double _oldTotalSizeProgress = 0;
        /// <summary>
        /// Remaining size budget supplied from outside; the setter ignores writes during
        /// select-all, so the value used for the file count and progress stays fixed for the whole
        /// run.
        /// </summary>
        private double _sizeRemaining = 0;
        /// <summary>
        /// Indices of the item at which the cumulative size first exceeds one and two USB
        /// capacities; see DoAllInputPictureSize.
        /// </summary>
        private double _imageCountOneProduct = 0;
        private double _imageCountTwoProduct = 0;
        /// <summary>
        /// True while DoSelectAll runs; it freezes SizeRemaining and changes how ExceededOne and
        /// ExceededMaxUSBs are handled.
        /// </summary>
        private bool _inSelectAll = false;
        /// <summary>
        /// Count of unselected items that fit into _sizeRemaining, as counted by
        /// GetTotalFileNumber, and reported as the progress total.
        /// </summary>
        private double _totalFileNumber = 0;
        /// <summary>
        /// Number of items added in the current run, reported as the progress position.
        /// </summary>
        private int _runningIndex = 0;
        /// <summary>
        /// Wi-Fi capture device found in EnteringForm; when its phone model is Apple, progress is
        /// reported by index against the batch count instead of by size.
        /// </summary>
        private IWifiDevice _wifiDevice = null;
        private bool _isAppleWifi = false;

        /// <summary>
        /// Worker thread created anew by each SelectAll call.
        /// </summary>
        Thread SelectAllthd;
		// ----------------------------------------------------
		// Public Constructor
		/// <summary>
		/// Supplies the Navigator for UI Process.
		/// </summary>
		/// <param name="navigator">The navigator for the UI process.</param>
		/// <returns>None</returns>
        public FormUSBSelectTN6Controller( Navigator navigator ) : base( navigator )
		{
			// The MIKE business object and USB helper are looked up by key; the as casts leave the
			// fields null when the stored object has another type.
			ISession session = SessionManager.Instance.GetTaskSession( State.TaskId );
			_mike = session.GetBusinessObject( "mike" ) as MIKE;
			_usbHelper = State[ "usb-helper" ] as IUSBHelper;
		}

		// ----------------------------------------------------
		// Public Methods
		/// <summary>
		/// Entering
		/// </summary>
		/// <returns>None</returns>
		public override void EnteringForm()
		{
			// Both "default-product" and "application-name" must be present in State, since
			// ToString is called on their values.
			_defaultProductID = State[ "default-product" ].ToString();
			IProductInstance[] products = _mike.GetProducts( _defaultProductID, State[ "application-name" ].ToString() );
			// Reusing the first existing product of the default ID keeps re-entry from creating a
			// second USB product; a new one is created only when none exists.
			if ( products.Length > 0 )
			{
				_USBProductInstance = products[ 0 ];
			}
			else
			{
				_USBProductInstance = CreateUSBProduct();
			}			

			IProductInstance pi = _USBProductInstance;
            // Reset on every entry so an Apple flag from an earlier capture device does not carry
            // over.
            IsAppleWifi = false;

            Hashtable savesessionstate = (Hashtable)_mike.Session.GetBusinessObject("session-state");
            if (savesessionstate != null)
            {
                string currentCaptureDevice = (string)savesessionstate["current-capture-device"];
                // Only capture device IDs containing "IPR-WIFI" are looked up, and the Apple flag
                // needs the device to implement IWifiDevice with PhoneModel exactly equal to
                // "Apple" (case-sensitive).
                if (!(string.IsNullOrEmpty(currentCaptureDevice)) && currentCaptureDevice.Contains("IPR-WIFI"))
                {
                    IDevice Device = DeviceManager.Instance.GetDevice(currentCaptureDevice);
                    _wifiDevice = Device as IWifiDevice;
                    if (_wifiDevice != null)
                    {
                        if (_wifiDevice.PhoneModel.Equals("Apple"))
						{
							IsAppleWifi = true;
						}
                    }
                }
            }

			// On first entry the batch is built after duplicates are deleted from MIKE, so the
			// refresh does not list them; any stored context index is dropped because it referred
			// to an earlier batch.
			if (!State.Contains("itembatch-information"))
			{
				// create itembatch information
				_currentItemBatch = new ItemBatchInformation(State);                
                CleanUpDuplicateProductItems();
                _currentItemBatch.RefreshItemsFromMike();
                Log.LogInfo("ItemBatchInformation contains " + _currentItemBatch.Count + " items.");
				State["itembatch-information"] = _currentItemBatch;
				State.Remove("context-image-index");
			}
			else
			{
				// On later entries the stored batch is reused and any context left by another
				// screen is folded back in.
				_currentItemBatch = State["itembatch-information"] as ItemBatchInformation;
				if (State["context-batch-info"] != null)
				{
					
					// The batch item matching the context batch's first item gets its thumbnail
					// flushed so the changed image is redrawn.
					ItemBatchInformation contextPIC = State["context-batch-info"] as ItemBatchInformation;
					if (contextPIC != null)
					{
						IProductItem pItem = contextPIC.GetProductItem(0, 0);
						int idx = _currentItemBatch.FindItemIndex(pItem);
						if (idx != -1)
						{
							ThumbnailCache.FlushImage(idx);
						}
					}
					
					State.Remove("context-batch-info");
				}

				// An edit operation was canceled
				if (State["context-itembatch-info"] != null)
				{
					// Edit-cancel path: "context-image-index" must hold an int. Items of the
					// context batch not found in the batch are collected for insertion, and found
					// ones have their cached thumbnail flushed.
					int iIndex = (int)State["context-image-index"];
					ItemBatchInformation contextPIC = State["context-itembatch-info"] as ItemBatchInformation;
					List<IProductItem> addList = new List<IProductItem>();
					int iFlushIndex = 0;
					for (int i = 0; i < contextPIC.NumberOfProducts; i++) 
					{
						IProductItem pItem = contextPIC[i];
						// look for this product item in our original collection.
						int idx = _currentItemBatch.FindItemIndex(pItem);
						if (idx == -1)
						{
							// This is a new PIC. Add it to the list.
							addList.Add(pItem);
						}
						else
						{
							// The must be flushed. Determine which index must start flushing cache images
							iFlushIndex = Math.Max(idx - 10, 0);
							// Clear the cache for our edited product item
							ThumbnailCache.FlushImage(idx);
						}
					}

					// Insert the new PIC's.
					_currentItemBatch.InsertNewProductItems(addList, iIndex);
                    // The new items are inserted at iIndex, then their resulting indices are
                    // sorted ascending so InsertCacheImage is called from the lowest index upward,
                    // e.g. 5 then 6.
                    ArrayList newImageIdxs = new ArrayList(addList.Count);
					// Flush all Page images
					for (int i = 0; i < addList.Count; i++) 
					{
						int idx = _currentItemBatch.FindItemIndex(addList[i]);
                        newImageIdxs.Add(idx);

					}
                    newImageIdxs.Sort();
                    for (int i = 0; i < newImageIdxs.Count; i++)
                    {
                        InsertCacheImage((int)newImageIdxs[i]);
					}

					// Update our context index.
					IProductItem selItem = contextPIC[contextPIC.SelectedIndex];
                    int iSelIndex = _currentItemBatch.FindItemIndex(selItem);
                    // When any item was inserted the selected index moves up by one; e.g. selected
                    // item found at 4 with two new items gives a context index of 5.
                    if (newImageIdxs.Count > 0)
                    {
                        iSelIndex++;
                    }
                    State["context-image-index"] = iSelIndex;
					State.Remove("context-itembatch-info");
				}
			}                              

			// We need to remove any products as they may have been deleted during the review screen
			IProductItem[] items = pi.GetProductItems();
			// Each batch item with a positive quantity whose Identifier is not among the product's
			// items is added back, so the product matches the batch quantities after a review
			// screen; this compares every batch item against every product item.
			for (int i = 0; i < _currentItemBatch.Count; i++)
			{
				int q = GetThumbnailQuantity( i );
				if ( q > 0 )
				{
					bool found = false;
					for (int j = 0; j < items.Length; j++ )
					{
						if ( _currentItemBatch[ i ].Identifier == items[ j ].Identifier )
						{
							found = true;
							break;
						}
					}
					if ( !found )
					{
						pi.AddProductItem( _currentItemBatch[ i ] );
					}
				}
			}
            // Size totals and capacity thresholds are recomputed once the batch is settled, and
            // the resolution warning is turned off for this product.
            DoAllInputPictureSize();
            _showResolutionWarning = false;
		}

        /// <summary>
        /// The USB screen shows no per-thumbnail warning, quick enlargement button or enlargement
        /// counts.
        /// </summary>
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
			get { return 0; }
		}

		public override bool EnlargementsEnabled
		{
			get { return false; }
		}

		/// <summary>Creates a USB product with default parameters and adds it immediately to MIKE.</summary>
		/// <returns>The newly created product instance</returns>
		private IProductInstance CreateUSBProduct()
		{
			// Stays null when no destination is available, and CreateProduct is then called with a
			// null destination.
			string productDest = null;

			// Get the list of allowable destinations. Currently, there should only be one.
			string[] destinations;
			string mediaType = State[ "media-type" ].ToString();
            bool isBehindTheCounterThermalPrinter = false;
            try
            {
                // The cast sits in the try, so a non-string "Destination" value throws, is
                // swallowed, and leaves the thermal flag false.
                string strDestination = (string)State["Destination"];
                if (null != strDestination && strDestination.Equals("BehindTheCounterThermal"))
                {
                    isBehindTheCounterThermalPrinter = true;
                }
            }
            catch { }
            ProductSupportMgr.Mgr.GetProductDestinationsAvailable(_defaultProductID, mediaType, isBehindTheCounterThermalPrinter, out destinations);
			// if there are no destinations, we really are in trouble
			if (null != destinations && destinations.Length > 0)
				productDest = destinations[0];

			// Create a product of the requested type
			IProductInstance IP = _mike.CreateProduct( _defaultProductID, productDest, mediaType, State[ "application-name" ].ToString() );
			// Quantity 1 and the immediate AddProduct let EnteringForm find this product through
			// GetProducts on the next entry.
			IP.Quantity = 1;

            _mike.AddProduct( IP );
			return IP;
		}
		public override void RefreshCartTotals()
		{
			_currentItemBatch.PricingHelper.Refresh();
		}

		/// <summary>
		/// The specified thumbnail's filename.
		/// </summary>
		/// <param name="index">Index of the image in the current product list.</param>
		/// <returns>Thumbnail's filename.</returns>
		public override string GetThumbnailFilename(int index)
		{
			// The filename is blanked when the UI settings hide filenames for the first product
			// item's source type; if any lookup throws, the warning is logged and the raw filename
			// is returned.
			string filename = _currentItemBatch.GetItemFilename(index);
			// Here we determine if the filename should be shown for this source
			try
			{
				// Get the first product item from the product instance of the selected product
				IProductItem pi = _currentItemBatch.GetProductItem(index, 0);
                string source = pi.InputSource.Source.ToString();
                if (!_uiSettingsHelper.ShowFilenameUIForSource(source))
                {
                    filename = "";
                }
            }
			catch (Exception ex)
			{
				Log.LogWarn("Exception in GetThumbnailFilename, exception = " + ex.ToString());
			}
			return filename;
		}

		/// <summary>
		/// Divides the byte size by 1024 while it is above 1024, counting steps to pick the unit
		/// label; e.g. 5,242,880 bytes becomes 5120 then 5 with a count of 2, giving "5.00" plus
		/// the megabyte label. Zero or negative sizes give "". A count of 4 has no case and falls
		/// through to the unformatted number, as does an exception.
		/// </summary>
		public string GetProductLabel(int index)
		{
            double fileSize = 0;
            int sizeCounter = 0;
            try
            {
                fileSize = _currentItemBatch.GetProductFileSize(index);
                if (fileSize > 0)
                {
                    while (fileSize > 1024 && sizeCounter <= 3)
                    {
                        fileSize = fileSize / 1024;
                        sizeCounter++;
                    }
                    switch (sizeCounter)
                    {
                        case 0:
                            return fileSize.ToString("F") + " " + MediaSupport.Instance.GetTextString("Common.BytesLabel");
                        case 1:
                            return fileSize.ToString("F") + " " + MediaSupport.Instance.GetTextString("Common.KilobyteLabel");
                        case 2:
                            return fileSize.ToString("F") + " " + MediaSupport.Instance.GetTextString("Common.MegabyteLabel");
                        case 3:
                            return fileSize.ToString("F") + " " + MediaSupport.Instance.GetTextString("Common.GigabyteLabel");
                    }
                }
                else
                {
                    return "";
                }
            }
            catch (Exception ex)
            {
                Log.LogWarn("Exception in GetFileSize, exception = {0}", ex.ToString());
            }
            return fileSize.ToString();          
		}

        public double AllInputPictureSize
        {
            get
            {
                return _allInputPictureSize;
            }
        }

        public bool IsAppleWifi
        {
            get
            {
                return _isAppleWifi;
            }
            set
            {
                _isAppleWifi = value;
            }
        }

        /// <summary>
        /// Adds each item's positive file size to a running total and, at each step, compares the
        /// total in gigabytes with Capacity and twice Capacity, recording the first index past
        /// each. E.g. Capacity 8 with 3 GB items: after i=2 the total is 9, so the first threshold
        /// is 2; after i=5 it is 18, so the second is 5. A threshold left at 0 is replaced by the
        /// batch count. Exceptions are logged and leave the fields as they were.
        /// </summary>
        private void DoAllInputPictureSize()
        {
            try
            {
                int totalItems = _currentItemBatch.Count;
                double totalSize = 0;
                bool OneProductFlag = false;
                bool TwoProductFlag = false;
                for (int i = 0; i < totalItems; i++)
                {
                    double fileSize = _currentItemBatch.GetProductFileSize(i);
                    if (fileSize > 0)
                    {
                        totalSize += fileSize;
                    }

                    double totalByteToGB = 1024 * 1024 * 1024;
                    double totalSizeGB = totalSize / totalByteToGB;
                    if (totalSizeGB > Capacity && !OneProductFlag)
                    {
                        _imageCountOneProduct = i;
                        OneProductFlag = true;
                    }
                    if (totalSizeGB > (2 * Capacity) && !TwoProductFlag)
                    {
                        _imageCountTwoProduct = i;
                        TwoProductFlag = true;
                    }
                }
                if (_imageCountOneProduct == 0)
                {
                    _imageCountOneProduct = _currentItemBatch.Count;
                }
                if (_imageCountTwoProduct == 0)
                {
                    _imageCountTwoProduct = _currentItemBatch.Count;
                }
                double TotalByteToGB = 1024 * 1024 * 1024;
                double TotalSizeGB = totalSize / TotalByteToGB;
                _allInputPictureSize = TotalSizeGB;
            }
            catch (Exception ex)
            {
                Log.LogWarn("Exception in GetFileSize, exception = {0}", ex.ToString());
            }                 
        }

        public double TotalSizeProgress
        {
            get
            {
                // Bytes already counted toward the USB by the product instance, converted to
                // gigabytes.
                double TotalBytes = ((IUSBProductInstance)_USBProductInstance).RunningTotalBytesForFileOnUSB;
                double TotalByteToGB = 1024 * 1024 * 1024;
                double TotalSizeGB = TotalBytes / TotalByteToGB;
                return TotalSizeGB;
            }
        }

        /// <summary>
        /// Cleared at the end of each SetThumbnailQuantity call that does not return early.
        /// </summary>
        public bool ExceededOneFlag
        {
            get
            {
                return _exceededOneFlag;
            }
            set
            {
                if (value)
                {
                    _exceededOneFlag = value;
                }
                else
                {
                    _exceededOneFlag = value;
                }
            }
        }

        public bool Write1
        {
            get
            {
                return _write1;
            }
            set
            {
                _write1 = value;
            }
        }
        
        public bool Write2
        {
            get
            {
                return _write2;
            }
            set
            {
                _write2 = value;
            }
        }

        public bool GoBack
        {
            get
            {
                return _goback;
            }
            set
            {
                _goback = value;
            }
        }

        public int GoToPageNumber
        {
            get
            {
                return _goToPageNumber;
            }
            set
            {
                _goToPageNumber = value;
            }
        }

        /// <summary>
        /// Defaults to 1 when "usb-helper" in State is not a SetupArchiveUSB.
        /// </summary>
        public int MaxProducts
        {
            get
            {
                int maxProducts = 1;
                SetupArchiveUSB archiveUSB = State["usb-helper"] as SetupArchiveUSB;
                if (null != archiveUSB)
                {
                    maxProducts = archiveUSB.MaxUSBsToSpan;
                }
                return maxProducts;
            }
        }

        public string Product
        {
            get
            {
                return "USB";
            }
        }

        /// <summary>
        /// Unit price text for one or two ArchiveUSB products on LocalUSB; empty when pricing is
        /// disabled.
        /// </summary>
        public string Quantity1PriceText
        {
            get
            {
                string stPrice = "";
                if (PricingHelper.PricingEnabled)
                {
                    PricingHelper.GetUnitPrice2("ArchiveUSB", "LocalUSB", null, out stPrice);
                }
                return stPrice;
            }
        }

        public string Quantity2PriceText
        {
            get
            {
                string stPrice = "";
                if (PricingHelper.PricingEnabled)
                {
                    PricingHelper.GetUnitPrice2("ArchiveUSB", "LocalUSB", null, 2, out stPrice);
                }
                return stPrice;
            }
        }

        /// <summary>
        /// Bytes available on the USB, converted to gigabytes; e.g. 16,106,127,360 bytes gives
        /// 15.0.
        /// </summary>
        public double Capacity
        {
            get
            {
                double Capacity = ((IUSBProductInstance)_USBProductInstance).USBTotalBytesAvailable;
                double TotalByteToGB = 1024 * 1024 * 1024;
                double TotalSizeGB = Capacity / TotalByteToGB; 
                return TotalSizeGB;
            }
        }

        public double SizeRemaining
        {
            get
            {
                return _sizeRemaining;
            }
            set
            {
                if (!_inSelectAll)
                {
                    _sizeRemaining = value;
                }
            }
        }

        /// <summary>
        /// Walks the batch from the start. Items with quantity of zero or less are counted and
        /// their size in gigabytes is added to tmpCounter. Already selected items are skipped, and
        /// their size is added to _oldTotalSizeProgress. The limit is checked before adding, so the
        /// item that crosses it is still counted: with size 1.0 and 0.4 GB items the counter goes
        /// 0, 0.4, 0.8, 1.2 and the result is 3. The loop also stops at the end of the batch or on
        /// any exception.
        /// </summary>
        private void GetTotalFileNumber(double size , out double totalFileNumber)
        {
            double tmpCounter = 0;
            double fileNumber = 0;
            int cnt = 0;
            while (tmpCounter <= size)
            {
                try
                {
                    if (cnt < _currentItemBatch.Count)
                    {
                        double productfilesize = 0;
                        try
                        {
                            productfilesize = _currentItemBatch.GetProductFileSize(cnt);

                        }
                        catch (Exception)
                        {
                            break;
                        }
                        double TmpByteToGB = 1024 * 1024 * 1024;
                        double TmpSize = productfilesize / TmpByteToGB; 
                        if (_currentItemBatch.GetProductQuantity(cnt) <= 0)
                        {
                            tmpCounter += TmpSize;
                            fileNumber += 1;
                        }
                        else
                        {
                            _oldTotalSizeProgress += TmpSize;
                            cnt++;
                            continue;
                        }
                    }
                    else
                    {
                        break;
                    }
                    cnt++;
                }
                catch (Exception)
                {
                    break;
                }
            }
            totalFileNumber = fileNumber;
        }

		//--------------------------------------------------
		// Thumbnail cache-related routines

		/// <summary>
		/// The specified thumbnail's quantity.
		/// </summary>
		/// <param name="index">Index of the image in the current product list.</param>
		/// <returns>Thumbnail's quantity</returns>
		public override int GetThumbnailQuantity(int index)
		{
			return _currentItemBatch.GetProductQuantity(index);
		}

		/// <summary>
		/// Set a given thumbnail's quantity.
		/// </summary>
		/// <param name="index">Index of the image in the current product list.</param>
		/// <param name="quantity">Quantity to set the image to.</param>
		public override void SetThumbnailQuantity(int index, int quantity)
		{
            // The bypass flag is reset to "false" on every call and set to "true" on paths that
            // stop selection or refuse the item; a call with an unchanged quantity does nothing
            // more.
            State["FormAddPicturesFromAnotherMedia.Bypass"] = "false";
            int previousQuantity = _currentItemBatch.GetProductQuantity(index);
            if (previousQuantity == quantity)
            {
                return;
            }
            // The quantity is stored and the upsell helper notified before the fit check, so a
            // refused item must be rolled back to 0 below.
            _currentItemBatch.SetProductQuantity(index, quantity);
            ActiveUpsellHelper.Instance.quantityChanged(index, quantity);
			IProductItem productItem = _currentItemBatch[ index ];
            if (quantity >= 1)
            {
                // On success the item is added, its bytes are added to the running total, and
                // progress is raised. Write1 reports _sizeRemaining unchanged. Write2 and the
                // default path cap it at AllInputPictureSize minus _oldTotalSizeProgress, e.g. 10
                // total and 4 already selected with 8 remaining reports 6. Apple Wi-Fi reports the
                // index against the batch count with zero sizes. These events fire for single taps
                // as well as select-all.
                CanItemBeAddedToUSBResult addResult = ((IUSBProductInstance)_USBProductInstance).CanItemBeAdded(productItem);
                if (addResult == CanItemBeAddedToUSBResult.Success)
                {
                    _USBProductInstance.AddProductItem( productItem );
                    int iItemProgress = (int)(((double)index / (double)_currentItemBatch.Count) * 100.0);
                    _newTotalSizeProgress += _currentItemBatch.GetProductFileSize( index );
                    _runningIndex++;
                    double TempByteToGB = 1024 * 1024 * 1024;
                    double TempSize = _newTotalSizeProgress / TempByteToGB;
                    if (Write1)
                    {
                        FireSelectAllProgress(_runningIndex, _sizeRemaining, TempSize, _totalFileNumber);
                    }
                    else if (Write2)
                    {
                        if (_sizeRemaining <= (AllInputPictureSize - _oldTotalSizeProgress))
                        {
                            FireSelectAllProgress(_runningIndex, _sizeRemaining, TempSize, _totalFileNumber);
                        }
                        else
                        {
                            FireSelectAllProgress(_runningIndex, (AllInputPictureSize - _oldTotalSizeProgress), TempSize, _totalFileNumber);
                        }
                    }
                    else if (IsAppleWifi)
                    {
                        FireSelectAllProgress(index, 0, 0, _currentItemBatch.Count);
                    }
                    else
                    {
                        if (_sizeRemaining <= (AllInputPictureSize - _oldTotalSizeProgress))
                        {
                            FireSelectAllProgress(_runningIndex, _sizeRemaining, TempSize, _totalFileNumber);
                        }
                        else
                        {
                            FireSelectAllProgress(_runningIndex, (AllInputPictureSize - _oldTotalSizeProgress), TempSize, _totalFileNumber);
                        }
                    }
                }
                else
                {
                    // The item can't be added to product, roll back quantity
                    _currentItemBatch.SetProductQuantity(index, 0);
                    ActiveUpsellHelper.Instance.quantityChanged(index, 0);
                    string errorMsg = "";
                    // The message shows only the text after the last backslash, e.g.
                    // "C:\dir\a.jpg" becomes "a.jpg"; with no backslash LastIndexOf returns -1 and
                    // the whole name is kept.
                    if (addResult == CanItemBeAddedToUSBResult.NullFile)
                    {
                        string fileName = productItem.InputSource.Source.OriginalFileName;
                        if (fileName == null)
                        {
                            errorMsg = MediaSupport.Instance.GetTextString("FormUSBSelectFiles.FileTooBigNullFile");
                        }
                        else
                        {
                            fileName = fileName.Substring(fileName.LastIndexOf("\\") + 1);
                            errorMsg = MediaSupport.Instance.GetTextStringSubst("FormUSBSelectFiles.FileTooBig", fileName);
                        }
                        FireSelectionResult(errorMsg);
                    }
                    else if (addResult == CanItemBeAddedToUSBResult.ExceededOne)
                    {
                        // ExceededOne: a Write1 select-all stops with the item left at 0. Write2,
                        // or Apple Wi-Fi during select-all, forces the item in at quantity 1 and
                        // reports total size against bytes already on the USB. A single tap raises
                        // the ExceededOne event instead. Any other select-all is aborted.
                        if (Write1 && _inSelectAll)
                        {
                            _abortSelectAll = true;
                            GoToPageNumber = index / _thumbsPerPage;
                            State["FormAddPicturesFromAnotherMedia.Bypass"] = "true";
                            return;
                        }
                        if (Write2)
                        {
                            _currentItemBatch.SetProductQuantity(index, 1);
                            ActiveUpsellHelper.Instance.quantityChanged(index, 1);
                            productItem = _currentItemBatch[index];
                            _USBProductInstance.AddProductItem(productItem);
                            int iItemProgress = (int)(((double)index / (double)_currentItemBatch.Count) * 100.0);
                            FireSelectAllProgress(index, AllInputPictureSize, TotalSizeProgress, _currentItemBatch.Count);
                            return;
                        }
                        if (!_inSelectAll)
                        {
                            State["FormAddPicturesFromAnotherMedia.Bypass"] = "true";
                            FireExceededOne("FormUSBSelectTN6Controller.ExceedOne");
                            return;
                        }
                        else if (IsAppleWifi)
                        {
                            State["FormAddPicturesFromAnotherMedia.Bypass"] = "true";
                            _currentItemBatch.SetProductQuantity(index, 1);
                            ActiveUpsellHelper.Instance.quantityChanged(index, 1);
                            productItem = _currentItemBatch[index];
                            _USBProductInstance.AddProductItem(productItem);
                            int iItemProgress = (int)(((double)index / (double)_currentItemBatch.Count) * 100.0);
                            FireSelectAllProgress(index, AllInputPictureSize, TotalSizeProgress, _currentItemBatch.Count);
                            return;
                        }
                        else
                        {
                            State["FormAddPicturesFromAnotherMedia.Bypass"] = "true";
                            _abortSelectAll = true;
                            GoToPageNumber = index / _thumbsPerPage;
                        }
                    }
                    else if (addResult == CanItemBeAddedToUSBResult.ExceededMaxUSBs)
                    {
                        // ExceededMaxUSBs always aborts select-all and records the page; the
                        // message with maxProducts is shown only when neither Write flag is set
                        // and the call is a single tap or from an Apple Wi-Fi device.
                        int maxProducts = 1;
                        SetupArchiveUSB archiveUSB = State["usb-helper"] as SetupArchiveUSB;
                        if (null != archiveUSB)
                        {
                            maxProducts = archiveUSB.MaxUSBsToSpan;
                        }
                        if (Write2)
                        {
                            State["FormAddPicturesFromAnotherMedia.Bypass"] = "true";
                            _abortSelectAll = true;
                            GoToPageNumber = index / _thumbsPerPage;
                            return;
                        }
                        if (Write1)
                        {
                            State["FormAddPicturesFromAnotherMedia.Bypass"] = "true";
                            _abortSelectAll = true;
                            GoToPageNumber = index / _thumbsPerPage;
                            return;
                        }
                        State["FormAddPicturesFromAnotherMedia.Bypass"] = "true";
                        _abortSelectAll = true;
                        GoToPageNumber = index / _thumbsPerPage;
                        if (!_inSelectAll||IsAppleWifi)
                        {
                            State["FormAddPicturesFromAnotherMedia.Bypass"] = "true";
                            errorMsg = MediaSupport.Instance.GetTextStringSubst("FormUSBSelectFiles.MaxUSBsExceeded", maxProducts.ToString());
                            FireSelectionResult(errorMsg);
                        }
                    }
                }
                // Reached after success, NullFile, and the non-returning ExceededOne and
                // ExceededMaxUSBs paths; e.g. index 25 with 12 thumbnails per page gives page 2.
                GoToPageNumber = index / _thumbsPerPage;
            }
			else
			{
				// A quantity of zero or less removes the item from the USB product.
				_USBProductInstance.RemoveProductItem( productItem );
			}
            ExceededOneFlag = false;
        }

		public override string GetThumbnailInfo(int index)
		{
			return " ";
		}

		public override string GetThumbnailID(int index)
		{
			// One-based label, e.g. index 0 shows "1".
			return (index + 1).ToString();
		}

		public override void SelectAll()
		{
            // Ignored while GoBack is set.
            if (GoBack)
            {
                return;
            }
            // Shared counters are reset before the worker starts because it and
            // SetThumbnailQuantity read them; the file total is counted here from _sizeRemaining,
            // which the setter then freezes for the run.
            _abortSelectAll = false;
            _inSelectAll = true;
            _oldTotalSizeProgress = 0;
            _newTotalSizeProgress = 0;
            _totalFileNumber = 0;
            _runningIndex = 0;
            _goToPageNumber = 0;
            GetTotalFileNumber(_sizeRemaining, out _totalFileNumber);
            SelectAllthd = new Thread(delegate() { DoSelectAll(); });
            SelectAllthd.Start();
            FireCreateSelectAllDlg();
		}

		/// <summary>
		/// Runs on the worker thread and sets each selectable item to quantity 1 through
		/// SetThumbnailQuantity, where items already at 1 return early. Only the first exception is
		/// logged; it also sets the abort flag. The flag is checked after each item, so
		/// AbortSelectAll from another thread stops the loop after the item in progress. Afterwards
		/// the shared state is reset and the dialog removal event is raised.
		/// </summary>
		public void DoSelectAll()
        {
			for (int i = 0; i < _currentItemBatch.Count; i++)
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
                        Log.LogErr("Exception in DoSelectAll, exception = {0}", ex.ToString());
                        _abortSelectAll = true;
                    }
                }
				if (_abortSelectAll)
				{
					break;
				}
            }
            _abortSelectAll = false;
            _inSelectAll = false;
            _totalFileNumber = 0;
            _runningIndex = 0;
            _oldTotalSizeProgress = 0;
            FireRemoveSelectAllDlg();
            if (SelectAllthd.IsAlive)
            {
                SelectAllthd.Abort();
            }
		}

        /// <summary>
        /// Only sets the flag; DoSelectAll sees it after its current item.
        /// </summary>
        public void AbortSelectAll()
        {
            _abortSelectAll = true;
        }

        public override bool NeedsSelectAllProgress
        {
            get
            {
                return true;
            }
        }

		/// <summary>
		/// Runs on the calling thread, setting each quantity to 0, which removes every item from
		/// the USB product.
		/// </summary>
		public override void DeselectAll()
		{
            State["FormAddPicturesFromAnotherMedia.Bypass"] = "false";
			for (int i = 0; i < _currentItemBatch.Count; i++)
				SetThumbnailQuantity(i, 0);
		}

		/// <summary>
		/// The user clicked on a thumbnail (when done in "one-step mode" for Add Pictures Tab)
		/// </summary>
		/// <param name="index">Index of the image in the current product list.</param>
		public override void HandleAction(int index)
		{
			// Records the tapped index, then finishes the same way as the done button.
			State[ "context-image-index" ] = index;
			HandleAction( );
		}

		/// <summary>
		/// The user clicked on he "previous" button while in the Add Picture tab.
		/// </summary>
		public override void HandlePrevious()
		{
			// Dropping the stored batch makes the next EnteringForm rebuild it from MIKE.
			State.Remove( "itembatch-information" );
			_currentItemBatch = null;
			base.HandlePrevious();
		}

		/// <summary>The user clicked on the "picture selection done" button</summary>
		public override void HandleAction()
		{
			// Caching stops before the product is prepared and control passes to the base
			// controller.
			StopCaching();  // shut down the image caching thread

            // Prepare the USB Product instance with the selected items for creation
            // The product instance is configured in the EnteringForm routine
            PopulateUSBProductInstance();

			// Pass this over to our master routine
			base.HandleAction();
		}

        
        /// <summary>
        /// Only an ArchiveUSBProductInstance is prepared for order creation; any other product type
        /// is left untouched.
        /// </summary>
        private void PopulateUSBProductInstance()
        {
            IProductInstance pi = _USBProductInstance;
            if (_USBProductInstance is ArchiveUSBProductInstance)
                pi.PrepareForOrderCreation();

            return;
        }
        
        public override bool ShowOrderTotal
		{
			get
			{
				// Show the order total 
				return true;
			}
		}
		
		public override string OrderTotal
		{
			get
			{
				// Total from the batch's pricing helper, formatted as currency text.
				decimal amt = _currentItemBatch.PricingHelper.Total;
				return PricingHelper.FormatAmount(amt);
			}
		}

		public override bool ShowMaxSelectable
		{
			get
			{
				return false;
			}
		}
		
		public override int TotalImages
		{
			get
			{
				// Counts items in the USB product, not in the batch; PrintsOrdered reports the
				// same number.
				return _USBProductInstance.NumberOfItemsInProduct;
			}
		}
		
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
				return 0;
			}
		}
							
		/// <summary>
		/// Total number of thumbnails, regardless of their selectability.
		/// </summary>
		public override int NumberOfThumbnails
		{
			get
			{
				// Handle the case where we are initializing the screen
				if(null == _currentItemBatch)
				{
					return 0;
				}
				else
				{
					return _currentItemBatch.Count;
				}
			}
		}
		
		/// <summary>
		/// One cache per thumbnail size is kept in ThumbnailCacheTable, keyed by the size as text,
		/// and built over the current batch on first use; sizes above 250 draw from
		/// medium-resolution source images.
		/// </summary>
		protected override ThumbnailCache ThumbnailCache
		{
			get
			{
                // Check the cache table
                Hashtable cacheTable = ThumbnailCacheTable;
                string s = ThumbnailSize.ToString();
                if (cacheTable.Contains(s))
                {
                    return (ThumbnailCache)cacheTable[s];
                }

                // Create it if it doesn't exist
                ThumbnailCache cache = new ThumbnailCache(_currentItemBatch, (uint)ThumbnailSize, _thumbsPerPage, CacheFuturePagesCount, CachePastPagesCount, 0, -1);
                if (ThumbnailSize > 250)
                {
                    cache.SourceRes = ImageSize.Medium;
                }
                cacheTable[s] = cache;
                return cache;
            }
		}

		protected override void ThumbnailCache_OnImageReady(int pageIndex, int imageIndexWithinPage, int imageIndexOverall, Image img)
		{
			// Reading Size probes the image; if that throws, the event is dropped without marking
			// the item.
			if (null != img)
			{
				try
				{
					Size s = img.Size;
					// make sure the image is still valid
				}
				catch
				{
					// clear out the invalid image and return
					return;
				}
			}

			// Mark an unselectable item
            if (null == img)
            {
                // A null image marks the item unselectable, so DoSelectAll skips it and
                // FlushFailedThumbnails flushes it; marking happens even for images outside the
                // current page.
                _currentItemBatch.MarkItemUnselectable(imageIndexOverall);
            }

			// Make sure this image is in the current page
			if (pageIndex != _currentPage)
				return;

			// Let the view know the image has changed
			RaiseThumbnailReady(imageIndexOverall, img);
		}
		
		public override bool MinimumProductQuantitiesOrdered( out string failedDestination )
		{
			failedDestination = null;
            // No minimum quantity applies, so the failed destination is always null.
            return true;		// Any number is okay for us
		}

		public override int NumberOfSelectableThumbnails
		{
			get
			{
				return _currentItemBatch.NumberOfSelectableProducts;
			}
		}
		
        public override bool IsVideoSelectable
		{
			get
			{
                return true;    // Video sources can be selected for this product.
            }
		}

		/// <summary>
		/// Left empty so video items stay selectable, matching IsVideoSelectable.
		/// </summary>
		protected override void MarkVideoSourceProductsUnSelectable()
		{
		}

		public override bool EditableSource(int index)
		{
            return false;
		}

		/// <summary>
		/// Only the upper bound of index is checked; a missing product item gives false.
		/// </summary>
		public override bool IsVideoSource(int index)
		{
			bool isVideoSource = false;
			if (index < _currentItemBatch.Count)
			{
				IProductItem pi = _currentItemBatch.GetProductItem(index, 0);
				if (null != pi)
				{
					isVideoSource = pi.InputSource.Source is VideoSource;
				}
			}
			return isVideoSource;
		}
        /// <summary>
        /// Same lookup as IsVideoSource, testing for an ImageSource instead.
        /// </summary>
        public virtual bool IsImageSource(int index)
        {
            bool isImageSource = false;
            if (index < _currentItemBatch.Count)
            {
                IProductItem pi = _currentItemBatch.GetProductItem(index, 0);
                if (null != pi)
                {
                    isImageSource = pi.InputSource.Source is ImageSource;
                }
            }
            return isImageSource;
        }

        /// <summary>
        /// Because this returns false, the message branch of ExtractVideoThumbnailClicked is taken
        /// unless a subclass overrides it.
        /// </summary>
        public override bool IsVideoFrameExtractionSupported(int index)
		{
            return false;
        }

        /// <summary>
        /// Returns an empty string for non-video items, out-of-range indices or any exception,
        /// which is logged.
        /// </summary>
        protected override string VideoFormat(int index)
        {
            string format = "";
            try
            {
                if (index < _currentItemBatch.Count)
                {
                    IProductItem pi = _currentItemBatch.GetProductItem(index, 0);
                    if ((null != pi) &&
                        (pi.InputSource.Source is VideoSource))
                    {
                        IVideoSource vidSrc = pi.InputSource.Source as IVideoSource;
                        if (null != vidSrc)
                        {
                            format = vidSrc.Format;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("There was a problem setting the video format...return an empty string {0}", ex.ToString());
            }
            return format;
        }

        /// <summary>
        /// Same lookup as VideoFormat, returning the codec.
        /// </summary>
        protected override string VideoCodec(int index)
        {
            string codec = "";
            try
            {
                if (index < _currentItemBatch.Count)
                {
                    IProductItem pi = _currentItemBatch.GetProductItem(index, 0);
                    if ((null != pi) &&
                        (pi.InputSource.Source is VideoSource))
                    {
                        IVideoSource vidSrc = pi.InputSource.Source as IVideoSource;
                        if (null != vidSrc)
                        {
                            codec = vidSrc.Codec;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("There was a problem setting the video codec...return an empty string {0}", ex.ToString());
            }
            return codec;
        }

        /// <summary>
        /// Formats the duration as hours:minutes:seconds, e.g. 1 h 2 min 5 s gives "01:02:05";
        /// empty unless the source is a video that supports frame extraction.
        /// </summary>
        public override string VideoTime(int index)
        {
            string returnString = "";
            try
            {
                if (index < _currentItemBatch.Count)
                {
                    IProductItem pi = _currentItemBatch.GetProductItem(index, 0);
                    if (pi != null)
                    {
                        IVideoSource vidSrc = pi.InputSource.Source as IVideoSource;
                        if (null != vidSrc && vidSrc.FrameExtractionSupported)
                        {
                            TimeSpan ts = vidSrc.Duration;
                            string videoTime = string.Format("{0:00}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds);
                            returnString = videoTime;
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                Log.LogErr("VideoTime - exception : {0}\n{1}", ee.Message, ee.StackTrace);
            }
            return returnString;
        }

        public override void ExtractVideoThumbnailClicked(int index)
        {
            if (!IsVideoFrameExtractionSupported(index))
            {
                // Format and codec fill the unsupported-format message, and the dialog waits for
                // OK before returning.
                string format = VideoFormat(index);
                string codec = VideoCodec(index);
                string unsupportedMessage = MediaSupport.Instance.GetTextStringSubst("FormVideoExtraction.UnSupportedVideoFormat", format, codec);

                Log.LogWarn("Video format is unsupported: format - " + format + ", codec - " + codec + " .");
                KioskMessageWindowXL msg = new KioskMessageWindowXL();
                msg.LabelDatabaseKeys = "Common.OK";
                msg.ButtonDatabaseKeys = "Dialog.Button.OK";
                msg.MessageDatabaseKey = unsupportedMessage;
                msg.BackgroundDatabaseKey = "Dialog.Background.Alert";
                msg.ShowDialog();
                int result = msg.ButtonPressed;
                msg = null;
                return;
            }

            // The batch, a one-item context batch and the index are stored so the
            // "context-itembatch-info" branch of EnteringForm can merge the result when the screen
            // is entered again.
            State["itembatch-information"] = _currentItemBatch;

            ItemBatchInformation contextPIC = new ItemBatchInformation(State, _currentItemBatch[index]);
            contextPIC.SelectedIndex = 0;

            State["context-itembatch-info"] = contextPIC;
            State["context-image-index"] = index;
            StopCaching();
            Navigate( "extractVideo" );
        }

        // remove duplicate product items created from wireless image and scan
        // the pictures show up in the review screen if we have duplicate files
        private bool CleanUpDuplicateProductItems()
        {
            // Sorting by SourceID and then newest edit first means each source's most recently
            // edited item comes first and is kept. A later item with the same SourceID from a
            // wireless or doc-scanner collection (case-insensitive match) is deleted from MIKE
            // when its ProductRefs are null or empty. E.g. three unreferenced wireless items for
            // source 7 edited at T3 > T2 > T1: T2 and T1 are deleted.
            bool r = false;
            ISession session = SessionManager.Instance.GetTaskSession( State.TaskId );
            _mike = session.GetBusinessObject( "mike" ) as MIKE;
            IProductItem[] productItems = _mike.GetAllItems(_defaultProductID, State["application-name"].ToString());
            var sortedItems = productItems.OrderBy(pi => pi.InputSourceID.SourceID).ThenByDescending(pi => pi.LastAppliedEditTimestamp);
            IProductItem[] sortedProductItems = sortedItems.ToArray();
            for (int i = 0; i < sortedProductItems.Length; i++)
            {
                if (i > 0)
                {
                    if (sortedProductItems[i].InputSource.CollectionName.ToLower().Contains("source-collection-wireless") || sortedProductItems[i].InputSource.CollectionName.ToLower().Contains("source-collection-docscanner"))
                    {
                        try
                        {
                            if (sortedProductItems[i].InputSourceID.SourceID == sortedProductItems[i - 1].InputSourceID.SourceID)
                            {
                                if (sortedProductItems[i].ProductRefs != null)
                                {
                                    if (sortedProductItems[i].ProductRefs.Count() == 0)
                                    {
                                        _mike.DeleteItem(sortedProductItems[i]);
                                        r = true;
                                    }
                                }
                                else
                                {
                                    _mike.DeleteItem(sortedProductItems[i]);
                                    r = true;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Exceptions whose message is the null-reference text are swallowed;
                            // any other exception is rethrown.
                            if (!e.Message.Contains("Object reference not set to an instance of an object."))
                            {
                                throw;
                            }
                        }
                    }
                }
            }
            // True when any item was deleted; EnteringForm does not use the result.
            return r;
        }
		public override void FlushFailedThumbnails()
		{
			// Caching stops before flushing; the loop checks for a null batch on each pass and
			// flushes the cached image of each unselectable item.
			StopCaching();
			// Double-check and flush the failed thumbnails using the old indexing method
            for (int i = 0; (null != _currentItemBatch) && (i < _currentItemBatch.Count); i++)
            {
                // Mark an unselectable item
                if (!_currentItemBatch.IsItemSelectable(i))
                {
                    FlushCacheImage(i);
                }
            }
        }
   } // end FormUSBSelectTN6 Controller class
} //end of namespace
