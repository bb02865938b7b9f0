using System;
using System.Collections;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.PhotoBook;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.MultiPanel;
using System.Collections.Generic;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Config;
using IEditImage = Velneto.RetailPlatform.Imaging.ImageObjects.IEditImage;
using IImageEditHelper = Velneto.RetailPlatform.Imaging.ImageObjects.IImageEditHelper;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.MIKEObjects
{
    [Serializable]
    public class ArchiveUSBProductInstance : USBProductInstance
    {
        private const string USE_SETUP_DATA_VALUE_NAME = "Use Setup Data";
        private const string BYTES_AVAILABLE_PER_USB_VALUE_NAME = "Bytes Available Per USB";
        private const string USB_SECTOR_SIZE_VALUE_NAME = "USB Sector Size";
        private const string USB_SETUP_APPLET_TYPE_DATA_VALUE_NAME = "Setup Applet Type";
        private const string USB_SETUP_APPLET_ARGUMENTS_VALUE_NAME = "Setup Applet Arguments";
        private const string MAX_USB_PER_INSTANCE_VALUE_NAME = "Max USBs Per Instance";
        private const string MAX_USBS_TO_SPAN_VALUE_NAME = "Max USBs To Span";
        private const string BYTES_AVAILABLE_FOR_RENDERS = "AvailableRenderFileMBytes";

        private int _maxUSBsPerInstance = 0;
        private int _maxUSBsToSpan = 1;
        private Dictionary<ProductItemIdentifier, int> _itemToUSBMap = // Key = itemID, Value = index into _productInfoObjects
            new Dictionary<ProductItemIdentifier, int>();
        private Dictionary<ProductItemIdentifier, long> _sizeOfItem = // Key = itemID, Value = bytes used for this item on the USB
            new Dictionary<ProductItemIdentifier, long>();
        private ArrayList _productInfoObjects;  // a list of IProductInfo objects for the USBs
        private IProductInfo _dummyProduct;     // a product info object that attribute settings are saved in until a USB is actually created
        private ArrayList _bytesUsedForThisUSB; // a list of the space allocated on each USB so far, index into this list corresponds to _productInfoObjects
        private ArrayList _bytesAvailableForRenders; // a list of the space remaining for rendered files on each USB
        private bool _isCopyOfInputSourceFileInitiated = false;


        public ArchiveUSBProductInstance(string ProductID, string ProductDestination, string ProductMediaType, string WorkflowName, Velneto.PM.Common.Session.ISession Session, ProductInstanceIdentifier ProductInstanceID,
            string productInstanceConfigDataPath)
            : base(ProductID, ProductDestination, ProductMediaType, WorkflowName, Session, ProductInstanceID, productInstanceConfigDataPath)
        {
            _productInfoObjects = new ArrayList();
            _bytesUsedForThisUSB = new ArrayList();
            _bytesAvailableForRenders = new ArrayList();
            _dummyProduct = new ProductInfo();

            string productInstanceSetupHelperTypeName = Velneto.RetailPlatform.Config.Cfg.GetString(productInstanceConfigDataPath, USB_SETUP_APPLET_TYPE_DATA_VALUE_NAME);
            string productInstanceSetupHelperArguments = Velneto.RetailPlatform.Config.Cfg.GetString(productInstanceConfigDataPath, USB_SETUP_APPLET_ARGUMENTS_VALUE_NAME);

            IUSBHelper setupHelper = CreateSetupApplet(productInstanceSetupHelperTypeName, productInstanceSetupHelperArguments);
            SetupArchiveUSB setupArchiveUSB = setupHelper as SetupArchiveUSB;

            bool useSetupData = Velneto.RetailPlatform.Config.Cfg.GetBool(productInstanceConfigDataPath, USE_SETUP_DATA_VALUE_NAME);

            if (useSetupData) // use data from the product setup helper
            {
                _maxUSBsPerInstance = setupHelper.MaxUSBCopies;

                if (setupArchiveUSB != null)
                {
                    _maxUSBsPerInstance *= setupArchiveUSB.MaxUSBsToSpan;
                    _maxUSBsToSpan = setupArchiveUSB.MaxUSBsToSpan;
                }
            }
            else // use data from the workflow
            {
                _maxUSBsPerInstance = Velneto.RetailPlatform.Config.Cfg.GetInt(productInstanceConfigDataPath, MAX_USB_PER_INSTANCE_VALUE_NAME);
                _maxUSBsToSpan = Velneto.RetailPlatform.Config.Cfg.GetInt(productInstanceConfigDataPath, MAX_USBS_TO_SPAN_VALUE_NAME);
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            _productInfoObjects = null;
        }

        public override void AddProductItem(IProductItem item)
        {
            bool createNewUSB = false;
            int usbIndex = -1;
            long itemSize = TotalBytesForFileOnUSB(item);
            EventLogger.LogDebug("AddProductItem: {0} size {1}", item.InputSource.Source.OriginalFileName, itemSize);

            if (!_productItemIDs.Contains(item.Identifier))
            {
                base.AddProductItem(item);
            }

            if (_productInfoObjects.Count == 0)
            {
                createNewUSB = true;
                usbIndex=0;
            }
            else
            {
                // loop through all existing USBs and find one that has enough room for it
                for (int i = 0; i < _productInfoObjects.Count; i++)
                {
                    if (((long)_bytesUsedForThisUSB[i]) + itemSize < _USBTotalBytesAvailable)
                    {
                        usbIndex = i;
                        break;
                    }
                }

                if (-1 == usbIndex)
                {
                    createNewUSB = true;
                    usbIndex=0;
                    EventLogger.LogDebug("AddProductItem: Not enough room on existing USBs, adding a new one. itemSize={0} USBSizes={1} max={2}",
                        itemSize, string.Join(",", _bytesUsedForThisUSB.ToArray()), _USBTotalBytesAvailable);
                }
            }

            if (createNewUSB)
            {
                CreateNewUSB();
                usbIndex = _productInfoObjects.Count - 1;
            }

            _bytesUsedForThisUSB[usbIndex] = ((long)_bytesUsedForThisUSB[usbIndex]) + itemSize;
            _itemToUSBMap[item.Identifier] = usbIndex;
            _sizeOfItem[item.Identifier] = itemSize;
            _bytesAvailableForRenders[usbIndex] = ((long)_bytesAvailableForRenders[usbIndex]) - BytesForOriginalFile(item);
        }

        protected void CreateNewUSB()
        {
            // create a new USB product at the end of our list
            _productInfoObjects.Add(CreateProductInfo(ProductID, ProductDestination, Quantity, Modifiers, BaseProductID));
            // copy the current attributes of the dummy product into the new product
            // do it this way so that we can proper handle duplicating objects on the prodInfo (e.g. a coupon cocuementorder)
            CopyAttributes(_dummyProduct, (IProductInfo)_productInfoObjects[_productInfoObjects.Count - 1]);
            _bytesUsedForThisUSB.Add(0L);
            _bytesAvailableForRenders.Add(_USBTotalBytesAvailable);
            MoveProductIntoCart();
        }

        protected void DeleteUSB(int USB)
        {
            try
            {
                RemoveProductFromCart((IProductInfo)_productInfoObjects[USB]);
            }
            catch
            {
            }
            _productInfoObjects.RemoveAt(USB);
            _bytesUsedForThisUSB.RemoveAt(USB);
            _bytesAvailableForRenders.RemoveAt(USB);
        }

        /// <summary>
        /// removes an item from an existing USB and recalculates the contents of the
        /// remaining USBs
        /// </summary>
        /// <param name="item"></param>
        public override void RemoveProductItem(IProductItem item)
        {
            base.RemoveProductItem(item);

            int prodInfoIndex = _itemToUSBMap[item.Identifier];
            _itemToUSBMap.Remove(item.Identifier);
            long itemSize = TotalBytesForFileOnUSB(item);
            _bytesUsedForThisUSB[prodInfoIndex] = ((long)_bytesUsedForThisUSB[prodInfoIndex]) - _sizeOfItem[item.Identifier];
            _bytesAvailableForRenders[prodInfoIndex] = ((long)_bytesAvailableForRenders[prodInfoIndex]) + BytesForOriginalFile(item);

            if (_productInfoObjects.Count - 1 == prodInfoIndex)  // if last USB
            {
                if (!_itemToUSBMap.ContainsValue(prodInfoIndex))
                {
                    // we know this is the last USB, if there are no items on the last
                    // USB anymore, you can just delete the USB as scooping and repackaging
                    // will not affect the contents of any of the other USBs
                    DeleteUSB(prodInfoIndex);
                }
            }
            else
            {
                // we cannot be sure that scooping and repackaging will work because
                // the IDs of the USBs have already been set and could not be reset
                // (without modifying the shopping cart manually)
                // so we need to delete all the USBs and repopulate them
                PopulateUSBs();
            }
        }
        
        public void RemoveAllProductItems()
        {
            List<int> usbIndexesToDelete = new List<int>();

            try
            {
                for (int i = _productItemIDs.Count - 1; i >= 0; i--)
                {
                    if (_productItemIDs[i] != null)
                    {
                        IProductItem item = GetProductItemFromID((ProductItemIdentifier)_productItemIDs[i]);
                        if (item != null)
                        {
                            base.RemoveProductItem(item);

                            int prodInfoIndex = _itemToUSBMap[item.Identifier];
                            if (!usbIndexesToDelete.Contains(prodInfoIndex))
                                usbIndexesToDelete.Add(prodInfoIndex);
                        }
                    }
                }

                usbIndexesToDelete.Sort();
                for (int i = usbIndexesToDelete.Count - 1; i >= 0; i--)
                {
                    DeleteUSB(usbIndexesToDelete[i]);
                }
            }
            catch (Exception ex)
            {
                EventLogger.LogDebug("RemoveAllProductItems: {0}", ex.ToString());
            }

            _productInfoObjects.Clear();
            _bytesUsedForThisUSB.Clear();
            _bytesAvailableForRenders.Clear();
            _itemToUSBMap.Clear();
            _productItemIDs.Clear();
            _totalBytesForFilesOnUSB = 0;
        }

        protected bool AnyUserImageEdits(IProductItem item)
        {
            bool result = false;

            IEditImage itemEditImage = (IEditImage)((IProductItem2)item).ItemDataSupplierNoForceDefaultCrop;
            if (itemEditImage != null)
            {
                string[] editNames = itemEditImage.GetEditNames();
                foreach (string name in editNames)
                {
                    IImageEditHelper imageEditHelperInterface = (IImageEditHelper)itemEditImage.GetEdit(name);
                    if (imageEditHelperInterface.UserApplied)
                    {
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }

        protected bool IsUneditedImage(ProductItemIdentifier itemid)
        {
            bool result = false;
            IProductItem item = GetProductItemFromID(itemid);
            if (item != null)
            {
                result = ((item.InputSource.Source is IFileImageSource) && (((IProductItem2)item).ItemDataSupplierNoForceDefaultCrop == null || !AnyUserImageEdits(item)));
            }
            return result;
        }

        protected bool IsEditedImage(ProductItemIdentifier itemid)
        {
            bool result = false;
            IProductItem item = GetProductItemFromID(itemid);
            if (item != null)
            {
                result = ((item.InputSource.Source is IFileImageSource) && (((IProductItem2)item).ItemDataSupplierNoForceDefaultCrop != null && AnyUserImageEdits(item)));
            }
            return result;
        }

        protected bool IsNonImage(ProductItemIdentifier itemid)
        {
            bool result = false;
            IProductItem item = GetProductItemFromID(itemid);
            if (item != null)
            {
                result = !(item.InputSource.Source is IFileImageSource);
            }
            return result;
        }

        protected void AddItemToProduct(ProductItemIdentifier itemid)
        {
            EventLogger.LogDebug("AddItemToProduct: adding itemid {0}", itemid.ItemID);
            IProductItem item = GetProductItemFromID(itemid);
            if (item != null)
            {
                AddProductItem(item);
            }
        }

        /// <summary>
        /// populate the _productInfoObjects array and create the required number of USB products
        /// </summary>
        protected virtual void PopulateUSBs()
        {
            EventLogger.LogInfo("PopulateUSBs entered");
            // first clear out any existing USB products from the cart and our instance fields
            for (int i = 0; i < _productInfoObjects.Count; i++)
            {
                try
                {
                    RemoveProductFromCart((IProductInfo)_productInfoObjects[i]);
                }
                catch
                {
                }
            }
            _productInfoObjects = new ArrayList();
            _bytesUsedForThisUSB = new ArrayList();
            _bytesAvailableForRenders = new ArrayList();
            _itemToUSBMap.Clear();

            // copy the itemIDs to a List for easier manipulation
            List<ProductItemIdentifier> itemIDs = new List<ProductItemIdentifier>();
            for (int i = 0; i < _productItemIDs.Count; i++)
            {
                if (_productItemIDs[i] != null)
                {
                    itemIDs.Add((ProductItemIdentifier)_productItemIDs[i]);
                }
            }
            EventLogger.LogDebug("PopulateUSBs: {0} itemIDs", itemIDs.Count);

            // add all of the images that have been edited
            itemIDs.FindAll(IsEditedImage).ForEach(AddItemToProduct);

            // add all of the images that have not been edited
            EventLogger.LogDebug("PopulateUSBs: Adding unedited images");
            itemIDs.FindAll(IsUneditedImage).ForEach(AddItemToProduct);

            // add all of the items that aren't images
            EventLogger.LogDebug("PopulateUSBs: Adding non-images");
            itemIDs.FindAll(IsNonImage).ForEach(AddItemToProduct);

            EventLogger.LogInfo("PopulateUSBs exited");
        }

        protected override void SetupUSBProductInputs()
        {
            try
            {
                _productItemIDs.Sort(this);
            }
            catch (Exception ex)
            {
                throw new Exception("SetupUSBProductInputs - exception sorting product items for an Archive USB product instance", ex);
            }

            // identify the list of images that go on each USB, placing full size images on USB #1
            PopulateUSBs();

            // initialize the input position index array - each element must start at 0, then at this points ensures this
            int[] prodInfoObjectIndex;

            prodInfoObjectIndex = new int[_productInfoObjects.Count];
      
            for (int i = 0; i < _productItemIDs.Count; ++i)
            {
                if (_productItemIDs[i] != null)
                {
                    IProductItem item = GetProductItemFromID((ProductItemIdentifier)_productItemIDs[i]);
                    if (item != null)
                    {
                        int prodInfoIndex  = _itemToUSBMap[item.Identifier];
                        IProductInfo productInfo = (IProductInfo)_productInfoObjects[prodInfoIndex];

                        // add input to this image product to this image on the USB/DVD/PhotoCD
                        ProductInputFlags inputFlags = new ProductInputFlags();
                        bool isGoodFile = true;

                        IConvertProductInput ourInput = item.InputSource.Source as IConvertProductInput;
                        if (item.InputSource.Source is IImageSource)
                        {
                            IImageSource ourImageSource = item.InputSource.Source as IImageSource;
                            isGoodFile = ourImageSource.HasImageData;
                            if (!isGoodFile)
                            {
                                try
                                {
                                    if (item.InputSource is IUpdateSource)
                                    {
                                        // mFile does not have data available, use the file name to convert it to a GenericFileSource
                                        // this just passes on the file name in case need to copy the file directly to the USB

                                        IUpdateSource fileDataSource = item.InputSource as IUpdateSource;
                                        GenericFileSource genericFileSource = new GenericFileSource(item.InputSource.Source.OriginalFileName);
                                        ((Source)genericFileSource).MediaObj = item.InputSource.Source.MediaObj;

                                        fileDataSource.UpdateSource(genericFileSource);
                                        isGoodFile = true;
                                        EventLogger.LogWarn("SetupUSBProductInputs: image input {0} has no input data available, was converted to a generic file source", i);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    EventLogger.LogErr("SetupUSBProductInputs: exception when converting image input {0} to a generic file source, exception = \n{1}", i, ex);
                                    isGoodFile = false;
                                }
                            }
                        }

                        if (isGoodFile)
                        {
                            productInfo[prodInfoObjectIndex[prodInfoIndex]] = ourInput;

                            // some images have two input files: the image and the MaskFile (hires resize operation). In that
                            // case, add the second into this product. Note that the second file would have been
                            // added to another USB product using the code above, but this makes sure they are both
                            // on the right product.
                            if (((IProductItem2)item).ItemDataSupplierNoForceDefaultCrop != null && AnyUserImageEdits(item))
                            {
                                ourInput = ((IProductItem2)item).ItemDataSupplierNoForceDefaultCrop as IConvertProductInput;
                                productInfo[++prodInfoObjectIndex[prodInfoIndex]] = ourInput;
                            }

                            // set the input flags for this input - the flags only get modified for image inputs
                            if (inputFlags != ProductInputFlags.None)
                            {
                                var prodInfo3 = productInfo as IProductInfo3;
                                prodInfo3.SetProductInputFlags(prodInfoObjectIndex[prodInfoIndex], inputFlags);
                            }
                            prodInfoObjectIndex[prodInfoIndex]++;

                        }
                        else
                        {
                            EventLogger.LogWarn("SetupUSBProductInputs: input {0} has no input data available and will not be added to the product", i);
                        }
                    }
                }
            }
        }

        public override void PrepareForOrderCreation()
        {
            if (_productInfoObjects.Count > 0)
            {
                // since the _dummyProduct does not have any modifiers/ items on it, simply set the Price override value of that to be the USB Post Order Hook's override value
                // there after the PriceOverride setter setts the same override value to all real product info objects
                _dummyProduct.PriceOverride = ((IProductInfo)_productInfoObjects[0]).PriceOverride;
            }
            EventLogger.LogDebug("_dummyProduct.PriceOverride = " + _dummyProduct.PriceOverride);


            base.PrepareForOrderCreation();
            for (int i = 0; i < _productInfoObjects.Count; i++)
            {
                long renderSpace = ((long)_bytesAvailableForRenders[i]) / 1000000; // in MBytes
                EventLogger.LogInfo("USB {0} setting {1} to {2}", i, BYTES_AVAILABLE_FOR_RENDERS, renderSpace);
                ((IProductInfo)_productInfoObjects[i]).SetAttribute(BYTES_AVAILABLE_FOR_RENDERS, renderSpace.ToString());
            }
        }

        public override void NotificationOfEdit(string editName, ProductItemIdentifier itemID)
        {
        }

        protected override void MoveProductIntoCart()
        {
            TakeProductOutOfCart();  // make sure there are no copies of our product in the cart

            MIKE mike = Session.GetBusinessObject("mike") as MIKE;
            if (mike.ProductSetupHelper is IProductSetupHelper2)
            {
                IProductSetupHelper2 hlpr = mike.ProductSetupHelper as IProductSetupHelper2;
                hlpr.RerouteAndRepriceDisc(this);
            }

            // This method is called when the first USB product is needed, we now simultaneously create them all, and set all of
            // their attributes the same, but their inputs different. The order here is critical as the _orderSequenceMgr only
            // knows the position of the last one added. When placed USBs 1..N, last one added gets CartIndexForInstance, and is
            // always before the index print. Instead we put N..1 there. Now N is rightmost, and will be CartIndexForInstance

            for (int i = _productInfoObjects.Count - 1; i >= 0; i--) AddProductToCart((IProductInfo)_productInfoObjects[i]);
        }

        protected override void TakeProductOutOfCart()
        {
            for (int i = 0; i < _productInfoObjects.Count; i++)
            {
                try
                {
                    RemoveProductFromCart((IProductInfo)_productInfoObjects[i]);
                }
                catch
                {
                }
            }
        }

        public override void RemoveProductFromOrder()
        {
            Quantity = 0;
            for (int i = 0; i < _productInfoObjects.Count; i++)
            {
                IConvertObject convObj = _productInfoObjects[i] as IConvertObject;
                if (convObj != null)
                {
                    convObj.RemoveObjectFromOrder();
                }
                else
                {
                    EventLogger.LogDebug ("RemoveProductFromOrder - the IProductInfo object does not support the IConvertObject interface");
                }
            }
        }

        protected override void SetNumberOfCopiesOnProduct()
        {
            for (int i = 0; i < _productInfoObjects.Count; i++)
            {
                ((IProductInfo)_productInfoObjects[i]).NumberOfCopies = Quantity;
            }
        }

        /// <summary>
        /// add the product to the shopping cart
        /// </summary>
        /// <param name="prodInfo"></param>
        protected override void AddProductToCart(IProductInfo prodInfo)
        {
            if (!AllowProductInShoppingCart)
                return;

            // access the shopping cart in the session
            try
            {
                IShoppingCart shoppingCart = (IShoppingCart)_session.GetBusinessObject("shopping-cart");

                int cartIndex = -1;

                if (_orderSequenceMgr != null)
                    cartIndex = _orderSequenceMgr.CartIndexForInstance(this);

                if (cartIndex < 0)
                {
                    //  add it to the cart at the end
                    shoppingCart.AddProduct(prodInfo);
                }
                else
                {
                    // add it before the specified position in the cart
                    shoppingCart.AddProductBefore(cartIndex, prodInfo);
                }
            }
            catch (Exception ex)
            {
                EventLogger.LogErr("ArchiveUSBProductInstance:AddProductToCart - exception accessing the shopping cart session object to add a product, exception = " + ex);
            }
            // cannot start copying the image and source file right now, since the product
            // has not been completely defined yet, but the first time it is called is
            // right after we have added the first product, so that marks a good point to
            // do all of the copies at once
            if (!_isCopyOfInputSourceFileInitiated)
            {
                for (int i = 0; i < _productItemIDs.Count; i++)
                {
                    if (_productItemIDs[i] != null)
                    {
                        InitiateCopyOfInputSourceFile((ProductItemIdentifier)_productItemIDs[i]);
                    }
                }

                _isCopyOfInputSourceFileInitiated = true;
            }
        }

        protected IUSBHelper CreateSetupApplet(string USBSetupAppletTypeData, string USBSetupAppletArguments)
        {
            object result = null;

            try
            {
                object[] arguments = new object[] { };
                Type type;

                if ((USBSetupAppletArguments != null) && 0 < USBSetupAppletArguments.Length)
                {
                    object[] arrayofarguments = USBSetupAppletArguments.Split(',');
                    arguments = arrayofarguments;

                }

                type = Type.GetType(USBSetupAppletTypeData);
                result = Activator.CreateInstance(type, arguments);
            }
            catch (Exception ex)
            {
                EventLogger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "Could not create product setup helper, exception = " + ex);
                result = null;
            }

            return (IUSBHelper)result;
        }

        public override CanItemBeAddedToUSBResult CanItemBeAdded(IProductItem item)
        {
            EventLogger.LogDebug("CanItemBeAdded: {0} size {1}", item.InputSource.Source.OriginalFileName, TotalBytesForFileOnUSB(item));

            CanItemBeAddedToUSBResult result = CanItemBeAddedToUSBResult.ItemCanBeAddedToUSB;
            if (TotalBytesForFileOnUSB(item) > _USBTotalBytesAvailable)
            {
                result = CanItemBeAddedToUSBResult.ItemTooLargeForUSBCapacity;
            }
            else if (_productInfoObjects.Count >_maxUSBsToSpan)
            {
                result = CanItemBeAddedToUSBResult.ItemCausesMaximumUSBsToBeExceeded;
            }
            else
            {
                if (!ItemFitsOnExistingUSB(item) && _productInfoObjects.Count == 1)
                {
                    result = CanItemBeAddedToUSBResult.ItemCausesOneUSBToBeExceeded;
                }
                if (!ItemFitsOnExistingUSB(item) && _productInfoObjects.Count >= _maxUSBsToSpan)
                {
                    result = CanItemBeAddedToUSBResult.ItemCausesMaximumUSBsToBeExceeded;
                }
            }

            return result;
        }

        protected bool ItemFitsOnExistingUSB(IProductItem item)
        {
            bool result = false;

            long itemSize = TotalBytesForFileOnUSB(item);
            // loop through all existing USBs and find one that has enough room for it
            for (int i = 0; i < _productInfoObjects.Count; i++)
            {
                if (((long)_bytesUsedForThisUSB[i]) + itemSize < _USBTotalBytesAvailable)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        public override int NumberOfUSBsToBeCreated
        {
        
            get
            {
                if (_productInfoObjects != null)
                    return _productInfoObjects.Count;
                else
                    return 0;
            }
        
        }

        /// <summary>
        /// create and set the usb and index print hub IDs on the USB and index products  
        /// </summary>
        protected override void AssignHubIDsToUSBProducts()
        {
            try
            {
                for (int i = 0; i < _productInfoObjects.Count; i++)
                {
                    string hubid = "USB";

                    hubid = hubid + Identifier.InstanceID.ToString();
                    hubid = hubid + "-";
                    hubid = hubid + _productInfoObjects.Count.ToString();
                    hubid = hubid + "-";
                    hubid = hubid + (i + 1).ToString();

                    IProductInfo prodinfo = (IProductInfo)_productInfoObjects[i];
                    prodinfo.SetAttribute("cdhubid", hubid);
                }                
            }
            catch (Exception ex)
            {
                throw new Exception("AssignHubIDsToUSBProducts - exception setting up hub IDs for the USB and index print products", ex);
            }
        }
        // duplicate the attributes into the dummy product, then into whatever product the attributes are set later                       
        public override void SetAttribute(string attrName, object attrValue)
        {
            _dummyProduct.SetAttribute(attrName, attrValue);
            for (int i = 0; i < _productInfoObjects.Count; i++)
            {
                ((IProductInfo)_productInfoObjects[i]).SetAttribute(attrName, attrValue);
            }
        }
        public override object GetAttribute(string attrName)
        {
           return _dummyProduct.GetAttribute(attrName);
        }

        private void CopyAttributes(IProductInfo fromProd, IProductInfo toProd)
        {
            string[] attributeNames = fromProd.GetAttributeNames();
            if (attributeNames != null)
            {
                foreach (string name in attributeNames)
                {
                    toProd.SetAttribute(name, fromProd.GetAttribute(name));
                }
            }
            //Set the price override values
            toProd.PriceOverride = fromProd.PriceOverride;
        }
        // Note that iRAs should apply the same transforms appearing on the USB connector to the
        // optional connectors on the product, but this is up to them, we cannot know if they did.
        protected virtual long BytesForRenderedFile(IProductItem item)
        {
            long result = 0L;

            if (AnyUserImageEdits(item))
            {
                result = 1024L * 768L * 32L / 8L;
                result = Math.Max(result, BytesForOriginalFile(item));
            }
            
            return result;
        }

        protected virtual long BytesForOriginalFile(IProductItem item)
        {
            long result = 0L;

            ISource5 ourSource = item.InputSource.Source as ISource5;
            if (ourSource != null)
            {
                result = ourSource.FileSizeBytes;
            }
            else
            {
                EventLogger.LogErr("BytesForOriginalFile: input source is not an ISource5?!?");
            }
            return result;
        }

        protected override long TotalBytesForFileOnUSB(IProductItem item)
        {
            long result = 0L;

            try
            {
                long fileSize = BytesForOriginalFile(item);
                long usbSectors = fileSize / _USBSectorSize + 1;
                result = usbSectors * _USBSectorSize;

                fileSize = BytesForRenderedFile(item);

                // double-check for file existence
                if (item.InputSource.Source is FileImageSource)
                {
                    FileImageSource ourImageSource = (FileImageSource)item.InputSource.Source;
                    if (ourImageSource != null)
                    {
                        bool isOK = ourImageSource.IsOK;
                    }
                }

                if (fileSize > 0)
                {
                    usbSectors = fileSize / _USBSectorSize + 1;
                    result += usbSectors * _USBSectorSize;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("ArchiveUSBProductInstance:TotalBytesForFileOnUSB - Exception getting file size on USB in bytes: " + ex.ToString(), ex);
            }

            return result;
        }

        protected override LoggingHelper EventLogger
        {
            get
            {
                if (ProductInstance._eventLogger == null)
                {
                    ProductInstance._eventLogger = new LoggingHelper("ArchiveUSBProductInstance");
                }
                return ProductInstance._eventLogger;
            }
        }

        /// <summary>
        /// true if there are any errors at all in any of the products that make up this instance
        /// </summary>
        public override bool ErrorExistsForProduct
        {
            get
            {
                bool foundError = false;

                if (_productInfoObjects != null)
                {
                    int index = 0;
                    while (!foundError && (index < _productInfoObjects.Count))
                    {
                        foundError = ProductErrorAudit((IProductInfo)_productInfoObjects[index]);
                        ++index;
                    }
                }

                return foundError;
            }
        }

        /// <summary>
        /// returns the last error that occured on this product
        /// </summary>
        public override ConversionErrorType LastErrorForProduct
        {
            get
            {
                ConversionErrorType convError = ConversionErrorType.NO_ERROR;
              
                if (_productInfoObjects != null)
                {
                    int index = 0;
                    while (convError == ConversionErrorType.NO_ERROR && (index < _productInfoObjects.Count))
                    {
                        IConvertObject currentObject = _productInfoObjects[index] as IConvertObject;

                        if (currentObject != null)
                        {
                            convError = currentObject.LastConversionError;
                        }
                        ++index;
                    }
                }

                return convError;
            }
        }

        /// <summary>
        /// Return the conversion error code for a specific product input.
        /// </summary>
        /// <param name="index">Index for the product input (Zero based)</param>
        /// <returns>Conversion error code for the specified product input</returns>
        public override ConversionErrorType GetLastConversionErrorForInput(int index)
        {
            ConversionErrorType convError = ConversionErrorType.NO_ERROR;
            int productIndex = 0;

            while (_productInfoObjects != null && productIndex < _productInfoObjects.Count)
            {
                int currentNumInputs = ((ProductInfo)_productInfoObjects[productIndex]).CurrentNumberOfInputs;
                if (index < currentNumInputs)
                {
                    break;
                }

                index -= currentNumInputs;
                productIndex++;
            }

            IConvertProduct currentProduct = _productInfoObjects[productIndex] as IConvertProduct;
            // The product object might not support the IConvertProduct interface
            if (currentProduct != null)
            {
                convError = currentProduct.GetLastConversionErrorForInput(index);
            }
            else
            {
                EventLogger.LogErr( "ArchiveUSBProductInstance:GetLastConversionErrorForInput - the IProductInfo object does not support the IConvertProduct interface");
                convError = ConversionErrorType.NO_ERROR;
            }
            return convError;
        }

        public override decimal PriceOverride
        {
            get
            {
                return base.PriceOverride;
            }
            set
            {
                base.PriceOverride = value;
                _dummyProduct.PriceOverride = value;
                for (int i = 0; i < _productInfoObjects.Count; i++)
                {
                    ((IProductInfo)_productInfoObjects[i]).PriceOverride = value;
                }
            }
        }
    }
}
