using System;
using System.Collections;
using System.Collections.Generic;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.ShoppingCart.Discount;

namespace Velneto.RetailPlatform.ShoppingCart
{
    /// <summary>
    /// The shopping cart: the items (products, photo books...) a customer orders, in order, with the order's own
    /// charges, discounts, attributes, customer attributes and addresses. It converts into a ROX order (its items
    /// through <see cref="IConvertToROXOrderedItem"/>) and loads back from one (its items through the ROX loaders
    /// named in the settings).
    /// </summary>
    [Serializable]
    public partial class ShoppingCart : IShoppingCart7, IConvertToROXObject, ILoadFromROXObject<ROX.Order>, IConvertToOrder, ICheckConversionCancellation
    {
        /// <summary>The loaders of the ordered items of a ROX order, tried in turn; the settings may name others.</summary>
        private const string DefaultROXLoaders = "Velneto.RetailPlatform.ShoppingCart.ProductInfoROXLoader;Velneto.RetailPlatform.PhotoBook.PhotoBookROXLoader";

        private readonly ShoppingCartItemCollection mItems = new ShoppingCartItemCollection();
        private readonly ChargeCollection mCharges = new ChargeCollection();
        private readonly DiscountCollection mDiscounts = new DiscountCollection();
        private readonly Hashtable mAttributes = new Hashtable();
        private readonly OrderAttributeCollection mOrderAttributes = new OrderAttributeCollection();
        private readonly Hashtable mCustomerAttributes = new Hashtable();
        private readonly List<IRpAddress> mCustomerAddresses = new List<IRpAddress>();
        private int mLastMultiPageGroupNumber;
        private int mOrderID = -1;
        private string mROXLabel;

        [NonSerialized]
        private LoggingHelper mLog;
        [NonSerialized]
        private bool mConversionCancelled;

        /// <summary>The steps of a conversion into an order (<see cref="ConvertToOrder"/>).</summary>
        [field: NonSerialized]
        public event ConvertToOrderEventHandler OnConvertToOrderEvent;

        #region Properties

        public string Currency { get; set; }

        /// <summary>The number of items in the cart (the indexer gives those that are products).</summary>
        public int NumberOfProducts
        {
            get { return mItems.Count; }
        }

        /// <summary>The item at <paramref name="index"/> when it is a product, else null.</summary>
        public IProductInfo this[int index]
        {
            get { return mItems[index] as IProductInfo; }
        }

        public int NumberOfCharges
        {
            get { return mCharges.Count; }
        }

        public ChargeCollection Charges
        {
            get { return mCharges; }
        }

        public int NumberOfDiscounts
        {
            get { return mDiscounts.Count; }
        }

        public IDiscountCollection Discounts
        {
            get { return mDiscounts; }
        }

        /// <summary>The attributes of the order that come with their own attributes (see <see cref="SetOrderAttribute"/>).</summary>
        public OrderAttributeCollection OrderAttributes
        {
            get { return mOrderAttributes; }
        }

        /// <summary>The id of the order this cart was converted to or loaded from; -1 before.</summary>
        public int OrderID
        {
            get { return mOrderID; }
            protected set { mOrderID = value; }
        }

        /// <summary>A multi-page group number no item of this cart has been given yet.</summary>
        public int NextMultiPageGroupNumber
        {
            get { return ++mLastMultiPageGroupNumber; }
        }

        public IFulfillerDescription FulfillerDesc { get; set; }

        /// <summary>The storage names of the items that are stored as persistent objects.</summary>
        public string[] ItemStorageKeys
        {
            get
            {
                List<string> keys = new List<string>();
                foreach (IShoppingCartItem item in mItems)
                {
                    IPersistentObject stored = item as IPersistentObject;
                    if (stored != null)
                    {
                        keys.Add(stored.StorageName);
                    }
                }
                return keys.ToArray();
            }
        }

        /// <summary>The resource types of the items that are resources.</summary>
        public string[] ItemResourceTypes
        {
            get
            {
                List<string> types = new List<string>();
                foreach (IShoppingCartItem item in mItems)
                {
                    IResource resource = item as IResource;
                    if (resource != null)
                    {
                        types.Add(resource.ResourceType);
                    }
                }
                return types.ToArray();
            }
        }

        #endregion

        #region Items

        public virtual bool AddProduct(IProductInfo product)
        {
            return AddItem(product);
        }

        public virtual bool AddItem(IShoppingCartItem item)
        {
            if (item == null || mItems.Contains(item))
            {
                return false;
            }
            mItems.Add(item);
            return true;
        }

        public virtual bool AddProductBefore(int existingProductIndex, IProductInfo newProduct)
        {
            return InsertItemBefore(existingProductIndex, newProduct);
        }

        public virtual bool InsertProductBefore(int existingProductIndex, IProductInfo newProduct)
        {
            return InsertItemBefore(existingProductIndex, newProduct);
        }

        public virtual bool InsertProductAfter(int existingProductIndex, IProductInfo newProduct)
        {
            return InsertItemAfter(existingProductIndex, newProduct);
        }

        public virtual bool InsertItemBefore(int existingIndex, IShoppingCartItem newItem)
        {
            if (newItem == null || existingIndex < 0 || existingIndex >= mItems.Count || mItems.Contains(newItem))
            {
                return false;
            }
            mItems.Insert(existingIndex, newItem);
            return true;
        }

        public virtual bool InsertItemAfter(int existingIndex, IShoppingCartItem newItem)
        {
            if (newItem == null || existingIndex < 0 || existingIndex >= mItems.Count || mItems.Contains(newItem))
            {
                return false;
            }
            mItems.Insert(existingIndex + 1, newItem);
            return true;
        }

        /// <summary>Removes <paramref name="productToRemove"/>; returns it, or null when it was not in the cart.</summary>
        public virtual IProductInfo RemoveProduct(IProductInfo productToRemove)
        {
            return (IProductInfo)RemoveItem(productToRemove);
        }

        /// <summary>Removes <paramref name="itemToRemove"/>; returns it, or null when it was not in the cart.</summary>
        public virtual IShoppingCartItem RemoveItem(IShoppingCartItem itemToRemove)
        {
            return itemToRemove != null && mItems.Remove(itemToRemove) ? itemToRemove : null;
        }

        public virtual void RemoveItemAt(int index)
        {
            mItems.RemoveAt(index);
        }

        public bool IsProductInCart(IProductInfo productToFind)
        {
            return IsItemInCart(productToFind);
        }

        public bool IsItemInCart(IShoppingCartItem itemToFind)
        {
            return mItems.Contains(itemToFind);
        }

        /// <summary>The index of <paramref name="productToFind"/>, or -1.</summary>
        public int FindProduct(IProductInfo productToFind)
        {
            return FindItem(productToFind);
        }

        /// <summary>The index of <paramref name="itemToFind"/>, or -1.</summary>
        public int FindItem(IShoppingCartItem itemToFind)
        {
            return mItems.IndexOf(itemToFind);
        }

        public IShoppingCartItem GetItemAt(int index)
        {
            return mItems[index];
        }

        /// <summary>The products of the cart (and those its items hold) with this identifier and destination.</summary>
        public ArrayList FindProducts(string productIdentifier, string destinationTag)
        {
            ArrayList matchingProducts = new ArrayList();
            foreach (IShoppingCartItem item in mItems)
            {
                item.FindProducts(productIdentifier, destinationTag, ref matchingProducts);
            }
            return matchingProducts;
        }

        public virtual void SortCart(IComparer comparer)
        {
            List<IShoppingCartItem> items = new List<IShoppingCartItem>(mItems);
            items.Sort((x, y) => comparer.Compare(x, y));
            ReplaceItems(items);
        }

        public virtual void SortCart(IComparer<IShoppingCartItem> comparer)
        {
            List<IShoppingCartItem> items = new List<IShoppingCartItem>(mItems);
            items.Sort(comparer);
            ReplaceItems(items);
        }

        private void ReplaceItems(IEnumerable<IShoppingCartItem> items)
        {
            mItems.Clear();
            foreach (IShoppingCartItem item in items)
            {
                mItems.Add(item);
            }
        }

        #endregion

        #region Attributes and customer

        /// <summary>Sets the order attribute <paramref name="attrName"/>; a null value removes it.</summary>
        public void SetAttribute(string attrName, object attrValue)
        {
            if (attrValue == null)
            {
                mAttributes.Remove(attrName);
            }
            else
            {
                mAttributes[attrName] = attrValue;
            }
        }

        /// <summary>The order attribute <paramref name="attrName"/>, or null.</summary>
        public object GetAttribute(string attrName)
        {
            return mAttributes[attrName];
        }

        public string[] GetAttributeNames()
        {
            return ToNames(mAttributes);
        }

        /// <summary>Adds an order attribute that comes with attributes of its own.</summary>
        public void SetOrderAttribute(string attrName, string attrValue, Hashtable attributesOfThisAttribute)
        {
            mOrderAttributes.AddOrderAttribute(attrName, attrValue, attributesOfThisAttribute);
        }

        /// <summary>The customer attribute <paramref name="name"/>, or null.</summary>
        public object GetCustomerAttribute(string name)
        {
            return mCustomerAttributes[name];
        }

        public string[] GetCustomerAttributes()
        {
            return ToNames(mCustomerAttributes);
        }

        /// <summary>Sets the customer attribute <paramref name="name"/> (a null value removes it); false for a null or empty name.</summary>
        public bool SetCustomerAttribute(string name, object value)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            if (value == null)
            {
                mCustomerAttributes.Remove(name);
            }
            else
            {
                mCustomerAttributes[name] = value;
                if (mOrderID >= 0)
                {
                    WriteCustomerAttribute(name, value);
                }
            }
            return true;
        }

        // Once the cart is its order (the kiosk's checkout asks the customer information after the conversion), the
        // order's customer takes the attribute too.
        private void WriteCustomerAttribute(string name, object value)
        {
            IRow order = new BOFactory().GetBO("Order", mOrderID, true) as IRow;
            if (order == null)
            {
                return;
            }
            IRow customer;
            try { customer = (IRow)order.GetChild("Customer"); }
            catch (Exception) { customer = (IRow)order.AddChild("Customer"); }
            SetFields(customer, new Hashtable { { name, value } });
            order.Update(true);
            order.Dispose();
        }

        public void AddCustomerAddress(IRpAddress address)
        {
            if (address != null && !mCustomerAddresses.Contains(address))
            {
                mCustomerAddresses.Add(address);
            }
        }

        public IRpAddress[] GetCustomerAddresses()
        {
            return mCustomerAddresses.ToArray();
        }

        public void RemoveCustomerAddress(IRpAddress address)
        {
            mCustomerAddresses.Remove(address);
        }

        public void RemoveAllCustomerAddresses()
        {
            mCustomerAddresses.Clear();
        }

        private static string[] ToNames(Hashtable table)
        {
            string[] names = new string[table.Count];
            table.Keys.CopyTo(names, 0);
            Array.Sort(names, StringComparer.Ordinal);
            return names;
        }

        #endregion

        #region Conversion to the business-object order

        /// <summary>
        /// Converts the cart into the business-object order <paramref name="order"/> in one go: its items, charges,
        /// discounts and order attributes are added below the order, then the order is saved.
        /// Returns the order's id, or -1 when a part could not be added.
        /// </summary>
        public int ConvertToOrderSynchronously(IBusinessObj order)
        {
            mConversionCancelled = false;
            return AddToOrder(order, new NullCheckConversionCancellation(), null);
        }

        /// <summary>
        /// Asked of each product row of the order while the cart loads it: a product is loaded only when this says
        /// true (null: every product is loaded).
        /// </summary>
        public Func<IRow, bool> DoLoadProductConfirmation { get; set; }

        /// <summary>
        /// Loads the cart from the database order <paramref name="orderId"/>: its products (identifier, destination,
        /// copies and pictures) replace the cart's items, its customer's fields become the cart's customer attributes (as the
        /// conversion wrote them, WriteAttributes), and the cart takes the order's id. False when there is no such order.
        /// </summary>
        public bool LoadFromOrderSynchronously(int orderId)
        {
            IRow order = new BOFactory().GetBO("Order", orderId, false) as IRow;
            if (order == null)
            {
                return false;
            }
            Dictionary<object, Imaging.ImageObjects.ImageEdits> pictures = new Dictionary<object, Imaging.ImageObjects.ImageEdits>();
            List<IShoppingCartItem> items = new List<IShoppingCartItem>();
            foreach (IRow product in ((IRowCollection)order.GetChild("ProductCollection")).FindRows("", "productId"))
            {
                if (DoLoadProductConfirmation != null && !DoLoadProductConfirmation(product))
                {
                    continue;
                }
                ProductInfo item = new ProductInfo(product["productIdentifier"] as string, product["destination"] as string);
                item.NumberOfCopies = Convert.ToInt32(product["numberOfCopies"]);
                item.LoadedFromProductBO((IBusinessObj)product);
                LoadPictures(product, item, pictures);
                items.Add(item);
            }
            ReplaceItems(items);
            mCustomerAttributes.Clear();
            IRow customer = order.GetChild("Customer", false) as IRow;
            if (customer != null)
            {
                for (int i = 0; i < customer.FieldCount; i++)
                {
                    string name = customer.GetFieldName(i);
                    // not its keys: the customer row's own and its order's
                    if (customer[i] != null && !(customer[i] is DBNull) && name != "customerInfoId" && name != "orderId")
                    {
                        mCustomerAttributes[name] = customer[i];
                    }
                }
            }
            OrderID = orderId;
            return true;
        }

        /// <summary>
        /// The product's pictures: each of its image nodes names a rendition of a frame of the order, whose image row
        /// holds the copy of the picture the order keeps; the products made of one frame share its picture's edits.
        /// </summary>
        private static void LoadPictures(IRow product, ProductInfo item, Dictionary<object, Imaging.ImageObjects.ImageEdits> pictures)
        {
            IBOFactory factory = new BOFactory();
            foreach (IRow node in ((IRowCollection)product.GetChild("ProductInputCollection")).FindRows("InputBOName='ImageRendition'", "sequenceNumber"))
            {
                IRow frame = (IRow)factory.GetBO("Frame", ((IRow)factory.GetBO("ImageRendition", node["InputBOId"], false))["frameId"], false);
                Imaging.ImageObjects.ImageEdits picture;
                if (!pictures.TryGetValue(frame.Id, out picture))
                {
                    IRow image = ((IRowCollection)frame.GetChild("ImageCollection")).FindRows("", "imageId")[0];
                    pictures[frame.Id] = picture = new Imaging.ImageObjects.ImageEdits(new Imaging.ImageObjects.FileImageSource((string)image["imageFile"]));
                }
                item.AddInput(new Imaging.ImageObjects.ProductEdits(picture));
            }
        }

        /// <summary>
        /// Converts the cart into the business-object order <paramref name="order"/>, reporting each step through
        /// <see cref="OnConvertToOrderEvent"/>: Begin, Progress after each item, Error when a part could not be added,
        /// then Completed (Success, CompletedByCancel once <see cref="CancelConversion"/> was called, or Failed).
        /// </summary>
        public void ConvertToOrder(IBusinessObj order)
        {
            mConversionCancelled = false;
            int orderId = order == null ? -1 : Convert.ToInt32(order.Id);
            Raise(new ConvertToOrderEventArgs(ConvertToOrderEventArgs.ConvertToOrderEventType.Begin, orderId) { TotalProductsToAdd = mItems.Count });
            ConvertToOrderEventArgs.ConvertToOrderCompletionStatus status;
            try
            {
                status = AddToOrder(order, this, orderId) >= 0 ? ConvertToOrderEventArgs.ConvertToOrderCompletionStatus.Success
                    : mConversionCancelled ? ConvertToOrderEventArgs.ConvertToOrderCompletionStatus.CompletedByCancel
                    : ConvertToOrderEventArgs.ConvertToOrderCompletionStatus.Failed;
            }
            catch (Exception e)
            {
                Log.LogErr("ShoppingCart.ConvertToOrder failed: {0}", e.ToString());
                Raise(new ConvertToOrderEventArgs(ConvertToOrderEventArgs.ConvertToOrderEventType.Error, orderId) { ErrorCode = (int)ConversionErrorType.Unexpected });
                status = ConvertToOrderEventArgs.ConvertToOrderCompletionStatus.Failed;
            }
            Raise(new ConvertToOrderEventArgs(ConvertToOrderEventArgs.ConvertToOrderEventType.Completed, status == ConvertToOrderEventArgs.ConvertToOrderCompletionStatus.Success ? OrderID : orderId)
            {
                CompletionStatus = status,
                TotalProductsToAdd = mItems.Count
            });
        }

        /// <summary>Stops a conversion in progress before its next part.</summary>
        public void CancelConversion()
        {
            mConversionCancelled = true;
        }

        public bool ConversionCancelled
        {
            get { return mConversionCancelled; }
        }

        public void AboutToCheckForCancel(string boType, string identifyingInfo)
        {
        }

        /// <summary>Takes the cart's items out of the order they were written into (with their inputs).</summary>
        public void RemoveProductsFromOrder()
        {
            foreach (IShoppingCartItem item in mItems)
            {
                IConvertObject convert = item as IConvertObject;
                if (convert != null)
                {
                    convert.RemoveObjectFromOrder();
                }
            }
        }

        public void RemoveProductsAndInputsFromOrder()
        {
            RemoveProductsFromOrder();
        }

        public void RemoveChargesFromOrder()
        {
            mCharges.RemoveObjectFromOrder();
        }

        /// <summary>
        /// Adds the cart's items, charges, discounts and order attributes below the order, then saves it; returns the
        /// order's id, or -1 when a part could not be added or the conversion was cancelled. With an order id, each
        /// item added and each failure are reported (Progress, Error).
        /// </summary>
        private int AddToOrder(IBusinessObj order, ICheckConversionCancellation check, int? reportedOrderId)
        {
            List<IConvertObject> parts = new List<IConvertObject>();
            foreach (IShoppingCartItem item in mItems)
            {
                IConvertObject convert = item as IConvertObject;
                if (convert == null)
                {
                    Log.LogErr("ShoppingCart.ConvertToOrder failed: the item \"{0}\" does not convert to a business object", item.Name);
                    return -1;
                }
                parts.Add(convert);
            }
            int items = parts.Count;
            if (mCharges.Count > 0)
            {
                parts.Add(mCharges);
            }
            if (mDiscounts.Count > 0)
            {
                parts.Add(mDiscounts);
            }
            parts.Add(mOrderAttributes);

            for (int i = 0; i < parts.Count; i++)
            {
                if (check.ConversionCancelled)
                {
                    return -1;
                }
                ConversionErrorType err;
                if (parts[i].AddObjectToOrder(order, order, check, out err) == null)
                {
                    Log.LogErr("ShoppingCart.ConvertToOrder failed: adding {0} to the order returned {1}", parts[i].GetType().Name, err);
                    if (reportedOrderId.HasValue && !check.ConversionCancelled)
                    {
                        Raise(new ConvertToOrderEventArgs(ConvertToOrderEventArgs.ConvertToOrderEventType.Error, reportedOrderId.Value) { ErrorCode = (int)err });
                    }
                    return -1;
                }
                if (reportedOrderId.HasValue && i < items)
                {
                    Raise(new ConvertToOrderEventArgs(ConvertToOrderEventArgs.ConvertToOrderEventType.Progress, reportedOrderId.Value)
                    {
                        ProductsAdded = i + 1,
                        TotalProductsToAdd = items
                    });
                }
            }
            WriteAttributes(order as IRow);
            order.Update(true);
            OrderID = Convert.ToInt32(order.Id);
            return OrderID;
        }

        /// <summary>
        /// The cart's attributes that name a column of the order (previewrequired, prioritylevel, originatingclient...)
        /// are written into it, and the customer's attributes into the order's customer where they name one of its columns.
        /// </summary>
        private void WriteAttributes(IRow order)
        {
            if (order == null)
            {
                return;
            }
            SetFields(order, mAttributes);
            if (mCustomerAttributes.Count > 0)
            {
                SetFields((IRow)order.AddChild("Customer"), mCustomerAttributes);
            }
        }

        private static void SetFields(IRow row, Hashtable attributes)
        {
            foreach (DictionaryEntry attribute in attributes)
            {
                string name = (string)attribute.Key;
                if (row.ContainsField(name))
                {
                    row[name] = attribute.Value is Enum ? Convert.ToInt32(attribute.Value) : attribute.Value;
                }
            }
        }

        private void Raise(ConvertToOrderEventArgs args)
        {
            ConvertToOrderEventHandler handler = OnConvertToOrderEvent;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        #endregion

        #region IConvertToROXObject Members

        /// <summary>
        /// Converts the cart into a ROX order, written into <paramref name="sessionData"/> (and its session) under a
        /// label; <paramref name="order"/> and <paramref name="relatedObj"/> are not used: the cart is the order.
        /// </summary>
        public object ConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            err = ConversionErrorType.Success;
            if (mROXLabel != null)
            {
                return new ROX.Order { Reference = mROXLabel };
            }

            ROX.Order rox = new ROX.Order();
            rox.Currency = Currency;

            List<ROX.OrderedItem> orderedItems = new List<ROX.OrderedItem>();
            foreach (IShoppingCartItem item in mItems)
            {
                if (check != null && check.ConversionCancelled)
                {
                    err = ConversionErrorType.Cancelled;
                    return null;
                }
                IConvertToROXOrderedItem convert = item as IConvertToROXOrderedItem;
                if (convert == null)
                {
                    Log.LogErr("ShoppingCart.ConvertToROXObject failed: the item \"{0}\" does not convert to a ROX ordered item", item.Name);
                    err = ConversionErrorType.Failure;
                    return null;
                }
                ROX.OrderedItem orderedItem = convert.ConvertToROXOrderedItem(rox, this, sessionData, check, out err);
                if (err != ConversionErrorType.Success || orderedItem == null)
                {
                    Log.LogErr("ShoppingCart.ConvertToROXObject failed: the conversion of the item \"{0}\" returned {1}", item.Name, err);
                    if (err == ConversionErrorType.Success)
                    {
                        err = ConversionErrorType.Failure;
                    }
                    return null;
                }
                orderedItems.Add(orderedItem);
            }
            rox.OrderedItem = orderedItems.ToArray();

            List<ROX.Charge> charges = new List<ROX.Charge>();
            foreach (Charge charge in mCharges)
            {
                ROX.Charge roxCharge = (ROX.Charge)charge.ConvertToROXObject(rox, this, sessionData, check, out err);
                if (err != ConversionErrorType.Success || roxCharge == null)
                {
                    Log.LogErr("ShoppingCart.ConvertToROXObject failed: the conversion of the charge \"{0}\" returned {1}", charge.Name, err);
                    if (err == ConversionErrorType.Success)
                    {
                        err = ConversionErrorType.Failure;
                    }
                    return null;
                }
                if (roxCharge.Reference == null)
                {
                    sessionData.Charges.Add(roxCharge);
                }
                charges.Add(roxCharge);
            }
            rox.Charge = charges.ToArray();

            rox.Attributes = ToROXAttributes(mAttributes);
            rox.CustomerAttributes = ToROXAttributes(mCustomerAttributes);

            ROX.LabeledObjectList<ROX.Order> orders = sessionData.ListOf<ROX.Order>();
            rox.Label = mROXLabel = orders.GenerateLabel();
            orders.Add(rox);
            sessionData.Session.Add(rox);
            rox.RetailObject = this;
            return rox;
        }

        /// <summary>Forgets the labels of the last ROX conversion, the cart's and those of its items and charges.</summary>
        public void DumpROXLabels()
        {
            mROXLabel = null;
            foreach (IShoppingCartItem item in mItems)
            {
                IConvertToROXObject convert = item as IConvertToROXObject;
                if (convert != null)
                {
                    convert.DumpROXLabels();
                }
            }
            foreach (Charge charge in mCharges)
            {
                charge.DumpROXLabels();
            }
        }

        private static ROX.AttributeList ToROXAttributes(Hashtable attributes)
        {
            if (attributes.Count == 0)
            {
                return null;
            }
            ROX.AttributeList list = new ROX.AttributeList();
            List<ROX.Attribute> roxAttributes = new List<ROX.Attribute>();
            foreach (string name in ToNames(attributes))
            {
                roxAttributes.Add(ROX.Attribute.MakeAttribute(name, attributes[name]));
            }
            list.Attribute = roxAttributes.ToArray();
            return list;
        }

        #endregion

        #region ILoadFromROXObject<ROX.Order> Members

        /// <summary>
        /// Empties the cart and fills it from the ROX order <paramref name="obj"/> (or the order it refers to): its items
        /// are made by the first ROX loader that knows them, its charges and attributes come back as they were.
        /// </summary>
        public void LoadFromROXObject(ROX.Order obj, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker)
        {
            ROX.Order rox = obj.Resolve(sessionData);

            mItems.Clear();
            mAttributes.Clear();
            mCustomerAttributes.Clear();
            foreach (Charge charge in mCharges.GetArray())
            {
                mCharges.RemoveCharge(charge);
            }
            Currency = rox.Currency;

            List<IROXLoader> loaders = CreateROXLoaders();
            foreach (ROX.OrderedItem orderedItem in rox.OrderedItem ?? new ROX.OrderedItem[0])
            {
                IShoppingCartItem item = null;
                foreach (IROXLoader loader in loaders)
                {
                    bool hadError;
                    item = (IShoppingCartItem)loader.LoadFromROX(rox, orderedItem, sessionData, tracker, out hadError, true);
                    if (item != null)
                    {
                        break;
                    }
                }
                if (item == null)
                {
                    throw new ROXFormatException("ROX.Order", "a loader for one of its ordered items");
                }
                mItems.Add(item);
            }

            foreach (ROX.Charge roxCharge in rox.Charge ?? new ROX.Charge[0])
            {
                ROX.Charge resolved = roxCharge.Resolve(sessionData);
                Charge charge = resolved.RetailObject as Charge;
                if (charge == null)
                {
                    charge = new Charge();
                    charge.LoadFromROXObject(resolved, rox, sessionData, tracker);
                }
                mCharges.AddCharge(charge);
            }

            LoadROXAttributes(rox.Attributes, sessionData, mAttributes);
            LoadROXAttributes(rox.CustomerAttributes, sessionData, mCustomerAttributes);

            rox.RetailObject = this;
            if (tracker != null)
            {
                tracker.ObjectLoaded();
            }
        }

        private static void LoadROXAttributes(ROX.AttributeList list, ROX.SessionData sessionData, Hashtable attributes)
        {
            if (list == null)
            {
                return;
            }
            foreach (ROX.Attribute attribute in list.Resolve(sessionData).Attribute ?? new ROX.Attribute[0])
            {
                ROX.Attribute resolved = attribute.Resolve(sessionData);
                attributes[resolved.Name] = resolved.GetValue();
            }
        }

        /// <summary>The ROX loaders named in the settings (ShoppingCart\ROXLoaders, type names separated by ';').</summary>
        private List<IROXLoader> CreateROXLoaders()
        {
            List<IROXLoader> loaders = new List<IROXLoader>();
            string names = Cfg.GetString("ShoppingCart", "ROXLoaders", DefaultROXLoaders);
            foreach (string name in names.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                Type type = Type.GetType(name.Trim());
                if (type == null)
                {
                    Log.LogWarn("ShoppingCart: the ROX loader \"{0}\" is not in this build", name.Trim());
                    continue;
                }
                loaders.Add((IROXLoader)Activator.CreateInstance(type));
            }
            return loaders;
        }

        #endregion

        private LoggingHelper Log
        {
            get
            {
                if (mLog == null)
                {
                    mLog = new LoggingHelper("ShoppingCart");
                }
                return mLog;
            }
        }
    }
}
