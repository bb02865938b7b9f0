/*
 * Holds the product items of one input source collection together with a parallel array of
 * quantities, for the preview thumbnail strip and the print item collection. Construction reads
 * the application name, media type, default product and destinations from the UI process state. It
 * takes the collection name from an override or the session state and counts the sources through
 * MIKE. GetBatchItems then loads the items, creates items for sources lacking one, and builds the
 * quantities. Quantities set by SetProductQuantity are also kept in a hashtable keyed by item ID,
 * so they survive reloads. MIKE, the state, the pricing helper and the logger are fetched lazily
 * and are not serialized.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ProductSupport;
using static Velneto.RetailPlatform.Config.UserModeSettings;



using Velneto.PM.Common.Session;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.Views.Preview;

namespace Velneto.PM.Views.Preview
{
    /// <summary>
    /// Supplies names of products for the preview ImageStrip control in the
    /// PreviewView
    /// 
    /// </summary>
    [Serializable]
    [CLSCompliant(false)]
    public class ItemBatchInformation : Velneto.RetailPlatform.Imaging.ImageObjects.ThumbnailCache.ISupplyRenderables, IBatchInformation, AppObjects.INeedToBeUpdatedForRestoredSession
    {
        /// <summary>
        /// Uses the session's current input source collection, then loads or creates its items.
        /// </summary>
        public ItemBatchInformation(Microsoft.ApplicationBlocks.UIProcess.State state)
        {
            Initialize(state);
            GetBatchItems();
        }

        /// <summary>
        /// A null or whitespace collection name falls back to the session's current collection, as
        /// the single-argument constructor does.
        /// </summary>
        public ItemBatchInformation(Microsoft.ApplicationBlocks.UIProcess.State state, string currentInputSourceCollection)
        {
            Initialize(state, currentInputSourceCollection);  // overrideCurrentInputSourceCollectionName
            GetBatchItems();
        }

        /// <summary>
        /// Builds a one-item batch without calling GetBatchItems. The quantity is the item's number
        /// of product refs, or 0 when it has none.
        /// </summary>
        public ItemBatchInformation(Microsoft.ApplicationBlocks.UIProcess.State state, IProductItem item)
        {
            Initialize(state);
            _items = new IProductItem[] { item };
            if (item.ProductRefs != null)
                _itemQuantities = new int[] { item.ProductRefs.Length };
            else
                _itemQuantities = new int[] { 0 };
        }
        
        /// <summary>
        /// Compares by reference and returns -1 when absent, unlike GetProductItemIndex(item),
        /// which returns 0.
        /// </summary>
        public int FindItemIndex(IProductItem item)
        {
            for (int i = 0; i < _items.Length; i++)
            {
                if (_items[i] == item)
                {
                    return i;
                }
            }
            return -1;
        }
        
        /// <summary>
        /// Splices the new items in after insertAfterIndex, and the new quantity slots stay 0.
        /// Example: 5 old items, insertAfterIndex 1, 2 new items: old 0..1 stay, the new ones land
        /// at 2..3, and old 2..4 move to 4..6. An insertAfterIndex of -1 inserts at the front. MIKE
        /// is not updated.
        /// </summary>
        public void InsertNewProductItems(List<IProductItem> newProdItems, int insertAfterIndex)
        {
            IProductItem[] oldItems = _items;
            int newLength = oldItems.Length + newProdItems.Count;
            _items = new IProductItem[newLength];

            int[] oldQuantities = _itemQuantities;
            _itemQuantities = new int[newLength];

            Array.Copy(oldItems, _items, insertAfterIndex + 1);
            newProdItems.CopyTo(_items, insertAfterIndex + 1);
            Array.Copy(oldItems, insertAfterIndex + 1, _items, insertAfterIndex + newProdItems.Count + 1, oldItems.Length - (insertAfterIndex + 1));

            Array.Copy(oldQuantities, _itemQuantities, insertAfterIndex + 1);
            Array.Copy(oldQuantities, insertAfterIndex + 1, _itemQuantities, insertAfterIndex + newProdItems.Count + 1, oldItems.Length - (insertAfterIndex + 1));
        }

        public void GetBatchItems()
        {
            // Batch is not valid
            if (_inputSourceCollectionName == null)
            {
                // With no collection there are no items; Count and NumberOfProducts then return 0.
                _items = null;
                return;
            }

            _items = MIKE.GetItems(_inputSourceCollectionName, null, _applicationName);

            bool wasExactMatchingSourceCreated = false;
            // Here we create a product item for the previously selected single product only if there are no
            // product items already created.  
            if (_items == null || _items.Length == 0)
            {
                // First load of a collection with no items yet: one item per source in _sources,
                // which GetNumberOfSources filled during Initialize.
                if (_numberOfSources > 0)
                {
                    // After calling CreateItems, the _items array will hold a Product item for
                    // every Input source in inputSourceCollectionName.
                    string destination = GetDestination(_mediaType, _defaultProduct);
                    foreach (IInputSource source in _sources)
                    {
                        MIKE.CreateItem((Velneto.PM.MIKEObjects.IProductItem)null, source, _defaultProduct, destination, _applicationName, null); 
                    }
                    _items = MIKE.GetItems(_inputSourceCollectionName, null, _applicationName);

                    wasExactMatchingSourceCreated = true;
                }
            }

            if (wasExactMatchingSourceCreated == false)
            {
                // this is the case where following a job that said 'create a product for each source'
                // came another job that said, no, just create a product for the first source.  We have
                // extra products and shopping cart items and input sources from the first job.
                // delete the cart items and items that are associated with input sources which are not in this input
                // collection

                if (_items != null && _items.Length < _numberOfSources)
                {
                    // Collects the distinct input sources that already have an item, so that only
                    // the uncovered sources get new items.
                    ArrayList listOfCollectionSources = new ArrayList();
                    for (int i = 0; i < _items.Length; i++)
                    {
                        if (!listOfCollectionSources.Contains(_items[i].InputSource))
                        {
                            listOfCollectionSources.Add(_items[i].InputSource);
                        }
                    }

                    // Example: 3 sources and items only for source A give a count of 1 < 3, so
                    // items are created for the other two sources and the list is reloaded.
                    // GetSources here uses whatever InputTypesFilter GetNumberOfSources left on
                    // MIKE.
                    if (listOfCollectionSources.Count < _numberOfSources)
                    {
                        // create new product items for the source items for this input source collection
                        IInputSource[] sources = MIKE.GetSources(_inputSourceCollectionName);
                        string destination = GetDestination(_mediaType, _defaultProduct);
                        for (int i = 0; i < sources.Length; i++)
                        {
                            if (listOfCollectionSources.Contains(sources[i]))
                                continue;
                            MIKE.CreateItem((Velneto.PM.MIKEObjects.IProductItem)null,sources[i],_defaultProduct, destination , _applicationName, null);
                        }
                        _items = MIKE.GetItems(_inputSourceCollectionName, null, _applicationName);	
                    }
                }
            }

            // Assemble the _itemQuantities array which parallels the _items array
            // for quick access by GetProductQuantity().
            _itemQuantities = new int[_items.Length];

            // Quantity per item comes in three steps, each overriding the last: the product ref
            // count; then 1 if the source's "selectedHint" is true and the count was 0; then any
            // stored hashtable value. Example: no refs, hint true and a stored 3 give 3.
            int i2 = 0;
            bool bSelected = false;
            foreach (IProductItem item in _items)
            {
                if (item.ProductRefs != null)
                {
                    _itemQuantities[i2] = item.ProductRefs.Length;
                }
                else
                    _itemQuantities[i2] = 0;
                if (item.InputSource.ClientData.ContainsKey("selectedHint"))
                {
                    bSelected = (bool)item.InputSource.ClientData["selectedHint"];
                    if (bSelected && _itemQuantities[i2] == 0)
                    {
                        _itemQuantities[i2] = 1;
                    }
                }

				// A failed lookup or cast is swallowed, so the item keeps the quantity from the
				// earlier steps and the loop goes on.
				try
				{
					// use a hashtable to persist product item selections
					if (_itemQuantitiesHT != null && _itemQuantitiesHT.ContainsKey(item.Identifier.ItemID))
					{
						int quantity = (int)_itemQuantitiesHT[item.Identifier.ItemID];
						_itemQuantities[i2] = quantity;
					}

				}
				catch (Exception)
				{
				}

                i2++;
            }
        }

		#region New Version Code (Support for Single and Collection InputSourceCollection)
		private void Initialize(Microsoft.ApplicationBlocks.UIProcess.State state)
		{
            Initialize(state, null);  // pass overrideCurrentInputSourceCollectionName
		}

        private void Initialize(Microsoft.ApplicationBlocks.UIProcess.State state, String overrideCurrentInputSourceCollectionName)
        {
            // A fresh hashtable on each Initialize means stored quantities last only as long as
            // this object.
            _state = state;
			// added a hashtable to persist product selections
			// state only works in the current view
			_itemQuantitiesHT = new Hashtable();

            // get current input source collection and initialize file system
            ISession session = SessionManager.Instance.GetTaskSession(CurrentState.TaskId);
            // The "session-state" hashtable and the state keys read below must be present, or
            // ToString on a missing value throws.
            Hashtable sessionState = session.GetBusinessObject("session-state") as Hashtable;
            if (! string.IsNullOrWhiteSpace(overrideCurrentInputSourceCollectionName))
            {
                _inputSourceCollectionName = overrideCurrentInputSourceCollectionName;
            }
            else
            if (sessionState.Contains("current-input-source-collection"))
                _inputSourceCollectionName = sessionState["current-input-source-collection"].ToString();
            else
                _inputSourceCollectionName = null;

            //make sure all the state information is already present
            _applicationName = state["application-name"].ToString();
            _mediaType = state["media-type"].ToString();
            _defaultProduct = state["default-product"].ToString();
            // The return values are not used; these calls are made to set _destination and
            // _service_print_destination.
            GetStateValue_Destination(state);
            GetStateValue_btc_destination(state);

            GetNumberOfSources();
        }

        /// <summary>
        /// Leaves an empty string when the key is missing or null, so later string calls on the
        /// field don't see null.
        /// </summary>
        private string GetStateValue_Destination(Microsoft.ApplicationBlocks.UIProcess.State state)
        {
            _destination = "";
            if (state.Contains("Destination") && state["Destination"] != null)
            {
                _destination = (string)state["Destination"];
            }
            return _destination;
        }

        private string GetStateValue_btc_destination(Microsoft.ApplicationBlocks.UIProcess.State state)
        {
            _service_print_destination = "";
            if (state.Contains("btc-destination") && state["btc-destination"] != null)
            {
                _service_print_destination = (string)state["btc-destination"];
            }
            return _service_print_destination;
        }

        /// <summary>
        /// The behind-the-counter thermal flag is set when _destination is
        /// "BehindTheCounterThermal" and the service destination lacks "kiosk", or when the service
        /// destination contains "btcThermal". The first destination the product manager offers is
        /// used, with warnings if there are several, and an empty string if there are none.
        /// ProductMediaKey is only logged.
        /// </summary>
        private string GetDestination(string mediaType, string product)
        {
            bool isBTCThermalDestination = false;
            // test destination first
            Logger.LogInfo( "GetDestination: _destination = " + _destination + " and  _service_print_destination=" + _service_print_destination );
            if (_destination.Equals("BehindTheCounterThermal") && !_service_print_destination.Contains("kiosk"))
            {
                isBTCThermalDestination = true;
            }

            if (_service_print_destination.IndexOf("btcThermal") >= 0)
                isBTCThermalDestination = true;

            string ProductMediaKey = product + ":-:" + mediaType + ":-:" + isBTCThermalDestination.ToString();
            Logger.LogInfo("GetDestination: ProductMediaKey = " + ProductMediaKey);
            string[] destinations = null;
            string destination = "";
            ProductSupportMgr.Mgr.GetProductDestinationsAvailable(product, mediaType, isBTCThermalDestination, out destinations);
            if (destinations != null && destinations.Length > 0)
            {
                if (destinations.Length > 1)
				{
					Logger.LogWarn( "****Multiple destinations are available for this Product which may cause an issue! count="+ destinations.Length );
					int index = 0;
					foreach (String dest in destinations)
					{
						Logger.LogWarn( "Multiple destinations for product available: " + index + "=" + dest );
						index++;
					}
				}
                destination = destinations[0];
            }
            Logger.LogInfo("GetDestination: Destination=" + destination);

            return destination;
        }

        /// <summary>
        /// Stores the old counts so the totals are logged only when one of them changes. With no
        /// collection name, it returns before touching MIKE, and all counts keep their values.
        /// </summary>
        private void GetNumberOfSources()
        {
            int oldSources = _numberOfSources;
            int oldImageSources = _numberOfImageSources;
            int oldVideoSources = _numberOfVideoSources;
            int oldAudioSources = _numberOfAudioSources;

			// There isn't any reason to do this if we are only dealing with a single source.
			if (_inputSourceCollectionName == null)
				return;

            bool numbersChanged = false;

            // InputTypesFilter is state on the shared MIKE object and stays set after this method,
            // affecting later GetSources calls. Image is the filter when no input file types are
            // given.
            MIKE.InputTypesFilter = InputSourceFilter.Image;

            if (CurrentState.Contains("input-file-types") && CurrentState["input-file-types"] != null)
            {
                UserModeSetting innerUserModeSetting;
                innerUserModeSetting = new UserModeSetting("UM_VIDEO_EXTRACTION_ENABLED");

                bool videoExtractionUserSettingsHidden = innerUserModeSetting.Hidden;
                bool videoExtractionEnabled = innerUserModeSetting.IsEnabled("UM_VIDEO_EXTRACTION_ENABLED");

                bool useIPSInputSourceCollection = false;

                // Video sources are counted only when video extraction is enabled and its setting
                // is not hidden, or when the media type is "CD".
                if (videoExtractionEnabled == true && videoExtractionUserSettingsHidden == false)
                {
                    useIPSInputSourceCollection = true;
                }
                else
                {
                    if (CurrentState.Contains("media-type") && CurrentState["media-type"] != null)
                    {
                        string mediaType = CurrentState["media-type"].ToString();

                        if (mediaType.Equals("CD"))
                        {
                            useIPSInputSourceCollection = true;
                        }
                    }
                }

                // Each listed type sets the filter to count that type alone, and its flag is added
                // to oldFilter, whose union becomes the final filter. Example: "Image,Audio" ends
                // with Image|Audio. A listed but disallowed "Video" adds nothing and leaves
                // _numberOfVideoSources unchanged. With no recognised type the filter ends as
                // None.
                InputSourceFilter oldFilter = InputSourceFilter.None;
                MIKE.InputTypesFilter = InputSourceFilter.None;

                string[] imports = new string[0];
                string str = CurrentState["input-file-types"].ToString();
                imports = str.Split(',');
                for (int i = 0; i < imports.Length; i++)
                {
                    // Empty entries, such as from a trailing comma, are skipped.
                    if (imports[i].Length > 0)
                    {
                        if (imports[i].Equals("Image"))
                        {
                            MIKE.InputTypesFilter = InputSourceFilter.Image;
                            oldFilter |= InputSourceFilter.Image;
                            _numberOfImageSources = MIKE.GetSources(_inputSourceCollectionName).Length;
                            if (_numberOfImageSources != oldImageSources)
                            {
                                numbersChanged = true;
                            }
                        }
                        if (imports[i].Equals("Video"))
                        {
                            if (useIPSInputSourceCollection == true)
                            {
                                MIKE.InputTypesFilter = InputSourceFilter.Video;
                                oldFilter |= InputSourceFilter.Video;
                                _numberOfVideoSources = MIKE.GetSources(_inputSourceCollectionName).Length;
                                if (_numberOfVideoSources != oldVideoSources)
                                {
                                    numbersChanged = true;
                                }
                            }
                        }
                        if (imports[i].Equals("Audio"))
                        {
                            MIKE.InputTypesFilter = InputSourceFilter.Audio;
                            oldFilter |= InputSourceFilter.Audio;
                            _numberOfAudioSources = MIKE.GetSources(_inputSourceCollectionName).Length;
                            if (_numberOfAudioSources != oldAudioSources)
                            {
                                numbersChanged = true;
                            }
                        }
                        // "All" widens the final filter but is not counted separately.
                        if (imports[i].Equals("All"))
                        {
                            MIKE.InputTypesFilter = InputSourceFilter.All;
                            oldFilter |= InputSourceFilter.All;
                        }
                    }
                }

                // set the filter back to the filter that was used previously
                MIKE.InputTypesFilter = oldFilter;
            }

            // The total and _sources are read under the combined filter set above.
            _sources = MIKE.GetSources(_inputSourceCollectionName);
            _numberOfSources = _sources.Length;
            if (_numberOfSources != oldSources)
            {
                numbersChanged = true;
            }

            if (numbersChanged)
            {
                Logger.LogInfo("Source collection {0} has {1} total sources: {2} Image sources, {3} Video sources, {4} Audio sources",
                    _inputSourceCollectionName, _numberOfSources, _numberOfImageSources, _numberOfVideoSources, _numberOfAudioSources);
            }
        }
        #endregion

        #region Implementation of IBatchInformation

        /// <summary>
        /// Throws if the batch has no items or the index is outside _items.
        /// </summary>
        public IProductItem this[int index]
        {
            get
            {
                return _items[index];
            }
        }

        /// <summary>
        /// Implementation of ISupplyRenderables.GetObjectAtIndex
        /// </summary>
        public object GetObjectAtIndex(int index)
        {
            return _items[index];
        }

        /// <summary>
        /// Return the file name of an input source
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public string GetItemFilename(int index)
        {
            IProductItem item = _items[index];
            // Throws InvalidCastException if the source does not implement ISource4.
            return ((Velneto.RetailPlatform.Input.ISource4)item.InputSource.Source).Title;
        }

        /// <summary>
        /// Set the SequenceID for GetSequenceIDForProdIndex() to return.
        /// </summary>
        public string SequenceId
        {
            set { _sequenceId = value; }
        }

        /// <summary>
        /// Set the product quantity to be added to each ProductItem created by the liason.
        /// </summary>
        public int Quantity
        {
            set { _quantity = value; }
        }

        public int Count
        {
            get
            {
                return _items == null ? 0 : _items.Length;
            }
        }

        public Velneto.RetailPlatform.Input.IRenderable GetRenderableImage(int index)
        {
            if (_items == null)
                return null;

            // Items not valid for output yield null, except video items, which still get a
            // thumbnail.
            if (!(_items[index].ItemIsValidForOutput) && !(_items[index].InputSource.Source is Velneto.RetailPlatform.Imaging.ImageObjects.VideoSource))
                return null;

            // Use the product as the renderable, if availble.
            Velneto.RetailPlatform.Input.IRenderable renderable = _items[index].RenderProductItem();
            // When the item renders nothing, the input source itself is used if it is renderable.
            if (renderable == null)
            {
                // use the input source for videos
                renderable = _items[index].InputSource.Source as Velneto.RetailPlatform.Input.IRenderable;
            }
            return renderable;
        }

		/// <summary>
		/// Mark an item's quantity as unselectable.
		/// </summary>
		/// <param name="index">ItemIndex</param>
		public void MarkItemUnselectable(int index)
		{
			// The flag lives on the product item itself, so anything else holding the same item
			// sees the change.
			_items[index].ItemIsValidForOutput = false;
		}

		/// <summary>
		/// Mark an item's quantity as selectable.
		/// </summary>
		/// <param name="index">ItemIndex</param>
		public void MarkItemSelectable(int index)
		{
			_items[index].ItemIsValidForOutput = true; 
		}

		public bool IsItemSelectable(int index)
		{
			return _items[index].ItemIsValidForOutput;
		}

		public int SelectedIndex
		{
			get { return _selectedIndex; }
			set { _selectedIndex = value; }
		}
		
		/// <summary>
		/// Throws if _items is null, whereas NumberOfProducts returns 0.
		/// </summary>
		public int NumberOfSelectableProducts
		{
			get
			{
				int count = 0;
				for ( int i = 0; i < _items.Length; i++ )
				{
					if ( IsItemSelectable(i) )
						count++;
				}
				return count;
			}
		}

		public int NumberOfProducts
		{
			get { return _items == null ? 0 : _items.Length; }
		}

        /// <summary>
        /// Enlargements are not supported; each AddEnlargement variant does nothing and returns 0.
        /// </summary>
        public bool EnlargementsSupported
        {
            get { return false; }
        }

        public int AddEnlargement(int index, string productID)
        {
            return 0;
        }

        public int AddEnlargement(ProductInstanceIdentifier identifier, string productID, string destination, int serviceLevel)
        {
            return 0;
        }

        public int AddNewDefaultProductEnlargement(ProductInstanceIdentifier identifier, string productID, string destination, int serviceLevel)
        {
            return 0;
        }

        public PricingHelper PricingHelper
        {
            get 
            {
                // The helper is cached once fetched; it stays null while there is no task session.
                if (_pricingHelper == null)
                {
					ISession session = SessionManager.Instance.GetTaskSession(CurrentState.TaskId);
					if (session != null)
					{
						_pricingHelper = (PricingHelper)session.GetBusinessObject("pricing-helper");
					}
                }
                return _pricingHelper;
            }
        }
        #endregion

        /// <summary>
        /// Unlike the video and audio counts, this recounts, which also resets MIKE's filter and
        /// _sources.
        /// </summary>
        public int NumberOfImageSources
        {
            get
            {
                GetNumberOfSources();
                return _numberOfImageSources;
            }
        }

        public int NumberOfVideoSources
        {
            get { return _numberOfVideoSources; }
        }

        public int NumberOfAudioSources
        {
            get { return _numberOfAudioSources; }
        }

        public string ApplicationName
        {
            get { return _applicationName; }
        }

        public string InputSourceCollection
        {
            get { return _inputSourceCollectionName; }
        }

        #region IPrintItemCollection Members

        public Velneto.RetailPlatform.Input.IRenderable GetIRenderable(int index)
        {
            return _items[index].RenderProductItem();
        }

        public string GetProductSequenceID(int index)
        {
            // The same sequence ID is returned for every index.
            return _sequenceId;
        }

        public string GetProductFilename(int index)
        {
            return GetItemFilename(index);
        }

        /// <summary>The size in bytes of the file of the item's picture.</summary>
        public double GetProductFileSize(int index)
        {
            // Throws InvalidCastException if the source does not implement ISource5.
            return ((Velneto.RetailPlatform.Input.ISource5)_items[index].InputSource.Source).FileSizeBytes;
        }

        /// <summary>Reads the batch's items (and their quantities) from MIKE again, after items were deleted there.</summary>
        public void RefreshItemsFromMike()
        {
            GetBatchItems();
        }

        public int GetProductQuantity(int index)
        {
            return _itemQuantities[index];
        }
        /// <summary>
        /// Writes the quantity to the array and to the hashtable keyed by item ID, so GetBatchItems
        /// applies it again after a reload. Exceptions, such as from an index outside the arrays,
        /// are logged and not rethrown.
        /// </summary>
        public void SetProductQuantity(int index, int quantity)
        {
            try
            {
                if (_itemQuantities.Length > (index - 1))
                {
                    _itemQuantities[index] = quantity;
                }

                // persists product item selection
                if (_items != null)
                {
                    IProductItem item = _items[index];
                    if (item != null)
                    {
                        if (_itemQuantitiesHT != null)
                        {
                            _itemQuantitiesHT[item.Identifier.ItemID] = quantity;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogErr("SetProductQuantity() failed: {0}", ex.ToString());
            }
        }

        public bool GetProductResolutionWarning(int index)
        {
            // True when the item's resolution is not OK for its product.
            return !this[index].ProductResolutionOK;
        }

        public int NumberOfSources
        {
            get
            {
                GetNumberOfSources();
                return _numberOfSources;
            }
        }

        public void MarkProductUnselectable(int index)
        {
        }

        #endregion

        #region IPrintItemCollection2 Members

        public IProductItem GetProductItem(int prodIndex, int itemIndex)
        {
            // itemIndex is not used; each product position holds one item.
            return (IProductItem)_items[prodIndex];
        }

        /// <summary>
        /// A missing item gives 0, the same as the first item, so callers cannot tell the two
        /// apart.
        /// </summary>
        public int GetProductItemIndex(IProductItem productItem)
        {
            int idx = GetProductItemIndex(productItem, 0);
            if (idx < 0)
                idx = 0;
            return idx;
        }

        public int GetProductItemIndex(IProductItem productItem, int startIndex)
        {
            int result = -1;
            if (_items != null && _items.Length > 0)
            {
                for (int i = startIndex; i < _items.Length; i++)
                {
                    if (_items[i] == productItem)
                    {
                        result = i;
                        break;
                    }
                }
            }
            return result;
        }

        public string GetProductProductID(int index)
        {
            return _items[index].ProductID;
        }

        public IVideoSource GetVideoSource(int index)
		{
            IProductItem item = _items[index];
            bool itemIsVideo = item.InputSource.Source is VideoSource;

            if (itemIsVideo)
            {
                return item.InputSource.Source as IVideoSource;
            }
            return null;
		}

        #endregion



        /// <summary>
        /// Adds sources to MIKE and creates a product item for each added source. When index is the
        /// last source, the sources are appended one at a time. Otherwise they are inserted at
        /// index+1 in reverse order, which keeps their order. Example: [a, b] after index 2 inserts
        /// b at 3, then a at 3, so a sits at 3 and b at 4. Returns 0 and resets SelectedIndex.
        /// </summary>
        public int AddNewProductItems(int index, Velneto.RetailPlatform.Input.ISource[] sourceArray)
        {
            Velneto.RetailPlatform.Input.ISource[] sourceArray2add = new Velneto.RetailPlatform.Input.ISource[1];
            List<IProductItem> newItems = null;

            bool toTheEnd = false;
            if ((index + 1) == _numberOfSources)
            {
                toTheEnd = true;
            }
            if (toTheEnd)
            {
                for (int i = 0; i < sourceArray.Length; i++)
                {
                    sourceArray2add[0] = sourceArray[i];
                    MIKE.AddSources(sourceArray2add, _inputSourceCollectionName, _applicationName);
                }
            }
            else
            {
                for (int i = sourceArray.Length-1; i >= 0; i--)
                {
                    sourceArray2add[0] = sourceArray[i];
                    MIKE.InsertInputSources( (index+1),sourceArray2add, _inputSourceCollectionName, _applicationName);
                }
            }
           GetNumberOfSources();

           IInputSource[] sources = MIKE.GetSources(_inputSourceCollectionName);
            string destination = GetDestination(_mediaType, _defaultProduct);
            // Any source in the collection whose OriginalFileName equals that of an added source
            // gets a new item.
            for (int i=0; i < _numberOfSources; i++)
            {
                bool matchfound = false;
                for (int s = 0; s < sourceArray.Length; s++)
                {
                    Velneto.RetailPlatform.Input.ISource iSrc = sourceArray[s];
                    if (iSrc.OriginalFileName.Equals(sources[i].Source.OriginalFileName))
                    {
                        matchfound = true;
                    }
                }
                
                if (matchfound)
                {
                    if (newItems == null)
                    {
                        newItems = new List<IProductItem>();
                    }
                    IProductItem prodItem = MIKE.CreateItem((Velneto.PM.MIKEObjects.IProductItem)null, sources[i], _defaultProduct, destination, _applicationName, null);  // Since we'll place the items in the right order below, we won't need to search for the place to put the new item now.
                    newItems.Add(prodItem);
                }
            }

            //Updating _items and _itemQuantities data structures is sufficient to reflect a new order since they are
            // delivery-site specific.
            if (newItems != null)
            {
                // New items go after all existing items in _items, whatever their position in
                // MIKE, and their quantities start at 0.
                IProductItem[] oldItems = _items;
                _items = new IProductItem[oldItems.Length + newItems.Count];
                Array.Copy(oldItems, _items, oldItems.Length);
                newItems.CopyTo(_items, oldItems.Length);

                int[] oldQuantities = _itemQuantities;
                _itemQuantities = new int[_items.Length];
                Array.Copy(oldQuantities, _itemQuantities, oldQuantities.Length);
            }

			SelectedIndex = 0;
           return SelectedIndex;
        }

        /// <summary>
        /// Returns the count of products that have shown a resolution warning.
        /// </summary>
        /// <returns></returns>
        public int ResolutionWarningCount()
        {
            // Only items with a quantity above 0 count, so a deselected low-resolution item adds
            // no warning.
            int count = 0;
            for (int i = 0; i < _items.Length; i++)
            {
                if (_itemQuantities[i] > 0 && !_items[i].ProductResolutionOK )
                {
                    count++;
                }
            }
            return count;
        }

        #region state update for restored session

        /// <summary>
        /// Replaces each item and source with the version from the restored session's MIKE. An
        /// exception is logged, and the entries refreshed before it keep their new values.
        /// </summary>
        public void UpdateForRestoredSession(Microsoft.ApplicationBlocks.UIProcess.State state)
        {
            _state = state;
            try
            {
                if (_items != null)
                {
                    for (int i = 0; i < _items.Length; ++i)
                    {
                        IProductItem tempItem = _items[i];
                        _items[i] = BatchInformation.RefreshProductItem(this.MIKE, tempItem);
                    }
                }
                if (_sources != null)
                {
                    for (int i = 0; i < _sources.Length; ++i)
                    {
                        IInputSource tempInputSource = _sources[i];
                        _sources[i] = BatchInformation.RefreshInputSource(this.MIKE, tempInputSource);
                    }                    
                }
            }
            catch (Exception ex)
            {
                Logger.LogErr("UpdateForRestoredSession: exception during processing: {0}", ex);
            }
        }


        #endregion

		#region Variables
		private string _inputSourceCollectionName;
		private string _applicationName;
		private string _mediaType;
        private string _defaultProduct;
		private string _destination = "";
		private int _selectedIndex;
        private int _numberOfSources;
        private int _numberOfImageSources;
        private int _numberOfVideoSources;
        private int _numberOfAudioSources;
        private string _sequenceId = "";
		private int _quantity;
		private string _service_print_destination = "";

        /// <summary>
        /// Fields marked NonSerialized come back null after deserialization and are rebuilt by the
        /// lazy properties below; the items, sources and quantities are serialized.
        /// </summary>
        [NonSerialized]
        private MIKE _mike;
        private IInputSource[] _sources;
        [NonSerialized]
        private Microsoft.ApplicationBlocks.UIProcess.State _state;
		[NonSerialized]
		private PricingHelper _pricingHelper;
        [NonSerialized]
        private LoggingHelper _log;

		// The _items array plus one parallel array rounds
		// out the data structures for dealing with product items.
		private IProductItem[] _items;
		/// <summary>
		/// Parallel to _items: the same length, and the quantity of _items[i] is at index i.
		/// </summary>
		private int[] _itemQuantities;
		/// <summary>
		/// Maps an item's ItemID to its quantity, so selections survive GetBatchItems replacing
		/// both arrays.
		/// </summary>
		private Hashtable _itemQuantitiesHT;
		#endregion


        private LoggingHelper Logger
        {
            get
            {
                if (_log == null)
                    _log = new LoggingHelper("ItemBatchInformation");
                return _log;
            }
        }

		/// <summary>
		/// Without a state, falls back to the controller state of the frontmost container's active
		/// view.
		/// </summary>
		private Microsoft.ApplicationBlocks.UIProcess.State CurrentState
        {
            get
            {
                if (_state == null)
                    _state = Microsoft.ApplicationBlocks.UIProcess.KioskFormViewManager.FrontmostContainer.GetActiveView().Controller.State;
                return _state;
            }
        }

        /// <summary>
        /// Taken from the task session's "mike" business object; the as-cast leaves null if that
        /// object is not a MIKE.
        /// </summary>
        private MIKE MIKE
        {
            get
            {
                if (_mike == null)
                {
                    ISession session = SessionManager.Instance.GetTaskSession(CurrentState.TaskId);
					_mike = session.GetBusinessObject("mike") as MIKE;
                }
                return _mike;
            }
        }
    }
}
