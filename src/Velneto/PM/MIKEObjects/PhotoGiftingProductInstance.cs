using System;

using Velneto.RetailPlatform.Imaging;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;       // Crop
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.PM.Common.Session;     // ISession
using Velneto.RetailPlatform.MultiPanel;

namespace Velneto.PM.MIKEObjects
{
    // Photo Gifting Product Instance
    [Serializable]
    public class PhotoGiftingProductInstance : ProductInstance, IRenderable
    {
        /// <summary>
        /// Constructor for photo gifting product instance
        /// </summary>
        /// <param name="ProductID"></param>
        /// <param name="ProductDestination"></param>
        /// <param name="ProductMediaType"></param>
        /// <param name="WorkflowName"></param>
        /// <param name="Session"></param>
        /// <param name="ProductInstanceID"></param>
        /// <param name="productInstanceConfigDataPath">
        /// Assumes data pointed to by productInstanceConfigDataPath will not change during the life of this instance.
        /// </param>
        public PhotoGiftingProductInstance (string ProductID, string ProductDestination, string ProductMediaType, string WorkflowName, ISession Session, ProductInstanceIdentifier ProductInstanceID, string productInstanceConfigDataPath)
            : base(ProductID, ProductDestination, ProductMediaType, WorkflowName, Session, ProductInstanceID, productInstanceConfigDataPath)
        {
        }

        // Don't do anything special in RenderProduct...  Allow the base class implementation to render itself
        public override IRenderable RenderProduct()
        {
            /// The base class handles all IRenderable interfaces within a product...  Just return a reference
            /// to the object implementing this interface so that the IRenderable interface on this class is
            /// exposed.
            ///
            return this;
        }

        public string ProductID
        {
            get { return _productID; }
            set { _productID = value; }
        }

        public IEditImage GetEditableProduct()
        {
            IProductItem[] productItems = BuildProductItemsList();
            ConnectItemsToProduct(productItems);
            return ProductInfo as IEditImage;
        }
    }

    /// <summary>
    /// Business logic class for Multi-Panel product instances
    /// </summary>
    [Serializable]
    public class MultiPanelProductInstance : ProductInstance, IMultiPanelProductInstance
    {
        /// <summary>
        /// MultiPanel object used to hold various aspects of a MultiPanel product
        /// </summary>
        private MultiPanel _multiPanel = null;

        /// <summary>
        /// Container specific multi-page group number assigned to the MultiPanel product instance
        /// </summary>
        protected int? _multiPageGroupNumber = null;

        /// <summary>
        /// Constructor for Multi Panel product instance
        /// </summary>
        /// <param name="productID"></param>
        /// <param name="destination"></param>
        /// <param name="mediaType"></param>
        /// <param name="workflowName"></param>
        /// <param name="Session"></param>
        /// <param name="productInstanceID"></param>
        /// <param name="productInstanceConfigDataPath">
        /// Assumes data pointed to by productInstanceConfigDataPath will not change during the life of this instance.
        /// </param>
        public MultiPanelProductInstance(string productID, string destination, string mediaType, string workflowName,
            ISession Session, ProductInstanceIdentifier productInstanceID, string productInstanceConfigDataPath)
            : base(productID, destination, mediaType, workflowName, Session, productInstanceID, productInstanceConfigDataPath)
        {
            string specialtyProductInfoType = Cfg.GetString(productInstanceConfigDataPath, "Specialty Product Info Type");

            if (!string.IsNullOrEmpty(specialtyProductInfoType))
            {
                try
                {
                    object[] args = new object[] { productID, destination };
                    Type type = System.Type.GetType(specialtyProductInfoType);
                    _multiPanel = (MultiPanel)System.Activator.CreateInstance(type, args);
                }
                catch (Exception e)
                {
                    EventLogger.LogErr("MultiPanelProductInstance:ctor - exception creating MultiPanel object using type data (" + specialtyProductInfoType + "), exception = " + e.ToString());
                    _multiPanel = new MultiPanel(productID, destination);
                }
            }
            else
            {
                _multiPanel = new MultiPanel(productID, destination);
            }

            // Retrieve the container specific multiPage group number for the containing product to associate
            // with this MultiPanel object.
            //
            IShoppingCart2 cart = (IShoppingCart2)_session.GetBusinessObject("shopping-cart");
            _multiPageGroupNumber = cart.NextMultiPageGroupNumber;
            _multiPanel.MultiPageGroupNumber = _multiPageGroupNumber.Value;
            _multiPanel.SetAttribute("creatorid", workflowName);

        }
        /// <summary>
        /// Returns... the MultiPanel object
        /// </summary>
        public MultiPanel MultiPanel
        {
            get { return _multiPanel; }
        }

        /// <summary>
        /// Clean up this instance and release references to other objects
        /// </summary>
        public override void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            base.Dispose();

            try
            {
                if (_multiPanel != null &&
                    _multiPanel is IDisposable)
                {
                    (_multiPanel as IDisposable).Dispose();
                }

            }
            catch (Exception e)
            {
                EventLogger.LogErr("MultiPanelProductInstance:Dispose - Execption releasing the GreetingCard object, exception = " + e);
            }

            _multiPanel = null;

            _disposed = true;

        }

        /// <summary>
        /// Items are not connected to a MultiPanel product; nothing is done here.
        /// </summary>
        /// <param name="items"></param>
        protected override void ConnectItemsToProduct(IProductItem[] items)
        {
        }

        /// <summary>
        /// Connects an input item to a specific product.  Not done for MultiPanel products.
        /// </summary>
        /// <param name="product"></param>
        /// <param name="item"></param>
        /// <param name="inputIndex"></param>
        protected override void ConnectItemToProduct(IProductInfo product, IProductItem item, int inputIndex)
        {
            //currently the Product Engine does not support this functionality
        }



        /// <summary>
        /// Not supported; MultiPanel products do not work with ProductInfo objects
        /// </summary>
        /// <param name="productID"></param>
        /// <param name="productDestination"></param>
        /// <param name="productQuantity"></param>
        /// <param name="modifiers"></param>
        /// <returns>
        /// Not Implemented.
        /// </returns>
        protected override IProductInfo CreateProductInfo(string productID, string productDestination, int productQuantity, IModifierCollection modifiers)
        {
            throw (new NotImplementedException("MultiPanelProductInstance does not work with ProductInfo objects"));
        }

        public override void CheckpointRestoreSanityCheck(ISession session)
        {
            base.CheckpointRestoreSanityCheck(session);
        }


        /// <summary>
        /// Derived class method to create a newly initialized product instance of the same type
        /// </summary>
        /// <param name="productID"></param>
        /// <param name="destination"></param>
        /// <param name="mediaType"></param>
        /// <param name="workflowName"></param>
        /// <returns></returns>
        public override IProductInstance CreateNewInstance(string productID, string destination, string mediaType, string workflowName)
        {
            //this method requires more attributes for the product instance to be created: product info and items
            throw (new NotImplementedException("MultiPanelProductInstance not enough data provided in this CreateNewInstance call that allows a greeting card object to be created"));
        }

        public override IProductInstance CreateNewInstance(string productID, string destination, string mediaType, string workflowName, int serviceLevel)
        {
            //this method requires more attributes for the product instance to be created: product info and items
            throw (new NotImplementedException("MultiPanelProductInstance not enough data provided in this CreateNewInstance call that allows a greeting card object to be created"));
        }


        /// <summary>
        /// Not supported; MultiPanel products do not work with ProductInfo objects
        /// </summary>
        /// <param name="productID"></param>
        /// <param name="modifiers"></param>
        /// <param name="baseProductID"></param>
        /// <returns></returns>
        protected override IProductInfo CreateProductInfo(string productID, string productDestination, int productQuantity, IModifierCollection modifiers, string baseProductID)
        {
            throw (new NotImplementedException("MultiPanelProductInstance does not work with ProductInfo objects"));
        }

        protected override LoggingHelper EventLogger
        {
            get
            {
                if (_eventLogger == null)
                {
                    _eventLogger = new LoggingHelper("MultiPanelProductInstance");
                }
                return _eventLogger;
            }
        }

        // Return the value of the named attribute.  If the attributte does not exist, null is returned
        // Must be supported in all derived classes
        public override object GetAttribute(string attrName)
        {
            return _multiPanel.GetAttribute(attrName);
        }

        // Set an attribute to a specific value
        // Must be supported in all derived classes
        public override void SetAttribute(string attrName, object attrValue)
        {
            _multiPanel.SetAttribute(attrName, attrValue);
        }

        // Get and Set methods for back print lines
        public override string[] BackPrintLines
        {
            get { return new string[0]; }
            set { }
        }

        /// <summary>
        /// Returns the maximum numbe of items allow in the Items array
        /// </summary>
        public override int MaxItems
        {
            get
            {
                // MultiPanel inputs are one (1) to one (1)
                return 1;
            }
        }

        protected override void MoveProductIntoCart()
        {
            if (!AllowProductInShoppingCart)
            {
                return;
            }

            try
            {
                // Grab a reference to the shopping cart object
                IShoppingCart3 shoppingCart = (IShoppingCart3)_session.GetBusinessObject("shopping-cart");

                // Add this MultiPanel object to the shopping cart object.
                int nCartIndex = -1;
                if (_orderSequenceMgr != null)
                {
                    nCartIndex = _orderSequenceMgr.CartIndexForInstance(this);
                }
                if (nCartIndex < 0)
                {
                    shoppingCart.AddItem((IShoppingCartItem)_multiPanel);
                }
                else
                {
                    shoppingCart.InsertItemBefore(nCartIndex, (IShoppingCartItem)_multiPanel);
                }
            }
            catch (Exception e)
            {
                EventLogger.LogErr("MultiPanelProductInstance:AddProductToCart - exception accessing the shopping cart session object to add the greeting card item, exception = " + e.ToString());
            }

            // Setup to copy the source photo from the well defined location to the well defined photo input file name
            // if the photo exists.  If the product box is empty, nothing is needed.
            // This is done here as multipanel creates the product file, and it will not exist at the AddPhoto time.
            for (int index = 0; index < _productItemIDs.Count; index++)
            {
                var itemid = _productItemIDs[index];
                if (itemid == null)
                {
                    continue;
                }

                InitiateCopyOfInputSourceFile((ProductItemIdentifier)itemid);

            }
        }

        protected override IProductInfo ProductInfo
        {
            get
            {
                return null;
            }
        }


        public override IModifierCollection Modifiers
        {
            get
            {
                return _multiPanel.Modifiers;
            }
        }

        public override int Quantity
        {
            get
            {
                return base.Quantity;

            }
            set
            {
                base.Quantity = value;
            }
        }

        protected override void RemoveInputsFromProductInfo()
        {
            //currently MultiPanel specialty only has one product item...  do not need to implement this method
        }

        /// <summary>
        /// Removes the inputs in error from the product, using the base class implementation.
        /// </summary>
        /// <returns></returns>
        public override IProductItem[] RemoveInputsInErrorFromProduct()
        {
            return base.RemoveInputsInErrorFromProduct();
        }

        // Return an image that will be rendered or other object that will render itself
        public override IRenderable RenderProduct()
        {
            IRenderable renderer = null;

            try
            {
                if (SmallProductIconTag != null || LargeProductIconTag != null)
                {
                    renderer = this;
                }
                else if (_multiPanel != null)
                {
                    renderer = _multiPanel.Input;
                }
            }
            catch(Exception ex)
            {
                EventLogger.LogErr("Error obtaining IRenderable in RenderProduct(): {0}", ex.ToString());
            }
            return renderer;
        }

        protected override void SetNumberOfCopiesOnProduct()
        {
            _multiPanel.NumberOfCopies = this.Quantity;
        }


        protected override void TakeProductOutOfCart()
        {
            try
            {
                // Grab a reference to the shopping cart object
                IShoppingCart3 shoppingCart = (IShoppingCart3)_session.GetBusinessObject("shopping-cart");

                // Remove as appropriate
                if (shoppingCart.FindItem((IShoppingCartItem)_multiPanel) >= 0)
                {
                    // remove the item from the shopping cart session object
                    shoppingCart.RemoveItem((IShoppingCartItem)_multiPanel);
                }
                else
                {
                    if (AllowProductInShoppingCart)
                    {
                        // can't find the product to remove!
                        EventLogger.LogErr("MultiPanelProductInstance:RemoveProductFromCart - product not found in the shopping cart session object");
                    }
                    else
                    {
                        // maintain a reference to the object...  object is not in the shopping cart
                    }
                }
            }
            catch (Exception e)
            {
                EventLogger.LogErr("MultiPanelProductInstance:RemoveProductFromCart - exception accessing the shopping cart session object to remove a product, exception = " + e.ToString());
            }
        }

        // uses the resolution check of the selected layout
        protected override void PerformResolutionAudit()
        {
            try
            {
                bool resolutionOK = _multiPanel.Layouts[_multiPanel.SelectedLayoutIndex].ResolutionOK;
                if (resolutionOK)
                {
                    ResolutionWarningAuditStatus = Velneto.PM.MIKEObjects.ResolutionWarningAuditStatus.Passed;
                }
                else
                {
                    ResolutionWarningAuditStatus = Velneto.PM.MIKEObjects.ResolutionWarningAuditStatus.Failed;
                }
            }
            catch (Exception ex)
            {
                EventLogger.LogWarn("PerformResolutionAudit failed: {0}", ex.ToString());
                ResolutionWarningAuditStatus = Velneto.PM.MIKEObjects.ResolutionWarningAuditStatus.Passed;
            }
        }

        // Property to define the product conversion destination
        public override string ProductDestination
        {
            get
            {
                string baseDest = null;
                if (_multiPanel != null)
                {
                    baseDest = _multiPanel.ProductDestinationTag;
                }
                return baseDest;
            }

            set
            {
                if (_multiPanel != null)
                {
                    _multiPanel.ProductDestinationTag = value;
                }
            }
        }

        // Property to return the conversion error status of this product
        public override ConversionErrorType LastErrorForProduct
        {
            get
            {
                ConversionErrorType errorReturned = ConversionErrorType.None;

                IConvertObject currentProduct = _multiPanel as IConvertObject;
                if (currentProduct != null)
                {
                    errorReturned = currentProduct.LastConversionError;
                }
                else
                {
                    this.EventLogger.LogErr("ProductInstance:LastErrorForProduct - the GreetingCard object does not support the IConvertObject interface");
                    errorReturned = ConversionErrorType.None;
                }

                return errorReturned;
            }
        }


        // Determine if a conversion error exist for the current product
        public override bool ErrorExistsForProduct
        {
            get
            {
                return ProductErrorAudit();
            }
        }

        // Audit the product to see if it has any conversion errors
        protected bool ProductErrorAudit()
        {
            bool errorFound = false;

            IConvertObject bae = _multiPanel as IConvertObject;
            if (bae != null)
            {
                ConversionErrorType errType = bae.LastConversionError;
                switch (errType)
                {
                    case ConversionErrorType.MissingFileConstraint:
                    case ConversionErrorType.FileDefinitionsMissingConstraint:
                    case ConversionErrorType.LastProductInInstanceHasFileWithNoDataConstraint:
                        errorFound = true;
                        break;

                    default:
                        errorFound = false;
                        break;
                }
            }
            else
            {
                this.EventLogger.LogErr("ProductInstance:ProductErrorAudit - IProductInfo object provided does not support the IConvertObject interface");
                errorFound = true;  // something is wrong if the cast is invalid...  check into this problem
            }

            return errorFound;
        }

        // Removes the object from the order.
        // Object will be deemed as deleted.
        public override void RemoveProductFromOrder()
        {
            Quantity = 0;  // Get object out of shopping cart

            IConvertObject bae = _multiPanel as IConvertObject;
            if (bae != null)
            {
                bae.RemoveObjectFromOrder();
            }
            else
            {
                this.EventLogger.LogErr("ProductInstance:RemoveProductFromOrder - the GreetingCard object does not support the IConvertObject interface");
            }
        }


        /// <summary>
        /// Fetchs the current list of product items and puts them in an array
        /// </summary>
        /// <returns></returns>
        protected override IProductItem[] BuildProductItemsList()
        {
            var productItems = new IProductItem[_productItemIDs.Count];

            for (int index = 0; index < _productItemIDs.Count; index++)
            {
                if (_productItemIDs[index] != null)
                {
                    productItems[index] = GetProductItemFromID((ProductItemIdentifier)_productItemIDs[index]);

                    if (productItems[index] != null)
                    {
                        productItems[index].ProductID = _multiPanel.ProductTag;
                        productItems[index].ProductDestination = _multiPanel.ProductDestinationTag;

                        productItems[index].SetDefaultCrop(index);
                    }
                    else
                    {
                        this.EventLogger.LogErr("BuildProductItemsList - product item ID could not be converted to an object");
                    }
                }
                else
                {
                    productItems[index] = null;
                }
            }

            return productItems;
        }
    }  // end class MultiPanelProductInstance
}  // end namespace Velneto.PM.MIKEObjects
