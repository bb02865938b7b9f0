/*
 * Builds an in-memory Order object graph for XML serialization from an IOrder, filling the header,
 * pricing, vendor, consumer, delivery, payment, address, order-line and asset sections. The static
 * constructor loads the configuration singleton and calls UpdateDeviceLocation, which sets the
 * shared vendor address and locale that GetXMLOrderStructures reads for every order. Sections
 * refer to each other through generated string IDs such as "VendorAddress",
 * "ConsumerAddressIndex_n", "OrderLine_n" and "Asset_n", so those formats must stay consistent
 * across the method. When the configured log level is xml, the finished order is serialized and
 * written to the log before it is returned.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Text;
using Velneto.RetailPlatform.ExternalInterfaceAgent;
using Velneto.RetailPlatform.SOLRINEX.OrderService;
using Velneto.RetailPlatform.Instrumentation;
using Velneto.RetailPlatform.Logging;
using Order = Velneto.RetailPlatform.SOLRINEX.OrderService.Order;


namespace Velneto.RetailPlatform.SOLRINEX
{
	internal static class ISIXml 
	{
		/// <summary>
		/// Used as address slot 0's ID and referenced by both the vendor outlet and the delivery
		/// item, so all three point at the same address entry.
		/// </summary>
		private const string VENDOR_ADDRESS_ID = "VendorAddress";
		private static SOLRINEXConfiguration s_config;
		/// <summary>
		/// Rebuilt by UpdateDeviceLocation; every order built afterwards puts this same instance at
		/// position 0 of its address list.
		/// </summary>
		internal static AddressType s_vendorAddress;
		/// <summary>
		/// Supplies the fallback country for contacts that have no country code.
		/// </summary>
		private static LocaleTypeLocale3 s_vendorLocale;

		static ISIXml() 
		{
			s_config = SOLRINEXConfiguration.Instance;
			// Runs before any order is built, so s_vendorAddress and s_vendorLocale are never null
			// when GetXMLOrderStructures reads them.
			UpdateDeviceLocation();
		}
		/// <summary>
		/// Maps the order field by field into the generated types; counts taken from the source
		/// order size the arrays, so ContactCount, LineItemCount and AssetCount must match what the
		/// matching enumerables yield.
		/// </summary>
		internal static Order GetXMLOrderStructures(IOrder velnetoOrder)
		{
			Order order = new Order();
			order.date = velnetoOrder.OrderDateTime;
			order.type = s_config.OrderType;
			order.ID = "";
			order.version  = s_config.OrderVersion;
			ApplicationType applicationType = new ApplicationType();
			applicationType.Name = s_config.ApplicationName;
			applicationType.Version = s_config.ApplicationVersion;
			SourceServiceType sourceServ = new SourceServiceType ();
			sourceServ.Application = applicationType;
			// Reuses the vendor address's LocaleType object rather than a copy, so the source
			// service and the vendor address carry one shared locale.
			sourceServ.Locale = s_vendorAddress.Locale;
			OrderHeader oh = new OrderHeader();
			order.Header = oh;
			oh.SourceService = sourceServ;

			List<ExtensibleDataType> orderHeaderExtData = new List<ExtensibleDataType>();
			// A reference number is sent only when present; without it the header details stay
			// unset instead of becoming an empty array.
			if (!String.IsNullOrEmpty(velnetoOrder.ExternalReferenceID))
			{
				orderHeaderExtData.Add( new ExtensibleDataType() {Key="REFERENCENUMBER", Value=velnetoOrder.ExternalReferenceID} );
			}
			// Add the Order Header Details if there are any
			if ( orderHeaderExtData.Count > 0 )
			{
				order.Header.OrderHeaderDetails = orderHeaderExtData.ToArray();
			}

			OrderPricingTypeTaxes[] orderTaxes = new OrderPricingTypeTaxes[velnetoOrder.OrderTaxes.Length];
			uint i = 0;			
			foreach ( IOrderTax tax in velnetoOrder.OrderTaxes )
			{ 
				orderTaxes[i] = new OrderPricingTypeTaxes();
                // A zero percentage leaves PercentageSpecified false, so the serializer omits it;
                // a nonzero one is rounded to two places away from zero, e.g. 7.125 becomes 7.13,
                // where banker's rounding would give 7.12.
                if (tax.Percentage != 0)
                {
                    decimal roundedPercentage = decimal.Round(tax.Percentage, 2, MidpointRounding.AwayFromZero);

                    orderTaxes[i].Percentage = roundedPercentage;
                    orderTaxes[i].PercentageSpecified = true;
				}
				orderTaxes[i].Type = tax.Description;
				orderTaxes[i].Value = tax.Amount;
				i++;
			}
			OrderPricingType pricing = new OrderPricingType();
			if (!String.IsNullOrEmpty(velnetoOrder.Currency))
			{
				pricing.currency = CurrencyStringConverter.Convert(velnetoOrder.Currency);
			}
			pricing.SubTotal = velnetoOrder.OrderSubTotal;
			pricing.SubTotalSpecified = true;
			// Taxes are attached only when the order has at least one, so no empty Taxes element
			// is produced.
			if ( orderTaxes.Length > 0 )
			{
				pricing.Taxes = orderTaxes;
			}
			pricing.Total = velnetoOrder.OrderTotal;
			VendorDetailsType vendorDetails = new VendorDetailsType();
			vendorDetails.VendorID = s_config.DeviceLocation.VendorId;
			vendorDetails.VendorOrderID = velnetoOrder.VelnetoExportOrderId;
			vendorDetails.VendorOutlet = new VendorDetailsTypeVendorOutlet();
			vendorDetails.VendorOutlet.AddressID = VENDOR_ADDRESS_ID;
			vendorDetails.VendorOutlet.OutletID = s_config.DeviceLocation.OutletId;
			vendorDetails.VendorUnitID = s_config.DeviceHardwareId;
			ConsumerDetailsType consumerDetails = new ConsumerDetailsType();
			consumerDetails.ConsumerID = "Consumer_0";
			// Matches the ID given to the first contact's address below, since contacts are
			// numbered from 1.
			consumerDetails.ConsumerAddressID = "ConsumerAddressIndex_1";
			DeliveryItemType[] deliveryItems = new DeliveryItemType[1];
			deliveryItems[0] = new DeliveryItemType();
			deliveryItems[0].DeliveryItemID = "DID_1";
			deliveryItems[0].DeliveryMethod = "OUTLET";
			// Copying only the ticks yields a DateTime with Unspecified kind, whatever kind the
			// source date had.
			deliveryItems[0].CommittedDeliveryDate = new System.DateTime(velnetoOrder.CommittedDeliveryDate.Ticks);
			deliveryItems[0].DeliveryAddressID = VENDOR_ADDRESS_ID;
			PaymentDetailsType paymentDetails = new PaymentDetailsType();
			paymentDetails.PaymentMethod = "PICKUP";
			OrderPropertiesType orderProps = new OrderPropertiesType();
			orderProps.Pricing = pricing;
			orderProps.VendorDetails = vendorDetails;
			orderProps.ConsumerDetails = consumerDetails;
			orderProps.DeliveryDetails = deliveryItems;
			orderProps.PaymentDetails = paymentDetails;

			// One slot more than the contact count, because index 0 holds the vendor address and
			// contacts fill 1..ContactCount.
			AddressType[] addressList = new AddressType[velnetoOrder.ContactCount+1];
			addressList[0] = s_vendorAddress;
			i = 1;
			foreach ( IContact contact in velnetoOrder.ContactIEnumerable )
			{
				addressList[i] = new AddressType();
				addressList[i].AddressID = "ConsumerAddressIndex_" + i;
				if (contact.Address == null)
				{
					// Assigns a blank Address onto the caller's contact so the field reads below
					// need no further null checks; this changes the input object.
					contact.Address = new Address();
				}
				// Required fields such as Address1, City, State, FirstName, Name and ZipCode get
				// an empty string when null, while optional ones such as Address2, Email and Phone
				// are left unset.
				if (contact.Address.AddressLine1 == null)
				{
					addressList[i].Address1 = "";
				} 
				else 
				{
					addressList[i].Address1 = contact.Address.AddressLine1;
				}
				if (contact.Address.AddressLine2 != null)
				{
					addressList[i].Address2 = contact.Address.AddressLine2;
				}
				if (contact.Address.AddressLine3 != null)
				{
					addressList[i].Address3 = contact.Address.AddressLine3;
				}
				if (contact.Address.City == null)
				{
					addressList[i].City = "";
				}
				else
				{
					addressList[i].City = contact.Address.City;
				}
				if (contact.Address.StateProvince == null)
				{
					addressList[i].State = "";
				} 
				else 
				{
					addressList[i].State = contact.Address.StateProvince;
				}
				if (contact.EmailAddress != null)
				{
					addressList[i].Email = contact.EmailAddress;
				}
				if (contact.FirstName == null)
				{
					addressList[i].FirstName = "";
				} 
				else 
				{
					addressList[i].FirstName = contact.FirstName;
				}
				if (contact.Initial != null)
				{
					addressList[i].Initial = contact.Initial;
				}
				if (contact.LastName == null)
				{
					addressList[i].Name = "";
				}
				else
				{
					addressList[i].Name = contact.LastName;
				}
				if (contact.PhoneNumber != null)
				{
					addressList[i].Phone = contact.PhoneNumber;
				}
				if (contact.Address.PostalCode == null)
				{
					addressList[i].ZipCode = "";
				}
				else
				{
					addressList[i].ZipCode = contact.Address.PostalCode;
				}
				LocaleTypeLocale3 locale = new LocaleTypeLocale3();
				LocaleType localeType = new LocaleType();
				localeType.Item = locale;
				// Language defaults to eng and country to the vendor's country, so each consumer
				// address always carries a complete locale.
				if (contact.Language != null)
				{
					locale.Language = LanguageStringConverter.Convert(contact.Language);
				}
				else
				{
					locale.Language = Language3Type.eng;
				}
				if (contact.Address.CountryCode != null)
				{
					locale.Country = CountryStringConverter.Convert(contact.Address.CountryCode);
				}
				else
				{
					locale.Country = s_vendorLocale.Country;
				}
				addressList[i].Locale = localeType;
				i++;
			}
			OrderLineType[] orderLineItems = new OrderLineType[velnetoOrder.LineItemCount];
			i = 0;
			foreach ( IOrderLineItem item in velnetoOrder.LineItemIEnumerable )
			{
				orderLineItems[i] = new OrderLineType();
				// Lines are numbered from 0, and other lines' ReferenceOrderLineID values use the
				// same "OrderLine_" form.
				orderLineItems[i].OrderLineID = "OrderLine_" + i;
				orderLineItems[i].Quantity = item.Quantity.ToString();
				orderLineItems[i].ProductCode = new OrderLineTypeProductCode();
				if (item.Description != null)
				{
					orderLineItems[i].ProductCode.Description = item.Description;
				}
				else
				{
					// Without a description, the product code doubles as the description.
					orderLineItems[i].ProductCode.Description = item.Code;
				}
				orderLineItems[i].ProductCode.Value = item.Code;
				orderLineItems[i].Priceable = new PriceableType();
				orderLineItems[i].Priceable.Pricing = new PricingType();
				orderLineItems[i].Priceable.Pricing.currency = CurrencyStringConverter.Convert(velnetoOrder.Currency);
				// Unit price and line subtotal are marked as specified only when positive; zero or
				// negative values are omitted from the XML.
				if (item.UnitPrice > 0)
				{
					orderLineItems[i].Priceable.Pricing.SubTotalEach = item.UnitPrice;
					orderLineItems[i].Priceable.Pricing.SubTotalEachSpecified = true;
				}
				if (item.UnitTaxes.Length > 0)
				{
					orderLineItems[i].Priceable.Pricing.AdditionalTaxesEach = new PricingTypeAdditionalTaxesEach[item.UnitTaxes.Length];
					int j = 0;
					foreach ( IOrderTax tax in item.UnitTaxes )
					{
						orderLineItems[i].Priceable.Pricing.AdditionalTaxesEach[j] = new PricingTypeAdditionalTaxesEach();
                        if (tax.Percentage != 0)
                        {
                            decimal roundedPercentage = decimal.Round(tax.Percentage, 2, MidpointRounding.AwayFromZero);

                            orderLineItems[i].Priceable.Pricing.AdditionalTaxesEach[j].Percentage = roundedPercentage;
                            orderLineItems[i].Priceable.Pricing.AdditionalTaxesEach[j].PercentageSpecified = true;
						}
						orderLineItems[i].Priceable.Pricing.AdditionalTaxesEach[j].Type = tax.Description;
						orderLineItems[i].Priceable.Pricing.AdditionalTaxesEach[j].Value = tax.Amount;						
						j++;
					}
				}
				orderLineItems[i].Priceable.Pricing.TotalEach = item.UnitTotal;
				orderLineItems[i].Priceable.Pricing.TotalEachSpecified = true;
				if (item.Subtotal > 0)
				{
					orderLineItems[i].Priceable.Pricing.SubTotal = item.Subtotal;
					orderLineItems[i].Priceable.Pricing.SubTotalSpecified = true;
				}
				if (item.Taxes.Length > 0)
				{
					orderLineItems[i].Priceable.Pricing.AdditionalTaxesTotal = new PricingTypeAdditionalTaxesTotal[item.Taxes.Length];
					int j = 0;
					foreach ( IOrderTax tax in item.Taxes )
					{
						orderLineItems[i].Priceable.Pricing.AdditionalTaxesTotal[j] = new PricingTypeAdditionalTaxesTotal();
                        if (tax.Percentage != 0)
                        {
                            decimal roundedPercentage = decimal.Round(tax.Percentage, 2, MidpointRounding.AwayFromZero);

                            orderLineItems[i].Priceable.Pricing.AdditionalTaxesTotal[j].Percentage = roundedPercentage;
                            orderLineItems[i].Priceable.Pricing.AdditionalTaxesTotal[j].PercentageSpecified = true;
						}
						orderLineItems[i].Priceable.Pricing.AdditionalTaxesTotal[j].Type = tax.Description;
						orderLineItems[i].Priceable.Pricing.AdditionalTaxesTotal[j].Value = tax.Amount;
						j++;
					}
				}
				orderLineItems[i].Priceable.Pricing.Total = item.Total;				
				// Builds "Asset_" IDs from the item's asset indices, which match entries in the
				// asset list only when each index equals that asset's position in
				// AssetIEnumerable.
				if (item.AssetIndicies.Length > 0)
				{
					orderLineItems[i].AssetItem = new AssetIDType[item.AssetIndicies.Length];
					uint j = 0;
					foreach ( uint index in item.AssetIndicies )
					{
						AssetIDType assetID = new AssetIDType();
						assetID.AssetID = "Asset_" + index;
						orderLineItems[i].AssetItem[j++] = assetID;
					}
				}
				// Only ADMIN lines get a product type; other lines leave ProductType unset.
				if ( item.Type == OrderLineItemType.ADMIN )
				{
					orderLineItems[i].ProductType = ProductTypeType.SERVICE;
				}
						
				List<string> referenceID = new List<string>();
				// extra step to protect against indexing out of range if bad index
				for(int j = 0; j < item.ReferenceOrderLineItemIndicies.Length; j++)
				{
					uint index = item.ReferenceOrderLineItemIndicies[j];

					// Indices outside the line list are dropped, e.g. with 3 lines an index of 5
					// is skipped while 2 becomes "OrderLine_2".
					if(index < velnetoOrder.LineItemCount)
					{
						referenceID.Add("OrderLine_" + item.ReferenceOrderLineItemIndicies[j].ToString());
					}
				}

				// Leaves ReferenceOrderLineID null rather than an empty array when no valid
				// references remain.
				if(referenceID.Count > 0)
				{
					orderLineItems[i].ReferenceOrderLineID = referenceID.ToArray();
				}

				// Add the product attribute list if there are any
				if ( item.ProductAttributesList != null && item.ProductAttributesList.Count > 0 )
				{
					orderLineItems[i].ProductAttributes = new OrderLineTypeProductAttributes[item.ProductAttributesList.Count];
					uint j = 0;						
					foreach (ExtensibleData attribute in item.ProductAttributesList )
					{
						orderLineItems[i].ProductAttributes[j++] = new OrderLineTypeProductAttributes()
						{
							Key = attribute.Key
							,Value = attribute.Value
							,ExtendedValue = attribute.ExtendedValue
							,Description = attribute.Description
						};
					}
				}
				i++;
			}
			AssetType[] assets = new AssetType[velnetoOrder.AssetCount];
			i = 0;
			foreach ( IOrderAssetFile velnetoAsset in velnetoOrder.AssetIEnumerable )
			{
				assets[i] = new AssetType();
				// Asset IDs follow enumeration order, which is the numbering that line items rely
				// on when they cite assets.
				assets[i].AssetID = "Asset_" + i;
				assets[i].TypeOfAsset = new AssetTypeTypeOfAsset();
				assets[i].TypeOfAsset.Value = velnetoAsset.FileType;
				assets[i].AssetURL = new AssetTypeAssetURL[1];
				assets[i].AssetURL[0] = new AssetTypeAssetURL(); 
				assets[i].AssetOriginal = new AssetOriginalType();
				// Falls back to the full path when no original name was recorded.
				if (velnetoAsset.OriginalName == null)
				{
					assets[i].AssetOriginal.FileName = velnetoAsset.FullPathName;
				}
				else
				{
					assets[i].AssetOriginal.FileName = velnetoAsset.OriginalName;
				}
				assets[i].AssetOriginal.FileFormat = velnetoAsset.FileFormat;
				// The URL field holds the asset ID string itself, not a location.
				assets[i].AssetURL[0].URL = assets[i].AssetID;
				i++;
			}
			OrderBody orderBody = new OrderBody();
			order.Body = orderBody;
			orderBody.OrderProperties = orderProps;
			orderBody.AddressList = addressList;
			orderBody.OrderLineList = orderLineItems;
			orderBody.AssetList = assets;

			// Serialization runs only at the xml log level, so other levels skip the cost of
			// building the XML text.
			if ( s_config.LogFileLevel == Instrumentation.MsgPrio.xml )
			{
				StringBuilder sb = new StringBuilder();
				XmlSerializer xmlOut = new XmlSerializer(typeof(Order));
				using (StringWriter xmlOW = new StringWriter(sb))
				{
					xmlOut.Serialize(xmlOW, order);
					Logger.S_LogXmlInfo(sb.ToString());
				}
			}
			return order;
		}

		/// <summary>
		/// Internal so callers can rebuild the vendor address after device location settings
		/// change; orders built earlier keep the old instance.
		/// </summary>
		internal static void UpdateDeviceLocation()
		{
			Velneto.RetailPlatform.ExternalInterfaceAgent.IAddress deviceAddress = s_config.DeviceLocation.DeviceAddress;

			s_vendorAddress = new AddressType();
			s_vendorAddress.AddressID = VENDOR_ADDRESS_ID;
			s_vendorAddress.FirstName = "";
			// The vendor ID fills the Name field, while FirstName is fixed to an empty string.
			s_vendorAddress.Name = s_config.DeviceLocation.VendorId;
			s_vendorAddress.Address1 = deviceAddress.AddressLine1;
			// Optional lines are compared with the empty string, so an empty value leaves the
			// element unset while any other value, including null, is copied.
			if ( deviceAddress.AddressLine2 != "" )
			{
				s_vendorAddress.Address2 = deviceAddress.AddressLine2;
			}
			if ( deviceAddress.AddressLine3 != "" )
			{
				s_vendorAddress.Address3 = deviceAddress.AddressLine3;
			}
			if ( deviceAddress.Area != "" )
			{
				s_vendorAddress.Area = deviceAddress.Area;
			}
			s_vendorAddress.City = deviceAddress.City;
			if ( deviceAddress.StateProvince != "" )
			{
				s_vendorAddress.State = deviceAddress.StateProvince;
			}
			s_vendorAddress.ZipCode = deviceAddress.PostalCode;
			s_vendorLocale = new LocaleTypeLocale3();
			// Vendor language is fixed to eng; only the country comes from the configured device
			// country code.
			s_vendorLocale.Language = Language3Type.eng;
			s_vendorLocale.Country = CountryStringConverter.Convert(s_config.DeviceCountryCode);
			s_vendorAddress.Locale = new LocaleType();
			// This locale object is also what each order's source service receives.
			s_vendorAddress.Locale.Item = s_vendorLocale;
		}
	}
}
