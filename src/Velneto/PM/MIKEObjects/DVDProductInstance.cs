using System;
using System.Drawing;
using System.Resources;
using System.Collections;

using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using KRP = Velneto.RetailPlatform;

using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.PM.MIKEObjects
{
	[Serializable]
    public class DVDProductInstance : ProductInstance, IDVDProductInstance, ISlideshowSupport, IDVDIndexPrintsSupport, IComparer
    {
        //
        // configuration values
        //
        private const string INDEX_PRINT_PRODUCT_ID_VALUE_NAME = "Index Print Product ID";
        private const string POPULATE_INDEX_PRINT_INPUTS = "Populate Index Print Inputs";
        private const string ONLY_IMAGES_ON_INDEX_PRINT_VALUE_NAME = "Only Images On Index Print";
        private const string USE_SETUP_DATA_VALUE_NAME = "Use Setup Data";
        private const string BYTES_AVAILABLE_PER_DVD_VALUE_NAME = "Bytes Available Per DVD";
        private const string DVD_SECTOR_SIZE_VALUE_NAME = "DVD Sector Size";
        private const string DVD_SLIDESHOW_PER_FRAME_SIZE_VALUE_NAME = "DVD Slideshow Per Frame Size";

        protected long _totalBytesForFilesOnDVD = 0;
        protected long _dvdTotalBytesAvailable = 0;
        protected long _dvdSectorSize = 0;
        private long   _dvdSlideshowPerFrameSize = 0;
     
        protected ArrayList _ipInputs;
        private string _indexPrintProductID;
        private string _indexPrintProductDestination;
        protected bool _indexPrintsEnabled = false;
        private bool _populateIndexPrintInputs = true;
        private bool _onlyImagesOnIndexPrints = true;
        private IModifierCollection _ipProductModifierCollection;
        private IProductInfo _ipProductInfoObject;

        private bool _dvdIncludesSlideshow = false;
        protected ArrayList _slideshowInputs;
        private int _maximumSlideshowInputs = 0;
        private int _secondsPerSlideshowImage = 0;

        public DVDProductInstance(string ProductID, string ProductDestination, string ProductMediaType, string WorkflowName, 
                                  Velneto.PM.Common.Session.ISession Session, ProductInstanceIdentifier ProductInstanceID, string productInstanceConfigDataPath) : 
                                  base(ProductID, ProductDestination, ProductMediaType, WorkflowName, Session, ProductInstanceID, productInstanceConfigDataPath)
        {
            // initialize the list of inputs for this DVD product instance as well as the slideshow inputs
            _ipInputs = new ArrayList();
            _slideshowInputs = new ArrayList();     
            _ipProductModifierCollection = new ModifierCollection();

            _indexPrintProductID = KRP.Config.Cfg.GetString(productInstanceConfigDataPath, INDEX_PRINT_PRODUCT_ID_VALUE_NAME);
            _populateIndexPrintInputs = KRP.Config.Cfg.GetBool(productInstanceConfigDataPath, POPULATE_INDEX_PRINT_INPUTS);
            _onlyImagesOnIndexPrints = KRP.Config.Cfg.GetBool(productInstanceConfigDataPath, ONLY_IMAGES_ON_INDEX_PRINT_VALUE_NAME);

            _dvdTotalBytesAvailable = KRP.Config.Cfg.GetLong(productInstanceConfigDataPath, BYTES_AVAILABLE_PER_DVD_VALUE_NAME);
            _dvdSectorSize = KRP.Config.Cfg.GetLong(productInstanceConfigDataPath, DVD_SECTOR_SIZE_VALUE_NAME);
            _dvdSlideshowPerFrameSize = KRP.Config.Cfg.GetLong(productInstanceConfigDataPath, DVD_SLIDESHOW_PER_FRAME_SIZE_VALUE_NAME);
        }

        public override void Dispose()
        {
            if (_disposed)
                return;

            IDisposable disposeObject = null;
            if (_slideshowInputs != null)
            {
                for (int i = 0; i < _slideshowInputs.Count; i++)
                {
                    disposeObject = _slideshowInputs[i] as IDisposable;
                    if (disposeObject != null)
                        disposeObject.Dispose();
                }
                _slideshowInputs.Clear();
                _slideshowInputs = null;
            }

            if (_ipInputs != null)
            {
                for (int i = 0; i < _ipInputs.Count; i++)
                {
                    disposeObject = _ipInputs[i] as IDisposable;
                    if (disposeObject != null)
                        disposeObject.Dispose();
                }
                _ipInputs.Clear();
                _ipInputs = null;
            }

            base.Dispose();
            _disposed = true;
        }

        #region IDVDProductInstance members    

        /// <summary>
        /// gets the number of DVDs necessary to represent this product instance
        /// </summary>
        public virtual int NumberOfDVDsToBeCreated
        {
            get
            { 
                 // if there are any items in this product then it will translate to one DVD (it will be continued
                // that one DVD that contains max_bytes for files is good enough)
                if (NumberOfItemsInProduct > 0)
                    return 1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Determines if an item can be added to a DVD without violating a business rule
        /// </summary>
        /// <param name="item">Item to check for addability</param>
        /// <returns>ItemCanBeAddedToDVD if the can be added, otherwise, one of the other CanItemBeAddedToDVDResult values</returns>
        public virtual CanItemBeAddedToDVDResult CanItemBeAdded(IProductItem item)
        {
            CanItemBeAddedToDVDResult result = CanItemBeAddedToDVDResult.ItemCanBeAddedToDVD;

            if (FileSizeInBytes(item) > _dvdTotalBytesAvailable)
                result = CanItemBeAddedToDVDResult.ItemTooLargeForDVDCapacity;
            else
            {
                // adjust the byte count since we are checking addability not actually adding the item
                AdjustTotalBytesForFiles(item, true);

                if (this._totalBytesForFilesOnDVD > this._dvdTotalBytesAvailable)
                {
                    result = CanItemBeAddedToDVDResult.ItemCausesMaximumDVDsToBeExceeded;
                }

                // undo the addition to the byte count
                AdjustTotalBytesForFiles(item, false);
            }
            return result;
        }

        #endregion
        #region ISlideshowSupport members

        /// <summary>
        /// gets and sets whether or not to include a slideshow on this DVD
        /// </summary>
        public bool IncludeSlideshowOnDVD
        {
            get
            { 
                return _dvdIncludesSlideshow;
            }
            set
            {
                _dvdIncludesSlideshow = value;
            }
        }

        /// <summary>
        /// number of seconds to display each image in a slideshow
        /// </summary>
        public int SecondsToDisplayEachImageInSlideshow
        {
            get
            {
                return _secondsPerSlideshowImage;
            }
            set
            {
                _secondsPerSlideshowImage = value;
            }
        }

        /// <summary>
        /// returns the maximum number of images that can be in a slideshow
        /// </summary>
        public int MaxInputsAllowedInSlideshow
        {
            get
            {
                return _maximumSlideshowInputs;
            }
            set
            {
                _maximumSlideshowInputs = value;
            }
        }

        /// <summary>
        /// returns the current number of inputs in the slideshow
        /// </summary>
        public int CurrentNumberOfSlideshowInputs
        {
            get
            {
                return _slideshowInputs.Count;
            }
        }

        /// <summary>
        /// this function returns all of the inputs in the slideshow object as a list
        /// </summary>
        /// <returns></returns>
        public IProductItem[] SlideshowInputs()
        {
            IProductItem[] items = new IProductItem[_slideshowInputs.Count];

            for (int i = 0; i < _slideshowInputs.Count; i++)
            {
                items[i] = GetProductItemFromID((ProductItemIdentifier)_slideshowInputs[i]);
            }

            return items;
        }

        /// <summary>
        /// return true if the new slideshow input passed in can actually be added to the slideshow without exceeding
        /// the maximum number of inputs allowed
        /// </summary>
        /// <param name="newSlideshowInput"></param>
        /// <returns></returns>
        public bool CanSlideshowInputBeAdded(IProductItem newSlideshowInput)
        {
            bool canBeAdded = true;
            if (_slideshowInputs.Count >= _maximumSlideshowInputs && 0 < _maximumSlideshowInputs)
                canBeAdded = false;
            
            return canBeAdded;
        }

        /// <summary>
        /// add the passed in input to the slideshow object
        /// </summary>
        /// <param name="slideshowInputToAdd"></param>
        public void AddSlideshowInput(IProductItem slideshowInputToAdd)
        {
            // if adding this one would exceed the max, but the max is not 0 (which means no limit)
            if (_slideshowInputs.Count >= _maximumSlideshowInputs && 0 < _maximumSlideshowInputs)
            {
                throw new Exception("DVDProductInstance:AddSlideshowInput - new slideshow input cannot be added, the maximum number of " + 
                                    " inputs (" + _maximumSlideshowInputs + ") are already defined");
            }

            _slideshowInputs.Add(slideshowInputToAdd.Identifier);
        }

        /// <summary>
        /// remove the passed in input from the slideshow
        /// </summary>
        /// <param name="slideshowInputToRemove"></param>
        public void RemoveSlideshowInput(IProductItem slideshowInputToRemove)
        {
            bool removed = false;

            for (int i = _slideshowInputs.Count - 1; i >= 0; i--)  //do this in reverse to avoid problems when items are added
            {
                if (_slideshowInputs[i].Equals(slideshowInputToRemove.Identifier))
                {
                    _slideshowInputs.RemoveAt(i);
                    removed = true;
                    break;
                }
            }

            if (!removed)
                throw new Exception("DVDProductInstance:RemoveSlideshowInput - an input with item ID = " + slideshowInputToRemove.Identifier.ItemID +
                                    " was not found in the list of slideshow inputs");
        }

        #endregion
        #region IDVDIndexPrintsSupport members
        /// <summary>
        /// returns true if the instantiation of this DVD product supports index prints
        /// </summary>
        public bool DVDProductSupportsIndexPrints
        {
            get { return true; }
        }

        /// <summary>
        /// gets and sets whether or not Index Prints for this DVD product should be included
        /// don't need to set _ipProductInfoObject.ProductInstanceObject since the first time
        /// we try to reference it, we do that automaticaly.
        /// </summary>
        public virtual bool  IndexPrintsForDVDProductEnabled
        {
            get
            {
                return _indexPrintsEnabled;
            }
            set
            {
                // true if changing state and true if we're currently enabled
                if (_indexPrintsEnabled !=  value)
                {
                    if (true == _indexPrintsEnabled) // if was previously enabled them disable
                    {
                        if (Quantity > 0)
                            RemoveProductFromCart(_ipProductInfoObject);
                        _ipProductInfoObject = null;
                    }
                    else // was disabled
                    {
                        _ipProductInfoObject = CreateProductInfo(DVDIndexPrintsProductID, DVDIndexPrintsProductDestination, Quantity, _ipProductModifierCollection);
                        // if this product is supposed to be in the shopping cart (i.e., it has a quantity >= 1)
                        // move it into the cart
                        if (Quantity > 0 && InputToDVDProductExists())
                            AddProductToCart(_ipProductInfoObject);
                    }

                    _indexPrintsEnabled = value;
                }
            }
        }

        /// <summary>
        /// Get the product ID of the Index Prints that will be printed for this DVD product
        /// </summary>
        public string DVDIndexPrintsProductID
        {
            get
            {
                return _indexPrintProductID;
            }
        }

        /// <summary>
        /// Get or sets the product destination to be used for the index prints on this DVD
        /// </summary>
        public string DVDIndexPrintsProductDestination
        {
            get
            {
                return _indexPrintProductDestination;
            }
            set
            {
                _indexPrintProductDestination = value;
            }
        }

        /// <summary>
        /// Add an input to the Index Prints that will be printed for this DVD product
        /// </summary>
        /// <param name="inputToAdd"></param>
        public void AddIndexPrintInput(IProductItem inputToAdd)
        {
            if (!IndexPrintsForDVDProductEnabled)
                throw new Exception("DVDProductInstance:AddIndexPrintInput - the index print option is disabled");

            if (!_ipInputs.Contains(inputToAdd.Identifier))
            {
                _ipInputs.Add(inputToAdd.Identifier);
            }
        }

        /// <summary>
        /// remove an input to the Index Prints that will be printed for this DVD product
        /// </summary>
        /// <param name="inputToRemove"></param>
        public void RemoveIndexPrintInput(IProductItem inputToRemove)
        {
            if (!IndexPrintsForDVDProductEnabled)
                throw new Exception("DVDProductInstance:RemoveIndexPrintInput - the index print option is disabled");

            if (!_ipInputs.Contains(inputToRemove.Identifier))
                throw new Exception("DVDProductInstance:RemoveIndexPrintInput - an input with item ID = " + inputToRemove.Identifier.ItemID +
                                    " was not found in the list of index print inputs");

            _ipInputs.Remove(inputToRemove.Identifier);
        }

        /// <summary>
        /// return the current number of inputs in the index print product
        /// </summary>
        public int CurrentNumberOfIndexPrintInputs
        {
            get
            {
                return _ipInputs.Count;
            }
        }

        /// <summary>
        /// returns a list of all of the IProductItems that are in the Index Print for this DVD product
        /// </summary>
        /// <returns></returns>
        public IProductItem[] IndexPrintInputs()
        {
            if (!IndexPrintsForDVDProductEnabled)
                throw new Exception("DVDProductInstance:IndexPrintInputs - the index print option is disabled");

            IProductItem[] items = new IProductItem[_ipInputs.Count];

            for (int i = 0; i < _ipInputs.Count; i++)
            {
                items[i] = GetProductItemFromID((ProductItemIdentifier) _ipInputs[i]);
            }

            return items;
        }
        
        /// <summary>
        /// need to define this to implement IDVDIndexPrintProductSupport - this is a list of all of the product 
        /// modifiers that need to be applied to the index print that will be made as a stand-alone product when
        /// this product is created
        /// </summary>
        public IModifierCollection DVDIndexPrintModifiers
        {
            get
            {
                return _ipProductModifierCollection;
            }
        }

        /// <summary>
        /// Sets an attribute on the Index Print product instance.
        /// Any Current Values in the shopping cart will be overwritten.
        /// </summary>
        /// <param name="attrName"></param>
        /// <param name="attrValue"></param>
        public virtual void DVDIndexPrintProductSetAttribute(string attrName, object attrValue)
        {
            if(_ipProductInfoObject != null)
                _ipProductInfoObject.SetAttribute(attrName,attrValue);
            else
                throw new Exception("DVDProductInstance:DVDIndexPrintProductSetAttribute - index prints are not enabled!");
        }

        /// <summary>
        /// Gets an attribute value from the Index Print product instance.
        /// </summary>
        /// <param name="attrName"></param>
        public virtual object DVDIndexPrintProductGetAttribute(string attrName)
        {
            if(_ipProductInfoObject != null)
                return ((IShoppingCartItem)_ipProductInfoObject).GetAttribute(attrName);
            else
                throw new Exception("DVDProductInstance:DVDIndexPrintProductGetAttribute - index prints are not enabled!");
        }
        #endregion
	
        #region IRenderable methods
        /// <summary>
        /// Render the current product instance
        /// </summary>
        /// <returns></returns>
        public override IRenderable RenderProduct()
        {
            return this;
        }
        #endregion

        protected override LoggingHelper EventLogger
        {
            get
            {
                if (_eventLogger == null)
                    _eventLogger = new LoggingHelper("DVDProductInstance"); ;
                return _eventLogger;
            }
        }

        protected override void PerformResolutionAudit()
        {
            ResolutionWarningAuditStatus = ResolutionWarningAuditStatus.Passed;
        }

        protected override void RemoveInputsFromProductInfo()
        {
        }

        protected override void UpdateCartSortData()
        {
        }

        #region IMIKEProduct Members

        public override void PrepareForOrderCreation()
        {
            SetupDVDProductInputs();
            AssignHubIDsToDVDProducts();
        }

        #endregion

        /// <summary>
        /// this function gets called within the shopping cart to connect the passed in productItem to one of the inputs
        /// of a shopping cart IProductInfo object - this class will override this function so that we can determine if 
        /// the DVD product will have any affect on the input - if it doesn't but there are input flags that have to be
        /// set, set them here.
        /// this function also controls setting up of the index print inputs on the index print product.
        /// </summary>
        /// <param name="product">the shopping cart IProductInfo object that is taking this input</param>
        /// <param name="item">the item being connected to an input in the shopping cart</param>
        /// <param name="inputIndex">the index in the shopping cart IProductInfo's inputs collection to place the item</param>
        protected override void ConnectItemToProduct(IProductInfo product, IProductItem item, int inputIndex)
        {
            base.ConnectItemToProduct(product, item, inputIndex);

            try
            {
                // set flags in the product info based on if the item is in one or more places for this DVD product
                ProductInputFlags flags = ProductInputFlags.None;

                if (this.IncludeSlideshowOnDVD && _slideshowInputs.Contains(item.Identifier))
                {
                    flags |= ProductInputFlags.INCLUDE_IN_SLIDE_SHOW;
                }

                if (IndexPrintsForDVDProductEnabled && _ipInputs.Contains(item.Identifier))
                {
                    flags |= ProductInputFlags.INCLUDE_IN_INDEX_PRINT;

                    // if index prints are enabled, put the item in as an input on that product as well
                    if (_ipProductInfoObject != null)
                        ConnectItemToIndexPrint(_ipProductInfoObject, item, _ipProductInfoObject.CurrentNumberOfInputs);
                }

                if (flags != ProductInputFlags.None)
                {
                    // set the flags on the ProductInfo object
                    IProductInfo3 productInfo3 = product as IProductInfo3;
                    productInfo3.SetProductInputFlags(inputIndex, flags);
                }
            }
            catch (Exception ex)
            {
                EventLogger.LogErr("ConnectItemToProduct - exception setting product input flags, exception = " + ex.ToString());
            }
        }

        /// <summary>
        /// this function overrides the product instance base class function so that we can adjust for the DVD
        /// specific stuff, the number of bytes needing to be written to the DVD for a product instance that 
        /// represents a DVD
        /// </summary>
        /// <param name="item"></param>
        public override void AddProductItem(IProductItem item)
        {
            // always add the item - we will worry about DVD creation later on - this way, the user
            // can still select more inputs than fit on a DVD and we'll just break those up
            // into as many DVDs as necessary
            base.AddProductItem(item);

            AdjustTotalBytesForFiles(item, true);
        }

        /// <summary>
        /// overriding this function to make any adjustments necessary due to the item being removed from the product instance
        /// </summary>
        /// <param name="item"></param>
        public override void RemoveProductItem(IProductItem item)
        {
            base.RemoveProductItem(item);

            AdjustTotalBytesForFiles(item, false);
        }

        protected override void RemoveProductInput(Velneto.RetailPlatform.ShoppingCart.Conversion.IConvertProductInput input)
        {
        }

        public override bool ErrorExistsForProduct
        {
            get
            {
                return base.ErrorExistsForProduct || (this.IndexPrintsForDVDProductEnabled && this.ProductErrorAudit(_ipProductInfoObject));
            }
        }

        public override Velneto.RetailPlatform.ShoppingCart.Conversion.ConversionErrorType LastErrorForProduct
        {
            get
            {
                ConversionErrorType innerProductInstanceError = base.LastErrorForProduct;
                ConversionErrorType conversionError = innerProductInstanceError;

                // add to outer product instance error ...
                // this will divert the Error Dialog to the inner product instance error branch.
                if (innerProductInstanceError != ConversionErrorType.KronError && innerProductInstanceError != ConversionErrorType.GfxRendererError &&
                    innerProductInstanceError != ConversionErrorType.KrxError && innerProductInstanceError != ConversionErrorType.InvalidProduct && this.IndexPrintsForDVDProductEnabled)
                {
                    IConvertObject convertObject = _ipProductInfoObject as IConvertObject;
                    if (convertObject == null)
                    {
                        EventLogger.LogErr("LastErrorForProduct - the IProductInfo object for the index print product does not support the IConvertObject interface");
                        conversionError = ConversionErrorType.OtherError;
                    }
                    else
                    {
                        conversionError = convertObject.LastConversionError;
                    }
                }

                return conversionError;
            }
        }

        /// <summary>
        /// Remove Products from order; also remove the index print product instance.
        /// </summary>
        public override void RemoveProductFromOrder()
        {
            base.RemoveProductFromOrder();

            if (this.IndexPrintsForDVDProductEnabled)
            {
                IConvertObject convertObject = _ipProductInfoObject as IConvertObject;
                if (convertObject == null)
                {
                    EventLogger.LogErr("RemoveProductFromOrder - the IProductInfo object for the index print product does not support the IConvertObject interface");
                }
                else
                {
                    convertObject.RemoveObjectFromOrder();
                }
            }
        }

        /// <summary>
        /// override this to insure that the index print product also gets moved into the cart so that that
        /// products stay in sync
        /// </summary>
        protected override void MoveProductIntoCart()
        {
            // don't want to do this if no inputs are connected to DVD product
            if (!InputToDVDProductExists())
                return;

            base.MoveProductIntoCart();

            MIKE mike = Session.GetBusinessObject("mike") as MIKE;

            IProductSetupHelper2 helper2 = mike.ProductSetupHelper as IProductSetupHelper2;
            if (helper2 != null)
            {
                helper2.RerouteAndRepriceDisc(this);
            }

            if (IndexPrintsForDVDProductEnabled)
                AddProductToCart(_ipProductInfoObject);
        }

        /// <summary>
        /// overriding to make sure that when the DVD product is removed from the cart that the 
        /// index print product is also removed from the cart
        /// </summary>
        protected override void TakeProductOutOfCart()
        {
            base.TakeProductOutOfCart();

            if (IndexPrintsForDVDProductEnabled)
                RemoveProductFromCart(_ipProductInfoObject);
        }

        /// <summary>
        /// override this so that we make sure to update the index print product quantity when the parent product 
        /// instance gets updated - it should always match the parent that it represents
        /// </summary>
        protected override void SetNumberOfCopiesOnProduct()
        {
            base.SetNumberOfCopiesOnProduct();

            if (IndexPrintsForDVDProductEnabled)
                _ipProductInfoObject.NumberOfCopies = Quantity;
        }

        /// <summary>
        /// overriding so that we can move this into the cart when it goes from being a product without
        /// any inputs to having some after the insert has occurred
        /// </summary>
        /// <param name="item"></param>
        /// <param name="inputIndex"></param>
        public override void InsertProductItem(IProductItem item, int inputIndex)
        {
            bool before = InputToDVDProductExists();
            base.InsertProductItem(item, inputIndex);
            bool after = InputToDVDProductExists();

            if (before != after && Quantity > 0 && AllowProductInShoppingCart)
            {
                // we either have added the first input or removed the only input - need to move in or out
                // of the cart as a result
                if (before == true && after == false)
                    TakeProductOutOfCart();
                else if (before == false)
                    if (after == true)
                        MoveProductIntoCart();
            }
        }

        protected virtual void AssignHubIDsToDVDProducts()
        {
            try
            {
                // set the CDHubID on this - will need it in the conversion process
                string hubid = "DVD";
                hubid += this.Identifier.InstanceID.ToString();
                hubid += "-1-1";

                ProductInfo.SetAttribute("cdhubid", hubid);
                if (IndexPrintsForDVDProductEnabled)
                    _ipProductInfoObject.SetAttribute("cdhubid", hubid);
            }
            catch (Exception ex)
            {
                throw new Exception("AssignHubIDsToDVDProducts - exception setting up hub IDs for the DVD and index print products", ex);
            }
        }

        protected virtual void SetupDVDProductInputs()
        {
            // get info object for this product

            IProductInfo productInfoObject = this.ProductInfo;

            // remove all inputs from the DVD products ProductInfo
            try
            {
                for (int i = productInfoObject.CurrentNumberOfInputs - 1; i >= 0; i--)
                {
                    productInfoObject.RemoveInput(productInfoObject[i]);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("SetupDVDProductInputs - exception removing product inputs to DVD product", ex);
            }

            // remove all inputs from the index print products ProductInfo
            try
            {
                if (_ipProductInfoObject != null)
                {
                    for (int i = _ipProductInfoObject.CurrentNumberOfInputs - 1; i >= 0; i--)
                    {
                        _ipProductInfoObject.RemoveInput(_ipProductInfoObject[i]);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("SetupDVDProductInputs - exception removing product inputs to index print product", ex);
            }

            // sort based on file name since the shopping cart assigns a TiffID to each item based on the position of the item
            // input in the products input source collection, and we want to ensure that each input always gets the same tiff ID
            // to facilitate finding the correspoinding high-res version of the item when the DVD or index print products are
            // converted
            try
            {
                _productItemIDs.Sort(this);
            }
            catch (Exception ex)
            {
                throw new Exception("SetupDVDProductInputs - exception sorting product items for a DVD product instance", ex);
            }

            // first add each product item as an input to the product
            for (int i = 0; i < _productItemIDs.Count; i++)
            {
                if (_productItemIDs[i] != null)
                {
                    IProductItem item = GetProductItemFromID((ProductItemIdentifier) _productItemIDs[i]);

                    // ConnectItemToProduct is overridden in this class to also create the index 
                    // print inputs that we need on an index print product
                        ConnectItemToProduct(productInfoObject, item, i);
                }
            }

            // audit the order instructions
            AuditSlideshowInputs();
            AuditIndexPrintInputs();
        }

        private void AuditSlideshowInputs()
        {
            // check that the slideshow inputs are all connected somehow to the DVD product
            try
            {
                if (IncludeSlideshowOnDVD)
                {
                    for (int i = 0; i < _slideshowInputs.Count; i++)
                    {
                        if (!_productItemIDs.Contains(_slideshowInputs[i]))
                        {
                            EventLogger.LogInfo("AuditSlideshowInputs - inputs to DVD product do not include slideshow input with ID = " + ((ProductItemIdentifier)_slideshowInputs[i]).ItemID);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EventLogger.LogErr("AuditSlideshowInputs - exception doing audit of slideshow inputs, exception = " + ex.ToString());
            }
        }

        private void AuditIndexPrintInputs()
        {
            // check that the index print inputs are all connected somehow to the DVD product
            try
            {
                if (IndexPrintsForDVDProductEnabled)
                {
                    for (int i = 0; i < _ipInputs.Count; i++)
                    {
                        if (!_productItemIDs.Contains(_ipInputs[i]))
                        {
                            EventLogger.LogInfo("AuditIndexPrintInputs - inputs to DVD product do not include index print input with ID = " + ((ProductItemIdentifier)_ipInputs[i]).ItemID);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EventLogger.LogErr("AuditIndexPrintInputs - exception doing audit of index print inputs, exception = " + ex.ToString());
            }
        }

        protected void AdjustTotalBytesForFiles(IProductItem item, bool itemIsBeingAdded)
        {
            if (itemIsBeingAdded)
                _totalBytesForFilesOnDVD += TotalBytesForFileOnDVD(item);
            else
                _totalBytesForFilesOnDVD -= TotalBytesForFileOnDVD(item);
        }

        protected virtual long TotalBytesForFileOnDVD(IProductItem item)
        {
            // calc the size of the file to be added in disc sectors
            long totalBytes = 0;

            try
            {
                long sizeOfFileInBytes = FileSizeInBytes(item);
                long numberOfSectors = sizeOfFileInBytes / _dvdSectorSize + 1;
                totalBytes = numberOfSectors * _dvdSectorSize;
            }
            catch (Exception ex)
            {
                throw new Exception("DVDProductInstance:TotalBytesForFileOnDVD - Exception getting file size on DVD in bytes: " + ex.ToString(), ex);
            }

            return totalBytes;
        }

        protected long FileSizeInBytes(IProductItem item)
        {
            long lengthInBytes = 0;
            // Video is a special input for DVD now. When there is an ItemDataSupplier for the item 
            // we know for sure it is a video input and use a fixed size for it
            //
            if (item.ItemDataSupplier == null)
            {
                ISource5 source = item.InputSource.Source as ISource5;
                if (source != null)
                {
                    lengthInBytes = source.FileSizeBytes;
                }
                else
                {
                    ProductInstance._eventLogger.LogErr("FileSizeInBytes: input source is not an ISource5?!?");
                }
            }
            else
            {
                // 3 MB for a video input
                lengthInBytes = 3 * 1024 * 1024;
            }

            return lengthInBytes;
        }

        private bool InputToDVDProductExists()
        {
            if (NumberOfItemsInProduct > 0)
                return true;
            else
                return false;
        }

        protected void ConnectItemToIndexPrint(IProductInfo product, IProductItem item, int inputIndex)
        {
            // some checks to make sure that a DVD product isn't passing in an Index Print product that this DVD product
            // should not be converted into
            if (!product.ProductTag.Equals(_indexPrintProductID))
                throw new Exception("ConnectItemToIndexPrint - ProductInfo object product ID = "  + product.ProductTag +
                                    " not equal to the index print product ID = " + this._indexPrintProductID);

            if (!_populateIndexPrintInputs)
                return;

            IConvertProductInput input = ConvertItemToInput(item);

            IImageSource imgsrc = input as IImageSource;
            if (imgsrc == null)
            {
                product[inputIndex] = input;
            }
            else
            {
                ImageEdits imgedits = new ImageEdits((ImageSource)imgsrc);
                ProductEdits productedits = new ProductEdits(imgedits);
                product[inputIndex] = productedits;
            }
        }

        /// <summary>
        /// first priority of the sorting is based on the images InputSourceID - this allows us to give consistent Tiff IDs
        /// to the high-res tiffs that get built when the DVD and Index print products are converted
        /// </summary>
        /// <param name="x">first input to compare</param>
        /// <param name="y">second input to compare</param>
        /// <returns>a value that is positive if X&gt;Y, 0 if X==Y, negative if X&lt;Y</returns>
        public int Compare(object x,object y)
        {
            ProductItemIdentifier id1 = x as ProductItemIdentifier;
            ProductItemIdentifier id2 = y as ProductItemIdentifier;

            if (id1 == null || id2 == null)
                return 0;

            // get the product items so that we can compare them on their currently assigned TiffIDs - this is how the 
            // normal (non-DVD) render process sorts products - this way we are keeping the DVD order consistent with 
            // what it would normally be
            int compValue = 0;
            IProductItem item1 = GetProductItemFromID(id1);
            IProductItem item2 = GetProductItemFromID(id2);

            if (item1 != null && item2 != null)
            {
                compValue = item1.InputSourceID.CompareTo(item2.InputSourceID);
            }

            return compValue;
        }

        #region Checkpoint/Restore

        /// <summary>
        /// Perform tasks related to a checkpoint save
        /// </summary>
        public override void PrepareForCheckpoint()
        {
            // base method will serialize the business object
            base.PrepareForCheckpoint();
        }

        /// <summary>
        /// Perform tasks related to a checkpoint restore
        /// </summary>
        public override void CheckpointRestoreSanityCheck(Velneto.PM.Common.Session.ISession session)
        {
            // base method will deserialize the business object
            // if any of the inputs within the DVD product don't exist on the server, then this product is either
            // removed from the order or the product is marked inactive so the order can be submitted to the server. 
            // Depends on workflow.
            base.CheckpointRestoreSanityCheck(session);
        }

        #endregion

    }
}
