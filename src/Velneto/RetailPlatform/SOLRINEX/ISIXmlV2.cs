/*
 * Converts an IOrder from the order source into an OrderServiceV2 Order object graph: header,
 * pricing, vendor, consumer, payment and delivery details, an address list, order lines and
 * assets. The static constructor reads SOLRINEXConfiguration and builds the device's vendor
 * address and locale into shared static fields. GetXMLOrderStructures rebuilds those fields
 * whenever an order has no Fulfiller, and stamps the shared locale onto every consumer and ship-to
 * address. Elements of the order point at one another by string IDs such as VendorAddress,
 * ShipToStoreAddress, ConsumerAddress_n, OrderLine_n and Asset_n, so the ID formats produced by
 * the different methods must stay consistent. Currency, country and language strings are mapped to
 * service enums, falling back to USD, US or EN and logging the failure.
 */
using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.ExternalInterfaceAgent;
using Velneto.RetailPlatform.SOLRERIOOrderServiceV2Ref.OrderServiceV2;
using Order = Velneto.RetailPlatform.SOLRERIOOrderServiceV2Ref.OrderServiceV2.Order;

namespace Velneto.RetailPlatform.SOLRINEX
{
    /// <summary>
    /// This class takes Velneto.RetailPlatform.ExternalInterfaceAgent.IOrder orders from
    /// OrderSource and converts them to OrderServiceV2.Order orders that are suitable for
    /// OrderService.
    /// </summary>
    internal static class ISIXmlV2
    {
        /// <summary>
        /// AddressID of the vendor entry in the address list. VendorOutlet.AddressID and the
        /// default DeliveryAddressID refer to it, so all three must keep the same text.
        /// </summary>
        private const string VENDOR_ADDRESS_ID  = "VendorAddress";
        /// <summary>
        /// AddressID given to the ship-to address found by CheckForAddress. A hub order's
        /// DeliveryAddressID refers to it.
        /// </summary>
        private const string SPOKE_ADDRESS_ID   = "ShipToStoreAddress";

        // -- State
        private static SOLRINEXConfiguration s_config;
        /// <summary>
        /// Vendor address built from the device location in configuration. UpdateDeviceLocation
        /// replaces it with a new instance on each call, so an order that already holds the old
        /// instance keeps it unchanged.
        /// </summary>
        internal static AddressType s_vendorAddress;
        /// <summary>
        /// Device country and language. Every consumer address and every spoke address points at
        /// this same LocaleType instance, even when a Fulfiller supplies its own locale for the
        /// vendor address.
        /// </summary>
        private static LocaleType   s_vendorLocale;

        // -- Methods

        /// <summary>
        /// Loads the configuration and the device location.
        /// </summary>
        static ISIXmlV2()
        {
            // The configuration must be assigned before UpdateDeviceLocation runs, because that
            // method reads s_config. An exception thrown here surfaces as a
            // TypeInitializationException on any later use of the class.
            s_config = SOLRINEXConfiguration.Instance;
            UpdateDeviceLocation();
        }

        /// <summary>
        /// Provide a Velneto order.  Get back a SOLRINEX v2 order.
        /// </summary>
        /// <param name="velnetoOrder"></param>
        /// <param name="orderId"></param>
        /// <returns></returns>
        internal static Order GetXMLOrderStructures(IOrder velnetoOrder, string orderId)
        {
            // Get names from Fulfiller, substituting if need be
            Fulfiller fulfiller = null;
            // Only IOrder2 orders carry a Fulfiller. For any other order it stays null, and every
            // Fulfiller-derived value below falls back to configuration.
            if (velnetoOrder is IOrder2)
            {
                fulfiller = ((IOrder2)velnetoOrder).Fulfiller;
            }

            // -- Order [attribute: Order ID][attribute: order date (_o.OrderDateTime)] [attr: order type] [attr: order version]

            Order       solrinexOrder       = new Order();
            // The caller supplies the order ID. Nothing here checks it for null or uniqueness.
            solrinexOrder.ID                = orderId;
            solrinexOrder.date              = velnetoOrder.OrderDateTime;
            OrderType parseOrderType = OrderType.Retail; //Default value
            // TryParse ignores case here. On a failed parse it writes the enum's zero-valued
            // member to the out variable, and its bool result is not checked.
            Enum.TryParse<OrderType>(s_config.OrderType2, true, out parseOrderType);
            solrinexOrder.type              = parseOrderType; // Based on range -- retail, hub, lab, kiosk
            // The version comes straight from configuration and is not validated.
            solrinexOrder.version           = s_config.OrderVersion2;

            //Building the application name and version
            ApplicationType applicationType = new ApplicationType();
            //Name is Fulfiller.Application coming from the order.xml if fulfiller exists, otherwise it is the app Name from config.
            applicationType.Name = (fulfiller == null || string.IsNullOrEmpty(fulfiller.ApplicationName)) ? s_config.ApplicationName : fulfiller.ApplicationName;
            //Version is the fulfiller.ApplicationVersion coming from the order.xml if fulfiller exists, else it is the app Version from config.
            applicationType.Version = (fulfiller == null || string.IsNullOrEmpty(fulfiller.ApplicationVersion)) ? s_config.ApplicationVersion : fulfiller.ApplicationVersion;

            // With no Fulfiller this refreshes the shared device address and locale from
            // configuration. That refresh happens before the contact loop, so the consumer
            // addresses below get the refreshed locale.
            AddressType vendorAddress = VendorAddress(fulfiller);

            // <Header>
            SourceServiceType sourceServiceType = new SourceServiceType();
            sourceServiceType.Application = applicationType;
            // The source locale is the vendor's locale. On the Fulfiller path with no Fulfiller
            // address, it becomes US/EN.
            sourceServiceType.Locale      = vendorAddress.Locale;

            OrderHeader orderHeader = new OrderHeader();
            // The header is attached before it is filled in, so the assignments below reach the
            // same object through either reference.
            solrinexOrder.Header = orderHeader;
            orderHeader.SourceService = sourceServiceType;

            //Details of the OrderHeader
            List<ExtensibleDataType> orderHeaderDetails = new List<ExtensibleDataType>();
            // The reference ID is sent only when it is non-empty.
            if (!string.IsNullOrEmpty(velnetoOrder.ExternalReferenceID))
            {
                // A null ExternalReferenceID and an empty one give the same result.
                orderHeaderDetails.Add(new ExtensibleDataType() { Key = "REFERENCENUMBER", Value = velnetoOrder.ExternalReferenceID });
            }
            // An empty details list is left as null, not an empty array, so no empty element is
            // emitted.
            if (orderHeaderDetails.Count > 0)
            {
                solrinexOrder.Header.OrderHeaderDetails = orderHeaderDetails.ToArray();
            }

            // -- Order Pricing
            OrderPricingTypeTaxes[] taxes = new OrderPricingTypeTaxes[velnetoOrder.OrderTaxes.Length];
            // This counter is reused as the array index for the per-line tax arrays and asset
            // arrays further down.
            uint taxIndex = 0;
            foreach (IOrderTax tax in velnetoOrder.OrderTaxes)
            {
                taxes[taxIndex] = new OrderPricingTypeTaxes();  // ok

                // A zero percentage leaves PercentageSpecified false, so only the amount is
                // emitted. Example: 7.125 rounds to 7.13 and -2.345 to -2.35 with AwayFromZero.
                if (tax.Percentage != 0)
                {
                    Decimal tempPer = Decimal.Round(tax.Percentage, 2, MidpointRounding.AwayFromZero);
                    taxes[taxIndex].Percentage = tempPer; // ok
                    taxes[taxIndex].PercentageSpecified = true; // ok
                }

                taxes[taxIndex].Type = tax.Description;
                // The post-increment moves to the next slot only after Value is written. Type and
                // Value are set even when the percentage is omitted.
                taxes[taxIndex++].Value = tax.Amount;
            }

            OrderPricingType pricingType = new OrderPricingType();
            // With no currency string, pricingType.currency keeps the enum's default value. Line
            // pricing below always calls StringToCurrency, which gives USD for an empty string.
            if (!String.IsNullOrEmpty(velnetoOrder.Currency))
            {
                pricingType.currency = StringToCurrency(velnetoOrder.Currency);
            }

            pricingType.SubTotal            = velnetoOrder.OrderSubTotal;
            pricingType.SubTotalSpecified   = true; // has to be set to true (otherwise, it doesn't emit the XML for the element)

            // With no order taxes, Taxes stays null and the element is omitted.
            if (taxes.Length > 0)
            {
                pricingType.Taxes = taxes;
            }
            // Total is always written, including a zero total.
            pricingType.Total              = velnetoOrder.OrderTotal;  // required, no specified field

            //Vendor Details
            VendorDetailsType           vendorDetails        = new VendorDetailsType();
            // Fulfiller IDs win whenever they are non-empty. An empty string counts as missing and
            // falls back to the configured device location.
            vendorDetails.VendorID                           = (fulfiller == null || string.IsNullOrEmpty(fulfiller.RetailerId)) ? s_config.DeviceLocation.VendorId : fulfiller.RetailerId;
            // The cast throws InvalidCastException if the order does not implement IOrderToExport.
            vendorDetails.VendorOrderID                      = ((IOrderToExport)velnetoOrder).VelnetoExportOrderId;
            vendorDetails.VendorOutlet                       = new VendorDetailsTypeVendorOutlet(); // ok
            // The outlet points at the vendor entry, which is always at index 0 of the address
            // list.
            vendorDetails.VendorOutlet.AddressID             = VENDOR_ADDRESS_ID;
            vendorDetails.VendorOutlet.OutletID              = (fulfiller == null || string.IsNullOrEmpty(fulfiller.FulfillerId)) ? s_config.DeviceLocation.OutletId : fulfiller.FulfillerId;
            // The unit ID always comes from the device hardware ID in configuration, whether or
            // not a Fulfiller is present.
            vendorDetails.VendorUnitID                       = s_config.DeviceHardwareId;

            //Consumer Details
            ConsumerDetailsType consumerDetails  = new ConsumerDetailsType();
            // These IDs are fixed. ConsumerAddress_1 matches the first contact's entry, which is
            // built at address index 1. With no contacts, no address carries that ID.
            consumerDetails.ConsumerID           = "Consumer_1";
            consumerDetails.ConsumerAddressID    = "ConsumerAddress_1";

            //Payment Details
            PaymentDetailsType paymentDetails    = new PaymentDetailsType();
            // The payment method is always PICKUP, whatever the order contains.
            paymentDetails.PaymentMethod         = "PICKUP";

            // Order Properties [created above]
            OrderPropertiesType orderProps    = new OrderPropertiesType();
            orderProps.Pricing           = pricingType;
            orderProps.VendorDetails     = vendorDetails;
            orderProps.ConsumerDetails   = consumerDetails;
            orderProps.PaymentDetails    = paymentDetails;

            //Branding Details
            List<ExtensibleDataType> orderPropertiesDetails = new List<ExtensibleDataType>();
            // Branding is added only when a Fulfiller exists and its branding string is non-empty.
            // Otherwise OrderPropertiesDetails stays null.
            if (fulfiller != null && !string.IsNullOrEmpty(fulfiller.BrandingString))
            {
                ExtensibleDataType orderProperty = new ExtensibleDataType();
                orderPropertiesDetails.Add(orderProperty);
                orderProperty.Key = "Branding";
                orderProperty.Value = fulfiller.BrandingString;
            }
            if (orderPropertiesDetails.Count > 0)
            {
                orderProps.OrderPropertiesDetails = orderPropertiesDetails.ToArray();
            }

            // Get Address, etc. from contacts (should be one, but loop for check
            uint                            addressCount       = 0;
            // Stays null unless this is a hub order and some contact has a ShipTo address.
            AddressType                     spokeAddress = null;

            // Grab spoke address if order type is hub
            bool                            lookForSpoke = fulfiller!=null && fulfiller.type != null && String.Equals(fulfiller.type.ToLower(), "hub");
                                            // Slot 0 is reserved for the vendor. Each contact
                                            // fills one later slot, so the loop expects exactly
                                            // ContactCount contacts. Example: two contacts give a
                                            // length of 3.
                                            AddressType[] addressVector = new AddressType[velnetoOrder.ContactCount + 1];
                                            // The vendor entry may be the shared static
                                            // s_vendorAddress instance.
                                            addressVector[0] = vendorAddress;
                                            addressCount = 1;
            foreach (IContact contact in velnetoOrder.ContactIEnumerable)
            {
                addressVector[addressCount] = new AddressType();
                // Numbering starts at 1 because slot 0 is the vendor. The first contact becomes
                // ConsumerAddress_1, the second ConsumerAddress_2.
                addressVector[addressCount].AddressID   = "ConsumerAddress_" + addressCount;

                if (contact.Address == null)
                {
                    // This writes a new Address back onto the caller's contact, so the input order
                    // is changed as a side effect.
                    contact.Address = new Address(); // Avoid NPEs!
                }

                // Address1, City, State, FirstName, Name and ZipCode are forced to empty strings
                // when null. Address2, Address3, Email, Initial and Phone are set only when
                // present.
                if (contact.Address.AddressLine1 == null)
                {
                    addressVector[addressCount].Address1    = "";
                }
                else
                {
                    addressVector[addressCount].Address1    = contact.Address.AddressLine1;
                }

                if (contact.Address.AddressLine2 != null)
                {
                    addressVector[addressCount].Address2    = contact.Address.AddressLine2;
                }

                if (contact.Address.AddressLine3 != null)
                {
                    addressVector[addressCount].Address3    = contact.Address.AddressLine3;
                }

                if (contact.Address.City == null)
                {
                    addressVector[addressCount].City        = "";
                }
                else
                {
                    addressVector[addressCount].City        = contact.Address.City;
                }

                if (contact.Address.StateProvince == null)
                {
                    addressVector[addressCount].State       = "";
                }
                else
                {
                    addressVector[addressCount].State       = contact.Address.StateProvince;
                }

                if (contact.EmailAddress != null)
                {
                    addressVector[addressCount].Email       = contact.EmailAddress;
                }

                if (contact.FirstName == null)
                {
                    addressVector[addressCount].FirstName   = "";
                }
                else
                {
                    addressVector[addressCount].FirstName   = contact.FirstName;
                }

                if (contact.Initial != null)
                {
                    addressVector[addressCount].Initial     = contact.Initial;
                }

                if (contact.LastName == null)
                {
                    // The contact's last name goes into the Name field. First name and initial
                    // have their own fields.
                    addressVector[addressCount].Name        = "";
                }
                else
                {
                    addressVector[addressCount].Name        = contact.LastName;
                }

                if (contact.PhoneNumber != null)
                {
                    addressVector[addressCount].Phone       = contact.PhoneNumber;
                }

                if (contact.Address.PostalCode == null)
                {
                    addressVector[addressCount].ZipCode     = "";
                }
                else
                {
                    addressVector[addressCount].ZipCode     = contact.Address.PostalCode;
                }

                            // Consumer addresses always carry the device locale, not any locale
                            // from the Fulfiller.
                            addressVector[addressCount].Locale = s_vendorLocale;

                // Looking for spoke address?
                if (lookForSpoke && spokeAddress == null && contact.AdditionalAddresses != null)
                {
                    // CheckForAddress needs a non-null array, which the condition above ensures.
                    spokeAddress = CheckForAddress(contact.AdditionalAddresses, AddrType.ShipTo);
                }

                // After the loop this equals ContactCount + 1 when every slot was filled.
                addressCount++;
            }

            // Found address?
            if (lookForSpoke)
            {
                // A missing spoke address is only logged. The order is still built, and delivery
                // falls back to the vendor address.
                if (spokeAddress == null)
                {
                    Logger.S_LogError("Failed to find spoke address for order id = " + orderId);
                }
                else
                {
                    // The spoke address is appended after all consumer addresses. Example: two
                    // contacts give vendor, ConsumerAddress_1, ConsumerAddress_2,
                    // ShipToStoreAddress.
                    Array.Resize(ref addressVector, addressVector.Length + 1);
                    addressVector[addressVector.Length - 1] = spokeAddress;
                }
            }

            //  Delivery Details - post 1.3
            DeliveryItemType[] deliveryDetails = new DeliveryItemType[1];
            deliveryDetails[0] = new DeliveryItemType();
            deliveryDetails[0].DeliveryItemID   = "DeliveryItem_1";
            deliveryDetails[0].DeliveryMethod   = "OUTLET";
            // Only the ticks are copied, so the resulting DateTime has Kind Unspecified whatever
            // the source kind was.
            deliveryDetails[0].CommittedDeliveryDate = new DateTime(velnetoOrder.CommittedDeliveryDate.Ticks);

            // Delivery goes to the spoke address only when it was both searched for and found.
            // Otherwise it goes to the vendor outlet.
            if (lookForSpoke && spokeAddress!=null)
            {
                deliveryDetails[0].DeliveryAddressID = SPOKE_ADDRESS_ID;
            }
            else
            {
                deliveryDetails[0].DeliveryAddressID = VENDOR_ADDRESS_ID;
            }

            orderProps.DeliveryDetails = deliveryDetails;


            // Line item
            OrderLineType[] orderLineList = new OrderLineType[velnetoOrder.LineItemCount];
            // The address counter is reset and reused as the line index. Line IDs start at
            // OrderLine_0, while consumer addresses start at 1.
            addressCount = 0;
            foreach (IOrderLineItem item in velnetoOrder.LineItemIEnumerable)
            {
                orderLineList[addressCount] = new OrderLineType();  // ok
                // Later lines refer to this ID through ReferenceOrderLineID, built from the same
                // prefix and a zero-based index.
                orderLineList[addressCount].OrderLineID = "OrderLine_" + addressCount;

                // line item elements
                orderLineList[addressCount].Quantity    = item.Quantity.ToString();

                // product code element
                orderLineList[addressCount].ProductCode = new OrderLineTypeProductCode();
                // Description falls back to the product code when absent, so the element is never
                // empty of text because of a null description.
                if (item.Description != null)
                {
                    orderLineList[addressCount].ProductCode.Description = item.Description;
                }
                else
                {
                    orderLineList[addressCount].ProductCode.Description = item.Code;
                }
                orderLineList[addressCount].ProductCode.Value       = item.Code;

                // priceable element body
                orderLineList[addressCount].Priceable   = new PriceableType(); // ok

                // priceable element pricing element
                orderLineList[addressCount].Priceable.Pricing = new PricingType(); // ok
                // Each line uses the order's currency. A null or empty currency gives USD here,
                // even though the order-level currency is then left unset.
                orderLineList[addressCount].Priceable.Pricing.currency = StringToCurrency(velnetoOrder.Currency);

                // A zero or negative unit price leaves SubTotalEachSpecified false, so no per-unit
                // subtotal is emitted.
                if (item.UnitPrice > 0)
                {
                    orderLineList[addressCount].Priceable.Pricing.SubTotalEach          = item.UnitPrice; // ok
                    orderLineList[addressCount].Priceable.Pricing.SubTotalEachSpecified = true;           // ok // Because SubTotalEach is not defined as nullable
                }

                // priceable element Pricing/AdditionalTaxesEach subelements
                if (item.UnitTaxes.Length > 0)
                {
                    orderLineList[addressCount].Priceable.Pricing.AdditionalTaxesEach
                                                        = new PricingTypeAdditionalTaxesEach[item.UnitTaxes.Length];
                    // The shared counter is reset for each line's unit tax array.
                    taxIndex = 0;
                    foreach (IOrderTax tax in item.UnitTaxes)
                    {
                        orderLineList[addressCount].Priceable.Pricing.AdditionalTaxesEach[taxIndex]
                                                        = new PricingTypeAdditionalTaxesEach();
                        if (tax.Percentage != 0)
                        {
                            // Same rounding as the order taxes: two decimals, halves away from
                            // zero.
                            Decimal tempPer = Decimal.Round(tax.Percentage, 2, MidpointRounding.AwayFromZero);
                            orderLineList[addressCount].Priceable.Pricing.AdditionalTaxesEach[taxIndex].Percentage = tempPer;
                            orderLineList[addressCount].Priceable.Pricing.AdditionalTaxesEach[taxIndex].PercentageSpecified = true;
                        }

                        orderLineList[addressCount].Priceable.Pricing.AdditionalTaxesEach[taxIndex].Type = tax.Description;
                        orderLineList[addressCount].Priceable.Pricing.AdditionalTaxesEach[taxIndex++].Value = tax.Amount;
                    }
                }

                orderLineList[addressCount].Priceable.Pricing.TotalEach = item.UnitTotal;
                // TotalEach is always emitted, including zero.
                orderLineList[addressCount].Priceable.Pricing.TotalEachSpecified = true;
                // Like the unit price, a zero or negative subtotal is not emitted.
                if (item.Subtotal > 0)
                {
                    orderLineList[addressCount].Priceable.Pricing.SubTotal = item.Subtotal;
                    orderLineList[addressCount].Priceable.Pricing.SubTotalSpecified = true;
                }

                // Taxes holds the line's total taxes, kept separate from the per-unit taxes above.
                if (item.Taxes.Length > 0)
                {
                    orderLineList[addressCount].Priceable.Pricing.AdditionalTaxesTotal
                                            = new PricingTypeAdditionalTaxesTotal[item.Taxes.Length];
                    // The shared counter is reset for the total-tax array.
                    taxIndex = 0;
                    foreach (IOrderTax tax in item.Taxes)
                    {
                        orderLineList[addressCount].Priceable.Pricing.AdditionalTaxesTotal[taxIndex]
                                            = new PricingTypeAdditionalTaxesTotal();

                        if (tax.Percentage != 0)
                        {
                            Decimal tempPer = Decimal.Round(tax.Percentage, 2, MidpointRounding.AwayFromZero);
                            orderLineList[addressCount].Priceable.Pricing.AdditionalTaxesTotal[taxIndex].Percentage = tempPer;
                            orderLineList[addressCount].Priceable.Pricing.AdditionalTaxesTotal[taxIndex].PercentageSpecified = true;
                        }

                        orderLineList[addressCount].Priceable.Pricing.AdditionalTaxesTotal[taxIndex].Type = tax.Description;
                        orderLineList[addressCount].Priceable.Pricing.AdditionalTaxesTotal[taxIndex++].Value = tax.Amount;
                    }
                }

                // The line total is always written.
                orderLineList[addressCount].Priceable.Pricing.Total = item.Total; // ok

                // Asset references use the same Asset_n format as the asset list built below.
                // Example: asset index 2 gives Asset_2, linking the line to the third asset.
                if (item.AssetIndicies.Length > 0)
                {
                    orderLineList[addressCount].AssetItem       = new AssetIDType[item.AssetIndicies.Length];
                    // The shared counter is reset again, this time as the AssetItem index.
                    taxIndex = 0;
                    foreach (uint assetIndex in item.AssetIndicies)
                    {
                        AssetIDType assetID = new AssetIDType();
                        // Called with only the index, so the result is always "Asset_" plus the
                        // index.
                        assetID.AssetID = AssetId(assetIndex);
                        orderLineList[addressCount].AssetItem[taxIndex++] = assetID;
                    }
                }

                // Only shipping lines get a product type. Every other line leaves
                // ProductTypeSpecified false.
                if (item.Type == OrderLineItemType.Shipping)
                {
                    orderLineList[addressCount].ProductType = ProductTypeType.Shipping;
                    orderLineList[addressCount].ProductTypeSpecified = true;
                }

                List<string> referenceIndicies = new List<string>(); // ok
                for (int indicesCounter = 0; indicesCounter < item.ReferenceOrderLineItemIndicies.Length; indicesCounter++)
                {
                    uint referenceIndicie = item.ReferenceOrderLineItemIndicies[indicesCounter];

                    // Out-of-range references are dropped. Example: with three lines, a reference
                    // to 2 becomes OrderLine_2, and a reference to 5 is skipped.
                    if (referenceIndicie < velnetoOrder.LineItemCount)
                    {
                        referenceIndicies.Add("OrderLine_" + item.ReferenceOrderLineItemIndicies[indicesCounter].ToString());
                    }
                }
                // When no reference survives, ReferenceOrderLineID stays null.
                if (referenceIndicies.Count > 0)
                {
                    orderLineList[addressCount].ReferenceOrderLineID = referenceIndicies.ToArray();
                }

                //Line item element ProductAttributes.
                if (item.ProductAttributesList != null && item.ProductAttributesList.Count > 0)
                {
                    orderLineList[addressCount].ProductAttributes = new OrderLineTypeProductAttributes[item.ProductAttributesList.Count];
                    int attributesCounter = 0;
                    foreach (ExtensibleData dataElement in item.ProductAttributesList)
                    {
                        orderLineList[addressCount].ProductAttributes[attributesCounter++] = new OrderLineTypeProductAttributes()
                        {
                            Key = dataElement.Key,
                            Value = dataElement.Value,
                            ExtendedValue = dataElement.ExtendedValue,
                            Description = dataElement.Description
                        };
                    }
                }

                // end build line item element line

                addressCount++;
            }
            // end build all lines

            // end Order Properties element

            //Now for the Currently Downloaded Assets
            AssetType[] assets = new AssetType[velnetoOrder.AssetCount];
            // The counter is reused as the asset index. Assets are fetched by position from 0 to
            // AssetCount - 1.
            addressCount = 0;
            for (; addressCount < velnetoOrder.AssetCount; addressCount++)
            {
                IOrderAssetFile assetFile = velnetoOrder.GetAsset(addressCount);
                assets[addressCount]        = new AssetType();
                //We can have for ID for Uniqueness as index number for Deamon Agent so add it here
                //ClientAgent can add its own if it prefers, then the Client side identifier will be use
                assets[addressCount].AssetID        = AssetId(addressCount);
                assets[addressCount].TypeOfAsset    = new AssetTypeTypeOfAsset();
                assets[addressCount].TypeOfAsset.Value = assetFile.FileType;
                assets[addressCount].AssetURL       = new AssetTypeAssetURL[1];
                assets[addressCount].AssetURL[0]    = new AssetTypeAssetURL();
                assets[addressCount].AssetOriginal  = new AssetOriginalType();
                // The file is passed in, so the name is its OriginalName when non-null, otherwise
                // its FullPathName.
                assets[addressCount].AssetOriginal.FileName = AssetPathName(addressCount, null, assetFile);
                assets[addressCount].AssetOriginal.FileFormat = assetFile.FileFormat;
                // The URL is just the asset ID, not a real location.
                assets[addressCount].AssetURL[0].URL = assets[addressCount].AssetID;
            }

            // Assemble -- get together body elements - bottommost level on XML DOM body tree
            OrderBody orderBody = new OrderBody();
            solrinexOrder.Body = orderBody;
            orderBody.OrderProperties = orderProps;
            // The address list always starts with the vendor entry. It is followed by one entry
            // per contact and, for a hub order whose spoke address was found, that spoke address.
            orderBody.AddressList = addressVector;
            orderBody.OrderLineList = orderLineList;

            //Add assets only if there is one.
            if (assets.Length > 0)
            {
                orderBody.AssetList = assets;
            }

            return solrinexOrder;
        }


        /// <summary>
        /// Returns the first of the given addresses that has the desired address type,
        /// converted to an OrderServiceV2 address, or null if there is none.
        /// </summary>
        internal static AddressType CheckForAddress(IAddress[] addresses, AddrType desiredAddressType)
        {
            // Stays null when no entry has the requested type, and the caller treats null as not
            // found.
            AddressType newAddress = null;

            foreach (IAddress tempAddress in addresses)
            {
                // Entries are checked in array order, and the first matching type wins.
                if (tempAddress.AddressType == desiredAddressType)
                {
                    newAddress = new AddressType();
                    // The ID is fixed, so only one address built here can appear in an order
                    // without a duplicate ID.
                    newAddress.AddressID = SPOKE_ADDRESS_ID;

                    // Required text fields default to empty strings when null, the same as for
                    // contact addresses. Optional fields are set only when present.
                    if (tempAddress.AddressLine1 == null)
                    {
                        newAddress.Address1 = "";
                    }
                    else
                    {
                        newAddress.Address1 = tempAddress.AddressLine1;
                    }

                    if (tempAddress.AddressLine2 != null)
                    {
                        newAddress.Address2 = tempAddress.AddressLine2;
                    }

                    if (tempAddress.AddressLine3 != null)
                    {
                        newAddress.Address3 = tempAddress.AddressLine3;
                    }

                    if (tempAddress.City == null)
                    {
                        newAddress.City = "";
                    }
                    else
                    {
                        newAddress.City = tempAddress.City;
                    }

                    if (tempAddress.StateProvince == null)
                    {
                        newAddress.State = "";
                    }
                    else
                    {
                        newAddress.State = tempAddress.StateProvince;
                    }

                    if (tempAddress.Email != null)
                    {
                        newAddress.Email = tempAddress.Email;
                    }

                    if (tempAddress.FirstName == null)
                    {
                        newAddress.FirstName = "";
                    }
                    else
                    {
                        newAddress.FirstName = tempAddress.FirstName;
                    }

                    // The source field is MiddleInitial, stored as Initial.
                    if (tempAddress.MiddleInitial != null)
                    {
                        newAddress.Initial = tempAddress.MiddleInitial;
                    }

                    if (tempAddress.LastName == null)
                    {
                        newAddress.Name = "";
                    }
                    else
                    {
                        newAddress.Name = tempAddress.LastName;
                    }

                    // Only Phone1 is copied.
                    if (tempAddress.Phone1 != null)
                    {
                        newAddress.Phone = tempAddress.Phone1;
                    }

                    if (tempAddress.PostalCode == null)
                    {
                        newAddress.ZipCode = "";
                    }
                    else
                    {
                        newAddress.ZipCode = tempAddress.PostalCode;
                    }

                    // The spoke address takes the device locale, not the locale of its own source
                    // address.
                    newAddress.Locale = s_vendorLocale;

                    // Stops at the first match, so later addresses of the same type are ignored.
                    break;
                }
            }

            return newAddress;
        }


        /// <summary>
        /// Make simple uniqueID for server
        /// </summary>
        internal static string AssetId(uint assetIndex, IOrder order = null, IOrderAssetFile assetFile = null)
        {
            // Default ID: index 4 gives "Asset_4". It is replaced only by a non-empty AssetId from
            // an IOrderAssetFile2.
            string index = "Asset_" + assetIndex.ToString();
            IOrderAssetFile2 assetFile2 = assetFile as IOrderAssetFile2;
            // The order is consulted only when the passed file is missing or is not an
            // IOrderAssetFile2.
            if (assetFile2 == null && order != null)
            {
                assetFile2 = order.GetAsset(assetIndex) as IOrderAssetFile2;
            }
            // A null or empty AssetId keeps the index-based default.
            if (assetFile2 != null && assetFile2.AssetId != null && assetFile2.AssetId.Length > 0)
            {
                index = assetFile2.AssetId;
            }
            return index;
        }

        /// <summary>
        /// Get the original name of an asset, or its full path name if there is none
        /// </summary>
        internal static string AssetPathName(uint assetIndex, IOrder order, IOrderAssetFile assetFile = null)
        {
            // With no file given, the method needs the order and an in-range index. Any missing
            // piece returns an empty string instead of throwing.
            if (assetFile == null)
            {
                if (order == null)
                {
                    return "";
                }
                if (assetIndex >= order.AssetCount)
                {
                    return "";
                }
                assetFile = order.GetAsset(assetIndex);
                if (assetFile == null)
                {
                    return "";
                }
            }

            // OriginalName is preferred even when empty, since only null falls through to
            // FullPathName.
            if (assetFile.OriginalName != null)
            {
                return assetFile.OriginalName;
            }
            return assetFile.FullPathName;
        }

        // Refresh locale information
        private static AddressType UpdateDeviceLocation()
        {
            // Every value below comes from the configured device location, which must have a
            // device address.
            IAddress deviceAddress = s_config.DeviceLocation.DeviceAddress;

            // Each call creates new address and locale objects and replaces the static fields.
            // Earlier returned orders keep their old objects.
            s_vendorAddress = new AddressType();
            s_vendorAddress.AddressID   = VENDOR_ADDRESS_ID;
            s_vendorAddress.FirstName   = "";
            // The vendor ID from configuration goes into the Name field, and FirstName is always
            // empty.
            s_vendorAddress.Name        = s_config.DeviceLocation.VendorId;

            s_vendorAddress.Address1    = deviceAddress.AddressLine1;
            // Only an empty string is skipped. A null line is not equal to "", so it is assigned
            // as null.
            if (deviceAddress.AddressLine2 != "")
            {
                s_vendorAddress.Address2 = deviceAddress.AddressLine2;
            }

            if (deviceAddress.AddressLine3 != "")
            {
                s_vendorAddress.Address3 = deviceAddress.AddressLine3;
            }

            if (deviceAddress.Area != "")
            {
                s_vendorAddress.Area = deviceAddress.Area;
            }

            // City and ZipCode are copied as they are, with no null or empty check.
            s_vendorAddress.City = deviceAddress.City;
            if (deviceAddress.StateProvince != "")
            {
                s_vendorAddress.State = deviceAddress.StateProvince;
            }

            s_vendorAddress.ZipCode     = deviceAddress.PostalCode;

            // apply ultimate default if needed
            s_vendorLocale              = new LocaleType();
            // An unparsable or empty country code gives US, and an unparsable or empty language
            // code gives EN. Both are logged by the converters when parsing fails.
            s_vendorLocale.country      = StringToCountry(s_config.DeviceLocation.DeviceAddress.Country2Code);
            s_vendorLocale.language     = StringToLanguage(s_config.DeviceLocation.DeviceAddress.Language2Code);

            // The address gets its own LocaleType copy, so it does not share an instance with
            // s_vendorLocale.
            s_vendorAddress.Locale      = new LocaleType();
            s_vendorAddress.Locale.country  = s_vendorLocale.country;
            s_vendorAddress.Locale.language = s_vendorLocale.language;

            return s_vendorAddress;
        }

        // <summary>
        //This defines the vendor or "HOME_NODE" for the download.
        //In OP Agent, this is the retailer
        // </summary>
        private static AddressType VendorAddress(Fulfiller fulfiller)
        {
            AddressType vendorAddress;
            if (fulfiller == null)
            {
                // The no-Fulfiller path returns the shared static address, freshly rebuilt from
                // configuration.
                vendorAddress = UpdateDeviceLocation();
            }
            else
            {
                vendorAddress = new AddressType(); // ok
                vendorAddress.AddressID     = VENDOR_ADDRESS_ID;
                // Phone and email come only from the Fulfiller. The device path never sets them.
                vendorAddress.Phone         = fulfiller.PhoneNumber;
                vendorAddress.Email         = fulfiller.EmailAddress;

                vendorAddress.FirstName     = "";

                vendorAddress.Name          = fulfiller.Name;
                // Without a Fulfiller address, all address lines stay null until the defaults
                // below, and the locale becomes US/EN.
                if (fulfiller.Address != null)
                {
                    vendorAddress.Address1      = fulfiller.Address.AddressLine1;
                    // Address2, Address3, State and Area are copied even when null, and are not
                    // defaulted afterwards.
                    vendorAddress.Address2      = fulfiller.Address.AddressLine2;
                    vendorAddress.Address3      = fulfiller.Address.AddressLine3;
                    vendorAddress.City          = fulfiller.Address.City;
                    vendorAddress.State         = fulfiller.Address.StateProvince;
                    vendorAddress.ZipCode       = fulfiller.Address.PostalCode;
                    vendorAddress.Area          = fulfiller.Address.Area;
                    // Unparsable codes fall back to US and EN inside the converters.
                    vendorAddress.Locale        = new LocaleType() { country = StringToCountry(fulfiller.Address.Country2Code), language = StringToLanguage(fulfiller.Address.Language2Code)};
                }
                // Name, Address1, City and ZipCode are forced to empty strings when null.
                if (vendorAddress.Name == null)
                {
                    vendorAddress.Name = "";
                }

                if (vendorAddress.Address1 == null)
                {
                    vendorAddress.Address1 = "";
                }

                if (vendorAddress.City == null)
                {
                    vendorAddress.City = "";
                }

                if (vendorAddress.ZipCode == null)
                {
                    vendorAddress.ZipCode = "";
                }

                if (vendorAddress.Locale == null)
                {
                    // This default applies only when the Fulfiller had no address at all.
                    vendorAddress.Locale = new LocaleType() {country = Country2Type.US, language = Language2Type.EN};
                }
            }

            return vendorAddress;
        }

        /// <summary>
        /// Set the currency type
        /// </summary>
        private static CurrencyType StringToCurrency(String currency)
        {
            // default is United States Money
            CurrencyType gMerchantType = CurrencyType.USD;

            // A null or empty string skips parsing and returns USD.
            if (currency != null && currency.Length > 0)
            {
                try
                {
                    // Enum.Parse here is case-sensitive, so "usd" fails while "USD" succeeds. A
                    // numeric string also parses, to the member with that value.
                    gMerchantType = (CurrencyType)Enum.Parse(typeof(CurrencyType), currency);
                }
                catch (Exception e)
                {
                    // A failed parse is logged and swallowed, and USD is returned.
                    Logger.S_LogException(e, string.Format("Failed to convert \"{0}\" to OrderServiceV2.CurrencyType", currency));
                }
            }

            return gMerchantType;
        }

        /// <summary>
        /// Set the country type
        /// </summary>
        private static Country2Type StringToCountry(String country)
        {
            // default is United States
            Country2Type gMerchantType = Country2Type.US;

            // A null or empty country returns US without logging anything.
            if (country != null && country.Length > 0)
            {
                try
                {
                    // Case-sensitive parse: "us" fails and falls back to US with a logged
                    // exception.
                    gMerchantType = (Country2Type)Enum.Parse(typeof(Country2Type), country);
                }
                catch (Exception e)
                {
                    Logger.S_LogException(e, string.Format("Failed to convert \"{0}\" to OrderService2.Country2Type", country));
                }
            }

            return gMerchantType;
        }

        /// <summary>
        /// Set the language type
        /// </summary>
        private static Language2Type StringToLanguage(String language)
        {
            // default is English
            Language2Type gMerchantType = Language2Type.EN;

            // A null or empty language returns EN without logging anything.
            if (language != null && language.Length > 0)
            {
                try
                {
                    // Case-sensitive parse, so a lower-case code fails and is logged before
                    // falling back to EN.
                    gMerchantType = (Language2Type)Enum.Parse(typeof(Language2Type), language);
                }
                catch (Exception e)
                {
                    Logger.S_LogException(e, string.Format("Failed to convert \"{0}\" to OrderService2.Language2Type", language));
                }
            }

            return gMerchantType;
        }
    }
}
