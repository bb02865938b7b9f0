/*
 * Wraps a Collage object as a product instance and keeps two lists in step: the base class's
 * product items and the collage's own inputs. The constructor builds the collage by reflection
 * from a configured type name, and falls back to a plain Collage. Adding, removing and replacing
 * items update the base list first and then the collage. Attributes, modifiers, destination,
 * copies and the dirty flag are stored on the collage. MoveProductIntoCart puts the collage itself
 * into the session's shopping cart, and PrepareForOrderCreation writes attributes that describe
 * the page. ReplaceCollageObject rebuilds the items from another collage's inputs by matching them
 * to the session's input sources.
 */
using System;
using System.Collections.Generic;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Collage;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.SpecialtyProduct.Common;

namespace Velneto.PM.MIKEObjects
{
    [Serializable]
    public class CollageProductInstance : ProductInstance, ICollageProductInstance, IUpdateSourcesHeldByInstance, ICuratedCollageSupport
    {
        /// <summary>
        /// The base constructor runs first, so Cfg and the base state are ready before the collage
        /// type is chosen.
        /// </summary>
        public CollageProductInstance(string productID, string destination, string mediaType, string workflowName,
            Common.Session.ISession Session, ProductInstanceIdentifier productInstanceID, string productInstanceConfigDataPath)
            : base(productID, destination, mediaType, workflowName, Session, productInstanceID,
            productInstanceConfigDataPath)
        {
            string layoutOption = "";

            // This value names the Collage type to create. When it is missing or empty, a plain
            // Collage is built with a null layout.
            string collageDataType = Cfg.GetString(productInstanceConfigDataPath, "Specialty Product Info Type");
            if (!string.IsNullOrEmpty(collageDataType))
            {
                try
                {
                    // use the layout style identifier from the curation settings
                    _configPath = CONFIG_KEY_AUTO_COLLAGE + "\\CurationSettings";
                    // layoutOption starts as an empty string, so if this read throws, the fallback
                    // collage gets "" rather than null.
                    layoutOption = Cfg.GetString(_configPath, "LayoutStyleIdentifier");

                    // Activator chooses the constructor that matches these arguments, so the
                    // configured type needs a constructor taking productID, destination and layout
                    // in this order.
                    object[] args = { productID, destination, layoutOption };
                    // Type.GetType returns null for a name it cannot resolve. CreateInstance then
                    // throws, as does the cast when the type is not a Collage, and both cases end
                    // in the catch below.
                    Type collageDataObjType = Type.GetType(collageDataType);
                    _collage = (Collage)Activator.CreateInstance(collageDataObjType, args);
                }
                catch (Exception e)
                {
                    EventLogger.LogErr("CollageProductInstance:ctor - exception creating Collage object using type data (" +
                        collageDataType + "), exception = " + e.ToString());
                    // The fallback keeps whatever layout style was read before the failure.
                    _collage = new Collage(productID, destination, layoutOption);
                }
            }
            else
            {
                // With no configured type, the layout argument is null, not the empty string the
                // other paths use.
                _collage = new Collage(productID, destination, null);
            }
        }

        /// <summary>
        /// Tracks at most one background item. It is added to the base item list but never to the
        /// collage's inputs; only the page's BackgroundUserImage refers to it.
        /// </summary>
        public IProductItem BackgroundUserImage
        {
            get
            {
                return _backgroundProductItem;
            }
            set
            {
                // Clearing: base.RemoveProductItem is called directly instead of this class's
                // override, because the background was never registered with collage.AddInput.
                if ((value == null) && (_backgroundProductItem != null))
                {
                    // One is currently being removed.  Clear the userImage property
                    // and remove the old user image.
                    _collage.CollagePage.BackgroundUserImage = null;
                    base.RemoveProductItem(_backgroundProductItem);
                    _backgroundProductItem = null;
                    return; // All done...
                }

                // Assigning null when no background exists does nothing.
                if (value != null)
                {
                    // The old background is detached from the page and the base list before the
                    // new one is added, so only one background item is held at a time.
                    if (_backgroundProductItem != null)
                    {
                        _collage.CollagePage.BackgroundUserImage = null;
                        base.RemoveProductItem(_backgroundProductItem);
                    }

                    base.AddProductItem(value);
                    // If the item's data supplier is not an IProductInputImage, the page
                    // background ends up null while the item is still tracked and listed.
                    _collage.CollagePage.BackgroundUserImage = value.ItemDataSupplier as IProductInputImage;
                    _backgroundProductItem = value;

                }
            }
        }

        /// <summary>
        /// Opens the text edit on the page with BeginEdit and closes it right away with
        /// EndEdit(false), returning the helper that BeginEdit produced. Returns null when the page
        /// is not an IEditImage.
        /// </summary>
        public IImageEditHelper GetTextEditHelper()
        {
            IImageEditHelper retVal = null;
            IEditImage page = this.Collage.CollagePage as IEditImage;
            if (page != null)
            {
                retVal = page.BeginEdit(EditNames.TextName, true) as IImageEditHelper;
                page.EndEdit(false);
            }
            return retVal;
        }

        /// <summary>
        /// Batch form of AddProductItem. A null list is ignored. Every item goes into the base
        /// list, but only suppliers that are IProductCompoundInput are sent to the collage, in a
        /// single AddInputs call.
        /// </summary>
        public void AddProductItems(List<IProductItem> items)
        {
            if (items != null)
            {
                List<IProductCompoundInput> collageInputs = new List<IProductCompoundInput>();
                foreach (IProductItem item in items)
                {
                    // add items to internal array...
                    base.AddProductItem(item);

                    if (item.ItemDataSupplier is IProductCompoundInput)
                    {
                        collageInputs.Add(item.ItemDataSupplier as IProductCompoundInput);
                    }
                }

                // AddInputs is skipped when no item had a compound input.
                if (collageInputs.Count > 0)
                {
                    _collage.AddInputs(collageInputs.ToArray());
                }
            }
        }

        public Collage Collage => _collage;

        #region IDisposable Members

        /// <summary>
        /// Repeated calls return at the _disposed guard. The base state is released first. Failures
        /// while releasing the collage or the background are logged and not rethrown, and the
        /// instance is still marked disposed.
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
                if (_collage != null)
                {
                    _collage.Dispose();
                }

                _collage = null;

                // The background item is disposed only when it implements IDisposable.
                if (_backgroundProductItem != null && _backgroundProductItem is IDisposable)
                {
                    (_backgroundProductItem as IDisposable).Dispose();
                }
                _backgroundProductItem = null;
            }
            catch (Exception ex)
            {
                EventLogger.LogErr("CollageProductInstance:Dispose - Exception releasing objects, exception = " + ex?.ToString());
            }

            _disposed = true;
        }

        #endregion

        /// <summary>
        /// There are no ProductInfo objects to connect to, because inputs go straight into the
        /// collage through AddInput.
        /// </summary>
        protected override void ConnectItemsToProduct(IProductItem[] items)
        {
            // nothing to do for the collage
        }

        protected override void ConnectItemToProduct(IProductInfo product, IProductItem item, int inputIndex)
        {
            // nothing to do for the collage
        }

        /// <summary>
        /// Never reached through ProductInfo, which returns null for this class.
        /// </summary>
        protected override IProductInfo CreateProductInfo(string productID, string productDestination,
            int productQuantity, IModifierCollection modifiers)
        {
            throw new NotImplementedException("CollageProductInstance does not work with ProductInfo objects");
        }

        /// <summary>
        /// Any edit on an item marks the instance changed after the base handling.
        /// </summary>
        public override void NotificationOfEdit(string editName, ProductItemIdentifier itemID)
        {
            base.NotificationOfEdit(editName, itemID);

            // mark the instance as changed
            this.ObjectChanged = true;
        }


        #region ProductInstance Members

        /// <summary>
        /// After the base check, runs UpdateItemForCrash on every collage input, using the "mike"
        /// business object. A failed cast or a failure on one input is logged, and the inputs after
        /// it are skipped.
        /// </summary>
        public override void CheckpointRestoreSanityCheck(Common.Session.ISession session)
        {
            base.CheckpointRestoreSanityCheck(session);

            try
            {
                IConvertIDToObject convertIDToObjectInterface = (IConvertIDToObject)session.GetBusinessObject("mike");

                List<IProductCompoundInput> inputs = _collage.AllInputs;
                EventLogger.LogInfo("CheckpointRestoreSanityCheck: the AllInputs call on the Collage object returned {0} inputs", inputs.Count);

                for (int i = 0; i < inputs.Count; ++i)
                {
                    UpdateItemForCrash(inputs[i], session, convertIDToObjectInterface);
                }

            }
            catch (Exception ex)
            {
                EventLogger.LogErr("GreetingCardProductInstance:CheckpointRestoreSanityCheck - Execption processing the inputs to the GreetingCard object, exception = " + 
                    ex?.ToString());
            }
        }

        /// <summary>
        /// Both CreateNewInstance overloads throw. Instances come only from the full constructor,
        /// which also needs the session, an identifier and a config path.
        /// </summary>
        public override IProductInstance CreateNewInstance(string productID, string destination,
            string mediaType, string workflowName)
        {
            throw new NotImplementedException("GreetingCardProductInstance not enough data provided in this CreateNewInstance " +
                "call that allows a greeting card object to be created");
        }

        public override IProductInstance CreateNewInstance(string productID, string destination,
            string mediaType, string workflowName, int serviceLevel)
        {
            throw new NotImplementedException("GreetingCardProductInstance not enough data provided in this CreateNewInstance " +
                "call that allows a greeting card object to be created");
        }

        protected override IProductInfo CreateProductInfo(string productID, string productDestination, int productQuantity,
            IModifierCollection modifiers, string baseProductID)
        {
            throw new NotImplementedException("GreetingCardProductInstance does not work with ProductInfo objects");
        }

        /// <summary>
        /// Created on first use and cached in _eventLogger.
        /// </summary>
        protected override LoggingHelper EventLogger
        {
            get
            {
                if (_eventLogger == null)
                {
                    _eventLogger = new LoggingHelper("CollageProductInstance");
                }
                return _eventLogger;
            }
        }

        /// <summary>
        /// Files from the collage's DoNotDeleteList are added before the base class adds its own.
        /// </summary>
        protected override void AddAdditionalFilesForProduct(System.Collections.ArrayList inputFilesForProduct)
        {
            AddFilesForSpecialtyProduct(inputFilesForProduct, _collage);
            base.AddAdditionalFilesForProduct(inputFilesForProduct);
        }

        /// <summary>
        /// Attributes live on the collage rather than on the instance.
        /// </summary>
        public override object GetAttribute(string attrName)
        {
            return _collage.GetAttribute(attrName);
        }

        public override void SetAttribute(string attrName, object attrValue)
        {
            // Each set marks the instance changed, so PrepareForOrderCreation leaves it dirty.
            _collage.SetAttribute(attrName, attrValue);
            this.ObjectChanged = true;
        }

        /// <summary>
        /// Backprint is not supported: reads return an empty array and writes are ignored.
        /// </summary>
        public override string[] BackPrintLines
        {
            get
            {
                return new string[0];
            }
            set
            {
                // do nothing, we don't support backprint on the collage object
            }
        }

        /// <summary>
        /// Limited to the collage's per-page input count.
        /// </summary>
        public override int MaxItems => _collage.MaxNumInputsPerPage;

        /// <summary>
        /// Returns at once when the product is not allowed in the cart, so the source file copies
        /// below are skipped too.
        /// </summary>
        protected override void MoveProductIntoCart()
        {
            if (!AllowProductInShoppingCart)
            {
                return;
            }

            try
            {
                IShoppingCart3 cart = (IShoppingCart3)_session.GetBusinessObject("shopping-cart");
                // An index of -1 means append. The order sequence manager, when present, can give
                // a slot so the collage is inserted before an existing cart item and keeps its
                // place in the order.
                int index = -1;
                if (_orderSequenceMgr != null)
                {
                    index = _orderSequenceMgr.CartIndexForInstance(this);
                }

                if (index < 0)
                {
                    cart.AddItem(_collage);
                }
                else
                {
                    cart.InsertItemBefore(index, _collage);
                }
            }
            catch (Exception ex)
            {
                EventLogger.LogErr("CollageProductInstance:AddProductToCart - exception accessing the shopping cart session object " +
                        "to add the greeting card item, exception = " + ex?.ToString());
            }

            // A cart failure is only logged, so the source file copies still start.
            for (int i = 0; i < _productItemIDs.Count; i++)
            {
                // Do not update if there are any NULL toehr than the pre-sizing 
                if (_productItemIDs[i] != null)
                {
                    InitiateCopyOfInputSourceFile((ProductItemIdentifier)_productItemIDs[i]);
                }
            }

        }

        /// <summary>
        /// There is no ProductInfo; the collage takes its place.
        /// </summary>
        protected override IProductInfo ProductInfo => null;

        /// <summary>
        /// Modifiers are read from the collage, so changes go straight to the item held in the
        /// cart.
        /// </summary>
        public override IModifierCollection Modifiers => _collage.Modifiers;

        protected override void RemoveInputsFromProductInfo()
        {
            // nothing to do on the greeting card collage request
        }

        public override IRenderable RenderProduct()
        {
            // because the product keeps the images in the collage and updates are done
            // to the collage to reflect modifier changes, then to ensure the latest representation
            // of the collage is shown in the UI we will return the actual collage objects
            if (_collage != null)
            {
                return _collage.CollagePage;
            }
            return null;
        }

        /// <summary>
        /// Copies are written to the collage, which is the object in the cart.
        /// </summary>
        protected override void SetNumberOfCopiesOnProduct()
        {
            _collage.NumberOfCopies = Quantity;
            this.ObjectChanged = true;
        }

        /// <summary>
        /// The collage is removed only when FindItem locates it.
        /// </summary>
        protected override void TakeProductOutOfCart()
        {
            try
            {
                IShoppingCart3 cart = (IShoppingCart3)_session.GetBusinessObject("shopping-cart");

                if (cart.FindItem(_collage) >= 0)
                {
                    cart.RemoveItem(_collage);
                }
                else if (AllowProductInShoppingCart)
                {
                    EventLogger.LogErr("CollageProductInstance:RemoveProductFromCart - product not found in the shopping cart session object");
                }

            }
            catch (Exception ex)
            {
                EventLogger.LogErr("CollageProductInstance:RemoveProductFromCart - exception accessing the shopping cart session object " +
                    "to remove a product, exception = " + ex?.ToString());
            }
        }

        /// <summary>
        /// Sets the audit to Passed without checking any input resolution.
        /// </summary>
        protected override void PerformResolutionAudit()
        {
            ResolutionWarningAuditStatus = ResolutionWarningAuditStatus.Passed;
        }

        /// <summary>
        /// Returns null when there is no collage. The setter marks the instance changed even when
        /// there is no collage to store the value on.
        /// </summary>
        public override string ProductDestination 
        { 
            get 
            {
                string retVal = null;
                if(_collage != null)
                {
                    retVal = _collage.ProductDestinationTag;
                }
                return retVal; 
            }
            set 
            { 
                if(_collage != null)
                {
                    _collage.ProductDestinationTag = value;
                }
                this.ObjectChanged = true;
            }
        }

        /// <summary>
        /// When the collage does not implement IConvertObject, an error is logged and Ok is
        /// reported.
        /// </summary>
        public override ConversionErrorType LastErrorForProduct
        {
            get
            {
                ConversionErrorType retVal = ConversionErrorType.Ok;
                IConvertObject converter = _collage as IConvertObject;
                if (converter != null)
                {
                    retVal = converter.LastConversionError;
                }
                else
                {
                    EventLogger.LogErr("CollageProductInstance:LastErrorForProduct - the GreetingCard object does not support the " +
                        "IConvertObject interface");
                    retVal = ConversionErrorType.Ok;
                }
                return retVal;
            }
        }

        /// <summary>
        /// ProductErrorAudit treats a collage without IConvertObject as an error, while
        /// LastErrorForProduct reports Ok for the same case.
        /// </summary>
        public override bool ErrorExistsForProduct => ProductErrorAudit();

        /// <summary>
        /// Sets quantity to zero and marks the instance changed before asking the collage's
        /// converter to leave the order.
        /// </summary>
        public override void RemoveProductFromOrder()
        {
            this.Quantity = 0;
            this.ObjectChanged = true;

            IConvertObject converter = _collage as IConvertObject;
            if (converter != null)
            {
                converter.RemoveObjectFromOrder();
            }
            else
            {
                EventLogger.LogErr("CollageProductInstance:RemoveProductFromOrder - the GreetingCard object does not support the " +
                    "IConvertObject interface");
            }
        }

        /// <summary>
        /// Returns an array with one slot per ID. A null ID, or an ID that cannot be resolved,
        /// leaves null at the same index. Each resolved item is stamped with the collage's product
        /// tag and destination.
        /// </summary>
        protected override IProductItem[] BuildProductItemsList()
        {
            IProductItem[] retVal = new IProductItem[_productItemIDs.Count];
            for (int i = 0; i < _productItemIDs.Count; ++i)
            {
                if (_productItemIDs[i] != null)
                {
                    retVal[i] = GetProductItemFromID((ProductItemIdentifier)_productItemIDs[i]);

                    if (retVal[i] != null)
                    {
                        retVal[i].ProductID = _collage.ProductTag;
                        retVal[i].ProductDestination = _collage.ProductDestinationTag;
                    }
                    else
                    {
                        EventLogger.LogErr("BuildProductItemsList - product item ID could not be converted to an object");
                    }
                }
                else
                {
                    retVal[i] = null;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Reports changed when either the collage is dirty or the base flag is set. For example,
        /// with collage Dirty true and base false, the getter returns true. Setting false clears
        /// both, setting true touches only the base flag.
        /// </summary>
        public override bool ObjectChanged 
        {
            get
            {
                if (_collage.Dirty)
                {
                    return true;
                }

                return base.ObjectChanged;
            }
            set
            {
                base.ObjectChanged = value;
                if (!value)
                {
                    _collage.Dirty = value;
                }
            }
        }

        /// <summary>
        /// Keeps both lists in step: base first, then the collage. A supplier that is not an
        /// IProductCompoundInput is passed to the collage as null.
        /// </summary>
        public override void AddProductItem(IProductItem item)
        {
            base.AddProductItem(item);
            _collage.AddInput(item.ItemDataSupplier as IProductCompoundInput);
        }

        /// <summary>
        /// Mirror of AddProductItem, with the base list first and then the collage.
        /// </summary>
        public override void RemoveProductItem(IProductItem item)
        {
            base.RemoveProductItem(item);
            _collage.RemoveInput(item.ItemDataSupplier as IProductCompoundInput);
        }

        /// <summary>
        /// Swaps the items in the base list and swaps the inputs through the page's
        /// ReplaceExistingInput, not through the collage's RemoveInput and AddInput.
        /// </summary>
        public void ReplaceProductItem(IProductItem originalItem, IProductItem replacementItem)
        {
            base.RemoveProductItem(originalItem);
            base.AddProductItem(replacementItem);
            _collage.CollagePage.ReplaceExistingInput(originalItem.ItemDataSupplier as IProductCompoundInput,
                replacementItem.ItemDataSupplier as IProductCompoundInput);
        }

        /// <summary>
        /// Indexed access throws for both get and set; items are read through the item list
        /// instead.
        /// </summary>
        public override IProductItem this[int index]
        {
            get
            {
                throw new NotImplementedException("CollageProductInstance does not implment an indexer.");
            }
            set
            {
                throw new NotImplementedException("CollageProductInstance does not implment an indexer.");
            }
        }

        /// <summary>
        /// creatorid is set to the workflow name before the base preparation runs.
        /// </summary>
        public override void PrepareForOrderCreation()
        {

            SetAttribute("creatorid", WorkflowName);

            base.PrepareForOrderCreation();

            if (_collage != null &&
                _collage.CollagePage != null)
            {
                // Only pages that implement this interface get
                // ForceTypeForSetupCTSFileToFulfillment before the attributes are written.
                if (_collage.CollagePage is ISpecialtyProductPartInternal spi)
                {
                    spi.ForceTypeForSetupCTSFileToFulfillment();
                }

                if (_collage.CollagePage is CollageNGLUPage)
                {
                    CollageNGLUPage page = _collage.CollagePage as CollageNGLUPage;

                    // A named background takes priority over a user image. For example, Id
                    // "texture_2" gives Background = "Background.texture_2". Because the Id
                    // contains "texture", case-sensitively, TextureColor is also set when a tint
                    // exists.
                    if (page.Background != null && !string.IsNullOrEmpty(page.Background.Id))
                    {
                        SetAttribute("Background", "Background." + page.Background.Id);
                        if (page.Background.Id.Contains("texture"))
                        {
                            if (page.BackgroundUserTint.HasValue)
                            {
                                SetAttribute("TextureColor", page.BackgroundUserTint.ToString());
                            }
                        }
                    }
                    else if (page.BackgroundUserImage != null)
                    {
                        SetAttribute("Background", "UserImage");
                    }

                    // A "category" key in ClientData rules out the layout attributes, even when
                    // its value is empty. In that case no attribute at all comes from this branch.
                    if (ClientData.Contains("category"))
                    {
                        string category = (string)ClientData["category"];
                        if (!string.IsNullOrEmpty(category))
                        {
                            SetAttribute("Category", "Category." + category);
                        }
                    }
                    else if (!string.IsNullOrEmpty(page.LayoutStyleID))
                    {
                        SetAttribute("LayoutStyle", "LayoutStyle." + page.LayoutStyleID);

                        // The lower-cased check matches any casing, so "DesignerGrid" adds
                        // DesignerTemplateTitle taken from the page's LayoutIdentifier.
                        if (page.LayoutStyleID.ToLower().Contains("designer"))
                        {
                            SetAttribute("DesignerTemplateTitle", page.LayoutIdentifier);
                        }
                    }

                    // PageText is set only when a text edit is in the page's edit chain.
                    if (PageHasText(page))
                    {
                        SetAttribute("PageText", "TextAdded");
                    }

                }
            }
        }

        /// <summary>
        /// Only inputs that are IImageDataSupplier get the new sources. An exception is logged and
        /// stops the loop, so inputs handled before it keep their updates.
        /// </summary>
        public override void UpdateIPRImageSources(List<IIPRImageSource> newIPRImageSources)
        {
            try
            {
                List<IProductCompoundInput> inputs = _collage.AllInputs;
                EventLogger.LogInfo("UpdateIPRImageSources: the AllInputs call on the Collage object returned {0} inputs", inputs.Count);

                for (int i = 0; i < inputs.Count; ++i)
                {
                    if (inputs[i] is IImageDataSupplier)
                    {
                        UpdateImageChainWithIPRImageSource(newIPRImageSources, inputs[i] as IImageDataSupplier);
                    }
                }
            }
            catch (Exception ex)
            {
                EventLogger.LogErr("UpdateIPRImageSources: exception during processing, exception = {0}", ex);
            }
        }

        /// <summary>
        /// Same walk as UpdateIPRImageSources, but with general ISource objects.
        /// </summary>
        public override void UpdateSources(List<ISource> newSources)
        {
            try
            {
                List<IProductCompoundInput> inputs = _collage.AllInputs;
                EventLogger.LogInfo("UpdateIPRImageSources: the AllInputs call on the Collage object returned {0} inputs", inputs.Count);

                for (int i = 0; i < inputs.Count; ++i)
                {
                    if (inputs[i] is IImageDataSupplier)
                    {
                        UpdateImageChainWithImageSource(newSources, inputs[i] as IImageDataSupplier);
                    }
                }
            }
            catch (Exception ex)
            {
                EventLogger.LogErr("UpdateIPRImageSources: exception during processing, exception = {0}", ex);
            }
        }

        #endregion

        /// <summary>
        /// Adopts another collage. The current items are removed from both lists. Each input of the
        /// new collage that is a ProductEdits is then matched to a session input source and turned
        /// into a new product item. That item goes into the base list and replaces the input on the
        /// new collage's page. Only after the loop does _collage switch.
        /// </summary>
        public void ReplaceCollageObject(ICollage newCollageObjToUse)
        {
            if (newCollageObjToUse == null)
            {
                throw new ArgumentNullException("ReplaceCollageObject: no ICollage object parameter provided");
            }

            try
            {
                // The cast runs before anything is removed, so a non-Collage argument throws while
                // the current items are still in place.
                Collage newCollage = (Collage)newCollageObjToUse;
                // Uses this class's RemoveProductItem, so the old collage loses its inputs as
                // well.
                RemoveItemsInCurrentCollage();  // get rid of the stuff in the current collage, it will be replaced.

                List<IProductCompoundInput> inputs = newCollageObjToUse.AllInputs;
                EventLogger.LogInfo("ReplaceCollageObject: the AllInputs call on the new Collage object to use returned {0} inputs", inputs.Count);

                for (int i = 0; i < inputs.Count; ++i)
                {
                    IProductCompoundInput item = inputs[i] as IProductCompoundInput;
                    ProductEdits prodEdits = null;
                    // Both edit types are handled as ProductEdits. Other input types are logged
                    // and get no new item.
                    if (item is ProdItemProductEdits)
                    {
                        prodEdits = item as ProductEdits;
                    }
                    else if (item is ProductEdits)
                    {
                        prodEdits = item as ProductEdits;
                    }
                    else
                    {
                        EventLogger.LogWarn("ReplaceCollageObject: unknown input type {0} found in input at index = {1}",
                            item.GetType().ToString(), i);
                    }

                    if (prodEdits != null)
                    {
                        IInputSource inputsrc = GetInputSource(prodEdits);
                        if (inputsrc == null)
                        {
                            EventLogger.LogWarn("ReplaceCollageObject: no input source found for input {0}", i);
                        }
                        else
                        {
                            EventLogger.LogDebug("ReplaceCollageObject - Mapped inputsrc from collage: identifier- {0}, orignal filename- {1}, " +
                                "copied file name- {2}", inputsrc.Source.Identifier, inputsrc.Source.OriginalFileName, inputsrc.Source.CopiedFileName);
                            IProductItem newitem = CreateNewCollageProductItem(prodEdits, inputsrc);
                            // Only the first supplier in the new item's chain is checked. When it
                            // is an ImageEdits, its source is set to the matched input source.
                            IImageDataSupplier newprodimage = newitem.GetItemDataSupplier(0).Supplier;
                            if (newprodimage is ImageEdits)
                                ((ImageEdits)newprodimage).SetSource(inputsrc.Source as ImageSource, true);
                            // Added to the base list only; the input reaches the new collage
                            // through ReplaceExistingInput on the next line.
                            base.AddProductItem(newitem);
                            newCollageObjToUse.CollagePage.ReplaceExistingInput(item, newitem.ItemDataSupplier as IProductCompoundInput);
                        }
                    }
                }

                _collage = newCollage;
            }
            catch (Exception ex)
            {
                EventLogger.LogErr("ReplaceCollageObject: exception during processing, exception = {0}", ex);
                // Errors are logged and rethrown. If the failure comes after the removal, the old
                // items stay removed and _collage still refers to the old object.
                throw;
            }
        }

        /// <summary>
        /// Returns true for GeneralError, ExternalApplicationFailure and MemoryExhaustion, and
        /// false for any other conversion error. A collage without IConvertObject counts as an
        /// error.
        /// </summary>
        protected bool ProductErrorAudit()
        {
            bool retVal = false;
            IConvertObject converter = _collage as IConvertObject;
            if (converter != null)
            {
                ConversionErrorType error = converter.LastConversionError;
                if (error == ConversionErrorType.GeneralError ||
                    error == ConversionErrorType.ExternalApplicationFailure ||
                    error == ConversionErrorType.MemoryExhaustion)
                {
                    retVal = true;
                }
                else
                {
                    retVal = false;
                }
            }
            else
            {
                EventLogger.LogErr("CollageProductInstance:ProductErrorAudit - IProductInfo object provided does not support the " +
                    "IConvertObject interface");
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// Adds each path from the product's DoNotDeleteList that is not already listed.
        /// ArrayList.Contains compares strings case-sensitively, so "A.jpg" and "a.jpg" are both
        /// kept.
        /// </summary>
        protected virtual void AddFilesForSpecialtyProduct(System.Collections.ArrayList inputFilesForProduct, ISpecialtyProduct specialtyProduct)
        {
            string[] filesToNotDelete = specialtyProduct.DoNotDeleteList;
            foreach (string fileACollageNeeds in filesToNotDelete)
            {
                if (!inputFilesForProduct.Contains(fileACollageNeeds))
                {
                    inputFilesForProduct.Add(fileACollageNeeds);
                }
            }
        }

        /// <summary>
        /// Finds the session input source behind an edit. It walks the supplier chain to its last
        /// link, so ProductEdits, then a middle supplier, then a bottom supplier yields the bottom
        /// one, which must be an ISource. It then returns the first collection source whose
        /// CopiedFileName equals that source's OriginalFileName, ignoring case, and null when none
        /// matches.
        /// </summary>
        protected IInputSource GetInputSource(ProductEdits prodEdits)
        {
            IInputSource retVal = null;
            IImageDataSupplier dataSupplier = prodEdits as IImageDataSupplier;

            ISource source = null;
            if (dataSupplier != null && dataSupplier.Supplier != null)
            {
                IImageDataSupplier current = dataSupplier.Supplier;
                while (current.Supplier != null)
                {
                    current = current.Supplier;
                }
                source = current as ISource;
            }
            else
            {
                // An edit with no supplier chain is taken to be the source itself.
                source = prodEdits as ISource;
            }

            if (source == null)
            {
                // Thrown when the end of the chain is not an ISource; ReplaceCollageObject logs it
                // and rethrows.
                throw new Exception("GetInputSource - image source is not an ISource object");
            }

            EventLogger.LogDebug("GetInputSource -Inputsrc from collage: identifier- {0}, original filename- {1}, " +
                            "copied file name- {2}", source.Identifier, source.OriginalFileName, source.CopiedFileName);

            // get the input sources from MIKE
            IInputSourceMgmt iism = Session.GetBusinessObject("mike") as IInputSourceMgmt;
            string[] inputSourceCollections = iism.EnumInputSourceCollections();

            foreach (string currCollectionID in inputSourceCollections)
            {
                IInputSource[] currentSources = iism.GetSources(currCollectionID);

                // Collections are searched in the order they are listed, and the search stops at
                // the first collection that has a match.
                int foundMatchAtIndex = -1;

                for (int i = 0; i < currentSources.Length; ++i)
                {
                    EventLogger.LogDebug("GetInputSource - currentSources[i].Source.CopiedFileName- {0}, source.OriginalFileName- {1}",
                        currentSources[i].Source.CopiedFileName, source.OriginalFileName);

                    if (currentSources[i].Source.CopiedFileName != null &&
                        source.OriginalFileName != null &&
                        string.Equals(currentSources[i].Source.CopiedFileName, source.OriginalFileName, StringComparison.OrdinalIgnoreCase))
                    {
                        EventLogger.LogDebug("GetInputSource - FOUND : currentSources[i].Source.CopiedFileName- {0} == source.OriginalFileName- {1}",
                        currentSources[i].Source.CopiedFileName, source.OriginalFileName);

                        foundMatchAtIndex = i;
                        break;
                    }
                }

                if (foundMatchAtIndex >= 0)
                {
                    retVal = currentSources[foundMatchAtIndex];
                    break;
                }
            }

            return retVal; //returns null if it didnt find a match, or throws excepeiton
        }

        #region private helper methods

        /// <summary>
        /// Builds a product item for the edit and source through the "mike" business object, with
        /// no input questions. Failures are logged at info level and return null.
        /// </summary>
        private IProductItem CreateNewCollageProductItem(ProductEdits productEdits, IInputSource inputSrc)
        {
            IProductItem retVal = null; 

            try
            {
                IProductItemMgmt pimgt = Session.GetBusinessObject("mike") as IProductItemMgmt;
                string[] inputquestions = new string[0];
                retVal = pimgt.CreateItem(productEdits, inputSrc, this.ProductID, this.ProductDestination, this.WorkflowName, inputquestions);
            }
            catch (Exception ex)
            {
                EventLogger.LogInfo("CreateNewCollageProductItem: exception creating a new product item, exception = {0}", ex);
            }

            return retVal;
        }

        /// <summary>
        /// Iterates the array taken before any removal and calls this class's RemoveProductItem for
        /// each item. A failure is logged and leaves the items after it in place.
        /// </summary>
        private void RemoveItemsInCurrentCollage()
        {
            try
            {
                IProductItem[] items = GetProductItems();
                if (items != null)
                {
                    foreach (IProductItem item in items)
                    {
                        RemoveProductItem(item);
                    }
                }
            }
            catch (Exception ex)
            {
                EventLogger.LogInfo("RemoveItemsInCurrentCollage: exception removing existing product items from collage product, exception = {0}", ex);
            }
        }


        /// <summary>
        /// True only when the page is an IEditImage and a text edit is in its chain.
        /// </summary>
        private bool PageHasText(CollageNGLUPage page)
        {

            bool retVal = false;
            IEditImage editImage = page as IEditImage;
            if (editImage != null)
            {
                if (editImage.EditIsInChain(EditNames.TextName) == true)
                {
                    retVal = true;
                }
            }
            return retVal;
        }

        #endregion

        /// <summary>
        /// Replaced by ReplaceCollageObject and set to null by Dispose.
        /// </summary>
        private Collage _collage = null;
        /// <summary>
        /// Also present in the base item list, but not among the collage's inputs.
        /// </summary>
        private IProductItem _backgroundProductItem = null;
        /// <summary>
        /// Root config key; the curation settings are read from its CurationSettings subkey.
        /// </summary>
        private const string CONFIG_KEY_AUTO_COLLAGE = "AutoCollagePrivate";
        /// <summary>
        /// Set only when a collage type is configured.
        /// </summary>
        private string _configPath;
    }
}
