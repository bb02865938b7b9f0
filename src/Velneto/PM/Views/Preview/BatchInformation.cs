/*
 * Keeps the ordered list of product instances that a preview screen shows for one batch of input
 * sources, and hands them out by index for rendering, quantities and edits. Each constructor first
 * runs Initialize, which reads settings from the workflow State and the task session. It then
 * fills _products from the MIKE object's products for the input source collection, from a base
 * product's related instances, or from an array it is given. Edits such as enlargements, new
 * products, inserted copies and deletions go through the MIKE object first. Then _products is
 * either reloaded by GetBatchProducts or spliced by hand. Fields marked NonSerialized are rebuilt
 * lazily or by UpdateForRestoredSession after a session is restored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using MIKE = Velneto.PM.MIKEObjects;

using Velneto.RetailPlatform.Input;
using static Velneto.RetailPlatform.Imaging.ImageObjects.ThumbnailCache;
using Velneto.RetailPlatform.Imaging.ImageObjects;

using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Logging;
using static Velneto.RetailPlatform.Config.UserModeSettings;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.ProductSupport;


namespace Velneto.PM.Views.Preview
{
    /// <summary>
    /// Serializable so it can be stored with a session. Fields marked NonSerialized come back as
    /// null after deserialization, and their properties or UpdateForRestoredSession rebuild them.
    /// </summary>
    [Serializable]
	[System.CLSCompliant (false)]
    public class BatchInformation : ISupplyRenderables, INeedToBeUpdatedForRestoredSession, IBatchInformation
    {
        #region members
        /// <summary>
        /// Held lazily by the MIKE property, which fetches the "mike" business object from the task
        /// session on first use.
        /// </summary>
        [NonSerialized]
        private MIKE.MIKE _mike = null;
        /// <summary>
        /// When set, GetBatchProducts limits _products to instances whose workflow name matches
        /// _applicationName and that share this product's first input source.
        /// </summary>
        private MIKE.IProductInstance _baseProduct = null;

        /// <summary>
        /// Name of the input source collection that sources and products are looked up by. When it
        /// is null, GetNumberOfSources does nothing and GetBatchProducts leaves _products null.
        /// </summary>
        private string _inputSourceCollectionName = null;
        /// <summary>
        /// Passed as the product ID filter to the MIKE product queries. It stays null unless a
        /// constructor that takes it sets it.
        /// </summary>
        private string _productIDFilter = null;
        /// <summary>
        /// Passed as the application or workflow name to every MIKE create and query call.
        /// FindRelatedProductItems also compares it with WorkflowName. Initialize may add the
        /// default product and a service level to it.
        /// </summary>
        private string _applicationName = "unknown";
        /// <summary>
        /// Media type used for enlargements of products other than the default product. It comes
        /// from state, or else from the batch configuration for _mediaType.
        /// </summary>
        private string _enlargementMediaType = null;
        /// <summary>
        /// Source counts cached by GetNumberOfSources. Each call compares the new values with these
        /// to decide whether to log.
        /// </summary>
        private int _numberOfSources = 0;
        private int _numberOfImageSources = 0;
        private int _numberOfVideoSources = 0;
        private int _numberOfAudioSources = 0;
        /// <summary>
        /// Index the view should navigate to. AddNewProducts sets it from the number of products it
        /// added.
        /// </summary>
        private int _selectedIndex = 0;
        
        [NonSerialized]
        private PricingHelper _pricingHelper = null;
        
        [NonSerialized]
        private LoggingHelper _log = null;
        /// <summary>
        /// The products this instance exposes by index, in display order. It is null when there is
        /// no input source collection; DeleteAllProducts leaves it empty.
        /// </summary>
        private MIKE.IProductInstance[] _products = null;
        private string _mediaType = "unknown";
        /// <summary>
        /// Compared with "btc" in AddEnlargement(int, string) to pick _mediaType instead of the
        /// enlargement media type.
        /// </summary>
        private string _output_immediacy = "";
        /// <summary>
        /// Both destinations are filled only as a side effect of the log formatting in Initialize,
        /// and GetDestination reads them to decide whether output is behind the counter.
        /// </summary>
        private string _destination = "";
        private string _service_print_destination = "";
        /// <summary>
        /// Product ID used when products are created for sources, and the product that DoublePrints
        /// acts on.
        /// </summary>
        private string _defaultProduct = "unknown";
        /// <summary>
        /// When this state value equals "true" in any case, Initialize adds the default product and
        /// service level to _applicationName.
        /// </summary>
        private string _refreshProducts = "";
        /// <summary>
        /// When true, GetIRenderable renders the first product item instead of the whole product,
        /// as it does for video sources.
        /// </summary>
        private bool _alwaysrenderitem = false;
        /// <summary>
        /// Rebuilt through CurrentState from the frontmost view's controller when it is null, or
        /// set again by UpdateForRestoredSession.
        /// </summary>
        [NonSerialized]
        private State _state = null;
        #endregion
        /// <summary>
        /// This constructor is used when processing a single item to include in a work flow.
        /// </summary>
        /// <param name="state"></param>
        /// <param name="productIDFilter"></param>
        public BatchInformation(State state, string productIDFilter, IProductItem productItem)
        {
            // Initialize must run first: it sets _destination and _service_print_destination,
            // which GetDestination reads, and also _mediaType and _applicationName.
            Initialize(state);

            // activate product
            string dest = GetDestination(_mediaType, productIDFilter); 
            // One new item is made for the given item's input source under the filter product, and
            // a product wraps it. The product is kept out of the shopping cart and then registered
            // with the MIKE object.
            IProductItem item = MIKE.CreateItem((Velneto.PM.MIKEObjects.IProductItem)null, productItem.InputSource, 
                productIDFilter, _mediaType, _applicationName, null);
            MIKE.IProductInstance product = MIKE.CreateProduct(productIDFilter, dest, 
                _mediaType, _applicationName);
            product.AllowProductInShoppingCart = false;
            product.AddProductItem(item);
            MIKE.AddProduct(product);

            // total number of products
            _products = MIKE.GetProductsForSource(productItem.InputSource.Identifier, productIDFilter, _applicationName);
        }


        /// <summary>
        /// Loads the batch for the current input source collection and creates default products if
        /// none exist yet.
        /// </summary>
        public BatchInformation(State state)
        {
            Initialize(state);
            GetBatchProducts(true);
        }

        /// <summary>
        /// A value that is not a string becomes null here, so Initialize falls back to the
        /// collection name stored in session state.
        /// </summary>
        public BatchInformation(State state, object currentInputSourceCollection)
        {
            string convertString = currentInputSourceCollection as string;
            Initialize(state, convertString);
            GetBatchProducts(true);
        }

        /// <summary>
        /// Loads only existing products that match the filter; nothing is created for sources.
        /// </summary>
        public BatchInformation(State state, string productIDFilter)
        {
            Initialize(state);
            _productIDFilter = productIDFilter;
            GetBatchProducts(false);
        }

        public BatchInformation(State state, string productIDFilter, bool createProducts)
        {
            Initialize(state);
            _productIDFilter = productIDFilter;
            GetBatchProducts(createProducts);
        }

        /// <summary>
        /// Uses the caller's array as it is, with no lookup. Later edits replace the array
        /// reference rather than change the caller's array, except UpdateProduct and quantity
        /// changes.
        /// </summary>
        public BatchInformation(State state, MIKE.IProductInstance[] products)
        {
            Initialize(state);
            _products = products;
        }

        /// <summary>
        /// BaseProduct is set before GetBatchProducts, so the reload takes the related-instance
        /// path. This holds only if an input source collection name was found.
        /// </summary>
        public BatchInformation(State state, MIKE.IProductInstance baseProduct)
        {
            Initialize(state);
            this.BaseProduct = baseProduct;
            GetBatchProducts(false);
        }

        /// <summary>
        /// Builds _products from the baseProduct's own items, one entry per item, taking the first
        /// product that each item refers to. An item with no product references makes this index
        /// past the array end.
        /// </summary>
        public BatchInformation(State state, MIKE.IProductInstance baseProduct, bool unrelated)
        {
            Initialize(state);

            // get all items that have the same input source 
            // as the entering baseProduct
            IProductItem[] items = baseProduct.GetProductItems();
            int numItems = items.Length;
            _products = new MIKE.IProductInstance[numItems];
            for (int n=0; n<numItems; n++)
            {
                _products[n] = items[n].ProductRefs[0];
            }
        }

        /// <summary>
        /// Reloads _products without creating products for sources. BaseProduct and
        /// _productIDFilter still apply.
        /// </summary>
        public void UpdateProducts()
        {
            GetBatchProducts(false);
        }

        /// <summary>
        /// Insert newly created products (from selecting copies on thumbnail view)
        /// into the _products member variable
        /// </summary>
        /// <param name="newProds"></param>
        /// <param name="insertAfterIndex"></param>
        public void InsertNewProducts(List<MIKE.IProductInstance> newProds, int insertAfterIndex)
        {
            //for the insert, _products list has to be reversed
            newProds.Reverse();

            // Splices the reversed list into place. For example, with 4 products, insertAfterIndex
            // 1 and new list [X,Y] (reversed to [Y,X]), the result is p0,p1,Y,X,p2,p3. The
            // caller's list is reversed in place as well.
            MIKE.IProductInstance[] tempProds = _products; 
            _products = new MIKE.IProductInstance[tempProds.Length + newProds.Count];
            Array.Copy(tempProds, _products, insertAfterIndex+1);
            newProds.CopyTo(_products, insertAfterIndex + 1);
            Array.Copy(tempProds, insertAfterIndex+1, _products, insertAfterIndex+newProds.Count+1, tempProds.Length - (insertAfterIndex+1));
        }

        /// <summary>
        /// This method updates the _products array with a new product instance
        /// at the specified index
        /// </summary>
        public void UpdateProduct(int index, MIKE.IProductInstance newProduct)
        {
            // Replaces only the local entry; nothing is registered with or removed from the MIKE
            // object.
            _products[index] = newProduct;
        }

        private void Initialize(State state)
        {
            Initialize(state, null);
        }

        public string InputSourceCollection
        {
            get
            {
                return _inputSourceCollectionName;
            }
        }

        /// <summary>
        /// Reads every setting from the given state and the task session. The State is stored first
        /// because CurrentState, and so the session lookup, depends on it.
        /// </summary>
        private void Initialize(State state, string overrideCurrentInputSourceCollectionName)
        {
            _state = state;

            ISession session = SessionManager.Instance.GetTaskSession(CurrentState.TaskId);
            Hashtable sessionState = session.GetBusinessObject("session-state") as Hashtable;

            // Which collection is used is chosen in this order: an explicit override that is not
            // blank, then "current-input-source-collection" from the session's "session-state"
            // table, otherwise none.
            if (!string.IsNullOrWhiteSpace(overrideCurrentInputSourceCollectionName))
            {
                _inputSourceCollectionName = overrideCurrentInputSourceCollectionName;
            }
            else if (sessionState.Contains("current-input-source-collection"))
            {
                _inputSourceCollectionName = sessionState["current-input-source-collection"].ToString();
            }
            else
            {
                _inputSourceCollectionName = null;
            }

            string msg = "Initialize: ";
            if (state.Contains("application-name") && state["application-name"] != null)
            {
                _applicationName = state["application-name"].ToString();
            }

            if (state.Contains("media-type") && state["media-type"] != null)
            {
                _mediaType = state["media-type"].ToString();
                msg += String.Format("media-type={0} ", _mediaType);
            }
            else
            {
                msg += String.Format("media-type (not in state but has value)={0} ", _mediaType);
            }

            // These two calls also assign _destination and _service_print_destination. Removing
            // them along with the log text would leave GetDestination reading empty strings.
            msg += String.Format("Destination={0} ", GetStateValue_Destination(state));
            msg += String.Format("btc-destination={0} (_service_print_destination)", GetStateValue_btc_destination(state));

            if (state.Contains("output-immediacy") && state["output-immediacy"] != null)
            {
                // Cast directly, so a non-string value in state throws here rather than being
                // converted.
                _output_immediacy = (string)state["output-immediacy"];
                msg += String.Format("output-immediacy={0} ", _output_immediacy);
            }

            if (state.Contains("RefreshProducts") && state["RefreshProducts"] != null)
            {
                _refreshProducts = (string)state["RefreshProducts"];
                msg += String.Format("RefreshProducts={0} ", _refreshProducts);
            }

            Logger.LogInfo(msg);


            // The state value wins. Otherwise the batch configuration maps the current media type
            // to an enlargement media type.
            if (state.Contains("enlargement-media-type") && state["enlargement-media-type"] != null)
            {
                _enlargementMediaType = state["enlargement-media-type"].ToString();
            }
            else
            {
                //check the batchconfiguration file
                BatchConfigurationHelper bcHelp = new BatchConfigurationHelper();
                _enlargementMediaType = bcHelp.GetEnlargementsMediaType(_mediaType);
            }

            if (state.Contains("default-product") && state["default-product"] != null)
            {
                _defaultProduct = state["default-product"].ToString();
            }
            // Runs after default-product has been read, so the default product is included. For
            // example, application "Prints", default product "4x6" and service-type "2" give
            // "Prints4x6-SL2". Leaving out service-type gives "Prints4x6".
            if (_refreshProducts.ToLower().Equals("true"))
            {
                string serviceLevelDisp = "";
                if (state.Contains("service-type") && state["service-type"] != null)
                {
                    serviceLevelDisp = "-SL" + state["service-type"].ToString();
                }
                _applicationName = _applicationName + _defaultProduct + serviceLevelDisp;
            }

            // Called last because it needs _inputSourceCollectionName and the media type settings
            // above.
            GetNumberOfSources();
        }
        /// <summary>
        /// Resets the field to empty before reading, so a missing or null "Destination" clears any
        /// earlier value.
        /// </summary>
        private string GetStateValue_Destination(State state)
        {
            _destination = "";
            if (state.Contains("Destination") && state["Destination"] != null)
            {
                _destination = (string)state["Destination"];
            }
            return _destination;
        }

        /// <summary>
        /// Same pattern for "btc-destination". GetDestination searches this value for "kiosk" and
        /// "btcThermal".
        /// </summary>
        private string GetStateValue_btc_destination(State state)
        {
            _service_print_destination = "";
            if (state.Contains("btc-destination") && state["btc-destination"] != null)
            {
                _service_print_destination = (string)state["btc-destination"];
            }
            return _service_print_destination;
        }

        /// <summary>
        /// Created on first use because the field is not serialized.
        /// </summary>
        private LoggingHelper Logger
        {
            get
            {
                if (_log == null)
                    _log = new LoggingHelper("BatchInformation");

                return _log;
            }
        }

        /// <summary>
        /// Falls back to the frontmost view controller's State when none was stored, such as after
        /// deserialization when UpdateForRestoredSession has not run.
        /// </summary>
        private State CurrentState
        {
            get
            {
                if (_state == null)
                {
                    _state = KioskFormViewManager.FrontmostContainer.GetActiveView().Controller.State;
                }
                return _state;
            }
        }
        /// <summary>
        /// Counts the sources in the collection per media type by changing the MIKE object's shared
        /// InputTypesFilter and asking for sources each time. It leaves the filter set to the
        /// combined types, and logs only when a count changed.
        /// </summary>
        private void GetNumberOfSources()
        {
            // allow us to watch when the number of sources changes
            int lastNumSources = _numberOfSources;
            int lastNumImageSources = _numberOfImageSources;
            int lastNumVideoSources = _numberOfVideoSources;
            int lastNumAudioSources = _numberOfAudioSources;

            // if there's no input source collection, nothing to be done
            if (_inputSourceCollectionName == null)
                return;
            // The filter starts as image-only. Without an "input-file-types" state value it stays
            // that way, so the total is the image count, and _numberOfImageSources itself is not
            // updated on that path.
            bool hasChanged = false;
            // default the input types filter to image sources
            MIKE.InputTypesFilter = InputSourceFilter.Image;
            if ((CurrentState.Contains("input-file-types")) && (CurrentState["input-file-types"] != null))
            {
                //helps us retain all previous functionality
                UserModeSetting videoSetting = new UserModeSetting("UM_VIDEO_EXTRACTION_ENABLED");
                bool hideSetting = videoSetting.Hidden;
                bool valueSetting = videoSetting.IsEnabled("UM_VIDEO_EXTRACTION_ENABLED");
                bool checkVideoSetting = false;
                // Video sources are counted only when the video extraction user-mode setting is
                // enabled and not hidden, or else when the media type is exactly "CD".
                if ((valueSetting == true) && (hideSetting == false))
                {
                    checkVideoSetting = true;
                }
                else if ((CurrentState.Contains("media-type")) && (CurrentState["media-type"] != null))
                {
                    string mediaType;
                    mediaType = CurrentState["media-type"].ToString();
                    if (mediaType.Equals("CD"))
                    {
                        checkVideoSetting = true;
                    }
                }

                InputSourceFilter savedFilter = InputSourceFilter.None;
                // set the current input types filter to include only the specified types
                MIKE.InputTypesFilter = InputSourceFilter.None;
                string[] inputTypes = new string[0];
                string inputSrcStr = CurrentState["input-file-types"].ToString();
                inputTypes = inputSrcStr.Split(',');
                for (int n = 0; n < inputTypes.Length; n++)
                {
                    // Empty entries, such as those from a trailing comma, are skipped. Matching is
                    // exact and case-sensitive.
                    if (inputTypes[n].Length > 0)
                    {
                        if (inputTypes[n].Equals("Image"))
                        {
                            MIKE.InputTypesFilter = InputSourceFilter.Image;
                            savedFilter |= InputSourceFilter.Image;
                            _numberOfImageSources = MIKE.GetSources(_inputSourceCollectionName).Length;
                            if (_numberOfImageSources != lastNumImageSources)
                            {
                                hasChanged = true;
                            }
                        }

                        if (inputTypes[n].Equals("Video"))
                        {
                            if (checkVideoSetting == true)
                            {
                                {
                                    MIKE.InputTypesFilter = InputSourceFilter.Video;
                                    savedFilter |= InputSourceFilter.Video;
                                    _numberOfVideoSources = MIKE.GetSources(_inputSourceCollectionName).Length;
                                    if (_numberOfVideoSources != lastNumVideoSources)
                                    {
                                        hasChanged = true;
                                    }
                                }
                            }
                        }

                        if (inputTypes[n].Equals("Audio"))
                        {
                            MIKE.InputTypesFilter = InputSourceFilter.Audio;
                            savedFilter |= InputSourceFilter.Audio;
                            _numberOfAudioSources = MIKE.GetSources(_inputSourceCollectionName).Length;
                            if (_numberOfAudioSources != lastNumAudioSources)
                            {
                                hasChanged = true;
                            }
                        }
                        // "All" adds every type to the combined filter but does not update any
                        // per-type count.
                        if (inputTypes[n].Equals("All"))
                        {
                            MIKE.InputTypesFilter = InputSourceFilter.All;
                            savedFilter |= InputSourceFilter.All;
                        }
                    }
                }
                // now apply the combined filter of all requested types
                MIKE.InputTypesFilter = savedFilter;
            }
            // The total uses whatever filter is in effect now: the combined requested types, or
            // image-only when no types were given.
            _numberOfSources = MIKE.GetSources(_inputSourceCollectionName).Length;
            if (_numberOfSources != lastNumSources)
            {
                hasChanged = true;
            }

            if (hasChanged)
            {
                Logger.LogInfo("Source collection {0} has {1} total sources: {2} Image sources, {3} Video sources, {4} Audio sources",
                _inputSourceCollectionName, _numberOfSources, _numberOfImageSources, _numberOfVideoSources, _numberOfAudioSources);
            }
        }

        /// <summary>
        /// Fills _products in this order: nothing without a collection; related instances when a
        /// base product is set; otherwise the collection's products. When createProducts is true,
        /// it also creates default products for sources that have none and applies the selection
        /// hints.
        /// </summary>
        private void GetBatchProducts(bool createProducts)
        {
            if (_inputSourceCollectionName == null)
            {
                _products = null;
                return;
            }

            // if this instance represents a position in a workflow tree, return only the items related to it 
            if (this.BaseProduct != null)
            {
                _products = FindRelatedProductInstances(this.BaseProduct);
                return;
            }


            // Products come back in the order the MIKE object returns them for the collection,
            // filter and application name.
            _products = MIKE.GetProductsForSourceCollection(_inputSourceCollectionName, _productIDFilter, _applicationName);
            bool createdMoreProducts = false;
            if (_products == null || _products.Length == 0)
            {
                // The first-time case: no products yet but sources exist, so one default product
                // per source is created for the whole collection and each is registered.
                if (_numberOfSources > 0)
                {
                    if (createProducts)
                    {
                        string dest = GetDestination(_mediaType, _defaultProduct);

                        Logger.LogInfo("Creating products: prod=" + _defaultProduct + "; dest=" + dest + "; app=" +
                            _applicationName + "; src-coll=" + _inputSourceCollectionName);
                        _products = MIKE.CreateProducts(_defaultProduct, dest, _mediaType, _applicationName, _inputSourceCollectionName);
                        for (int n = 0; n < _products.Length; n++) 
                            MIKE.AddProduct(_products[n]);

                        createdMoreProducts = true;
                    }
                }
            }

            // check for products that were deleted or created because of source changes
            // get the total number of products and products all related to this instance (sources in the BOSS collection)
            if (!createdMoreProducts)
            {
                // Existing products are checked for sources that were added later. Each distinct
                // input source across all product items is gathered, and when fewer are found than
                // sources counted, each missing source gets its own default product.
                if (createProducts)
                {
                    // also some not created
                    ArrayList actualInputSources = new ArrayList();
                    for (int n = 0; n < _products.Length; n++)
                    {
                        IProductItem[] productItems = _products[n].GetProductItems();
                        for (int i = 0; i < productItems.Length; i++)
                        {
                            if (!actualInputSources.Contains(productItems[i].InputSource))
                                actualInputSources.Add(productItems[i].InputSource);
                        }
                    }

                    // Depends on _numberOfSources being current. Initialize refreshes it, but a
                    // later reload uses the last cached count.
                    if (actualInputSources.Count < _numberOfSources)
                    {
                        MIKE.IInputSource[] newSources = MIKE.GetSources(_inputSourceCollectionName);
                        string dest = GetDestination(_mediaType, _defaultProduct);
                        for (int n = 0; n < newSources.Length; n++)
                        {
                            if (actualInputSources.Contains(newSources[n]))
                                continue;
                            MIKE.IProductItem item = MIKE.CreateItem((Velneto.PM.MIKEObjects.IProductItem)null, newSources[n],
                                _defaultProduct, _mediaType, _applicationName, null);
                            MIKE.IProductInstance product = MIKE.CreateProduct(_defaultProduct, dest, _mediaType, _applicationName);
                            product.AddProductItem(item);
                            MIKE.AddProduct(product);
                        }
                        // Queried again so the new products appear in the collection's own order
                        // rather than appended.
                        _products = MIKE.GetProductsForSourceCollection(_inputSourceCollectionName, _productIDFilter, _applicationName);
                    }
                }
            }

            // Only the first item's input source of each product is checked. A source whose
            // ClientData holds "selectedHint" = true gets quantity 1; other quantities are left as
            // they are.
            if (createProducts)
            {
                // check the selectedhint and set quantity  to 1
                for (int n = 0; n < _products.Length; n++)
                {
                    IProductItem[] item = _products[n].GetProductItems();
                    if (item[0].InputSource.ClientData.ContainsKey("selectedHint"))
                    {
                        bool selected = (bool)item[0].InputSource.ClientData["selectedHint"];
                        if (selected)
                        {
                            _products[n].Quantity = 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the given sources to the collection after position index, creates one product per
        /// added source and appends those products to the end of _products. It returns the index to
        /// navigate to.
        /// </summary>
        public int AddNewProducts(int index, ISource[] sourceArray, bool allowProductInShoppingCart)
        {
            ISource[] newSources = new ISource[1];
            List<MIKE.IProductInstance> tempProds = null;

            bool addLastSourceOnly = false;
            // When index is the last source, the sources are simply appended one at a time.
            // Otherwise each is inserted at index+1 in reverse order. For example, [A,B] with
            // index 2 inserts B at 3 and then A at 3, which leaves A at 3 and B at 4.
            if (index + 1 == _numberOfSources)
            {
                addLastSourceOnly = true;
            }
            if (addLastSourceOnly)
            {
                for (int x = 0; x < sourceArray.Length; x++)
                {
                    newSources[0] = sourceArray[x];
                    MIKE.AddSources(newSources, this._inputSourceCollectionName, _applicationName);
                }
            }
            else
            {
                for (int x = sourceArray.Length - 1; x >= 0; x--)
                {
                    newSources[0] = sourceArray[x];
                    MIKE.InsertInputSources(index + 1, newSources, this._inputSourceCollectionName, _applicationName);
                }
            }

            // The source count is refreshed first, because the loop below walks the updated
            // collection by _numberOfSources.
            GetNumberOfSources();
            MIKE.IInputSource[] inputSourceArray = MIKE.GetSources(this._inputSourceCollectionName);
            string dest = GetDestination( _mediaType, _defaultProduct);

            //first, after adding the new sources, create a product for "copies". This might corrupt the order of products 
            //with the current implementation of GetBatchProducts(), but its better the sources go downwards.
            //To keep the correct order of the sources the new sources have to be inserted in reverse order.
            for (int n = _numberOfSources - 1; n >= 0; n--)
            {
                bool recorded = false;
                for (int x = 0; x < sourceArray.Length; x++)
                {
                    ISource currSource = sourceArray[x];
                    if (currSource.OriginalFileName.Equals(inputSourceArray[n].Source.OriginalFileName))
                    {
                        recorded = true;
                    }
                }
                if (recorded == true)
                {
                    if (tempProds == null)
                    {
                        tempProds = new List<MIKE.IProductInstance>();
                    }
                    MIKE.IProductItem item = MIKE.CreateItem((Velneto.PM.MIKEObjects.IProductItem)null, inputSourceArray[n],
                        _defaultProduct, _mediaType, _applicationName, null);
                    MIKE.IProductInstance product = MIKE.CreateProduct(_defaultProduct, dest, _mediaType, _applicationName);
                    product.AllowProductInShoppingCart = allowProductInShoppingCart;
                    product.AddProductItem(item);
                    // Each new product is registered with the MIKE object relative to the current
                    // first product, while the local array is only appended to below.
                    MIKE.InsertProduct(_products[0], product, true);
                    tempProds.Add(product);
                }
            }
            
            // then afterwards we can update the _products array
            if (tempProds != null)
            {
                MIKE.IProductInstance[] existingProds = _products;
                _products = new MIKE.IProductInstance[existingProds.Length + tempProds.Count];
                Array.Copy(existingProds, _products, existingProds.Length);
                // The new products go after all existing ones, with no reload from the MIKE
                // object.
                tempProds.CopyTo(_products, existingProds.Length);
            }
            // set SelectedIndex to have the bggraphics view control navigate to the last selected(added) product
            if (tempProds != null)
                SelectedIndex = tempProds.Count;
            else //this means, that we just selected the source again for kiosk workflows
                SelectedIndex = 0;
            return SelectedIndex;
        }

        /// <summary>
        /// Looks up the product's destinations for the media type and a behind-the-counter flag,
        /// and returns the first one, or an empty string when none is available.
        /// </summary>
        private string GetDestination(string mediaType, string product)
        {
            bool behindTheCounter = false;
            Logger.LogInfo("GetDestination: _destination = " + _destination + " and  _service_print_destination=" + _service_print_destination);
            // Behind the counter is true when the destination is "BehindTheCounterThermal" and the
            // service destination does not contain "kiosk", or when the service destination
            // contains "btcThermal" anywhere. For example, "BehindTheCounterThermal" with
            // "kiosk-1" gives false.
            if (_destination.Equals("BehindTheCounterThermal") &&
                !_service_print_destination.Contains("kiosk"))
            {
                behindTheCounter = true;
            }
            if (_service_print_destination.IndexOf("btcThermal") >= 0)
            {
                behindTheCounter = true;
            }
            // Built only for the log line; the lookup below takes the same three values
            // separately.
            string productMediaKey = product + ":-:" + mediaType + ":-:" + behindTheCounter.ToString();
            Logger.LogInfo("GetDestination: ProductMediaKey = " + productMediaKey);
            string[] productDestinations = null;

            string destination = "";

            ProductSupportMgr.Mgr.GetProductDestinationsAvailableConsiderServiceLevel(product, mediaType, behindTheCounter, out productDestinations);
            if (productDestinations != null)
            {
                if (productDestinations.Length == 0)
                {
                    //Do nothing, use default destination.
                }
                else if (productDestinations.Length > 1)
                {
                    // With more than one match, the first entry is used after every option is
                    // logged as a warning.
                    Logger.LogWarn("****Multiple destinations are available for this Product which may cause an issue! count=" + productDestinations.Length);

                    int element = 0;
                    foreach (string dest in productDestinations)
                    {
                        Logger.LogWarn("Multiple destinations for product available: " + element + "=" + dest);
                        element += 1;
                    }
                    destination = productDestinations[0];
                }
                else
                {
                    destination = productDestinations[0];
                }
            }
            Logger.LogInfo("GetDestination: Destination=" + destination);
            return destination;
        }
        /// <summary>
        /// Maps a destination to a media type name by checking thermal, lab, ink jet and laser in
        /// that order. Anything unrecognised, including an empty destination, gives "thermal".
        /// </summary>
        private string GetMediaTypeForDestination(string dest)
        {
            string media = "thermal";
            if (DestinationMgr.Mgr.IsThermalDestination(dest))
                media = "thermal";
            else if (DestinationMgr.Mgr.IsLabDestination(dest))
                media = "lab";
            else if (DestinationMgr.Mgr.IsInkJetDestination(dest))
                media = "inkjet";
            else if (DestinationMgr.Mgr.IsLaserDestination(dest))
                media = "laser";

            return media;
        }
        /// <summary>
        /// Gets every item on the instance's first input source and keeps those whose first product
        /// reference has a WorkflowName equal to _applicationName. It returns the array with the
        /// matches moved to the front and their number in count.
        /// </summary>
        private MIKE.IProductItem[] FindRelatedProductItems(MIKE.IProductInstance instance,
                                                               ref int count)
        {
            // gather all items sharing this instance's input source
            // Since we're activating multiple products for a single source
            // in the action graph, only return the ones that are related to
            // the passed in instance.  That is, their workflow name 
            // will match this instance's workflow name.
            IProductItem[] selfItemList = instance.GetProductItems();
            // Since we will be adding a single product per selected source,
            // there will be only a single instance in this array.
            MIKE.IInputSource actionSource = selfItemList[0].InputSource;

            // find all product instances matching the ones needed
            IProductItem[] items = actionSource.GetProductItems();
            // Matches are packed in place into the array from GetProductItems. Entries at count
            // and beyond are leftovers, so callers must use count, not Length.
            int hits = 0;
            for (int n = 0; n < items.Length; n++)
            {
                // Null items and items that belong to no product are skipped.
                if (items[n] == null)
                    continue;
                if (items[n].ProductRefs.Length == 0)
                    continue;

                if (items[n].ProductRefs[0].WorkflowName.Equals(_applicationName))
                {
                    items[hits] = items[n];
                    hits++;
                }
            }

            count = hits;
            return items;
        }

        /// <summary>
        /// Turns the first count related items into their first product references. The result has
        /// exactly count entries.
        /// </summary>
        private MIKE.IProductInstance[] FindRelatedProductInstances(MIKE.IProductInstance instance)
        {
            int count = 0;
            IProductItem[] items = FindRelatedProductItems(instance, ref count);

            MIKE.IProductInstance[] results = new MIKE.IProductInstance[count];
            for (int n=0; n<count; n++)
            {
                results[n] = items[n].ProductRefs[0];
            }

            return results;
        }

        /// <summary>
        /// Finds the position of the product with an equal identifier, or -1 when none matches. The
        /// AddEnlargement overloads that take an identifier pass this straight on as an index.
        /// </summary>
        private int GetInstanceIndex(MIKE.ProductInstanceIdentifier identifier)
        {
            int index = -1;
            for (int n = 0; n < _products.Length; n++)
            {
                if (_products[n].Identifier.Equals(identifier))
                {
                    // we found the base instance index
                    index = n;
                    break;
                }
            }

            return index;
        }

        public bool AlwaysRenderOnItem
        {
            get
            {
                return _alwaysrenderitem;
            }
            set
            {
                _alwaysrenderitem = value;
            }
        }

        public MIKE.IProductInstance BaseProduct
        {
            get { return _baseProduct; }
            set { _baseProduct = value; }
        }

        public int NumberOfProducts
        {
            get
            {
                if (_products != null)
                    return _products.Length;

                return 0;
            }
        }

        /// <summary>
        /// This method calculates the number that are allowed in
        /// the shopping cart.  Certain elements may not be valid
        /// in that they're already in the cart, cannot be 
        /// printed alone, or are being printed on CD.
        /// </summary>
        public int NumberOfSelectableProducts
        {
            // Counts how many products can go in the cart. A CD product adds its number of CDs to
            // be created instead of 1 and skips the validity check. Other products add 1 when
            // ValidOutputProduct is set.
            get
            {
                int valid = 0;
                for (int n = 0; n < _products.Length; n++)
                {
                    if (_products[n] is CDProductInstance)
                    {
                        // when creating CDs, the valid products is equal to the number
                        // of CDs to be created
                        valid += ((CDProductInstance)_products[n]).NumberOfCDsToBeCreated;
                    }
                    else if (IsProductSelectable(n))
                    {
                        valid++;
                    }
                }


                return valid;
            }
        }

        /// <summary>
        /// Gives the number of instances for the same source under this workflow name, without
        /// building the result array.
        /// </summary>
        public int CountRelatedProducts(MIKE.IProductInstance instance)
        {
            int count = 0;
            FindRelatedProductItems(instance, ref count);
            return count;
        }

        public MIKE.IProductInstance this[int index]
        {
            get
            {
                return _products[index];
            }
        }
        public Object GetObjectAtIndex(int index)
        {
            return _products[index];
        }

        /// <summary>
        /// A product that is not found gives 0 instead of -1, so callers cannot tell it apart from
        /// the first position.
        /// </summary>
        public int GetProductInstanceIndex(IProductInstance product)
        {
            int returnValue = GetProductInstanceIndex(product, 0);
            if (returnValue < 0)
            {
                returnValue = 0;
            }
            return returnValue;
        }

        /// <summary>
        /// Compares by reference, not identifier, and searches from startIndex onward. Gives -1
        /// when _products is null or empty or holds no match.
        /// </summary>
        public int GetProductInstanceIndex(IProductInstance product, int startIndex)
        {
            int returnValue = -1;
            if ((_products != null) && (_products.Length > 0))
            {
                for (int n = startIndex; n < _products.Length; n++)
                {
                    if (_products[n] == product)
                    {
                        returnValue = n;
                        break;
                    }
                }
            }
            return returnValue;
        }

        #region ISupplyRenderables Members

        /// <summary>
        /// Looks only at the first item of the product. Gives null unless that item's source is a
        /// VideoSource.
        /// </summary>
        public IVideoSource GetVideoSource(int index)
        {
            IProductInstance inst = _products[index];
            IProductItem item = (inst.GetProductItems())[0];

            bool isVideo = (item.InputSource.Source is VideoSource);
            if (isVideo)
            {
                return item.InputSource.Source as IVideoSource;
            }
            return null;
        }

        /// <summary>
        /// Chooses between rendering the product's first item alone and rendering the whole
        /// product.
        /// </summary>
        public IRenderable GetIRenderable(int index)
        {
            // if this item was explicitly marked as
            // an image with an underlying video source,
            // use the whole image
            bool useWholeImage = _alwaysrenderitem;
            // For products that are not CD products, the loop looks only at the first item,
            // because both branches break. A video source there forces the single-item render.
            // AlwaysRenderOnItem forces it whatever the source.
            if (!(_products[index] is CDProductInstance))
            {
                IProductItem[] productItems = _products[index].GetProductItems();
                for (int i = 0; i < productItems.Length; i++)
                {
                    // isVideo true only if the underlying input source is a video source;
                    bool videoSource = (productItems[i].InputSource.Source is VideoSource);
                    if (!videoSource)
                    {
                        break;
                    }
                    useWholeImage = true;
                    break;
                }
            }

            IProductInstance inst = _products[index];
            IProductItem[] items = inst.GetProductItems();
            if (items.Length > 0)
            {
                if (useWholeImage)
                {
                    return items[0].RenderProductItem();
                }
            }

            // Used when the single-item render is not chosen, or when the product has no items.
            return inst.RenderProduct();
        }

        public string GetProductSequenceID(int index)
        {
            return _products[index].SequenceNumber;
        }

        public string GetProductFilename(int index)
        {
            IProductInstance inst = _products[index];
            IProductItem item = (inst.GetProductItems())[0];

            // Casts the first item's source to ISource4 without checking, so the title comes from
            // that interface.
            return ((ISource4)item.InputSource.Source).Title;
        }

        public int GetProductQuantity(int index)
        {
            // Only this getter checks the bounds. An index out of range gives 0 instead of
            // throwing.
            if ((index < 0) || (index >= _products.Length))
                return 0;

            return _products[index].Quantity;
        }

        public void SetProductQuantity(int index, int quantity)
        {
            _products[index].Quantity = quantity;
        }

        public bool GetProductResolutionWarning(int index)
        {
            return !(_products[index].ProductResolutionOK);
        }

        public string GetProductProductID(int index)
        {
            return _products[index].ProductID;
        }

        public IProductItem GetProductItem(int prodIndex, int itemIndex)
        {
            IProductInstance inst = _products[prodIndex];
            IProductItem[] items = inst.GetProductItems();
            return items[itemIndex];
        }

        /// <summary>
        /// Returns true if the source supports creation of
        /// multiple product instances, allowing for
        /// copies/enlargements.
        /// </summary>
        public bool EnlargementsSupported
        {
            get { return true; }
        }

        /// <summary>
        /// Resolves the identifier to a local index and passes on to the overload with an explicit
        /// destination.
        /// </summary>
        public int AddEnlargement(MIKE.ProductInstanceIdentifier identifier,
                                  string productID, string destination, int serviceLevel)
        {
            int index = GetInstanceIndex(identifier);
            return AddEnlargement(index, productID, destination, serviceLevel);
        }

        public int AddNewDefaultProductEnlargement(MIKE.ProductInstanceIdentifier identifier,
                                  string productID, string destination, int serviceLevel)
        {
            int index = GetInstanceIndex(identifier);

            return AddNewDefaultProductEnlargement(index, productID, destination, serviceLevel);
        }

        /// <summary>
        /// Like AddEnlargement with a destination, except the enlargement media type is always used
        /// for the lookup and the new instance's quantity is not reset.
        /// </summary>
        public int AddNewDefaultProductEnlargement(int index, string productID, string destination, int serviceLevel)
        {
            // if incoming destination is blank, look for a default destination based on the media type
            // for the undelying services (instance relationships)
            string med = _enlargementMediaType;

            if (destination == null || destination.Length < 1)
            {
                destination = GetDestination(med, productID);
            }
            // derive the media type from the destination
            med = GetMediaTypeForDestination(destination);

            // create a new instance
            MIKE.IProductInstance source = _products[index];
            MIKE.IProductInstance instance = source.CreateNewInstance(productID, destination, med, _applicationName, serviceLevel);

            // The new instance is registered next to its source product. The reload that follows
            // then determines where it appears in _products.
            MIKE.InsertProduct(_products[index], instance, true);

            // reload the _products member variable
            GetBatchProducts(false);

            // find out where this index went
            int newIndex = GetProductInstanceIndex(instance);

            // must return a value if kiosk Zoom is used.
            return newIndex;
        }

        /// <summary>
        /// Setting the default product reloads the products at once, without creating any. The
        /// value is used by later creation and by DoublePrints.
        /// </summary>
        public string DefaultProduct
        {
            get { return _defaultProduct; }
            set
            {
                _defaultProduct = value;
                GetBatchProducts(false);
            }
        }

        /// <summary>
        /// The default product and behind-the-counter ("btc") output use the batch media type.
        /// Every other product uses the enlargement media type. The destination is always looked
        /// up, then the instance is created without a service level and given quantity 1.
        /// </summary>
        public int AddEnlargement(int index, string productID)
        {
            // look for a default destination based on the media type
            // for the undelying services (instance relationships)

            string med = _enlargementMediaType;
            if (productID.Equals(_defaultProduct) || _output_immediacy.Equals("btc"))
            {
                med = _mediaType;
            }
            string destination = GetDestination(med, productID);
           
            // derive the media type from the destination
            med = GetMediaTypeForDestination(destination);

            // create a new instance
            MIKE.IProductInstance source = _products[index];
            MIKE.IProductInstance instance = source.CreateNewInstance(productID, destination, med, _applicationName);

            MIKE.InsertProduct(_products[index], instance, true);

            // reload the _products member variable
            GetBatchProducts(false);

            // find out where this index went
            int newIndex = GetProductInstanceIndex(instance);

            // make only one copy
            SetProductQuantity(newIndex, 1);

            // must return a value if kiosk Zoom is used.
            return newIndex;
        }

        /// <summary>
        /// Passing a null destination means the destination is looked up from the media type.
        /// </summary>
        public int AddEnlargement(int index, string productID, int serviceLevel)
        {
            return this.AddEnlargement(index, productID, null, serviceLevel);
        }

        /// <summary>
        /// Like AddEnlargement(int, string), but it accepts a destination and service level. Only
        /// the default product switches to the batch media type here, and a destination that is not
        /// blank skips the lookup.
        /// </summary>
        public int AddEnlargement(int index, string productID, string destination, int serviceLevel)
        {
            // if incoming destination is blank, look for a default destination based on the media type
            // for the undelying services (instance relationships)
            string med = _enlargementMediaType;
            if (productID.Equals(_defaultProduct) )
            {
                med = _mediaType;
            }
            if (destination == null || destination.Length < 1)
            {
                destination = GetDestination(med, productID);
            }
            // derive the media type from the destination
            med = GetMediaTypeForDestination(destination);

            // create a new instance
            MIKE.IProductInstance source = _products[index];
            MIKE.IProductInstance instance = source.CreateNewInstance(productID, destination, med, _applicationName, serviceLevel);

            MIKE.InsertProduct(_products[index], instance, true);

            // reload the _products member variable
            GetBatchProducts(false);

            // find out where this index went
            int newIndex = GetProductInstanceIndex(instance);

            // make only one copy
            SetProductQuantity(newIndex, 1);

            // must return a value if kiosk Zoom is used.
            return newIndex;
        }

        /// <summary>
        /// Creates a standalone default product with the given quantity and returns its index.
        /// </summary>
        public int AddNewDefaultProduct(int initialQuantity)
        {
            return AddNewProduct(_defaultProduct, initialQuantity);
        }

        /// <summary>
        /// Creates and registers a product with no items and appends it to the end of _products,
        /// without a reload. It returns the last index.
        /// </summary>
        public int AddNewProduct(string productID, int initialQuantity)
        {
            string enlargeMediaType = _enlargementMediaType;
            if (productID.Equals(_defaultProduct))
            {
                enlargeMediaType = _mediaType;
            }
            MIKE.IProductInstance instance = MIKE.CreateProduct(
                productID,
                GetDestination(enlargeMediaType, productID),
                enlargeMediaType, _applicationName);
            MIKE.AddProduct(instance);

            MIKE.IProductInstance[] currInstances = _products;
            _products = new MIKE.IProductInstance[currInstances.Length + 1];

            currInstances.CopyTo(_products, 0);
            int index = _products.Length - 1;
            _products[index] = instance;

            SetProductQuantity(index, initialQuantity);

            return index;
        }

        public void DeleteProduct(int index)
        {
            DeleteProduct(index, false);
        }

        /// <summary>
        /// Takes a product out in a set order. Quantity is set to 0, the product is removed, every
        /// item slot up to MaxItems is cleared, and when deleteItems is true the items captured
        /// beforehand are deleted. Last, the product is deleted and dropped from _products.
        /// </summary>
        public void DeleteProduct(int index, bool deleteItems)
        {
            MIKE.IProductInstance product = _products[index];
            product.Quantity = 0;
            MIKE.RemoveProduct(product);
            // Captured before the slots are cleared, so the items can still be deleted afterwards.
            IProductItem[] items = product.GetProductItems();
            for (int n = 0; n < product.MaxItems; n++)
            {
                product[n] = null;
            }
            if (deleteItems)
            {
                foreach (IProductItem item in items)
                {
                    MIKE.DeleteItem(item);
                }
            }

            MIKE.DeleteProduct(product);
            product = null;

            MIKE.IProductInstance[] currInstances = _products;

            _products = new MIKE.IProductInstance[currInstances.Length - 1];
            int n1;

            // Copies every entry except the one at index, which moves later products down one
            // place. For example, deleting index 1 of [a,b,c] leaves [a,c].
            for (n1 = 0; n1 < index; n1++)
            {
                _products[n1] = currInstances[n1];
            }
            for (n1 = index + 1; n1 < currInstances.Length; n1++)
            {
                _products[n1 - 1] = currInstances[n1];
            }
        }

        /// <summary>
        /// Detaches each product's items, then removes and deletes the product. Unlike
        /// DeleteProduct, the items themselves are not deleted. _products ends empty, not null.
        /// </summary>
        public void DeleteAllProducts()
        {
            for (int n = 0; n < _products.Length; n++)
            {
                MIKE.IProductInstance product = _products[n];
                product.Quantity = 0;
                IProductItem[] items = product.GetProductItems();
                foreach (IProductItem item in items)
                {
                    product.RemoveProductItem(item);
                }

                MIKE.RemoveProduct(product);
                MIKE.DeleteProduct(product);
                product = null;
            }

            _products = new MIKE.IProductInstance[0];
        }

        /// <summary>
        /// The product manager object is looked up once from the task session of CurrentState and
        /// cached. If the lookup is not a MIKE.MIKE, the result is null and the lookup runs again
        /// next time.
        /// </summary>
        public MIKE.MIKE MIKE 
        { 
            get 
            {
                if (_mike == null)
                {
                    ISession session = SessionManager.Instance.GetTaskSession(CurrentState.TaskId);
                    _mike = session.GetBusinessObject("mike") as MIKE.MIKE;
                }
                return _mike;
            } 
        }
        
        #endregion

        # region IBatchInformation Members
        /// <summary>
        /// Each read recounts the sources, which also changes the shared input types filter.
        /// </summary>
        public int NumberOfSources
        {
            get
            {
                GetNumberOfSources();
                return _numberOfSources;
            }
        }

        public int NumberOfImageSources
        {
            get
            {
                GetNumberOfSources();
                return _numberOfImageSources;
            }
        }

        /// <summary>
        /// Video and audio counts are not recounted here. They keep the values from the last
        /// recount, such as one triggered by NumberOfSources.
        /// </summary>
        public int NumberOfVideoSources
        {
            get
            {
                return _numberOfVideoSources;
            }
        }

        public int NumberOfAudioSources
        {
            get
            {
                return _numberOfAudioSources;
            }

        }

        public string ApplicationName
        {
            get
            {
                return _applicationName;
            }
        }

        /// <summary>
        /// Only products that are valid and have quantity 0 are set to 1, and each change is
        /// reported to the upsell helper by index. Products that already have a quantity are left
        /// alone.
        /// </summary>
        public void SelectAll()
        {
            for (int n = 0; n < _products.Length; n++)
            {
                if (_products[n].Quantity == 0 && _products[n].ValidOutputProduct)
                {
                    _products[n].Quantity = 1;
                    ActiveUpsellHelper.Instance.quantityChanged(n,1);
                }
            }
        }

        /// <summary>
        /// Sets positive quantities to 0. Unlike SelectAll, no upsell notification is sent.
        /// </summary>
        public void DeselectAll()
        {
            foreach (MIKE.IProductInstance product in _products)
            {
                if (product.Quantity > 0)
                {
                    product.Quantity = 0;
                }
            }
        }
        
        /// <summary>
        /// Only valid default products with quantity exactly 1 become 2. Other quantities and other
        /// product IDs are unchanged.
        /// </summary>
        public void DoublePrints()
        {
            foreach (MIKE.IProductInstance product in _products)
            {
                if (product.Quantity == 1 && product.ValidOutputProduct && product.ProductID.Equals(_defaultProduct))
                {
                    product.Quantity = 2;
                }
            }
        }

        /// <summary>
        /// Quantities are zeroed before the purge for this application name is requested.
        /// </summary>
        public void DeleteProductsForWorkflow()
        {
            DeselectAll();
            MIKE.PurgeUnusedProducts(_applicationName);
        }

        /// <summary>
        /// This function marks the product as having errored,
        /// or otherwise unselectable.
        /// </summary>
        /// <param name="index"></param>
        public void MarkProductUnselectable(int index)
        {
            _products[index].ValidOutputProduct = false;
        }

        /// <summary>
        /// This function determines whether the indexed
        /// product is selectable.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool IsProductSelectable(int index)
        {
            return _products[index].ValidOutputProduct;
        }

        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set { _selectedIndex = value; }
        }

        /// <summary>
        /// Fetched from the task session on first use. If there is no session, it stays null and
        /// the lookup is tried again next time.
        /// </summary>
        public PricingHelper PricingHelper
        {
            get
            {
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
        
        /// <summary>
        /// Counts only products with a positive quantity whose resolution check fails.
        /// </summary>
        public int ResolutionWarningCount()
        {
            int returnValue = 0;

            // loop through each enttry that has a quantity not 0
            foreach (MIKE.IProductInstance prod in _products)
            {
                if ((prod.Quantity > 0) && !prod.ProductResolutionOK)
                {
                    returnValue++;
                }
            }

            return returnValue;
        }
        #endregion

        #region ISupplyRenderables Members

        public int Count
        {
            get
            {
                if (_products != null)
                    return _products.Length;

                return 0;
            }
        }

        /// <summary>
        /// Gives null when there are no products or when the product has been marked unselectable.
        /// Otherwise it defers to GetIRenderable.
        /// </summary>
        public IRenderable GetRenderableImage(int index)
        {
            if (_products == null)
                return null;

            if (!_products[index].ValidOutputProduct)
                return null;


            return GetIRenderable(index);
        }

        #endregion

        #region Updating of Restored Session

        /// <summary>
        /// After deserialization, the product references point to objects from before the save.
        /// Each one is swapped for the instance with the same identifier in the restored session's
        /// MIKE object.
        /// </summary>
        public void UpdateForRestoredSession(State state)
        {
            // Must be set first: the MIKE property uses CurrentState to find the restored session.
            _state = state;

            // need to get a valid MIKE object from the restored session
            try
            {
                // update the base product, if present
                if (_baseProduct != null)
                {
                    _baseProduct = RefreshProductInstance(MIKE, _baseProduct);
                }

                // iterate over each product, updating it with a refreshed instance
                if (_products != null)
                {
                    for (int i = 0; i < _products.Length; i++)
                    {
                        MIKE.IProductInstance inst = _products[i];
						_products[i] = RefreshProductInstance(MIKE, inst);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed. Products converted before the failure keep
                // their new references, and the rest keep their old ones.
                Logger.LogErr("UpdateForRestoredSession: exception during processing: {0}", ex);
            }
        }

        /// <summary>
        /// Looks up the instance by identifier in the given MIKE object, so the result is whatever
        /// that object holds for the identifier.
        /// </summary>
        public static MIKE.IProductInstance RefreshProductInstance(MIKE.MIKE mikeObj, MIKE.IProductInstance productInstance)
        {
            MIKE.IProductInstance convertedInstance = mikeObj.ConvertProductInstanceID(productInstance.Identifier);
			return convertedInstance;
        }

		/// <summary>
		/// The same identifier-based lookup for a product item.
		/// </summary>
		public static MIKE.IProductItem RefreshProductItem(MIKE.MIKE mikeObj, MIKE.IProductItem productItem)
        {
            MIKE.IProductItem convertedItem = mikeObj.ConvertProductItemID(productItem.Identifier);
			return convertedItem;
        }

		/// <summary>
		/// The same identifier-based lookup for an input source.
		/// </summary>
		public static MIKE.IInputSource RefreshInputSource(MIKE.MIKE mikeObj, MIKE.IInputSource inputSource)
        {
            MIKE.IInputSource convertedItem = mikeObj.ConvertInputSourceID(inputSource.Identifier);
			return convertedItem;
        }
        #endregion
    }

}
