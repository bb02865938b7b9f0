using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Text;
using System.Collections;
using System.Linq;

using Microsoft.Win32;

using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;

namespace Velneto.PM.MIKEObjects
{
    [Serializable]
    public class ArchiveDVDProductInstance: DVDProductInstance
    {
        private       int          _maxDiscsPerInstance;
        private       int          _maxDiscsToSpan           = 1;

        private ArrayList          _productInfoObjects       = null;
        private ArrayList          _ipProductInfoObjects     = null;

        // These objects hold the attributes and price overrides applied to this product
        // instance, so that every new disc and index print product created later can be
        // given a copy of them.

        private IProductInfo       _dummyProduct             = new ProductInfo();
        private IProductInfo       _dummyIndexPrintProduct   = new ProductInfo();

        private Dictionary<ProductItemIdentifier,int> _itemToDiscMap = new Dictionary<ProductItemIdentifier, int>();
        private Dictionary<ProductItemIdentifier,long> _sizeOfItem = new Dictionary<ProductItemIdentifier, long>();

        private ArrayList          _bytesUsedForThisDisc     = null;
        private ArrayList          _bytesAvailableForRenders = null;

        private const string USE_SETUP_DATA_VALUE_NAME              = "Use Setup Data";
        private const string BYTES_AVAILABLE_PER_DISC_VALUE_NAME    = "Bytes Available Per Disc";
        private const string DISC_SECTOR_SIZE_VALUE_NAME            = "Disc Sector Size";
        private const string DISC_SETUP_APPLET_TYPE_DATA_VALUE_NAME = "Setup Applet Type";
        private const string DISC_SETUP_APPLET_ARGUMENTS_VALUE_NAME = "Setup Applet Arguments";
        private const string MAX_DISC_PER_INSTANCE_VALUE_NAME       = "Max Discs Per Instance";
        private const string MAX_DISCS_TO_SPAN_VALUE_NAME           = "Max Discs To Span";
        private const string BYTES_AVAILABLE_FOR_RENDERS            = "AvailableRenderFileMBytes";

        private const string DVDCOVER_PRODUCT                       = "DVDCover";
        
        public ArchiveDVDProductInstance(string ProductID, string ProductDestination, string ProductMediaType, string WorkflowName,
                                         ISession Session, ProductInstanceIdentifier ProductInstanceID, string productInstanceConfigDataPath)
        : base(ProductID, ProductDestination, ProductMediaType, WorkflowName, Session, ProductInstanceID, productInstanceConfigDataPath)
        {
            _productInfoObjects       = new ArrayList();
            _bytesUsedForThisDisc     = new ArrayList();
            _bytesAvailableForRenders = new ArrayList();
            
            _ipProductInfoObjects     = new ArrayList();

            // All the code to create the product setup applet has been moved to CreateSetupApplet,
            // and the code that gets the product config data values from the config utility has been
            // temporarily moved here until we can resolve the path issues with accessing the config
            // util from outside of the actual xml config file.
            string discSetupAppletTypeData = Cfg.GetString(productInstanceConfigDataPath, DISC_SETUP_APPLET_TYPE_DATA_VALUE_NAME);
            string discSetupAppletArguments = Cfg.GetString(productInstanceConfigDataPath, DISC_SETUP_APPLET_ARGUMENTS_VALUE_NAME);

            IDVDHelper discSetupApplet = this.CreateSetupApplet(discSetupAppletTypeData, discSetupAppletArguments);
            SetupArchiveDVD saSetupApplet = discSetupApplet as SetupArchiveDVD;

            bool useSetupDataValue = Cfg.GetBool(productInstanceConfigDataPath, USE_SETUP_DATA_VALUE_NAME);

            if (true == useSetupDataValue)
            {
                _maxDiscsPerInstance = discSetupApplet.MaxDVDCopies;
                if (null != saSetupApplet)
                {
                    _maxDiscsPerInstance *= saSetupApplet.MaxDVDsToSpan;
                    _maxDiscsToSpan = saSetupApplet.MaxDVDsToSpan;
                }
            }
            else
            {
                _maxDiscsPerInstance = Cfg.GetInt(productInstanceConfigDataPath, MAX_DISC_PER_INSTANCE_VALUE_NAME);
                _maxDiscsToSpan = Cfg.GetInt(productInstanceConfigDataPath, MAX_DISCS_TO_SPAN_VALUE_NAME);
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            _productInfoObjects = null;
        }

        /// <summary>
        /// Adds the product item to the first disc that has enough room for it,
        /// creating a new disc when none of the existing discs can hold it.
        /// </summary>
        /// <param name="item"></param>
        public override void AddProductItem(IProductItem item)
        {
            bool addedNewDisc = false;
            int discToHoldIt = -1;
            long itemSize = this.TotalBytesForFileOnDVD(item);

            EventLogger.LogDebug("AddProductItem: {0} size {1}", item.InputSource.Source.OriginalFileName, itemSize);

            ////Add this item to the lists of Product Item IDs
            if (!_productItemIDs.Contains(item.Identifier))
            {
                base.AddProductItem(item);
            }

            // if we need to create a new disc and item lets me place it properly then
            // note that we added a new disc
            if (_productInfoObjects.Count == 0)
            {
                addedNewDisc = true;
                discToHoldIt = 0;
            }
            else
            {
                // find the first disc with enough room
                for (int idx = 0; idx < _productInfoObjects.Count; ++idx)
                {
                    if ((long)_bytesUsedForThisDisc[idx] + itemSize < this._dvdTotalBytesAvailable)
                    {
                        discToHoldIt = idx;
                        break;
                    }
                }

                if (-1 == discToHoldIt)
                {
                    // create a new one and add it to that
                    addedNewDisc = true;
                    discToHoldIt = 0;
                    EventLogger.LogDebug("AddProductItem: Not enough room on existing discs, adding a new one. itemSize={0} discSizes={1} max={2}", itemSize, string.Join(",", _bytesUsedForThisDisc.ToArray()), this._dvdTotalBytesAvailable);
                }
            }


            if (addedNewDisc)
            {
                this.CreateNewDisc();
                discToHoldIt = _productInfoObjects.Count - 1;
            }

            _bytesUsedForThisDisc[discToHoldIt] = (long)_bytesUsedForThisDisc[discToHoldIt] + itemSize;
            _itemToDiscMap[item.Identifier] = discToHoldIt;
            _sizeOfItem[item.Identifier] = itemSize;
            _bytesAvailableForRenders[discToHoldIt] = (long)_bytesAvailableForRenders[discToHoldIt] - this.BytesForOriginalFile(item);  // assume everything is printed for archive DVD.
        }

        protected void CreateNewDisc()
        {
            _productInfoObjects.Add(
                            this.CreateProductInfo(
                                ProductID, 
                                ProductDestination,
                                this.Quantity,
                                this.Modifiers,
                                this.BaseProductID));

            this.CopyAttributes(_dummyProduct, (IProductInfo)_productInfoObjects[this._productInfoObjects.Count - 1]);

            _bytesUsedForThisDisc.Add((Int64)0);
            _bytesAvailableForRenders.Add((Int64)_dvdTotalBytesAvailable);

            if (null != DVDIndexPrintsProductID && 0 < DVDIndexPrintsProductID.Length)
            {
                _ipProductInfoObjects.Add(
                    this.CreateProductInfo(
                        DVDIndexPrintsProductID, 
                        DVDIndexPrintsProductDestination, 
                        this.Quantity, 
                        this.DVDIndexPrintModifiers));

                this.CopyAttributes(_dummyIndexPrintProduct, (IProductInfo)_ipProductInfoObjects[_ipProductInfoObjects.Count - 1]);
            }

            this.MoveProductIntoCart();
        }

        protected void DeleteDisc(int disc)
        {
            try
            {
                RemoveProductFromCart((IProductInfo)_productInfoObjects[disc]);
            }
            catch
            {
            }

            _productInfoObjects.RemoveAt(disc);
            _bytesUsedForThisDisc.RemoveAt(disc);
            _bytesAvailableForRenders.RemoveAt(disc);

            if (disc < _ipProductInfoObjects.Count)
            {
                try
                {
                    RemoveProductFromCart((IProductInfo)_ipProductInfoObjects[disc]);
                }
                catch
                {
                }

                _ipProductInfoObjects.RemoveAt(disc);
            }
        }

        public override void RemoveProductItem(IProductItem item)
        {
            base.RemoveProductItem(item);

            int discToRemoveFrom = this._itemToDiscMap[item.Identifier];
            this._itemToDiscMap.Remove(item.Identifier);

            long itemSize = this.TotalBytesForFileOnDVD(item);

            _bytesUsedForThisDisc[discToRemoveFrom] = (long)_bytesUsedForThisDisc[discToRemoveFrom] - _sizeOfItem[item.Identifier];
            _bytesAvailableForRenders[discToRemoveFrom] = (long)_bytesAvailableForRenders[discToRemoveFrom] + this.BytesForOriginalFile(item);
            
            if ((_productInfoObjects.Count - 1) == discToRemoveFrom)
            {
                if (!this._itemToDiscMap.ContainsValue(discToRemoveFrom))
                {
                    this.DeleteDisc(discToRemoveFrom);
                }
            }
            else
            {
                this.PopulateDiscs();
            }
        }

        protected bool AnyUserImageEdits(IProductItem item)
        {
            bool result = false;

            // enumerate edits -- if any of them are userApplied, yes.  should we shortcut?  sure why not
            IEditImage concreteImage = (IEditImage)item.ItemDataSupplier;
            if (null != concreteImage)
            {
                IImageEditHelper ieh = null;
                foreach (string sEditName in concreteImage.GetEditNames())
                {
                    ieh = (IImageEditHelper)concreteImage.GetEdit(sEditName);
                    if (ieh.UserApplied)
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

            IProductItem item = this.GetProductItemFromID(itemid);
            if (null != item)
            {
                result = (item.InputSource.Source is IFileImageSource) && ((null == item.ItemDataSupplier) || !this.AnyUserImageEdits(item));
            }

            return result;
        }

        protected bool IsEditedImage(ProductItemIdentifier itemid)
        {
            bool result = false;

            IProductItem item = this.GetProductItemFromID(itemid);
            if (null != item)
            {
                result = (item.InputSource.Source is IFileImageSource) && (null != item.ItemDataSupplier) && this.AnyUserImageEdits(item);
            }

            return result;
        }

        protected bool IsNonImage(ProductItemIdentifier itemid)
        {
            bool result = false;

            IProductItem item = this.GetProductItemFromID(itemid);
            if (null != item)
            {
                result = !(item.InputSource.Source is IFileImageSource);
            }

            return result;
        }

        protected void AddItemToProduct(ProductItemIdentifier itemid)
        {
            EventLogger.LogDebug("AddItemToProduct: adding itemid {0}", itemid.ItemID);
            IProductItem item = this.GetProductItemFromID(itemid);
            if (null != item)
            {
                AddProductItem(item);
            }
        }

        protected virtual void PopulateDiscs()
        {
            EventLogger.LogInfo("PopulateDiscs entered");
            // unhook all the inputs and only care about setting the number of inputs
            for (int idx = 0; idx < _productInfoObjects.Count; ++idx)
            {
                try
                {
                    RemoveProductFromCart((IProductInfo)_productInfoObjects[idx]);
                }
                catch
                {
                }
            }

            for (int idx = 0; idx < _ipProductInfoObjects.Count; ++idx)
            {
                try
                {
                    RemoveProductFromCart((IProductInfo)_ipProductInfoObjects[idx]);
                }
                catch
                {
                }
            }

            _productInfoObjects = new ArrayList();
            _bytesUsedForThisDisc = new ArrayList();
            _bytesAvailableForRenders = new ArrayList();
            _itemToDiscMap.Clear();
            _ipProductInfoObjects = new ArrayList();

            // add all the edited images, then the unedited images, then the non-images
            List<ProductItemIdentifier> toProcess = this._productItemIDs.Cast<ProductItemIdentifier>().ToList();

            EventLogger.LogDebug("PopulateDiscs: {0} itemIDs", toProcess.Count);

            EventLogger.LogDebug("PopulateDiscs: Adding edited images");
            toProcess.FindAll(IsEditedImage).ForEach(AddItemToProduct);

            EventLogger.LogDebug("PopulateDiscs: Adding unedited images");
            toProcess.FindAll(IsUneditedImage).ForEach(AddItemToProduct);

            EventLogger.LogDebug("PopulateDiscs: Adding non-images");
            toProcess.FindAll(IsNonImage).ForEach(AddItemToProduct);

            EventLogger.LogInfo("PopulateDiscs exited");
        }

        /// <summary>
        /// Puts the product inputs from the generic product info object assigned to
        /// this DVDProductInstance object into the dvd product info objects setup as
        /// defined by _productInfoObjects and _ipProductInfoObjects. 
        /// </summary>
        protected override void SetupDVDProductInputs()
        {
            // Now we need to sort the list of product item IDs based on whether the input is
            // a print only, print + edits, or not print but needs to go on the DVD.
            // The DVDProductInstance class implements IComparer with a very basic compare that puts
            // print only inputs at the end of the list and doesn't differentiate between images that
            // need edits and those that don't - if we need to use a different compare method we can
            // pass different arguments to the Sort method to re-organize the inputs.
            try
            {
                this._productItemIDs.Sort(this);
            }
            catch (Exception ex)
            {
                throw new Exception("SetupDVDProductInputs - exception sorting product items for an Archive DVD product instance", ex);
            }

            this.PopulateDiscs();

            int[] monotonicIndex = new int[this._productInfoObjects.Count];
            int[] monotonicIpIndex = new int[this._ipProductInfoObjects.Count];

            // At this point, the product item ids have been sorted and we can simply
            // try to hook the product item id up to one of the product info objects
            // using our monotonically increasing counter.  If the DVD supports a special
            // surface for indexes, this object will still exist even if there are no
            // inputs to it, but all the normal DVD setup data will remain as it was from
            // the original product info object.  Later we use this variable to determine
            // which IProductInfo objects actually need to stay in the cart.
            for (int itemIdx = 0; itemIdx < this._productItemIDs.Count; ++itemIdx)
            {
                if (null != this._productItemIDs[itemIdx])
                {
                    IProductItem item = this.GetProductItemFromID((ProductItemIdentifier)this._productItemIDs[itemIdx]);
                    if (null != item)
                    {
                        int discNumber = this._itemToDiscMap[item.Identifier];
                        IProductInfo discProduct = (IProductInfo)this._productInfoObjects[discNumber];
                        IProductInfo indexPrintProduct = null;
                        if (0 < this._ipProductInfoObjects.Count)
                        {
                            indexPrintProduct = (IProductInfo)this._ipProductInfoObjects[discNumber];
                        }

                        ProductInputFlags inputFlags = (ProductInputFlags)0;

                        if (this.IncludeSlideshowOnDVD &&
                            this._slideshowInputs.Contains(item.Identifier) && item.InputSource.Source is IFileImageSource)
                        {
                            inputFlags |= ProductInputFlags.INCLUDE_IN_SLIDE_SHOW;
                        }

                        if (this.IndexPrintsForDVDProductEnabled && 
                            (null != indexPrintProduct) &&
                            this._ipInputs.Contains(item.Identifier) && item.InputSource.Source is IFileImageSource)
                        {
                            inputFlags |= ProductInputFlags.INCLUDE_IN_INDEX_PRINT;
                            this.ConnectItemToIndexPrint(indexPrintProduct, item, monotonicIpIndex[discNumber]++);
                        }
                        
                        IConvertProductInput convertableSource = item.InputSource.Source as IConvertProductInput;

                        discProduct[monotonicIndex[discNumber]] = convertableSource;

                        if (null != item.ItemDataSupplier && AnyUserImageEdits(item))
                        {
                            convertableSource = item.ItemDataSupplier as IConvertProductInput;
                            discProduct[++monotonicIndex[discNumber]] = convertableSource;
                        }

                        if (inputFlags != (ProductInputFlags)0)
                        {
                            IProductInfo3 discProduct3 = discProduct as IProductInfo3;
                            discProduct3.SetProductInputFlags(monotonicIndex[discNumber], inputFlags);
                        }

                        monotonicIndex[discNumber]++;
                    }
                }
            }

            if (IndexPrintsForDVDProductEnabled)
            {
                for (int i = 0; i < monotonicIpIndex.Length; ++i)
                {
                    if (0 == monotonicIpIndex[i])
                    {
                        ProductInstance._eventLogger.LogInfo("SetupDVDProductInputs: index print for disc {0} has no inputs and will be removed from the cart", i);
                        try
                        {
                            this.RemoveProductFromCart((IProductInfo)this._ipProductInfoObjects[i]);
                        }
                        catch { }
                    }
                }
            }
        }


        /// <summary>
        /// Copies the price override of the first disc and index print product into
        /// _dummyProduct and _dummyIndexPrintProduct, prepares the base product, and then
        /// tells each disc how many megabytes remain available for rendered files.
        /// </summary>
        public override void PrepareForOrderCreation()
        {
            if (0 < this._productInfoObjects.Count)
            {
                this._dummyProduct.PriceOverride = ((IProductInfo)this._productInfoObjects[0]).PriceOverride;
            }

            if (0 < this._ipProductInfoObjects.Count)
            {
                this._dummyIndexPrintProduct.PriceOverride = ((IProductInfo)this._ipProductInfoObjects[0]).PriceOverride;
            }

            ProductInstance._eventLogger.LogDebug("_dummyProduct.PriceOverride = " + this._dummyProduct.PriceOverride.ToString());
            ProductInstance._eventLogger.LogDebug("_dummyIndexPrintProduct.PriceOverride = " + this._dummyIndexPrintProduct.PriceOverride.ToString());
            base.PrepareForOrderCreation();

            for (int idx = 0; idx < this._productInfoObjects.Count; ++idx)
            {
                long availMB = (long)(_bytesAvailableForRenders[idx]) / 1000000L;
                ProductInstance._eventLogger.LogInfo(@"Disc {0} setting {1} to {2}", idx, BYTES_AVAILABLE_FOR_RENDERS, availMB);
                ((IProductInfo)_productInfoObjects[idx]).SetAttribute(BYTES_AVAILABLE_FOR_RENDERS, availMB.ToString());
            }
        }

        public override void NotificationOfEdit(string editName, ProductItemIdentifier itemID)
        {
            base.NotificationOfEdit(editName, itemID);

            long oldItemSize = this._sizeOfItem[itemID];

            // find the item's disc, deduct the "old" size, recalculate the new one, and adjust the stored item size
            int whichDisc = this._itemToDiscMap[itemID];
            _bytesUsedForThisDisc[whichDisc] = (long)_bytesUsedForThisDisc[whichDisc] - oldItemSize;
            
            IProductItem item = this.GetProductItemFromID(itemID);
            long newItemSize = this.TotalBytesForFileOnDVD(item);

            _bytesUsedForThisDisc[whichDisc] = (long)_bytesUsedForThisDisc[whichDisc] + newItemSize;
            ProductInstance._eventLogger.LogDebug("NotificationOfEdit: size changed from {0} to {1}", oldItemSize, newItemSize);
            this._sizeOfItem[itemID] = newItemSize;

            if ((long)_bytesUsedForThisDisc[whichDisc] > this._dvdTotalBytesAvailable)
            {
                ProductInstance._eventLogger.LogDebug("NotificationOfEdit: disc {0} overflowed, repopulating discs", whichDisc);
                this.PopulateDiscs();
            }
        }

        /// <summary>
        /// This method is responsible for moving an array of shopping cart objects into the shopping cart
        /// in the proper order.
        /// Since the archive DVD product instance may contain more than one actual DVD, they must be put
        /// in in reversed order so the first disc appears at the top of any list of DVD discs in the MCU
        /// Shopping Cart screen.  The Hub Reconciliation comment attribute then contains the disc number
        /// for each disc product, allowing the ingest from the remote thin client to properly associate
        /// an archive DVD product with the correct set of completed jobs that are associated with each disc.
        /// </summary>
        protected override void MoveProductIntoCart()
        {
            // Provide the current DVD format data object with the means
            // to update the information needed to route and price DVD products.
            // And by making sure this finishes before adding products to the cart,
            // we make sure the new desination is in place before the cart gets it.
            this.TakeProductOutOfCart();
            
            MIKE tempMike = this.Session.GetBusinessObject("mike") as MIKE;
            IProductSetupHelper2 corsair = tempMike.ProductSetupHelper as IProductSetupHelper2;
            if (null != corsair)
            {
                corsair.RerouteAndRepriceDisc(this);
            }

            // Since this class can have more than one product, it is essential to add the
            // products to the cart in reverse order, so their comment attributes can
            // be read by the Thin Client in a properly sorted order
            for (int idx = this._productInfoObjects.Count - 1; -1 < idx; --idx)
            {
                AddProductToCart((IProductInfo)this._productInfoObjects[idx]);
            }

            // If this product instance has the index print feature enabled, add the index prints
            if (this.IndexPrintsForDVDProductEnabled)
            {
                this.AddIndexPrintsToCart();
            }
        }

        /// <summary>
        /// This method is responsible for removing all forms of shopping cart objects present in
        /// this product instance.  It handles both changing products and quantities, and all disc
        /// products or index print products.  If index prints are part of this product instance,
        /// all product info objects for index prints are removed from the shopping cart.
        /// </summary>
        protected override void TakeProductOutOfCart()
        {
            for (int idx = 0; idx < this._productInfoObjects.Count; ++idx)
            {
                try
                {
                    RemoveProductFromCart((IProductInfo)this._productInfoObjects[idx]);
                }
                catch
                {
                }
            }

            if (this.IndexPrintsForDVDProductEnabled)
            {
                this.RemoveIndexPrintsFromCart();
            }
        }

        /// <summary>
        /// This method iterates through any product info objects held by this class and
        /// removes the order from each one.
        /// </summary>
        public override void RemoveProductFromOrder()
        {
            this.Quantity = 0;
            for (int idx = 0; idx < this._productInfoObjects.Count; ++idx)
            {
                IConvertObject productInfo = this._productInfoObjects[idx] as IConvertObject;
                if (null != productInfo)
                {
                    productInfo.RemoveObjectFromOrder();
                }
                else
                {
                    this.EventLogger.LogDebug("RemoveProductFromOrder - the IProductInfo object does not support the IConvertObject interface");
                }
            }
            
            for (int idx = 0; idx < this._ipProductInfoObjects.Count; ++idx)
            {
                IConvertObject productInfo = this._ipProductInfoObjects[idx] as IConvertObject;
                if (null != productInfo)
                {
                    productInfo.RemoveObjectFromOrder();
                }
                else
                {
                    this.EventLogger.LogDebug("RemoveProductFromOrder - the IProductInfo object does not support the IConvertObject interface");
                }
            }
        }

        /// <summary>
        /// This method iterates through any product info objects held by this class
        /// and sets the NumberOfCopies attribute to the current quantity in this
        /// DVD Product Instance class.
        /// It also sets the quantity of any DVDCover products to the same quantity.
        /// </summary>
        protected override void SetNumberOfCopiesOnProduct()
        {
            for (int idx = 0; idx < this._productInfoObjects.Count; ++idx)
            {
                ((IProductInfo)this._productInfoObjects[idx]).NumberOfCopies = this.Quantity;
                if (idx < this._ipProductInfoObjects.Count)
                {
                    ((IProductInfo)this._ipProductInfoObjects[idx]).NumberOfCopies = this.Quantity;
                }
            }

            // The DVDCover products get the same quantity as this product.  The quantity is
            // NOT multiplied by NumberOfDVDsToBeCreated.
            try
            {
                MIKE mike = this.Session.GetBusinessObject("mike") as MIKE;

                IProductInstance[] productInstances = mike.GetProducts(DVDCOVER_PRODUCT, null);
                for (int idx = 0;
                     (null != productInstances) && (idx < productInstances.Length);
                     ++idx)
                {
                    productInstances[idx].Quantity = this.Quantity;
                }
            }
            catch (Exception ex)
            {
                ProductInstance._eventLogger.LogErr("SetNumberOfCopiesOnProduct: exception while adjusting quantity of DVDCover products: {0}", ex.ToString());
            }
        }

        public override Boolean IndexPrintsForDVDProductEnabled 
        {
          get
          {
              return this._indexPrintsEnabled;
          }
          set
          {
            // if there is indexPrint product, then we allow the index print to be
            // selectable.
            if (value && 
                (null == this.DVDIndexPrintsProductID || 0 >= this.DVDIndexPrintsProductID.Length))
            {
              this.EventLogger.LogDebug("IndexPrintsForDVDProductEnabled - cannot create index prints, no product ID to use for the index print products!");
              return;
            }

            Boolean oldValue = this._indexPrintsEnabled;
            this._indexPrintsEnabled = value;

            ////If we've changed from Y to N, and there is an order in
            ////the shopping cart, we need to remove it
            if (true == oldValue && false == this._indexPrintsEnabled && 
                0 < this.Quantity)
            {
              // user select to not enable index print, we need to remove
              // the index print from the cart.
              this.RemoveIndexPrintsFromCart();
            }
            ////If we've changed from N to Y, and there is an order in 
            ////the session, we need to force an update of the shopping cart
            else if (false == oldValue && true == this._indexPrintsEnabled && 
                0 < this.Quantity)
            {
              ////Create the IProductInfo that defines the DVD Product
              ////and all of the inputs that should be part of it
              this.SetupDVDProductInputs();
            }


          }
        }

        protected IDVDHelper CreateSetupApplet(string discSetupAppletTypeData, string discSetupAppletArguments)
        {
            object retVal = null;

            // Create an instance of the IDVDHelper object passed in
            try
            {
                object[] constructorArguments = new object[0];
                if ((null != discSetupAppletArguments) && (0 < discSetupAppletArguments.Length))
                {
                    constructorArguments = discSetupAppletArguments.Split(',');
                }
                
                Type t = Type.GetType(discSetupAppletTypeData);
                retVal = Activator.CreateInstance(t, constructorArguments);
            }
            catch (Exception ex)
            {
                this.EventLogger.LogEvent(Velneto.RetailPlatform.Logging.EventSeverity.Error, 
                    Velneto.RetailPlatform.Logging.EventCategory.ControlFlow, 
                    "Could not create product setup helper, exception = " + ex.ToString());
                retVal = null;
            }

            return (IDVDHelper)retVal;
        }

        public override CanItemBeAddedToDVDResult CanItemBeAdded(IProductItem item)
        {
            EventLogger.LogDebug("CanItemBeAdded: {0} size {1}", item.InputSource.Source.OriginalFileName, this.TotalBytesForFileOnDVD(item));

            CanItemBeAddedToDVDResult res = CanItemBeAddedToDVDResult.ItemCanBeAddedToDVD;

            if (this.TotalBytesForFileOnDVD(item) > this._dvdTotalBytesAvailable)
            {
                res = CanItemBeAddedToDVDResult.ItemTooLargeForDVDCapacity;
            }
            else if (this._productInfoObjects.Count > this._maxDiscsToSpan)
            {
                res = CanItemBeAddedToDVDResult.ItemCausesMaximumDVDsToBeExceeded;
            }
            else if (!this.ItemFitsOnExistingDisc(item) && this._productInfoObjects.Count >= this._maxDiscsToSpan)
            {
                res = CanItemBeAddedToDVDResult.ItemCausesMaximumDVDsToBeExceeded;
            }

            return res;
        }

        protected bool ItemFitsOnExistingDisc(IProductItem item)
        {
            bool result = false;
            long itemSize = TotalBytesForFileOnDVD(item);

            for (int idx = 0; idx < _productInfoObjects.Count; ++idx)
            {
                if (((long)_bytesUsedForThisDisc[idx] + itemSize) < _dvdTotalBytesAvailable)
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// This property will return the number of complete DVD's that will be created as a
        /// result of the current set of data. In the case of Archive DVD, each product info
        /// object stored in the _productInfoObjects (ArrayList) represents one unique DVD
        /// to be created.
        /// </summary>
        public override int NumberOfDVDsToBeCreated
        {
          get
          {
              return null == this._productInfoObjects ? 0 : this._productInfoObjects.Count;
          }
        }

        /// <summary>
        /// This method assigns the attribute "CDHUBID" on each of the product info objects
        /// archived in the _productInfoObjects and _ipProductInfoObjects (if allowed) 
        /// ArrayLists.
        /// </summary>
        protected override void AssignHubIDsToDVDProducts()
        {
            try
            {
                for (int idx = 0; idx < this._productInfoObjects.Count; ++idx)
                {
                    string cdHubIDString = "DVD";
                    cdHubIDString += this.Identifier.InstanceID.ToString();
                    cdHubIDString += "-";
                    cdHubIDString += this._productInfoObjects.Count.ToString();
                    cdHubIDString += "-";
                    cdHubIDString += (idx + 1).ToString();

                    IProductInfo discInfoObject = (IProductInfo)this._productInfoObjects[idx];
                    discInfoObject.SetAttribute("cdhubid", cdHubIDString);

                    if (this.IndexPrintsForDVDProductEnabled)
                    {
                        IProductInfo indexPrintInfoObject = (IProductInfo)this._ipProductInfoObjects[idx];
                        indexPrintInfoObject.SetAttribute("cdhubid", cdHubIDString);
                    }
                }
            }
            catch(Exception exceptionObject)
            {
              throw new Exception("AssignHubIDsToDVDProducts - exception setting up hub IDs for the DVD and index print products", exceptionObject);
            }
        }

        /// <summary>
        /// Passes the attrName and attrValue values to the product info objects, and 
        /// stores a local copy for discs created later.
        /// </summary>
        /// <param name="attrName"></param>
        /// <param name="attrValue"></param>
        public override void SetAttribute(string attrName, object attrValue)
        {
            this._dummyProduct.SetAttribute(attrName, attrValue);
            for (int idx = 0; idx < this._productInfoObjects.Count; ++idx)
            {
                ((IProductInfo)this._productInfoObjects[idx]).SetAttribute(attrName, attrValue);
            }
        }

        public override object GetAttribute(string attrName)
        {
            return this._dummyProduct.GetAttribute(attrName);
        }

        public override void DVDIndexPrintProductSetAttribute(string attrName, object attrValue)
        {
            this._dummyIndexPrintProduct.SetAttribute(attrName, attrValue);
            for (int idx = 0; idx < this._ipProductInfoObjects.Count; ++idx)
            {
                ((IProductInfo)this._ipProductInfoObjects[idx]).SetAttribute(attrName, attrValue);
            }
        }

        public override object DVDIndexPrintProductGetAttribute(string attrName)
        {
            if (this.IndexPrintsForDVDProductEnabled &&
                null != this._dummyIndexPrintProduct)
            {
                return this._dummyIndexPrintProduct.GetAttribute(attrName);
            }
            
            throw new Exception("DVDProductInstance:DVDIndexPrintProductGetAttribute - index prints are not enabled!");
        }

        private void AddIndexPrintsToCart()
        {
            // first remove any in the cart
            this.RemoveIndexPrintsFromCart();

            // Since this class can have more than one product, it is essential to add the
            // products to the cart in reverse order, so their comment attributes can
            // be read by the Thin Client in a properly sorted order
            for (int idx = this._ipProductInfoObjects.Count - 1; -1 < idx; --idx)
            {
                AddProductToCart((IProductInfo)this._ipProductInfoObjects[idx]);
            }
        }

        private void RemoveIndexPrintsFromCart()
        {
            for (int idx = 0; idx < this._ipProductInfoObjects.Count; ++idx)
            {
                try
                {
                    RemoveProductFromCart((IProductInfo)this._ipProductInfoObjects[idx]);
                }
                catch {}
            }
        }

        private void CopyAttributes(IProductInfo fromProd, IProductInfo toProd)
        {
            string[] names = fromProd.GetAttributeNames();
            if (null != names)
            {
                foreach (string name in names)
                {
                    toProd.SetAttribute(name, fromProd.GetAttribute(name));
                }
            }

            toProd.PriceOverride = fromProd.PriceOverride;
        }

        protected virtual long BytesForRenderedFile(IProductItem item)
        {
            long bytesForRender = 0;

            // assume a maximum 3MB for a printable file for DVD, not rendered prior to burning.  use the larger of 3MB and the original file size.
            if (this.AnyUserImageEdits(item))
            {
                bytesForRender = 3145728; // 3145728 bytes = 3 MB
                bytesForRender = Math.Max(bytesForRender, this.BytesForOriginalFile(item));
            }
            // a camera image may go to jpeg for rendering, but we'll assume max file size in it's original state anyway.
            return bytesForRender;
        }

        protected virtual long BytesForOriginalFile(IProductItem item)
        {
            long origFileSize = 0;

            ISource5 source5 = item.InputSource.Source as ISource5;
            if (null != source5)
            {
                origFileSize = source5.FileSizeBytes;
            }
            else
            {
                ProductInstance._eventLogger.LogErr("BytesForOriginalFile: input source is not an ISource5?!?");
            }

            return origFileSize;
        }

        protected override long TotalBytesForFileOnDVD(IProductItem item)
        {
            long imageSizeOnDVDDisc = 0;

            try
            {
                long origSize = BytesForOriginalFile(item);
                long numDVDSectors = origSize / _dvdSectorSize + 1;
                imageSizeOnDVDDisc = numDVDSectors * _dvdSectorSize;

                long renderSize = BytesForRenderedFile(item);

                if (renderSize > 0)
                {
                    numDVDSectors = renderSize / _dvdSectorSize + 1;
                    imageSizeOnDVDDisc += numDVDSectors * _dvdSectorSize;
                }
            }
            catch(Exception exceptionObject)
            {
              throw new Exception("ArchiveDVDProductInstance:TotalBytesForFileOnDVD - Exception getting file size on DVD in bytes: " + exceptionObject.ToString(), exceptionObject);
            }

            return imageSizeOnDVDDisc;
        }

        protected override Velneto.RetailPlatform.Logging.LoggingHelper EventLogger
        {
          get
          {
              if (null == ProductInstance._eventLogger)
              {
                ProductInstance._eventLogger = new LoggingHelper("ArchiveDVDProductInstance");
              }

            return ProductInstance._eventLogger;
          }
        }

        public override Boolean ErrorExistsForProduct
        {
          get
          {
              Boolean foundError = false;

              if (null != this._productInfoObjects)
              {
                  for (int idx = 0;
                    false == foundError && idx < this._productInfoObjects.Count;
                    foundError = this.ProductErrorAudit((IProductInfo)this._productInfoObjects[idx]),
                    ++idx);
              }


              if (false == foundError && 
                  this.IndexPrintsForDVDProductEnabled && 
                  null != this._ipProductInfoObjects)
              {
                  for (int idx = 0;
                    false == foundError && idx < this._ipProductInfoObjects.Count;
                    foundError = this.ProductErrorAudit((IProductInfo)this._ipProductInfoObjects[idx]),
                    ++idx);
              }

            return foundError;
          }
        }

        public override ConversionErrorType LastErrorForProduct
        {
          get
          {
              ConversionErrorType errorValue = ConversionErrorType.Success;

              if (null != this._productInfoObjects)
              {
                  for (int idx = 0;
                    errorValue == ConversionErrorType.Success && idx < this._productInfoObjects.Count;
                    ++idx)
                  {
                      IConvertObject productInfo = this._productInfoObjects[idx] as IConvertObject;
                      if (null != productInfo)
                      {
                          errorValue = productInfo.LastConversionError;
                      }
                  }
              }
              if (ConversionErrorType.Success == errorValue && 
                  this.IndexPrintsForDVDProductEnabled &&
                  null != this._ipProductInfoObjects)
              {
                  for (int idx = 0;
                    errorValue == ConversionErrorType.Success && idx < this._ipProductInfoObjects.Count;
                    ++idx)
                  {
                      IConvertObject productInfo = this._ipProductInfoObjects[idx] as IConvertObject;
                      if (null != productInfo)
                      {
                          errorValue = productInfo.LastConversionError;
                      }
                  }
              }

            return errorValue;
          }
        }

        public override ConversionErrorType GetLastConversionErrorForInput(int index)
        {
            ConversionErrorType errorValue = ConversionErrorType.Success;

            ////We need to find the correct IProductInfo and the index of
            ////the products info to call on this product
            int discToUse = 0;
            int indexIntoDISC = index;

            ////Go through each disc and determine if index 
            ////is within the range in these products inputs ...
            while (this._productInfoObjects != null &&
                discToUse < this._productInfoObjects.Count)
            {
                int numInputsInProductInfo = ((ProductInfo)this._productInfoObjects[discToUse]).CurrentNumberOfInputs;
                if (index < numInputsInProductInfo)
                {
                    indexIntoDISC = index;
                    break;
                }
                index = index - numInputsInProductInfo;
                indexIntoDISC = index;
                discToUse++;
            }

            ////Get the concrete IProductInfo from the array and call it
            IConvertProduct productInfo = this._productInfoObjects[discToUse] as IConvertProduct;
            if (null != productInfo)
            {
                errorValue = productInfo.GetLastConversionErrorForInput(indexIntoDISC);
            }
            else
            {
                this.EventLogger.LogErr("ArchiveDVDProductInstance:GetLastConversionErrorForInput - the IProductInfo object does not support the IConvertProduct interface");
                errorValue = ConversionErrorType.Success;
            }


            return errorValue;
        }

        public override decimal PriceOverride
        {
          get
          {
            return base.PriceOverride;
          }

          ////Set the Price on all the product info objects
          set
          {
            base.PriceOverride = value;
            this._dummyProduct.PriceOverride = value;
            for (int idx = 0; idx < this._productInfoObjects.Count; ++idx)
            {
              ((IProductInfo)this._productInfoObjects[idx]).PriceOverride = value;
            }
          }
        }
    }
}
