using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.ShoppingCart;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.PM.MIKEObjects
{
	/// <summary>
	/// The initial implementation of the product instance. This object supports a single product with
	/// multiple input sources.
	/// </summary>
	[Serializable]
	public class ProductInstance : IProductInstance, ICheckpointObjectSupport, ICheckpointSupportMoreWork, IRenderable, IRenderableConfiguration, IProductBundleSupport, IEditNotification, IDisposable, IAdditionalFilesForProduct, ICheckpointRestoreCleanup
	{
        #region Configuration Data Constants

        private const string SMALL_PRODUCT_IMAGE_TAG_VALUE_NAME = "Small Product Image Tag";
        private const string SMALL_PRODUCT_IMAGE_MAX_SIZE_VALUE_NAME = "Small Product Image Max Size";
        private const string LARGE_PRODUCT_IMAGE_TAG_VALUE_NAME = "Large Product Image Tag";

        #endregion

        #region Member constants

        private const int INVALID_SERVICE_LEVEL = -1;

        private const int DEFAULT_SMALLPRODUCTICON_MAXSIZE = 100;
        
        #endregion

        #region Member variables

        protected DateTime _timestamp = DateTime.Now;

        protected bool _productValidForOutput = true;
        protected bool _allowProductInShoppingCart = true;
        protected ProductInstanceIdentifier _instanceIdentifier;

        protected int _smallProductIconMaxSizeInPixels = DEFAULT_SMALLPRODUCTICON_MAXSIZE;

        private string _productInstanceConfigDataPath;

        /// <summary>
        /// Reference to the session
        /// </summary>
        [NonSerialized]
        protected ISession _session;        

        [NonSerialized]
        protected static LoggingHelper _eventLogger = null;

        protected string _workflowName; 
        protected string _productInfoTypeData;
        private IProductInfo _prodInfo;
        [NonSerialized] private IProductInfo _productBundleProdInfo;

        // Product identifiers
        protected string _productID;
        protected string _baseProductID;
        protected string _productDestination;
        protected string _productMediaType;

        protected int _productQuantity;

        /// <summary>
        /// An array of ProductsItemIdentifier objects
        /// Each such Product Item can have 0..n product
        /// instance tags set which indicate that the object
        /// is an input to that product instance.
        /// </summary>
        protected ArrayList _productItemIDs;

        /// <summary>
        /// This is the small icon config file variable - must be initialized by
        /// subclasses
        /// </summary>
        protected string _smallProductIconTag;

        /// <summary>
        /// This is the large icon config file variable - must be initialized by
        /// subclasses
        /// </summary>
        protected string _largeProductIconTag;

        protected string _sequenceNumber;

        /// <summary>
        /// The status of a resolution warning audit on this product
        /// </summary>
        protected ResolutionWarningAuditStatus _resWarningStatus;
        
        protected IProductOrderSequenceMgmt _orderSequenceMgr;

        protected IProductBundleEntry _productBundleEntry;

        /// <summary>
        /// hashtable that stores client data that has been set
        /// </summary>
        private Hashtable _clientData;

        /// <summary>
        /// List of additional files that this product needs to use
        /// </summary>
        protected ArrayList _additionalFilesForProduct;

        // spec file name
        protected string _specFileName;
        protected bool _refCountSpecFile;

        // indicate we have been disposed
        protected bool _disposed = false;
        #endregion

        #region Construction

        public ProductInstance(string ProductID, string ProductDestination, string ProductMediaType, string WorkflowName, ISession Session, ProductInstanceIdentifier ProductInstanceID, string productInstanceConfigDataPath)
		{	            
			_workflowName = WorkflowName;            
			_session = Session;
			_productID = ProductID;
			_productDestination = ProductDestination;
			_productMediaType = ProductMediaType;
			_instanceIdentifier = ProductInstanceID;
            _productInstanceConfigDataPath = productInstanceConfigDataPath;
                        
            _productItemIDs = new ArrayList();
            _additionalFilesForProduct = new ArrayList();

            _clientData = new Hashtable();

            _productInfoTypeData = Cfg.GetString(productInstanceConfigDataPath, "Product Info Type");
        }

        #endregion

        #region IDisposable methods

        public virtual void Dispose()
        {
            // check to see if this object is already disposed.
            if (_disposed)
            {
                return;
            }

            // release any object references held by this object
            try
            {
                // get the list of ProductItem object refs and remove us
                IProductItem[] items = GetProductItems();
                foreach (IProductItem item in items)
                {
                    item.RemoveProductRef(Identifier);
                }
            }
            catch (Exception exc)
            {
                EventLogger.LogErr("ProductInstance:Dispose - Execption releasing access to product items, exception = " + exc.ToString());
            }

            _productItemIDs = null;

            // remove product info from the cart if the quantity is greater than 0
            if ((_prodInfo != null) && (Quantity > 0))
            {
                try
                {
                    IShoppingCart cart = (IShoppingCart)_session.GetBusinessObject("shopping-cart");
                    cart.RemoveProduct(_prodInfo);
                }
                catch (Exception exc)
                {
                    exc.ToString();
                }
            }

            _prodInfo = null;

            _orderSequenceMgr = null;

            // no need to hold onto ref to the _session
            // and any deallocation called by the reference manager
            _productDestination = null;
            _productMediaType = null;

            _productID = null;
            _baseProductID = null;

            _session = null;
            _sequenceNumber = null;
            _workflowName = null;
            _additionalFilesForProduct.Clear();
            _additionalFilesForProduct = null;
            
            // indicate that we have been disposed
            _disposed = true;
        }

        #endregion

		#region IProductInstance methods
        
        public virtual string ProductID
        {
            get
            {
                return _productID;
            }
        }

        public virtual string BaseProductID
        {
            get
            {
                return _baseProductID;
            }
            set
            {
                _baseProductID = value;

                /// Initial version supports an IProductInfo5 object
                if (ProductInfo != null)
                {
                    IProductInfo5 prodInfo = ProductInfo as IProductInfo5;
                    if (prodInfo != null)
                    {
                        prodInfo.FulfilledProductTag = _baseProductID;
                    }
                }
            }
        }

        public virtual string ProductDestination
        {
            get
            {
                return _productDestination;
            }
            set
            {
                _productDestination = value;

                ProductInfo.ProductDestinationTag = _productDestination;
            }
        }

        public string ProductMediaType
        {
            get
            {
                return _productMediaType;
            }
            set
            {
                _productMediaType = value;
            }
        }

        /// <summary>
        /// The quantity is controlled at the product instance level,
        /// not at the product instance. Since the product instance
        /// has a 1-1 match to the product, the quantity value provided
        /// to this class will be placed on the product.
        /// </summary>
		public virtual int Quantity 
		{
			get 
			{
				return _productQuantity;
			}
			set 
			{
                // no identifier change needed for the product instance

                // controll what happens when the product is added to the cart

                // this user case add the product to the cart
                if ((_productQuantity == 0) && (value > 0))
                {
                    // if this is the ADD product event, give the
                    // product host a chance to add some stuff to
                    // the product
                    SetupAddedProduct();

                    MoveProductIntoCart();
                }
                // this user case removes the product from the cart
                else if ((_productQuantity > 0) && (value == 0))
                {
                    TakeProductOutOfCart();
                }
				_productQuantity = value;

                // always set the quantity on the product
                SetNumberOfCopiesOnProduct();

                if (_productBundleEntry != null)
                {
                    _productBundleEntry.ProductQuantityChanged(this);
                }
			}
		}

        /// <summary>
        /// Helper method to use the IProductSetupHelper to attempt to
        /// modify the product when the 'Add' button placing the product
        /// in the shopping cart is clicked.
        /// </summary>
        public virtual void SetupAddedProduct()
        {
            try
            {
                // get the product setup helper
                MIKE mike = _session.GetBusinessObject("mike") as MIKE;
                if (mike.ProductSetupHelper != null)
                {
                    // use the extended interface that can take
                    // advantage of notification a product is being
                    // added if it is supported
                    IProductSetupHelper3 helper3 = mike.ProductSetupHelper as IProductSetupHelper3;
                    if (helper3 != null)
                    {
                        helper3.ProductAdded(this);
                    }
                    else
                    {
                        // call the 'add product' method on the product host
                        mike.ProductSetupHelper.ProductCreated(this);
                    }
                }
            }
            catch (System.Exception exc)
            {
                EventLogger.LogErr("SetupProduct - exception from ProductCreated() call on the IProductSetupHelper object, exception = " + exc.ToString());
            }
        }

        /// <summary>
		/// Return the actual number of product items in this product 
		/// at this time...useful for apps which do not want to supply more
		/// inputs than are need for a particular product
		///
		/// NOTE that this value may not equal the max number of items
		/// in the product if a null item is supplied in the product item array
		/// Its recomended that client code call this property rather than 
		/// the MaxItems property.
		/// </summary>
		public virtual int NumberOfItemsInProduct 
		{		
			get 
			{
				// test each element and count actual product items supplied
				int itemCount = 0;
				for (int i = 0; i < _productItemIDs.Count; i++) 
				{
					if (_productItemIDs[i] != null) 
					{
						itemCount++;
					}
				}			
				return itemCount;					
			}
		}

		public virtual int MaxItems 
		{
			get 
			{
                int maxItems = 0;
                maxItems = ProductInfo.MaxNumberOfInputs;
                return maxItems;
			}
		}
        
        /// <summary>
        /// The instance modified flag: true once the instance was changed, false once its change was saved.
        /// </summary>
        public virtual bool ObjectChanged { get; set; }

        public virtual ResolutionWarningAuditStatus ResolutionWarningAuditStatus 
        {
            get 
            {
                return _resWarningStatus;
            }
            set 
            {
                _resWarningStatus = value;
            }
        }

        public virtual bool ProductResolutionOK 
        {
            get 
            {
                if ((ResolutionWarningAuditStatus == ResolutionWarningAuditStatus.NotYetAudited) ||
                    (ResolutionWarningAuditStatus == ResolutionWarningAuditStatus.NeedsAudit))
                {
                    PerformResolutionAudit();
                }

                if (ResolutionWarningAuditStatus == ResolutionWarningAuditStatus.Passed)
                {
                    return true;
                }
                return false;
            }
        }

        public virtual bool ValidOutputProduct 
        {
            get 
            {
                return _productValidForOutput;
            }
            set 
            {
                _productValidForOutput = value;
                if (!_productValidForOutput)
                {
                    Quantity = 0;
                }
            }
        }

        public virtual bool AllowProductInShoppingCart
        {
            get 
            {
                return _allowProductInShoppingCart;
            }
            set 
            {
                // only process edit if the quantity is greater than 0
                if (Quantity > 0)
                {
                    // add product instance to the cart
                    if ((_allowProductInShoppingCart == false) && (value == true))
                    {
                        // move it into the cart
                        MoveProductIntoCart();
                    }

                    // remove product instance from the cart
                    else if ((_allowProductInShoppingCart == true) && (value == false))
                    {
                        // remove it from the cart
                        TakeProductOutOfCart();
                    }
                }

                _allowProductInShoppingCart = value;
            }
        }
        
        public virtual string SequenceNumber 
        {
            get 
            {
                return _sequenceNumber;
            }
            set 
            {
                _sequenceNumber = value;
            }
        }

        /// <summary>
        /// Add a IProductItem to the array of IProductItems associated with
        /// this product. NOTE: This method may throw an exception if the product
        /// does not support this operation.
        /// </summary>
        /// <param name="item">The IProductItem to be added to this product</param>
        public virtual void AddProductItem(IProductItem item)
        {
            // test if the product supports more inputs - if the app tries
            // to add item to a 1-input product where the 1 input array element
            // is already taken, we'll block the call here. Apps could try
            // to add an item per input element, but that defeats the purpose of
            // the Abstract product instance object which says that this particular
            // product can only be based on 1 item
            if (NumberOfItemsInProduct >= MaxItems)
            {
                throw new Exception("ProductInstance:AddProductItem - already at the maximum number of inputs for this product");
            }

            // remove the inputs from the product info object, since the call to change
            // the list of items associated with this product will move the inputs around
            RemoveInputsFromProductInfo();

            // determine the index to place the item as an input to the product
            int indexOfItem = -1;
            for (int i = _productItemIDs.Count - 1; i >= 0; i--)
            {
                if (_productItemIDs[i] != null)
                {
                    indexOfItem = i + 1;
                    break;
                }
            }
            if (indexOfItem >= 0)
            {
                if (indexOfItem < _productItemIDs.Count)
                {
                    InsertProductItem(item, indexOfItem);
                }
                else
                {
                    // this is effectively APPEND, inserting after the end of the array
                    InsertProductItem(item, _productItemIDs.Count);
                }
            }
            else
            {
                // special start of list case here
                InsertProductItem(item, 0);
            }
        }

        /// <summary>
        ///  Remove an item from this products list of items
        /// </summary>
        /// <param name="item">The IProductItem object to remove</param>
        public virtual void RemoveProductItem(IProductItem item)
        {
            // verify that the item being removed has to do with this product
            // if the item id is NOT in our item array...throw an exception since this
            // is not a valid input
            if (!_productItemIDs.Contains(item.Identifier))
            {
                throw new System.Exception("ProductInstance:RemoveProductItem - item being removed is not an input to the product");
            }

            // find the type entry which matches the input
            int indexOfItem = -1;
            for (int i = _productItemIDs.Count - 1; i >= 0; i--)
            {
                if ((_productItemIDs[i] != null) && (_productItemIDs[i].Equals(item.Identifier)))
                {
                    indexOfItem = i;
                    break;
                }
            }

            if (indexOfItem >= 0)
            {
                // remove the inputs from the product info object, since the call to change
                // the list of items associated with this product will move the inputs around
                RemoveInputsFromProductInfo();

                // now remove the item and reset - this part of the method will null out the
                // array element corresponding to the position of the item in this product
                InsertProductItem(null, indexOfItem);
            }
            else
            {
                throw new System.Exception("ProductInstance:RemoveProductItem - item being removed could not be found in items for this product");
            }
        }

        /// <summary>
        /// This method allow MIKE to get the ProductItemArray which describes
        /// the 'array' of items used to fill out this instance of a product.
        /// </summary>
        /// <returns>The array of IProductItems that define this product</returns>
        public virtual IProductItem[] GetProductItems()
        {
            return GetProductItems(false);
        }

        /// <summary>
        /// This method allow MIKE to get the ProductItemArray which describes
        /// the 'array' of items used to fill out this instance of a product.
        /// Optional argument provided to allow caller to specify whether
        /// the array returned should preservice null entries or not --
        /// the most common behavior is to NOT preserve null entries. A null entry
        /// in the set of entries returned basically indicates that the array
        /// position is not filled.
        /// </summary>
        /// <param name="preserveNullEntries">Indicator as to whether to preserve null entries in the array</param>
        /// <returns>The array of IProductItem entries described by this product</returns>
        public virtual IProductItem[] GetProductItems(bool preserveNullEntries)
        {
            ArrayList itemIDs = new ArrayList();
            if (_productItemIDs != null)
            {
                for (int i = 0; i < _productItemIDs.Count; i++)
                {
                    // do not add entries which are null
                    if ((_productItemIDs[i] != null) || preserveNullEntries)
                    {
                        itemIDs.Add(GetProductItemFromID((ProductItemIdentifier)_productItemIDs[i]));
                    }
                }
            }
            return (IProductItem[])itemIDs.ToArray(typeof(IProductItem));
        }

        /// <summary>
        /// This method allows a client to directly access the item_(i) IProductItem of
        /// an instance of a product. NOTE that any of the ProductItem return values can
        /// be null, meaning that the ith position in the product is not filled.
        ///
        /// NOTE that passing this method a negative index or an index greater than the
        /// MaxItems value defined for this product will cause the method to throw an exception.
        /// Callers providing this their own index must verify the validity of the index value first.
        /// </summary>
        /// <param name="index">The index of the product item</param>
        /// <returns>The IProductItem at the indicated position</returns>
        public virtual IProductItem this[int index]
        {
            get
            {
                IProductItem item = null;
                if (index < this.MaxItems)
                {
                    if ((index < _productItemIDs.Count) && (_productItemIDs[index] != null))
                    {
                        item = GetProductItemFromID((ProductItemIdentifier)_productItemIDs[index]);
                    }
                }
                else
                {
                    throw new Exception("ProductInstance get indexer - Index value " +
                                        index.ToString() + " is invalid for product \"" +
                                        ProductID.ToString() + "\" which accepts only " +
                                        ProductInfo.MaxNumberOfInputs + " inputs");
                }
                return item;
            }
            set
            {
                if (index < 0)
                {
                    throw new Exception("Negative index value passed to indexer method of ProductInstance");
                }

                if (index >= this.ProductInfo.MaxNumberOfInputs)
                {
                    throw new Exception("ProductInstance set indexer - Index value " +
                                        index.ToString() + " is invalid for product \"" +
                                        ProductID.ToString() + "\" which accepts only " +
                                        ProductInfo.MaxNumberOfInputs + " inputs");
                }

                // remove the inputs from the product info
                RemoveInputsFromProductInfo();

                // will add or remove the item from the indicated input position
                InsertProductItem(value, index);
            }
        }

		/// <summary>
		/// The name of the IWorkflow object that caused the instantiation of this product instance object
		/// </summary>
		public virtual string WorkflowName
		{
			get 
			{
				return _workflowName;
			}
		}

		/// <summary>
		/// The timestamp for this product instance object
		/// NOTE: this value is provided in case the caller wants to
		/// override the behavior of a product and provide its own
		/// implementation. It is likely not used in many cases, because
		/// this class does not have distinct life cycle methods to support
		/// updating a timestamp internally. Therefore its recommended that
		/// callers not worry about trying to track this value.
		/// </summary>
		public virtual long Timestamp
		{
			get 
			{
				return _timestamp.Ticks;
			}
		}

        /// <summary>
        /// The server side product identifier object
        /// </summary>
        public virtual ProductInstanceIdentifier Identifier 
        {
            get 
            {
                return _instanceIdentifier;
            }
        }

		/// <summary>
		/// Accessor method for the _session variable. This is not likely to be used, as 
		/// the session should be provided in the constructor for the object.
		/// </summary>
		public virtual ISession Session
		{
			get 
			{
				return _session;
			}
		}

        /// <summary>
        /// Creates a new product instance based on an existing product instance. This signature
        /// uses the default service level value for the product.
        /// </summary>
        /// <param name="productID">The configuration data variable name for this product</param>
        /// <param name="destination">The destination for the product</param>
        /// <param name="mediaType">The media type for the product</param>
        /// <param name="workflowName">The name of the workflow making the request</param>
        /// <returns>An IProductInstance object</returns>
        public virtual IProductInstance CreateNewInstance(string productID, string destination, string mediaType, string workflowName)
        {
            return CreateNewInstance(productID, destination, mediaType, workflowName, INVALID_SERVICE_LEVEL);
        }

        /// <summary>
        /// Creates a new product instance based on an existing product instance. This signature
        /// provide a service level as a caller hint as to which configuration data to use
        /// when defining the product.
        /// </summary>
        /// <param name="productID">The configuration data variable name for this product</param>
        /// <param name="destination">The destination for the product</param>
        /// <param name="mediaType">The media type for the product</param>
        /// <param name="workflowName">The name of the workflow making the request</param>
        /// <param name="serviceLevel">The requested service level for the product, an integer value</param>
        /// <returns>An IProductInstance object</returns>
		public virtual IProductInstance CreateNewInstance(string productID, string destination, string mediaType, string workflowName, int serviceLevel)
		{
			IProductInstance newInstance = null;
			try
			{
				// get the product management object, we want to call the IProduct management compatible method of building the new product instance
				IProductMgmt productManager = _session.GetBusinessObject("mike") as IProductMgmt;
				newInstance = ((IProductMgmt2)productManager).CreateProduct(productID, destination, mediaType, workflowName, serviceLevel);

                // next, copy the existing input items - use the max item size that the product instance supports
                // to avoid problems with null items which are valid at the positions indicated
                for (int i = 0; (i < _productItemIDs.Count) && (i < newInstance.MaxItems); i++)
                {
                    IProductItem cloneItem = null;
                    if (_productItemIDs[i] != null)
                    {
                        // convert the product item ID into a product item, create a clone and
                        // set it into the indicate input of the new product instance
                        IProductItem orgProductItem = GetProductItemFromID((ProductItemIdentifier)_productItemIDs[i]);
                        cloneItem = orgProductItem.CreateNewItem(productID, destination, workflowName, null);
                    }
                    newInstance.AddProductItem(cloneItem);
                }
            }
            catch (Exception exc)
			{
                EventLogger.LogErr("ProductInstance:CreateNewInstance - exception creating new product, exception = " + exc.ToString());
      		}				           	

			return newInstance;
		}

        /// <summary>
        /// This method should 'access' the product info object for the product and
        /// return a IRenderable object for the product. Returning null is allowed,
        /// and in this case the client should assume the product has no image data
        /// associated with it.
        /// </summary>
        /// <returns>The image data for the product</returns>
        public virtual IRenderable RenderProduct()
        {
            IRenderable renderable = null;

            // test for override of image data using small and large icon tags
            if ((this.SmallProductIconTag != null) || (this.LargeProductIconTag != null))
            {
                renderable = this;
            }
            else
            {
                // build the items to bind image data to product
                IProductItem[] items = BuildProductItemsList();

                // bind the IProductItem objects to the product
                ConnectItemsToProduct(items);

                // get the image data from the product - all image data should be set at this point
                renderable = ProductInfo as IRenderable;
            }

            return renderable;
        }

        /// <summary>
        /// This property sets a Keep Right Side Up flag on the product.
        /// </summary>
        public bool KeepImageRightSideUp
        {
            get
            {
                return ((ProductInfo)ProductInfo).KeepImageRightSideUp;
            }
            set
            {
                ((ProductInfo)ProductInfo).KeepImageRightSideUp = value;
            }
        }

        public IImageEditHelper TextEditHelper
        {
            get
            {
                IImageEditHelper helper = null;

                // get a copy of the text helper
                IEditImage3 editImage = (IEditImage3)ProductInfo;
                helper = editImage.DetachHelper(EditNames.TextName);

                // if there was a helper, reattach it
                if (helper != null)
                {
                    editImage.AttachHelper(helper);
                }

                return helper;
            }
            set
            {
                // NOTE: If the IImageEditHelper is NOT found on
                //       the product, this call may throw an exception.
                //       It is recommended that apps validate that expected edits
                //       are defined for the product before trying to retrieve
                //       one by name.
                IEditImage3 editImage = (IEditImage3)ProductInfo;

                if (value == null)
                {
                    editImage.DetachHelper(EditNames.TextName);
                }
                else
                {
                    editImage.AttachHelper(value);
                }
            }
        }

		public virtual void PrepareForOrderCreation()
		{
            // bind the IProductItem objects to the product
            IProductItem[] items = BuildProductItemsList();

            ConnectItemsToProduct(items);
		}

		public virtual int IndexOfProductInCart
		{
			get 
			{
				int cartIndex = -1;

				if (Quantity > 0)
				{
					try
					{
                        cartIndex = -1;
					}
					catch (Exception exc)
					{
                        EventLogger.LogErr("ProductInstance:IndexOfProductInCart - could not access the shopping cart session object, exception = " + exc.ToString());
						cartIndex = -1;
					}
				}
				else
				{
                    // this product does not have a quantity of 1 or more, so it is not in the cart
					cartIndex = -1;
				}
				return cartIndex;
			}
		}

        public virtual IProductOrderSequenceMgmt ProductOrderSequenceManager 
        {
            get 
            {
                return _orderSequenceMgr;
            }
            set 
            {
                _orderSequenceMgr = value;
            }
        }

        public virtual string[] InputFilesUsedInProduct()
        {
            IProductItem[] items = GetProductItems();
            ArrayList inputFilesForProduct = new ArrayList();

            foreach (IProductItem item in items)
            {
                // get the file name of the updated input file
                string inputFilename = item.InputSource.Source.CopiedFileName;
                if ((inputFilename != null) && (!inputFilesForProduct.Contains(inputFilename)))
                {
                    inputFilesForProduct.Add(inputFilename);
                }
            }

            // add any additional file for the product
            AddAdditionalFilesForProduct(inputFilesForProduct);

            // create an array of files from the ArrayList and return that
            return (string[])inputFilesForProduct.ToArray(typeof(string));
        }

        //
        // As with any error reporting, there are virtually 
        // an infinite number of local error conditions. 
        // After much deliberation, the shortest path seems to be 
        // to define categories of errors, and use that for
        // UI support. Therefore, the majority of reporting 
        // will be to determine whether or not an error exists in a
        // product (based on any IConvertionError's), and 
        // if so to remove the problem input(s) from the project.
        //
        public virtual bool ErrorExistsForProduct
        {
            get
            {
                return ProductErrorAudit(ProductInfo);
            }
        }

        public virtual ConversionErrorType LastErrorForProduct
        {
            get
            {
                ConversionErrorType iaccType = ConversionErrorType.iACContentVersionOk;
                IConvertObject convertObject = ProductInfo as IConvertObject;
                if (convertObject != null)
                {
                    iaccType = convertObject.LastConversionError;
                }
                else
                {
                    EventLogger.LogErr("ProductInstance:LastErrorForProduct - the IProductInfo object does not support the IConvertObject interface");
                    iaccType = ConversionErrorType.iACContentVersionOk;
                }
                return iaccType;
            }
        }

        public virtual ConversionErrorType GetLastConversionErrorForInput(int index)
        {
            ConversionErrorType iaccType = ConversionErrorType.iACContentVersionOk;
            IConvertProduct convertProduct = ProductInfo as IConvertProduct;
            if (convertProduct != null)
            {
                iaccType = convertProduct.GetLastConversionErrorForInput(index);
            }
            else
            {
                EventLogger.LogErr("ProductInstance:GetLastConversionErrorForInput - the IProductInfo object does not support the IConvertProduct interface");
                iaccType = ConversionErrorType.iACContentVersionOk;
            }
            return iaccType;
        }

        public virtual void RemoveProductFromOrder()
        {
            // move product out of shopping cart
            Quantity = 0;

            // call the error fixup method on the product, this should clear any IProductInput
            // objects that have been setup to refer to the product inputs that we just
            // removed from the shopping cart.
            IConvertObject convertObject = ProductInfo;
            if (convertObject != null)
            {
                convertObject.RemoveObjectFromOrder();
            }
            else
            {
                EventLogger.LogErr("ProductInstance:RemoveProductFromOrder - the IProductInfo object does not support the IConvertObject interface");
            }
        }

        public virtual IProductItem[] RemoveInputsInErrorFromProduct()
        {
            ArrayList items = new ArrayList();

            for (int i = 0; i < _productItemIDs.Count; i++)
            {
                if (_productItemIDs[i] != null)
                {
                    ConversionErrorType errType = GetLastConversionErrorForInput(i);
                    if ((errType != ConversionErrorType.iACContentVersionOk) && (errType != ConversionErrorType.iACNoError))
                    {
                        items.Add(GetProductItemFromID(((ProductItemIdentifier)(_productItemIDs[i]))));
                    }
                }
            }

            IProductItem[] itemsInError = (IProductItem[])items.ToArray(typeof(IProductItem));
            for (int j = 0; j < itemsInError.Length; j++)
            {
                RemoveProductItem(itemsInError[j]);
            }

            return itemsInError;
        }

        //
        // Properties and methods for back print line and modifier support
        //
        public virtual decimal PriceOverride
        {
            get
            {
                return ProductInfo.PriceOverride;
            }
            set
            {
                ProductInfo.PriceOverride = value;
            }
        }

        public virtual string CreativeIdentifier
        {
            get
            {
                return ((IShoppingCartItem)ProductInfo).CreativeIdentifier;
            }
            set
            {
                ((IShoppingCartItem)ProductInfo).CreativeIdentifier = value;
            }
        }

        public virtual IModifierCollection Modifiers
        {
            get
            {
                return ProductInfo.Modifiers;
            }
        }

        //
        // SetAttribute & GetAttribute methods
        //
        public virtual void SetAttribute(string attrName, object attrValue)
        {
            ProductInfo.SetAttribute(attrName, attrValue);
        }
        public virtual object GetAttribute(string attrName)
        {
            return ((IShoppingCartItem)ProductInfo).GetAttribute(attrName);
        }

        public virtual string[] BackPrintLines
        {
            get
            {
                return ProductInfo.BackPrintLines;
            }
            set
            {
                ProductInfo.BackPrintLines = value;
            }
        }

        // spec file name and refcount property
        public void SetSpecFileName(string filename, bool refcountit)
        {
            _specFileName = filename;
            _refCountSpecFile = refcountit;

            IProductInfo5 productInfo = ProductInfo as IProductInfo5;
            if (productInfo != null)
            {
                productInfo.SetSpecFileName(_specFileName, _refCountSpecFile);
            }
        }

        /// <summary>
        /// Hashtable of client data that can be set for this product instance,  
        /// </summary>
        public Hashtable ClientData
        {
            get
            {
                return _clientData;
            }
        }

        public virtual bool AddCreativeContent(CreativeContent newCreativeContent)
        {
            bool added = false;
            IProductInfo16 prodInfo16 = ProductInfo as IProductInfo16;
            if (prodInfo16 != null)
            {
                added = prodInfo16.CreativeContentItems.AddCreativeContent(newCreativeContent);
            }
            return added;
        }

        public virtual bool RemoveCreativeContent(CreativeContent newCreativeContent)
        {
            bool removed = false;
            IProductInfo16 prodInfo16 = ProductInfo as IProductInfo16;
            if (prodInfo16 != null)
            {
                removed = prodInfo16.CreativeContentItems.RemoveCreativeContent(newCreativeContent);
            }
            return removed;
        }

        public virtual CreativeContent[] GetCreativeContentItems()
        {
            IProductInfo16 prodInfo16 = ProductInfo as IProductInfo16;
            if (prodInfo16 != null)
            {
                if (prodInfo16.CreativeContentItems != null)
                {
                    return prodInfo16.CreativeContentItems.GetArray();
                }
                else
                {
                    return null;
                }
            }
            return null;
        }

        public virtual void PrepareForCheckpoint()
        {
            // noop in this implementation
        }

        public virtual void CheckpointRestoreSanityCheck(ISession session)
        {
            // replace the session variable, it should not be serialized anyway
            _session = session;
        }

        public virtual void FinishRestore()
        {
            /// Make sure the shopping cart contains the product (if its quantity is
            /// greater than 0) after the restore was performed
            if (Quantity > 0)
            {
                MoveProductIntoCart();
            }
        }

        #endregion

        #region Sources held by the instance (specialty products: their inputs' image chains)

        /// <summary>
        /// An input of a specialty product restored from a checkpoint gets the new session again (its product
        /// edits and their image edits keep the session only while running).
        /// </summary>
        protected void UpdateItemForCrash(IProductCompoundInput input, ISession session, IConvertIDToObject idConverter)
        {
            ProdItemProductEdits productEdits = input as ProdItemProductEdits;
            if (productEdits == null)
            {
                return;
            }
            productEdits.Session = session;
            ProdItemImageEdits imageEdits = productEdits.Supplier as ProdItemImageEdits;
            if (imageEdits != null)
            {
                imageEdits.Session = session;
            }
        }

        public virtual void UpdateIPRImageSources(List<IIPRImageSource> newIPRImageSources)
        {
            // the instance's items follow their input sources; only specialty products hold image chains of their own
        }

        public virtual void UpdateSources(List<ISource> newSources)
        {
            // the instance's items follow their input sources; only specialty products hold image chains of their own
        }

        /// <summary>
        /// The image chain of an input whose source is an IPR image of the same IPR id as one of the new sources
        /// gets that new source.
        /// </summary>
        protected void UpdateImageChainWithIPRImageSource(List<IIPRImageSource> newIPRImageSources, IImageDataSupplier input)
        {
            ImageEdits edits;
            IIPRImageSource current = SourceOfChain(input, out edits) as IIPRImageSource;
            if (current == null || edits == null || current.TheIIPRImageInfo == null)
            {
                return;
            }
            foreach (IIPRImageSource newSource in newIPRImageSources)
            {
                if (newSource.TheIIPRImageInfo != null && newSource.TheIIPRImageInfo.IPRid == current.TheIIPRImageInfo.IPRid)
                {
                    edits.SetSource(newSource as ImageSource, true);
                    ObjectChanged = true;
                    break;
                }
            }
        }

        /// <summary>
        /// The image chain of an input whose source has the same original file as one of the new sources gets that
        /// new source.
        /// </summary>
        protected void UpdateImageChainWithImageSource(List<ISource> newSources, IImageDataSupplier input)
        {
            ImageEdits edits;
            ISource current = SourceOfChain(input, out edits);
            if (current == null || edits == null || string.IsNullOrEmpty(current.OriginalFileName))
            {
                return;
            }
            foreach (ISource newSource in newSources)
            {
                if (newSource.OriginalFileName == current.OriginalFileName)
                {
                    edits.SetSource(newSource as ImageSource, true);
                    ObjectChanged = true;
                    break;
                }
            }
        }

        private static ISource SourceOfChain(IImageDataSupplier input, out ImageEdits edits)
        {
            edits = null;
            IImageDataSupplier current = input;
            while (current != null && current.Supplier != null)
            {
                if (current is ImageEdits)
                {
                    edits = (ImageEdits)current;
                }
                current = current.Supplier;
            }
            return current as ISource;
        }

        #endregion

        #region IRenderable methods

        /// <summary>
        /// Retrieves the product icon image to display
        /// </summary>
        /// <param name="maxSize">Maximum size in pixels that the caller is interested in.
        /// Size is the largest of the width or height of the bitmap.</param>
        /// <returns>image to display</returns>
        public Image GetImage(uint maxSize)
        {
            Image img = null;

            try
            {
                string smallIconTag = null;
                if ((this.SmallProductIconTag != null) || (this.LargeProductIconTag != null))
                {
                    if (maxSize > this.SmallProductIconMaxSizeinPixels)
                    {
                        smallIconTag = this.LargeProductIconTag;
                    }
                    else
                    {
                        smallIconTag = this.SmallProductIconTag;
                    }
                }
                else if (this.SmallProductIconTag != null)
                {
                    smallIconTag = this.SmallProductIconTag;
                }
                else
                {
                    smallIconTag = this.LargeProductIconTag;
                }

                // get the product icon from the MediaSupport dll using our product tag
                img = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetBitmap(smallIconTag);
            }
            catch (Exception exc)
            {
                EventLogger.LogErr("GetImage - exception accessing the CD product icon via the MediaSupport object, exception = " + exc.ToString());
                img = null;
            }

            // clone the bitmap to avoid issues with refcounting
            // and releasing the bitmap - we only use this for one time and then
            // the caller should release it
            Image retVal = null;
            if (img != null)
            {
                retVal = (Image)img.Clone();
            }

			return retVal;
		}

        /// <summary>
        /// Always return a null back IImageChain. This implementation
        /// does not support any type of image transform.
        /// </summary>
        /// <param name="colorSpace">Caller requested color space, may be ignored</param>
        /// <param name="res">Caller requested resolution, may be ignored</param>
        /// <param name="editExclusions">List of edit exclusions, which may need to
        ///                              be honored by this method.</param>
        /// <returns>The IImageChain available from this container</returns>
        public ITransform GetChain(string colorSpace, ImageSize res, string editExclusions)
        {
            return null;
        }

        /// <summary>
        /// Return false, this product does not support a back chain - the
        /// thumbnail that defines this renderable is the only thing that
        /// should get rendered.
        /// </summary>
        public bool SuppliesChain
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region IRenderableConfiguration methods

        public string SmallProductIconTag
        {
            get
            {
                if (_smallProductIconTag == null)
                {
                    _smallProductIconTag = Cfg.GetString(_productInstanceConfigDataPath, ProductInstance.SMALL_PRODUCT_IMAGE_TAG_VALUE_NAME);
                }
                return _smallProductIconTag;
            }
            set
            {
                _smallProductIconTag = value;
            }
        }

        public int SmallProductIconMaxSizeinPixels
        {
            get
            {
                if (DEFAULT_SMALLPRODUCTICON_MAXSIZE == _smallProductIconMaxSizeInPixels)
                {
                    _smallProductIconMaxSizeInPixels = Cfg.GetInt(_productInstanceConfigDataPath, ProductInstance.SMALL_PRODUCT_IMAGE_MAX_SIZE_VALUE_NAME);
                }
                return _smallProductIconMaxSizeInPixels;
            }
            set
            {
                _smallProductIconMaxSizeInPixels = value;
            }
        }

        public string LargeProductIconTag
        {
            get
            {
                if (_largeProductIconTag == null)
                {
                    _largeProductIconTag = Cfg.GetString(_productInstanceConfigDataPath, ProductInstance.LARGE_PRODUCT_IMAGE_TAG_VALUE_NAME);
                }
                return _largeProductIconTag;
            }
            set
            {
                _largeProductIconTag = value;
            }
        }

        #endregion

        #region IProductBundleSupport members

        public virtual void SetQuantityInBundle(IProductInfo bundleProdInfo, int quantityInBundle)
        {
            if (quantityInBundle > _productQuantity)
            {
                throw new Exception("ProductInstance::SetQuantityInBundle - the quantity to put in the bundle (" + 
                    quantityInBundle + ") is greater than the quantity defined for this product (" +
                    _productQuantity + ")");
            }

            // first, get the bundle prod info as a IProductInfo2 so we can call the IProductInfo2.AddBundleParts() method
            IProductInfo2 prodInfo2Bundle = bundleProdInfo as IProductInfo2;
            if (prodInfo2Bundle == null)
            {
                throw new Exception("ProductInstance::SetQuantityInBundle - the ProductInfo provided for the bundle does not support " +
                    "the IProductInfo2 interface");
            }

            if (quantityInBundle > 0)
            {            
                // check if this product has a ProductInfo for inclusion in the bundle
                if (_productBundleProdInfo == null)
                {                    
                    // so create a new ProductInfo, and link it together with the orginal product info        
                        _productBundleProdInfo = CreateProductInfo(this.ProductID, this.ProductDestination, 
                            this.Quantity, null);

                        // set the FulfilledProductTag in this new ProductInfo if the bundle prod info 
                        // supports the IProductInfo5 interface                        
                        IProductInfo5 prodInfo5Bundle = bundleProdInfo as IProductInfo5;
                        IProductInfo5 currentProdInfo5 = _productBundleProdInfo as IProductInfo5;
                        if ((prodInfo5Bundle != null) && (currentProdInfo5 != null))
                        {
                            currentProdInfo5.FulfilledProductTag = prodInfo5Bundle.FulfilledProductTag;
                        }

                        // now set it in the bundle pritn info
                        IProductInfo2 prodInfo2ToAdd = _productBundleProdInfo as IProductInfo2;
                        if (prodInfo2ToAdd == null)
                        {
                            throw new Exception("ProductInstance::SetQuantityInBundle - the ProductInfo created for the bundle by this class " +
                                "does not support the IProductInfo2 interface");
                        }

                        prodInfo2Bundle.AddBundleParts( new IProductInfo2[] { prodInfo2ToAdd } );
                }

                // set the quantity in this product to be that much less than the total quantity for
                // this product, as the remaining quantity in the regular product and not in the bundle
                // (and remove it if that value is down to 0).
                int quantityLeftInSingleInstance = _productQuantity - quantityInBundle;
                _prodInfo.NumberOfCopies = quantityLeftInSingleInstance;
                if (quantityLeftInSingleInstance <= 0)
                {
                    TakeProductOutOfCart();
                }

                // set it on this product
                _productBundleProdInfo.NumberOfCopies = quantityInBundle;

                // add it to the shopping cart (only done if needed)
                if (!ProductInfoIsInCart(_productBundleProdInfo))
                {
                    AddProductToCart(_productBundleProdInfo);
                }      
            }
            else
            {
                // if there is a bundle product, remove it from the shopping cart,
                // and from the bundle IProductInfo 
                if (_productBundleProdInfo != null)
                {
                    // remove it from the shopping cart if its number of copies is greater than 0
                    if (_productBundleProdInfo.NumberOfCopies > 0)
                    {
                        RemoveProductFromCart(_productBundleProdInfo);
                    }

                    // add back the product in the number of copies in the bundle prod info,
                    // not count the single instance product info (if needed)
                    if (_prodInfo.NumberOfCopies <= 0)
                    {
                        AddProductToCart(_prodInfo);
                    }
                    _prodInfo.NumberOfCopies += _productBundleProdInfo.NumberOfCopies;

                    // remove this product from the bundle
                    prodInfo2Bundle.RemoveBundleParts( new IProductInfo2[] { (IProductInfo2)_productBundleProdInfo } );

                    // and put this product back into the cart
                    _productBundleProdInfo.NumberOfCopies = 0;
                    _productBundleProdInfo = null;
                }
            }
        }

        public virtual int GetQuantityInBundle()
        {
            int quantityInBundle = 0;
            if (_productBundleProdInfo != null)
            {
                quantityInBundle = _productBundleProdInfo.NumberOfCopies;
            }
            return quantityInBundle;
        }

        public IProductBundleEntry ProductBundleEntryForProduct 
        {
            set 
            {
                if (_productBundleEntry != null)
                {
                    throw new Exception("Attempt to set a product bundle entry object on " +
                        "this instance when one is already defined");
                }
                _productBundleEntry = value;                
            }
            get 
            {
                return _productBundleEntry;
            }
        }

        #endregion

        #region IEditNotification members

        public virtual void NotificationOfEdit(string editName, ProductItemIdentifier itemID) 
        {
            // Note that the use of this notification to mark a new audit must use
            // resolution-related edits
            if (!_productItemIDs.Contains(itemID))
            {
                throw new Exception("ProductInstance:NotificationOfEdit - product item ID = " + itemID.ItemID + 
                    " not found in the set of item IDs for this product instance");
            }

            // trigger the changing of the audit status when the product
            // item edit is a crop
            if (editName.Equals(EditNames.CropName) ||
                editName.Equals(EditNames.ProductInputCropName))
            {
                ResolutionWarningAuditStatus = ResolutionWarningAuditStatus.NeedsAudit;
            }
        }

        #endregion

        #region IAdditionalFilesForProduct members

        public void AddAdditionalFileForProduct(string filePath)
        {
            AddAdditionalFileForProduct(filePath, false);
        }

        public void AddAdditionalFileForProduct(string filePath, bool addToExternalFileRef)
        {
            if (_additionalFilesForProduct.Contains(filePath))
            {
				throw new Exception("ProductInstance:AddAdditionalFileForProduct - the file " + filePath + 
				    " is already in the list of files for this product");            
			}

            _additionalFilesForProduct.Add(filePath);

            if (addToExternalFileRef)
            {
                IProductInfo18 productInfo = (IProductInfo18)this.ProductInfo;
                List<string> fileRefs = new List<string>();
                fileRefs.Add(filePath);
                productInfo.AddExternalFileRefs(fileRefs);
            }
        }

        public void RemoveAdditionalFileForProduct(string filePath)
        {
            if (!_additionalFilesForProduct.Contains(filePath))
            {
                throw new Exception("ProductInstance:RemoveAdditionalFileForProduct - the file " + filePath + 
                    " is not in the list of files for this product");            
            }

            _additionalFilesForProduct.Remove(filePath);
        }

        public bool FileInAdditionalFilesList(string filePath)
        {
            return _additionalFilesForProduct.Contains(filePath);
        }

        public string[] GetAdditionalFilesForProduct()
        {
            // create an array of files from the ArrayList and return that
            // we use ToArray since we know the static type of the ArrayList collection at compile-time
            return (string[])_additionalFilesForProduct.ToArray(typeof(string));
        }

        #endregion

        #region Protected Access to Certain File Object Members

		/// <summary>
		/// Return a useful shopping cart related ProductInfo object. The
		/// _prodInfo member object may either be created
		/// if it does not exist or it may be an existing object which 
		/// was instantiated earlier and has either
		/// been filled with all its data or partial data.
		/// Either way, once this property accessor is called,
		/// the caller can assume the _prodInfo member is set
		/// with a basic ProductInfo object with as much information as possible.
		/// </summary>
		protected virtual IProductInfo ProductInfo
		{
			get 
			{
				if (_prodInfo == null)
				{
					// create the product info object and fill it with passed-in data providing
                    // the base product ID (for items which are differentiated by base product ID)
                    _prodInfo = CreateProductInfo(ProductID, ProductDestination, Quantity, null, BaseProductID);
                }
				return _prodInfo;
			}
		}

        /// <summary>
        /// Standard accessor for the event logger object. Note that this object is shared
        /// with all ProductInstance objects to avoid multiple creation and deletion of the
        /// _eventLogger object.
        /// </summary>
        protected virtual LoggingHelper EventLogger
        {
            get 
            {
                if (_eventLogger == null)
                {
                    _eventLogger = new LoggingHelper("ProductInstance");
                }
                return _eventLogger;
            }            
        }

        protected IProductItem GetProductItemFromID(ProductItemIdentifier productItemID)
        {
            IProductItem item = null;

            IConvertIDToObject conv = null;
            try
            {
                if (_session != null)
                {
                    conv = (IConvertIDToObject)_session.GetBusinessObject("mike");
                }
                item = conv.ConvertProductItemID(productItemID);
            }
            catch (Exception exc)
            {
                // just throw another exception here -- no need to do anything...the client shopuld never see this
                throw new Exception("ProductInstance:GetProductItemFromID - exception accessing the IConvertIDToObject object from the session " + exc.ToString());
            }

            return item;
        }

		/// <summary>
		/// Helper method. This method deals with two ProductItem objects stating
        /// which input sources are to be used for an AbstractProduct object.
        /// </summary>
        protected virtual void ConnectItemsToProduct(IProductItem[] items)
        {
            // this is an attempt to be smarter about whether or not we remove all inputs from
            // the ProductInfo and add them back in every time this method is called - this works
            // only if the number of inputs to the ProductInfo is the same as the number of items
            // we are trying to connect to the product. It also performs a specific check for what
            // each input on the product is before doing this optimization.
            bool mustRebindItemsToProduct = false;
            if ((ProductInfo.ImagesCurrentlyInProduct > 0) && 
                (items != null) && 
                (ProductInfo.ImagesCurrentlyInProduct == items.Length))
            {
                // create an array of items to store the converted items
                IConvertProductInput[] convItems = new IConvertProductInput[items.Length];
                for (int i = 0; i < items.Length; i++)
                {
                    convItems[i] = ConvertItemToInput(items[i]);
                }

                // check each input position for the product - all of the input values must match
                // the supplied items positions for us to break into this 'if' statement
                for (int i = 0; i < this.MaxItems; i++)
                {
                    bool itemFoundForInput = false;

                    // test if the current input for the product info is valid
                    // if we cannot find the input object in the product info and the
                    // items cannot also say its null, we know that we need to rebind items
                    // to the product
                    if (ProductInfo[i] != null)
                    {
                        // search the known convItems[] array for this input item
                        for (int j = 0; j < convItems.Length; j++)
                        {
                            if (ProductInfo[i].Equals(convItems[j]))
                            {
                                itemFoundForInput = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        itemFoundForInput = true;
                    }

                    // short-circuit this check if we cannot find the input in the ProductInfo input list
                    // that corresponds to this product-input item pair
                    if (!itemFoundForInput)
                    {
                        mustRebindItemsToProduct = true;
                        break;
                    }
                }
            }
            else
            {
                mustRebindItemsToProduct = true;
            }

            // if the only thing changed is the item we want to use for input to the product,
            // we MUST throw away all existing inputs because the rules to deal with
            // the object may change
            if (mustRebindItemsToProduct == true)
            {
                RemoveInputsFromProductInfo();
                if (items != null)
                {
                    for (int i = 0; i < items.Length; i++)
                    {
                        if (items[i] != null)
                        {
                            ConnectItemToProduct(ProductInfo, items[i], i);
                        }
                    }
                }
            }
        }

        protected virtual void ConnectItemToProduct(IProductInfo product, IProductItem item, int inputIndex)
        {
            product[inputIndex] = ConvertItemToInput(item);
        }

		/// <summary>
		/// This is one of the 'actions' derived classes which control their life cycle need.
        /// This one will add the ProductInfo object to the cart that describes the 
        /// state of the product.
		/// </summary>
		protected virtual void MoveProductIntoCart()
		{
            AddProductToCart(ProductInfo);
		}

		/// <summary>
		/// This is one of the 'actions' derived classes which control their life cycle need.
        /// It will remove the the ProductInfo object from the cart that describes the 
        /// state of the product.
		/// </summary>
		protected virtual void TakeProductOutOfCart()
		{
            RemoveProductFromCart(ProductInfo);
		}

        protected virtual void SetNumberOfCopiesOnProduct() 
		{
            ProductInfo.NumberOfCopies = Quantity;
		}

        protected virtual void AddProductToCart(IProductInfo prodInfo)
		{
            // check if the product is allowed in the shopping cart or not
            if (!AllowProductInShoppingCart)
            {
                return;
            }
            
            try
			{
				// get the shopping cart and place this object into the cart
				IShoppingCart cart = (IShoppingCart)_session.GetBusinessObject("shopping-cart");

                int productIndex = -1;
                if (_orderSequenceMgr != null)
                {
                    productIndex = _orderSequenceMgr.CartIndexForInstance(this);
                }

                if (productIndex < 0)
				{
					cart.AddProduct(prodInfo);
				}
				else
				{
					cart.AddProductBefore(productIndex, prodInfo);
				}
			}
			catch (Exception exc)
			{
                EventLogger.LogErr("ProductInstance:AddProductToCart - exception accessing the shopping cart session object to add a product, exception = " + exc.ToString());
			}            

			// need to ensure that the input file sources are moved over to the server so that
			// the prechecker can capture the inputs as part of the product in the cart
			for (int i = 0; i < _productItemIDs.Count; i++)
			{
				if (_productItemIDs[i] != null)
				{
					// find the input source from the product item object and tell it to copy
					InitiateCopyOfInputSourceFile((ProductItemIdentifier)_productItemIDs[i]);
				}
			}
		}

        protected void RemoveProductFromCart(IProductInfo prodInfo)
		{
			try
			{
                IShoppingCart cart = (IShoppingCart)_session.GetBusinessObject("shopping-cart");
                // this condition seems strange, shouldnt the app really know that 
                // this situation is wrong because it was trying to remove something
                // that it was not in the cart? It has to have been known that the must-be-true
                // condition wasnt.
                // Does it hurt to just remove the product and tolerate a bad request? Are you
                // really expecting to hide a bad app behavior with this code? Since the app 
                // tried to remove a product incorrectly, should MIKE just not blindly auto-tolerate
                // this behavior...don't think its wise.
                if (cart.IsProductInCart(prodInfo))
                {
                    cart.RemoveProduct(prodInfo);
                }
                else if (AllowProductInShoppingCart)
                {
                    EventLogger.LogWarn("ProductInstance:RemoveProductFromCart - product not found in the shopping cart session object");
                }
			}
			catch (Exception exc)
			{
                EventLogger.LogErr("ProductInstance:RemoveProductFromCart - exception accessing the shopping cart session object to remove a product, exception = " + exc.ToString());
			}            
		}

        protected virtual IProductInfo CreateProductInfo(string productID, string productDestination, int productQuantity, IModifierCollection modifiers)
        {
            return CreateProductInfo(productID, productDestination, productQuantity, modifiers, null);
        }

        protected virtual IProductInfo CreateProductInfo(string productID, string productDestination, int productQuantity, IModifierCollection modifiers, string baseProductID)
		{
            IProductInfo prodInfo = null;
            if ((_productInfoTypeData != null) && (_productInfoTypeData.Length > 0))
            {
                try
                {
                    // work around until a product instance can be specified specifically...an example is the client
                    Type productInfoType = Type.GetType(_productInfoTypeData);
                    prodInfo = (ProductInfo)(System.Activator.CreateInstance(productInfoType));
                }
                catch (Exception excMsg)
                {
                    EventLogger.LogErr("ProductInstance:CreateProductInfo - exception creating IProductInfo object using type data, exception = " + excMsg.ToString());
                    prodInfo = new ProductInfo();
                }
            }
            else
            {
                prodInfo = new ProductInfo();
            }

            prodInfo.ProductTag = productID;
            prodInfo.ProductDestinationTag = productDestination;
            prodInfo.NumberOfCopies = productQuantity;
            
            if (modifiers != null)
            {
                prodInfo.Modifiers = (ModifierCollection)modifiers;
            }

            // Set information used for cart sorting. By default this is set
            // to the workflow creator and a sorting index of 0
            IBralarenProductData bralarenData = prodInfo as IBralarenProductData;
            if (bralarenData != null)
            {
                bralarenData.ProductCreator = WorkflowName;
                bralarenData.SortingIndex = 0;
            }

            /// Initial version supports an IProductInfo5 object
            /// NOTE that we do not make a direct call to the ProductInfo property
            /// to access 'our' ProductInfo here. Because we pass along the product
            /// instance data to create the ProductInfo, we do not want to create
            /// a confusing recursive call to get the value
            if (baseProductID != null)
            {
                IProductInfo5 prodInfo5 = prodInfo as IProductInfo5;
                if (prodInfo5 != null)
                {
                    prodInfo5.FulfilledProductTag = baseProductID;
                }
            }
               
            return prodInfo;
		}

        protected virtual void RemoveProductInput(IConvertProductInput input)
        {
            ProductInfo.RemoveInput(input);
        }

        protected virtual void PerformResolutionAudit()
        {
            // get the product items from the current 'inserted' state
            IProductItem[] items = BuildProductItemsList();

            // bind the IProductItem objects to the product
            ConnectItemsToProduct(items);

            // get the image data from the product - all image data should be set at this point
            if (ProductInfo.ProductResolutionOK)
            {
                ResolutionWarningAuditStatus = ResolutionWarningAuditStatus.Passed;
            }
            else
            {
                ResolutionWarningAuditStatus = ResolutionWarningAuditStatus.Failed;
            }
        }

        protected virtual bool ProductErrorAudit(IProductInfo product)
        {
            bool errorExists = false;

            // check the last conversion error reported by the ProductInfo object - anything
            // other than iACContentVersionOk and iACNoError is 'Bad' enough for us to fail this
            IConvertObject convertObject = product as IConvertObject;
            if (convertObject != null)
            {
                // get the last error from the product info product, anything
                // but the constants defined as Ok or NoError are errors
                ConversionErrorType eType = convertObject.LastConversionError;
                switch (eType)
                {
                    case(ConversionErrorType.iACContentVersionNotSupported):
                    case(ConversionErrorType.iACContentVersionUnknown):
                    case(ConversionErrorType.iACContentVersionInvalid):
                        errorExists = true;
                        break;
                    default:
                        errorExists = false;
                        break;
                }
            }
            else
            {
                EventLogger.LogErr("ProductInstance:ProductErrorAudit - IProductInfo object provided does not support the IConvertObject interface");
                errorExists = true;
            }
            return errorExists;
        }

        protected void InitiateCopyOfInputSourceFile(ProductItemIdentifier itemID)
        {
            try
            {
                IInputSourceMgmt mgmt = (IInputSourceMgmt)_session.GetBusinessObject("mike");

                // get the source object then tell it to setup to copy the files it references
                // over to the server so that the server can validate the object - note that
                // the type of this obejct may be different than its original tag if it was
                // foobared -- this is why we must use ConvertProductItemID to get the item
                IProductItem productItem = GetProductItemFromID(itemID);
                IInputSource fileSource = productItem.InputSource;
                mgmt.SetupToCopyFileForSource(fileSource);
            }
            catch (Exception exc)
            {
                EventLogger.LogErr("ProductInstance:InitiateCopyOfInputSourceFile - exception making a request to copy an input source file, exception = " + exc.ToString());
            }            
        }

        protected void InitiateProductSetupProcessing()
        {
        }

        protected IConvertProductInput ConvertItemToInput(IProductItem item)
        {
            IConvertProductInput input = null;
            if (item.ItemDataSupplier != null)
            {
                input = item.ItemDataSupplier as IConvertProductInput;
                if (input == null)
                {
                    throw new Exception("ProductInstance:AddProductItem - data supplier for item does not implement IConvertProductInput");
                }
            }
            else
            {
                input = item.InputSource.Source as IConvertProductInput;

                if (input == null)
                {
                    throw new Exception("ProductInstance:AddProductItem - input source does not implement IConvertProductInput");
                }
            }
            return input;
        }

        /// <summary>
        /// This method provides the programmatics to place an IProductItem object
        /// in the position in the _productItemIDs array which corresponds to the requested
        /// product input index. The additional logic in this method provides the capability
        /// to remove the item from the collection, which will occur if the caller provides
        /// a null value for the item parameter.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="inputIndex"></param>
        public virtual void InsertProductItem(IProductItem item, int inputIndex)
        {
            // force the list to grow, adding null entries to reach supplied index
            while (_productItemIDs.Count <= inputIndex)
            {
                _productItemIDs.Add(null);
            }

            // notify the current item being removed as an input, but do not connect
            // them anymore to this product
            if (_productItemIDs[inputIndex] != null)
            {
                IProductItem itemBeingRemoved = GetProductItemFromID((ProductItemIdentifier)_productItemIDs[inputIndex]);
                ModifyInputsToProduct(itemBeingRemoved, false);
            }

            if (item != null)
            {
                _productItemIDs[inputIndex] = new ProductItemIdentifier(item.Identifier.ItemID);

                // notify the new item as an input to this product
                ModifyInputsToProduct(item, true);

                // if the product is in the cart and the product instance is allowed to be in the cart, copy
                // the source file to the server so that we have it there for ordering. Note that we do not support
                // operations against the input sources directly here to tell them to copy source files, we let
                // the product track the input sources for us
                if ((Quantity > 0) && (AllowProductInShoppingCart == true))
                {
                    InitiateCopyOfInputSourceFile(item.Identifier);
                }
            }
            else
            {
                _productItemIDs[inputIndex] = null;
            }

            // the only logic left is to remove any unecessary slots at
            // the end of the list which have no entries
            int lastArrayEntry = _productItemIDs.Count - 1;
            for (int i = lastArrayEntry; i >= 0; i--)
            {
                if (_productItemIDs[i] != null)
                {
                    break;
                }
                else
                {
                    _productItemIDs.RemoveAt(i);
                }
            }

            // if this product supports the IBralarenProductData interface, sort order data
            // is available - update the settings to match the change in entries in the
            // product
            UpdateCartSortData();
        }

        /// <summary>
        /// Helper method to notify the item that it is now an input to this product
        /// </summary>
        /// <param name="item"></param>
        protected void ModifyInputsToProduct(IProductItem item, bool itemBeingAdded)
        {
            try
            {
                IProductMgmt productMgmt = _session.GetBusinessObject("mike") as IProductMgmt;
                
                if (item != null)
                {
                    // add or remove the input for this product, depending on what is happening
                    if (itemBeingAdded)
                    {
                        item.AddProductRef(this.Identifier);

                        // notify the product instance setup helper that we have updated
                        // the inputs to this product
                        if (productMgmt.ProductSetupHelper != null)
                        {
                            productMgmt.ProductSetupHelper.ProductInputAdded(this, item);
                        }
                    }
                    else
                    {
                        item.RemoveProductRef(this.Identifier);

                        // notify the product instance setup helper that we have updated
                        // the inputs to this product
                        if (productMgmt.ProductSetupHelper != null)
                        {
                            productMgmt.ProductSetupHelper.ProductInputRemoved(this, item);
                        }
                    }
                }
                else
                {
                    EventLogger.LogErr("ChangeProductInput - no item provided");
                }
            }
            catch (Exception exc)
            {
                throw new Exception("ProductInstance:ModifyInputsToProduct - exception modifying the inputs to the product", exc);
            }
        }
        
        ///
        /// This method removes the input objects (AKA IConvertProductInput objects) from the
        /// IProductInfo object associated with this product.
        ///
        /// NOTE: This method does not have anything to do with inputs to the product. It 
        /// only works with what the product holds within it in terms of input objects.
        protected virtual void RemoveInputsFromProductInfo()
        {
            for (int i = 0; i < MaxItems; i++)
            {
                ProductInfo[i] = null;
            }
        }

        protected virtual IProductItem[] BuildProductItemsList()
        {
            IProductItem[] items = new IProductItem[_productItemIDs.Count];

            for (int i = 0; i < _productItemIDs.Count; i++)
            {
                if (_productItemIDs[i] != null)
                {
                    items[i] = GetProductItemFromID((ProductItemIdentifier)_productItemIDs[i]);
                    if (items[i] != null)
                    {
                        // ensure that the assumptions for whatever product we
                        // are in are reflected in the items we are setting up
                        items[i].ProductID = ProductInfo.ProductTag;
                        items[i].ProductDestination = ProductInfo.ProductDestinationTag;
                        items[i].SetDefaultCrop(i);
                    }
                    else
                    {
                        EventLogger.LogErr("BuildProductItemsList - product item ID could not be converted to an object");
                    }
                }
                else
                {
                    // must add a null here to account for any complex multi-item products
                    // which may have an event page or some other request
                    items[i] = null;
                }
            }
            return items;
        }

        /// <summary>
        /// This is an internal helper method used for IProductInfo objects which
        /// also support the IBralarenProductData interface. This is a call that is necessary
        /// after the PM initially creates a product for cases where a product may
        /// not have all the needed inputs - (e.g. a UI that supports Add Input capabilities
        /// for a Photobook will initially create the Photobook with 3 inputs then append them).
        /// This will cause the sort data properties from the IBralarenProductData interface
        /// to pick up its complete set of input objects.
        /// </summary>
        protected virtual void UpdateCartSortData()
        {
            // test if the product supports the IBralarenProductData interface
            IBralarenProductData bralarenData = ProductInfo as IBralarenProductData;
            if (bralarenData != null)
            {
                // get the first input source available and use that as the source of the
                // data for this product. For this product instance, it is assumed that
                // any inputs provided to it are all from the same input source.
                IProductItem item = null;
                for (int i = 0; i < _productItemIDs.Count; i++)
                {
                    if (_productItemIDs[i] != null)
                    {
                        item = GetProductItemFromID((ProductItemIdentifier)_productItemIDs[i]);
                        if (item != null)
                        {
                            break;
                        }
                        else
                        {
                            throw new Exception("UpdateCartSortData - no product item could be obtained for product item ID = " + 
                                ((ProductItemIdentifier)_productItemIDs[i]).ItemID.ToString());
                        }
                    }
                }

                // use the input items source to supply input source data to the product
                // NOTE that a product may have no input at all -- in this case, we need to set
                //      data tags to be invalid.
                if (item != null)
                {
                    IInputSource source = item.InputSource;
                    bralarenData.InputSourceID = source.Identifier.SourceID;
                    bralarenData.InputSourceCollectionName = source.CollectionName;
                }
                else
                {
                    bralarenData.InputSourceID = 0;
                    bralarenData.InputSourceCollectionName = null;
                }
            }
        }

        /// <summary>
        /// Helper method tests if a product info object is in the shopping cart
        /// </summary>
        /// <param name="productInfo">ProductInfo to check for in the cart</param>
        /// <returns>True if the product is in the cart, false otherwise</returns>
        private bool ProductInfoIsInCart(IProductInfo productInfo)
        {
            bool productIsInCart = false;
            try
            {
                IShoppingCart cart = (IShoppingCart)_session.GetBusinessObject("shopping-cart");

                // search the cart to see if this product info object is there or not
                productIsInCart = cart.IsProductInCart(productInfo);
            }
            catch (Exception exc)
            {
                EventLogger.LogErr("IsProductInCart - exception accessing the shopping cart session object to audit for containing a product, exception = " + exc.ToString());
                productIsInCart = false;
            }
            return productIsInCart;
        }

        /// <summary>
        /// Let the inherited class add extra files to the input file list
        /// </summary>
        /// <param name="inputFilesForProduct">input file list</param>
        protected virtual void AddAdditionalFilesForProduct(ArrayList inputFilesForProduct)
        {
            // get product instance files not added with input files
            // allow product instance to have additional files
            string [] additionalFiles = GetAdditionalFilesForProduct();
            foreach (string file in additionalFiles)
            {
                if (!inputFilesForProduct.Contains(file))
                {
                    inputFilesForProduct.Add(file);
                }
            }

            // allow product items to have additional files
            IProductItem[] items = GetProductItems();
            foreach (IProductItem item in items)
            {
                IAdditionalFilesForProduct additionalFromItem = item as IAdditionalFilesForProduct;

                // get additional files that an item needs
                string [] additionalItemFiles = additionalFromItem.GetAdditionalFilesForProduct();
                foreach (string file in additionalItemFiles)
                {
                    if (!inputFilesForProduct.Contains(file))
                    {
                        inputFilesForProduct.Add(file);
                    }
                }
            }
        }
        #endregion

        #region ICheckpointRestoreCleanup members

        public void CleanupUnusedItems(ISession session)
        {
            _session = session;

            List<ProductItemIdentifier> listToRemove = new List<ProductItemIdentifier>();
            // remove any items that cannot be found, this can happen if an edit is
            // cancelled after input is added to the product, the input is then referenced here
            for (int i=0; i<_productItemIDs.Count; i++)
            {
                // can we convert this id into a product item
                IProductItem productItem = GetProductItemFromID((ProductItemIdentifier)_productItemIDs[i]);
                if (productItem == null)
                {
                    // remove from the list
                    listToRemove.Add((ProductItemIdentifier)_productItemIDs[i]);
                }
            }

            // process all productItems that are to be removed
            foreach (ProductItemIdentifier productItem in listToRemove)
            {
                _productItemIDs.Remove(productItem);
            }
        }

        #endregion
    }
}
