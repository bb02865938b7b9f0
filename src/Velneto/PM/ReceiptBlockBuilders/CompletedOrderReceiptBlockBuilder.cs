/*
 * Builds the lines of a completed-order receipt from a shopping cart, a pricing helper and flags
 * held in the shared block-builder data. DoBeginComposeReceipt runs first for each receipt. It
 * caches the cart, the sample flag, the pricing helper and which kinds of product the cart holds.
 * AddLineHandlers maps layout line names to private handlers that read this cached state. Each
 * handler returns the text nodes for its line: an empty list when there is nothing to print, or
 * null for customer-specific lines on a sample receipt. Most errors while reading cart or block
 * data are caught and give empty output.
 */
using System;
using System.Collections;
using System.Text;

using Velneto.PM.AppObjects;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.LabOrderIDGen;
using Velneto.RetailPlatform.ReceiptPrinting;
using Velneto.RetailPlatform.Media;
using Velneto.PM.EnablerManagement;
using Velneto.PM.ServicePrints;

namespace Velneto.PM.ReceiptBlockBuilders
{
	public class CompletedOrderReceiptBlockBuilder : KioskBlockBuilder
	{
        /// <summary>
        /// Layout line names that are registered in AddLineHandlers and also compared
        /// case-insensitively inside the shared handlers, to choose the name order or the street
        /// line.
        /// </summary>
        private const string _CUSTOMER_FULL_NAME = "CustomerFullName";
        private const string _CUSTOMER_FULL_NAME_LAST_FIRST = "CustomerFullNameLastFirst";
        private const string _CUSTOMER_STREET1 = "CustomerStreet1";
        private const string _CUSTOMER_STREET2 = "CustomerStreet2";

        private IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;
        private BlockBuilderHelper _bbhelper;
        /// <summary>
        /// Set for each receipt from SAMPLE_RECEIPT; when true, customer and item handlers return
        /// null and TotalPrints leaves out the count.
        /// </summary>
        private bool _isSample;
        private Velneto.PM.AppObjects.PricingHelper _pricingHelper;
        /// <summary>
        /// These two flags are passed into the pricing helper in DoBeginComposeReceipt; nothing in
        /// this class changes them from false.
        /// </summary>
        private bool _inclusiveTaxes=false;
        private bool _pricingEnabled=false;
        private bool _includeChargesRegardless=false;
        private bool _includeChargeAsItemSold=false;
        /// <summary>
        /// Product-kind flags copied from BlockBuilderHelper for each receipt; they decide whether
        /// the lab, gifting and hub order-ID lines print anything.
        /// </summary>
        private bool _existsLabProducts = false;
        private bool _existsGiftingProducts = false;
        private bool _existsApexProducts = false;
        private bool _existsHubProducts = false;
        /// <summary>
        /// Null when the cart could not be read; handlers that wrap their cart access in try blocks
        /// then print nothing.
        /// </summary>
        private IShoppingCart _cart = null;
        private LoggingHelper _log;

        public CompletedOrderReceiptBlockBuilder()
            : base()
        {
            _log = new LoggingHelper("CompletedOrderReceiptBlockBuilder");
        }

        protected override void DoBeginComposeReceipt()
        {
            // The three try blocks are independent, so a missing cart does not stop the sample
            // flag or the pricing helper from being read.
            try
            {
                _bbhelper = new BlockBuilderHelper(_blockBuilderData);
                // The cart and the product flags come from the same _blockBuilderData that the
                // handlers read later.
                _cart = (IShoppingCart)_blockBuilderData[BlockBuilderHelper.SHOPPING_CART_KEY];
                _existsLabProducts = _bbhelper.ExistsLabProducts;
                _existsGiftingProducts = _bbhelper.ExistsGiftingProducts;
                _existsApexProducts = _bbhelper.ExistsAPEXProducts;
                _existsHubProducts = _bbhelper.ExistsHubProducts;

            }
            catch (Exception)
            {
                // Without a cart, each customer handler's attribute lookup throws and is caught,
                // so those lines come out empty.
                _cart = null;
            }

            //Is this a sample or actual receipt?
            try
            {
                // Unboxing throws when the key is absent (null) or holds something other than a
                // bool, and the catch then treats the receipt as a real one.
                _isSample = (bool)_blockBuilderData[BlockBuilderHelper.SAMPLE_RECEIPT];
            }
            catch (Exception)
            {
                _isSample = false;
            }

            try
            {
                // A missing key gives null here, which makes the property assignments below throw;
                // the catch then leaves the helper null.
                _pricingHelper = (PricingHelper)_blockBuilderData[BlockBuilderHelper.PRICING_HELPER_KEY];

                // Only when pricing is off globally is the helper told whether to include charges
                // anyway, and that setting is applied before Refresh is called.
                if (!Velneto.PM.AppObjects.PricingHelper.PricingEnabled)
                {
                    _pricingHelper.IncludeChargesWhetherPricingHasBeenEnabled = _includeChargesRegardless;
                    _pricingHelper.Refresh();
                }

                // The inclusive-taxes setting is applied whether or not pricing is enabled.
                _pricingHelper.IncludeInclusiveTaxes = _inclusiveTaxes;

                _existsLabProducts = _bbhelper.ExistsLabProducts;
                _existsGiftingProducts = _bbhelper.ExistsGiftingProducts;

            }
            catch (Exception)
            {
                // GetNumberOfItems does not use this field; it reads the helper again from the
                // block data and catches its own errors.
                _pricingHelper = null;
            }
        }

        protected override void AddLineHandlers()
        {
			base.AddLineHandlers();
            // KioskName uses the generic label handler, which prints the media-text entries listed
            // in the line's field list.
            this._lineHandlerDelegates.Add("KioskName", new LineHandlerDelegate(LabelLineHandler));
            this._lineHandlerDelegates.Add("CustomerName", new LineHandlerDelegate(CustomerNameLineHandler));
            this._lineHandlerDelegates.Add("CustomerPhone", new LineHandlerDelegate(CustomerPhoneLineHandler));
            this._lineHandlerDelegates.Add("CustomerEmail", new LineHandlerDelegate(CustomerEmailLineHandler));
            // Both full-name variants share one handler, which reads lineName to choose the order;
            // the two street lines share a handler in the same way.
            this._lineHandlerDelegates.Add(_CUSTOMER_FULL_NAME, new LineHandlerDelegate(CustomerFullNameLineHandler));
            this._lineHandlerDelegates.Add(_CUSTOMER_FULL_NAME_LAST_FIRST, new LineHandlerDelegate(CustomerFullNameLineHandler));
            this._lineHandlerDelegates.Add(_CUSTOMER_STREET1, new LineHandlerDelegate(CustomerStreetLineHandler));
            this._lineHandlerDelegates.Add(_CUSTOMER_STREET2, new LineHandlerDelegate(CustomerStreetLineHandler));
            this._lineHandlerDelegates.Add("CustomerCityRegionPC", new LineHandlerDelegate(CustomerCityRegionPCHandler));
            this._lineHandlerDelegates.Add("ItemDescription", new LineHandlerDelegate(ItemDescriptionsLineHandler));
            this._lineHandlerDelegates.Add("TotalPrints", new LineHandlerDelegate(TotalPrintsHandler));
            this._lineHandlerDelegates.Add("CustomerOrStoreCopy", new LineHandlerDelegate(CompletedOrderCopyHandler));
            this._lineHandlerDelegates.Add("LabOrderID", new LineHandlerDelegate(LabOrderIDHandler));
            this._lineHandlerDelegates.Add("LabCustomerID", new LineHandlerDelegate(LabCustomerIDHandler));
            this._lineHandlerDelegates.Add("LabKioskID", new LineHandlerDelegate(LabKioskIDHandler));            
            this._lineHandlerDelegates.Add("GiftingOrderID", new LineHandlerDelegate(GiftingOrderIDHandler));   

        }

        private ArrayList ItemDescriptionsLineHandler(string lineName)
        {
            // For samples this returns null rather than an empty list, as the customer handlers
            // do.
            if (_isSample)
            {
                //If sample print do not add any line
                return null;
            }

            // Passing false hides amounts for ordinary products; ProcessLineItems still shows them
            // for gifting items.
            return ProcessLineItems(false);

        }

        private ArrayList CustomerNameLineHandler(string lineName)
        {
            if (_isSample)
            {
                //If sample print do not add any line
                return null;
            }

            ArrayList list = new ArrayList();

            try
            {
                //Get the customer name and prepare for printing
                string _customer_name = (string)_cart.GetCustomerAttribute("lastName");

                if (_customer_name != null)
                {
                    list.AddRange(CreateTextNodes(_textLineAttributes._format, _customer_name));
                }
            }
            catch (Exception)
            {
                //nothing to do here
            }

            return list;
        }

        private ArrayList CustomerFullNameLineHandler(string lineName)
        {
            if (_isSample)
            {
                //If sample print do not add any line
                return null;
            }

            ArrayList list = new ArrayList();
            try
            {
                //Get the customer last and fist name and prepare for printing
                string _last_name = (string)_cart.GetCustomerAttribute("lastName");
                string _first_name = (string)_cart.GetCustomerAttribute("firstName");
                // Missing names become empty strings so that the length checks below can decide
                // the separators.
                if (_last_name == null)
                {
                    _last_name = string.Empty;
                }

                if (_first_name == null)
                {
                    _first_name = string.Empty;
                }

                // If both names are empty, nothing is printed.
                if (0 < _last_name.Length || 0 < _first_name.Length)
                {
                    StringBuilder _sb = new StringBuilder();
                    // With first name F and last name L, CustomerFullNameLastFirst gives "L, F"
                    // and CustomerFullName gives "F L"; with only F set, both give "F".
                    if (string.Compare(_CUSTOMER_FULL_NAME_LAST_FIRST, lineName, true) == 0)
                    {
                        _sb.Append(_last_name);

                        if (0 < _last_name.Length && 0 < _first_name.Length)
                        {
                            _sb.Append(", ");
                        }

                        if (0 < _first_name.Length)
                        {
                            _sb.Append(_first_name);
                        }
                    }
                    else if (string.Compare(_CUSTOMER_FULL_NAME, lineName, true) == 0)
                    {
                        _sb.Append(_first_name);

                        if (0 < _first_name.Length && 0 < _last_name.Length)
                        {
                            _sb.Append(" ");
                        }

                        if (0 < _last_name.Length)
                        {
                            _sb.Append(_last_name);
                        }
                    }

                    // A lineName that matches neither constant leaves the builder empty, and an
                    // empty string is then still formatted into nodes.
                    list.AddRange(CreateTextNodes(_textLineAttributes._format, _sb.ToString()));
                }
            }
            catch (Exception)
            {
                //nothing to do here
            }

            return list;
        }

        private ArrayList CustomerStreetLineHandler(string lineName)
        {
            if (_isSample)
            {
                //If sample print do not add any line
                return null;
            }

            // A null or empty name returns null, unlike the empty list returned when the name
            // matches neither street constant.
            if (lineName == null || lineName.Length < 1)
            {
                return null;
            }

            ArrayList list = new ArrayList();

            try
            {

                //Get the appropriate customer street address line
                string _customer_address = null;
                // The match ignores case: CustomerStreet1 reads address1 and CustomerStreet2 reads
                // address2.
                if (string.Compare(_CUSTOMER_STREET1, lineName, true) == 0)
                {
                    _customer_address = (string)_cart.GetCustomerAttribute("address1");
                }
                else if (string.Compare(_CUSTOMER_STREET2, lineName, true) == 0)
                {
                    _customer_address = (string)_cart.GetCustomerAttribute("address2");
                }

                //If there is an address line to print, create nodes with the format attribute and add to the list
                if (_customer_address != null)
                {
                    list.AddRange(CreateTextNodes(_textLineAttributes._format, _customer_address));
                }
            }
            catch (Exception)
            {
                //nothing to do here
            }

            return list;
        }

        /// <summary>
        /// Prints the city attribute on its own line, with the same sample, null and exception
        /// rules as the other customer handlers.
        /// </summary>
        private ArrayList CustomerCityLineHandler(string lineName)
        {
            if (_isSample)
            {
                //If sample print do not add any line
                return null;
            }

            ArrayList list = new ArrayList();

            try
            {
                //Get the customer city and prepare for printing
                string _customer_city = (string)_cart.GetCustomerAttribute("city");

                if (_customer_city != null)
                {
                    list.AddRange(CreateTextNodes(_textLineAttributes._format, _customer_city));
                }
            }
            catch (Exception)
            {
                //nothing to do here
            }

            return list;
        }

        /// <summary>
        /// Prints the postalCode attribute on its own line, following the same rules as the city
        /// handler.
        /// </summary>
        private ArrayList CustomerPostalCodeLineHandler(string lineName)
        {
            if (_isSample)
            {
                //If sample print do not add any line
                return null;
            }

            ArrayList list = new ArrayList();

            try
            {
                //Get the customer postal code and prepare for printing
                string _customer_postal_code = (string)_cart.GetCustomerAttribute("postalCode");

                if (_customer_postal_code != null)
                {
                    list.AddRange(CreateTextNodes(_textLineAttributes._format, _customer_postal_code));
                }
            }
            catch (Exception)
            {
                //nothing to do here
            }

            return list;
        }

        /// <summary>
        /// Prints the stateProvince attribute on its own line, following the same rules as the city
        /// handler.
        /// </summary>
        private ArrayList CustomerRegionLineHandler(string lineName)
        {
            if (_isSample)
            {
                //If sample print do not add any line
                return null;
            }

            ArrayList list = new ArrayList();

            try
            {
                //Get the customer region and prepare for printing
                string _customer_region = (string)_cart.GetCustomerAttribute("stateProvince");

                if (_customer_region != null)
                {
                    list.AddRange(CreateTextNodes(_textLineAttributes._format, _customer_region));
                }
            }
            catch (Exception)
            {
                //nothing to do here
            }

            return list;
        }

        private ArrayList CustomerCityRegionPCHandler(string lineName)
        {
            if (_isSample)
            {
                //If sample print do not add any line
                return null;
            }

            ArrayList list = new ArrayList();

            try
            {
                // Builds "city, region postal" with separators only between parts that are
                // present: city C, region R and postal P give "C, R P"; region and postal alone
                // give "R P"; postal alone gives "P".
                StringBuilder _sb = new StringBuilder();

                // First, the city
                String _customer_city = (String)_cart.GetCustomerAttribute("city");
                if (_customer_city != null)
                {
                    _sb.Append(_customer_city);
                }

                // Then, the state
                String _customer_region = (String)_cart.GetCustomerAttribute("stateProvince");
                if (_customer_region != null)
                {
                    // Only null is tested, so an empty city string still puts ", " in front of the
                    // region.
                    if (_customer_city != null)
                    { 
                        _sb.Append(", ");
                    }
                    _sb.Append(_customer_region);
                }

                // Lastly, the zip code
                String _customer_postal_code = (String)_cart.GetCustomerAttribute("postalCode");
                if (_customer_postal_code != null)
                {
                    if (_customer_city != null || _customer_region != null)
                    { 
                        _sb.Append(" ");
                    }
                    _sb.Append(_customer_postal_code);
                }

                // Nothing is added when every part is null.
                if (0 < _sb.Length)
                {
                    list.AddRange(CreateTextNodes(_textLineAttributes._format, _sb.ToString()));
                }
            }
            catch (Exception)
            {
                // Nothing to do here
            }

            return list;
        }

        private ArrayList CustomerPhoneLineHandler(string lineName)
        {
            if (_isSample)
            {
                //If sample print do not add any line
                return null;
            }

            ArrayList list = new ArrayList();

            try
            {
                //Get the customer phone and prepare for printing
                string _customer_name = (string)_cart.GetCustomerAttribute("phone1");

                if (_customer_name != null)
                {
                    list.AddRange(CreateTextNodes(_textLineAttributes._format, _customer_name));
                }
            }
            catch (Exception)
            {
                //nothing to do here
            }

            return list;
        }

        private ArrayList CustomerEmailLineHandler(string lineName)
        {
            if (_isSample)
            {
                //If sample print do not add any line
                return null;
            }

            ArrayList list = new ArrayList();

            try
            {
                //Get the customer e-mail and prepare for printing
                string _customer_name = (string)_cart.GetCustomerAttribute("email");

                if (_customer_name != null)
                {
                    list.AddRange(CreateTextNodes(_textLineAttributes._format, _customer_name));
                }
            }
            catch (Exception)
            {
                //nothing to do here
            }

            return list;
        }

        private ArrayList OrderIDLineHandler(string lineName)
        {
            if (_isSample)
            {
                //If sample print do not add any line
                return null;
            }

            ArrayList list = new ArrayList();

            try
            {
                //Get the database ID and prepare for printing
                string orderId = (string)_blockBuilderData[BlockBuilderHelper.DATABASE_ORDER_ID];

                if (orderId != null)
                {
                    list.AddRange(CreateTextNodes(_textLineAttributes._format, orderId));
                }
            }
            catch (Exception)
            {
                //nothing to do here
            }

            return list;
        }

        private ArrayList LabelLineHandler(string lineName)
        {
            ArrayList list = new ArrayList();

            //--- Parse the comma delimited fields ---
            string[] fieldArray = Velneto.RetailPlatform.ReceiptPrinting.ReceiptBlockBuilderBase.SafeSplitTrim(_fieldList, ',');
            if (fieldArray == null)
            {
                //The attribute somehow didn't load. Get out.
                return list;
            }

            //--- Get the field from the media manager ---
            string[] returnArray = new string[fieldArray.Length];
            for (int i = 0; i < fieldArray.Length; i++)
            {
                returnArray[i] =_mm.GetTextString(fieldArray[i], _languageInUse);
            }

            // All the looked-up strings are laid out together by the line's format; FormatLineText
            // returns one string for each output line, and each becomes its own node.
            string[] linedText = FormatLineText(_textLineAttributes._format, returnArray);
            foreach (string s in linedText)
            {
                list.Add(this.CreateTextNode(s));
            }

            return list;
        }

        private ArrayList TotalPrintsHandler(string lineName)
        {
            ArrayList list = new ArrayList();
            // The item count appears only on the last page of the receipt.
            if (_currentPage == _numberOfPages )
            {
                int numItems = GetNumberOfItems();

                string numberItems = _mm.GetTextString("Receipt.NumItems", _languageInUse);
                
                TextLineNode[] ln = null;
                // Sample receipts still print the label, but without a count.
                if (_isSample)
                {
                    ln = CreateTextNodes(_textLineAttributes._format, numberItems);
                }
                else
                {
                    ln = CreateTextNodes(_textLineAttributes._format, numberItems + " " + numItems);
                }

                list.AddRange(ln);
            }

            return list;
        }

        private ArrayList CompletedOrderCopyHandler(string lineName)
        {
            //get the media manager string
            string copy = _mm.GetTextString("Receipt.CompletedOrderCopy", _languageInUse);

            //Add nodes and return list
            TextLineNode [] nodes = CreateTextNodes(_textLineAttributes._format, "*" + copy + "*");
            ArrayList list = new ArrayList();
            list.AddRange(nodes);

            return list;
        }

        private ArrayList LabOrderIDHandler(string lineName)
        {
            ArrayList list = new ArrayList();
            // Printed only when the cart holds lab or gifting products.
            if (_existsLabProducts ||
                _existsGiftingProducts)
            {
                string _customer_name = "";
                try
                {
                    //Get the customer ID and prepare for printing
                    _customer_name = (string)_cart.GetCustomerAttribute("customerId");
                }
                catch(Exception)
                {}

                string orderPhrase = _mm.GetTextString("Receipt.OrderID", _languageInUse);
                // With the APEX device enabled, the same value is labelled with the consumer-ID
                // text instead.
                if (EnablerManager.IsDeviceEnabled("APEX"))
                {
                    orderPhrase = _mm.GetTextString("Receipt.Crib.ConsumerID", _languageInUse);
                }

                list.AddRange(CreateTextNodes(_textLineAttributes._format,  orderPhrase + " " + _customer_name));
            }

            return list;
        }

        private ArrayList LabCustomerIDHandler(string lineName)
        {
            ArrayList list = new ArrayList();

            // APEX products count only while the APEX device is enabled.
            if (_existsLabProducts ||
                (EnablerManager.IsDeviceEnabled("APEX") && _existsApexProducts))
            {
                string trackingPhrase = _mm.GetTextString("Receipt.TrackingNumber", _languageInUse);
                // Under APEX the first line is labelled as the order ID, and the tracking label
                // moves to the second line added below.
                if (EnablerManager.IsDeviceEnabled("APEX"))
                {
                    trackingPhrase = _mm.GetTextString("Receipt.OrderID", _languageInUse);
                }

                string _lab_order_id = "";

                // APEX uses a different ID for their orders, so everything has to be
                // different.
                if (EnablerManager.IsDeviceEnabled("APEX") && !IsPCMOrder(_cart))
                {
                    string temp = string.Format("{0:0000000000}", _cart.OrderID);

                    _lab_order_id = PrintReleaseHelper.AbbreviateOrderId(temp);
                }
                else
                {
                    // Other orders get their ID from the generator chosen for the cart's lab.
                    LabOrderIDFactory labOrderIDFactory = new LabOrderIDFactory();
                    string lab = BlockBuilderHelper.GetLab(_cart);
                    ILabOrderIDGenerator labOrderIDGen = labOrderIDFactory.GetLabOrderIDGen(lab);

                    _lab_order_id = labOrderIDGen.GetLabOrderID(_cart.OrderID);
                }

                list.AddRange(CreateTextNodes(_textLineAttributes._format, (trackingPhrase + " " + _lab_order_id)));


                // Non-PCM APEX carts that hold lab products get a second line with the
                // lab-generated ID under the tracking label, so such receipts show both IDs.
                if (EnablerManager.IsDeviceEnabled("APEX") &&
                    !IsPCMOrder(_cart) && _existsLabProducts)
                {
                    LabOrderIDFactory labOrderIDFactory = new LabOrderIDFactory();
                    string lab = BlockBuilderHelper.GetLab(_cart);
                    ILabOrderIDGenerator labOrderIDGen = labOrderIDFactory.GetLabOrderIDGen(lab);

                    _lab_order_id = labOrderIDGen.GetLabOrderID(_cart.OrderID);

                    trackingPhrase = _mm.GetTextString("Receipt.TrackingNumber", _languageInUse);

                    list.AddRange(CreateTextNodes(_textLineAttributes._format, (trackingPhrase + " " + _lab_order_id)));
                }
            }

            return list;
        }

        private ArrayList LabKioskIDHandler(string lineName)
        {
            ArrayList list = new ArrayList();
            string trackingPhrase = _mm.GetTextString("Receipt.KioskID", _languageInUse);

            // Returns an empty list, so a LabKioskID line prints nothing.
            return list;
        }

        private ArrayList GiftingOrderIDHandler(string lineName)
        {
            ArrayList list = new ArrayList();
            // Gifting takes precedence when both flags are set: it picks the EIA generator and the
            // gifting label; otherwise the HUB generator and the tracking label are used.
            if (_existsGiftingProducts || _existsHubProducts)
            {
                LabOrderIDFactory labOrderIDFactory = new LabOrderIDFactory();
                ILabOrderIDGenerator labOrderIDGen = labOrderIDFactory.GetLabOrderIDGen(_existsGiftingProducts ? "EIA" : "HUB");
                string _lab_order_id = labOrderIDGen.GetLabOrderID(_cart.OrderID);
    
                string giftOrderPhrase = _mm.GetTextString(_existsGiftingProducts ? "Receipt.GiftingOrderID" : "Receipt.TrackingNumber", _languageInUse);

                list.AddRange(CreateTextNodes(_textLineAttributes._format, (giftOrderPhrase + " " + _lab_order_id))); 
            }

            return list;
        }

        private int GetNumberOfItems()
        {
            int _numKeys = 0;
            try
            {
                // Reads the pricing helper straight from the block data rather than from
                // _pricingHelper. It sums quantities of Product lines only: lines of quantity 2
                // and 3, plus any non-product line, give 5.
                PricingHelper _pricing = (PricingHelper)_blockBuilderData[BlockBuilderHelper.PRICING_HELPER_KEY];
                for (Int32 z = 0; z < _pricing.Count; z++)
                {
                    if (_pricing[z].type == PricingLineItem.LineType.Product)
                    {
                        _numKeys += _pricing[z].quantity;
                    }
                }
            }
            catch (Exception)
            {
            }

            // On any error the sum so far is returned, which is 0 when the helper is missing.
            return _numKeys;
        }

        private ArrayList ProcessLineItems(bool includeSubtotal)
        {

            ArrayList list = new ArrayList();

            // The first node is a spacer: a single space right-aligned in a 24-character field.
            list.AddRange(CreateTextNodes("{0,24}", " "));

            for (Int32 z = 0; z < _pricingHelper.Count; z++)
            {

                // Only Product lines are printed; other line types are skipped.
                if (_pricingHelper[z].type == PricingLineItem.LineType.Product)
                {
                    string metricOrEnglishTag,
                        name;

                    // The name comes either from a localized media key derived from the line's
                    // tag, or from the line's own name.
                    if (_pricingHelper.LineItemsNeedTranslation)
                    {
                        name = _mm.GetTextString(Velneto.RetailPlatform.Media.MediaSupport.Instance.GetMetricOrEnglishKey(_pricingHelper[z].tag), _languageInUse);
                    }
                    else
                    {
                        // Get the name from the shopping cart
                        name = _pricingHelper[z].name;
                    }

                    // Under APEX a service-level label is appended to the name.
                    if (EnablerManager.IsDeviceEnabled("APEX"))
                    {
                        PricingLineItem price = _pricingHelper[z];

                        // Get the print size info first.  In APEX it will be Service + Service level
                        string levelName = "";

                        // A level label is looked for only when serviceLevel is positive and
                        // destination is non-empty; otherwise a warning is logged and the name
                        // stays as it is.
                        if (0 < price.serviceLevel && price.destination != null && "" != price.destination)
                        {
                            if (ServiceLevelHelper.ProductIsServicePrint(price.sku))
                            {
                                // serviceLevel is cast to the Delivery enum to find the service
                                // print for this product and destination.
                                ServicePrint sp = ServiceLevelHelper.GetServicePrint(
                                    price.identifier,
                                    price.destination,
                                    (Velneto.PM.ServicePrints.Delivery)price.serviceLevel);

                                if (null != sp)
                                {
                                    // Two cases here: custom text or not
                                    if (sp.UseCustomText)
                                    {
                                        levelName = sp.CustomText;
                                    }
                                    else
                                    {
                                        _log.LogDebug(
                                            "ProductSummaryBlockBuilder.ProcessLineItems -> Service print. Found string '{0}'.\nProduct ID '{1}'\nDestination '{2}'\nService level '{3}'",
                                            levelName,
                                            price.identifier,
                                            price.destination,
                                            price.serviceLevel);

                                        levelName = _mm.GetTextString(sp.DatabaseMenuTag, _languageInUse);
                                    }
                                }
                                else
                                {
                                    _log.LogWarn(
                                        "ProductSummaryBlockBuilder.ProcessLineItems -> Service print is null, shouldn't have happened!\nProduct ID '{0}'\nDestination '{1}'\nService level '{2}'",
                                        price.identifier,
                                        price.destination,
                                        price.serviceLevel);
                                }
                            }
                            else
                            {
                                _log.LogDebug(
                                    "ProductSummaryBlockBuilder.ProcessLineItems -> Not a service print. Found string '{0}'.\nProduct ID '{1}'\nDestination '{2}'\nService level '{3}'",
                                    levelName,
                                    price.identifier,
                                    price.destination,
                                    price.serviceLevel);

                                metricOrEnglishTag = Velneto.RetailPlatform.DestinationSupport.DestinationMgr.Mgr.GetPropertyForDestination(price.destination, "MediaType");
                            }
                        }
                        else
                        {
                            _log.LogWarn(
                                "ProductSummaryBlockBuilder.ProcessLineItems -> Invalid service level.\nProduct ID '{0}'\nDestination '{1}'\nService level '{2}'",
                                price.identifier,
                                price.destination,
                                price.serviceLevel);
                        }

                        // Now append that to the name - this is designed for APEX, but harmless for regular Pictures.
                        if (null != levelName && 0 < levelName.Length)
                        {
                            name = name + " - " + levelName;
                        }
                        else
                        {
                            _log.LogDebug("ProductSummaryBlockBuilder.ProcessLineItems -> levelName for name '{0}' is null or empty.", name);
                        }
                    }

                    // Looked up again for every product line; a destination whose MediaType is
                    // "gifting" marks the item as a gift.
                    metricOrEnglishTag = Velneto.RetailPlatform.DestinationSupport.DestinationMgr.Mgr.GetPropertyForDestination(_pricingHelper[z].destination, "MediaType");

                    bool isGift = metricOrEnglishTag == "gifting";

                    // A quantity of 3 shows as "(3)".
                    string quantity = "(" + _pricingHelper[z].quantity.ToString() + ")";

                    string amount = "";
                    // A zero or negative amount leaves the amount column empty.
                    if (_pricingHelper[z].amount > 0)
                    {
                        amount = PricingHelper.FormatAmount(_pricingHelper[z].amount);
                    }

                    string[] linedText = null;
                    // Amounts show for gifts even when includeSubtotal is false.
                    if (includeSubtotal || isGift)
                    {
                        linedText = FormatLineText(_textLineAttributes._format, quantity,  name,  amount);
                    }
                    else
                    {
                        linedText = FormatLineText(_textLineAttributes._format, quantity,  name,  "");
                    }
                    foreach (string s in linedText)
                    {
                        list.Add(this.CreateTextNode(s));
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Runs the text through FormatLineText and wraps each resulting line in a text node,
        /// keeping their order.
        /// </summary>
        private TextLineNode[] CreateTextNodes(String format, String text)
        {
            String[] list = FormatLineText(format, text);
            TextLineNode [] nodes = new TextLineNode[list.Length];
            for (int i = 0; i < nodes.Length; ++i)
            {
                nodes[i] = CreateTextNode(list[i]);
            }

            return nodes;
        }

        /// <summary>
        /// An order counts as PCM when its time1 attribute holds a valid estimated time according
        /// to BlockBuilderHelper. A missing time1 gives false, and a value that is not a DateTime
        /// makes the cast throw.
        /// </summary>
        private bool IsPCMOrder(IShoppingCart _cart)
        {
            bool isPCM = false;
            object val = _cart.GetAttribute("time1");
            if (val != null)
            {
                if (BlockBuilderHelper.IsValidEstimatedTime((DateTime)val))
                {
                    isPCM = true;
                }
            }

            return isPCM;
        }
	}
}
