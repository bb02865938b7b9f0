/*
 * Converts one ISI XML order file into a shopping cart and, through that cart, into a
 * business-object order. After Init, GetFileData loads the file once and builds the assets,
 * promotions, products and charge lines that every later call reads. ValidateOrder or Validate
 * count the lines that cannot be fulfilled and save the error log. CreateShoppingCart merges
 * attributes set through SetAttributeValue with those read from the XML and adds the fulfillable
 * products. CreateOrder and PopulateOrder convert the cart between PreConvert and PostConvert.
 * Failed reads and failed validations copy the order file and its log to a size-capped backup
 * folder.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.OrderConverterInterfaces;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.ISIXML;
using Velneto.RetailPlatform.Config;


namespace Velneto.RetailPlatform.ISIOrderConverter
{
    /// <summary>
    /// Reads an ISI XML order file and can create the corresponding shopping cart
    /// (and other stuff in other versions...)
    /// </summary>
    public class ISIOrderConverter : IOrderConverter2, IOrderConverter, IOrderConverter5, IOrderConverter4, IOrderConverter3, IOrderConverter6, IOrderConverter7, IOrderConverter8, IOrderConverter99, IOrderData, IOrderValidator, IISIOrderConverter, IOrderDataEx, IISIErrorInfo
    {
        /// <summary>
        /// Destination lookup starts switched on. GetFileData passes the flag to the
        /// DestinationList it builds, so a change only takes effect if it is made before that call.
        /// </summary>
        public ISIOrderConverter()
        {
            RealDestinationLookup = true;
        }

        /// <summary>
        /// Read once, as the second constructor argument of the DestinationList created in
        /// GetFileData. Changing it after the read has no effect on products that were already
        /// created.
        /// </summary>
        public bool RealDestinationLookup { get; set; }

        /// <summary>
        /// Picks the destination (and service level) of each product of the order instead of the destination lookup;
        /// set before GetFileData.
        /// </summary>
        public Velneto.RetailPlatform.ProductSupport.ISelectDestinationAndServiceLevel DestinationServiceLevelSelector { get; set; }

        /// <summary>
        /// Reads the order as GetFileData(pathname) does, its assets the sources of the map instead of the files of the
        /// order folder's asset map.
        /// </summary>
        public long GetFileData(String pathname, AssetSourceMap assetSourceMap)
        {
            // The map is only kept here. GetFileData copies it into mAssetMap after the
            // required-data check. BuildAssetList and BuildOrderLineLists open their own AssetMap
            // on the order folder only while mAssetMap is still null. The field is not cleared
            // afterwards, so a later plain GetFileData on the same instance reuses this map.
            mGivenAssetMap = assetSourceMap;
            return GetFileData(pathname);
        }

        /// <summary>The products (order lines) of the order file read by GetFileData.</summary>
        public int NumberOfProductsInOrderFile
        {
            // Counts every entry in mProducts, including the DummyProduct placeholders for lines
            // with no product code. Lines with an empty OrderLineID are not in the list, and
            // neither are promotion or charge lines, which go to mChargeOrderLines.
            get { return mProducts.Count; }
        }

        /// <summary>The products of the order file that the shopping cart will hold: known, whole, with a destination.</summary>
        public int NumberOfFulfillableProducts
        {
            get
            {
                // Uses the same test as the product loop in CreateShoppingCart, so this is the
                // number of products that loop hands to the cart. Whether the cart keeps each one
                // is decided inside Product.AddToShoppingCart.
                int count = 0;
                foreach (IISIProduct product in mProducts)
                {
                    if (product.OK && product.HasDestination)
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        #region IISIErrorInfo
        public ISIValidationErrors.Error[] GetValidationErrors()
        {
            // Before Init (or before Validate, which can also create the helper) there is no
            // helper, so callers get an empty array instead of null.
            return mISIErrorHelper == null ? new ISIValidationErrors.Error[0] : mISIErrorHelper.Errors;
        }

        public ISIValidationErrors.Error[] GetValidationErrors(ISIValidationErrors.ErrorType types)
        {
            // Keeps an error when its type shares at least one flag bit with the mask. For
            // example, a mask combining two error types returns errors of either type. A mask of 0
            // always yields an empty array.
            List<ISIValidationErrors.Error> errors = new List<ISIValidationErrors.Error>();
            foreach (ISIValidationErrors.Error error in GetValidationErrors())
            {
                if ((error.Type & types) != 0)
                {
                    errors.Add(error);
                }
            }
            return errors.ToArray();
        }
        #endregion

        #region IOrderConverter Implementation

        // NOTE: ISIOrderConverter is really only here to support the features of Policy for SOPs
        #region IOrderConverter.AddToOrder - Policy SOPs
        public bool AddToOrder(IBusinessObj orderObject)
        {
            Log.LogErr("ISIOrderConverter.AddToOrder is not yet implemented!");
            throw new System.NotImplementedException();
        }
        #endregion


        #region IOrderConverter.AddToShoppingCart
        public bool AddToShoppingCart(IShoppingCart existingShoppingCart)
        {
            Log.LogErr("ISIOrderConverter.AddToShoppingCart is not yet implemented!");
            throw new System.NotImplementedException();
        }
        #endregion


        #region IOrderConverter.CreateOrder

        /// <summary>
        /// Shared by CreateOrder and PopulateOrder. It builds a new cart from the order already
        /// read, moves scratch spec files into the order's asset folder, and converts the cart
        /// synchronously into the given business object. It returns the order id (at least 1) on
        /// success and -1 on any failure; it never deletes the order itself, because the callers do
        /// that.
        /// </summary>
        private int PopulateBusinessObjectOrder(IBusinessObj order)
        {
            // populate order from already read order file

            int orderId = -1;

            // CreateShoppingCart returns null when GetFileData has not succeeded, when the
            // vendor-modifier lookup fails, or when no product ends up in the cart.
            IShoppingCart shoppingCart = CreateShoppingCart();

            if (shoppingCart == null)
            {
                Log.LogErr("ISIOrderConverter.CreateOrder failed to create a ShoppingCart (order file = \"{0}\")", mOrderFileName);
                return -1;
            }

            try
            {
                // PreConvert needs the order id because the asset storage folder it copies spec
                // files into is derived from that id.
                if (!PreConvert((int)order.Id, shoppingCart))
                {
                    Log.LogErr("ISIOrderConverter.CreateOrder failed while tweaking cart prior to converting to business object order (order file = \"{0}\")", mOrderFileName);
                    return -1;
                }

                // The cast holds because CreateShoppingCart only ever returns the concrete
                // ShoppingCart it builds. Any id below 1 is treated as a failed conversion.
                orderId = ((Velneto.RetailPlatform.ShoppingCart.ShoppingCart)shoppingCart).ConvertToOrderSynchronously(order);
                if (orderId < 1)
                {
                    Log.LogErr("ShoppingCart.ConvertToOrderSynchronously failed (order file = \"{0}\")", mOrderFileName);
                    return -1;
                }
            }
            finally
            {
                if (order != null)
                {
                    // Runs even after PreConvert or the conversion fails, so spec-file attributes
                    // that already point into the asset folder are pointed back at imaging scratch
                    // and the cart stays usable.
                    PostConvert((int)order.Id, shoppingCart);
                }
            }

            
            return orderId;
        }

        /// <summary>
        /// Creates an empty "order" business object and fills it from the read file. Whatever goes
        /// wrong, including exceptions, the partly built order is removed again, so callers only
        /// ever get an id of at least 1 or -1.
        /// </summary>
        public int CreateOrder()
        {
            int orderId = -1;

            IBusinessObj order = null;

            try
            {
                // create a empty BO order object
                order = mBOFactory.CreateBO("order");
                if (order == null)
                {
                    Log.LogErr("ISIOrderConverter.CreateOrder failed to create a empty business object order (order file = \"{0}\")", mOrderFileName);
                    return -1;
                }

                orderId = PopulateBusinessObjectOrder(order);
            }
            catch (Exception e)
            {
                Log.LogErr("Exception caught in ISIOrderConverter.CreateOrder: {0}", e.ToString());
                orderId = -1;
            }
            finally
            {
                // orderId is still -1 when CreateBO or PopulateBusinessObjectOrder throws, so this
                // also covers the exception path. When CreateBO returned null there is nothing to
                // delete.
                if (orderId < 1 && order != null)
                {
                    DeleteOrder(order);
                }
            }

            return orderId;
        }
        #endregion


        #region IOrderConverter.CreateShoppingCart
        public IShoppingCart CreateShoppingCart()
        {
            // mOrder is only non-null after a successful GetFileData or after
            // SetOrderForUnitTesting; GetFileData resets it to null when it fails.
            if (mOrder == null)
            {
                Log.LogErr("You cannot call CreateShoppingCart before a successful call to GetFileData (and don't forget to call ValidateOrder too)");
                return null;
            }

            // Get all the Charges associated with the order
            List<Charge> charges = null; 


            // Get all the attributes for the order 
            Dictionary<string, object> orderAttrs = null;

            // Get all the attributes for the customer 
            Dictionary<string, object> customerAttrs = null;

            // Get all the attributes for the payment 
            Dictionary<string, object> paymentAttrs = null;

            // Get all the pricing attributes 
            Dictionary<string, object> pricingAttrs = null;

            // Copy modifiers 
            Dictionary<string, object> productAttrs = null;
            // Splits the attributes stored by SetAttributeValue by key prefix and strips the
            // prefix. For example, "order.Foo" becomes order attribute "Foo", "customer.city"
            // becomes customer attribute "city", and "allProducts.Bar" becomes product attribute
            // "Bar". Keys with any other prefix, such as "product.modifier.", are not copied here.
            // IndexOf == 0 is a starts-with test.
            if (mAttributes != null)
            {
                foreach (String key in mAttributes.Keys)
                {
                    if (key.IndexOf(orderAttributePrefix) == 0)
                    {
                        if (orderAttrs == null)
                        {
                            orderAttrs = new Dictionary<string, object>();
                        }

                        orderAttrs[key.Substring(orderAttributePrefix.Length)] = mAttributes[key];
                    }
                    else if (key.IndexOf(customerAttributePrefix) == 0)
                    {
                        if (customerAttrs == null)
                        {
                            customerAttrs = new Dictionary<string, object>();
                        }
                        customerAttrs[key.Substring(customerAttributePrefix.Length)] = mAttributes[key];
                    }
                    else if (key.IndexOf(productAttributePrefix) == 0)
                    {
                        if (productAttrs == null)
                        {
                            productAttrs = new Dictionary<string, object>();
                        }
                        String modList = key.Substring(productAttributePrefix.Length);
                        // The comparison ignores case, so "allProducts.ServiceLevel" in any
                        // spelling is kept in mAttributes but never passed to products.
                        if (String.Compare(modList, "ServiceLevel", true) != 0)
                        {
                            productAttrs[modList] = mAttributes[key];
                        }
                    }
                }
            }

            // Get all the order attributes specified in the Order XML file, if any.
            // These may override values read from GenericOrderConverter.config
            // (i.e., values may be overwritten with the same key)
            GetOrderAttributesFromISIXML(ref orderAttrs);

            // Get all the customer attributes specified in the Order XML file, if any.
            // These may override values read from GenericOrderConverter.config or SoftCart.sp.cfg
            // (i.e., values may be overwritten with the same key)
            GetCustomerAttributesFromISIXML(ref customerAttrs);

            // Get all the payment attributes specified in the Order XML file, if any.
            // These may override values read from GenericOrderConverter.config
            // (i.e., values may be overwritten with the same key)
            GetPaymentAttributesFromISIXML(ref paymentAttrs);

            // Get all the order pricing attributes specified in the Order XML file, if any.
            // These may override values read from GenericOrderConverter.config
            // (i.e., values may be overwritten with the same key)
            GetOrderPricingAttributesFromISIXML(ref pricingAttrs);

            // Get all the order charges specified in the Order XML file, if any.
            GetOrderChargesFromISIXML(ref charges);

            // Get all the delivery addresses specified in the Order XML file, if any.
            List<IRpAddress> deliveryAddresses = GetDeliveryAddressesFromISIXML();

            // populate Order ISI Comment
            string invoiceComments = GetOrderInvoiceCommentsAttributeFromISIXML();
            // Tax descriptions are appended after the XML invoice comments. For example, an
            // invoice comment "Gift" and a checkout-calculated tax described as "VAT" give
            // "Gift;VAT". Of the dictionaries above, only customerAttrs can still be null at this
            // point, because the other helpers always create theirs.
            AddCalculatedAtCheckoutTaxToInvoiceComments(ref invoiceComments);

            // language
            String language = GetLanguage();

            // now build our shopping cart
            Velneto.RetailPlatform.ShoppingCart.ShoppingCart shoppingCart = new Velneto.RetailPlatform.ShoppingCart.ShoppingCart();

            // We get the ApplicationName from the
            // instance; this is very kosher to this class.
            // It naturally contains a valid value after
            // a call to Init has been made.
            String appName = ApplicationName;

            // Get OriginatingClient name from the config file
            String OriginatingClient = null;

            // If the config found OriginatingClient, get the
            // associated string
            if (Cfg.ValueExists(FILE_CONFIG, "OriginatingClient"))
                OriginatingClient = Cfg.GetString(FILE_CONFIG, "OriginatingClient");

            // if the config string is not valide, then
            // disregard it
            if ((OriginatingClient != null) && (OriginatingClient.Length > 0))
            {
                // A non-empty configured OriginatingClient wins over the ApplicationName from the
                // XML. An empty configured value is treated as if it were absent.
                shoppingCart.SetAttribute("originatingclient", OriginatingClient);
            }
            // else if the application name is not null
            // set it
            else if ((appName != null) && (appName.Length > 0))
            {
                shoppingCart.SetAttribute("originatingclient", appName);
            }

            // The application name is also stored as an order attribute whenever it is not null.
            // Unlike the check above, this one has no length test.
            if (appName != null)
                shoppingCart.SetOrderAttribute("Net2RetailAppId", appName, null);


            // Copy over all the general order attributes we've read
            String strConsumerID = ConsumerID;
            // The consumer id goes both onto the cart and onto its customer. customerAttrs may
            // also carry a "customerId" entry from the XML, and that entry is written in the
            // customer loop below.
            if ((strConsumerID != null) && (strConsumerID.Length > 0))
            {
                shoppingCart.SetAttribute("customerid", strConsumerID);
                shoppingCart.SetCustomerAttribute("customerid", strConsumerID);
            }
            // Order attributes are written after originatingclient and customerid, so a same-named
            // key from config or from the XML is set later than those values.
            if (orderAttrs != null)
            {
                foreach (String key in orderAttrs.Keys)
                {
                    shoppingCart.SetAttribute(key, orderAttrs[key]);
                }
            }

            // Copy over all the customer attributes we've read
            if (customerAttrs != null)
            {
                foreach (String key in customerAttrs.Keys)
                {
                    shoppingCart.SetCustomerAttribute(key, customerAttrs[key]);
                }
            }

            // Add the language code: this overrides any language set
            // from the customer specific information above.
            shoppingCart.SetCustomerAttribute("languageName", language);

            // Copy over any deliver addresses
            if ((deliveryAddresses != null) && (deliveryAddresses.Count > 0))
            {
                // Each delivery address comes from GetDeliveryAddressesFromISIXML and has already
                // been marked as address type 2.
                foreach (IRpAddress addr in deliveryAddresses)
                {
                    shoppingCart.AddCustomerAddress(addr);
                }
            }

            // Copy over all the payment attributes we've read
            if (paymentAttrs != null)
            {
                // Always holds "PaymentMethod", because GetPaymentAttributesFromISIXML writes it
                // even when it resolves to an empty string.
                foreach (String key in paymentAttrs.Keys)
                {
                    shoppingCart.SetAttribute(key, paymentAttrs[key]);
                }
            }

            // Copy over all the pricing attributes we've read
            if (pricingAttrs != null)
            {
                // Always holds orderCurrency, total and subtotal. Unpriced orders carry null, -1
                // and -1 here instead of XML values.
                foreach (String key in pricingAttrs.Keys)
                {
                    shoppingCart.SetAttribute(key, pricingAttrs[key]);
                }
            }

            // Copy over any charges which need to be applied to the entire order
            if (charges != null)
            {
                foreach (Charge charge in charges)
                {
                    // Taxes that are not calculated at checkout come first, then the order-level
                    // charge lines. Their ChargeDestinationTag values number them in that same
                    // order.
                    shoppingCart.Charges.AddCharge(charge);
                }
            }

            // Populate Invoice Comments
            if (invoiceComments != null && invoiceComments.Length > 0)
            {
                // The combined string from the invoice-comment messages and the
                // checkout-calculated tax descriptions is set only when it is non-empty.
                shoppingCart.SetAttribute("invoicecomments", invoiceComments);
            }

            /// When we populate products - the default handling is to assume the modifier that corresponds to vendor ID
            //   is the originator (even if you don't specify it via customParams) and look-up the product info via
            //   IncomingProductMap in that context.   If for any reason you want to instead use a different originator
            //   then you can set the "modifier" item in customParams (the name of item is always "modifier" by the way)
            //   to whatever custom originator string you want.
            // IMPORTANT: On the other hand, if you really don't have VendorId as an explicit line item modifier
            //   in the ISIXML file, and ISIOrderConverter should only look for it via the known fixed location in
            //   the ISIXML file -->  you need to set the following in your sp.cfg file:
            //   PropertySets\\GenericOrderConverter  ExplicitProductModifiers  false  bool
            if (mVendorIDIsModifier && !mCustomModifiers.ContainsKey(VENDOR_ID_MODIFIER))
            {
                // Runs only when the vendor id is used as a modifier and no "VendorIdModifier" has
                // been supplied yet, either through SetCustomData or through a
                // "product.modifier.VendorIdModifier" attribute. mNameMap is non-null here after a
                // successful GetFileData, because BuildOrderLineLists creates it before the first
                // product and fails when no product was created.
                string vendorId = VendorID;
                if (vendorId == null || vendorId.Length == 0)
                {
                    Log.LogWarn("ISIOrderConverter.CreateShoppingCart - Cannot use null or empty vendor ID  as originator for looking-up product modifier (\"modifier\") in incoming product map (order file = \"{0}\")", mOrderFileName);
                }
                else
                {
                    bool lookupError;
                    // The vendor id serves as the originator for a "modifier" lookup in the
                    // incoming product map. An empty result without an error leaves the custom
                    // modifier unset and the cart continues. A lookup error abandons the whole
                    // cart.
                    string vendorIdBasedModifier = mNameMap.Lookup("modifier", vendorId, out lookupError);
                    if (vendorIdBasedModifier != null && vendorIdBasedModifier.Length > 0)
                    {
                        // Stored in mCustomModifiers, which every product receives in
                        // AddToShoppingCart below, and which GetCustomData can read afterwards.
                        mCustomModifiers[VENDOR_ID_MODIFIER] = vendorIdBasedModifier;
                    }
                    else if (lookupError)
                    {
                        Log.LogErr("ISIOrderConverter.CreateShoppingCart - Error looking up \"modifier\" in incoming product map for originator = \"{0}\" (vendor id) (order file = \"{1}\")", vendorId, mOrderFileName);
                        return null;
                    }
                }
            }

            // set up input media for those products that require it when being
            // added to a shopping cart
            InputMedia inputMedia = new InputMedia();
            // Reads back the NetPartnerID attribute that was copied into the cart with the order
            // attributes above. This only works because those attributes were set before this
            // point.
            object picturemeFPA = shoppingCart.GetAttribute("NetPartnerID");
            if (picturemeFPA != null)
            {
                // MediaType comes from the ISIOrderConverter config section and stays null when
                // that value is not configured.
                inputMedia.MediaFormat = picturemeFPA.ToString();
            }

            // see config for more info about MediaType
            inputMedia.MediaType = Cfg.GetString(FILE_CONFIG, "InputMediaMediaType", null);

            // Each product passes through the same filter as NumberOfFulfillableProducts. All
            // products share one InputMedia instance, product attributes and custom modifiers.
            try
            {
                // iterate over every product read in from the ISI XML file
                foreach (Product product in mProducts)
                {
                    if (product.OK && product.HasDestination)
                    {
                        // Products that are not OK, or that have no destination, are silently
                        // skipped here; ValidateOrder is where they are counted as errors.
                        product.AddToShoppingCart(shoppingCart, productAttrs, mCustomModifiers, inputMedia);
                    }
                }

                // An empty cart returns null, but the finally block still releases the asset
                // source objects first.
                if (shoppingCart.NumberOfProducts == 0)
                {
                    Log.LogErr("No products were successfully added to the ShoppingCart for ISI XML file \"{0}\" (did you remember to call ValidateOrder?)", mOrderFileName);
                    return null;
                }

            }
            finally
            {
                // We guarantee that Dispose is called on all image objects we've read in
                foreach (Asset asset in mAssets.Values)
                {
                    // This runs on success, on the empty-cart return and on exceptions, so the
                    // image objects read during GetFileData are released after any attempt to
                    // build a cart.
                    asset.DumpSourceObj();
                }
            }

            // let's now go through the list of source assets
            // to pull out the counts from it
            if (mAssets != null)
            {
                // Counts are set on the shared InputMedia only after the products were added. For
                // example, five assets of which three are images give TotalInputs 5 and
                // TotalImages 3.
                int numImages = 0;

                // iterate over the source assets
                foreach (Asset asset in mAssets.Values)
                {
                    // check to see whether it is an image
                    if (asset.IsImage)
                        numImages++;
                }

                inputMedia.TotalInputs = mAssets.Count;
                inputMedia.TotalImages = numImages;
            }

            // return it
            return shoppingCart;
        }
        #endregion


        #region IOrderConverter.GetCustomDataFromDestination
        public String GetCustomData(String stringKey)
        {
            // Returns values stored by SetCustomData, by "product.modifier." attributes, or by the
            // vendor-modifier lookup in CreateShoppingCart, and null for an unknown key.
            if (mCustomModifiers.ContainsKey(stringKey))
                return mCustomModifiers[stringKey];
            else
                return null;
        }
        #endregion

        #region IOrderConverter.GetFileData

        // IMPORTANT: Here we are updgrading the return type from long (what it was in the original 
        //   X-link version)  to a IOrderConverter interface -defined RETURN_CODES value, by using 
        //   a "long" to represent an error code constant exported by that enum
        public long GetFileData(String pathname)
        {
            // Preconditions come before the try block, so failing them returns -1 without the
            // cleanup in finally. In particular, a second call does not wipe out the first
            // successful read. Other results: -4997 for a null path, a missing file or an
            // unloadable file; -10012 for missing required data; -1297 for a bad asset list; -1
            // for promotion, order-line or exception failures; 0 for success.
            if (mBOFactory == null)
            {
                Log.LogErr("You must call Init (successfully) before calling GetFileData");
                return -1;
            }

            // Unit tests may call again, because SetOrderForUnitTesting sets mOrder before the
            // first call.
            if (mOrder != null && !mUnitTesting)
            {
                Log.LogErr("You cannot call GetFileData again, after a successful call");
                return -1;
            }

            bool fileWasSuccessfullyRead = false; 

            try
            {
                if (pathname == null)
                {
                    Log.LogErr("Null pathname passed to GetFileData");
                    return -4997;
                }

                // The path must exist even in unit testing, because later steps derive the order
                // folder and error log path from it.
                if (!File.Exists(pathname))
                {
                    Log.LogErr("File \"{0}\" passed to GetFileData does not exist", pathname);
                    return -4997;
                }


                // With an order preset for unit testing, the file is not parsed; the preset order
                // is used instead.
                if (!mUnitTesting || mOrder == null)
                {
                    mOrder = LoadOrderFromFile(pathname);
                }

                // LoadOrderFromFile logs and returns null on parse errors, which ends up here.
                if (mOrder == null)
                {
                    return -4997;
                }

                // The file name is set before the required-data check and the list building,
                // because their log messages, error entries and the order-folder lookup use it.
                // For example, "C:\in\A.isi" gives the error log "C:\in\A.log".
                mOrderFileName = pathname;
                mISIErrorFileName = ErrorLogPath(pathname);


                // check to see if all required data is present
                if (!OrderHasRequiredData())
                {
                    // When this check fails, the finally block saves the errors it recorded and
                    // backs the file up.
                    return -10012;
                }

                // Each read starts from the map passed to the two-argument overload, or from null,
                // so BuildAssetList opens a fresh map on the order folder when none was given.
                mAssetMap = mGivenAssetMap;

                // Read the list of assets
                if (!BuildAssetList())
                {
                    // A missing asset only records an error and does not stop the read. Only an
                    // empty or duplicate AssetID, or an asset folder that cannot be opened, lead
                    // here.
                    return -1297;
                }

                // Read the list of "global" promotions
                if (!BuildPromotionList())
                {
                    // Any empty or duplicate promotion RefID makes the whole read fail.
                    return -1;
                }

                // The DestinationList has to exist before BuildOrderLineLists, because each
                // product's Init receives it. Its media list comes from the MEDIA_TYPE properties
                // that were set beforehand.
                string mediaList = GetMediaList();
                mDestinationList = new DestinationList(mediaList, RealDestinationLookup, Log);
                mDestinationList.DestinationServiceLevelSelector = DestinationServiceLevelSelector;


                // Read through all the orderlines
                if (!BuildOrderLineLists())
                {
                    // Reached when there are no OrderLine elements or when none of them produced
                    // an OK product. A file with only charge or promotion lines also fails.
                    Log.LogErr("No products or charges were successfully initialized from the OrderLine elements in GetFileData(\"{0}\")", mOrderFileName);
                    return -1;
                }

                // This flag is what keeps the finally block from undoing the read.
                fileWasSuccessfullyRead = true;
                return 0;
            }
            catch (Exception e)
            {
                Log.LogErr("Exception caught in GetFileData (pathname = \"{0}\"): {1}", pathname, e.ToString());
            }
            finally
            {
                // On every failure inside the try, including the early returns and exceptions, all
                // read state is dropped so CreateShoppingCart and the IOrderData members refuse to
                // work. The errors recorded so far are saved next to the order file, and the file
                // is backed up.
                if (!fileWasSuccessfullyRead)
                {
                    // cleanup memory garbage which may have been left in GetFileData behind, such
                    // as any assets that had been added to the list and maybe a product or two, too
                    mOrder = null;
                    mOrderFileName = null;
                    mAssets.Clear();
                    mProducts.Clear();
                    mChargeOrderLines.Clear();
                    mAllPromotions.Clear();

                    // The log path is only known once the file has loaded; earlier failures have
                    // no log to save.
                    if (mISIErrorFileName != null)
                    {
                        mISIErrorHelper.Save(mISIErrorFileName);
                    }

                    // With a null pathname, BackupOrderFile only logs a warning and returns false.
                    BackupOrderFile(pathname);
                }
            }

            // Only reached when the try block threw, since every other path returns inside it.
            return -1;
        }
        #endregion

        #region IOrderConverter.Init
        /// <summary>
        /// mBOFactory doubles as the marker of a successful Init: GetFileData refuses to run while
        /// it is null, and repeated Init calls return true once it exists. Each helper is created
        /// in its own try, and a failure logs the helper's name and returns false.
        /// </summary>
        public bool Init()
        {
            // IMPORTANT: This function could get called more than once, so only the first
            // successful call creates the helper objects
            if (mBOFactory != null)
                return true;

            try
            {
                // The issuer is later passed to every product's Init, so all products of one order
                // share it.
                mMPGNIssuer = new MultiPageGroupNumberIssuer();
            }
            catch (Exception e)
            {
                Log.LogErr("ISIOrderConverter.Init failed to create a MultiPageGroupNumberIssuer: {0}", e.ToString());
                return false;
            }

            try
            {
                mProductUsageList = new ProductUsageList(Log);
            }
            catch (Exception e)
            {
                Log.LogErr("ISIOrderConverter.Init failed to create ProductUsageList: {0}", e.ToString());
                return false;
            }

            try
            {
                // Created third; GetFileData checks this field to decide whether Init has
                // succeeded.
                mBOFactory = new BOFactory();
            }
            catch (Exception e)
            {
                Log.LogErr("ISIOrderConverter.Init failed to create BOFactory: {0}", e.ToString());
                return false;
            }

            try
            {
                // The error helper collects validation errors during GetFileData and
                // ValidateOrder, and is saved to the .log file next to the order.
                mISIErrorHelper = new ISIErrorHelper();
            }
            catch (Exception e)
            {
                Log.LogErr("ISIOrderConverter.Init failed to create ISIErrorHelper: {0}", e.ToString());
                return false;
            }

            // At this point every helper GetFileData and CreateProduct pass on has been created.
            return true;
        }
        #endregion

        #region IOrderConverter.SetCustomDataForMatchingToDestinations
        public void SetCustomData(String stringKey, String stringValue)
        {
            // Overwrites any earlier value for the same key. CreateShoppingCart passes
            // mCustomModifiers to every product.
            mCustomModifiers[stringKey] = stringValue;
        }
        #endregion

        #region IOrderConverter.ValidateOrder
        public long ValidateOrder()
        {
            // Go thru all the products and check for those which referenced a product code we didn't know of
            // or that did not have a destination.
            List<String> productCodesWithoutDestinations = null; // we use the heap only if we have to
            bool foundNullProductCode = false;
            // Collects the distinct codes of products that are not OK or have no destination. For
            // example, lines A (unknown), A (no destination), B (fine), and two lines with null
            // codes give the codes A plus one null bucket: 2 errors.
            foreach (Product product in mProducts)
            {
                if (!product.OK || !product.HasDestination)
                {
                    String productCode = product.ProductCode;
                    // DummyProduct placeholders created without a code land in this single bucket.
                    // Only the no-factory case in CreateProduct keeps its code.
                    if (productCode == null)
                    {
                        foundNullProductCode = true;
                    }
                    else
                    {
                        if (productCodesWithoutDestinations == null)
                        {
                            productCodesWithoutDestinations = new List<string>();
                        }

                        if (!productCodesWithoutDestinations.Contains(productCode))
                        {
                            productCodesWithoutDestinations.Add(productCode);
                        }
                    }
                }
            }

            // count of products with null product code + count of unique non-null
            // product codes = total number of errors
            int totalErrors = (foundNullProductCode ? 1 : 0);
            // Adds one error per distinct non-null product code to the single count for null
            // codes.
            if (productCodesWithoutDestinations != null)
            {
                totalErrors += productCodesWithoutDestinations.Count;
            }

            if (mISIErrorFileName != null)
            {
                // The log is saved whether or not there are errors, so it also keeps errors
                // recorded during GetFileData.
                mISIErrorHelper.Save(mISIErrorFileName);
            }

            if (totalErrors != 0) // success = zero!
            {
                // Only failed validations are backed up, and the log saved just above goes with
                // the file.
                BackupOrderFile(mOrderFileName);
            }

            return totalErrors;
        }
        #endregion

        #region IOrderConverter.GetPropertyValue
        public bool GetPropertyValue(PROPERTY_KEYS propertyKey, out object propertyValue)
        {
            propertyValue = null;

            try
            {
                // Key 0 is computed on every call rather than stored: the number of products that
                // are OK but have no destination. For example, three such products give 3,
                // whatever was set for key 0.
                if (propertyKey == 0)
                {
                    propertyValue = GetCountOfProductsWithoutDestinations();
                    return true;
                }

                // Unknown keys return false with a null value, so callers such as GetMediaList see
                // null.
                if (!mProperties.ContainsKey(propertyKey))
                {
                    return false;
                }

                propertyValue = mProperties[propertyKey];
                return true;
            }
            catch (Exception e)
            {
                Log.LogErr("Exception in ISIOrderConverter.GetPropertyValue (key = \"{0}\"): {1}", propertyKey, e.ToString());
            }
            return false;
        }
        #endregion

        #region IOrderConverter.SetPropertyValue
        public bool SetPropertyValue(PROPERTY_KEYS propertyKey, object propertyValue)
        {
            // Once an order is loaded, only key 0 may change. The other properties (media types,
            // strict mapping, client originator) are consumed while GetFileData runs.
            if (mOrder != null && propertyKey != 0)
            {
                Log.LogErr("Property {0} can only bet set (via SetPropertyValue) BEFORE the call to GetFileData", propertyKey);
                return false;
            }

            // Overwrites any earlier value; a null value is stored as well.
            mProperties[propertyKey] = propertyValue;
            return true;
        }
        #endregion

        #region IOrderConverter.GetAttributeValue
        public bool GetAttributeValue(string attributeKey, out object attributeValue)
        {
            attributeValue = null;
            try
            {
                // A null key makes the Dictionary lookup throw ArgumentNullException, which is
                // caught below, logged as "null-string" and reported as false.
                if (!mAttributes.ContainsKey(attributeKey))
                {
                    return false;
                }

                attributeValue = mAttributes[attributeKey];
                return true;
            }
            catch (Exception e)
            {
                Log.LogErr("Exception in ISIOrderConverter.GetAttributeValue (key = \"{0}\"): {1}", (attributeKey==null ? "null-string" : attributeKey), e.ToString());
            }  
            return false;
        }
        #endregion

        #region IOrderConverter.GetOnRampEnhanceMode
        public string GetOnRampEnhanceMode()
        {
            return mOnRampEnhanceMode;
        }
        #endregion

        #region IOrderConverter.SetAttributeValue
        public bool SetAttributeValue(string attributeKey, object attributeValue)
        {
            if (attributeKey == null || attributeKey.Length == 0)
            {
                Log.LogErr("Null or empty key passed to ISIOrderConverter.SetAttributeValue");
                return false;
            }

            // The value is stored under the full key with its prefix; CreateShoppingCart later
            // splits the "order.", "customer." and "allProducts." keys out of mAttributes.
            mAttributes[attributeKey] = attributeValue;

            // Every "..." or "allProducts..." prefix is handled later in CreateShoppingCart
            if (attributeKey.IndexOf(productModifierPrefix) == 0)
            {
                // For example, "product.modifier.Paper" = "Glossy" becomes custom modifier "Paper"
                // = "Glossy". The value is cast to string, so any other type throws
                // InvalidCastException after it has already been stored in mAttributes.
                SetCustomData(attributeKey.Substring(productModifierPrefix.Length), (string)attributeValue);
            }

            return true;
        }
        #endregion

        #region IOrderConverter.SetOnRampEnhanceMode
        public void SetOnRampEnhanceMode(String enhanceMode)
        {
        }
        #endregion

        #region IOrderConverter.CreateOrderAndNotifyPCM
        public int CreateOrderAndNotifyPCM()
        {
            // This version of GenericOrderConverter cannot talk to the LRM
            throw new System.NotImplementedException("ISIOrderConverter does not implement CreateOrderAndNotifyPCM (if you are using GenericOrderConverter make sure it is configured to talk to LabMgr directly)");
        }
        #endregion

        #region IOrderConverter.IsVendorIdModifier
        /// <summary>
        /// Defaults to true. When false, CreateShoppingCart skips the vendor-id lookup of the
        /// "modifier" entry in the incoming product map.
        /// </summary>
        public bool IsVendorIdModifier
        {
            get
            {
                return mVendorIDIsModifier;
            }
            set
            {
                mVendorIDIsModifier = value;
            }
        }
        #endregion

        #region IOrderConverter.OrderFilePath
        /// <summary>
        /// Null until GetFileData has found the file and loaded the order, and reset to null when
        /// that read fails.
        /// </summary>
        public String OrderFilePath
        {
            get
            {
                return mOrderFileName;
            }
        }
        #endregion

        #region IOrderConverter.PopulateOrder
        /// <summary>
        /// Fills an existing business-object order identified by orderId instead of creating one.
        /// On failure that existing order is deleted through DeleteOrder.
        /// </summary>
        public bool PopulateOrder(int orderId)
        {
            int populatedOrderId = -1;
            IShoppingCart shoppingCart = null;
            IBusinessObj order = null;

            try
            {
                // get the already existing BO order object
                order = mBOFactory.GetBO("order", orderId);
                // GetBO returns null for an id it cannot load; this returns false without deleting
                // anything.
                if (order == null)
                {
                    Log.LogErr("ISIOrderConverter.CreateOrder failed to create a empty business object order (order file = \"{0}\")", mOrderFileName);
                    return false;
                }

                populatedOrderId = PopulateBusinessObjectOrder(order);
            }
            catch (Exception e)
            {
                Log.LogErr("Exception caught in ISIOrderConverter.CreateOrder: {0}", e.ToString());
                populatedOrderId = -1;
            }
            finally
            {
                if (order != null)
                {
                    PostConvert((int)order.Id, shoppingCart);
                }

                // populatedOrderId stays -1 when GetBO or population throws, so exceptions also
                // lead to deletion.
                if (populatedOrderId < 1 && order != null)
                {
                    DeleteOrder(order);
                }
            }

            // PopulateBusinessObjectOrder only returns -1 or an id of at least 1, so this is true
            // exactly when population succeeded.
            return populatedOrderId != -1;
        }

        /// <summary>
        /// Tells callers that PopulateOrder is available as an alternative to CreateOrder.
        /// </summary>
        public bool SupportsPopulateWithOrderId()
        {
            return true;
        }
        #endregion

        #region IOrderConverter.PreConvert
        // Copies spec files living in imaging scratch to the asset folder of the order
        public bool PreConvert(int orderID, IShoppingCart cart)
        {
            try
            {
                // A trailing separator is added so that the prefix test only matches files inside
                // the folder. For example, "D:\scratch" becomes "D:\scratch\", and
                // "D:\scratch2\x.xml" does not match.
                String scratchFolder = PathAccessorDude.Qualify("{imaging-scratch}", true);
                if (scratchFolder == null || scratchFolder.Length == 0)
                {
                    Log.LogErr("ISIOrderConverter.PreConvert could not determine the path to imaging-scratch");
                    return false;
                }

                if (scratchFolder[scratchFolder.Length - 1] != Path.DirectorySeparatorChar)
                {
                    scratchFolder += Path.DirectorySeparatorChar;
                }

                // find all products whose spec file is in imaging scratch
                List<IProductInfo5> productsToMove = null;
                // The first pass only collects matches, so the asset folder is looked up, and
                // possibly created, only when at least one spec file needs copying.
                for (int index = 0; index < cart.NumberOfProducts; index++)
                {
                    IProductInfo5 productInfo = cart[index] as IProductInfo5;
                    if (productInfo != null)
                    {
                        // Items must implement both IProductInfo5 and IShoppingCartItem; the
                        // "SpecFileName" attribute is expected to be a string.
                        object specFileAttribute = ((IShoppingCartItem)productInfo).GetAttribute("SpecFileName");
                        if (specFileAttribute != null)
                        {
                            String specFileName = (String)specFileAttribute;
                            if (specFileName.IndexOf(scratchFolder) == 0)
                            {
                                if (productsToMove == null)
                                {
                                    productsToMove = new List<IProductInfo5>();
                                }
                                productsToMove.Add(productInfo);
                            }
                        }
                    }
                }

                if (productsToMove == null)
                {
                    return true;
                }

                // The folder is keyed by the business-object order id, which is why CreateOrder
                // and PopulateOrder pass that id in.
                String assetFolder = Source.GetAssetStorageFolder((long)orderID);
                if (assetFolder == null || assetFolder.Length == 0)
                {
                    Log.LogWarn("ISIOrderConverter.PreConvert could not determine customer asset folder path for order with ID = {0}", orderID);
                    return false;
                }

                // Creating the folder here lets File.Copy below succeed for the first order that
                // needs it.
                if (!Directory.Exists(assetFolder))
                {
                    Directory.CreateDirectory(assetFolder);
                }

                if (assetFolder[assetFolder.Length - 1] != Path.DirectorySeparatorChar)
                {
                    assetFolder += Path.DirectorySeparatorChar;
                }

                foreach (IProductInfo5 productInfo in productsToMove)
                {
                    String specFileName = (String)((IShoppingCartItem)productInfo).GetAttribute("SpecFileName");
                    String newSpecFileName = assetFolder + Path.GetFileName(specFileName);
                    // An existing file of the same name is not overwritten. Two products whose
                    // scratch spec files share a file name therefore both point at the first copy.
                    if (!File.Exists(newSpecFileName))
                    {
                        File.Copy(specFileName, newSpecFileName);
                    }
                    productInfo.SetSpecFileName(newSpecFileName, true);
                }

                return true;
            }
            catch (Exception e)
            {
                // After an exception some products may already point into the asset folder; the
                // caller still runs PostConvert, which points them back.
                Log.LogWarn("Exception caught in ISIOrderConverter.PreConvert (the cart should not be converted to an order and it may be no longer usable) (order file = \"{0}\"): {1}", mOrderFileName, e.ToString());
            }
            return false;
        }
        #endregion

        #region IOrderConverter.PostConvert
        // Points spec files that were moved to the asset folder of the order back to imaging scratch
        public void PostConvert(int orderID, IShoppingCart cart)
        {
            try
            {
                // Undoes PreConvert by path prefix: any spec file inside the order's asset folder
                // is pointed at the file of the same name in imaging scratch. For example,
                // "E:\assets\42\spec.xml" becomes "D:\scratch\spec.xml". The copies in the asset
                // folder are left in place.
                String assetFolder = Source.GetAssetStorageFolder((long)orderID);
                if (assetFolder == null || assetFolder.Length == 0)
                {
                    Log.LogWarn("ISIOrderConverter.PostConvert could not determine customer asset folder path for order with ID = {0}", orderID);
                    return;
                }

                if (assetFolder[assetFolder.Length - 1] != Path.DirectorySeparatorChar)
                {
                    assetFolder += Path.DirectorySeparatorChar;
                }

                String scratchFolder = PathAccessorDude.Qualify("{imaging-scratch}", true);
                if (scratchFolder == null || scratchFolder.Length == 0)
                {
                    Log.LogWarn("ISIOrderConverter.PostConvert could not determine the path to imaging scratch");
                    return;
                }

                if (scratchFolder[scratchFolder.Length - 1] != Path.DirectorySeparatorChar)
                {
                    scratchFolder += Path.DirectorySeparatorChar;
                }

                // Uses the same trailing-separator normalization as PreConvert, so only files
                // directly under the asset folder's path prefix match.
                for (int index = 0; index < cart.NumberOfProducts; index++)
                {
                    IProductInfo5 productInfo = cart[index] as IProductInfo5;
                    if (productInfo != null)
                    {
                        object specFileAttribute = ((IShoppingCartItem)productInfo).GetAttribute("SpecFileName");
                        if (specFileAttribute != null)
                        {
                            String specFileName = (String)specFileAttribute;
                            if (specFileName.IndexOf(assetFolder) == 0)
                            {
                                // Only the name is joined to scratch; this does not check that the
                                // scratch file still exists.
                                productInfo.SetSpecFileName(scratchFolder + Path.GetFileName(specFileName), false);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.LogWarn("Exception caught in ISIOrderConverter.PostConvert (the cart may no longer be usable) (order file = \"{0}\"): {1}", mOrderFileName, e.ToString());
            }
        }
        #endregion
        #endregion

        #region IOrderData Implementation
        public String ConsumerAddress
        {
            get
            {
                // Joins the address lines with "\n" and stops at the first null line. For example,
                // "1 Main" and "Apt 2" with no third line give "1 Main\nApt 2". A null Address1
                // gives null even when later lines exist. Empty strings are not treated as
                // missing.
                AddressType address = ConsumerAddressBlock;
                if (address == null)
                    return null;
                if (address.Address1 == null)
                    return null;
                if (address.Address2 == null)
                    return address.Address1;
                if (address.Address3 == null)
                    return address.Address1 + "\n" + address.Address2;

                return address.Address1 + "\n" + address.Address2 + "\n" + address.Address3;
            }
        }

        public String ConsumerCity
        {
            get
            {
                AddressType address = ConsumerAddressBlock;
                if (address == null)
                    return null;
                else
                    return address.City;
            }
        }

        public String ConsumerCountryCode
        {
            get
            {
                AddressType address = ConsumerAddressBlock;
                if (address == null)
                    return null;
                if (address.Locale == null)
                    return null;

                // The country is an enum, so this is its member name, not a value read as text
                // from the XML.
                return address.Locale.country.ToString();
            }
        }

        public String ConsumerDayPhone
        {
            get
            {
                AddressType address = ConsumerAddressBlock;
                if (address == null)
                    return null;
                else
                    return address.Phone;
            }
        }

        public String ConsumerEmail
        {
            get
            {
                AddressType address = ConsumerAddressBlock;
                if (address == null)
                    return null;
                else
                    return address.Email;
            }
        }

        public String ConsumerFirstName
        {
            get
            {
                AddressType address = ConsumerAddressBlock;
                if (address == null)
                    return null;
                else
                    return address.FirstName;
            }
        }

        public String ConsumerID
        {
            get
            {
                // Comes from ConsumerDetails, not from the address block, so it is available even
                // when the consumer has no address.
                ConsumerDetailsType c = ConsumerDetails;
                if (c == null)
                    return null;
                else
                    return c.ConsumerID;
            }
        }

        public String ConsumerLastName
        {
            get
            {
                // The XML address "Name" field carries the last name, as the customer-attribute
                // mapping below also assumes.
                AddressType address = ConsumerAddressBlock;
                if (address == null)
                    return null;
                else
                    return address.Name;
            }
        }

        // ISI XML only knows of one phone number
        public String ConsumerNightPhone
        {
            get
            {
                // Both phone properties return the same number.
                return ConsumerDayPhone;
            }
        }

        public String ConsumerPostalCode
        {
            get
            {
                AddressType address = ConsumerAddressBlock;
                if (address == null)
                    return null;
                else
                    return address.ZipCode;
            }
        }

        public String ConsumerState
        {
            get
            {
                AddressType address = ConsumerAddressBlock;
                if (address == null)
                    return null;
                else
                    return address.State;
            }
        }

        /// <summary>
        /// Lists the path of every asset, images or not, in the dictionary's enumeration order.
        /// Returns null before a successful read and an empty array for an order without assets.
        /// </summary>
        public String[] ImageList
        {
            get
            {
                if (mOrder == null)
                {
                    Log.LogErr("ISIOrderConverter.ImageList called before an ISI XML file has been successfully read");
                    return null;
                }

                if (mAssets.Count == 0)
                {
                    return new String[0];
                }

                // The array is sized by mAssets.Count and filled from its values, so its length
                // equals the number of AssetIDs in the file.
                String[] images = new String[mAssets.Count];
                int imageIndex = 0;
                foreach (Asset asset in mAssets.Values)
                {
                    images[imageIndex++] = asset.Path;
                }
                return images;
            }
        }

        /// <summary>
        /// Sums quantities of OK products whose mapped ProductIdentifier (not the raw XML code)
        /// matches, ignoring case. For example, two matching lines with quantities 3 and 2 give 5.
        /// Products without a destination are counted too.
        /// </summary>
        public int ProductCount(String productName)
        {
            if (mOrder == null)
            {
                Log.LogErr("ISIOrderConverter.ProductCount called before an ISI XML file has been successfully read");
                return 0;
            }

            int count = 0;
            foreach (Product product in mProducts)
            {
                // Products that are not OK, such as the placeholders for unknown or disabled
                // codes, never add to the count.
                if (product.OK && String.Compare(product.ProductIdentifier, productName, true) == 0)
                {
                    count += product.Quantity;
                }
            }
            return count;
        }

        /// <summary>
        /// Returns each identifier of an OK product once, in first-seen order. Here identifiers are
        /// compared case-sensitively, unlike in ProductCount.
        /// </summary>
        public String[] ProductList
        {
            get
            {
                if (mOrder == null)
                {
                    Log.LogErr("ISIOrderConverter.ProductList called before an ISI XML file has been successfully read");
                    return null;
                }

                List<String> productIdentifiers = new List<String>();
                foreach (Product product in mProducts)
                {
                    if (product.OK && !productIdentifiers.Contains(product.ProductIdentifier))
                    {
                        productIdentifiers.Add(product.ProductIdentifier);
                    }
                }
                return productIdentifiers.ToArray();
            }
        }

        public String VendorOrder
        {
            get
            {
                VendorDetailsType v = VendorDetails;
                if (v == null)
                    return null;
                else
                    return v.VendorOrderID;
            }
        }

        /// <summary>
        /// True when the SourceService netId matches any configured source name, ignoring case. The
        /// names are the value names under the SOLVIVANSources config key, not their values. A
        /// missing key or a config exception falls back to a single built-in name.
        /// </summary>
        public bool IsSOLVIVANOrder
        {
            get
            {
                String[] solvivanSources;
                try
                {
                    // Config exceptions are caught here so this property never throws while
                    // reading the source list.
                    if (Cfg.KeyExists(KEY_SOLVIVAN_SOURCES))
                    {
                        solvivanSources = Cfg.GetValueNames(KEY_SOLVIVAN_SOURCES);
                    }
                    else
                    {
                        solvivanSources = new String[] { "X_SOLVIVAN" };
                    }
                }
                catch (Exception e)
                {
                    Log.LogErr("Exception caught while trying to retrieve SOLVIVAN SourceService netIds (Key = {0}) (Exception: {1})", KEY_SOLVIVAN_SOURCES, e.ToString());
                    solvivanSources = new String[] { "X_SOLVIVAN" };
                }

                // Without a SourceService or its netId, the order is never classed as one of these
                // orders.
                if (SourceService != null && SourceService.netId != null)
                {
                    foreach (String solvivanSource in solvivanSources)
                    {
                        if (String.Compare(SourceService.netId, solvivanSource, true) == 0)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        public String NetBrand
        {
            get
            {
                // Shares the branding lookup with the NetBrand order attribute, so overriding
                // OrderPropertiesDetailsBranding changes both.
                return OrderPropertiesDetailsBranding;
            }
        }

        public String DeliveryMethod
        {
            get
            {
                DeliveryItemType[] deliveryItems = DeliveryDetails;
                if (deliveryItems != null && deliveryItems.Length > 0)
                {
                    // Only the first delivery item's method is reported, even when the order lists
                    // several.
                    return deliveryItems[0].DeliveryMethod;
                }
                return null;
            }
        }
        #endregion

        #region declaration of important string constants

        /// <summary>
        /// Prefixes that split SetAttributeValue keys. None of the three CreateShoppingCart
        /// prefixes overlaps productModifierPrefix, so "product.modifier." keys only reach products
        /// as custom modifiers.
        /// </summary>
        const String orderAttributePrefix = "order.";
        const String customerAttributePrefix = "customer.";
        const String productAttributePrefix = "allProducts.";
        const String productModifierPrefix = "product.modifier.";
        /// <summary>
        /// The mCustomModifiers key under which CreateShoppingCart stores the vendor-derived
        /// modifier, and whose presence makes it skip that lookup.
        /// </summary>
        const String VENDOR_ID_MODIFIER = "VendorIdModifier";

        // for error logging
        const String ErrorLogExtension = ".log";

        // section in the config file that we read
        const String FILE_CONFIG = "ISIOrderConverter";
        /// <summary>
        /// Config section whose bool values switch the checks in OrderHasRequiredData on; a missing
        /// section means no data is required.
        /// </summary>
        const String KEY_CONFIG_REQUIRED_DATA = "ISIOrderConverter\\RequiredData";
        const String VALUE_CONSUMER_LAST_NAME = "ConsumerLastName";
        const String VALUE_CONSUMER_PHONE = "ConsumerPhone";
        const String VALUE_VENDOR_ORDER_ID = "VendorOrderID";

        /// <summary>
        /// Config key whose value names list the netIds that IsSOLVIVANOrder accepts.
        /// </summary>
        const String KEY_SOLVIVAN_SOURCES = "ISIOrderConverter\\SOLVIVANSources";

        // On-Ramp enhancement modes
        const String OnRampEnhancementNone = "None";
        /// <summary>
        /// Asset enhance mode passed to each Asset; any other outcome is OnRampEnhancementNone.
        /// </summary>
        const String OnRampEnhancementKPT = "KPT";

        #endregion

        #region private member variables
        /// <summary>
        /// Created on first use by the Log property; code in this class reads it only through Log,
        /// never directly.
        /// </summary>
        Velneto.RetailPlatform.Logging.LoggingHelper mLog = null;
        Velneto.RetailPlatform.Config.IPathAccessor mPathAccessor = null;
        /// <summary>
        /// Set only after the order has loaded in GetFileData; used in log messages, for the order
        /// folder and for backups.
        /// </summary>
        String mOrderFileName = null;
        /// <summary>
        /// The .log path next to the order file, derived in GetFileData; save calls are skipped
        /// while it is null.
        /// </summary>
        String mISIErrorFileName = null;
        ISIErrorHelper mISIErrorHelper = null;
        /// <summary>
        /// The parsed order. Every XML accessor property starts from it and returns null while it
        /// is null.
        /// </summary>
        Velneto.RetailPlatform.ISIXML.Order mOrder = null;
        /// <summary>
        /// The map products and assets actually use: the given map, or one opened on the order
        /// folder.
        /// </summary>
        AssetMap mAssetMap = null;
        /// <summary>
        /// Map handed to the two-argument GetFileData; copied into mAssetMap at each read.
        /// </summary>
        AssetMap mGivenAssetMap = null;
        String mOnRampEnhanceMode = null;
        BOFactory mBOFactory = null;
        DestinationList mDestinationList = null;
        ProductUsageList mProductUsageList = null;
        MultiPageGroupNumberIssuer mMPGNIssuer = null;
        NameMap mNameMap = null;
        /// <summary>
        /// Set by SetOrderForUnitTesting; allows repeated GetFileData calls and skips parsing the
        /// file.
        /// </summary>
        bool mUnitTesting = false;
        /// <summary>
        /// True when any order line carries a Priceable element; it alone decides whether XML
        /// pricing is copied into the cart.
        /// </summary>
        bool mOrderIsPriced = false;
        /// <summary>
        /// Assets keyed by AssetID; BuildAssetList rejects duplicate ids, so each id appears once.
        /// </summary>
        Dictionary<String, Asset> mAssets = new Dictionary<String, Asset>();
        /// <summary>
        /// Global promotions keyed by RefID; promotion order lines look up their definition here.
        /// </summary>
        Dictionary<String, PromotionType> mAllPromotions = new Dictionary<String, PromotionType>();
        /// <summary>
        /// Promotion and charge lines keyed by OrderLineID; a repeated id replaces the earlier
        /// line.
        /// </summary>
        Dictionary<String, OrderLine> mChargeOrderLines = new Dictionary<String, OrderLine>();
        /// <summary>
        /// One entry per product line, including DummyProduct placeholders for lines that could not
        /// become products.
        /// </summary>
        List<IISIProduct> mProducts = new List<IISIProduct>();
        bool mVendorIDIsModifier = true;
        Dictionary<String, object> mAttributes = new Dictionary<String, object>();
        /// <summary>
        /// Custom modifiers passed to every product when it is added to the cart.
        /// </summary>
        Dictionary<String, String> mCustomModifiers = new Dictionary<String, String>();
        /// <summary>
        /// Values set through SetPropertyValue; key 0 is answered by a computed count instead.
        /// </summary>
        Dictionary<PROPERTY_KEYS, object> mProperties = new Dictionary<PROPERTY_KEYS, object>();
        /// <summary>
        /// Factory cache keyed by product usage, so each usage's factory type is instantiated once
        /// per converter.
        /// </summary>
        Dictionary<String, IISIProductFactory> mProductFactories = new Dictionary<String, IISIProductFactory>();
        /// <summary>
        /// When false, no AssetMap is opened on the order folder, so assets and products receive
        /// only a given map or null.
        /// </summary>
        bool mCheckThatAssetsExist = true;

        #endregion

        #region declaration of convenience functions

        /// <summary>
        /// Returns null instead of throwing when the loader fails; GetFileData maps that null to
        /// -4997.
        /// </summary>
        public Velneto.RetailPlatform.ISIXML.Order LoadOrderFromFile(String pathname)
        {
            Velneto.RetailPlatform.ISIXML.Order order = null;

            try
            {
                order = Loader.LoadFromFile(pathname);
            }
            catch (Exception e)
            {
                Log.LogErr("Exception caught in ISIOrderConverter.LoadOrderFromFile(\"{0}\"): {1}", pathname, e.ToString());
            }

            return order;
        }

        /// <summary>
        /// The accessor properties below form a chain (header or body, then properties, then
        /// details). Each returns null when a link is missing, so callers need only one null check.
        /// Only the header and body levels log.
        /// </summary>
        private OrderHeader OrderHeader
        {
            get
            {
                if (mOrder == null)
                {
                    Log.LogErr("ISIOrderConverter.OrderHeader called before an ISI XML file has been successfully read");
                    return null;
                }
                if (mOrder.Header == null)
                {
                    Log.LogWarn("ISI XML Order does not contain a Header (filename = \"{0}\")", mOrderFileName);
                    return null;
                }

                return mOrder.Header;
            }
        }

        private SourceServiceType SourceService
        {
            get
            {
                // No logging here; a missing header has already been logged by OrderHeader.
                OrderHeader oh = OrderHeader;
                if (oh == null)
                    return null;
                else
                    return oh.SourceService;
            }
        }

        private LocaleType SourceServiceLocale
        {
            get
            {
                SourceServiceType ss = SourceService;
                if (ss == null)
                    return null;
                else
                    return ss.Locale;
            }
        }

        private SplitOrderDetailsType SplitOrderDetails
        {
            get
            {
                OrderHeader oh = OrderHeader;
                if (oh == null)
                    return null;
                else
                    return oh.SplitOrderDetails;
            }
        }

        private ApplicationType ApplicationInfo
        {
            // SourceService, Application (could be null), Name
            get
            {
                SourceServiceType ss = SourceService;
                if (ss == null)
                    return null;
                else
                    return ss.Application;
            }
        }

        /// <summary>
        /// Logs a warning on every read when the name is missing; CreateShoppingCart and the
        /// NameMap constructor both read it.
        /// </summary>
        private String ApplicationName
        {
            get
            {
                ApplicationType app = ApplicationInfo;
                if (app == null)
                {
                    Log.LogWarn("No Application (means no Application.Name) in ISI XML file \"{0}\"", mOrderFileName);
                    return null;
                }

                if (app.Name == null || app.Name.Length == 0)
                {
                    Log.LogWarn("Null or empty Application.Name in ISI XML file \"{0}\"", mOrderFileName);
                    return null;
                }

                return app.Name;
            }
        }

        /// <summary>
        /// The body holds assets, order lines, addresses and order properties, so nearly every read
        /// in GetFileData goes through here.
        /// </summary>
        private OrderBody OrderBody
        {
            get
            {
                if (mOrder == null)
                {
                    Log.LogErr("ISIOrderConverter.OrderBody called before an ISI XML file has been successfully read");
                    return null;
                }
                if (mOrder.Body == null)
                {
                    Log.LogWarn("ISI XML Order does not contain a Body (filename = \"{0}\")", mOrderFileName);
                    return null;
                }

                return mOrder.Body;
            }
        }

        private AssetType[] AssetList
        {
            get
            {
                OrderBody ob = OrderBody;
                if (ob == null)
                    return null;
                else
                    return ob.AssetList;
            }
        }

        private OrderLineType[] OrderLineList
        {
            get
            {
                OrderBody ob = OrderBody;
                if (ob == null)
                    return null;
                else
                    return ob.OrderLineList;
            }
        }

        private OrderPropertiesType OrderProperties
        {
            get
            {
                OrderBody ob = OrderBody;
                if (ob != null)
                    return ob.OrderProperties;
                else
                    return null;
            }
        }

        private ExtensibleDataType[] OrderPropertiesDetails
        {
            get
            {
                OrderPropertiesType p = OrderProperties;
                if (p != null)
                    return p.OrderPropertiesDetails;
                else
                    return null;
            }
        }

        private VendorDetailsType VendorDetails
        {
            get
            {
                OrderPropertiesType p = OrderProperties;
                if (p != null)
                    return p.VendorDetails;
                else
                    return null;
            }
        }

        /// <summary>
        /// An empty VendorID is treated like a missing one and returned as null, with a warning
        /// logged on each read.
        /// </summary>
        private String VendorID
        {
            get
            {
                VendorDetailsType v = VendorDetails;
                if (v == null)
                {
                    Log.LogWarn("No VendorDetails (means no VendorID) in ISI XML file \"{0}\"", mOrderFileName);
                    return null;
                }
                else if (v.VendorID == null || v.VendorID.Length == 0)
                {
                    Log.LogWarn("Null or empty VendorID in ISI XML file \"{0}\"", mOrderFileName);
                    return null;
                }

                return v.VendorID;
            }
        }

        private ConsumerDetailsType ConsumerDetails
        {
            get
            {
                OrderPropertiesType p = OrderProperties;
                if (p != null)
                    return p.ConsumerDetails;
                else
                    return null;
            }
        }

        private PaymentDetailsType PaymentDetails
        {
            get
            {
                OrderPropertiesType p = OrderProperties;
                if (p != null)
                    return p.PaymentDetails;
                else
                    return null;
            }
        }

        private OrderPricingType Pricing
        {
            get
            {
                OrderPropertiesType p = OrderProperties;
                if (p != null)
                    return p.Pricing;
                else
                    return null;
            }
        }

        private MessageDetailType[] MessageDetailList
        {
            get
            {
                OrderPropertiesType p = OrderProperties;
                if (p != null)
                    return p.MessageDetailList;
                else
                    return null;
            }
        }

        private PromotionType[] PromotionList
        {
            get
            {
                OrderPropertiesType p = OrderProperties;
                if (p != null)
                    return p.PromotionList;
                else
                    return null;
            }
        }

        /// <summary>
        /// Returns the first address whose AddressID equals id exactly (case-sensitive); later
        /// addresses with the same id are never returned.
        /// </summary>
        private AddressType GetAddressBlock(string id)
        {
            if (id == null)
                return null;

            OrderBody order = OrderBody;
            if (order == null || order.AddressList == null)
                return null;

            // There should never be more than two addresses so there is no
            // reason to create a dictionary here - we'll do just fine with 
            // a sequential search.
            for (int index = 0; index < order.AddressList.Length; index++)
            {
                AddressType address = order.AddressList[index];
                // Null entries and addresses without an id are skipped rather than causing an
                // exception.
                if (address != null && address.AddressID != null && address.AddressID == id)
                {
                    return address;
                }
            }

            return null;
        }

        private AddressType ConsumerAddressBlock
        {
            get
            {
                // A consumer without an address id has no address block, so every address-based
                // consumer property returns null.
                ConsumerDetailsType c = ConsumerDetails;
                if (c == null || c.ConsumerAddressID == null)
                    return null;
                else
                    return GetAddressBlock(c.ConsumerAddressID);
            }
        }

        private FulfillmentOptionsType FulfillmentOptions
        {
            get
            {
                OrderPropertiesType p = OrderProperties;
                if (p != null)
                    return p.FulfillmentOptions;
                else
                    return null;
            }
        }

        private AssetTypeAppliedAssetManipulation[] GetAppliedAssetManipulations(AssetType asset)
        {
            if (asset == null)
                return null;
            else
                return asset.AppliedAssetManipulation;
        }

        /// <summary>
        /// Returns the first manipulation whose TypeOfOperation matches, ignoring case, or null
        /// when there is none or when the asset is null.
        /// </summary>
        private AssetTypeAppliedAssetManipulation GetAppliedAssetManipulation(AssetType asset, String typeOfOperation)
        {
            if (typeOfOperation == null || typeOfOperation.Length == 0)
                return null;

            AssetTypeAppliedAssetManipulation[] appliedList = GetAppliedAssetManipulations(asset);
            if (appliedList == null)
                return null;

            AssetTypeAppliedAssetManipulation ret = null;
            foreach (AssetTypeAppliedAssetManipulation aam in appliedList)
            {
                if (String.Compare(aam.TypeOfOperation, typeOfOperation, true) == 0)
                {
                    ret = aam;
                    break;
                }
            }

            return ret;
        }

        private DeliveryItemType[] DeliveryDetails
        {
            get
            {
                OrderPropertiesType p = OrderProperties;
                if (p != null)
                    return p.DeliveryDetails;
                else
                    return null;
            }
        }


        private AddressType GetDeliveryAddressBlock(DeliveryItemType deliveryItem)
        {
            if (deliveryItem == null || deliveryItem.DeliveryAddressID == null)
                return null;
            else
                return GetAddressBlock(deliveryItem.DeliveryAddressID);
        }

        private Velneto.RetailPlatform.Logging.LoggingHelper Log
        {
            get
            {
                // Created on first use with the ISIOrderConverter config section name, so logging
                // works even before Init.
                if (mLog == null)
                {
                    mLog = new Velneto.RetailPlatform.Logging.LoggingHelper(FILE_CONFIG);
                }
                return mLog;
            }
        }

        private Velneto.RetailPlatform.Config.IPathAccessor PathAccessorDude
        {
            get
            {
                // Resolves tokens such as "{imaging-scratch}" to real paths; created on first use.
                if (mPathAccessor == null)
                {
                    mPathAccessor = new Velneto.RetailPlatform.Config.PathAccessorProxy();
                }
                return mPathAccessor;
            }
        }


        // May return empty-string (""): NEVER returns null
        private String OrderFolder(bool bIncludeTrailingSeparatorChar)
        {
            // Examples: "C:\orders\a.isi" gives "C:\orders\" with the separator and "C:\orders"
            // without it. "C:\a.isi" gives "C:\" either way, because drive roots keep their
            // backslash.
            if (mOrderFileName == null)
            {
                Log.LogWarn("ISIOrderConverter.OrderFolder called when mOrderFileName is null");
                return "";
            }

            // Callers pass the result to AssetMap, so returning "" rather than null keeps that
            // constructor from getting a null folder.
            String dir = Path.GetDirectoryName(mOrderFileName);

            // Path.GetDirectoryName returns null or an empty string for roots and
            // for some network locations
            if (dir == null || dir.Length == 0)
            {
                return "";
            }

            // This method works with '\\' directly, not with Path.DirectorySeparatorChar as
            // PreConvert does.
            if (bIncludeTrailingSeparatorChar)
            {
                if (dir[dir.Length - 1] != '\\')
                {
                    dir += '\\';
                }
            }
            else
            {
                // then lets make sure we chop off the '\\' or else
                // file paths will look like path\\filename
                // unless, of course, the dir is the root directory - in which case 
                // we need to leave the trailing '\\'
                if (bIncludeTrailingSeparatorChar == false && dir.Length == 1)
                {
                    // A single-character directory such as "\" is returned unchanged, so the root
                    // keeps its separator.
                    return dir;
                }
                // drive roots, such as "C:\", are left as they are
                if (bIncludeTrailingSeparatorChar == false && dir.Length == 3
                    && Char.IsLetter(dir[0]) && dir[1] == ':'
                    )
                {
                    // Drive roots such as "C:\" are recognized by letter, colon and length 3.
                    return dir;
                }
                if (dir[dir.Length - 1] == '\\')
                {
                    dir = dir.Substring(0, dir.Length - 1);
                }
            }

            return dir;
        }

        /// <summary>
        /// Fills mAssets from the XML asset list. It returns false, and so makes GetFileData return
        /// -1297, only for an unreadable order folder or for an empty or duplicate AssetID. A
        /// missing asset file is recorded as an error, but the asset is still added.
        /// </summary>
        private bool BuildAssetList()
        {
            // we clear first in case we've been called multiple times
            mAssets.Clear();

            AssetType[] isiAssets = AssetList;
            if (isiAssets != null)
            {
                String orderFolder = OrderFolder(true);

                // When existence checks are off, no map is opened, so assets are built with
                // whatever mAssetMap holds.
                if (mCheckThatAssetsExist)
                {
                    // A given map is kept. An order without assets never opens the folder.
                    if (mAssetMap == null && isiAssets.Length > 0)
                    {
                        try
                        {
                            mAssetMap = new AssetMap(orderFolder);
                        }
                        catch (Exception e)
                        {
                            ISIValidationErrors.Error err = new ISIValidationErrors.Error();
                            err.Type = ISIValidationErrors.ErrorType.ERR_CANNOT_READ_DIRECTORY;
                            mISIErrorHelper.AddError(err, AdditionalDataAsArray("orderFolder", Safe(orderFolder)));

                            Log.LogErr("Exception when opening AssetMap for order folder \"{0}\": {1}", orderFolder, e.ToString());
                            return false;
                        }
                    }
                }

                // find out if there is an On-Ramp enhancement to be applied to the entire order
                String orderLevelEnhanceMode = OrderLevelOnRampEnhanceMode;

                // The first bad id stops the loop, so assets after it are not read and GetFileData
                // then clears the list.
                foreach (AssetType isiAsset in isiAssets)
                {
                    if (isiAsset.AssetID == null || isiAsset.AssetID.Length == 0)
                    {
                        Log.LogErr("Asset with null or empty AssetID in ISI XML file \"{0}\"", mOrderFileName);
                        mISIErrorHelper.AddError(ISIValidationErrors.ErrorType.ERR_MISSING_ASSET_ID, null, null, Safe(isiAsset.AssetID));
                        return false;
                    }

                    // A duplicate id fails the whole read instead of one asset silently replacing
                    // another.
                    if (mAssets.ContainsKey(isiAsset.AssetID))
                    {
                        Log.LogErr("Duplicate AssetID \"{0}\" in ISI XML file \"{1}\"", isiAsset.AssetID, mOrderFileName);
                        mISIErrorHelper.AddError(ISIValidationErrors.ErrorType.ERR_MULTIPLE_ASSETS_WITH_SAME_ID, null, null, Safe(isiAsset.AssetID));
                        return false;
                    }

                    // Determine if asset overrides order-level on-ramp enhancement.
                    // If there is an <AppliedAssetManipulation> element for this asset, and it does not
                    // enable the manipulation, then it overrides the order-level enhance mode.
                    String thisAssetEnhanceMode = (String.Compare(orderLevelEnhanceMode, OnRampEnhancementKPT) == 0	// order-level says KPT
                        && (GetAppliedAssetManipulations(isiAsset) == null													// and no optimizations specified
                        || (GetAppliedAssetManipulations(isiAsset) != null													// or there are but not KPT
                        && GetAppliedAssetManipulation(isiAsset, OnRampEnhancementKPT) == null)))
                        ? OnRampEnhancementKPT : OnRampEnhancementNone;

                    // Determine if there is an input type override specified in the ISIXML
                    String inputTypeOverride = Asset.GetInputTypeOverride(mOrder);

                    // Traced from the expression above: with order-level KPT, an asset without
                    // manipulations gets KPT, one with only non-KPT manipulations gets KPT, and
                    // one that lists a KPT manipulation gets None. With order-level None, every
                    // asset gets None. The input-type override is read from the whole order, so it
                    // is the same for every asset.
                    Asset incomingAsset = new Asset(isiAsset.AssetID, mAssetMap, thisAssetEnhanceMode, inputTypeOverride, Log);
                    // A missing asset is logged with its resolved path and recorded with the
                    // reason the Asset reports, but it does not stop the read.
                    if (incomingAsset.Missing)
                    {
                        Log.LogErr("Missing Asset \"{0}\" (asset ID = \"{1}\") in ISI XML file \"{2}\"", incomingAsset.Path, isiAsset.AssetID, mOrderFileName);
                        mISIErrorHelper.AddError(incomingAsset.MissingReason, null, null, Safe(isiAsset.AssetID));
                    }

                    // Missing assets are stored as well, so products that reference them can find
                    // them and make their own decision.
                    mAssets[isiAsset.AssetID] = incomingAsset;
                }
            }

            return true;
        }

        /// <summary>
        /// Fills mAllPromotions from the global promotion list. An empty or duplicate RefID stops
        /// the loop, and the final count check then returns false. For example, three promotions
        /// whose second repeats the first's RefID give a count of 1 against 3, so the result is
        /// false. No promotion list, or an empty one, gives true.
        /// </summary>
        private bool BuildPromotionList()
        {
            // clear list out
            mAllPromotions.Clear();

            PromotionType[] promotions = PromotionList; // global ISI Promotinos list
            if (promotions != null)
            {
                foreach (PromotionType promo in promotions)
                {
                    // A missing RefID is recorded together with the PromotionID, the only other
                    // identifying field available.
                    if (promo.RefID == null || promo.RefID.Length == 0)
                    {
                        Log.LogErr("Promotion with null or empty RefID in ISI XML file \"{0}\"", mOrderFileName);
                        mISIErrorHelper.AddError(ISIValidationErrors.ErrorType.ERR_MISSING_PROMOTION_REFID, null, null, null,
                            AdditionalDataAsArray("PromotionId", Safe(promo.PromotionID)));
                        break;
                    }
                    // The duplicate stops the loop, so the final count check reports failure.
                    if (mAllPromotions.ContainsKey(promo.RefID))
                    {
                        Log.LogErr("Duplicate RefID \"{0}\" in ISI XML file \"{1}\"", promo.RefID, mOrderFileName);
                        mISIErrorHelper.AddError(ISIValidationErrors.ErrorType.ERR_MULTIPLE_PROMOTIONS_WITH_SAME_REFID, null, null, null,
                            AdditionalDataAsArray("PromotionId", Safe(promo.PromotionID), "RefId", Safe(promo.RefID)));
                        break;
                    }

                    mAllPromotions[promo.RefID] = promo;
                }

                // did we succeed to add them all?
                return (mAllPromotions.Count == promotions.Length);
            }

            // No PromotionList element means there is nothing to check.
            return true;
        }

        /// <summary>
        /// Resets all line-derived state first, so repeated calls (possible in unit testing) start
        /// clean. It returns true only when at least one product line produced an OK product.
        /// </summary>
        private bool BuildOrderLineLists()
        {
            mProducts.Clear();
            mNameMap = null;
            mChargeOrderLines.Clear();
            mOrderIsPriced = false;

            int productsSuccessfullyCreated = 0;

            OrderLineType[] isiOrderLines = OrderLineList;
            // An order with no lines is recorded as an error and fails the read at once.
            if (isiOrderLines == null || isiOrderLines.Length == 0)
            {
                Log.LogErr("No OrderLine elements in ISI XML file \"{0}\"", mOrderFileName);
                mISIErrorHelper.AddError(ISIValidationErrors.ErrorType.ERR_NO_ORDERLINES, null, null, null);
                return false;
            }

            String orderFolder = OrderFolder(true);

            // IMPORTANT: See the comments in BuildAssetList - we want to avoid re-creating the AssetMap 
            //   if it has already been initialzed
            if (mCheckThatAssetsExist)
            {
                // Same map rule as BuildAssetList, but opened even when the order has no assets,
                // because products receive mAssetMap in Init.
                if (mAssetMap == null)
                {
                    try
                    {
                        mAssetMap = new AssetMap(orderFolder);
                    }
                    catch (Exception e)
                    {
                        mISIErrorHelper.AddError(ISIValidationErrors.ErrorType.ERR_CANNOT_READ_DIRECTORY, AdditionalDataAsArray("orderFolder", Safe(orderFolder))); 
                        Log.LogErr("Exception when opening AssetMap for order folder \"{0}\": {1}", orderFolder, e.ToString());
                        return false;
                    }
                }
            }

            foreach (OrderLineType isiOrderLine in isiOrderLines)
            {
                // A null line, or a line without ProductCode, still gets a placeholder product, so
                // ValidateOrder counts it in its null-code bucket.
                if (isiOrderLine == null || isiOrderLine.ProductCode == null)
                {
                    Log.LogErr("Null OrderLine or null/empty ProductCode in OrderLine (order file = \"{0}\")", mOrderFileName);
                    if (isiOrderLine == null)
                    {
                        mISIErrorHelper.AddError(ISIValidationErrors.ErrorType.ERR_NULL_ORDERLINE_ELEMENT);
                    }
                    else
                    {
                        mISIErrorHelper.AddError(ISIValidationErrors.ErrorType.ERR_MISSING_PRODUCT_CODE, Safe(isiOrderLine.OrderLineID), "null", null);
                    }
                    // The placeholder keeps NumberOfProductsInOrderFile equal to the number of
                    // such lines plus the real products.
                    mProducts.Add(new DummyProduct(null));
                }
                else if (isiOrderLine.OrderLineID == null || isiOrderLine.OrderLineID.Length == 0)
                {
                    // A line without OrderLineID is recorded and then dropped entirely: it is
                    // neither a product nor a charge, and ValidateOrder does not count it.
                    Log.LogErr("OrderLine with null or empty OrderLineID in ISI XML file \"{0}\"", mOrderFileName);
                    mISIErrorHelper.AddError(ISIValidationErrors.ErrorType.ERR_MISSING_ORDERLINE_ID, Safe(isiOrderLine.OrderLineID), Safe(isiOrderLine.ProductCode.Value), null);
                }
                else
                {
                    // the following field constitutes a flag that indicates whether or not the order is priced
                    if (isiOrderLine.Priceable != null)
                    {
                        // One Priceable element anywhere marks the whole order as priced. This is
                        // checked before the promotion test, so even a promotion line that is
                        // later skipped sets it.
                        mOrderIsPriced = true;
                    }

                    // Common stuff for Products and Charges (managed in mChargeOrderLines)
                    ProductTypeType productType = isiOrderLine.ProductType;

                    // Is this ISIXML a Promotion line item?
                    if (productType == ProductTypeType.promotion)
                    {
                        // A promotion line whose RefID was not in the global list is recorded and
                        // skipped; it adds neither a product nor a charge.
                        if (!mAllPromotions.ContainsKey(isiOrderLine.PromotionRefID))
                        {
                            mISIErrorHelper.AddError(ISIValidationErrors.ErrorType.ERR_PROMOTIONLINE_WITHOUT_DEF
                                , Safe(isiOrderLine.OrderLineID)
                                , Safe(isiOrderLine.ProductCode.Value)
                                , null
                                , AdditionalDataAsArray("PromotionRefId", Safe(isiOrderLine.PromotionRefID)));
                            Log.LogErr("Could not find definition for promotion ID = \"{0}\" from order line \"{1}\" of order file \"{2}\"",
                                isiOrderLine.PromotionRefID, isiOrderLine.OrderLineID, mOrderFileName);
                            continue;
                        }

                        // add order line line item to mChargeOrderLines
                        OrderLine charge = new OrderLine(isiOrderLine);

                        // store the promotion (PromotionType)
                        charge.AssociatedPromotion = mAllPromotions[isiOrderLine.PromotionRefID];

                        // Promotion lines are kept with the charges, keyed by their own
                        // OrderLineID, and carry their promotion definition.
                        mChargeOrderLines[isiOrderLine.OrderLineID] = charge;

                        continue;
                    }

                    // Is this ISIXML an order charges line item?
                    if (productType == ProductTypeType.charges)
                    {
                        // Charge lines never become products; GetOrderChargesFromISIXML later
                        // turns those without referring lines into order charges.
                        OrderLine charge = new OrderLine(isiOrderLine);
                        mChargeOrderLines[isiOrderLine.OrderLineID] = charge;
                        continue;
                    }



                    // Product types

                    // do we have a name map?
                    if (mNameMap == null)
                    {
                        // Created lazily with the first product line, so orders with only charge
                        // lines never build a name map. Strict mapping and the client originator
                        // come from properties set before GetFileData.
                        mNameMap = new NameMap(VendorID, ApplicationName, ClientSpecifiedOriginator
                            , StrictProductMappings, mBOFactory, Log);
                    }

                    // Unknown, disabled or factory-less codes come back as DummyProduct entries
                    // that are not OK; they are still listed.
                    IISIProduct product = CreateProduct(isiOrderLine);
                    mProducts.Add(product);
                    if (product.OK)
                        productsSuccessfullyCreated++;
                }
            }

            // Now that promotions and products are created, check for promotion application
            foreach (IISIProduct product in mProducts)
            {
                // Runs after every line has been read, so each product sees all charge and
                // promotion lines no matter where they appear in the file.
                IISIProduct2 product2 = product as IISIProduct2;
                if (product2 != null)
                {
                    product2.AvailableReferenceOrderLines(mChargeOrderLines, mISIErrorHelper);
                }
            }

            // Charge and promotion lines do not count, so an order with no usable product fails
            // the read.
            return productsSuccessfullyCreated > 0;
        }

        /// <summary>
        /// Checks in this order: empty code, unmapped code, disabled code, then missing factory.
        /// The first three return a DummyProduct without a code, so ValidateOrder lumps them into
        /// its null bucket. The missing-factory placeholder keeps the code and is counted per code.
        /// </summary>
        private IISIProduct CreateProduct(OrderLineType line)
        {
            if (line.ProductCode == null || line.ProductCode.Value == null || line.ProductCode.Value.Length == 0)
            {
                Log.LogErr("Null or empty ProductCode in OrderLine (order file = \"{0}\")", mOrderFileName);
                mISIErrorHelper.AddError(ISIValidationErrors.ErrorType.ERR_MISSING_PRODUCT_CODE, Safe(line.OrderLineID), "null", null);
                return new DummyProduct(null);
            }

            // figure out what the product map says about this product code
            string productIdentifier = mNameMap.Lookup(line.ProductCode.Value);
            // The map translates the XML ProductCode into the platform's product identifier, which
            // ProductCount and ProductList report.
            if (productIdentifier == null || productIdentifier.Length == 0)
            {
                Log.LogErr("Unrecognized ProductCode \"{0}\" in OrderLine (order file = \"{1}\")", line.ProductCode.Value, mOrderFileName);
                mISIErrorHelper.AddError
                    (
                    ISIValidationErrors.ErrorType.ERR_UNRECOGNIZED_PRODUCT_CODE, Safe(line.OrderLineID), Safe(line.ProductCode.Value), null,
                    AdditionalDataAsArray(
                        "ProductIdentifier", Safe(productIdentifier)
                        ));
                return new DummyProduct(null);
            }

            // is product code disabled?
            if (!mNameMap.Enabled(line.ProductCode.Value))
            {
                // A code that is mapped but disabled in the incoming product map is rejected like
                // an unknown one, with "Manual" as its disable type.
                Log.LogErr("ProductCode \"{0}\" is disabled in IncomingProductMap (order file = \"{1}\")", line.ProductCode.Value, mOrderFileName);
                mISIErrorHelper.AddError(ISIValidationErrors.ErrorType.ERR_DISABLED_PRODUCT_CODE, Safe(line.OrderLineID), Safe(line.ProductCode.Value), null,
                    AdditionalDataAsArray(
                        "ProductIdentifier", productIdentifier
                        , "DisableType", "Manual"
                        ));
                return new DummyProduct(null);
            }

            // The factory is chosen by the identifier's product usage, so different product kinds
            // can be built by different classes.
            IISIProductFactory factory = GetFactory(productIdentifier, line.ProductCode.Value);
            if (factory == null)
            {
                Log.LogErr("No IISIProductFactory for productIdentifier \"{0}\" (ProductCode = \"{1}\") (order file = \"{2}\")", productIdentifier, line.ProductCode.Value, mOrderFileName);
                mISIErrorHelper.AddError
                    (
                    ISIValidationErrors.ErrorType.ERR_COULD_NOT_CREATE_PRODUCT, Safe(line.OrderLineID), Safe(line.ProductCode.Value), null,
                    AdditionalDataAsArray(
                        "ProductIdentifier", productIdentifier,
                        "Message", "Error getting IISIProductFactory from ProductIdentifier"
                        )
                    );
                // Only this failure keeps the product code on the placeholder.
                return new DummyProduct(line.ProductCode.Value);
            }

            IISIProduct product = factory.NewProduct();
            // Every product shares the converter's asset dictionary, maps, destination list,
            // issuers and error helper. Its Init reports problems through that error helper and
            // through its OK flag.
            product.Init(productIdentifier, line,
                mOrder,
                mAssets,
                mAssetMap, OrderLevelOnRampEnhanceMode, OrderLevelCropToFill,
                mOrderFileName,
                mDestinationList, mProductUsageList,
                mMPGNIssuer,
                mNameMap,
                mBOFactory, Log,
                mISIErrorHelper
                );
            return product;
        }

        /// <summary>
        /// Returns the cached factory for the identifier's product usage or creates one. It returns
        /// null instead of throwing on any failure.
        /// </summary>
        private IISIProductFactory GetFactory(String productIdentifier, String productCode)
        {
            try
            {
                // Without a product usage there is no config key to choose a factory, so this
                // identifier cannot become a product.
                string productUsage = mProductUsageList.GetProductUsage(productIdentifier);
                if (productUsage == null)
                {
                    Log.LogErr("ISIOrderConverter.GetFactory(\"{0}\",\"{1}\") could not get \"product usage\" for specified product identifier (order file = \"{2}\")", productIdentifier, productCode, mOrderFileName);
                    return null;
                }

                // Lazy list initialization, if necessary
                if (mProductFactories == null)
                {
                    mProductFactories = new Dictionary<String, IISIProductFactory>();
                }

                // Have we already created the object and stored it in the hash table?  Return it if so
                if (mProductFactories.ContainsKey(productUsage))
                {
                    // Product lines with the same usage reuse one factory instance for the life of
                    // this converter.
                    return mProductFactories[productUsage];
                }

                // No, we have to create it.  Get the section in the config file for the factories and read from 
                // there the name of the factory class for this product usage.
                // Fall back is the configured default factory, else SimpleProductFactory
                string factoryName = Cfg.GetString("ISIOrderConverter\\ProductFactories",
                    productUsage, null);
                // Lookup order: the usage-specific entry under ISIOrderConverter\ProductFactories,
                // then DefaultProductFactory, then the built-in SimpleProductFactory type name.
                if (factoryName == null)
                {
                    factoryName = Cfg.GetString(FILE_CONFIG, "DefaultProductFactory",
                        "Velneto.RetailPlatform.ISIOrderConverter.SimpleProductFactory, Velneto.RetailPlatform.ISIOrderConverter, Version=1.0.0.0,Culture=neutral,PublicKeyToken=null");
                }

                // Type.GetType returns null for a name it cannot resolve, and
                // Activator.CreateInstance then throws, which lands in the catch below and yields
                // null.
                Type factoryType = Type.GetType(factoryName);
                // A type that does not implement IISIProductFactory fails at the cast on the next
                // line, which is also caught.
                object o = Activator.CreateInstance(factoryType);
                IISIProductFactory factory = (IISIProductFactory)o;

                // Store it in the hash table, for future use
                mProductFactories[productUsage] = factory;

                // Return it to our caller
                return factory;
            }
            catch (Exception e)
            {
                Log.LogErr("Exception caught in ISIOrderConverter.GetFactory(\"{0}\",\"{1}\") (order file = \"{2}\"): {3}", productIdentifier, productCode, mOrderFileName, e.ToString());
            }

            return null;
        }

        /// <summary>
        /// Returns the client-specified originator property as text, or null when it was never set
        /// or was set to null.
        /// </summary>
        private String ClientSpecifiedOriginator
        {
            get
            {
                object o = null;
                if (!GetPropertyValue(PROPERTY_KEYS.CLIENT_SPECIFIED_ORIGINATOR_FOR_LOOKING_UP_INCOMING_PRODUCT_VALUE, out o))
                {
                    return null;
                }
                if (o == null)
                {
                    return null;
                }
                return o.ToString();
            }
        }

        /// <summary>
        /// Strict mapping is on only when the property holds a real bool true; a missing or null
        /// value means false.
        /// </summary>
        private bool StrictProductMappings
        {
            get
            {
                object o = null;
                if (!GetPropertyValue(PROPERTY_KEYS.STRICT_INCOMING_PRODUCT_MAPPING, out o))
                {
                    return false;
                }
                if (o == null)
                {
                    return false;
                }
                // A value of another type, such as the string "true", is rejected with a warning
                // rather than converted.
                if (!(o is bool))
                {
                    Log.LogWarn("Value set for PROPERTY_KEYS.STRICT_INCOMING_PRODUCT_MAPPING (via SetPropertyValue) is not a bool");
                    return false;
                }

                return (bool)o;
            }
        }

        /// <summary>
        /// Unlike ValidateOrder, this counts only products that are OK and lack a destination, one
        /// per line, not per distinct code.
        /// </summary>
        private int GetCountOfProductsWithoutDestinations()
        {
            int count = 0;

            foreach (Product product in mProducts)
            {
                // Not-OK placeholders are excluded, so unknown product codes never count as
                // missing destinations.
                if (product.OK && !product.HasDestination)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Combines the MEDIA_TYPE and MEDIA_TYPE_ADDITIONAL_LIST properties into one
        /// comma-separated list for DestinationList. For example, "4x6" and "5x7,8x10" give
        /// "4x6,5x7,8x10". With neither set, it returns "" and logs a warning.
        /// </summary>
        private String GetMediaList()
        {
            object mediaType = null;
            GetPropertyValue(PROPERTY_KEYS.MEDIA_TYPE, out mediaType);
            object mediaTypeAdditionalList = null;
            GetPropertyValue(PROPERTY_KEYS.MEDIA_TYPE_ADDITIONAL_LIST, out mediaTypeAdditionalList);
            // Only the additional list set means it is used alone, without a leading comma.
            if (mediaType == null)
            {
                if (mediaTypeAdditionalList != null)
                {
                    return mediaTypeAdditionalList.ToString();
                }
            }
            else
            {
                if (mediaTypeAdditionalList == null)
                {
                    return mediaType.ToString();
                }

                // Both parts set: the main media type comes first.
                String mediaList = mediaType.ToString() + "," + mediaTypeAdditionalList.ToString();
                return mediaList;
            }

            Log.LogWarn("No media types on which to match destinations.  Did you forget to SetPropertyValue MEDIA_TYPE and/or MEDIA_TYPE_ADDITIONAL_LIST?");
            return "";
        }

        /// <summary>
        /// Removes the order's resources and then the order itself. Failures are only logged as
        /// warnings, so the caller's error result stands unchanged.
        /// </summary>
        private void DeleteOrder(IBusinessObj order)
        {
            if (order == null)
            {
                return;
            }

            try
            {
                // The cast assumes the factory returns an OrderCollection for this name; a
                // different type throws and is caught below.
                OrderCollection orderCollection = (OrderCollection)mBOFactory.GetBO("OrderCollection");
                Object [] orderIds = { order.Id };
                // Resources are cleaned before the order record, following the order of the two
                // calls.
                orderCollection.CleanupOrderResources(orderIds);
                orderCollection.CleanupOrders(orderIds);
            }
            catch (Exception e)
            {
                Log.LogWarn("Exception caught when deleting BO order with order id = {0}: {1}", order.Id, e.ToString());
            }
        }

        /// <summary>
        /// Each configured check runs only if its bool value exists and is true; the first one that
        /// fails records its error type and returns false. GetFileData turns that into -10012.
        /// </summary>
        private bool OrderHasRequiredData()
        {
            // An absent ISIOrderConverter\RequiredData key turns every check off.
            if (!Cfg.KeyExists(KEY_CONFIG_REQUIRED_DATA))
            {
                // no such config section means "no required data"
                return true;
            }

            // Read before its switch is tested, so a missing VendorOrderID element costs nothing
            // when the check is off.
            String vendorOrder = VendorOrder;
            if (Cfg.ValueExists(KEY_CONFIG_REQUIRED_DATA, VALUE_VENDOR_ORDER_ID)
                && Cfg.GetBool(KEY_CONFIG_REQUIRED_DATA, VALUE_VENDOR_ORDER_ID))
            {
                if (vendorOrder == null || vendorOrder.Length == 0)
                {
                    mISIErrorHelper.AddError(ISIValidationErrors.ErrorType.ERR_REQUIRED_INFO_MISSING, AdditionalDataAsArray("OrderFileName", Safe(mOrderFileName)));
                    Log.LogErr("ISIOrderConverter.OrderHasRequiredData missing vendor order ID in order file {0}", Safe(mOrderFileName));
                    return false;
                }
            }

            String lastName = ConsumerLastName;
            if (Cfg.ValueExists(KEY_CONFIG_REQUIRED_DATA, VALUE_CONSUMER_LAST_NAME)
                && Cfg.GetBool(KEY_CONFIG_REQUIRED_DATA, VALUE_CONSUMER_LAST_NAME))
            {
                if (lastName == null || lastName.Length == 0)
                {
                    mISIErrorHelper.AddError(ISIValidationErrors.ErrorType.REQ_CUSTOMER_INFO_MISSING, AdditionalDataAsArray("OrderFileName", Safe(mOrderFileName)));
                    Log.LogErr("ISIOrderConverter.OrderHasRequiredData missing consumer last name in order file {0}", Safe(mOrderFileName));
                    return false;
                }
            }

            String phone = ConsumerDayPhone;
            if (Cfg.ValueExists(KEY_CONFIG_REQUIRED_DATA, VALUE_CONSUMER_PHONE)
                && Cfg.GetBool(KEY_CONFIG_REQUIRED_DATA, VALUE_CONSUMER_PHONE))
            {
                if (phone == null || phone.Length == 0)
                {
                    mISIErrorHelper.AddError(ISIValidationErrors.ErrorType.REQ_CUSTOMER_PHONE_MISSING, AdditionalDataAsArray("OrderFileName", Safe(mOrderFileName)));
                    Log.LogErr("ISIOrderConverter.OrderHasRequiredData missing consumer phone number in order file {0}", Safe(mOrderFileName));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Creates orderAttrs when it is null and adds order attributes derived from the XML,
        /// config and file name. They overwrite same-named "order." attributes that were set
        /// through SetAttributeValue.
        /// </summary>
        private void GetOrderAttributesFromISIXML(ref Dictionary<string, object> orderAttrs)
        {
            VendorDetailsType vendorDetails;
            SourceServiceType sourceService;
            SplitOrderDetailsType splitOrderDetails;

            vendorDetails = this.VendorDetails;
            sourceService = this.SourceService;
            splitOrderDetails = this.SplitOrderDetails;

            // Don't want a null pointer
            if (orderAttrs == null)
                orderAttrs = new Dictionary<string, object>();

            //  ------------------------------  Net2Retail  ---------------------------------

            if (String.Compare(Cfg.GetString(FILE_CONFIG, "OriginatingClient", ""), "Net2Retail", true) == 0)
            {
                // The flag is true only when the configured OriginatingClient equals "Net2Retail",
                // ignoring case; otherwise it is false.
                orderAttrs["Net2Retail"] = true;
            }
            else
            {
                orderAttrs["Net2Retail"] = false;
            }

            //  ------------------------------  NetPartnerOrderID  --------------------------

            // We may want to put the derivation of NetPartnerOrderID into a virtual function, so
            // customized order converters can do this "their way"
            if (!DeduceNetPartnerOrderIdFromFilename(orderAttrs) && mOrder != null && mOrder.ID != null)
            {
                // The file name wins over the XML order ID. For example, an ID of "A123" becomes
                // "A123_0".
                orderAttrs["NetPartnerOrderID"] = BuildNetOrderId(mOrder.ID, true, 0);
            }

            // Retailer Order ID
            if (mOrder != null)
            {
                // Only dates that the database accepts are used
                if (mOrder.date.Year >= 1753) // min acceptable year is 1753
                {
                    // A default DateTime has year 1, so an order without a real date does not set
                    // this attribute.
                    orderAttrs["NetCreationDate"] = mOrder.date;
                }
            }


            //  ------------------------------  NetReprint  ---------------------------------

            // Is the order a reprint?
            if (mOrder != null && mOrder.type == Velneto.RetailPlatform.ISIXML.OrderType.reorder)
            {
                // The reorder order type marks a reprint directly.
                orderAttrs["NetReprint"] = true;
            }
            // Backward compatibility
            else
            {
                orderAttrs["NetReprint"] = false;
                object value;
                // Otherwise the suffix of NetPartnerOrderID decides. "A123_2" has a redo count of
                // 2 and is a reprint; "A123_0" and "A123" are not. IDs built by BuildNetOrderId
                // always end in "_0", so only IDs taken from the file name can mark a reprint
                // here.
                if (orderAttrs.TryGetValue("NetPartnerOrderID", out value))
                {
                    String netPartnerOrderId = (String)value;
                    String isiOrderId;
                    bool redoCountSpecified;
                    int redoCount;

                    // The value is cast to string because both ways of setting NetPartnerOrderID
                    // above store a string.
                    BreakDownNetOrderId(netPartnerOrderId, out isiOrderId, out redoCountSpecified, out redoCount);

                    if (redoCountSpecified && redoCount > 0)
                    {
                        orderAttrs["NetReprint"] = true;
                    }
                }
            }

            //  ------------------------------ NetPartnerID  --------------------------------

            // We may want to put the derivation of NetPartnerID into a virtual function, so
            // customized order converters can do this "their way"
            if (!DeduceNetPartnerIdFromFilename(orderAttrs) && sourceService != null && sourceService.netId != null)
            {
                // As with the order id, a netId taken from the file name overrides the
                // SourceService netId.
                orderAttrs["NetPartnerID"] = sourceService.netId;
            }

            //  ------------------------------ NetVendorID  ---------------------------------

            if (vendorDetails != null && vendorDetails.VendorID != null)
            {
                // Copied only when the element is present; an empty VendorID is still copied here,
                // unlike in the VendorID property.
                orderAttrs["NetVendorID"] = vendorDetails.VendorID;
            }

            //  ------------------------------ ExternalOrderNumber   -----------------------------

            if (vendorDetails != null && vendorDetails.VendorOrderID != null)
            {
                orderAttrs["ExternalOrderNumber"] = vendorDetails.VendorOrderID;
            }


            //  ---------------------------- NetPartnerParentOrderID  ----------------------

            if (splitOrderDetails != null && splitOrderDetails.ParentOrderID != null)
            {
                // Only split orders carry a parent order id.
                orderAttrs["NetPartnerParentOrderID"] = splitOrderDetails.ParentOrderID;
            }


            //  ---------------------------------- Branding    -----------------------------------

            String branding = OrderPropertiesDetailsBranding;
            // Null branding leaves NetBrand unset rather than clearing it.
            if (branding != null)
                orderAttrs["NetBrand"] = branding;
        }

        /// <summary>
        /// Returns the value of the first OrderPropertiesDetails entry whose Key is "Branding",
        /// ignoring case, or null. It is virtual, so a derived converter can change both NetBrand
        /// and the NetBrand order attribute.
        /// </summary>
        protected virtual String OrderPropertiesDetailsBranding
        {
            get
            {
                String vendorBrand = null;

                ExtensibleDataType[] elements = OrderPropertiesDetails;
                if (elements != null)
                {
                    for (int index = 0; index < elements.Length; ++index)
                    {
                        // The loop stops at the first match, so later "Branding" entries are
                        // ignored.
                        ExtensibleDataType customAttributeElement = elements[index];

                        // We only care about the ones with a key value of "Branding"
                        if (String.Compare(customAttributeElement.Key, "Branding", true) == 0)
                        {
                            // pick the first
                            vendorBrand = customAttributeElement.Value;
                            break;
                        }//if
                    }//for
                }//if

                return vendorBrand;
            }
        }

        /// <summary>
        /// Returns true and sets NetPartnerOrderID when the file name follows the netId format. In
        /// that case GetOrderAttributesFromISIXML does not fall back to the XML order ID.
        /// </summary>
        private bool DeduceNetPartnerOrderIdFromFilename(Dictionary<string, object> orderAttrs)
        {
            // Derive NetId and NetOrderId from the Order filename, if possible
            String netId;
            String netOrderId;
            DeduceNetIdAndNetOrderIdFromFilename(out netId, out netOrderId);

            // Did we successfully read the info from the order filename?
            if (netOrderId != null)
            {
                orderAttrs["NetPartnerOrderID"] = netOrderId;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Re-parses the file name independently and sets NetPartnerID from it. Because both parts
        /// come from the same parse, either both of these helpers succeed or neither does.
        /// </summary>
        private bool DeduceNetPartnerIdFromFilename(Dictionary<string, object> orderAttrs)
        {
            // Derive NetId and NetOrderId from the Order filename, if possible
            String netId;
            String netOrderId;
            DeduceNetIdAndNetOrderIdFromFilename(out netId, out netOrderId);

            // Did we successfully read the info from the order filename?
            if (netId != null)
            {
                orderAttrs["NetPartnerID"] = netId;
                return true;
            }
            return false;
        }

        /// <summary>
        /// For example, "5(ABCDE)1234_XML.ISI" has "(" at 1, ")" at 7 and "_xml.isi" at 12. The
        /// length 5 matches the 5 characters between the parentheses, so netId is "ABCDE" and
        /// netOrderId is "1234". Any mismatch leaves both outputs null.
        /// </summary>
        private void DeduceNetIdAndNetOrderIdFromFilename(out String netId, out String netOrderId)
        {
            netId = null;
            netOrderId = null;

            // Format for ISI XML filenames:
            //     {Length-of-NetId}({NetId}){NetOrderId}_XML.ISI


            string filename = Path.GetFileName(mOrderFileName);
            // Path.GetFileName returns null for a null path, which happens before any order has
            // been read.
            if (filename == null)
            {
                return;
            }

            // The "(" must not be the first character, so at least one length digit comes before
            // it.
            int openParenIndex = filename.IndexOf('(');
            if (openParenIndex <= 0)
            {
                return;
            }

            // Only the first ")" is used; it must follow the "(".
            int closeParenIndex = filename.IndexOf(')');
            if (closeParenIndex < openParenIndex)
            {
                return;
            }

            // The suffix test ignores case, and the suffix must start at least two characters
            // after ")", which guarantees a non-empty netOrderId.
            int xmlDotIsiIndex = filename.ToLower().IndexOf("_xml.isi");
            if (xmlDotIsiIndex < closeParenIndex + 2)
            {
                return;
            }

            // The first part before the open parenthesis must be an integer,
            // then the length of the netId
            int netIdLen = 0;
            try
            {
                // A non-numeric prefix makes the parse throw; the empty catch leaves the length at
                // 0, which the next check rejects.
                netIdLen = int.Parse(filename.Substring(0, openParenIndex));
            }
            catch
            {
            }
            // A length of zero or below means the file name does not follow the format.
            if (netIdLen < 1)
            {
                return;
            }


            // Last, the length specified in the first part must match the length 
            // that we see in the netId in the second part
            if (netIdLen != (closeParenIndex - openParenIndex - 1))
            {
                // For example, "4(ABCDE)1234_XML.ISI" declares 4 but encloses 5 characters, so
                // nothing is deduced from it.
                return;
            }


            // At this point the declared length equals the text between the parentheses.
            netId = filename.Substring(openParenIndex + 1, netIdLen);
            // Everything between ")" and the suffix becomes the order id, including any "_n" redo
            // suffix.
            netOrderId = filename.Substring(closeParenIndex + 1, xmlDotIsiIndex - closeParenIndex - 1);
        }

        /// <summary>
        /// Maps consumer details and the consumer address onto customer attribute names, skipping
        /// null and empty fields. customerAttrs stays null when the order has neither consumer
        /// details nor a consumer address.
        /// </summary>
        private void GetCustomerAttributesFromISIXML(ref Dictionary<string, object> customerAttrs)
        {
            ConsumerDetailsType consumerDetails;
            AddressType consumerAddressDetails;

            // do the work
            consumerDetails = this.ConsumerDetails;
            consumerAddressDetails = this.ConsumerAddressBlock;

            // Returning before the dictionary is created lets CreateShoppingCart skip the customer
            // loop entirely.
            if (consumerDetails == null && consumerAddressDetails == null)
            {
                // nothing to do
                return;
            }

            // Don't want null pointer access below
            if (customerAttrs == null)
                customerAttrs = new Dictionary<string, object>();


            // Add the consumer ID, if there is one
            if (consumerDetails != null &&
                consumerDetails.ConsumerID != null &&
                consumerDetails.ConsumerID.Length > 0)
            {
                // Stored under "customerId", while CreateShoppingCart sets "customerid" separately
                // from the ConsumerID property.
                customerAttrs["customerId"] = consumerDetails.ConsumerID;
            }

            if (consumerAddressDetails == null)
            {
                // nothing more to do......
                return;
            }

            // Norm: ISIXML has Name, Initial, FirstName - whereas we have LastName, FirstName, MiddleInitial
            if (consumerAddressDetails.FirstName != null && consumerAddressDetails.FirstName.Length > 0)
            {
                // Each field is set only when non-empty, so an empty XML value never replaces a
                // "customer." attribute from config.
                customerAttrs["firstName"] = consumerAddressDetails.FirstName;
            }
            if (consumerAddressDetails.Name != null && consumerAddressDetails.Name.Length > 0)
            {
                customerAttrs["lastName"] = consumerAddressDetails.Name;
            }
            if (consumerAddressDetails.Address1 != null && consumerAddressDetails.Address1.Length > 0)
            {
                customerAttrs["address1"] = consumerAddressDetails.Address1;
            }
            if (consumerAddressDetails.Address2 != null && consumerAddressDetails.Address2.Length > 0)
            {
                customerAttrs["address2"] = consumerAddressDetails.Address2;
            }
            if (consumerAddressDetails.Address3 != null && consumerAddressDetails.Address3.Length > 0)
            {
                if (customerAttrs.ContainsKey("address2"))
                {
                    // Address3 is appended to address2 with a newline. For example, "Apt 2" and
                    // "Bldg C" give "Apt 2\nBldg C". Without address2, Address3 becomes address2
                    // on its own.
                    customerAttrs["address2"] = (string)customerAttrs["address2"] + "\n" + consumerAddressDetails.Address3;
                }
                else
                {
                    customerAttrs["address2"] = consumerAddressDetails.Address3;
                }
            }
            if (consumerAddressDetails.City != null && consumerAddressDetails.City.Length > 0)
            {
                customerAttrs["city"] = consumerAddressDetails.City;
            }
            if (consumerAddressDetails.State != null && consumerAddressDetails.State.Length > 0)
            {
                customerAttrs["stateProvince"] = consumerAddressDetails.State;
            }
            if (consumerAddressDetails.ZipCode != null && consumerAddressDetails.ZipCode.Length > 0)
            {
                customerAttrs["postalCode"] = consumerAddressDetails.ZipCode;
            }
            // The country is the enum member name from the locale; without a locale, no country is
            // set.
            if (consumerAddressDetails.Locale != null)
            {
                // required field, but what if it is null - no crash now
                customerAttrs["country"] = consumerAddressDetails.Locale.country.ToString();
            }
            if (consumerAddressDetails.Email != null && consumerAddressDetails.Email.Length > 0)
            {
                customerAttrs["email"] = consumerAddressDetails.Email;
            }
            if (consumerAddressDetails.Phone != null && consumerAddressDetails.Phone.Length > 0)
            {
                customerAttrs["phone1"] = consumerAddressDetails.Phone;
            }
            if (consumerAddressDetails.Area != null && consumerAddressDetails.Area.Length > 0)
            {
                customerAttrs["area"] = consumerAddressDetails.Area;
            }
        }

        /// <summary>
        /// Resolves the payment method: the XML value is looked up in lower case under
        /// ISIOrderConverter\PaymentMethods. Without a mapping, DefaultPaymentMethod (if
        /// configured) replaces it, even when the XML gave a method. Otherwise the XML value, or
        /// "", is kept.
        /// </summary>
        private void GetPaymentAttributesFromISIXML(ref Dictionary<string, object> paymentAttrs)
        {
            PaymentDetailsType paymentDetails = this.PaymentDetails;
            string paymentMethod = "";

            // do the work
            if (paymentDetails != null && paymentDetails.PaymentMethod != null)
            {
                paymentMethod = paymentDetails.PaymentMethod;
            }

            // We need to convert some from ISI to RP paradigm
            if (Cfg.ValueExists(@"ISIOrderConverter\PaymentMethods", paymentMethod.ToLower()))
            {
                // For example, "Visa" is looked up as "visa", and the configured value becomes the
                // method.
                paymentMethod = Cfg.GetString(@"ISIOrderConverter\PaymentMethods", paymentMethod.ToLower());
            }
            else if (Cfg.ValueExists(FILE_CONFIG, "DefaultPaymentMethod"))
            {
                // The default also applies when the XML had no payment method, whose lookup key is
                // "".
                paymentMethod = Cfg.GetString(FILE_CONFIG, "DefaultPaymentMethod");
            }

            // Don't want null pointer access below
            if (paymentAttrs == null)
                paymentAttrs = new Dictionary<string, object>();

            // Always written, so the cart always receives a PaymentMethod attribute.
            paymentAttrs["PaymentMethod"] = paymentMethod;
        }

        /// <summary>
        /// Always fills orderCurrency, total and subtotal. XML prices are used only when the order
        /// has a Pricing element and at least one Priceable line; otherwise the values are null, -1
        /// and -1.
        /// </summary>
        private void GetOrderPricingAttributesFromISIXML(ref Dictionary<string, object> pricingAttrs)
        {
            OrderPricingType pricing;
            pricing = this.Pricing;
            decimal total = -1, subTotal = -1;

            if (pricingAttrs == null)
            {
                pricingAttrs = new Dictionary<string, object>();
            }

            // Only orders with price fields get their pricing copied
            if (pricing != null && mOrderIsPriced)
            {
                // Without a priced line, Pricing is ignored even when present.
                pricingAttrs["orderCurrency"] = pricing.currency;
                pricingAttrs["total"] = pricing.Total;
                if (pricing.SubTotalSpecified)
                {
                    pricingAttrs["subtotal"] = pricing.SubTotal;
                }
                else
                {
                    // Without SubTotal, subtotal falls back to Total.
                    pricingAttrs["subtotal"] = pricing.Total;
                }
            }
            else
            {
                // The -1 values come from the decimals initialized above, so they are decimals
                // rather than integers.
                pricingAttrs["orderCurrency"] = null;
                pricingAttrs["total"] = total;
                pricingAttrs["subtotal"] = subTotal;
            }
        }

        /// <summary>
        /// Builds order-level charges: taxes not calculated at checkout first, then the charge and
        /// promotion lines that no product line refers to. Checkout-calculated taxes go into the
        /// invoice comments instead.
        /// </summary>
        private void GetOrderChargesFromISIXML(ref List<Charge> charges)
        {
            if (charges == null)
            {
                charges = new List<Charge>();
            }

            // 1 - The ISIXML Pricing element
            OrderPricingType pricing = this.Pricing;

            // Is there a Taxes element -> no more Tax element under Pricing
            if (pricing != null && pricing.Taxes != null)
            {
                // Each tax becomes its own Tax charge tagged "Custom", with one copy.
                OrderPricingTypeTaxes[] taxes = pricing.Taxes;

                foreach (OrderPricingTypeTaxes tax in taxes)
                {
                    // We'll add a charge if the type of tax is not 'CalculatedAtCheckout'
                    if (String.Compare("CalculatedAtCheckout", tax.Type, true) != 0)
                    {
                        Charge shippingTax = new Charge();
                        shippingTax.ChargeType = Velneto.RetailPlatform.BusinessObjects.ChargeType.Tax;
                        shippingTax.ChargeTag = "Custom";
                        // The tag numbers charges by their position in the list. For example, the
                        // first tax is "OrderCharge_0", and a charge line after two taxes is
                        // "OrderCharge_2".
                        shippingTax.ChargeDestinationTag = "OrderCharge_" + charges.Count.ToString();

                        // priority is tax.desc (TaxDescription), then tax.Type
                        if (tax.desc != null && tax.desc.Length > 0)
                        {
                            shippingTax.Name = tax.desc;
                        }
                        else
                        {
                            shippingTax.Name = tax.Type;
                        }

                        shippingTax.NumberOfCopies = 1;
                        // The XML percentage is divided by 100 before it is stored on the charge.
                        shippingTax.Percentage = (tax.Percentage / 100);
                        shippingTax.Value = tax.Value;

                        charges.Add(shippingTax);
                    }
                }
            }

            // 2 - ISIXML OrderLine elements - all these are order charges
            foreach (String orderLineID in mChargeOrderLines.Keys)
            {
                // Lines are taken in dictionary enumeration order, so the tag numbers follow that
                // order.
                OrderLine orderLine = mChargeOrderLines[orderLineID];

                // Only the Order line item charges are added here (those charges with no order line item reference)
                bool bIsOrderCharge = (orderLine.IDsOfReferringOrderLines == null || orderLine.IDsOfReferringOrderLines.Count == 0);

                if (bIsOrderCharge)
                {
                    Charge charge = new Charge();
                    charge.ChargeType = orderLine.ChargeType;
                    charge.ChargeTag = orderLine.OrderLineTag;
                    // The numbering continues from the taxes, so tags stay unique across both
                    // sources.
                    charge.ChargeDestinationTag = "OrderCharge_" + charges.Count.ToString();

                    charge.Name = orderLine.Name;
                    charge.NumberOfCopies = orderLine.Quantity;
                    charge.UPC = orderLine.UPC;
                    charge.UnitPrice = orderLine.UnitPrice;
                    charge.TotalPrice = orderLine.TotalPrice;

                    charges.Add(charge);
                }
            }
        }

        /// <summary>
        /// Turns each delivery item whose DeliveryAddressID resolves to an address into an
        /// RpAddress. It returns null when the order has no DeliveryDetails, and an empty list when
        /// no address resolves.
        /// </summary>
        private List<IRpAddress> GetDeliveryAddressesFromISIXML()
        {
            // convert from array of DeliveryItemTypes to List of IRpAddresses
            List<IRpAddress> ret = null;

            DeliveryItemType[] deliveryItems = this.DeliveryDetails;
            // The DeliveryDetails property is read twice, once for this test and once above for
            // the array.
            if (this.DeliveryDetails != null)
            {
                ret = new List<IRpAddress>();

                foreach (DeliveryItemType deliveryItem in deliveryItems)
                {
                    // Items without an address id, or whose id matches no address, are skipped
                    // silently.
                    AddressType deliveryAddress = GetDeliveryAddressBlock(deliveryItem);
                    if (deliveryAddress != null)
                    {
                        // Each field is copied only when present and non-empty, so unset fields
                        // keep RpAddress defaults.
                        RpAddress address = new RpAddress();

                        // delivery addresses are shipping addresses
                        address.AddressType = 2;

                        if (deliveryAddress.FirstName != null && deliveryAddress.FirstName.Length > 0)
                        {
                            address.FirstName = deliveryAddress.FirstName;
                        }
                        if (deliveryAddress.Name != null && deliveryAddress.Name.Length > 0)
                        {
                            address.LastName = deliveryAddress.Name;
                        }
                        if (deliveryAddress.Address1 != null && deliveryAddress.Address1.Length > 0)
                        {
                            address.Address1 = deliveryAddress.Address1;
                        }
                        if (deliveryAddress.Address2 != null && deliveryAddress.Address2.Length > 0)
                        {
                            address.Address2 = deliveryAddress.Address2;
                        }
                        if (deliveryAddress.Address3 != null && deliveryAddress.Address3.Length > 0)
                        {
                            // Unlike the customer mapping, Address3 is not joined with a newline:
                            // it moves up into an empty Address2, or else becomes Address3.
                            if (address.Address2 == null)
                            {
                                address.Address2 = deliveryAddress.Address3;
                            }
                            else
                            {
                                address.Address3 = deliveryAddress.Address3;
                            }
                        }
                        if (deliveryAddress.City != null && deliveryAddress.City.Length > 0)
                        {
                            address.City = deliveryAddress.City;
                        }
                        if (deliveryAddress.State != null && deliveryAddress.State.Length > 0)
                        {
                            address.StateProvince = deliveryAddress.State;
                        }
                        if (deliveryAddress.ZipCode != null && deliveryAddress.ZipCode.Length > 0)
                        {
                            address.PostalCode = deliveryAddress.ZipCode;
                        }
                        if (deliveryAddress.Locale != null)
                        {
                            // Both country and language come from the locale as enum member names.
                            address.Country = deliveryAddress.Locale.country.ToString();
                            address.LanguageName = deliveryAddress.Locale.language.ToString();
                        }
                        if (deliveryAddress.Email != null && deliveryAddress.Email.Length > 0)
                        {
                            address.Email = deliveryAddress.Email;
                        }
                        if (deliveryAddress.Phone != null && deliveryAddress.Phone.Length > 0)
                        {
                            address.Phone1 = deliveryAddress.Phone;
                        }
                        if (deliveryAddress.Area != null && deliveryAddress.Area.Length > 0)
                        {
                            address.Area = deliveryAddress.Area;
                        }
                        if (deliveryAddress.CompanyName != null && deliveryAddress.CompanyName.Length > 0)
                        {
                            address.Company = deliveryAddress.CompanyName;
                        }
                        if (deliveryAddress.Initial != null && deliveryAddress.Initial.Length > 0)
                        {
                            address.MiddleInitial = deliveryAddress.Initial;
                        }
                        if (deliveryAddress.Salutation != null && deliveryAddress.Salutation.Length > 0)
                        {
                            address.Salutation = deliveryAddress.Salutation;
                        }
                        if (deliveryAddress.Title != null && deliveryAddress.Title.Length > 0)
                        {
                            address.Title = deliveryAddress.Title;
                        }

                        // finally, add it to the list that we are returning....
                        ret.Add(address);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Appends the descriptions of taxes calculated at checkout to invoiceComments, separated
        /// by ";". Taxes of that type without a description are skipped. A null or empty input is
        /// replaced by the first description.
        /// </summary>
        private void
        AddCalculatedAtCheckoutTaxToInvoiceComments(ref String invoiceComments)
        {
            OrderPricingType pricing = this.Pricing;

            if ((pricing != null) && (pricing.Taxes != null))
            {
                OrderPricingTypeTaxes[] taxes = pricing.Taxes;

                foreach (OrderPricingTypeTaxes tax in taxes)
                {
                    // The type test ignores case, matching the one GetOrderChargesFromISIXML uses
                    // to exclude these taxes from the charges.
                    if ((String.Compare("CalculatedAtCheckout", tax.Type, true) == 0) &&
                        (String.IsNullOrEmpty(tax.desc) ? false : true))
                    {
                        if ((invoiceComments == null) || (invoiceComments.Length == 0))
                        {
                            invoiceComments = tax.desc;
                        }
                        else
                        {
                            // For example, "Gift" plus tax descriptions "VAT" and "Levy" give
                            // "Gift;VAT;Levy".
                            invoiceComments = String.Format("{0};{1}", invoiceComments, tax.desc);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Joins the text of every "InvoiceComment" message (type compared ignoring case) with ";".
        /// For example, "Gift wrap" and "Rush" give "Gift wrap;Rush". It returns null rather than
        /// "" when there are none.
        /// </summary>
        private String
        GetOrderInvoiceCommentsAttributeFromISIXML()
        {
            String strInvoiceComments = null;
            MessageDetailType[] invoiceMessages = this.MessageDetailList;
            StringBuilder bldrInvoiceComments = new StringBuilder();

            if (invoiceMessages != null)
            {
                // Messages of other types, and empty texts, are skipped.
                foreach (MessageDetailType message in invoiceMessages)
                {
                    if ((String.Compare("InvoiceComment", message.MessageDetailType1, true) == 0) &&
                        (String.IsNullOrEmpty(message.MessageDetailText) ? false : true))
                    {
                        if (bldrInvoiceComments.Length > 0)
                        {
                            // The separator is added only between texts, never at the start.
                            bldrInvoiceComments.AppendFormat(";{0}", message.MessageDetailText);
                        }
                        else
                        {
                            bldrInvoiceComments.Append(message.MessageDetailText);
                        }
                    }
                }
            }

            // Null for no comments lets CreateShoppingCart skip the invoicecomments attribute.
            if (bldrInvoiceComments.Length > 0)
                strInvoiceComments = bldrInvoiceComments.ToString();

            return strInvoiceComments;
        }


        /// <summary>
        /// The KPT mode applies only when FulfillmentOptions exist, ImageEnhancement is marked as
        /// specified, and it is true; every other case is None.
        /// </summary>
        private String OrderLevelOnRampEnhanceMode
        {
            get
            {
                if (FulfillmentOptions == null)
                {
                    return OnRampEnhancementNone;
                }
                if (!FulfillmentOptions.ImageEnhancementSpecified)
                {
                    return OnRampEnhancementNone;
                }
                if (!FulfillmentOptions.ImageEnhancement)
                {
                    return OnRampEnhancementNone;
                }

                // BuildAssetList then applies this to each asset, except those listing a KPT
                // manipulation.
                return OnRampEnhancementKPT;
            }
        }


        /// <summary>
        /// Defaults to cropping to fill. It is false only when FitOrFill is specified with a value
        /// other than Fill.
        /// </summary>
        private bool OrderLevelCropToFill
        {
            get
            {
                if (FulfillmentOptions == null)
                {
                    return true;
                }
                if (!FulfillmentOptions.FitOrFillSpecified)
                {
                    return true;
                }
                if (FulfillmentOptions.FitOrFill == FulfillmentOptionsTypeFitOrFill.Fill)
                {
                    return true;
                }

                // Passed to every product's Init as the order-level crop setting.
                return false;
            }
        }

        /// <summary>
        /// Appends "_" and the redo count, or 0 when none is given. For example, "A123" gives
        /// "A123_0", and a redo count of 2 gives "A123_2". A null or empty id gives "".
        /// </summary>
        private String BuildNetOrderId(String orderId, bool redoCountSpecified, int redoCount)
        {
            String netOrderId = orderId == null ? "" : orderId;

            // NetOrderId always ends in "_#" (where # is the retry count, 0 for new orders),
            // except when OrderID is zero-length, according to historical precedent
            if (netOrderId.Length > 0)
            {
                // Every caller in this class passes true with 0, so the suffix produced here is
                // "_0".
                netOrderId = netOrderId + "_" + (redoCountSpecified ? redoCount : 0);
            }

            return netOrderId;
        }

        // The netOrderId may contain a trailing underscore + retry count.
        //
        // When the retry count is found, 'redoCountSpecifed' is set to TRUE, else FALSE is used.
        // When redoCountSpecified is FALSE (no retry count), 'redoCount' will always output as 0
        // For compatibility with historical code, the orderId is output as-is, except that it cannot be null
        private void BreakDownNetOrderId(String netOrderId, out String orderId, out bool redoCountSpecified, out int redoCount)
        {
            // An empty id has no parts. A null id is not accepted, because Length is read
            // directly.
            if (netOrderId.Length < 1)
            {
                orderId = "";
                redoCount = 0;
                redoCountSpecified = false;
                return;
            }

            // The last underscore splits off the count, so ids may themselves contain underscores.
            int lastUnderscore = netOrderId.LastIndexOf("_");
            if (lastUnderscore == -1)
            {
                orderId = netOrderId;
                redoCount = 0;
                redoCountSpecified = false;
                return;
            }

            // The id is stripped at the last underscore even when the count turns out not to be a
            // number. For example, "A_B_x" gives "A_B" with no count, and "A_B_3" gives "A_B" with
            // count 3.
            orderId = netOrderId.Substring(0, lastUnderscore);

            try
            {
                // Convert.ToInt32 throws on "" or on non-digits. For example, "A123_" ends in the
                // catch with redoCountSpecified false.
                redoCount = Convert.ToInt32(netOrderId.Substring(lastUnderscore + 1));
                redoCountSpecified = true;
            }
            catch
            {
                redoCount = 0;
                redoCountSpecified = false;
            }
        }

        /// <summary>
        /// Looks up a language name in config. With a SourceService locale of language L and
        /// country C, the key LanguageMap\L is used if it exists, and within it value C if present,
        /// else "Default". Without such a key, LanguageMap\Default is used. It falls back to
        /// "English" with an error log when the chosen key or value is missing.
        /// </summary>
        private String GetLanguage()
        {
            String ret = "English";
            String keyForLanguageMap = @"ISIOrderConverter\LanguageMap";
            String defaultValue = "Default";
            // Only the SourceService locale counts here, not the consumer or delivery address
            // locales.
            LocaleType locale = SourceServiceLocale;
            if (locale != null)
            {
                // Format for shortcut - .Language+Country on Source Service element, always 
                String shortcut = keyForLanguageMap + @"\" + GetISILanguageString(locale.language);
                String languageCountry = GetISICountryString(locale.country);
                // The language subkey is switched to even when country C is missing there;
                // "Default" is then looked up inside that subkey.
                if (Cfg.KeyExists(shortcut))
                {
                    keyForLanguageMap = shortcut;
                    if (Cfg.ValueExists(keyForLanguageMap, languageCountry))
                    {
                        defaultValue = languageCountry;
                    }
                }
            }
            // Both the key and the value must exist; otherwise the "English" set at the start is
            // kept.
            if (Cfg.KeyExists(keyForLanguageMap) && Cfg.ValueExists(keyForLanguageMap, defaultValue))
            {
                ret = Cfg.GetString(keyForLanguageMap, defaultValue, "English");
            }
            else
            {
                // The log shows the key and value that were tried, which helps find the missing
                // config entry.
                Log.LogErr("GetLanguage using language = <{0}> since {1}\\{2} is missing", ret, keyForLanguageMap, defaultValue);
            }
            return ret;
            // ^ if any of the config items is missing, this call will default
            // to "English".  If none of the cnofig items is missing, but no
            // Language element is present in SourceService, that will
            // default to "English" too.
        }

        /// <summary>
        /// Enum.GetName returns null for values that are not defined members, so the config key
        /// then ends in an empty segment.
        /// </summary>
        private String GetISILanguageString(Language2Type type)
        {
            return Enum.GetName(typeof(Language2Type), type);
        }
        private String GetISICountryString(Country2Type type)
        {
            return Enum.GetName(typeof(Country2Type), type);
        }


        #endregion

        #region public for ISIOrderConverter only

        /// <summary>
        /// Setting this to false before GetFileData stops the converter from opening an AssetMap on
        /// the order folder, so asset existence is not checked against that folder.
        /// </summary>
        public bool CheckForAssetsDuringValidation
        {
            get
            {
                return mCheckThatAssetsExist;
            }
            set
            {
                mCheckThatAssetsExist = value;
            }
        }

        /// <summary>
        /// Compares the caller's netId and netOrderId with the ones deduced from the file name or,
        /// failing that, with the SourceService netId and the XML order ID, ignoring case. It then
        /// runs ValidateOrder. It returns true only when every comparison matched and ValidateOrder
        /// found no errors. A null argument skips its comparison.
        /// </summary>
        public bool Validate(String netId, String netOrderId)
        {
            bool checksOK = true;

            // Creates the error helper when Init has not run, so the mismatch errors below have
            // somewhere to go.
            if (mISIErrorHelper == null)
            {
                mISIErrorHelper = new ISIErrorHelper();
            }

            // We need to call GetFileData before Validate!!!!

            // check the filename to see if it matches the netPartnerId and netOrderId that the client passed us...
            String filenameNetId;
            String filenameNetOrderId;
            // When the file name does not follow the format, both values stay null and the XML
            // values are compared instead.
            DeduceNetIdAndNetOrderIdFromFilename(out filenameNetId, out filenameNetOrderId);



            // Check consistency between the ISIXML filename and the NetId and NetOrderId arguments passed in  --------------

            // NetId
            if (netId != null)
            {
                // A netId deduced from the file name takes precedence, and then the XML is not
                // compared at all.
                if (filenameNetId != null)
                {
                    if (String.Compare(netId, filenameNetId, true) != 0)
                    {
                        Log.LogErr("ISIOrderConverter.Validate(\"{0}\",\"{1}\"): netId deduced from ISIXML filename = \"{2}\" did not match", netId, Safe(netOrderId), filenameNetId);
                        ISIValidationErrors.Error err = new ISIValidationErrors.Error();
                        err.Type = ISIValidationErrors.ErrorType.ERR_NETIDS_DIFFER;
                        mISIErrorHelper.AddError(err, AdditionalDataAsArray("Expected", Safe(netId), "Actual", Safe(filenameNetId)));

                        checksOK = false;
                    }
                }
                else if (SourceService != null && SourceService.netId != null && String.Compare(netId, SourceService.netId, true) != 0)
                {
                    // A missing SourceService or netId in the XML means there is nothing to
                    // contradict the caller.
                    Log.LogErr("ISIOrderConverter.Validate(\"{0}\",\"{1}\"): netId in ISIXML file = \"{2}\" did not match", netId, Safe(netOrderId), SourceService.netId);
                    ISIValidationErrors.Error err = new ISIValidationErrors.Error();
                    err.Type = ISIValidationErrors.ErrorType.ERR_NETIDS_DIFFER;
                    mISIErrorHelper.AddError(err, AdditionalDataAsArray("Expected", Safe(netId), "Actual", Safe(SourceService.netId)));
                    checksOK = false;
                }
            }

            // NetOrderId
            if (netOrderId != null)
            {
                // The file-name order id may carry an "_n" redo suffix, so the caller must pass
                // the id in that same form.
                if (filenameNetOrderId != null)
                {
                    if (String.Compare(netOrderId, filenameNetOrderId, true) != 0)
                    {
                        Log.LogErr("ISIOrderConverter.Validate(\"{0}\",\"{1}\"): netOrderId deduced from ISIXML filename = \"{2}\" did not match", Safe(netId), netOrderId, filenameNetOrderId);
                        ISIValidationErrors.Error err = new ISIValidationErrors.Error();
                        err.Type = ISIValidationErrors.ErrorType.ERR_NETORDERIDS_DIFFER;
                        mISIErrorHelper.AddError(err, AdditionalDataAsArray("Expected", Safe(netOrderId), "Actual", Safe(filenameNetOrderId)));
                        checksOK = false;
                    }
                }
                else if (mOrder != null && mOrder.ID != null && String.Compare(netOrderId, mOrder.ID, true) != 0)
                {
                    // Here the comparison is with the plain XML order ID, without any "_0" suffix.
                    Log.LogErr("ISIOrderConverter.Validate(\"{0}\",\"{1}\"): netOrderId in ISIXML file = \"{2}\" did not match", Safe(netId), netOrderId, mOrder.ID);
                    ISIValidationErrors.Error err = new ISIValidationErrors.Error();
                    err.Type = ISIValidationErrors.ErrorType.ERR_NETORDERIDS_DIFFER;
                    mISIErrorHelper.AddError(err, AdditionalDataAsArray("Expected", Safe(netOrderId), "Actual", Safe(mOrder.ID)));
                    checksOK = false;
                }
            }
            // -------------------------------------------------------------------------------------------------------------



            // Finally, let's continue with our validation ...
            long validationResult = ValidateOrder();

            // Mismatch errors were recorded before ValidateOrder saved the log, so they are
            // included in it.
            if (validationResult == 0)
            {
                // ValidateOrder backs up only when it finds errors, so a mismatch alone needs its
                // own backup here.
                if (!checksOK)
                {
                    BackupOrderFile(mOrderFileName);
                }

                return checksOK;
            }


            // else fall-through to:
            return false;
        }

        /// <summary>
        /// Builds the additional-data array from alternating names and values, such as ("Expected",
        /// "X", "Actual", "Y").
        /// </summary>
        private static ISIValidationErrors.AdditionalData[] AdditionalDataAsArray(params string[] namesAndValues)
        {
            return ISIErrorHelper.AdditionalDataAsArray(namesAndValues);
        }

        /// <summary>
        /// Keeps null values readable in log messages and error data as the text "null".
        /// </summary>
        private String Safe(String s)
        {
            return (s == null ? "null" : s);
        }

        /// <summary>
        /// Casts each element to string, so null elements stay null and non-string elements throw
        /// InvalidCastException.
        /// </summary>
        private String[] AdditionalDataAsArray(params object[] data)
        {
            String[] ret = new String[data.Length];
            for (int index = 0; index < data.Length; index++)
            {
                ret[index] = (string)data[index];
            }
            return ret;
        }

        // Call before calling GetFileData: use for Unit Testing only
        public void SetOrderForUnitTesting(Velneto.RetailPlatform.ISIXML.Order order)
        {
            // GetFileData then uses this order instead of parsing the file, and may be called
            // again; the path passed to it must still exist. A failed GetFileData clears the
            // preset order.
            mOrder = order;
            mUnitTesting = true;
        }

        // Call after calling GetFileData, if you want a glimpse at the On-Ramp Enhance modes
        public String[] GetAssetsOnLineEnhanceModeForUnitTesting()
        {
            // Returns null when no assets were read, otherwise one mode per asset in dictionary
            // order.
            if (mAssets.Count == 0)
            {
                return null;
            }

            String[] enhanceModes = new String[mAssets.Count];
            int enhanceModeArrayIndex = 0;

            foreach (Asset a in mAssets.Values)
            {
                // Exposes the per-asset result of the enhance-mode rule in BuildAssetList.
                enhanceModes[enhanceModeArrayIndex] = a.OnRampEnhanceMode;
                ++enhanceModeArrayIndex;
            }

            return enhanceModes;
        }

        /// <summary>
        /// This function copies the order pathname to a safe location (including the error log file, if there is one)
        /// It returns false if the original order file pathname does not exist.
        /// </summary>
        /// <param name="orderFile">Pathname where .isi XML order file lives</param>
        /// <returns>True if we were able to backup the .isi file to the config-specified location, else false</returns>
        public bool BackupOrderFile(String orderFile)
        {
            // Copies the order file, and its .log when one exists, into the configured backup
            // folder. It first trims that folder to the configured maximum. Every failure is
            // logged and reported as false.
            try
            {
                // The switch is static, so it applies to every converter in the process.
                if (!mBackupsAllowed)
                {
                    Log.LogInfo("ISIOrderConverter.BackupOrderFile: back-up's are disabled");
                    return false;
                }
                else if (orderFile == null)
                {
                    Log.LogWarn("ISIOrderConverter.BackupOrderFile: null orderFile argument");
                    return false;
                }

                // The folder is resolved through config indirection on every call; a bad
                // configuration throws and ends in the catch below.
                String backupFileFolderName = BackupFolderName;
                String orderFileQualified = PathAccessorDude.Qualify(orderFile, true);
                String orderErrorFileQualified = ErrorLogPath(orderFileQualified);
                // For example, "C:\in\A.isi" with backup folder "D:\bak" goes to "D:\bak\A.isi",
                // and its log to "D:\bak\A.log".
                String orderFileAfterBackupPath = backupFileFolderName + Path.DirectorySeparatorChar + Path.GetFileName(orderFileQualified);
                String orderErrorFileAfterBackupPath = ErrorLogPath(orderFileAfterBackupPath);

                // The source is checked only after qualification, because relative or token paths
                // are resolved by the path accessor.
                if (!File.Exists(orderFileQualified))
                {
                    Log.LogWarn("ISIOrderConverter.BackupOrderFile: source orderFile, \"{0}\", does not exist", orderFile); 
                    return false;
                }

                // 'Null' behavior for backup folder non-existence: create it!
                if (!Directory.Exists(backupFileFolderName))
                {
                    // Creating the folder also lets MakeRoomFor list it without failing.
                    Directory.CreateDirectory(backupFileFolderName);
                }

                // Clear out target backup file and its error log, in case they already exist
                DeleteFile(orderFileAfterBackupPath);
                
                DeleteFile(orderErrorFileAfterBackupPath);

                // Clear out backup folder, if it is full
                MakeRoomFor(orderFileAfterBackupPath);

                // Stale copies were deleted before MakeRoomFor counted the folder, so a file that
                // is backed up again is not counted twice.
                File.Copy(orderFileQualified, orderFileAfterBackupPath, true);
                if (File.Exists(orderErrorFileQualified))
                {
                    // Without an error log, only the order file is copied, and the stale backup
                    // log has already been removed.
                    File.Copy(orderErrorFileQualified, orderErrorFileAfterBackupPath, true);
                }

                return true;
            }
            catch (Exception e)
            {
                Log.LogErr("Exception in ISIOrderConverter.BackupOrderFile(\"{0}\"): {1}", Safe(orderFile), e.ToString());
            }
            return false;
        }

        /// <summary>
        /// The config entry ISIOrderConverter\Backup\ConfigValueThatIdentifiesBackupLocation holds
        /// "Section\Value", split at the last backslash. For example, "Paths\OrderBackup" gives
        /// section "Paths" and value "OrderBackup"; that entry holds the folder path.
        /// </summary>
        private String BackupFolderName
        {
            get
            {
                // Text without a backslash makes Substring below throw, because LastIndexOf
                // returns -1.
                String backupLocationKey = Cfg.GetString(@"ISIOrderConverter\Backup", "ConfigValueThatIdentifiesBackupLocation");

                int lastSlash = backupLocationKey.LastIndexOf('\\');
                // Everything before the last backslash may itself contain backslashes, so nested
                // config sections work.
                String backupSection = backupLocationKey.Substring(0, lastSlash);
                String backupValue = backupLocationKey.Substring(lastSlash + 1);

                // The configured path is qualified, so it may use the same tokens as the other
                // paths in this class.
                return PathAccessorDude.Qualify(Cfg.GetString(backupSection, backupValue), true);
            }
        }

        /// <summary>
        /// Replaces the extension with ".log" in the same folder. For example, "C:\in\A.isi" gives
        /// "C:\in\A.log", and "C:\in\A.b.isi" gives "C:\in\A.b.log".
        /// </summary>
        private String ErrorLogPath(String isiPath)
        {
            String dir = Path.GetDirectoryName(isiPath);
            String orderErrorFileName = Path.GetFileNameWithoutExtension(isiPath);
            // Joined with the platform separator; a path without a directory part gives a name
            // that starts with the separator.
            String orderErrorFileQualified = dir + Path.DirectorySeparatorChar + orderErrorFileName + ErrorLogExtension;

            return orderErrorFileQualified;
        }

        // Keeps the number of ISI files in backupFolderName under the configured maximum
        private void MakeRoomFor(String backupFilePath)
        {
            // Counts files with the backup file's extension; error logs end in ".log" and are not
            // counted. If the count has reached MaxFilesToKeep, the oldest files are deleted
            // together with their logs, leaving room for one more. Failures are only logged, so
            // the backup still goes ahead.
            try
            {
                int maxCountOfBackupFiles = Cfg.GetInt(@"ISIOrderConverter\Backup", "MaxFilesToKeep");
                String backupFileDir = Path.GetDirectoryName(backupFilePath);
                String backupFileExtension = Path.GetExtension(backupFilePath);
                // Only the target's extension is matched, so other files in the folder never count
                // against the limit.
                String[] filePathsInFolder = Directory.GetFiles(backupFileDir, "*" + backupFileExtension);
                // At the limit, enough files are removed that the copy about to be made keeps the
                // folder at the maximum.
                if (filePathsInFolder.Length >= maxCountOfBackupFiles)
                {
                    // Sorting by last write time in UTC, ascending, puts the oldest files first.
                    Array.Sort(filePathsInFolder
                        , delegate(String x, String y)
                        {
                            return DateTime.Compare(File.GetLastWriteTimeUtc(x), File.GetLastWriteTimeUtc(y));
                        }
                    );

                    // Deletes count - max + 1 files. For example, with a maximum of 100, 100 files
                    // lose 1 and 102 files lose 3, leaving 99 before the new copy.
                    for (int index = 0; index <= (filePathsInFolder.Length - maxCountOfBackupFiles); index++)
                    {
                        // remove the oldest .isi files together with their error logs
                        DeleteFile(filePathsInFolder[index]);
                        // Each deleted file's log path is derived with ErrorLogPath, so the log
                        // goes with its order file.
                        DeleteFile(ErrorLogPath(filePathsInFolder[index]));
                    }
                }
            }
            catch (Exception e)
            {
                Log.LogWarn("Exception in ISIOrderConverter.MakeRoomFor(\"{0}\"): {1}", Safe(backupFilePath), e.ToString());
            }
        }


        /// <summary>
        /// Deletes the file if it exists; failures are logged as warnings and never thrown, so
        /// callers can treat it as best-effort.
        /// </summary>
        private void DeleteFile(String pathname)
        {
            try
            {
                if (File.Exists(pathname))
                {
                    // File.Delete fails on read-only files, so the attribute is cleared first.
                    Velneto.RetailPlatform.RpCommonCode.FileHelper.MakeFileWritable(pathname, Log);
                    File.Delete(pathname);
                }
            }
            catch (Exception e)
            {
                Log.LogWarn("Exception when deleting file \"{0}\": {1}", Safe(pathname), e.ToString());
            }
        }

        // This is a "sticky" setting, one-time setting for your process
        static bool mBackupsAllowed = true;
        #endregion
    }
}
